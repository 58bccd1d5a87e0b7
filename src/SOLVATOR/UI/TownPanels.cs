namespace SOLVATOR
{
	/// <summary>
	/// A panel that the town's screens open: released with the scene, as the town screens are.
	/// </summary>
	public class TownPanel<T> : IBaseUI<T> where T : TownPanel<T>
	{
		protected override void Awake()
		{
			base.Awake();
			IBaseUIShareData.regeditSceneReleaseUI(this);
		}
	}

	/// <summary>
	/// Equipment strengthening, opened from the town.
	/// </summary>
	public class UITownEquipStr : TownPanel<UITownEquipStr>
	{
	}

	/// <summary>
	/// The role's gems.
	/// </summary>
	public class UITownPlayerGem : TownPanel<UITownPlayerGem>
	{
	}

	/// <summary>
	/// The devil (the role's transformation).
	/// </summary>
	public class UITownDevil : TownPanel<UITownDevil>
	{
	}

	/// <summary>
	/// Sprite eggs.
	/// </summary>
	public class UITownEgg : TownPanel<UITownEgg>
	{
	}

	/// <summary>
	/// The mystery shop.
	/// </summary>
	public class UITownRandomShop : TownPanel<UITownRandomShop>
	{
	}

	/// <summary>
	/// The guild, opened on a tab and page.
	/// </summary>
	public class UITownGuild : TownPanel<UITownGuild>
	{
	}

	/// <summary>
	/// The Lhmy store and its event.
	/// </summary>
	public class UITownLhmy : TownPanel<UITownLhmy>
	{
	}

	/// <summary>
	/// The Dcmb event.
	/// </summary>
	public class UITownDcmb : TownPanel<UITownDcmb>
	{
	}

	/// <summary>
	/// The Emzc event.
	/// </summary>
	public class UITownEmzc : TownPanel<UITownEmzc>
	{
	}

	/// <summary>
	/// The Flzd event.
	/// </summary>
	public class UITownFlzd : TownPanel<UITownFlzd>
	{
	}

	/// <summary>
	/// The land war.
	/// </summary>
	public class UITownLandWar : TownPanel<UITownLandWar>
	{
	}

	/// <summary>
	/// The world map, opened on a difficulty, section and map index.
	/// </summary>
	public class UITownMap : TownPanel<UITownMap>
	{
	}
}
