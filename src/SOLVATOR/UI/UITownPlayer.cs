namespace SOLVATOR
{
	/// <summary>
	/// A role's details, opened on a tab.
	/// </summary>
	public class UITownPlayer : TownPanel<UITownPlayer>
	{
		public enum Tab
		{
			eEquip
		}
	}
}
