// Game settings read by the screens.
public static class CSVipCfg
{
	// The fragment that stands in for any missing suit fragment when merging equipment.
	public static int getUniversalFragmentID()
	{
		return 201003;
	}
}
