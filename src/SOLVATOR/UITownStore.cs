/*
 * Shows a store screen with three tabs, Normal, VIP item and Charge, filled from the StoreInfoTab
 * resource table and the per-item StoreItem state held by LocalMng. reset is the single rebuild
 * path. It picks a valid tab, hides and packs the tab buttons, filters and sorts the table rows,
 * and writes them into a reusable grid of ItemStore widgets. It then hands the discounted items to
 * resetScrollTip, which Update cycles through as a rotating tip label. LocalMng mission and store
 * updates, plus the tab toggle callbacks, all come back through reset.
 */
namespace SOLVATOR
{
    using System;
    using System.Collections.Generic;
    using GameNet.Protocol;
    using UnityEngine;

    [AddComponentMenu("GUISingletons/UITownStore")]
    public class UITownStore : IBaseUI<UITownStore>
    {
        /// <summary>
        /// Tab toggles; reset also moves them, parking a tab off-screen when its type has no table
        /// rows.
        /// </summary>
        public UIToggle m_toggleNormal;
        public UIToggle m_toggleVipItem;
        public UIToggle m_toggleCharge;
        public UILabel m_labelTip;
        public UIScrollView m_storeScrollView;
        public UISprite m_storePanelBg;

        /// <summary>
        /// Widget pool indexed by grid slot. It only grows; unused slots are blanked with null data
        /// instead of destroyed.
        /// </summary>
        protected List<ItemStore> m_itemStores = new List<ItemStore>();
        /// <summary>
        /// Store items with a positive rebate, gathered from the current widgets by resetScrollTip
        /// and read by Update.
        /// </summary>
        protected List<StoreItem> m_rebateItems = new List<StoreItem>();
        protected StoreType m_curStoreType;
        /// <summary>
        /// Position in m_rebateItems of the tip on display; Update advances it before use, so -1
        /// makes the first tip index 0.
        /// </summary>
        protected int m_rebateTipIndex = -1;
        /// <summary>
        /// realtimeSinceStartup of the last tip change; -999 is far enough in the past that the
        /// next Update switches the tip at once.
        /// </summary>
        protected float m_rebateTipTime = -999f;

        protected override void Awake()
        {
            base.Awake();
            this.m_labelTip.gameObject.SetActive(false);
            SOLVATOR.IBaseUIShareData.regeditSceneReleaseUI(this);
            // Registered here and released in OnDestroy, so store and mission changes reach
            // onSendLocalMsg for this object's whole life.
            SOLVATOR.MonoSingleton<LocalMng>.Instance.regeditListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases only while a LocalMng instance still exists.
            if (SOLVATOR.MonoSingleton<LocalMng>.HasInstance)
            {
                SOLVATOR.MonoSingleton<LocalMng>.Instance.releaseListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
            }
        }

        /// <summary>
        /// Counts raw table rows of the Normal type, before the mission filter in reset, so a tab
        /// can stay visible even when all of its rows get filtered out.
        /// </summary>
        protected int NormalStoreItemCount
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<int, StoreInfoTab> pair in SOLVATOR.MonoSingleton<ResTableMng>.Instance.getTable<StoreInfoTab>())
                {
                    StoreInfoTab info = pair.Value;
                    if (info.storeType == StoreType.eNormal)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        protected int ChargeStoreItemCount
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<int, StoreInfoTab> pair in SOLVATOR.MonoSingleton<ResTableMng>.Instance.getTable<StoreInfoTab>())
                {
                    StoreInfoTab info = pair.Value;
                    if (info.storeType == StoreType.eCharge)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// arg1 is the StoreType to show, as an int. arg3 true keeps the current scroll position.
        /// Any false or zero value scrolls back to the top.
        /// </summary>
        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);
            this.m_curStoreType = (StoreType) ((int) arg1);
            // Convert.ToBoolean treats 0, false and null as false, so the tab toggles (which pass
            // 0) scroll back to the top, while onSendLocalMsg passes true and keeps the position.
            bool isResetScrollView = !Convert.ToBoolean(arg3);
            // Charge is checked before Normal, so an empty Charge falls to Normal, and if Normal
            // is empty too it then falls on to VIP item.
            if (this.ChargeStoreItemCount == 0)
            {
                if (this.m_curStoreType == StoreType.eCharge)
                {
                    this.m_curStoreType = StoreType.eNormal;
                }
                // Parks the button far off-screen; the x < 9998 tests below treat that position as
                // the hidden marker.
                this.m_toggleCharge.transform.localPosition = new Vector3(9999f, 9999f, 0f);
            }
            else
            {
                this.m_toggleCharge.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            if (this.NormalStoreItemCount == 0)
            {
                if (this.m_curStoreType == StoreType.eNormal)
                {
                    this.m_curStoreType = StoreType.eVipItem;
                }
                this.m_toggleNormal.transform.localPosition = new Vector3(9999f, 9999f, 0f);
            }
            else
            {
                this.m_toggleNormal.transform.localPosition = new Vector3(0f, 0f, 0f);
            }
            // Visible tabs are packed from x = 0 in 150 steps in the fixed order Normal, VIP,
            // Charge; with Normal hidden, VIP lands at 0 and Charge at 150.
            Vector3 tabPos = new Vector3(0f, 0f, 0f);
            if (this.m_toggleNormal.transform.localPosition.x < 9998f)
            {
                this.m_toggleNormal.transform.localPosition = tabPos;
                tabPos.x += 150f;
            }
            if (this.m_toggleVipItem.transform.localPosition.x < 9998f)
            {
                this.m_toggleVipItem.transform.localPosition = tabPos;
                tabPos.x += 150f;
            }
            if (this.m_toggleCharge.transform.localPosition.x < 9998f)
            {
                this.m_toggleCharge.transform.localPosition = tabPos;
                tabPos.x += 150f;
            }
            // Setting the toggles here can fire the onChoose callbacks, which only react to a
            // toggle being on and then call reset again for that same tab.
            this.m_toggleNormal.value = this.m_curStoreType == StoreType.eNormal;
            this.m_toggleVipItem.value = this.m_curStoreType == StoreType.eVipItem;
            this.m_toggleCharge.value = this.m_curStoreType == StoreType.eCharge;
            Dictionary<int, StoreInfoTab> infoTable = SOLVATOR.MonoSingleton<ResTableMng>.Instance.getTable<StoreInfoTab>();
            List<StoreInfoTab> infoList = new List<StoreInfoTab>();
            foreach (KeyValuePair<int, StoreInfoTab> pair in infoTable)
            {
                StoreInfoTab info = pair.Value;
                if (info.storeType == this.m_curStoreType)
                {
                    // Rows with id 1 and 2 are each tied to a LocalMng mission and are left out
                    // while that mission exists with a nonzero RemainDays.
                    if (info.id == 1)
                    {
                        Mission mission = SOLVATOR.MonoSingleton<LocalMng>.Instance.getMission(0x10);
                        if ((mission != null) && (mission.RemainDays != 0))
                        {
                            continue;
                        }
                    }
                    if (info.id == 2)
                    {
                        Mission mission = SOLVATOR.MonoSingleton<LocalMng>.Instance.getMission(0x11);
                        if ((mission != null) && (mission.RemainDays != 0))
                        {
                            continue;
                        }
                    }
                    infoList.Add(pair.Value);
                }
            }
            // Cheaper rebate first, with 0 or no StoreItem treated as 10, then ascending id;
            // rebates 8, 0 and 5 order as 5, 8, then the 0 row.
            infoList.Sort(delegate (StoreInfoTab left, StoreInfoTab right) {
                int leftRebate;
                int rightRebate;
                StoreItem leftItem = SOLVATOR.MonoSingleton<LocalMng>.Instance.getStoreItem(left.id);
                StoreItem rightItem = SOLVATOR.MonoSingleton<LocalMng>.Instance.getStoreItem(right.id);
                if (leftItem != null)
                {
                    leftRebate = (int) leftItem.rebate;
                }
                else
                {
                    leftRebate = 0;
                }
                if (rightItem != null)
                {
                    rightRebate = (int) rightItem.rebate;
                }
                else
                {
                    rightRebate = 0;
                }
                if (leftRebate == 0)
                {
                    leftRebate = 10;
                }
                if (rightRebate == 0)
                {
                    rightRebate = 10;
                }
                if (leftRebate < rightRebate)
                {
                    return -1;
                }
                if (leftRebate > rightRebate)
                {
                    return 1;
                }
                if (left.id < right.id)
                {
                    return -1;
                }
                if (left.id > right.id)
                {
                    return 1;
                }
                return 0;
            });
            int newItemCount = infoList.Count;
            int oldItemCount = this.m_itemStores.Count;
            // Walks the longer of the new list and the pool, so existing widgets are refilled,
            // missing ones created and surplus ones blanked.
            int itemCount = Mathf.Max(oldItemCount, newItemCount);
            for (int i = 0; i < itemCount; i++)
            {
                ItemStore itemGUI = null;
                if (i < newItemCount)
                {
                    StoreInfoTab info = infoList[i];
                    StoreItem storeItem = SOLVATOR.MonoSingleton<LocalMng>.Instance.getStoreItem(info.id);
                    if (i < oldItemCount)
                    {
                        itemGUI = this.m_itemStores[i];
                        // Reused widgets keep the position they were given when created for this
                        // same index, so only the data changes.
                        itemGUI.setData(storeItem, info, null);
                    }
                    else
                    {
                        itemGUI = ItemStore.dynamicCreate(storeItem, info, this.m_storePanelBg.depth, true, this.m_storeScrollView.panel.cachedTransform);
                        // Two columns at x = -205 and 205, rows 145 apart from y = 60; i = 3 goes
                        // to x = 205, y = 60 - 145 = -85.
                        itemGUI.cacheTrans.localPosition = new Vector3(-205f + ((i % 2) * 410f), 60f - (145 * (i / 2)), 0f);
                        this.m_itemStores.Add(itemGUI);
                    }
                }
                else if (i < oldItemCount)
                {
                    // Blanks the leftover widget; it stays in the pool for a later, longer list.
                    this.m_itemStores[i].setData(null, null, null);
                }
            }
            if (isResetScrollView)
            {
                // Bounds are recomputed first so the drag amount of 0 is measured against the
                // refreshed content.
                this.m_storeScrollView.InvalidateBounds();
                this.m_storeScrollView.SetDragAmount(0f, 0f, false);
            }
            // Runs after the widgets are filled, since the tip list is read from their storeItem
            // values.
            this.resetScrollTip();
        }

        private void resetScrollTip()
        {
            if (this.m_curStoreType == StoreType.eNormal)
            {
                // Rebuilt on each reset so the tips follow the widgets currently on display,
                // blanked ones excluded.
                this.m_rebateItems.Clear();
                for (int i = 0; i < this.m_itemStores.Count; i++)
                {
                    ItemStore itemGUI = this.m_itemStores[i];
                    if ((itemGUI.storeItem != null) && (itemGUI.storeItem.rebate > 0))
                    {
                        this.m_rebateItems.Add(itemGUI.storeItem);
                    }
                }
                // Forcing the timer stale and calling Update right away shows a tip at once
                // instead of up to five seconds later.
                this.m_rebateTipTime = -999f;
                this.Update();
            }
            else
            {
                // Tips are only shown on the Normal tab; Update also does nothing on the others,
                // so the label stays hidden.
                this.m_labelTip.gameObject.SetActive(false);
            }
        }

        private void onSendLocalMsg(CMessage msg)
        {
            if (this.isShow())
            {
                switch (msg.m_protoBody.cmd)
                {
                    case CmdEnum.lMissionUpdate:
                    case CmdEnum.lStoreUpdate:
                        // arg3 is true here, so store or mission updates refresh the list without
                        // jumping the scroll position.
                        this.reset(this.m_curStoreType, 0, true);
                        break;
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            if (this.m_curStoreType == StoreType.eNormal)
            {
                // Every 5 seconds of real time, unaffected by time scale, the tip moves to the
                // next discounted item.
                if ((Time.realtimeSinceStartup - this.m_rebateTipTime) > 5f)
                {
                    this.m_rebateTipTime = Time.realtimeSinceStartup;
                    this.m_rebateTipIndex++;
                    // Wraps to the start; if the list is empty, index 0 still fails the next check
                    // and the label is hidden.
                    if (this.m_rebateTipIndex >= this.m_rebateItems.Count)
                    {
                        this.m_rebateTipIndex = 0;
                    }
                    if (this.m_rebateTipIndex >= this.m_rebateItems.Count)
                    {
                        this.m_labelTip.gameObject.SetActive(false);
                    }
                    else
                    {
                        // The label uses the store row's itemID to build an Item whose name goes
                        // into the tip text, next to the rebate value.
                        StoreInfoTab info = SOLVATOR.MonoSingleton<ResTableMng>.Instance.getInfo<StoreInfoTab>(this.m_rebateItems[this.m_rebateTipIndex].baseID);
                        Item item = new Item {
                            baseID = info.itemID
                        };
                        this.m_labelTip.gameObject.SetActive(true);
                        this.m_labelTip.text = string.Format("{0}{1}折特卖!", item.name, this.m_rebateItems[this.m_rebateTipIndex].rebate);
                    }
                }
            }
        }

        /// <summary>
        /// NGUI toggles notify on both turning on and turning off, so only the newly selected tab
        /// rebuilds; arg3 of 0 scrolls to the top.
        /// </summary>
        public void onChooseNormal()
        {
            if (this.m_toggleNormal.value)
            {
                this.reset(StoreType.eNormal, 0, 0);
            }
        }

        public void onChooseVipItem()
        {
            if (this.m_toggleVipItem.value)
            {
                this.reset(StoreType.eVipItem, 0, 0);
            }
        }

        public void onChooseCharge()
        {
            if (this.m_toggleCharge.value)
            {
                this.reset(StoreType.eCharge, 0, 0);
            }
        }
    }
}
