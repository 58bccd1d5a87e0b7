
namespace SOLVATOR
{
	/// <summary>
	/// The login screen. When the channel owns login, showing it starts the channel's login, and
	/// a successful one enters by itself; otherwise the player types an account and enters.
	/// </summary>
	public class UILogin : IBaseUI<UILogin>
	{
		public UIInput m_inputAccount;

		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			bool autoEnter = MonoSingleton<PlatformMng>.Instance.LoginShowType == PlatformLoginShowType.eAutoEnter;
			m_inputAccount.gameObject.SetActive(!autoEnter);
			if (autoEnter)
			{
				MonoSingleton<PlatformMng>.Instance.LoginIn();
			}
		}

		/// <summary>
		/// Keeps the account and its session for the game server's login, and opens the server list.
		/// </summary>
		public void onLoginEnter()
		{
			LoginInfo loginInfo = MonoSingleton<NetMng>.Instance.m_curLoginInfo;
			if (MonoSingleton<PlatformMng>.Instance.IsThirdPlatformLogin)
			{
				loginInfo.account = MonoSingleton<PlatformMng>.Instance.LoginAccount;
				loginInfo.sid = MonoSingleton<PlatformMng>.Instance.LoginPassword;
			}
			else
			{
				loginInfo.account = m_inputAccount.value;
				loginInfo.sid = string.Empty;
			}
			hide();
			IBaseUI<UISelectServer>.simpleShow(0, -1);
		}
	}
}
