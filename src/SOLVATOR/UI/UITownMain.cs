namespace SOLVATOR
{
	/// <summary>
	/// The town's main screen, shown by the town's entry script.
	/// </summary>
	public class UITownMain : IBaseUI<UITownMain>
	{
		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}
	}
}
