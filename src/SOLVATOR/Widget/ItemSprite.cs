using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A sprite in the sprite shop's list: its name, level and whether it is owned. A click is
	/// sent by name to the callback object with the row.
	/// </summary>
	public class ItemSprite : MonoBehaviour
	{
		public UISprite bg;

		public UILabel m_labelName;

		public UILabel m_labelLevel;

		public UISprite m_imgBuyed;

		public SpriteInfo spriteInfo;

		private GameObject m_callbackObj;

		private string m_callbackFun;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// A new row under parent; depth, the list background's drawing order, has no meaning
		/// without a renderer.
		/// </summary>
		public static ItemSprite dynamicCreate(SpriteStageInfoTab info, SpriteInfo spriteInfo, int depth, bool active, Transform parent, GameObject callbackObj, string callbackFun)
		{
			ItemSprite item = IBaseUIShareData.cloneWidget<ItemSprite>(parent, active);
			item.m_callbackObj = callbackObj;
			item.m_callbackFun = callbackFun;
			item.setData(info, spriteInfo);
			return item;
		}

		public void setData(SpriteStageInfoTab info, SpriteInfo data)
		{
			spriteInfo = data;
			m_labelName.text = info.name;
			m_labelLevel.text = string.Format("Lv.{0}", data.level);
			m_imgBuyed.gameObject.SetActive(data.isBuyed);
		}

		private void OnClick()
		{
			m_callbackObj.SendMessage(m_callbackFun, this);
		}
	}
}
