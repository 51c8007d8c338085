/*
 * Holds a list of loaded fax images and a flattened page map built from them, where each page is
 * one frame of one file, in list order. Every call that changes the list rebuilds the map and the
 * total frame count through RefreshTotalFrameCount, which keeps the page lookups in step with the
 * list. Add accepts only images whose LastError is empty and keeps the latest error for callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;

namespace BizDraw.Core
{
	public class FaxImages : IList<FaxImage>
	{
		List<FaxImage> _images;
		List<Page2FileFrame> _page2FileFrame;
		int _totalFrameCount = 0;
		string _lastError = "";

		public FaxImages()
		{
			this._images = new List<FaxImage>();
		}

		public void Add(string filename, bool mustFine, bool mustA4)
		{
			FaxImage fax = new FaxImage(filename, mustFine, mustA4);
			this._lastError = fax.LastError;
			if (this._lastError == "")
				this.Add(fax);
		}
		/// <summary>
		/// LastError is overwritten on each Add, so it reflects only the most recent attempt.
		/// </summary>
		public void Add(FaxImage item)
		{
			this._lastError = item.LastError;
			if (this._lastError == "")
			{
				this._images.Add(item);
				this.RefreshTotalFrameCount();
			}
		}

		public void Clear()
		{
			this._images.Clear();
			RefreshTotalFrameCount();
		}

		public bool Contains(FaxImage item)
		{
			return this._images.Contains(item);
		}

		public void CopyTo(FaxImage[] array, int arrayIndex)
		{
			this._images.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return this._images.Count; }
		}
		public int FrameCount
		{
			get { return this._totalFrameCount; }
		}
		public IEnumerator<FaxImage> GetEnumerator()
		{
			for (int n = 0; n < this._images.Count; n++)
				yield return this._images[n];
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public Page2FileFrame GetFileFrameByPage(int pageIndex)
		{
			return this._page2FileFrame[pageIndex];
		}

		/// <summary>
		/// Returns a one-based page number, or 0 when no frame matches; with files of 3 and 2
		/// frames, frame 1 of the second file sits at map index 4 and yields page 5. If the same
		/// file appears twice, the first match wins.
		/// </summary>
		public int GetPageByFileFrame(string fileName, int frame)
		{
			for (int n = 0; n < this.FrameCount; n++)
				if (this.GetFileFrameByPage(n).FileName == fileName && this.GetFileFrameByPage(n).Frame == frame)
					return (n + 1);
			return 0;
		}


		public int IndexOf(FaxImage item)
		{
			return this._images.IndexOf(item);
		}

		public void Insert(int index, FaxImage item)
		{
			this._images.Insert(index, item);
			this.RefreshTotalFrameCount();
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public string LastError
		{
			get { return this._lastError; }
		}

		public bool Remove(FaxImage item)
		{
			bool ret = this._images.Remove(item);
			this.RefreshTotalFrameCount();
			return ret;
		}

		public void RemoveAt(int index)
		{
			this._images.RemoveAt(index);
			RefreshTotalFrameCount();
		}

		/// <summary>
		/// Returns null only when the list is empty; setting an item rebuilds the page map.
		/// </summary>
		public FaxImage this[int index]
		{
			get
			{
				if (0 < this._images.Count)
					return this._images[index];
				else
					return null;
			}
			set { this._images[index] = value; this.RefreshTotalFrameCount(); }
		}

		public void RefreshTotalFrameCount()
		{
			// The map is rebuilt from scratch rather than patched, so removals and inserts leave
			// no stale entries; frame counts of 3 and 2 give a total of 5 and the entries A0, A1,
			// A2, B0, B1.
			this._page2FileFrame = new List<Page2FileFrame>();
			this._totalFrameCount = 0;
			for (int n = 0; n < this._images.Count; n++)
			{
				this._totalFrameCount += this._images[n].FrameCount;
				for (int i = 0; i < this._images[n].FrameCount; i++)
				{
					this._page2FileFrame.Add(new Page2FileFrame(this._images[n].Filename, i));
				}
			}
		}
	}
}
