// Stand-in for C1.Win.C1Ribbon (ComponentOne Ribbon): C1RibbonForm, the C1Ribbon control (tab row
// with application menu, quick-access and config tool bars; the selected tab's groups below) and
// the C1StatusBar control (left and right panes).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Ribbon
{
    /// <summary>
    /// リボンを載せるフォーム。リボン項目のショートカットキーを処理する。
    /// </summary>
    public class C1RibbonForm : Form
    {
        /// <summary>
        /// The constructor sets nothing, so this stays a plain Form. C1RibbonForm draws its own
        /// styled window frame and title bar.
        /// </summary>
        public C1RibbonForm()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (Control c in Controls)
            {
                C1Ribbon ribbon = c as C1Ribbon;
                if (ribbon != null && ribbon.PerformShortcut(keyData)) return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>
    /// リボン。上端にドッキングし、上段にアプリケーションメニュー、クイックアクセスツールバー、
    /// タブの見出し、設定ツールバーを並べ、下段に選択中のタブのグループを表示する。
    /// </summary>
    public class C1Ribbon : Control, ISupportInitialize
    {
        const int HeaderHeight = 30;

        readonly RibbonTabCollection tabs;
        readonly ItemPanel header;
        readonly Panel body;
        RibbonApplicationMenu applicationMenu;
        RibbonConfigToolBar configToolBar;
        RibbonQat qat;
        RibbonTab selectedTab;

        public C1Ribbon()
        {
            tabs = new RibbonTabCollection(this);

            body = new Panel();
            body.Dock = DockStyle.Fill;

            header = new ItemPanel(ItemLayout.Row);
            header.FitSelf = false;
            header.Dock = DockStyle.Top;
            header.Height = HeaderHeight;

            Controls.Add(body);
            Controls.Add(header);

            Dock = DockStyle.Top;
            Height = RibbonHeight;
        }

        const int RibbonHeight = HeaderHeight + ItemPanel.ContentHeight + 44;

        /// <summary>
        /// フォームの自動スケーリングでは大きさを変えない（項目の大きさに合わせて並べているため）
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        protected override bool ScaleChildren
        {
            get { return false; }
        }

        public RibbonTabCollection Tabs
        {
            get { return tabs; }
        }

        public RibbonApplicationMenu ApplicationMenuHolder
        {
            get { return applicationMenu; }
            set { applicationMenu = value; RebuildHeader(); }
        }

        public RibbonApplicationMenu ApplicationMenu
        {
            get
            {
                if (applicationMenu == null) ApplicationMenuHolder = new RibbonApplicationMenu();
                return applicationMenu;
            }
        }

        public RibbonConfigToolBar ConfigToolBarHolder
        {
            get { return configToolBar; }
            set { configToolBar = value; RebuildHeader(); }
        }

        public RibbonQat QatHolder
        {
            get { return qat; }
            set { qat = value; RebuildHeader(); }
        }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout(true);
        }

        internal RibbonTab SelectedTab
        {
            get { return selectedTab; }
        }

        /// <summary>
        /// タブを選択し、選択が変わったら Select を発生させる。
        /// </summary>
        internal void SelectTab(RibbonTab tab)
        {
            // 隠れているタブは選べない
            if (selectedTab == tab || (tab != null && !tab.Visible)) return;
            RibbonTab old = selectedTab;
            selectedTab = tab;
            if (tab != null) tab.Body.Visible = true;
            if (old != null)
            {
                old.Body.Visible = false;
                old.UpdateViews();
            }
            if (tab != null) tab.RaiseSelect();
        }

        internal void OnTabAdded(RibbonTab tab)
        {
            tab.ribbon = this;
            body.Controls.Add(tab.Body);
            RebuildHeader();
            if (selectedTab == null && tab.Visible) SelectTab(tab);
        }

        internal void OnTabVisibleChanged(RibbonTab tab)
        {
            if (!tab.Visible && selectedTab == tab)
            {
                // 隠したタブが選択中なら、表示されている最初のタブを選ぶ
                for (int i = 0; i < tabs.Count; i++)
                {
                    if (tabs[i].Visible)
                    {
                        SelectTab(tabs[i]);
                        return;
                    }
                }
            }
            else if (tab.Visible && (selectedTab == null || !selectedTab.Visible))
            {
                SelectTab(tab);
            }
        }

        void RebuildHeader()
        {
            header.SuspendLayout();
            header.ClearItems();
            if (applicationMenu != null) header.AddItem(applicationMenu);
            if (qat != null) header.AddItem(qat);
            for (int i = 0; i < tabs.Count; i++) header.AddItem(tabs[i]);
            if (configToolBar != null) header.AddItem(configToolBar);
            header.ResumeLayout(false);
            header.Relayout();
        }

        /// <summary>
        /// ショートカットキーに当たる、有効で表示されているボタンを押す。
        /// </summary>
        internal bool PerformShortcut(Keys keys)
        {
            List<RibbonItem> roots = new List<RibbonItem>();
            for (int i = 0; i < tabs.Count; i++)
                if (tabs[i].Visible) roots.AddRange(tabs[i].GroupItems());
            if (applicationMenu != null) roots.Add(applicationMenu);
            if (configToolBar != null) roots.Add(configToolBar);
            return RibbonItem.PerformShortcut(roots, keys);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }

    /// <summary>
    /// ステータスバー。下端にドッキングし、左ペインと右ペイン（幅 RightPaneWidth）に項目を並べる。
    /// </summary>
    public class C1StatusBar : Control, ISupportInitialize
    {
        readonly RibbonItemCollection leftPaneItems;
        readonly RibbonItemCollection rightPaneItems;
        readonly ItemPanel left;
        readonly ItemPanel right;

        public C1StatusBar()
        {
            left = new ItemPanel(ItemLayout.Row);
            left.FitSelf = false;
            left.Dock = DockStyle.Fill;
            right = new ItemPanel(ItemLayout.Row);
            right.FitSelf = false;
            right.Dock = DockStyle.Right;
            right.Width = 200;
            Controls.Add(left);
            Controls.Add(right);

            leftPaneItems = new RibbonItemCollection(this, () => left.Fill(leftPaneItems));
            rightPaneItems = new RibbonItemCollection(this, () => right.Fill(rightPaneItems));

            Dock = DockStyle.Bottom;
            Height = BarHeight;
        }

        const int BarHeight = ItemPanel.RowHeight + 6;

        /// <summary>
        /// フォームの自動スケーリングでは大きさを変えない
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
        }

        protected override bool ScaleChildren
        {
            get { return false; }
        }

        public RibbonItemCollection LeftPaneItems
        {
            get { return leftPaneItems; }
        }

        public RibbonItemCollection RightPaneItems
        {
            get { return rightPaneItems; }
        }

        public int RightPaneWidth
        {
            get { return right.Width; }
            set { right.Width = value; }
        }

        void ISupportInitialize.BeginInit()
        {
            SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            ResumeLayout(true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }
}
