/*
 * Loads a spreadsheet, delimited text or Access database into a list of Sheet objects that each
 * hold a header list and a small sample of rows, and keeps those files in an ordered collection.
 * The file extension picks the reader, and every reader appends sheets and sheet names to the
 * instance's two lists in the same order. The Excel and CSV readers skip leading blank rows and
 * guess whether the first non-blank row is a header from phone-number-like patterns. Blank or
 * missing header names are then filled with spreadsheet-style column letters. The collection
 * reuses already loaded sheets when the same path is added again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using C1.C1Excel;
using LumenWorks.Framework.IO.Csv;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace alleTia
{

    /// <summary>
    /// 編集対象ファイルのクラス
    /// </summary>
    public class TargetFile
    {
        /// <summary>
        /// Number of data rows kept per sheet as a sample once the header and leading blank rows
        /// are removed; a value of 0 or less disables the row limit in the Excel and Access
        /// readers.
        /// </summary>
        private const int MaxSampleRow = 20;
        /// <summary>
        /// Extra rows read beyond the sample size so that leading blank rows and the header row can
        /// be dropped and still leave up to MaxSampleRow data rows; with the defaults, at most 30
        /// rows are read.
        /// </summary>
        private const int MaxSpareRow = 10;

        private string _name;
        private string _type;
        /// <summary>
        /// Defaults to 0, so the first sheet is the target until the index or name is set.
        /// </summary>
        private int _targetSheetIndex;
        private List<Sheet> _sheets = new List<Sheet>();
        /// <summary>
        /// Kept parallel to _sheets: every reader adds a sheet and its name together, so the same
        /// index addresses both lists.
        /// </summary>
        private List<string> _sheet_names = new List<string>();

        /// <summary>
        /// Reads the whole file while constructing; a failed read throws, which is how
        /// TargetFiles.Add reports -1 for an unreadable or unsupported file.
        /// </summary>
        public TargetFile(string Name)
        {
            this._name = Name;
            this._type = this.getFileType(Name);
            if (! this.readSheets(this._name, this._type, ref this._sheets))
            {
                throw new Exception("");
            }
        }

        /// <summary>
        /// Builds an instance from already loaded data; the given lists are stored by reference, so
        /// instances built this way share their sheets and names with the source.
        /// </summary>
        public TargetFile(string Name, string Type, List<Sheet> Sheets, List<string> SheetNames)
        {
            this._name = Name;
            this._type = Type;
            this._sheets = Sheets;
            this._sheet_names = SheetNames;
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
        }

        public List<Sheet> Sheets()
        {
            return this._sheets;
        }

        /// <summary>
        /// Returns null rather than throwing for an index outside 0..Count-1.
        /// </summary>
        public Sheet Sheets(int index)
        {
            if (-1 < index && index < this._sheets.Count)
            {
                return this._sheets[index];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first sheet whose name matches, so with duplicate names (every CSV sheet is
        /// named "") only the first is reachable; no match throws ArgumentException.
        /// </summary>
        public Sheet Sheets(string Name)
        {
            foreach (Sheet sheet in this._sheets)
            {
                if (sheet.Name == Name)
                {
                    return sheet;
                }
            }
            throw new ArgumentException("指定された名前のシートはありません。", Name);
        }

        public List<string> SheetNames
        {
            get
            {
                return this._sheet_names;
            }
        }

        public int TargetSheetIndex
        {
            get
            {
                return this._targetSheetIndex;
            }
            set
            {
                this._targetSheetIndex = value;
            }
        }

        public string TargetSheetName
        {
            get
            {
                // Requires TargetSheetIndex to address an existing sheet, because Sheets(int)
                // yields null for any other index.
                return this.Sheets(this._targetSheetIndex).Name;
            }
            set
            {
                // Looks up the sheet by name first, so an unknown name throws ArgumentException
                // and the index stays unchanged.
                this._targetSheetIndex = this._sheets.IndexOf(this.Sheets(value));
            }
        }

        /// <summary>
        /// 指定したFileの形式を返します。
        /// </summary>
        /// <param name="Name">対象とする File のパス</param>
        /// <returns>".csv|.vat|.txt": "CSV",".xls|.xlsx": "Excel", "else": ""</returns>
        private string getFileType(string Name)
        {
            string rt = null;
            // The extension is lowercased, so "Book.XLSX" gives "Excel"; a path without a listed
            // extension gives "".
            switch (Path.GetExtension(Name).ToLower())
            {
                case ".csv":
                case ".vat":
                case ".txt":
                    rt = "CSV";
                    break;
                case ".xls":
                case ".xlsx":
                    rt = "Excel";
                    break;
                default:
                    rt = "";
                    break;
            }
            return rt;
        }

        /// <summary>
        /// Each reader adds sheets straight to this instance's lists through Sheets() and
        /// _sheet_names; the table, flags and skip count are per-call working values that the
        /// caller discards.
        /// </summary>
        private bool readSheets(string FileName, string FileType, ref List<Sheet> Sheets)
        {
            bool read = false;
            DataTable table = null;
            bool NoData = true;
            bool NoHeader = false;
            int skips = 0;

            // An empty type from getFileType falls to the default branch and returns false.
            switch (FileType)
            {
                case "Excel":
                    read = ReadFromExcel(FileName, ref table, ref NoData, ref NoHeader, ref skips); 
                    break;
                case "CSV":
                    read = ReadFromCSV(FileName, ref table, ref NoData, ref NoHeader, ref skips); 
                    break;
                case "Access":
                    read = ReadFromAccess(FileName, ref table, ref NoData, ref NoHeader, ref skips); 
                    break;
                default:
                    break;
            }
            return read;
        }

        /// <summary>
        /// 指定したファイルをSheetに読み込む
        /// 読み込みに失敗した時は false を返す
        /// </summary>
        private bool ReadFromExcel(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips)
        {
            return ReadFromExcel(FileName, ref table, ref no_data, ref no_header, ref skips, MaxSampleRow, MaxSpareRow);
        }

        /// <summary>
        /// For each worksheet, copies up to MaxSamples + SpareRows rows as text into a work table
        /// with columns col0, col1, …, trims columns to the rightmost one that held data, drops
        /// leading blank rows and the header row, and keeps at most MaxSamples rows.
        /// </summary>
        private bool ReadFromExcel(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips, int MaxSamples, int SpareRows)
        {
            DataTable work_table;
            DataView work_view;
            StringBuilder sb = new StringBuilder();
            bool read = false;
            List<string> header = null;
            Match pattern = null;
            string[] row_data = null;
            C1XLBook xlBook = null;
            int maxColCount = 0;

            try
            {
                xlBook = new C1XLBook();
                try
                {
                    // Any load failure ends the read with false before any sheet is added.
                    xlBook.Load(FileName);
                }
                catch (Exception ex)
                {
                    if (ex.GetType() == typeof(ArgumentException))
                    {
                        return read;
                    }
                    else
                    {
                        return read;
                    }
                }
                foreach (XLSheet xlSheet in xlBook.Sheets)
                {
                    // シートワーク用テーブルに違いにデータを読み込んで
                    // データが存在する行のみをシートテーブルにインポート
                    work_table = new DataTable();
                    // シートカラム名
                    header = new List<string>();
                    maxColCount = 0;
                    // データの有る最大列数 - 101セル以上空けた位置のデータは使用しない
                    int lastCol = -1;
                    for (int row = 0; row <= xlSheet.Rows.Count - 1; row++)
                    {
                        // With the defaults, reading stops after row index 29, that is 30 rows.
                        if (0 < MaxSamples && row == (MaxSamples + SpareRows))
                        {
                            break;
                        }
                        if (0 < row)
                        {
                            // Row 0 is added after its loop as the header values; later rows get
                            // an empty row here and are filled from row_data after the column
                            // loop.
                            work_table.Rows.Add(work_table.NewRow());
                        }
                        // Counts consecutive empty cells in the header row; it resets on each
                        // non-empty cell.
                        int NullCount_101OverFlg = 0;
                        for (int col = 0; col <= xlSheet.Columns.Count - 1; col++)
                        {
                            if (row == 0)
                            {
                                // This branch applies only after a value has been seen, so leading
                                // empty cells never stop the scan; the 102nd consecutive missing
                                // cell ends the header row, for example a value in column 1
                                // followed by missing cells up to column 103 stops at column 103.
                                if (-1 < lastCol && null == xlSheet.GetCell(row, col))
                                {
                                    NullCount_101OverFlg += 1;
                                    if (101 < NullCount_101OverFlg)
                                    {
                                        break;
                                    }
                                    header.Add("");
                                }
                                else if (null == xlSheet.GetCell(row, col) || xlSheet.GetCell(row, col).Value == null)
                                {
                                    // A cell object with a null value counts as empty but never
                                    // ends the scan on its own.
                                    NullCount_101OverFlg += 1;
                                    header.Add("");
                                }
                                else
                                {
                                    NullCount_101OverFlg = 0;
                                    lastCol = Math.Max(lastCol, col);
                                    header.Add(xlSheet.GetCell(row, col).Value.ToString());
                                }
                                // maxColCount becomes the last column index visited in row 0, and
                                // it bounds how many columns every later row reads.
                                if (maxColCount < col)
                                {
                                    maxColCount = col;
                                }
                                sb.Length = 0;
                                // Column names are positional (col0, col1, …) so rows can be
                                // copied by index and projected later by the same names.
                                sb.AppendFormat("col{0}", col);
                                work_table.Columns.Add(new DataColumn(sb.ToString()));
                            }
                            else
                            {
                                // Cells to the right of the header row's extent are ignored in
                                // data rows.
                                if (maxColCount < col)
                                {
                                    break;
                                }
                                if (null == xlSheet.GetCell(row, col) || xlSheet.GetCell(row, col).Value == null)
                                {
                                    row_data[col] = "";
                                }
                                else
                                {
                                    lastCol = Math.Max(lastCol, col);
                                    row_data[col] = xlSheet.GetCell(row, col).Value.ToString();

                                }
                            }
                        }
                        
                        if (row == 0)
                        {
                            work_table.NewRow();
                            work_table.Rows.Add(header.ToArray());
                        }
                        else
                        {
                            work_table.Rows[row].ItemArray = row_data;
                        }
                        // Sized from maxColCount after row 0, so each data row array matches the
                        // work table's column count.
                        row_data = new String[maxColCount + 1];
                    }
                   header.Clear();

                    // Cuts the column range back to the rightmost column that actually held data
                    // in any row read.
                    if (lastCol < maxColCount)
                    {
                        //一回でもnullになったらそこから左側にヘッダーが追加されるとまずいのでここで切る
                        maxColCount = lastCol;
                    }

                    for (int col = 0; col <= maxColCount; col++)
                    {
                        sb.Length = 0;
                        sb.AppendFormat("col{0}", col);
                        header.Add(sb.ToString());
                    }
                    // 空白行を削除
                    work_view = new DataView(work_table);
                    if (0 < work_view.Count)
                    {
                        // Keeps only columns col0..maxColCount, in order, as the sheet's table.
                        table = work_view.ToTable(false, header.ToArray());
                        for (int row = 0; row <= table.Rows.Count - 1; row++)
                        {
                            header.Clear();
                            no_data = true;
                            no_header = false;
                            for (int col = 0; col <= table.Columns.Count - 1; col++)
                            {
                                header.Add(table.Rows[row].ItemArray[col].ToString());
                                no_data = no_data & header[col].Length == 0;
                                // A cell with nine or more digits, dashes, hyphen variants or
                                // parentheses in a row (half- or full-width) marks the row as data
                                // rather than a header, for example "090-1234-5678".
                                pattern = Regex.Match(header[col], "[0-9０-９-－‐―\\(\\)（）]{9,}");
                                no_header = no_header | pattern.Success;
                            }
                            // Only the first non-blank row decides the outcome: the rows above it
                            // are removed and counted in skips, then the loop ends.
                            if (!no_data)
                            {
                                skips = 0;
                                if (0 < row)
                                {
                                    skips = row;
                                    for (int i1 = 1; i1 <= row; i1++)
                                    {
                                        table.Rows.RemoveAt(0);
                                    }
                                }
                                // When the row looks like data it stays as the first data row and
                                // header keeps its values only to be replaced by letters below.
                                if (no_header)
                                {
                                    break;
                                }
                                else
                                {
                                    // Otherwise the row is taken as the header: its values stay in
                                    // header and the row is removed, counting one more skipped
                                    // row.
                                    skips = skips + 1;
                                    table.Rows.RemoveAt(0);
                                    break;
                                }
                            }
                        }
                        // With no header every name becomes a column letter; otherwise only blank
                        // names do.
                        setHeader(ref header, no_header);
                        if (0 < MaxSamples)
                        {
                            while (MaxSamples < table.Rows.Count)
                            {
                                table.Rows.RemoveAt(table.Rows.Count - 1);
                            }
                        }
                        // The row count passed on is the worksheet's total row count minus the
                        // skipped leading rows, not the size of the sample.
                        Sheets().Add(new Sheet(xlSheet.Name, header, table, xlSheet.Rows.Count - skips, skips));

                        this._sheet_names.Add(xlSheet.Name);
                    }
                }
                read = true;
            }
            catch
            {
            }
            return read;
        }

        private bool ReadFromCSV(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips)
        {
            return ReadFromCSV(FileName, ref table, ref no_data, ref no_header, ref skips, MaxSampleRow, MaxSpareRow);
        }

        private bool ReadFromCSV(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips,
            int MaxSamples, int SpareRows)
        {
            bool read = false;
            List<string> header = null;
            Match pattern;
            string[] row_data;
            CsvReader csvReader = null;
            int i;
            int maxLineCnt;

            try
            {
                // Reads the text as Shift_JIS with the first record treated as data, so header
                // detection below works the same way as for Excel.
                csvReader = new CsvReader(new StreamReader(FileName, System.Text.Encoding.GetEncoding("Shift_JIS")), false);
                // Short records get empty strings for missing fields, and a record that fails to
                // parse is skipped instead of ending the read.
                csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
                csvReader.SupportsMultiline = true;
                csvReader.DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine;
                // シートワーク用テーブルに違いにデータを読み込んで
                // データが存在する行のみをシートテーブルにインポート
                table = new DataTable();
                header = new List<string>();
                i = 0;
                maxLineCnt = 0;
                // Every record is counted in maxLineCnt, but only the first MaxSamples + SpareRows
                // are stored; with MaxSamples at 0 or less none are stored.
                while (csvReader.ReadNextRecord())
                {
                    maxLineCnt++;
                    if (0 < MaxSamples && i < MaxSamples + SpareRows)
                    {
                        if (0 < i)
                        {
                            table.Rows.Add(table.NewRow());
                        }
                        // The field count of the first record fixes the number of table columns.
                        row_data = new string[csvReader.FieldCount]; // Row 分確保
            
                        for (int l_col = 0; l_col <= csvReader.FieldCount - 1; l_col++)
                        {
                            if (i == 0)
                            {
                                // Columns get default names; only row 0 creates them.
                                table.Columns.Add(new DataColumn());
                                if (csvReader[l_col] == null)
                                {
                                    header.Add("");
                                }
                                else
                                {
                                    header.Add(csvReader[l_col]);
                                }
                            }
                            else
                            {
                                if (csvReader[l_col] == null)
                                {
                                    row_data[l_col] = "";
                                }
                                else
                                {
                                    row_data[l_col] = csvReader[l_col];
                                }
                            }
                        }
                        if (i == 0)
                        {
                            table.Rows.Add(table.NewRow());
                            // The first record is stored as row 0 like any data row; header-row
                            // detection happens afterwards.
                            table.Rows[i].ItemArray = header.ToArray();
                        }
                        else
                        {
                            table.Rows[i].ItemArray = row_data;
                        }
                        i++;
                    }
                }

                // 空行を削除
                i = 0;
                // Same leading-row handling as the Excel reader: remove blank rows before the
                // first non-blank row and decide from that row whether it is a header.
                for (; i <= table.Rows.Count - 1; i++)
                {
                    header.Clear();
                    no_data = true;
                    no_header = false;
                    for (int l_cols = 0; l_cols <= table.Columns.Count - 1; l_cols++)
                    {
                        header.Add(table.Rows[i].ItemArray[l_cols].ToString());
                        no_data = no_data & 0 == header[l_cols].Length;
                        // Unlike the Excel pattern, the whole cell must look like a number
                        // starting with 0, optionally after "(", for example "(03)1234-5678" or
                        // "0120-123-456", to mark the row as data.
                        pattern = Regex.Match(header[l_cols], "^\\(?0[0-9-\\(\\)]+$");
                        no_header = no_header | pattern.Success;
                    }
                    if (!no_data)
                    {
                        skips = 0;
                        if (0 < i)
                        {
                            skips = i;
                            for (int l_rows = 1; l_rows <= i; l_rows++)
                            {
                                table.Rows.RemoveAt(0);
                            }
                        }
                        if (no_header)
                        {
                            break; 
                        }
                        else
                        {
                            // The first non-blank row is treated as the header and removed, so it
                            // counts as one more skipped row.
                            skips += 1;
                            table.Rows.RemoveAt(0);
                            break;
                        }
                    }
                }
                setHeader(ref header, no_header);
                if (0 < MaxSamples)
                {
                    while (MaxSamples < table.Rows.Count)
                    {
                        table.Rows.RemoveAt(table.Rows.Count - 1);
                    }
                }
                // A text file yields exactly one sheet, named "", whose total row count is all
                // records read minus the skipped leading rows.
                Sheets().Add(new Sheet("", header, table, maxLineCnt - skips, skips));
                _sheet_names.Add(""); // 空白文字をシート名で使われても困る
                read = true;
            }
            catch (Exception ex)
            { 
                // Only a file held open by another process produces a warning dialog, detected
                // from two fixed phrases in the exception message; any other failure just returns
                // false.
                if (-1 < ex.Message.IndexOf("ほかのユーザーが排他的に開いているか") || -1 < ex.Message.IndexOf("別のプロセスで使用されているため"))
                {

                    MessageBox.Show(FileName + "が Excelなどで使用中の可能性があります。" + Environment.NewLine + "使用中のファイルを閉じて再度追加してください。",
                        "ファイルの読み込みに失敗しました", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                // Runs on success and failure alike, which also closes the underlying
                // StreamReader.
                if (csvReader != null)
                {
                    csvReader.Dispose();
                }
            }
            return read;
        }

        private bool ReadFromAccess(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips)
        {
            return ReadFromAccess(FileName, ref table, ref no_data, ref no_header, ref skips, MaxSampleRow, MaxSpareRow);
        }

        private bool ReadFromAccess(string FileName, ref DataTable table, ref bool no_data, ref bool no_header, ref int skips, int MaxSamples, int SpareRows)
        {
            bool read = false;
            List<string> header = null;
            string[] row_data;

            OleDbConnection oleDbConnection = null;
            OleDbCommand oleDbCommand = null;
            OleDbDataReader oleDbDataReader = null;
            DataTable mdbTables = null;
            int mdbCnt;
            int maxLineCnt;
            int i;

            try
            {
                oleDbConnection = new OleDbConnection();
                OleDbConnectionStringBuilder connectionBuilder = new OleDbConnectionStringBuilder();
                // Opens the database through the Jet OLE DB provider using the file path as the
                // data source.
                connectionBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                connectionBuilder.DataSource = FileName;
                oleDbConnection.ConnectionString = connectionBuilder.ConnectionString;
                oleDbConnection.Open();
                oleDbCommand = new OleDbCommand("", oleDbConnection);
                // The restriction array filters on the fourth schema column, table type, so only
                // user tables are listed; the table name is in column index 2 of each row.
                mdbTables = oleDbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                // MDBがテーブルを１つも持っていない場合
                if (mdbTables.Rows.Count == 0)
                {
                    // A database without tables still produces one empty placeholder sheet, so the
                    // file is read successfully.
                    header = new List<string>();
                    table = new DataTable();
                    Sheets().Add(new Sheet("テーブルなし", header, table, 0, skips));
                    _sheet_names.Add("テーブルなし");
                }
                // 使用するテーブルの名称とスキーマを取得
                for (int l_tables = 0; l_tables <= mdbTables.Rows.Count - 1; l_tables++)
                {
                    header = new List<string>();
                    table = new DataTable();
                    // Doubling "]" keeps a table name such as "a]b" valid inside the [ ] quoting
                    // used by the queries below.
                    string quotedTable = mdbTables.Rows[l_tables].ItemArray[2].ToString().Replace("]", "]]");
                    oleDbCommand.CommandText = string.Format("SELECT count(*) FROM [{0}]", quotedTable);
                    // The full row count is queried separately because the sample query below
                    // limits its rows.
                    mdbCnt = (int)oleDbCommand.ExecuteScalar();
                    if (0 < MaxSamples)
                    {
                        // TOP limits the sample to MaxSamples rows; there are no leading rows to
                        // skip in a table.
                        oleDbCommand.CommandText = string.Format("SELECT TOP {1} * FROM [{0}]", quotedTable, MaxSamples);
                    }
                    else
                    {
                        oleDbCommand.CommandText = string.Format("SELECT * FROM [{0}]", quotedTable);
                    }
                    oleDbDataReader = oleDbCommand.ExecuteReader();
                    // Headers come from the database column names, so no_header is always false
                    // here and setHeader only fills blank names.
                    for (i = 0; i <= oleDbDataReader.FieldCount - 1; i++)
                    {
                        table.Columns.Add(new DataColumn(oleDbDataReader.GetName(i)));
                        header.Add(table.Columns[i].ColumnName);
                        no_header = false;
                    }
                    maxLineCnt = 0;
                    while (oleDbDataReader.Read())
                    {
                        no_data = false;
                        table.Rows.Add(table.NewRow());
                        row_data = new string[oleDbDataReader.FieldCount];
                        for (i = 0; i <= oleDbDataReader.FieldCount - 1; i++)
                        {
                            // Database nulls become empty strings so every stored value is text.
                            if (oleDbDataReader[i] == System.DBNull.Value)
                            {
                                row_data[i] = "";
                            }
                            else
                            {
                                row_data[i] = oleDbDataReader[i].ToString();
                            }
                        }
                        // maxLineCnt is the index of the row just added, since rows are appended
                        // one per record from 0.
                        table.Rows[maxLineCnt].ItemArray = row_data;
                        maxLineCnt += 1;
                    }
                    oleDbDataReader.Close();
                    setHeader(ref header, no_header);
                    // Each table becomes one sheet named after the table, with the real row count
                    // from COUNT(*).
                    Sheets().Add(new Sheet(mdbTables.Rows[l_tables].ItemArray[2].ToString(), header, table, mdbCnt, skips));
                    this._sheet_names.Add(mdbTables.Rows[l_tables].ItemArray[2].ToString());
                }
                read = true;
            }
            catch
            {
            }
            return read;
        }

        /// <summary>
        /// ヘッダー名の空欄を列記号 (A, B, ..., AA, AB, ...) で埋める。
        /// </summary>
        /// <param name="Header">ヘッダー名のリスト</param>
        /// <param name="NoHeader">ブール値、True - すべてを列記号に置き換える, False - 空欄のみ置き換える</param>
        private void setHeader(ref List<string> Header, bool NoHeader)
        {
            // Works in blocks of 26: the first block gets single letters, and block k (k ≥ 1)
            // prefixes the kth letter, so index 27 is in block i = 26 with j = 1 and becomes "AB".
            int i = 0;
            int j = 0;
            string tmp = null;

            for (i = 0; i <= Header.Count - 1; i += 26)
            {
                if (i == 0)
                {
                    tmp = "";
                }
                else
                {
                    // For i = 26 the prefix is "A" and for i = 52 it is "B".
                    tmp = Strings.Chr(Strings.Asc("A") + (i / 26) - 1).ToString();
                }
                for (j = 0; j <= 25; j++)
                {
                    if (Header.Count - 1 < i + j)
                    {
                        break;
                    }
                    // With NoHeader every name is replaced; otherwise existing non-empty names are
                    // kept.
                    if (string.IsNullOrEmpty(Header[i + j]) || NoHeader)
                    {
                        Header[i + j] = tmp + Strings.Chr(Strings.Asc("A") + j);
                    }
                }
                // Ends once every index has been visited, whether the inner loop ran out early or
                // finished an exactly full block.
                if (Header.Count - 1 < i + j)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Ordered list of TargetFile objects; every list change passes through OnValidate, so only
    /// TargetFile values can be stored.
    /// </summary>
    public class TargetFiles : System.Collections.CollectionBase
    {
        public TargetFile Item(int index)
        {
            if (-1 < index && index < List.Count)
            {
                return (TargetFile)List[index];
            }
            else
            {
                return null;
            }
        }

        public TargetFile Item(string Name)
        {
            // IndexOf throws ArgumentException for an unknown path, so this never returns null.
            return (TargetFile)List[IndexOf(Name)];
        }

        public int Add(string value)
        {
            try
            {
                // 既存ファイルの同一ファイルチェック時再チェックすることで時間かかる件
                // ここに入れるしかない気がしていたのでアップデートパッチにする。
                // 標準化対象の特定でユーザが 大量のファイルを追加する可能性があるので
                // 既存の TargetFile 存在したらコピーして返す
                for( int i = 0; i < this.List.Count; i++)
                {
                    // Paths are compared as exact strings, so a path in another letter case is
                    // read again.
                    if(((TargetFile)this.List[i]).Name == value)
                    {
                        // A duplicate path gets a new TargetFile that shares the existing type,
                        // sheets and sheet-name lists instead of reading the file again; its
                        // target sheet index starts at 0.
                        return List.Add(new TargetFile(((TargetFile)this.List[i]).Name, ((TargetFile)this.List[i]).Type, ((TargetFile)this.List[i]).Sheets(), ((TargetFile)this.List[i]).SheetNames));
                    }
                }
                return List.Add(new TargetFile(value));
            }
            catch
            {
                // Any failure, including an unreadable or unsupported file thrown by the
                // TargetFile constructor, is reported as -1 and nothing is added.
                return -1;
            }
        }

        public int IndexOf(string value)
        {
            for (int i = 0; i <= List.Count - 1; i++)
            {
                if (((TargetFile)List[i]).Name == value)
                {
                    return i;
                }
            }
            throw new System.ArgumentException("指定された名前のファイルはありません。", "Name");
        }

        public void Insert(int index, string value)
        {
            // Unlike Add, this reads the file again even if the path is already present, and a
            // read failure throws to the caller.
            List.Insert(index, new TargetFile(value));
        }

        public void Remove(string value)
        {
            List.Remove(Item(value));
        }

        public void Remove(int index)
        {
            // Looks the item up by index and then removes that object by reference, which is the
            // first occurrence of that instance.
            List.Remove(Item(index));
        }

        public bool Contains(TargetFile value)
        {
            return List.Contains(value);
        }

        public void MoveUp(int index)
        {
            // Index 0 is left in place; Swap itself does no range check.
            if (0 < index)
            {
                Swap(index - 1, index);
            }
        }

        public void MoveDown(int index)
        {
            if (index < List.Count - 1)
            {
                Swap(index, index + 1);
            }
        }

        /// <summary>
        /// Exchanges two entries through the list indexer, so each assignment goes through
        /// OnValidate.
        /// </summary>
        public void Swap(int index1, int index2)
        {
            TargetFile tf = (TargetFile)this.List[index1];
            this.List[index1] = List[index2];
            this.List[index2] = tf;
        }

        protected override void OnInsert(int index, object value)
        {
        }

        protected override void OnRemove(int index, object value)
        {
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
        }

        protected override void OnValidate(object value)
        {
            // Any value whose type is not TargetFile or derived from it is rejected before
            // insertion, replacement or removal.
            if (!typeof(TargetFile).IsAssignableFrom(value.GetType()))
            {
                throw new System.ArgumentException("value must be of type TargetFile.", "value");
            }
        }
    }
}
