using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The message box. A caller fills the shared option, then shows the box; the box keeps a
	/// copy, and on a button calls callbackFun by name on callbackObj with a Ret. A box with no
	/// buttons waits for the server.
	/// </summary>
	public class UIMsgbox : IBaseUI<UIMsgbox>
	{
		public enum Style
		{
			NO_BTN,
			ONE_OK_BTN,
			CANCEL_OK_BTN,
			OK_CANCEL_BTN
		}

		public class Option
		{
			public Style style;

			public string strContent;

			/// <summary>
			/// Seconds until the box answers Cancel by itself; 0 for never.
			/// </summary>
			public float fCountdown;

			public GameObject callbackObj;

			public string callbackFun;

			public object callbackParam;

			public int contentLineWidth;

			/// <summary>
			/// Whether loading a scene closes the box.
			/// </summary>
			public bool hideWhenLoading;

			public Option()
			{
				reset();
			}

			public void reset()
			{
				style = Style.ONE_OK_BTN;
				strContent = string.Empty;
				fCountdown = 0f;
				callbackObj = null;
				callbackFun = null;
				callbackParam = null;
				contentLineWidth = 400;
				hideWhenLoading = true;
			}

			public Option clone()
			{
				return (Option)MemberwiseClone();
			}
		}

		public class Ret
		{
			public bool bOK;

			public object callBackParam;
		}

		public static Option option = new Option();

		public UILabel m_labelContent;

		public UIButton m_btnOK;

		public UIButton m_btnCancel;

		private Option m_curOption = new Option();

		private float m_countdownEnd;

		public Style CurStyle
		{
			get { return m_curOption.style; }
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			m_curOption = option.clone();
			m_labelContent.text = m_curOption.strContent;
			m_labelContent.width = m_curOption.contentLineWidth;
			m_btnOK.gameObject.SetActive(m_curOption.style != Style.NO_BTN);
			m_btnCancel.gameObject.SetActive(m_curOption.style == Style.CANCEL_OK_BTN || m_curOption.style == Style.OK_CANCEL_BTN);
			// OK stands on the right of Cancel, or on its left for OK_CANCEL_BTN.
			m_btnOK.transform.localPosition = new Vector3(m_curOption.style == Style.OK_CANCEL_BTN ? -120f : 120f, -100f, 0f);
			m_btnCancel.transform.localPosition = new Vector3(-m_btnOK.transform.localPosition.x, -100f, 0f);
			m_countdownEnd = m_curOption.fCountdown > 0f ? Time.time + m_curOption.fCountdown : 0f;
		}

		protected override void Update()
		{
			if (m_countdownEnd > 0f && Time.time >= m_countdownEnd)
			{
				onClickCancel();
			}
		}

		public void onClickOK()
		{
			close(true);
		}

		public void onClickCancel()
		{
			close(false);
		}

		private void close(bool ok)
		{
			hide();
			if (m_curOption.callbackObj != null && !string.IsNullOrEmpty(m_curOption.callbackFun))
			{
				m_curOption.callbackObj.SendMessage(m_curOption.callbackFun, new Ret { bOK = ok, callBackParam = m_curOption.callbackParam });
			}
		}

		/// <summary>
		/// Closes a shown box, without answering, when a scene loads and the box asked for it.
		/// </summary>
		public static void hideForLoading()
		{
			if (isSimpleShow() && Instance.m_curOption.hideWhenLoading)
			{
				simpleHide();
			}
		}
	}
}
