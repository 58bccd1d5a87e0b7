namespace SOLVATOR
{
	/// <summary>
	/// The chat; Clear forgets it when the player leaves the role.
	/// </summary>
	public class ChatMng : MonoSingleton<ChatMng>
	{
	}
}
