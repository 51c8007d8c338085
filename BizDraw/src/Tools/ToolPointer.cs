/*
 * Pointer tool that selects, moves and resizes drawing objects. OnMouseDown chooses a mode: resize
 * when a selected object's handle is grabbed, move when an object body is hit, and rubber-band
 * selection otherwise. The mode, the grabbed handle, the objects selected at the press, and the
 * press and last mouse points are kept in fields. OnMouseMove applies each movement delta for that
 * mode, clamping resize deltas so that frames stay inside limits set by the Common constants and
 * by the background picture height. OnMouseUp finishes the rubber band, applies minimum sizes
 * through Normalize and releases the mouse capture, so the three handlers depend on being called
 * in press, move, release order.
 */
using System;
using BizDraw.Attributes;
using BizDraw.Controls;
using System.Windows.Forms;
using System.Drawing;
using BizDraw.Objects;
using BizDraw.Core;
using System.Runtime.InteropServices;

namespace BizDraw.Tools
{
	[ToolAttribute("Pointer", "Resources.cursor.png", Order = 0)]
	[ComVisibleAttribute(false)]
	public class ToolPointer : Tool
	{
		/// <summary>
		/// Current drag mode, set in OnMouseDown and read by OnMouseMove and OnMouseUp.
		/// </summary>
		private enum SelectionMode
		{
			None,
			NetSelection,
			Move,
			Size
		}

		private SelectionMode selectMode;
		/// <summary>
		/// Objects that were selected at the press. They are normalized on release and then set to
		/// null.
		/// </summary>
		private DrawObject[] resizedObjects;
		/// <summary>
		/// -1 means no selected object was hit, 0 means a body hit, and 1 to 8 are resize handles,
		/// as in the switch in OnMouseMove.
		/// </summary>
		private int resizedObjectHandle;
		/// <summary>
		/// Previous mouse position, used to compute the delta of each move event.
		/// </summary>
		private Point lastPoint = new Point(0, 0);
		/// <summary>
		/// Press position, the fixed corner of the rubber band.
		/// </summary>
		private Point startPoint = new Point(0, 0);

		public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
			GraphicsList objectList = drawArea.Document.Items;
			this.selectMode = SelectionMode.None;

			Point pt = new Point(e.X, e.Y);

			int selectedObjects = objectList.SelectionCount;
			// Every selected object goes into this array, whether or not the mouse hit it.
			this.resizedObjects = new DrawObject[selectedObjects];
			this.resizedObjectHandle = -1;

			// Handles von selektierten Objekten testen
			for (int i = 0; i < selectedObjects; i++)
			{
				DrawObject dObj = objectList.GetSelectedObject(i);
				int selectHandle = dObj.HitTest(pt, (float)drawArea.Zoom);
				this.selectMode = SelectionMode.Size;
				this.resizedObjects[i] = dObj;
				// Keeps the last non-negative hit across the selected objects, so a later object
				// overrides an earlier one. For example, results 3 then -1 keep 3, while 3 then 0
				// give 0.
				this.resizedObjectHandle = 0 <= selectHandle ? selectHandle : resizedObjectHandle;

			}
			
			// With no hit on a selected object, the selection is cleared. resizedObjects still
			// holds those objects and is normalized on release.
			if (this.resizedObjectHandle == -1)
			{
				//何も選択されていなかったら何もしない
				drawArea.Document.Items.UnselectAll();
				this.selectMode = SelectionMode.None;
			}
			else if (this.resizedObjectHandle == 0)
			{
				// A body hit falls through to the object search so that the press starts a move.
				this.selectMode = SelectionMode.None;
			}

			// wenn nichts ausgewählt wurde, dann schauen ob auf ein Objekt geklickt wurde
			if (this.selectMode == SelectionMode.None)
			{
				// Takes the first body hit from index 0, skipping the background. After
				// MoveSelectionToFront, index 0 is the front.
				int nCount = drawArea.Document.Items.Count;
				DrawObject drawObject = null;
				for (int i = 0; i < nCount; i++)
				{

					//背景GPファイルが含まれているかどうかチェック（背景が最下層有ることが限定方式だ）
					if (drawArea.Document.Items[i].GetType() != typeof (DrawBackground) &&
						drawArea.Document.Items[i].HitTest(pt, (float)drawArea.Zoom) == 0)
					{
						drawObject = drawArea.Document.Items[i];
						break;
					}
				}
				if (drawObject != null)
				{
					this.selectMode = SelectionMode.Move;
					// Selektionsprobleme lösen 
					if ((Control.ModifierKeys & Keys.Control) == 0 && !drawObject.Selected)
						drawArea.Document.Items.UnselectAll();
					drawObject.SetSelectedState(true);
					drawArea.Cursor = Cursors.SizeAll;
				}
			}

			// rubber band net rechteck setzen
			if (this.selectMode == SelectionMode.None)
			{
				// With Ctrl held, the existing selection is kept and the rubber band adds to it.
				if ((Control.ModifierKeys & Keys.Control) == 0)
				{
					// wenn kein Objekt geklickt wurde, dann Mode auf NET Selektion (gummibandsartige Multiselektion) stellen
					drawArea.Document.Items.UnselectAll();
				}
				this.selectMode = SelectionMode.NetSelection;
				drawArea.DrawNetRectangle = true;
			}

			// Both points start at the press position, so the first rubber band has zero size.
			this.lastPoint.X = e.X;
			this.lastPoint.Y = e.Y;
			this.startPoint.X = e.X;
			this.startPoint.Y = e.Y;

			// caputure Mouse
			drawArea.Capture = true;

			drawArea.NetRectangle = DrawRectangle.GetNormalizedRectangle(startPoint, lastPoint);
		}

		public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			// With no button held, only the cursor is updated, using the first item whose handle
			// (a result above 0) is under the pointer. Body hits do not change the cursor.
			if (e.Button == MouseButtons.None)
			{
				int nHandle;
				Cursor cursor = null;
				for (int i = 0; i < drawArea.Document.Items.Count; i++)
				{
					nHandle = drawArea.Document.Items[i].HitTest(pt, (float)drawArea.Zoom);
					if (0 < nHandle)
					{
						cursor = drawArea.Document.Items[i].GetHandleCursor(nHandle);
						break;
					}
				}
				if(cursor == null)
				{
					cursor = Cursors.Default;
				}
				drawArea.Cursor = cursor;
			}
			else
			{
				// wenn linke Maustaste gedrückt ist
				if (e.Button != MouseButtons.Left)
					return;

				// Delta since the previous event. lastPoint is updated right after, so each event
				// uses only its own movement.
				int x = e.X - this.lastPoint.X;
				int y = e.Y - this.lastPoint.Y;

				this.lastPoint.X = e.X;
				this.lastPoint.Y = e.Y;

				if (this.selectMode == SelectionMode.Size && this.resizedObjects != null)
				{
					Rectangle tempRect = new Rectangle();

					Rectangle changeRect = new Rectangle();
					pt.X = x;
					pt.Y = y;
					// Only Width and Height are used from here on, as the x and y delta.
					changeRect = new Rectangle(this.lastPoint.X, this.lastPoint.Y, x, y);

					// The same changeRect is clamped against each DrawRectangle in turn, so every
					// one can narrow the delta further. Objects of other types put no limit on it.
					for(int i=0; i< resizedObjects.Length; i++) 
					{
						if (resizedObjects[i].GetType() == typeof(DrawRectangle))
						{
							tempRect = ((DrawRectangle)resizedObjects[i]).Rect;
							switch (this.resizedObjectHandle)
							{
								case 1:					//左上
									ComputeWest(ref changeRect, tempRect);
									ComputeNorth(ref changeRect, tempRect, drawArea);
									continue;
								case 2:					//中上
									changeRect.Width = 0;
									ComputeNorth(ref changeRect, tempRect, drawArea);
									continue;
								case 3:					//右上
									ComputeEast(ref changeRect, tempRect);
									ComputeNorth(ref changeRect, tempRect, drawArea);
									continue;
								case 4:					//右中
									ComputeEast(ref changeRect, tempRect);
									changeRect.Height = 0;
									continue;
								case 5:					//右下
									ComputeEast(ref changeRect, tempRect);
									ComputeSouth(ref changeRect, tempRect, drawArea);
									continue;
								case 6:					//中下
									changeRect.Width = 0;
									ComputeSouth(ref changeRect, tempRect, drawArea);
									continue;
								case 7:					//左下
									ComputeWest(ref changeRect, tempRect);
									ComputeSouth(ref changeRect, tempRect, drawArea);
									continue;
								case 8:					//左中
									ComputeWest(ref changeRect, tempRect);
									changeRect.Height = 0;
									continue;
								default:
									continue;
							}
						}
					}

					// The final clamped delta is applied through the grabbed handle to every
					// object selected at the press.
					pt = new Point(changeRect.Width, changeRect.Height);
					for (int i = 0; i < this.resizedObjects.Length; i++)
					{
						this.resizedObjects[i].MoveHandleDelta(pt, this.resizedObjectHandle);
					}

					drawArea.Document.SetDirtyFlag(true);
					drawArea.Refresh();
				}
				if(this.selectMode == SelectionMode.Move)
				{

					int selectedObjects = drawArea.Document.Items.SelectionCount;

					//移動量の取得
					Point tmpTruePt = Common.ComputeTrueDelta(x, y, drawArea.Document.GetSelectedObjects(), drawArea.Document);


					//複数オブジェクトの移動
					for (int i = 0; i < selectedObjects; i++)
					{
						drawArea.Document.Items.GetSelectedObject(i).Move(tmpTruePt.X, tmpTruePt.Y);
					}

					drawArea.Cursor = Cursors.SizeAll;

					// The dirty flag is set only when the mouse actually moved.
					if (x != 0 || y != 0)
					{
						drawArea.Document.SetDirtyFlag(true);
					}
					drawArea.Refresh();
				}

				if (this.selectMode == SelectionMode.NetSelection)
				{
					// Normalizing lets a drag up or to the left still give a positive width and
					// height.
					drawArea.NetRectangle = DrawRectangle.GetNormalizedRectangle(startPoint, lastPoint);
					drawArea.Refresh();
				}
			}
		}

		/// <summary>
		/// Clamps the width delta for a right-edge drag. A shrink can go no further than
		/// -(X+Width). For example, X=100, Width=50 and delta -200 give -150. Otherwise the delta
		/// is kept between PICTURE_SIDE_MARGIN-X-Width and MAX_LEFT-X-Width, and then limited by
		/// MAX_WIDTH in either direction.
		/// </summary>
		private static void ComputeEast(ref Rectangle rectMoveTo, Rectangle rectObject)
		{
			if (rectMoveTo.Width < 0 && rectMoveTo.Width < -1 * rectObject.X - rectObject.Width)
			{
				rectMoveTo.Width = -1 * rectObject.X - rectObject.Width;
			}
			else
			{
				rectMoveTo.Width = rectMoveTo.Width < Common.PICTURE_SIDE_MARGIN - rectObject.X - rectObject.Width ? Common.PICTURE_SIDE_MARGIN - rectObject.X - rectObject.Width :
									Common.MAX_LEFT - rectObject.X - rectObject.Width < rectMoveTo.Width ? Common.MAX_LEFT - rectObject.X - rectObject.Width : rectMoveTo.Width;
			}
			if (rectMoveTo.Width < 0)
			{
                rectMoveTo.Width = rectMoveTo.Width < (-1 * rectObject.Width - Common.MAX_WIDTH) ? (-1 * rectObject.Width - Common.MAX_WIDTH) : rectMoveTo.Width;
			}
			else
			{
                rectMoveTo.Width = rectMoveTo.Width > Common.MAX_WIDTH - rectObject.Width ? Common.MAX_WIDTH - rectObject.Width : rectMoveTo.Width;
			}
		}

		/// <summary>
		/// Clamps the width delta for a left-edge drag. A positive delta is capped at MAX_LEFT-X,
		/// and other deltas are kept between PICTURE_SIDE_MARGIN-X and MAX_LEFT-X. The result is
		/// then bounded by MAX_WIDTH together with the current width.
		/// </summary>
		private static void ComputeWest(ref Rectangle rectMoveTo, Rectangle rectObject)
		{
			if (0 < rectMoveTo.Width && Common.MAX_LEFT - rectObject.X < rectMoveTo.Width)
			{
				rectMoveTo.Width = Common.MAX_LEFT - rectObject.X;
			}
			else
			{
				rectMoveTo.Width = rectMoveTo.Width < Common.PICTURE_SIDE_MARGIN - rectObject.X ? Common.PICTURE_SIDE_MARGIN - rectObject.X :
									Common.MAX_LEFT - rectObject.X < rectMoveTo.Width ? Common.MAX_LEFT - rectObject.X : rectMoveTo.Width;
			}
			if (0 < rectMoveTo.Width)
			{
                rectMoveTo.Width = Common.MAX_WIDTH + rectObject.Width < rectMoveTo.Width ? Common.MAX_WIDTH + rectObject.Width : rectMoveTo.Width;
			}
			else
			{
                rectMoveTo.Width = rectObject.Width - Common.MAX_WIDTH > rectMoveTo.Width ? rectObject.Width - Common.MAX_WIDTH : rectMoveTo.Width;
			}
		}

		/// <summary>
		/// Clamps the height delta for a top-edge drag, keeping the edge within 0 and the
		/// background picture height. For example, Y=30 and delta -50 give -30. This needs a
		/// background with a picture. The result is then bounded by MAX_HEIGHT.
		/// </summary>
		private static void ComputeNorth(ref Rectangle rectMoveTo, Rectangle rectObject, DrawArea drawArea)
		{
			if (0 < rectMoveTo.Height && drawArea.Document.BackGround.Picture.Height - rectObject.Y < rectMoveTo.Height)
			{
				rectMoveTo.Height = drawArea.Document.BackGround.Picture.Height - rectObject.Y;
			}
			else
			{
				rectMoveTo.Height = rectMoveTo.Height < -1 * rectObject.Y ? -1 * rectObject.Y :
									drawArea.Document.BackGround.Picture.Height - rectObject.Y < rectMoveTo.Height ? drawArea.Document.BackGround.Picture.Height - rectObject.Y : rectMoveTo.Height;
			}
			if (0 < rectMoveTo.Height)
			{
                rectMoveTo.Height = Common.MAX_HEIGHT + rectObject.Height < rectMoveTo.Height ? Common.MAX_HEIGHT + rectObject.Height : rectMoveTo.Height;
			}
			else
			{
                rectMoveTo.Height = rectObject.Height - Common.MAX_HEIGHT > rectMoveTo.Height ? rectObject.Height - Common.MAX_HEIGHT : rectMoveTo.Height;
			}
		}

		/// <summary>
		/// Clamps the height delta for a bottom-edge drag against -(Y+Height) and against the
		/// picture height less Y+Height. For example, a picture height of 1000 with Y=900 and
		/// Height=80 caps a delta of 35 at 20. The result is then bounded by MAX_HEIGHT.
		/// </summary>
		private static void ComputeSouth(ref Rectangle rectMoveTo, Rectangle rectObject, DrawArea drawArea)
		{
			if (rectMoveTo.Height < 0 && rectMoveTo.Height < -1 * rectObject.Y - rectObject.Height)
			{
				rectMoveTo.Height = -1 * rectObject.Y - rectObject.Height;
			}
			else
			{
				rectMoveTo.Height = rectMoveTo.Height < -1 * rectObject.Y - rectObject.Height ? -1 * rectObject.Y - rectObject.Height :
									drawArea.Document.BackGround.Picture.Height - rectObject.Y - rectObject.Height < rectMoveTo.Height ? drawArea.Document.BackGround.Picture.Height - rectObject.Y - rectObject.Height : rectMoveTo.Height;
			}
			if (rectMoveTo.Height < 0)
			{
                rectMoveTo.Height = rectMoveTo.Height < (-1 * rectObject.Height - Common.MAX_HEIGHT) ? (-1 * rectObject.Height - Common.MAX_HEIGHT) : rectMoveTo.Height;
			}
			else
			{
                rectMoveTo.Height = rectMoveTo.Height > Common.MAX_HEIGHT - rectObject.Height ? Common.MAX_HEIGHT - rectObject.Height : rectMoveTo.Height;
			}
		}

		public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
			// Selects the objects inside the rubber band and hides it.
			if (this.selectMode == SelectionMode.NetSelection)
			{
				// Objekte Selektieren, die innerhalb von rectSelection liegen
				drawArea.Document.Items.SelectInRectangle(drawArea.NetRectangle);
				this.selectMode = SelectionMode.None;
				drawArea.DrawNetRectangle = false;
			}

			// resizedObjects is filled on every press, so objects selected at the press are
			// normalized after moves and after resizes alike.
			if (this.resizedObjects != null)
			{
				for (int i = 0; i < this.resizedObjects.Length; i++)
				{
					// 正規化処理
					if (resizedObjects[i].GetType() == typeof(DrawRectangle))
					{
						// Frames with a template get the MIN_HAS_TEMPLATE minimums. Invalid frames
						// without a template get the MIN_NO_TEMPLATE minimums. The Math.Abs test
						// swaps in the minimum only when the magnitude is too small, so a width of
						// -5 becomes the minimum while -200 stays -200.
						if (((DrawRectangle)resizedObjects[i]).HasTemplate)
						{
							//最小値設定13
							if (((DrawRectangle)resizedObjects[i]).Rect.Width < Common.MIN_HAS_TEMPLATE_SASHIKOMI_WIDTH || ((DrawRectangle)resizedObjects[i]).Rect.Height < Common.MIN_HAS_TEMPLATE_SASHIKOMI_HEIGHT)
							{
								((DrawRectangle)resizedObjects[i]).Normalize(
									Math.Abs(((DrawRectangle)resizedObjects[i]).Rect.Width) < Common.MIN_HAS_TEMPLATE_SASHIKOMI_WIDTH ?
									Common.MIN_HAS_TEMPLATE_SASHIKOMI_WIDTH : ((DrawRectangle)resizedObjects[i]).Rect.Width,
									Math.Abs(((DrawRectangle)resizedObjects[i]).Rect.Height) < Common.MIN_HAS_TEMPLATE_SASHIKOMI_HEIGHT ?
									Common.MIN_HAS_TEMPLATE_SASHIKOMI_HEIGHT : ((DrawRectangle)resizedObjects[i]).Rect.Height);
							}
						}
						else if (!((DrawRectangle)resizedObjects[i]).IsValid)
						{
							//最小値を150X25に設定
							if (((DrawRectangle)resizedObjects[i]).Rect.Width < Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH || ((DrawRectangle)resizedObjects[i]).Rect.Height < Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT)
							{
								((DrawRectangle)resizedObjects[i]).Normalize(
									Math.Abs(((DrawRectangle)resizedObjects[i]).Rect.Width) < Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH ? Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH : ((DrawRectangle)resizedObjects[i]).Rect.Width,
									Math.Abs(((DrawRectangle)resizedObjects[i]).Rect.Height) < Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT ? Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT : ((DrawRectangle)resizedObjects[i]).Rect.Height);
							}
						}
						else
						{
							// Frames without a template that are still valid only get the plain
							// Normalize.
							resizedObjects[i].Normalize();
						}
					}
					else
					{
						resizedObjects[i].Normalize();
					}
				}
				// Cleared so that a later move without a new press skips resizing.
				this.resizedObjects = null;
			}

			// Releases the capture taken in OnMouseDown.
			drawArea.Capture = false;
			drawArea.Refresh();
		}

		public override void OnDoubleClick(DrawArea drawArea, EventArgs e)
		{
			// The event args are cast to MouseEventArgs, so this cast throws if any other
			// EventArgs type is passed in.
			Common.ShowEditor(drawArea, (MouseEventArgs)e);
		}
	}
}
