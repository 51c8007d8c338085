// インストーラのホストの役をする例: PrinterSetup.Program の Context に dir を入れ、Install と Commit を呼ぶ。
// /u を付けると Uninstall を呼ぶ。
//   PrinterSetupHost.exe <dir>
//   PrinterSetupHost.exe /u
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;

namespace PrinterSetupHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            PrinterSetup.Program installer = new PrinterSetup.Program();
            installer.Context = new InstallContext();

            if (args.Length > 0 && args[0] == "/u")
            {
                installer.Uninstall(new Hashtable());
            }
            else
            {
                installer.Context.Parameters["dir"] = Path.GetFullPath(args[0]);
                Hashtable state = new Hashtable();
                installer.Install(state);
                installer.Commit(state);
            }
        }
    }
}
