/*
 * Drives alleTia's RibbonForm1 in-process and checks what it does as it starts and closes.
 * Settings are written by reflection before the window is built, because the window reads them in
 * its own Load and Shown. A Windows Forms timer walks Application.OpenForms and closes every other
 * visible form, so the modal dialogs raised at start-up cannot block the test. Private fields are
 * read by reflection to inspect tabs, panels, the merge check box and the result grid. The
 * settings object is shared and keeps its values, so each test sets what it relies on, and the
 * file test puts DropOnExit and AtesakiDbPath back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using alleTia;
using Xunit;
using static Tests.WindowTest;

namespace Tests
{
    // alleTia's main window, started as Program starts it (its own Load and Shown run), under
    // Xvfb. Every dialog it shows is answered by closing it, and recorded.
    public class MainWindowTests
    {

        /// <summary>
        /// Reads a setting by property name through reflection on the shared settings object; a
        /// misspelt name makes GetProperty return null, and the call then throws
        /// NullReferenceException.
        /// </summary>
        static object Setting(string name) { return SettingsType.GetProperty(name).GetValue(Settings); }
        /// <summary>
        /// Writes a setting that the window reads while starting, so every write must come before
        /// the RibbonForm1 is constructed and shown.
        /// </summary>
        static void Setting(string name, object value) { SettingsType.GetProperty(name).SetValue(Settings, value); }
        /// <summary>
        /// Reads a private instance field of RibbonForm1, such as a ribbon tab, panel or grid, that
        /// the tests could not otherwise reach.
        /// </summary>
        static object Field(Form form, string name) { return typeof(RibbonForm1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }

        // shows the window with the given customer number and sender name; returns the dialogs
        // seen (type name and title) while it starts, then runs check on the window and closes it
        static List<string> Start(string user, string sender, Action<RibbonForm1> check)
        {
            // The same value goes into both user and password, so an empty customer number leaves
            // both empty.
            Setting("HasUpgraded", true);
            Setting("IsNormal", true);
            Setting("teldeZaUser", user);
            Setting("teldeZaPassword", user);
            Setting("SenderName", sender);
            List<string> seen = new List<string>();
            // The nested usings dispose the timer before the form, so the timer is still there to
            // close any dialog the form raises while it is being closed.
            using (RibbonForm1 form = new RibbonForm1())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // A Windows Forms timer ticks only while messages are pumped, so this handler runs
                // inside the Pump calls and inside the message loop of any modal dialog, which is
                // how it closes a dialog that form.Show is waiting on.
                timer.Tick += delegate
                {
                    // ToList takes a snapshot, because closing a form changes
                    // Application.OpenForms during the loop; the main window is skipped so only
                    // dialogs are recorded and closed.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
                    {
                        // Recorded as "TypeName:Title"; the tests split on ':' or use StartsWith
                        // to test the type.
                        seen.Add(f.GetType().Name + ":" + f.Text);
                        f.Close();
                    }
                };
                timer.Start();
                form.Show();
                // The settings dialog may never appear, when the customer number and sender name
                // pass the start-up checks; the wait then ends only at its limit of 8.
                Pump(() => seen.Any(s => s.StartsWith("MailSettingsForm")), 8);
                // A further wait on a condition that never holds, so dialogs shown after the
                // settings dialog are still caught before check runs.
                Pump(() => false, 1);
                check(form);
                // Closing inside the using block runs the window's closing handlers while the
                // timer can still answer their dialogs; the last wait gives them time to finish.
                form.Close();
                Pump(() => false, 1);
            }
            return seen;
        }

        [Fact]
        public void StartsWithItsTabsPanelAndStatusBarAndDropsTheTemporaryListOnClose()
        {
            // DropOnExit makes closing the window remove the temporary destination list whose file
            // is checked below.
            Setting("DropOnExit", true);
            // Filled in inside check, since AtesakiDbPath is read while the window is open but the
            // file is tested again after it closes.
            string db = null;

            // Both the customer number and the sender name are empty.
            List<string> seen = Start("", "", form =>
            {
                foreach (string tab in new[] { "ribbonTabAtesaki", "ribbonTabSashikomi", "ribbonTabSend", "ribbonTabConfig" })
                {
                    // the frame tab shows only in merge mode
                    Assert.Equal(tab != "ribbonTabSashikomi", ((C1.Win.C1Ribbon.RibbonTab)Field(form, tab)).Visible);
                }
                // The status bar and the list panel must be visible once start-up is done.
                Assert.True(((Control)Field(form, "stStatus")).Visible);
                Assert.True(((Control)Field(form, "panelList")).Visible);
                db = (string)Setting("AtesakiDbPath");
                // The destination database exists while the window is open.
                Assert.True(File.Exists(db));
            });

            // an empty customer number: the notice, then the settings dialog
            Assert.Equal(2, seen.Count);
            // The first entry is the notice; only the type of the second one is checked.
            Assert.Equal("MailSettingsForm", seen[1].Split(':')[0]);
            // The same file is gone once the window has closed, as DropOnExit asked.
            Assert.False(File.Exists(db));
        }

        [Theory]
        [InlineData("12345", "送信者", true)]
        [InlineData("12345", "Sender Name", false)]
        public void StartUpChecksAskForSettingsWhenCustomerNumberIsEmptyOrSenderNameIsNotAscii(string user, string sender, bool asks)
        {
            // Nothing is checked on the window itself; only the dialogs seen during start-up
            // matter.
            List<string> seen = Start(user, sender, form => { });

            // With customer number 12345, the Japanese sender name brings up the settings dialog
            // and the ASCII name does not.
            Assert.Equal(asks, seen.Any(s => s.StartsWith("MailSettingsForm")));
        }

        // Merge turned on while the second file's first page is not A4, with a frame on the page:
        // the warning alone shows, merge stays off and the frame is kept. The frame-deletion
        // question, should it come, is declined once and then answered "delete".
        [Fact]
        public void MergeRefusedForANonA4LaterFileStaysOffWithoutAskingToDeleteTheFrames()
        {
            // Written here instead of through Start, because this test answers message boxes its
            // own way and adds files while the window is open.
            Setting("HasUpgraded", true); Setting("IsNormal", true); Setting("DropOnExit", true); Setting("AtesakiDbPath", "");
            Setting("teldeZaUser", "12345"); Setting("teldeZaPassword", "12345"); Setting("SenderName", "Sender");
            // A unique temporary folder holds the two TIFF files and is removed at the end.
            string dir = Path.Combine(Path.GetTempPath(), "merge-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string[] tifs = { Path.Combine(dir, "a4.tif"), Path.Combine(dir, "b4.tif") };
            foreach (string tif in tifs)
            {
                // ImageMagick's convert draws a blank white monochrome page compressed with Group
                // 4; the file named b4 gets the larger pixel size, so the second file's first page
                // differs in size from the first.
                string args = (tif.EndsWith("a4.tif") ? "-size 1728x2292" : "-size 2048x2718") + " xc:white -density 204x196 -units PixelsPerInch -monochrome -compress Group4 \"" + tif + "\"";
                // UseShellExecute false starts convert directly, and WaitForExit makes sure each
                // file exists before it is appended.
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("convert", args) { UseShellExecute = false })) p.WaitForExit();
            }
            List<string> seen = new List<string>();
            int questions = 0;
            using (RibbonForm1 form = new RibbonForm1())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Only message boxes still without a result are taken, so a box that has been
                    // answered but not yet hidden is not recorded a second time.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToList())
                    {
                        // The text and buttons are read from the message box form's private fields
                        // msgbox_text and msgbox_buttons.
                        seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        bool question = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) == MessageBoxButtons.YesNoCancel;
                        // Setting DialogResult on a modal form ends its ShowDialog. A YesNoCancel
                        // question gets Cancel the first time and No afterwards; every other box
                        // gets OK. If the frame question came up, seen would hold two entries and
                        // Assert.Single would fail.
                        f.DialogResult = question ? (questions++ == 0 ? DialogResult.Cancel : DialogResult.No) : DialogResult.OK;
                    }
                };
                timer.Start();
                form.Show();
                // Load and Shown run first, with the timer answering their boxes, before the
                // document is touched.
                Pump(() => false, 1);
                BizDraw.Controls.DocumentArea area = (BizDraw.Controls.DocumentArea)Field(form, "documentArea1");
                area.AppendTiffFiles(tifs);
                // A rectangle is added as a frame on the page; the count of 2 asserted below
                // includes it, so a refused merge must leave it in place.
                area.Document.Items.Add(new BizDraw.Objects.DrawRectangle(100, 100, 300, 50));
                // Boxes from start-up and from appending are forgotten, so seen holds only what
                // ticking the merge box raised.
                seen.Clear();
                C1.Win.C1Ribbon.RibbonCheckBox merge = (C1.Win.C1Ribbon.RibbonCheckBox)Field(form, "ribbonCheckBoxUseSashikomi");
                // The assertions come straight after, so turning the box on and any warning it
                // shows must be finished by the time the setter returns.
                merge.Checked = true;

                Assert.False(merge.Checked);
                Assert.False(((C1.Win.C1Ribbon.RibbonTab)Field(form, "ribbonTabSashikomi")).Visible);
                Assert.Equal(2, area.Document.Items.Count);
                Assert.Single(seen);
                Assert.StartsWith("差し込み機能を使う場合、2ファイル目以降の最初のページもA4サイズに統一してください", seen[0]);
                form.Close();
                Pump(() => false, 0.5);
            }
            // The recursive delete also removes both TIFF files.
            Directory.Delete(dir, true);
        }

        // the result grid on the list an earlier import left: a row without errors can be taken off
        // the send list and put back, and a sort on a data column orders the list shown again
        [Fact]
        public void TheResultGridTogglesTheSendFlagOfRowsWithoutErrorsAndSortsByDataColumns()
        {
            // Copy of the default database that ships beside the AtesakiDb assembly, under a
            // unique name, so the import below leaves the shipped file untouched.
            string file = Path.Combine(Path.GetTempPath(), "main-" + Guid.NewGuid().ToString("N") + ".bfs");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(AtesakiDb.Db).Assembly.Location), AtesakiDb.Db.DefaultDbFile), file);
            using (AtesakiDb.Db db = new AtesakiDb.Db(file))
            {
                // Three rows are inserted out of name order (い, う, あ), so sorting by the data
                // column visibly reorders them.
                db.Import.AddTable(Path.Combine(Path.GetTempPath(), "list.csv"), "list");
                db.Import.CurrentTable.AddColumn(0, "会社名");
                db.InsertRow("03-1234-5671", new List<string> { "株式会社い" }, 0);
                db.InsertRow("03-1234-5672", new List<string> { "株式会社う" }, 0);
                db.InsertRow("03-1234-5673", new List<string> { "株式会社あ" }, 0);
            }
            // With DropOnExit off, closing the window keeps this list; finally turns it back on,
            // clears the path and deletes the copy even when an assertion fails.
            Setting("DropOnExit", false);
            Setting("AtesakiDbPath", file);
            try
            {
                Start("12345", "Sender", form =>
                {
                    DataGridView grid = (DataGridView)Field(form, "c1dbResult");
                    AtesakiDb.Db db = ((BizDraw.Controls.DocumentArea)Field(form, "documentArea1")).Document.Db;
                    // Counts the rows whose 送信フラグ is true, read from the database the document
                    // holds instead of from the grid.
                    Func<int> sent = () => db.GetRows("送信フラグ=true", "").Rows.Count;
                    // All three imported rows start out flagged for sending.
                    Assert.Equal(3, sent());
                    // The first Space on row 0 clears its flag (3 to 2); the second sets it again
                    // (2 to 3).
                    foreach (int expected in new[] { 2, 3 })
                    {
                        grid.CurrentCell = grid.Rows[0].Cells["送信フラグ"];
                        // OnKeyDown is protected, so it is invoked by reflection to hand the grid
                        // a Space key as if it had been pressed, without needing keyboard focus.
                        typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Space) });
                        Pump(() => false, 0.5);
                        Assert.Equal(expected, sent());
                    }

                    grid.Sort(grid.Columns["項目1"], System.ComponentModel.ListSortDirection.Ascending);
                    ((ComboBox)Field(form, "cmbDisplayResult")).SelectedIndex = 1;
                    Pump(() => false, 0.3);
                    Assert.Equal(new[] { "株式会社あ", "株式会社い", "株式会社う" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["項目1"].Value));
                });
            }
            finally
            {
                Setting("DropOnExit", true);
                Setting("AtesakiDbPath", "");
                File.Delete(file);
            }
        }
    }
}
