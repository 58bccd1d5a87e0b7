using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// Asks how many to buy: the caller fills the shared option, then shows the box. OK calls
	/// callbackFun by name on callbackObj with { viewItem, count }, unless, with compareMoney, the
	/// role cannot pay for that many.
	/// </summary>
	public class UIInputNum : IBaseUI<UIInputNum>
	{
		public class Option
		{
			public string strTitle;

			public GameObject callbackObj;

			public string callbackFun;

			public Item viewItem;

			public int maxNum;

			public CommonFlagData singlePrice;

			public bool compareMoney;

			public Option()
			{
				reset();
			}

			public void reset()
			{
				strTitle = string.Empty;
				callbackObj = null;
				callbackFun = null;
				viewItem = null;
				maxNum = 1;
				singlePrice = new CommonFlagData(CommonFlag.eCoin);
				compareMoney = false;
			}

			public Option clone()
			{
				return (Option)MemberwiseClone();
			}
		}

		public static Option option = new Option();

		public UILabel m_labelTitle;

		public ItemSlot m_slot;

		public UIInput m_inputNum;

		public UILabel m_labelPrice;

		private Option m_curOption = new Option();

		/// <summary>
		/// The count typed, kept within 0 and the most that may be bought.
		/// </summary>
		public int Count
		{
			get
			{
				int count;
				int.TryParse(m_inputNum.value, out count);
				return Mathf.Clamp(count, 0, m_curOption.maxNum);
			}
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			m_curOption = option.clone();
			m_labelTitle.text = m_curOption.strTitle;
			m_slot.setData(m_curOption.viewItem);
			m_inputNum.value = "1";
			m_labelPrice.text = string.Format("单价: {0}{1}", m_curOption.singlePrice.Name, m_curOption.singlePrice.Count);
		}

		public void onOK()
		{
			int count = Count;
			CommonFlagData total = new CommonFlagData(m_curOption.singlePrice.Flag, m_curOption.singlePrice.Count * count);
			if (m_curOption.compareMoney && !MonoSingleton<LocalMng>.Instance.checkCommonFlagDataCount(total))
			{
				IBaseUI<UIFloatMng>.Instance.genTopTip(string.Format("[ff0000]{0}不足", total.Name), 28);
				return;
			}
			hide();
			m_curOption.callbackObj.SendMessage(m_curOption.callbackFun, new object[] { m_curOption.viewItem, count });
		}

		public void onCancel()
		{
			hide();
		}
	}
}
