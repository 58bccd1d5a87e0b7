/*
 * Runs the role-creation screen for three jobs. reset takes a job index, switches the three
 * toggles, restores that job's cached name or rolls a random one, and shows the job's title and
 * description. Turning a toggle on calls reset again with that job. onSelectOK checks the typed
 * name and sends RoleCreate. The network listener takes the reply from the main session, stores
 * the new role, enters the story map and reports the role to the platform. onReturn goes back to
 * the server list and drops the connection.
 */
using GameNet.Protocol;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UISelectRole")]
	public class UISelectRole : IBaseUI<UISelectRole>
	{
		public UILabel m_roleType;

		public UILabel m_roleDesc;

		public GameObject m_groupNameInput;

		public UIInput m_inputName;

		public UIToggle m_toggleJob1;

		public UIToggle m_toggleJob2;

		public UIToggle m_toggleJob3;

		public UILabel m_level1;

		public UILabel m_level2;

		public UILabel m_level3;

		protected int m_curGlobalIndex;

		protected string[] m_curRandomNames = new string[4];

		public int CurGlobalIndex
		{
			get
			{
				return m_curGlobalIndex;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			m_inputName.onValidate = GameUtil.validateNameChar;
			// This overwrites the arguments of each toggle's first onChange delegate with the
			// toggle itself and a job index of 0 to 2. These match onSelectRole's (UIToggle, int)
			// parameters.
			m_toggleJob1.onChange[0].parameters[0] = new EventDelegate.Parameter(m_toggleJob1);
			m_toggleJob1.onChange[0].parameters[1] = new EventDelegate.Parameter(0);
			m_toggleJob2.onChange[0].parameters[0] = new EventDelegate.Parameter(m_toggleJob2);
			m_toggleJob2.onChange[0].parameters[1] = new EventDelegate.Parameter(1);
			m_toggleJob3.onChange[0].parameters[0] = new EventDelegate.Parameter(m_toggleJob3);
			m_toggleJob3.onChange[0].parameters[1] = new EventDelegate.Parameter(2);
			IBaseUIShareData.regeditSceneReleaseUI(this);
			MonoSingleton<NetMng>.Instance.regeditListener(onPostNetMsg);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (MonoSingleton<NetMng>.HasInstance)
			{
				MonoSingleton<NetMng>.Instance.releaseListener(onPostNetMsg);
			}
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			// The index is clamped to the jobs, 0..2, each with a toggle and a description.
			m_curGlobalIndex = Mathf.Clamp((int)arg1, 0, 2);
			// Exactly one toggle ends up on. UISelectServer opens this screen with -1, which the
			// clamp turns into job 0.
			m_toggleJob1.value = (m_curGlobalIndex == 0);
			m_toggleJob2.value = (m_curGlobalIndex == 1);
			m_toggleJob3.value = (m_curGlobalIndex == 2);
			m_level1.text = string.Format("Lv{0}", 1);
			m_level2.text = string.Format("Lv{0}", 1);
			m_level3.text = string.Format("Lv{0}", 1);
			m_groupNameInput.SetActive(true);
			// Each job keeps its own name slot. The first visit to a job rolls a random name, and
			// later visits restore whatever was last typed or rolled for that job.
			if (string.IsNullOrEmpty(m_curRandomNames[m_curGlobalIndex]))
			{
				onRandomName();
			}
			else
			{
				m_inputName.value = m_curRandomNames[m_curGlobalIndex];
			}
			switch (m_curGlobalIndex)
			{
			case 0:
				m_roleType.text = "狂剑士.格斯";
				m_roleDesc.text = "受到诅咒、与魔神契定和约而失去灵魂与意识的战士，能获得魔神的力量，狂暴化成杀戮之魔，无可阻挡、摧毁一切";
				break;
			case 1:
				m_roleType.text = "影舞者.卡思嘉";
				m_roleDesc.text = "影舞者具有灵动的身手和让人怜惜的容貌，利用双手短剑创造密不透风的组合连击，绝技是幻化出分身进行战斗，具有极强的爆发力";
				break;
			case 2:
				m_roleType.text = "忍者喵.帕克";
				m_roleDesc.text = "它是来自大森林的伊贺猫忍族，擅长使用各种忍具和华丽的忍术远程打击敌人，别认为忍者喵萌萌哒，忍者猫发起怒来连自己都怕~";
				break;
			}
		}

		private void onPostNetMsg(CMessage msg)
		{
			// Replies count only while the screen is shown and only when they come from the main
			// TCP session's socket. Messages from other sockets are ignored.
			if (isShow() && msg.m_socketHashCode == MonoSingleton<NetMng>.Instance.m_mainTcpSession.SocketHashCode)
			{
				switch (msg.m_protoBody.cmd)
				{
				case CmdEnum.RoleCreate:
					IBaseUI<UIMsgbox>.simpleHide();
					// The reply replaces the local role. updateVocationData runs before the story
					// map entry and the platform report, and the report reads the new dbid and
					// name.
					MonoSingleton<LocalMng>.Instance.m_roleInfo = (RoleInfo)msg.GetProtoObj(typeof(RoleInfo));
					MonoSingleton<LocalMng>.Instance.m_roleInfo.updateVocationData();
					MonoSingleton<LocalMng>.Instance.startEnterStoryMap();
					MonoSingleton<PlatformMng>.Instance.CreateRole(MonoSingleton<LocalMng>.Instance.m_roleInfo.dbid, MonoSingleton<LocalMng>.Instance.m_roleInfo.name);
					break;
				}
			}
		}

		public void onReturn()
		{
			hide();
			// Page 0 with index -1 makes the server list select its history server.
			IBaseUI<UISelectServer>.simpleShow(0, -1);
			MonoSingleton<NetMng>.Instance.m_mainTcpSession.Disconnect();
			MonoSingleton<LocalMng>.Instance.clearWithoutLogin();
		}

		public void onSelectRole(UIToggle toggle, int jobIndex)
		{
			if (toggle.value)
			{
				reset(jobIndex);
			}
		}

		public void onSelectOK()
		{
			// Nothing happens once the local role already has a name. A name shorter than two
			// characters, or one that fails isValidName, gets a red top tip and no request is
			// sent.
			if (string.IsNullOrEmpty(MonoSingleton<LocalMng>.Instance.m_roleInfo.name))
			{
				if (m_inputName.value.Length < 2)
				{
					IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]名称长度不正确");
				}
				else if (!GameUtil.isValidName(m_inputName.value))
				{
					IBaseUI<UIFloatMng>.Instance.genTopTip("[ff0000]无效名称");
				}
				else
				{
					RoleInfo roleInfo = new RoleInfo();
					roleInfo.name = m_inputName.value;
					roleInfo.vocations = new List<VocationData>();
					// The vocation sent is the job index plus 1, so the toggles map to vocations
					// 1, 2 and 3. onRandomName uses the same mapping.
					roleInfo.vocations.Add(new VocationData
					{
						vocation = (uint)(m_curGlobalIndex + 1)
					});
					MonoSingleton<NetMng>.Instance.SendProto(CmdEnum.RoleCreate, roleInfo);
					MonoSingleton<NetMng>.Instance.showWaitServerMsgbox("创建角色...", true, this);
				}
			}
		}

		public void onChangeName()
		{
			// Saving the typed text into the current job's slot keeps it when the player switches
			// jobs and comes back.
			m_curRandomNames[m_curGlobalIndex] = m_inputName.value;
		}

		public void onRandomName()
		{
			VocationData vocationData = new VocationData
			{
				vocation = (uint)(m_curGlobalIndex + 1)
			};
			// A temporary VocationData with only its vocation set supplies the sex that is passed
			// to randomName.
			m_inputName.value = GameUtil.randomName(vocationData.sex);
			m_curRandomNames[m_curGlobalIndex] = m_inputName.value;
		}
	}
}
