/*
 * Builds and shows a pop-up action menu for another player. A caller fills the shared static
 * option list through one of the showMenu variants and then shows the singleton. The singleton's
 * reset lays out one button per entry, with the clicked name as the title. A click looks up the
 * entry by slot index and uses SendMessage to call the named handler with the stored parameter, by
 * default on this menu's own object, then hides the menu. The handlers here send friend and guild
 * requests, open chat, or poll for complete role data before opening the player view or a duel
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using GameNet.Protocol;
using SOLVATOR;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UIPlayerMenu")]
	public class UIPlayerMenu : IBaseUI<UIPlayerMenu>
	{
		/// <summary>
		/// Carries the target's id and name as each entry's callbackParam; as a struct it is boxed
		/// when stored as object and reaches the handlers through SendMessage.
		/// </summary>
		internal struct SimpleRoleInfo
		{
			public uint dbid;
			public string name;
		}

		/// <summary>
		/// One menu row. callbackFun is a method name resolved only at click time, on callbackObj
		/// or, when that is null, on the menu's own object.
		/// </summary>
		public class PopMenuItem
		{
			public string menuName;
			public GameObject callbackObj;
			public string callbackFun;
			public object callbackParam;
			public bool isEanble;
			public string menuImg;
		}

		/// <summary>
		/// Row list read by reset to lay out buttons and by onClickMenu to dispatch. Call reset
		/// before the addMenu calls for a fresh menu, or the new rows are appended to the old ones.
		/// </summary>
		public class Option
		{
			public List<PopMenuItem> listPopMenuItem = new List<PopMenuItem>();

			public void reset()
			{
				this.listPopMenuItem.Clear();
			}

			/// <summary>
			/// Appends in order, so a row's index equals the button slot it will occupy. The
			/// defaults give an enabled row with the "button_4" sprite.
			/// </summary>
			public void addMenu(string menuName, GameObject callbackObj, string callbackFun, object callbackParam, bool isEanble = true, string menuImg = "button_4")
			{
				PopMenuItem popMenuItem = new PopMenuItem();
				popMenuItem.menuName = menuName;
				popMenuItem.callbackObj = callbackObj;
				popMenuItem.callbackFun = callbackFun;
				popMenuItem.callbackParam = callbackParam;
				popMenuItem.isEanble = isEanble;
				popMenuItem.menuImg = menuImg;
				this.listPopMenuItem.Add(popMenuItem);
			}
		}

		public UISprite m_imgBg;

		public UILabel m_labelTitle;

		public UIButton[] m_btns;

		/// <summary>
		/// Static and shared by every showing: the showMenu methods fill it before showing, and a
		/// click reads it afterwards. Refilling it while the menu is open changes what an already
		/// displayed button dispatches.
		/// </summary>
		public static UIPlayerMenu.Option option = new UIPlayerMenu.Option();

		protected override void Awake()
		{
			base.Awake();
			int i = 0;
			int count = this.m_btns.Length;
			while (i < count)
			{
				// Sets each button's first click-delegate parameter to the button's own slot
				// index. onClickMenu uses that index to pick the row, so slot order must match row
				// order.
				this.m_btns[i].onClick[0].parameters[0] = new EventDelegate.Parameter(i);
				i++;
			}
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			// arg1 must be a string or null; the showMenu methods pass the clicked name.
			this.m_labelTitle.text = (string)arg1;
			int count = UIPlayerMenu.option.listPopMenuItem.Count;
			// The background grows with the row count, e.g. four rows give 80 + 4 * 75 = 380.
			this.m_imgBg.height = 80 + count * 75;
			// Slots past the row count are hidden, and rows past the slot count never appear.
			for (int i = 0; i < this.m_btns.Length; i++)
			{
				UIButton button = this.m_btns[i];
				if (i < count)
				{
					PopMenuItem popMenuItem = UIPlayerMenu.option.listPopMenuItem[i];
					button.gameObject.SetActive(true);
					button.GetComponentInChildren<UILabel>().text = popMenuItem.menuName;
					// A disabled row keeps the widget's current sprite, but every button state
					// still gets the row sprite and the button is marked not enabled.
					if (popMenuItem.isEanble)
					{
						button.GetComponent<UISprite>().spriteName = popMenuItem.menuImg;
					}
					button.normalSprite = popMenuItem.menuImg;
					button.hoverSprite = popMenuItem.menuImg;
					button.pressedSprite = popMenuItem.menuImg;
					button.isEnabled = popMenuItem.isEanble;
				}
				else
				{
					button.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// menuIndex comes from the parameter set in Awake; an index beyond the current row list
		/// throws.
		/// </summary>
		public void onClickMenu(int menuIndex)
		{
			PopMenuItem popMenuItem = UIPlayerMenu.option.listPopMenuItem[menuIndex];
			if (popMenuItem.callbackObj != null)
			{
				// DontRequireReceiver turns a method name with no receiver into a silent no-op
				// instead of an error.
				popMenuItem.callbackObj.SendMessage(popMenuItem.callbackFun, popMenuItem.callbackParam, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				// Every entry added in this file takes this path, so the private handlers below
				// receive the boxed SimpleRoleInfo.
				base.gameObject.SendMessage(popMenuItem.callbackFun, popMenuItem.callbackParam, SendMessageOptions.DontRequireReceiver);
			}
			// Hiding comes after dispatch, so handlers run while the menu is still shown.
			this.hide();
		}

		/// <summary>
		/// Rows for a player who is not a friend: view, add friend, private chat and duel. Every
		/// variant returns without showing when the clicked id is the local player's own.
		/// </summary>
		public static void showMenu_1(uint dbid, string clickName)
		{
			if (LocalMng.Instance.m_roleInfo.dbid == dbid)
			{
				return;
			}
			UIPlayerMenu.SimpleRoleInfo info = default(UIPlayerMenu.SimpleRoleInfo);
			info.dbid = dbid;
			info.name = clickName;
			// Clears the previous rows first. The view entry is enabled only if the town main UI
			// is showing when the menu is built.
			UIPlayerMenu.option.reset();
			UIPlayerMenu.option.addMenu("查看属性", null, "onViewRole", info, IBaseUI<UITownMain>.isSimpleShow(), "button_4");
			UIPlayerMenu.option.addMenu("加为好友", null, "onAddFriend", info, true, "button_4");
			UIPlayerMenu.option.addMenu("私  聊", null, "onPrivateChat", info, true, "button_4");
			UIPlayerMenu.option.addMenu("决  斗", null, "onSolo", info, true, "button_4");
			// Showing runs reset with clickName as arg1, which sets the title and lays out the
			// rows just added.
			IBaseUI<UIPlayerMenu>.simpleShow(clickName, 0, 0);
		}

		/// <summary>
		/// Same as showMenu_1, except a delete-friend row with its own sprite replaces add friend.
		/// </summary>
		public static void showMenu_2(uint dbid, string clickName)
		{
			if (LocalMng.Instance.m_roleInfo.dbid == dbid)
			{
				return;
			}
			UIPlayerMenu.SimpleRoleInfo info = default(UIPlayerMenu.SimpleRoleInfo);
			info.dbid = dbid;
			info.name = clickName;
			UIPlayerMenu.option.reset();
			UIPlayerMenu.option.addMenu("查看属性", null, "onViewRole", info, IBaseUI<UITownMain>.isSimpleShow(), "button_4");
			UIPlayerMenu.option.addMenu("删除好友", null, "onDeleFriend", info, true, "button_12");
			UIPlayerMenu.option.addMenu("私  聊", null, "onPrivateChat", info, true, "button_4");
			UIPlayerMenu.option.addMenu("决  斗", null, "onSolo", info, true, "button_4");
			IBaseUI<UIPlayerMenu>.simpleShow(clickName, 0, 0);
		}

		/// <summary>
		/// The showMenu_1 rows plus a guild kick row.
		/// </summary>
		public static void showMenu_3(uint dbid, string clickName)
		{
			if (LocalMng.Instance.m_roleInfo.dbid == dbid)
			{
				return;
			}
			UIPlayerMenu.SimpleRoleInfo info = default(UIPlayerMenu.SimpleRoleInfo);
			info.dbid = dbid;
			info.name = clickName;
			UIPlayerMenu.option.reset();
			UIPlayerMenu.option.addMenu("查看属性", null, "onViewRole", info, IBaseUI<UITownMain>.isSimpleShow(), "button_4");
			UIPlayerMenu.option.addMenu("加为好友", null, "onAddFriend", info, true, "button_4");
			UIPlayerMenu.option.addMenu("私  聊", null, "onPrivateChat", info, true, "button_4");
			UIPlayerMenu.option.addMenu("决  斗", null, "onSolo", info, true, "button_4");
			UIPlayerMenu.option.addMenu("踢出公会", null, "onGuildKick", info, true, "button_12");
			IBaseUI<UIPlayerMenu>.simpleShow(clickName, 0, 0);
		}

		/// <summary>
		/// The showMenu_3 rows plus a row that sets the player as assistant.
		/// </summary>
		public static void showMenu_4(uint dbid, string clickName)
		{
			if (LocalMng.Instance.m_roleInfo.dbid == dbid)
			{
				return;
			}
			UIPlayerMenu.SimpleRoleInfo info = default(UIPlayerMenu.SimpleRoleInfo);
			info.dbid = dbid;
			info.name = clickName;
			UIPlayerMenu.option.reset();
			UIPlayerMenu.option.addMenu("查看属性", null, "onViewRole", info, IBaseUI<UITownMain>.isSimpleShow(), "button_4");
			UIPlayerMenu.option.addMenu("加为好友", null, "onAddFriend", info, true, "button_4");
			UIPlayerMenu.option.addMenu("私  聊", null, "onPrivateChat", info, true, "button_4");
			UIPlayerMenu.option.addMenu("决  斗", null, "onSolo", info, true, "button_4");
			UIPlayerMenu.option.addMenu("踢出公会", null, "onGuildKick", info, true, "button_12");
			UIPlayerMenu.option.addMenu("设为副会长", null, "onGuildSetAssistant", info, true, "button_4");
			IBaseUI<UIPlayerMenu>.simpleShow(clickName, 0, 0);
		}

		/// <summary>
		/// The showMenu_3 rows plus a row that cancels the assistant role.
		/// </summary>
		public static void showMenu_5(uint dbid, string clickName)
		{
			if (LocalMng.Instance.m_roleInfo.dbid == dbid)
			{
				return;
			}
			UIPlayerMenu.SimpleRoleInfo info = default(UIPlayerMenu.SimpleRoleInfo);
			info.dbid = dbid;
			info.name = clickName;
			UIPlayerMenu.option.reset();
			UIPlayerMenu.option.addMenu("查看属性", null, "onViewRole", info, IBaseUI<UITownMain>.isSimpleShow(), "button_4");
			UIPlayerMenu.option.addMenu("加为好友", null, "onAddFriend", info, true, "button_4");
			UIPlayerMenu.option.addMenu("私  聊", null, "onPrivateChat", info, true, "button_4");
			UIPlayerMenu.option.addMenu("决  斗", null, "onSolo", info, true, "button_4");
			UIPlayerMenu.option.addMenu("踢出公会", null, "onGuildKick", info, true, "button_12");
			UIPlayerMenu.option.addMenu("取消副会长", null, "onGuildCancelAssistant", info, true, "button_12");
			IBaseUI<UIPlayerMenu>.simpleShow(clickName, 0, 0);
		}

		private void onViewRole(UIPlayerMenu.SimpleRoleInfo info)
		{
			// Started on LocalMng.Instance, so the coroutine belongs to that object rather than to
			// this menu, which onClickMenu hides right after dispatch.
			LocalMng.Instance.StartCoroutine(this.delayViewRole(info));
		}

		/// <summary>
		/// Polls each frame until the requested role data reports isComplete. It then opens the
		/// player view on the equip tab only if the town main UI is still shown; otherwise it just
		/// ends.
		/// </summary>
		private IEnumerator delayViewRole(UIPlayerMenu.SimpleRoleInfo simpleInfo)
		{
			while (true)
			{
				RoleInfo roleInfo = LocalMng.Instance.getOtherRoleInfo(simpleInfo.dbid, simpleInfo.name, true);
				if (roleInfo.isComplete)
				{
					if (IBaseUI<UITownMain>.isSimpleShow())
					{
						IBaseUI<UITownPlayer>.simpleShow(roleInfo, UITownPlayer.Tab.eEquip, 0);
					}
					break;
				}
				// Waits one frame before asking again.
				yield return 0;
			}
			yield return 0;
		}

		private void onAddFriend(UIPlayerMenu.SimpleRoleInfo info)
		{
			SocialInfo socialInfo = new SocialInfo();
			socialInfo.dbid = info.dbid;
			// Only the id is filled in the request.
			NetMng.Instance.waitSendProto(CmdEnum.FriendRequest, socialInfo);
		}

		private void onDeleFriend(UIPlayerMenu.SimpleRoleInfo info)
		{
			SocialInfo socialInfo = new SocialInfo();
			socialInfo.dbid = info.dbid;
			NetMng.Instance.waitSendProto(CmdEnum.FriendDel, socialInfo);
		}

		private void onPrivateChat(UIPlayerMenu.SimpleRoleInfo info)
		{
			// Opens chat on the private channel, prefilled with "@" plus the name and a space,
			// e.g. "@Bob ".
			IBaseUI<UIChat>.simpleShow(ChatChannel.ePrivate, string.Format("@{0} ", info.name), 0);
		}

		private void onSolo(UIPlayerMenu.SimpleRoleInfo info)
		{
			LocalMng.Instance.StartCoroutine(UIPlayerMenu.delaySolo(info));
		}

		/// <summary>
		/// Polls the same way as delayViewRole. Once the data is complete and the town main UI is
		/// shown, it stores the role for the duel scene before starting the scene load.
		/// </summary>
		internal static IEnumerator delaySolo(SimpleRoleInfo simpleInfo)
		{
			while (true)
			{
				RoleInfo roleInfo = LocalMng.Instance.getOtherRoleInfo(simpleInfo.dbid, simpleInfo.name, true);
				if (roleInfo.isComplete)
				{
					if (IBaseUI<UITownMain>.isSimpleShow())
					{
						LocalMng.Instance.m_socialSoloRoleInfo = roleInfo;
						SceneMng.Instance.loadSceneAsync(SceneMng.SocialSoloSceneID, 0f, false);
					}
					break;
				}
				yield return 0;
			}
			yield return 0;
		}

		private void onGuildKick(UIPlayerMenu.SimpleRoleInfo info)
		{
			RoleInfo roleInfo = new RoleInfo();
			roleInfo.dbid = info.dbid;
			NetMng.Instance.SendProto(CmdEnum.GuildMemberKick, roleInfo);
		}

		private void onGuildSetAssistant(UIPlayerMenu.SimpleRoleInfo info)
		{
			RoleInfo roleInfo = new RoleInfo();
			roleInfo.dbid = info.dbid;
			roleInfo.guildMemberInfo = new GuildMemberInfo();
			// Setting the assistant sends job 1; the cancel handler sends the same command without
			// guildMemberInfo.
			roleInfo.guildMemberInfo.job = 1;
			NetMng.Instance.SendProto(CmdEnum.GuildAssistantUpdate, roleInfo);
		}

		private void onGuildCancelAssistant(UIPlayerMenu.SimpleRoleInfo info)
		{
			RoleInfo roleInfo = new RoleInfo();
			roleInfo.dbid = info.dbid;
			// Same command as onGuildSetAssistant, carrying only the id.
			NetMng.Instance.SendProto(CmdEnum.GuildAssistantUpdate, roleInfo);
		}
	}
}
