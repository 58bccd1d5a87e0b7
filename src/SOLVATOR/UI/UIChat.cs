namespace SOLVATOR
{
	/// <summary>
	/// The chat channels.
	/// </summary>
	public enum ChatChannel
	{
		eWorld,
		eGuild,
		ePrivate
	}

	/// <summary>
	/// The chat, opened on a channel with a text to start from.
	/// </summary>
	public class UIChat : TownPanel<UIChat>
	{
	}
}
