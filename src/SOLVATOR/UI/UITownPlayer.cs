namespace SOLVATOR
{
	/// <summary>
	/// A role's details, opened on a tab.
	/// </summary>
	public class UITownPlayer : IBaseUI<UITownPlayer>
	{
		public enum Tab
		{
			eEquip
		}
	}
}
