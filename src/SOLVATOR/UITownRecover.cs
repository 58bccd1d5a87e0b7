/*
 * Lets the player pick bag equipment to recycle, previews the combined yield, and sends a sell
 * request. reset is the single redraw path. With the reload flag it rebuilds m_listWholeItems from
 * the bag's equipment and clears the selection; without it, it only re-splits the two lists and
 * refreshes both panels and the yield slots. Panel clicks, the confirm box callback and smart-put
 * change m_listRecoverItem and then call reset without reload, while role or bag update messages
 * call it with reload. onClickRecoverOK sends the current selection as one ItemList.
 */
namespace SOLVATOR
{
    using System.Collections.Generic;
    using GameNet.Protocol;

    [UnityEngine.AddComponentMenu("GUISingletons/UITownRecover")]
    public class UITownRecover: IBaseUI<UITownRecover>
    {
        public PanelItems m_bagItemsPanel;
        public PanelItems m_recoverItemsPanel;
        public ItemSlot[] m_resultSlots;
        public UILabel[] m_resultNums;
        public UIButton m_btnSmartPut;
        public UIButton m_btnOK;

        /// <summary>
        /// Equipment gathered from the bag on the last reload; both the selection and the bag view
        /// are taken from it.
        /// </summary>
        protected List<Item> m_listWholeItems = new List<Item>();
        /// <summary>
        /// Items chosen for recycling, in the order they were added; reset with the reload flag
        /// empties it.
        /// </summary>
        protected List<Item> m_listRecoverItem = new List<Item>();
        /// <summary>
        /// Rebuilt on every read: the items of m_listWholeItems that are not in the selection, in
        /// their original order. Because each read returns a fresh list, a caller may change
        /// m_listRecoverItem while looping over the result.
        /// </summary>
        protected List<Item> m_listBagItem
        {
            get
            {
                List<Item> ret = new List<Item>();
                for(int i = 0, imax = m_listWholeItems.Count; i < imax; ++i)
                {
                    if(!m_listRecoverItem.Contains(m_listWholeItems[i]))
                    {
                        ret.Add(m_listWholeItems[i]);
                    }
                }
                return ret;
            }
        }
        
        protected override void Awake()
        {
            base.Awake();
            // Registers with the shared UI data and subscribes to local messages; OnDestroy undoes
            // the subscription.
            IBaseUIShareData.regeditSceneReleaseUI(this);
            MonoSingleton<LocalMng>.Instance.regeditListener(this.onSendLocalMsg);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Release is skipped when no LocalMng instance exists.
            if(MonoSingleton<LocalMng>.HasInstance)
            {
                MonoSingleton<LocalMng>.Instance.releaseListener(this.onSendLocalMsg);
            }
        }

        /// <summary>
        /// arg2 is true to reload equipment from the bag and drop any pending selection; false only
        /// redraws the current split. arg3 is passed on to the panels as bMoveRight.
        /// </summary>
        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);

            // Convert.ToBoolean turns a null argument into false and any nonzero number into true,
            // so callers may pass ints or bools.
            bool bReloadItems = System.Convert.ToBoolean(arg2);
            bool bMoveRight = System.Convert.ToBoolean(arg3);

            if(bReloadItems)
            {
                m_listWholeItems.Clear();
                m_listRecoverItem.Clear();
                ItemList list = MonoSingleton<LocalMng>.Instance.getBagItemList();
                // A missing list or a missing item collection gives zero iterations, which leaves
                // both lists empty.
                for(int i = 0, imax = (list == null || list.items == null) ? 0 : list.items.Count; i < imax; ++i)
                {
                    Item item = list.items[i];
                    // Entries with a baseID of zero or less are skipped without a table lookup; of
                    // the rest, only those whose table row exists and has type Equip are kept.
                    if(item.baseID > 0)
                    {
                        ItemInfoTab tab = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(item.baseID);
                        if(tab!=null && tab.type == ItemType.Equip)
                        {
                            m_listWholeItems.Add(item);
                        }
                    }
                }
            }

            // Read once so that the bag panel and the smart-put button see the same split.
            List<Item> bagItems = m_listBagItem;
            // The panels call back on this object by method name, so onClickBagItem and
            // onClickRecoverItem must keep these names.
            m_bagItemsPanel.setData("背 包", null, bagItems, 0, 0, bMoveRight, this.gameObject, "onClickBagItem");
            m_recoverItemsPanel.setData("回 收", null, m_listRecoverItem, 0, 0, bMoveRight, this.gameObject, "onClickRecoverItem");

            // Smart-put is only enabled while some bag equipment is still unselected.
            m_btnSmartPut.isEnabled = bagItems.Count > 0;

            resetResults();
        }

        private void resetResults()
        {
            // The first four entries are always present and shown, even at zero: coin, two fixed
            // item IDs, and the fragment ID returned by the CSVipCfg script. This keeps them in
            // the first four slots.
            List<CommonFlagData> results = new List<CommonFlagData>();
            results.Add(new CommonFlagData(CommonFlag.eCoin, 0));
            results.Add(new CommonFlagData(201001, 0));
            results.Add(new CommonFlagData(201002, 0));
            int iUniversalFragmentID = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getUniversalFragmentID");
            results.Add(new CommonFlagData(iUniversalFragmentID, 0));

            foreach(var item in m_listRecoverItem)
            {
                // resolves holds the coin yield at index 0, followed by item ID and count pairs.
                // For {50, 201001, 3, 9000, 2}, coin gains 50 and (5 - 1) / 2 = 2 pairs are read:
                // 201001 adds 3 to its fixed entry and 9000 is appended with 2. An item without
                // this array adds nothing.
                int[] recover = item.resolves;
                if(recover == null)
                {
                    continue;
                }

                results[0].Count += recover[0];
                // With an even length the last element has no partner; for length 4, (4 - 1) / 2 =
                // 1 pair is read and index 3 is not used.
                for(int i = 0, imax = (recover.Length - 1) / 2; i < imax; ++i)
                {
                    int itemID = recover[i*2 + 1];   
                    int itemCount = recover[i*2 + 2];     
                    // Pairs with a zero ID or a zero count are dropped before the lookup, so they
                    // never create an entry.
                    if(itemID == 0 || itemCount == 0)
                    {
                        continue;
                    }

                    // Matching by ID merges the same item from several recycled pieces into one
                    // entry; a new ID is appended after everything found so far.
                    CommonFlagData result = results.Find(data => data.ID == itemID);
                    if(result == null)
                    {
                        results.Add(new CommonFlagData(itemID, itemCount));
                    }
                    else
                    {
                        result.Count += itemCount;
                    }
                }
            }

            int resultCount = results.Count;
            // Entries beyond the number of slots are not shown, and slots beyond the number of
            // entries are cleared.
            for(int i = 0, imax = m_resultSlots.Length; i < imax; ++i)
            {
                if(i < resultCount)
                {
                    CommonFlagData resultData = results[i];
                    int count = resultData.Count;
                    // The slot receives the data with a count of 1 while the label carries the
                    // real total. The entries are rebuilt on each call, so overwriting Count does
                    // not carry into the next redraw.
                    resultData.Count = 1;
                    m_resultSlots[i].setDataEx(resultData, null, null);
                    m_resultNums[i].text = string.Format(": x{0}", count);
                }
                else
                {
                    m_resultSlots[i].setDataEx(null, null, null);
                    m_resultNums[i].text = ": ";
                }
            }

            // Confirm is only enabled while the selection is not empty.
            m_btnOK.isEnabled = m_listRecoverItem.Count > 0;
        }

        private void onSendLocalMsg(CMessage msg)
        {
            // Messages are ignored while the panel is hidden.
            if(!this.isShow())
            {
                return;
            }
            switch (msg.m_protoBody.cmd)
            {
                case CmdEnum.lRoleInfoUpdate:
                case CmdEnum.lBagItemUpdate:
                    // Reloads from the bag, which also drops any pending selection.
                    this.reset(0, true, true);
                    break;
            }
        }

        public void onClickBagItem(ItemSlot slot)
        {
            // flag2 is checked before flag1, so a slot with both flags shows the first warning.
            // Either flag sends the item through a confirm box that calls callbackClickBagItem by
            // name. With neither flag, an OK result is built here and the callback runs at once.
            if(slot.flag2.gameObject.activeSelf)
            {
                UIMsgbox.option.reset();
                UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
                // In the markup, {1} is the quality color placed before the name {0}, and [-] ends
                // that color.
                UIMsgbox.option.strContent = string.Format("确定将{1}{0}[-]放入回收栏中?\n[ff0000](该装备与穿戴装备强化等级相同时\n该装备战力更高)", slot.item.name, Quality.color(slot.item.quality));
                UIMsgbox.option.callbackObj = this.gameObject;
                UIMsgbox.option.callbackFun = "callbackClickBagItem";
                UIMsgbox.option.callbackParam = slot.item;
                UIMsgbox.option.contentLineWidth = 600;
                IBaseUI<UIMsgbox>.simpleShow(0, 0, 0);
            }
            else if(slot.flag1.gameObject.activeSelf)
            {
                UIMsgbox.option.reset();
                UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
                UIMsgbox.option.strContent = string.Format("确定将{1}{0}[-]放入回收栏中?\n[ff0000](该装备比穿戴装备战力高)", slot.item.name, Quality.color(slot.item.quality));
                UIMsgbox.option.callbackObj = this.gameObject;
                UIMsgbox.option.callbackFun = "callbackClickBagItem";
                UIMsgbox.option.callbackParam = slot.item;
                UIMsgbox.option.contentLineWidth = 600;
                IBaseUI<UIMsgbox>.simpleShow(0, 0, 0);
            }
            else
            {
                UIMsgbox.Ret param = new UIMsgbox.Ret();
                param.bOK = true;
                param.callBackParam = slot.item;
                this.callbackClickBagItem(param);
            }
        }

        private void callbackClickBagItem(UIMsgbox.Ret ret)
        {
            // Cancel leaves the selection unchanged; OK adds the item and redraws without
            // reloading.
            if(ret.bOK)
            {
                Item recoverItem = (Item)ret.callBackParam;
                m_listRecoverItem.Add(recoverItem);

                this.reset(0, false, false);
            }
        }

        public void onClickRecoverItem(ItemSlot slot)
        {
            // List.Remove drops the first equal entry; the item returns to the bag view on the
            // redraw.
            m_listRecoverItem.Remove(slot.item);

            this.reset(0, false, false);
        }

        public void onClickSmartPutin()
        {
            // Loops over a fresh copy from m_listBagItem, so adding to the selection inside the
            // loop is allowed.
            foreach(Item bagItem in m_listBagItem)
            {
                ItemInfoTab itemInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(bagItem.baseID);
                // An item stays out of the selection when its power or powerMax is above that of
                // the item equipped in the same part for its vocation. equipPart counts from 1, so
                // part 3 compares with equips[2]. When there is no data for the vocation, the item
                // is always selected.
                VocationData vdata = MonoSingleton<LocalMng>.Instance.m_roleInfo.getVocData(itemInfo.needVocation);
                if(vdata != null)
                {
                    if(bagItem.power > vdata.equips[(int)itemInfo.equipPart - 1].power)
                    {
                        continue;
                    }
                    if(bagItem.powerMax > vdata.equips[(int)itemInfo.equipPart - 1].powerMax)
                    {
                        continue;
                    }
                }

                m_listRecoverItem.Add(bagItem);
            }

            this.reset(0, false, false);
        }

        public void onClickRecoverOK()
        {
            if(m_listRecoverItem.Count == 0)
            {
                return;
            }

            ItemList list = new ItemList();
            // The selection list itself is sent, not a copy, and it is not cleared here.
            list.items = m_listRecoverItem;
            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.ItemSell, list);
        }
    }
}
