/*
 * A rectangle drawing object that paints a bitmap stretched over its Rect after the base class has
 * drawn. The image comes either from PicturePath, which loads a detached copy from disk, or from
 * deserialization, which restores both the image and its path.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BizDraw.Core;
using BizDraw.Objects.Editors;

namespace BizDraw.Objects
{
	[Serializable]
	[ComVisible(false)]
	public class DrawImage : DrawRectangle, ISerializable
	{
		private System.Drawing.Image picture;
		private string picturePath;

		public string PicturePath
		{
			get { return this.picturePath; }
			set
			{
				this.picturePath = value;
				// Opened for reading only; a copy is kept, because a bitmap needs its stream while it lives.
				using (System.IO.FileStream fs = new System.IO.FileStream(value, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				using (Bitmap bitmap = new Bitmap(fs))
				{
					this.Picture = new Bitmap(bitmap);
				}
			}
		}

		public System.Drawing.Image Picture
		{
			get { return picture; }
			set { picture = value; }
		}

		public DrawImage()
			: base()
		{
		}

		public DrawImage(int x, int y, int width, int height)
			: base(x, y, width, height)
		{
		}

		public override IDrawObjectEditor GetEditor()
		{
			return null;
		}
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			if (this.picture != null)
			{
				// This runs after base.Draw, so the image sits over whatever the base paints and
				// is scaled to fit Rect.
				g.DrawImage(this.picture, this.Rect);
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Picture", this.Picture);
			info.AddValue("PicturePath", this.PicturePath);

		}


		public DrawImage(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.Picture = (Image)info.GetValue("Picture", typeof(Image));
			// The field is set directly so that the PicturePath setter does not reopen the file;
			// the image comes from the serialized data instead.
			this.picturePath = info.GetString("PicturePath");
		}
	}
}
