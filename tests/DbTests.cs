/*
 * Integration tests drive AtesakiDb.Db against destination files created in a per-test temporary
 * folder. They cover import bookkeeping, inserting, updating and deleting rows, filtering and
 * paging, column length statistics, the exclusion number list, saved filter conditions, and
 * save-as, cleanup and drop. Most tests start from Filled, which opens the file, inserts the six
 * Rows, closes it and resets the row count. Caller reaches the overloads that take the connection
 * and command by reference. Dialogs silently closes and counts any message box, so each test's
 * closing check of a zero count asserts that no error dialog was shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AtesakiDb;
using Xunit;

namespace Tests
{
    /// <summary>
    /// AtesakiDb.Db on a destination database made from the template bfsct.bfs (the Jet stand-in underneath).
    /// </summary>
    public class DbTests : IDisposable
    {
        /// <summary>
        /// The second row's 項目2 joins two lines with NL, so the line statistics count it as two
        /// lines.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "dbtests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A new Dialogs is made per test instance, so its timer watches for message boxes
        /// throughout one test and stops in Dispose.
        /// </summary>
        private readonly Dialogs _dialogs = new Dialogs();

        public DbTests()
        {
            // The code copies the template from the working directory (Db.cs OpenDb).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _dialogs.Dispose();
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(_dir, true);
        }

        // fax, 項目1, 項目2, status (STATUS bits); InsertAtesaki flags the status-0 rows for sending.
        private static readonly object[][] Rows =
        {
            new object[] { "03-1111-0001", "A", "山田", 0 },
            new object[] { "03-1111-0001", "A", "佐藤" + NL + "課長", 0 },
            new object[] { "03-1111-0001", "B", "鈴木", 0 },
            new object[] { "03-2222-0002", "C", "", 2 },
            new object[] { "03-2222-0002", "C", "田中一郎", 64 },
            new object[] { "03-2222-0002", "C", "x", 2 },
        };

        /// <summary>
        /// Inserts Rows with line numbers 1 to 6, so their 整理番号 are 1 to 6. Only the three status-0
        /// rows get the send flag, which is why RowCount starts at 3 here.
        /// </summary>
        private Db Filled()
        {
            Db db = new Db(Path.Combine(_dir, "a.bfs"));
            db.Import.AddTable("list.csv", "Sheet1");
            db.Import.CurrentTable.AddColumn(0, "会社名");
            db.Import.CurrentTable.AddColumn(2, "担当者");
            db.OpenDb();
            for (int i = 0; i < Rows.Length; i++)
            {
                // Rows holds boxed ints, so the status is unboxed to int before the cast to
                // STATUS. Each StringBuilder carries one 項目 field, in column order.
                db.InsertAtesaki("list.csv", "Sheet1", i + 1, (string)Rows[i][0], new[] { new StringBuilder((string)Rows[i][1]), new StringBuilder((string)Rows[i][2]) }, (STATUS)(int)Rows[i][3]);
            }
            db.CloseDb();
            db.ResetRowCount();
            return db;
        }

        private static int[] Column(DataTable table, string name)
        {
            // The result keeps row order, so assertions on it check order as well as values.
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[name])).ToArray();
        }

        // ---- the jobs ----

        [Fact]
        public void OpenOrCreateDestinationDb()
        {
            string file = Path.Combine(_dir, "new.bfs");
            Db db = new Db(file);
            Assert.True(File.Exists(file));
            // A freshly created file starts at import 1.
            Assert.Equal(1, db.Import.IdImport);

            // Assigning DbFile starts another import; SetFile loads the latest one.
            db.DbFile = file;
            Assert.Equal(2, db.Import.IdImport);
            Db other = new Db();
            Assert.True(other.SetFile(file));
            Assert.Equal(file, other.DbFile);
            Assert.Equal(2, other.Import.IdImport);

            // An empty path falls back to bfsct.bfs in the temp folder.
            Db temp = new Db();
            temp.OpenDb();
            temp.CloseDb();
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), Db.DefaultDbFile)));
            // Each test ends with this check, because an error path reports through a message box
            // rather than an exception.
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void ImportBookkeepingAndInsertingRows()
        {
            Db db = Filled();
            db.Import.Mode = 2;
            db.Import.DupeCondition = 3;
            db.Import.UseExclusive = false;

            // InsertRow returns the new 整理番号 (RibbonForm1.ResultGrid writes it into the grid).
            int id = db.InsertRow("045-000-1111", new List<string> { "D", "新人" }, 0, true);
            // Filled used 1 to 6, so the next 整理番号 is 7.
            Assert.Equal(7, id);
            // The send flag given is the one stored.
            Assert.Equal(8, db.InsertRow("045-000-2222", new List<string> { "E", "" }, 0, false));

            Db reopened = new Db();
            Assert.True(reopened.SetFile(db.DbFile));
            Assert.Equal(2, reopened.Import.Mode);
            Assert.Equal(3, reopened.Import.DupeCondition);
            Assert.False(reopened.Import.UseExclusive);
            Assert.Equal("Sheet1", reopened.Import.CurrentTable.NameTable);
            Assert.Equal(new[] { "会社名", "担当者" }, reopened.Import.CurrentTable.Columns.Select(c => c.NameColumn));
            DataTable rows = reopened.GetImportedData(false);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Column(rows, "整理番号"));
            // Skip(1) drops 整理番号. What follows is the FAX number with hyphens removed, the number
            // as given, the error status 0, the send flag, and the two fields.
            Assert.Equal(new object[] { "0311110001", "03-1111-0001", 0, true, "A", "山田" }, rows.Rows[0].ItemArray.Skip(1));
            Assert.Equal("新人", rows.Rows[6]["項目2"]);
            Assert.Equal(false, rows.Rows[7]["送信フラグ"]);
            // The result is 4: the three status-0 rows from Filled plus row 7, because row 8 was
            // inserted with the flag false.
            Assert.Equal(4, reopened.RowCount);
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void LoadFilterSortPageAndNavigate()
        {
            Db db = Filled();
            Assert.Equal(6, db.GetImportedData(false).Rows.Count);
            // The rows with a nonzero status are 4, 5 and 6 (statuses 2, 64 and 2), listed here in
            // descending 整理番号.
            Assert.Equal(new[] { 6, 5, 4 }, Column(db.GetRows("エラー>0", "整理番号 desc"), "整理番号"));
            // 2, 64 and 2 all fall within 2..1023, giving 3.
            Assert.Equal(3, db.GetConditionedRowCount("2<=エラー and エラー<=1023"));

            // A limit keeps that many rows of the 項目 columns only.
            DataTable sample = db.GetRows("送信フラグ=true", 2, false);
            Assert.Equal(2, sample.Rows.Count);
            Assert.Equal(new[] { "項目1", "項目2" }, sample.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

            db.FilterCondition = "項目1 like 'A*'";
            // 'A*' matches rows 1 and 2, and both carry the send flag, so the count is 2.
            Assert.Equal(2, db.SendTargetsRowCount);

            int changed = 0;
            db.CursorChanged += (s, e) => changed++;
            // Setting a sort condition reports the column without its direction, puts the cursor
            // back to 1 and raises CursorChanged once.
            db.SortCondition = "FAX番号 Desc";
            Assert.Equal("FAX番号", db.TargetColumn);
            Assert.Equal(1, db.Cursor);
            Assert.Equal(1, changed);

            int prev = 0, next = 0;
            // With these arguments the condition covers 整理番号 3 to 4, and prev and next come back
            // as 1 and 4.
            Assert.Equal("3<=整理番号 and 整理番号<=4", db.GetSqlWithLimit(2, 2, -1, "", Db.Order.Ascending, ref prev, ref next));
            Assert.Equal(new[] { 1, 4 }, new[] { prev, next });

            db.Row = db.GetRows().Rows[1];
            // RowFields returns the fields of the assigned row, keeping the embedded line break.
            Assert.Equal(new[] { "A", "佐藤" + NL + "課長" }, db.RowFields);
            // This is still 3, not the 2 counted under the filter, so RowCount does not apply
            // FilterCondition.
            Assert.Equal(3, db.RowCount);

            // A condition no row meets gives a range with no row in it.
            Assert.Empty(db.GetRows(db.GetSqlWithLimit(1, 2, -1, "項目1='Z'", Db.Order.Ascending, ref prev, ref next)).Rows);
        }

        [Fact]
        public void UpdateAndDeleteRowsRaiseRowDataChanged()
        {
            Db db = Filled();
            List<RowDataChangedEventArgs.EventType> events = new List<RowDataChangedEventArgs.EventType>();
            db.RowDataChanged += (s, e) => events.Add(((RowDataChangedEventArgs)e).Type);

            // Row 4 had status 2; updating it with status 0 leaves it flagged for sending, as the
            // row4 check below shows.
            db.UpdateRow("4", "03-3333-0003", new List<string> { "D", "新" }, 0);
            // This overload changes only the send flag.
            db.UpdateRow("1", false);
            // Without a status the fields change and the send flag stays.
            db.UpdateRow("3", "03-1111-0003", new List<string> { "B", "鈴木様" });
            db.DeleteRow("2");

            DataTable rows = db.GetImportedData(false);
            Assert.Equal(new[] { 1, 3, 4, 5, 6 }, Column(rows, "整理番号"));
            DataRow row4 = rows.Rows.Find(4);
            Assert.Equal(new object[] { "0333330003", "03-3333-0003", 0, true, "D", "新" }, row4.ItemArray.Skip(1));
            Assert.Equal(false, rows.Rows.Find(1)["送信フラグ"]);
            Assert.Equal(new object[] { "0311110003", "03-1111-0003", 0, true, "B", "鈴木様" }, rows.Rows.Find(3).ItemArray.Skip(1));
            // Only rows 3 and 4 remain flagged, because row 1 was unflagged and row 2 deleted.
            Assert.Equal(2, db.RowCount);
            // One event is raised per call, in call order, whichever overload was used.
            Assert.Equal("Update,Update,Update,Delete", string.Join(",", events));
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void ColumnLengthStatistics()
        {
            Db db = Filled();
            int completed = 0;
            db.CountLengthCompleted += (s, e) => completed++;
            // After ResetRowCount returns, the completion event has fired and DoCounting is false.
            db.ResetRowCount();

            Assert.True(completed > 0);
            Assert.False(db.DoCounting);
            // Shift_JIS bytes of the longest line, and line counts.
            Assert.Equal(new[] { 1, 8 }, db.MaxLength);
            Assert.Equal(new[] { 1, 0 }, db.MinLength);
            Assert.Equal(new[] { 1, 2 }, db.MaxLines);
            Assert.Equal(new[] { 1, 1 }, db.MinLines);
            Assert.Equal(new[] { "A", "田中一郎" }, db.MaxLengthStrings);
            Assert.Equal(new[] { "A", "" }, db.MinLengthStrings);
            Assert.Equal(new[] { "A", "佐藤" + NL + "課長" }, db.MaxLinesStrings);
            Assert.Equal(new[] { "A", "山田" }, db.MinLinesStrings);
        }

        [Fact]
        public void ExclusionNumberList()
        {
            Db db = new Db(Path.Combine(_dir, "a.bfs"));
            // The exclusion file is copied from the DefaultExclusiveFile template before
            // SetExclusiveTable loads it.
            db.ExclusiveFile = Path.Combine(_dir, "exclusive.bfs");
            File.Copy(Db.DefaultExclusiveFile, db.ExclusiveFile);
            db.SetExclusiveTable();

            // The return value is the new id. "0312345678" is the same number as "03-1234-5678"
            // once the hyphens are removed, so it is refused with 0.
            Assert.Equal(1, db.InsertExclusive("03-1234-5678", "取引停止"));
            Assert.Equal(0, db.InsertExclusive("0312345678", "重複"));
            Assert.Equal(2, db.InsertExclusive("06-1111-2222", ""));
            // Parentheses are ignored as well as hyphens when matching.
            Assert.True(db.IsExclusive("(03)1234-5678"));

            // This returns 1 for the changed entry. The old number stops matching and the new one
            // matches in normalised form.
            Assert.Equal(1, db.UpdateExclusive(2, "06-9999-0000", "移転"));
            Assert.True(db.IsExclusive("0699990000"));
            Assert.False(db.IsExclusive("0611112222"));
            // A number another entry has is not taken over.
            Assert.Equal(0, db.UpdateExclusive(2, "03-1234-5678", "重複"));
            Assert.True(db.IsExclusive("0699990000"));
            // Deleting id 1 returns 1, and its number stops matching.
            Assert.Equal(1, db.DeleteExclusive(1));
            Assert.False(db.IsExclusive("0312345678"));

            DataTable table = db.GetExclusiveTable();
            // The columns come back as id, normalised number, number as entered, note, and then
            // the 最終更新日時 timestamp.
            Assert.Equal(new object[] { 2, "0699990000", "06-9999-0000", "移転" }, table.Rows[0].ItemArray.Take(4));
            Assert.IsType<DateTime>(table.Rows[0]["最終更新日時"]);
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void SavedFilterConditions()
        {
            Db db = new Db(Path.Combine(_dir, "a.bfs"));
            db.ExclusiveFile = db.DbFile;
            ConditionStruct[] conditions = new ConditionStruct[5];
            conditions[0] = new ConditionStruct { Column = 2, Value = "東京", Condition = 1, AndOr = 1 };

            // An id of 0 saves a new entry, and each call returns 1.
            Assert.Equal(1, db.SaveConditions(0, "東京の取引先", conditions));
            Assert.Equal(1, db.SaveConditions(0, "消す", conditions));
            conditions[1] = new ConditionStruct { Column = 3, Value = "大阪", Condition = 2 };
            // A nonzero id overwrites that entry's conditions and keeps its stored name, so the
            // name passed here is not saved.
            Assert.Equal(1, db.SaveConditions(1, "無視される名前", conditions));
            Assert.Equal(1, db.DeleteConditions(2));

            DataTable table = db.GetConditionsTable();
            Assert.Single(table.Rows);
            DataRow row = table.Select("id_condition=1")[0];
            // After the id and the name, each slot holds column, value, condition and and/or in
            // turn. The second slot's AndOr was left at its default of 0.
            Assert.Equal(new object[] { 1, "東京の取引先", 2, "東京", 1, 1, 3, "大阪", 2, 0 }, row.ItemArray.Take(10));
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void DropCleanupAndSaveAs()
        {
            Db db = Filled();
            string saved = Path.Combine(_dir, "saved.bfs");
            db.SaveAsAtesakiDb(saved);
            Db copy = new Db();
            Assert.True(copy.SetFile(saved));
            Assert.Equal(6, copy.GetImportedData(false).Rows.Count);

            db.CleanupDb();
            // CleanupDb leaves all six rows readable.
            Assert.Equal(6, db.GetImportedData(true).Rows.Count);

            int deleted = -1;
            db.RowDataChanged += (s, e) => deleted = ((RowDataChangedEventArgs)e).AffectedRows;
            db.DropData();
            // AffectedRows reads 3 here, although Filled inserted six rows.
            Assert.Equal(3, deleted);
            Assert.Equal(0, db.RowCount);
            // With the data dropped, GetImportedData returns null rather than an empty table.
            Assert.Null(db.GetImportedData(false));

            // The tables DropData recreates take rows again; the send flag still reads back as a bool.
            db.Import.AddTable("list.csv", "Sheet1");
            db.Import.CurrentTable.AddColumn(0, "会社名");
            // Numbering starts again at 1 in the recreated tables.
            Assert.Equal(1, db.InsertRow("03-5555-0005", new List<string> { "E" }, 0, true));
            Assert.Equal(true, db.GetImportedData(false).Rows[0]["送信フラグ"]);
            Assert.Equal(1, db.RowCount);
            Assert.Equal(0, _dialogs.Count);
        }

        // ---- rules and error paths ----

        [Fact]
        public void InsertAfterDeletingTheLastRowKeepsItsFields()
        {
            Db db = Filled();
            int id;
            // As RibbonForm1.ResultGrid deletes: on the connection Db.OpenDb(ref conn, ref cmd) hands out.
            using (Caller c = new Caller(db))
            {
                // Row 6 is the last row. The insert that follows on the same connection must still
                // store its own FAX number and fields, and the row count returns to 6.
                c.Call(db, "DeleteRow", "6");
                id = (int)c.Call(db, "InsertRow", "03-5555-0005", new List<string> { "E", "新人" }, 0);
            }
            DataRow row = db.GetImportedData(true).Rows.Find(id);
            Assert.Equal(new object[] { "03-5555-0005", "E", "新人" }, new[] { row["FAX番号"], row["項目1"], row["項目2"] });
            Assert.Equal(6, db.GetImportedData(false).Rows.Count);
            Assert.Equal(0, _dialogs.Count);
        }

        [Fact]
        public void FailedLengthCountMarksLengthsUncounted()
        {
            Db db = Filled();
            using (Caller c = new Caller(db))
            {
                // A t_data without the lines column makes the length query fail.
                c.Run("ExecuteNonQuery", "drop index data_i_import_column_lines");
                c.Run("ExecuteNonQuery", "alter table t_data drop column lines");
            }
            Db reopened = new Db();
            int completed = 0;
            reopened.CountLengthCompleted += (s, e) => completed++;
            Assert.True(reopened.SetFile(db.DbFile));
            Assert.True(completed > 0);
            // A failed count leaves -1 in each of the five entries, while the rows themselves
            // still load.
            Assert.Equal(new[] { -1, -1, -1, -1, -1 }, reopened.MaxLength);
            Assert.Equal(6, reopened.GetImportedData(false).Rows.Count);
            Assert.Equal(0, _dialogs.Count);
        }

        /// <summary>
        /// Sends SQL as 003 does, on the connection and command Db.OpenDb(ref conn, ref cmd) hands out.
        /// The OleDb names clash with System.Data's here, so they are reached by reflection.
        /// </summary>
        private sealed class Caller : IDisposable
        {
            /// <summary>
            /// Holds the connection and command. Invoke writes by-reference results back into its
            /// argument array, so OpenDb fills these in.
            /// </summary>
            private readonly object[] _args = new object[2];

            public Caller(Db db)
            {
                // Picks the two-parameter OpenDb overload, passing _args so both ref values land
                // in it.
                Call(typeof(Db), "OpenDb", db);
            }

            public object Run(string method, string sql)
            {
                object cmd = _args[1];
                cmd.GetType().GetProperty("CommandText").SetValue(cmd, sql);
                // Sets CommandText, then calls the named parameterless method, such as
                // ExecuteNonQuery, on the command.
                return cmd.GetType().GetMethod(method).Invoke(cmd, null);
            }

            public object Call(Db db, string name, params object[] values)
            {
                object[] args = _args.Concat(values).ToArray();
                // Prepends the connection and command, then picks the overload with a matching
                // parameter count whose first parameter is by reference.
                object result = typeof(Db).GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length && m.GetParameters()[0].ParameterType.IsByRef).Invoke(db, args);
                // The called method may replace the connection or command through its ref
                // parameters, so the first two slots are copied back for later calls.
                Array.Copy(args, _args, 2);
                return result;
            }

            private void Call(Type type, string name, object target)
            {
                type.GetMethods().First(m => m.Name == name && m.GetParameters().Length == 2).Invoke(target, _args);
            }

            public void Dispose()
            {
                Call(typeof(Db), "CloseDb", null);
            }
        }

        /// <summary>
        /// Closes and counts the message boxes the code shows on errors; an open one would stop the test.
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            private readonly HashSet<Form> _seen = new HashSet<Form>();
            private readonly System.Threading.Timer _timer;

            public Dialogs()
            {
                // The first tick comes after 100 ms and then every 100 ms on a thread-pool thread,
                // so boxes are still closed while the test thread is blocked inside one.
                _timer = new System.Threading.Timer(Tick, null, 100, 100);
            }

            public int Count
            {
                // The lock is needed because Tick adds on timer threads while the test thread
                // reads the count.
                get { lock (_seen) { return _seen.Count; } }
            }

            private void Tick(object state)
            {
                try
                {
                    // The array is a snapshot, but the open-forms collection can still change
                    // mid-enumeration, and the resulting InvalidOperationException is swallowed
                    // until the next tick.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        // A form is counted and closed only the first time it is seen, so a box
                        // that stays open across ticks counts once. BeginInvoke runs Close on the
                        // form's own thread.
                        if (form.IsHandleCreated && form.Visible && Add(form))
                        {
                            form.BeginInvoke((MethodInvoker)form.Close);
                        }
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }

            private bool Add(Form form)
            {
                lock (_seen) { return _seen.Add(form); }
            }

            public void Dispose()
            {
                // Disposing the timer stops further ticks, and the count gathered so far stays
                // readable.
                _timer.Dispose();
            }
        }
    }
}
