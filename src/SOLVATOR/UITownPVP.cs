/*
 * Drives the town PVP window: a mode-picker screen (mode 0), a main screen for the two challenge
 * modes (1 and 2), and record, rule, leaderboard and exchange-store popups. reset is the central
 * refresh. It clamps the mode, toggles the two screens, redraws the score labels and rebuilds
 * whichever popups are currently active. It runs again whenever LocalMng broadcasts a top,
 * mission, achievement or role-info update while the window is shown. Popups open by calling their
 * own reset method and close by deactivating their panel. Cooldown-clear, count-purchase and
 * store-refresh actions first show a confirm message box, whose OK callback sends the request
 * through NetMng; the window then redraws from the update messages that follow.
 */
using UnityEngine;
using System.Collections.Generic;
using GameNet.Protocol;

namespace SOLVATOR
{
    [AddComponentMenu("GUISingletons/UITownPVP")]
    public class UITownPVP : IBaseUI<UITownPVP>
    {
        /// <summary>
        /// Static, so it is shared by every instance. When false, the third mode button only shows
        /// a tip and never opens the cup window.
        /// </summary>
        public static bool EnablePvpCup = true;

        public UILabel m_labelTitle;
        public GameObject m_groupModePanel;
        public UIButton m_btnMode1;
        public UIButton m_btnMode2;
        public UIButton m_btnMode3;
        public UISprite m_imgModeLock2;
        public UISprite m_imgModeLock3;

        public GameObject m_groupMainPanel;
        public UILabel m_pvpModeScore;
        public UILabel m_cupRaceMoney;
        /// <summary>
        /// Fixed set of opponent slots on the main screen. Slots beyond the number of fetched
        /// targets are given null data.
        /// </summary>
        public ItemPVP[] m_itemPVPs;
        public UILabel m_labelMyRank;
        public UILabel m_labelCD;
        public UIButton m_btnClearCD;
        public UILabel m_labelRemainCount;
        public UIButton m_btnBuyCount;

        public UIPanel m_pvpRecordPanel;
        public UIScrollView m_pvpRecordScrollView;
        public UISprite m_pvpRecordPanelBg;
        public UILabel m_pvpRecordTitle;
        /// <summary>
        /// Pool of record rows reused across refreshes. It only grows; surplus rows are cleared
        /// with null data rather than destroyed.
        /// </summary>
        protected List<ItemPVPRecord> m_itemPVPRecords = new List<ItemPVPRecord>();

        public UIPanel m_pvpRulePanel;
        public UILabel m_pvpRuleCurRank;
        public UILabel m_pvpRuleMaxRank;
        public UILabel m_pvpRuleCurReward;
        public UILabel m_pvpRuleCurPVPScore;
        public UILabel m_pvpRuleCurPVPMoney;
        public UILabel m_pvpRuleNextReward;
        public UILabel m_pvpRuleNextPVPScore;
        public UILabel m_pvpRuleNextPVPMoney;
        public UILabel m_pvpRuleNextRange;
        public UILabel m_pvpRuleTitle;
        public UILabel m_pvpRuleDesc;
        public UIPanel m_pvpTopPanel;
        public UIScrollView m_pvpTopScrollView;
        public UISprite m_pvpTopPanelBg;
        public UILabel m_pvpTopTitle;
        /// <summary>
        /// Pool of leaderboard rows, reused the same way as the record pool.
        /// </summary>
        protected List<ItemTop> m_itemPVPTops = new List<ItemTop>();
        /// <summary>
        /// Current leaderboard page, kept within 1 to 10 by resetPVPTopPanel and set back to 1 on
        /// every show.
        /// </summary>
        protected int m_curTopPage = 1;
        /// <summary>
        /// Created lazily the first time page 2 or later is drawn, then only shown or hidden.
        /// </summary>
        protected ItemMore m_itemMoreUp;
        /// <summary>
        /// Created lazily the first time a full page below page 10 is drawn, then only shown or
        /// hidden.
        /// </summary>
        protected ItemMore m_itemMoreDown;

        public UIPanel m_pvpStorePanel;
        public UIScrollView m_pvpStoreScrollView;
        public UISprite m_pvpStorePanelBg;
        public UILabel m_pvpStoreScore;
        public UILabel m_pvpStoreCupRaceMoney;
        /// <summary>
        /// Pool of exchange-store cells; grows to the largest store list seen.
        /// </summary>
        protected List<ItemStore> m_pvpStoreItems = new List<ItemStore>();

        /// <summary>
        /// 0 is the mode picker, 1 and 2 are the two challenge modes, and 3 is clamped in by reset.
        /// Most mode-specific methods handle only 1 and 2 and do nothing for 0 or 3.
        /// </summary>
        public int m_curMode = 0;

        protected override void Awake()
        {
            base.Awake();
            IBaseUIShareData.regeditSceneReleaseUI(this);
            // The listener stays registered for the component's lifetime and is removed in
            // OnDestroy; onSendLocalMsg itself ignores messages while the window is hidden.
            MonoSingleton<LocalMng>.Instance.regeditListener(onSendLocalMsg);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Releases only when a LocalMng instance exists, so teardown doesn't need the
            // singleton to still be alive.
            if (MonoSingleton<LocalMng>.HasInstance)
            {
                MonoSingleton<LocalMng>.Instance.releaseListener(onSendLocalMsg);
            }
        }

        public override void show(object arg1, object arg2, object arg3)
        {
            // Hides the cooldown label and every popup before base.show. reset only rebuilds
            // popups that are already active, so they stay closed until their open button is
            // pressed.
            m_labelCD.gameObject.SetActive(false);
            m_pvpRecordPanel.gameObject.SetActive(false);
            m_pvpRulePanel.gameObject.SetActive(false);
            m_pvpTopPanel.gameObject.SetActive(false);
            m_pvpStorePanel.gameObject.SetActive(false);
            m_curTopPage = 1;
            base.show(arg1, arg2, arg3);
        }

        public override void reset(object arg1, object arg2, object arg3)
        {
            base.reset(arg1, arg2, arg3);
            // arg1 must be a boxed int or the unboxing cast throws. Out-of-range values are
            // clamped, e.g. 5 becomes 3 and -1 becomes 0.
            m_curMode = Mathf.Clamp((int)arg1, 0, 3);
            // Exactly one of the two screens is active: the picker for mode 0, the main screen for
            // modes 1 to 3.
            m_groupMainPanel.SetActive(m_curMode > 0);
            m_groupModePanel.SetActive(m_curMode == 0);
            if (m_curMode == 0)
            {
                m_labelTitle.text = "战神殿";
            }
            else if (m_curMode == 1)
            {
                m_labelTitle.text = "竞技战";
            }
            else if (m_curMode == 2)
            {
                m_labelTitle.text = "大混战";
            }
            else if (m_curMode == 3)
            {
                m_labelTitle.text = "联赛";
            }
            // Each currency label starts with the colour code of its flag type, followed by the
            // role's current amount.
            m_pvpModeScore.text = string.Format("{0}{1}",
                new CommonFlagData(CommonFlag.ePVPScore).ColorCode, MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpScore);
            m_cupRaceMoney.text = string.Format("{0}{1}"
                , new CommonFlagData(CommonFlag.eCupRaceMoney).ColorCode, MonoSingleton<LocalMng>.Instance.m_roleInfo.cupRaceMoney);
            if (m_groupMainPanel.activeSelf)
            {
                resetMain();
            }
            if (m_groupModePanel.activeSelf)
            {
                // The lock sprites are shown while guideStep is below these thresholds.
                // onClickMode2 and onClickMode3 read the sprites' active state to decide whether a
                // mode is locked.
                m_imgModeLock2.gameObject.SetActive(MonoSingleton<LocalMng>.Instance.m_roleInfo.guideStep < 250);
                m_imgModeLock3.gameObject.SetActive(MonoSingleton<LocalMng>.Instance.m_roleInfo.guideStep < 240);
            }
            // Called on every reset so the cooldown label matches the new mode right away instead
            // of waiting for the next second tick in Update.
            resetCDTip();
            if (m_pvpRecordPanel.gameObject.activeSelf)
            {
                resetPVPRecordPanel();
            }
            if (m_pvpRulePanel.gameObject.activeSelf)
            {
                resetPVPRulePanel();
            }
            if (m_pvpTopPanel.gameObject.activeSelf)
            {
                resetPVPTopPanel();
            }
            if (m_pvpStorePanel.gameObject.activeSelf)
            {
                resetPVPStorePanel();
            }
        }

        /// <summary>
        /// Fills the opponent slots, own-rank label and remaining-count label for mode 1 or mode 2.
        /// Each mode reads its own target list, leaderboard type and remaining-count field; other
        /// modes leave the screen untouched.
        /// </summary>
        private void resetMain()
        {
            if (m_curMode == 1)
            {
                TopPage topPage = MonoSingleton<LocalMng>.Instance.getPVPTargetTopInfos();
                // A null page or null list counts as zero targets, so every slot is cleared with
                // null.
                int topInfosNum = topPage == null || topPage.topInfos == null ? 0 : topPage.topInfos.Count;
                for (int i = 0, imax = m_itemPVPs.Length; i < imax; ++i)
                {
                    if (i < topInfosNum)
                    {
                        m_itemPVPs[i].setData(topPage.topInfos[i]);
                    }
                    else
                    {
                        m_itemPVPs[i].setData(null);
                    }
                }
                TopInfo topInfo = MonoSingleton<LocalMng>.Instance.getSelfTopInfo(TopType.ePVP);
                if (topInfo != null && topInfo.rank > 0)
                {
                    m_labelMyRank.text = string.Format("我的排名: [00ff00]{0}", topInfo.rank);
                }
                else
                {
                    m_labelMyRank.text = "我的排名: [ff0000]未上榜";
                }
                // Argument {1} is the colour and {0} is the count, so 3 left gives green "3/5". A
                // null count formats as empty and is shown in red.
                m_labelRemainCount.text = string.Format("挑战次数: {1}{0}/5",
                    MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount,
                    MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount.HasValue && MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount.Value != 0 ? "[00ff00]" : "[ff0000]");
                // Comparing the nullable to 0 is true only when it has a value equal to 0, so the
                // buy button stays hidden while the count is null.
                m_btnBuyCount.gameObject.SetActive(MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount == 0);
            }
            else if (m_curMode == 2)
            {
                TopPage topPage = MonoSingleton<LocalMng>.Instance.getPVPTargetTopInfos2();
                int topInfosNum = topPage == null || topPage.topInfos == null ? 0 : topPage.topInfos.Count;
                for (int i = 0, imax = m_itemPVPs.Length; i < imax; ++i)
                {
                    if (i < topInfosNum)
                    {
                        m_itemPVPs[i].setData(topPage.topInfos[i]);
                    }
                    else
                    {
                        m_itemPVPs[i].setData(null);
                    }
                }
                TopInfo topInfo = MonoSingleton<LocalMng>.Instance.getSelfTopInfo(TopType.ePVP2);
                if (topInfo != null && topInfo.rank > 0)
                {
                    m_labelMyRank.text = string.Format("我的排名: [00ff00]{0}", topInfo.rank);
                }
                else
                {
                    m_labelMyRank.text = "我的排名: [ff0000]未上榜";
                }
                m_labelRemainCount.text = string.Format("挑战次数: {1}{0}/5",
                    MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount2,
                    MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount2.HasValue && MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount2.Value != 0 ? "[00ff00]" : "[ff0000]");
                m_btnBuyCount.gameObject.SetActive(MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount2 == 0);
            }
        }

        /// <summary>
        /// Shows the cooldown label only while server time is before the mode's next allowed
        /// challenge time; modes 0 and 3 leave the label as it is.
        /// </summary>
        private void resetCDTip()
        {
            if (m_curMode == 1)
            {
                // The stored next time goes through utcToLocalTime before it is compared with
                // CurServerTime32, so both values are on the same clock.
                uint time = MonoSingleton<NetMng>.Instance.utcToLocalTime(MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpNextTime);
                if (MonoSingleton<NetMng>.Instance.CurServerTime32 >= time)
                {
                    m_labelCD.gameObject.SetActive(false);
                }
                else
                {
                    // Only reached when time is later than the current time, so the unsigned
                    // subtraction can't wrap. For example, 125 seconds gives "02:05"; minutes are
                    // not wrapped into hours.
                    uint remain = time - MonoSingleton<NetMng>.Instance.CurServerTime32;
                    m_labelCD.gameObject.SetActive(true);
                    m_labelCD.text = string.Format("挑战冷却: [ff0000]{0}", string.Format("{0:00}:{1:00}", remain / 60, remain % 60));
                }
            }
            else if (m_curMode == 2)
            {
                uint time = MonoSingleton<NetMng>.Instance.utcToLocalTime(MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpNextTime2);
                if (MonoSingleton<NetMng>.Instance.CurServerTime32 >= time)
                {
                    m_labelCD.gameObject.SetActive(false);
                }
                else
                {
                    uint remain = time - MonoSingleton<NetMng>.Instance.CurServerTime32;
                    m_labelCD.gameObject.SetActive(true);
                    m_labelCD.text = string.Format("挑战冷却: [ff0000]{0}", string.Format("{0:00}:{1:00}", remain / 60, remain % 60));
                }
            }
        }

        /// <summary>
        /// Opens the record popup and lays out one row per record for the current mode. The pool is
        /// reused, so only missing rows are created.
        /// </summary>
        private void resetPVPRecordPanel()
        {
            m_pvpRecordPanel.gameObject.SetActive(true);
            PVPRecordList pvpRecordList = null;
            if (m_curMode == 1)
            {
                pvpRecordList = MonoSingleton<LocalMng>.Instance.getPVPRecordList();
                m_pvpRecordTitle.text = "竞技记录";
            }
            else if (m_curMode == 2)
            {
                pvpRecordList = MonoSingleton<LocalMng>.Instance.getPVPRecordList2();
                m_pvpRecordTitle.text = "混战记录";
            }
            int recordCount = pvpRecordList == null || pvpRecordList.pvpRecords == null ? 0 : pvpRecordList.pvpRecords.Count;
            int itemCount = m_itemPVPRecords.Count;
            // Loops over the larger of pool size and record count. Indexes below the record count
            // get data, and leftover pooled rows are cleared.
            for (int i = 0, imax = Mathf.Max(itemCount, recordCount); i < imax; ++i)
            {
                if (i < recordCount)
                {
                    PVPRecord pvpRecord = pvpRecordList.pvpRecords[i];
                    ItemPVPRecord itemPVPRecord = null;
                    if (i < itemCount)
                    {
                        itemPVPRecord = m_itemPVPRecords[i];
                        itemPVPRecord.setData(pvpRecord);
                    }
                    else
                    {
                        // New rows are parented to the scroll view's panel and take the background
                        // sprite's depth.
                        itemPVPRecord = ItemPVPRecord.dynamicCreate(pvpRecord, m_pvpRecordPanelBg.depth, true, m_pvpRecordScrollView.panel.cachedTransform);
                        m_itemPVPRecords.Add(itemPVPRecord);
                    }
                    // Rows are stacked 100 units apart starting at y=145, e.g. row 2 sits at
                    // y=-55.
                    itemPVPRecord.cacheTrans.localPosition = new Vector3(24, 145 - i * 100, 0);
                }
                else if (i < itemCount)
                {
                    m_itemPVPRecords[i].setData(null);
                }
            }
            // Bounds must be recalculated after rows are moved or added; the list then scrolls
            // back to the top.
            m_pvpRecordScrollView.InvalidateBounds();
            m_pvpRecordScrollView.SetDragAmount(0, 0, false);
        }

        /// <summary>
        /// Opens the rule popup, showing the player's current and best rank plus the current and
        /// next stage rewards. Stage data comes from the CSVipCfg script functions.
        /// </summary>
        private void resetPVPRulePanel()
        {
            m_pvpRulePanel.gameObject.SetActive(true);
            TopInfo topInfo = null;
            uint pvpMaxRank = 0;
            if (m_curMode == 1)
            {
                topInfo = MonoSingleton<LocalMng>.Instance.getSelfTopInfo(TopType.ePVP);
                pvpMaxRank = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpMaxRank;
                m_pvpRuleTitle.text = "竞技规则说明";
                m_pvpRuleDesc.text = "其他说明:\n       1: 竞技中玩家可自由操作\n       2: 战斗超时，挑战失败\n       3: 挑战次数每天凌晨0点重置\n       4: 双方血量提升250%";
            }
            else if (m_curMode == 2)
            {
                topInfo = MonoSingleton<LocalMng>.Instance.getSelfTopInfo(TopType.ePVP2);
                pvpMaxRank = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpMaxRank2;
                m_pvpRuleTitle.text = "混战规则说明";
                m_pvpRuleDesc.text = "其他说明:\n       1: 混战中玩家不可操作\n       2: 战斗超时，挑战失败\n       3: 挑战次数每天凌晨0点重置\n       4: 双方血量提升250%";
            }
            int rank = 0;
            // An unranked player keeps rank 0, which is still passed to getPVPStageIndex below.
            if (topInfo != null && topInfo.rank > 0)
            {
                rank = (int)topInfo.rank;
            }
            if (rank > 0)
            {
                m_pvpRuleCurRank.text = string.Format("当前排名: [00ff00]{0}", rank);
            }
            else
            {
                m_pvpRuleCurRank.text = "当前排名: [ff0000]未上榜";
            }
            if (pvpMaxRank > 0)
            {
                m_pvpRuleMaxRank.text = string.Format("(历史最高: 第[00ff00]{0}[-]名)", pvpMaxRank);
            }
            else
            {
                m_pvpRuleMaxRank.text = "(历史最高: [ff0000]未上榜)";
            }
            // The script results are cast straight to int and string, so the script functions must
            // return those types.
            int stageIndex = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageIndex", rank);
            int currPvpScore = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageScoreReward", stageIndex);
            int currPvpMoney = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageScoreVipMoney", stageIndex);
            m_pvpRuleCurPVPScore.text = string.Format("x{0}", currPvpScore);
            m_pvpRuleCurPVPMoney.text = string.Format("x{0}", currPvpMoney);
            // Assumes stages are numbered consecutively. An empty or null range for the next index
            // means there is no next stage, and the next-reward block is hidden.
            int nextStageIndex = stageIndex + 1;
            string nextStageRange = (string)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageRankRange", nextStageIndex);
            if (string.IsNullOrEmpty(nextStageRange))
            {
                m_pvpRuleNextReward.gameObject.SetActive(false);
            }
            else
            {
                m_pvpRuleNextReward.gameObject.SetActive(true);
                m_pvpRuleNextRange.text = "下一个排名段: [ff0000]" + nextStageRange;
                int nextPvpScore = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageScoreReward", nextStageIndex);
                int nextPvpMoney = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPStageScoreVipMoney", nextStageIndex);
                m_pvpRuleNextPVPScore.text = string.Format("x{0}", nextPvpScore);
                m_pvpRuleNextPVPMoney.text = string.Format("x{0}", nextPvpMoney);
            }
        }

        /// <summary>
        /// Opens the leaderboard popup for the current page. The rows are laid out top-down, with
        /// optional "more" buttons above and below the rows.
        /// </summary>
        private void resetPVPTopPanel()
        {
            m_pvpTopPanel.gameObject.SetActive(true);
            // Guards page changes from onTopUp and onTopDown, so clicking past either end just
            // redraws page 1 or page 10.
            m_curTopPage = Mathf.Clamp(m_curTopPage, 1, 10);
            TopPage topPage = null;
            // Any mode other than 1 uses the second leaderboard, including modes 0 and 3.
            if (m_curMode == 1)
            {
                topPage = MonoSingleton<LocalMng>.Instance.getTopPage(TopType.ePVP, m_curTopPage);
                m_pvpTopTitle.text = "竞技排行榜";
            }
            else
            {
                topPage = MonoSingleton<LocalMng>.Instance.getTopPage(TopType.ePVP2, m_curTopPage);
                m_pvpTopTitle.text = "混战排行榜";
            }
            // Running y cursor. The up button takes 85 units and each row takes 100, e.g. on page
            // 2 the button sits at 145 and the first row at 60.
            float listTopY = 145.0f;
            if (m_curTopPage > 1)
            {
                if (m_itemMoreUp == null)
                {
                    // The button calls onTopUp on this object by name when pressed.
                    m_itemMoreUp = ItemMore.dynamicCreate(m_pvpTopPanelBg.depth, true, m_pvpTopScrollView.panel.cachedTransform, gameObject, "onTopUp");
                }
                m_itemMoreUp.gameObject.SetActive(true);
                m_itemMoreUp.cacheTrans.localPosition = new Vector3(0, listTopY, 0);
                listTopY -= 85f;
            }
            else if (m_itemMoreUp != null)
            {
                m_itemMoreUp.gameObject.SetActive(false);
            }
            // Unlike the other panels, topPage itself is not null-checked; only its list is.
            int topCount = topPage.topInfos == null ? 0 : topPage.topInfos.Count;
            int itemCount = m_itemPVPTops.Count;
            for (int i = 0, imax = Mathf.Max(itemCount, topCount); i < imax; ++i)
            {
                if (i < topCount)
                {
                    TopInfo topInfo = topPage.topInfos[i];
                    ItemTop itemTop = null;
                    if (i < itemCount)
                    {
                        itemTop = m_itemPVPTops[i];
                        itemTop.setData(topInfo, TopType.ePVP);
                    }
                    else
                    {
                        itemTop = ItemTop.dynamicCreate(topInfo, TopType.ePVP, m_pvpTopPanelBg.depth, true, m_pvpTopScrollView.panel.cachedTransform);
                        m_itemPVPTops.Add(itemTop);
                    }
                    itemTop.cacheTrans.localPosition = new Vector3(0, listTopY, 0);
                    listTopY -= 100;
                }
                else if (i < itemCount)
                {
                    m_itemPVPTops[i].setData(null, TopType.ePVP);
                }
            }
            // The down button appears only when the page is full and page 10 has not been reached.
            // It is placed 15 units above where the next row would go.
            if (m_curTopPage < 10 && topPage.isFull)
            {
                if (m_itemMoreDown == null)
                {
                    m_itemMoreDown = ItemMore.dynamicCreate(m_pvpTopPanelBg.depth, true, m_pvpTopScrollView.panel.cachedTransform, gameObject, "onTopDown");
                }
                m_itemMoreDown.gameObject.SetActive(true);
                m_itemMoreDown.cacheTrans.localPosition = new Vector3(0, listTopY + 15f, 0);
            }
            else if (m_itemMoreDown != null)
            {
                m_itemMoreDown.gameObject.SetActive(false);
            }
            m_pvpTopScrollView.InvalidateBounds();
            m_pvpTopScrollView.SetDragAmount(0, 0, false);
        }

        /// <summary>
        /// Opens the exchange store, showing both currencies and a two-column grid of the store's
        /// PVP items, with pooled cells reused across refreshes.
        /// </summary>
        private void resetPVPStorePanel()
        {
            m_pvpStorePanel.gameObject.SetActive(true);
            m_pvpStoreScore.text = string.Format("{0}{1}",
                new CommonFlagData(CommonFlag.ePVPScore).ColorCode, MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpScore);
            m_pvpStoreCupRaceMoney.text = string.Format("{0}{1}",
                new CommonFlagData(CommonFlag.eCupRaceMoney).ColorCode, MonoSingleton<LocalMng>.Instance.m_roleInfo.cupRaceMoney);
            // The returned list is read without a null check, so getStoreItemsByType must return a
            // list.
            List<StoreItem> storeItems = MonoSingleton<LocalMng>.Instance.getStoreItemsByType(StoreType.ePVPItem);
            int storeCount = storeItems.Count;
            int itemCount = m_pvpStoreItems.Count;
            for (int i = 0, imax = Mathf.Max(itemCount, storeCount); i < imax; ++i)
            {
                ItemStore item = null;
                if (i < storeCount)
                {
                    StoreItem storeItem = storeItems[i];
                    if (i < itemCount)
                    {
                        item = m_pvpStoreItems[i];
                        item.setData(storeItem, null, null);
                    }
                    else
                    {
                        item = ItemStore.dynamicCreate(storeItem, null, m_pvpStorePanelBg.depth, true, m_pvpStoreScrollView.panel.cachedTransform);
                        // Two columns 410 units apart and rows 145 apart, e.g. i=3 gives (205,
                        // -85). Position is set only when a cell is created, since a pooled cell
                        // keeps its slot index.
                        item.cacheTrans.localPosition = new Vector3(-205 + i % 2 * 410, 60 - 145 * (i / 2), 0);
                        m_pvpStoreItems.Add(item);
                    }
                }
                else if (i < itemCount)
                {
                    m_pvpStoreItems[i].setData(null, null, null);
                }
            }
            m_pvpStoreScrollView.InvalidateBounds();
            m_pvpStoreScrollView.SetDragAmount(0, 0, false);
        }

        /// <summary>
        /// Handles local update broadcasts; nothing is redrawn while the window is hidden.
        /// </summary>
        private void onSendLocalMsg(GameNet.Protocol.CMessage msg)
        {
            if (!isShow())
                return;
            switch (msg.m_protoBody.cmd)
            {
                case CmdEnum.lTopUpdate:
                case CmdEnum.lMissionUpdate:
                case CmdEnum.lAchievementUpdate:
                case CmdEnum.lRoleInfoUpdate:
                    // Re-runs the full refresh in the current mode, which also rebuilds any open
                    // popups.
                    reset(m_curMode, 0, 0);
                    break;
                case CmdEnum.lStoreUpdate:
                    // If the buy-count confirm box opened by this window is still up, it is
                    // rebuilt so the cost reflects the updated purchase count.
                    if (IBaseUI<UIMsgbox>.isSimpleShow() && IBaseUI<UIMsgbox>.Instance.isChildUI(this))
                    {
                        onBuyCount();
                    }
                    if (m_pvpStorePanel.gameObject.activeSelf)
                    {
                        resetPVPStorePanel();
                    }
                    break;
            }
        }

        protected override void Update()
        {
            base.Update();
            // Cooldown text is refreshed once per second change instead of every frame.
            if (Util.secondChanged)
            {
                resetCDTip();
            }
        }

        public void onClickMode1()
        {
            reset(1, 0, 0);
        }

        public void onClickMode2()
        {
            // The lock sprite's visibility, set in reset from guideStep, decides whether the mode
            // is locked. limitLevel is used only in the tip text.
            if (m_imgModeLock2.gameObject.activeSelf)
            {
                int limitLevel = 25;
                IBaseUI<UIFloatMng>.Instance.genTopTip(string.Format("[ff0000]{0}级并完成前置引导后开放", limitLevel), 28);
            }
            else
            {
                reset(2, 0, 0);
            }
        }

        public void onClickMode3()
        {
            if (!UITownPVP.EnablePvpCup)
            {
                IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]敬请期待", 28);
            }
            else
            {
                if (m_imgModeLock3.gameObject.activeSelf)
                {

                    int limitLevel = 24;
                    IBaseUI<UIFloatMng>.Instance.genTopTip(string.Format("[ff0000]{0}级并完成前置引导后开放", limitLevel), 28);
                }
                else
                {
                    // Mode 3 opens a separate window rather than switching this one through reset.
                    IBaseUI<UITownWorldCup>.simpleShow(true, null, null);
                }
            }
        }

        /// <summary>
        /// Checks run in order: with no challenges left it offers a purchase, during cooldown it
        /// offers a clear, and only otherwise does it send the start request. Nothing is sent for
        /// modes 0 or 3.
        /// </summary>
        public void onChallenge(ItemPVP item)
        {
            uint remainCount = 0;
            uint nextTime = 0;
            if (m_curMode == 1)
            {
                // A null remaining count is treated as 0, so the purchase box opens.
                remainCount = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount ?? 0u;
                nextTime = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpNextTime;
            }
            else if (m_curMode == 2)
            {
                remainCount = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpRemainCount2 ?? 0u;
                nextTime = MonoSingleton<LocalMng>.Instance.m_roleInfo.pvpNextTime2;
            }
            if (remainCount == 0)
            {
                onBuyCount();
                return;
            }
            uint time = MonoSingleton<NetMng>.Instance.utcToLocalTime(nextTime);
            if (MonoSingleton<NetMng>.Instance.CurServerTime32 < time)
            {
                onClearCD();
                return;
            }
            // Only the opponent's dbid is copied into a fresh TopInfo for the request.
            TopInfo topInfo = new TopInfo();
            topInfo.dbid = item.pvpTopInfo.dbid;
            if (m_curMode == 1)
            {
                MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.PVPStart, topInfo);   
            }
            else if (m_curMode == 2)
            {
                MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.PVPStart2, topInfo);
            }
        }

        /// <summary>
        /// The true argument is passed to the target getters; the new list arrives later through
        /// the update messages handled in onSendLocalMsg.
        /// </summary>
        public void onRefresh()
        {
            if (m_curMode == 1)
            {
                MonoSingleton<LocalMng>.Instance.getPVPTargetTopInfos(true);
            }
            else if (m_curMode == 2)
            {
                MonoSingleton<LocalMng>.Instance.getPVPTargetTopInfos2(true);
            }
        }

        public void onClearCD()
        {
            // Cost comes from the config script. The message box calls callbackClearCD, the name
            // set below, on this object, and setParentUI ties the box to this window.
            int needMoney = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getPVPClearCDNeed");
            UIMsgbox.option.reset();
            UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
            UIMsgbox.option.strContent = string.Format("是否要花费{0}钻马上冷却?", needMoney);
            UIMsgbox.option.callbackObj = gameObject;
            UIMsgbox.option.callbackFun = "callbackClearCD";
            IBaseUI<UIMsgbox>.simpleShow(0, 0, 0);
            IBaseUI<UIMsgbox>.Instance.setParentUI(this);
        }

        /// <summary>
        /// Sends the clear request for the current mode on OK; cancel does nothing.
        /// </summary>
        private void callbackClearCD(UIMsgbox.Ret ret)
        {
            if (ret.bOK)
            {
                if (m_curMode == 1)
                {
                    MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.PVPClearCD);
                }
                else if (m_curMode == 2)
                {
                    MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.PVPClearCD2);
                }
            }
        }

        /// <summary>
        /// Shows the purchase confirm for the current mode's count item. The cost is looked up for
        /// the next purchase, so with 2 already bought it reads the cost entry for 3.
        /// </summary>
        public void onBuyCount()
        {
            int storeID = 0;
            if (m_curMode == 1)
            {
                storeID = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getBuyPVPStoreID");
            }
            else if (m_curMode == 2)
            {
                storeID = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getBuyPVPStoreID2");
            }
            StoreItem storeItem = MonoSingleton<LocalMng>.Instance.getStoreItem(storeID);
            // A missing store item counts as no purchases made yet.
            int hadBuyCount = (int)(storeItem == null ? 0 : storeItem.hadBuyCount);
            BuyCountCostInfoTab buyCountCostTab = MonoSingleton<LocalMng>.Instance.getBuyCountCostBase(hadBuyCount + 1);
            UIMsgbox.option.reset();
            UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
            UIMsgbox.option.strContent = string.Format("是否要花费{0}钻石购买挑战次数?\n(VIP特权可以提高购买次数)", buyCountCostTab.buyPVPCost.Count);
            UIMsgbox.option.callbackObj = gameObject;
            UIMsgbox.option.callbackFun = "callbackBuyCount";
            // The store ID travels through the message box so callbackBuyCount buys the same item
            // even if the mode changes meanwhile.
            UIMsgbox.option.callbackParam = storeID;
            UIMsgbox.option.contentLineWidth = 600;
            IBaseUI<UIMsgbox>.simpleShow(0, 0, 0);
            IBaseUI<UIMsgbox>.Instance.setParentUI(this);
        }

        /// <summary>
        /// On OK, requests one unit of the store item whose ID was passed through callbackParam.
        /// </summary>
        private void callbackBuyCount(UIMsgbox.Ret ret)
        {
            if (ret.bOK)
            {
                StoreItem storeItem = new StoreItem();
                storeItem.baseID = (int)ret.callBackParam;
                storeItem.buyCount = 1;
                MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.StoreBuy, storeItem);
            }
        }

        public void onOpenTop()
        {
            resetPVPTopPanel();
        }

        public void onCloseTop()
        {
            m_pvpTopPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Page bounds are enforced by the clamp inside resetPVPTopPanel.
        /// </summary>
        public void onTopUp()
        {
            m_curTopPage--;
            resetPVPTopPanel();
        }

        public void onTopDown()
        {
            m_curTopPage++;
            resetPVPTopPanel();
        }

        public void onOpenRule()
        {
            resetPVPRulePanel();
        }

        public void onCloseRule()
        {
            m_pvpRulePanel.gameObject.SetActive(false);
        }

        public void onOpenExchange()
        {
            resetPVPStorePanel();
        }

        public void onCloseExchange()
        {
            m_pvpStorePanel.gameObject.SetActive(false);
        }

        public void onOpenRecord()
        {
            resetPVPRecordPanel();
        }

        public void onCloseRecord()
        {
            m_pvpRecordPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// The cost is coloured green when the role's vipMoney covers it and red when it doesn't or
        /// vipMoney is null; argument {1} is the colour and {0} the cost.
        /// </summary>
        public void onClickRefreshByMoney()
        {
            //计算花费
            int costMoney = (int)MonoSingleton<CSLightMng>.Instance.callScriptStaticFun("CSVipCfg", "getRandomShopRefreshCost", StoreType.ePVPItem);
            UIMsgbox.option.reset();
            UIMsgbox.option.style = UIMsgbox.Style.OK_CANCEL_BTN;
            UIMsgbox.option.strContent = string.Format("确定要刷新商店吗？\n需要消耗{1}{0}钻石\n[00ff00](每天00:00点自动刷新)", costMoney,
                MonoSingleton<LocalMng>.Instance.m_roleInfo.vipMoney.HasValue && MonoSingleton<LocalMng>.Instance.m_roleInfo.vipMoney.Value >= costMoney ? "[00ff00]" : "[ff0000]");
            UIMsgbox.option.callbackObj = gameObject;
            UIMsgbox.option.callbackFun = "callbackRefreshByMoney";
            UIMsgbox.option.contentLineWidth = 600;
            IBaseUI<UIMsgbox>.simpleShow(0, 0, 0);
            IBaseUI<UIMsgbox>.Instance.setParentUI(this);
        }

        /// <summary>
        /// On OK, sends the store refresh request with the fixed parameters below; the store panel
        /// is then redrawn by the lStoreUpdate handling in onSendLocalMsg.
        /// </summary>
        private void callbackRefreshByMoney(UIMsgbox.Ret ret)
        {
            if (ret.bOK)
            {
                ProtoInt req = new ProtoInt();
                req.param = 0;
                req.param2 = 3;
                MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.StoreRandomRefresh, req);
            }
        }
    }
}
