namespace SOLVATOR
{
	/// <summary>
	/// A scene: the engine scene it loads and the script that runs when it is entered; for a
	/// battle map, where the world map shows it: difficulty (1 normal, 2 elite), section, index.
	/// </summary>
	public class SceneInfoTab
	{
		public int id;

		public string name;

		public string entryScript;

		public int difficulty;

		public int section;

		public int index;

		/// <summary>
		/// The map's place, as "normal 1-2".
		/// </summary>
		public string formatIndex
		{
			get { return string.Format("[00ff00]{0} {1}-{2}", difficulty == 2 ? "精英" : "普通", section, index); }
		}
	}
}
