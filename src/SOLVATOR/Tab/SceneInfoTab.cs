namespace SOLVATOR
{
	/// <summary>
	/// A scene: the engine scene it loads and the script that runs when it is entered.
	/// </summary>
	public class SceneInfoTab
	{
		public int id;

		public string name;

		public string entryScript;
	}
}
