/*
 * Runs RibbonForm1 in-process with a one-page fax document and directly imported rows, then drives
 * its send paths by calling its private ribbon handlers through reflection. Answer, run by a
 * timer, settles each window the form opens: message boxes by their text and _no, previews with
 * _preview, any other dialog with OK. It records box texts in _seen and forms in _handled, so that
 * each form is answered once. Each test gets its own temporary folder for the TIFF page and saved
 * broadcast files, and through XDG_CONFIG_HOME also for the work folder where the sender logs to
 * iFAXm2f.log. The send tests check the argument lists and file contents in that log. Pure helpers
 * are called on uninitialized RibbonForm1 or PreviewMail objects, with no window shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AtesakiDb;
using alleTia;
using C1.Win.C1Ribbon;
using Xunit;
using static Tests.WindowTest;

namespace Tests
{
    // Sending from alleTia's window, in-process under Xvfb: the send-time window, the preview list
    // and saved broadcast files, send and test send through the iFAXm2f stand-in beside the tests (it
    // logs to iFAXm2f.log in the work folder), and the start-up resend prompt. The work folder,
    // common.GetFolder(), lies under XDG_CONFIG_HOME, which each test points at its own temp folder.
    public class SendingTests : IDisposable
    {
        /// <summary>
        /// Lets Get and Call reach public and private, instance and static members alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Shift_JIS; the saved broadcast files are read back with it.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding(932);
        /// <summary>
        /// Row i gets Names[i % 5], so five rows use each name once, in order.
        /// </summary>
        static readonly string[] Names = { "山田商店", "鈴木工業", "佐藤物産", "田中電機", "高橋製作所" };

        readonly string _dir = Path.Combine(Path.GetTempPath(), "sending-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Saved so Dispose can put back the process-wide variable.
        /// </summary>
        readonly string _config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly List<string> _seen = new List<string>();
        /// <summary>
        /// HashSet.Add returns false for a form seen before, so Answer acts on each form once even
        /// though it stays visible over several ticks.
        /// </summary>
        readonly HashSet<Form> _handled = new HashSet<Form>();
        /// <summary>
        /// By default a preview is closed without sending.
        /// </summary>
        Action<PreviewMail> _preview = p => p.Close();
        /// <summary>
        /// A NUL character, so by default a message box is declined only if its text holds a NUL.
        /// </summary>
        string _no = "\0";

        public SendingTests()
        {
            Directory.CreateDirectory(_dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "config"));
            Environment.SetEnvironmentVariable("IFAXM2F_DELAY", "1");
            // Relative paths such as list.csv resolve against the test output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Set("HasUpgraded", true); Set("IsNormal", true); Set("DropOnExit", true); Set("AtesakiDbPath", ""); Set("teldeZaUser", "12345"); Set("teldeZaPassword", "pw");
            // The sender name holds a quote and a backslash, so the send test can find them in the
            // logged arguments.
            Set("SenderName", "Sender \"S\" \\"); Set("MailAddress", "me@example.com"); Set("SmtpAddress", "smtp.example.com");
            // SplitNum 2 puts two rows in each broadcast file; PrevDouhouFolder is where saved
            // broadcast files go, here the test folder.
            Set("FaxNumber", "03-9999-0000"); Set("SplitNum", 2m); Set("Interval", 30m); Set("PrevDouhouFolder", _dir);
            Set("SmtpPort", 25m); Set("SmtpAuth", false); Set("Cram", false); Set("Login", false); Set("Plain", false); Set("UseSmime", false);
        }

        public void Dispose()
        {
            // Waits for any running sender to exit before the folder holding its log is deleted.
            Pump(() => Process.GetProcessesByName("iFAXm2f").Length == 0, 10);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
            Directory.Delete(_dir, true);
        }

        string Work { get { return Path.Combine(_dir, "config", "BizFAX"); } }
        /// <summary>
        /// Empty until the sender has written its log.
        /// </summary>
        string Log { get { return File.Exists(Path.Combine(Work, "iFAXm2f.log")) ? File.ReadAllText(Path.Combine(Work, "iFAXm2f.log")) : ""; } }

        /// <summary>
        /// Same as MainWindowTests' Setting, but it fetches the static Default settings object on
        /// each call.
        /// </summary>
        static void Set(string name, object value) { SettingsType.GetProperty(name).SetValue(SettingsType.GetProperty("Default").GetValue(null), value); }
        static object Get(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        static object Call(object o, string name, params object[] args)
        {
            // Takes the first method whose name and argument count match; overloads with the same
            // count are not told apart.
            return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }
        static string Text(object o, string name) { return ((Control)Get(o, name)).Text; }

        // Answers what the window shows: a message box with its first button (Yes, OK), or No/Cancel
        // when its text holds _no; a preview with _preview; a folder dialog with the folder set.
        void Answer(object sender, EventArgs e)
        {
            // a preview once its Load has filled in the address
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is RibbonForm1)
                && (!(f is PreviewMail) || Text(f, "tbAddress") != "") && _handled.Add(f)).ToList())
            {
                // BeginInvoke runs _preview after this tick returns, so the preview's button
                // clicks, and any boxes they raise, do not run inside the timer handler.
                if (f is PreviewMail)
                {
                    f.BeginInvoke(_preview, f);
                }
                else if (f.GetType().Name == "MessageBoxForm")
                {
                    string text = (string)Get(f, "msgbox_text");
                    MessageBoxButtons buttons = (MessageBoxButtons)Get(f, "msgbox_buttons");
                    _seen.Add(text);
                    bool no = text.Contains(_no);
                    // A YesNo box gets Yes, or No when its text holds _no; an OKCancel box holding
                    // _no gets Cancel; everything else gets OK.
                    f.DialogResult = buttons == MessageBoxButtons.YesNo ? (no ? DialogResult.No : DialogResult.Yes)
                        : buttons == MessageBoxButtons.OKCancel && no ? DialogResult.Cancel : DialogResult.OK;
                }
                else
                {
                    // Any other dialog, such as a folder browser, is accepted.
                    f.DialogResult = DialogResult.OK;
                }
            }
        }

        // Starts the window with a fax page and the given rows imported (FAX and one field), runs
        // check on it and closes it.
        void Run(int rows, Action<RibbonForm1> check)
        {
            string tif = Path.Combine(_dir, "fax.tif");
            // The same blank monochrome Group 4 page as the a4 file in MainWindowTests.
            string args = "-size 1728x2292 xc:white -density 204x196 -units PixelsPerInch -monochrome -compress Group4 \"" + tif + "\"";
            using (Process convert = Process.Start(new ProcessStartInfo("convert", args) { UseShellExecute = false })) { convert.WaitForExit(); }
            using (RibbonForm1 form = new RibbonForm1())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += Answer;
                timer.Start();
                form.Show();
                Pump(() => false, 1);
                BizDraw.Controls.DocumentArea area = (BizDraw.Controls.DocumentArea)Get(form, "documentArea1");
                area.AppendTiffFiles(new[] { tif });
                Db db = area.Document.Db;
                // A table named list.csv/Sheet1 with field 1 named 名前; rows are then inserted
                // straight into the database, bypassing a file import.
                db.Import.AddTable("list.csv", "Sheet1");
                db.Import.CurrentTable.AddColumn(1, "名前");
                db.OpenDb();
                for (int i = 0; i < rows; i++)
                {
                    // Row i gets the number 03-0000-i padded to four digits and Names[i % 5]; row
                    // 4 is 03-0000-0004, 高橋製作所.
                    db.InsertAtesaki("list.csv", "Sheet1", i + 1, string.Format("03-0000-{0:D4}", i), new[] { new StringBuilder(Names[i % 5]) }, (STATUS)0);
                }
                db.CloseDb();
                db.ResetRowCount();
                // The current row is the first imported row, which the test send uses.
                db.Row = db.GetImportedData(true).Rows[0];
                // Called by reflection after the direct inserts, so the form picks up the new
                // rows.
                Call(form, "setNumText");
                ((RibbonToggleButton)Get(form, "ribbonToggleSendNow")).Pressed = true;
                check(form);
                form.Close();
                Pump(() => false, 0.3);
            }
        }

        // Clicks a ribbon button's handler and waits for the dialogs it shows to close.
        static void Click(RibbonForm1 form, string handler)
        {
            // The handlers take (sender, EventArgs); the form is passed as the sender.
            Call(form, handler, form, EventArgs.Empty);
        }

        static void WaitForSender(bool running)
        {
            // Waits until a process named iFAXm2f is running, or until none is, as asked.
            Pump(() => (Process.GetProcessesByName("iFAXm2f").Length > 0) == running, 10);
        }

        // waits until the sender has logged the given number of runs and finished
        void WaitForRuns(int runs)
        {
            // Each run logs "argument(s)" once, so n runs split the log into n + 1 parts; the run
            // is over once no broadcast file matching _*address*.txt is left in the work folder.
            Pump(() => Log.Split(new[] { "argument(s)" }, StringSplitOptions.None).Length > runs && Directory.GetFiles(Work, "_*address*.txt").Length == 0, 10);
            WaitForSender(false);
        }

        // ---- the jobs ----

        [Fact]
        public void SendTimeWindowOffersTheDaysAndHoursBetweenOneAndNinetySixHoursAhead()
        {
            Run(5, form =>
            {
                var toggle = (RibbonToggleButton)Get(form, "ribbonToggleSendDate");
                var month = (RibbonComboBox)Get(form, "ribbonComboBoxMonth");
                var day = (RibbonComboBox)Get(form, "ribbonComboBoxDate");
                var hour = (RibbonComboBox)Get(form, "ribbonComboBoxHour");
                Label label = ((LabelPickerHost)Get(form, "labelSendMinMax")).Control;
                var send = (RibbonButton)Get(form, "ribbonButtonSendFax");

                toggle.Pressed = true;
                // MinDate and MaxDate are private fields, filled in once the send-date toggle is
                // pressed.
                DateTime min = (DateTime)Get(form, "MinDate"), max = (DateTime)Get(form, "MaxDate");
                Assert.Equal(min.ToString("MM月"), month.SelectedItem.Text);
                Assert.Equal(min.ToString("dd日"), day.SelectedItem.Text);
                Assert.Equal(min.ToString("HH時"), hour.SelectedItem.Text);
                // All 24 hours are offered, so an hour's index equals the hour itself.
                Assert.Equal(24, hour.Items.Count);
                Assert.Equal("指定可能範囲：" + min.ToString("MM月dd日 HH時～") + max.ToString(" MM月dd日 HH時"), label.Text);
                Assert.NotEqual(Color.Red, label.ForeColor);
                Assert.True(send.Enabled);

                // the last day offered is the end's day; an hour outside the range turns it red: the
                // hour past the end, or, when the end is at 23時 (started at 23時, so the start is at
                // 01時 or 02時), the hour before the start on the first day offered
                month.SelectedIndex = month.Items.Count - 1;
                Assert.Equal(max.ToString("dd日"), day.Items[day.Items.Count - 1].Text);
                day.SelectedIndex = day.Items.Count - 1;
                hour.SelectedIndex = max.Hour;
                // The end itself is still allowed: 0 means within range.
                Assert.Equal(0, Call(form, "CheckValidSendDateTime"));
                bool late = max.Hour < 23;
                month.SelectedIndex = late ? month.Items.Count - 1 : 0;
                day.SelectedIndex = late ? day.Items.Count - 1 : 0;
                // If the end is at 15時, 16時 on the last day is chosen and the check gives 1 (too
                // late); if the end is at 23時, the hour before the start on the first day gives -1
                // (too early).
                hour.SelectedIndex = late ? max.Hour + 1 : min.Hour - 1;
                Assert.Equal(late ? 1 : -1, Call(form, "CheckValidSendDateTime"));
                Assert.Equal(Color.Red, label.ForeColor);
                Assert.False(send.Enabled);

                toggle.Pressed = false;
                // Releasing the toggle clears the hour and disables the hour box.
                Assert.Equal(-1, hour.SelectedIndex);
                Assert.False(hour.Enabled);
            });
        }

        [Fact]
        public void PreviewPagesThroughTheBatchesAndSavesThemAsBroadcastFiles()
        {
            List<string> pages = new List<string>();
            _preview = p =>
            {
                // The page label, the subject and the number of body lines, joined with spaces.
                Func<string> state = () => Text(p, "lbPage") + " " + Text(p, "lbSubject") + " " + Text(p, "tbBody").Split('\n').Length;
                pages.Add(state());
                ((Button)Get(p, "btnNextPage")).PerformClick(); pages.Add(state());
                ((Button)Get(p, "btnNextPage")).PerformClick(); pages.Add(state());
                ((Button)Get(p, "btnPrevPage")).PerformClick(); pages.Add(state());
                ((Button)Get(p, "btnSend")).PerformClick();
            };
            Run(5, form => Click(form, "ribbonButtonSaveSendlist_Click"));

            // header line plus the rows of the page, and an empty end
            Assert.Equal(new[] { "1/3 - 000001 4", "2/3 - 000002 4", "3/3 - 000003 3", "2/3 - 000002 4" }, pages);
            Assert.Contains("同報ファイルの保存が完了しました。", _seen);
            // Rows 0 and 1 go into the first file and row 4 alone into the third; the numbers are
            // written quoted, without hyphens, with CRLF line ends.
            Assert.Equal("#LIST*:\r\n\"0300000000\",\"山田商店\"\r\n\"0300000001\",\"鈴木工業\"\r\n", File.ReadAllText(Path.Combine(_dir, "_address00.txt"), Sjis));
            Assert.Equal("#LIST*:\r\n\"0300000004\",\"高橋製作所\"\r\n", File.ReadAllText(Path.Combine(_dir, "_address02.txt"), Sjis));
            Assert.Equal(3, Directory.GetFiles(_dir, "_address*.txt").Length);
        }

        [Fact]
        public void SendAndTestSendStartTheSenderWithItsArgumentsAndFilesOnlyWhenAllowed()
        {
            // Presses send, then closes the preview itself if sending left it open.
            _preview = p => { ((Button)Get(p, "btnSend")).PerformClick(); if (p.Visible) p.Close(); };
            Run(3, form =>
            {
                // refused while a setting is missing
                foreach (string setting in new[] { "teldeZaUser", "teldeZaPassword", "SmtpAddress" })
                {
                    // One setting is emptied per click and then given a non-empty value again, so
                    // each refusal is caused by one missing setting only.
                    Set(setting, "");
                    Click(form, "ribbonButtonSendFax_Click");
                    Set(setting, setting == "SmtpAddress" ? "smtp.example.com" : "x");
                }
                Assert.Equal(3, _seen.Count(s => s.StartsWith("「状況確認・各種設定」タブの「お客様情報」より")));
                // No refused click started the sender.
                Assert.Equal("", Log);

                Set("teldeZaUser", "12345"); Set("teldeZaPassword", "pw");
                Click(form, "ribbonButtonSendFax_Click");
                WaitForSender(true);
                // Previews are counted so the second click, refused while the sender still runs,
                // can be shown to open none.
                int previews = _handled.Count(f => f is PreviewMail);
                Click(form, "ribbonButtonSendFax_Click");
                Assert.Contains(_seen, s => s.StartsWith("現在、別の同報ファイルを送信中です。"));
                Assert.Equal(previews, _handled.Count(f => f is PreviewMail));
                WaitForRuns(1);

                // the same job again: warned, and declined here
                _no = "前回送信した原稿・送信先と同じです。";
                Click(form, "ribbonButtonSendFax_Click");
                Assert.Contains(_seen, s => s.StartsWith(_no));
                Assert.Contains("同報ファイルの生成を中止しました。", _seen);
                // Declining leaves no broadcast files in the work folder.
                Assert.Empty(Directory.GetFiles(Work, "_*address*.txt"));

                Click(form, "ribbonButtonTest_Click");
                WaitForRuns(2);
            });

            // The text before the first run plus two runs gives three parts: runs[1] is the send,
            // runs[2] the test send.
            string[] runs = Log.Split(new[] { "] 20 argument(s)" }, StringSplitOptions.None);
            Assert.Equal(3, runs.Length);
            // For the fourth argument only today's date is compared, as its time varies; the
            // sender name is expected just as it was set.
            string[] args = { "12345", "pw", "address-j@fax-gateway.example", null, "Sender \"S\" \\", "me@example.com",
                "smtp.example.com", "25", "30", Work, Path.Combine(_dir, "fax.tif"), "", "", "", "", "", "", "", "", "" };
            for (int i = 0; i < args.Length; i++)
            {
                // Each argument is logged as "argN: value" followed by a newline.
                Assert.Contains(args[i] == null ? "arg4: " + DateTime.Now.ToString("yyyy/MM/dd ") : string.Format("arg{0}: {1}\n", i + 1, args[i]), runs[1]);
            }
            // Three rows at two per file: the first file holds rows 0 and 1, the second row 2
            // alone.
            Assert.Contains("file: __address-00000001.txt\n#LIST*:\r\n\"0300000000\",\"山田商店\"\r\n\"0300000001\",\"鈴木工業\"\r\n", runs[1]);
            Assert.Contains("file: __address-00000002.txt\n#LIST*:\r\n\"0300000002\",\"佐藤物産\"\r\n", runs[1]);
            // the test send: the current row to the test fax number
            Assert.Contains("file: __address-00000001.txt\n#LIST*:\r\n\"0399990000\",\"山田商店\"\r\n", runs[2]);
            Assert.DoesNotContain("__address-00000002", runs[2]);
            // The sender leaves no broadcast files behind.
            Assert.Empty(Directory.GetFiles(Work, "_*address*.txt"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LeftOverBroadcastFilesAtStartAreResentOrDeleted(bool resend)
        {
            Directory.CreateDirectory(Work);
            // A leftover broadcast file and a marker file named now, as after a send that was cut
            // short.
            File.WriteAllText(Path.Combine(Work, "__address-00000001.txt"), "#LIST:\r\n\"0312345678\"\r\n", Sjis);
            File.WriteAllText(Path.Combine(Work, "now"), "");
            // When not resending, the prompt is declined by putting its text in _no.
            _no = resend ? "\0" : "メール送信中にアプリケーションが終了したため未送信のファイルがあります";

            // With no resend, WaitForRuns(0) only waits for the files to go and the sender to
            // stop.
            Run(1, form => WaitForRuns(resend ? 1 : 0));

            Assert.Contains(_seen, s => s.StartsWith("メール送信中にアプリケーションが終了したため未送信のファイルがあります"));
            // A resend starts the sender with /force as its only argument and the leftover file.
            Assert.Equal(resend, Log.Contains("1 argument(s)\narg1: /force\nfile: __address-00000001.txt\n#LIST:\r\n\"0312345678\"\r\n"));
            Assert.Empty(Directory.GetFiles(Work, "_*address*.txt"));
            // The marker file is removed whichever answer is given.
            Assert.False(File.Exists(Path.Combine(Work, "now")));
        }

        // ---- the rules they rest on ----

        [Fact]
        public void BroadcastFilesHoldSplitNumRowsEachWithNoEmptyLastFile()
        {
            _preview = p => ((Button)Get(p, "btnSend")).PerformClick();
            Run(4, form => Click(form, "ribbonButtonSaveSendlist_Click"));

            // Four rows at two per file make two files of two rows each (lines minus the header),
            // with no empty third file.
            Assert.Equal(new[] { 2, 2 }, Directory.GetFiles(_dir, "_address*.txt").OrderBy(f => f)
                .Select(f => File.ReadAllLines(f, Sjis).Length - 1).ToArray());
        }

        [Theory]
        [InlineData("plain", "plain")]
        [InlineData("a \"b\"", "a \\\"b\\\"")]
        [InlineData("x\\\"y", "x\\\\\\\"y")]
        [InlineData("c:\\dir\\", "c:\\dir\\\\")]
        public void ArgumentsAreEscapedForTheirQuotes(string value, string escaped)
        {
            // Built without running a constructor; SuppressFinalize keeps a finalizer from running
            // on the half-built object.
            object preview = FormatterServices.GetUninitializedObject(typeof(PreviewMail));
            GC.SuppressFinalize(preview);
            // Each quote gets a backslash, and backslashes before a quote or at the end are
            // doubled: x\"y becomes x\\\"y, and c:\dir\ ends in two backslashes, so the closing
            // quote is not escaped.
            Assert.Equal(escaped, Call(preview, "EscapeArgument", value));
        }

        [Theory]
        [InlineData("2026/03/10 10:25:30", "2026/03/10 12:00:00", "2026/03/14 10:01:00")]
        [InlineData("2026/03/10 10:59:30", "2026/03/10 13:00:00", "2026/03/14 10:01:00")]
        [InlineData("2026/12/31 23:00:00", "2027/01/01 01:00:00", "2027/01/04 23:01:00")]
        public void SendTimeWindowRunsFromTheHourAfterNextToNinetySixHoursAhead(string now, string min, string max)
        {
            object form = FormatterServices.GetUninitializedObject(typeof(RibbonForm1));
            GC.SuppressFinalize(form);
            // Starting at 10:25:30, the earliest time is 12:00, the hour after next with its
            // minutes dropped; the latest is minute 01 of the same hour 96 hours later. At 23:00
            // on 31 December this crosses into the next year.
            Assert.Equal(DateTime.Parse(min), Call(form, "GetMinDate", DateTime.Parse(now)));
            Assert.Equal(DateTime.Parse(max), Call(form, "GetMaxDate", DateTime.Parse(now)));
        }

        // 5 rows in batches of 2 at the earliest time: the last batch would start 2 intervals later
        [Fact]
        public void ScheduledSendIsRefusedWhenTheBatchesCannotStartInTime()
        {
            Run(5, form =>
            {
                ((RibbonToggleButton)Get(form, "ribbonToggleSendNow")).Pressed = false;
                ((RibbonToggleButton)Get(form, "ribbonToggleSendDate")).Pressed = true;
                // With Interval 3600, five rows in batches of two make three batches, the last
                // starting 2 × 3600 s after the first, too late for the earliest time.
                Set("Interval", 3600m);
                Click(form, "ribbonButtonSendFax_Click");
                // 2 × 200000 s is 400000 s, more than 96 hours (345600 s), which brings the second
                // refusal.
                Set("Interval", 200000m);
                Click(form, "ribbonButtonSendFax_Click");
            });

            Assert.Equal(new[] { "送信件数が多いため、指定された送信開始日時に間に合いません。", "送信件数が多いか送信間隔が長いため、送信完了まで96時間以上かかります。" },
                _seen.Select(s => s.Split('\n')[0].TrimEnd('\r')));
            // Neither refusal got as far as a preview.
            Assert.DoesNotContain(_handled, f => f is PreviewMail);
        }
    }
}
