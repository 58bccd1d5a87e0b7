/*
 * Fills the fixed slots with the items passed to reset, then hides itself once ShowTime seconds of
 * game time pass; each reset restarts that timer.
 */
using System.Collections.Generic;

namespace SOLVATOR
{
	/// <summary>
	/// Shows the items just got, in its slots, for ShowTime seconds.
	/// </summary>
	public class UIGotItemTip : IBaseUI<UIGotItemTip>
	{
		public const float ShowTime = 2f;

		public ItemSlot[] m_itemSlots;

		private float m_hideTime;

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			List<Item> items = (List<Item>)arg1;
			for (int i = 0; i < m_itemSlots.Length; i++)
			{
				// Slots past the item count are hidden and cleared; items past the slot count are
				// not shown.
				m_itemSlots[i].gameObject.SetActive(i < items.Count);
				m_itemSlots[i].setData(i < items.Count ? items[i] : null);
			}
			m_hideTime = UnityEngine.Time.time + ShowTime;
		}

		protected override void Update()
		{
			if (UnityEngine.Time.time >= m_hideTime)
			{
				hide();
			}
		}
	}
}
