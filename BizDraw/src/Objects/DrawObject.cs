/*
 * Abstract base for objects drawn on a GraphicsList. It holds color, pen width, selection and cut
 * state, and gives default drawing, hit-testing, handle and move members that subclasses override.
 * Selection changes go through SetSelectedState, which raises SelectChanged. Cut state makes
 * MyColor report gray. Handle rectangles come from GetHandle and the current view scale, so a
 * subclass that overrides GetHandle and HandleCount gets tracker drawing from the base. Initialize
 * copies the shared last-used color and pen width into a new instance.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BizDraw.Objects.Editors;

namespace BizDraw.Objects
{
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class DrawObject : ICloneable
	{
		#region Events

		/// <summary>
		/// The explicit accessors keep handlers in the private field that OnSelectChanged invokes;
		/// Delegate.Remove yields null once the last handler is gone.
		/// </summary>
		public event EventHandler SelectChanged
		{
			add{ selectChanged = (EventHandler)Delegate.Combine(selectChanged, value); }
			remove{ selectChanged = (EventHandler)Delegate.Remove(selectChanged, value); }
		}
		
		/// <summary>
		/// Does nothing when no handler is attached; the sender is passed through as given.
		/// </summary>
		protected void OnSelectChanged(object sender, EventArgs e)
		{
			if(selectChanged != null)
				selectChanged( sender, e);
		}

		#endregion

		#region Variables
		private Color color = Color.Blue;

		private bool cut = false;
		// this var is an internal mechanism for setting hierarchy from parent -> element
		internal GraphicsList Parent = null;

		private bool selected;

		private EventHandler selectChanged;
		private int penWidth;

		/// <summary>
		/// Shared by every instance; Initialize reads these as defaults for new objects.
		/// </summary>
		[NonSerialized]
		private static Color lastUsedColor = Color.Blue;
		[NonSerialized]
		private static int lastUsedPenWidth = 1;
		#endregion

		#region Edit Form Support

		public virtual IDrawObjectEditor GetEditor()
		{
			return null;
		}

		#endregion

		#region Wics specific

		public bool Selected
		{
			get { return selected; }
		}

		/// <summary>
		/// The check compares exact types, so for a DrawBackground neither the flag changes nor the
		/// event fires.
		/// </summary>
		public void SetSelectedState( bool value)
		{
			// なぜか背景が選択されて表示される場合がある為背景の場合は選択されている状態にしない
			if(this.GetType() != typeof(DrawBackground))
			{
				selected = value;

				OnSelectChanged( this, EventArgs.Empty);
			}
		}

		#endregion

		#region Color / Pen Setting and Serialisation Management
		public Color MyColor
		{
			get
			{
				// While cut, the getter reports gray whatever is stored; the setter still updates
				// the stored color, which shows again once cut is cleared.
				if(cut)
				{
					return Color.Gray;
				}
				else
				{
					return color;
				}
			}

			set{ color = value; }
		}

		public int PenWidth
		{
			get{ return penWidth; }

			set{ penWidth = value; }
		}
		#endregion

		#region Properties

		public virtual int HandleCount
		{
			get{ return 0; }
		}
		#region LastUsedColor
		public static Color LastUsedColor
		{
			get{ return lastUsedColor; }
			protected set{ lastUsedColor = value; }
		}
		#endregion

		#region LastUsedPenWidth
		public static int LastUsedPenWidth
		{
			get{ return lastUsedPenWidth; }
			protected set{ lastUsedPenWidth = value; }
		}
		#endregion
		
		#region Cutting Status
		
		public bool Cut
		{
			get{ return cut; }
		}

		public void SetCutState( bool value)
		{
			cut = value;
		}
		#endregion

		#endregion

		#region Drawing Handles

		public virtual void Draw( Graphics g)
		{
		}

		public virtual Point GetHandle( int handleNumber)
		{
			return new Point( 0, 0);
		}

		public virtual Rectangle GetHandleRectangle( int handleNumber)
		{
			return GetHandleRectangle( handleNumber, 1.0f);
		}
		
		/// <summary>
		/// Size is 7 divided by the view scale, bumped to even and floored at 4, then centered on
		/// the handle point: scale 1 gives 7, then 8; scale 2 gives 3, then 4; scale 0.5 gives 14.
		/// </summary>
		public virtual Rectangle GetHandleRectangle( int handleNumber, float prevRatio)
		{
			Point point = GetHandle( handleNumber);

			int handleSize = (int)(7 / prevRatio);
			handleSize = handleSize % 2 == 1 ? handleSize + 1 : handleSize;
			handleSize = handleSize < 4 ? 4 : handleSize;
			return new Rectangle( point.X - handleSize / 2, 
				point.Y - handleSize / 2, handleSize, handleSize);
		}

		/// <summary>
		/// Element 0 of the graphics transform is the horizontal scale, which keeps handles about
		/// the same size on screen at any zoom.
		/// </summary>
		public virtual void DrawTracker( Graphics g)
		{
			if( !Selected)
				return;

			SolidBrush brush = new SolidBrush( Color.Red);

			for( int i = 1; i <= HandleCount; i ++)
			{
				using( Matrix transform = g.Transform)
					g.FillRectangle( brush, GetHandleRectangle( i, transform.Elements[0]));
			}

			brush.Dispose();
		}
		#endregion

		#region Hit Testing
		// return -1 if nothing, 0 if hit anywhere, 1 - 8 if on a handle
		public virtual int HitTest( Point point)
		{
			return -1;
		}

		public virtual int HitTest( Point point, float prevRatio)
		{
			return -1;
		}

		protected virtual bool PointInObject( Point point)
		{
			return false;
		}

		public virtual Cursor GetHandleCursor( int handleNumber)
		{
			return Cursors.Default;
		}

		// returns true if rect intersects object
		public virtual bool IntersectsWith( Rectangle rectangle)
		{
			return false;
		}
		#endregion

		#region Support Routines
		
		public virtual void Move( int deltaX, int deltaY)
		{
			
		}

		public virtual void MoveHandleTo( Point point, int handleNumber)
		{

		}

		public virtual void MoveHandleDelta( Point point, int handleNumber)
		{

		}

		public virtual void Dump()
		{
			Trace.WriteLine( "");
			Trace.WriteLine( this.GetType().Name);
			Trace.WriteLine( "Selected = " + selected.ToString( System.Globalization.CultureInfo.InvariantCulture));
		}

		public virtual void Normalize()
		{
		}
		#endregion

		/// <summary>
		/// Constructors call this so a new object starts with the last color and pen width set
		/// through the protected static setters.
		/// </summary>
		protected void Initialize()
		{
			color = lastUsedColor;
			penWidth = LastUsedPenWidth;
		}

		#region ICloneable Members

		/// <summary>
		/// MemberwiseClone is shallow, so reference fields such as Parent and the event handlers
		/// are shared with the copy.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
