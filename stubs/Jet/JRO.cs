// JRO（Jet and Replication Objects）の JetEngine の代わり。CompactDatabase は SQLite の VACUUM INTO で
// 元のファイルを詰めた写しを新しいファイルに書く。
using System.Data.OleDb;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngineClass
    {
        /// <summary>
        /// 引数はどちらも Jet の接続文字列。書き出し先のファイルがあると失敗する（Jet と同じ）。
        /// </summary>
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            OleDbConnectionStringBuilder dest = new OleDbConnectionStringBuilder();
            dest.ConnectionString = Destconnection;
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = SourceConnection;
            try
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand("VACUUM INTO ?", conn.Sqlite))
                {
                    SqliteParameter p = new SqliteParameter();
                    // Only the destination's Data Source is used; any other keys in it, which JRO
                    // applies, are ignored.
                    p.Value = dest.DataSource;
                    cmd.Parameters.Add(p);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conn.Dispose();
            }
        }
    }
}
