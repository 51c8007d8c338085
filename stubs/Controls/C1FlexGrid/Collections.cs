// C1.Win.C1FlexGrid の行・列の集まり（RowCollection、ColumnCollection、Column）と書式（CellStyle、CellBorder）、
// 列挙型の代わり。番号は固定行・固定列を数えに入れる。
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Only None is declared here, while the C1FlexGrid enum also has values for dragging rows and
    /// columns.
    /// </summary>
    public enum AllowDraggingEnum
    {
        None,
    }

    public enum AllowSortingEnum
    {
        /// <summary>
        /// Only None is declared here, while the C1FlexGrid enum also has sorting modes.
        /// </summary>
        None,
    }

    public enum DropModeEnum
    {
        /// <summary>落とせない（既定）</summary>
        None,
        /// <summary>落とせる。落とされたものはアプリが DragDrop で扱う。</summary>
        Manual,
    }

    [Flags]
    public enum ScrollFlags
    {
        DelayedScroll = 1,
    }

    public enum SelectionModeEnum
    {
        /// <summary>行単位で 1 行を選ぶ</summary>
        Row,
    }

    public enum TextAlignEnum
    {
        /// <summary>値の型に任せる（既定）</summary>
        General,
        CenterCenter,
    }

    /// <summary>行の集まり。Count は固定行を含む。</summary>
    public class RowCollection
    {
        private C1FlexGrid _grid;
        private int _fixed = 1;
        private int _defaultSize;

        internal RowCollection(C1FlexGrid grid)
        {
            _grid = grid;
        }

        /// <summary>行の数（固定行を含む）。データ表に結び付いていないときだけ変えられる。</summary>
        public int Count
        {
            get { return ((DataGridView)_grid).RowCount + _fixed; }
            set { _grid.SetDataRowCount(value - _fixed); }
        }

        /// <summary>固定行の数（0 か 1。1 なら行 0 が列見出し）。行の数は変わらない。</summary>
        public int Fixed
        {
            get { return _fixed; }
            set
            {
                int count = Count;
                // The value is clamped to 0 or 1, so setting 2 gives 1. C1FlexGrid itself accepts
                // more than one fixed row.
                _fixed = Math.Max(0, Math.Min(1, value));
                _grid.UpdateHeaders();
                if (!_grid.IsBound)
                {
                    _grid.SetDataRowCount(count - _fixed);
                }
            }
        }

        /// <summary>行の高さ</summary>
        public int DefaultSize
        {
            get { return _defaultSize; }
            set
            {
                _defaultSize = value;
                _grid.SetRowHeight(value);
            }
        }
    }

    /// <summary>列の集まり。Count は固定列を含み、列 0 は行見出し。</summary>
    public class ColumnCollection
    {
        private C1FlexGrid _grid;
        private int _fixed = 1;
        private Column _fixedColumn;

        internal ColumnCollection(C1FlexGrid grid)
        {
            _grid = grid;
            _fixedColumn = new Column(grid, null);
        }

        internal bool FixedColumnVisible
        {
            get { return _fixedColumn.FixedVisible; }
        }

        /// <summary>列の数（固定列を含む）。データ表に結び付いていないときだけ変えられる。</summary>
        public int Count
        {
            get { return ((DataGridView)_grid).ColumnCount + _fixed; }
            set { _grid.SetDataColumnCount(value - _fixed); }
        }

        /// <summary>固定列の数（0 か 1。1 なら列 0 が行見出し）。列の数は変わらない。</summary>
        public int Fixed
        {
            get { return _fixed; }
            set
            {
                int count = Count;
                // The value is clamped to 0 or 1, so setting 3 gives 1. C1FlexGrid itself accepts
                // more than one fixed column.
                _fixed = Math.Max(0, Math.Min(1, value));
                _grid.UpdateHeaders();
                if (!_grid.IsBound)
                {
                    _grid.SetDataColumnCount(count - _fixed);
                }
            }
        }

        public Column this[int index]
        {
            get
            {
                if (index < 0 || Count <= index)
                {
                    throw new ArgumentOutOfRangeException("index", index, "列の番号が範囲外です。");
                }
                if (index < _fixed)
                {
                    return _fixedColumn;
                }
                DataGridViewColumn col = ((DataGridView)_grid).Columns[index - _fixed];
                Column c = col.Tag as Column;
                if (c == null)
                {
                    c = new Column(_grid, col);
                    col.Tag = c;
                }
                return c;
            }
        }
    }

    /// <summary>1 列。固定列（列 0）は行見出しにあたる。</summary>
    public class Column
    {
        private C1FlexGrid _grid;
        private DataGridViewColumn _column;
        private bool _fixedVisible = true;

        internal Column(C1FlexGrid grid, DataGridViewColumn column)
        {
            _grid = grid;
            _column = column;
        }

        internal bool FixedVisible
        {
            get { return _fixedVisible; }
        }

        /// <summary>列の名前（結び付けた列ではデータ表の列の名前）</summary>
        public string Name
        {
            // This has only a getter and gives "" for the fixed column, whereas C1FlexGrid lets a
            // column's Name be set.
            get { return _column == null ? "" : _column.Name; }
        }

        public bool Visible
        {
            get { return _column == null ? _fixedVisible : _column.Visible; }
            set
            {
                if (_column == null)
                {
                    _fixedVisible = value;
                    _grid.UpdateHeaders();
                }
                else
                {
                    _column.Visible = value;
                }
            }
        }

        /// <summary>この列のセルの表示の書式（設定は列に書き込む）</summary>
        public CellStyle StyleDisplay
        {
            get { return columnStyle(); }
        }

        /// <summary>この列の書式（設定は列に書き込む）</summary>
        public CellStyle StyleNew
        {
            get { return columnStyle(); }
        }

        private CellStyle columnStyle()
        {
            DataGridViewCellStyle s = _column == null ? _grid.RowHeadersDefaultCellStyle : _column.DefaultCellStyle;
            return new CellStyle(_grid, s);
        }
    }

    /// <summary>セルの書式。TextAlign の設定は元の列の書式に書き込む。</summary>
    public class CellStyle
    {
        private Control _owner;
        private DataGridViewCellStyle _style;
        private CellBorder _border = new CellBorder();

        internal CellStyle(Control owner, DataGridViewCellStyle style)
        {
            _owner = owner;
            _style = style;
        }

        public TextAlignEnum TextAlign
        {
            get { return _style.Alignment == DataGridViewContentAlignment.MiddleCenter ? TextAlignEnum.CenterCenter : TextAlignEnum.General; }
            // Only CenterCenter maps to an alignment here. Setting General clears the alignment to
            // NotSet.
            set { _style.Alignment = value == TextAlignEnum.CenterCenter ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.NotSet; }
        }

        public Font Font
        {
            // This is read-only here, whereas the C1FlexGrid CellStyle lets Font be set.
            get { return _style.Font ?? _owner.Font; }
        }

        /// <summary>背景の色</summary>
        public Color BackColor
        {
            get { return _style.BackColor; }
            set { _style.BackColor = value; }
        }

        /// <summary>文字の周りの余白</summary>
        public Margins Margins
        {
            get
            {
                Padding p = _style.Padding;
                // This returns a new copy with no setter, so margins can't be changed here as they
                // can on the C1FlexGrid CellStyle.
                return new Margins(p.Left, p.Right, p.Top, p.Bottom);
            }
        }

        public CellBorder Border
        {
            get { return _border; }
        }
    }

    /// <summary>セルの罫線（DataGridView の罫線は 1 ピクセル）</summary>
    public class CellBorder
    {
        public int Width
        {
            // This is always 1 and has no setter, unlike C1FlexGrid, where a border's width can be
            // set.
            get { return 1; }
        }
    }
}
