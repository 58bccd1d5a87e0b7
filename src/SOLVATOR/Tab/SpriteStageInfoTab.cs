namespace SOLVATOR
{
	/// <summary>
	/// A sprite: its name, model, price, first skill, and its attributes at level 1 with what each
	/// further level adds.
	/// </summary>
	public class SpriteStageInfoTab
	{
		public int id;

		public string name;

		public string modelID;

		public CommonFlagData buyCost;

		public int skillID;

		public int maxHP;

		public int maxHPStep;

		public int phyDam;

		public int phyDamStep;

		public int phyDef;

		public int phyDefStep;

		public int hitRate;

		public int avoidRate;

		public int breakDef;
	}
}
