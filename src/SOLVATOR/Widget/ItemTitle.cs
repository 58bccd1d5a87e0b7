using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A title in the title list: its icon, name, whether it is gained and worn. No title hides it.
	/// A click opens its details on the title screen.
	/// </summary>
	public class ItemTitle : MonoBehaviour
	{
		public UIButton btnBG;

		public UISprite m_icon;

		public UILabel m_labelName;

		public UISprite m_imgGained;

		public UISprite m_imgDressed;

		public TitleInfoTab titleTab;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// A new entry under parent; depth, the list background's drawing order, has no meaning
		/// without a renderer.
		/// </summary>
		public static ItemTitle dynamicCreate(TitleInfoTab info, bool gained, bool dressed, int depth, bool active, Transform parent)
		{
			ItemTitle item = IBaseUIShareData.cloneWidget<ItemTitle>(parent, active);
			item.setData(info, gained, dressed);
			return item;
		}

		public void setData(TitleInfoTab info, bool gained, bool dressed)
		{
			titleTab = info;
			gameObject.SetActive(info != null);
			if (info == null)
			{
				return;
			}
			m_icon.spriteName = info.icon;
			m_labelName.text = gained ? "[00ff00]" + info.name : "[808080]" + info.name;
			m_imgGained.gameObject.SetActive(gained);
			m_imgDressed.gameObject.SetActive(dressed);
		}

		private void OnClick()
		{
			IBaseUI<UITownTitle>.Instance.onClickItem(this);
		}
	}
}
