/*
 * Loads a fax image file through DrawBackground.ValidateTiffFormat and caches its page count,
 * resolutions and a fine-mode flag; Page2FileFrame pairs a file name with a zero-based frame index
 * so a page can be traced back to its source file. All state is set once, by LoadPicture from the
 * constructors, and an empty LastError is the only success signal.
 */
using System.Drawing;
using System.Drawing.Imaging;
using BizDraw.Objects;

namespace BizDraw.Core
{
	public class FaxImage
	{
		Image _picture;
		public Image Picture { get { return this._picture; } }
		int _frameCount;
		public int FrameCount { get { return this._frameCount; } }
		double _HorizontalResolution;
		public double HorizontalResolution { get { return this._HorizontalResolution; } }
		double _VerticalResolution;
		public double VerticalResolution { get { return this._VerticalResolution; } }
		bool _fine;
		public bool IsFine { get { return this._fine; } }
		public bool IsA4 { get { return (_picture.Width == Common.PICTURE_A4_WIDTH); } }
		string _filename;
		public string Filename { get { return _filename; } }
		public string LastError { get { return this._lastError; } }
		string _lastError = "";

		public FaxImage(string filename)
		{
			this.LoadPicture(filename, false, false);
		}
		/// <summary>
		/// One flag drives both checks, so asking for fine mode here also requires A4 width.
		/// </summary>
		public FaxImage(string filename, bool mustFine)
		{
			this.LoadPicture(filename, mustFine, mustFine);
		}
		public FaxImage(string filename, bool mustFine, bool mustA4)
		{
			this.LoadPicture(filename, mustFine, mustA4);
		}
		private void LoadPicture(string filename, bool mustFine, bool mustA4)
		{
			this._lastError = "";
			this._picture = null;
			// The validator fills in the file name, image and error text by reference; a non-empty
			// error sends control to the branch that zeroes the image fields.
			DrawBackground.ValidateTiffFormat(filename, ref this._filename, ref this._picture, mustFine, mustA4, ref this._lastError);
			if (this._lastError == "")
			{
				this._frameCount = this._picture.GetFrameCount(FrameDimension.Page);
				this._HorizontalResolution = this._picture.HorizontalResolution;
				this._VerticalResolution = this._picture.VerticalResolution;
				// Fine needs at least 200 dpi across and 196 dpi down: 204 by 196 counts as fine,
				// 204 by 98 does not.
				this._fine = (200 <= this._HorizontalResolution && 196 <= this._VerticalResolution);
			}
			else
			{
				this._frameCount = 0;
				this._HorizontalResolution = 0;
				this._VerticalResolution = 0;
				this._fine = false;
			}
		}
	}

	public class Page2FileFrame
	{
		string _filename;
		public string FileName { get { return this._filename; } }
		int _frame;
		public int Frame { get { return this._frame; } }

		public Page2FileFrame(string fileName, int frame)
		{
			this._filename = fileName;
			this._frame = frame;
		}
	}
}
