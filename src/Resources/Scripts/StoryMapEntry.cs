// The entry script of the story map a new role starts in.
public class StoryMapEntry
{
	public string mapQuitTip()
	{
		return "确定要离开剧情副本吗？";
	}
}
