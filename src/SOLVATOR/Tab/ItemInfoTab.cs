namespace SOLVATOR
{
	/// <summary>
	/// An item: what it is, who may wear it and where (equipPart from 1, 0 for none), the suit it
	/// belongs to, what recovering it gives ([coins, id1, count1, ...]), and where it is got:
	/// quickObtain lists the ways as "type:param;..." (UIQuickObtain's link types), scriptSource
	/// the maps that drop it ("id;id", 0 for any map).
	/// </summary>
	public class ItemInfoTab
	{
		public int id;

		public string name;

		public ItemType type;

		public ItemQuality quality;

		public uint needVocation;

		public int equipPart;

		public int suit;

		public int[] resolves;

		public string quickObtain;

		public string scriptSource;

		/// <summary>
		/// The highest unlocked map that drops the item, or for an item any map drops (0), the last
		/// unlocked map of the difficulty its map way names (0 normal, 1 elite); 0 when there is
		/// none. Unless onlyCheck, the world map opens on it. The item's quality and the role's
		/// level choose nothing here: the maps' drops are the same for all.
		/// </summary>
		public int checkSourceMapID(ItemQuality itemQuality, int roleLevel, bool onlyCheck)
		{
			int best = 0;
			foreach (int mapID in Util.parseIntList(scriptSource ?? string.Empty, ';'))
			{
				if (mapID > best && MonoSingleton<LocalMng>.Instance.isMapUnlock(mapID))
				{
					best = mapID;
				}
			}
			if (scriptSource == "0")
			{
				int difficulty = UIQuickObtain.getQuickObtainMapDifficulty(this);
				SceneInfoTab last = difficulty < 0 ? null : MonoSingleton<LocalMng>.Instance.getLastUnLockMap(difficulty + 1);
				if (last != null)
				{
					best = last.id;
				}
			}
			if (best > 0 && !onlyCheck)
			{
				SceneInfoTab map = MonoSingleton<ResTableMng>.Instance.getInfo<SceneInfoTab>(best);
				IBaseUI<UITownMap>.simpleShow(map.difficulty, map.section, map.index);
			}
			return best;
		}

		/// <summary>
		/// The name in its quality's colour.
		/// </summary>
		public string formatName
		{
			get { return Quality.color(quality) + name + "[-]"; }
		}
	}
}
