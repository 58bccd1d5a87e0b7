/*
 * Shows the player's friend list, or a recommended-player list, in a dynamic grid. Rows are sorted
 * online first, then by higher level, then by name. `reset` rebuilds the grid and the counter
 * labels from `LocalMng` data. `m_friendRecommend` picks which list feeds the grid, and `show`
 * puts it back to the friend list. The listener registered in `Awake` and released in `OnDestroy`
 * rebuilds the view on role-info and social updates while it is shown. The search field sends a
 * friend request carrying only the typed name.
 */
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UITownSocial")]
	public class UITownSocial : IBaseUI<UITownSocial>
	{
		public GameObject	m_groupFriends;
		public UILabel		m_labelPresentCount;
		public UILabel		m_labelSocialCount;
		public UIInput		m_inputSearchName;
		public UIButton		m_btnRecommend;

		public GameObject m_groupRecommends;
		public UIGridDyn m_socialGrid;
		public UIScrollView m_socialScrollView;
		public UISprite m_socialPanelBg;
		public UILabel m_labelNoFriends;

		/// <summary>
		/// True while the grid shows recommended players instead of friends; `getSortSocialInfos`
		/// and the two group toggles at the end of `reset` both read it.
		/// </summary>
		private bool m_friendRecommend = false;

		protected override void Awake()
		{
			base.Awake();

			IBaseUIShareData.regeditSceneReleaseUI(this);
			MonoSingleton<LocalMng>.Instance.regeditListener(onSendLocalMsg);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (MonoSingleton<LocalMng>.HasInstance)
			{
				MonoSingleton<LocalMng>.Instance.releaseListener(onSendLocalMsg);
			}
		}

		public override void show (object data, object mode, object force)
		{
			// Cleared before `base.show` runs, so the friend list, not the mode left from the last
			// visit, is in effect while the base class shows the view.
			m_friendRecommend = false;

			base.show(data, mode, force);
		}

		public override void reset (object data, object mode, object force)
		{
			base.reset(data, mode, force);
			// A direct unbox, so `force` must arrive as a boxed `bool`; every call in this class
			// passes `true` or `false`.
			bool forceUpdate = (bool)force;

			System.Collections.Generic.List<SocialInfo> socialInfos = getSortSocialInfos();
			// A missing list or missing inner list yields zero rows, so the grid is simply
			// emptied.
			int socialCount = (socialInfos == null) ? 0 : socialInfos.Count;
			// Rows draw one depth above the panel background so they render on top of it.
			int depth = m_socialPanelBg.depth + 1;

			// The grid is cleared and refilled each time, with row keys being the index as a
			// string, so the keys always match the sorted order.
			m_socialGrid.Clear();
			for (int i = 0; i < socialCount; i++)
			{
				m_socialGrid.AddItem(i.ToString(), new GridDynItemSocial(socialInfos[i], depth, true, base.gameObject, "onSocialShow", "onSocialHide"));
			}

			// Only forced resets (tab switches) scroll back to the top; message-driven resets pass
			// `false` and keep the scroll position.
			if (forceUpdate)
			{
				m_socialScrollView.InvalidateBounds();
				m_socialScrollView.SetDragAmount(0f, 0f, false);
			}
			m_socialScrollView.panel.Refresh();

			SocialInfoList socialInfoList = MonoSingleton<LocalMng>.Instance.getSocialInfoList();
			// `socialCount` is reloaded from the friend list, so the count label and the
			// no-friends label describe friends even while recommendations are shown.
			socialCount = (socialInfoList == null || socialInfoList.socialInfos == null) ? 0 : socialInfoList.socialInfos.Count;
			
			// Placeholder `{1}` is the colour tag written before the number: 3 presents left gives
			// "[00ff00]3/10" in green, and 0 gives it in red.
			m_labelPresentCount.text = string.Format("赠送次数: {1}{0}/10", MonoSingleton<LocalMng>.Instance.m_roleInfo.presentFatigueCount, (MonoSingleton<LocalMng>.Instance.m_roleInfo.presentFatigueCount > 0) ? "[00ff00]" : "[ff0000]");
			// Turns red once the friend count reaches or passes `LocalMng.SocialMaxCount`, and is
			// green below it.
			m_labelSocialCount.text = string.Format("好友数量: {2}{0}/{1}", socialCount, LocalMng.SocialMaxCount, (socialCount >= LocalMng.SocialMaxCount) ? "[ff0000]" : "[00ff00]");
			m_groupFriends.SetActive(!m_friendRecommend);
			m_groupRecommends.SetActive(m_friendRecommend);
			m_labelNoFriends.gameObject.SetActive(socialCount == 0);
		}

		private System.Collections.Generic.List<SocialInfo> getSortSocialInfos()
		{
			// The list is sorted in place, so the order also stays on the list object that
			// `LocalMng` returned.
			SocialInfoList socialInfoList = m_friendRecommend ? MonoSingleton<LocalMng>.Instance.getRecommendSocialInfoList(false) : MonoSingleton<LocalMng>.Instance.getSocialInfoList();
			if (socialInfoList == null || socialInfoList.socialInfos == null)
			{
				return null;
			}
			// Example: an online level-10 row comes before an offline level-50 row, and two online
			// level-10 rows fall back to name order.
			socialInfoList.socialInfos.Sort((left, right) => {
				if (left.online && !right.online)
				{
					return -1;
				}
				if (!left.online && right.online)
				{
					return 1;
				}
				if (left.level > right.level)
				{
					return -1;
				}
				if (left.level < right.level)
				{
					return 1;
				}
				return string.Compare(left.name, right.name);
			});
			return socialInfoList.socialInfos;
		}

		/// <summary>
		/// Returns the `ItemSocial` of the first grid entry whose `IsShow` is true, or null when
		/// none is shown or its object is gone.
		/// </summary>
		public ItemSocial findFirstItemSocial()
		{
			System.Predicate<UIGridDyn.ItemInfo> match = (info) => {
				return info.IsShow();
			};
			UIGridDyn.ItemInfo itemInfo = m_socialGrid.FindItemInfo(match);
			if (itemInfo != null && itemInfo.itemGameObject != null)
			{
				return itemInfo.itemGameObject.GetComponent<ItemSocial>();
			}
			return null;
		}

		private void onSendLocalMsg(GameNet.Protocol.CMessage msg)
		{
			// Messages that arrive while hidden are dropped; the next `reset` reads fresh data
			// anyway.
			if (isShow() == false)
			{
				return;
			}

			switch (msg.m_protoBody.cmd)
			{
			case CmdEnum.lRoleInfoUpdate:
			case CmdEnum.lSocialUpdate:
				reset(0, 0, false);
				break;
			}
		}

		private void onSocialShow (ItemSocial item)
		{
			if (item.socialInfo == null)
			{
				return;
			}
		}

		private void onSocialHide (ItemSocial item)
		{
			if (item.socialInfo == null)
			{
				return;
			}
		}

		public void onSearchPlayer()
		{
			if (string.IsNullOrEmpty(m_inputSearchName.value))
			{
				IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]名称不能为空", 28);
				return;
			}
			SocialInfo socialInfo = new SocialInfo();
			socialInfo.name = m_inputSearchName.value;
			// The request carries only the name; no local list changes here.
			MonoSingleton<NetMng>.Instance.waitSendProto(CmdEnum.FriendRequest, socialInfo);
		}

		public void onFriendList()
		{
			m_friendRecommend = false;
			// Forced, so switching modes also scrolls the grid back to the top.
			reset(0, 0, true);
		}

		public void onFriendRecommend()
		{
			m_friendRecommend = true;
			reset(0, 0, true);
		}

		public void onFriendRecommendUpdate()
		{
			// Asks `LocalMng` with `true` and ignores the result; the grid is not rebuilt here.
			MonoSingleton<LocalMng>.Instance.getRecommendSocialInfoList(true);
		}
	}
}
