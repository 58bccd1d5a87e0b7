using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The data of one cell of a UIGridDyn, which makes the cell's widget when the cell is shown.
	/// A cell made with active false starts hidden. showFun and hideFun, when the callback object
	/// has them, hear of the cell's widget as it is shown and as it goes.
	/// </summary>
	public abstract class GridDynItem
	{
		private readonly bool m_active;

		protected readonly GameObject m_callbackObj;

		private readonly string m_showFun;

		private readonly string m_hideFun;

		private Component m_widget;

		protected GridDynItem(bool active, GameObject callbackObj, string showFun, string hideFun)
		{
			m_active = active;
			m_callbackObj = callbackObj;
			m_showFun = showFun;
			m_hideFun = hideFun;
		}

		/// <summary>
		/// The cell's widget, made from its view and filled with the data.
		/// </summary>
		protected abstract Component makeWidget();

		public GameObject create(Transform parent, string name)
		{
			m_widget = makeWidget();
			m_widget.name = name;
			m_widget.transform.parent = parent;
			m_widget.gameObject.SetActive(m_active);
			m_callbackObj.SendMessage(m_showFun, m_widget, SendMessageOptions.DontRequireReceiver);
			return m_widget.gameObject;
		}

		public void hide()
		{
			m_callbackObj.SendMessage(m_hideFun, m_widget, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// A list whose cells, one a row cellHeight apart, are made from their data. With no
	/// renderer to cull against, every cell is shown as soon as it is added.
	/// </summary>
	public class UIGridDyn : MonoBehaviour
	{
		/// <summary>
		/// A cell: its name, data, and widget while shown.
		/// </summary>
		public class ItemInfo
		{
			public string name;

			public GridDynItem obj;

			public GameObject itemGameObject;

			public bool IsShow()
			{
				return itemGameObject != null && itemGameObject.activeSelf;
			}
		}

		public float cellHeight = 110f;

		private readonly List<ItemInfo> m_items = new List<ItemInfo>();

		public int Count
		{
			get { return m_items.Count; }
		}

		public void Clear()
		{
			foreach (ItemInfo item in m_items)
			{
				item.obj.hide();
				Destroy(item.itemGameObject);
			}
			m_items.Clear();
		}

		public void AddItem(string name, GridDynItem obj)
		{
			GameObject go = obj.create(transform, name);
			go.transform.localPosition = new Vector3(0f, -cellHeight * m_items.Count, 0f);
			m_items.Add(new ItemInfo { name = name, obj = obj, itemGameObject = go });
		}

		public ItemInfo FindItemInfo(Predicate<ItemInfo> match)
		{
			return m_items.Find(match);
		}

		/// <summary>
		/// The height of the content of the screen's grid, the height of the scroll view's panel,
		/// and how far down the content is scrolled (0 top, 1 bottom), as the scroll view was dragged.
		/// </summary>
		public static void CalculateScrollViewInfoY(UIScrollView scrollView, out float height, out float contentPosY, out float scale)
		{
			UIGridDyn grid = scrollView.transform.parent.GetComponentInChildren<UIGridDyn>();
			height = grid == null ? 0f : grid.Count * grid.cellHeight;
			contentPosY = scrollView.panel.height;
			scale = scrollView.dragAmountY;
		}
	}
}
