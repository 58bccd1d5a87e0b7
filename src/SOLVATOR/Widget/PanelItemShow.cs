using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// An item's details: its slot, name, kind, power and count, and whether it is the one worn.
	/// </summary>
	public class PanelItemShow : MonoBehaviour
	{
		public ItemSlot m_slot;

		public UILabel m_labelName;

		public UILabel m_labelDesc;

		public UISprite m_imgEquiped;

		public UIButton m_btnClose;

		public Transform m_cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// Shows the item; its row is looked up when none is given.
		/// </summary>
		public void setData(ItemInfoTab info, Item item, bool isEquiped)
		{
			info = info ?? MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(item.baseID);
			m_slot.setData(item);
			m_labelName.text = info.formatName;
			m_labelDesc.text = info.type == ItemType.Equip ? string.Format("战力: {0}\n满强化战力: {1}", item.power, item.powerMax) : string.Format("数量: {0}", item.curCount);
			m_imgEquiped.gameObject.SetActive(isEquiped);
		}

		public void onClose()
		{
			IBaseUI<UIShow>.simpleHide();
		}
	}
}
