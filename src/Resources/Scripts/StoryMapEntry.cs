// The entry script of the story map a new role starts in: shows the battle's corner controls.
public class StoryMapEntry
{
	public StoryMapEntry()
	{
		UIRightTop.simpleShow();
	}

	public string mapQuitTip()
	{
		return "确定要离开剧情副本吗？";
	}
}
