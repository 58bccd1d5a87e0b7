using System.Collections.Generic;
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

		/// <summary>
		/// How many other players the town shows, up to m_townAoiMaxRoleCountMax.
		/// </summary>
		public int m_townAoiMaxRoleCount = 10;

		public int m_townAoiMaxRoleCountMax = 30;

		/// <summary>
		/// Set when the player goes back to choose a server and role without logging out.
		/// </summary>
		public bool m_isReturnSelectRole;

		public const int SocialMaxCount = 50;

		/// <summary>
		/// The role a duel is fought against.
		/// </summary>
		public RoleInfo m_socialSoloRoleInfo;

		/// <summary>
		/// The last map won: its stars, its time in seconds, its score (the tens digit for the
		/// second star goal, the units digit for the third), and what each star goal asked.
		/// </summary>
		public int m_lastWinStarCount;

		public int m_lastWinCostTime;

		public int m_lastSFightScore;

		public string m_lastScore1Desc = string.Empty;

		public string m_lastScore2Desc = string.Empty;

		public string m_lastScore3Desc = string.Empty;

		private OnSendLocalMsg m_listeners;

		private ItemList m_bagItemList;

		private List<StoreItem> m_storeItems;

		private List<Mission> m_missions;

		private SignIn m_signIn;

		private SocialInfoList m_socialInfoList;

		private SocialInfoList m_recommendSocialInfoList;

		private readonly Dictionary<uint, RoleInfo> m_otherRoleInfos = new Dictionary<uint, RoleInfo>();

		private List<int> m_unlockMaps;

		private TopPage m_pvpTargets;

		private TopPage m_pvpTargets2;

		private PVPRecordList m_pvpRecordList;

		private PVPRecordList m_pvpRecordList2;

		/// <summary>
		/// Ranking pages, by ranking and page ("ranking:page").
		/// </summary>
		private readonly Dictionary<string, TopPage> m_topPages = new Dictionary<string, TopPage>();

		/// <summary>
		/// The requests for data sent and not answered yet, so that each is sent once.
		/// </summary>
		private readonly HashSet<CmdEnum> m_asked = new HashSet<CmdEnum>();

		protected override void Awake()
		{
			base.Awake();
			m_serverInfoList = new ServerList { servers = new List<ServerInfo>(MonoSingleton<ResTableMng>.Instance.getTable<ServerInfo>().Values) };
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
		/// Hands local messages to the listeners.
		/// </summary>
		public void sendLocalMsg(params CmdEnum[] cmds)
		{
			foreach (CmdEnum cmd in cmds)
			{
				if (m_listeners != null)
				{
					m_listeners(new CMessage(cmd, null));
				}
			}
		}

		private void onPostNetMsg(CMessage msg)
		{
			// What the reply changed, told to the listeners after the reply itself.
			CmdEnum update = CmdEnum.None;
			CmdEnum update2 = CmdEnum.None;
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
				uint boughtCount = bought.buyCount ?? 1;
				StoreInfoTab boughtInfo = MonoSingleton<ResTableMng>.Instance.getInfo<StoreInfoTab>(bought.baseID);
				// The arena's and the melee's challenges bought are challenges left; the rest goes
				// into the bag.
				update = CmdEnum.lRoleInfoUpdate;
				if (bought.baseID == (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getBuyPVPStoreID"))
				{
					m_roleInfo.pvpRemainCount = (m_roleInfo.pvpRemainCount ?? 0) + boughtCount;
				}
				else if (bought.baseID == (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getBuyPVPStoreID2"))
				{
					m_roleInfo.pvpRemainCount2 = (m_roleInfo.pvpRemainCount2 ?? 0) + boughtCount;
				}
				else
				{
					addBagItem(boughtInfo.itemID, boughtCount);
					update = CmdEnum.lBagItemUpdate;
				}
				// What is bought counts towards the day, and down from an entry's daily limit.
				StoreItem offered = m_storeItems == null ? null : m_storeItems.Find(item => item.baseID == bought.baseID);
				if (offered != null)
				{
					offered.hadBuyCount += boughtCount;
					if (boughtInfo.buyCountWithVIP > 0)
					{
						offered.remainCount -= (int)boughtCount;
					}
				}
				update2 = CmdEnum.lStoreUpdate;
				break;
			case CmdEnum.MapDoneReward:
				// The reward claimed: its money and experience go to the role, its items into the bag.
				MapDoneReward reward = (MapDoneReward)msg.GetProtoObj(typeof(MapDoneReward));
				m_roleInfo.coin += reward.money;
				m_roleInfo.exp = (m_roleInfo.exp ?? 0) + reward.exp;
				foreach (Item item in reward.rewardItems)
				{
					addBagItem(item.baseID, item.curCount);
				}
				update = CmdEnum.lRoleInfoUpdate;
				update2 = CmdEnum.lBagItemUpdate;
				break;
			case CmdEnum.StoreRandomRefresh:
				// The store's offers are asked for again.
				m_storeItems = null;
				getStoreItemList();
				break;
			case CmdEnum.MapList:
				m_unlockMaps = ((MapList)msg.GetProtoObj(typeof(MapList))).mapIDs;
				update = CmdEnum.lMapUpdate;
				break;
			case CmdEnum.SocialList:
				m_socialInfoList = (SocialInfoList)msg.GetProtoObj(typeof(SocialInfoList));
				update = CmdEnum.lSocialUpdate;
				break;
			case CmdEnum.RecommendList:
				m_recommendSocialInfoList = (SocialInfoList)msg.GetProtoObj(typeof(SocialInfoList));
				update = CmdEnum.lSocialUpdate;
				break;
			case CmdEnum.FriendRequest:
			case CmdEnum.FriendDel:
				// The friends are asked for again.
				m_socialInfoList = null;
				getSocialInfoList();
				break;
			case CmdEnum.OtherRoleInfo:
				RoleInfo other = (RoleInfo)msg.GetProtoObj(typeof(RoleInfo));
				other.updateVocationData();
				other.isComplete = true;
				m_otherRoleInfos[other.dbid] = other;
				break;
			case CmdEnum.PVPTargets:
				m_pvpTargets = (TopPage)msg.GetProtoObj(typeof(TopPage));
				update = CmdEnum.lTopUpdate;
				break;
			case CmdEnum.PVPTargets2:
				m_pvpTargets2 = (TopPage)msg.GetProtoObj(typeof(TopPage));
				update = CmdEnum.lTopUpdate;
				break;
			case CmdEnum.TopList:
				TopPage page = (TopPage)msg.GetProtoObj(typeof(TopPage));
				m_topPages[page.topType + ":" + page.page] = page;
				update = CmdEnum.lTopUpdate;
				break;
			case CmdEnum.PVPRecordList:
				m_pvpRecordList = (PVPRecordList)msg.GetProtoObj(typeof(PVPRecordList));
				update = CmdEnum.lTopUpdate;
				break;
			case CmdEnum.PVPRecordList2:
				m_pvpRecordList2 = (PVPRecordList)msg.GetProtoObj(typeof(PVPRecordList));
				update = CmdEnum.lTopUpdate;
				break;
			case CmdEnum.PVPStart:
			case CmdEnum.PVPStart2:
				// The challenge is fought as a duel is.
				TopInfo opponent = (TopInfo)msg.GetProtoObj(typeof(TopInfo));
				StartCoroutine(UIPlayerMenu.delaySolo(new UIPlayerMenu.SimpleRoleInfo { dbid = opponent.dbid, name = opponent.name }));
				break;
			case CmdEnum.PVPClearCD:
				m_roleInfo.pvpNextTime = 0;
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.PVPClearCD2:
				m_roleInfo.pvpNextTime2 = 0;
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.ChangePhoto:
				m_roleInfo.photoID = ((RoleInfo)msg.GetProtoObj(typeof(RoleInfo))).photoID;
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.DressTitle:
				// The title asked for is worn, and no other.
				Title dressed = (Title)msg.GetProtoObj(typeof(Title));
				foreach (Title title in m_roleInfo.titles)
				{
					title.isDressed = title.baseID == dressed.baseID;
				}
				m_roleInfo.curTitle = m_roleInfo.titles.Find(title => title.isDressed);
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.SpriteFight:
				// The sprite asked for fights, and no other.
				int fighter = ((SpriteInfo)msg.GetProtoObj(typeof(SpriteInfo))).baseID;
				foreach (SpriteInfo sprite in m_roleInfo.spriteInfos)
				{
					sprite.isFight = sprite.baseID == fighter;
				}
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.SpriteBuy:
				// The sprite bought is the role's, at its first level.
				if (m_roleInfo.spriteInfos == null)
				{
					m_roleInfo.spriteInfos = new List<SpriteInfo>();
				}
				m_roleInfo.spriteInfos.Add(new SpriteInfo { baseID = ((SpriteInfo)msg.GetProtoObj(typeof(SpriteInfo))).baseID, isBuyed = true });
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.SpriteLevelUp:
				// The stones used leave the bag and give their experience; the sprite goes up the
				// levels it fills, no higher than the role.
				SpriteInfo fed = (SpriteInfo)msg.GetProtoObj(typeof(SpriteInfo));
				SpriteInfo grown = getSpriteInfo(fed.baseID);
				uint exp = (grown.exp ?? 0) + (uint)(fed.useStuffCount * SpriteLevelUpStuffExp);
				while (grown.level < m_roleInfo.level && exp >= getSpriteLevelExp(grown.level))
				{
					exp -= getSpriteLevelExp(grown.level);
					grown.level++;
				}
				grown.exp = exp;
				removeBagItem(SpriteLevelUpStuffID, (uint)fed.useStuffCount);
				update = CmdEnum.lRoleInfoUpdate;
				update2 = CmdEnum.lBagItemUpdate;
				break;
			case CmdEnum.UpgradeSkill:
				// Each skill asked for goes up to its next level, the skill table's next row.
				foreach (int skillID in ((SkillList)msg.GetProtoObj(typeof(SkillList))).baseIDs)
				{
					foreach (VocationData vocData in m_roleInfo.vocations)
					{
						int index = vocData.skillIDs.IndexOf(skillID);
						if (index > 0 && MonoSingleton<ResTableMng>.Instance.hasKey<SkillInfoTab>(skillID + 1))
						{
							vocData.skillIDs[index] = skillID + 1;
						}
					}
				}
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.SignInInfo:
				m_signIn = (SignIn)msg.GetProtoObj(typeof(SignIn));
				update = CmdEnum.lRoleInfoUpdate;
				break;
			case CmdEnum.ItemSell:
				// Each item sold leaves the bag: one row of its dbid and base id, as items the
				// client added itself all have dbid 0.
				foreach (Item item in ((ItemList)msg.GetProtoObj(typeof(ItemList))).items)
				{
					if (m_bagItemList != null)
					{
						m_bagItemList.items.Remove(m_bagItemList.items.Find(bagItem => bagItem.dbid == item.dbid && bagItem.baseID == item.baseID));
					}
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
			if (update2 != CmdEnum.None)
			{
				sendLocalMsg(update2);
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

		private void removeBagItem(int baseID, uint count)
		{
			if (m_bagItemList == null)
			{
				return;
			}
			for (int i = m_bagItemList.items.Count - 1; i >= 0 && count > 0; i--)
			{
				Item held = m_bagItemList.items[i];
				if (held.baseID == baseID)
				{
					uint used = System.Math.Min(count, held.curCount);
					held.curCount -= used;
					count -= used;
					if (held.curCount == 0)
					{
						m_bagItemList.items.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Asks the server for data, unless the question is already on its way.
		/// </summary>
		private void ask(CmdEnum cmd, object msg = null)
		{
			if (m_asked.Add(cmd))
			{
				MonoSingleton<NetMng>.Instance.SendProto(cmd, msg);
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
			int count = 0;
			if (list != null)
			{
				foreach (Item item in list.items)
				{
					if (item.baseID == baseID)
					{
						count += (int)item.curCount;
					}
				}
			}
			return count;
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
			m_signIn = null;
			m_socialInfoList = null;
			m_recommendSocialInfoList = null;
			m_otherRoleInfos.Clear();
			m_pvpTargets = null;
			m_pvpTargets2 = null;
			m_pvpRecordList = null;
			m_pvpRecordList2 = null;
			m_topPages.Clear();
			m_unlockMaps = null;
			m_asked.Clear();
		}

		/// <summary>
		/// The vocation's first listed skill whose next level its level reaches (and, with
		/// checkCost, that the role can pay for); None when there is none.
		/// </summary>
		public SkillIndex hasCanUpgradeSkill(VocationData vocData, bool checkCost)
		{
			for (int i = 1; i < vocData.skillIDs.Count; i++)
			{
				SkillInfoTab next;
				if (MonoSingleton<ResTableMng>.Instance.tryGetInfo(vocData.skillIDs[i] + 1, out next) && next.learnLevel <= vocData.level
					&& (!checkCost || checkCommonFlagDataCount(next.learnCost)))
				{
					return SkillIndex.SP1 + i - 1;
				}
			}
			return SkillIndex.None;
		}

		/// <summary>
		/// The role's sprite of that id, or the shop's offer of it at level 1.
		/// </summary>
		public SpriteInfo getSpriteInfo(int baseID)
		{
			SpriteInfo owned = m_roleInfo.spriteInfos == null ? null : m_roleInfo.spriteInfos.Find(info => info.baseID == baseID);
			return owned ?? new SpriteInfo { baseID = baseID };
		}

		public uint getLevelExp(int level)
		{
			return MonoSingleton<ResTableMng>.Instance.getInfo<LevelExpInfoTab>(level).roleExp;
		}

		public uint getSpriteLevelExp(int level)
		{
			return MonoSingleton<ResTableMng>.Instance.getInfo<LevelExpInfoTab>(level).spriteExp;
		}

		/// <summary>
		/// Whether one of the role's sprites can go up a level: it is below the role's level (and,
		/// with checkStuff, a level-up stone is held).
		/// </summary>
		public bool hasCanSpriteLevelUpgrade(bool checkStuff)
		{
			return m_roleInfo.spriteInfos != null && m_roleInfo.spriteInfos.Exists(info => info.level < m_roleInfo.level)
				&& (!checkStuff || getBagItemCountByID(SpriteLevelUpStuffID) > 0);
		}

		/// <summary>
		/// Whether the role's sprites can get better: one can go up a level, or a sprite not yet
		/// owned can be paid for.
		/// </summary>
		public bool hasCanSpriteImprove(bool checkStuff)
		{
			if (hasCanSpriteLevelUpgrade(checkStuff))
			{
				return true;
			}
			foreach (SpriteStageInfoTab info in MonoSingleton<ResTableMng>.Instance.getTable<SpriteStageInfoTab>().Values)
			{
				if (!getSpriteInfo(info.id).isBuyed && checkCommonFlagDataCount(info.buyCost))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The stone that gives a sprite SpriteLevelUpStuffExp experience.
		/// </summary>
		public const int SpriteLevelUpStuffID = 202001;

		public const int SpriteLevelUpStuffExp = 100;

		/// <summary>
		/// Whether the role holds the title, and it has not run out.
		/// </summary>
		public bool isTitleGain(int baseID)
		{
			return m_roleInfo.titles != null && m_roleInfo.titles.Exists(title => title.baseID == baseID && !title.isTimeout);
		}

		/// <summary>
		/// Adds the title's attributes to sum and says what they are.
		/// </summary>
		public string getTitleAttr(UnitAttrSet sum, TitleInfoTab info)
		{
			sum.maxHP += info.maxHP;
			sum.phyDam += info.phyDam;
			sum.phyDef += info.phyDef;
			List<string> parts = new List<string>();
			if (info.maxHP > 0)
			{
				parts.Add("生命+" + info.maxHP);
			}
			if (info.phyDam > 0)
			{
				parts.Add("攻击+" + info.phyDam);
			}
			if (info.phyDef > 0)
			{
				parts.Add("防御+" + info.phyDef);
			}
			return string.Join(" ", parts);
		}

		public int getTitlePower(TitleInfoTab info)
		{
			UnitAttrSet attr = new UnitAttrSet();
			getTitleAttr(attr, info);
			return attr.power;
		}

		/// <summary>
		/// The month's sign-in; asks the server for it while none is held.
		/// </summary>
		private SignIn getSignIn()
		{
			if (m_signIn == null)
			{
				// A sign-in with no day's bit asks for the month's state.
				ask(CmdEnum.SignInInfo);
				return new SignIn();
			}
			return m_signIn;
		}

		/// <summary>
		/// A day's reward: 2 claimed, 1 to claim (the player has logged in that many days), 0 not
		/// yet.
		/// </summary>
		public int getSignInGetFlag(int day)
		{
			SignIn signIn = getSignIn();
			if ((signIn.getFlag & (1u << day)) != 0)
			{
				return 2;
			}
			return day <= signIn.signDays ? 1 : 0;
		}

		public int getSignInDays()
		{
			return getSignIn().signDays;
		}

		/// <summary>
		/// The level and the feature that opens next after level: null when nothing more opens.
		/// </summary>
		public string[] getNextGuildInfo(int level)
		{
			GuideInfoTab next = null;
			foreach (GuideInfoTab info in MonoSingleton<ResTableMng>.Instance.getTable<GuideInfoTab>().Values)
			{
				if (info.id > level && (next == null || info.id < next.id))
				{
					next = info;
				}
			}
			return next == null ? null : new string[] { next.id.ToString(), next.feature };
		}

		/// <summary>
		/// Whether the player has unlocked the map; asks the server for the maps while none are
		/// held.
		/// </summary>
		public bool isMapUnlock(int mapID)
		{
			if (m_unlockMaps == null)
			{
				ask(CmdEnum.MapList);
				return false;
			}
			return m_unlockMaps.Contains(mapID);
		}

		/// <summary>
		/// The furthest map of that difficulty the player has unlocked; null when none is known.
		/// </summary>
		public SceneInfoTab getLastUnLockMap(int difficulty)
		{
			isMapUnlock(0);
			SceneInfoTab last = null;
			if (m_unlockMaps != null)
			{
				foreach (int id in m_unlockMaps)
				{
					SceneInfoTab map = MonoSingleton<ResTableMng>.Instance.getInfo<SceneInfoTab>(id);
					if (map != null && map.difficulty == difficulty && (last == null || map.id > last.id))
					{
						last = map;
					}
				}
			}
			return last;
		}

		/// <summary>
		/// Claims the reward of the map won from the server, and goes back to the town.
		/// </summary>
		public void processMapDoneReward(MapDoneReward reward)
		{
			MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.MapDoneReward, reward);
			MonoSingleton<SceneMng>.Instance.loadSceneAsync(SceneMng.TownSceneID);
		}

		/// <summary>
		/// The friends; asks the server for them while none are held.
		/// </summary>
		public SocialInfoList getSocialInfoList()
		{
			if (m_socialInfoList == null)
			{
				ask(CmdEnum.SocialList);
			}
			return m_socialInfoList;
		}

		/// <summary>
		/// Players recommended as friends; asks the server while none are held, or anew.
		/// </summary>
		public SocialInfoList getRecommendSocialInfoList(bool refresh)
		{
			if (m_recommendSocialInfoList == null || refresh)
			{
				ask(CmdEnum.RecommendList);
			}
			return m_recommendSocialInfoList;
		}

		/// <summary>
		/// Another player's role; until the server's copy arrives (isComplete), a role of only
		/// that id and name. With askIfMissing the server is asked for it.
		/// </summary>
		public RoleInfo getOtherRoleInfo(uint dbid, string name, bool askIfMissing)
		{
			RoleInfo info;
			if (!m_otherRoleInfos.TryGetValue(dbid, out info))
			{
				info = new RoleInfo { dbid = dbid, name = name };
				if (askIfMissing)
				{
					ask(CmdEnum.OtherRoleInfo, info);
				}
			}
			return info;
		}

		/// <summary>
		/// The arena's opponents offered, with the player's own rank; asks the server while none
		/// are held, or anew.
		/// </summary>
		public TopPage getPVPTargetTopInfos(bool refresh = false)
		{
			if (m_pvpTargets == null || refresh)
			{
				ask(CmdEnum.PVPTargets);
			}
			return m_pvpTargets;
		}

		/// <summary>
		/// The melee's opponents offered, as getPVPTargetTopInfos.
		/// </summary>
		public TopPage getPVPTargetTopInfos2(bool refresh = false)
		{
			if (m_pvpTargets2 == null || refresh)
			{
				ask(CmdEnum.PVPTargets2);
			}
			return m_pvpTargets2;
		}

		/// <summary>
		/// The player's own row in a ranking, from its opponents' list; null until known.
		/// </summary>
		public TopInfo getSelfTopInfo(TopType topType)
		{
			TopPage targets = topType == TopType.ePVP ? getPVPTargetTopInfos() : getPVPTargetTopInfos2();
			return targets == null ? null : targets.selfTopInfo;
		}

		/// <summary>
		/// A page of a ranking; an empty one while it is asked for.
		/// </summary>
		public TopPage getTopPage(TopType topType, int page)
		{
			TopPage held;
			if (!m_topPages.TryGetValue((int)topType + ":" + page, out held))
			{
				ask(CmdEnum.TopList, new ProtoInt { param = (int)topType, param2 = page });
				return new TopPage();
			}
			return held;
		}

		public PVPRecordList getPVPRecordList()
		{
			if (m_pvpRecordList == null)
			{
				ask(CmdEnum.PVPRecordList);
			}
			return m_pvpRecordList;
		}

		public PVPRecordList getPVPRecordList2()
		{
			if (m_pvpRecordList2 == null)
			{
				ask(CmdEnum.PVPRecordList2);
			}
			return m_pvpRecordList2;
		}

		/// <summary>
		/// The price tier of the buyCount-th challenge bought today: the last tier starting at or
		/// before it.
		/// </summary>
		public BuyCountCostInfoTab getBuyCountCostBase(int buyCount)
		{
			BuyCountCostInfoTab tier = null;
			foreach (BuyCountCostInfoTab info in MonoSingleton<ResTableMng>.Instance.getTable<BuyCountCostInfoTab>().Values)
			{
				if (info.id <= buyCount && (tier == null || info.id > tier.id))
				{
					tier = info;
				}
			}
			return tier;
		}

		/// <summary>
		/// Enters the town with the role, telling the channel which role plays, and asks for the
		/// bag on the way.
		/// </summary>
		public void startEnterTown()
		{
			MonoSingleton<PlatformMng>.Instance.SelectRole(m_roleInfo.dbid, m_roleInfo.name, (uint)m_roleInfo.level);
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
