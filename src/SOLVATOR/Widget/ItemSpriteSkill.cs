using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A sprite's skill: its name and level. A click is sent by name to callBackObj with the widget.
	/// </summary>
	public class ItemSpriteSkill : MonoBehaviour
	{
		public UISprite icon;

		public UILabel title;

		public UILabel level;

		public SpriteInfo spriteInfo;

		public GameObject callBackObj { get; set; }

		public string callBackFun;

		public void setData(SpriteInfo info)
		{
			spriteInfo = info;
			SkillInfoTab skill = MonoSingleton<ResTableMng>.Instance.getInfo<SkillInfoTab>(info.skillID);
			icon.spriteName = skill.icon;
			title.text = skill.name;
			level.text = string.Format("Lv.{0}", skill.level);
		}

		private void OnClick()
		{
			callBackObj.SendMessage(callBackFun, this);
		}
	}
}
