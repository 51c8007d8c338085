// Stand-in for C1.Win.C1Ribbon (ComponentOne Ribbon): internal panels that lay out the WinForms
// views of ribbon items in rows, in a column, or in ribbon-group columns of three. Not public.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>
    /// 並べ方
    /// </summary>
    internal enum ItemLayout
    {
        /// <summary>横一列（ツールバー、ステータスバー、タブ見出し）</summary>
        Row,
        /// <summary>縦一列（アプリケーションメニューの一覧）</summary>
        Column,
        /// <summary>3段の列（リボングループ）</summary>
        Columns,
    }

    /// <summary>
    /// 項目のビューを並べるパネル
    /// </summary>
    internal class ItemPanel : Panel
    {
        public const int RowHeight = 24;
        public const int ContentHeight = RowHeight * 3;
        const int Pad = 2;
        const int Gap = 2;
        const int CaptionHeight = 16;

        readonly ItemLayout layout;
        readonly Dictionary<Control, RibbonItem> entries = new Dictionary<Control, RibbonItem>();
        readonly List<Control> order = new List<Control>();
        bool arranging;

        /// <summary>true なら自分の大きさを内容に合わせる</summary>
        public bool FitSelf = true;
        /// <summary>大きいボタン（LargeImage）を許すかどうか</summary>
        public bool AllowLarge;
        /// <summary>最小の幅</summary>
        public int MinWidth;
        /// <summary>true なら行の中で上に寄せる（既定は上下中央）</summary>
        public bool TopAlign;
        /// <summary>グループ名（Columns のとき下に表示）</summary>
        public string Caption;
        /// <summary>子ビューが追加されたときの処理</summary>
        public Action<Control> ChildAdded;

        public ItemPanel(ItemLayout layout)
        {
            this.layout = layout;
            this.Size = new Size(0, 0);
        }

        /// <summary>
        /// 項目のビューを作って追加する。
        /// </summary>
        public void AddItem(RibbonItem item)
        {
            Control v = item.MakeView(AllowLarge);
            if (v == null) return;
            entries[v] = item;
            order.Add(v);
            Controls.Add(v);
            if (ChildAdded != null) ChildAdded(v);
        }

        /// <summary>
        /// 項目のビューをすべて外す。
        /// </summary>
        public void ClearItems()
        {
            foreach (Control v in order)
            {
                RibbonItem item = entries[v];
                Controls.Remove(v);
                item.ReleaseView(v);
            }
            order.Clear();
            entries.Clear();
        }

        /// <summary>
        /// コレクションの内容でビューを作り直す。
        /// </summary>
        public void Fill(RibbonItemCollection items)
        {
            SuspendLayout();
            ClearItems();
            for (int i = 0; i < items.Count; i++) AddItem(items[i]);
            ResumeLayout(false);
            Relayout();
        }

        /// <summary>
        /// 並べ直して、親にも知らせる。
        /// </summary>
        public void Relayout()
        {
            PerformLayout();
            if (Parent != null) Parent.PerformLayout();
        }

        bool Shown(Control c)
        {
            RibbonItem item;
            if (entries.TryGetValue(c, out item)) return item.ViewShown;
            if (c is Label && string.IsNullOrEmpty(c.Text)) return false;
            return true;
        }

        static Size Pref(Control c)
        {
            if (c is ItemPanel) return c.GetPreferredSize(Size.Empty);
            // 大きさを内容で決めるのはボタン類とラベルだけ（入力欄などは設定した大きさ）
            if (c.AutoSize && (c is ButtonBase || c is Label))
            {
                Size s = c.GetPreferredSize(Size.Empty);
                return new Size(Math.Max(s.Width, c.MinimumSize.Width), Math.Max(s.Height, c.MinimumSize.Height));
            }
            // ラベルは文字が切れない高さにする
            if (c is Label) return new Size(c.Width, Math.Max(c.Height, ((Label)c).PreferredHeight));
            return c.Size;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return Arrange(false);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (arranging) return;
            arranging = true;
            try
            {
                Size s = Arrange(true);
                // 縦一列の中では幅は親が決める
                ItemPanel p = Parent as ItemPanel;
                if (p != null && p.layout == ItemLayout.Column) s.Width = ClientSize.Width;
                // 枠線の分を足す
                s += Size - ClientSize;
                if (FitSelf && Size != s)
                {
                    Size = s;
                    if (Parent != null) Parent.PerformLayout();
                }
            }
            finally
            {
                arranging = false;
            }
        }

        Size Arrange(bool apply)
        {
            List<Control> shown = new List<Control>();
            List<Size> sizes = new List<Size>();
            // 項目以外の子（複合ビューの部品）も Controls の順で並べる
            foreach (Control c in Controls)
            {
                bool visible = Shown(c);
                if (apply && c.Visible != visible) c.Visible = visible;
                if (!visible) continue;
                shown.Add(c);
                sizes.Add(Pref(c));
            }

            switch (layout)
            {
                case ItemLayout.Row:
                    return ArrangeRow(shown, sizes, apply);
                case ItemLayout.Column:
                    return ArrangeColumn(shown, sizes, apply);
                default:
                    return ArrangeColumns(shown, sizes, apply);
            }
        }

        Size ArrangeRow(List<Control> shown, List<Size> sizes, bool apply)
        {
            if (shown.Count == 1 && shown[0] is SeparatorLine)
            {
                // 区切り線だけの行（一覧の区切り）は横線にする
                if (apply) shown[0].Bounds = new Rectangle(Pad, Pad + 2, Math.Max(1, ClientSize.Width - Pad * 2), 2);
                return new Size(Math.Max(MinWidth, Pad * 2 + 1), Pad * 2 + 6);
            }
            int h = 0;
            for (int i = 0; i < shown.Count; i++)
                if (!(shown[i] is SeparatorLine)) h = Math.Max(h, sizes[i].Height);
            if (h == 0 && 0 < shown.Count) h = RowHeight - 4;
            if (!FitSelf) h = Math.Max(h, ClientSize.Height - Pad * 2);

            int x = Pad;
            for (int i = 0; i < shown.Count; i++)
            {
                Size s = shown[i] is SeparatorLine ? new Size(2, Math.Min(h, RowHeight - 4)) : sizes[i];
                int y = TopAlign ? Pad : Pad + (h - s.Height) / 2;
                if (apply) shown[i].Bounds = new Rectangle(x + AutoScrollPosition.X, y + AutoScrollPosition.Y, s.Width, s.Height);
                x += s.Width + Gap;
            }
            if (shown.Count == 0) return new Size(0, 0);
            return new Size(Math.Max(x - Gap + Pad, MinWidth), h + Pad * 2);
        }

        Size ArrangeColumn(List<Control> shown, List<Size> sizes, bool apply)
        {
            int w = MinWidth - Pad * 2;
            for (int i = 0; i < shown.Count; i++)
                if (!(shown[i] is SeparatorLine)) w = Math.Max(w, sizes[i].Width);
            // 幅が親で決まるときは、その幅いっぱいに並べる
            ItemPanel p = Parent as ItemPanel;
            if (!FitSelf || (p != null && p.layout == ItemLayout.Column)) w = Math.Max(w, ClientSize.Width - Pad * 2);

            int y = Pad;
            for (int i = 0; i < shown.Count; i++)
            {
                int ch = shown[i] is SeparatorLine ? 2 : sizes[i].Height;
                if (apply) shown[i].Bounds = new Rectangle(Pad, y, w, ch);
                y += ch + Gap;
            }
            if (shown.Count == 0) return new Size(Math.Max(0, MinWidth), 0);
            return new Size(w + Pad * 2, y - Gap + Pad);
        }

        Size ArrangeColumns(List<Control> shown, List<Size> sizes, bool apply)
        {
            int x = Pad, y = Pad, colW = 0;
            int bottom = Pad + ContentHeight;
            for (int i = 0; i < shown.Count; i++)
            {
                Size s = sizes[i];
                bool tall = shown[i] is SeparatorLine || RowHeight * 2 < s.Height;
                if (tall)
                {
                    // 大きいボタンと区切り線は1列を占める
                    if (0 < colW) { x += colW + Gap; colW = 0; }
                    int w = shown[i] is SeparatorLine ? 2 : s.Width;
                    if (apply) shown[i].Bounds = new Rectangle(x, Pad, w, ContentHeight);
                    x += w + Gap;
                    y = Pad;
                    continue;
                }
                if (0 < colW && bottom < y + s.Height)
                {
                    x += colW + Gap;
                    y = Pad;
                    colW = 0;
                }
                if (apply) shown[i].Bounds = new Rectangle(x, y, s.Width, s.Height);
                y += s.Height + Gap;
                colW = Math.Max(colW, s.Width);
            }
            int width = (0 < colW ? x + colW : x - Gap) + Pad;
            if (!string.IsNullOrEmpty(Caption))
                width = Math.Max(width, TextRenderer.MeasureText(Caption, Font).Width + 8);
            return new Size(Math.Max(width, MinWidth) + 1, ContentHeight + Pad * 2 + CaptionHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (layout != ItemLayout.Columns) return;
            // グループ名と右端の区切り線
            Rectangle caption = new Rectangle(0, Height - CaptionHeight, Width - 1, CaptionHeight);
            TextRenderer.DrawText(e.Graphics, Caption ?? "", Font, caption,
                Enabled ? SystemColors.ControlText : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            e.Graphics.DrawLine(SystemPens.ControlDark, Width - 1, 2, Width - 1, Height - 3);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }
    }

    /// <summary>
    /// 区切り線（縦長なら縦線、横長なら横線）
    /// </summary>
    internal class SeparatorLine : Control
    {
        public SeparatorLine()
        {
            SetStyle(ControlStyles.Selectable, false);
            Size = new Size(2, RowHeightForSeparator);
        }

        const int RowHeightForSeparator = ItemPanel.RowHeight - 4;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width < Height)
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, 0, Height - 1);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 1, 0, 1, Height - 1);
            }
            else
            {
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width - 1, 0);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width - 1, 1);
            }
        }
    }

    /// <summary>
    /// フォーカスを取らないボタン（リボンのボタンは編集中のコントロールからフォーカスを奪わない）
    /// </summary>
    internal class ButtonView : Button
    {
        public ButtonView()
        {
            SetStyle(ControlStyles.Selectable, false);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            MinimumSize = new Size(22, 22);
        }
    }

    /// <summary>
    /// フォーカスを取らないチェックボックス（トグルボタンとチェックボックス用）
    /// </summary>
    internal class CheckView : CheckBox
    {
        public CheckView(bool button)
        {
            SetStyle(ControlStyles.Selectable, false);
            AutoCheck = false;
            AutoSize = true;
            if (button)
            {
                Appearance = Appearance.Button;
                TextAlign = ContentAlignment.MiddleCenter;
                MinimumSize = new Size(22, 22);
            }
        }

        /// <summary>
        /// 押された状態を背景色でも分かるようにする。
        /// </summary>
        public static void ShowPressed(CheckBox c)
        {
            c.BackColor = c.Checked ? SystemColors.ControlLightLight : SystemColors.Control;
        }
    }
}
