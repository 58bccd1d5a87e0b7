// Game settings read by the screens.
public static class CSVipCfg
{
	// The fragment that stands in for any missing suit fragment when merging equipment.
	public static int getUniversalFragmentID()
	{
		return 201003;
	}

	// Arena reward stages, from the unranked (0 or past 200) up to rank 1: 51-200, 11-50, 2-10, 1.
	// The stage after a player's own is the next one to reach.
	static readonly int[] s_stageLastRanks = { 0, 200, 50, 10, 1 };
	static readonly string[] s_stageRanges = { "", "51-200", "11-50", "2-10", "1" };
	static readonly int[] s_stageScores = { 50, 100, 200, 300, 500 };
	static readonly int[] s_stageVipMoney = { 0, 10, 30, 60, 100 };

	public static int getPVPStageIndex(int rank)
	{
		int stage = 0;
		for (int i = 1; i < s_stageLastRanks.Length; i++)
		{
			if (rank >= 1 && rank <= s_stageLastRanks[i])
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
