/*
 * Drives a merge window with three working panels: equipment-suit merge per class, material
 * ("stuff") merge, and gem merge browsed by quality. reset takes a class index, a tab and a flag,
 * picks the suit selection, redraws the toggles and calls all three panel refreshers. Only the
 * refresher matching m_curTab does any work. Each panel builds its target list from the exchange
 * table, indexes it with its own selection field, and colours the coin and material costs of the
 * selected entry red or green. The confirm buttons send an Exchange request; the local message
 * listener redraws on role or bag updates and plays result effects on the exchange reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace SOLVATOR
{
    [AddComponentMenu( "GUISingletons/UITownMerge" )]
    public class UITownMerge : IBaseUI<UITownMerge>
    {
        /// <summary>
        /// Values double as indexes into m_toggleTabs and m_JobVisibleByTab, and are passed to
        /// reset as its second argument.
        /// </summary>
        public enum Tab
        {
            eMerge,
            eStuff,
            eGem,
            eOther,
        }

        /// <summary>
        /// One toggle per class index; entries at or beyond the role's vocation count are hidden by
        /// resetToggles.
        /// </summary>
        public UIToggle[]   m_toggleJobs;
        /// <summary>
        /// Only the first three flags are driven, on the merge tab; each marks an unselected class
        /// that has an affordable suit merge.
        /// </summary>
        public UISprite[]   m_toggleJobFlags;

        /// <summary>
        /// Indexed by (int)Tab; onChooseTab1 to onChooseTab4 read indexes 0 to 3.
        /// </summary>
        public UIToggle[]   m_toggleTabs;

        /// <summary>
        /// onClickMergeOK sends the base ID of the item shown here, so it must hold the suit merge
        /// result.
        /// </summary>
        public ItemSlot     m_slotResult;
        public UILabel      m_resultName;
        public UILabel      m_costMoney;
        public ItemSlot     m_slotStuff1;
        public UILabel      m_stuffName1;
        public UILabel      m_stuffCost1;
        /// <summary>
        /// Shows the universal fragment when the owned count of costs[1] falls short; otherwise it
        /// is cleared.
        /// </summary>
        public ItemSlot     m_slotStuff2;
        public UILabel      m_stuffName2;
        public UILabel      m_stuffCost2;
        public UILabel      m_equipMergeDesc;

        /// <summary>
        /// ShowTab keeps at most one of these three groups active.
        /// </summary>
        public GameObject   m_groupMerge;
        public GameObject   m_groupStuffMerge;
        public GameObject   m_groupGemMerge;

        // stuff
        public UILabel      m_smStuffNameLabel;
        public ItemSlot     m_smStuffSlot;
        public UILabel      m_smCostMoney;
        public UILabel      m_smStuffCostLabel;
        public UILabel      m_smResultNameLabel;
        public ItemSlot     m_smResultSlot;
        public UISprite     m_smImgSelected;
        /// <summary>
        /// Active slots are laid out centred on x = 0, 100 units apart; slots beyond the target
        /// count are hidden.
        /// </summary>
        public ItemSlot[]   m_smTargetItemSlots;

        // gem
        public UILabel      m_gmStuffNameLabel;
        public ItemSlot     m_gmStuffSlot;
        public UILabel      m_gmCostMoney;
        public UILabel      m_gmStuffCostLabel;
        public UILabel      m_gmResultNameLabel;
        public ItemSlot     m_gmResultSlot;
        public UISprite     m_gmImgSelected;
        public UILabel      m_gmQualityLabel;
        public UILabel      m_gmSuccessRateLabel;
        public UIButton     m_gmBtnLeftQuality;
        public UIButton     m_gmBtnRightQuality;

        /// <summary>
        /// Laid out like m_smTargetItemSlots, but filled only up to the smaller of the slot count
        /// and the target count.
        /// </summary>
        public ItemSlot[]   m_gmTargetItemSlots;

        public UIButton     m_btnOK;
        public UIButton     m_btnLeftLevel;
        public UIButton     m_btnRightLevel;
        public UILabel		m_labelLevel;
        /// <summary>
        /// resetSuitMerge fills every slot from targetItems by the same index, so the selected suit
        /// must hold at least this many items.
        /// </summary>
        public ItemSlot[]   m_targetItemSlots;
        /// <summary>
        /// Reparented under whichever suit slot is selected, so it follows that slot's position and
        /// scale.
        /// </summary>
        public UISprite     m_imgSelected;

        /// <summary>
        /// Indexed by (int)m_curTab; only the merge tab shows the class toggles.
        /// </summary>
        protected bool[]    m_JobVisibleByTab = { true, false, false, false };

        protected int		m_curVocDataIndex = 0;
        protected Tab       m_curTab = Tab.eMerge;
        /// <summary>
        /// Position in the enumeration order of the suits dictionary, not a dictionary key.
        /// </summary>
        protected int		m_curSelectSuitIndex = 0;
        /// <summary>
        /// Index into the selected suit's item list. It is kept between reset calls unless
        /// resetByAttr asks for a cost match.
        /// </summary>
        protected int		m_curSelectSlotIndex = 0;
        /// <summary>
        /// Index into getStuffMergeTargetItems. No reset call clears it, so it carries over between
        /// openings of the window.
        /// </summary>
        protected int       m_smCurSelectSlotIndex = 0;
        protected int       m_gmCurSelectSlotIndex = 0;

        /// <summary>
        /// Gem quality being browsed, moved one step at a time between MinGemQuality and
        /// MaxGemQuality by the level buttons.
        /// </summary>
        protected ItemQuality m_gmCurSelectQuality = ItemQuality.Excel;
        /// <summary>
        /// Set by whichever panel refreshed last. OnClickStuffMergeAllOK and the gem exchange reply
        /// read it.
        /// </summary>
        protected Item      selectedItem = null;

        protected int MinSuitIndex { get { return 0; } }
        /// <summary>
        /// Read fresh on each access from the suits of the current class, so it follows
        /// m_curVocDataIndex; an empty suit map gives -1.
        /// </summary>
        protected int MaxSuitIndex
        {
            get
            {
                return (MonoSingleton<LocalMng>.Instance.getMergeSuits(m_curVocDataIndex).Count - 1);
            }
        }

        protected ItemQuality MinGemQuality { get { return ItemQuality.Excel; } }
        /// <summary>
        /// Scans every exchange entry whose item is a gem and keeps the highest quality. It starts
        /// from MinGemQuality, so that is the result when no gem is higher. The whole table is
        /// walked on each read.
        /// </summary>
        protected ItemQuality MaxGemQuality
        {
            get
            {
                ItemQuality quality = MinGemQuality;
                Dictionary<int, ExchangeInfoTab> infos = MonoSingleton<ResTableMng>.Instance.getTable<ExchangeInfoTab>();
                foreach(var iter in infos)
                {
                    ItemInfoTab info = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(iter.Key);
                    if (info.type != ItemType.Gem)
                        continue;

                    if (info.quality > quality)
                        quality = info.quality;
                }

                return quality;
            }
        }

        #region implement IBaseUI
        /// <summary>
        /// Registers for release on scene change and subscribes to local messages. OnDestroy undoes
        /// the subscription.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            IBaseUIShareData.regeditSceneReleaseUI(this);
            MonoSingleton<LocalMng>.Instance.regeditListener(onSendLocalMsg);
        }
        /// <summary>
        /// Checks HasInstance first, so no listener removal is attempted once the manager no longer
        /// exists.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (MonoSingleton<LocalMng>.HasInstance)
                MonoSingleton<LocalMng>.Instance.releaseListener(onSendLocalMsg);
        }

        public override void reset( object arg1 , object arg2 , object arg3 )
        {
            base.reset(arg1 , arg2 , arg3);

            // arg1 is the class index, arg2 the tab as an int, and arg3 is read through
            // Convert.ToBoolean, so callers may pass any convertible value.
            m_curVocDataIndex = ( int )arg1;
            // Callers in this class pass Tab values boxed; the runtime allows unboxing an enum to
            // its underlying int.
            m_curTab = ( Tab )( int )arg2;

            bool resetByAttr = System.Convert.ToBoolean(arg3);
            // The && short-circuits: with resetByAttr false no match is attempted, and the
            // previous suit and slot indexes stay. A failed match overwrites the out values with
            // 0.
            if( resetByAttr && MonoSingleton<LocalMng>.Instance.matchSuitMergeCostEnough( m_curVocDataIndex , out m_curSelectSuitIndex , out m_curSelectSlotIndex ) == false )
            {
                m_curSelectSuitIndex = 0;
                m_curSelectSlotIndex = 0;
            }

            // Only the suit index is clamped; the slot index is used as is by resetSuitMerge.
            m_curSelectSuitIndex = Mathf.Clamp(m_curSelectSuitIndex, MinSuitIndex, MaxSuitIndex);


            // All three panel refreshers run in turn, but each returns at once unless m_curTab is
            // its tab.
            resetToggles();
            resetSuitMerge(resetByAttr);
            ResetStuffMerge(resetByAttr);
            ResetGemMerge(resetByAttr);
        }
        #endregion

        /// <summary>
        /// Chooses the tab from the item type. A gem opens the gem tab at its own quality, and a
        /// material opens the stuff tab. The slot is the position of the first target whose baseID
        /// equals itemID. Any other type, or no match, leaves tab 0 (merge), suit 0 and slot 0. The
        /// gem and stuff lookups run on Instance before the window is shown.
        /// </summary>
        public static void quickObtain( int itemID )
        {
            int tab = 0;
            int category = 0;
            int quality = 0;
            int slotIndex = 0;

            ItemInfoTab itemInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>( itemID );
            if (itemInfo == null)
                return;

            if( itemInfo.type == ItemType.Gem)
            {
                tab = (int)Tab.eGem;
                quality = (int)itemInfo.quality;

                List<Item> targetItems = IBaseUI<UITownMerge>.Instance.getGemMergeTargetItems(itemInfo.quality);
                for( int i = 0 , max = targetItems.Count ; i < max ; ++i )
                {
                    if (targetItems[i].baseID != itemID)
                        continue;

                    slotIndex = i;
                    break;
                }
            }

            if( itemInfo.type == ItemType.Stuff)
            {
                tab = (int)Tab.eStuff;
                List<Item> targetItems = IBaseUI<UITownMerge>.Instance.getStuffMergeTargetItems();
                for (int i = 0, max = targetItems.Count ; i < max ; ++i)
                {
                    if (targetItems[i].baseID != itemID)
                        continue;

                    slotIndex = i;
                    break;
                }
            }

            // Opens the window with resetByAttr false, so reset does not pick its own cost-matched
            // suit before the selection is applied.
            simpleShow(category , tab , false);
            // The coroutine runs on the window instance because this method is static.
            IBaseUI<UITownMerge>.Instance.StartCoroutine( IBaseUI<UITownMerge>.Instance.laterQuickObtain( tab , category , quality , slotIndex ));
        }

        /// <summary>
        /// Waits for the end of the frame so the show and reset triggered by simpleShow run first.
        /// It then overrides the selection of the chosen tab and redraws that tab with the scale
        /// animation.
        /// </summary>
        IEnumerator laterQuickObtain( int tab , int category , int quality , int slotIndex )
        {
            yield return new WaitForEndOfFrame();

            if (tab == (int)Tab.eMerge)
            {
                m_curSelectSuitIndex = category;
                m_curSelectSlotIndex = slotIndex;
                resetSuitMerge(true);
            }
            else if (tab == (int)Tab.eGem)
            {
                m_gmCurSelectQuality = (ItemQuality)quality;
                m_gmCurSelectSlotIndex = slotIndex;
                ResetGemMerge(true);
            }
            else if (tab == (int)Tab.eStuff)
            {
                m_smCurSelectSlotIndex = slotIndex;
                ResetStuffMerge(true);
            }
        }

        /// <summary>
        /// Only the merge and gem tab toggles are set here; the other tab toggles keep whatever
        /// value they have.
        /// </summary>
        void resetToggles()
        {
            m_toggleTabs[(int)Tab.eMerge].value = (m_curTab == Tab.eMerge);
            m_toggleTabs[(int)Tab.eGem].value = (m_curTab == Tab.eGem);

            // deactivate
            int curAttrCount = MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations.Count;
            // Every class toggle is activated first; the next loop then decides each one's final
            // state.
            for (int i = 0 , max = m_toggleJobs.Length; i < max; ++i)
                m_toggleJobs[i].gameObject.SetActive(true);
            
            for (int i = 0, max = m_toggleJobs.Length; i < max; ++i)
            {
                if( i < curAttrCount )
                {
                    // Shown only when the current tab's entry in m_JobVisibleByTab is true, and
                    // checked only for the current class.
                    m_toggleJobs[i].gameObject.SetActive(m_JobVisibleByTab[(int)m_curTab]);
                    m_toggleJobs[i].value = (m_curVocDataIndex == i);

                    VocationData data = MonoSingleton<LocalMng>.Instance.m_roleInfo.vocations[i];
                    UISprite background = GameUtil.findChild<UISprite>(m_toggleJobs[i].transform, "Background");
                    UISprite checkmark = GameUtil.findChild<UISprite>(m_toggleJobs[i].transform, "Checkmark");

                    // A vocation outside the three listed keeps its existing background sprite,
                    // and the checkmark copies whatever that is.
                    if ( data.vocation == (uint)LocalMng.EAccount.eWarrior )
                        background.spriteName = "wa_label";
                    else if ( data.vocation == (uint)LocalMng.EAccount.eArcher )
                        background.spriteName = "ra_label";
                    else if ( data.vocation == (uint)LocalMng.EAccount.eMaster )
                        background.spriteName = "ga_label";

                    checkmark.spriteName = background.spriteName;
                }
                else
                {
                    m_toggleJobs[i].gameObject.SetActive(false);
                }
            }

            if (m_curTab == Tab.eMerge)
            {
                int i, j;
                // The out indexes are discarded; only the boolean result matters for showing the
                // flag.
                m_toggleJobFlags[0].gameObject.SetActive(!m_toggleJobs[0].value && MonoSingleton<LocalMng>.Instance.matchSuitMergeCostEnough(0, out i, out j));
                m_toggleJobFlags[1].gameObject.SetActive(!m_toggleJobs[1].value && MonoSingleton<LocalMng>.Instance.matchSuitMergeCostEnough(1, out i, out j));
                m_toggleJobFlags[2].gameObject.SetActive(!m_toggleJobs[2].value && MonoSingleton<LocalMng>.Instance.matchSuitMergeCostEnough(2, out i, out j));
            }
        }

        /// <summary>
        /// Redraws the suit panel from m_curSelectSuitIndex and m_curSelectSlotIndex. costs[0] is
        /// treated as the coin price and costs[1] as the material.
        /// </summary>
        void resetSuitMerge(bool resetByAttr)
        {
            if (m_curTab != Tab.eMerge)
                return;

            ShowTab(m_curTab);

            List<Item> targetItems = getSuitMergeTargetItems();

            // Load Costs
            selectedItem = targetItems[this.m_curSelectSlotIndex];
            // The selected item's baseID keys the exchange table, which supplies the level name
            // and both costs.
            ExchangeInfoTab exInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ExchangeInfoTab>(this.selectedItem.baseID);

            // 等級名稱
			m_labelLevel.text = Quality.color(ItemQuality.Epic) + exInfo.name;

            // Bottom Target Items
            int                     i , max;
            for (i = 0, max = m_targetItemSlots.Length; i < max; ++i)
            {
                m_targetItemSlots[i].setData(targetItems[i]);

                if (i == this.m_curSelectSlotIndex )
                {
					m_imgSelected.gameObject.SetActive(true);
					m_imgSelected.cachedTransform.parent = m_targetItemSlots[i].cacheTrans;
					m_imgSelected.cachedTransform.localPosition = Vector3.zero;
					m_imgSelected.cachedTransform.localRotation = Quaternion.identity;
					m_imgSelected.cachedTransform.localScale = Vector3.one;
                }

                // Slot clicks are routed by method name to onClickMergeTargetItems on this object.
                m_targetItemSlots[i].callBackObj = gameObject;
                m_targetItemSlots[i].callBackFun = "onClickMergeTargetItems";
            }

            // Result
            m_slotResult.setData(selectedItem);
            m_resultName.text = selectedItem.name;

            // Result Costs
            // Money
            m_costMoney.text = string.Format("{0}{1}",
                ( MonoSingleton<LocalMng>.Instance.m_roleInfo.getMoney(CommonFlag.eCoin) < exInfo.costs[0].Count ) ? "[ff0000]" : "[00ff00]",
                ( exInfo.costs[0].Count ) );

            m_slotStuff1.setDataEx(exInfo.costs[1] , null , null );
            // The slot's own count text is blanked, because the label below shows owned/needed
            // instead.
            m_slotStuff1.num.text = string.Empty;
            m_stuffName1.text = exInfo.costs[1].ColorCode + exInfo.costs[1].Name;

            // 消耗碎片
            int stuff1Count = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(exInfo.costs[1].ID);
            bool stuff1Enough = (stuff1Count >= exInfo.costs[1].Count);
            m_stuffCost1.text = string.Format("消耗: {0}{1}/{2}", 
                ( stuff1Enough ? "[00ff00]" : "[ff0000]" ),
                ( stuff1Count ),
                ( exInfo.costs[1].Count ));

            // 消耗万能碎片
            if( !stuff1Enough )
            {
                int  universalStuffID = ( int )MonoSingleton<CSLightMng>.Instance.callScriptStaticFun( "CSVipCfg" , "getUniversalFragmentID" );
                ItemInfoTab itemUniversaInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(universalStuffID);
                CommonFlagData flagUniversal = new CommonFlagData(universalStuffID , 1);

                // 消耗碎片
                m_slotStuff2.setDataEx(flagUniversal, null, null);
                m_slotStuff2.num.text = string.Empty;
                m_stuffName2.text = itemUniversaInfo.formatName;

                int leftStuff = exInfo.costs[1].Count - stuff1Count;
                int universalStuffCount = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(universalStuffID);
                m_stuffCost2.text = string.Format("消耗: {0}{1}/{2}" , 
                    ( universalStuffCount >= leftStuff ) ? "[00ff00]" : "[ff0000]" , 
                    ( universalStuffCount ) , 
                    ( leftStuff ));   // 需要的减去背包已有的

                m_equipMergeDesc.text = string.Format(" （不足将用{0}补充）" , itemUniversaInfo.formatName);
            }
            else
            {
                // Clears the second slot and its labels when the material alone is enough.
                m_slotStuff2.setDataEx(null, null, "5055");
                m_stuffName2.text = string.Empty;
                m_stuffCost2.text = string.Empty;
                m_equipMergeDesc.text = string.Empty;
            }

            // Each level button is hidden at its end of the suit range.
            m_btnLeftLevel.gameObject.SetActive((m_curSelectSuitIndex > MinSuitIndex));
            m_btnRightLevel.gameObject.SetActive((m_curSelectSuitIndex < MaxSuitIndex));

            // With resetByAttr set, the result slot starts at scale 2 and the material slots at
            // 1.5, then tween back to 1 over 0.3 s. Otherwise scales snap to 1, so a tween cut
            // short leaves no enlarged slot.
            if( resetByAttr == true )
            {
                m_slotResult.cacheTrans.localScale = new Vector3( 2 , 2 , 2 );
                TweenScale.Begin( m_slotResult.gameObject, 0.3f , Vector3.one );

                m_slotStuff1.cacheTrans.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                TweenScale.Begin(m_slotStuff1.gameObject, 0.3f, Vector3.one);
                
                // 估计有些倒霉蛋，万能碎片都不够合成
                if( m_slotStuff2.itemBase != null )
                {
                    m_slotStuff2.cacheTrans.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    TweenScale.Begin(m_slotStuff2.gameObject, 0.3f, Vector3.one);
                }
                
            }
            else
            {
                m_slotResult.cacheTrans.localScale = Vector3.one; 
                m_slotStuff1.cacheTrans.localScale = Vector3.one;
                m_slotStuff2.cacheTrans.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Redraws the material panel. The target list is every exchange entry whose item is a
        /// material, selected by m_smCurSelectSlotIndex.
        /// </summary>
        void ResetStuffMerge(bool resetByAttr)
        {
            if (m_curTab != Tab.eStuff)
                return;

            ShowTab(m_curTab);

            List<Item> targetItems = getStuffMergeTargetItems();
            int stuffSize = targetItems.Count;
            // With no targets it logs and returns after ShowTab, so the group is visible but not
            // refilled.
            if( stuffSize <= 0 )
            {
                Debug.Log("no stuff data");
                return;
            }

            // Centres n slots spaced 100 apart. For n = 3 the offset is -100, giving x = -100, 0
            // and 100.
            int offStuff = (stuffSize - 1) * (-50);

            int i, max;
            for (i = 0, max = m_smTargetItemSlots.Length; i < max; ++i)
            {
                if( i < stuffSize )
                {
                    m_smTargetItemSlots[i].gameObject.SetActive(true);
                    // Only x changes; each slot keeps its y, and z is set to 0.
                    m_smTargetItemSlots[i].cacheTrans.localPosition = new Vector3(offStuff + (i * 100), m_smTargetItemSlots[i].cacheTrans.localPosition.y, 0.0f);

                }
                else
                {
                    m_smTargetItemSlots[i].gameObject.SetActive(false);
                }
            }


            // Load Costs
            selectedItem = targetItems[this.m_smCurSelectSlotIndex];
            ExchangeInfoTab exInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ExchangeInfoTab>(this.selectedItem.baseID);

            // Iterates to stuffSize, so the slot array must be at least as long as the target
            // list.
            for (i = 0 , max = stuffSize ; i < max; ++i)
            {
                m_smTargetItemSlots[i].setData(targetItems[i]);

                if ( i == this.m_smCurSelectSlotIndex )
                {
                    m_smImgSelected.gameObject.SetActive(true);
                    m_smImgSelected.cachedTransform.parent = m_smTargetItemSlots[i].cacheTrans;
                    m_smImgSelected.cachedTransform.localPosition = Vector3.zero;
                    m_smImgSelected.cachedTransform.localRotation = Quaternion.identity;
                    m_smImgSelected.cachedTransform.localScale = Vector3.one;
                }

                m_smTargetItemSlots[i].callBackObj = gameObject;
                m_smTargetItemSlots[i].callBackFun = "onClickStuffMergeTargetItems";
            }

            // Result
            m_smResultSlot.setData(selectedItem);
            m_smResultNameLabel.text = selectedItem.name;

            // Result Costs
            // Money
            m_smCostMoney.text = string.Format("{0}{1}",
                (MonoSingleton<LocalMng>.Instance.m_roleInfo.getMoney(CommonFlag.eCoin) < exInfo.costs[0].Count) ? "[ff0000]" : "[00ff00]",
                (exInfo.costs[0].Count));

            // Stuff
            m_smStuffSlot.setDataEx(exInfo.costs[1], null, null);
            m_smStuffNameLabel.text = exInfo.costs[1].ColorCode + exInfo.costs[1].Name;

            int stuff1Count = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(exInfo.costs[1].ID);
            // Red when fewer of costs[1] are owned than one exchange needs.
            m_smStuffCostLabel.text = string.Format("消耗: {0}{1}/{2}",
                (stuff1Count < exInfo.costs[1].Count) ? "[ff0000]" : "[00ff00]",
                (stuff1Count),
                (exInfo.costs[1].Count));


            // Same scale animation as the suit panel, minus the second material slot.
            if (resetByAttr == true)
            {
                m_smResultSlot.cacheTrans.localScale = new Vector3(2, 2, 2);
                TweenScale.Begin(m_smResultSlot.gameObject, 0.3f, Vector3.one);

                m_smStuffSlot.cacheTrans.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                TweenScale.Begin(m_smStuffSlot.gameObject, 0.3f, Vector3.one);
            }
            else
            {
                m_smResultSlot.cacheTrans.localScale = Vector3.one;
                m_smStuffSlot.cacheTrans.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Redraws the gem panel for m_gmCurSelectQuality, using the same centring and cost display
        /// as the stuff panel plus a success rate.
        /// </summary>
        void ResetGemMerge(bool resetByAttr)
        {
            if (m_curTab != Tab.eGem)
                return;

            ShowTab(m_curTab);

            // The + runs left to right, so a quality whose byte value is 2 shows "3级符文".
            m_gmQualityLabel.text = (byte)m_gmCurSelectQuality + 1 + "级符文";

            List<Item> targetItems = getGemMergeTargetItems(this.m_gmCurSelectQuality);
            int targetItemSize = targetItems.Count;
            // With no gems of this quality it logs and returns after setting the quality label, so
            // the level buttons keep their previous state.
            if (targetItemSize <= 0)
            {
                Debug.Log("no stuff data");
                return;
            }

            int offTargetItem = (targetItemSize - 1) * (-50);

            int i, max;
            for (i = 0, max = m_gmTargetItemSlots.Length; i < max; ++i)
            {
                if (i < targetItemSize)
                {
                    m_gmTargetItemSlots[i].gameObject.SetActive(true);
                    m_gmTargetItemSlots[i].cacheTrans.localPosition = new Vector3(offTargetItem + (i * 100), m_gmTargetItemSlots[i].cacheTrans.localPosition.y, 0.0f);

                }
                else
                {
                    m_gmTargetItemSlots[i].gameObject.SetActive(false);
                }
            }


            // Load Costs
            selectedItem = targetItems[this.m_gmCurSelectSlotIndex];
            ExchangeInfoTab exInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ExchangeInfoTab>(this.selectedItem.baseID);

            // Success Rate
            m_gmSuccessRateLabel.text = string.Format("成功率： {0}{1}%",
                (exInfo.sucRate <= 50)? "[ff0000]" : "[00ff00]",
                (exInfo.sucRate));

            // Bounded by both the slot count and the target count, unlike the stuff loop.
            for (i = 0 , max = Mathf.Min(m_gmTargetItemSlots.Length , targetItemSize); i < max; ++i)
            {
                m_gmTargetItemSlots[i].setData(targetItems[i]);

                if ( i == this.m_gmCurSelectSlotIndex )
                {
                    m_gmImgSelected.gameObject.SetActive(true);
                    m_gmImgSelected.cachedTransform.parent = m_gmTargetItemSlots[i].cacheTrans;
                    m_gmImgSelected.cachedTransform.localPosition = Vector3.zero;
                    m_gmImgSelected.cachedTransform.localRotation = Quaternion.identity;
                    m_gmImgSelected.cachedTransform.localScale = Vector3.one;
                }

                m_gmTargetItemSlots[i].callBackObj = gameObject;
                m_gmTargetItemSlots[i].callBackFun = "onClickGemMergeTargetItems";
            }

            // Result
            m_gmResultSlot.setData(selectedItem);
            m_gmResultNameLabel.text = selectedItem.name;

            // Result Costs
            // Money
            m_gmCostMoney.text = string.Format("{0}{1}",
                (MonoSingleton<LocalMng>.Instance.m_roleInfo.getMoney(CommonFlag.eCoin) < exInfo.costs[0].Count) ? "[ff0000]" : "[00ff00]",
                (exInfo.costs[0].Count));

            // Stuff
            m_gmStuffSlot.setDataEx(exInfo.costs[1], null, null);
            m_gmStuffNameLabel.text = exInfo.costs[1].ColorCode + exInfo.costs[1].Name;

            int stuff1Count = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(exInfo.costs[1].ID);
            m_gmStuffCostLabel.text = string.Format("消耗: {0}{1}/{2}",
                (stuff1Count < exInfo.costs[1].Count) ? "[ff0000]" : "[00ff00]",
                (stuff1Count),
                (exInfo.costs[1].Count));

            // Quality Changed
            m_gmBtnLeftQuality.gameObject.SetActive((m_gmCurSelectQuality > MinGemQuality));
            m_gmBtnRightQuality.gameObject.SetActive((m_gmCurSelectQuality < MaxGemQuality));


            // reset
            if (resetByAttr == true)
            {
                m_gmResultSlot.cacheTrans.localScale = new Vector3(2, 2, 2);
                TweenScale.Begin(m_gmResultSlot.gameObject, 0.3f, Vector3.one);

                m_gmStuffSlot.cacheTrans.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                TweenScale.Begin(m_gmStuffSlot.gameObject, 0.3f, Vector3.one);
            }
            else
            {
                m_gmResultSlot.cacheTrans.localScale = Vector3.one;
                m_gmStuffSlot.cacheTrans.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Hides all three groups, then shows the one for tab; eOther leaves all of them hidden.
        /// </summary>
        void ShowTab(Tab tab)
        {
            m_groupMerge.SetActive(false);
            m_groupStuffMerge.SetActive(false);
            m_groupGemMerge.SetActive(false);

            if (tab == Tab.eMerge)
                m_groupMerge.SetActive(true);
            else if (tab == Tab.eStuff)
                m_groupStuffMerge.SetActive(true);
            else if (tab == Tab.eGem)
                m_groupGemMerge.SetActive(true);
        }

        #region Interface

        /// <summary>
        /// Walks the suits dictionary in enumeration order and returns the entry at
        /// m_curSelectSuitIndex. An out-of-range index yields a new empty list.
        /// </summary>
        List<Item> getSuitMergeTargetItems()
        {
            int index = 0;
            Dictionary<int, List<Item>> suits = MonoSingleton<LocalMng>.Instance.getMergeSuits(m_curVocDataIndex);

            foreach (var value in suits)
            {
                if (index == m_curSelectSuitIndex)
                {
                    return value.Value;
                }

                ++index;
            }

            return new List<Item>();
        }

        /// <summary>
        /// Builds one Item with count 1 for each exchange entry whose item is a material, in table
        /// enumeration order. That order defines the slot indexes used by the click handlers and
        /// quickObtain.
        /// </summary>
        List<Item> getStuffMergeTargetItems()
        {
            List<Item> items = new List<Item>();

            Dictionary<int, ExchangeInfoTab> infos = MonoSingleton<ResTableMng>.Instance.getTable<ExchangeInfoTab>();
            foreach (var value in infos)
            {
                ItemInfoTab info = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(value.Key);
                if (info.type != ItemType.Stuff)
                    continue;

                Item item = new Item();
                item.baseID = value.Key;
                item.curCount = 1;
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Same as the material list, but keeps only gems whose quality equals the argument.
        /// </summary>
        List<Item> getGemMergeTargetItems(ItemQuality quality)
        {
            List<Item> items = new List<Item>();

            Dictionary<int, ExchangeInfoTab> infos = MonoSingleton<ResTableMng>.Instance.getTable<ExchangeInfoTab>();
            foreach (var value in infos)
            {
                ItemInfoTab info = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(value.Key);
                if (info.type != ItemType.Gem)
                    continue;

                if (!info.quality.Equals(quality))
                    continue;

                Item item = new Item();
                item.baseID = value.Key;
                item.curCount = 1;
                items.Add(item);
            }

            return items;
        }

        #endregion

        #region event
        /// <summary>
        /// Messages arriving while the window is hidden are ignored.
        /// </summary>
        void onSendLocalMsg( GameNet.Protocol.CMessage msg )
        {
            if( isShow() == false )
                return;

            switch( msg.m_protoBody.cmd )
            {
                case CmdEnum.lRoleInfoUpdate:
                case CmdEnum.lBagItemUpdate:
                    {
                        // Redraws with resetByAttr false, so the current selections stay and no
                        // animation plays.
                        reset( m_curVocDataIndex , m_curTab , false );
                    }
                    break;

                // response exchange
                case CmdEnum.Exchange:
                    {
                        // Only the first item of the reply is used, and its type picks the effect
                        // set.
                        ItemList list = ( ItemList )msg.GetProtoObj(typeof(ItemList));
                        
                        // show get message only
                        Item	 item = list.items[ 0 ];
                        ItemInfoTab itemInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(item.baseID);
                        if( itemInfo.type == ItemType.Equip )
                        {
                            MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg_icon", Vector3.zero , m_slotResult.cacheTrans );
							MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg" , new Vector3( 0 , 100 , 0 ) );

							MonoSingleton<AudioMng>.Instance.playUISE("se_qianghua_1");

							m_slotResult.setData(item);

                            StartCoroutine( delayShowItemGot( item , 1.6f ));
                        }
                        else if( itemInfo.type == ItemType.Stuff )
                        {
                            MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg_icon2", Vector3.zero , m_smResultSlot.cacheTrans );
							MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg" , new Vector3( 0 , 100 , 0 ) );

							MonoSingleton<AudioMng>.Instance.playUISE("se_qianghua_1");

							m_smResultSlot.setData(item);

                            StartCoroutine( delayShowItemGot( item , 1.6f ));
                        }
                        else if( itemInfo.type == ItemType.Gem )
                        {
                            // A returned gem with the same base ID as the selected target counts
                            // as success. Any other gem gets the failure effect and sound, but
                            // still opens the item tip.
                            bool success = false;

                            // check success
                            if (item.baseID == this.selectedItem.baseID)
                                success = true;

                            // effect
                            if (success)
                            {
                                MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg_icon2", Vector3.zero, m_gmResultSlot.cacheTrans);
                                MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg", new Vector3(0, 100, 0));

                                MonoSingleton<AudioMng>.Instance.playUISE("se_qianghua_1");
                            }
                            else
                            {
                                MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hccg_icon2", Vector3.zero, m_gmResultSlot.cacheTrans);
                                MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_hcsb", new Vector3(0, 100, 0));

                                MonoSingleton<AudioMng>.Instance.playUISE("se_hcsb");
                            }
                            

                            StartCoroutine(delayShowItemGot(item, 1.6f ));
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the got-item tip for a single item after waitTime seconds, which lets the merge
        /// effect play first.
        /// </summary>
        IEnumerator delayShowItemGot( Item item , float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            List<Item> items = new List<Item>();
            items.Add(item);
            IBaseUI<UIGotItemTip>.simpleShow(items, 0, 0);
        }
        
        #endregion



        #region ui event callback
        /// <summary>
        /// Acts only when the toggle turns on, so the toggle turning off does not trigger a second
        /// reset. Choosing a class always lands on the merge tab with a cost-matched selection.
        /// </summary>
        public void onChooseJob1()
        {
            if (m_toggleJobs[0].value)
                reset(0 , Tab.eMerge, true);
        }

        public void onChooseJob2()
        {
            if (m_toggleJobs[1].value)
                reset(1, Tab.eMerge, true);
        }

        public void onChooseJob3()
        {
            if (m_toggleJobs[2].value)
                reset(2, Tab.eMerge, true);
        }

        public void onChooseTab1()
        {
            if (m_toggleTabs[0].value)
                reset(m_curVocDataIndex, Tab.eMerge, true);
        }

        /// <summary>
        /// Shows a red "not open" top tip and redraws the toggles; m_curTab is left unchanged.
        /// </summary>
        public void onChooseTab2()
        {
            if (m_toggleTabs[1].value)
            {
                IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]暂未开放");
                resetToggles();
            }
        }

        /// <summary>
        /// Opens the gem tab for the current class, keeping the stored gem quality and slot index.
        /// </summary>
        public void onChooseTab3()
        {
            if (m_toggleTabs[2].value)
                reset(m_curVocDataIndex , Tab.eGem , true );
        }

        public void onChooseTab4()
        {
            if (m_toggleTabs[3].value)
            {
                IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]暂未开放");
                resetToggles();
            }
        }


        /// <summary>
        /// On the merge tab it steps the suit index down; on the gem tab it steps the quality down.
        /// Slot indexes are kept, so they must still fit the new list.
        /// </summary>
        public void onClickMergeLeftLevel()
        {
            if (this.m_curTab == Tab.eMerge)
            {
                if (m_curSelectSuitIndex - 1 < MinSuitIndex)
                    return;

                --m_curSelectSuitIndex;
                resetSuitMerge(true);
            }
            else if (m_curTab == Tab.eGem)
            {
                // Quality stops at MinGemQuality.
                if ((int)m_gmCurSelectQuality - 1 < (int)MinGemQuality)
                    return;

                m_gmCurSelectQuality = m_gmCurSelectQuality - 1;
                ResetGemMerge(true);
            }
        }

        public void onClickMergeRightLevel()
        {
            if (this.m_curTab == Tab.eMerge)
            {
                if (m_curSelectSuitIndex + 1 > MaxSuitIndex)
                    return;

                ++m_curSelectSuitIndex;
                resetSuitMerge(true);
            }
            else if (m_curTab == Tab.eGem)
            {
                // Compared as bytes, so the step stops once the next quality would exceed
                // MaxGemQuality.
                if ((byte)((byte)m_gmCurSelectQuality + 1) > (byte)MaxGemQuality)
                    return;

                m_gmCurSelectQuality = m_gmCurSelectQuality + 1;
                ResetGemMerge(true);
            }
        }

        /// <summary>
        /// Selects the first target with the clicked slot's base ID; a click with no match changes
        /// nothing.
        /// </summary>
        public void onClickMergeTargetItems( ItemSlot slot )
        {
            List<Item> targetItems = getSuitMergeTargetItems();
            for( int i = 0 , max = targetItems.Count ; i < max ; ++i )
            {
                if (targetItems[i].baseID != slot.item.baseID)
                    continue;

                m_curSelectSlotIndex = i;
                resetSuitMerge(true);

                break;
            }
        }

        /// <summary>
        /// The material list is rebuilt to find the clicked item's position, which stays valid
        /// because the table order does not change between calls.
        /// </summary>
        public void onClickStuffMergeTargetItems( ItemSlot slot )
        {
            List<Item> targetItems = getStuffMergeTargetItems();
            for( int i = 0 , max = targetItems.Count ; i < max ; ++i )
            {
                if (targetItems[i].baseID != slot.item.baseID)
                    continue;

                m_smCurSelectSlotIndex = i;
                ResetStuffMerge(true);

                break;
            }
        }

        /// <summary>
        /// Searches only the gems of the currently browsed quality.
        /// </summary>
        public void onClickGemMergeTargetItems( ItemSlot slot )
        {
            List<Item> targetItems = getGemMergeTargetItems( m_gmCurSelectQuality );
            for (int i = 0, max = targetItems.Count; i < max; ++i)
            {
                if (targetItems[i].baseID != slot.item.baseID)
                    continue;

                m_gmCurSelectSlotIndex = i;
                ResetGemMerge(true);

                break;
            }
        }

        /// <summary>
        /// Requests one exchange of the item shown in the suit result slot; the outcome arrives
        /// through onSendLocalMsg.
        /// </summary>
        public void onClickMergeOK()
        {
            ExchangeInfo req    = new ExchangeInfo();
            req.baseID          = this.m_slotResult.item.baseID;
            req.num             = 1;

            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.Exchange, req);
        }

        public void OnClickStuffMergeOK()
        {
            ExchangeInfo req    = new ExchangeInfo();
            req.baseID          = this.m_smResultSlot.item.baseID;
            req.num             = 1;

            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.Exchange, req);
        }

        /// <summary>
        /// Requests as many exchanges as the owned material covers, by integer division. For
        /// example, owning 23 with 5 per exchange gives num 4, and owning fewer than 5 gives 0. The
        /// cost is read through selectedItem while the base ID comes from the result slot;
        /// ResetStuffMerge sets both together.
        /// </summary>
        public void OnClickStuffMergeAllOK()
        {
            ExchangeInfo req = new ExchangeInfo();
            req.baseID = this.m_smResultSlot.item.baseID;

            ExchangeInfoTab exInfo = MonoSingleton<ResTableMng>.Instance.getInfo<ExchangeInfoTab>(selectedItem.baseID);
            int stuffCure = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(exInfo.costs[1].ID);
            req.num = stuffCure / exInfo.costs[1].Count;
            
            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.Exchange, req);
        }

        /// <summary>
        /// Requests one exchange of the item shown in the gem result slot.
        /// </summary>
        public void OnClickGemMergeOK()
        {
            ExchangeInfo req = new ExchangeInfo();
            req.baseID = this.m_gmResultSlot.item.baseID;
            req.num = 1;

            MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.Exchange, req);
        }
        #endregion
    }
}
