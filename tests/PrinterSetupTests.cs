/*
 * Calls PrinterSetup.Program's Install, Commit and Uninstall directly with an InstallContext, the
 * way an installer host would. The printers and drivers it sees are lines in a text file named by
 * the WMI_STORE environment variable. Each test writes the starting lines with Store, runs the
 * installer, and compares the lines left with Stored. While the installer runs, a timer presses
 * the accept button of each modal box it shows and records the box's title, so a test can assert
 * which boxes appeared. Commit may start the driver installer found under the dir parameter, which
 * goes on running after Commit returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    // PrinterSetup's installer class, called as an installer host calls it, on a WMI store made
    // for each test (WMI_STORE) and with the driver-installer stand-in built under stubs/ZENRIVEXSetup.
    public class PrinterSetupTests : IDisposable
    {
        /// <summary>
        /// DriverName is a private static field, read by reflection so the expected lines always
        /// use the installer's own driver name.
        /// </summary>
        static readonly string Driver = (string)typeof(PrinterSetup.Program).GetField("DriverName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        static readonly string Title = Driver + "のインストール";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test has its own store file.
        /// </summary>
        readonly string store = Path.Combine(Path.GetTempPath(), "wmi-" + Guid.NewGuid().ToString("N") + ".txt");

        public PrinterSetupTests()
        {
            // Set before any installer call and cleared in Dispose; the variable is process-wide.
            Environment.SetEnvironmentVariable("WMI_STORE", store);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WMI_STORE", null);
            // File.Delete does not throw when the file is missing, so a test that never wrote the
            // store still disposes cleanly.
            File.Delete(store);
        }

        // the folder given as dir: the stand-in's output folder, holding FDCF/ZENRIVEXSetup.exe
        static string InstallDir()
        {
            string bin = Path.GetDirectoryName(typeof(PrinterSetupTests).Assembly.Location);
            // Goes up three folders from the test output folder and down into the driver
            // installer's bin folder, reusing the last folder name: with the tests in
            // X/tests/bin/Debug this gives X/stubs/ZENRIVEXSetup/bin/Debug.
            return Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs", "ZENRIVEXSetup", "bin", Path.GetFileName(bin)));
        }

        static PrinterSetup.Program Installer()
        {
            PrinterSetup.Program installer = new PrinterSetup.Program();
            installer.Context = new InstallContext();
            installer.Context.Parameters["dir"] = InstallDir();
            return installer;
        }

        // runs the job and presses OK (the box's accept button, as Enter does) on each box it shows;
        // returns the titles of the boxes seen
        static List<string> AnsweringBoxes(Action job)
        {
            List<string> seen = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Only a visible modal form with an accept button and no result yet; one box
                    // is answered per tick, and the next is found on a later tick.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.AcceptButton != null && f.DialogResult == DialogResult.None);
                    if (box != null)
                    {
                        seen.Add(box.Text);
                        // PerformClick on the accept button gives the box its result and closes
                        // it, as pressing Enter would.
                        box.AcceptButton.PerformClick();
                    }
                };
                timer.Start();
                // The job runs on this thread, so the timer can only tick inside the message loop
                // of a modal box the job shows.
                job();
            }
            return seen;
        }

        static List<string> InstallAndCommit()
        {
            PrinterSetup.Program installer = Installer();
            Hashtable state = new Hashtable();
            // The same state table goes to Install and then Commit, as a host hands Install's
            // saved state on to Commit.
            return AnsweringBoxes(delegate { installer.Install(state); installer.Commit(state); });
        }

        void Store(params string[] lines)
        {
            File.WriteAllLines(store, lines);
        }

        string[] Stored()
        {
            // A missing file reads as no lines.
            return File.Exists(store) ? File.ReadAllLines(store) : new string[0];
        }

        static string Printer(string name, string driverName)
        {
            // A line is the class name followed by tab-separated Name=value pairs, the form in
            // which the stored lines are compared.
            return "Win32_Printer\tName=" + name + "\tDriverName=" + driverName;
        }

        static string DriverEntry(string name)
        {
            return "Win32_PrinterDriver\tName=" + name;
        }

        [Fact]
        public void Commit_WithNoPrinterOnTheDriver_ClearsLeftoverDriverAndStartsTheDriverInstaller()
        {
            // A leftover driver entry with no printer using it, beside an unrelated printer.
            Store(DriverEntry(Driver + ",2,Windows NT x86"), Printer("Other", "Generic"));

            // Exactly one box is shown, and it carries the installation title.
            Assert.Equal(new[] { Title }, InstallAndCommit());

            // the installer runs on its own after Commit returns: wait for the printer it adds
            string added = Printer(Driver, Driver);
            // Polls up to 300 times at 100 ms, about 30 seconds, for the driver installer to add
            // its printer.
            for (int i = 0; i < 300 && !Stored().Contains(added); i++)
            {
                Thread.Sleep(100);
            }
            // The unrelated printer stays, the leftover driver entry is gone, and the driver
            // installer's driver entry and printer follow in that order.
            Assert.Equal(new[] { Printer("Other", "Generic"), DriverEntry(Driver + ",3,Windows x64"), added }, Stored());
        }

        [Fact]
        public void Commit_WithAPrinterOnTheDriver_RemovesNothingAndStartsNothing()
        {
            string[] lines = { DriverEntry(Driver + ",3,Windows x64"), Printer("FAX", Driver) };
            Store(lines);

            // A printer already uses the driver, so no box is shown and the store is left exactly
            // as written.
            Assert.Empty(InstallAndCommit());
            Assert.Equal(lines, Stored());
        }

        [Fact]
        public void Uninstall_RemovesThePrintersOnTheDriverThenTheDriver()
        {
            // Two printers on the driver, one with a copy-style name, mixed with an unrelated
            // printer and driver.
            Store(Printer("FAX", Driver), DriverEntry(Driver + ",3,Windows x64"), Printer("FAX (コピー 1)", Driver),
                Printer("Other", "Generic"), DriverEntry("Generic,3,Windows x64"));

            Installer().Uninstall(new Hashtable());

            // Only the unrelated entries remain, in their original order.
            Assert.Equal(new[] { Printer("Other", "Generic"), DriverEntry("Generic,3,Windows x64") }, Stored());
        }
    }
}
