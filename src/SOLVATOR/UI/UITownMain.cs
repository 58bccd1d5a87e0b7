namespace SOLVATOR
{
	/// <summary>
	/// The town's main screen, shown by the town's entry script; its buttons open the town's
	/// panels.
	/// </summary>
	public class UITownMain : IBaseUI<UITownMain>
	{
		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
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
