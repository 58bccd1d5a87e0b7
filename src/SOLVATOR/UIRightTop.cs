/*
 * Keeps the auto-attack toggle and the AI flag of the camera's controlled unit in step in both
 * directions. reset copies the unit's flag into the toggle, and OnClickAuto copies the toggle back
 * to the unit. While the screen is shown, a local lCtrlUnit message re-runs reset, so the toggle
 * follows a change of controlled unit. OnClickHome opens an OK/Cancel message box, and its
 * callback loads the town scene only when OK is chosen.
 */
using GameNet.Protocol;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UIRightTop")]
	public class UIRightTop : IBaseUI<UIRightTop>
	{
		public UIToggle m_autoAttack;

		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
			// OnDestroy releases this listener. It builds a new delegate for that, which still
			// matches this one because delegate equality compares target and method.
			MonoSingleton<LocalMng>.Instance.regeditListener(new LocalMng.OnSendLocalMsg(onSendLocalMsg));
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// Teardown goes through Instance only when the manager still exists.
			if (MonoSingleton<LocalMng>.HasInstance)
			{
				MonoSingleton<LocalMng>.Instance.releaseListener(new LocalMng.OnSendLocalMsg(onSendLocalMsg));
			}
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			Unit ctrlUnit = MonoSingleton<SceneCamera>.Instance.CtrlUnit;
			if (ctrlUnit != null)
			{
				// The toggle is left as it was when the camera has no controlled unit.
				m_autoAttack.value = ctrlUnit.AIEnable;
			}
		}

		private void onSendLocalMsg(CMessage msg)
		{
			if (isShow())
			{
				switch (msg.m_protoBody.cmd)
				{
				case CmdEnum.lCtrlUnit:
					// The zero arguments are only passed on to the base reset; the toggle is
					// re-read from whichever unit is now controlled.
					reset(0, 0, 0);
					break;
				}
			}
		}

		public void OnClickHome()
		{
			UIMsgbox.option.reset();
			UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
			UIMsgbox.option.strContent = (string)MonoSingleton<CSLightMng>.Instance.callCurEntryMemberFun("mapQuitTip");
			UIMsgbox.option.callbackObj = base.gameObject;
			// The callback is named by a string, so renaming callbackClickHome breaks the link to
			// the message box.
			UIMsgbox.option.callbackFun = "callbackClickHome";
			UIMsgbox.option.contentLineWidth = 600;
			IBaseUI<UIMsgbox>.simpleShow();
			IBaseUI<UIMsgbox>.Instance.setParentUI(this);
		}

		private void callbackClickHome(UIMsgbox.Ret ret)
		{
			if (ret.bOK)
			{
				MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.TownSceneID);
			}
		}

		public void OnClickAuto()
		{
			Unit ctrlUnit = MonoSingleton<SceneCamera>.Instance.CtrlUnit;
			if (ctrlUnit != null)
			{
				ctrlUnit.AIEnable = m_autoAttack.value;
			}
		}
	}
}
