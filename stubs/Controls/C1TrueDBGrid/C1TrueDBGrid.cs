// C1.Win.C1TrueDBGrid の C1TrueDBGrid（データ表に結び付けて表示・編集するグリッド）の代わり。
// DataGridView を元にし、コードが使うメンバー（行は 0 から、列はデータ表の列の順）とイベントだけを持つ。
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    /// <summary>
    /// A DataGridView stands in for C1TrueDBGrid. SetDataBinding binds the table and wraps each
    /// generated column in a C1DataColumn, keyed by field name. The column's Tag then leads back to
    /// that C1DataColumn when C1-style events and formatting are raised. The DataGridView overrides
    /// turn cell, key, sort and paint events into the C1 events. AfterColEdit is posted with
    /// BeginInvoke once the DataGridView event has finished, with Row pinned to the edited row
    /// while the handler runs. Row styles from FetchRowStyle are cached per row, and the cache is
    /// cleared on every paint, value change, sort or rebind.
    /// </summary>
    public delegate void ColEventHandler(object sender, ColEventArgs e);

    public class C1TrueDBGrid : DataGridView
    {
        private object _dataSource;
        private C1DataColumnCollection _columns;
        private SplitCollection _splits;
        private GridStyleCollection _styles;
        private List<Image> _images = new List<Image>();
        private PrintPreviewWinSettings _previewInfo = new PrintPreviewWinSettings();
        private PrintInfo _printInfo = new PrintInfo();
        private bool _alternatingRows;
        private bool _extendRightColumn;
        private bool _fetchRowStyles;
        private bool _binding;
        // 結び付けた列を名前で。DataGridView が表示の時に列を作り直すと、その設定をここから移す。
        private Dictionary<string, C1DataColumn> _fields = new Dictionary<string, C1DataColumn>();
        private bool _layingOut;
        private int _lastColumnWidth = 100;
        private bool _suppressAfterColEdit;
        private bool _afterColEditPending;
        private int _lastRow = -1;
        private int _lastCol = -1;
        private int _pinnedRow = -1;
        private int _editRow = -1;
        private int _editCol = -1;
        private Dictionary<int, Style> _rowStyles = new Dictionary<int, Style>();

        public C1TrueDBGrid()
        {
            _columns = new C1DataColumnCollection(this);
            _splits = new SplitCollection(new Split(this));
            _styles = new GridStyleCollection(this);
            // 結び付けた表の行は、グリッドがフォームに置かれる前から読めるようにする。
            BindingContext = new BindingContext();
            AutoGenerateColumns = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            MultiSelect = true;
            ShowCellToolTips = false;
            RowHeadersWidth = 24;
            // 値を型に直せない入力は元に戻すだけにする（既定の誤りのダイアログは出さない）。
            DataError += (sender, e) => { e.ThrowException = false; };
        }

        #region イベント
        /// <summary>利用者がセルを編集し終えた後（ColIndex はデータ表の列の番号）</summary>
        public event ColEventHandler AfterColEdit;
        /// <summary>利用者がセルを編集し始める前。Cancel で編集させない。</summary>
        public event EventHandler<BeforeColEditEventArgs> BeforeColEdit;
        /// <summary>Delete キーで選択行を削除する前。Cancel で削除しない。</summary>
        public event EventHandler<CancelEventArgs> BeforeDelete;
        public event EventHandler AfterDelete;
        /// <summary>FetchRowStyles が true のとき、行を描く前に行ごとの書式を問う。</summary>
        public event EventHandler<FetchRowStyleEventArgs> FetchRowStyle;
        /// <summary>現在の行か列が変わった後。LastRow は前の行（結び付けた直後は -1）。</summary>
        public event EventHandler<RowColChangeEventArgs> RowColChange;
        /// <summary>列見出しのクリックで並べ替えた後。Condition は DataView の Sort の式。</summary>
        public event EventHandler<FilterEventArgs> AfterSort;
        /// <summary>絞り込みの後（この代わりには絞り込みの欄が無いので起きない）。</summary>
        public event EventHandler<FilterEventArgs> AfterFilter;
        #endregion

        #region 結び付け
        /// <summary>
        /// データ表に結び付ける。holdFields が true なら、同じ名前の列の表示の設定（見出し・幅・表示・書式・値の置き換え）を引き継ぐ。
        /// </summary>
        public void SetDataBinding(object dataSource, string dataMember, bool holdFields)
        {
            Dictionary<string, C1DataColumn> held = holdFields ? _fields : new Dictionary<string, C1DataColumn>();
            _fields = new Dictionary<string, C1DataColumn>();
            _binding = true;
            try
            {
                _rowStyles.Clear();
                _dataSource = dataSource;
                base.DataMember = (dataSource is DataSet && dataMember != null) ? dataMember : "";
                base.DataSource = dataSource;
                foreach (DataGridViewColumn col in base.Columns)
                {
                    C1DataColumn dc;
                    string name = string.IsNullOrEmpty(col.DataPropertyName) ? col.Name : col.DataPropertyName;
                    if (held.TryGetValue(name, out dc))
                    {
                        dc.Attach(col);
                    }
                    else
                    {
                        dc = new C1DataColumn(this, col);
                    }
                    _fields[dc.DataField] = dc;
                    // チェックボックスは DataGridView に任せず、クリックとスペースキーでここで切り替える。
                    if (col is DataGridViewCheckBoxColumn)
                    {
                        col.ReadOnly = true;
                    }
                }
                applyLayout();
            }
            finally
            {
                _binding = false;
            }
            _pinnedRow = -1;
            _lastRow = CurrentCell == null ? -1 : CurrentCell.RowIndex;
            _lastCol = CurrentCell == null ? -1 : CurrentCell.ColumnIndex;
        }

        /// <summary>結び付けたデータ（SetDataBinding に渡したものそのもの）。null で結び付けを外す。</summary>
        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (value == null)
                {
                    _binding = true;
                    try
                    {
                        _dataSource = null;
                        base.DataSource = null;
                        _fields.Clear();
                        _rowStyles.Clear();
                    }
                    finally
                    {
                        _binding = false;
                    }
                    _lastRow = -1;
                    _lastCol = -1;
                }
                else
                {
                    SetDataBinding(value, "", false);
                }
            }
        }

        // 右端の列を残りの幅いっぱいに広げる。
        private void applyLayout()
        {
            if (!_extendRightColumn || _layingOut)
            {
                return;
            }
            DataGridViewColumn last = null;
            foreach (DataGridViewColumn col in base.Columns)
            {
                if (col.Visible && (last == null || last.DisplayIndex < col.DisplayIndex))
                {
                    last = col;
                }
            }
            if (last == null)
            {
                return;
            }
            int used = RowHeadersVisible ? RowHeadersWidth : 0;
            foreach (DataGridViewColumn col in base.Columns)
            {
                if (col.Visible && col != last)
                {
                    used += col.Width;
                }
            }
            int rest = ClientSize.Width - used - 2;
            if (VerticalScrollBar.Visible)
            {
                rest -= VerticalScrollBar.Width;
            }
            _layingOut = true;
            try
            {
                last.Width = Math.Max(Math.Max(last.MinimumWidth, _lastColumnWidth), rest);
            }
            finally
            {
                _layingOut = false;
            }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            C1DataColumn dc;
            if (!_binding && _fields.TryGetValue(e.Column.DataPropertyName, out dc))
            {
                dc.Attach(e.Column);
                e.Column.ReadOnly |= e.Column is DataGridViewCheckBoxColumn;
                // 右端の列は、全部の列ができてから広げる。
                _layingOut = true;
            }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            _layingOut = false;
            applyLayout();
        }

        internal void ColumnVisibilityChanged()
        {
            applyLayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            applyLayout();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            applyLayout();
        }

        #endregion

        #region 行・列・セル
        /// <summary>現在の行（0 から）。行が無いときは 0。範囲外の値は端の行にする。</summary>
        public int Row
        {
            get
            {
                if (0 <= _pinnedRow)
                {
                    return _pinnedRow;
                }
                return CurrentCell == null ? 0 : CurrentCell.RowIndex;
            }
            set
            {
                _pinnedRow = -1;
                if (base.RowCount == 0)
                {
                    return;
                }
                int row = Math.Max(0, Math.Min(value, base.RowCount - 1));
                if (CurrentCell != null && CurrentCell.RowIndex == row)
                {
                    return;
                }
                int col = CurrentCell != null ? CurrentCell.ColumnIndex : firstVisibleColumn();
                if (col < 0)
                {
                    return;
                }
                // 現在のセルを動かすと DataGridView は選択を外すが、C1 は選んだ行をそのまま残す。
                List<DataGridViewRow> selected = new List<DataGridViewRow>();
                foreach (DataGridViewRow r in base.SelectedRows)
                {
                    selected.Add(r);
                }
                CurrentCell = base.Rows[row].Cells[col];
                foreach (DataGridViewRow r in selected)
                {
                    r.Selected = true;
                }
            }
        }

        /// <summary>一番上に見えている行</summary>
        /// <remarks>
        /// Mono の DataGridView は FirstDisplayedScrollingRowIndex がスクロールに付いてこず、値を入れてもスクロールしないので、
        /// 縦のスクロールバーの位置で数え、スクロールバーを動かした時と同じ Mono の処理でスクロールさせる。
        /// </remarks>
        public int FirstRow
        {
            get
            {
                int offset = Math.Min(VerticalScrollBar.Value, scrollLimit()), row = 0;
                while (row < base.RowCount - 1 && base.Rows[row].Height <= offset)
                {
                    offset -= base.Rows[row++].Height;
                }
                return row;
            }
            set
            {
                int offset = 0;
                for (int row = 0; row < Math.Min(value, base.RowCount - 1); row++)
                {
                    offset += base.Rows[row].Height;
                }
                offset = Math.Min(offset, scrollLimit());
                System.Reflection.MethodInfo scroll = typeof(DataGridView).GetMethod("OnVScrollBarScroll", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                VerticalScrollBar.Value = offset;
                scroll.Invoke(this, new object[] { VerticalScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, offset) });
            }
        }

        // 縦のスクロールバーが一番下まで行った時の位置
        private int scrollLimit()
        {
            return Math.Max(0, VerticalScrollBar.Maximum - VerticalScrollBar.LargeChange + 1);
        }

        /// <summary>現在の列（データ表の列の番号）</summary>
        public int Col
        {
            get { return CurrentCell == null ? 0 : CurrentCell.ColumnIndex; }
            set
            {
                if (base.RowCount == 0 || value < 0 || base.ColumnCount <= value || !base.Columns[value].Visible)
                {
                    return;
                }
                int row = CurrentCell != null ? CurrentCell.RowIndex : 0;
                if (CurrentCell != null && CurrentCell.ColumnIndex == value)
                {
                    return;
                }
                CurrentCell = base.Rows[row].Cells[value];
            }
        }

        /// <summary>現在の行のしおり（この代わりでは行の番号そのもの）</summary>
        public int Bookmark
        {
            get { return Row; }
        }

        /// <summary>行 row（0 から）の DataRowView</summary>
        public object this[int row]
        {
            get { return rowView(row); }
        }

        /// <summary>行 row、列 col（データ表の列の番号）のセルの値</summary>
        public new object this[int row, int col]
        {
            get { return rowView(row)[_columns[col].DataField]; }
            set { setCell(row, _columns[col].DataField, value); }
        }

        /// <summary>行 row、列 colName（データ表の列の名前。無ければ見出し）のセルの値</summary>
        public object this[int row, string colName]
        {
            get { return rowView(row)[resolveField(colName)]; }
            set { setCell(row, resolveField(colName), value); }
        }

        private DataRowView rowView(int row)
        {
            if (row < 0 || base.RowCount <= row)
            {
                throw new ArgumentOutOfRangeException("row", row, "行の番号が範囲外です。");
            }
            DataRowView rv = base.Rows[row].DataBoundItem as DataRowView;
            if (rv == null)
            {
                throw new InvalidOperationException("グリッドがデータ表に結び付いていません。");
            }
            return rv;
        }

        private void setCell(int row, string field, object value)
        {
            DataRowView rv = rowView(row);
            _suppressAfterColEdit = true;
            try
            {
                rv[field] = value == null ? DBNull.Value : value;
            }
            finally
            {
                _suppressAfterColEdit = false;
            }
            _rowStyles.Remove(row);
            InvalidateRow(row);
        }

        private string resolveField(string colName)
        {
            C1DataColumn dc = _columns.Find(colName);
            if (dc == null)
            {
                throw new ArgumentException(string.Format("列 {0} がありません。", colName), "colName");
            }
            return dc.DataField;
        }

        internal void SetCurrentValue(C1DataColumn dc, object value)
        {
            if (CurrentCell == null && base.RowCount == 0)
            {
                throw new InvalidOperationException("現在の行がありません。");
            }
            setCell(Row, dc.DataField, value);
        }

        internal object GetCurrentValue(C1DataColumn dc)
        {
            return rowView(Row)[dc.DataField];
        }

        internal object GetValue(int row, C1DataColumn dc)
        {
            return rowView(row)[dc.DataField];
        }

        private int firstVisibleColumn()
        {
            DataGridViewColumn first = null;
            foreach (DataGridViewColumn col in base.Columns)
            {
                if (col.Visible && (first == null || col.DisplayIndex < first.DisplayIndex))
                {
                    first = col;
                }
            }
            return first == null ? -1 : first.Index;
        }

        /// <summary>クライアント座標 y にある行の番号（0 から、スクロールに関係しない番号）。行の外なら -1。</summary>
        public int RowContaining(int y)
        {
            for (int r = 0; r < base.RowCount; r++)
            {
                Rectangle rc = GetRowDisplayRectangle(r, false);
                if (0 < rc.Height && rc.Top <= y && y < rc.Bottom)
                {
                    return r;
                }
            }
            return -1;
        }

        /// <summary>クライアント座標 x にある列の番号（データ表の列の順）。列の外なら -1。</summary>
        public int ColContaining(int x)
        {
            foreach (DataGridViewColumn col in base.Columns)
            {
                Rectangle rc = GetColumnDisplayRectangle(col.Index, false);
                if (col.Visible && 0 < rc.Width && rc.Left <= x && x < rc.Right)
                {
                    return col.Index;
                }
            }
            return -1;
        }

        internal string GetText(int row, C1DataColumn dc)
        {
            if (row < 0 || base.RowCount <= row)
            {
                throw new ArgumentOutOfRangeException("row", row, "行の番号が範囲外です。");
            }
            object value = base.Rows[row].Cells[dc.GridColumn.Index].FormattedValue;
            return value == null ? "" : value.ToString();
        }

        /// <summary>データ表の列（番号はデータ表の列の順）</summary>
        public new C1DataColumnCollection Columns
        {
            get { return _columns; }
        }

        public SplitCollection Splits
        {
            get { return _splits; }
        }

        /// <summary>名前付きの書式。"ErrorRow"（赤い文字）を持つ。</summary>
        public GridStyleCollection Styles
        {
            get { return _styles; }
        }

        /// <summary>行見出しで選ばれた行の番号（小さい順）</summary>
        public new SelectedRowCollection SelectedRows
        {
            get
            {
                List<int> rows = new List<int>();
                foreach (DataGridViewRow r in base.SelectedRows)
                {
                    rows.Add(r.Index);
                }
                rows.Sort();
                return new SelectedRowCollection(rows);
            }
        }
        #endregion

        #region 見た目・動作の設定
        public bool AllowColMove
        {
            get { return AllowUserToOrderColumns; }
            set { AllowUserToOrderColumns = value; }
        }

        /// <summary>Delete キーで選択行を削除できるか（BeforeDelete で取り消せる）</summary>
        public bool AllowDelete { get; set; }

        /// <summary>1 行おきに背景の色を変えるか</summary>
        public bool AlternatingRows
        {
            get { return _alternatingRows; }
            set
            {
                _alternatingRows = value;
                AlternatingRowsDefaultCellStyle.BackColor = value ? Color.FromArgb(235, 242, 252) : Color.Empty;
            }
        }

        /// <summary>行の無いところの色</summary>
        public new Color BackColor
        {
            get { return BackgroundColor; }
            set { BackgroundColor = value; }
        }

        /// <summary>
        /// This is only stored, and nothing in this stub reads it, so no blank rows are drawn below
        /// the data. C1TrueDBGrid fills the unused area with empty rows when this is true.
        /// </summary>
        public bool EmptyRows { get; set; }

        /// <summary>右端の列を残りの幅いっぱいに広げるか</summary>
        public bool ExtendRightColumn
        {
            get { return _extendRightColumn; }
            set { _extendRightColumn = value; applyLayout(); }
        }

        /// <summary>行を描く前に FetchRowStyle を起こすか</summary>
        public bool FetchRowStyles
        {
            get { return _fetchRowStyles; }
            set { _fetchRowStyles = value; _rowStyles.Clear(); Invalidate(); }
        }

        /// <summary>
        /// This is only stored, and the grid keeps the DataGridView look whatever value is set. In
        /// C1TrueDBGrid it changes how flat or raised the grid is drawn.
        /// </summary>
        public FlatModeEnum FlatStyle { get; set; }

        /// <summary>
        /// This is only stored, since this stub has no grouping area for the caption to appear in,
        /// unlike C1TrueDBGrid.
        /// </summary>
        public string GroupByCaption { get; set; }

        public List<Image> Images
        {
            get { return _images; }
        }

        public PrintPreviewWinSettings PreviewInfo
        {
            get { return _previewInfo; }
        }

        public PrintInfo PrintInfo
        {
            get { return _printInfo; }
        }

        /// <summary>設計時の配置の保存（この代わりでは読まない）</summary>
        public string PropBag { get; set; }

        public bool WrapCellPointer { get; set; }
        #endregion

        #region DataGridView のイベントから C1 のイベントへ
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (0 <= e.ColumnIndex && 0 <= e.RowIndex)
            {
                C1DataColumn dc = base.Columns[e.ColumnIndex].Tag as C1DataColumn;
                EventHandler<BeforeColEditEventArgs> handler = BeforeColEdit;
                if (dc != null && handler != null)
                {
                    BeforeColEditEventArgs args = new BeforeColEditEventArgs(dc.Display);
                    handler(this, args);
                    if (args.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            base.OnCellBeginEdit(e);
            if (!e.Cancel)
            {
                _editRow = e.RowIndex;
                _editCol = e.ColumnIndex;
            }
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button == MouseButtons.Left && 0 <= e.RowIndex && 0 <= e.ColumnIndex)
            {
                toggleCheckCell(e.RowIndex, e.ColumnIndex);
            }
        }

        // チェックボックスのセルを 1 回で切り替える: BeforeColEdit、値の反転、AfterColEdit の順。
        private bool toggleCheckCell(int row, int col)
        {
            if (!(base.Columns[col] is DataGridViewCheckBoxColumn) || base.RowCount <= row)
            {
                return false;
            }
            C1DataColumn dc = base.Columns[col].Tag as C1DataColumn;
            if (dc == null)
            {
                return false;
            }
            EventHandler<BeforeColEditEventArgs> handler = BeforeColEdit;
            if (handler != null)
            {
                BeforeColEditEventArgs args = new BeforeColEditEventArgs(dc.Display);
                handler(this, args);
                if (args.Cancel)
                {
                    return true;
                }
            }
            object value = rowView(row)[dc.DataField];
            setCell(row, dc.DataField, !(value is bool && (bool)value));
            scheduleAfterColEdit(row, col);
            return true;
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            _rowStyles.Remove(e.RowIndex);
            if (!_suppressAfterColEdit && e.RowIndex == _editRow && e.ColumnIndex == _editCol && 0 <= e.ColumnIndex)
            {
                scheduleAfterColEdit(e.RowIndex, e.ColumnIndex);
            }
        }

        // 処理の中でグリッドを結び付け直せるよう、DataGridView のイベントが終わってから AfterColEdit を起こす。
        private void scheduleAfterColEdit(int row, int col)
        {
            if (_afterColEditPending)
            {
                return;
            }
            if (IsHandleCreated)
            {
                _afterColEditPending = true;
                BeginInvoke(new MethodInvoker(() =>
                {
                    _afterColEditPending = false;
                    raiseAfterColEdit(row, col);
                }));
            }
            else
            {
                raiseAfterColEdit(row, col);
            }
        }

        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            _editRow = -1;
            _editCol = -1;
            base.OnCellEndEdit(e);
        }

        // 編集した行を現在の行として AfterColEdit を起こす。
        private void raiseAfterColEdit(int row, int col)
        {
            ColEventHandler handler = AfterColEdit;
            if (handler == null || base.RowCount <= row)
            {
                return;
            }
            _pinnedRow = row;
            try
            {
                handler(this, new ColEventArgs(col));
            }
            finally
            {
                _pinnedRow = -1;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == Keys.None && CurrentCell != null
                && toggleCheckCell(CurrentCell.RowIndex, CurrentCell.ColumnIndex))
            {
                e.Handled = true;
                return;
            }
            if (e.KeyCode == Keys.Delete && e.Modifiers == Keys.None && AllowDelete && !IsCurrentCellInEditMode && 0 < base.SelectedRows.Count)
            {
                e.Handled = true;
                deleteSelectedRows();
                return;
            }
            base.OnKeyDown(e);
        }

        private void deleteSelectedRows()
        {
            CancelEventArgs args = new CancelEventArgs();
            EventHandler<CancelEventArgs> before = BeforeDelete;
            if (before != null)
            {
                before(this, args);
            }
            if (args.Cancel)
            {
                return;
            }
            List<DataRowView> views = new List<DataRowView>();
            foreach (DataGridViewRow r in base.SelectedRows)
            {
                DataRowView rv = r.DataBoundItem as DataRowView;
                if (rv != null)
                {
                    views.Add(rv);
                }
            }
            foreach (DataRowView rv in views)
            {
                rv.Delete();
            }
            _rowStyles.Clear();
            EventHandler after = AfterDelete;
            if (after != null)
            {
                after(this, EventArgs.Empty);
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (_binding)
            {
                return;
            }
            if (CurrentCell == null)
            {
                _lastRow = -1;
                _lastCol = -1;
                return;
            }
            int row = CurrentCell.RowIndex;
            int col = CurrentCell.ColumnIndex;
            if (row == _lastRow && col == _lastCol)
            {
                return;
            }
            int lastRow = _lastRow;
            _lastRow = row;
            _lastCol = col;
            EventHandler<RowColChangeEventArgs> handler = RowColChange;
            if (handler != null)
            {
                handler(this, new RowColChangeEventArgs(lastRow));
            }
        }

        protected override void OnSorted(EventArgs e)
        {
            base.OnSorted(e);
            _rowStyles.Clear();
            EventHandler<FilterEventArgs> handler = AfterSort;
            if (handler != null)
            {
                DataTable table = _dataSource as DataTable;
                handler(this, new FilterEventArgs(table == null ? "" : table.DefaultView.Sort));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // 行の書式は描くたびに問い直す。
            _rowStyles.Clear();
            base.OnPaint(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            // 中央揃えの列見出しはここで描く（Mono の DataGridView は見出しの揃えを使わない）。
            if (e.Handled || e.RowIndex != -1 || e.ColumnIndex < 0
                || base.Columns[e.ColumnIndex].HeaderCell.Style.Alignment != DataGridViewContentAlignment.MiddleCenter)
            {
                return;
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            Rectangle b = e.CellBounds;
            SortOrder order = base.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection;
            if (order != SortOrder.None)
            {
                // 並べ替えの印（三角）を右端に描き、文字はその左に収める。
                int x = b.Right - 13;
                int y = b.Top + b.Height / 2;
                Point[] glyph = order == SortOrder.Ascending
                    ? new Point[] { new Point(x, y + 3), new Point(x + 8, y + 3), new Point(x + 4, y - 3) }
                    : new Point[] { new Point(x, y - 3), new Point(x + 8, y - 3), new Point(x + 4, y + 3) };
                using (SolidBrush brush = new SolidBrush(e.CellStyle.ForeColor))
                {
                    e.Graphics.FillPolygon(brush, glyph);
                }
                b.Width = Math.Max(0, b.Width - 16);
            }
            TextRenderer.DrawText(e.Graphics, base.Columns[e.ColumnIndex].HeaderText, e.CellStyle.Font ?? Font, b, e.CellStyle.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            C1DataColumn dc = base.Columns[e.ColumnIndex].Tag as C1DataColumn;
            if (dc != null && dc.ValueItems.Translate && dc.ValueItems.Presentation != PresentationEnum.CheckBox
                && e.Value != null && e.Value != DBNull.Value)
            {
                object display;
                if (dc.ValueItems.Values.TryTranslate(e.Value.ToString(), out display))
                {
                    e.Value = display == null ? "" : display.ToString();
                    e.FormattingApplied = true;
                }
            }
            if (_fetchRowStyles && e.CellStyle != null)
            {
                Style rowStyle;
                if (!_rowStyles.TryGetValue(e.RowIndex, out rowStyle))
                {
                    rowStyle = new Style(this);
                    EventHandler<FetchRowStyleEventArgs> handler = FetchRowStyle;
                    if (handler != null && e.RowIndex < base.RowCount)
                    {
                        handler(this, new FetchRowStyleEventArgs(e.RowIndex, rowStyle));
                    }
                    _rowStyles[e.RowIndex] = rowStyle;
                }
                rowStyle.ApplyTo(e.CellStyle);
            }
        }
        #endregion
    }
}
