/*
 * Runs the game-server picker. It pages the server list held by LocalMng six entries at a time,
 * and a separate button shows the server that matches the account's latest history entry. Every
 * click on a server or a page arrow re-runs reset, which recomputes the page, the selection and
 * the history match and redraws all the buttons. onSelectOK connects the main TCP session to the
 * chosen server. The listener then chains ConnectSucc to Login and Login to RoleList, and the
 * RoleList reply leads to either role creation or the town.
 */
using GameNet.Protocol;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UISelectServer")]
	public class UISelectServer : IBaseUI<UISelectServer>
	{
		public UIButton m_serverNearBtn;

		public UIButton[] m_serverBtns;

		public UIButton m_pageUpBtn;

		public UIButton m_pageDownBtn;

		protected int m_curPage;

		protected int m_curGlobalIndex;

		protected int m_curHistoryIndex = -1;

		/// <summary>
		/// This is the page count rounded up, with a minimum of 1. For example, 13 servers give 2 +
		/// 1 = 3 pages, and 0 servers give 1 page.
		/// </summary>
		protected int PageCount
		{
			get
			{
				ServerList serverInfoList = MonoSingleton<LocalMng>.Instance.m_serverInfoList;
				int pages = serverInfoList.servers.Count / 6;
				if (serverInfoList.servers.Count % 6 > 0)
				{
					pages++;
				}
				return Mathf.Max(1, pages);
			}
		}

		/// <summary>
		/// This is the selection's slot on the current page, or -1 when the selection lies on
		/// another page. For example, global index 8 on page 1 gives 2.
		/// </summary>
		protected int LocalIndex
		{
			get
			{
				int page = m_curGlobalIndex / 6;
				if (page == m_curPage)
				{
					return m_curGlobalIndex % 6;
				}
				return -1;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
			MonoSingleton<NetMng>.Instance.regeditListener(onPostNetMsg);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (MonoSingleton<NetMng>.HasInstance)
			{
				MonoSingleton<NetMng>.Instance.releaseListener(onPostNetMsg);
			}
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			ServerList serverInfoList = MonoSingleton<LocalMng>.Instance.m_serverInfoList;
			int count = serverInfoList.servers.Count;
			// Both arguments must be boxed ints. UISelectRole passes (0, -1), and the click
			// handlers pass the current page and an index.
			int page = (int)arg1;
			int index = (int)arg2;
			int historyIndex = -1;
			List<HistoryServerCfg> historyServerCfgList = MonoSingleton<Config>.Instance.getHistoryServerCfgList(MonoSingleton<NetMng>.Instance.m_curLoginInfo.account, true);
			// Only the first history entry is compared, and it is matched against the list by
			// server name. historyIndex stays -1 when there is no history or no name matches.
			if (historyServerCfgList.Count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					ServerInfo serverInfo = serverInfoList.servers[i];
					if (serverInfo.serverName.Equals(historyServerCfgList[0].serverInfo.serverName))
					{
						historyIndex = i;
						break;
					}
				}
			}
			// A negative index means no explicit choice, so the history server is selected.
			if (index < 0)
			{
				index = historyIndex;
			}
			m_curPage = Mathf.Clamp(page, 0, PageCount - 1);
			// The selection is clamped to 0..count-1, so a missing history index becomes server 0.
			// With an empty list, Min(0, -1) gives -1, and onSelectOK then does nothing.
			m_curGlobalIndex = Mathf.Min(Mathf.Max(index, 0), count - 1);
			m_curHistoryIndex = historyIndex;
			setItem(m_serverNearBtn, m_curHistoryIndex);
			// This assumes m_serverBtns has at least six buttons. Slots past the end of the list
			// are hidden by setItem.
			for (int j = 0; j < 6; j++)
			{
				setItem(m_serverBtns[j], m_curPage * 6 + j);
			}
			// The up arrow leads to a later page and the down arrow to an earlier one. Each arrow
			// is shown only when such a page exists.
			m_pageUpBtn.gameObject.SetActive(m_curPage < PageCount - 1);
			m_pageDownBtn.gameObject.SetActive(m_curPage > 0);
		}

		private void setItem(UIButton button, int index)
		{
			ServerList serverInfoList = MonoSingleton<LocalMng>.Instance.m_serverInfoList;
			// An out-of-range index hides the button. The near button is hidden this way when
			// there is no history match.
			if (index >= 0 && index < serverInfoList.servers.Count)
			{
				button.gameObject.SetActive(true);
				UILabel txtName = GameUtil.findChild<UILabel>(button.transform, "Txt_name");
				UISprite imgSelectFlag = GameUtil.findChild<UISprite>(button.transform, "Img_selectFlag");
				UISprite imgFlag = GameUtil.findChild<UISprite>(button.transform, "Img_flag");
				ServerInfo serverInfo = serverInfoList.servers[index];
				txtName.text = serverInfo.serverName;
				imgSelectFlag.gameObject.SetActive(m_curGlobalIndex == index);
				// The status bits are tested in the order 0x01, 0x10, 0x08, 0x20, and the first
				// bit set picks the sprite. For example, status 0x18 shows the 0x10 sprite.
				if ((serverInfo.gameServerStatus & 1) == 1)
				{
					imgFlag.spriteName = "weihu";
				}
				else if ((serverInfo.gameServerStatus & 0x10) == 16)
				{
					imgFlag.spriteName = "zuixin";
				}
				else if ((serverInfo.gameServerStatus & 8) == 8)
				{
					imgFlag.spriteName = "huobao";
				}
				else if ((serverInfo.gameServerStatus & 0x20) == 32)
				{
					imgFlag.spriteName = "xinpin";
				}
				else
				{
					imgFlag.spriteName = "empty";
				}
				// The button's first onClick argument becomes the global index, which is what
				// onSelectServer receives.
				button.onClick[0].parameters[0] = new EventDelegate.Parameter(index);
			}
			else
			{
				button.gameObject.SetActive(false);
			}
		}

		private void onPostNetMsg(CMessage msg)
		{
			if (isShow() && msg.m_socketHashCode == MonoSingleton<NetMng>.Instance.m_mainTcpSession.SocketHashCode)
			{
				switch (msg.m_protoBody.cmd)
				{
				case CmdEnum.ConnectSucc:
				{
					LoginInfo loginInfo = new LoginInfo();
					loginInfo.account = MonoSingleton<NetMng>.Instance.m_curLoginInfo.account;
					loginInfo.sid = MonoSingleton<NetMng>.Instance.m_curLoginInfo.sid;
					// serverID comes from m_curGameServerInfo, which onSelectOK stores before
					// connecting.
					loginInfo.serverID = MonoSingleton<NetMng>.Instance.m_curGameServerInfo.serverID;
					MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.Login, loginInfo);
					MonoSingleton<NetMng>.Instance.showWaitServerMsgbox("获取角色数据...", true, this);
					break;
				}
				case CmdEnum.Login:
				{
					NoticeRet noticeRet = (NoticeRet)msg.GetProtoObj(typeof(NoticeRet));
					switch (noticeRet.ret)
					{
					// A result of 0 asks for the role list. Any other result shows a disconnect
					// box with the server's text.
					case 0:
						MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.RoleList);
						MonoSingleton<NetMng>.Instance.showWaitServerMsgbox("获取角色数据...", true, this);
						break;
					default:
						MonoSingleton<NetMng>.Instance.showDisconnectedMsgbox(noticeRet.str, true, this, false, 250);
						break;
					}
					break;
				}
				case CmdEnum.RoleList:
					MonoSingleton<LocalMng>.Instance.m_roleInfo = (RoleInfo)msg.GetProtoObj(typeof(RoleInfo));
					MonoSingleton<LocalMng>.Instance.m_roleInfo.updateVocationData();
					// Null vocations after updateVocationData take the role-creation path. The
					// screen fades for 2 s, and the callback hides this screen and opens
					// UISelectRole at job -1, which becomes job 0.
					if (MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations == null)
					{
						System.Action callback = delegate
						{
							hide();
							IBaseUI<UISelectRole>.simpleShow(-1);
							MonoSingleton<CSLightMng>.Instance.callCurEntryMemberFun("update");
						};
						IBaseUI<UIBlackFade>.simpleShow(callback, delegate
						{
						}, 2f);
					}
					else
					{
						MonoSingleton<LocalMng>.Instance.startEnterTown();
					}
					break;
				}
			}
		}

		public void onReturn()
		{
			MonoSingleton<PlatformMng>.Instance.LoginOut();
		}

		public void onSelectServer(int index)
		{
			// The current page is kept and only the selection changes.
			reset(m_curPage, index);
		}

		public void onPageUp()
		{
			// The selection is kept when paging. Its highlight shows only while it lies on the
			// visible page.
			reset(m_curPage + 1, m_curGlobalIndex);
		}

		public void onPageDown()
		{
			reset(m_curPage - 1, m_curGlobalIndex);
		}

		public void onSelectOK()
		{
			if (m_curGlobalIndex >= 0)
			{
				ServerList serverInfoList = MonoSingleton<LocalMng>.Instance.m_serverInfoList;
				ServerInfo serverInfo = serverInfoList.servers[m_curGlobalIndex];
				// A server with status bit 0x01 set is not connected to, and the click does
				// nothing.
				if ((serverInfo.gameServerStatus & 1) != 1)
				{
					MonoSingleton<NetMng>.Instance.m_curGameServerInfo = serverInfo;
					MonoSingleton<NetMng>.Instance.m_mainTcpSession.Connect(serverInfo.gameServerHost, serverInfo.gameServerport, true, true);
					MonoSingleton<NetMng>.Instance.showWaitServerMsgbox("连接游戏服务器...", true, this);
					MonoSingleton<PlatformMng>.Instance.SelectGameServer((uint)serverInfo.serverID, serverInfo.serverName);
				}
			}
		}
	}
}
