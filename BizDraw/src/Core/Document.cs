/*
 * Holds one drawing: a GraphicsList of DrawObjects whose last entry is treated as the
 * DrawBackground, along with its size, file name, zoom, dirty flag, copy buffer and Db data.
 * Editing operations such as delete, copy, cut, paste and z-order changes work directly on Items
 * and report through SetDirtyFlag and SelectedObjectChanged. A new document has no background
 * until AddBackground is called, and members that read BackGround depend on that call. Custom
 * serialization stores only the name, size and items; after loading, the event hooks are wired
 * again. ValidateSashikomi checks every DrawRectangle frame against its template, its size and the
 * total frame count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using BizDraw.Objects;
using System.Runtime.InteropServices;
using AtesakiDb;
using System.IO;
using System.Drawing.Imaging;

namespace BizDraw.Core
{
    /// <summary>
    /// Document contains all DrawObjects and one DrawBackground Object
    /// </summary>
    [Serializable]
	[ComVisibleAttribute(false)]
    public class Document : ISerializable
    {
        #region Properties

		#region Member
		/// <summary>
		/// Starts as DefaultFilename; the deserialization constructor overwrites it with the stored
		/// "Name" value.
		/// </summary>
		private string _filename = DefaultFilename;
        private bool _isDirty;
        private double _height;
        private double _width;
		private GraphicsList _items;
		/// <summary>
		/// Not written by GetObjectData, so a loaded document starts again at 1.0.
		/// </summary>
		private double _ZoomFactor = 1.0;
		/// <summary>
		/// Created by the field initializer and not serialized, so a loaded document starts with an
		/// empty FaxImages.
		/// </summary>
		private FaxImages _pictures = new FaxImages();
		/// <summary>
		/// A null value means nothing has been copied yet. CopyCutSelection replaces it with a new
		/// list of clones, and the shown code never sets it back to null.
		/// </summary>
		private List<DrawObject> clipBoard;


		public FaxImages Pictures
		{
			get { return _pictures; }
		}
		
		/// <summary>
		/// A stored 0 is turned into 1.0 on read, so callers never get a zero zoom from this
		/// getter.
		/// </summary>
		public double ZoomFactor
		{
			get
			{
				if (_ZoomFactor == 0)
				{
					_ZoomFactor = 1.0;
				}
				return this._ZoomFactor;
			}
			set { _ZoomFactor = value; }
		}    
		
		/// <summary>
		/// Millimetre size, stored as "Height" by GetObjectData; it is separate from the pixel
		/// Height taken from the background picture.
		/// </summary>
		public double HeightMM
        {
            get { return _height; }
            set { if (_height != value) _height = value; }
        }

        public double WidthMM
        {
            get { return _width; }
            set { if (_width != value) _width = value; }
        }

        /// <summary>
        /// Pixel width of the background picture, or 0 when there is no picture. It needs at least
        /// one item, because BackGround returns null on an empty list.
        /// </summary>
        public int Width
        {
            get
            {
                if (this.BackGround.Picture != null)
                    return this.BackGround.Picture.Width;
                else
                    return 0;
            }
        }

        public int Height
        {
            get
            {
                if (this.BackGround.Picture != null)
                    return this.BackGround.Picture.Height;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Static property: Name of empty document
        /// </summary>
        public static string DefaultFilename
        {
            get
            {
                return "（無題）";
            }
        }

        public string Filename
        {
            get { return _filename; }
            set
            {
                if (_filename != value) _filename = value;
            }
        }
		
		/// <summary>
		/// The setter acts only when a background exists and the path differs. An existing file is
		/// applied and the document size is recomputed. A nonexistent path is ignored unless it is
		/// "", which clears the picture; for example, a misspelled path leaves the old picture in
		/// place.
		/// </summary>
		public string PicturePath
        {
            get
            {
                if (this.BackGround == null)
                    return "";
                else
                    return this.BackGround.PicturePath;
            }
            set
            {
                if (this.BackGround != null && this.BackGround.PicturePath != value)
                {
                    if (System.IO.File.Exists(value))
                    {
                        this.BackGround.PicturePath = value;
                        this.SetDocumentSize();
                    }
                    else
                    {
                        if (value == "")
                            this.BackGround.PicturePath = "";
                    }
                }
            }
        }

        /// <summary>
        /// Background must be the last object in the list cause this object has a transparent area.
        /// If it is the first object the drawing objects below which are hidden will no longer visible.
        /// </summary>
        public DrawBackground BackGround
        {
            // Reads the last item of Items. It returns null on an empty list, and the cast throws
            // if the last item is not a DrawBackground, so every reorder has to keep the
            // background last.
            get
            {
                if(0<this.Items.Count)
            		return (DrawBackground)this.Items[this.Items.Count - 1];
				else
					return null;
            }
        }

        /// <summary>
        /// GraphicsList (List of DrawObjects)
        /// </summary>
		[ComVisibleAttribute(false)]
        public GraphicsList Items
        {
            get { return _items; }
            set
            {
                _items = value;
            }
        }
		
		public bool IsDirty
        {
            get { return _isDirty; }
        }

        /// <summary>
        /// Raises DirtyFlagChanged on every call, even when the value does not change.
        /// </summary>
        public void SetDirtyFlag(bool value)
        {
            _isDirty = value;
            DirtyFlagChangedEventArgs dfa = new DirtyFlagChangedEventArgs(value);
			
			OnDirtyFlagChanged(this, dfa);
        }
		
		[NonSerialized]
		bool _designMode = true;

		public bool DesignMode
		{
			get
			{
				return _designMode;
			}
			set
			{
				_designMode = value;
			}
		}
        #endregion

		//DB管理用のデータです
		private Db _db;
		/// <summary>
		/// DB管理用のデータです
		/// </summary>
		public Db Db
		{
			get { return _db; }
			set { _db = value; }
		}

		/// <summary>
		/// The setter always raises DispLongestDataFlagChanged, even when the value is unchanged.
		/// </summary>
		private bool _dispLongestData = false;
		/// <summary>
		/// 最長データ表示用フラグです
		/// </summary>
		public bool DispLongestData
		{
			get { return _dispLongestData; }
			set
			{
				_dispLongestData = value;
				OnDispLongestDataFlagChanged(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// 差込文書化した枠の総数を取得します
		/// </summary>
		public int TotalSashikomi
		{
			// Sums numTotalFrames over the items whose exact type is DrawRectangle; for example,
			// frames with 3 and 2 frames give 5. Paste and ValidateSashikomi use this sum for the
			// frame limit.
			get
			{
				int ret = 0;
				for (int i = 0; i < Items.Count; i++)
				{
					if (IsDrawRectangle(Items[i]))
					{
						ret += ((DrawRectangle)Items[i]).numTotalFrames;
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// ドキュメント上の差し込み枠すべてにテンプレートが設定されているかどうかを検査します
		/// </summary>
		public bool HasTemplateAllSashikomi
		{
			// Returns true when the document has no DrawRectangle at all.
			get 
			{
				for (int i = 0; i < Items.Count; i++)
				{
					if (IsDrawRectangle(Items[i]) && !((DrawRectangle)Items[i]).IsValid)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// ドキュメント上のオブジェクトが差込枠(DrawRectangle)であるかを検査します
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public bool IsDrawRectangle(DrawObject o)
		{
				// Uses an exact type comparison, so subclasses of DrawRectangle are not counted as
				// frames.
				return o.GetType() == typeof(DrawRectangle);
		}

		#endregion
        public Document()
        {
            Defaults("");
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pictureFilename">Picture filename</param>
        public Document(string pictureFilename)
        {
            Defaults(pictureFilename);
        }

        /// <summary>
        /// pictureFilename is not used here, and no background is created. Callers add one with
        /// AddBackground.
        /// </summary>
        private void Defaults(string pictureFilename)
        {
            Items = new GraphicsList();

            Items.SelectedObjectChanged += new EventHandler(_items_SelectedObjectChanged);
            this.Items.parentDocument = this;
        }

        /// <summary>
        /// Hooks the background events and sets PicturePath only after the Add, because BackGround
        /// reads the last item and the PicturePath setter does nothing while BackGround is null.
        /// </summary>
        public void AddBackground(string pictureFilename)
        {
            DrawBackground Background = new DrawBackground();
            Items.Add(Background);
            this.BackGround.PictureChanged += new EventHandler(BackGround_PictureChanged);
            this.BackGround.SelectedFrameChanged += new EventHandler(BackGround_SelectedFrameChanged);
            this.PicturePath = pictureFilename;
            this.OnBackGroundAdded(this, EventArgs.Empty);
        }

        void BackGround_PictureChanged(object sender, EventArgs e)
        {
            this.SetDocumentSize();
        }

        void BackGround_SelectedFrameChanged(object sender, EventArgs e)
        {
            this.SetDocumentSize();
        }

        public void SetDocumentSize()
        {
        }

        //GraphicsListで呼び出されたメソッドをフォームController用のイベントで呼び出す
        void _items_SelectedObjectChanged(object sender, EventArgs e)
        {
            // Forwards the GraphicsList selection change to this document's own
            // SelectedObjectChanged subscribers, with the original sender.
            OnSelectedObjectChanged(sender, e);
        }

		#region event
        /// <summary>
		/// after a new background has been addded
		/// </summary>
		public event EventHandler BackGroundAdded;
		/// <summary>
		/// Each On* method checks for null subscribers before raising, so raising an event with no
		/// handlers is a no-op.
		/// </summary>
		protected void OnBackGroundAdded(object sender, EventArgs e)
		{
			if (BackGroundAdded != null)
				BackGroundAdded(sender, e);
		}

		/// <summary>
		/// selected document object in Form.Controller changed occured
		/// </summary>
		public event EventHandler SelectedObjectChanged;
		protected void OnSelectedObjectChanged(object sender, EventArgs e)
		{
			if (SelectedObjectChanged != null)
				SelectedObjectChanged(sender, e);
		}

		/// <summary>
		/// after changing document the dirty flag
		/// </summary>
		public event EventHandler DirtyFlagChanged;
		protected void OnDirtyFlagChanged(object sender, DirtyFlagChangedEventArgs e)
		{
			if (DirtyFlagChanged != null)
                DirtyFlagChanged(sender, e);
		}

		public event EventHandler DispLongestDataFlagChanged;
		/// <summary>
		/// 差込表示フラグが切り替わったときのイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnDispLongestDataFlagChanged(object sender, EventArgs e)
		{
			if (DispLongestDataFlagChanged != null)
				DispLongestDataFlagChanged(sender, e);
		} 
		#endregion

		#region certain method

		/// <summary>
		/// return a list of all selected objects
		/// </summary>
		/// <returns></returns>
		public List<DrawObject> GetSelectedObjects()
		{
			// Keeps the order of Items, so index 0 of the result is the selected item nearest the
			// front.
			List<DrawObject> selectedObjects = new List<DrawObject>();
			foreach(DrawObject dObj in this.Items)
			{
				if (dObj.Selected)
				{
					selectedObjects.Add(dObj);
				}
			}
			return selectedObjects;
		}


		/// <summary>
		/// すべての差し込み枠を削除します
		/// </summary>
		public void DeleteAllItems()
		{
			// Removes from the front until one item is left, which keeps the last item, the
			// background. For example, 4 items need 3 removals. This method neither sets the dirty
			// flag nor raises any event.
			while (1 < Items.Count)
			{
				Items.RemoveAt(0);
			}
		}

		/// <summary>
		/// すべての選択済みのオブジェクトを削除します
		/// </summary>
		public void DeleteSelection()
		{
			// The selection is copied into a separate list first, so Items can be changed while
			// that list is walked. If the background is selected, it is removed as well.
			List<DrawObject> selectedObjects = this.GetSelectedObjects();

			if (selectedObjects.Count == 0)
				return;

			foreach (DrawObject o in selectedObjects)
			{
				Items.Remove(o);
			}

			this.SetDirtyFlag(true);

			OnSelectedObjectChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// CopyCutBufferIsEmpty
		/// </summary>
		public bool ClipBoardEmpty
		{
			get { return this.clipBoard == null; }
		}

		/// <summary>
		/// Clones the selected objects into a new buffer, replacing any earlier contents. When cut
		/// is true it marks the originals with SetCutState, and the loop below removes every item
		/// whose Cut flag is set.
		/// </summary>
		private void CopyCutSelection(bool cut)
		{
			List<DrawObject> selectedObjects = this.GetSelectedObjects();

			if (selectedObjects.Count == 0)
				return;

			this.clipBoard = new List<DrawObject>();
			DrawObject o;
			foreach (DrawObject dObj in selectedObjects)
			{
				o = (DrawObject)dObj.Clone();
				if (cut)
				{
					dObj.SetCutState(true);
				}
				this.clipBoard.Add(o);
			}

			// The removal loop runs for a copy as well. It deletes any item whose Cut flag is set
			// and raises the selection and dirty events once per removed item.
			for (int i = 0; i < Items.Count; i++)
			{
				DrawObject dObj = Items[i];
				if (dObj.Cut)
				{
					Items.Remove(dObj);
					OnSelectedObjectChanged(this, EventArgs.Empty);
					this.SetDirtyFlag(true);
                    this.OnDirtyFlagChanged(this, new DirtyFlagChangedEventArgs(true));
					// Steps back after a removal because the following items shift down by one.
					// For example, removing index 2 puts the old index 3 at 2, and that index is
					// checked next.
					i--;
				}
			}
		}

		/// <summary>
		/// copy the current selection to the cut buffer
		/// </summary>
		public void CopySelection()
		{
			this.CopyCutSelection(false);
		}

		/// <summary>
		/// cut the current selection to the cut buffer
		/// </summary>
		public void CutSelection()
		{
			this.CopyCutSelection(true);
		}

		/// <summary>
		/// paste
		/// </summary>
		public void Paste()
		{
			// Paste Objects
			if (this.clipBoard == null)
				return;

			// The offset comes from Common.ComputeTrueDelta for a requested shift of 20,20 applied
			// to the whole buffer.
			Point pt = Common.ComputeTrueDelta(20, 20, this.clipBoard, this);

			foreach (DrawObject o in this.clipBoard)
			{
				// Stops at the first frame that would push the total past Common.SashikomiMax(),
				// and skips every later buffered object too. For example, with a max of 10, a
				// total of 8 and a frame of 3, 11 > 10, so pasting ends there.
				if (IsDrawRectangle(o) && Common.SashikomiMax() < this.TotalSashikomi + ((DrawRectangle)o).numTotalFrames)
				{
					break;
				}
				// Moves the buffered object itself before cloning it, so each repeated Paste
				// places its copies one offset further along.
				o.Move(pt.X, pt.Y);
				// A copy is added, so pasting again adds new frames instead of the same ones.
				Items.Add((DrawObject)o.Clone());
				Items[0].SetSelectedState(true);
				OnSelectedObjectChanged(this, EventArgs.Empty);
				this.SetDirtyFlag(true);
				this.OnDirtyFlagChanged(this, new DirtyFlagChangedEventArgs(true));
			}
		}

		/// <summary>
		/// move the selection return true
		/// </summary>
		public bool MoveSelectionToFront () {
			// Scans from the back and pulls out the selected items, collecting them in reverse
			// order. Inserting each at index 0 then restores their original relative order at the
			// front. For example, [A,B*,C,D*,BG] collects D,B and ends as [B,D,A,C,BG]. A selected
			// background would also move to the front.
			int selectedObjects;
			int Number;
			List<DrawObject> selectedDrawObjects = new List<DrawObject>();

			// Merken, wieviel Objekte in der ONLISTE vorhanden sind
			selectedObjects = Items.Count;

			//Alle in der OnListe enthaltenen Objekte nach vorne bewegen
			Number = selectedObjects - 1;
			for (; Number >= 0; Number--)
			{
				if (Items[Number].Selected)
				{
					selectedDrawObjects.Add(Items[Number]);
					Items.RemoveAt(Number);
					SetDirtyFlag(true);
				}
			}

			//Listenelemente nach vorne sortieren（背景は固定です）
			selectedObjects = selectedDrawObjects.Count;
			Number = 0;
			for (; Number < selectedObjects; Number++)
			{
				Items.Insert(0, selectedDrawObjects[Number]);
			}
			// True only when at least one selected item was moved.
			return selectedObjects > 0;

		}

		/// <summary>
		/// move the selection to back return true
		/// </summary>
		public bool MoveSelectionToBack()
		{
			// Collects the background whether or not it is selected, plus every selected item, in
			// reverse order. Appending from the last collected to the first puts the background
			// back at the end. For example, [A,B*,C,D*,BG] collects BG,D,B and ends as
			// [A,C,B,D,BG].
			int selectedObjects;
			int Number;
			List<DrawObject> selectedDrawObjects = new List<DrawObject>();

			// Merken, wieviel Objekte in der ONLISTE vorhanden sind
			selectedObjects = Items.Count;

			//Alle in der OnListe enthaltenen Objekte nach hinten bewegen
			Number = selectedObjects - 1;
			for (; Number >= 0; Number--)
			{
				if (Items[Number].GetType() == typeof(DrawBackground) || Items[Number].Selected)
				{
					selectedDrawObjects.Add(Items[Number]);
					Items.RemoveAt(Number);
					this.SetDirtyFlag(true);
				}
			}

			//Listenelemente nach hinten sortieren
			selectedObjects = selectedDrawObjects.Count;
			Number = selectedObjects - 1;
			for (; Number >= 0; Number--)
			{
				Items.Insert(Items.Count, selectedDrawObjects[Number]);
			}
			// Because the background is always collected, this returns true whenever a background
			// exists, even with nothing selected.
			return selectedObjects > 0;
		}
		#endregion

		#region I/O
		/// <summary>
		/// Only these four values are stored; zoom, dirty flag, Db, pictures, copy buffer and
		/// display flags are not written.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Name", this.Filename);
			info.AddValue("Height", this._height);
			info.AddValue("Width", this._width);
			info.AddValue("Items", this.Items);
		}

		/// <summary>
		/// Field initializers still run before this constructor, so the fields not read here get
		/// their initial values, such as zoom 1.0 and design mode true.
		/// </summary>
		public Document(SerializationInfo info, StreamingContext context)
		{
			this._filename = info.GetString("Name");
			this._height = info.GetDouble("Height");
			this._width = info.GetDouble("Width");
			this._items = (GraphicsList)(info.GetValue("Items", typeof(GraphicsList)));
			// Points the restored list back at this document and hooks its event, as Defaults does
			// for new documents.
			_items.parentDocument = this;
			_items.SelectedObjectChanged += new EventHandler(_items_SelectedObjectChanged);
		}

		/// <summary>
		/// 読み込みが終わってから、AddBackground と同じく背景のイベントを設定します
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Runs after the whole object graph is restored, when the list is complete and
			// BackGround can read its last item.
			this.BackGround.PictureChanged += new EventHandler(BackGround_PictureChanged);
			this.BackGround.SelectedFrameChanged += new EventHandler(BackGround_SelectedFrameChanged);
		}
		#endregion

		#region バリデーション

		/// <summary>
		/// ドキュメントがすべての差し込み枠を保持しているドキュメント上の差し込み枠にどのような差し込み文章が反映できないかどうかを評価し、Dictionaryに格納して返します
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		public Dictionary<int, SashikomiStatus> ValidateSashikomi(Graphics g)
		{
			// Keys are indices into Items, and only DrawRectangle entries get a key. The status is
			// chosen in this order: no template, then size problems, then too many frames, then no
			// error.
			Dictionary<int, SashikomiStatus> ret = new Dictionary<int, SashikomiStatus>();
			for (int i = 0; i < Items.Count; i++)
			{
				if (IsDrawRectangle(Items[i]))
				{
					//差し込み文章が作成できない，つまり差し込み枠にテンプレートが設定されていない場合は未設定枠として評価する
					if (((DrawRectangle)Items[i]).MakeTemplate() == "")
					{
						ret.Add(i, SashikomiStatus.設定なし);
					}
					else
					{
						// The longest text is passed as both text arguments. The last argument is
						// the frame total minus this rectangle's own frames, which is the count
						// taken by the other frames.
						string _dispMaxText = ((DrawRectangle)Items[i]).GetMaxText();
						//Drawrectangleの評価を取る
						Common.SetSashikomiDetail(
							g,
							ref ((DrawRectangle)Items[i]).detail,
							((DrawRectangle)Items[i]).Rect,
							Common.MIN_FONT_SIZE,
							((DrawRectangle)Items[i]).detail.minLength,
							((DrawRectangle)Items[i]).detail.maxLength,
							((DrawRectangle)Items[i]).detail.minLines,
							((DrawRectangle)Items[i]).detail.maxLines,
							_dispMaxText,
							_dispMaxText,
							this.TotalSashikomi - ((DrawRectangle)Items[i]).numTotalFrames);
						if (((DrawRectangle)Items[i]).detail.tooSmallFont ||
							((DrawRectangle)Items[i]).detail.overWidth ||
							((DrawRectangle)Items[i]).detail.overHeight)
						{
							ret.Add(i, SashikomiStatus.枠サイズオーバー);
						}
						else if (((DrawRectangle)Items[i]).detail.overSashikomi)
						{
							ret.Add(i, SashikomiStatus.差し込み枠数オーバー);
						}
						else
						{
							ret.Add(i, SashikomiStatus.エラーなし);
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// ドキュメント上の差込枠の状態を示します
		/// </summary>
		public enum SashikomiStatus
		{
			/// <summary>
			/// 問題はありません
			/// </summary>
			エラーなし,
			/// <summary>
			/// 差込枠にテンプレートが設定されていません
			/// </summary>
			設定なし,
			/// <summary>
			/// 差し込み枠のサイズが不足です
			/// </summary>
			枠サイズオーバー,
			/// <summary>
			/// ページ当たりの差し込み枠数が不足です
			/// </summary>
			差し込み枠数オーバー,
		}
		#endregion
	}
}
