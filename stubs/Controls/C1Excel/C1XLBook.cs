// C1.C1Excel（C1XLBook、XLSheet、XLCell など: Excel のブックを読む）の代わり。
// .xls（BIFF）と .xlsx の読み取りは NuGet の ExcelDataReader 3.6.0 に任せ、すべてのシートの値を行と列（0 から）で持つ。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace C1.C1Excel
{
    public class C1XLBook : IDisposable
    {
        private XLSheetCollection _sheets = new XLSheetCollection();

        /// <summary>
        /// ブックを読む（形式はファイルの中身で見分ける）。読めなければ例外を投げる。
        /// 開いているほかのプログラムがあっても読めるよう、書き込みを共有して開く。
        /// </summary>
        public void Load(string fileName)
        {
            List<XLSheet> sheets = new List<XLSheet>();
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    int columns = 0;
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        rows.Add(values);
                        columns = Math.Max(columns, values.Length);
                    }
                    sheets.Add(new XLSheet(reader.Name, rows, columns));
                }
                while (reader.NextResult());
            }
            _sheets = new XLSheetCollection(sheets);
        }

        public XLSheetCollection Sheets
        {
            get { return _sheets; }
        }

        public void Dispose()
        {
            _sheets = new XLSheetCollection();
        }
    }

    /// <summary>シートの集まり（ブックの中の順）</summary>
    public class XLSheetCollection : IEnumerable
    {
        private List<XLSheet> _sheets;

        internal XLSheetCollection() : this(new List<XLSheet>())
        {
        }

        internal XLSheetCollection(List<XLSheet> sheets)
        {
            _sheets = sheets;
        }

        /// <summary>名前でシートを探す。無ければ null。</summary>
        public XLSheet this[string name]
        {
            get
            {
                foreach (XLSheet sheet in _sheets)
                {
                    if (string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return sheet;
                    }
                }
                return null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }
    }

    public class XLSheet
    {
        private List<object[]> _rows;
        private XLRowCollection _rowCollection;
        private XLColumnCollection _columnCollection;

        internal XLSheet(string name, List<object[]> rows, int columns)
        {
            Name = name;
            _rows = rows;
            _rowCollection = new XLRowCollection(rows.Count);
            _columnCollection = new XLColumnCollection(columns);
        }

        public string Name { get; private set; }

        /// <summary>行（数は使われている最後の行 + 1。途中の空の行も数える）</summary>
        public XLRowCollection Rows
        {
            get { return _rowCollection; }
        }

        /// <summary>列（数は使われている最後の列 + 1）</summary>
        public XLColumnCollection Columns
        {
            get { return _columnCollection; }
        }

        /// <summary>行 row、列 col（0 から）のセル。値の無いセルと範囲の外は null。</summary>
        public XLCell GetCell(int row, int col)
        {
            if (row < 0 || _rows.Count <= row || col < 0)
            {
                return null;
            }
            object[] values = _rows[row];
            if (values.Length <= col || values[col] == null || values[col] is DBNull)
            {
                return null;
            }
            return new XLCell(values[col]);
        }
    }

    /// <summary>
    /// This stub's row collection offers only Count, while the C1Excel row collection also returns
    /// rows by index.
    /// </summary>
    public class XLRowCollection
    {
        internal XLRowCollection(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    /// <summary>
    /// This column collection likewise offers only Count, with no columns to fetch by index as
    /// C1Excel gives.
    /// </summary>
    public class XLColumnCollection
    {
        internal XLColumnCollection(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    /// <summary>セル。Value は文字列、double（数）、DateTime（日付の書式の数）、bool、式なら保存された結果。</summary>
    public class XLCell
    {
        internal XLCell(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Value can only be read in this stub; in C1Excel it can also be set on the cell.
        /// </summary>
        public object Value { get; private set; }
    }
}
