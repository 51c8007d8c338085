/*
 * A resizable frame on the page into which text built from database columns is inserted, with its
 * font, alignment and frame-count settings. MakeTemplate combines the pre-insert string, up to
 * three column indices and a separator. Draw fills that template with minimum-length,
 * maximum-length and either column-name or current-row values, passes them to
 * Common.SetSashikomiDetail to lay out the shared detail object, prints the text, then outlines
 * the frame in a color chosen by selection and validity and writes a size or error message beneath
 * it. Eight corner and edge handles drive resizing. Normalize fixes inverted sizes and pushes the
 * frame back onto the page. ISerializable stores the settings under named keys.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;

using BizDraw.Core;
using static BizDraw.Core.Common;
using AtesakiDb;
using BizDraw.Objects.Editors;


namespace BizDraw.Objects
{
	[Serializable()]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class DrawRectangle : DrawObject, ISerializable
	{
		#region Variables

		/// <summary>
		/// Layout input and result shared with Common; Draw overwrites its settings and results on
		/// each call, and numTotalFrames reads it.
		/// </summary>
		public SashikomiDetail detail = new SashikomiDetail();

		/// <summary>
		/// 囲み線
		/// </summary>
		private Rectangle _rectangle;

		public string preInsertString = "";
		public string postInsertString = "";
		public int insertColumn1;
		public int insertColumn2;
		public int insertColumn3;
		

		/// <summary>
		/// Set as a side effect of each MakeTemplate call.
		/// </summary>
		public bool HasTemplate = false;
		/// <summary>
		/// Recomputed only in GetDetailString, which Draw calls while the frame is selected; it
		/// chooses the outline color, pen width and fill.
		/// </summary>
		public bool IsValid = false;
		public bool forceInsertPrePostString = false;
		public bool isExpert = false;

		public bool doWordWrap = false;

		private double _fontSize = 11.0;

		public TextFont font;
		public bool fitCharSizeToMaxLengthPerLine = true;
		public bool fitCharSizeToMaxLengthOfAllDatas = false;

		public bool fitCharHeightToRect = false;

		public FontSizeCalculation fontSizeCalculation = FontSizeCalculation.FixedSize;

		public int maxCharLengthPerLine = 12;
		public int maxLines = 1;

		public HorizontalAlign horizontalAlign;
		public VerticalAlign verticalAlign = VerticalAlign.Middle;

		public FieldSeparator separator;

		/// <summary>
		/// Copied into detail on every Draw; their product is this frame's count, subtracted from
		/// the document's total before layout.
		/// </summary>
		public int numFramesX = 1;
		public int numFramesY = 1;

		#endregion

		#region Properties

		#region Rectangle
		public Rectangle Rect
		{
			get{ return _rectangle; }
			set{ _rectangle = value; }
		}
		#endregion

		#endregion

		#region Constructors
		public DrawRectangle() : base()
		{
			// Starts as a 1×1 frame at the origin, then takes the last-used color and pen width.
			SetRectangle( 0, 0, 1, 1);
			Initialize();
		}
		
		public DrawRectangle( int x, int y, int width, int height) : base()
		{
			SetRectangle( x, y, width, height);
			Initialize();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Builds maxLines lines of maxCharLengthPerLine 'A' characters, for example 12 and 3 gives
		/// three 12-character lines joined by two newlines. It lays them out from a 2×2 rectangle
		/// at zoom 1 and returns the rectangle that Common.SetRatioAndSpace produces. fontSize is a
		/// local copy, so the field is not changed.
		/// </summary>
		public Rectangle MinRect()
		{
			int i;

			System.Text.StringBuilder maxText = new System.Text.StringBuilder();

			maxText.Append( new string( 'A', maxCharLengthPerLine));

			for( i = 0; i < maxLines -1; i ++)
			{
				maxText.Append( Environment.NewLine);
				maxText.Append( new string( 'A', maxCharLengthPerLine));
			}

			
			double ratioX = 1.0;
			double ratioY = 1.0;

			double ySpace = 0;
			double charWidth = 0;

			double charHeight = 0;

			double zoom = 1.0;

			double fontSize = this.fontSize;

			Rectangle rect = new Rectangle( 0, 0, 2, 2);

			using( System.Drawing.Font minFont = new System.Drawing.Font( "ＭＳ ゴシック", (float)this.fontSize))
			rect = Common.SetRatioAndSpace( maxText.ToString(), 
				minFont, 
				rect,
				zoom,
				fontSizeCalculation,
				ref fontSize,
				true, 
				verticalAlign,
				maxCharLengthPerLine,
				ref ratioX, 
				ref ratioY, 
				ref ySpace, 
				ref charWidth,
				ref charHeight);

			return rect;

		}

		public override IDrawObjectEditor GetEditor()
		{
			return new FrmRectangleEditor();
		}

		// Implements IDrawObject
		public override void Draw( Graphics g)
		{
			Console.WriteLine("Draw");
			// Nothing is drawn unless the background is showing its first page.
			if( !Parent.parentDocument.BackGround.IsFirstPage())
				return;

			Color color;

			// Red when selected; a valid frame uses its own color in design mode and is
			// transparent otherwise; an invalid frame is orange.
			if( Selected)
				color = Color.Red;
			else if( IsValid)
				color = Parent.parentDocument.DesignMode ? MyColor : Color.Transparent;
			else
				color = Color.Orange;

			string Template = this.MakeTemplate();

			string MaxText = this.GetMaxText( Template);

			// Filled with the minimum-length strings with expert mode off; its per-line length and
			// line count feed the layout below.
			string actualText = Common.MakeTextWithTemplate( Template, this.Parent.parentDocument.Db.MinLengthStrings, false, forceInsertPrePostString, postInsertString, separator);

			string countingText = "";
	
			string detailString = "";

			// Current settings are copied into detail before layout so SetSashikomiDetail works
			// from up-to-date values.
			detail.fontId = font;
			detail.fontSizeCalc = fontSizeCalculation;
			detail.fontSize = this.fontSize;
			detail.wordWrap = doWordWrap;
			
			detail.vAlign = verticalAlign;
			detail.hAlign = horizontalAlign;
			
			detail.numFramesX = numFramesX;
			detail.numFramesY = numFramesY;

			if( Parent.parentDocument.DesignMode)
			{
				// In design mode each column is shown as its name in brackets; the count follows
				// MaxLengthStrings, and the same index is used into the current table's columns.
				string[] columnName = new string[this.Parent.parentDocument.Db.MaxLengthStrings.Length];

				for( int i = 0; i < columnName.Length; i++)
				{
					columnName[i] = string.Format("[{0}]", this.Parent.parentDocument.Db.Import.CurrentTable.Columns[i].NameColumn );
				}

				countingText = Common.MakeTextWithTemplate( Template, columnName, isExpert, forceInsertPrePostString, postInsertString, separator);

				Common.SetSashikomiDetail(
					g, ref detail,
					Rect, MIN_FONT_SIZE,
					Db.GetMaxLengthPerLine( actualText),
					Db.GetMaxLengthPerLine( MaxText),
					Common.GetNumLines( actualText),
					Common.GetNumLines( MaxText),
					countingText,
					MaxText,
					Parent.parentDocument.TotalSashikomi - numFramesX * numFramesY);
				
				// The selected branch also updates IsValid through GetDetailString; unselected
				// frames show only error lines.
				if( Selected)
					detailString = GetDetailString( detail, countingText == "");
				else 
					detailString = GetErrorString( detail, false);
			}
			else 
			{
				// Outside design mode the longest data is shown when requested; otherwise the
				// current row fills the template, or nothing when there is no row.
				if( Parent.parentDocument.DispLongestData)
					countingText = MaxText;
				else 
				{
					if( Parent.parentDocument.Db.Row != null)
						countingText = Common.MakeTextWithTemplate( Template, this.Parent.parentDocument.Db.RowFields, isExpert, forceInsertPrePostString, postInsertString, separator);
					else
						countingText = "";
				}

					Common.SetSashikomiDetail(
						g, ref detail,
						Rect, MIN_FONT_SIZE,
						Db.GetMaxLengthPerLine( actualText),
						Db.GetMaxLengthPerLine( MaxText),
						Common.GetNumLines( actualText),
						Common.GetNumLines( MaxText),
						countingText,
						MaxText,
						Parent.parentDocument.TotalSashikomi - numFramesX * numFramesY);

				if( Selected)
					detailString = GetDetailString( detail, countingText == "");
				else 
					detailString = GetErrorString( detail, false);
			}

			Common.PrintText( g, Rect, 1.0, detail);

			// Invalid frames get three times the pen width and a translucent fill in the same
			// color at alpha 40.
			using( Pen pen = new Pen( color, (Selected || IsValid ? PenWidth : PenWidth * 3)))
			{
				g.DrawRectangle( pen, GetNormalizedRectangle(Rect));

				if( !IsValid)
				{
					using( SolidBrush brush = new SolidBrush( Color.FromArgb( 40, color.R, color.G, color.B)))
					{
						g.FillRectangle( brush, GetNormalizedRectangle(Rect));
					}
				}
			}

			// An invalid frame with no text replaces any other message with this one.
			if( !IsValid && countingText == "")
				detailString = "差し込み内容が指定されていません。";

			if( detailString != "")
			{
				// The font grows as zoom drops below 1, for example zoom 0.5 gives 20, so the
				// message stays readable; at zoom 1 or more it stays 10.
				using( Font font = new Font( "ＭＳ ゴシック", (float)(10 / (Parent.parentDocument.ZoomFactor < 1.0 ? Parent.parentDocument.ZoomFactor : 1.0))))
				{
					// The light copy is drawn first, one pixel right of and below the red text, so
					// it shows as a shadow.
					using( SolidBrush brush = new SolidBrush( Color.WhiteSmoke))
					{
						g.DrawString( detailString, font, brush, GetNormalizedRectangle(Rect).X + 3, GetNormalizedRectangle(Rect).Y + GetNormalizedRectangle(Rect).Height + 5);
					}

					using( SolidBrush brush = new SolidBrush(  Color.Red))
					{
						g.DrawString( detailString,
							font,
							brush,
							GetNormalizedRectangle(Rect).X + 2,
							GetNormalizedRectangle(Rect).Y + GetNormalizedRectangle(Rect).Height + 4);
					}
				}

			}
		}

		public string GetMaxText()
		{
			return GetMaxText( MakeTemplate());
		}

		/// <summary>
		/// Same template filled with the maximum-length strings, used as the longest text the frame
		/// must hold.
		/// </summary>
		private string GetMaxText( string template)
		{
			return Common.MakeTextWithTemplate( template, Parent.parentDocument.Db.MaxLengthStrings, false, forceInsertPrePostString, postInsertString, separator);
		}

		public string MakeTemplate()
		{
				string ret = Common.MakeTemplate( preInsertString, insertColumn1, insertColumn2, insertColumn3, isExpert, separator);
				HasTemplate = ret != "";
				return ret;
		}

		/// <summary>
		/// With justSize set, only the frame-limit line can appear. A too-small font hides the
		/// width and height messages. Each message ends with a newline, and the result is empty
		/// when no flag is set.
		/// </summary>
		private string GetErrorString( SashikomiDetail detail, bool justSize)
		{
			StringBuilder builder = new StringBuilder();

			if( !justSize)
			{
				if( detail.tooSmallFont)
				{
					builder.AppendFormat( "差し込み文字が小さすぎて正しく印字できません。{0}", Environment.NewLine);
				}
				else
				{
					if( detail.overWidth)
					{
						builder.AppendFormat( "差し込み文字が枠の幅に収まりません。{0}", Environment.NewLine);
					}

					if( detail.overHeight)
					{
						builder.AppendFormat( "差し込み文字が枠の高さに収まりません。{0}", Environment.NewLine);
					}
				}
			}

			if( detail.overSashikomi)
			{
				builder.AppendFormat( "利用可能な差し込み枠の上限を超えます。{0}", Environment.NewLine);
			}

			return builder.ToString();


		}
	
		/// <summary>
		/// IsValid needs no layout error, no frame overflow and a non-empty template. Size is shown
		/// in centimetres using the background picture's resolution and in pixels. Unless justSize
		/// is set, the maximum characters and lines, font name, size or size range, and sizing mode
		/// are appended.
		/// </summary>
		private string GetDetailString( SashikomiDetail detail, bool justSize)
		{
			StringBuilder builder = new StringBuilder();

			IsValid = !detail.overWidth && !detail.overHeight && !detail.tooSmallFont && !detail.overSashikomi && MakeTemplate() != ""; 

			builder.Append( GetErrorString( detail, justSize));

			builder.AppendFormat( "{0:0.00}×{1:0.00}cm ({2:#,##0}×{3:#,##0}pix)",
				Common.ConvertPixelToCm( this.Rect.Width, this.Parent.parentDocument.BackGround.Picture.HorizontalResolution),  
				Common.ConvertPixelToCm( this.Rect.Height, this.Parent.parentDocument.BackGround.Picture.VerticalResolution),
				this.Rect.Width,
				this.Rect.Height
				);

			if( !justSize)
			{
				builder.Append( "：");
							
				builder.AppendFormat( "最大 {0}文字×{1}行", detail.maxLengthInRect , detail.maxLines);
				builder.Append( Environment.NewLine);

					builder.AppendFormat( "{0}：", Common.FontName( detail.fontId));

					if( detail.fontSizeCalc == FontSizeCalculation.FixedSize 
						|| detail.fontSizeCalc == FontSizeCalculation.FitToRect)
					{
						// A range is shown only when the two limits differ; otherwise only the
						// current size is shown.
						if(detail.maxFontSize > detail.minFontSize)
						{
							builder.AppendFormat( "{0:0.00}～{1:0.00}pt (現在{2:0.00}pt)：",
								detail.minFontSize,
								detail.maxFontSize,
								detail.fontSize);
						}
						else
						{
							builder.AppendFormat( "{0:0.00}pt：",
								detail.fontSize
								);
						}
					}
					else
					{
						builder.AppendFormat( "{0:0.00}pt：",
							detail.fontSize);
					}

					switch( detail.fontSizeCalc)
					{
						case FontSizeCalculation.FitToMaxLengthPerLine:
							builder.AppendFormat( "(文字数に応じて大きさを変える)");
							break;
						case FontSizeCalculation.FitToMaxLengthOfAllDatas:
							builder.AppendFormat( "(最長文字数で差し込み枠に合わせる)");
							break;
						case FontSizeCalculation.FitToRect:
							builder.AppendFormat( "(文字の高さを差し込み枠に合わせる)");
							break;
						case FontSizeCalculation.FixedSize:
							builder.AppendFormat( "(文字サイズ指定{0})", detail.wordWrap ? "・自動折り返しあり" : "");
							break;
					}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Values are stored as given, so width or height may be negative until Normalize runs.
		/// </summary>
		protected void SetRectangle( int x, int y, int width, int height)
		{
			_rectangle.X = x;
			_rectangle.Y = y;
			_rectangle.Width = width;
			_rectangle.Height = height;
		}

		protected void SetRectangle( Rectangle newRect)
		{
			_rectangle.X = newRect.X;
			_rectangle.Y = newRect.Y;
			_rectangle.Width = newRect.Width;
			_rectangle.Height = newRect.Height;
		}
		#endregion

		#region IDrawObject Members

		public override int HandleCount
		{
			get{ return 8; }
		}

		/// <summary>
		/// Handles run clockwise from top-left: 1 top-left, 2 top middle, 3 top-right, 4 right
		/// middle, 5 bottom-right, 6 bottom middle, 7 bottom-left, 8 left middle. Any other number
		/// gives the top-left corner. For (10,20,30,40) the center is (25,40).
		/// </summary>
		public override Point GetHandle(int handleNumber)
		{
			// move点1～8を作る
			int x, y;
			int xCenter = (_rectangle.X + _rectangle.Width/2);
			int yCenter = (_rectangle.Y + _rectangle.Height/2);

			x = _rectangle.X;
			y = _rectangle.Y;

			switch (handleNumber)
			{
				case 1:
					x = _rectangle.X;
					y = _rectangle.Y;
					break;
				case 2:
					x = xCenter;
					y = _rectangle.Y;
					break;
				case 3:
					x = _rectangle.Right;
					y = _rectangle.Y;
					break;
				case 4:
					x = _rectangle.Right;
					y = yCenter;
					break;
				case 5:
					x = _rectangle.Right;
					y = _rectangle.Bottom;
					break;
				case 6:
					x = xCenter;
					y = _rectangle.Bottom;
					break;
				case 7:
					x = _rectangle.X;
					y = _rectangle.Bottom;
					break;
				case 8:
					x = _rectangle.X;
					y = yCenter;
					break;
			}

			return new Point( x, y);
		}

		public override int HitTest(Point point)
		{
			return HitTest(point, 1.0f);
		}

		/// <summary>
		/// Handles are tested only while selected and before the body, so a handle wins over the
		/// body. The result is 1–8 for a handle, 0 inside, and -1 otherwise.
		/// </summary>
		public override int HitTest(Point point, float prevRatio)
		{
			if(Selected)
			{
				for( int i = 1; i <= HandleCount; i ++)
				{
					if( GetHandleRectangle( i, prevRatio).Contains( point))
						return i;
				}
			}

			if( PointInObject( point))
				return 0;

			return -1;
		}

		protected override bool PointInObject(Point point)
		{
			return _rectangle.Contains( point);
		}

		/// <summary>
		/// Each cursor matches the drag direction of the handle at that position; unknown numbers
		/// get the default cursor.
		/// </summary>
		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber)
			{
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNS;
				case 3:
					return Cursors.SizeNESW;
				case 4:
					return Cursors.SizeWE;
				case 5:
					return Cursors.SizeNWSE;
				case 6:
					return Cursors.SizeNS;
				case 7:
					return Cursors.SizeNESW;
				case 8:
					return Cursors.SizeWE;
				default:
					return Cursors.Default;
			}
		}

		/// <summary>
		/// Only the edges that belong to the handle move, to the absolute point. For (10,10,20,20),
		/// handle 5 moved to (50,40) gives (10,10,40,30). Dragging past the opposite edge leaves a
		/// negative size for Normalize to fix.
		/// </summary>
		public override void MoveHandleTo(Point point, int handleNumber)
		{
			int left, top, right, bottom;
			left = this.Rect.Left;
			top = this.Rect.Top;
			right = this.Rect.Right;
			bottom = this.Rect.Bottom;

			switch (handleNumber)
			{
				case 1:
					left = point.X;
					top = point.Y;
					break;
				case 2:
					top = point.Y;
					break;
				case 3:
					right = point.X;
					top = point.Y;
					break;
				case 4:
					right = point.X;
					break;
				case 5:
					right = point.X;
					bottom = point.Y;
					break;
				case 6:
					bottom = point.Y;
					break;
				case 7:
					left = point.X;
					bottom = point.Y;
					break;
				case 8:
					left = point.X;
					break;
			}

			SetRectangle( left, top, right - left, bottom - top);
		}

		/// <summary>
		/// Same as MoveHandleTo, but the point is an offset added to the moved edges.
		/// </summary>
		public override void MoveHandleDelta(Point point, int handleNumber)
		{
			int left, top, right, bottom;
			left = this.Rect.Left;
			top = this.Rect.Top;
			right = this.Rect.Right;
			bottom = this.Rect.Bottom;

			switch (handleNumber)
			{
				case 1:
					left += point.X;
					top += point.Y;
					break;
				case 2:
					top += point.Y;
					break;
				case 3:
					right += point.X;
					top += point.Y;
					break;
				case 4:
					right += point.X;
					break;
				case 5:
					right += point.X;
					bottom += point.Y;
					break;
				case 6:
					bottom += point.Y;
					break;
				case 7:
					left += point.X;
					bottom += point.Y;
					break;
				case 8:
					left += point.X;
					break;
			}

				SetRectangle( left, top, right - left, bottom - top);
		}

		public override bool IntersectsWith(Rectangle rectangle)
		{
			return Rect.IntersectsWith(rectangle);
		}

		/// <summary>
		/// Only the position changes; size stays the same.
		/// </summary>
		public override void Move(int deltaX, int deltaY)
		{
			_rectangle.X += deltaX;
			_rectangle.Y += deltaY;
		}

		public override void Dump()
		{
			base.Dump ();
			Trace.WriteLine( "rectangle.X = " + _rectangle.X.ToString( System.Globalization.CultureInfo.InvariantCulture));
			Trace.WriteLine( "rectangle.Y = " + _rectangle.Y.ToString( System.Globalization.CultureInfo.InvariantCulture));
			Trace.WriteLine( "rectangle.Width = " + _rectangle.Width.ToString( System.Globalization.CultureInfo.InvariantCulture));
			Trace.WriteLine( "rectangle.Height = " + _rectangle.Height.ToString( System.Globalization.CultureInfo.InvariantCulture));
		}

		public override void Normalize()
		{
			Console.WriteLine("Normalize");
			// Inverted sizes are swapped to positive first so the page clamping below works on a
			// proper left and top.
			_rectangle = GetNormalizedRectangle( _rectangle);
			UpdateFrameForce();
		}

		/// <summary>
		/// width height をこの高さにしたときに用紙の外枠を飛び出すなら はみ出さないように位置変更する
		/// </summary>
		public void Normalize( int width, int height)
		{
			Console.WriteLine("Normalize2");
			// The new size is applied at the current position before the same normalization and
			// page clamping.
			_rectangle = GetNormalizedRectangle( new Rectangle( _rectangle.X, _rectangle.Y, width, height));
			UpdateFrameForce();
		}

		/// <summary>
		/// If the right edge passes MAX_LEFT, x is moved so the right edge sits on MAX_LEFT. If
		/// that puts x below the side margin, the width shrinks by the shortfall and x is kept. If
		/// the bottom passes the picture height, y is moved so the bottom sits on it. If y becomes
		/// negative, height shrinks by that amount and y is kept.
		/// </summary>
		private void UpdateFrameForce()
		{
			const int MIN_LEFT = PICTURE_SIDE_MARGIN;
			
			int x;
			int y;
			int width;
			int height;

			x = _rectangle.X;
			y = _rectangle.Y;
			width = _rectangle.Width;
			height = _rectangle.Height;

			int maxRight = MAX_LEFT;

			if( maxRight < Rect.X + Rect.Width)
			{
				x = maxRight - Rect.Width;
				if( x < MIN_LEFT)
				{
					width -= MIN_LEFT - x;
				}
			}
			
			int maxHeight =  Parent.parentDocument.BackGround.Picture.Height;

			if( maxHeight < Rect.Y + Rect.Height)
			{
				// 超えている部分はないものと考える
				y = maxHeight - Rect.Height;
				if( y < 0)
				{
					height += y;
				}
			}

			SetRectangle( x, y, width, height);
			return;
		}
	
		public override void DrawTracker(Graphics g)
		{
			// Like Draw, handles show only on the background's first page.
			if( !Selected || !Parent.parentDocument.BackGround.IsFirstPage())
				return;

			SolidBrush brush = new SolidBrush( Color.Red);

			for( int i = 1; i <= HandleCount; i ++)
			{
				g.FillRectangle( brush, GetHandleRectangle( i, g.Transform.Elements[0]));
			}

			brush.Dispose();
		}
		#endregion

		#region Helper Routines
		/// <summary>
		/// The corners are swapped so that x1 ≤ x2 and y1 ≤ y2; for example (30,40,10,20) becomes
		/// (10,20,20,20).
		/// </summary>
		public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
		{
			if( x2 < x1)
			{
				int tmp = x2;
				x2 = x1;
				x1 = tmp;
			}
			if( y2 < y1)
			{
				int tmp = y2;
				y2 = y1;
				y1 = tmp;
			}

			return new Rectangle( x1, y1, x2 - x1, y2 - y1);
		}
		public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
		{
			return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
		}
		public static Rectangle GetNormalizedRectangle( Rectangle r)
		{
			// A rectangle with negative width or height is turned into the same area with a
			// positive size.
			return GetNormalizedRectangle(r.X, r.Y, r.X+r.Width, r.Y+r.Height);
		}
		#endregion

		#region Properties

		public double fontSize
		{
			get{ return _fontSize; }
			set{ _fontSize = value;}
		}

		/// <summary>
		/// Read from detail, so it reflects the frame counts as of the last Draw.
		/// </summary>
		public int numTotalFrames
		{
			get
			{
				return detail.numFramesX * detail.numFramesY;
			}
		}
		#endregion

		#region ISerializable
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Rectangle", this.Rect);
			info.AddValue("PenWidth", this.PenWidth);
			// MyColor is saved, so an object that is cut is stored as gray.
			info.AddValue("Color", MyColor);
			info.AddValue("PreInsertString", preInsertString);
			info.AddValue("PostInsertString", postInsertString);
			info.AddValue("InsertColumn", insertColumn1);
			info.AddValue("InsertColumn2", insertColumn2);
			info.AddValue("InsertColumn3", insertColumn3);
			info.AddValue("IsExpert", isExpert);
			info.AddValue("DoWordWrap", doWordWrap);
			info.AddValue("Separator", separator);
			info.AddValue("ForceInsertChar", forceInsertPrePostString);
			info.AddValue("Font", font);
			info.AddValue("FontSizeCalculation", fontSizeCalculation);
			info.AddValue("FontSize", fontSize);
			info.AddValue("FitCharSizeToLength", fitCharSizeToMaxLengthPerLine);
			info.AddValue("FitCharSizeToFixedLength", fitCharSizeToMaxLengthOfAllDatas);
			info.AddValue("FitCharHeightToRect", fitCharHeightToRect);
			info.AddValue("NumFramesX", numFramesX);
			info.AddValue("NumFramesY", numFramesY);

		}
		/// <summary>
		/// Chaining to the default constructor runs Initialize first; the stored values then
		/// overwrite it, and fields not saved keep their defaults.
		/// </summary>
		public DrawRectangle( SerializationInfo info, StreamingContext context)
			: this()
		{
			this.Rect = (Rectangle)info.GetValue("Rectangle", typeof(Rectangle));
			this.PenWidth = info.GetInt32("PenWidth");
			MyColor = (Color)info.GetValue("Color", typeof(Color));
			preInsertString = (string)info.GetValue("PreInsertString", typeof(string));
			postInsertString = (string)info.GetValue("PostInsertString", typeof(string));
			insertColumn1 = info.GetInt32("InsertColumn");
			insertColumn2 = info.GetInt32("InsertColumn2");
			insertColumn3 = info.GetInt32("InsertColumn3");
			isExpert = info.GetBoolean("IsExpert");
			doWordWrap = info.GetBoolean("DoWordWrap");
			separator = (FieldSeparator)info.GetInt32("Separator");
			forceInsertPrePostString = info.GetBoolean("ForceInsertChar");
			font = (TextFont)info.GetInt32("Font");
			fontSizeCalculation = (FontSizeCalculation)info.GetInt32("FontSizeCalculation");
			fontSize = info.GetDouble("FontSize");
			fitCharSizeToMaxLengthPerLine = (bool)info.GetValue("FitCharSizeToLength", typeof(bool));
			fitCharSizeToMaxLengthOfAllDatas = (bool)info.GetValue("FitCharSizeToFixedLength", typeof(bool));
			fitCharHeightToRect = (bool)info.GetValue("FitCharHeightToRect", typeof(bool));
			numFramesX = info.GetInt32("NumFramesX");
			numFramesY = info.GetInt32("NumFramesY");

		}
		#endregion
	}
}
