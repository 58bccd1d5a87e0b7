using System.Collections.Generic;
using ProtoBuf;
using SOLVATOR;

/// <summary>
/// The player's role. A new account's role has no name and no vocations (null).
/// </summary>
[ProtoContract]
public class RoleInfo
{
	[ProtoMember(1)]
	public uint dbid;

	[ProtoMember(2)]
	public string name = string.Empty;

	[ProtoMember(3)]
	public int level;

	[ProtoMember(4)]
	public List<VocationData> vocations;

	[ProtoMember(5)]
	public uint coin;

	[ProtoMember(6)]
	public uint? vipMoney;

	[ProtoMember(7)]
	public uint? exp;

	[ProtoMember(8)]
	public int photoID;

	[ProtoMember(9)]
	public List<SpriteInfo> spriteInfos;

	[ProtoMember(10)]
	public List<Title> titles;

	[ProtoMember(11)]
	public Title curTitle;

	[ProtoMember(12)]
	public uint pvpScore;

	[ProtoMember(13)]
	public uint cupRaceMoney;

	/// <summary>
	/// How far the guide has led the player; features open at their steps.
	/// </summary>
	[ProtoMember(14)]
	public int guideStep;

	/// <summary>
	/// Challenges left today in the arena (1) and the melee (2); none sent is unknown.
	/// </summary>
	[ProtoMember(15)]
	public uint? pvpRemainCount;

	[ProtoMember(16)]
	public uint? pvpRemainCount2;

	/// <summary>
	/// When the next challenge may start (UTC seconds).
	/// </summary>
	[ProtoMember(17)]
	public uint pvpNextTime;

	[ProtoMember(18)]
	public uint pvpNextTime2;

	[ProtoMember(19)]
	public uint pvpMaxRank;

	[ProtoMember(20)]
	public uint pvpMaxRank2;

	/// <summary>
	/// Gifts of fatigue to friends left today.
	/// </summary>
	[ProtoMember(21)]
	public int presentFatigueCount;

	[ProtoMember(22)]
	public GuildMemberInfo guildMemberInfo;

	/// <summary>
	/// For another player's role: whether the server's copy has arrived.
	/// </summary>
	public bool isComplete;

	/// <summary>
	/// The name in the colour of a role's name.
	/// </summary>
	public string formatName
	{
		get { return "[ffcc00]" + name + "[-]"; }
	}

	/// <summary>
	/// The portrait's sprite.
	/// </summary>
	public string photo
	{
		get { return photoID.ToString(); }
	}

	private readonly Dictionary<uint, VocationData> m_vocDatas = new Dictionary<uint, VocationData>();

	/// <summary>
	/// Indexes the vocations by their number, for getVocData; called after the role arrives.
	/// </summary>
	public void updateVocationData()
	{
		m_vocDatas.Clear();
		if (vocations != null)
		{
			foreach (VocationData data in vocations)
			{
				m_vocDatas[data.vocation] = data;
			}
		}
	}

	public int getMoney(CommonFlag flag)
	{
		switch (flag)
		{
		case CommonFlag.eCoin:
			return (int)coin;
		case CommonFlag.eVipMoney:
			return (int)(vipMoney ?? 0);
		case CommonFlag.ePVPScore:
			return (int)pvpScore;
		case CommonFlag.eCupRaceMoney:
			return (int)cupRaceMoney;
		default:
			return 0;
		}
	}

	public VocationData getVocData(uint vocation)
	{
		VocationData data;
		m_vocDatas.TryGetValue(vocation, out data);
		return data;
	}
}

/// <summary>
/// One job of the role: 1 the swordsman, 2 the shadow dancer, 3 the ninja cat.
/// </summary>
[ProtoContract]
public class VocationData
{
	[ProtoMember(1)]
	public uint vocation;

	/// <summary>
	/// What is worn, by equip part (part 1 at index 0).
	/// </summary>
	[ProtoMember(2)]
	public List<Item> equips = new List<Item>();

	[ProtoMember(3)]
	public uint level;

	/// <summary>
	/// The SkillInfoTab rows of the vocation's skills at their levels: the first is its normal
	/// attack, the rest are listed from SkillIndex.SP1 on.
	/// </summary>
	[ProtoMember(4)]
	public List<int> skillIDs = new List<int>();

	public string name
	{
		get { return vocation == 1 ? "狂剑士" : vocation == 2 ? "影舞者" : "忍者喵"; }
	}

	/// <summary>
	/// 0 male, 1 female: only the shadow dancer is a woman.
	/// </summary>
	public int sex
	{
		get { return vocation == 2 ? 1 : 0; }
	}
}
