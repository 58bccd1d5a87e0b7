namespace SOLVATOR
{
	/// <summary>
	/// Equipment strengthening, opened from the town.
	/// </summary>
	public class UITownEquipStr : IBaseUI<UITownEquipStr>
	{
	}

	/// <summary>
	/// The role's gems.
	/// </summary>
	public class UITownPlayerGem : IBaseUI<UITownPlayerGem>
	{
	}

	/// <summary>
	/// The devil (the role's transformation).
	/// </summary>
	public class UITownDevil : IBaseUI<UITownDevil>
	{
	}

	/// <summary>
	/// Sprite eggs.
	/// </summary>
	public class UITownEgg : IBaseUI<UITownEgg>
	{
	}

	/// <summary>
	/// The mystery shop.
	/// </summary>
	public class UITownRandomShop : IBaseUI<UITownRandomShop>
	{
	}

	/// <summary>
	/// The guild, opened on a tab and page.
	/// </summary>
	public class UITownGuild : IBaseUI<UITownGuild>
	{
	}

	/// <summary>
	/// The Lhmy store and its event.
	/// </summary>
	public class UITownLhmy : IBaseUI<UITownLhmy>
	{
	}

	/// <summary>
	/// The Dcmb event.
	/// </summary>
	public class UITownDcmb : IBaseUI<UITownDcmb>
	{
	}

	/// <summary>
	/// The Emzc event.
	/// </summary>
	public class UITownEmzc : IBaseUI<UITownEmzc>
	{
	}

	/// <summary>
	/// The Flzd event.
	/// </summary>
	public class UITownFlzd : IBaseUI<UITownFlzd>
	{
	}

	/// <summary>
	/// The land war.
	/// </summary>
	public class UITownLandWar : IBaseUI<UITownLandWar>
	{
	}

	/// <summary>
	/// The world map, opened on a difficulty, section and map index.
	/// </summary>
	public class UITownMap : IBaseUI<UITownMap>
	{
	}
}
