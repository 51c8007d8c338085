/*
 * Keeps a document's drawing objects in stacking order, index 0 frontmost, and relays each
 * member's SelectChanged as its own SelectedObjectChanged. Every insertion goes through Attach,
 * which sets the object's Parent and subscribes, and every removal goes through Detach. Because
 * event handlers are not serialized, OnDeserialized runs Attach on each object again after
 * loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using BizDraw.Core;

namespace BizDraw.Objects
{
	/// <summary>
	/// ドキュメント上の描画オブジェクトの一覧です。
	/// 先頭(0番)が最前面で、背景(DrawBackground)は常に最後に置かれます。
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class GraphicsList : IEnumerable<DrawObject>
	{
		#region Variables

		private List<DrawObject> graphicsList = new List<DrawObject>();

		// 所属するドキュメント（保存しない。読み込み後にドキュメントが設定し直す）
		[NonSerialized]
		internal Document parentDocument;

		#endregion

		#region Events

		/// <summary>
		/// 選択状態が変わったとき（sender は選択状態が変わった DrawObject）
		/// </summary>
		[field: NonSerialized]
		public event EventHandler SelectedObjectChanged;

		private void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			if (SelectedObjectChanged != null)
				SelectedObjectChanged(sender, e);
		}

		#endregion

		#region Properties

		public int Count
		{
			get { return graphicsList.Count; }
		}

		public DrawObject this[int index]
		{
			get { return graphicsList[index]; }
		}

		/// <summary>
		/// 選択されているオブジェクトの数
		/// </summary>
		public int SelectionCount
		{
			get
			{
				int n = 0;
				foreach (DrawObject o in graphicsList)
				{
					if (o.Selected)
						n++;
				}
				return n;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// 最前面(0番)に追加します
		/// </summary>
		public void Add(DrawObject obj)
		{
			Insert(0, obj);
		}

		public void Insert(int index, DrawObject obj)
		{
			Attach(obj);
			graphicsList.Insert(index, obj);
		}

		public bool Remove(DrawObject obj)
		{
			// Returns false and detaches nothing when obj is not in the list.
			bool ret = graphicsList.Remove(obj);
			if (ret)
				Detach(obj);
			return ret;
		}

		public void RemoveAt(int index)
		{
			// An invalid index throws here, before anything is removed or detached.
			DrawObject obj = graphicsList[index];
			graphicsList.RemoveAt(index);
			Detach(obj);
		}

		public void Clear()
		{
			foreach (DrawObject o in graphicsList)
				Detach(o);
			graphicsList.Clear();
		}

		/// <summary>
		/// 最後から最初へ（背景が一番下になるように）描画します
		/// </summary>
		public void Draw(Graphics g)
		{
			for (int i = graphicsList.Count - 1; i >= 0; i--)
			{
				graphicsList[i].Draw(g);
			}
		}

		/// <summary>
		/// n番目の選択オブジェクトを返します。なければ null
		/// </summary>
		public DrawObject GetSelectedObject(int n)
		{
			// n counts only selected objects, from the front: with selection flags [no, yes, no,
			// yes], n = 1 returns the object at index 3 and n = 2 returns null.
			int i = 0;
			foreach (DrawObject o in graphicsList)
			{
				if (o.Selected)
				{
					if (i == n)
						return o;
					i++;
				}
			}
			return null;
		}

		public void UnselectAll()
		{
			foreach (DrawObject o in graphicsList)
			{
				// SetSelectedState is called only for objects that are currently selected.
				if (o.Selected)
					o.SetSelectedState(false);
			}
		}

		/// <summary>
		/// 矩形に掛かるオブジェクトを選択します
		/// </summary>
		public void SelectInRectangle(Rectangle rectangle)
		{
			foreach (DrawObject o in graphicsList)
			{
				// Adds to the current selection without clearing it, so callers wanting a fresh
				// selection call UnselectAll first; the background is never selected.
				if (o.GetType() != typeof(DrawBackground) && o.IntersectsWith(rectangle))
					o.SetSelectedState(true);
			}
		}

		public IEnumerator<DrawObject> GetEnumerator()
		{
			return graphicsList.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return graphicsList.GetEnumerator();
		}

		private void Attach(DrawObject obj)
		{
			obj.Parent = this;
			// Removing before adding keeps one subscription per object, so attaching the same
			// object again never subscribes it twice.
			obj.SelectChanged -= new EventHandler(Item_SelectChanged);
			obj.SelectChanged += new EventHandler(Item_SelectChanged);
		}

		private void Detach(DrawObject obj)
		{
			// Parent is left pointing at this list after removal.
			obj.SelectChanged -= new EventHandler(Item_SelectChanged);
		}

		private void Item_SelectChanged(object sender, EventArgs e)
		{
			OnSelectedObjectChanged(sender, e);
		}

		/// <summary>
		/// 読み込み後、各オブジェクトの所属を設定し直します
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			foreach (DrawObject o in graphicsList)
				Attach(o);
		}

		#endregion
	}
}
