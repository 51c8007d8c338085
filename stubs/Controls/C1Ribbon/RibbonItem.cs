// Stand-in for C1.Win.C1Ribbon (ComponentOne Ribbon): the item base RibbonItem and the item
// collections. Each item keeps its state and shows it on one or more plain WinForms views.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>
    /// リボン項目の基底クラス。状態を持ち、ビュー（WinForms コントロール）に表示する。
    /// 一つの項目が複数のコレクションに入ることがある（クイックアクセスツールバーのリンク）ので、
    /// ビューは複数持てる。
    /// </summary>
    public class RibbonItem : Component
    {
        string text;
        bool enabled = true;
        bool visible = true;
        string toolTip;
        string description;
        Image smallImage;
        Image largeImage;

        internal readonly List<Control> views = new List<Control>();
        internal readonly List<RibbonItemCollection> containers = new List<RibbonItemCollection>();

        [ThreadStatic]
        static ToolTip tips;

        public string Name { get; set; }

        public virtual string Text
        {
            get { return text; }
            set
            {
                text = value;
                UpdateViews();
                // コンボボックスの項目の文字は、コンボボックスのビューが表示している
                foreach (RibbonItemCollection list in containers)
                    if (list.Owner is RibbonComboBox) ((RibbonComboBox)list.Owner).OnItemsChanged();
            }
        }

        /// <summary>
        /// ビューで入力された文字を、ビューを更新せずに記録する。
        /// </summary>
        internal void StoreText(string value)
        {
            text = value;
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                UpdateViews();
                OnVisibleChanged();
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; UpdateViews(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; UpdateViews(); }
        }

        public Image SmallImage
        {
            get { return smallImage; }
            set { smallImage = value; UpdateViews(); }
        }

        public Image LargeImage
        {
            get { return largeImage; }
            set { largeImage = value; UpdateViews(); }
        }

        public event EventHandler Click;

        /// <summary>
        /// ビューを作って登録する。
        /// </summary>
        internal Control MakeView(bool large)
        {
            Control v = CreateView(large);
            if (v == null) return null;
            if (!views.Contains(v))
            {
                views.Add(v);
                v.Disposed += (s, e) =>
                {
                    views.Remove(v);
                    if (tips != null) tips.SetToolTip(v, null);
                };
            }
            ApplyState(v);
            return v;
        }

        /// <summary>
        /// ビューを作る。表示を持たない項目は null。
        /// </summary>
        internal virtual Control CreateView(bool large)
        {
            return null;
        }

        /// <summary>
        /// 項目の状態をビューに反映する。
        /// </summary>
        internal virtual void ApplyState(Control v)
        {
            v.Enabled = enabled;
            SetTip(v, TipText);
            RelayoutParent(v);
        }

        /// <summary>
        /// ビューをコンテナから外したときの後始末
        /// </summary>
        internal virtual void ReleaseView(Control v)
        {
            // 中の項目を先に外す（載せたコントロールを一緒に破棄しないため）
            ItemPanel p = v as ItemPanel;
            if (p != null) p.ClearItems();
            v.Dispose();
        }

        /// <summary>
        /// ビューを表示するかどうか
        /// </summary>
        internal virtual bool ViewShown
        {
            get { return visible; }
        }

        internal virtual void OnVisibleChanged()
        {
        }

        /// <summary>
        /// メニューに載せるときの項目。載せないものは null。
        /// </summary>
        internal virtual ToolStripItem MakeMenuItem()
        {
            return null;
        }

        internal string TipText
        {
            get
            {
                if (string.IsNullOrEmpty(description)) return toolTip;
                if (string.IsNullOrEmpty(toolTip)) return description;
                return toolTip + "\r\n" + description;
            }
        }

        internal void UpdateViews()
        {
            foreach (Control v in views.ToArray())
                if (!v.IsDisposed) ApplyState(v);
        }

        /// <summary>
        /// ビューがクリックされた（またはショートカットキー、メニューから選ばれた）。
        /// </summary>
        internal virtual void OnViewClick(Control v)
        {
            CloseDropDown(v);
            RaiseClick();
        }

        internal void RaiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        internal static void CloseDropDown(Control v)
        {
            for (Control p = v; p != null; p = p.Parent)
            {
                ToolStripDropDown dd = p as ToolStripDropDown;
                if (dd != null)
                {
                    dd.Close();
                    break;
                }
            }
        }

        internal static void SetTip(Control v, string text)
        {
            if (tips == null)
            {
                if (string.IsNullOrEmpty(text)) return;
                tips = new ToolTip();
            }
            tips.SetToolTip(v, text);
        }

        internal static void RelayoutParent(Control v)
        {
            ItemPanel p = v.Parent as ItemPanel;
            if (p != null) p.Relayout();
        }

        /// <summary>
        /// ボタン系ビューに文字と画像を表示する。
        /// </summary>
        internal void ApplyButtonFace(ButtonBase b, bool large)
        {
            b.Text = text ?? "";
            if (large && largeImage != null)
            {
                b.Image = largeImage;
                b.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            else
            {
                b.Image = smallImage;
                b.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }

        internal ToolStripMenuItem MakePlainMenuItem()
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(text ?? "", smallImage);
            mi.Enabled = enabled;
            mi.ToolTipText = TipText;
            mi.Click += (s, e) => OnViewClick(null);
            return mi;
        }

        /// <summary>
        /// 子項目（ショートカットキーを探すときにたどる）
        /// </summary>
        internal IEnumerable<RibbonItem> Children()
        {
            RibbonItemCollection[] lists = OwnItems();
            foreach (RibbonItemCollection list in lists)
                for (int i = 0; i < list.Count; i++)
                    yield return list[i];
        }

        internal virtual RibbonItemCollection[] OwnItems()
        {
            return new RibbonItemCollection[0];
        }

        /// <summary>
        /// ショートカットキーで押されたボタンを探して押す。
        /// </summary>
        internal static bool PerformShortcut(IEnumerable<RibbonItem> items, Keys keys)
        {
            foreach (RibbonItem item in items)
            {
                if (item == null || !item.enabled || !item.visible) continue;
                Keys k = Keys.None;
                if (item is RibbonButton) k = ((RibbonButton)item).ShortcutKeys;
                else if (item is RibbonToggleButton) k = ((RibbonToggleButton)item).ShortcutKeys;
                if (k != Keys.None && k == keys)
                {
                    item.OnViewClick(null);
                    return true;
                }
                if (PerformShortcut(item.Children(), keys)) return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Control v in views.ToArray()) ReleaseView(v);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// 項目のコレクション（順序付きの一覧）
    /// </summary>
    public class RibbonItemCollection
    {
        readonly List<RibbonItem> list = new List<RibbonItem>();
        readonly Action changed;

        internal RibbonItemCollection(object owner, Action changed)
        {
            Owner = owner;
            this.changed = changed;
        }

        /// <summary>コレクションを持つ項目またはコントロール</summary>
        internal object Owner { get; private set; }

        public void Add(RibbonItem item)
        {
            list.Add(item);
            item.containers.Add(this);
            OnChanged();
        }

        /// <summary>
        /// 文字列から RibbonButton を作って追加する。
        /// </summary>
        public RibbonItem Add(string text)
        {
            RibbonButton button = new RibbonButton();
            button.Text = text;
            Add(button);
            return button;
        }

        public void Insert(int index, RibbonItem item)
        {
            list.Insert(index, item);
            item.containers.Add(this);
            OnChanged();
        }

        public void RemoveAt(int index)
        {
            RibbonItem item = list[index];
            list.RemoveAt(index);
            item.containers.Remove(this);
            OnChanged();
        }

        public void Clear()
        {
            foreach (RibbonItem item in list) item.containers.Remove(this);
            list.Clear();
            OnChanged();
        }

        public int Count
        {
            get { return list.Count; }
        }

        public RibbonItem this[int index]
        {
            get { return list[index]; }
        }

        void OnChanged()
        {
            if (changed != null) changed();
        }
    }

    /// <summary>
    /// タブのコレクション
    /// </summary>
    public class RibbonTabCollection
    {
        readonly List<RibbonTab> list = new List<RibbonTab>();
        readonly C1Ribbon owner;

        internal RibbonTabCollection(C1Ribbon owner)
        {
            this.owner = owner;
        }

        public void Add(RibbonTab tab)
        {
            list.Add(tab);
            owner.OnTabAdded(tab);
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal RibbonTab this[int index]
        {
            get { return list[index]; }
        }
    }

    /// <summary>
    /// グループのコレクション
    /// </summary>
    public class RibbonGroupCollection
    {
        readonly List<RibbonGroup> list = new List<RibbonGroup>();
        readonly Action changed;

        internal RibbonGroupCollection(Action changed)
        {
            this.changed = changed;
        }

        public void Add(RibbonGroup group)
        {
            list.Add(group);
            changed();
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal RibbonGroup this[int index]
        {
            get { return list[index]; }
        }
    }
}
