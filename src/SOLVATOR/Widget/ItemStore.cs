using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A store entry in a store list: the item, its name, its price (after the rebate) and the
	/// rebate. Buying a charge entry pays through the channel; any other buys one at once.
	/// </summary>
	public class ItemStore : MonoBehaviour
	{
		public ItemSlot m_slot;

		public UILabel m_labelName;

		public UILabel m_labelPrice;

		public UILabel m_labelRebate;

		public StoreItem storeItem;

		public StoreInfoTab storeInfo;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// A new entry under parent; depth, the list background's drawing order, has no meaning
		/// without a renderer.
		/// </summary>
		public static ItemStore dynamicCreate(StoreItem storeItem, StoreInfoTab storeInfo, int depth, bool active, Transform parent)
		{
			ItemStore itemStore = IBaseUIShareData.cloneWidget<ItemStore>(parent, active);
			itemStore.setData(storeItem, storeInfo, null);
			return itemStore;
		}

		/// <summary>
		/// Shows the entry; with no row given, the row of the store item's id. No entry hides it.
		/// A price of its own replaces the row's.
		/// </summary>
		public void setData(StoreItem item, StoreInfoTab info, CommonFlagData price)
		{
			storeItem = item;
			storeInfo = info ?? (item == null ? null : MonoSingleton<ResTableMng>.Instance.getInfo<StoreInfoTab>(item.baseID));
			gameObject.SetActive(storeInfo != null);
			if (storeInfo == null)
			{
				return;
			}
			price = price ?? storeInfo.singlePrice;
			uint rebate = item == null ? 0u : item.rebate;
			m_slot.setData(new Item { baseID = storeInfo.itemID, curCount = 1 });
			m_labelName.text = MonoSingleton<ResTableMng>.Instance.getInfo<ItemInfoTab>(storeInfo.itemID).formatName;
			m_labelPrice.text = string.Format("{0}{1}", new CommonFlagData(price.Flag).Name, rebate > 0 ? Mathf.CeilToInt(price.Count * rebate / 10f) : price.Count);
			m_labelRebate.gameObject.SetActive(rebate > 0);
			m_labelRebate.text = string.Format("{0}折", rebate);
		}

		public void onClickBuy()
		{
			if (storeInfo.storeType == StoreType.eCharge)
			{
				MonoSingleton<PlatformMng>.Instance.Pay(storeInfo.id);
			}
			else
			{
				MonoSingleton<LocalMng>.Instance.quickStoreBuy(storeInfo.id);
			}
		}
	}
}
