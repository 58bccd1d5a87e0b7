using System.Collections.Generic;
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

		/// <summary>
		/// The vocations, by number.
		/// </summary>
		public enum EAccount
		{
			eWarrior = 1,
			eArcher = 2,
			eMaster = 3
		}

		public RoleInfo m_roleInfo = new RoleInfo();

		/// <summary>
		/// The game servers, from the ServerInfo setting.
		/// </summary>
		public ServerList m_serverInfoList;

		private OnSendLocalMsg m_listeners;

		private ItemList m_bagItemList;

		private List<StoreItem> m_storeItems;

		private List<Mission> m_missions;

		/// <summary>
		/// The requests for data sent and not answered yet, so that each is sent once.
		/// </summary>
		private readonly HashSet<CmdEnum> m_asked = new HashSet<CmdEnum>();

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

		/// <summary>
		/// Hands a local message to the listeners.
		/// </summary>
		private void sendLocalMsg(CmdEnum cmd)
		{
			if (m_listeners != null)
			{
				m_listeners(new CMessage(cmd, null));
			}
		}

		private void onPostNetMsg(CMessage msg)
		{
			// What the reply changed, told to the listeners after the reply itself.
			CmdEnum update = CmdEnum.None;
			m_asked.Remove(msg.m_protoBody.cmd);
			switch (msg.m_protoBody.cmd)
			{
			case CmdEnum.Login:
				if (((NoticeRet)msg.GetProtoObj(typeof(NoticeRet))).ret == 0)
				{
					MonoSingleton<Config>.Instance.addHistoryServer(MonoSingleton<NetMng>.Instance.m_curLoginInfo.account, MonoSingleton<NetMng>.Instance.m_curGameServerInfo);
				}
				break;
			case CmdEnum.BagList:
				m_bagItemList = (ItemList)msg.GetProtoObj(typeof(ItemList));
				update = CmdEnum.lBagItemUpdate;
				break;
			case CmdEnum.StoreList:
				m_storeItems = ((StoreItemList)msg.GetProtoObj(typeof(StoreItemList))).items;
				update = CmdEnum.lStoreUpdate;
				break;
			case CmdEnum.MissionList:
				m_missions = ((MissionList)msg.GetProtoObj(typeof(MissionList))).missions;
				update = CmdEnum.lMissionUpdate;
				break;
			case CmdEnum.Exchange:
				// The items made go into the bag.
				foreach (Item item in ((ItemList)msg.GetProtoObj(typeof(ItemList))).items)
				{
					addBagItem(item.baseID, item.curCount);
				}
				update = CmdEnum.lBagItemUpdate;
				break;
			case CmdEnum.StoreBuy:
				StoreItem bought = (StoreItem)msg.GetProtoObj(typeof(StoreItem));
				addBagItem(MonoSingleton<ResTableMng>.Instance.getInfo<StoreInfoTab>(bought.baseID).itemID, bought.buyCount ?? 1);
				update = CmdEnum.lBagItemUpdate;
				break;
			case CmdEnum.ItemSell:
				// The items sold leave the bag.
				foreach (Item item in ((ItemList)msg.GetProtoObj(typeof(ItemList))).items)
				{
					m_bagItemList?.items.RemoveAll(bagItem => bagItem.dbid == item.dbid);
				}
				update = CmdEnum.lBagItemUpdate;
				break;
			}
			if (m_listeners != null)
			{
				m_listeners(msg);
			}
			if (update != CmdEnum.None)
			{
				sendLocalMsg(update);
			}
		}

		private void addBagItem(int baseID, uint count)
		{
			if (m_bagItemList == null)
			{
				return;
			}
			Item held = m_bagItemList.items.Find(item => item.baseID == baseID && MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(baseID).type != ItemType.Equip);
			if (held != null)
			{
				held.curCount += count;
			}
			else
			{
				m_bagItemList.items.Add(new Item { baseID = baseID, curCount = count });
			}
		}

		/// <summary>
		/// Asks the server for data, unless the question is already on its way.
		/// </summary>
		private void ask(CmdEnum cmd)
		{
			if (m_asked.Add(cmd))
			{
				MonoSingleton<NetMng>.Instance.SendProto(cmd);
			}
		}

		/// <summary>
		/// The bag; asks the server for it while none is held (null until it arrives).
		/// </summary>
		public ItemList getBagItemList()
		{
			if (m_bagItemList == null)
			{
				ask(CmdEnum.BagList);
			}
			return m_bagItemList;
		}

		public int getBagItemCountByID(int baseID)
		{
			ItemList list = getBagItemList();
			return list == null ? 0 : list.items.Where(item => item.baseID == baseID).Sum(item => (int)item.curCount);
		}

		/// <summary>
		/// Whether the role holds as much of the item or money as data counts.
		/// </summary>
		public bool checkCommonFlagDataCount(CommonFlagData data)
		{
			int held = data.Flag == CommonFlag.eItem ? getBagItemCountByID(data.ID) : m_roleInfo.getMoney(data.Flag);
			return held >= data.Count;
		}

		/// <summary>
		/// What the store offers now; asks the server for it while none is held.
		/// </summary>
		public List<StoreItem> getStoreItemList()
		{
			if (m_storeItems == null)
			{
				ask(CmdEnum.StoreList);
			}
			return m_storeItems;
		}

		public StoreItem getStoreItem(int storeID)
		{
			List<StoreItem> items = getStoreItemList();
			return items == null ? null : items.Find(item => item.baseID == storeID);
		}

		public List<StoreItem> getStoreItemsByType(StoreType storeType)
		{
			List<StoreItem> items = getStoreItemList();
			return items == null ? new List<StoreItem>() : items.FindAll(item => MonoSingleton<ResTableMng>.Instance.getInfo<StoreInfoTab>(item.baseID).storeType == storeType);
		}

		/// <summary>
		/// Buys one of the store entry at once.
		/// </summary>
		public void quickStoreBuy(int storeID)
		{
			MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.StoreBuy, new StoreItem { baseID = storeID, buyCount = 1 });
		}

		/// <summary>
		/// The mission of that id; asks the server for the missions while none are held.
		/// </summary>
		public Mission getMission(int id)
		{
			if (m_missions == null)
			{
				ask(CmdEnum.MissionList);
				return null;
			}
			return m_missions.Find(mission => mission.id == id);
		}

		/// <summary>
		/// The equipment the vocation at that index can merge, by suit, in table order: one item
		/// of each. None for an index the role has no vocation at.
		/// </summary>
		public Dictionary<int, List<Item>> getMergeSuits(int vocDataIndex)
		{
			Dictionary<int, List<Item>> suits = new Dictionary<int, List<Item>>();
			if (vocDataIndex >= m_roleInfo.vocations.Count)
			{
				return suits;
			}
			uint vocation = m_roleInfo.vocations[vocDataIndex].vocation;
			foreach (int id in MonoSingleton<ResTableMng>.Instance.getTable<ExchangeInfoTab>().Keys)
			{
				ItemInfoTab info = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(id);
				if (info.type == ItemType.Equip && info.needVocation == vocation)
				{
					if (!suits.ContainsKey(info.suit))
					{
						suits[info.suit] = new List<Item>();
					}
					suits[info.suit].Add(new Item { baseID = id, curCount = 1 });
				}
			}
			return suits;
		}

		/// <summary>
		/// The first suit and slot of the vocation whose merge the role can pay: the money, and
		/// the stuff, with universal fragments making up what is missing.
		/// </summary>
		public bool matchSuitMergeCostEnough(int vocDataIndex, out int suitIndex, out int slotIndex)
		{
			int universalID = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getUniversalFragmentID");
			suitIndex = 0;
			foreach (List<Item> suit in getMergeSuits(vocDataIndex).Values)
			{
				for (slotIndex = 0; slotIndex < suit.Count; slotIndex++)
				{
					List<CommonFlagData> costs = MonoSingleton<ResTableMng>.Instance.getInfo<ExchangeInfoTab>(suit[slotIndex].baseID).costs;
					if (checkCommonFlagDataCount(costs[0]) && getBagItemCountByID(costs[1].ID) + getBagItemCountByID(universalID) >= costs[1].Count)
					{
						return true;
					}
				}
				suitIndex++;
			}
			slotIndex = 0;
			return false;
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
			m_bagItemList = null;
			m_storeItems = null;
			m_missions = null;
			m_asked.Clear();
		}

		/// <summary>
		/// Enters the town with the role, telling the channel which role plays, and asks for the
		/// bag on the way.
		/// </summary>
		public void startEnterTown()
		{
			MonoSingleton<PlatformMng>.Instance.SelectRole(m_roleInfo.dbid, m_roleInfo.name, m_roleInfo.level);
			getBagItemList();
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
