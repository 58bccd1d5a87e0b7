/*
 * Shows a title screen with an All tab and a Gained tab. The list is built from the TitleInfoTab
 * table and the role's own titles in LocalMng. Next to the list, a detail panel covers the
 * selected title's attributes, gain condition, time left and dress button. reset is the single
 * entry point. It sets the tab, moves the selection through changeItem, then calls setData, which
 * lays out a pooled set of ItemTitle widgets and header lines and then calls resetDetail. The tab
 * toggles, item clicks, minute ticks and LocalMng role and dress messages all rebuild through
 * reset, and onClickDress sends the dress request to the server.
 */
namespace SOLVATOR
{
    using System;
    using System.Collections.Generic;
    using GameNet.Protocol;
    using UnityEngine;

    [AddComponentMenu("GUISingletons/UITownTitle")]
    public class UITownTitle : IBaseUI<UITownTitle>
    {
        public UIToggle m_toggleAll;
        public UIToggle m_toggleGained;
        public UISprite m_imgTitle;
        public UILabel m_txtAttr;
        public UILabel m_txtGainCond;
        public UILabel m_txtTimeout;
        public UISprite m_PanelBg;
        public UIScrollView m_ScrollView;
        public UIWidget m_widgetScoreView;
        public UILabel m_txtDressBtn;
        public UIButton m_btnDress;
        /// <summary>
        /// Neither m_itemMoreUp nor m_itemMoreDown is assigned or read in this class.
        /// </summary>
        protected ItemMore m_itemMoreUp;
        protected ItemMore m_itemMoreDown;
        protected Tab m_curTab;
        /// <summary>
        /// Highlighted widget whose title fills the detail panel; setData picks the first widget
        /// when this is null.
        /// </summary>
        protected ItemTitle m_curItem;
        /// <summary>
        /// Widget pool; setData grows it to the table size and never shrinks it, blanking unused
        /// entries with null data.
        /// </summary>
        protected List<ItemTitle> m_itemTitles = new List<ItemTitle>();
        /// <summary>
        /// One header line per title type 1 to 10, created once on the first setData; index is type
        /// minus 1.
        /// </summary>
        protected List<GameObject> m_objLines = new List<GameObject>();
        
        protected override void Awake()
        {
            base.Awake();
            SOLVATOR.IBaseUIShareData.regeditSceneReleaseUI(this);
            SOLVATOR.MonoSingleton<LocalMng>.Instance.regeditListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (SOLVATOR.MonoSingleton<LocalMng>.HasInstance)
            {
                SOLVATOR.MonoSingleton<LocalMng>.Instance.releaseListener(new LocalMng.OnSendLocalMsg(this.onSendLocalMsg));
            }
        }

        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);
            // A null or none tab falls back to the all tab. arg3, when null, defaults to scrolling
            // back to the top.
            this.m_curTab = (arg1 != null) ? ((Tab) ((int) arg1)) : Tab.none;
            this.m_curTab = (this.m_curTab != Tab.none) ? this.m_curTab : Tab.all;
            this.m_toggleAll.value = this.m_curTab == Tab.all;
            this.m_toggleGained.value = this.m_curTab == Tab.gained;
            // Runs before setData so that passing a null item lets setData select the first
            // widget, as the tab toggles do.
            this.changeItem((ItemTitle) arg2);
            this.setData();
            bool resetScrollView = (arg3 != null) ? ((bool) arg3) : true;
            if (resetScrollView)
            {
                this.m_ScrollView.InvalidateBounds();
                this.m_ScrollView.SetDragAmount(0f, 0f, false);
            }
        }

        private void setData()
        {
            // realY is the fixed top of the content; posY moves down as rows are placed, and their
            // difference becomes the scroll widget's height.
            int realY = 155;
            int posY = realY;
            Dictionary<int, TitleInfoTab> dicInfoTable = SOLVATOR.MonoSingleton<ResTableMng>.Instance.getTable<TitleInfoTab>();
            List<TitleInfoTab> infoList = new List<TitleInfoTab>();
            foreach (TitleInfoTab info in dicInfoTable.Values)
            {
                infoList.Add(info);
            }
            // Orders by higher type first, then higher power, then lower id; the All tab walks
            // types separately, so within each type the order is by power then id.
            infoList.Sort(new Comparison<TitleInfoTab>(this.sortItem));
            if (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles != null)
            {
                // Sorts the role's own title list in place (power, then id), which fixes the order
                // of the Gained tab and of the search in resetDetail.
                SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles.Sort(new Comparison<Title>(this.sortTitle));
            }
            if (this.m_itemTitles.Count < infoList.Count)
            {
                int createCount = infoList.Count - this.m_itemTitles.Count;
                for (int k = 0; k < createCount; k++)
                {
                    ItemTitle itemGUI = ItemTitle.dynamicCreate(null, false, false, this.m_PanelBg.depth, true, this.m_ScrollView.panel.cachedTransform);
                    this.m_itemTitles.Add(itemGUI);
                }
            }
            if (this.m_objLines.Count == 0)
            {
                for (int typeNum = 1; typeNum < 11; typeNum++)
                {
                    GameObject go = SOLVATOR.IBaseUIShareData.cloneUIPrefab("ItemTitleLine");
                    go.transform.parent = this.m_ScrollView.panel.cachedTransform;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = new Vector3(0f, 0f, 0f);
                    this.m_objLines.Add(go);
                }
            }
            if (this.m_curTab == Tab.all)
            {
                int itemIndex = 0;
                // Each type reserves 80 units for its header, then places its titles in two
                // columns at x = -141 and 141 (0x8d), moving down 110 after each right-hand item.
                for (int typeNum = 1; typeNum < 11; typeNum++)
                {
                    int modePosX = -1;
                    int tempRealY = posY;
                    Title tempTitle = new Title();
                    Title tempLastTitle = new Title();
                    posY -= 80;
                    for (int i = 0; i < infoList.Count; i++)
                    {
                        // Type is read from a Title built with this id; titles whose type falls
                        // outside 1 to 10 are never placed on this tab.
                        tempTitle.baseID = infoList[i].id;
                        if (typeNum == (int) tempTitle.type)
                        {
                            // The title equal to the role's curTitle is flagged, so its widget can
                            // mark the one in use.
                            if ((SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.curTitle != null) && (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.curTitle.baseID == infoList[i].id))
                            {
                                this.m_itemTitles[itemIndex].setData(infoList[i], SOLVATOR.MonoSingleton<LocalMng>.Instance.isTitleGain(infoList[i].id), true);
                            }
                            else
                            {
                                this.m_itemTitles[itemIndex].setData(infoList[i], SOLVATOR.MonoSingleton<LocalMng>.Instance.isTitleGain(infoList[i].id), false);
                            }
                            this.m_itemTitles[itemIndex].cacheTrans.localPosition = new Vector3(modePosX * 0x8d, posY, 0f);
                            if (modePosX > 0)
                            {
                                posY -= 110;
                            }
                            modePosX *= -1;
                            itemIndex++;
                            // A nonzero baseID afterwards means this type placed at least one
                            // title and its header should show.
                            tempLastTitle.baseID = tempTitle.baseID;
                        }
                    }
                    if ((typeNum - 1) < this.m_objLines.Count)
                    {
                        // A type with no titles hides its header and gives back the 80 units, so
                        // empty types take no space.
                        if (tempLastTitle.baseID > 0)
                        {
                            this.m_objLines[typeNum - 1].SetActive(true);
                            this.m_objLines[typeNum - 1].transform.localPosition = new Vector3(0f, tempRealY, 0f);
                            if (this.m_objLines[typeNum - 1].GetComponentInChildren<UILabel>() != null)
                            {
                                this.m_objLines[typeNum - 1].GetComponentInChildren<UILabel>().text = tempLastTitle.typeString;
                            }
                        }
                        else
                        {
                            this.m_objLines[typeNum - 1].SetActive(false);
                            posY += 80;
                        }
                    }
                    // A positive modePosX means the type ended on a lone left item, so the half
                    // row still needs its 110. With 3 titles from posY 75: rows at 75 and -35,
                    // ending at -145.
                    if (modePosX > 0)
                    {
                        posY -= 110;
                    }
                }
                for (int j = itemIndex; j < this.m_itemTitles.Count; j++)
                {
                    this.m_itemTitles[j].setData(null, false, false);
                }
            }
            if (this.m_curTab == Tab.gained)
            {
                int itemIndex = 0;
                int modePosX = -1;
                if (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles != null)
                {
                    for (int i = 0; i < SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles.Count; i++)
                    {
                        // Gained titles are listed without headers; ids missing from the table and
                        // timed-out titles are skipped.
                        if (!dicInfoTable.ContainsKey(SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles[i].baseID))
                        {
                            continue;
                        }
                        if (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles[i].isTimeout)
                        {
                            continue;
                        }
                        TitleInfoTab tempInfoTab = dicInfoTable[SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles[i].baseID];
                        if ((SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.curTitle != null) && (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.curTitle.baseID == tempInfoTab.id))
                        {
                            this.m_itemTitles[itemIndex].setData(tempInfoTab, true, true);
                        }
                        else
                        {
                            this.m_itemTitles[itemIndex].setData(tempInfoTab, true, false);
                        }
                        this.m_itemTitles[itemIndex].cacheTrans.localPosition = new Vector3(modePosX * 0x8d, posY, 0f);
                        if (modePosX > 0)
                        {
                            posY -= 110;
                        }
                        modePosX *= -1;
                        itemIndex++;
                    }
                    // An odd count leaves a half-filled last row, which the height still takes in.
                    if (modePosX > 0)
                    {
                        posY -= 110;
                    }
                }
                for (int j = itemIndex; j < this.m_itemTitles.Count; j++)
                {
                    this.m_itemTitles[j].setData(null, false, false);
                }
                // Headers belong only to the All tab.
                for (int i = 0; i < this.m_objLines.Count; i++)
                {
                    this.m_objLines[i].SetActive(false);
                }
            }
            // Selects the first widget when none is selected, such as after a tab switch.
            if ((this.m_itemTitles[0] != null) && (this.m_curItem == null))
            {
                this.changeItem(this.m_itemTitles[0]);
            }
            // For one type of 3 titles, posY ends at -145, giving a height of 155 - (-145) = 300.
            this.m_widgetScoreView.height = realY - posY;
            this.resetDetail();
        }

        private void resetDetail()
        {
            // With no selection, or a blanked widget, every detail field is cleared.
            if ((this.m_curItem == null) || (this.m_curItem.titleTab == null))
            {
                this.m_imgTitle.spriteName = string.Empty;
                this.m_txtAttr.text = string.Empty;
                this.m_txtGainCond.text = string.Empty;
                this.m_txtTimeout.text = string.Empty;
                this.m_txtDressBtn.text = "未获得";
            }
            else
            {
                UnitAttrSet sum = new UnitAttrSet();
                sum.zero();
                // Attributes are totalled into a fresh zeroed UnitAttrSet and shown green through
                // the color prefix.
                this.m_txtAttr.text = string.Format("[00ff00]{0}", SOLVATOR.MonoSingleton<LocalMng>.Instance.getTitleAttr(sum, this.m_curItem.titleTab));
                this.m_imgTitle.spriteName = this.m_curItem.titleTab.icon;
                // The table text stores line breaks as the two characters backslash and n; this
                // turns them into real newlines.
                this.m_txtGainCond.text = this.m_curItem.titleTab.gainCond.Replace(@"\n", "\n");
                // Defaults stay in place, with the dress button disabled, unless a gained copy of
                // the title is found in the role's list below.
                this.m_txtTimeout.text = "-";
                this.m_btnDress.isEnabled = false;
                this.m_txtDressBtn.text = "未获得";
                if (SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles != null)
                {
                    foreach (Title tempTitle in SOLVATOR.MonoSingleton<LocalMng>.Instance.m_roleInfo.titles)
                    {
                        if ((tempTitle.baseID == this.m_curItem.titleTab.id) && SOLVATOR.MonoSingleton<LocalMng>.Instance.isTitleGain(tempTitle.baseID))
                        {
                            uint curTime = SOLVATOR.MonoSingleton<NetMng>.Instance.CurServerTime32;
                            uint timeout = SOLVATOR.MonoSingleton<NetMng>.Instance.utcToLocalTime(tempTitle.timeout);
                            uint lastTime = 0;
                            // lastTime stays 0 for an expired title, so it is never an unsigned
                            // wrap-around.
                            if (timeout > curTime)
                            {
                                lastTime = timeout - curTime;
                            }
                            // A raw timeout of 0 means no expiry.
                            if (tempTitle.timeout == 0)
                            {
                                this.m_txtTimeout.text = "永久有效";
                            }
                            else if (lastTime >= 0x15180)
                            {
                                this.m_txtTimeout.text = string.Format("{0}天{1}小时", lastTime / 0x15180, (lastTime % 0x15180) / 0xe10);
                            }
                            else
                            {
                                this.m_txtTimeout.text = string.Format("{0}小时{1}分", lastTime / 0xe10, (lastTime % 0xe10) / 60);
                            }
                            // The button is enabled only for a gained title that is not already
                            // dressed.
                            if (tempTitle.isDressed)
                            {
                                this.m_txtDressBtn.text = "佩戴中";
                            }
                            else
                            {
                                this.m_txtDressBtn.text = "佩  戴";
                                this.m_btnDress.isEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        private int sortItem(TitleInfoTab left, TitleInfoTab right)
        {
            Title titleA = new Title {
                baseID = left.id
            };
            Title titleB = new Title {
                baseID = right.id
            };
            int powerA = SOLVATOR.MonoSingleton<LocalMng>.Instance.getTitlePower(left);
            int powerB = SOLVATOR.MonoSingleton<LocalMng>.Instance.getTitlePower(right);
            if (titleA.type == titleB.type)
            {
                if (powerA > powerB)
                {
                    return -1;
                }
                if (powerA == powerB)
                {
                    // Equal type and power fall back to ascending id, giving a stable order.
                    return (titleA.baseID - titleB.baseID);
                }
                return 1;
            }
            // Higher type sorts earlier.
            return ((int) titleB.type - (int) titleA.type);
        }

        private int sortTitle(Title left, Title right)
        {
            TitleInfoTab infoA = SOLVATOR.MonoSingleton<ResTableMng>.Instance.getInfo<TitleInfoTab>(left.baseID);
            TitleInfoTab infoB = SOLVATOR.MonoSingleton<ResTableMng>.Instance.getInfo<TitleInfoTab>(right.baseID);
            // A title missing from the table counts no power.
            int powerA = (infoA != null) ? SOLVATOR.MonoSingleton<LocalMng>.Instance.getTitlePower(infoA) : 0;
            int powerB = (infoB != null) ? SOLVATOR.MonoSingleton<LocalMng>.Instance.getTitlePower(infoB) : 0;
            if (powerA > powerB)
            {
                return -1;
            }
            if (powerA == powerB)
            {
                return (left.baseID - right.baseID);
            }
            return 1;
        }

        private void changeItem(ItemTitle item)
        {
            if (this.m_curItem != null)
            {
                // Restores the normal frame on the old selection before the highlight moves.
                this.m_curItem.btnBG.normalSprite = "frame_40_n";
            }
            this.m_curItem = item;
            if (this.m_curItem != null)
            {
                this.m_curItem.btnBG.normalSprite = "frame_40_s";
            }
        }

        protected override void Update()
        {
            base.Update();
            if (Util.minuteChanged)
            {
                // On the frame the server clock's minute changes, the screen rebuilds, so time left counts down.
                this.reset(this.m_curTab, this.m_curItem, false);
            }
        }

        private void onSendLocalMsg(CMessage msg)
        {
            if (this.isShow())
            {
                switch (msg.m_protoBody.cmd)
                {
                    case CmdEnum.DressTitle:
                    case CmdEnum.lRoleInfoUpdate:
                        // Keeps the tab, selection and scroll position while picking up changed
                        // titles or the dressed state.
                        this.reset(this.m_curTab, this.m_curItem, false);
                        break;
                }
            }
        }

        public void onChooseAll()
        {
            if (this.m_toggleAll.value)
            {
                // A null item clears the selection so setData selects the first title; true
                // scrolls back to the top.
                this.reset(Tab.all, null, true);
            }
        }

        public void onChooseGained()
        {
            if (this.m_toggleGained.value)
            {
                this.reset(Tab.gained, null, true);
            }
        }

        public void onClickItem(ItemTitle item)
        {
            // Selecting an item rebuilds the list with the new highlight but keeps the scroll
            // position.
            this.reset(this.m_curTab, item, false);
        }

        public void onClickDress()
        {
            // Sends a request only for a gained title; the screen updates when a DressTitle
            // message reaches onSendLocalMsg.
            if (((this.m_curItem != null) && (this.m_curItem.titleTab != null)) && SOLVATOR.MonoSingleton<LocalMng>.Instance.isTitleGain(this.m_curItem.titleTab.id))
            {
                Title msg = new Title {
                    baseID = this.m_curItem.titleTab.id,
                    isDressed = true
                };
                SOLVATOR.MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.DressTitle, msg);
            }
        }

        public enum Tab
        {
            /// <summary>
            /// reset maps a null arg1 to none and then replaces none with all.
            /// </summary>
            none,
            all,
            gained
        }
    }
}
