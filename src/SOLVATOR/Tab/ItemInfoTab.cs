namespace SOLVATOR
{
	/// <summary>
	/// An item: what it is, who may wear it and where (equipPart from 1, 0 for none), the suit it
	/// belongs to, and what recovering it gives ([coins, id1, count1, ...]).
	/// </summary>
	public class ItemInfoTab
	{
		public int id;

		public string name;

		public ItemType type;

		public ItemQuality quality;

		public uint needVocation;

		public int equipPart;

		public int suit;

		public int[] resolves;

		/// <summary>
		/// The name in its quality's colour.
		/// </summary>
		public string formatName
		{
			get { return Quality.color(quality) + name + "[-]"; }
		}
	}
}
