using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The data of one player's cell of the friend grid.
	/// </summary>
	public class GridDynItemSocial : GridDynItem
	{
		public SocialInfo socialInfo;

		/// <summary>
		/// depth, the grid's drawing order, has no meaning without a renderer.
		/// </summary>
		public GridDynItemSocial(SocialInfo info, int depth, bool active, GameObject callbackObj, string showFun, string hideFun)
			: base(active, callbackObj, showFun, hideFun)
		{
			socialInfo = info;
		}

		protected override Component makeWidget()
		{
			ItemSocial item = IBaseUIShareData.cloneUIPrefab("ItemSocial").GetComponent<ItemSocial>();
			item.setData(socialInfo);
			return item;
		}
	}

	/// <summary>
	/// A player in the friend list or the recommendations: name, level, online. A click opens the
	/// menu of actions on them: a friend's, or a stranger's.
	/// </summary>
	public class ItemSocial : MonoBehaviour
	{
		public UILabel m_labelName;

		public UILabel m_labelLevel;

		public UISprite m_imgOnline;

		public SocialInfo socialInfo;

		public void setData(SocialInfo info)
		{
			socialInfo = info;
			m_labelName.text = info.name;
			m_labelLevel.text = string.Format("Lv.{0}", info.level);
			m_imgOnline.spriteName = info.online ? "online" : "offline";
		}

		private void OnClick()
		{
			SocialInfoList friends = MonoSingleton<LocalMng>.Instance.getSocialInfoList();
			if (friends != null && friends.socialInfos != null && friends.socialInfos.Exists(friend => friend.dbid == socialInfo.dbid))
			{
				UIPlayerMenu.showMenu_2(socialInfo.dbid, socialInfo.name);
			}
			else
			{
				UIPlayerMenu.showMenu_1(socialInfo.dbid, socialInfo.name);
			}
		}
	}
}
