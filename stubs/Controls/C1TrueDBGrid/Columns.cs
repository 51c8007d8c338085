// C1.Win.C1TrueDBGrid の列・分割・書式・値の置き換えの型（C1DataColumn、C1DisplayColumn、Split、Style、ValueItems など）の代わり。
// どれも C1TrueDBGrid（DataGridView）の列に設定を書き込む。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1TrueDBGrid
{
    public enum SortDirEnum
    {
        None,
        Ascending,
        Descending,
    }

    /// <summary>
    /// Unlike the C1TrueDBGrid enum, which also offers Far and Justify alignment, this stub lists
    /// only General, Near and Center.
    /// </summary>
    public enum AlignHorzEnum
    {
        /// <summary>値の型に任せる（既定）</summary>
        General,
        Near,
        Center,
    }

    /// <summary>
    /// This stub offers only Normal and CheckBox, while the C1TrueDBGrid enum also has radio-button
    /// and combo-box presentations.
    /// </summary>
    public enum PresentationEnum
    {
        /// <summary>値をそのまま（既定）</summary>
        Normal,
        CheckBox,
    }

    public enum FlatModeEnum
    {
        Standard,
    }

    /// <summary>データ表の列の集まり（番号はデータ表の列の順）</summary>
    public class C1DataColumnCollection
    {
        private C1TrueDBGrid _grid;

        internal C1DataColumnCollection(C1TrueDBGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return ((DataGridView)_grid).Columns.Count; }
        }

        public C1DataColumn this[int index]
        {
            get
            {
                DataGridViewColumn col = ((DataGridView)_grid).Columns[index];
                C1DataColumn dc = col.Tag as C1DataColumn;
                return dc ?? new C1DataColumn(_grid, col);
            }
        }

        // 名前（データ表の列の名前、無ければ見出し）で列を探す。
        internal C1DataColumn Find(string name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].DataField == name)
                {
                    return this[i];
                }
            }
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Caption == name)
                {
                    return this[i];
                }
            }
            return null;
        }
    }

    /// <summary>データ表の 1 列</summary>
    public class C1DataColumn
    {
        private C1TrueDBGrid _grid;
        private DataGridViewColumn _column;
        private string _caption;
        private ValueItems _valueItems = new ValueItems();

        internal C1DataColumn(C1TrueDBGrid grid, DataGridViewColumn column)
        {
            _grid = grid;
            DataField = string.IsNullOrEmpty(column.DataPropertyName) ? column.Name : column.DataPropertyName;
            Display = new C1DisplayColumn(grid, this);
            Attach(column);
        }

        internal string DataField { get; private set; }

        internal C1DisplayColumn Display { get; private set; }

        internal DataGridViewColumn GridColumn
        {
            get { return _column; }
        }

        // 結び付け直した後の新しい列に、この列の設定を移す。
        internal void Attach(DataGridViewColumn column)
        {
            _column = column;
            column.Tag = this;
            if (_caption != null)
            {
                column.HeaderText = _caption;
            }
            Display.Apply();
        }

        /// <summary>列見出し</summary>
        public string Caption
        {
            get { return _caption ?? _column.HeaderText; }
            set
            {
                _caption = value;
                _column.HeaderText = value;
            }
        }

        /// <summary>列見出しの並べ替えの印</summary>
        public SortDirEnum SortDirection
        {
            get
            {
                switch (_column.HeaderCell.SortGlyphDirection)
                {
                    case SortOrder.Ascending: return SortDirEnum.Ascending;
                    case SortOrder.Descending: return SortDirEnum.Descending;
                    default: return SortDirEnum.None;
                }
            }
            set
            {
                SortOrder order = value == SortDirEnum.Ascending ? SortOrder.Ascending
                    : value == SortDirEnum.Descending ? SortOrder.Descending : SortOrder.None;
                if (_column.HeaderCell.SortGlyphDirection != order)
                {
                    if (order != SortOrder.None && _column.SortMode == DataGridViewColumnSortMode.NotSortable)
                    {
                        _column.SortMode = DataGridViewColumnSortMode.Programmatic;
                    }
                    _column.HeaderCell.SortGlyphDirection = order;
                }
            }
        }

        /// <summary>行 row のこの列の値</summary>
        public object CellValue(int row)
        {
            return _grid.GetValue(row, this);
        }

        /// <summary>行 row のこの列に表示している文字列（値の置き換えの後）</summary>
        public string CellText(int row)
        {
            return _grid.GetText(row, this);
        }

        /// <summary>現在の行のこの列の値</summary>
        public object Value
        {
            get { return _grid.GetCurrentValue(this); }
            set { _grid.SetCurrentValue(this, value); }
        }

        public ValueItems ValueItems
        {
            get { return _valueItems; }
        }
    }

    /// <summary>表示する列の集まり</summary>
    public class C1DisplayColumnCollection
    {
        private C1TrueDBGrid _grid;

        internal C1DisplayColumnCollection(C1TrueDBGrid grid)
        {
            _grid = grid;
        }

        public int Count
        {
            get { return _grid.Columns.Count; }
        }

        public C1DisplayColumn this[int index]
        {
            get { return _grid.Columns[index].Display; }
        }

        /// <summary>データ表の列の名前（無ければ見出し）で探す</summary>
        public C1DisplayColumn this[string name]
        {
            get
            {
                C1DataColumn dc = _grid.Columns.Find(name);
                if (dc == null)
                {
                    throw new ArgumentException(string.Format("列 {0} がありません。", name), "name");
                }
                return dc.Display;
            }
        }
    }

    /// <summary>表示する 1 列（幅・表示・書式）</summary>
    public class C1DisplayColumn
    {
        private C1TrueDBGrid _grid;
        private C1DataColumn _dataColumn;
        private bool? _visible;
        private int? _width;
        private Style _style;
        private Style _headingStyle;

        internal C1DisplayColumn(C1TrueDBGrid grid, C1DataColumn dataColumn)
        {
            _grid = grid;
            _dataColumn = dataColumn;
            _style = new Style(grid, Apply);
            _headingStyle = new Style(grid, Apply);
        }

        // 設定を DataGridView の列に書き込む。
        internal void Apply()
        {
            DataGridViewColumn col = _dataColumn.GridColumn;
            if (col == null)
            {
                return;
            }
            if (_visible.HasValue)
            {
                col.Visible = _visible.Value;
            }
            if (_width.HasValue)
            {
                col.Width = _width.Value;
            }
            _style.ApplyTo(col.DefaultCellStyle);
            _headingStyle.ApplyTo(col.HeaderCell.Style);
        }

        /// <summary>列の名前（データ表の列の名前）</summary>
        public string Name
        {
            get { return _dataColumn.DataField; }
        }

        public bool Visible
        {
            get { return _dataColumn.GridColumn.Visible; }
            set
            {
                _visible = value;
                Apply();
                _grid.ColumnVisibilityChanged();
            }
        }

        public int Width
        {
            get { return _dataColumn.GridColumn.Width; }
            set
            {
                _width = value;
                Apply();
            }
        }

        public C1DataColumn DataColumn
        {
            get { return _dataColumn; }
        }

        /// <summary>セルの書式</summary>
        public Style Style
        {
            get { return _style; }
        }

        /// <summary>列見出しの書式</summary>
        public Style HeadingStyle
        {
            get { return _headingStyle; }
        }
    }

    public class SplitCollection
    {
        private Split _split;

        internal SplitCollection(Split split)
        {
            _split = split;
        }

        /// <summary>分割は 1 つだけ（0, 0）</summary>
        public Split this[int row, int col]
        {
            get
            {
                // C1TrueDBGrid can hold several splits addressed by row and column, but this stub
                // keeps one split and throws ArgumentOutOfRangeException for any index other than
                // (0, 0).
                if (row != 0 || col != 0)
                {
                    throw new ArgumentOutOfRangeException("row", "分割は 1 つだけです。");
                }
                return _split;
            }
        }
    }

    public class Split
    {
        private C1DisplayColumnCollection _displayColumns;

        internal Split(C1TrueDBGrid grid)
        {
            _displayColumns = new C1DisplayColumnCollection(grid);
        }

        public C1DisplayColumnCollection DisplayColumns
        {
            get { return _displayColumns; }
        }
    }

    /// <summary>書式（横の揃え・折り返し・文字の色・フォント）。設定したものだけを書き込む。</summary>
    public class Style
    {
        private Control _owner;
        private Action _changed;
        private AlignHorzEnum _align = AlignHorzEnum.General;
        private bool? _wrapText;
        private Color _foreColor = Color.Empty;
        private Font _font;

        internal Style(Control owner) : this(owner, null)
        {
        }

        internal Style(Control owner, Action changed)
        {
            _owner = owner;
            _changed = changed;
        }

        private void changed()
        {
            if (_changed != null)
            {
                _changed();
            }
        }

        public AlignHorzEnum HorizontalAlignment
        {
            get { return _align; }
            set { _align = value; changed(); }
        }

        public bool WrapText
        {
            get { return _wrapText ?? false; }
            set { _wrapText = value; changed(); }
        }

        /// <summary>文字の色（設定が無ければグリッドの文字の色）</summary>
        public Color ForeColor
        {
            get { return _foreColor.IsEmpty ? _owner.ForeColor : _foreColor; }
            set { _foreColor = value; changed(); }
        }

        /// <summary>フォント（設定が無ければグリッドのフォント）</summary>
        public Font Font
        {
            get { return _font ?? _owner.Font; }
            set { _font = value; changed(); }
        }

        internal void ApplyTo(DataGridViewCellStyle s)
        {
            switch (_align)
            {
                case AlignHorzEnum.Near:
                    s.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    break;
                case AlignHorzEnum.Center:
                    s.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    break;
            }
            if (_wrapText.HasValue)
            {
                s.WrapMode = _wrapText.Value ? DataGridViewTriState.True : DataGridViewTriState.False;
            }
            if (!_foreColor.IsEmpty)
            {
                s.ForeColor = _foreColor;
            }
            if (_font != null)
            {
                s.Font = _font;
            }
        }
    }

    /// <summary>名前付きの書式の集まり</summary>
    public class GridStyleCollection
    {
        private Dictionary<string, Style> _styles = new Dictionary<string, Style>();

        internal GridStyleCollection(Control owner)
        {
            // エラーのある行の書式（設計時の配置が無いので、ここで決める: 赤い文字）。
            Style errorRow = new Style(owner);
            errorRow.ForeColor = Color.Red;
            _styles.Add("ErrorRow", errorRow);
        }

        public Style this[string name]
        {
            get { return _styles[name]; }
        }
    }

    /// <summary>選ばれた行の番号の集まり</summary>
    public class SelectedRowCollection
    {
        private List<int> _rows;

        internal SelectedRowCollection(List<int> rows)
        {
            _rows = rows;
        }

        public int Count
        {
            get { return _rows.Count; }
        }

        public int this[int index]
        {
            get { return _rows[index]; }
        }
    }

    /// <summary>セルの値を表示の文字列に置き換える設定</summary>
    public class ValueItems
    {
        private ValueItemCollection _values = new ValueItemCollection();

        public PresentationEnum Presentation { get; set; }

        /// <summary>true なら Values で値を表示の文字列に置き換える</summary>
        public bool Translate { get; set; }

        public ValueItemCollection Values
        {
            get { return _values; }
        }
    }

    public class ValueItemCollection
    {
        private Dictionary<string, object> _map = new Dictionary<string, object>();

        public void Add(ValueItem item)
        {
            if (!_map.ContainsKey(item.Value))
            {
                _map.Add(item.Value, item.DisplayValue);
            }
        }

        internal bool TryTranslate(string value, out object display)
        {
            return _map.TryGetValue(value, out display);
        }
    }

    /// <summary>値と、それに代えて表示するもの</summary>
    public class ValueItem
    {
        public ValueItem(string value, object displayValue)
        {
            Value = value ?? "";
            DisplayValue = displayValue;
        }

        internal string Value { get; private set; }

        internal object DisplayValue { get; private set; }
    }

    /// <summary>印刷プレビューの窓の設定（この代わりでは印刷しない）</summary>
    public class PrintPreviewWinSettings
    {
        public string Caption { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public double ZoomFactor { get; set; }
    }

    /// <summary>印刷の設定（この代わりでは印刷しない）</summary>
    public class PrintInfo
    {
        public System.Drawing.Printing.PageSettings PageSettings { get; set; }
    }
}
