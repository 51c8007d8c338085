// WMI (System.Management) の ManagementObject の代わり。WmiStore の1行で、Delete はその行をストアから消す。
using System.Collections.Generic;

namespace System.Management
{
    internal class ManagementObject
    {
        string line;
        string className;
        Dictionary<string, string> properties;

        internal ManagementObject(string line, string className, Dictionary<string, string> properties)
        {
            this.line = line;
            this.className = className;
            this.properties = properties;
        }

        public void Delete()
        {
            List<string> lines = WmiStore.ReadLines();

            // プリンタが使っているドライバは消せない(ドライバの Name は「ドライバ名,版,環境」)
            if (String.Equals(className, "Win32_PrinterDriver", StringComparison.OrdinalIgnoreCase))
            {
                string driverName = properties["Name"].Split(',')[0];
                foreach (string other in lines)
                {
                    string otherClass;
                    Dictionary<string, string> otherProperties = WmiStore.Parse(other, out otherClass);
                    string used;
                    if (String.Equals(otherClass, "Win32_Printer", StringComparison.OrdinalIgnoreCase)
                        && otherProperties.TryGetValue("DriverName", out used)
                        && String.Equals(used, driverName, StringComparison.OrdinalIgnoreCase))
                    {
                        // A driver in use throws InvalidOperationException here; System.Management
                        // reports a failed Delete as ManagementException.
                        throw new InvalidOperationException("プリンタドライバは使用中です: " + properties["Name"]);
                    }
                }
            }

            lines.Remove(line);
            WmiStore.WriteLines(lines);
        }
    }
}
