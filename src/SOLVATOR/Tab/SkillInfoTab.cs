namespace SOLVATOR
{
	/// <summary>
	/// A skill at one level: the next level is the row id + 1, reached at learnLevel for
	/// learnCost; a stage of the skill is the row id + 100000 × stage.
	/// </summary>
	public class SkillInfoTab
	{
		public int id;

		public string name;

		public string icon;

		public int level;

		public uint learnLevel;

		public CommonFlagData learnCost;

		public string desc;
	}
}
