/*
 * Drives alleTia's main window and its dialogs by reflection. The window's private controls,
 * ribbon buttons and handlers are reached directly, so each test needs no real input. Each test
 * calls Start to build the window and the answering timer, then presses buttons or calls handlers.
 * Work hands a dialog its script, and the timer answers every other modal form. Results are read
 * back from the settings file, the exclusion database and the seen list of recorded dialogs.
 * Dispose removes the test's numbers again and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using alleTia;
using Xunit;
using static Tests.WindowTest;

namespace Tests
{
    // The 状況確認・各種設定 tab and the application menu of alleTia's main window (issue 10), run
    // in-process under Xvfb: customer settings, help, the web pages and the exclusion
    // list. A timer works the dialogs: a script for the dialog under test, file dialogs get the next
    // queued path, message boxes are recorded and answered with their first button.
    public class SettingsAndExclusionTests : IDisposable
    {
        /// <summary>
        /// Reflection flags that reach private and protected instance members, used for every
        /// control, field and handler the tests touch.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty temporary
        /// folder, removed in Dispose.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each modal form the timer meets is appended once per tick as "TypeName:text"; assertions
        /// search these strings for expected messages.
        /// </summary>
        readonly List<string> seen = new List<string>();
        /// <summary>
        /// Paths handed out in order to file dialogs; a dialog seen while this is empty gets its
        /// leftmost button instead.
        /// </summary>
        readonly Queue<string> files = new Queue<string>();
        /// <summary>
        /// Keyed by the dialog's type name; an entry is removed when it runs, so each script serves
        /// one dialog only.
        /// </summary>
        readonly Dictionary<string, Action<Form>> scripts = new Dictionary<string, Action<Form>>();
        /// <summary>
        /// Forms whose script is still running; the timer skips them so they are neither recorded
        /// again nor clicked.
        /// </summary>
        readonly HashSet<Form> busy = new HashSet<Form>();
        RibbonForm1 form;

        /// <summary>
        /// The settings are shared static state, set before any window exists so RibbonForm1 finds
        /// them when Start creates it.
        /// </summary>
        public SettingsAndExclusionTests()
        {
            Directory.CreateDirectory(dir);
            Set("HasUpgraded", true);
            Set("teldeZaUser", "12345");
            Set("teldeZaPassword", "12345");
            Set("SenderName", "Sender");
            Set("DropOnExit", true);
            Set("IsNormal", true);
        }

        /// <summary>
        /// Clean runs before Close because the database is reached through the form's document
        /// area; the folder goes last because the window may still hold the fax image and CSV files
        /// inside it.
        /// </summary>
        public void Dispose()
        {
            if (form != null)
            {
                Clean();
                form.Close();
                Pump(() => false, 0.3);
                form.Dispose();
            }
            Directory.Delete(dir, true);
        }

        #region window and dialogs
        static void Set(string name, object value) { SettingsType.GetProperty(name).SetValue(Settings, value); }
        static object Get(string name) { return SettingsType.GetProperty(name).GetValue(Settings); }
        /// <summary>
        /// GetField returns null for an unknown name, so a misspelled field ends in a
        /// NullReferenceException rather than a default value.
        /// </summary>
        static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        AtesakiDb.Db Db { get { return F<BizDraw.Controls.DocumentArea>(form, "documentArea1").Document.Db; } }

        // the exclusion list lives in the user's folder: take out the numbers the tests use
        void Clean()
        {
            // Every number the tests use contains 5555, so only those rows are deleted and the
            // rest of the user's list stays untouched.
            foreach (DataRow row in Db.GetExclusiveTable().Rows.Cast<DataRow>().Where(r => r["ハイフン無し"].ToString().Contains("5555")).ToList())
            {
                Db.DeleteExclusive((int)row["id_exclusive"]);
            }
        }

        static string UserConfig()
        {
            // Picks the most recently written user.config anywhere under local application data;
            // Last throws if none exists yet.
            return Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTime).Last();
        }

        // presses a ribbon button as a click on it does
        void Press(string button)
        {
            object item = F<object>(form, button);
            // Calls the item's protected click handler with null arguments instead of simulating a
            // mouse click on the ribbon.
            item.GetType().GetMethod("OnViewClick", Any).Invoke(item, new object[] { null });
            Pump(() => false, 0.3);
        }

        void Answer(Form f)
        {
            // Message boxes keep their text in a msgbox_text field; other forms are recorded by
            // their window title.
            FieldInfo text = f.GetType().GetField("msgbox_text", Any);
            Action<Form> script;
            if (busy.Contains(f))
            {
                return;
            }
            seen.Add(f.GetType().Name + ":" + (text != null ? (string)text.GetValue(f) : f.Text));
            if (scripts.TryGetValue(f.GetType().Name, out script))
            {
                // run outside the tick: Mono fires no tick while one runs, and the script may open dialogs
                busy.Add(f);
                scripts.Remove(f.GetType().Name);
                f.BeginInvoke(new Action(() => { script(f); busy.Remove(f); }));
                return;
            }
            // A form counts as a file dialog when its type name contains Dialog, it has an
            // editable combo box for the file name, and a path is waiting.
            ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (f.GetType().Name.Contains("Dialog") && name != null && 0 < files.Count)
            {
                name.Text = files.Dequeue();
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                return;
            }
            // Throws if the form has no button at all.
            f.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
        }

        System.Windows.Forms.Timer Answering()
        {
            // A Forms timer ticks on the UI thread, so it keeps firing while a modal dialog runs
            // its own message loop.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The list is copied first because answering a form can close it or open another,
                // which changes OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && f.Modal).ToList())
                {
                    Answer(f);
                }
            };
            timer.Start();
            return timer;
        }

        void Start(bool withImage)
        {
            // the open dialogs start in the last list folder, which an earlier test may have removed
            Set("PrevAtesakiFolder", Directory.CreateDirectory(dir).FullName);
            form = new RibbonForm1();
            System.Windows.Forms.Timer timer = Answering();
            form.FormClosed += delegate { timer.Dispose(); };
            form.Show();
            // Waits up to five seconds for the window to appear, then lets it settle before
            // touching the database.
            Pump(() => form.Visible, 5);
            Pump(() => false, 0.5);
            // Removes numbers left from an earlier run that did not finish.
            Clean();
            if (withImage)
            {
                // the destination tab needs a fax image
                string tif = Path.Combine(dir, "fax.tif");
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(1728, 2292))
                {
                    bmp.SetResolution(204, 196);
                    bmp.Save(tif, System.Drawing.Imaging.ImageFormat.Tiff);
                }
                BizDraw.Controls.DocumentArea area = F<BizDraw.Controls.DocumentArea>(form, "documentArea1");
                area.AppendTiffFiles(new[] { tif });
                // Calls the handlers a file drop would trigger, then enables the ribbon groups
                // that stay disabled without a document.
                typeof(RibbonForm1).GetMethod("documentArea1_FilesDropped", Any).Invoke(form, new object[] { area, EventArgs.Empty });
                typeof(RibbonForm1).GetMethod("SetRibbonGroupEnable", Any).Invoke(form, new object[] { true });
            }
            // Dialogs shown during startup are dropped so assertions see only what the test
            // caused.
            seen.Clear();
        }

        // runs the dialog a button opens (or open does) with the script until the dialog is gone
        void Work(string button, string dialog, Action<Form> script, Action open = null)
        {
            bool done = false;
            // The script is wrapped to flag completion; assigning by key replaces any script still
            // waiting for the same dialog.
            scripts[dialog] = f => { script(f); done = true; };
            (open ?? (() => Press(button)))();
            // Waits up to ten seconds until the script has finished and no visible form of that
            // type is left, then fails if the script never ran.
            Pump(() => done && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == dialog && f.Visible), 10);
            Assert.True(done);
        }

        static void Enter(Form f, string box, string text) { F<TextBox>(f, box).Text = text; }
        static void Push(Form f, string button) { F<Button>(f, button).PerformClick(); Pump(() => false, 0.2); }

        string Csv(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            // Lines end in CRLF including the last, and the text is written in code page 932.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.GetEncoding(932));
            return path;
        }
        #endregion

        [Fact]
        public void CustomerSettingsAreSavedWithSecretsEncryptedAndComeBackOnReload()
        {
            Start(false);
            // Backdated by one second so a write in the same second as the start still passes the
            // timestamp check.
            DateTime started = DateTime.Now.AddSeconds(-1);
            bool stayedOpen = false;

            Work("ribbonButtonMailSettings", "MailSettingsForm", f =>
            {
                Enter(f, "tbUser", "87654321");
                Enter(f, "tbPassword", "pw-secret1");
                Enter(f, "tbFaxNumber", "0311112222");
                Enter(f, "tbMailAddress", "me@example.com");
                Enter(f, "tbSmtpAddress", "smtp.example.com");
                F<NumericUpDown>(f, "nudSmtpPort").Value = 587;
                F<CheckBox>(f, "chkSmtpAuth").Checked = true;
                F<CheckBox>(f, "chkCram").Checked = true;
                F<CheckBox>(f, "chkPlain").Checked = true;
                Enter(f, "tbAuthId", "authuser");
                Enter(f, "tbAuthPassword", "auth-secret2");
                F<CheckBox>(f, "chkUseSmime").Checked = true;
                Enter(f, "tbCertiFax", "faxcert");
                Enter(f, "tbCertUser", "usercert");
                F<NumericUpDown>(f, "nudSplitNum").Value = 50;
                F<NumericUpDown>(f, "nudInterval").Value = 120;
                F<NumericUpDown>(f, "nudMailSizeThreshold").Value = 2048;

                // a sender name with other than half-width characters is refused and the dialog stays
                Enter(f, "tbSenderName", "送信者");
                Push(f, "btnOK");
                stayedOpen = f.Visible;
                Enter(f, "tbSenderName", "Taro Sender");
                Push(f, "btnOK");
            });

            Assert.True(stayedOpen);
            Assert.Contains(seen, s => s.Contains("半角英数字"));
            // The file must have been written during this test, and the user id appears in plain
            // text while both passwords must not.
            Assert.True(started <= File.GetLastWriteTime(UserConfig()));
            string saved = File.ReadAllText(UserConfig());
            Assert.Contains("87654321", saved);
            Assert.DoesNotContain("pw-secret1", saved);
            Assert.DoesNotContain("auth-secret2", saved);

            // as at the next start: read back from the file
            Settings.Reload();
            // Values pair with the names below in order; Login is false because the script never
            // checks it, and the numeric boxes give decimals such as 587m.
            Assert.Equal(new object[] { "87654321", "pw-secret1", "0311112222", "Taro Sender", "me@example.com", "smtp.example.com", 587m, true, true, false, true,
                "authuser", "auth-secret2", true, "faxcert", "usercert", 50m, 120m, 2048m },
                new[] { "teldeZaUser", "teldeZaPassword", "FaxNumber", "SenderName", "MailAddress", "SmtpAddress", "SmtpPort", "SmtpAuth", "Cram", "Login", "Plain",
                    "AuthId", "AuthPassword", "UseSmime", "CertiFax", "CertUser", "SplitNum", "Interval", "MailSizeThreshold" }.Select(Get));
        }

        [Fact]
        public void F1AndTheWebServiceButtonsOpenTheirPagesInTheBrowser()
        {
            Start(false);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured to catch the page addresses and restored in finally even
            // if a call throws.
            Console.SetOut(output);
            try
            {
                Message m = new Message();
                // Calls the key handler directly with an empty message and F1, as if the key had
                // been pressed.
                typeof(RibbonForm1).GetMethod("ProcessCmdKey", Any).Invoke(form, new object[] { m, Keys.F1 });
                Press("ribbonButtonOpenHaisoPage");
                Press("ribbonButtonOpenRiyoPage");
            }
            finally
            {
                Console.SetOut(console);
            }
            // help, then the delivery and the usage status pages, each through the browser stand-in
            Assert.Equal(new[] { common.WEB_SERVICE_INFO_URL, common.HAISO_URL, common.RIYO_URL },
                output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.StartsWith("http")).Select(l => l.Trim()));
        }

        [Fact]
        public void ExclusionListIsEditedAndImportedAndExcludesThoseNumbersAtTheNextImport()
        {
            Start(true);
            Work("ribbonButtonEditBlackList", "ExclusiveListForm", f =>
            {
                DataGridView grid = F<DataGridView>(f, "dgvExclusive");
                // The user's own list may already hold entries, so all counts are relative to
                // this.
                int before = grid.Rows.Count;
                Enter(f, "tbFax", "03-5555-1111");
                Enter(f, "tbRemarks", "test 追加");
                Push(f, "btnAdd");
                Enter(f, "tbFax", "03-5555-2222");
                Push(f, "btnAdd");
                Assert.Equal(before + 2, grid.Rows.Count);

                // change the remark of the last one, then delete the first one (confirmed)
                grid.CurrentCell = grid.Rows[before + 1].Cells["ファックス番号"];
                Enter(f, "tbRemarks", "test 変更");
                Push(f, "btnUpdate");
                Assert.Equal("test 変更", grid.Rows[before + 1].Cells["備考"].Value);
                // a number the other entry holds is refused
                grid.CurrentCell = grid.Rows[before + 1].Cells["ファックス番号"];
                Enter(f, "tbFax", "03-5555-1111");
                Push(f, "btnUpdate");
                grid.CurrentCell = grid.Rows[before].Cells["ファックス番号"];
                // The confirmation box is answered with its leftmost button, and the row count
                // shows the delete went through.
                Push(f, "btnDelete");
                Assert.Equal(before + 1, grid.Rows.Count);
                Push(f, "btnClose");
            });
            Assert.Contains(seen, s => s.Contains("03-5555-1111は既に登録されています"));
            Assert.Contains(seen, s => s.Contains("03-5555-1111を削除してもよろしいですか"));

            // import from the ribbon: the FAX column is found after the name column; the header, a bad
            // number and one already listed are skipped
            files.Enqueue(Csv("除外.csv", "会社名,FAX番号", "A社,06-5555-3333", "B社,abc", "C社,03-5555-2222"));
            Press("ribbonButtonImportBlackList");
            // Waits until the file dialog has taken the path and the result message was recorded.
            Pump(() => 0 == files.Count && seen.Any(s => s.Contains("件の番号を除外番号リストに追加しました")), 5);
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:1件の番号を除外番号リストに追加しました") && s.EndsWith("：2件"));

            // the next destination import marks the listed numbers as excluded (512)
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { Csv("宛先.csv", "会社名,FAX番号", "D社,06-5555-3333", "E社,03-5555-1111", "F社,0355552222") });
            // The drop handler is called directly with a synthetic file-drop event carrying the
            // CSV path.
            typeof(RibbonForm1).GetMethod("c1fgFiles_DragDrop", Any).Invoke(form, new object[] { form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            F<ComboBox>(form, "cmbFAX2").SelectedIndex = 2;
            typeof(RibbonForm1).GetMethod("btnStart_Click", Any).Invoke(form, new object[] { form, EventArgs.Empty });
            // Waits up to twenty seconds until the start button no longer shows 中止(&S).
            Pump(() => F<Button>(form, "btnStart").Text != "中止(&S)", 20);
            // Rows come back in CSV order, keyed by the number without hyphens.
            Assert.Equal(new[] { "0655553333=512", "0355551111=0", "0355552222=512" },
                Db.GetRows("", "").Rows.Cast<DataRow>().Select(r => r["ハイフン無し"] + "=" + r["エラー"]));
        }

        [Theory]
        [InlineData("abc", "ファックス番号をご確認ください")]
        [InlineData("06-5555-4444", "は既に登録されています")]
        public void ExclusionListRefusesBadAndListedNumbers(string fax, string message)
        {
            // Uses a database and exclusion file inside the test folder, so the user's list is
            // untouched, and no main window is built, so Dispose skips Clean.
            AtesakiDb.Db db = new AtesakiDb.Db(Path.Combine(dir, "a.bfs"));
            db.ExclusiveFile = Path.Combine(dir, "exclusive.bfs");
            File.Copy(AtesakiDb.Db.DefaultExclusiveFile, db.ExclusiveFile);
            // Stored without hyphens; the second case enters the same number with hyphens to test
            // the duplicate check.
            db.InsertExclusive("0655554444", "");
            int count = -1;
            using (System.Windows.Forms.Timer timer = Answering())
            using (ExclusiveListForm dialog = new ExclusiveListForm(db))
            {
                // No button is pressed: ShowDialog blocks inside the open action while the timer
                // runs the script, and the using block disposes timer and dialog afterwards.
                Work(null, "ExclusiveListForm", f =>
                {
                    Enter(f, "tbFax", fax);
                    Push(f, "btnAdd");
                    count = F<DataGridView>(f, "dgvExclusive").Rows.Count;
                    Push(f, "btnClose");
                }, () => dialog.ShowDialog());
            }
            // One row means only the entry inserted above is listed and the entered number was
            // refused.
            Assert.Equal(1, count);
            Assert.Contains(seen, s => s.Contains(message));
        }
    }
}
