// System.Data.OleDb（Microsoft Jet OLE DB 4.0）の代わり。コードが使う名前とメンバーだけを持ち、
// コードの Jet SQL を SQLite の SQL に書き換えて Mono.Data.Sqlite で実行する（データベースは SQLite のファイル）。
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        private SqliteTransaction _writes;

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : Sqlite.State; }
        }

        public void Open()
        {
            // Provider は見ずに Data Source のファイルを開く。Jet と同じく、無いファイルは作らずに失敗する。
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = ConnectionString;
            SqliteConnectionStringBuilder sqlite = new SqliteConnectionStringBuilder();
            sqlite.DataSource = jet["Data Source"].ToString();
            sqlite.FailIfMissing = true;
            // 取り込みは一行ずつ書くので、既定の書き方（コミットごとにジャーナルを作って fsync）では 6 万行に十数分かかる。
            // WAL は接続文字列で渡す（Mono.Data.Sqlite は開くたびに journal_mode を既定の Delete に戻そうとし、他の接続があると待たされる）。
            sqlite.SyncMode = SynchronizationModes.Normal;
            Sqlite = new SqliteConnection(sqlite.ConnectionString + ";Journal Mode=WAL");
            Sqlite.Open();
        }

        /// <summary>
        /// 続けて送られる書き込みは一つのトランザクションにまとめ、次の読み出しの前か接続を閉じる時にコミットする。
        /// </summary>
        internal void BeginWrites()
        {
            if (_writes == null) { _writes = Sqlite.BeginTransaction(); }
        }

        internal void EndWrites()
        {
            if (_writes == null) { return; }
            _writes.Commit();
            _writes = null;
        }

        public void Close()
        {
            if (Sqlite == null) { return; }
            if (Sqlite.State == ConnectionState.Open) { EndWrites(); }
            Sqlite.Close();
        }

        public void Dispose()
        {
            // 二度呼ばれても何もしない。
            Close();
            if (Sqlite != null) { Sqlite.Dispose(); }
            Sqlite = null;
        }

        /// <summary>
        /// OleDbSchemaGuid.Tables の TABLE 一覧。列の並びは TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE。
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only the Tables schema is supported, and restrictions are ignored, so every table
            // comes back with just these four columns. System.Data.OleDb filters by the
            // restrictions, such as TABLE_TYPE, and returns more columns.
            if (schema != OleDbSchemaGuid.Tables) { throw new NotSupportedException(); }
            DataTable result = new DataTable();
            result.Columns.Add("TABLE_CATALOG");
            result.Columns.Add("TABLE_SCHEMA");
            result.Columns.Add("TABLE_NAME");
            result.Columns.Add("TABLE_TYPE");
            using (SqliteCommand cmd = new SqliteCommand("select name from sqlite_master where type='table' and name not like 'sqlite%' order by name", Sqlite))
            using (SqliteDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    result.Rows.Add(null, null, rd.GetString(0), "TABLE");
                }
            }
            return result;
        }
    }

    public static class OleDbSchemaGuid
    {
        /// <summary>
        /// A fresh random Guid per process, unlike the fixed GUID in System.Data.OleDb; comparisons
        /// still hold because callers use this same field.
        /// </summary>
        public static readonly Guid Tables = Guid.NewGuid();
    }

    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return (string)this["Provider"]; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return (string)this["Data Source"]; }
            set { this["Data Source"] = value; }
        }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// Unlike System.Data.OleDb, where a statement without a transaction commits at once, this
        /// write stays uncommitted. It is committed at the connection's next ExecuteScalar,
        /// ExecuteReader or Close.
        /// </summary>
        public int ExecuteNonQuery()
        {
            Connection.BeginWrites();
            using (SqliteCommand cmd = ToSqlite())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            Connection.EndWrites();
            using (SqliteCommand cmd = ToSqlite())
            {
                return OleDbDataReader.ToJet(cmd.ExecuteScalar());
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            Connection.EndWrites();
            SqliteCommand cmd = ToSqlite();
            return new OleDbDataReader(cmd, cmd.ExecuteReader());
        }

        public void Dispose()
        {
            // OleDbCommand と同じく、破棄したコマンドは接続を持たない（Db.OpenDb はこれを見て作り直す）。
            Connection = null;
            CommandText = "";
            Parameters.Clear();
        }

        private SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(ToSqlite(CommandText), Connection.Sqlite);
            // OLE DB は ? に名前を見ず追加した順で値を当てる（"?" が幾つあっても、"@fax" でも）。名前の無い SQLite パラメータも位置で当たる。
            foreach (object value in Parameters.Values)
            {
                SqliteParameter p = new SqliteParameter();
                p.Value = value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        private const RegexOptions IC = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex CreateTable = new Regex(@"^\s*create\s+table\b", IC);
        private static readonly Regex AutoNumber = new Regex(@"(\w+)\s+(?:AUTOINCREMENT|COUNTER)\s+CONSTRAINT\s+\w+\s+PRIMARY\s+KEY", IC);
        private static readonly Regex Byte = new Regex(@"\bBYTE\b", IC);
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*?)\s*;?\s*$", IC);
        private static readonly Regex BitAnd = new Regex(@"\(\s*([A-Za-z_][\w.]*)\s+and\s+(-?\d+)\s*\)", IC);
        private static readonly Regex UpdateAs = new Regex(@"^\s*update\s+(\w+)\s+as\s+(\w+)\s*(?:,\s*(\w+\s+as\s+\w+)\s*)?\bset\s+(.*?)\s+where\s+(.*)$", IC);

        /// <summary>
        /// コードが使う Jet の書き方を SQLite の書き方にする。
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            if (CreateTable.IsMatch(sql))
            {
                // 自動番号の主キーは INTEGER PRIMARY KEY（rowid）にする。新しい番号は max+1 で、コードが max から数える番号と合う。
                sql = AutoNumber.Replace(sql, "$1 INTEGER PRIMARY KEY");
                // コードの BYTE 列は送信フラグだけで、True/False を入れて読み出しを bool として扱うので Yes/No 列にする。
                sql = Byte.Replace(sql, "BOOLEAN NOT NULL DEFAULT 0");
            }
            // TOP n は末尾の LIMIT n にする。
            sql = Top.Replace(sql, "select $2 limit $1");
            // Jet では整数どうしの and はビットごとの論理積（0=(status and 64)）。
            sql = BitAnd.Replace(sql, "($1 & $2)");
            // update t as a[, t2 as b] set a.x=… where …: SET の左辺の別名を外し、二つ目の表は FROM に移す。
            Match m = UpdateAs.Match(sql);
            if (m.Success)
            {
                string set = Regex.Replace(m.Groups[4].Value, @"(^|,)\s*" + m.Groups[2].Value + @"\.(\w+)\s*=", "$1$2=", IC);
                sql = string.Format("update {0} as {1} set {2}{3} where {4}", m.Groups[1].Value, m.Groups[2].Value, set, m.Groups[3].Success ? " from " + m.Groups[3].Value : "", m.Groups[5].Value);
            }
            return sql;
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        /// <summary>
        /// The name is dropped and nothing is returned, whereas the real AddWithValue returns the
        /// OleDbParameter it adds.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }

        public void Clear()
        {
            Values.Clear();
        }
    }

    /// <summary>
    /// Not IDisposable, unlike the real OleDbDataReader, so it cannot sit in a using block; Close
    /// also disposes the command it came from.
    /// </summary>
    public class OleDbDataReader
    {
        private readonly SqliteCommand _cmd;
        private readonly SqliteDataReader _rd;

        internal OleDbDataReader(SqliteCommand cmd, SqliteDataReader rd)
        {
            _cmd = cmd;
            _rd = rd;
        }

        public int FieldCount
        {
            get { return _rd.FieldCount; }
        }

        public object this[int i]
        {
            get { return ToJet(_rd.GetValue(i)); }
        }

        public object this[string name]
        {
            get { return this[_rd.GetOrdinal(name)]; }
        }

        public bool Read()
        {
            return _rd.Read();
        }

        public string GetName(int i)
        {
            return _rd.GetName(i);
        }

        internal Type GetFieldType(int i)
        {
            Type type = _rd.GetFieldType(i);
            return type == typeof(long) ? typeof(int) : type;
        }

        public void Close()
        {
            if (_rd.IsClosed) { return; }
            _rd.Close();
            _cmd.Dispose();
        }

        /// <summary>
        /// SQLite の整数（Int64）を Jet の長整数と同じ Int32 で返す（count(*)、max() なども）。
        /// </summary>
        internal static object ToJet(object value)
        {
            if (value is long && int.MinValue <= (long)value && (long)value <= int.MaxValue)
            {
                return (int)(long)value;
            }
            return value;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand _select;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _select = new OleDbCommand(selectCommandText, selectConnection);
        }

        /// <summary>
        /// DbDataAdapter.Fill と同じく、列は名前で当て、表に無い列は結果の型で足し、主キーの同じ行は上書きする。
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            int count = 0;
            OleDbDataReader rd = _select.ExecuteReader();
            try
            {
                int[] ordinals = new int[rd.FieldCount];
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    DataColumn column = dataTable.Columns[rd.GetName(i)] ?? dataTable.Columns.Add(rd.GetName(i), rd.GetFieldType(i));
                    ordinals[i] = column.Ordinal;
                }
                dataTable.BeginLoadData();
                while (rd.Read())
                {
                    object[] values = new object[dataTable.Columns.Count];
                    for (int i = 0; i < ordinals.Length; i++)
                    {
                        values[ordinals[i]] = rd[i];
                    }
                    dataTable.LoadDataRow(values, true);
                    count++;
                }
                dataTable.EndLoadData();
            }
            finally
            {
                rd.Close();
            }
            return count;
        }
    }
}
