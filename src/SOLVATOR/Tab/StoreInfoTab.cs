namespace SOLVATOR
{
	/// <summary>
	/// A store entry: the store it is in, the item it sells, its price (a charge entry's price
	/// is the server's, in money) and its daily limit.
	/// </summary>
	public class StoreInfoTab
	{
		public int id;

		public StoreType storeType;

		public int itemID;

		public CommonFlagData singlePrice;

		/// <summary>
		/// How many may be bought a day (more with VIP); 0 for no limit.
		/// </summary>
		public int buyCountWithVIP;
	}
}
