using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// A challenge fought, as the records list shows it; no record hides it.
	/// </summary>
	public class ItemPVPRecord : MonoBehaviour
	{
		public UILabel m_labelDesc;

		public Transform cacheTrans
		{
			get { return transform; }
		}

		/// <summary>
		/// A new row under parent; depth, the list background's drawing order, has no meaning
		/// without a renderer.
		/// </summary>
		public static ItemPVPRecord dynamicCreate(PVPRecord record, int depth, bool active, Transform parent)
		{
			ItemPVPRecord item = IBaseUIShareData.cloneWidget<ItemPVPRecord>(parent, active);
			item.setData(record);
			return item;
		}

		public void setData(PVPRecord record)
		{
			gameObject.SetActive(record != null);
			if (record == null)
			{
				return;
			}
			m_labelDesc.text = string.Format(record.attack ? "你挑战了{0}，{1}，排名: {2}" : "{0}挑战了你，{1}，排名: {2}",
				record.name, record.win ? "[00ff00]胜利[-]" : "[ff0000]失败[-]", record.rank);
		}
	}
}
