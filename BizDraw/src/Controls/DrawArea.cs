/*
 * A zoomable canvas control that paints a Document and passes mouse input to the active Tool.
 * Painting and tool input both need a document with a background; without one nothing is drawn and
 * no tool is called. Drawing is scaled by Zoom, and mouse coordinates are divided by Zoom before
 * they reach the tool, so tools and objects work only in document coordinates.
 */
namespace BizDraw.Controls
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using BizDraw.Core;
	using BizDraw.Tools;

	/// <summary>
	/// ドキュメントを描画するキャンバスです。
	/// 描画はズーム倍率で拡縮し、マウス位置はドキュメント上の座標に直してアクティブツールに渡します。
	/// </summary>
	[ComVisible(false)]
	public class DrawArea : System.Windows.Forms.UserControl
	{
		private Document	_document;
		private double		_zoom = 1.0;
		private Tool		_activeTool;
		private bool		_drawNetRectangle;
		private Rectangle	_netRectangle;

		public DrawArea()
		{
			// Double buffering plus these styles paint everything in OnPaint off-screen, and
			// ResizeRedraw repaints the whole control whenever its size changes.
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		// ドキュメント
		public Document Document {
			get { return _document; }
			set {
				_document = value;
				this.Invalidate();
			}
		}

		// ズーム倍率
		public double Zoom {
			get { return _zoom; }
			set {
				_zoom = value;
				this.Invalidate();
			}
		}

		// フォームの大きさに合わせてファックスサイズを拡縮するかどうか
		public bool FollowResize { get; set; }

		// ページ全体を表示するかどうか
		public bool FitPage { get; set; }

		// 範囲選択の矩形を描画するかどうか
		public bool DrawNetRectangle {
			get { return _drawNetRectangle; }
			set {
				_drawNetRectangle = value;
				this.Invalidate();
			}
		}

		// 範囲選択の矩形（ドキュメント上の座標）
		public Rectangle NetRectangle {
			get { return _netRectangle; }
			// Unlike the other setters this one does not invalidate, so the caller must repaint or
			// toggle DrawNetRectangle to show a new rectangle.
			set { _netRectangle = value; }
		}

		// アクティブツール
		public Tool ActiveTool {
			get { return _activeTool; }
			set { _activeTool = value; }
		}

		// 描画：背景（最後の項目）から最前面（0番）へ、選択枠のハンドル、範囲選択の矩形の順
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_document == null || _document.BackGround == null) {
				return;
			}
			Graphics g = e.Graphics;
			GraphicsState state = g.Save();
			g.ScaleTransform((float)_zoom, (float)_zoom);
			_document.Items.Draw(g);
			// Trackers go last to first, the same order as Items.Draw, so the handles of front
			// items end up on top.
			for (int i = _document.Items.Count - 1; i >= 0; i--) {
				_document.Items[i].DrawTracker(g);
			}
			g.Restore(state);

			if (_drawNetRectangle) {
				// Drawn after Restore, so the rectangle is scaled by hand and the dotted pen keeps
				// a 1-pixel width; at Zoom 0.5, (100,40,200,60) becomes (50,20,100,30).
				Rectangle r = new Rectangle(
					(int)(_netRectangle.X * _zoom), (int)(_netRectangle.Y * _zoom),
					(int)(_netRectangle.Width * _zoom), (int)(_netRectangle.Height * _zoom));
				using (Pen pen = new Pen(Color.Black)) {
					pen.DashStyle = DashStyle.Dot;
					g.DrawRectangle(pen, r);
				}
			}
		}

		// マウス位置をドキュメント上の座標に直す
		private MouseEventArgs ToDocument(MouseEventArgs e)
		{
			// The int casts truncate: at Zoom 2.0 the screen point (301,99) becomes (150,49).
			return new MouseEventArgs(e.Button, e.Clicks, (int)(e.X / _zoom), (int)(e.Y / _zoom), e.Delta);
		}

		// ツールに渡せるかどうか
		private bool CanUseTool {
			get { return _activeTool != null && _document != null && _document.BackGround != null; }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (CanUseTool) {
				_activeTool.OnMouseDown(this, ToDocument(e));
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (CanUseTool) {
				_activeTool.OnMouseMove(this, ToDocument(e));
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// ツールの処理を先に行い、その後で MouseUp イベントを通知する
			if (CanUseTool) {
				_activeTool.OnMouseUp(this, ToDocument(e));
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (CanUseTool) {
				_activeTool.OnDoubleClick(this, ToDocument(e));
			}
		}
	}
}
