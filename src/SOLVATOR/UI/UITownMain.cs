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
	}
}
