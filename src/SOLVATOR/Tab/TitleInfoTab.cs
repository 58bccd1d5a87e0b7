namespace SOLVATOR
{
	/// <summary>
	/// A title: its kind (1 to 10) and the kind's name, its icon, how it is gained, and the
	/// attributes it gives.
	/// </summary>
	public class TitleInfoTab
	{
		public int id;

		public string name;

		public int type;

		public string typeName;

		public string icon;

		public string gainCond;

		public int maxHP;

		public int phyDam;

		public int phyDef;
	}
}
