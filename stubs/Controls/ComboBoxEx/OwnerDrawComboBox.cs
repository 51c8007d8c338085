// ComboBoxEx.OwnerDrawComboBox（絵付きの項目を描くコンボボックス）の代わり。
// 項目 i は ImageItems[i] の絵、BlankPixcels 分の隙間、項目の文字列の順に描く。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ComboBoxEx
{
    public class OwnerDrawComboBox : ComboBox
    {
        private int _blankPixcels;
        private List<Image> _imageItems;

        public OwnerDrawComboBox()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>絵と文字列の間の隙間（ピクセル）</summary>
        public int BlankPixcels
        {
            get { return _blankPixcels; }
            set { _blankPixcels = value; Invalidate(); }
        }

        /// <summary>項目ごとの絵（添字が項目の番号）。null や足りない分は絵無しで描く。</summary>
        public List<Image> ImageItems
        {
            get { return _imageItems; }
            set { _imageItems = value; Invalidate(); }
        }

        private Image imageAt(int index)
        {
            if (_imageItems == null || index < 0 || _imageItems.Count <= index)
            {
                return null;
            }
            return _imageItems[index];
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            if (0 <= e.Index && e.Index < Items.Count)
            {
                Image img = imageAt(e.Index);
                Size sz = TextRenderer.MeasureText(GetItemText(Items[e.Index]), Font);
                e.ItemHeight = Math.Max(img == null ? 0 : img.Height, sz.Height);
                e.ItemWidth = (img == null ? 0 : img.Width) + _blankPixcels + sz.Width;
            }
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (0 <= e.Index && e.Index < Items.Count)
            {
                Image img = imageAt(e.Index);
                int x = e.Bounds.X;
                if (img != null)
                {
                    e.Graphics.DrawImage(img, x, e.Bounds.Y + (e.Bounds.Height - img.Height) / 2, img.Width, img.Height);
                    x += img.Width;
                }
                x += _blankPixcels;
                Rectangle rc = new Rectangle(x, e.Bounds.Y, Math.Max(0, e.Bounds.Right - x), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, rc, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
