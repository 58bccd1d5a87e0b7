namespace SOLVATOR
{
	/// <summary>
	/// About the game, opened from the settings.
	/// </summary>
	public class UITownAbout : TownPanel<UITownAbout>
	{
	}
}
