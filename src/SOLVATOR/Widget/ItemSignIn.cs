using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The data of one day's cell of the sign-in grid: the reward, the day, its flag (0 not yet,
	/// 1 to claim, 2 claimed) and the VIP level that doubles it.
	/// </summary>
	public class GridDynItemSignIn : GridDynItem
	{
		public CommonFlagData reward;

		public int day;

		public int signFlag;

		public int doubleNeedVIP;

		private readonly string m_clickFun;

		/// <summary>
		/// depth, the grid's drawing order, has no meaning without a renderer.
		/// </summary>
		public GridDynItemSignIn(CommonFlagData reward, int day, int signFlag, int doubleNeedVIP, int depth, bool active, GameObject callbackObj, string clickFun, string showFun, string hideFun)
			: base(active, callbackObj, showFun, hideFun)
		{
			this.reward = reward;
			this.day = day;
			this.signFlag = signFlag;
			this.doubleNeedVIP = doubleNeedVIP;
			m_clickFun = clickFun;
		}

		/// <summary>
		/// The reward as an item, for its details.
		/// </summary>
		public Item TempItem
		{
			get { return new Item { baseID = reward.ID, curCount = (uint)reward.Count }; }
		}

		protected override Component makeWidget()
		{
			ItemSignIn item = IBaseUIShareData.cloneUIPrefab("ItemSignIn").GetComponent<ItemSignIn>();
			item.setData(this, m_callbackObj, m_clickFun);
			return item;
		}
	}

	/// <summary>
	/// A day of the sign-in grid: its reward, the day, the VIP double mark, and whether it is
	/// claimed or can be. A click is sent by name to the callback object with the cell.
	/// </summary>
	public class ItemSignIn : MonoBehaviour
	{
		public ItemSlot m_slot;

		public UILabel m_labelDay;

		public UILabel m_labelDouble;

		public UISprite m_imgGot;

		public UISprite m_imgCanGet;

		public GridDynItemSignIn data;

		private GameObject m_callbackObj;

		private string m_clickFun;

		public void setData(GridDynItemSignIn cell, GameObject callbackObj, string clickFun)
		{
			data = cell;
			m_callbackObj = callbackObj;
			m_clickFun = clickFun;
			m_slot.setDataEx(cell.reward, null, null);
			m_labelDay.text = string.Format("第{0}天", cell.day);
			m_labelDouble.gameObject.SetActive(cell.doubleNeedVIP > 0);
			m_labelDouble.text = string.Format("VIP{0}双倍", cell.doubleNeedVIP);
			m_imgGot.gameObject.SetActive(cell.signFlag == 2);
			m_imgCanGet.gameObject.SetActive(cell.signFlag == 1);
		}

		private void OnClick()
		{
			m_callbackObj.SendMessage(m_clickFun, this);
		}
	}
}
