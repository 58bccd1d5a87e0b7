using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// One item or money in a slot: its icon, quality frame and count. An equipment item in the
	/// bag is marked when it beats the piece worn in its part: flag1 for more power now, flag2 for
	/// more power at full strengthening. A click is sent by name to callBackObj with the slot.
	/// </summary>
	public class ItemSlot : MonoBehaviour
	{
		public UISprite icon;

		public UISprite frame;

		public UILabel num;

		public UISprite flag1;

		public UISprite flag2;

		public GameObject callBackObj { get; set; }

		public string callBackFun;

		/// <summary>
		/// The item shown; null for a money or an empty slot.
		/// </summary>
		public Item item;

		/// <summary>
		/// What the slot shows; null when empty.
		/// </summary>
		public CommonFlagData itemBase;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		public void setData(Item data)
		{
			setDataEx(data == null ? null : new CommonFlagData(data.baseID, (int)data.curCount), data, null);
		}

		/// <summary>
		/// Shows data (the item, when there is one, for its marks); an empty slot shows
		/// emptySprite, or nothing.
		/// </summary>
		public void setDataEx(CommonFlagData data, Item itemData, string emptySprite)
		{
			itemBase = data;
			item = itemData;
			flag1.gameObject.SetActive(false);
			flag2.gameObject.SetActive(false);
			if (data == null)
			{
				icon.spriteName = emptySprite ?? string.Empty;
				frame.spriteName = string.Empty;
				num.text = string.Empty;
				return;
			}
			icon.spriteName = data.Flag == CommonFlag.eItem ? data.ID.ToString() : data.Flag.ToString();
			frame.spriteName = data.Flag == CommonFlag.eItem ? "frame_" + MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(data.ID).quality : string.Empty;
			num.text = data.Count > 1 ? data.Count.ToString() : string.Empty;
			ItemInfoTab info = itemData == null ? null : MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(itemData.baseID);
			VocationData vocData = info == null || info.type != ItemType.Equip ? null : MonoSingleton<LocalMng>.Instance.m_roleInfo.getVocData(info.needVocation);
			if (vocData != null && vocData.equips[info.equipPart - 1] != itemData)
			{
				Item worn = vocData.equips[info.equipPart - 1];
				flag1.gameObject.SetActive(itemData.power > worn.power);
				flag2.gameObject.SetActive(itemData.powerMax > worn.powerMax);
			}
		}

		private void OnClick()
		{
			if (callBackObj != null)
			{
				callBackObj.SendMessage(callBackFun, this);
			}
		}
	}
}
