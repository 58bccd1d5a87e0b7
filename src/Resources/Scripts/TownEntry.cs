// The town's entry script: shows the town's main screen.
public class TownEntry
{
	public TownEntry()
	{
		UITownMain.simpleShow();
	}
}
