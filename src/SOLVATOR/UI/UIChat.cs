namespace SOLVATOR
{
	/// <summary>
	/// The chat, opened on a channel with a text to start from.
	/// </summary>
	public class UIChat : TownPanel<UIChat>
	{
	}
}
