/*
 * Runs a two-tab pet screen. The owned tab pages through the role's `spriteInfos` and shows a
 * single-pet or all-pets attribute panel. The buy tab lists every `SpriteStageInfoTab` entry as
 * reusable `ItemSprite` rows. `reset` is the hub: it fixes the tab and the visibility of each
 * group, then calls four sub-resets, and each of the three list and attribute ones returns early
 * while its group is hidden. `CurViewSpriteInfo` picks the shown pet by index on the owned tab, or
 * by selected row on the buy tab. Handlers either change that state and call `reset`, or send buy,
 * fight or level-up requests. Local messages refresh the view or play level-up effects.
 */
using UnityEngine;
using System.Collections;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UITownSprite")]
	public class UITownSprite : IBaseUI<UITownSprite>
	{
		public enum Tab
		{
			eMySprite = 0,    // 拥有精灵
			eBuySprite,       // 购买精灵
		};
		public UIToggle[]		m_toggles;
		public UISprite[]		m_toggleFlags;

		public PanelModelView	m_modelViewPanel;

		// 左侧信息
		public GameObject		m_groupInfoLeft;
		public UISprite[]		m_groupInfoLeftStars;
		public UILabel			m_groupInfoLeftTitle;
		public UILabel			m_groupInfoLeftPower;
		public UIButton			m_groupInfoLeftFightBtn;
		public UILabel			m_groupInfoLeftFightLabel;
		public UILabel			m_groupInfoLeftBuyCost;
		public UIButton			m_groupInfoLeftPageUp;
		public UIButton			m_groupInfoLeftPageDown;
		public UILabel			m_groupInfoLeftSkillLabel;

		public GameObject		m_groupSpriteList;
		public UIScrollView		m_groupSpriteListScrollView;
		public UISprite			m_groupSpriteListBg;

		// 右侧信息
		public GameObject		m_groupInfoRight;
		public UIToggle[]		m_groupInfoRightToggles;
		public UISprite[]		m_groupInfoRightToggleFlags;

		public GameObject		m_groupInfoRightSingleAttr;
		public UILabel			m_groupInfoRightSingleAttrDesc;
		public UILabel			m_groupInfoRightSingleAttrDescNext;
		public ItemSpriteSkill	m_groupInfoRightSingleAttrSkill;
		public UISlider			m_groupInfoRightSingleAttrExpBar;
		public UILabel			m_groupInfoRightSingleAttrExpLabel;
		public UIButton			m_groupInfoRightSingleAttrOK;
		public UILabel			m_groupInfoRightSingleAttrOKLabel;

		public GameObject		m_groupInfoRightAllAttr;
		public UILabel			m_groupInfoRightAllAttrTip1;
		public UILabel			m_groupInfoRightAllAttrTip2;
		public UILabel			m_groupInfoRightAllAttrDesc1;
		public UILabel			m_groupInfoRightAllAttrDesc2;

		// 技能描述信息
		public GameObject		m_groupInfoSkillView;
		public UILabel			m_groupInfoSkillViewTitle;
		public UILabel			m_groupInfoSkillViewLv;
		public UILabel			m_groupInfoSkillViewDesc;

		protected Tab				m_curTab;
		/// <summary>
		/// These selections are tab-specific: the index is read only on the owned tab, and the row
		/// reference only on the buy tab.
		/// </summary>
		protected int				m_curViewSpriteIndex;		// 选中第几个精灵
		protected bool				m_curViewAttrAll;			// 查看单体属性还是全部属性
		protected ItemSprite		m_curViewSpriteItem;

		/// <summary>
		/// Rows are created once and reused on later resets; the list only ever grows.
		/// </summary>
		protected System.Collections.Generic.List<ItemSprite> m_groupSpriteListItems = new System.Collections.Generic.List<ItemSprite>();

		/// <summary>
		/// On the buy tab this reads the selected row, which `resetSpriteListView` sets to the
		/// first row on a forced reset.
		/// </summary>
		protected SpriteInfo CurViewSpriteInfo
		{
			get
			{
				if (m_curTab == Tab.eMySprite)
				{
					return MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos[m_curViewSpriteIndex];
				}
				else
				{
					return m_curViewSpriteItem.spriteInfo;
				}
			}
		}

		protected override void Awake()
		{
			base.Awake();
			// All side groups start hidden until `reset` decides which to show for the chosen tab.
			m_groupSpriteList.SetActive(false);
			m_groupInfoRight.SetActive(false);
			m_groupInfoSkillView.SetActive(false);
			
			IBaseUIShareData.regeditSceneReleaseUI(this);
			MonoSingleton<LocalMng>.Instance.regeditListener(onSendLocalMsg);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (MonoSingleton<LocalMng>.HasInstance)
			{
				MonoSingleton<LocalMng>.Instance.releaseListener(onSendLocalMsg);
			}
		}

		public override void reset (object data, object tab, object force)
		{
			base.reset(data, tab, force);

			// The tab arrives boxed and is unboxed as `Tab`, so callers pass `Tab` values; `force`
			// goes through `Convert.ToBoolean` instead.
			m_curTab = (Tab)tab;
			bool forceUpdate = System.Convert.ToBoolean(force);

			// With no owned-pet list, the owned tab cannot be shown, so the buy tab is used
			// whatever was asked for.
			if (MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos == null)
			{
				m_curTab = Tab.eBuySprite;
			}

			if (forceUpdate)
			{
				if (m_curTab == Tab.eMySprite)
				{
					m_curViewSpriteIndex = 0;
					// Ends on the last pet marked `isFight`, or on index 0 if none is. With fight
					// flags F,T,F,T it selects index 3.
					for (int i = 0, iCnt = MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos.Count; i < iCnt; i++)
					{
						if (MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos[i].isFight)
						{
							m_curViewSpriteIndex = i;
						}
					}
				}
				else if (m_curTab == Tab.eBuySprite)
				{
					m_curViewSpriteItem = null;
				}
				m_curViewAttrAll = false;
			}

			m_toggles[0].value = (m_curTab == Tab.eMySprite);
			m_toggles[1].value = (m_curTab == Tab.eBuySprite);
			// The owned-tab flag shows only while that tab is not selected and
			// `hasCanSpriteImprove(true)` holds; the buy-tab flag is always hidden.
			m_toggleFlags[0].gameObject.SetActive((m_toggles[0].value == false) && MonoSingleton<LocalMng>.Instance.hasCanSpriteImprove(true));
			m_toggleFlags[1].gameObject.SetActive(false);

			// Owned tab shows the right info group and buy tab shows the list, which is what the
			// sub-resets test through `activeSelf`.
			m_groupInfoRight.SetActive(m_toggles[0].value);
			m_groupSpriteList.SetActive(m_toggles[1].value);

			if (m_groupInfoRight.activeSelf)
			{
				m_groupInfoRightToggles[0].value = !m_curViewAttrAll;
				m_groupInfoRightToggles[1].value = m_curViewAttrAll;
				m_groupInfoRightToggleFlags[0].gameObject.SetActive((m_groupInfoRightToggles[0].value == false) && MonoSingleton<LocalMng>.Instance.hasCanSpriteLevelUpgrade(true));
				m_groupInfoRightToggleFlags[1].gameObject.SetActive(false);

				m_groupInfoRightSingleAttr.SetActive(m_groupInfoRightToggles[0].value);
				m_groupInfoRightAllAttr.SetActive(m_groupInfoRightToggles[1].value);
			}
			// Any open skill popup is closed on every reset.
			m_groupInfoSkillView.SetActive(false);

			// The list must run first, because a forced reset sets `m_curViewSpriteItem` there,
			// and `resetModelView` reads it through `CurViewSpriteInfo`.
			resetSpriteListView(forceUpdate);
			resetSingleAttrView(forceUpdate);
			resetAllAttrView(forceUpdate);
			resetModelView();
		}

		private void resetSpriteListView(bool forceUpdate)
		{
			if (m_groupSpriteList.activeSelf == false)
			{
				return;
			}

			System.Collections.Generic.Dictionary<int, SpriteStageInfoTab> tabSpriteInfos = MonoSingleton<ResTableMng>.Instance.getTable<SpriteStageInfoTab>();
			System.Collections.Generic.List<SpriteStageInfoTab> showSpriteInfos = new System.Collections.Generic.List<SpriteStageInfoTab>();
			foreach (var kv in tabSpriteInfos)
			{
				showSpriteInfos.Add(kv.Value);
			}
			// Order: bought pets first, then higher level, then lower `baseID`. A bought level-1
			// pet sorts before an unbought level-5 one.
			showSpriteInfos.Sort((left, right) => {
				SpriteInfo leftInfo = MonoSingleton<LocalMng>.Instance.getSpriteInfo(left.id);
				SpriteInfo rightInfo = MonoSingleton<LocalMng>.Instance.getSpriteInfo(right.id);
				if (leftInfo.isBuyed && !rightInfo.isBuyed)
				{
					return -1;
				}
				else if (!leftInfo.isBuyed && rightInfo.isBuyed)
				{
					return 1;
				}
				else
				{
					if (leftInfo.level > rightInfo.level)
					{
						return -1;
					}
					else if (leftInfo.level < rightInfo.level)
					{
						return 1;
					}
					else
					{
						if (leftInfo.baseID < rightInfo.baseID)
						{
							return -1;
						}
						else if (leftInfo.baseID > rightInfo.baseID)
						{
							return 1;
						}
						else
						{
							return 0;
						}
					}
				}
			});

			// Rows that already exist are refilled by index, and new ones are made only past the
			// old count. They are stacked 130 units apart from y=170, so row 2 sits at -90.
			int oldCount = m_groupSpriteListItems.Count;
			for (int i = 0, iCnt = showSpriteInfos.Count; i < iCnt; i++)
			{
				SpriteStageInfoTab stageInfo = showSpriteInfos[i];
				SpriteInfo info = MonoSingleton<LocalMng>.Instance.getSpriteInfo(stageInfo.id);
				ItemSprite item = null;
				if (i < oldCount)
				{
					item = m_groupSpriteListItems[i];
					item.setData(stageInfo, info);
				}
				else
				{
					item = ItemSprite.dynamicCreate(stageInfo, info, m_groupSpriteListBg.depth,
						true, m_groupSpriteListScrollView.panel.cachedTransform, base.gameObject, "onClickSpriteItem");
					item.cacheTrans.localPosition = new Vector3(0f, 170f - 130 * i, 0f);
					m_groupSpriteListItems.Add(item);
				}
			}

			if (forceUpdate)
			{
				m_groupSpriteListScrollView.InvalidateBounds();
				m_groupSpriteListScrollView.SetDragAmount(0f, 0f, false);
				// A forced reset selects the first sorted row.
				m_curViewSpriteItem = m_groupSpriteListItems[0];
			}

			foreach (ItemSprite item in m_groupSpriteListItems)
			{
				// Only the selected row gets the highlighted frame; all others get the normal one.
				item.bg.spriteName = (item == m_curViewSpriteItem) ? "frame_40_s" : "frame_40_n";
			}
		}

		private void resetSingleAttrView(bool forceUpdate)
		{
			if (m_groupInfoRightSingleAttr.activeSelf == false)
			{
				return;
			}

			SpriteInfo info = CurViewSpriteInfo;
			UnitAttrSet attrSet = info.attrSet;
			string attrDesc = string.Empty;
			// Stats at zero or below are left out, so the text holds only the stats this pet has.
			if (attrSet.maxHP > 0)
			{
				attrDesc += string.Format("生  命:  [00ff00]{0}[-]\n", attrSet.maxHP);
			}
			if (attrSet.phyDam > 0)
			{
				attrDesc += string.Format("攻  击:  [00ff00]{0}[-]\n", attrSet.phyDam);
			}
			if (attrSet.phyDef > 0)
			{
				attrDesc += string.Format("防  御:  [00ff00]{0}[-]\n", attrSet.phyDef);
			}
			if (attrSet.hitRate > 0)
			{
				attrDesc += string.Format("命  中:  [00ff00]{0}[-]\n", attrSet.hitRate);
			}
			if (attrSet.avoidRate > 0)
			{
				attrDesc += string.Format("闪  避:  [00ff00]{0}[-]\n", attrSet.avoidRate);
			}
			if (attrSet.breakDef > 0)
			{
				attrDesc += string.Format("破  甲:  [00ff00]{0}[-]\n", attrSet.breakDef);
			}
			m_groupInfoRightSingleAttrDesc.text = attrDesc;

			// The next-level text is built from a clone so raising its level leaves the shown pet
			// untouched; it prints what the next level adds to each value.
			SpriteInfo nextLevelInfo = info.clone();
			nextLevelInfo.level += 1;
			attrSet = nextLevelInfo.attrSet;
			// Adding -100 percent of the current set takes it away entirely. With 500 HP now and
			// 560 at the next level, it prints +60.
			attrSet.addAttrPercent(info.attrSet, -100);
			attrDesc = string.Empty;
			if (attrSet.maxHP > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.maxHP);
			}
			if (attrSet.phyDam > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.phyDam);
			}
			if (attrSet.phyDef > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.phyDef);
			}
			if (attrSet.hitRate > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.hitRate);
			}
			if (attrSet.avoidRate > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.avoidRate);
			}
			if (attrSet.breakDef > 0)
			{
				attrDesc += string.Format("[ff7700](下级 +{0})\n", attrSet.breakDef);
			}
			m_groupInfoRightSingleAttrDescNext.text = attrDesc;

			m_groupInfoRightSingleAttrSkill.setData(info);
			m_groupInfoRightSingleAttrSkill.callBackObj = base.gameObject;
			m_groupInfoRightSingleAttrSkill.callBackFun = "onClickSkill";

			// A null exp counts as 0.
			uint nowExp = info.exp ?? 0;
			uint needExp = MonoSingleton<LocalMng>.Instance.getSpriteLevelExp(info.level);

			m_groupInfoRightSingleAttrExpBar.value = Util.progress(nowExp, needExp);
			m_groupInfoRightSingleAttrExpLabel.text = string.Format("[ffff00]Lv.{0}[-] {1}/{2}", info.level, nowExp, needExp);

			int stuffCnt = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(LocalMng.SpriteLevelUpStuffID);
			// The level-up item count shows red when the bag holds none.
			m_groupInfoRightSingleAttrOKLabel.text = string.Format("{0}{1}", (stuffCnt <= 0) ? "[ff0000]" : "[ffffff]", stuffCnt);
			// The pet can be levelled only while its level is below the role's level.
			m_groupInfoRightSingleAttrOK.isEnabled = info.level < MonoSingleton<LocalMng>.Instance.m_roleInfo.level;
		}

		private void resetAllAttrView(bool forceUpdate)
		{
			if (m_groupInfoRightAllAttr.activeSelf == false)
			{
				return;
			}

			UnitAttrSet attrSet = new UnitAttrSet();
			// Fighting pets add their full stats and others add through `addAttrPercent` with 10.
			// That literal is separate from `SpriteInfo.unFightAttrAddition` printed in the tip,
			// so changing one does not change the other.
			attrSet.zero();
			foreach (SpriteInfo info in MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos)
			{
				if (info.isFight)
				{
					attrSet.addAttr(info.attrSet);
				}
				else
				{
					attrSet.addAttrPercent(info.attrSet, 10);
				}
			}

			// The tip counts every owned pet, fighting or not.
			m_groupInfoRightAllAttrTip1.text = string.Format("你总共有{0}个精灵，总属性加成如下：", MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos.Count);
			m_groupInfoRightAllAttrDesc1.text = string.Format(
															  "生  命:  [00ff00]{0}[-]\n" +
															  "攻  击:  [00ff00]{1}[-]\n" +
															  "防  御:  [00ff00]{2}[-]",
															  attrSet.maxHP, attrSet.phyDam, attrSet.phyDef);
			m_groupInfoRightAllAttrDesc2.text = string.Format(
															  "命  中:  [00ff00]{0}[-]\n" +
															  "闪  避:  [00ff00]{1}[-]\n" +
															  "破  甲:  [00ff00]{2}[-]",
															  attrSet.hitRate, attrSet.avoidRate, attrSet.breakDef);
			m_groupInfoRightAllAttrTip2.text = string.Format("出战精灵属性[00ff00]全部附加[-]给所有角色\n未出战精灵属性[00ff00]{0}%附加[-]给所有角色", SpriteInfo.unFightAttrAddition);
		}

		private void resetModelView()
		{
			SpriteInfo info = CurViewSpriteInfo;
			SpriteStageInfoTab table = MonoSingleton<ResTableMng>.Instance.getInfo<SpriteStageInfoTab>(info.baseID);

			m_groupInfoLeftTitle.text = table.name;
			m_groupInfoLeftPower.text = string.Format("战斗力: {0}", info.power);
			// On the buy tab the paging arrows and dot row are hidden, and the skill name and
			// either the bought label or the cost are shown.
			if (m_groupSpriteList.activeSelf)
			{
				m_groupInfoLeftPageUp.gameObject.SetActive(false);
				m_groupInfoLeftPageDown.gameObject.SetActive(false);
				m_groupInfoLeftStars[0].cachedTransform.parent.gameObject.SetActive(false);

				SkillInfoTab skill = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(info.skillID);
				m_groupInfoLeftSkillLabel.text = string.Format("该精灵拥有[00ff00]{0}[-]技能", skill.name);

				if (info.isBuyed)
				{
					m_groupInfoLeftFightLabel.gameObject.SetActive(true);
					m_groupInfoLeftBuyCost.gameObject.SetActive(false);
					m_groupInfoLeftFightBtn.isEnabled = false;
					m_groupInfoLeftFightLabel.text = "已购买";
				}
				else
				{
					m_groupInfoLeftFightLabel.gameObject.SetActive(false);
					m_groupInfoLeftBuyCost.gameObject.SetActive(true);
					m_groupInfoLeftFightBtn.isEnabled = true;
					// The cost label shows how many entries `buyCost` holds.
					m_groupInfoLeftBuyCost.text = table.buyCost.Count.ToString();
				}
			}
			else
			{
				// Each arrow hides at its end of the owned list.
				m_groupInfoLeftPageUp.gameObject.SetActive(m_curViewSpriteIndex > 0);
				m_groupInfoLeftPageDown.gameObject.SetActive(m_curViewSpriteIndex < MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos.Count - 1);
				m_groupInfoLeftStars[0].cachedTransform.parent.gameObject.SetActive(true);

				m_groupInfoLeftSkillLabel.text = string.Empty;

				if (info.isFight)
				{
					m_groupInfoLeftFightLabel.gameObject.SetActive(true);
					m_groupInfoLeftBuyCost.gameObject.SetActive(false);
					m_groupInfoLeftFightBtn.isEnabled = false;
					m_groupInfoLeftFightLabel.text = "已出战";
				}
				else
				{
					m_groupInfoLeftFightLabel.gameObject.SetActive(true);
					m_groupInfoLeftBuyCost.gameObject.SetActive(false);
					m_groupInfoLeftFightBtn.isEnabled = true;
					m_groupInfoLeftFightLabel.text = "出战";
				}

				// One dot per owned pet, centred on x=0 with 36-unit spacing. Three dots sit at
				// -36, 0 and 36, and four at -54, -18, 18 and 54.
				int starCnt = MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos.Count;
				int startX = 0;
				if ((starCnt & 1) == 1)
				{
					startX -= starCnt / 2 * 36;
				}
				else
				{
					startX -= starCnt / 2 * 36 - 18;
				}

				// Dots past the pet count are hidden; pets past the array length get no dot.
				for (int i = 0, iCnt = m_groupInfoLeftStars.Length; i < iCnt; i++)
				{
					if (i < starCnt)
					{
						m_groupInfoLeftStars[i].gameObject.SetActive(true);
						m_groupInfoLeftStars[i].cachedTransform.localPosition = 
							new Vector3(startX + i * 36, 0f, 0f);
						m_groupInfoLeftStars[i].spriteName =
							(i == m_curViewSpriteIndex) ? "dian_h" : "dian_n";
					}
					else
					{
						m_groupInfoLeftStars[i].gameObject.SetActive(false);
					}
				}
			}

			m_modelViewPanel.setNormalData(table.modelID, string.Empty);
		}

		public override void hide ()
		{
			base.hide();
			// The 3D model is released whenever the screen hides.
			m_modelViewPanel.clear();
		}

		private void onSendLocalMsg(GameNet.Protocol.CMessage msg)
		{
			if (isShow() == false)
			{
				return;
			}

			switch (msg.m_protoBody.cmd)
			{
			case CmdEnum.lRoleInfoUpdate:
			case CmdEnum.lBagItemUpdate:
				// Unforced, so the current tab, selection and scroll position are kept.
				reset(null, m_curTab, false);
				break;
			case CmdEnum.SpriteLevelUp:
				// A level-up plays an effect and a sound, then the hit material animation one
				// second later.
				MonoSingleton<EffectMng>.Instance.playUIEffect("eft_ui_sprite_lv_exp", Vector3.zero, m_modelViewPanel.m_cacheTrans);
				MonoSingleton<AudioMng>.Instance.playUISE("se_ui_sprite_lv_exp");
				StartCoroutine(delayPlayMaterialAni(1f));
				break;
			}
		}

		private IEnumerator delayPlayMaterialAni(float delay)
		{
			yield return new WaitForSeconds(delay);
			// After the delay the model may be gone, so it is checked again.
			if (m_modelViewPanel.m_unitView != null)
			{
				m_modelViewPanel.m_unitView.playAttackedMaterialAni();
			}
		}

		public void onChooseToggle1()
		{
			// Toggle callbacks fire on both check and uncheck; only the one being checked acts.
			// With no pets it shows a tip and falls back to the buy tab.
			if (m_toggles[0].value)
			{
				if (MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos == null)
				{
					IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]您还未拥有精灵", 28);
					reset(null, Tab.eBuySprite, true);
				}
				else
				{
					reset(null, Tab.eMySprite, true);
				}
			}
		}

		public void onChooseToggle2()
		{
			if (m_toggles[1].value)
			{
				reset(null, Tab.eBuySprite, true);
			}
		}

		public void onClickPageUp()
		{
			// Paging stays within `0..spriteInfos.Count-1`; out-of-range clicks are ignored.
			if (m_curViewSpriteIndex > 0)
			{
				m_curViewSpriteIndex--;
				reset(null, m_curTab, false);
			}
		}

		public void onClickPageDown()
		{
			if (m_curViewSpriteIndex < MonoSingleton<LocalMng>.Instance.m_roleInfo.spriteInfos.Count - 1)
			{
				m_curViewSpriteIndex++;
				reset(null, m_curTab, false);
			}
		}

		public void onClickSpriteItem(ItemSprite item)
		{
			// Clicking the row that is already selected does nothing.
			if (m_curViewSpriteItem != item)
			{
				m_curViewSpriteItem = item;
				reset(null, m_curTab, false);
			}
		}

		public void onClickSpriteBuyOrFight()
		{
			SpriteInfo info = CurViewSpriteInfo;
			// A visible list means the buy tab, so the request is a buy; otherwise it is a fight
			// request. Both carry only `baseID`.
			if (m_groupSpriteList.activeSelf)
			{
				SpriteInfo newInfo = new SpriteInfo();
				newInfo.baseID = info.baseID;
				MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.SpriteBuy, newInfo);
			}
			else
			{
				SpriteInfo newInfo = new SpriteInfo();
				newInfo.baseID = info.baseID;
				MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.SpriteFight, newInfo);
			}
		}

		public void onChooseRightToggle1()
		{
			if (m_groupInfoRightToggles[0].value)
			{
				m_curViewAttrAll = false;
				reset(null, m_curTab, false);
			}
		}

		public void onChooseRightToggle2()
		{
			if (m_groupInfoRightToggles[1].value)
			{
				m_curViewAttrAll = true;
				reset(null, m_curTab, false);
			}
		}

		public void onClickLevelOK()
		{
			// Stops unless at least one level-up item is on hand.
			if (IBaseUI<UITownMain>.Instance.checkCommonFlagDataCostEnough(new CommonFlagData(LocalMng.SpriteLevelUpStuffID, 1)) == false)
			{
				return;
			}

			SpriteInfo info = CurViewSpriteInfo;

			uint nowExp = info.exp ?? 0;
			uint needExp = MonoSingleton<LocalMng>.Instance.getSpriteLevelExp(info.level);

			uint needLevelExp = needExp - nowExp;
			// Integer ceiling division turns the missing exp into a whole number of items.
			int normalExpNeedStuffCnt = ((int)needLevelExp + LocalMng.SpriteLevelUpStuffExp - 1) / LocalMng.SpriteLevelUpStuffExp;
			int nowStuffCnt = MonoSingleton<LocalMng>.Instance.getBagItemCountByID(LocalMng.SpriteLevelUpStuffID);

			SpriteInfo newInfo = new SpriteInfo();
			newInfo.baseID = info.baseID;
			// Sends at least one item and at most what the bag holds, capped at the count needed
			// to fill the bar at 100 exp each; with 250 exp missing and 5 in the bag it sends 3.
			newInfo.useStuffCount = Mathf.Clamp(nowStuffCnt, 1, Mathf.Max(1, normalExpNeedStuffCnt));
			MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.SpriteLevelUp, newInfo);
		}

		public void onClickSkill(ItemSpriteSkill skill)
		{
			m_groupInfoSkillView.SetActive(true);
			m_groupInfoSkillViewTitle.text = skill.title.text;
			m_groupInfoSkillViewLv.text = skill.level.text;
			// The next level's text comes from `skillID + 1`; when that entry is missing, the
			// popup says it is already the highest level.
			SkillInfoTab skillInfo = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(skill.spriteInfo.skillID);
			SkillInfoTab nextSkillInfo;
			MonoSingleton<ResTableMng>.Instance.tryGetInfo<SkillInfoTab>(skill.spriteInfo.skillID + 1, out nextSkillInfo);
			if (nextSkillInfo != null)
			{
				m_groupInfoSkillViewDesc.text = string.Format("当前等级效果:\n[00ff00]{0}\n\n[ffffff]下一等级效果:\n[00ff00]{1}", skillInfo.desc, nextSkillInfo.desc);
			}
			else
			{
				m_groupInfoSkillViewDesc.text = string.Format("当前等级效果:\n[00ff00]{0}\n\n[ffffff]下一等级效果:\n[ff0000]已经是最高级", skillInfo.desc);
			}
		}

		public void onCloseSkill()
		{
			m_groupInfoSkillView.SetActive(false);
		}
	}
}
