/*
 * Keeps a list of fax recipients in a Jet database file: t_row holds one row per recipient (fax
 * number, digits-only number, status, send flag), and t_data holds one cell per row and column
 * with its Shift_JIS byte length and line count. Loading a file creates or picks an import record
 * and pulls its rows into the in-memory ImportedTable. It also fills per-column length and line
 * extremes, builds SendTargets and counts flagged rows. Most writes go straight to the file, then
 * rerun ResetRowCount to rebuild that state and raise RowDataChanged. ExclusiveFile holds the
 * exclusion list and saved conditions, and the nested import, table and column classes insert and
 * read their own metadata rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;

using System.Data;
using System.Data.OleDb;

using System.Windows.Forms;
using System.IO;

using JRO;

namespace AtesakiDb
{
    /// <summary>
    /// Holds the state of one recipient file: the current import, the tables cached from it, a
    /// cursor position and the derived statistics. Methods that take no connection open and close
    /// their own. The ones that go through _conn and _cmd close them only when NeedClosing said
    /// they were not already open, so a caller that keeps _conn open through SetConnection or
    /// OpenDb() shares one connection across calls.
    /// </summary>
    public class Db : IDisposable
    {
        //一時ファイルの名前を保存するテンポラリディレクトリ内の変数
        public const string DefaultDbFile = "bfsct.bfs";
        public const string DefaultExclusiveFile = "bfsct.bfs";
        /// <summary>
        /// Static, like the other three statistic arrays below, so every Db instance shares them
        /// and they hold whatever SetMinMax or ResetMinMax stored last. Index i belongs to
        /// id_column i, which is the 項目{i+1} column of ImportedTable.
        /// </summary>
        private static int[] _maxLength;
        private static int[] _minLength;
        private static int[] _maxLines;
        private static int[] _minLines;
        private String _dbFile;
        /// <summary>
        /// Position set through Cursor; the write paths keep it at 0 when RowCount is 0 and at
        /// least 1 otherwise.
        /// </summary>
        private int _cursor;
        private int _rowcount;
        private DataRow _row;
        /// <summary>
        /// Sample strings parallel to the length and line arrays: entry i is the data of the lowest
        /// id_row in column i whose length or lines equals that extreme, or an empty string when no
        /// row matches.
        /// </summary>
        private string[] _longestData;
        private string[] _shortestData;
        private string[] _maxLinesString;
        private string[] _minLinesString;

        //普段のコネクションです
        private OleDbConnection _conn = null;
        /// <summary>
        /// Shared connection and command for the overloads that check NeedClosing. SetConnection
        /// can hand in a caller's open pair. CloseDb disposes both but leaves the fields pointing
        /// at the disposed objects, and the next OpenDb replaces the connection because its state
        /// is Closed.
        /// </summary>
        private OleDbCommand _cmd = null;

        /// <summary>
        /// Replaced by the DbFile setter, SetFile(string) and DropData. Most queries filter on
        /// Import.IdImport, and Import.CurrentTable supplies the column count.
        /// </summary>
        public import Import { get; private set; }

        public DataTable ResultTable { get; set; }

        /// <summary>
        /// All rows of the current import: the five status columns 整理番号, ハイフン無し, FAX番号, エラー and
        /// 送信フラグ, then 項目1, 項目2 and so on. 整理番号 is id_row and the primary key. Null when the import
        /// has no table.
        /// </summary>
        private DataTable ImportedTable { get; set; }
        /// <summary>
        /// Copy taken from ImportedTable by SetSelectedData: either the rows matching a filter or,
        /// through the parameterless overload, those with 送信フラグ true. Page windows in
        /// GetSqlWithLimit index into it.
        /// </summary>
        private DataTable SendTargets { get; set; }
        private DataTable ExclusiveTable { get; set; }
        /// <summary>
        /// Keyed by the digits-only fax number with the remarks as value; rebuilt by each
        /// SetExclusiveTable and read by IsExclusive.
        /// </summary>
        public Dictionary<string, string> ExclusiveNumbers { get; private set; }
        /// <summary>
        /// Setting a path opens a new import: the import constructor inserts a fresh t_import_info
        /// row with no tables, so the load in SetFile finds no CurrentTable and ImportedTable stays
        /// null. SetFile(string) is the route that reopens the latest stored import. An empty
        /// string only resets the length arrays.
        /// </summary>
        public string DbFile
        {
            get
            {
                return _dbFile;
            }
            set
            {
                _dbFile = value;
                if (_dbFile == "")
                {
                    ResetMinMax();
                }
                else
                {
                    Import = new import(DbFile);
                    SetFile();
                }
            }
        }
        public String ExclusiveFile { get; set; }


        /// <summary>
        /// True only while SetMinMax is running its queries; its finally clears it, so it also ends
        /// false after an error.
        /// </summary>
        public bool DoCounting { get; private set; }

        private string _filterCondition = "";
        /// <summary>
        /// Setting a condition turns each * into %, both LIKE wildcards in DataView filter syntax,
        /// and rebuilds SendTargets from every ImportedTable row that matches, whatever its 送信フラグ.
        /// For example 項目1 like 'A*' becomes 項目1 like 'A%'; an empty value makes SendTargets a copy
        /// of all rows.
        /// </summary>
        public String FilterCondition
        {
            get
            {
                if (_filterCondition == "")
                {
                    return "";
                }
                return _filterCondition;
            }
            set
            {
                _filterCondition = value;
                if (_filterCondition != "")
                {
                    _filterCondition = _filterCondition.Replace("*", "%");
                }
                SetSelectedData(_filterCondition);
            }
        }

        /// <summary>
        /// Stored with its order by prefix; the setter adds the prefix to whatever text it is
        /// given.
        /// </summary>
        private string _sortCondition = " order by 整理番号";
        /// <summary>
        /// A value such as 項目2 Desc is split at its first space, giving TargetColumn 項目2 and
        /// Inequality &gt;=. Any value without Desc after its first character, including lowercase
        /// desc, becomes TargetColumn whole with &lt;=. The stored text is then ' order by 項目2
        /// Desc', and Cursor goes to 1, raising CursorChanged. An empty value is stored as empty
        /// and leaves TargetColumn, Inequality and Cursor alone.
        /// </summary>
        public String SortCondition
        {
            get
            {
                if (_sortCondition == "")
                {
                    return "";
                }
                return _sortCondition;
            }
            set
            {
                _sortCondition = value;
                if (_sortCondition != "")
                {
                    if (_sortCondition.IndexOf("Desc") > 0)
                    {
                        TargetColumn = _sortCondition.Substring(0, _sortCondition.IndexOf(" "));
                        Inequality = ">=";
                    }
                    else
                    {
                        TargetColumn = _sortCondition;
                        Inequality = "<=";
                    }
                    _sortCondition = " order by " + _sortCondition;
                    Cursor = 1;
                }
            }
        }

        private string _targetColumn = "整理番号";
        public string TargetColumn
        {
            get
            {
                return _targetColumn;
            }
            private set
            {
                _targetColumn = value;
            }
        }

        private string _inequality = "<=";
        public string Inequality
        {
            get
            {
                return _inequality;
            }
            private set
            {
                _inequality = value;
            }
        }

        /// <summary>
        /// Pages needed to show SendTargets at size rows each, rounded up: 23 targets at size 10
        /// give 2.3, so 3 pages; no SendTargets gives 0.
        /// </summary>
        public int MaxPage(int size)
        {
            return (int)Math.Ceiling(SendTargetsRowCount * 1.0 / size);
        }

        //int型依存のSQL文生成
        /// <summary>
        /// 指定した番号間(一括送信する全データ）のSELECT SQL文を作成
        /// </summary>
        /// <param name="nStart"></param>
        /// <param name="nEnd"></param>
        /// <returns></returns>
        private static StringBuilder SetSQL(int nStart, int nEnd)
        {
            // Inclusive range filter on 整理番号: SetSQL(3, 7) gives 3<=整理番号 and 整理番号<=7.
            StringBuilder sqlBuffer = new StringBuilder();
            sqlBuffer.AppendFormat("{0}<=整理番号 and 整理番号<={1}", nStart, nEnd);
            return sqlBuffer;
        }


        public event EventHandler CursorChanged;

        /// <summary>
        /// Every set raises CursorChanged, even when the value does not change.
        /// </summary>
        public int Cursor
        {
            get
            {
                return _cursor;
            }
            set
            {
                _cursor = value;
                OnCursorChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens its own connection for the search below; any failure returns 0.
        /// </summary>
        private int Get整理番号FromCursor(int cursor)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            int result = 0;
            try
            {
                this.OpenDb(ref conn, ref cmd);

                result = Get整理番号FromCursor(ref cmd, cursor, cursor);

                CloseDb(ref conn, ref cmd);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Finds the 整理番号 of row number cursor_start + 1 in ascending 整理番号 order. It counts
        /// ImportedTable rows from 0 up to a guess and moves the guess by the shortfall. With 整理番号
        /// values 1, 2, 5, 6 and cursor_start 3, the guess 3 counts 2, so it moves by 2 to 5. That
        /// counts 3, so it moves by 1 to 6, which counts 4 and is returned.
        /// </summary>
        private int Get整理番号FromCursor(ref OleDbCommand cmd, int cursor_start, int cursor)
        {
            int only_one_count = GetCount(cmd, 0, cursor, "");
            if (only_one_count == cursor_start + 1) { return cursor; }
            int diff = cursor_start + 1 - only_one_count;
            return Get整理番号FromCursor(ref cmd, cursor_start, cursor + diff);
        }

        protected void OnCursorChanged(object sender, EventArgs e)
        {
            if (CursorChanged != null)
            {
                CursorChanged(sender, e);
            }
        }

        /// <summary>
        /// Number of t_row rows of the current import whose flag_send is true, as last counted in
        /// the file by ResetRowCount; it does not follow SendTargets.
        /// </summary>
        public int RowCount
        {
            get
            {
                return _rowcount;
            }
            private set
            {
                _rowcount = value;
            }
        }

        /// <summary>
        /// Counts the in-memory SendTargets, so it follows the last filter applied; 0 when none is
        /// built, where SelectedRowCount gives -1.
        /// </summary>
        public int SendTargetsRowCount
        {
            get
            {
                if (SendTargets == null) { return 0; }
                return SendTargets.Rows.Count;
            }
        }

        public DataRow Row
        {
            get
            {
                return _row;
            }
            set
            {
                _row = value;
            }
        }

        /// <summary>
        /// Returns the data cells of Row, skipping its first five status columns; the count comes
        /// from Import.CurrentTable. With three imported columns it returns Row[5], Row[6] and
        /// Row[7], that is 項目1 to 項目3. Row must have been set to a row shaped like ImportedTable.
        /// </summary>
        public string[] RowFields
        {
            get
            {
                string[] fields = new string[Import.CurrentTable.Columns.Count];
                for (int i = 0; i < Import.CurrentTable.Columns.Count; i++)
                {
                    fields[i] = _row[i + 5].ToString();
                }
                return fields;
            }
        }

        /// <summary>
        /// MinLength and MaxLength hold, per column, the smallest and largest Shift_JIS byte length
        /// of a cell's longest line; MinLines and MaxLines hold the fewest and most lines.
        /// SetMinMax fills them, with 0 for a column without data and five -1 entries after a
        /// failure.
        /// </summary>
        public int[] MinLength
        {
            get
            {
                return _minLength;
            }
            private set
            {
                _minLength = value;
            }
        }

        public int[] MaxLength
        {
            get
            {
                return _maxLength;
            }
            private set
            {
                _maxLength = value;
            }
        }

        public int[] MinLines
        {
            get
            {
                return _minLines;
            }
            private set
            {
                _minLines = value;
            }
        }

        public int[] MaxLines
        {
            get
            {
                return _maxLines;
            }
            private set
            {
                _maxLines = value;
            }
        }

        /// <summary>
        /// Sample cell text for each extreme, filled by the four Set...Row helpers through
        /// SetMinMaxDataRow.
        /// </summary>
        public string[] MaxLengthStrings
        {
            get
            {
                return _longestData;
            }
            private set
            {
                _longestData = value;
            }
        }

        public string[] MinLengthStrings
        {
            get
            {
                return _shortestData;
            }
            private set
            {
                _shortestData = value;
            }
        }

        public string[] MaxLinesStrings
        {
            get
            {
                return _maxLinesString;
            }
            private set
            {
                _maxLinesString = value;
            }
        }

        public string[] MinLinesStrings
        {
            get
            {
                return _minLinesString;
            }
            private set
            {
                _minLinesString = value;
            }
        }

        /// <summary>
        /// Raised at the end of SetMinMax, also after a query failure there. It is not raised when
        /// the import has no tables, since that case returns early.
        /// </summary>
        public event EventHandler CountLengthCompleted;
        /// <summary>
        /// Raised by DeleteRow, UpdateRow, DropData, and by InsertRow when updateStatus is true.
        /// The count passed is 1 on success, 0 on failure, or the old RowCount for DropData.
        /// </summary>
        public event EventHandler RowDataChanged;

        public Db()
        {
            Initialize("");
        }

        public Db(string filename)
        {
            Initialize(filename);
        }

        /// <summary>
        /// ResetMinMax runs first so the length arrays exist even when the file name is empty and
        /// no load happens. Setting Cursor here raises CursorChanged, but no handler can be
        /// attached yet inside the constructor.
        /// </summary>
        private void Initialize(string filename)
        {
            ResetMinMax();
            DbFile = filename;
            Cursor = 0;
            RowCount = 0;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// 宛先DBファイルが指定されていない場合は新規ファイルを作成
        /// </summary>
        private void SetFile()
        {
            //初回起動時はなんもしない
            if (DbFile == "") { return; }

            // Runs when DbFile is set to a path. OpenDb creates the file from the template if it
            // is missing and refreshes MaxIdRow. SetMinMax then computes the statistics, and
            // ResetRowCount reloads ImportedTable, recomputes them and counts flagged rows. Errors
            // from those steps are shown and the connection is still closed.
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                this.OpenDb(ref conn, ref cmd);

                try
                {
                    SetMinMax(ref conn, ref cmd);

                    ResetRowCount(ref conn, ref cmd);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                CloseDb(ref conn, ref cmd);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
            }
        }

        public bool SetFile(string DbFile)
        {
            // The parameter hides the DbFile property, so each DbFile in this method is the
            // argument. It is stored in _dbFile directly, skipping the setter, so no new import
            // row is inserted.
            if (DbFile == "") { return false; }

            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            //ファイルパス格納
            _dbFile = DbFile;

            try
            {
                OpenDb(ref conn, ref cmd, DbFile);

                try
                {
                    // When no t_import_info row has the id int.MaxValue, the import constructor
                    // falls back to the highest id_import and loads that import with its tables
                    // and columns. ImportedTable, the statistics and RowCount are then rebuilt for
                    // it.
                    Import = new import(ref conn, ref cmd, DbFile, int.MaxValue);
                    SetImportedData(ref conn, ref cmd);
                    SetMinMax(ref conn, ref cmd);

                    ResetRowCount(ref conn, ref cmd);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
            }

            return true;
        }

        private void ResetMinMax()
        {
            // Only the two length arrays get the five -1 placeholders; MinLines, MaxLines and the
            // sample string arrays keep their values.
            MaxLength = new int[] { -1, -1, -1, -1, -1 };
            MinLength = new int[] { -1, -1, -1, -1, -1 };
        }

        private void SetMinMax()
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            try
            {
                // Opens its own connection. The finally sets Cursor to 1 when RowCount is positive
                // and to 0 otherwise, which raises CursorChanged.
                this.OpenDb(ref conn, ref cmd);
                SetMinMax(ref conn, ref cmd);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
                Cursor = RowCount == 0 ? 0 : 1;
            }
        }

        private void SetMinMax(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            DoCounting = true;

            try
            {
                // With no tables the method returns here. The finally still rebuilds SendTargets
                // and clears DoCounting, but CountLengthCompleted is not raised and the arrays
                // keep their old values.
                if (Import.Tables.Count == 0) { return; }

                MinLength = new int[Import.CurrentTable.Columns.Count];
                MaxLength = new int[Import.CurrentTable.Columns.Count];
                MinLines = new int[Import.CurrentTable.Columns.Count];
                MaxLines = new int[Import.CurrentTable.Columns.Count];

                for (int i = 0; i < Import.CurrentTable.Columns.Count; i++)
                {
                    // One aggregate query per column, limited to the current import. A column with
                    // no t_data rows yields DBNull in the first field, which sets all four values
                    // to 0.
                    cmd.CommandText = string.Format("SELECT Min(length), Max(length), Min(lines), Max(lines) FROM t_data where id_import={0} and id_column={1};", Import.IdImport, i);

                    OleDbDataReader rd = cmd.ExecuteReader();

                    if (rd.Read() == false || rd[0] == DBNull.Value)
                    {
                        MinLength[i] = 0;
                        MaxLength[i] = 0;
                        MinLines[i] = 0;
                        MaxLines[i] = 0;
                    }
                    else
                    {
                        MinLength[i] = (int)rd[0];
                        MaxLength[i] = (int)rd[1];
                        MinLines[i] = (int)rd[2];
                        MaxLines[i] = (int)rd[3];
                    }

                    rd.Close();
                }

                SetMaxLengthDataRow(ref conn, ref cmd);
                SetMinLengthDataRow(ref conn, ref cmd);

                SetMaxLinesStringRow(ref conn, ref cmd);
                SetMinLinesStringRow(ref conn, ref cmd);
            }
            catch
            {
                // Any failure, including one in the sample string queries, leaves the four number
                // arrays at five -1 entries whatever the column count.
                MaxLength = new int[] { -1, -1, -1, -1, -1 };
                MinLength = new int[] { -1, -1, -1, -1, -1 };
                MaxLines = new int[] { -1, -1, -1, -1, -1 };
                MinLines = new int[] { -1, -1, -1, -1, -1 };
            }
            finally
            {
                // An empty filter makes SendTargets a copy of every ImportedTable row, replacing
                // any earlier filter or the flagged-only set.
                SetSelectedData("");

                DoCounting = false;
            }
            OnCountLengthCompleted(this, EventArgs.Empty);
        }

        protected void OnCountLengthCompleted(object sender, EventArgs e)
        {
            if (CountLengthCompleted != null)
            {
                CountLengthCompleted(sender, e);
            }
        }

        private void SetMaxLengthDataRow(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            Console.WriteLine("SetMaxLengthDataRow");
            StringCollection sc = SetMinMaxDataRow(ref conn, ref cmd, MaxLength, false);

            MaxLengthStrings = new string[sc.Count];
            sc.CopyTo(MaxLengthStrings, 0);
        }

        private void SetMinLengthDataRow(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            Console.WriteLine("SetMinLengthDataRow");
            StringCollection sc = SetMinMaxDataRow(ref conn, ref cmd, MinLength, false);

            MinLengthStrings = new string[sc.Count];
            sc.CopyTo(MinLengthStrings, 0);
        }

        private void SetMaxLinesStringRow(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            Console.WriteLine("SetMaxLengthDataRow");
            StringCollection sc = SetMinMaxDataRow(ref conn, ref cmd, MaxLines, true);

            MaxLinesStrings = new string[sc.Count];
            sc.CopyTo(MaxLinesStrings, 0);
        }

        private void SetMinLinesStringRow(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            Console.WriteLine("SetMinLengthDataRow");
            StringCollection sc = SetMinMaxDataRow(ref conn, ref cmd, MinLines, true);

            MinLinesStrings = new string[sc.Count];
            sc.CopyTo(MinLinesStrings, 0);
        }

        private StringCollection SetMinMaxDataRow(ref OleDbConnection conn, ref OleDbCommand cmd, int[] lengthArray, bool isLines)
        {
            // For each column i it fetches the data of the first row by id_row whose length or
            // lines equals lengthArray[i]. A value that no row has, such as -1, or a DBNull result
            // gives an empty string. The result has one entry per element of lengthArray, so the
            // sample arrays take the length of the array passed in.
            StringBuilder sb = new StringBuilder();
            StringCollection result = new StringCollection();

            for (int i = 0; i < lengthArray.Length; i++)
            {
                sb.Length = 0;
                sb.AppendFormat(
                    "select top 1 data from t_data where id_import={0} and id_column={1} and {2}={3} order by id_import, id_column, id_row",
                    Import.IdImport, i, isLines ? "lines" : "length", lengthArray[i]
                    );
                cmd.CommandText = sb.ToString();
                object read = cmd.ExecuteScalar();
                result.Add(read == DBNull.Value || read == null ? "" : read.ToString());
            }

            return result;
        }

        public int GetConditionedRowCount(string condition)
        {
            int result = 0;
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            try
            {
                result = GetConditionedRowCount(ref conn, ref cmd, condition);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result = 0;
            }
            return result;
        }

        public int GetConditionedRowCount(ref OleDbConnection conn, ref OleDbCommand cmd, string condition)
        {
            // The count comes from the in-memory ImportedTable through a DataView filter, not from
            // a query; a null ImportedTable gives 0. A filter with bad syntax throws, which the
            // overload above shows and turns into 0.
            int result = 0;

            DataView dv = new DataView(ImportedTable);

            if (dv.Table == null)
            {
                result = 0;
            }
            else
            {
                dv.RowFilter = condition;
                result = dv.Count;
            }

            return result;
        }

        #region "ソートや抽出をしながら発送対象を取得、これを抽出後にSendTargetsへ格納する"

        public void SetSelectedData(string condition)
        {
            // ToTable copies the matching rows, so SendTargets does not follow later changes to
            // ImportedTable until this runs again. A null ImportedTable gives a DataView without a
            // table, and SendTargets becomes null.
            DataView dv = new DataView(ImportedTable);

            if (dv.Table == null)
            {
                SendTargets = null;
            }
            else
            {
                dv.RowFilter = condition;
                SendTargets = dv.ToTable();
            }
        }
        #endregion

        public void ResetRowCount()
        {
            // NeedClosing is read before opening. True means no usable shared connection existed,
            // so this call owns the one it opens and closes it in finally; an already open _conn
            // is left open.
            bool close = this.NeedClosing();
            try
            {
                this.OpenDb(ref _conn, ref _cmd);
                ResetRowCount(ref _conn, ref _cmd);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref _conn, ref _cmd); }
            }
        }

        private void ResetRowCount(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            // Reloads ImportedTable, recomputes the statistics, then counts flagged rows in the
            // file. SetMinMax runs after SetImportedData, so its empty-filter SetSelectedData is
            // the last to set SendTargets, which then holds every ImportedTable row. A failed
            // count is shown and leaves RowCount 0.
            int result = 0;

            SetImportedData(ref conn, ref cmd);
            SetMinMax(ref conn, ref cmd);

            try
            {
                if (conn == null)
                {
                    result = 0;
                }
                else
                {
                    cmd.CommandText = string.Format("select count(*) from t_row where id_import={0} and flag_send=true", Import.IdImport);
                    result = int.Parse(cmd.ExecuteScalar().ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                result = 0;
            }
            RowCount = result;
        }

        /// <summary>
        /// 発送対象の行を取得。
        /// </summary>
        /// <returns></returns>
        public DataTable GetRows()
        {
            // All rows with status columns, no limit, sorted by 整理番号.
            return GetRows("", 0, true);
        }
        public DataTable GetRows(string condition)
        {
            return GetRows(condition, 0, true);
        }
        public DataTable GetRows(string condition, string order)
        {
            return GetRows(condition, 0, true, order);
        }
        /// <summary>
        /// 発送対象の行を取得。条件は指定可。設定した行数より上にあるものだけを取得できる。
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public DataTable GetRows(string condition, int limit, bool includeStatus)
        {
            // Sorts by 整理番号 unless an order is given.
            return GetRows(condition, limit, includeStatus, "整理番号");
        }
        public DataTable GetRows(string condition, int limit, bool includeStatus, string order)
        {
            // Uses the cached ImportedTable, loading it only when none exists yet; a null table
            // gives a DataView without a table, and the method returns null.
            DataView dataview = new DataView(GetImportedData(false));

            if (dataview.Table == null) { return null; }
            dataview.RowFilter = condition;
            dataview.Sort = order;

            // With status columns, the full filtered and sorted view is returned and limit is
            // ignored.
            if (includeStatus)
            {
                return dataview.ToTable();
            }

            // Without status columns only the 項目 columns from index 5 on are kept, so 整理番号 is left
            // out of the result as well.
            string[] cols = new string[ImportedTable.Columns.Count - 5];
            for (int i = 5; i < ImportedTable.Columns.Count; i++)
            {
                cols[i - 5] = ImportedTable.Columns[i].ColumnName;
            }

            // limit cuts by 整理番号 value. Sorted by 整理番号 with matching ids 2, 4, 7, 9 and limit 2,
            // the row at index 2 has 整理番号 7, so the filter gains 整理番号<7 and rows 2 and 4 remain.
            // This keeps exactly the first limit rows only when the order is ascending by 整理番号.
            // The parentheses keep an or inside condition grouped.
            if (0 < limit)
            {
                DataTable buf = dataview.ToTable();

                if (limit < buf.Rows.Count)
                {
                    dataview.RowFilter = (condition == "" ? "" : "(" + condition + ") and ") + string.Format("整理番号<{0}", buf.Rows[limit][0]);
                }
            }

            return dataview.ToTable(false, cols);
        }

        /// <summary>
        /// とにかく全データを引っ抜いてきて配置する。取り出す時にstatus情報は除く。
        /// </summary>
        /// <returns></returns>
        public DataTable GetImportedData(bool reload)
        {
            // Returns the cached table unless reload is set. On a load error the message is shown
            // and whatever ImportedTable then holds is returned: null, the earlier table or a
            // partly filled one.
            if (ImportedTable != null && !reload) { return ImportedTable; }

            bool close = NeedClosing();

            try
            {
                this.OpenDb(ref _conn, ref _cmd);
                SetImportedData(ref _conn, ref _cmd);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref _conn, ref _cmd); }
            }
            return ImportedTable;
        }

        /// <summary>
        /// とにかく全データを引っ抜いてきて配置する。取り出す時にstatus情報は除く。
        /// </summary>
        private void SetImportedData(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            // Builds the table in steps: first the status columns from t_row, then one query per
            // imported column whose cells Merge joins onto the rows by the 整理番号 key. Without a
            // current table ImportedTable becomes null and SendTargets is left as it was.
            if (Import.CurrentTable == null)
            {
                ImportedTable = null;
                return;
            }

            ImportedTable = new DataTable();
            ImportedTable.Columns.Add("整理番号", Type.GetType("System.Int32"));
            ImportedTable.Columns.Add("ハイフン無し", Type.GetType("System.String"));
            ImportedTable.Columns.Add("FAX番号", Type.GetType("System.String"));
            ImportedTable.Columns.Add("エラー", Type.GetType("System.Int32"));
            ImportedTable.Columns.Add("送信フラグ", Type.GetType("System.Boolean"));
            ImportedTable.Columns["送信フラグ"].Caption = "送信";

            ImportedTable.PrimaryKey = new DataColumn[] { ImportedTable.Columns[0] };

            DataTable dt = new DataTable();

            StringBuilder sb = new StringBuilder();
            sb.Append("select ");
            sb.AppendFormat("id_row as 整理番号, fax_nohyphen as ハイフン無し, fax as FAX番号, status as エラー, flag_send as 送信フラグ from t_row where id_import={0}", Import.IdImport);
            sb.Append(" order by id_row");

            OleDbDataAdapter da = new OleDbDataAdapter(sb.ToString(), conn);
            da.Fill(ImportedTable);

            for (int i = 0; i < Import.CurrentTable.Columns.Count; i++)
            {
                sb.Length = 0;
                // Column i of t_data becomes 項目{i+1}: for i = 0 the query reads id_column 0 as
                // 項目1.
                sb.AppendFormat("select id_row as 整理番号, data as 項目{1} from t_data where id_import={0} and id_column={2} order by id_row", Import.IdImport, i + 1, i);

                // The same scratch table is cleared and its schema reset on each pass, so each
                // Merge brings only the new 項目 column and its key.
                dt.Clear();
                dt.Reset();
                dt.Columns.Add("整理番号", Type.GetType("System.Int32"));
                dt.Columns.Add(string.Format("項目{0}", i + 1), Type.GetType("System.String"));

                //キャプションの初期化
                dt.Columns[string.Format("項目{0}", i + 1)].Caption = Import.CurrentTable.Columns[i].NameColumn;

                dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };

                da = new OleDbDataAdapter(sb.ToString(), conn);
                da.Fill(dt);

                // AddWithKey adds the new column to ImportedTable. Rows whose key already exists
                // get the cell, and a t_data id_row without a t_row row is appended as a new row
                // with empty status columns.
                ImportedTable.Merge(dt, false, MissingSchemaAction.AddWithKey);
            }

            //要らない行を削除
            for (int i = ImportedTable.Rows.Count - 1; -1 < i; i--)
            {
                // Walks up from the last row and removes rows whose エラー is DBNull, stopping at the
                // first row that has a value. Rows appended by Merge carry no エラー and sit at the
                // end, so they are removed here.
                if (ImportedTable.Rows[i]["エラー"] == DBNull.Value)
                {
                    ImportedTable.Rows.RemoveAt(i);
                    continue;
                }
                break;
            }

            // Leaves SendTargets as the rows with 送信フラグ true.
            SetSelectedData();
        }

        private void SetSelectedData()
        {
            // GetRows reads the cached ImportedTable that SetImportedData has just built, with
            // status columns included.
            SendTargets = GetRows("送信フラグ=true");
        }

        private static void AddColumn(DataTable dt, OleDbDataReader rdr)
        {
            // Adds columns only to an empty table: seven text columns, 整理番号 and FAX番号 first, when
            // the reader has seven fields, otherwise the five 項目 columns.
            if (dt.Columns.Count == 0)
            {
                if (rdr.FieldCount == 7)
                {
                    dt.Columns.Add("整理番号");
                    dt.Columns.Add("FAX番号");
                    dt.Columns.Add("項目1");
                    dt.Columns.Add("項目2");
                    dt.Columns.Add("項目3");
                    dt.Columns.Add("項目4");
                    dt.Columns.Add("項目5");
                }
                else
                {
                    dt.Columns.Add("項目1");
                    dt.Columns.Add("項目2");
                    dt.Columns.Add("項目3");
                    dt.Columns.Add("項目4");
                    dt.Columns.Add("項目5");
                }
            }
        }

        /// <summary>
        /// ファックス番号とその行のデータを渡すと宛先に挿入します。
        /// </summary>
        /// <param name="fax"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public int InsertRow(string fax, List<string> columns)
        {
            // Status -1 stores a row whose flag_send is false, since only STATUS.エラーなし turns it
            // on.
            return InsertRow(fax, columns, -1);
        }

        public int InsertRow(string fax, List<string> columns, int status)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                // This OpenDb overload also refreshes MaxIdRow. A failure to open returns 0, while
                // a failure inside the insert is handled there and returns -1.
                this.OpenDb(ref conn, ref cmd);

                return InsertRow(ref conn, ref cmd, fax, columns, status);
            }
            catch (Exception ex) { CantWriteError(ex); return 0; }
            finally { CloseDb(ref conn, ref cmd); }
        }
        public int InsertRow(string fax, List<string> columns, int status, bool flag_send)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                this.OpenDb(ref conn, ref cmd);

                return InsertRow(ref conn, ref cmd, fax, columns, status, flag_send);
            }
            catch (Exception ex) { CantWriteError(ex); return 0; }
            finally { CloseDb(ref conn, ref cmd); }
        }

        public int InsertRow(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, List<string> columns, int status)
        {
            // No source position: id_row_org gets -1, and flag_send follows status.
            return InsertRow(ref conn, ref cmd, fax, columns, status, "", "", -1);
        }

        public int InsertRow(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, List<string> columns, int status, bool flag_send)
        {
            return InsertRow(ref conn, ref cmd, fax, columns, status, "", "", -1, true, flag_send);
        }

        public int InsertRow(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, List<string> columns, int status, string filename, string sheet, int rowid)
        {
            return InsertRow(ref conn, ref cmd, fax, columns, status, filename, sheet, rowid, true);
        }

        public int InsertRow(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, List<string> columns, int status, string filename, string sheet, int rowid, bool updateStatus)
        {
            // flag_send is true only when status equals STATUS.エラーなし.
            return InsertRow(ref conn, ref cmd, fax, columns, status, filename, sheet, rowid, updateStatus, (status == (int)STATUS.エラーなし));
        }

        public int InsertRow(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, List<string> columns, int status, string filename, string sheet, int rowid, bool updateStatus, bool flag_send)
        {
            // Returns the new id_row, or -1 after the error is shown when any statement fails. The
            // statements run one by one without a transaction, so a failure partway through leaves
            // the rows already written.
            int result = -1;
            RowDataChangedEventArgs rd;
            try
            {
                // fax_nohyphen keeps only the digits. Both values go as parameters in the order of
                // the two ? marks: fax_nohyphen first, then fax.
                string fax_nohyphen = GetNoHyphen(fax);
                // The t_data rows below use MaxIdRow as their id_row. It is read back right after
                // the insert, so it is the AUTOINCREMENT id that t_row just assigned.
                ExecuteWithParameters(cmd, string.Format("insert into t_row (id_import,id_table,status,flag_send,fax_nohyphen,fax,id_row_org) values ({0},{1},{2},{3},?,?,{4})", Import.CurrentTable.IdImport, Import.CurrentTable.IdTable, status, flag_send, rowid), fax_nohyphen, fax);
                UpdateMaxIdRow(ref cmd);

                for (int i = 0; i < columns.Count; i++)
                {
                    ExecuteWithParameters(cmd, string.Format("insert into t_data (id_import,id_table,id_column,id_row,data,length,lines) values ({0},{1},{2},{3},?,{4},{5})", Import.IdImport, Import.CurrentTable.IdTable, i, MaxIdRow, GetMaxLengthPerLine(columns[i]), GetLines(columns[i])), columns[i]);
                }
                result = MaxIdRow;

                // false, as InsertAtesaki passes, skips the reload, the cursor adjustment and the
                // event, so the in-memory tables, RowCount and statistics stay as they were until
                // a later refresh.
                if (updateStatus)
                {
                    ResetRowCount(ref conn, ref cmd);
                    // Cursor becomes 0 with no flagged rows and 1 if it was below 1; otherwise it
                    // stays.
                    Cursor = (RowCount < 1 ? 0 : (Cursor < 1 ? 1 : Cursor));
                }

                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Insert, 1);
            }
            catch (Exception ex)
            {
                CantWriteError(ex);
                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Insert, 0);
            }

            if (updateStatus)
            {
                OnRowDataChanged(this, rd);
            }

            return result;
        }

        public int InsertAtesaki(string filename, string sheet, int rowid, string fax, StringBuilder[] sashikomiStr, STATUS reason)
        {
            // Works on the shared connection, so repeated calls reuse one the caller opened; it is
            // closed here only if it was not open before the call. Returns the new id_row, -1 when
            // the insert fails, or 0 when opening fails.
            bool close = this.NeedClosing();
            try
            {
                this.OpenDb(ref _conn, ref _cmd);

                return InsertAtesaki(ref _conn, ref _cmd, filename, sheet, rowid, fax, sashikomiStr, reason);
            }
            catch (Exception ex)
            {
                CantWriteError(ex);
            }
            finally
            {
                if (close) { CloseDb(ref _conn, ref _cmd); }
            }
            return 0;
        }

        private bool NeedClosing()
        {
            return NeedClosing(_conn);
        }
        /// <summary>
        /// True when there is no usable open connection, that is null, Closed or Broken;
        /// Connecting, Executing and Fetching count as open. Callers read it before OpenDb to know
        /// whether they own the connection they are about to open.
        /// </summary>
        private static bool NeedClosing(OleDbConnection conn)
        {
            return (conn == null || conn.State == ConnectionState.Broken || conn.State == ConnectionState.Closed);
        }

        public int InsertAtesaki(ref OleDbConnection conn, ref OleDbCommand cmd, string filename, string sheet, int rowid, string fax, StringBuilder[] sashikomiStr, STATUS reason)
        {
            int i;

            List<string> columns = new List<string>();

            for (i = 0; i < sashikomiStr.Length; i++)
            {
                columns.Add(sashikomiStr[i].ToString());
            }

            // Pads to five values: three builders give three values and two empty strings. More
            // than five are all passed on.
            for (i = 0; i < (5 - sashikomiStr.Length); i++)
            {
                columns.Add("");
            }

            // updateStatus is false, so nothing is reloaded and no RowDataChanged is raised for
            // each row.
            return InsertRow(ref conn, ref cmd, fax, columns, (int)reason, filename, sheet, rowid, false);
        }

        /// <summary>
        /// 複数行の文字列のうち、一番長い部分の文字数をバイト単位で図る
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int GetMaxLengthPerLine(string data)
        {
            // Splits on NewLine and keeps the largest Shift_JIS byte count: 'abc' and 'ああ' on
            // separate lines give max(3, 4) = 4.
            int result = 0;
            foreach (string line in data.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
            {
                result = Math.Max(result, LenB(line));
            }
            return result;
        }

        /// <summary>
        /// データの行数を取得
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static int GetLines(string data)
        {
            // Counts NewLine matches plus one: 'a\r\nb\r\n' gives 3 with \r\n as NewLine, a lone
            // \n is not counted, and an empty string gives 1.
            return Regex.Matches(data, Environment.NewLine).Count + 1;
        }

        private void InsertColumn(int id_table, int id_column, int id_row, string data, int byteLength, int numLines, int id_row_org, int status)
        {
        }

        private int _max_id_row;
        /// <summary>
        /// Highest id_row in t_row across all imports, as read by UpdateMaxIdRow; InsertRow reads
        /// it right after its t_row insert to learn the new row's id.
        /// </summary>
        public int MaxIdRow
        {
            get
            {
                return _max_id_row;
            }
            set
            {
                _max_id_row = value;
            }
        }
        /// <summary>
        /// IDの最大値を取得して、全ての新規作成のタイミングに利用できるようにする。
        /// </summary>
        /// <param name="cmd"></param>
        private void UpdateMaxIdRow(ref OleDbCommand cmd)
        {
            //IDを手動で発番しないと挿入の順番が狂ってしまうので無理やり取得。
            int maxIdRow;
            // Any failure, such as an unusable command, is written to the console and leaves
            // MaxIdRow at 0.
            try
            {
                cmd.CommandText = "select max(id_row) from t_row";
                // An empty table gives DBNull, whose text does not parse, so maxIdRow falls back
                // to 0.
                if (!int.TryParse(cmd.ExecuteScalar().ToString(), out maxIdRow))
                {
                    maxIdRow = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                maxIdRow = 0;
            }
            MaxIdRow = maxIdRow;
        }

        /// <summary>
        /// fax番号とその行のデータを渡すと、指定した行を上書きする。
        /// </summary>
        /// <param name="seiriNo"></param>
        /// <param name="fax"></param>
        /// <param name="columns"></param>
        public void UpdateRow(string id, bool flag_send)
        {
            // Changes only flag_send: with status -1 and no columns, the update touches nothing
            // else.
            UpdateRow(id, null, null, -1, flag_send);
        }
        public void UpdateRow(string id, string fax, List<string> columns)
        {
            // Status -1 keeps the row's current flag_send, read from the file.
            UpdateRow(id, fax, columns, -1);
        }
        public void UpdateRow(string id, string fax, List<string> columns, int status)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                // Errors, including a non-numeric id, are shown through CantWriteError.
                this.OpenDb(ref conn, ref cmd);

                UpdateRow(ref conn, ref cmd, id, fax, columns, status);
            }
            catch (Exception ex) { CantWriteError(ex); }
            finally { CloseDb(ref conn, ref cmd); }
        }
        public void UpdateRow(string id, string fax, List<string> columns, int status, bool flag_send)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                this.OpenDb(ref conn, ref cmd);

                UpdateRow(ref conn, ref cmd, id, fax, columns, status, flag_send);
            }
            catch (Exception ex) { CantWriteError(ex); }
            finally { CloseDb(ref conn, ref cmd); }
        }

        public void UpdateRow(ref OleDbConnection conn, ref OleDbCommand cmd, string id, string fax, List<string> columns, int status)
        {
            bool flag_send = (status == (int)STATUS.エラーなし);
            // A negative status keeps the send flag the row already has.
            if (status < 0)
            {
                cmd.CommandText = "select flag_send from t_row where id_row=?;";
                // id must be the decimal text of an id_row, or int.Parse throws. The parameter is
                // cleared again so it is not carried into the next statement on this command.
                cmd.Parameters.AddWithValue("?", int.Parse(id));
                flag_send = Convert.ToBoolean(cmd.ExecuteScalar());
                cmd.Parameters.Clear();
            }
            UpdateRow(ref conn, ref cmd, id, fax, columns, status, flag_send);
        }

        public void UpdateRow(ref OleDbConnection conn, ref OleDbCommand cmd, string id, string fax, List<string> columns, int status, bool flag_send)
        {
            RowDataChangedEventArgs rd;
            try
            {
                StringBuilder sb = new StringBuilder();
                string sql;
                object[] values = new object[0];

                // There are three shapes. A status below 0 without columns updates only flag_send;
                // with columns it also rewrites fax and fax_nohyphen; any other status also writes
                // status. For id 5 and flag true, the first gives update t_row set flag_send=True
                // where id_row=5;.
                if (status < 0)
                {
                    if (columns == null)
                    {
                        sql = string.Format("update t_row set flag_send={1} where id_row={0};", int.Parse(id), flag_send);
                    }
                    else
                    {
                        sql = string.Format("update t_row set fax=?,fax_nohyphen=?,flag_send={1} where id_row={0};", int.Parse(id), flag_send);
                        values = new object[] { fax, GetNoHyphen(fax) };
                    }
                }
                else
                {
                    sql = string.Format("update t_row set fax=?,fax_nohyphen=?,flag_send={1},status={2} where id_row={0};", int.Parse(id), flag_send, status);
                    values = new object[] { fax, GetNoHyphen(fax) };
                }
                // values is empty for the flag-only update, so no parameters are added.
                ExecuteWithParameters(cmd, sql, values);

                //データ更新
                if (columns != null)
                {
                    // Cells are matched by id_row and list index only, so a list shorter than the
                    // stored columns leaves the remaining cells unchanged. length and lines are
                    // recomputed as in InsertRow.
                    for (int i = 0; i < columns.Count; i++)
                    {
                        ExecuteWithParameters(cmd, string.Format("update t_data set data=?,length={2},lines={3} where id_row={0} and id_column={1};", int.Parse(id), i, GetMaxLengthPerLine(columns[i]), GetLines(columns[i])), columns[i]);
                    }
                }

                // Reloads so ImportedTable, the statistics and RowCount show the change before the
                // event fires.
                ResetRowCount(ref conn, ref cmd);
                Cursor = (RowCount < 1 ? 0 : (Cursor < 1 ? 1 : Cursor));

                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Update, 1);
            }
            catch (Exception ex)
            {
                CantWriteError(ex);
                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Update, 0);
            }

            OnRowDataChanged(this, rd);
        }

        public void DeleteRow(string id)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                this.OpenDb(ref conn, ref cmd);

                DeleteRow(ref conn, ref cmd, id);
            }
            catch (Exception ex) { CantWriteError(ex); }
            finally { CloseDb(ref conn, ref cmd); }
        }

        public void DeleteRow(ref OleDbConnection conn, ref OleDbCommand cmd, string id)
        {
            RowDataChangedEventArgs rd;
            try
            {
                // The t_data cells are removed before their t_row row; both deletes match on
                // id_row alone.
                cmd.CommandText = string.Format("delete from t_data where id_row={0};", int.Parse(id));
                int deleted = cmd.ExecuteNonQuery();
                Console.WriteLine("t_data : {0}行削除したよ", deleted);


                cmd.CommandText = string.Format("delete from t_row where id_row={0};", int.Parse(id));
                deleted = cmd.ExecuteNonQuery();
                Console.WriteLine("t_row : {0}行削除したよ", deleted);

                ResetRowCount(ref conn, ref cmd);
                // With flagged rows left, the cursor moves back one, so 4 becomes 3; a cursor
                // below 1 goes to 1.
                Cursor = (RowCount < 1 ? 0 : (Cursor < 1 ? 1 : Cursor - 1));

                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Delete, 1);
            }
            catch (Exception ex)
            {
                CantWriteError(ex);
                rd = new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Delete, 0);
            }

            OnRowDataChanged(this, rd);
        }

        protected void OnRowDataChanged(object sender, RowDataChangedEventArgs e)
        {
            if (RowDataChanged != null)
            {
                RowDataChanged(sender, e);
            }
        }

        public void SaveAsAtesakiDb(string filename)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            try
            {
                // CopyDb compacts the current file into the new path, deleting any file already
                // there. The new copy is opened and closed once, then compacted again in place by
                // CleanupDb.
                if (CopyDb(DbFile, filename))
                {
                    OpenDb(ref conn, ref cmd, filename);
                    CloseDb(ref conn, ref cmd);

                    CleanupDb(filename);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + DbFile + "を他のアプリケーションで開いていないかご確認ください。" + Environment.NewLine + Environment.NewLine + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
            }
        }

        private bool CopyDb(string org, string dest)
        {
            bool result = false;

            JRO.JetEngineClass je = new JRO.JetEngineClass();

            try
            {
                // CompactDatabase needs a destination that does not exist yet, hence the delete
                // first. Failures are shown and return false.
                if (File.Exists(dest)) { File.Delete(dest); }

                je.CompactDatabase(GetConnectionString(org), GetConnectionString(dest));
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + "読み取り専用ファイルに上書きしようとしていないか、保存先フォルダが書き込み不可になっていないかご確認ください。" + Environment.NewLine + Environment.NewLine + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                je = null;
            }
            return result;
        }

        public void CleanupDb()
        {
            // Compacts the current file in place.
            CleanupDb(DbFile);
        }

        /// <summary>
        /// ファイルのバックアップ取ってコンパクトを挟んで戻すだけ。
        /// </summary>
        /// <param name="filename">ファイルのパス</param>
        private void CleanupDb(string filename)
        {
            // Compacts to a temp file, then replaces the original with it. The temp copy is deleted
            // in finally only while the original is still there, so a failed move keeps it.
            string tempfile = Path.GetTempPath() + Path.GetRandomFileName();

            // Nothing changes when the compacted copy cannot be made.
            if (CopyDb(filename, tempfile))
            {
                try
                {
                    // The original is deleted before the move because File.Move fails when the
                    // destination already exists.
                    File.Delete(filename);
                    File.Move(tempfile, filename);
                }
                catch (Exception ex) { CantWriteError(ex); }
                finally
                {
                    if (File.Exists(tempfile) && File.Exists(filename)) { File.Delete(tempfile); }
                }
            }
        }

        private void CreateTables(ref OleDbCommand cmd)
        {
            // Each statement has its own try, so an existing table or index only skips that
            // statement and the rest still run. t_data is keyed by id_import, id_column and
            // id_row, and indexed for the length and lines lookups that SetMinMax runs.
            try
            {
                try
                {
                    cmd.CommandText = "create table t_table ( id_table AUTOINCREMENT CONSTRAINT PrimaryKey PRIMARY KEY, id_import INTEGER, name_table VARCHAR(255), filepath LONGCHAR, filter LONGCHAR, date_import DATETIME )";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create table t_row ( id_row AUTOINCREMENT CONSTRAINT PrimaryKey PRIMARY KEY, id_import INTEGER, id_table INTEGER, status INTEGER, flag_send BYTE, fax_nohyphen VARCHAR(255), fax VARCHAR(255), id_row_org INTEGER )";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create index row_i_import_table on t_row (id_import,id_table);";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create index row_i_import_status on t_row (id_import, status);";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create index row_i_faxnohyphen on t_row (fax_nohyphen);";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create table t_column ( id_import INTEGER, id_table INTEGER, id_column INTEGER, id_column_org INTEGER, name_column VARCHAR(255), primary key(id_import, id_table, id_column) )";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create table t_data ( id_import INTEGER, id_column INTEGER, id_row INTEGER, id_table INTEGER, data LONGCHAR, length INTEGER, lines INTEGER, id_row_org INTEGER, primary key(id_import, id_column, id_row) )";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create index data_i_import_column_length on t_data (id_import,id_column,length);";
                    cmd.ExecuteNonQuery();
                }
                catch { }
                try
                {
                    cmd.CommandText = "create index data_i_import_column_lines on t_data (id_import,id_column,lines);";
                    cmd.ExecuteNonQuery();
                }
                catch { }
            }
            catch (Exception ex)
            {
                CantWriteError(ex);
            }
        }

        private void DropTables(ref OleDbCommand cmd)
        {
            // Drops the four data tables one by one, ignoring any that is missing; t_import_info
            // is not touched, so its rows stay.
            try { cmd.CommandText = "drop table t_table"; cmd.ExecuteNonQuery(); }
            catch { }
            try { cmd.CommandText = "drop table t_row"; cmd.ExecuteNonQuery(); }
            catch { }
            try { cmd.CommandText = "drop table t_column"; cmd.ExecuteNonQuery(); }
            catch { }
            try { cmd.CommandText = "drop table t_data"; cmd.ExecuteNonQuery(); }
            catch { }
        }

        public void DropData()
        {
            // Kept so the final RowDataChanged can report how many flagged rows there were.
            int rowcnt_old = RowCount;

            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            try
            {
                this.OpenDb(ref conn, ref cmd);

                // Dropping and recreating clears the rows of every import in this file, not only
                // the current one.
                DropTables(ref cmd);
                CreateTables(ref cmd);

                // The reload runs against the new empty tables with the old Import. After it, the
                // in-memory state is cleared and a new import row is inserted for the file.
                ResetRowCount(ref conn, ref cmd);
                SetImportedData(ref conn, ref cmd);

                ImportedTable = null;
                SendTargets = null;

                ResetMinMax();

                Row = null;

                // The new import starts with no tables, like one made by the DbFile setter.
                Import = new import(DbFile);
                OnRowDataChanged(this, new RowDataChangedEventArgs(RowDataChangedEventArgs.EventType.Delete, rowcnt_old));
            }
            catch (Exception ex) { CantWriteError(ex); }
            finally { CloseDb(ref conn, ref cmd); }
        }

        private static string GetConnectionString(string filename)
        {
            // The path is wrapped in double quotes so spaces stay part of Data Source.
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" + filename + "\"";
        }

        public void SetConnection(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            // Stores the caller's objects as the shared pair. While they are open, the
            // shared-connection methods see NeedClosing false and leave closing to the caller.
            _conn = conn;
            _cmd = cmd;
        }

        public void OpenDb()
        {
            // Opens the shared pair against DbFile; it stays open until CloseDb is called.
            this.OpenDb(ref _conn, ref _cmd);
        }

        public void OpenDb(string filename)
        {
            // Opens the shared pair against another file, such as ExclusiveFile; later methods
            // that use the shared pair then work on whatever file it is open to.
            OpenDb(ref _conn, ref _cmd, filename);
        }

        public void OpenDb(ref OleDbConnection conn)
        {
            // Passes DbFile, so an empty DbFile opens the default file in the temp folder.
            OpenDb(ref conn, DbFile);
        }

        public void OpenDb(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            OpenDb(ref conn, ref cmd, DbFile);
            // This overload refreshes MaxIdRow. Inserts also read it back after each t_row row.
            UpdateMaxIdRow(ref cmd);
        }

        /// <summary>
        /// 接続を開いて、コマンドに渡す
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="cmd"></param>
        public static void OpenDb(ref OleDbConnection conn, ref OleDbCommand cmd, string filename)
        {
            // An already open connection is kept as it is, even when filename names another file;
            // only a null, Closed or Broken one is replaced. A new command is made when there is
            // none or it has no connection.
            OpenDb(ref conn, filename);

            if (conn == null)
            {
                cmd = null;
                return;
            }

            if (cmd == null || cmd.Connection == null)
            {
                cmd = new OleDbCommand("", conn);
            }
        }

        /// <summary>
        /// 接続を開くだけ
        /// </summary>
        /// <param name="conn"></param>
        private static void OpenDb(ref OleDbConnection conn, string filename)
        {
            // An empty filename means DefaultDbFile in the temp folder. A missing file is first
            // copied from DefaultDbFile, resolved against the current directory. If that copy
            // fails, the message is shown and Open is still attempted, with any exception going to
            // the caller.
            if (conn == null || conn.State == ConnectionState.Broken || conn.State == ConnectionState.Closed)
            {
                if (filename == "")
                {
                    filename = Path.Combine(Path.GetTempPath(), DefaultDbFile);
                }
                if (!File.Exists(filename))
                {
                    try
                    {
                        File.Copy(Db.DefaultDbFile, filename);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + "読み取り専用ファイルに上書きしようとしていないか、保存先フォルダが書き込み不可になっていないかご確認ください。" + Environment.NewLine + Environment.NewLine + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                conn = new OleDbConnection();
                conn.ConnectionString = GetConnectionString(filename);
                conn.Open();
            }
        }

        public void CloseDb()
        {
            CloseDb(ref _conn, ref _cmd);
        }

        public static void CloseDb(ref OleDbConnection conn, ref OleDbCommand cmd)
        {
            // Disposes the command and closes and disposes the connection, but the caller's
            // variables keep the disposed objects; NeedClosing then sees a Closed connection, and
            // the next OpenDb makes a new one.
            if (cmd != null) { cmd.Dispose(); }

            CloseDb(ref conn);

        }

        public static void CloseDb(ref OleDbConnection conn)
        {
            if (conn != null)
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Dispose();
            }
        }

        /// <summary>
        /// 値をパラメータとして渡してSQLを実行する
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="sql"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private static int ExecuteWithParameters(OleDbCommand cmd, string sql, params object[] values)
        {
            // OLE DB parameters are positional, so values must be listed in the order their ?
            // marks appear. A null value is sent as an empty string. Parameters are cleared before
            // the call and after it, even on failure, so a shared command carries none into the
            // next statement. Returns the affected row count.
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            foreach (object value in values)
            {
                cmd.Parameters.AddWithValue("?", value ?? "");
            }
            try
            {
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Parameters.Clear();
            }
        }

        /// <summary>
        /// 指定した文字列のバイト数を返します。
        /// </summary>
        /// <param name="str">バイト数を調べたい文字列</param>
        /// <returns>指定した文字列のバイト数</returns>
        private static int LenB(string str)
        {
            // Shift_JIS counts one byte for ASCII and two for full-width characters: 'AあB' gives
            // 4, and null gives 0.
            return Encoding.GetEncoding("Shift_JIS").GetByteCount((str == null) ? "" : str);
        }

        private void CantWriteError(Exception ex)
        {
            // Shows the file path with the exception text; callers then carry on with their own
            // failure value.
            MessageBox.Show("データの更新に失敗しました。" + Environment.NewLine + DbFile + "が読み取り専用になっていないか、アクセス権があるかご確認ください。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }



        /// <summary>
        /// Builds a 整理番号 range filter for one window of SendTargets and reports the neighbouring
        /// indices through prevIndex and nextIndex. The range spans the 整理番号 values of the window's
        /// first and last rows, so it selects exactly the window when SendTargets is in ascending
        /// 整理番号 order.
        /// </summary>
        public string GetSqlWithLimit(int page, int size, int start, string condition, Order mode, ref int prevIndex, ref int nextIndex)
        {
            int nStart = 0;
            int nEnd = 0;

            // Setting FilterCondition rebuilds SendTargets from all ImportedTable rows matching
            // condition, so the indices below refer to that filtered list.
            FilterCondition = condition;
            //between文のためにstartとendの取得
            if (-1 < start && start < SendTargets.Rows.Count)
            {
                // A valid start index anchors the window: ascending takes size rows from start,
                // and descending takes size rows ending at start. With 25 targets and size 10,
                // start 14 gives 14..23 ascending and 5..14 descending.
                switch (mode)
                {
                    case Order.NA:
                    case Order.Ascending:
                        nStart = start;
                        nEnd = Math.Min(SendTargets.Rows.Count, nStart + size) - 1;
                        break;
                    case Order.Descending:
                        nEnd = start;
                        nStart = Math.Max(-1, nEnd - size) + 1;
                        break;
                }
            }
            else
            {
                // Otherwise the window comes from page. With 25 targets, size 10 and page 3
                // ascending, nStart is 20 and nEnd is min(25, 30) - 1 = 24. Descending treats size
                // * (page - 1) as the last index, so page 2 gives 1..10.
                nStart = size * (page - 1);
                switch (mode)
                {
                    case Order.NA:
                    case Order.Ascending:
                        nEnd = Math.Min(SendTargets.Rows.Count, nStart + size) - 1;
                        break;
                    case Order.Descending:
                        nEnd = Math.Min(SendTargets.Rows.Count - 1, nStart);
                        nStart = Math.Max(-1, nStart - size) + 1;
                        break;
                }
            }

            // prevIndex and nextIndex are the neighbours just outside the window, clamped to the
            // list: for 20..24 of 25 they are 19 and 24.
            prevIndex = Math.Max(0, nStart - 1);
            nextIndex = Math.Min(SendTargets.Rows.Count - 1, nEnd + 1);

            Console.WriteLine(string.Format("{0},{1}", nStart, nEnd));
            // No row in the range (no send targets) gives a filter that matches no row.
            if (nEnd < nStart) { return "整理番号<0"; }
            //SQL文作成
            return string.Format("{0}<=整理番号 and 整理番号<={1}", SendTargets.Rows[nStart][0], SendTargets.Rows[nEnd][0]);
        }

        /// <summary>
        /// SQL文作成時のエラー対処用
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static StringBuilder ErrorAtMakingSQL(Exception ex)
        {
            //空のレコードを作成
            StringBuilder sqlBuffer = new StringBuilder();
            // A select fragment whose where clause compares 整理番号 with an empty string, returned
            // after the message is shown.
            sqlBuffer.Append("整理番号,FAX番号,項目1,項目2,項目3,項目4,項目5 from 宛先 where 整理番号=''");
            MessageBox.Show("以下のエラーが発生しました。\n\n" + ex.Message,
                "申し訳ございません",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            return sqlBuffer;
        }

        private int GetCount(OleDbCommand cmd, int nStart, int nEnd, string condition)
        {
            // Counts ImportedTable rows with 整理番号 between nStart and nEnd inclusive, plus
            // condition when given, through a DataView filter on the in-memory table.
            StringBuilder sqlBuffer = new StringBuilder();

            DataView dv = new DataView(ImportedTable);
            sqlBuffer.AppendFormat("{0}<=整理番号 and 整理番号<={1}", nStart, nEnd);
            if (condition != "")
            {
                sqlBuffer.AppendFormat(" and {0}", condition);
            }
            dv.RowFilter = sqlBuffer.ToString();

            return dv.Count;
        }

        public int SelectedRowCount
        {
            get
            {
                // -1 means SendTargets has not been built, unlike SendTargetsRowCount, which gives
                // 0 then.
                if (SendTargets != null)
                {
                    return SendTargets.Rows.Count;
                }
                else
                {
                    return -1;
                }
            }
        }


        public DataTable GetExclusiveTable()
        {
            // Reloads from ExclusiveFile on every call before returning the table.
            SetExclusiveTable();
            return ExclusiveTable;
        }

        public void SetExclusiveTable()
        {
            SetExclusiveTable(this.ExclusiveFile, "id_exclusive");
        }
        public void SetExclusiveTable(string sort)
        {
            SetExclusiveTable(this.ExclusiveFile, sort);
        }

        private void SetExclusiveTable(string filename, string sort)
        {
            // Goes through the shared pair; if that pair is already open to another file, the
            // query runs there.
            SetExclusiveTable(ref _conn, ref _cmd, filename, sort);
        }

        private void SetExclusiveTable(ref OleDbConnection conn, ref OleDbCommand cmd, string filename)
        {
            SetExclusiveTable(ref conn, ref cmd, filename, "id_exclusive");
        }
        private void SetExclusiveTable(ref OleDbConnection conn, ref OleDbCommand cmd, string filename, string sort)
        {
            bool close = this.NeedClosing();

            StringBuilder sb = new StringBuilder();

            // An empty or null sort falls back to id_exclusive; any other text is placed into the
            // order by clause as given.
            if (string.IsNullOrEmpty(sort))
            {
                sort = "id_exclusive";
            }
            try
            {
                OpenDb(ref conn, ref cmd, filename);

                sb.AppendFormat("select id_exclusive, fax_nohyphen as ハイフン無し, fax as ファックス番号, remarks as 備考, date_lastupdate as 最終更新日時 from t_exclusive order by {0}", sort);

                OleDbDataAdapter da = new OleDbDataAdapter(sb.ToString(), conn);
                ExclusiveTable = new DataTable();
                da.Fill(ExclusiveTable);

                // The dictionary is rebuilt from scratch. A second row with the same ハイフン無し makes
                // Add throw; the catch shows the message, and the dictionary keeps only the
                // entries added before it.
                ExclusiveNumbers = new Dictionary<string, string>();
                for (int i = 0; i < ExclusiveTable.Rows.Count; i++)
                {
                    ExclusiveNumbers.Add(ExclusiveTable.Rows[i]["ハイフン無し"].ToString(),
                        ExclusiveTable.Rows[i]["備考"].ToString());
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref conn, ref cmd); }
            }
        }
        public int InsertExclusive(string fax, string remarks)
        {
            // Returns the new id_exclusive, 0 when the digits-only number is already listed, or -1
            // for an empty fax or an error.
            return InsertExclusive(ref _conn, ref _cmd, fax, remarks);
        }
        private int InsertExclusive(ref OleDbConnection conn, ref OleDbCommand cmd, string fax, string remarks)
        {
            int result = -1; //何行追加されたか
            bool close = NeedClosing();

            StringBuilder sb = new StringBuilder();

            // Checked before opening, so an empty number never touches the file.
            if (fax == "") { return result; }

            try
            {
                OpenDb(ref conn, ref cmd, ExclusiveFile);

                // Duplicates are judged on digits only: (12) 34-56 and 12-3456 both become 123456.
                sb.AppendFormat("select count(*) from t_exclusive where fax_nohyphen='{0}'", GetNoHyphen(fax));
                cmd.CommandText = sb.ToString();

                if (int.Parse(cmd.ExecuteScalar().ToString()) == 0)
                {
                    sb.Length = 0;
                    // fax and remarks go as parameters. The digits-only number and the two
                    // timestamps are written into the text, both stamps taken from DateTime.Now as
                    // yyyy-MM-dd HH:mm:ss.
                    sb.AppendFormat("insert into t_exclusive (fax_nohyphen, fax, remarks, date_insert, date_lastupdate) values ('{0}', ?, ?, '{1}', '{2}')", GetNoHyphen(fax), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    result = ExecuteWithParameters(cmd, sb.ToString(), fax, remarks);

                    if (result == 1)
                    {
                        sb.Length = 0;
                        sb.AppendFormat("select id_exclusive from t_exclusive where fax_nohyphen='{0}'", GetNoHyphen(fax));
                        cmd.CommandText = sb.ToString();

                        // The new row is found again by its digits-only number, which the count
                        // check keeps unique for inserts made here. The reload that follows finds
                        // the connection open, so closing stays with this method's finally.
                        result = int.Parse(cmd.ExecuteScalar().ToString());

                        SetExclusiveTable(ref conn, ref cmd, ExclusiveFile);
                    }

                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref conn, ref cmd); }
            }

            return result;
        }

        public int UpdateExclusive(int id_exclusive, string fax, string remarks)
        {
            // Returns the number of rows changed, 0 when the new number belongs to another entry
            // or the id does not exist, or -1 on error. The table is reloaded only after a change.
            return UpdateExclusive(ref _conn, ref _cmd, id_exclusive, fax, remarks);
        }
        private int UpdateExclusive(ref OleDbConnection conn, ref OleDbCommand cmd, int id_exclusive, string fax, string remarks)
        {
            int result = -1; //何行変更されたか
            bool close = NeedClosing();

            StringBuilder sb = new StringBuilder();

            try
            {
                OpenDb(ref conn, ref cmd, ExclusiveFile);

                // The four ? marks take fax, remarks, the digits-only number and id_exclusive, in
                // that order.
                sb.AppendFormat("update t_exclusive set fax_nohyphen='{1}', fax=?, remarks=?, date_lastupdate='{2}' where id_exclusive={0} and not exists (select e.id_exclusive from t_exclusive as e where e.fax_nohyphen=? and e.id_exclusive<>?)", id_exclusive, GetNoHyphen(fax), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // A number another entry already has is not stored again, and 0 rows change.
                result = ExecuteWithParameters(cmd, sb.ToString(), fax, remarks, GetNoHyphen(fax), id_exclusive);

                if (0 < result)
                {
                    SetExclusiveTable(ref conn, ref cmd, ExclusiveFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref conn, ref cmd); }
            }

            return result;
        }

        public int DeleteExclusive(int id_exclusive)
        {
            // Returns the number of rows deleted, or -1 on error; the table and dictionary are
            // reloaded only when a row was removed.
            return DeleteExclusive(ref _conn, ref _cmd, id_exclusive);
        }

        private int DeleteExclusive(ref OleDbConnection conn, ref OleDbCommand cmd, int id_exclusive)
        {
            int result = -1; //何行削除されたか
            bool close = NeedClosing();

            StringBuilder sb = new StringBuilder();

            try
            {
                OpenDb(ref conn, ref cmd, ExclusiveFile);

                sb.AppendFormat("delete from t_exclusive where id_exclusive={0}", id_exclusive);
                cmd.CommandText = sb.ToString();

                result = cmd.ExecuteNonQuery();

                if (0 < result)
                {
                    SetExclusiveTable(ref conn, ref cmd, ExclusiveFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (close) { CloseDb(ref conn, ref cmd); }
            }

            return result;
        }

        public bool IsExclusive(string fax)
        {
            // Reads the dictionary from the last SetExclusiveTable, not the file, and compares
            // digits only; before any load ExclusiveNumbers is null.
            return ExclusiveNumbers.ContainsKey(GetNoHyphen(fax));
        }

        public DataTable GetConditionsTable()
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            // Reads the saved conditions from ExclusiveFile with its own connection. Returns null
            // when the file cannot be opened, and an empty or partly filled table when the query
            // itself fails.
            DataTable result = null;

            StringBuilder sb = new StringBuilder();

            try
            {
                OpenDb(ref conn, ref cmd, ExclusiveFile);

                sb.Append("select * from t_conditions order by id_condition");

                OleDbDataAdapter da = new OleDbDataAdapter(sb.ToString(), conn);
                result = new DataTable();
                da.Fill(result);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
            }

            return result;
        }

        public int SaveConditions(int id_condition, string name_condition, ConditionStruct[] conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<object> values = new List<object>();

            // A positive id updates that saved entry instead; UpdateConditions takes no name, so
            // name_condition is not changed then.
            if (0 < id_condition)
            {
                return UpdateConditions(id_condition, conditions);
            }

            sb.Append("insert into t_conditions (name_condition,");
            // For each condition N from 1, the insert names columnN, dataN, conditionN and
            // conjunctionN. Two conditions give column1, data1, condition1, conjunction1, column2
            // and so on. Column, Condition and AndOr are written into the text, while each Value
            // goes as a parameter after name_condition, keeping the order of the ? marks.
            for (int i = 0; i < conditions.Length; i++)
            {
                sb.AppendFormat("column{0},data{0},condition{0},conjunction{0},", i + 1);
            }
            sb.Append("date_insert,date_lastupdate) values (?,");
            values.Add(name_condition);
            for (int i = 0; i < conditions.Length; i++)
            {
                sb.AppendFormat("{0},?,{1},{2},", conditions[i].Column, conditions[i].Condition, conditions[i].AndOr);
                values.Add(conditions[i].Value);
            }
            sb.AppendFormat("'{0}','{1}'", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.Append(")");

            return ExecuteNonQuery(sb.ToString(), values.ToArray());
        }

        public int UpdateConditions(int id_condition, ConditionStruct[] conditions)
        {
            StringBuilder sb = new StringBuilder();
            List<object> values = new List<object>();

            sb.Append("update t_conditions set ");
            // Only the first conditions.Length groups are set; higher-numbered groups keep their
            // stored values.
            for (int i = 0; i < conditions.Length; i++)
            {
                sb.AppendFormat("column{0}={1},data{0}=?,condition{0}={2},conjunction{0}={3},", i + 1, conditions[i].Column, conditions[i].Condition, conditions[i].AndOr);
                values.Add(conditions[i].Value);
            }
            sb.AppendFormat("date_lastupdate='{0}' where id_condition={1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), id_condition);

            return ExecuteNonQuery(sb.ToString(), values.ToArray());
        }

        public int DeleteConditions(int id_condition)
        {
            StringBuilder sb = new StringBuilder();
            // Returns the number of rows deleted, or 0 on error.
            sb.AppendFormat("delete from t_conditions where id_condition={0}", id_condition);

            return ExecuteNonQuery(sb.ToString());
        }

        /// <summary>
        /// Runs one statement against ExclusiveFile with its own connection; errors are shown and
        /// give 0.
        /// </summary>
        private int ExecuteNonQuery(string sql, params object[] values)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;
            int result = 0;

            try
            {
                OpenDb(ref conn, ref cmd, ExclusiveFile);

                result = ExecuteWithParameters(cmd, sql, values);
            }
            catch (Exception ex)
            {
                MessageBox.Show("以下のエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CloseDb(ref conn, ref cmd);
            }

            return result;
        }

        /// <summary>
        /// Mirrors one t_import_info row. Setting NameImport, Mode, DupeCondition or UseExclusive
        /// writes the value straight to that row, but only once IdImport is at least 1. The
        /// constructors assign IdImport after GetIdImport returns, so the values set inside it are
        /// not written back.
        /// </summary>
        public class import
        {
            private OleDbConnection _conn;
            private OleDbCommand _cmd;

            private string _NameImport = "";
            public int IdImport { get; private set; }
            public string NameImport
            {
                get
                {
                    return _NameImport;
                }
                set
                {
                    _NameImport = value;
                    UpdateNameImport();
                }
            }
            public List<table> Tables { get; set; }
            /// <summary>
            /// The last table added or loaded; null when Tables is empty.
            /// </summary>
            public table CurrentTable
            {
                get
                {
                    return Tables.Count == 0 ? null : Tables[Tables.Count - 1];
                }
            }

            private int _Mode;
            public int Mode
            {
                get
                {
                    return _Mode;
                }
                set
                {
                    _Mode = value;
                    UpdateMode();
                }
            }

            private int _DupeCondition = 1;
            public int DupeCondition
            {
                get
                {
                    return _DupeCondition;
                }
                set
                {
                    _DupeCondition = value;
                    UpdateDupeCondition();
                }
            }

            private bool _UseExclusive = true;
            public bool UseExclusive
            {
                get
                {
                    return _UseExclusive;
                }
                set
                {
                    _UseExclusive = value;
                    UpdateUseExclusive();
                }
            }

            public string DbFile { get; set; }

            public import(string DbFile)
            {
                // Inserts a new t_import_info row. _conn is still null here, so GetIdImport opens
                // its own connection and closes it, leaving _conn holding the disposed object; the
                // later write-backs reopen it because its state is Closed.
                IdImport = GetIdImport(ref _conn, ref _cmd, DbFile);
            }

            public import(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import)
            {
                // Loads an existing import, or the latest one when id_import has no row, then its
                // tables and columns through the caller's connection.
                IdImport = GetIdImport(ref conn, ref cmd, DbFile, id_import);

                SetTablesByIdImport(ref conn, ref cmd);
            }

            public import(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile)
            {
                // Keeps the caller's objects so write-backs and AddTable share that connection;
                // GetIdImport leaves it open if it already was.
                _conn = conn;
                _cmd = cmd;
                IdImport = GetIdImport(ref _conn, ref _cmd, DbFile);
            }

            public void SetConnection(ref OleDbConnection conn, ref OleDbCommand cmd)
            {
                _conn = conn;
                _cmd = cmd;
            }

            public void AddTable(string filepath, string name_table)
            {
                // Inserts a t_table row through the shared pair, and the new table becomes
                // CurrentTable.
                Tables.Add(new table(ref _conn, ref _cmd, DbFile, IdImport, filepath, name_table));
            }

            /// <summary>
            /// コンストラクタから呼ばれ、idを取得后、名前と取り込んだ日時を取り込み記録テーブルに更新する。
            /// </summary>
            /// <param name="idimport"></param>
            private int GetIdImport(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile)
            {
                this.DbFile = DbFile;
                // Set while IdImport is still 0, so this name is not written back by the setter;
                // it goes into the insert below instead.
                NameImport = DateTime.Now.ToString("yyyy-MM-dd_HH:mm");

                Tables = new List<table>();

                int result = 0;

                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);

                    // The new id is read back as the highest id_import. A failure is only logged,
                    // leaving IdImport 0, which makes the write-back setters do nothing.
                    cmd.CommandText = string.Format("insert into t_import_info (name_import,mode,date_import) values ('{0}',{1},'{2}')", NameImport, Mode, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "select max(id_import) from t_import_info";

                    result = int.Parse(cmd.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }

                return result;
            }

            private int GetIdImport(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int TargetId)
            {
                this.DbFile = DbFile;
                NameImport = DateTime.Now.ToString("yyyy-MM-dd_HH:mm");

                Tables = new List<table>();

                int result = 0;

                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);

                    // A negative TargetId inserts a new import, as the other overload does.
                    // Otherwise the row for TargetId is loaded; when it does not exist, as for the
                    // int.MaxValue that SetFile(string) passes, the highest id_import is loaded
                    // instead.
                    if (TargetId < 0)
                    {
                        cmd.CommandText = string.Format("insert into t_import_info (name_import,mode,date_import) values ('{0}',{1},'{2}')", NameImport, Mode, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "select max(id_import) from t_import_info";

                        result = int.Parse(cmd.ExecuteScalar().ToString());
                    }
                    else
                    {
                        cmd.CommandText = string.Format("select id_import, name_import, mode, dupe_condition, use_exclusive from t_import_info where id_import={0}", TargetId);

                        OleDbDataReader rd = cmd.ExecuteReader();
                        if (rd.Read())
                        {
                            string idString = rd[0].ToString();
                            if (idString != "")
                            {
                                result = int.Parse(idString);
                                NameImport = rd[1].ToString();
                                // The fields are assigned directly, so the setters do not write
                                // the values back.
                                _Mode = int.Parse(rd[2].ToString());
                                _DupeCondition = int.Parse(rd[3].ToString());
                                _UseExclusive = bool.Parse(rd[4].ToString());
                                rd.Close();
                            }
                            else
                            {
                                rd.Close();

                                cmd.CommandText = "select max(id_import) from t_import_info";
                                idString = cmd.ExecuteScalar().ToString();
                                if (idString != "")
                                {
                                    result = int.Parse(idString);
                                    cmd.CommandText = string.Format("select name_import, mode, dupe_condition, use_exclusive from t_import_info where id_import={0}", result);
                                    rd = cmd.ExecuteReader();
                                    if (rd.Read())
                                    {
                                        NameImport = rd[0].ToString();
                                        _Mode = int.Parse(rd[1].ToString());
                                        _DupeCondition = int.Parse(rd[3].ToString());
                                        _UseExclusive = bool.Parse(rd[4].ToString());
                                    }
                                    rd.Close();
                                }
                            }
                        }
                        else
                        {
                            rd.Close();

                            cmd.CommandText = "select max(id_import) from t_import_info";
                            string idString = cmd.ExecuteScalar().ToString();
                            // An empty t_import_info gives DBNull, whose text is empty, so the
                            // result stays 0; an empty dupe_condition becomes 1, the field's
                            // default.
                            if (idString != "")
                            {
                                result = int.Parse(idString);
                                cmd.CommandText = string.Format("select name_import, mode, dupe_condition, use_exclusive from t_import_info where id_import={0}", result);
                                rd = cmd.ExecuteReader();
                                if (rd.Read())
                                {
                                    NameImport = rd[0].ToString();
                                    _Mode = int.Parse(rd[1].ToString());
                                    _DupeCondition = rd[2].ToString() == "" ? 1 : int.Parse(rd[2].ToString());
                                    _UseExclusive = bool.Parse(rd[3].ToString());
                                }
                                rd.Close();
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }

                return result;
            }

            private void UpdateNameImport()
            {
                // No write happens before an import row exists.
                if (IdImport < 1) { return; }

                // Each write-back opens the shared pair when needed and closes it only if it
                // opened it.
                bool close = NeedClosing(_conn);
                try
                {
                    Db.OpenDb(ref _conn, ref _cmd, DbFile);

                    // The name goes as a parameter; the other setters write their numbers or True
                    // and False into the text.
                    Db.ExecuteWithParameters(_cmd, string.Format("update t_import_info set name_import=? where id_import={0}", IdImport), NameImport);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref _conn, ref _cmd); }
                }
            }

            private void UpdateMode()
            {
                if (IdImport < 1) { return; }

                bool close = NeedClosing(_conn);
                try
                {
                    Db.OpenDb(ref _conn, ref _cmd, DbFile);

                    _cmd.CommandText = string.Format("update t_import_info set mode={0} where id_import={1}", Mode, IdImport);
                    _cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref _conn, ref _cmd); }
                }
            }

            private void UpdateDupeCondition()
            {
                if (IdImport < 1) { return; }

                bool close = NeedClosing(_conn);
                try
                {
                    Db.OpenDb(ref _conn, ref _cmd, DbFile);

                    _cmd.CommandText = string.Format("update t_import_info set dupe_condition={0} where id_import={1}", DupeCondition, IdImport);
                    _cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref _conn, ref _cmd); }
                }
            }

            private void UpdateUseExclusive()
            {
                if (IdImport < 1) { return; }

                bool close = NeedClosing(_conn);
                try
                {
                    Db.OpenDb(ref _conn, ref _cmd, DbFile);

                    _cmd.CommandText = string.Format("update t_import_info set use_exclusive={0} where id_import={1}", UseExclusive, IdImport);
                    _cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref _conn, ref _cmd); }
                }
            }

            /// <summary>
            /// id_importから、インポートファイルとテーブル名を収めたtableクラスを抽出する
            /// </summary>
            /// <param name="conn"></param>
            /// <param name="cmd"></param>
            /// <returns></returns>
            public void SetTablesByIdImport(ref OleDbConnection conn, ref OleDbCommand cmd)
            {
                // Two passes on the same pair. First all tables are read and the reader closed;
                // then the command is reused for each table's column query. Tables are ordered by
                // id_table, so CurrentTable is the one with the highest id.
                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);
                    cmd.CommandText = string.Format("select id_table, filepath, name_table from t_table where id_import={0} order by id_table", IdImport);
                    OleDbDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        Tables.Add(new table(ref conn, ref cmd, DbFile, IdImport, int.Parse(rd[0].ToString()), rd[1].ToString(), rd[2].ToString()));
                    }
                    rd.Close();

                    for (int i = 0; i < Tables.Count; i++)
                    {
                        Tables[i].SetColumnsByIdTable(ref conn, ref cmd, DbFile);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }
            }
        }

        /// <summary>
        /// Mirrors one t_table row and its columns. Two constructors insert a new row and take its
        /// id; the others only hold the ids they are given.
        /// </summary>
        public class table
        {
            private OleDbConnection _conn;
            private OleDbCommand _cmd;

            public int IdImport { get; private set; }
            public int IdTable { get; private set; }
            public string NameTable { get; private set; }
            public string Filepath { get; private set; }

            public List<column> Columns { get; set; }

            public string DbFile { get; set; }

            /// <summary>
            /// importクラスから呼ばれ、idを取得后、名前と取り込んだ日時を取り込み記録テーブルに更新する。
            /// </summary>
            /// <param name="idimport"></param>
            public table(string DbFile, int id_import, string filepath, string name_table)
            {
                // Inserts a new t_table row with its own connection.
                IdTable = GetIdTable(ref _conn, ref _cmd, DbFile, id_import, filepath, name_table);
            }

            public table(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, string filepath, string name_table)
            {
                _conn = conn;
                _cmd = cmd;
                IdTable = GetIdTable(ref _conn, ref _cmd, DbFile, id_import, filepath, name_table);
            }

            public table(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, int id_table)
            {
                _conn = conn;
                _cmd = cmd;
                IdImport = id_import;
                IdTable = id_table;
                Db.NeedClosing(conn);
            }

            public table(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, int id_table, string filepath, string name_table)
            {
                // Built from a row already in t_table: nothing is inserted, and the connection and
                // DbFile are not stored.
                IdImport = id_import;
                IdTable = id_table;
                Filepath = filepath;
                NameTable = name_table;

                Columns = new List<column>();
            }

            public void AddColumn(int id_column_org, string name_column)
            {
                // The new column's id_column is the current count, so the third column added gets
                // 2, which InsertRow uses for its cells and ImportedTable shows as 項目3.
                Columns.Add(new column(ref _conn, ref _cmd, DbFile, IdImport, IdTable, Columns.Count, id_column_org, name_column));
            }

            private int GetIdTable(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, string filepath, string name_table)
            {
                this.DbFile = DbFile;

                IdImport = id_import;
                Filepath = filepath;
                NameTable = name_table;

                Columns = new List<column>();

                int result = 0;

                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);

                    // name_table and filepath go as parameters, and filter gets an empty string.
                    // The id is read back as the highest id_table; a failure is logged and returns
                    // 0.
                    Db.ExecuteWithParameters(cmd, string.Format("insert into t_table (id_import,name_table,filepath,filter,date_import) values ({0},?,?,'{1}','{2}')", IdImport, "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), NameTable, Filepath);

                    cmd.CommandText = "select max(id_table) from t_table";

                    result = int.Parse(cmd.ExecuteScalar().ToString());
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }

                return result;
            }

            /// <summary>
            /// テーブルのIDを元に、カラムのテーブルを取り出す
            /// </summary>
            public void SetColumnsByIdTable(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile)
            {
                // Builds column objects with the constructor that inserts nothing, ordered by
                // id_column, so list position matches id_column when the ids run from 0.
                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);
                    cmd.CommandText = string.Format("select id_column, id_column_org, name_column from t_column where id_import={0} and id_table={1} order by id_column", IdImport, IdTable);
                    OleDbDataReader rd = cmd.ExecuteReader();
                    while (rd.Read())
                    {
                        Columns.Add(new column(IdImport, IdTable, int.Parse(rd[0].ToString()), int.Parse(rd[1].ToString()), rd[2].ToString()));
                    }
                    rd.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }
            }
        }

        /// <summary>
        /// Mirrors one t_column row: the five-argument constructor only holds values, and the other
        /// two insert the row.
        /// </summary>
        public class column
        {
            private OleDbConnection _conn;
            private OleDbCommand _cmd;
            public int IdImport { get; private set; }
            public int IdTable { get; private set; }
            public int IdColumn { get; set; }
            public int IdColumnOrg { get; set; }
            public string NameColumn { get; set; }
            public string DbFile { get; set; }

            public column(int id_import, int id_table, int id_column, int id_column_org, string name_column)
            {
                IdImport = id_import;
                IdTable = id_table;
                IdColumn = id_column;
                IdColumnOrg = id_column_org;
                NameColumn = name_column;
            }

            public column(string DbFile, int id_import, int id_table, int id_column, int id_column_org, string name_column)
            {
                InsertColumn(ref _conn, ref _cmd, DbFile, id_import, id_table, id_column, id_column_org, name_column);
            }

            public column(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, int id_table, int id_column, int id_column_org, string name_column)
            {
                _conn = conn;
                _cmd = cmd;
                InsertColumn(ref _conn, ref _cmd, DbFile, id_import, id_table, id_column, id_column_org, name_column);
            }

            private void InsertColumn(ref OleDbConnection conn, ref OleDbCommand cmd, string DbFile, int id_import, int id_table, int id_column, int id_column_org, string name_column)
            {
                this.DbFile = DbFile;
                IdImport = id_import;
                IdTable = id_table;
                IdColumn = id_column;
                IdColumnOrg = id_column_org;
                NameColumn = name_column;

                bool close = NeedClosing(conn);
                try
                {
                    Db.OpenDb(ref conn, ref cmd, DbFile);

                    // name_column goes as a parameter. An insert failure, such as a repeated key
                    // of id_import, id_table and id_column, is only logged, and the object keeps
                    // its values.
                    Db.ExecuteWithParameters(cmd, string.Format("insert into t_column (id_import,id_table,id_column,id_column_org,name_column) values ({0},{1},{2},{3},?)", IdImport, IdTable, IdColumn, IdColumnOrg), NameColumn);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    if (close){ Db.CloseDb(ref conn, ref cmd); }
                }
            }
        }

        /// <summary>
        /// GetSqlWithLimit handles NA like Ascending.
        /// </summary>
        public enum Order { NA, Ascending, Descending }

        public static string GetNoHyphen(string fax)
        {
            // Removes every character that is not a digit, not only hyphens: (12) 34-56 becomes
            // 123456. A null fax throws.
            return Regex.Replace(fax, "[^0-9]+", "", RegexOptions.Singleline);
        }
    }
}
