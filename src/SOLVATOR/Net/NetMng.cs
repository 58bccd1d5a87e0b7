using System;
using GameNet.Protocol;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The connection to the game server. Messages that arrive are handed to the listeners on the
	/// main thread, one frame at a time; a reply also closes the box that waited for it.
	/// </summary>
	public class NetMng : MonoSingleton<NetMng>
	{
		public delegate void OnPostNetMsg(CMessage msg);

		public TcpSession m_mainTcpSession = new TcpSession();

		/// <summary>
		/// The chat server's connection.
		/// </summary>
		public TcpSession m_chatTcpSession = new TcpSession();

		/// <summary>
		/// The account and session that log in to the game server.
		/// </summary>
		public LoginInfo m_curLoginInfo = new LoginInfo();

		public ServerInfo m_curGameServerInfo;

		private OnPostNetMsg m_listeners;

		private uint m_serverTime;

		private float m_serverTimeAt;

		private uint m_lastFrameTime;

		/// <summary>
		/// The server's clock now, in the local time zone (seconds since 1970).
		/// </summary>
		public uint CurServerTime32
		{
			get { return utcToLocalTime(m_serverTime + (uint)(Time.realtimeSinceStartup - m_serverTimeAt)); }
		}

		public uint utcToLocalTime(uint utcTime)
		{
			return (uint)(utcTime + TimeZoneInfo.Local.BaseUtcOffset.TotalSeconds);
		}

		public void regeditListener(OnPostNetMsg listener)
		{
			m_listeners += listener;
		}

		public void releaseListener(OnPostNetMsg listener)
		{
			m_listeners -= listener;
		}

		public void SendProto(CmdEnum cmd, object msg = null)
		{
			m_mainTcpSession.Send(cmd, CMessage.Serialize(msg));
		}

		/// <summary>
		/// Sends a request and waits for its reply behind the waiting box.
		/// </summary>
		public void waitSendProto(CmdEnum cmd, object msg = null)
		{
			SendProto(cmd, msg);
			showWaitServerMsgbox("等待服务器响应...", true, null);
		}

		/// <summary>
		/// Shows a box with no buttons that waits for the server's reply.
		/// </summary>
		public void showWaitServerMsgbox(string text, bool hideWhenLoading, MonoBehaviour parentUI)
		{
			UIMsgbox.option.reset();
			UIMsgbox.option.style = UIMsgbox.Style.NO_BTN;
			UIMsgbox.option.strContent = text;
			UIMsgbox.option.hideWhenLoading = hideWhenLoading;
			IBaseUI<UIMsgbox>.simpleShow();
			IBaseUI<UIMsgbox>.Instance.setParentUI(parentUI);
		}

		/// <summary>
		/// Tells the player the connection ended; with returnLogin, OK goes back to login.
		/// </summary>
		public void showDisconnectedMsgbox(string text, bool hideWhenLoading, MonoBehaviour parentUI, bool returnLogin, int contentLineWidth)
		{
			UIMsgbox.option.reset();
			UIMsgbox.option.style = UIMsgbox.Style.ONE_OK_BTN;
			UIMsgbox.option.strContent = text;
			UIMsgbox.option.hideWhenLoading = hideWhenLoading;
			UIMsgbox.option.contentLineWidth = contentLineWidth;
			UIMsgbox.option.callbackObj = gameObject;
			UIMsgbox.option.callbackFun = "callbackDisconnected";
			UIMsgbox.option.callbackParam = returnLogin;
			IBaseUI<UIMsgbox>.simpleShow();
			IBaseUI<UIMsgbox>.Instance.setParentUI(parentUI);
		}

		private void callbackDisconnected(UIMsgbox.Ret ret)
		{
			if ((bool)ret.callBackParam)
			{
				MonoSingleton<PlatformMng>.Instance.LoginOut();
			}
		}

		private void Update()
		{
			// The server clock's second and minute are told to the frame they change on.
			uint now = CurServerTime32;
			Util.secondChanged = now != m_lastFrameTime;
			Util.minuteChanged = now / 60 != m_lastFrameTime / 60;
			m_lastFrameTime = now;
			CMessage msg;
			while (m_mainTcpSession.TryReceive(out msg))
			{
				if (IBaseUI<UIMsgbox>.isSimpleShow() && IBaseUI<UIMsgbox>.Instance.CurStyle == UIMsgbox.Style.NO_BTN)
				{
					IBaseUI<UIMsgbox>.simpleHide();
				}
				switch (msg.m_protoBody.cmd)
				{
				case CmdEnum.Disconnect:
					showDisconnectedMsgbox("与服务器的连接已断开", true, this, true, 400);
					break;
				case CmdEnum.Login:
					m_serverTime = ((NoticeRet)msg.GetProtoObj(typeof(NoticeRet))).time;
					m_serverTimeAt = Time.realtimeSinceStartup;
					break;
				}
				if (m_listeners != null)
				{
					m_listeners(msg);
				}
			}
		}
	}
}
