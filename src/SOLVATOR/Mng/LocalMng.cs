using System.Linq;
using GameNet.Protocol;

namespace SOLVATOR
{
	/// <summary>
	/// The client's copy of the player's data. It hears every server message first, keeps what
	/// it holds up to date, then hands the message on to its own listeners.
	/// </summary>
	public class LocalMng : MonoSingleton<LocalMng>
	{
		public delegate void OnSendLocalMsg(CMessage msg);

		public RoleInfo m_roleInfo = new RoleInfo();

		/// <summary>
		/// The game servers, from the ServerInfo setting.
		/// </summary>
		public ServerList m_serverInfoList;

		private OnSendLocalMsg m_listeners;

		protected override void Awake()
		{
			base.Awake();
			m_serverInfoList = new ServerList { servers = MonoSingleton<ResTableMng>.Instance.getTable<ServerInfo>().Values.ToList() };
			MonoSingleton<NetMng>.Instance.regeditListener(onPostNetMsg);
		}

		public void regeditListener(OnSendLocalMsg listener)
		{
			m_listeners += listener;
		}

		public void releaseListener(OnSendLocalMsg listener)
		{
			m_listeners -= listener;
		}

		private void onPostNetMsg(CMessage msg)
		{
			switch (msg.m_protoBody.cmd)
			{
			case CmdEnum.Login:
				if (((NoticeRet)msg.GetProtoObj(typeof(NoticeRet))).ret == 0)
				{
					MonoSingleton<Config>.Instance.addHistoryServer(MonoSingleton<NetMng>.Instance.m_curLoginInfo.account, MonoSingleton<NetMng>.Instance.m_curGameServerInfo);
				}
				break;
			}
			if (m_listeners != null)
			{
				m_listeners(msg);
			}
		}

		/// <summary>
		/// Forgets the player's data and the login.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			clearWithoutLogin();
			MonoSingleton<NetMng>.Instance.m_curLoginInfo = new LoginInfo();
		}

		/// <summary>
		/// Forgets the player's data but keeps the login, as when going back to the server list.
		/// </summary>
		public void clearWithoutLogin()
		{
			m_roleInfo = new RoleInfo();
		}

		/// <summary>
		/// Enters the town with the role, telling the channel which role plays.
		/// </summary>
		public void startEnterTown()
		{
			MonoSingleton<PlatformMng>.Instance.SelectRole(m_roleInfo.dbid, m_roleInfo.name, m_roleInfo.level);
			MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.TownSceneID);
		}

		/// <summary>
		/// Enters the story map a new role starts in.
		/// </summary>
		public void startEnterStoryMap()
		{
			MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.StoryMapSceneID);
		}
	}
}
