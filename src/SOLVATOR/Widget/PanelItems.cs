using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A titled grid of item slots, ColumnCount a row; a click on a slot is sent by name to the
	/// callback object with the slot.
	/// </summary>
	public class PanelItems : MonoBehaviour
	{
		public const int ColumnCount = 4;

		public UILabel m_labelTitle;

		public UILabel m_labelEmpty;

		private readonly List<ItemSlot> m_slots = new List<ItemSlot>();

		/// <summary>
		/// Shows items from firstIndex on; emptyTip (or nothing) when there are none. Slots are
		/// made as needed and kept. depth (drawing order) and moveRight (a slide-in) ask for what
		/// only a renderer would show.
		/// </summary>
		public void setData(string title, string emptyTip, List<Item> items, int firstIndex, int depth, bool moveRight, GameObject callbackObj, string callbackFun)
		{
			m_labelTitle.text = title;
			m_labelEmpty.text = emptyTip ?? string.Empty;
			m_labelEmpty.gameObject.SetActive(items.Count <= firstIndex);
			int count = Mathf.Max(0, items.Count - firstIndex);
			for (int i = 0; i < Mathf.Max(count, m_slots.Count); i++)
			{
				if (i == m_slots.Count)
				{
					ItemSlot slot = IBaseUIShareData.cloneUIPrefab("ItemSlot").GetComponent<ItemSlot>();
					slot.cacheTrans.parent = transform;
					slot.cacheTrans.localPosition = new Vector3(i % ColumnCount * 100f, -(i / ColumnCount) * 100f, 0f);
					m_slots.Add(slot);
				}
				m_slots[i].gameObject.SetActive(i < count);
				m_slots[i].setData(i < count ? items[firstIndex + i] : null);
				m_slots[i].callBackObj = callbackObj;
				m_slots[i].callBackFun = callbackFun;
			}
		}
	}
}
