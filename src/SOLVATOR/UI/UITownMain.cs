using System;

namespace SOLVATOR
{
	/// <summary>
	/// The town's main screen, shown by the town's entry script; its buttons open the town's
	/// panels.
	/// </summary>
	public class UITownMain : IBaseUI<UITownMain>
	{
		/// <summary>
		/// What to do once the role has walked to the panel's NPC.
		/// </summary>
		private Action m_npcPathFindAction;

		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}

		/// <summary>
		/// Runs the action when the role reaches the NPC it walks to; with no town to walk in
		/// here, that is the next frame.
		/// </summary>
		public void setCustomNpcPathFindAction(Action action)
		{
			m_npcPathFindAction = action;
		}

		protected override void Update()
		{
			Action action = m_npcPathFindAction;
			m_npcPathFindAction = null;
			if (action != null)
			{
				action();
			}
		}

		public void onOpenEquipStrPanel()
		{
			IBaseUI<UITownEquipStr>.simpleShow();
		}

		public void onOpenPlayerGemPanel()
		{
			IBaseUI<UITownPlayerGem>.simpleShow();
		}

		public void onOpenDevilPanel()
		{
			IBaseUI<UITownDevil>.simpleShow();
		}

		public void onOpenEggPanel()
		{
			IBaseUI<UITownEgg>.simpleShow();
		}

		public void onOpenRandomShopPanel()
		{
			IBaseUI<UITownRandomShop>.simpleShow();
		}

		public void onOpenGuildPanel(int tab, int page, bool reset)
		{
			IBaseUI<UITownGuild>.simpleShow(tab, page, reset);
		}

		public void onOpenLhmyPanel()
		{
			IBaseUI<UITownLhmy>.simpleShow();
		}

		public void onOpenDcmbPanel()
		{
			IBaseUI<UITownDcmb>.simpleShow();
		}

		public void onOpenEmzcPanel()
		{
			IBaseUI<UITownEmzc>.simpleShow();
		}

		public void onOpenFlzdPanel()
		{
			IBaseUI<UITownFlzd>.simpleShow();
		}

		public void onOpenLandWarPanel()
		{
			IBaseUI<UITownLandWar>.simpleShow();
		}

		/// <summary>
		/// The merge panel, on the first vocation's merge tab at a suit it can pay for.
		/// </summary>
		public void onOpenMergePanel()
		{
			IBaseUI<UITownMerge>.simpleShow(0, UITownMerge.Tab.eMerge, true);
		}

		public void onOpenStorePanel()
		{
			IBaseUI<UITownStore>.simpleShow(StoreType.eNormal, 0, false);
		}

		public void onOpenPVPPanel()
		{
			IBaseUI<UITownPVP>.simpleShow(0, 0, 0);
		}

		public void onOpenSkillPanel()
		{
			IBaseUI<UITownSkill>.simpleShow(0, SkillIndex.SP1, 0);
		}

		public void onOpenSpritePanel()
		{
			IBaseUI<UITownSprite>.simpleShow(null, UITownSprite.Tab.eMySprite, true);
		}

		/// <summary>
		/// Whether the role holds the cost; when not, a tip says what is missing.
		/// </summary>
		public bool checkCommonFlagDataCostEnough(CommonFlagData cost)
		{
			if (MonoSingleton<LocalMng>.Instance.checkCommonFlagDataCount(cost))
			{
				return true;
			}
			IBaseUI<UIFloatMng>.Instance.genTopTip(string.Format("[ff0000]{0}不足", cost.Name), 28);
			return false;
		}
	}
}
