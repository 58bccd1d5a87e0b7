// The entry script of a duel with another player (LocalMng.m_socialSoloRoleInfo): shows the
// battle's corner controls.
public class SoloEntry
{
	public SoloEntry()
	{
		UIRightTop.simpleShow();
	}

	public string mapQuitTip()
	{
		return "确定要放弃决斗吗？";
	}
}
