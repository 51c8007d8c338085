// WMI (System.Management) の ManagementObjectSearcher の代わり。WmiStore のオブジェクトに WQL
// 「SELECT * FROM クラス [WHERE プロパティ = '値' | WHERE プロパティ LIKE '型']」を当てて返す。
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal class ManagementObjectSearcher : IDisposable
    {
        static readonly Regex Wql = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*(=|LIKE)\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);

        ManagementScope scope;
        SelectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, SelectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        /// <summary>
        /// Only SELECT * with at most one = or LIKE condition is answered, and the scope is never
        /// used. System.Management accepts general WQL and reports bad queries as
        /// ManagementException, not NotSupportedException.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match m = Wql.Match(query.QueryString);
            if (!m.Success)
            {
                throw new NotSupportedException("この WQL には答えられません: " + query.QueryString);
            }

            // WQL の文字列比較は大文字小文字を区別しない。LIKE の % は任意の文字列、_ は任意の1文字
            Regex condition = null;
            if (m.Groups[2].Success)
            {
                string pattern = m.Groups[4].Value;
                if (m.Groups[3].Value == "=")
                {
                    pattern = Regex.Escape(pattern);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (char c in pattern)
                    {
                        sb.Append(c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()));
                    }
                    pattern = sb.ToString();
                }
                condition = new Regex("^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }

            List<ManagementObject> found = new List<ManagementObject>();
            foreach (string line in WmiStore.ReadLines())
            {
                string className;
                Dictionary<string, string> properties = WmiStore.Parse(line, out className);
                if (!String.Equals(className, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string value;
                if (condition == null || (properties.TryGetValue(m.Groups[2].Value, out value) && condition.IsMatch(value)))
                {
                    found.Add(new ManagementObject(line, className, properties));
                }
            }
            return new ManagementObjectCollection(found);
        }

        // 検索は WmiStore をその都度読むだけで、放す資源はない
        public void Dispose()
        {
        }
    }
}
