// プリンタドライバのインストーラ FDCF\ZENRIVEXSetup.exe の代わり。ドライバと、それを使うプリンタを
// WMI の代わりのストア(stubs/Wmi/WmiStore.cs)に加え、何をしたかを標準出力に書く。
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;

namespace ZENRIVEXSetup
{
    static class Program
    {
        // PrinterSetup.Program が探すドライバ名(その定数を読む)
        static readonly string DriverName = (string)typeof(PrinterSetup.Program).GetField("DriverName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        static void Main()
        {
            List<string> lines = WmiStore.ReadLines();
            lines.Add("Win32_PrinterDriver\tName=" + DriverName + ",3,Windows x64");
            lines.Add("Win32_Printer\tName=" + DriverName + "\tDriverName=" + DriverName);
            WmiStore.WriteLines(lines);

            Console.WriteLine("ZENRIVEXSetup: {0} ({1}) にドライバとプリンタ「{2}」を加えました", WmiStore.StorePath, Environment.CurrentDirectory, DriverName);
        }
    }
}
