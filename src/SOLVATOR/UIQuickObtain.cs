/*
 * Tells the player how to obtain an item they lack and offers one button per way. reset takes the
 * item id, writes its name, and parses the item's quickObtain text of type:param pairs to show and
 * centre the matching link buttons. During that parse it also picks a target dungeon for the map
 * way and a substitute item for the normal store way. The click handlers open the relevant town
 * panel, the map at the chosen dungeon, or a quantity prompt whose callback onBuyOK sends the
 * store purchase. curBaseID, curSceneInfo, secondStoreID and curStoreID carry state from reset and
 * directBuy to those handlers, and a map update while shown reruns reset.
 */
using System;
using System.Collections.Generic;
using GameNet.Protocol;
using SOLVATOR;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UIQuickObtain")]
	public class UIQuickObtain : IBaseUI<UIQuickObtain>
	{
		/// <summary>
		/// The values match the type numbers in the quickObtain text, so Map is 1 and MysteryShop
		/// is 11; link button i stands for type i + 1.
		/// </summary>
		protected enum UIType
		{
			None,
			Map,
			Merge,
			Store,
			StoreZSD,
			StoreGuild,
			DCMB,
			EMZC,
			FLZD,
			LandWar,
			Lhmy,
			MysteryShop
		}

		public UILabel m_txtItemName;

		/// <summary>
		/// Indexed by way type minus one, so the array needs a slot for the highest type any item
		/// lists.
		/// </summary>
		public UISprite[] m_imgLinks;

		/// <summary>
		/// Dungeon chosen by resetLinkPanel for the map way; null sends onClickMap down its
		/// fallback path.
		/// </summary>
		protected SceneInfoTab curSceneInfo;

		protected int curBaseID;

		protected int curMapID;

		/// <summary>
		/// -1 means no purchase is pending; directBuy sets it and onBuyOK consumes it.
		/// </summary>
		protected int curStoreID = -1;

		protected Item curItem;

		public UILabel m_txtFB;

		public int secondStoreID;

		protected override void Awake()
		{
			base.Awake();
			// Registered once in Awake; onSendLocalMsg ignores messages while the panel is hidden.
			LocalMng.Instance.regeditListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			// Clears the previous item's state before the links are rebuilt. arg1 must be a boxed
			// int. If the id has no table entry, the name label and links from the last showing
			// stay as they were.
			this.secondStoreID = 0;
			this.curSceneInfo = null;
			int baseID = (int)arg1;
			this.curBaseID = baseID;
			ItemInfoTab info = ResTableMng.Instance.getInfo<ItemInfoTab>(baseID);
			if (info != null)
			{
				this.m_txtItemName.text = string.Format("{0}[-]不足\n可通过下列途径获得", info.formatName);
				this.resetLinkPanel(info.quickObtain);
			}
		}

		private void resetLinkPanel(string quickObtainStr)
		{
			// Every link starts hidden, so only the ways listed for this item appear.
			for (int i = 0; i < this.m_imgLinks.Length; i++)
			{
				this.m_imgLinks[i].gameObject.SetActive(false);
			}
			if (string.IsNullOrEmpty(quickObtainStr))
			{
				return;
			}
			List<UISprite> shownLinks = new List<UISprite>();
			// Entries are separated by ';' and each is "type:param", e.g. "1:0;3:2001" shows the
			// map and store links and sets secondStoreID to 2001. Both parts must parse as int.
			string[] ways = quickObtainStr.Split(new char[]{';'});
			for (int w = 0; w < ways.Length; w++)
			{
				int wayType = int.Parse(ways[w].Split(new char[]{':'})[0]);
				int wayParam = int.Parse(ways[w].Split(new char[]{':'})[1]);
				this.m_imgLinks[wayType - 1].gameObject.SetActive(true);
				shownLinks.Add(this.m_imgLinks[wayType - 1]);
				if (wayType == 1)
				{
					ItemInfoTab info = ResTableMng.Instance.getInfo<ItemInfoTab>(this.curBaseID);
					if (info.checkSourceMapID(info.quality, LocalMng.Instance.m_roleInfo.level, true) == 0)
					{
						LocalMng.Instance.getLastUnLockMap(1);
						LocalMng.Instance.getLastUnLockMap(2);
					}
					// scriptSource lists candidate map ids separated by ';'.
					int[] sourceMap = Util.parseIntList(info.scriptSource, ';');
					SceneInfoTab fittestMap = this.getFittestMap(sourceMap);
					this.curSceneInfo = fittestMap;
					// Label priority: first the best unlocked listed map. If no map is listed, a
					// generic drop label chosen by whether the map difficulty is nonzero.
					// Otherwise the first listed map, even if it is locked.
					if (fittestMap != null)
					{
						this.m_txtFB.text = fittestMap.formatIndex;
					}
					else if (sourceMap.Length == 0 || sourceMap[0] == 0)
					{
						int quickObtainMapDifficulty = UIQuickObtain.getQuickObtainMapDifficulty(info);
						this.m_txtFB.text = string.Format("[00ff00] 所有{0}副本掉落", (quickObtainMapDifficulty != 0) ? "精英" : "普通");
					}
					else
					{
						SceneInfoTab sceneInfo = ResTableMng.Instance.getInfo<SceneInfoTab>(sourceMap[0]);
						this.m_txtFB.text = sceneInfo.formatIndex;
					}
				}
				// Store ways fetch the store item list so that directBuy can later find the item's
				// StoreItem.
				if (wayType == 3 || wayType == 4 || wayType == 5)
				{
					LocalMng.Instance.getStoreItemList();
				}
				if (wayType == 3)
				{
					// A positive param names a different item for onClickStore to buy from the
					// normal store; zero or less buys the missing item itself.
					this.secondStoreID = wayParam;
				}
			}
			// Centres the shown links 120 apart. Three links give startX -120 and x of -120, 0,
			// 120; four give -(2 * 120 - 60) = -180 and x of -180, -60, 60, 180.
			int count = shownLinks.Count;
			int startX = 0;
			if (count % 2 != 0)
			{
				startX -= count / 2 * 120;
			}
			else
			{
				startX -= count / 2 * 120 - 60;
			}
			for (int j = 0; j < count; j++)
			{
				shownLinks[j].cachedTransform.localPosition = new Vector3(startX + j * 120, -93f, 0f);
			}
		}

		public void onClickMerge()
		{
			IBaseUI<UITownMain>.Instance.onOpenMergePanel();
			// Handed to UITownMain after the merge panel opens, so UITownMerge.quickObtain runs
			// with this item id whenever UITownMain invokes it.
			Action action = delegate
			{
				UITownMerge.quickObtain(this.curBaseID);
			};
			IBaseUI<UITownMain>.Instance.setCustomNpcPathFindAction(action);
			base.hide();
		}

		public void onClickMap()
		{
			// Uses the dungeon found by resetLinkPanel when there is one; otherwise falls back on
			// the item table.
			if (this.curSceneInfo != null)
			{
				IBaseUI<UITownMap>.simpleShow(this.curSceneInfo.difficulty, this.curSceneInfo.section, this.curSceneInfo.index);
				base.hide();
			}
			else
			{
				ItemInfoTab info = ResTableMng.Instance.getInfo<ItemInfoTab>(this.curBaseID);
				if (info != null)
				{
					if (!string.IsNullOrEmpty(info.scriptSource))
					{
						info.checkSourceMapID(info.quality, LocalMng.Instance.m_roleInfo.level, false);
					}
					else
					{
						int quickObtainMapDifficulty = UIQuickObtain.getQuickObtainMapDifficulty(info);
						if (quickObtainMapDifficulty >= 0)
						{
							// Difficulty 0 to 2 is passed as 1 to 3. The map opens only for a
							// found map with a positive id, but the panel hides either way.
							SceneInfoTab lastUnLockMap = LocalMng.Instance.getLastUnLockMap(quickObtainMapDifficulty + 1);
							if (lastUnLockMap != null && lastUnLockMap.id > 0)
							{
								IBaseUI<UITownMap>.simpleShow(lastUnLockMap.difficulty, lastUnLockMap.section, lastUnLockMap.index);
							}
						}
					}
					base.hide();
				}
				else
				{
					// Unknown item id: shows an error tip and the panel stays open.
					IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]数据错误", 28);
				}
			}
		}

		/// <summary>
		/// Returns the Map way's param clamped to 0 to 2, e.g. "1:5" gives 2. Returns -1 when the
		/// item is null or lists no Map way.
		/// </summary>
		internal static int getQuickObtainMapDifficulty(ItemInfoTab itemInfo)
		{
			if (itemInfo == null)
			{
				return -1;
			}
			string quickObtainWay = UIQuickObtain.getQuickObtainWay(itemInfo.quickObtain, UIQuickObtain.UIType.Map);
			if (string.IsNullOrEmpty(quickObtainWay))
			{
				return -1;
			}
			int difficulty = int.Parse(quickObtainWay.Split(new char[]{':'})[1]);
			difficulty = Mathf.Clamp(difficulty, 0, 2);
			return difficulty;
		}

		/// <summary>
		/// Returns the first entry whose type equals uiType, or an empty string. Every entry
		/// checked before a match must have a numeric type.
		/// </summary>
		private static string getQuickObtainWay(string quickObtainStr, UIQuickObtain.UIType uiType)
		{
			string result = string.Empty;
			string[] ways = quickObtainStr.Split(new char[]{';'});
			foreach (string text in ways)
			{
				if (int.Parse(text.Split(new char[]{':'})[0]) == (int)uiType)
				{
					result = text;
					break;
				}
			}
			return result;
		}

		public void onClickStore()
		{
			// A positive secondStoreID from the normal store way buys that item instead of the one
			// shown.
			if (secondStoreID <= 0)
			{
				this.directBuy(this.curBaseID, StoreType.eNormal);
			}
			else
			{
				this.directBuy(this.secondStoreID, StoreType.eNormal);
			}
		}

		public void onClickZSD()
		{
			this.directBuy(this.curBaseID, StoreType.ePVPItem);
		}

		public void onClickGuild()
		{
			this.directBuy(this.curBaseID, StoreType.eGuildItem);
		}

		/// <summary>
		/// Scans the whole store table; the first row matching both item id and store type wins. A
		/// miss logs a warning and returns null.
		/// </summary>
		private StoreInfoTab getStoreInfo(int itemID, StoreType shopType)
		{
			StoreInfoTab storeInfoTab = null;
			Dictionary<int, StoreInfoTab> table = ResTableMng.Instance.getTable<StoreInfoTab>();
			foreach (KeyValuePair<int, StoreInfoTab> current in table)
			{
				if (current.Value.itemID == itemID && current.Value.storeType == shopType)
				{
					storeInfoTab = current.Value;
					break;
				}
			}
			if (storeInfoTab == null)
			{
				GameLog.warning(LogChannel.Table, "配表有误，商城不存在此商品");
				return null;
			}
			return storeInfoTab;
		}

		private void directBuy(int id, StoreType storeType)
		{
			Item item = new Item();
			item.baseID = id;
			StoreInfoTab storeInfo = this.getStoreInfo(item.baseID, storeType);
			if (storeInfo == null)
			{
				return;
			}
			// The base price is singlePrice.Count; its Flag travels with it into the prompt.
			int price = storeInfo.singlePrice.Count;
			StoreItem storeItem = LocalMng.Instance.getStoreItem(storeInfo.id);
			// The item is not currently on offer: a tip appears. Only when the town main UI is
			// shown does this open that store type's panel and hide; otherwise the panel stays
			// open.
			if (storeItem == null)
			{
				IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]商店有几率刷出此物品", 28);
				if (IBaseUI<UITownMain>.isSimpleShow())
				{
					if (storeType == StoreType.eRandomShop)
					{
						IBaseUI<UITownMain>.Instance.onOpenRandomShopPanel();
					}
					else if (storeType == StoreType.eGuildItem)
					{
						IBaseUI<UITownMain>.Instance.onOpenGuildPanel(0, 0, true);
					}
					else if (storeType == StoreType.eNormal)
					{
						IBaseUI<UITownMain>.Instance.onOpenStorePanel();
					}
					else if (storeType == StoreType.eLhmyItem)
					{
						IBaseUI<UITownMain>.Instance.onOpenLhmyPanel();
					}
					else if (storeType == StoreType.ePVPItem)
					{
						IBaseUI<UITownMain>.Instance.onOpenPVPPanel();
					}
					base.hide();
				}
				return;
			}
			if (storeItem.rebate > 0u)
			{
				// The rebate is in tenths and rounds up: price 100 with rebate 8 gives 80, and 15
				// with rebate 7 gives ceil(10.5) = 11.
				price = Mathf.CeilToInt(storeInfo.singlePrice.Count * storeItem.rebate / 10f);
			}
			this.curStoreID = storeInfo.id;
			// 9999 caps the prompt unless the row has a VIP buy limit. In that case the store's
			// remaining count applies, and zero stops with a limit tip.
			int maxCount = 9999;
			if (storeInfo.buyCountWithVIP > 0)
			{
				maxCount = storeItem.remainCount;
			}
			if (maxCount == 0)
			{
				IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]今日购买数量已达上限!", 28);
				return;
			}
			// Resets the shared prompt options before filling them, naming onBuyOK on this object
			// as the callback.
			UIInputNum.option.reset();
			UIInputNum.option.strTitle = "购买商品";
			UIInputNum.option.callbackObj = base.gameObject;
			UIInputNum.option.callbackFun = "onBuyOK";
			UIInputNum.option.viewItem = item;
			UIInputNum.option.maxNum = maxCount;
			UIInputNum.option.singlePrice = new CommonFlagData(storeInfo.singlePrice.Flag, price);
			UIInputNum.option.compareMoney = true;
			IBaseUI<UIInputNum>.simpleShow(0, 0, 0);
		}

		private void onBuyOK(object[] datas)
		{
			if (this.curStoreID < 0)
			{
				return;
			}
			// datas[1] must be the boxed int count from the prompt.
			int buyCount = (int)datas[1];
			StoreItem storeItem = new StoreItem();
			storeItem.baseID = this.curStoreID;
			storeItem.buyCount = (uint)buyCount;
			// Cleared before sending, so a repeated callback finds -1 and does nothing. A count of
			// zero sends nothing but still hides the panel.
			this.curStoreID = -1;
			if (storeItem.buyCount != null && storeItem.buyCount.Value != 0u)
			{
				NetMng.Instance.SendProto(CmdEnum.StoreBuy, storeItem);
			}
			base.hide();
		}

		public void onClickDCMB()
		{
			if (IBaseUI<UITownMain>.isSimpleShow())
			{
				IBaseUI<UITownMain>.Instance.onOpenDcmbPanel();
			}
			base.hide();
		}

		public void onClickEMZC()
		{
			if (IBaseUI<UITownMain>.isSimpleShow())
			{
				IBaseUI<UITownMain>.Instance.onOpenEmzcPanel();
			}
			base.hide();
		}

		public void onClickFLZD()
		{
			if (IBaseUI<UITownMain>.isSimpleShow())
			{
				IBaseUI<UITownMain>.Instance.onOpenFlzdPanel();
			}
			base.hide();
		}

		public void onClickLandWar()
		{
			if (IBaseUI<UITownMain>.isSimpleShow())
			{
				IBaseUI<UITownMain>.Instance.onOpenLandWarPanel();
			}
			base.hide();
		}

		public void onClickLhmy()
		{
			ItemInfoTab info = ResTableMng.Instance.getInfo<ItemInfoTab>(this.curBaseID);
			if (info != null)
			{
				// A Lhmy way with param 1 also starts a direct buy from that store. Whether or not
				// it does, the Lhmy panel then opens and this panel hides.
				string text = UIQuickObtain.getQuickObtainWay(info.quickObtain, UIQuickObtain.UIType.Lhmy);
				if (!string.IsNullOrEmpty(text))
				{
					int wayParam = int.Parse(text.Split(new char[]{':'})[1]);
					if (wayParam == 1)
					{
						this.directBuy(this.curBaseID, StoreType.eLhmyItem);
					}
				}
			}
			IBaseUI<UITownMain>.Instance.onOpenLhmyPanel();
			base.hide();
		}

		public void onClickMysteryShop()
		{
			this.directBuy(this.curBaseID, StoreType.eRandomShop);
		}

		private SceneInfoTab getFittestMap(int[] sourceMap)
		{
			if (sourceMap == null || sourceMap.Length == 0 || sourceMap[0] == 0)
			{
				return null;
			}
			int bestMapID = -1;
			foreach (int mapID in sourceMap)
			{
				// Keeps the highest positive unlocked id, e.g. [101, 205, 310] with 310 locked
				// gives 205. If none is unlocked, the method returns null.
				if (mapID > 0 && LocalMng.Instance.isMapUnlock(mapID) && mapID > bestMapID)
				{
					bestMapID = mapID;
				}
			}
			if (bestMapID > 0)
			{
				return ResTableMng.Instance.getInfo<SceneInfoTab>(bestMapID);
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the panel on map updates while shown, since unlocked maps change the best
		/// dungeon.
		/// </summary>
		private void onSendLocalMsg(CMessage sendLocalMsg)
		{
			if (!base.isShow())
			{
				return;
			}
			CmdEnum cmd = sendLocalMsg.m_protoBody.cmd;
			if (cmd != CmdEnum.lMapUpdate)
			{
				return;
			}
			// Rebuilds for the same item, recomputing curSceneInfo and secondStoreID.
			this.reset(this.curBaseID, null, null);
		}
	}
}
