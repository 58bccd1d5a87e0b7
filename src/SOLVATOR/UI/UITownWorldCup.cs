namespace SOLVATOR
{
	/// <summary>
	/// The league (PVP mode 3).
	/// </summary>
	public class UITownWorldCup : TownPanel<UITownWorldCup>
	{
	}
}
