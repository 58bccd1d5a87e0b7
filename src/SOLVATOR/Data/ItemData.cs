namespace SOLVATOR
{
	public enum ItemType
	{
		None,
		Equip,
		Stuff,
		Gem
	}

	/// <summary>
	/// From the lowest; a rune's level is its quality plus one.
	/// </summary>
	public enum ItemQuality
	{
		Excel,
		Rare,
		Epic,
		Legend
	}

	public enum StoreType
	{
		eNone,
		eNormal,
		eVipItem,
		eCharge,
		ePVPItem,
		eGuildItem,
		eRandomShop,
		eLhmyItem
	}

	/// <summary>
	/// What a CommonFlagData counts: an item (by its id), one of the role's moneys, or real
	/// money (yuan) paid through the channel.
	/// </summary>
	public enum CommonFlag
	{
		eItem,
		eCoin,
		eVipMoney,
		eRmb,
		ePVPScore,
		eCupRaceMoney
	}

	public static class Quality
	{
		/// <summary>
		/// The colour code that starts a text of that quality.
		/// </summary>
		public static string color(ItemQuality quality)
		{
			switch (quality)
			{
			case ItemQuality.Rare:
				return "[0099ff]";
			case ItemQuality.Epic:
				return "[cc33ff]";
			case ItemQuality.Legend:
				return "[ff9900]";
			default:
				return "[00ff00]";
			}
		}
	}

	/// <summary>
	/// A count of an item or of a money, such as a cost or a reward.
	/// </summary>
	public class CommonFlagData
	{
		public CommonFlag Flag;

		public int ID;

		public int Count;

		public CommonFlagData(CommonFlag flag, int count = 0)
		{
			Flag = flag;
			Count = count;
		}

		public CommonFlagData(int itemID, int count)
		{
			Flag = CommonFlag.eItem;
			ID = itemID;
			Count = count;
		}

		private ItemInfoTab Info
		{
			get { return MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(ID); }
		}

		public string Name
		{
			get
			{
				switch (Flag)
				{
				case CommonFlag.eItem:
					return Info.name;
				case CommonFlag.eCoin:
					return "金币";
				case CommonFlag.eRmb:
					return "¥";
				case CommonFlag.ePVPScore:
					return "竞技积分";
				case CommonFlag.eCupRaceMoney:
					return "联赛币";
				default:
					return "钻石";
				}
			}
		}

		public string ColorCode
		{
			get { return Flag == CommonFlag.eItem ? Quality.color(Info.quality) : "[ffff00]"; }
		}

		/// <summary>
		/// Reads "201001*3" (3 of item 201001) or "eCoin*500" (500 coins).
		/// </summary>
		public static CommonFlagData parseItem(string text)
		{
			string[] parts = text.Split('*');
			int count = int.Parse(parts[1]);
			int itemID;
			if (int.TryParse(parts[0], out itemID))
			{
				return new CommonFlagData(itemID, count);
			}
			return new CommonFlagData((CommonFlag)System.Enum.Parse(typeof(CommonFlag), parts[0]), count);
		}
	}
}
