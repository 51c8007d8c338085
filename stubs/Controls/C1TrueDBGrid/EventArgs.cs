// C1.Win.C1TrueDBGrid のイベントの引数（ColEventArgs、BeforeColEditEventArgs、CancelEventArgs、
// FetchRowStyleEventArgs、FilterEventArgs、RowColChangeEventArgs）の代わり。
using System;

namespace C1.Win.C1TrueDBGrid
{
    public class ColEventArgs : EventArgs
    {
        public ColEventArgs(int colIndex)
        {
            ColIndex = colIndex;
        }

        /// <summary>列の番号（データ表の列の順）</summary>
        public int ColIndex { get; private set; }
    }

    public class BeforeColEditEventArgs : EventArgs
    {
        public BeforeColEditEventArgs(C1DisplayColumn column)
        {
            Column = column;
        }

        public C1DisplayColumn Column { get; private set; }

        public bool Cancel { get; set; }
    }

    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class FetchRowStyleEventArgs : EventArgs
    {
        public FetchRowStyleEventArgs(int row, Style cellStyle)
        {
            Row = row;
            CellStyle = cellStyle;
        }

        /// <summary>行の番号（0 から）</summary>
        public int Row { get; private set; }

        /// <summary>この行に使う書式。設定したものだけが行のセルに使われる。</summary>
        public Style CellStyle { get; private set; }
    }

    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs(string condition)
        {
            Condition = condition;
        }

        public string Condition { get; private set; }
    }

    public class RowColChangeEventArgs : EventArgs
    {
        public RowColChangeEventArgs(int lastRow)
        {
            LastRow = lastRow;
        }

        /// <summary>前の行（結び付けた後の最初の位置決めでは -1）</summary>
        public int LastRow { get; private set; }
    }
}
