using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLVATOR
{
	/// <summary>
	/// The data of one cell of a UIGridDyn, which makes the cell's widget when the cell is shown.
	/// </summary>
	public abstract class GridDynItem
	{
		public abstract GameObject create(Transform parent, string name);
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
		public class A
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

		private readonly List<A> m_items = new List<A>();

		public int Count
		{
			get { return m_items.Count; }
		}

		public void Clear()
		{
			foreach (A item in m_items)
			{
				Destroy(item.itemGameObject);
			}
			m_items.Clear();
		}

		public void AddItem(string name, GridDynItem obj)
		{
			GameObject go = obj.create(transform, name);
			go.transform.localPosition = new Vector3(0f, -cellHeight * m_items.Count, 0f);
			m_items.Add(new A { name = name, obj = obj, itemGameObject = go });
		}

		public A FindItemInfo(Predicate<A> match)
		{
			return m_items.Find(match);
		}

		/// <summary>
		/// The height of the content of the screen's grid, the height of the scroll view's panel,
		/// and how far down the content is scrolled (0 top, 1 bottom): always the top, as nothing
		/// drags a scroll view here.
		/// </summary>
		public static void CalculateScrollViewInfoY(UIScrollView scrollView, out float height, out float contentPosY, out float scale)
		{
			UIGridDyn grid = scrollView.transform.parent.GetComponentInChildren<UIGridDyn>();
			height = grid == null ? 0f : grid.Count * grid.cellHeight;
			contentPosY = scrollView.panel.height;
			scale = 0f;
		}
	}
}
