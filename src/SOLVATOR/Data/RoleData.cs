namespace SOLVATOR
{
	/// <summary>
	/// A vocation's listed skills, in the order of its skill buttons.
	/// </summary>
	public enum SkillIndex
	{
		None,
		SP1,
		SP2,
		SP3,
		SP4,
		SP5,
		SP6
	}

	/// <summary>
	/// The rankings.
	/// </summary>
	public enum TopType
	{
		eNone,
		ePVP,
		ePVP2
	}
}
