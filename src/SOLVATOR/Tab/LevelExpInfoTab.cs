namespace SOLVATOR
{
	/// <summary>
	/// The experience that fills a level (id), for the role and for a sprite.
	/// </summary>
	public class LevelExpInfoTab
	{
		public int id;

		public uint roleExp;

		public uint spriteExp;
	}
}
