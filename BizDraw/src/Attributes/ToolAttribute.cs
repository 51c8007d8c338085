/*
 * Attribute for tool classes: the constructor stores a name and an image resource, and Order is a
 * settable rank, as ToolRectangle sets with Order = 1.
 */
using System;

namespace BizDraw.Attributes
{
	/// <summary>
	/// ツールの名前・アイコン・並び順を表す属性です
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class ToolAttribute : Attribute
	{
		private string name;
		private string imageResource;
		private int order;

		public ToolAttribute(string name, string imageResource)
		{
			this.name = name;
			this.imageResource = imageResource;
		}

		public int Order
		{
			get { return order; }
			set { order = value; }
		}
	}
}
