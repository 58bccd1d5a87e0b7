// The entry script of a duel with another player (LocalMng.m_socialSoloRoleInfo).
public class SoloEntry
{
	public string mapQuitTip()
	{
		return "确定要放弃决斗吗？";
	}
}
