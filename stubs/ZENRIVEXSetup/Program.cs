// プリンタドライバのインストーラ FDCF\ZENRIVEXSetup.exe の代わり。ドライバと、それを使うプリンタを
// WMI の代わりのストア(stubs/Wmi/WmiStore.cs)に加え、何をしたかを標準出力に書く。
using System;
using System.Collections.Generic;
using System.Management;

namespace ZENRIVEXSetup
{
    static class Program
    {
        // PrinterSetup.Program が探すドライバ名
        const string DriverName = "BizFAX スマートキャスティングツール";

        static void Main()
        {
            List<string> lines = WmiStore.ReadLines();
            // A second run appends duplicates, though Windows keeps printer names unique.
            lines.Add("Win32_PrinterDriver\tName=" + DriverName + ",3,Windows x64");
            lines.Add("Win32_Printer\tName=" + DriverName + "\tDriverName=" + DriverName);
            WmiStore.WriteLines(lines);

            Console.WriteLine("ZENRIVEXSetup: {0} ({1}) にドライバとプリンタ「{2}」を加えました", WmiStore.StorePath, Environment.CurrentDirectory, DriverName);
        }
    }
}
