// WMI (System.Management) の代わり: プリンタとプリンタドライバのオブジェクトを置く小さなテキストのストア。
// 場所は環境変数 WMI_STORE、無ければ一時フォルダの wmi-store.txt。1行が1オブジェクト「クラス名<TAB>名前=値<TAB>…」(UTF-8)。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Management
{
    internal static class WmiStore
    {
        public static string StorePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WMI_STORE");
                return String.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "wmi-store.txt") : path;
            }
        }

        /// <summary>
        /// A missing file gives no objects, where WMI would list the printers and drivers installed
        /// on the system.
        /// </summary>
        public static List<string> ReadLines()
        {
            if (!File.Exists(StorePath))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(StorePath, Encoding.UTF8));
        }

        public static void WriteLines(List<string> lines)
        {
            File.WriteAllLines(StorePath, lines.ToArray(), new UTF8Encoding(false));
        }

        // 1行をクラス名とプロパティに分ける(プロパティ名は大文字小文字を区別しない)
        public static Dictionary<string, string> Parse(string line, out string className)
        {
            string[] fields = line.Split('\t');
            className = fields[0];

            Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < fields.Length; i++)
            {
                int eq = fields[i].IndexOf('=');
                if (eq > 0)
                {
                    properties[fields[i].Substring(0, eq)] = fields[i].Substring(eq + 1);
                }
            }
            return properties;
        }
    }
}
