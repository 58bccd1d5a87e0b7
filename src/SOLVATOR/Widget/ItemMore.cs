using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The "more" row at an end of a long list: a click asks for the next part, by name, of the
	/// callback object.
	/// </summary>
	public class ItemMore : MonoBehaviour
	{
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
		public static ItemMore dynamicCreate(int depth, bool active, Transform parent, GameObject callbackObj, string callbackFun)
		{
			ItemMore item = IBaseUIShareData.cloneWidget<ItemMore>(parent, active);
			item.m_callbackObj = callbackObj;
			item.m_callbackFun = callbackFun;
			return item;
		}

		private void OnClick()
		{
			m_callbackObj.SendMessage(m_callbackFun);
		}
	}
}
