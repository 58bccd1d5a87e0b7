using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The data of one player's cell of the friend grid.
	/// </summary>
	public class GridDynItemSocial : GridDynItem
	{
		public SocialInfo socialInfo;

		private readonly bool m_active;

		private readonly GameObject m_callbackObj;

		private readonly string m_showFun;

		private readonly string m_hideFun;

		/// <summary>
		/// depth, the grid's drawing order, has no meaning without a renderer; a cell made with
		/// active false starts hidden. showFun and hideFun, when the callback object has them,
		/// hear of the cell's widget as it is shown and as it goes.
		/// </summary>
		public GridDynItemSocial(SocialInfo info, int depth, bool active, GameObject callbackObj, string showFun, string hideFun)
		{
			socialInfo = info;
			m_active = active;
			m_callbackObj = callbackObj;
			m_showFun = showFun;
			m_hideFun = hideFun;
		}

		public override GameObject create(Transform parent, string name)
		{
			ItemSocial item = IBaseUIShareData.cloneUIPrefab("ItemSocial").GetComponent<ItemSocial>();
			item.name = name;
			item.transform.parent = parent;
			item.gameObject.SetActive(m_active);
			item.setData(socialInfo, m_callbackObj, m_hideFun);
			m_callbackObj.SendMessage(m_showFun, item, SendMessageOptions.DontRequireReceiver);
			return item.gameObject;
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

		private GameObject m_callbackObj;

		private string m_hideFun;

		public void setData(SocialInfo info, GameObject callbackObj, string hideFun)
		{
			socialInfo = info;
			m_callbackObj = callbackObj;
			m_hideFun = hideFun;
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

		private void OnDestroy()
		{
			if (m_callbackObj != null)
			{
				m_callbackObj.SendMessage(m_hideFun, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
