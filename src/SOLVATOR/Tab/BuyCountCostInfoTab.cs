namespace SOLVATOR
{
	/// <summary>
	/// A price tier for buying challenges: from the id-th purchase of the day on, until the next
	/// tier, one costs buyPVPCost.
	/// </summary>
	public class BuyCountCostInfoTab
	{
		public int id;

		public CommonFlagData buyPVPCost;
	}
}
