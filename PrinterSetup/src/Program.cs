/*
 * Installer hooks that manage a printer driver and its printers through WMI in the local default
 * namespace. Commit checks whether any printer still uses the driver. If none does, it removes the
 * matching drivers, shows a message and starts a setup program from the folder given in the "dir"
 * parameter. Uninstall removes the printers first and then the drivers. Both paths delete through
 * DeleteObject, which reconnects on each call and replaces the shared scope field.
 */
using System;
using System.Collections;
using System.Management;
using System.Configuration.Install;

namespace PrinterSetup
{
    [System.ComponentModel.RunInstaller(true)]
    public class Program : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Matched exactly against Win32_Printer.DriverName, but only as a name prefix against
        /// Win32_PrinterDriver.Name.
        /// </summary>
        const string DriverName = "BizFAX スマートキャスティングツール";

        ManagementScope oManagementScope;

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);

            bool driverUnused = true;
            string dir = "";

            try
            {
                dir = Context.Parameters["dir"];

                oManagementScope = new ManagementScope(ManagementPath.DefaultPath);
                oManagementScope.Connect();

                SelectQuery oSelectQuery = new SelectQuery();
                oSelectQuery.QueryString = String.Format("SELECT * FROM Win32_Printer WHERE DriverName='{0}'", DriverName);

                using (ManagementObjectSearcher oObjectSearcher = new ManagementObjectSearcher(oManagementScope, oSelectQuery))
                using (ManagementObjectCollection oObjectCollection = oObjectSearcher.Get())
                {
                    // Zero printers returned means no printer is bound to the driver.
                    driverUnused = (oObjectCollection.Count == 0);
                }

                if (driverUnused)
                {
                    // The result is ignored, and DeleteObject swallows its own errors, so a failed
                    // deletion does not stop the message or the setup launch.
                    DeleteDriver(DriverName);
                }
            }
            catch (Exception ex)
            {
                // On any WMI failure the message and the driver installer are skipped, and the
                // failure is reported to the installer host.
                throw new InstallException(ex.Message, ex);
            }

            if (driverUnused)
            {
                TopMostMessageBox.Show("引き続きプリンタドライバのインストールを行います。", "BizFAX スマートキャスティングツールのインストール", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                // A missing "dir" parameter leaves dir null, so Path.Combine throws here, outside
                // the try, and that error is not wrapped in InstallException.
                var psi = new System.Diagnostics.ProcessStartInfo(System.IO.Path.Combine(dir, "FDCF\\ZENRIVEXSetup.exe"));
                psi.WorkingDirectory = System.IO.Path.Combine(dir, "FDCF");
                // The process is started without waiting, so Commit returns while the setup
                // program may still be running.
                System.Diagnostics.Process.Start(psi);
            }

        }

        /// <summary>
        /// Printers are deleted before drivers so that no printer still refers to a driver when it
        /// is removed; both results are ignored.
        /// </summary>
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            //スマートキャスティングツール削除(プリンタ)
            DeletePrinter(DriverName);

            //プリンタドライバ削除
            DeleteDriver(DriverName);
        }


        // プリンタを削除する
        bool DeletePrinter(string DriverName)
        {

            return DeleteObject(String.Format("SELECT * FROM Win32_Printer WHERE DriverName='{0}'", DriverName));

        }

        // プリンタドライバを削除する
        bool DeleteDriver(string DriverName)
        {
            //プリンタドライバの名前が指定の文字列で始まるもの
            return DeleteObject(String.Format("SELECT * FROM Win32_PrinterDriver where name like '{0}%'", DriverName));

        }

        /// <summary>
        /// クエリに該当するオブジェクトを削除する
        /// </summary>
        /// <param name="Query">オブジェクトを取得するクエリ</param>
        /// <returns>1つ以上のオブジェクトを削除したらtrue、それ以外はfalse</returns>
        bool DeleteObject(string Query)
        {
            // Set only after a Delete succeeds. With two matches where the second Delete throws,
            // the first stays deleted and the method still returns true.
            bool blnRet = false;

            try
            {
                oManagementScope = new ManagementScope(ManagementPath.DefaultPath);
                oManagementScope.Connect();

                SelectQuery oSelectQuery = new SelectQuery();

                oSelectQuery.QueryString = Query;

                using (ManagementObjectSearcher oObjectSearcher = new ManagementObjectSearcher(oManagementScope, oSelectQuery))
                using (ManagementObjectCollection oObjectCollection = oObjectSearcher.Get())
                {
                    if (oObjectCollection.Count != 0)
                    {
                        foreach (ManagementObject oItem in oObjectCollection)
                        {
                            oItem.Delete();
                            blnRet = true;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from connecting, querying or deleting end here, and the method returns
                // the current blnRet instead of propagating them.
                System.Console.WriteLine(e.Message);
            }

            return blnRet;
        }
    }
}
