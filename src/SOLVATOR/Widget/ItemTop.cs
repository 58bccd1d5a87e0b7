using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A row of a ranking: rank, name, level and power; no row hides it. A click opens the menu
	/// of actions on that player.
	/// </summary>
	public class ItemTop : MonoBehaviour
	{
		public UILabel m_labelRank;

		public UILabel m_labelName;

		public UILabel m_labelLevel;

		public UILabel m_labelPower;

		public TopInfo topInfo;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// A new row under parent; depth, the list background's drawing order, has no meaning
		/// without a renderer.
		/// </summary>
		public static ItemTop dynamicCreate(TopInfo info, TopType topType, int depth, bool active, Transform parent)
		{
			ItemTop item = IBaseUIShareData.cloneWidget<ItemTop>(parent, active);
			item.setData(info, topType);
			return item;
		}

		/// <summary>
		/// Shows the row; the ranking's kind changes nothing in how a row looks.
		/// </summary>
		public void setData(TopInfo info, TopType topType)
		{
			topInfo = info;
			gameObject.SetActive(info != null);
			if (info == null)
			{
				return;
			}
			m_labelRank.text = info.rank.ToString();
			m_labelName.text = info.name;
			m_labelLevel.text = string.Format("Lv.{0}", info.level);
			m_labelPower.text = info.power.ToString();
		}

		private void OnClick()
		{
			UIPlayerMenu.showMenu_1(topInfo.dbid, topInfo.name);
		}
	}
}
