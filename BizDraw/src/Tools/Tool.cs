/*
 * Base for canvas tools: every handler is an empty virtual, so a subclass overrides only the
 * events it needs, and DrawArea calls them only when a document and background exist.
 */
using System;
using System.Windows.Forms;
using BizDraw.Controls;

namespace BizDraw.Tools
{
	/// <summary>
	/// DrawArea のマウス操作を受け取るツールの基底クラスです。
	/// 座標はドキュメント上の座標（ズーム前）で渡されます。
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class Tool
	{
		public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
		{
		}

		public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
		{
		}

		public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
		{
		}

		public virtual void OnDoubleClick(DrawArea drawArea, EventArgs e)
		{
		}
	}
}
