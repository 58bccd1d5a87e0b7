namespace SOLVATOR
{
	/// <summary>
	/// Parts of random role names: a surname, and a given name for each sex; any may be empty.
	/// </summary>
	public class NameInfoTab
	{
		public int id;

		public string surname;

		public string maleName;

		public string femaleName;
	}
}
