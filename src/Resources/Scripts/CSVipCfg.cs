// Game settings read by the screens.
public static class CSVipCfg
{
	// The fragment that stands in for any missing suit fragment when merging equipment.
	public static int getUniversalFragmentID()
	{
		return 201003;
	}

	// Arena reward stages by rank: 1, 2-10, 11-50, 51-200, and the unranked (0 or past 200).
	static readonly int[] s_stageFirstRanks = { 1, 2, 11, 51 };
	static readonly string[] s_stageRanges = { "1", "2-10", "11-50", "51-200", "" };
	static readonly int[] s_stageScores = { 500, 300, 200, 100, 50 };
	static readonly int[] s_stageVipMoney = { 100, 60, 30, 10, 0 };

	public static int getPVPStageIndex(int rank)
	{
		int stage = s_stageFirstRanks.Length;
		for (int i = 0; i < s_stageFirstRanks.Length; i++)
		{
			if (rank >= s_stageFirstRanks[i] && rank <= 200)
			{
				stage = i;
			}
		}
		return stage;
	}

	public static int getPVPStageScoreReward(int stage)
	{
		return stage < s_stageScores.Length ? s_stageScores[stage] : 0;
	}

	public static int getPVPStageScoreVipMoney(int stage)
	{
		return stage < s_stageVipMoney.Length ? s_stageVipMoney[stage] : 0;
	}

	// An empty range: there is no such stage.
	public static string getPVPStageRankRange(int stage)
	{
		return stage < s_stageRanges.Length ? s_stageRanges[stage] : "";
	}

	// Diamonds that end an arena cooldown at once.
	public static int getPVPClearCDNeed()
	{
		return 20;
	}

	// The store entries that sell one more challenge, in the arena and in the melee.
	public static int getBuyPVPStoreID()
	{
		return 31;
	}

	public static int getBuyPVPStoreID2()
	{
		return 32;
	}

	// Diamonds that refresh a store's offers.
	public static int getRandomShopRefreshCost(StoreType storeType)
	{
		return storeType == StoreType.ePVPItem ? 50 : 20;
	}
}
