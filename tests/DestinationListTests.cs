using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using Timer = System.Windows.Forms.Timer;
using alleTia;
using Xunit;
using static Tests.WindowTest;

namespace Tests
{
    // The destination tab of alleTia's main window (issue 7), run in-process under Xvfb on
    // lists made here: an .xlsx with two sheets, a Shift_JIS CSV and a text file, each with rows
    // the import rejects. Dialogs are answered by a timer: message boxes with their first button
    // unless a rule says otherwise, file dialogs with the next queued path.
    public class DestinationListTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        readonly string dir = Path.Combine(Path.GetTempPath(), "lists-" + Guid.NewGuid().ToString("N"));
        readonly List<string> seen = new List<string>();
        readonly Queue<string> files = new Queue<string>();
        readonly Dictionary<string, Action<Form>> scripts = new Dictionary<string, Action<Form>>();
        readonly HashSet<Form> busy = new HashSet<Form>();
        Func<string, DialogResult?> answer = s => null;
        Exception failed;
        RibbonForm1 form;

        public DestinationListTests()
        {
            Directory.CreateDirectory(dir);
            foreach (string[] v in new[] { new[] { "teldeZaUser", "12345" }, new[] { "teldeZaPassword", "12345" }, new[] { "SenderName", "Sender" }, new[] { "PrevAtesakiFolder", dir } })
                Setting(v[0], v[1]);
            Setting("HasUpgraded", true);
            Setting("DropOnExit", true);
            Setting("IsNormal", true);
            Setting("RecentDocuments", null);
        }

        public void Dispose()
        {
            if (form != null)
            {
                // the conditions dialog and the save dialog are left undisposed by the window: they are
                // finalized here, while the display is still open, rather than when the domain unloads
                C<Form>("_mySetCondition").Dispose();
                form.Close();
                Pump(() => false, 0.5);
                form.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            Directory.Delete(dir, true);
        }

        static void Setting(string name, object value) { SettingsType.GetProperty(name).SetValue(Settings, value); }
        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length).Invoke(o, args); }
        T C<T>(string name) { return Field<T>(form, name); }
        void Click(string handler) { Call(form, handler, form, EventArgs.Empty); Pump(() => false, 0.3); if (failed != null) throw failed; }
        void Choose(string combo, int index) { C<ComboBox>(combo).SelectedIndex = index; }
        void Reply(string text, DialogResult r) { answer = s => s.Contains(text) ? r : (DialogResult?)null; }
        string State { get { return C<Button>("btnStart").Text; } }
        AtesakiDb.Db Db { get { return C<BizDraw.Controls.DocumentArea>("documentArea1").Document.Db; } }
        DataRowCollection Result { get { return Db.GetRows("", "").Rows; } }

        // FAX number and status of every imported row, in list order
        List<string> Rows()
        {
            DataTable rows = Db.GetRows("", "");
            return rows == null ? new List<string>() : rows.Rows.Cast<DataRow>().Select(r => r["FAX番号"] + "=" + r["エラー"]).ToList();
        }

        // records a dialog (Mono keeps a message box's text in a private field) and answers it
        void Answer(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", Any);
            string what = f.GetType().Name + ":" + (text != null ? (string)text.GetValue(f) : f.Text);
            Action<Form> script;
            ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (busy.Contains(f))
                return;
            seen.Add(what);
            if (scripts.TryGetValue(f.GetType().Name, out script))
            {
                // worked by the test outside the timer's tick, so the dialogs it opens are answered too; a
                // script that fails closes its dialog, and the click that opened it raises the failure
                busy.Add(f);
                scripts.Remove(f.GetType().Name);
                f.BeginInvoke((Action)(() => { try { script(f); } catch (Exception e) { failed = e; f.Close(); } busy.Remove(f); }));
            }
            else if (f.GetType().Name == "DialogForm" && name != null)
            {
                // a file dialog: the next queued path, or cancel
                name.Text = 0 < files.Count ? files.Dequeue() : "";
                Button press = f.Controls.OfType<Button>().First(b => name.Text == "" ? b.Text == "Cancel" : b.Text == "Open" || b.Text == "Save");
                f.BeginInvoke((Action)(() => press.PerformClick()));
            }
            else if (answer(what) != null)
                f.DialogResult = answer(what).Value;
            else
                f.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
        }

        // starts the window with a fax image open (the destination tab needs one)
        void Start()
        {
            string tif = Path.Combine(dir, "fax.tif");
            Process.Start(new ProcessStartInfo("convert", "-size 1728x2292 xc:white -density 204x196 -units PixelsPerInch -monochrome -compress Group4 \"" + tif + "\"") { UseShellExecute = false }).WaitForExit();
            form = new RibbonForm1();
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && f.Modal).ToList())
                    Answer(f);
            };
            form.FormClosed += delegate { timer.Dispose(); };
            timer.Start();
            form.Show();
            Pump(() => false, 1.5);
            BizDraw.Controls.DocumentArea area = C<BizDraw.Controls.DocumentArea>("documentArea1");
            area.AppendTiffFiles(new[] { tif });
            Call(form, "documentArea1_FilesDropped", area, EventArgs.Empty);
            Call(form, "SetRibbonGroupEnable", true);
            seen.Clear();
        }

        // drops files on the file list, as a user drags them from a folder window
        void Drop(params string[] paths)
        {
            Call(form, "c1fgFiles_DragDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        void Import()
        {
            Click("btnStart_Click");
            Pump(() => State != "中止(&S)", 20);
            Pump(() => false, 0.3);
        }

        static readonly string[][] Rows1 =
        {
            new[] { "会社名", "FAX番号", "担当者" },
            new[] { "株式会社あいう", "03-1234-5678", "山田" },
            new[] { "有限会社かきく", "", "佐藤" },
            new[] { "合同会社さしす", "0312", "鈴木" },
            new[] { "株式会社たちつ", "312345678", "高橋" },
            new[] { "株式会社あいう", "03-1234-5678", "山田" },
            new[] { "森鷗外商店", "06-1111-2222", "田中" },   // 鷗: not in JIS X 0208
            new[] { "除外株式会社", "045-999-8888", "伊藤" }, // excluded in ImportThreeFiles
        };

        // an .xlsx written as a zip of XML, with sheets 宛先一覧 and その他
        string Excel()
        {
            const string M = "http://schemas.openxmlformats.org/";
            string[][][] sheets = { Rows1, new[] { new[] { "名前", "FAX" }, new[] { "第二シート", "011-222-3333" } } };
            string path = Path.Combine(dir, "宛先.xlsx");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Action<string, string> put = (entry, xml) => { using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open())) w.Write(xml); };
                put("xl/workbook.xml", "<workbook xmlns=\"" + M + "spreadsheetml/2006/main\" xmlns:r=\"" + M + "officeDocument/2006/relationships\"><sheets>"
                    + "<sheet name=\"宛先一覧\" sheetId=\"1\" r:id=\"r0\"/><sheet name=\"その他\" sheetId=\"2\" r:id=\"r1\"/></sheets></workbook>");
                put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + M + "package/2006/relationships\">" + string.Concat(sheets.Select((x, n) =>
                    "<Relationship Id=\"r" + n + "\" Type=\"" + M + "officeDocument/2006/relationships/worksheet\" Target=\"s" + n + ".xml\"/>")) + "</Relationships>");
                for (int n = 0; n < sheets.Length; n++)
                    put("xl/s" + n + ".xml", "<worksheet xmlns=\"" + M + "spreadsheetml/2006/main\"><sheetData>" + string.Concat(sheets[n].Select((row, r) => "<row r=\"" + (r + 1) + "\">"
                        + string.Concat(row.Select((v, c) => v == "" ? "" : "<c r=\"" + (char)('A' + c) + (r + 1) + "\" t=\"inlineStr\"><is><t>" + v + "</t></is></c>")) + "</row>")) + "</sheetData></worksheet>");
            }
            return path;
        }

        // a Shift_JIS CSV or text file
        string Text(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", Encoding.GetEncoding(932));
            return path;
        }

        // the spreadsheet's first sheet, a CSV and a text file: FAX number and 会社名
        void ImportThreeFiles()
        {
            Db.InsertExclusive("045-999-8888", "テスト");
            Db.SetExclusiveTable();
            Drop(Excel(), Text("取引先.csv", "会社名,FAX番号,担当者", "株式会社なにぬ,03-1234-5678,中村"), Text("追加.txt", "会社名,FAX番号", "株式会社まみむ,0471234567", "株式会社やゆよ,047"));
            Choose("cmbFAX2", 2);
            Choose("cmbAtena1", 1);
            Import();
        }

        [Fact]
        public void AddsListsRemovesOneOrAllAndPreviewsTheChosenFileAndSheet()
        {
            Start();
            files.Enqueue(Excel());
            Click("ribbonButtonOpenAtesaki_Click");
            Drop(Text("取引先.csv", "会社名,FAX番号", "株式会社なにぬ,092-111-2222"), Text("追加.txt", "会社名,FAX番号", "株式会社まみむ,047"), Path.Combine(dir, "無い.xls"));
            TargetFiles listed = C<TargetFiles>("tfTargets");
            Assert.Equal(new[] { "Excel", "CSV", "CSV" }, Enumerable.Range(0, 3).Select(i => listed.Item(i).Type));
            Assert.Equal(3, C<DataTable>("dtTargets").Rows.Count);
            Assert.Contains(seen, s => s.Contains("無い.xls"));

            // the last one added is previewed; the spreadsheet offers its sheets
            Func<DataTable> preview = () => (DataTable)C<DataGridView>("c1fgPreview").DataSource;
            Assert.Equal("株式会社まみむ", preview().Rows[0][0]);
            C<DataGridView>("c1fgFiles").CurrentCell = C<DataGridView>("c1fgFiles").Rows[0].Cells[1];
            Assert.Equal(new[] { "宛先一覧", "その他" }, C<ComboBox>("cmbSheet").Items.Cast<string>());
            Assert.Equal("森鷗外商店", preview().Rows[5][0]);
            Choose("cmbSheet", 1);
            Assert.Equal("第二シート", preview().Rows[0][0]);
            Assert.Equal(new[] { "なし", "名前", "FAX" }, C<ComboBox>("cmbFAX2").Items.Cast<string>());

            // １件解除, then 全件解除 after asking
            Click("btnRemoveFile_Click");
            Assert.Equal("CSV", listed.Item(0).Type);
            Click("btnResetFile_Click");
            Assert.Equal(0, listed.Count);
            Assert.Contains(seen, s => s.Contains("すべて一覧から外します"));
            Assert.False(C<Button>("btnStart").Enabled);
        }

        // clicks the merge grid's new row and picks a column from its drop-down
        void Pick(DataGridView merge, int column)
        {
            merge.CurrentCell = merge.Rows[merge.NewRowIndex].Cells[1];
            Call(form, "DataGridView_CellClick", merge, new DataGridViewCellEventArgs(1, merge.NewRowIndex));
            ((ComboBox)merge.EditingControl).SelectedIndex = column;
            Call(form, "dataGridViewComboBox_SelectionChangeCommitted", merge.EditingControl, EventArgs.Empty);
            Pump(() => false, 0.3);
        }

        [Fact]
        public void MapsColumnsForTheHeaderAndForMergeFields()
        {
            Start();
            Drop(Excel());
            Assert.False(C<ComboBox>("cmbAtena1").Enabled);
            Choose("cmbFAX2", 2);
            Choose("cmbAtena1", 1);
            Choose("cmbAtena2", 3);
            C<CheckBox>("chkInsertSpace").Checked = C<CheckBox>("chkAlignRight").Checked = C<CheckBox>("chkAddDateHeader").Checked = true;
            C<TextBox>("tbPostfix").Text = "様";
            Assert.True(C<CheckBox>("chkAddDateHeader_Sashikomi").Checked);
            Import();
            Assert.Equal("□株式会社あいう 山田様", Result[0]["項目1"]);

            // やり直し, then merge mode: a field picked, the rest auto-assigned, all cleared
            Reply("破棄しますか", DialogResult.Yes);
            Click("btnStart_Click");
            C<TabControl>("tabSashikomi").SelectedIndex = 1;
            Assert.True(C<RibbonCheckBox>("ribbonCheckBoxUseSashikomi").Checked);
            Choose("cmbFAX", 2);
            DataGridView merge = C<DataGridView>("dgvImportColums");
            Pick(merge, 1);
            Call(form, "dgvImportColums_CellContentClick", merge, new DataGridViewCellEventArgs(2, 0));
            // the import reads the column's number, the cell shows its name
            Assert.Equal(new[] { "1=会社名", "2=FAX番号", "3=担当者" }, merge.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + "=" + r.Cells[1].FormattedValue));
            Click("btnClearColumn_Click");
            Assert.True(merge.Rows[0].IsNewRow);
            Click("btnStart_Click");
            Assert.Contains(seen, s => s.Contains("差し込む項目を1つ以上"));
            Pick(merge, 3);
            Import();
            Assert.Equal("山田", Result[0]["項目1"]);
        }

        [Fact]
        public void ImportConditionsDuplicatesExclusionAndSavedConditionSets()
        {
            Start();
            foreach (DataRow old in Db.GetConditionsTable().Rows)
                Db.DeleteConditions(Convert.ToInt32(old["id_condition"]));
            Drop(Excel());
            Choose("cmbFAX2", 2);
            Choose("cmbAtena1", 1);
            Assert.Equal("FAX番号重複データを除外", C<ComboBox>("cmbDupeCondition").Text);

            // 会社名 contains 株式会社 OR 担当者 is 伊藤, saved under two names; the first deleted,
            // the second applied over a change
            List<string> saved = null;
            scripts["SetConditions"] = f =>
            {
                Func<string, Control> c = n => f.Controls.Find(n, true)[0];
                Action<string, int> pick = (n, i) => ((ComboBox)c(n)).SelectedIndex = i;
                pick("cmbColumn1", 1);
                pick("cmbCondition1", 2);
                c("tbValue1").Text = "株式会社";
                pick("cmbAndOr1", 2);
                pick("cmbColumn2", 3);
                pick("cmbCondition2", 4);
                c("tbValue2").Text = "伊藤";
                Action<Form, string> save = (d, name) => { d.Controls.Find("cmbName", true)[0].Text = name; ((Button)d.Controls.Find("btnOK", true)[0]).PerformClick(); };
                foreach (string name in new[] { "仮", "株式会社か伊藤さん" })
                {
                    // a save without a name is refused, and the name dialog stays open for one
                    scripts["SaveConditionForm"] = d => { save(d, ""); scripts["SaveConditionForm"] = e => save(e, name); };
                    ((Button)c("btnSaveCondition")).PerformClick();
                }
                // 保存 and 削除 leave the dialog open: what follows each runs at a later tick
                scripts["SetConditions"] = g =>
                {
                    pick("cmbSavedCondition", 0);
                    Reply("削除してもよろしいですか", DialogResult.OK);
                    ((Button)c("btnDeleteCondition")).PerformClick();
                    scripts["SetConditions"] = h =>
                    {
                        c("tbValue2").Text = "変更";
                        pick("cmbSavedCondition", 0);
                        ((Button)c("btnApplyCondition")).PerformClick();
                        saved = ((ComboBox)c("cmbSavedCondition")).Items.Cast<DataRowView>().Select(r => r["name_condition"].ToString()).ToList();
                        ((Button)c("btnOK")).PerformClick();
                    };
                };
            };
            Click("btnAdvanceConditions_Click");
            Assert.Equal(new[] { "株式会社か伊藤さん" }, saved);
            Assert.True(C<Label>("lbOptionalConditions").Visible);

            // FAX and header duplicates, no exclusion list; かきく, さしす and 鷗 match no condition
            Choose("cmbDupeCondition", 2);
            C<CheckBox>("chkUseExclusive").Checked = false;
            Import();
            Assert.Equal(new[] { "0312345678=0", "312345678=32", "0312345678=128", "0459998888=0" }, Rows());
        }

        [Fact]
        public void ImportsInTheBackgroundAndGivesEachMistakeItsStatus()
        {
            Start();
            List<string> progress = new List<string>();
            C<BackgroundWorker>("bwCleanup").ProgressChanged += (o, e) => progress.Add((string)e.UserState);
            ImportThreeFiles();
            // the .txt's 047 is too short, the .csv repeats a number under another header
            Assert.Equal(new[] { "0312345678=0", "=1", "0312=2", "312345678=32", "0312345678=128", "0611112222=256", "0459998888=512", "0312345678=64", "0471234567=0", "047=2" }, Rows());
            Assert.Contains(seen, s => s.Contains("読み込みが完了しました") && s.Contains("読み込み対象件数：10") && s.Contains("エラー件数：8"));
            Assert.Contains(progress, t => t.Contains("FAX番号が重複していないか"));
            Assert.Equal("やり直し(&R)", State);
        }

        [Fact]
        public void ImportStopsOverTheRowCapAndWhenStopped()
        {
            Start();
            Func<string, int, string> list = (name, rows) => Text(name, new[] { "会社名,FAX番号" }.Concat(Enumerable.Range(0, rows).Select(n => "会社" + n + ",03-5" + (100000 + n))).ToArray());
            Drop(list("多い.csv", common.DataRowMax() + 1));
            Choose("cmbFAX2", 2);
            Import();
            Assert.Contains(seen, s => s.Contains(common.DataRowMax().ToString("#,##0") + "件を超えるため"));
            Assert.Empty(Rows());

            // 中止 right after 読み込み: a stop by the user, not by the error count
            Click("btnResetFile_Click");
            Drop(list("百.csv", 300));
            Choose("cmbFAX2", 2);
            Call(form, "btnStart_Click", form, EventArgs.Empty);
            Assert.Equal("中止(&S)", State);
            Import();
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:インポート処理を中止しました"));
            Assert.InRange(Rows().Count, 0, 299);
        }

        [Fact]
        public void TheResultGridShowsEditsDeletesAndSortsTheList()
        {
            Start();
            ImportThreeFiles();
            DataGridView grid = C<DataGridView>("c1dbResult");
            // all, send targets, errors, errors with a number
            Func<int, bool, int> count = (show, noFax) => { Choose("cmbDisplayResult", show); C<CheckBox>("chkNoFaxNoDisplay").Checked = noFax; return grid.Rows.Count; };
            Assert.Equal(new[] { 10, 2, 8, 7, 10 }, new[] { count(0, false), count(1, false), count(2, false), count(2, true), count(0, false) });

            // a header edited to hold a character outside JIS X 0208 is no longer sent
            grid.CurrentCell = grid.Rows[8].Cells["項目1"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "森鷗外";
            grid.EndEdit();
            Pump(() => false, 0.5);
            Assert.Equal(256, Result[8]["エラー"]);
            Assert.Equal(false, Result[8]["送信フラグ"]);

            // the fax number itself is not edited in the grid
            grid.CurrentCell = grid.Rows[8].Cells["FAX番号"];
            Assert.False(grid.BeginEdit(true));

            // the excluded number's send flag can be set, the short number's not
            foreach (int row in new[] { 6, 2 })
            {
                grid.CurrentCell = grid.Rows[row].Cells["送信フラグ"];
                Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Space));
                Pump(() => false, 0.5);
            }
            Assert.Equal(true, Result[6]["送信フラグ"]);
            Assert.Equal(false, Result[2]["送信フラグ"]);

            // deleting the first 株式会社あいう and the row after it (the current one) makes its twin the original
            Reply("データを削除します", DialogResult.OK);
            grid.CurrentCell = grid.Rows[1].Cells["FAX番号"];
            grid.Rows[0].Selected = grid.Rows[1].Selected = true;
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Pump(() => false, 0.5);
            Assert.Equal("0312345678=0", Rows()[2]);
            Assert.Equal(8, Rows().Count);

            grid.Sort(grid.Columns["FAX番号"], ListSortDirection.Descending);
            Assert.Contains("[FAX番号] DESC", Db.SortCondition);
        }

        // the grid is bound again after every edit; the rows in view stay where they were
        [Fact]
        public void AnEditInTheResultGridKeepsTheRowsInView()
        {
            Start();
            Drop(Text("六十.csv", new[] { "会社名,FAX番号" }.Concat(Enumerable.Range(1, 60).Select(n => "会社" + n + ",03-5" + n.ToString("D3") + "-0000")).ToArray()));
            Choose("cmbFAX2", 2);
            Choose("cmbAtena1", 1);
            Import();
            C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = C<C1.Win.C1TrueDBGrid.C1TrueDBGrid>("c1dbResult");
            grid.FirstRow = 25;
            grid.CurrentCell = grid.Rows[30].Cells["項目1"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "会社三十一";
            grid.EndEdit();
            Pump(() => false, 0.5);
            Assert.Equal("会社三十一", Result[30]["項目1"]);
            Assert.Equal(25, grid.FirstRow);
        }

        [Fact]
        public void SavesAsBfsAndCsvAndOpensTheBfsFromTheRecentList()
        {
            Start();
            ImportThreeFiles();
            string bfs = Path.Combine(dir, "保存.bfs"), csv = Path.Combine(dir, "保存.csv");
            files.Enqueue(bfs);
            Click("ribbonButtonSaveAtesaki_Click");
            files.Enqueue(csv);
            Click("ribbonButtonSaveAtesaki_Click");
            Assert.Equal(2, seen.Count(s => s == "MessageBoxForm:保存しました。"));
            string[] lines = File.ReadAllLines(csv, Encoding.GetEncoding(932));
            Assert.Equal(new[] { "ファックス番号,会社名", "\"0312345678\",\"株式会社あいう\"" }, lines.Take(2));
            Assert.Equal(11, lines.Length);

            // the .bfs heads the recent list; while pinned, using it again does not move it up
            StringCollection recent = (StringCollection)SettingsType.GetProperty("RecentDocuments").GetValue(Settings);
            RibbonItemCollection pane = form.Controls.OfType<C1Ribbon>().First().ApplicationMenu.RightPaneItems;
            RibbonItem item = Enumerable.Range(0, pane.Count).Select(n => pane[n]).First(x => x.ToolTip == bfs);
            object list = C<object>("recentDocuments");
            Assert.Equal(bfs, recent[0]);
            Field<RibbonToggleButton>(item, "pin").Pressed = true;
            Call(list, "Update", Path.Combine(dir, "宛先.xlsx"));
            Call(list, "Update", bfs);
            Assert.Equal(bfs, recent[1]);
            Field<RibbonToggleButton>(item, "pin").Pressed = false;
            Call(list, "Update", bfs);
            Assert.Equal(bfs, recent[0]);

            // やり直し drops the list; the saved one opens from the recent list
            Reply("破棄しますか", DialogResult.Yes);
            Click("btnStart_Click");
            Assert.Empty(Rows());
            Call(item, "RaiseClick");
            Assert.Equal(bfs, Db.DbFile);
            Assert.Equal(10, Result.Count);
            Assert.Equal("やり直し(&R)", State);
        }

        [Theory]
        [InlineData("", 1)]
        [InlineData("0312", 2)]             // nine digits or fewer
        [InlineData("312345678", 32)]
        [InlineData("(03)1234-5678", 0)]
        [InlineData("031234567890", 4)]     // eleven or more on an ordinary prefix
        [InlineData("03-1234-567X", 8)]
        [InlineData("020-1234-5678", 8)]    // 0X0 prefixes only as configured (AllowKyokuban; the test process has none of the program's settings)
        public void FaxNumberChecks(string fax, int status)
        {
            Assert.Equal(status, (int)common.getErrorReasonValueFax(ref fax, true));
        }

        [Fact]
        public void DuplicatePassesFollowTheChosenHandling()
        {
            Start();
            Drop(Text("重複.csv", "会社名,FAX番号", "会社Ｘ,03-1111-1111", "会社Ｘ,0311111111", "会社Ｙ,03-1111-1111"));
            Choose("cmbFAX2", 2);
            Reply("破棄しますか", DialogResult.Yes);
            Func<int, int, string> run = (mode, header) =>
            {
                Choose("cmbAtena1", header);
                Choose("cmbDupeCondition", mode);
                Import();
                string statuses = string.Join(",", Rows().Select(r => r.Split('=')[1]));
                Click("btnStart_Click");
                return statuses;
            };
            // none; FAX (FAX and header first, as 重複データ, then FAX alone); FAX and header;
            // without a header column both look at the FAX number alone
            Assert.Equal("0,0,0", run(0, 1));
            Assert.Equal("0,128,64", run(1, 1));
            Assert.Equal("0,128,0", run(2, 1));
            Assert.Equal("0,64,64", run(1, 0));
            Assert.Equal("0,64,64", run(2, 0));
        }

        // after a list whose last row is sent, the rows at its end with a number but no text are
        // dropped; a list that ends with text, or has no text column, keeps every row
        [Fact]
        public void AnImportDropsTheRowsWithoutTextAtItsEnd()
        {
            Start();
            Reply("破棄しますか", DialogResult.Yes);
            Func<int, string[], string> run = (header, lines) =>
            {
                Click("btnResetFile_Click");
                Drop(Text("末尾.csv", new[] { "会社名,FAX番号" }.Concat(lines).ToArray()));
                Choose("cmbFAX2", 2);
                Choose("cmbAtena1", header);
                Import();
                string rows = string.Join(",", Db.GetRows("", "").Rows.Cast<DataRow>().Select(r => r["FAX番号"] + (header == 0 ? "" : "=" + r["項目1"])));
                Click("btnStart_Click");
                return rows;
            };
            string[] list = { "会社Ａ,03-1111-1111", "会社Ｂ,0312", "会社Ｃ,03-2222-2222" };
            Assert.Equal("0311111111=会社Ａ,0312=会社Ｂ,0322222222=会社Ｃ", run(1, list.Concat(new[] { ",03-3333-3333", ",03-4444-4444" }).ToArray()));
            Assert.Equal("0311111111=会社Ａ,0312=会社Ｂ,0322222222=会社Ｃ,0333333333=会社Ｄ", run(1, list.Concat(new[] { "会社Ｄ,03-3333-3333" }).ToArray()));
            Assert.Equal("0311111111,0312,0322222222,0333333333", run(0, list.Concat(new[] { "会社Ｄ,03-3333-3333" }).ToArray()));
        }

        // a condition value too large to compare as a number stops the list with the error shown
        [Fact]
        public void AnErrorWhileReadingACsvIsShown()
        {
            Start();
            Drop(Text("件数.csv", "会社名,FAX番号,社員数", "会社Ａ,03-1111-1111,10", "会社Ｂ,03-2222-2222,20"));
            Choose("cmbFAX2", 2);
            Choose("cmbAtena1", 1);
            scripts["SetConditions"] = f =>
            {
                ((ComboBox)f.Controls.Find("cmbColumn1", true)[0]).SelectedIndex = 3;
                ((ComboBox)f.Controls.Find("cmbCondition1", true)[0]).SelectedIndex = 10;
                f.Controls.Find("tbValue1", true)[0].Text = "9999999999";
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            };
            Click("btnAdvanceConditions_Click");
            Import();
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:下記のエラーが発生しました。"));
        }
    }
}
