// C1.Win.C1FlexGrid の C1FlexGrid（固定行・固定列を持つ表のグリッド）の代わり。
// DataGridView を元にし、行と列の番号は固定行（列見出し）と固定列（行見出し）を数えに入れる: 行 0 が見出し、列 0 が行見出し。
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : DataGridView
    {
        private RowCollection _rows;
        private ColumnCollection _cols;
        private object _dataSource;
        private bool _allowEditing = true;
        private AllowDraggingEnum _allowDragging;
        private AllowSortingEnum _allowSorting;
        private C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum _borderStyle;
        private DropModeEnum _dropMode;
        private SelectionModeEnum _selectionMode;
        private Point _mouse = new Point(-1, -1);

        public C1FlexGrid()
        {
            _rows = new RowCollection(this);
            _cols = new ColumnCollection(this);
            // 結び付けた表の行は、グリッドがフォームに置かれる前から読めるようにする。
            BindingContext = new BindingContext();
            AutoGenerateColumns = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ShowCellToolTips = false;
            RowHeadersWidth = 24;
            SelectionMode = SelectionModeEnum.Row;
            DataError += (sender, e) => { e.ThrowException = false; };
        }

        #region 固定行・固定列の番号の読み替え
        internal int FixedRows
        {
            get { return _rows.Fixed; }
        }

        internal int FixedCols
        {
            get { return _cols.Fixed; }
        }

        internal bool IsBound
        {
            get { return _dataSource != null; }
        }

        // 列見出し・行見出しの表示を固定行・固定列の数に合わせる。
        internal void UpdateHeaders()
        {
            ColumnHeadersVisible = 0 < _rows.Fixed;
            RowHeadersVisible = 0 < _cols.Fixed && _cols.FixedColumnVisible;
        }

        internal void SetDataRowCount(int count)
        {
            if (IsBound)
            {
                throw new InvalidOperationException("データ表に結び付いたグリッドの行の数は変えられません。");
            }
            count = Math.Max(0, count);
            if (count < base.RowCount)
            {
                while (count < base.RowCount)
                {
                    base.Rows.RemoveAt(base.RowCount - 1);
                }
            }
            else if (base.RowCount < count)
            {
                if (base.ColumnCount == 0)
                {
                    // 行を持つには列が要る。
                    SetDataColumnCount(1);
                }
                base.Rows.Add(count - base.RowCount);
            }
        }

        internal void SetDataColumnCount(int count)
        {
            if (IsBound)
            {
                throw new InvalidOperationException("データ表に結び付いたグリッドの列の数は変えられません。");
            }
            count = Math.Max(0, count);
            while (count < base.ColumnCount)
            {
                base.Columns.RemoveAt(base.ColumnCount - 1);
            }
            while (base.ColumnCount < count)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = "";
                base.Columns.Add(col);
            }
        }

        internal void SetRowHeight(int height)
        {
            if (height <= 0)
            {
                return;
            }
            // 文字の高さに少しの余裕が無い行には（Mono の DataGridView では）文字が描かれないので、それより低くはしない。
            height = Math.Max(height, Font.Height + 6);
            RowTemplate.Height = height;
            foreach (DataGridViewRow r in base.Rows)
            {
                r.Height = height;
            }
        }
        #endregion

        #region データ
        /// <summary>
        /// 結び付けるデータ（DataTable など）。列見出しは DataColumn.Caption。null で結び付けを外し、列も行も無くす。
        /// </summary>
        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                // 結び付けると、それまでの列と行はデータの列と行に置き換わる。
                _dataSource = null;
                base.DataSource = null;
                base.Rows.Clear();
                base.Columns.Clear();
                _dataSource = value;
                if (value != null)
                {
                    base.DataSource = value;
                }
            }
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            DataGridViewColumn col = e.Column;
            DataTable table = _dataSource as DataTable;
            if (table != null && !string.IsNullOrEmpty(col.DataPropertyName) && table.Columns.Contains(col.DataPropertyName))
            {
                col.HeaderText = table.Columns[col.DataPropertyName].Caption;
            }
            if (_allowSorting == AllowSortingEnum.None)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>すべてのセル（見出しを含む）の中身を消す。列と行の数と名前は残す。</summary>
        public void Clear()
        {
            if (!IsBound)
            {
                foreach (DataGridViewRow r in base.Rows)
                {
                    foreach (DataGridViewCell cell in r.Cells)
                    {
                        cell.Value = null;
                    }
                    r.HeaderCell.Value = null;
                }
            }
            foreach (DataGridViewColumn col in base.Columns)
            {
                col.HeaderText = "";
            }
            TopLeftHeaderCell.Value = null;
        }

        private void checkCell(int row, int col)
        {
            if (row < 0 || _rows.Count <= row)
            {
                throw new ArgumentOutOfRangeException("row", row, "行の番号が範囲外です。");
            }
            if (col < 0 || _cols.Count <= col)
            {
                throw new ArgumentOutOfRangeException("col", col, "列の番号が範囲外です。");
            }
        }
        #endregion

        #region 行・列
        /// <summary>行（固定行を含む）</summary>
        public new RowCollection Rows
        {
            get { return _rows; }
        }

        /// <summary>列（固定列を含む）</summary>
        public ColumnCollection Cols
        {
            get { return _cols; }
        }

        /// <summary>現在の行（固定行を数えに入れた番号）。選ばれた行が無ければ -1。固定行より前の値で選ばない。</summary>
        public int Row
        {
            get { return CurrentCell == null ? -1 : CurrentCell.RowIndex + FixedRows; }
            set
            {
                int r = value - FixedRows;
                if (r < 0)
                {
                    CurrentCell = null;
                    return;
                }
                if (base.RowCount <= r)
                {
                    throw new ArgumentOutOfRangeException("value", value, "行の番号が範囲外です。");
                }
                if (CurrentCell != null && CurrentCell.RowIndex == r)
                {
                    return;
                }
                int c = CurrentCell != null ? CurrentCell.ColumnIndex : -1;
                if (c < 0 || !base.Columns[c].Visible)
                {
                    c = -1;
                    foreach (DataGridViewColumn col in base.Columns)
                    {
                        if (col.Visible && (c < 0 || col.DisplayIndex < base.Columns[c].DisplayIndex))
                        {
                            c = col.Index;
                        }
                    }
                }
                if (0 <= c)
                {
                    CurrentCell = base.Rows[r].Cells[c];
                }
            }
        }

        /// <summary>現在の行か列が変わった後（利用者の操作でも、Row の設定でも）</summary>
        public event EventHandler RowColChange;

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            EventHandler handler = RowColChange;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _mouse = e.Location;
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _mouse = new Point(-1, -1);
            base.OnMouseLeave(e);
        }

        /// <summary>マウスのある行（固定行を数えに入れた番号）。セルの外なら -1。</summary>
        public int MouseRow
        {
            get
            {
                int row, col;
                hitTest(out row, out col);
                return row;
            }
        }

        /// <summary>マウスのある列（固定列を数えに入れた番号）。セルの外なら -1。</summary>
        public int MouseCol
        {
            get
            {
                int row, col;
                hitTest(out row, out col);
                return col;
            }
        }

        private void hitTest(out int row, out int col)
        {
            row = -1;
            col = -1;
            if (_mouse.X < 0 || _mouse.Y < 0)
            {
                return;
            }
            HitTestInfo hit = HitTest(_mouse.X, _mouse.Y);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell:
                    row = hit.RowIndex + FixedRows;
                    col = hit.ColumnIndex + FixedCols;
                    break;
                case DataGridViewHitTestType.ColumnHeader:
                    row = 0;
                    col = hit.ColumnIndex + FixedCols;
                    break;
                case DataGridViewHitTestType.RowHeader:
                    row = hit.RowIndex + FixedRows;
                    col = 0;
                    break;
                case DataGridViewHitTestType.TopLeftHeader:
                    row = 0;
                    col = 0;
                    break;
            }
        }

        /// <summary>セルに表示している文字列</summary>
        public string GetDataDisplay(int row, int col)
        {
            checkCell(row, col);
            int r = row - FixedRows;
            int c = col - FixedCols;
            object value;
            if (r < 0 && c < 0)
            {
                value = TopLeftHeaderCell.FormattedValue;
            }
            else if (r < 0)
            {
                value = base.Columns[c].HeaderText;
            }
            else if (c < 0)
            {
                value = base.Rows[r].HeaderCell.FormattedValue;
            }
            else
            {
                value = base.Rows[r].Cells[c].FormattedValue;
            }
            return value == null ? "" : value.ToString();
        }

        /// <summary>セルの四角形（クライアント座標）。show が true なら見えるところまで送る。</summary>
        public Rectangle GetCellRect(int row, int col, bool show)
        {
            checkCell(row, col);
            int r = row - FixedRows;
            int c = col - FixedCols;
            // Showing only scrolls vertically, making the row the first displayed one, and never
            // scrolls a column into view, unlike the library, which scrolls the cell into view in
            // both directions.
            if (show && 0 <= r && 0 <= c && base.Columns[c].Visible)
            {
                try
                {
                    FirstDisplayedScrollingRowIndex = r;
                }
                catch (InvalidOperationException)
                {
                }
            }
            return GetCellDisplayRectangle(c < 0 ? -1 : c, r < 0 ? -1 : r, false);
        }

        /// <summary>セルの表示の書式（フォント・余白・罫線）</summary>
        public CellStyle GetCellStyleDisplay(int row, int col)
        {
            checkCell(row, col);
            int r = row - FixedRows;
            int c = col - FixedCols;
            DataGridViewCell cell;
            if (r < 0 && c < 0)
            {
                cell = TopLeftHeaderCell;
            }
            else if (r < 0)
            {
                cell = base.Columns[c].HeaderCell;
            }
            else if (c < 0)
            {
                cell = base.Rows[r].HeaderCell;
            }
            else
            {
                cell = base.Rows[r].Cells[c];
            }
            return new CellStyle(this, cell.InheritedStyle.Clone());
        }
        #endregion

        #region 見た目・動作の設定
        /// <summary>列や行を引いて動かせるか（None だけ: 動かせない）</summary>
        public AllowDraggingEnum AllowDragging
        {
            get { return _allowDragging; }
            set
            {
                _allowDragging = value;
                // The value is only stored, and column reordering is always turned off, unlike the
                // library, where Columns lets the user drag columns.
                AllowUserToOrderColumns = false;
            }
        }

        /// <summary>セルを編集できるか</summary>
        public bool AllowEditing
        {
            get { return _allowEditing; }
            set
            {
                _allowEditing = value;
                ReadOnly = !value;
            }
        }

        /// <summary>列見出しのクリックで並べ替えるか</summary>
        public AllowSortingEnum AllowSorting
        {
            get { return _allowSorting; }
            set
            {
                _allowSorting = value;
                foreach (DataGridViewColumn col in base.Columns)
                {
                    col.SortMode = value == AllowSortingEnum.None ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
                }
            }
        }

        public new C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                // The chosen style is only stored, and the control always draws a single fixed
                // border, unlike the library, which draws the style that was set.
                base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>設計時の列の設定（この代わりでは読まない。列は DataSource か Cols で作る）</summary>
        public string ColumnInfo { get; set; }

        /// <summary>設計時の書式の設定（この代わりでは読まない）</summary>
        public string StyleInfo { get; set; }

        /// <summary>Manual ならファイルなどを落とせる（DragEnter / DragDrop はアプリが扱う）</summary>
        public DropModeEnum DropMode
        {
            get { return _dropMode; }
            set
            {
                _dropMode = value;
                AllowDrop = value != DropModeEnum.None;
            }
        }

        /// <summary>
        /// The value is only stored and changes no scrolling behaviour here, unlike the library.
        /// </summary>
        public ScrollFlags ScrollOptions { get; set; }

        public new SelectionModeEnum SelectionMode
        {
            get { return _selectionMode; }
            set
            {
                // Whatever mode is set, selection is always one whole row at a time, unlike the
                // library, which selects single cells, ranges or rows depending on the mode.
                _selectionMode = value;
                base.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                MultiSelect = false;
            }
        }
        #endregion

        #region セルの絵
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // 絵を値に持つセルは（Mono の DataGridView は Image 型の列にも文字の列を作るので）文字を出さず、CellPainting で絵を描く。
            if (e.Value is Image && 0 <= e.ColumnIndex && !(base.Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                e.Value = "";
                e.FormattingApplied = true;
                return;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex < 0 || e.ColumnIndex < 0 || base.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                return;
            }
            Image img = base.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as Image;
            if (img == null)
            {
                return;
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            Rectangle b = e.CellBounds;
            e.Graphics.DrawImage(img, b.X + (b.Width - img.Width) / 2, b.Y + (b.Height - img.Height) / 2, img.Width, img.Height);
            e.Handled = true;
        }
        #endregion
    }
}
