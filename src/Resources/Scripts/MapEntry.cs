// The entry script of a battle map: shows the battle's corner controls.
public class MapEntry
{
	public MapEntry()
	{
		UIRightTop.simpleShow();
	}

	public string mapQuitTip()
	{
		return "确定要退出副本吗？";
	}
}
