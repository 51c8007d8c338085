/*
 * Creates a rectangle by dragging: a left press adds a 1×1 DrawRectangle at the front and selects
 * only it, moving drags handle 5, and release sizes it to at least the minimum and marks the
 * document dirty. newObject is non-null only between press and release, which is how OnMouseMove
 * tells dragging from hovering.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BizDraw.Attributes;
using BizDraw.Controls;
using BizDraw.Core;
using BizDraw.Objects;
using System.Runtime.InteropServices;

namespace BizDraw.Tools
{
	/// <summary>
	/// 差し込み枠の追加ツール
	/// マウスを押した位置に枠を作り、ドラッグで大きさを決め、離したときに最小サイズ(150×25)に整えます。
	/// </summary>
	[ToolAttribute("Rectangle", "Resources.rectangle.png", Order = 1)]
	[ComVisibleAttribute(false)]
	public class ToolRectangle : Tool
	{
		private DrawRectangle newObject;

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || drawArea.Document == null
			 || drawArea.Document.BackGround == null || drawArea.Document.BackGround.Picture == null)
				return;

			// The check above guarantees a non-null Picture, which ClampToPage needs; OnMouseMove
			// reaches ClampToPage only after a press has passed it.
			Point pt = ClampToPage(drawArea, new Point(e.X, e.Y));

			// 新しい枠は最前面（0番）に追加して、それだけを選択する
			newObject = new DrawRectangle(pt.X, pt.Y, 1, 1);
			drawArea.Document.Items.UnselectAll();
			drawArea.Document.Items.Add(newObject);
			newObject.SetSelectedState(true);

			// Capture keeps move and up events arriving when the pointer leaves the control
			// mid-drag.
			drawArea.Capture = true;
			drawArea.Refresh();
		}

		public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
		{
			if (newObject == null)
			{
				drawArea.Cursor = Cursors.Cross;
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;

			// 右下のハンドル(5)を動かす。ページの内側、幅 1664・高さ 999 まで
			Point pt = ClampToPage(drawArea, new Point(e.X, e.Y));
			Rectangle r = newObject.Rect;
			// Keeps the handle within MAX_WIDTH and MAX_HEIGHT of the rectangle's X and Y, on
			// either side of them.
			pt.X = Math.Max(r.X - Common.MAX_WIDTH, Math.Min(r.X + Common.MAX_WIDTH, pt.X));
			pt.Y = Math.Max(r.Y - Common.MAX_HEIGHT, Math.Min(r.Y + Common.MAX_HEIGHT, pt.Y));
			newObject.MoveHandleTo(pt, 5);
			drawArea.Refresh();
		}

		public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
			if (newObject != null)
			{
				// テンプレートのない枠は最小 150×25
				Rectangle r = DrawRectangle.GetNormalizedRectangle(newObject.Rect);
				newObject.Rect = r;
				newObject.Normalize(
					Math.Max(r.Width, Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH),
					Math.Max(r.Height, Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT));
				newObject = null;
				drawArea.Document.SetDirtyFlag(true);
			}
			drawArea.Capture = false;
			drawArea.Refresh();
		}

		/// <summary>
		/// 左右は 32～1696、上下は 0～画像の高さに収める
		/// </summary>
		private static Point ClampToPage(DrawArea drawArea, Point pt)
		{
			// Example: with a picture 2000 high, Y = -5 becomes 0 and Y = 2100 becomes 2000.
			int height = drawArea.Document.BackGround.Picture.Height;
			return new Point(
				Math.Max(Common.PICTURE_SIDE_MARGIN, Math.Min(Common.MAX_LEFT, pt.X)),
				Math.Max(0, Math.Min(height, pt.Y)));
		}
	}
}
