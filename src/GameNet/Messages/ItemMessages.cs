using System.Collections.Generic;
using ProtoBuf;
using SOLVATOR;

/// <summary>
/// An item the player holds; what it is comes from its ItemInfoTab row (baseID).
/// </summary>
[ProtoContract]
public class Item
{
	[ProtoMember(1)]
	public uint dbid;

	[ProtoMember(2)]
	public int baseID;

	[ProtoMember(3)]
	public uint curCount;

	/// <summary>
	/// Fighting power as it is, and at its strengthening's maximum.
	/// </summary>
	[ProtoMember(4)]
	public int power;

	[ProtoMember(5)]
	public int powerMax;

	private ItemInfoTab Info
	{
		get { return MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(baseID); }
	}

	public string name
	{
		get { return Info == null ? string.Empty : Info.name; }
	}

	public ItemQuality quality
	{
		get { return Info == null ? ItemQuality.Excel : Info.quality; }
	}

	/// <summary>
	/// What recovering the item gives: [coins, id1, count1, id2, count2, ...].
	/// </summary>
	public int[] resolves
	{
		get { return Info == null ? null : Info.resolves; }
	}
}

[ProtoContract]
public class ItemList
{
	[ProtoMember(1)]
	public List<Item> items = new List<Item>();
}

/// <summary>
/// A store entry as the server offers it now: baseID is its StoreInfoTab id; rebate is in
/// tenths (8 is 20% off), 0 for none. A request to buy sends baseID and buyCount.
/// </summary>
[ProtoContract]
public class StoreItem
{
	[ProtoMember(1)]
	public int baseID;

	[ProtoMember(2)]
	public uint rebate;

	[ProtoMember(3)]
	public uint? buyCount;

	/// <summary>
	/// How many times it was bought today.
	/// </summary>
	[ProtoMember(4)]
	public uint hadBuyCount;

	/// <summary>
	/// How many more may be bought today, for an entry with a daily limit.
	/// </summary>
	[ProtoMember(5)]
	public int remainCount;
}

[ProtoContract]
public class StoreItemList
{
	[ProtoMember(1)]
	public List<StoreItem> items = new List<StoreItem>();
}

/// <summary>
/// A mission the player holds, such as a monthly card, ending at endTime (UTC seconds).
/// </summary>
[ProtoContract]
public class Mission
{
	[ProtoMember(1)]
	public int id;

	[ProtoMember(2)]
	public uint endTime;

	/// <summary>
	/// Whole days left by the server's clock, a started day counting as one; 0 once ended.
	/// </summary>
	public int RemainDays
	{
		get
		{
			long left = (long)MonoSingleton<NetMng>.Instance.utcToLocalTime(endTime) - MonoSingleton<NetMng>.Instance.CurServerTime32;
			return left <= 0 ? 0 : (int)((left + 86399) / 86400);
		}
	}
}

[ProtoContract]
public class MissionList
{
	[ProtoMember(1)]
	public List<Mission> missions = new List<Mission>();
}

/// <summary>
/// Asks to make num of the item baseID from its ExchangeInfoTab costs.
/// </summary>
[ProtoContract]
public class ExchangeInfo
{
	[ProtoMember(1)]
	public int baseID;

	[ProtoMember(2)]
	public int num;
}

/// <summary>
/// What a map cleared gives: experience, money and items. Claiming it sends it back.
/// </summary>
[ProtoContract]
public class MapDoneReward
{
	[ProtoMember(1)]
	public uint exp;

	[ProtoMember(2)]
	public uint money;

	[ProtoMember(3)]
	public List<Item> rewardItems = new List<Item>();
}

/// <summary>
/// The maps the player has unlocked.
/// </summary>
[ProtoContract]
public class MapList
{
	[ProtoMember(1)]
	public List<int> mapIDs = new List<int>();
}
