namespace SOLVATOR
{
	/// <summary>
	/// A store entry: the store it is in, the item it sells and its price (a charge entry's price
	/// is the server's, in money).
	/// </summary>
	public class StoreInfoTab
	{
		public int id;

		public StoreType storeType;

		public int itemID;

		public CommonFlagData singlePrice;
	}
}
