// Stand-in for C1.Win.C1Ribbon (ComponentOne Ribbon): the concrete ribbon items (buttons, toggles,
// check boxes, combo and edit boxes, labels, separators, menus, tool bars, groups, tabs, ...).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>
    /// ボタン
    /// </summary>
    public class RibbonButton : RibbonItem
    {
        string shortcutKeyDisplayString;

        public Keys ShortcutKeys { get; set; }

        public string ShortcutKeyDisplayString
        {
            get { return shortcutKeyDisplayString; }
            set { shortcutKeyDisplayString = value; UpdateViews(); }
        }

        internal override Control CreateView(bool large)
        {
            ButtonView b = new ButtonView();
            b.Tag = large;
            b.Click += (s, e) => OnViewClick(b);
            return b;
        }

        internal override void ApplyState(Control v)
        {
            ApplyButtonFace((ButtonBase)v, (bool)v.Tag);
            base.ApplyState(v);
        }

        internal override ToolStripItem MakeMenuItem()
        {
            ToolStripMenuItem mi = MakePlainMenuItem();
            mi.ShortcutKeyDisplayString = shortcutKeyDisplayString;
            return mi;
        }
    }

    /// <summary>
    /// トグルボタン。クリックで Pressed を反転してから Click を発生させる。
    /// 同じ ToggleGroupName のボタン、または同じ RibbonToggleGroup のボタンとは排他になる。
    /// </summary>
    public class RibbonToggleButton : RibbonItem
    {
        bool pressed;

        public RibbonToggleButton()
        {
            CanDepress = true;
        }

        public bool Pressed
        {
            get { return pressed; }
            set
            {
                if (pressed == value) return;
                pressed = value;
                if (value) ReleaseOthers();
                UpdateViews();
                if (PressedChanged != null) PressedChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler PressedChanged;

        /// <summary>false なら押された状態のボタンをクリックしても戻らない</summary>
        public bool CanDepress { get; set; }

        public string ToggleGroupName { get; set; }

        public bool AllowSelection { get; set; }

        public Keys ShortcutKeys { get; set; }

        public string ShortcutKeyDisplayString { get; set; }

        void ReleaseOthers()
        {
            foreach (RibbonItemCollection list in containers.ToArray())
            {
                bool group = list.Owner is RibbonToggleGroup;
                for (int i = 0; i < list.Count; i++)
                {
                    RibbonToggleButton other = list[i] as RibbonToggleButton;
                    if (other == null || other == this) continue;
                    if (group || (!string.IsNullOrEmpty(ToggleGroupName) && other.ToggleGroupName == ToggleGroupName))
                        other.Pressed = false;
                }
            }
        }

        internal override Control CreateView(bool large)
        {
            CheckView c = new CheckView(true);
            c.Tag = large;
            c.Click += (s, e) => OnViewClick(c);
            return c;
        }

        internal override void ApplyState(Control v)
        {
            CheckView c = (CheckView)v;
            ApplyButtonFace(c, (bool)v.Tag);
            c.Checked = pressed;
            CheckView.ShowPressed(c);
            base.ApplyState(v);
        }

        internal override void OnViewClick(Control v)
        {
            if (!pressed || CanDepress) Pressed = !pressed;
            RaiseClick();
        }

        internal override ToolStripItem MakeMenuItem()
        {
            ToolStripMenuItem mi = MakePlainMenuItem();
            mi.Checked = pressed;
            mi.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
            return mi;
        }
    }

    /// <summary>
    /// 排他のトグルボタンをまとめるグループ
    /// </summary>
    public class RibbonToggleGroup : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonToggleGroup()
        {
            items = new RibbonItemCollection(this, () => RefillViews(this, items));
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Row);
            p.Fill(items);
            return p;
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { items };
        }

        internal static void RefillViews(RibbonItem owner, RibbonItemCollection items)
        {
            foreach (Control v in owner.views.ToArray())
            {
                ItemPanel p = v as ItemPanel;
                if (p != null && !p.IsDisposed) p.Fill(items);
            }
        }
    }

    /// <summary>
    /// チェックボックス
    /// </summary>
    public class RibbonCheckBox : RibbonItem
    {
        bool isChecked;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                UpdateViews();
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;

        internal override Control CreateView(bool large)
        {
            CheckView c = new CheckView(false);
            c.Click += (s, e) => OnViewClick(c);
            return c;
        }

        internal override void ApplyState(Control v)
        {
            CheckView c = (CheckView)v;
            c.Text = Text ?? "";
            c.Checked = isChecked;
            base.ApplyState(v);
        }

        internal override void OnViewClick(Control v)
        {
            Checked = !isChecked;
            RaiseClick();
        }
    }

    /// <summary>
    /// ラベル付きの入力欄のビュー（コンボボックスとエディットボックス）
    /// </summary>
    internal class FieldView : ItemPanel
    {
        public readonly Label Prompt = new Label();
        public readonly Control Field;
        public bool Updating;
        public bool Dirty;

        public FieldView(Control field)
            : base(ItemLayout.Row)
        {
            Prompt.AutoSize = true;
            Prompt.TextAlign = ContentAlignment.MiddleLeft;
            Field = field;
            Controls.Add(Prompt);
            Controls.Add(field);
        }
    }

    /// <summary>
    /// コンボボックス。Items は文字列から作った RibbonButton などの一覧。
    /// SelectedIndex がコードから変わったときも SelectedIndexChanged を発生させる。
    /// </summary>
    public class RibbonComboBox : RibbonItem
    {
        readonly RibbonItemCollection items;
        readonly TextBox textBox = new TextBox();
        int selectedIndex = -1;
        string label;
        int maxLength;
        int textAreaWidth = 60;

        public RibbonComboBox()
        {
            items = new RibbonItemCollection(this, OnItemsChanged);
            textBox.ReadOnlyChanged += (s, e) => UpdateViews();
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        /// <summary>入力欄。ReadOnly を true にすると文字を入力できない</summary>
        public TextBox TextBox
        {
            get { return textBox; }
        }

        public override string Text
        {
            get { return base.Text ?? ""; }
            set { base.Text = value; }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || items.Count <= value) throw new ArgumentOutOfRangeException("value");
                SetSelectedIndex(value);
            }
        }

        public RibbonItem SelectedItem
        {
            get { return 0 <= selectedIndex ? items[selectedIndex] : null; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; UpdateViews(); }
        }

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; UpdateViews(); }
        }

        public int TextAreaWidth
        {
            get { return textAreaWidth; }
            set { textAreaWidth = value; UpdateViews(); }
        }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler ChangeCommitted;

        public event KeyPressEventHandler KeyPress;

        void SetSelectedIndex(int value)
        {
            if (selectedIndex == value) return;
            selectedIndex = value;
            base.Text = 0 <= value ? items[value].Text : "";
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }

        internal void OnItemsChanged()
        {
            foreach (Control v in views.ToArray())
            {
                FieldView f = (FieldView)v;
                ComboBox box = (ComboBox)f.Field;
                f.Updating = true;
                box.Items.Clear();
                for (int i = 0; i < items.Count; i++) box.Items.Add(items[i].Text ?? "");
                f.Updating = false;
            }
            // 選択していた項目がなくなったら選択を外す
            if (items.Count <= selectedIndex) SetSelectedIndex(-1);
            UpdateViews();
        }

        internal override Control CreateView(bool large)
        {
            ComboBox box = new ComboBox();
            box.DropDownStyle = ComboBoxStyle.DropDown;
            FieldView f = new FieldView(box);
            for (int i = 0; i < items.Count; i++) box.Items.Add(items[i].Text ?? "");

            box.SelectedIndexChanged += (s, e) =>
            {
                if (f.Updating) return;
                int i = box.SelectedIndex;
                // 表示中の文字が選択項目と違えば（Text をコードで変えた後）、同じ項目を選び直しても変更とする
                if (0 <= i && i == selectedIndex && Text != items[i].Text) selectedIndex = -1;
                SetSelectedIndex(i);
                UpdateViews();
            };
            box.SelectionChangeCommitted += (s, e) =>
            {
                if (f.Updating) return;
                SetSelectedIndex(box.SelectedIndex);
                UpdateViews();
                f.Dirty = false;
                if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
            };
            box.TextChanged += (s, e) =>
            {
                if (f.Updating) return;
                StoreText(box.Text);
                f.Dirty = true;
            };
            box.KeyPress += (s, e) =>
            {
                if (KeyPress != null) KeyPress(this, e);
                if (textBox.ReadOnly) e.Handled = true;
            };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    Commit(f);
                    e.Handled = true;
                }
                else if (textBox.ReadOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
                {
                    e.Handled = true;
                }
            };
            box.Leave += (s, e) => Commit(f);
            return f;
        }

        void Commit(FieldView f)
        {
            if (!f.Dirty) return;
            f.Dirty = false;
            if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
        }

        internal override void ApplyState(Control v)
        {
            FieldView f = (FieldView)v;
            ComboBox box = (ComboBox)f.Field;
            f.Updating = true;
            f.Prompt.Text = label ?? "";
            box.Width = textAreaWidth + 20;
            box.MaxLength = maxLength;
            if (box.SelectedIndex != selectedIndex && selectedIndex < box.Items.Count) box.SelectedIndex = selectedIndex;
            if (box.Text != Text) box.Text = Text;
            f.Updating = false;
            base.ApplyState(v);
        }
    }

    /// <summary>
    /// エディットボックス。Enter キーまたは編集後にフォーカスが離れたとき ChangeCommitted を発生させる。
    /// </summary>
    public class RibbonEditBox : RibbonItem
    {
        string label;
        int maxLength = 32767;
        int textAreaWidth = 60;

        public override string Text
        {
            get { return base.Text ?? ""; }
            set { base.Text = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; UpdateViews(); }
        }

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; UpdateViews(); }
        }

        public int TextAreaWidth
        {
            get { return textAreaWidth; }
            set { textAreaWidth = value; UpdateViews(); }
        }

        public event EventHandler ChangeCommitted;

        public event EventHandler GotFocus;

        internal override Control CreateView(bool large)
        {
            TextBox box = new TextBox();
            FieldView f = new FieldView(box);
            box.GotFocus += (s, e) =>
            {
                if (GotFocus != null) GotFocus(this, EventArgs.Empty);
            };
            box.TextChanged += (s, e) =>
            {
                if (f.Updating) return;
                StoreText(box.Text);
                f.Dirty = true;
            };
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    f.Dirty = false;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
                }
            };
            box.Leave += (s, e) =>
            {
                if (!f.Dirty) return;
                f.Dirty = false;
                if (ChangeCommitted != null) ChangeCommitted(this, EventArgs.Empty);
            };
            return f;
        }

        internal override void ApplyState(Control v)
        {
            FieldView f = (FieldView)v;
            TextBox box = (TextBox)f.Field;
            f.Updating = true;
            f.Prompt.Text = label ?? "";
            box.Width = textAreaWidth;
            box.MaxLength = maxLength;
            if (box.Text != Text) box.Text = Text;
            f.Updating = false;
            base.ApplyState(v);
        }
    }

    /// <summary>
    /// ラベル
    /// </summary>
    public class RibbonLabel : RibbonItem
    {
        public RibbonLabel()
        {
        }

        public RibbonLabel(string text)
        {
            Text = text;
        }

        internal override Control CreateView(bool large)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.TextAlign = ContentAlignment.MiddleLeft;
            l.MinimumSize = new Size(0, 20);
            return l;
        }

        internal override void ApplyState(Control v)
        {
            v.Text = Text ?? "";
            base.ApplyState(v);
        }

        internal override ToolStripItem MakeMenuItem()
        {
            ToolStripLabel l = new ToolStripLabel(Text ?? "");
            l.Enabled = Enabled;
            return l;
        }
    }

    /// <summary>
    /// 区切り線
    /// </summary>
    public class RibbonSeparator : RibbonItem
    {
        internal override Control CreateView(bool large)
        {
            return new SeparatorLine();
        }

        internal override ToolStripItem MakeMenuItem()
        {
            return new ToolStripSeparator();
        }
    }

    /// <summary>
    /// ドロップダウンメニュー。ボタンをクリックすると Items をメニューで表示する。
    /// </summary>
    public class RibbonMenu : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonMenu()
        {
            items = new RibbonItemCollection(this, null);
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ButtonView b = new ButtonView();
            ContextMenuStrip menu = new ContextMenuStrip();
            b.Disposed += (s, e) => menu.Dispose();
            b.Click += (s, e) =>
            {
                FillMenu(menu.Items, items);
                if (0 < menu.Items.Count) menu.Show(b, new Point(0, b.Height));
            };
            return b;
        }

        internal override void ApplyState(Control v)
        {
            ApplyButtonFace((ButtonBase)v, false);
            base.ApplyState(v);
        }

        internal override ToolStripItem MakeMenuItem()
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(Text ?? "", SmallImage);
            mi.Enabled = Enabled;
            mi.ToolTipText = TipText;
            FillMenu(mi.DropDownItems, items);
            return mi;
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { items };
        }

        /// <summary>
        /// 項目からメニューを作り直す。
        /// </summary>
        internal static void FillMenu(ToolStripItemCollection target, RibbonItemCollection items)
        {
            ToolStripItem[] old = new ToolStripItem[target.Count];
            target.CopyTo(old, 0);
            target.Clear();
            foreach (ToolStripItem item in old) item.Dispose();
            for (int i = 0; i < items.Count; i++)
            {
                if (!items[i].Visible) continue;
                ToolStripItem mi = items[i].MakeMenuItem();
                if (mi != null) target.Add(mi);
            }
        }
    }

    /// <summary>
    /// 小さい項目を横に並べるツールバー
    /// </summary>
    public class RibbonToolBar : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonToolBar()
        {
            items = new RibbonItemCollection(this, () => RibbonToggleGroup.RefillViews(this, items));
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Row);
            p.Fill(items);
            return p;
        }

        internal override bool ViewShown
        {
            get { return Visible && 0 < items.Count; }
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { items };
        }
    }

    /// <summary>
    /// グループ（項目を3段の列に並べ、下にグループ名を表示する）
    /// </summary>
    public class RibbonGroup : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonGroup()
        {
            items = new RibbonItemCollection(this, () => RibbonToggleGroup.RefillViews(this, items));
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Columns);
            p.AllowLarge = true;
            p.Fill(items);
            return p;
        }

        internal override void ApplyState(Control v)
        {
            ((ItemPanel)v).Caption = Text;
            v.Invalidate();
            base.ApplyState(v);
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { items };
        }
    }

    /// <summary>
    /// タブ。見出しのビューは C1Ribbon のタブ行に、グループは本体のパネルに表示する。
    /// Selected が true になったとき（クリックでもコードからでも）Select を発生させる。
    /// </summary>
    public class RibbonTab : RibbonItem
    {
        readonly RibbonGroupCollection groups;
        ItemPanel body;
        internal C1Ribbon ribbon;

        public RibbonTab()
        {
            groups = new RibbonGroupCollection(OnGroupsChanged);
        }

        public RibbonGroupCollection Groups
        {
            get { return groups; }
        }

        public bool Selected
        {
            get { return ribbon != null && ribbon.SelectedTab == this; }
            set
            {
                if (value && ribbon != null) ribbon.SelectTab(this);
            }
        }

        public event EventHandler Select;

        internal void RaiseSelect()
        {
            UpdateViews();
            if (Select != null) Select(this, EventArgs.Empty);
        }

        /// <summary>
        /// グループを並べる本体のパネル
        /// </summary>
        internal ItemPanel Body
        {
            get
            {
                if (body == null)
                {
                    body = new ItemPanel(ItemLayout.Row);
                    body.FitSelf = false;
                    body.Dock = DockStyle.Fill;
                    body.AutoScroll = true;
                    body.TopAlign = true;
                    body.Visible = false;
                    OnGroupsChanged();
                }
                return body;
            }
        }

        void OnGroupsChanged()
        {
            if (body == null || body.IsDisposed) return;
            body.SuspendLayout();
            body.ClearItems();
            for (int i = 0; i < groups.Count; i++) body.AddItem(groups[i]);
            body.ResumeLayout(true);
        }

        internal override Control CreateView(bool large)
        {
            CheckView c = new CheckView(true);
            c.Click += (s, e) => Selected = true;
            return c;
        }

        internal override void ApplyState(Control v)
        {
            CheckView c = (CheckView)v;
            c.Text = Text ?? "";
            c.Checked = Selected;
            CheckView.ShowPressed(c);
            base.ApplyState(v);
        }

        internal override void OnVisibleChanged()
        {
            if (ribbon != null) ribbon.OnTabVisibleChanged(this);
        }

        internal RibbonItem[] GroupItems()
        {
            RibbonItem[] a = new RibbonItem[groups.Count];
            for (int i = 0; i < a.Length; i++) a[i] = groups[i];
            return a;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && body != null) body.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// アプリケーションメニュー。ボタンをクリックすると右ペイン（最近使ったドキュメント）と
    /// 下ペインのボタンをドロップダウンで表示する。ダブルクリックで DoubleClick を発生させる。
    /// </summary>
    public class RibbonApplicationMenu : RibbonItem
    {
        readonly RibbonItemCollection rightPaneItems;
        readonly RibbonItemCollection bottomPaneItems;

        public RibbonApplicationMenu()
        {
            rightPaneItems = new RibbonItemCollection(this, null);
            bottomPaneItems = new RibbonItemCollection(this, null);
            DropDownWidth = 300;
        }

        public RibbonItemCollection RightPaneItems
        {
            get { return rightPaneItems; }
        }

        public RibbonItemCollection BottomPaneItems
        {
            get { return bottomPaneItems; }
        }

        public int DropDownWidth { get; set; }

        public event EventHandler DoubleClick;

        internal override Control CreateView(bool large)
        {
            ButtonView b = new ButtonView();
            ToolStripDropDown dropDown = new ToolStripDropDown();
            ItemPanel content = new ItemPanel(ItemLayout.Column);
            content.BorderStyle = BorderStyle.FixedSingle;
            ItemPanel right = new ItemPanel(ItemLayout.Column);
            ItemPanel bottom = new ItemPanel(ItemLayout.Row);
            content.Controls.Add(right);
            content.Controls.Add(bottom);
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.ControlAlign = ContentAlignment.TopLeft;
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            dropDown.AutoSize = false;
            content.SizeChanged += (s, e) =>
            {
                host.Size = content.Size;
                dropDown.Size = content.Size;
                content.Location = Point.Empty;
            };
            b.Disposed += (s, e) => dropDown.Dispose();

            b.Click += (s, e) =>
            {
                right.MinWidth = DropDownWidth;
                right.Fill(rightPaneItems);
                bottom.Fill(bottomPaneItems);
                content.PerformLayout();
                host.Size = content.Size;
                dropDown.Size = content.Size;
                dropDown.Show(b, new Point(0, b.Height));
            };
            b.MouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && 2 <= e.Clicks)
                {
                    dropDown.Close();
                    if (DoubleClick != null) DoubleClick(this, EventArgs.Empty);
                }
            };
            return b;
        }

        internal override void ApplyState(Control v)
        {
            ApplyButtonFace((ButtonBase)v, false);
            base.ApplyState(v);
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { bottomPaneItems };
        }
    }

    /// <summary>
    /// クイックアクセスツールバー（同じ項目を別のビューで表示するリンクの一覧）
    /// </summary>
    public class RibbonQat : RibbonItem
    {
        readonly RibbonItemCollection hotItemLinks;

        public RibbonQat()
        {
            hotItemLinks = new RibbonItemCollection(this, () => RibbonToggleGroup.RefillViews(this, hotItemLinks));
        }

        public RibbonItemCollection HotItemLinks
        {
            get { return hotItemLinks; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Row);
            p.Fill(hotItemLinks);
            return p;
        }
    }

    /// <summary>
    /// タブ行の右側のツールバー（ヘルプボタンなど）
    /// </summary>
    public class RibbonConfigToolBar : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonConfigToolBar()
        {
            items = new RibbonItemCollection(this, () => RibbonToggleGroup.RefillViews(this, items));
        }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Row);
            p.Fill(items);
            return p;
        }

        internal override RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[] { items };
        }
    }

    /// <summary>
    /// プログレスバー（0～100）。Width が 0 なら表示しない。
    /// </summary>
    public class RibbonProgressBar : RibbonItem
    {
        int value;
        int width = 100;

        public int Value
        {
            get { return value; }
            set { this.value = Math.Max(0, Math.Min(100, value)); UpdateViews(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; UpdateViews(); }
        }

        internal override Control CreateView(bool large)
        {
            ProgressBar p = new ProgressBar();
            p.Minimum = 0;
            p.Maximum = 100;
            return p;
        }

        internal override void ApplyState(Control v)
        {
            ProgressBar p = (ProgressBar)v;
            p.Size = new Size(Math.Max(width, 1), 16);
            p.Value = value;
            base.ApplyState(v);
        }

        internal override bool ViewShown
        {
            get { return Visible && 0 < width; }
        }
    }

    /// <summary>
    /// トラックバー。Value が変わったとき（ドラッグでもコードからでも）Scroll を発生させる。
    /// </summary>
    public class RibbonTrackBar : RibbonItem
    {
        int minimum;
        int maximum = 100;
        int value;
        int smallChange = 1;
        int largeChange = 5;
        bool updating;

        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum) maximum = minimum;
                UpdateViews();
                Value = this.value;
            }
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (maximum < minimum) minimum = maximum;
                UpdateViews();
                Value = this.value;
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                int v = Math.Max(minimum, Math.Min(maximum, value));
                if (this.value == v) return;
                this.value = v;
                UpdateViews();
                if (Scroll != null) Scroll(this, EventArgs.Empty);
            }
        }

        public int SmallChange
        {
            get { return smallChange; }
            set { smallChange = value; UpdateViews(); }
        }

        public int LargeChange
        {
            get { return largeChange; }
            set { largeChange = value; UpdateViews(); }
        }

        public event EventHandler Scroll;

        internal override Control CreateView(bool large)
        {
            TrackBar t = new TrackBar();
            t.AutoSize = false;
            t.TickStyle = TickStyle.None;
            t.Size = new Size(80, 22);
            t.ValueChanged += (s, e) =>
            {
                if (!updating) Value = t.Value;
            };
            return t;
        }

        internal override void ApplyState(Control v)
        {
            TrackBar t = (TrackBar)v;
            updating = true;
            try
            {
                t.SetRange(minimum, maximum);
                t.SmallChange = smallChange;
                t.LargeChange = largeChange;
                t.Value = Math.Max(minimum, Math.Min(maximum, value));
            }
            finally
            {
                updating = false;
            }
            base.ApplyState(v);
        }
    }

    /// <summary>
    /// 一覧の項目（アプリケーションメニューの右ペインなど）。中の項目を横に並べ、クリックで Click を発生させる。
    /// </summary>
    public class RibbonListItem : RibbonItem
    {
        readonly RibbonItemCollection items;

        public RibbonListItem()
        {
            items = new RibbonItemCollection(this, () => RibbonToggleGroup.RefillViews(this, items));
            AllowSelection = true;
        }

        public RibbonListItem(RibbonItem item)
            : this()
        {
            items.Add(item);
        }

        public bool AllowSelection { get; set; }

        public RibbonItemCollection Items
        {
            get { return items; }
        }

        internal override Control CreateView(bool large)
        {
            ItemPanel p = new ItemPanel(ItemLayout.Row);
            p.Click += (s, e) => ListClick(p);
            p.ChildAdded = c =>
            {
                if (c is Label || c is SeparatorLine) c.Click += (s, e) => ListClick(p);
            };
            p.Fill(items);
            return p;
        }

        void ListClick(Control p)
        {
            if (AllowSelection && Enabled) OnViewClick(p);
        }

        internal override void ApplyState(Control v)
        {
            v.Cursor = AllowSelection ? Cursors.Hand : Cursors.Default;
            base.ApplyState(v);
        }

        internal override ToolStripItem MakeMenuItem()
        {
            ToolStripMenuItem mi = MakePlainMenuItem();
            if (!AllowSelection) mi.Enabled = false;
            return mi;
        }
    }

    /// <summary>
    /// 任意の WinForms コントロールをリボンに載せる項目。Text と Enabled はコントロールのものを使う。
    /// </summary>
    public class RibbonControlHost : RibbonItem
    {
        readonly Control control;

        public RibbonControlHost(Control control)
        {
            this.control = control;
        }

        public Control Control
        {
            get { return control; }
        }

        public override string Text
        {
            get { return control != null ? control.Text : base.Text; }
            set
            {
                base.Text = value;
                if (control != null) control.Text = value;
            }
        }

        public Color BackColor
        {
            get { return control != null ? control.BackColor : Color.Empty; }
            set { if (control != null) control.BackColor = value; }
        }

        public int Height
        {
            get { return control != null ? control.Height : 0; }
            set { if (control != null) control.Height = value; }
        }

        public int Width
        {
            get { return control != null ? control.Width : 0; }
            set { if (control != null) control.Width = value; }
        }

        internal override Control CreateView(bool large)
        {
            if (control != null) control.AutoSize = false;
            return control;
        }

        internal override void ReleaseView(Control v)
        {
            // コントロールは項目のものなので破棄しない
            if (v.Parent != null) v.Parent.Controls.Remove(v);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && control != null) control.Dispose();
            base.Dispose(disposing);
        }
    }
}
