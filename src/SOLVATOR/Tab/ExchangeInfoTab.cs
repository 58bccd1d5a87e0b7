using System.Collections.Generic;

namespace SOLVATOR
{
	/// <summary>
	/// How the item id is made: its costs (money first, then the stuff), the name of its grade,
	/// and the chance in percent that a gem merge succeeds.
	/// </summary>
	public class ExchangeInfoTab
	{
		public int id;

		public string name;

		public List<CommonFlagData> costs;

		public int sucRate;
	}
}
