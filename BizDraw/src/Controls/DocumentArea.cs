/*
 * A user control that shows a document page inside a scrolling panel, with a horizontal ruler
 * docked on top and a vertical ruler docked on the left. Setting Document hooks its background
 * events, so a new or changed fax picture refits the rulers and recomputes the zoom. The Zoom
 * setter computes or clamps the scale, pushes it to the draw area, both rulers and the document,
 * then calls CenterDrawingArea to resize the draw area and restore scrolling. Dropped files go
 * through AppendTiffFiles, which asks whether to append or replace and enforces file and page
 * limits before raising FilesDropped.
 */
namespace BizDraw.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
using BizDraw.Tools;

	/// <summary>
	/// ルーラー付きのドキュメント表示領域です。
	/// </summary>
	[ComVisible(false)]
	public class DocumentArea : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Panel size stored at the end of the last CenterDrawingArea call; the next call adds any
		/// shrink since then to the scroll offset.
		/// </summary>
		int _prevDrawAreaWidth;
		int _prevDrawAreaHeight;
		/// <summary>
		/// Zoom last reported through ZoomChanged; it starts at 0, so the first real zoom is always
		/// reported.
		/// </summary>
		double _oldZoom;

		public DocumentPanel Panel {
			get { return panel1; }
		}

		// ドキュメント
		public BizDraw.Core.Document	Document {
			get { return drawArea1.Document; }
			set {
				// Acts only when the document really changes, and unhooks the old document first
				// so that it no longer calls back into this control.
				if (drawArea1.Document == null || ! drawArea1.Document.Equals(value)) {
					if (! (drawArea1.Document == null)) {
						drawArea1.Document.BackGroundAdded -= new EventHandler(this.Document_BackGroundAdded);
					}
					drawArea1.Document = value;
					if (! (drawArea1.Document == null)) {
						drawArea1.Document.BackGroundAdded += new EventHandler(this.Document_BackGroundAdded);
					}
				}
			}
		}

		/// <summary>
		/// Runs each time the document gets a background, so later frame or picture changes on it
		/// refit the page.
		/// </summary>
		private void Document_BackGroundAdded(object sender, EventArgs e)
		{
			drawArea1.Document.BackGround.SelectedFrameChanged += new EventHandler(BackGround_SelectedFrameChanged);
			drawArea1.Document.BackGround.PictureChanged += new EventHandler(BackGround_PictureChanged);
		}

		// 選択中のファクスフレーム変更時
		private void BackGround_SelectedFrameChanged(object sender, EventArgs e)
		{
			FitImageToPage();
		}

		// 背景画像変更時
		private void BackGround_PictureChanged(object sender, EventArgs e)
		{
			FitImageToPage();
		}

		// ドキュメントにファクス画像を当てはめる処理
		public void FitImageToPage() {
			if (Document.BackGround.Picture != null) {
				hRuler1.dpiX	 = Document.BackGround.Picture.HorizontalResolution;
				hRuler1.dpiY	 = Document.BackGround.Picture.VerticalResolution;
				hRuler1.MaxLength = (int)(Math.Ceiling(Document.BackGround.Picture.Width  / Document.BackGround.Picture.HorizontalResolution / hRuler1.Unit.Scale / 5.0) * 5);
				hRuler1.MaxHeight = (int)(Math.Ceiling(Document.BackGround.Picture.Height / Document.BackGround.Picture.VerticalResolution   / hRuler1.Unit.Scale / 5.0) * 5);
		
				hRuler2.dpiX	 = Document.BackGround.Picture.HorizontalResolution;
				hRuler2.dpiY	 = Document.BackGround.Picture.VerticalResolution;
				// Both rulers use hRuler1's unit scale, so they always get the same limits.
				hRuler2.MaxLength = (int)(Math.Ceiling(Document.BackGround.Picture.Width  / Document.BackGround.Picture.HorizontalResolution / hRuler1.Unit.Scale / 5.0) * 5);
				hRuler2.MaxHeight = (int)(Math.Ceiling(Document.BackGround.Picture.Height / Document.BackGround.Picture.VerticalResolution   / hRuler1.Unit.Scale / 5.0) * 5);
		
				if (FollowResize) {
					// With FollowResize on, the Zoom setter ignores this value and computes a fit
					// zoom, so 0 only triggers that recalculation.
					Zoom		= 0;
				}
				CenterDrawingArea();
			}
		}

		/// <summary>
		/// コントローラーのアクティブツール
		/// </summary>
		public Tool ActiveTool {
			get { return drawArea1.ActiveTool; }
			set { drawArea1.ActiveTool = value; }
		}

		// ズーム
		public double Zoom {
			get { return drawArea1.Zoom; }
			// Does nothing when there is no document or picture, and the assigned value is then
			// dropped.
			set {
				if ((Document != null)
				 && (Document.BackGround.Picture != null)) {
					using (Graphics g = this.CreateGraphics()) {
						System.Console.WriteLine("DocumentArea " + this.Width + ", " + this.Height);
						if (FollowResize) {
							double fw, fh, zoomWidth, zoomHeight, compWidth;
							Rectangle z;
							z = Document.BackGround.Rect;			//ファックス画像のサイズ
							fw		 = (double)z.Width;
							fh		 = (double)Document.BackGround.Rect.Height;

							// The fit width is the control width minus three vertical-ruler
							// widths, divided by the image width.
							zoomWidth = (this.Width - hRuler2.Width * 3)  / fw;
							// Set to 100 so that, without FitPage, the width zoom nearly always
							// wins the minimum below.
							zoomHeight = 100;
							System.Console.WriteLine(this.Height - hRuler1.Height * 2 - fh * zoomWidth);
							// Finds how far the scaled height overflows the height left after two
							// ruler heights, clamps that to 0..hRuler2.Width, and takes it off the
							// width. Example: width 651 and ruler 20 give 591; 591/1728 = 0.342; a
							// 2200 px height becomes 753 against 397 free, so 20 is removed and
							// the zoom becomes 571/1728 ≈ 0.330.
							compWidth  = Math.Ceiling(fh * zoomWidth) - (this.Height - hRuler1.Height * 2);
							compWidth  = (compWidth < 0 ? 0 : (hRuler2.Width < compWidth ? hRuler2.Width : compWidth));
							zoomWidth = (this.Width - hRuler2.Width * 3 - compWidth)  / fw;
							if (FitPage) {
								// FitPage repeats the same calculation for height, and the smaller
								// of the two zooms is used.
								zoomHeight = (this.Height - hRuler1.Height * 3) / fh;
								compWidth  = Math.Ceiling(fw * zoomHeight) - (this.Width - hRuler2.Width * 2);
								compWidth  = (compWidth < 0 ? 0 : (hRuler1.Height < compWidth ? hRuler1.Height : compWidth));
								zoomHeight = (this.Height - hRuler1.Height * 3 - compWidth) / fh;
							}
							value = zoomWidth < zoomHeight ? zoomWidth : zoomHeight;
						}

						value		= (value < Core.Common.MIN_ZOOM ? Core.Common.MIN_ZOOM : value > Core.Common.MAX_ZOOM ? Core.Common.MAX_ZOOM : value); //ズームコントロールの範囲

						if (! FollowResize) {
							// A manual zoom is rounded half away from zero to two decimals, so
							// 0.456 becomes 0.46. A fit zoom stays unrounded.
							value		 = Math.Floor(Math.Round(value * 100, MidpointRounding.AwayFromZero)) / 100;
						}

						// drawArea1.Zoom must be set before CenterDrawingArea, because the Zoom
						// getter it reads returns this value.
						drawArea1.Zoom	= value;
						hRuler1.ZoomFactor = value;
						hRuler2.ZoomFactor = value;
						Document.ZoomFactor = value;
				
						CenterDrawingArea();
						OnZoomChanged(this, EventArgs.Empty);
						this.Refresh();
					}
				}
			}
		}

		// フォームの大きさに合わせてファックスサイズを拡縮するかどうか
		public bool FollowResize {
			get { return drawArea1.FollowResize; }
			set { drawArea1.FollowResize = value; }
		}

		// ヨコ自動リサイズモード
		public bool FitPage {
			get { return drawArea1.FitPage; }
			set { drawArea1.FitPage = value; }
		}

		/// <summary>
		/// CenterDrawingArea runs before any document exists, so the draw area starts at 0×0. The
		/// same drag handlers go on both the panel and the draw area, so a drop on either reaches
		/// AppendTiffFiles.
		/// </summary>
		public DocumentArea()
		{
			InitializeComponent();
			CenterDrawingArea();
			panel1.Scroll	+= new ScrollEventHandler(this.panel1_Scroll);
			panel1.MouseWheel += new MouseEventHandler(this.panel1_MouseWheel);
			panel1.DragEnter += new DragEventHandler(this.DocumentArea_DragEnter);
			panel1.DragDrop += new DragEventHandler(this.DocumentArea_DragDrop);
			panel1.Paint	+= new PaintEventHandler(this.panel1_Paint);
			drawArea1.MouseMove += new MouseEventHandler(this.drawArea1_MouseMove);
			drawArea1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.drawArea1_MouseUp);
			drawArea1.DragEnter += new DragEventHandler(this.DocumentArea_DragEnter);
			drawArea1.DragDrop += new DragEventHandler(this.DocumentArea_DragDrop);
			hRuler1.RulerMargin	 = drawArea1.Left  + hRuler2.Width;
			hRuler2.RulerMargin	 = drawArea1.Top;
		}

		// 描画
		private void panel1_Paint(object sender, PaintEventArgs e) {
			// The prompt is drawn only while a document is open with an empty picture path.
			if ((Document != null)
			 && (Document.PicturePath == "")) {
				SolidBrush fgBrush;
				Font	font;
				string	s = "ファックス画像ファイルを開いてください";
				Graphics g = e.Graphics;
				font	= new Font("ＭＳゴシック", 20, FontStyle.Bold);
				SizeF	textSize;
				textSize = g.MeasureString(s, font);

				fgBrush	= new SolidBrush(Color.Black);
				// Two black copies offset by 1 and 2 pixels form a shadow under the white text
				// drawn last.
				g.DrawString(s, font, fgBrush,
					(panel1.Width - textSize.Width) / 2 + 1,
					(panel1.Height - textSize.Height) / 2 + 1);
				g.DrawString(s, font, fgBrush,
					(panel1.Width - textSize.Width) / 2 + 2,
					(panel1.Height - textSize.Height) / 2 + 2);
				fgBrush.Dispose();
				fgBrush	= new SolidBrush(Color.White);
				g.DrawString(s, font, fgBrush,
					(panel1.Width - textSize.Width) / 2,
					(panel1.Height - textSize.Height) / 2);
				font.Dispose();
				fgBrush.Dispose();
			}
		}

		// ドロップ内容の検証
		private void DocumentArea_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			// Accepts only file-list drags, as a copy; any other data is refused.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect	= DragDropEffects.Copy;
			} else {
				e.Effect	= DragDropEffects.None;
			}
		}

		/// <summary>
		/// ドロップされたファイルを開く
		/// </summary>
		private void DocumentArea_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			string[]	files = (string[])e.Data.GetData(DataFormats.FileDrop, false);	

			AppendTiffFiles(files);
		}

		/// <summary>
		/// 画像ファイルを追加する
		/// </summary>
		public void AppendTiffFiles(string[] files) {
			int			i, j;
			bool		append = false;
			bool		openFile;
			int			delPageNum = -1;		// TIFFファイル入れ替え用の削除対象ページ
			int			sumFrame = 0;
			Core.FaxImage	fi;

			if (files.Length > 0) {

				if (Document.Pictures.Count > 0) {
					// Replacement is offered only when the document has fewer than 2 items;
					// otherwise the user can only append or cancel.
					if (Document.Items.Count < 2) {
						switch (MessageBox.Show(this, "既にファックス画像が読み込まれています。"
								+ Environment.NewLine
								+ "最後のページに追加しますか？"
								+ Environment.NewLine
								+ Environment.NewLine
								+ "「はい」→ページを追加します。"
								+ Environment.NewLine
								+ "「いいえ」→指定したファックス画像と入れ替えます。"
								+ Environment.NewLine
								+ "「キャンセル」→操作画面に戻ります。"
								, "操作の確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
							case DialogResult.Yes:
								append = true;
								break;
							case DialogResult.No:
								// For replacement, the existing pictures are kept for now. Their
								// count and total frames are recorded so they can be removed after
								// the new files are added.
								delPageNum = Document.Pictures.Count;
								for (i = 0;i < delPageNum;i++) {
									sumFrame += Document.Pictures[i].FrameCount;
								}
								break;
							case DialogResult.Cancel:
								return;
						}
					} else {
						switch (MessageBox.Show(this, "差し込み枠が設定されているため、ファックス画像の入れ替えはできません。"
								+ Environment.NewLine
								+ "最後のページに追加しますか？"
								+ Environment.NewLine
								+ Environment.NewLine
								+ "「はい」→ページを追加します。"
								+ Environment.NewLine
								+ "「いいえ」→操作画面に戻ります。"
								, "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
							case DialogResult.Yes:
								append = true;
								break;
							case DialogResult.No:
								return;
						}
					}
				}

				// A rejected duplicate skips only that file, while a limit or load error stops the
				// whole loop.
				for (i = 0;i < files.Length;i++) {
					openFile = true;
					if (append) {
						// 追加処理の場合は、すでに開かれているファイルかどうかをチェックする
						for (j = 0;j < Document.Pictures.Count;j++) {
							if (files[i] == Document.Pictures[j].Filename) {
								MessageBox.Show(this, "同じファイルは複数追加できません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								delPageNum = (i == 0 ? -1 : delPageNum);
								openFile = false;
								break;
							}
						}
					}

					if (openFile) {
						
						// The second flag is true only when MustFine holds and either no picture
						// is loaded yet with no replacement, or a replacement is pending. The
						// third flag is true when MustFine holds and pictures already exist.
						fi = new Core.FaxImage(
							files[i]
							, ((Document.BackGround.MustFine && ((delPageNum == -1 && Document.Pictures.Count == 0) || delPageNum > 0)) ? true : false)
							, (Document.BackGround.MustFine && Document.Pictures.Count > 0 ? true : false)	);

						// ５ファイル以下　かつ 32ページ以下であることをチェック
						if (4 < (Document.Pictures.Count - (delPageNum > 0 ? delPageNum : 0)) || (32 < Document.Pictures.FrameCount - sumFrame + fi.FrameCount)) {
							MessageBox.Show(this, "一度に送信できるのは5ファイル・32ページまでです。" + Environment.NewLine + "これ以上は追加できません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							// If the very first file fails, replacement is cancelled so that the
							// old pictures stay.
							delPageNum = (i == 0 ? -1 : delPageNum);
							break;
						}
						
						Document.Pictures.Add(fi);
						if (Document.Pictures.LastError != "") {
							MessageBox.Show(this, Document.Pictures.LastError, "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							delPageNum = (i == 0 ? -1 : delPageNum);
							break;
						}
					}
				}

				// 入れ替え処理の場合は古いファイルを削除
				for (i = 0;i < delPageNum;i++) {
					Document.Pictures.RemoveAt(0);
				}
				
				// Raised even when no file was actually added, for example when all were
				// duplicates.
				OnFilesDropped(this, EventArgs.Empty);
			}
		}

		public event EventHandler FilesDropped;

		protected void OnFilesDropped(object sender, EventArgs e)
		{
			if (FilesDropped != null) FilesDropped(sender, e);
		}

		public event EventHandler ZoomChanged;

		protected void OnZoomChanged(object sender, EventArgs e)
		{
			// The event is raised only when the zoom differs from the last reported value.
			if (Zoom != _oldZoom) {
				_oldZoom = Zoom;
				if (ZoomChanged != null) ZoomChanged(sender, e);
			}
		}

		private void drawArea1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			// Forwards the draw area's mouse-up with this control as the sender.
			OnDrawAreaMouseUp(this, e);
		}

		public event EventHandler DrawAreaMouseUp;

		protected void OnDrawAreaMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (DrawAreaMouseUp != null) DrawAreaMouseUp(sender, e);
		}

		// ユーザーが操作しているのと同じようにスクロールビューを操作する
		private void drawArea1_MouseMove(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// 選択アイテムをドラッグ中の場合はパネルをスクロールさせる
				int	x = -panel1.AutoScrollPosition.X;			// スクロールビューを画面の左上に配置しなおすための数字
				int	y = -panel1.AutoScrollPosition.Y;

				// スクロールビューの左端20mmゾーンに来た場合
				if (e.X + panel1.DisplayRectangle.X < (20 * Zoom)) {
					// 左方向にスクロールビューを再配置する
					x = ((-panel1.AutoScrollPosition.X - ((int) (20 * Zoom) - (e.X + panel1.DisplayRectangle.X))) < 0 ? 0 : (-panel1.AutoScrollPosition.X - ((int) (20 * Zoom) - (e.X + panel1.DisplayRectangle.X)))) ;
				}

				// スクロールビューの右端40mmゾーンに来た場合
				if (panel1.Size.Width - (40 * Zoom) < e.X + panel1.DisplayRectangle.X) {
					// 右方向にスクロールビューを再配置する
					x = (int)(40 * Zoom) - panel1.AutoScrollPosition.X + e.X + panel1.DisplayRectangle.X - panel1.Size.Width;
				}

				// スクロールビューの上端20mmゾーンに来た場合
				if (e.Y + panel1.DisplayRectangle.Y < (20 * Zoom)) {
					// 上方向にスクロールビューを再配置する
					y = ((-panel1.AutoScrollPosition.Y - ((int) (20 * Zoom) - (e.Y + panel1.DisplayRectangle.Y))) < 0 ? 0 : (-panel1.AutoScrollPosition.Y - ((int) (20 * Zoom) - (e.Y + panel1.DisplayRectangle.Y)))) ;
				}

				// スクロールビューの下端20mmゾーンに来た場合
				if (panel1.Size.Height - (20 * Zoom) < e.Y + panel1.DisplayRectangle.Y) {
					// 下方向にスクロールビューを再配置する
					y = (int)(20 * Zoom) - panel1.AutoScrollPosition.Y + e.Y + panel1.DisplayRectangle.Y - panel1.Size.Height;
				}
				// The new position is given as positive offsets, as the AutoScrollPosition setter
				// expects.
				panel1.AutoScrollPosition = new Point(x, y);
			}
		}

		/// <summary>
		/// Sizes the draw area to the scaled image plus one ruler thickness in each direction, or
		/// to 0×0 without a picture, then realigns the rulers and restores scrolling.
		/// </summary>
		private void CenterDrawingArea() {
			Console.WriteLine("CenterDrawingArea");
			Point p;
			// The scroll target is the current offset plus any shrink of the panel since the last
			// call. For example, a width going from 700 to 631 adds 69. It is computed before the
			// resize, so the resize cannot shift it.
			p = new Point(
					(0			 < _prevDrawAreaWidth - panel1.Width ? _prevDrawAreaWidth - panel1.Width : 0) - panel1.AutoScrollPosition.X,
					(0			 < _prevDrawAreaHeight - panel1.Height ? _prevDrawAreaHeight - panel1.Height : 0) - panel1.AutoScrollPosition.Y
					);
			if (Document == null || Document.BackGround == null || Document.BackGround.Picture == null) {
				drawArea1.Size = new Size(0, 0);
			} else {
				using (Graphics g = this.CreateGraphics()) {
					double	w, h;
					Rectangle	s;
					s = Document.BackGround.Rect;			//ファックス画像のサイズ
					w  = s.Width * Zoom;
					h	= Document.BackGround.Rect.Height * Zoom;
					drawArea1.Size = new Size(System.Convert.ToInt32(w) + hRuler2.Width, System.Convert.ToInt32(h) + hRuler1.Height);
				}
			}
			_prevDrawAreaWidth	 = panel1.Width;
			_prevDrawAreaHeight	 = panel1.Height;
			// The horizontal ruler spans the vertical ruler's column as well, so its origin is the
			// draw area's scrolled left edge plus that width.
			hRuler1.RulerMargin	 = drawArea1.Left + hRuler2.Width;
			hRuler2.RulerMargin	 = drawArea1.Top;
			panel1.AutoScrollPosition = p;
		}

		private void panel1_Scroll(object sender, ScrollEventArgs e) {
			// Keeps each ruler's origin under the scrolled drawing for the axis that moved.
			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) {
				hRuler1.RulerMargin = drawArea1.Left + hRuler2.Width;
			}
			if (e.ScrollOrientation == ScrollOrientation.VerticalScroll) {
				hRuler2.RulerMargin = drawArea1.Top;
			}
		}

		private void panel1_MouseWheel(object sender, MouseEventArgs e) {
			// The wheel scrolls only vertically here, so only the vertical ruler is realigned.
			hRuler2.RulerMargin = drawArea1.Top;
		}

		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// 使用されているリソースを後処理します。
		/// </summary> 
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null)
				{ 
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。 
		/// </summary> 
		private void InitializeComponent()
		{
			BizDraw.Tools.ToolPointer toolPointer1 = new BizDraw.Tools.ToolPointer();
			this.panel1 = new BizDraw.Controls.DocumentPanel();
			this.drawArea1 = new BizDraw.Controls.DrawArea();
			this.hRuler2 = new BizDraw.Controls.HRuler();
			this.hRuler1 = new BizDraw.Controls.HRuler();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AllowDrop = true;
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.drawArea1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(20, 18);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(631, 415);
			this.panel1.TabIndex = 5;
			// 
			// drawArea1
			// 
			this.drawArea1.AllowDrop = true;
			this.drawArea1.DrawNetRectangle = false;
			this.drawArea1.FitPage = true;
			this.drawArea1.FollowResize = false;
			this.drawArea1.ForeColor = System.Drawing.Color.Gray;
			this.drawArea1.ActiveTool = toolPointer1;
			this.drawArea1.Location = new System.Drawing.Point(20, 20);
			this.drawArea1.Name = "drawArea1";
			this.drawArea1.NetRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.drawArea1.Size = new System.Drawing.Size(590, 379);
			this.drawArea1.TabIndex = 2;
			this.drawArea1.Zoom = 1;
			// 
			// hRuler2
			// 
			this.hRuler2.BackColor = System.Drawing.Color.White;
			this.hRuler2.Direction = BizDraw.Controls.HRuler.RulerDirection.Vertical;
			this.hRuler2.Dock = System.Windows.Forms.DockStyle.Left;
			this.hRuler2.ExtraLeftMargin = 20;
			this.hRuler2.Location = new System.Drawing.Point(0, 18);
			this.hRuler2.MaxLength = 30;
			this.hRuler2.Name = "hRuler2";
			this.hRuler2.RulerMargin = 20;
			this.hRuler2.Size = new System.Drawing.Size(20, 415);
			this.hRuler2.TabIndex = 4;
			this.hRuler2.ZoomFactor = 1;
			// 
			// hRuler1
			// 
			this.hRuler1.BackColor = System.Drawing.Color.White;
			this.hRuler1.Direction = BizDraw.Controls.HRuler.RulerDirection.Horizontal;
			this.hRuler1.Dock = System.Windows.Forms.DockStyle.Top;
			this.hRuler1.ExtraLeftMargin = 20;
			this.hRuler1.Location = new System.Drawing.Point(0, 0);
			this.hRuler1.MaxLength = 30;
			this.hRuler1.Name = "hRuler1";
			this.hRuler1.RulerMargin = 20;
			this.hRuler1.Size = new System.Drawing.Size(651, 18);
			this.hRuler1.TabIndex = 3;
			this.hRuler1.ZoomFactor = 1;
			// 
			// DocumentArea
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.hRuler2);
			this.Controls.Add(this.hRuler1);
			this.Name = "DocumentArea";
			this.Size = new System.Drawing.Size(651, 433);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hosted inside panel1, so it scrolls, and its Left and Top serve as the ruler origins.
		/// </summary>
		private DrawArea		drawArea1;
		/// <summary>
		/// Docked on top, with a horizontal direction.
		/// </summary>
		private HRuler			hRuler1;
		/// <summary>
		/// Docked on the left, with a vertical direction; its Width is the ruler thickness used in
		/// the zoom and size maths.
		/// </summary>
		private HRuler			hRuler2;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer	components;
		private DocumentPanel	panel1;
	}

	/// <summary>
	/// Returns the current position from ScrollToControl, so focusing the draw area does not make
	/// the panel jump to show it.
	/// </summary>
	public class DocumentPanel : System.Windows.Forms.Panel {
		protected override Point ScrollToControl(Control activeControl) {
			return AutoScrollPosition;
		}
	}
}
