/*
 * Describes a length unit by its name and its scale in inches per unit; each static property
 * returns a fresh value.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace BizDraw.Core
{
	[ComVisible(false)]
	public struct MeasureUnit
	{
		private string _name;
		private double _Scale;

		private MeasureUnit(string name, double scale)
		{
			this._name = name;
			this._Scale = scale;
		}

		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}
		public double Scale
		{
			get { return _Scale; }
			private set { _Scale = value; }
		}

		/// <summary>
		/// 25.4 mm times this scale gives about 1 inch, and cm is ten times the mm scale.
		/// </summary>
		public static MeasureUnit mm { get { return new MeasureUnit("mm", 0.03937007933143675); } }
		public static MeasureUnit cm { get { return new MeasureUnit("cm", 0.39370079331436747); } }
		/// <summary>
		/// px uses its own scale, so check a unit's scale against the others before mixing units.
		/// </summary>
		public static MeasureUnit Inch { get { return new MeasureUnit("Inch", 1); } }
		/// <summary>
		/// px carries the same scale of 1 as Inch.
		/// </summary>
		public static MeasureUnit px { get { return new MeasureUnit("px", 1); } }
	}
}
