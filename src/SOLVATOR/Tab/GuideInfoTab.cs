namespace SOLVATOR
{
	/// <summary>
	/// A feature that opens at a level (id); a feature starting with '#' is one the guide leads
	/// the player to.
	/// </summary>
	public class GuideInfoTab
	{
		public int id;

		public string feature;
	}
}
