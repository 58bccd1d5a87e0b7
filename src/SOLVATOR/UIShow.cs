/*
 * Shows an item's detail popup. reset accepts an Item, an ItemInfoTab or both, looks up the table
 * entry from the item's baseID when it is missing, and hides the popup when no entry can be found.
 * When only the entry is given, a one-count item is built from it. For equipment, the item worn in
 * the same part by the required vocation is looked up. If one is worn, the two items are shown
 * side by side; otherwise a single centred panel is shown.
 */
using UnityEngine;

namespace SOLVATOR
{
	[AddComponentMenu("GUISingletons/UIShow")]
	public class UIShow : IBaseUI<UIShow>
	{
		public PanelItemShow m_itemShowPanel1;

		public PanelItemShow m_itemShowPanel2;

		protected override void Awake()
		{
			base.Awake();
			m_itemShowPanel1.gameObject.SetActive(false);
			m_itemShowPanel2.gameObject.SetActive(false);
		}

		public override void reset(object arg1, object arg2, object arg3)
		{
			base.reset(arg1, arg2, arg3);
			Item item = (Item)arg1;
			ItemInfoTab infoTab = (ItemInfoTab)arg2;
			// The lookup needs a baseID above 0, because a zero or missing baseID cannot name a
			// table row.
			if (infoTab == null && item != null && item.baseID > 0)
			{
				infoTab = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(item.baseID);
			}
			if (infoTab == null)
			{
				hide();
				return;
			}
			if (item == null)
			{
				item = new Item();
				item.baseID = infoTab.id;
				item.curCount = 1u;
			}
			Item wornItem = null;
			if (infoTab.type == ItemType.Equip)
			{
				VocationData vocData = MonoSingleton<LocalMng>.Instance.m_roleInfo.getVocData(infoTab.needVocation);
				if (vocData != null)
				{
					// The equip part minus 1 gives the slot, so part 1 reads equips[0].
					wornItem = vocData.equips[(byte)infoTab.equipPart - 1];
				}
			}
			// A worn entry with baseID 0 counts as an empty slot.
			if (wornItem != null && wornItem.baseID > 0)
			{
				m_itemShowPanel1.gameObject.SetActive(true);
				// When two panels are shown, the new item sits on the left without a close button
				// and the worn item sits on the right with one. The two panels are 330 units
				// apart.
				m_itemShowPanel1.m_cacheTrans.localPosition = new Vector3(-165f, 0f, 0f);
				m_itemShowPanel1.m_btnClose.gameObject.SetActive(false);
				m_itemShowPanel1.setData(null, item, false);
				m_itemShowPanel2.gameObject.SetActive(true);
				m_itemShowPanel2.m_cacheTrans.localPosition = new Vector3(165f, 0f, 0f);
				m_itemShowPanel2.m_btnClose.gameObject.SetActive(true);
				m_itemShowPanel2.setData(null, wornItem, true);
			}
			else
			{
				m_itemShowPanel1.gameObject.SetActive(true);
				m_itemShowPanel1.m_cacheTrans.localPosition = new Vector3(0f, 0f, 0f);
				m_itemShowPanel1.m_btnClose.gameObject.SetActive(true);
				m_itemShowPanel1.setData(null, item, false);
				m_itemShowPanel2.gameObject.SetActive(false);
			}
		}
	}
}
