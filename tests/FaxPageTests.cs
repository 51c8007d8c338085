/*
 * Drives the main ribbon window the way a user would, through reflection: private fields are read
 * by name, private click and commit handlers are invoked with their control as sender, and
 * protected mouse methods are raised on the drawing canvas. Each test calls Start or
 * StartDesigning, which sets the settings and shows the form. A WinForms timer then answers every
 * dialog the form opens from the answers queue and records each message box text in seen. Fax
 * images are written as Group 4 TIFFs into a per-instance temp folder by an external convert
 * process, and Dispose closes the form and removes that folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using alleTia;
using AtesakiDb;
using BizDraw.Controls;
using BizDraw.Core;
using BizDraw.Objects;
using C1.Win.C1Ribbon;
using Xunit;
using static Tests.WindowTest;

namespace Tests
{
    // alleTia's fax-image controls and frame tab, driven in the main window as a user would.
    public class FaxPageTests : IDisposable
    {
        /// <summary>
        /// The font that Job2 picks from the font list and then checks on the selected frames.
        /// </summary>
        const Common.TextFont G = Common.TextFont.G;
        /// <summary>
        /// NonPublic also matches protected members, which lets the same flags reach the form's
        /// private handlers and Control's protected OnMouse methods.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The folder name is unique per instance, and xUnit builds a new instance for each test,
        /// so tests never share image or layout files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "faxpage-" + Guid.NewGuid().ToString("N"));
        RibbonForm1 form;
        /// <summary>
        /// Message box texts in the order they were shown; assertions read Last or Single of them.
        /// </summary>
        readonly List<string> seen = new List<string>();
        /// <summary>
        /// Consumed first in, first out by the timer, one entry per dialog; when the queue is empty
        /// a dialog gets DialogResult.OK.
        /// </summary>
        readonly Queue<object> answers = new Queue<object>();

        public FaxPageTests() { Directory.CreateDirectory(dir); }
        /// <summary>
        /// Deleting the folder is best effort: any exception is swallowed.
        /// </summary>
        public void Dispose() { form.Close(); form.Dispose(); try { Directory.Delete(dir, true); } catch { } }

        T F<T>(string name) { return (T)typeof(RibbonForm1).GetField(name, Private).GetValue(form); }
        /// <summary>
        /// The overload is found from the runtime types of the arguments, so each argument must
        /// have exactly the parameter's type (EventArgs.Empty for EventArgs, a string path for
        /// LoadRecentDocument); a null argument would throw on GetType.
        /// </summary>
        void Call(string name, params object[] args) { typeof(RibbonForm1).GetMethod(name, Private, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(form, args); }
        /// <summary>
        /// Handlers follow the name_Click pattern and receive the control held in the field of the
        /// same name as sender.
        /// </summary>
        void Click(string name) { Call(name + "_Click", F<object>(name), EventArgs.Empty); }
        void Button(string name) { Click("ribbonButton" + name); }
        /// <summary>
        /// Text is set first and the ChangeCommitted handler is then called directly, as a commit
        /// by the user would do.
        /// </summary>
        void Commit(string name, string text) { F<RibbonEditBox>(name).Text = text; Call(name + "_ChangeCommitted", F<object>(name), EventArgs.Empty); }
        DocumentArea Area { get { return F<DocumentArea>("documentArea1"); } }
        Document Doc { get { return Area.Document; } }
        /// <summary>
        /// The canvas is taken as the first child of the area's panel.
        /// </summary>
        DrawArea Canvas { get { return (DrawArea)Area.Panel.Controls[0]; } }
        /// <summary>
        /// Reads as current page over total page count, for example "ページ：1/3".
        /// </summary>
        string PageText { get { return F<RibbonMenu>("ribbonMenuPage").Text; } }
        RibbonCheckBox Merge { get { return F<RibbonCheckBox>("ribbonCheckBoxUseSashikomi"); } }
        RibbonTab FrameTab { get { return F<RibbonTab>("ribbonTabSashikomi"); } }
        string[] Files { get { return Doc.Pictures.Select(p => p.Filename).ToArray(); } }
        /// <summary>
        /// DrawBackground is itself a DrawRectangle, so it is filtered out to leave only the
        /// frames, in the order they appear in Items.
        /// </summary>
        List<DrawRectangle> Frames { get { return Doc.Items.Cast<DrawObject>().OfType<DrawRectangle>().Where(o => !(o is DrawBackground)).ToList(); } }

        /// <summary>
        /// Depth-first walk that yields every descendant control, not just direct children.
        /// </summary>
        static IEnumerable<Control> All(Control c) { foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; } }
        /// <summary>
        /// Single throws if no control, or more than one, carries the name.
        /// </summary>
        static Control Ctl(Form f, string name) { return All(f).Single(c => c.Name == name); }
        static void Press(Form f, string button) { ((Button)Ctl(f, button)).PerformClick(); }

        /// <summary>
        /// The defaults give the fine A4 page that merge mode accepts; w, h and dpi are overridden
        /// for pages it refuses.
        /// </summary>
        string Tif(string name, int w = 1728, int h = 2292, string dpi = "204x196", int pages = 1)
        {
            string path = Path.Combine(dir, name);
            // One "-size WxH xc:white" pair per page, so pages: 3 yields three blank pages in one
            // multi-page TIFF.
            string args = string.Join(" ", Enumerable.Repeat("-size " + w + "x" + h + " xc:white", pages))
                + " -density " + dpi + " -units PixelsPerInch -monochrome -compress Group4 \"" + path + "\"";
            // Blocks until convert exits; its exit code is not checked.
            using (Process p = Process.Start(new ProcessStartInfo("convert", args) { UseShellExecute = false })) p.WaitForExit();
            return path;
        }

        /// <summary>
        /// Half the vertical resolution and half the height of the default page: a normal-quality
        /// page rather than a fine one.
        /// </summary>
        string Normal() { return Tif("normal.tif", h: 1146, dpi: "204x98"); }
        // the recipient list left by an earlier import
        string ImportedDb()
        {
            // The default database shipped next to the Db assembly is copied, so all imports write
            // to the copy in the temp folder.
            string file = Path.Combine(dir, "atesaki.bfs");
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Db).Assembly.Location), Db.DefaultDbFile), file);
            using (Db db = new Db(file))
            {
                db.Import.AddTable(Path.Combine(dir, "list.csv"), "list");
                db.Import.CurrentTable.AddColumn(0, "会社名");
                db.Import.CurrentTable.AddColumn(1, "氏名");
                // Rows are keyed by phone number; the first row's company name is the longer of
                // the two, which Job4 expects as the longest data.
                db.InsertRow("03-1234-5678", new List<string> { "株式会社サンプル商事", "山田太郎" }, 0);
                db.InsertRow("06-1234-5678", new List<string> { "商事", "佐藤" }, 0);
            }
            return file;
        }

        // The window in merge mode or not, with settings that ask nothing. Dialogs get the queued
        // answers: a DialogResult (message box, text recorded), a file name, an Action<Form>.
        void Start(bool merge, string db = null)
        {
            // Settings and SettingsType come from the static import of WindowTest. IsNormal is the
            // opposite of merge mode, DropOnExit is on only when no database is given, and both
            // previous folders point at the temp folder so dialogs open there. RecentDocuments
            // starts empty so Job1 sees only its own files.
            foreach (var s in new Dictionary<string, object> { { "HasUpgraded", true }, { "teldeZaUser", "12345" }, { "teldeZaPassword", "pw" },
                { "SenderName", "Sender" }, { "IsNormal", !merge }, { "DropOnExit", db == null }, { "AtesakiDbPath", db ?? "" },
                { "PrevSashikomiFolder", dir }, { "PrevPictureFolder", dir }, { "RecentDocuments", new StringCollection() } })
                SettingsType.GetProperty(s.Key).SetValue(Settings, s.Value);
            form = new RibbonForm1();
            // Ticks arrive on the UI thread only while messages are pumped, by DoEvents or by the
            // modal loop of a dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            Dictionary<Form, int> ticks = new Dictionary<Form, int>();
            timer.Tick += delegate
            {
                // once, after it has been shown a while (Mono's file dialog hangs if closed while
                // listing its folder); later, so that the dialogs a form opens are answered too
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
                    ticks[f] = ticks.ContainsKey(f) ? ticks[f] + 1 : 0;
                // A form's count starts at 0 when it is first seen visible, so it is answered on
                // the fourth tick that finds it visible, about 300 to 400 ms after it appears.
                foreach (Form f in ticks.Keys.Where(f => ticks[f] == 3).ToList())
                {
                    object answer = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    // Moving the count past 3 ensures the same form is never answered twice.
                    ticks[f]++;
                    // Mono's message box class; its text is read from a private field before it is
                    // closed.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        seen.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
                        // A message box answer must be a DialogResult, or this cast throws;
                        // setting it ends the modal loop.
                        f.DialogResult = (DialogResult)answer;
                    }
                    else if (answer is string)
                        f.BeginInvoke((Action)(() =>
                        {
                            // File dialog: the name goes into the editable combo box, then its
                            // Open or Save button is pressed. BeginInvoke runs this after the Tick
                            // handler returns.
                            All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = (string)answer;
                            All(f).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
                        }));
                    else
                        f.BeginInvoke((Action)(() => ((Action<Form>)answer)(f)));
                }
            };
            // The timer lives exactly as long as the form.
            form.Disposed += delegate { timer.Dispose(); };
            timer.Start();
            form.Show();
            // About 300 ms of pumping so the form finishes loading and showing before the test
            // continues.
            for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(10); }
        }

        // merge mode, imported list, fine A4 page, frame tab, frames drawn
        void StartDesigning(int frames)
        {
            Start(true, ImportedDb());
            Area.AppendTiffFiles(new[] { Tif("a.tif") });
            // The tab's Select handler is called directly so the frame tab's setup runs.
            Call("ribbonTabSashikomi_Select", FrameTab, EventArgs.Empty);
            // The pressed state is set before the handler runs, as a user's click would leave it.
            F<RibbonToggleButton>("ribbonToggleButtonAppendFrame").Pressed = true;
            Click("ribbonToggleButtonAppendFrame");
            // Frame i runs from a Down at (20+30i, 20+60i) to a Move and Up at (220+30i, 40+60i);
            // frame 0 spans (20,20) to (220,40) and frame 1 spans (50,80) to (250,100).
            for (int i = 0; i < frames; i++)
                foreach (string what in new[] { "Down", "Move", "Up" })
                    typeof(Control).GetMethod("OnMouse" + what, Private).Invoke(Canvas, new object[] {
                        new MouseEventArgs(MouseButtons.Left, 1, (what == "Down" ? 20 : 220) + 30 * i, (what == "Down" ? 20 : 40) + 60 * i, 0) });
            // Back to the selection tool so later clicks select rather than draw.
            Click("ribbonToggleButtonSelect");
        }

        /// <summary>
        /// Replaces the whole selection with exactly the given frames.
        /// </summary>
        void Select(params DrawRectangle[] frames) { Doc.Items.UnselectAll(); foreach (DrawRectangle r in frames) r.SetSelectedState(true); }

        /// <summary>
        /// If several items match, the last one wins; with no match the selection is left
        /// unchanged.
        /// </summary>
        static void Choose(RibbonComboBox box, string text) { for (int i = 0; i < box.Items.Count; i++) if (box.Items[i].Text == text) box.SelectedIndex = i; }

        // the text the first frame shows once the page is painted
        string Laid()
        {
            // Painting into a bitmap makes the frames lay out their text, which StringOfFrames is
            // then read from.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(Canvas.Width, Canvas.Height))
                Canvas.DrawToBitmap(b, new System.Drawing.Rectangle(0, 0, b.Width, b.Height));
            // The text pieces of each entry are concatenated, and the entries are joined with "/".
            return string.Join("/", Frames[0].detail.StringOfFrames.Select(f => string.Join("", f)));
        }

        [Fact]
        public void Job1_OpenDropRecentArrangeMoveBetweenPagesAndFilesAndMergeMode()
        {
            Start(false);
            string a = Tif("a.tif"), b = Tif("b.tif"), three = Tif("three.tif", pages: 3);
            // The three-page file answers the open dialog.
            answers.Enqueue(three);
            Button("OpenFax");
            Assert.Equal("ページ：1/3", PageText);
            // Yes to the question of appending the dropped file after the last page.
            answers.Enqueue(DialogResult.Yes);
            // The area's drop handler is invoked directly with a file-drop data object.
            typeof(DocumentArea).GetMethod("DocumentArea_DragDrop", Private).Invoke(Area, new object[] { Area.Panel,
                new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { a }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            Assert.Contains("最後のページに追加しますか", seen.Last());
            Assert.Equal("ページ：1/4", PageText);

            // page 4 is the second file's first; back to the first file
            Call("ribbonMenu_Page_Button_Click", F<RibbonMenu>("ribbonMenuPage").Items[3], EventArgs.Empty);
            Assert.Equal(a, Doc.PicturePath);
            Assert.Equal("ページ：4/4", PageText);
            // Item 0 of the fax image menu is the first file.
            Call("ribbonMenu_FaxImage_Button_Click", F<RibbonMenu>("ribbonMenuFaxImage").Items[0], EventArgs.Empty);
            Assert.Equal("ページ：1/4", PageText);

            // the recent list holds the images shown; opening one replaces (no)
            Assert.Equal(new[] { three, a }, ((StringCollection)SettingsType.GetProperty("RecentDocuments").GetValue(Settings)).Cast<string>());
            // No to the question, so the recent file replaces the images shown instead of being
            // added.
            answers.Enqueue(DialogResult.No);
            Call("LoadRecentDocument", b);
            Assert.Equal(new[] { b }, Files);
            Assert.Equal("ページ：1/1", PageText);

            // arrange: add a file and move it up to first place
            answers.Enqueue((Action<Form>)(f => { Press(f, "btnAdd"); Press(f, "btnUp"); f.Close(); }));
            answers.Enqueue(a);
            Button("ArrangePage");
            Assert.Equal(new[] { a, b }, Files);
            Assert.Equal("ページ：1/2", PageText);

            // merge mode on and off
            Merge.Checked = true;
            // Merge mode shows the frame tab and requires a fine background; turning it off undoes
            // both.
            Assert.True(FrameTab.Visible && Doc.BackGround.MustFine);
            Merge.Checked = false;
            Assert.False(FrameTab.Visible || Doc.BackGround.MustFine);
        }

        [Fact]
        public void Job2_AddFormatAlignDistributeCopyCutPasteDeleteAndEditFrames()
        {
            StartDesigning(3);
            List<DrawRectangle> f = Frames;

            // the editor: size to the longest line, which is a change of the layout
            f[0].insertColumn1 = 1;
            Doc.SetDirtyFlag(false);
            Select(f[0]);
            // The combo box index is the enum value, so casting the enum selects that choice.
            answers.Enqueue((Action<Form>)(e =>
            {
                ((ComboBox)Ctl(e, "cmbFontSizeCalculation")).SelectedIndex = (int)Common.FontSizeCalculation.FitToMaxLengthPerLine;
                Press(e, "btOk");
            }));
            Button("SetupFrame");
            Assert.Equal(Common.FontSizeCalculation.FitToMaxLengthPerLine, f[0].fontSizeCalculation);
            Assert.True(Doc.IsDirty);

            // font, size (fixed-size frames only), alignment
            Select(f[0], f[1]);
            // picked from the names the font list shows
            ComboBox fonts = All(form).OfType<ComboBox>().First(c => c.Items.Contains(Common.FontName(G)));
            fonts.SelectedIndex = fonts.Items.IndexOf(Common.FontName(G));
            Assert.True(f[0].font == G && f[1].font == G && f[2].font != G);
            // Per the comment above, only f[1] takes the size, because f[0] was switched to sizing
            // by its longest line.
            F<RibbonComboBox>("FontSizeComboBox").Text = "14";
            Call("FontSizeComboBox_ChangeCommitted", F<object>("FontSizeComboBox"), EventArgs.Empty);
            Assert.True(f[1].fontSize == 14 && f[0].fontSize != 14);
            Click("ParagraphAlignRightButton");
            Click("ParagraphAlignBottomButton");
            // Both frames are selected, so each alignment applies to both; one of each is checked.
            Assert.True(f[1].horizontalAlign == Common.HorizontalAlign.Right && f[0].verticalAlign == Common.VerticalAlign.Bottom);

            // align left, then space evenly top to bottom
            Select(f.ToArray());
            Click("FramesAlignLeftButton");
            Assert.Single(f.Select(r => r.Rect.Left).Distinct());
            // Moving f[1] down 300 makes the gaps uneven, so even spacing has to change something;
            // a difference of up to one between the two gaps allows for rounding.
            f[1].Move(0, 300);
            Click("FramesAlignEvneVerticalButton");
            List<DrawRectangle> y = f.OrderBy(r => r.Rect.Top).ToList();
            Assert.InRange(y[2].Rect.Top - y[1].Rect.Bottom - (y[1].Rect.Top - y[0].Rect.Bottom), -1, 1);

            Select(f[2]);
            // Copy then Paste adds one frame, Cut removes one and Paste restores it: 3 + 1 - 1 + 1
            // = 4.
            foreach (string b in new[] { "Copy", "Paste", "Cut", "Paste" })
                Button(b);
            Assert.Equal(4, Frames.Count);
            Select(f[0]);
            Button("DeleteFrame");
            Assert.Equal(3, Frames.Count);
            Assert.DoesNotContain(f[0], Frames);
        }

        [Fact]
        public void Job3_SaveAsNewOpenAndSaveLayoutsAskingBeforeDroppingChanges()
        {
            StartDesigning(2);
            string file = Path.Combine(dir, "layout.fmf2");
            // The file name answers the save dialog.
            answers.Enqueue(file);
            Button("SaveSashikomi");
            Assert.True(File.Exists(file) && !Doc.IsDirty && Doc.Filename == file);

            // new: the changed layout is offered for saving first
            Doc.SetDirtyFlag(true);
            // No discards the changes, after the message that names the changed file.
            answers.Enqueue(DialogResult.No);
            Button("NewSashikomi");
            Assert.Contains("layout.fmf2 は変更されています", seen.Last());
            Assert.Empty(Frames);

            answers.Enqueue(file);
            Button("OpenSashikomi");
            Assert.Equal(2, Frames.Count);
            Assert.Equal(file, Doc.Filename);

            // closing a changed layout asks: cancel keeps the window, yes saves
            Doc.SetDirtyFlag(true);
            // Cancel stops the close, so the window stays shown.
            answers.Enqueue(DialogResult.Cancel);
            form.Close();
            Assert.True(form.Visible);
            // Yes saves to the layout's existing file before closing.
            answers.Enqueue(DialogResult.Yes);
            form.Close();
            Assert.False(Doc.IsDirty);
        }

        [Fact]
        public void Job4_PreviewRecordsLongestDataAndZoom()
        {
            StartDesigning(1);
            // Sets insertColumn1 to 1 so the preview shows the company name of the current record.
            Frames[0].insertColumn1 = 1;
            F<RibbonToggleButton>("ribbonToggleButtonPreview1").Pressed = true;
            Click("ribbonToggleButtonPreview1");
            Assert.Equal("株式会社サンプル商事", Laid());
            Button("MoveNext1");
            Assert.Equal("2 / 2", F<RibbonEditBox>("ribbonEditBoxRecord1").Text);
            Assert.Equal("商事", Laid());
            // Cursor is 1-based: with two records it runs from 1 to 2.
            Button("MoveFiest1");
            Assert.Equal(1, Doc.Db.Cursor);
            Button("MoveLast1");
            Assert.Equal(2, Doc.Db.Cursor);
            Button("MovePrevious1");
            Assert.Equal(1, Doc.Db.Cursor);
            // a typed number is kept within the records; other text is ignored
            foreach (string typed in new[] { "2:2", "9:2", "0:1", "1.5:1" })
            {
                Commit("ribbonEditBoxRecord1", typed.Split(':')[0]);
                Assert.Equal(int.Parse(typed.Split(':')[1]), Doc.Db.Cursor);
                Assert.Equal(Doc.Db.Cursor + " / 2", F<RibbonEditBox>("ribbonEditBoxRecord3").Text);
            }

            // With longest data on, the longest value is shown whatever the record, and the record
            // toolbar is disabled.
            F<RibbonCheckBox>("ribbonCheckBoxCheckLongestData1").Checked = true;
            Assert.True(Doc.DispLongestData);
            Assert.Equal("株式会社サンプル商事", Laid());
            Assert.False(F<RibbonToolBar>("ribbonToolBarPreviewRecord1").Enabled);

            RibbonComboBox zoom = F<RibbonComboBox>("ribbonComboBoxZoom");
            // 200% gives zoom 2.0 and a track bar value of 50 gives 0.5.
            Choose(zoom, "200%");
            Assert.Equal(2.0, Area.Zoom, 2);
            F<RibbonTrackBar>("ribbonTrackBarZoom").Value = 50;
            Call("ribbonTrackBarZoom_Scroll", F<object>("ribbonTrackBarZoom"), EventArgs.Empty);
            Assert.Equal(0.5, Area.Zoom, 2);
            // Index 0 is page width, which leaves FitPage off; index 1 is the whole page, which
            // turns it on.
            zoom.SelectedIndex = 0;
            Assert.True(zoom.Text == "ページ幅" && !Area.FitPage);
            zoom.SelectedIndex = 1;
            Assert.True(zoom.Text == "全体" && Area.FitPage);
        }

        // ---- the rules these rest on ----

        [Theory]
        [InlineData("normal", null, "A4サイズのファイン画質のファックス画像でのみ")]
        [InlineData("a", "b4", "2ファイル目以降の最初のページもA4サイズ")]
        public void MergeModeRefusesAFirstImageNotFineA4OrAnotherFileNotA4(string first, string second, string message)
        {
            Start(false);
            // "normal" gives the normal-quality page, "b4" a page 2048 wide, and any other name
            // the fine A4 default.
            Func<string, string> tif = n => n == "normal" ? Normal() : Tif(n + ".tif", w: n == "b4" ? 2048 : 1728);
            Area.AppendTiffFiles(new[] { first, second }.Where(n => n != null).Select(tif).ToArray());
            // No message appears while merge mode is off, so the single message after checking the
            // box comes from the refusal.
            Assert.Empty(seen);
            Merge.Checked = true;
            Assert.Contains(message, seen.Single());
            Assert.False(Merge.Checked || FrameTab.Visible);
        }

        // also after a new layout, which makes a new background
        [Theory]
        [InlineData(false, false, true)]
        [InlineData(true, false, false)]
        [InlineData(true, true, false)]
        public void ReplacingTheImageAsksForAFinePageOnlyInMergeMode(bool merge, bool newLayout, bool replaced)
        {
            Start(merge);
            string a = Tif("a.tif"), normal = Normal();
            Area.AppendTiffFiles(new[] { a });
            if (newLayout) Button("NewSashikomi");
            // No answers the append question. Outside merge mode that replaces the image after one
            // message; in merge mode a second message refuses the normal page and a stays.
            answers.Enqueue(DialogResult.No);
            Area.AppendTiffFiles(new[] { normal });
            Assert.Equal(new[] { replaced ? normal : a }, Files);
            Assert.Equal(replaced ? 1 : 2, seen.Count);
        }

        // in merge mode the first image stays while frames are set, and must be fine A4; with no
        // image left the page is cleared
        [Theory]
        [InlineData(true, true, "差し込み枠が設定されているため")]
        [InlineData(true, false, "ファインモードのA4画像にしてください")]
        [InlineData(false, false, "削除してもよろしいですか")]
        public void ArrangeKeepsAFineFirstImageInMergeModeAndClearsThePageWhenAllAreGone(bool merge, bool frame, string message)
        {
            Start(merge);
            string a = Tif("a.tif"), normal = Normal();
            Area.AppendTiffFiles(new[] { a });
            // In merge mode Yes appends the normal page as a second file.
            if (merge) { answers.Enqueue(DialogResult.Yes); Area.AppendTiffFiles(new[] { normal }); }
            if (frame) Doc.Items.Add(new DrawRectangle(100, 100, 300, 50));
            // In merge mode the normal second file is moved up to first place, which is refused;
            // otherwise the only file is deleted, which empties the list.
            answers.Enqueue((Action<Form>)(f => { ((ListBox)Ctl(f, "lstFiles")).SelectedIndex = merge ? 1 : 0; Press(f, merge ? "btnUp" : "btnDelete"); f.Close(); }));
            Button("ArrangePage");
            Assert.Contains(message, seen.Last());
            Assert.Equal(merge ? new[] { a, normal } : new string[0], Files);
            // The preview group is enabled only in merge mode, and clearing the page outside it
            // leaves it disabled.
            Assert.Equal(merge, F<RibbonGroup>("ribbonGroupPreview1").Enabled);
        }

        // the hidden button adds a frame for every column that has none, one under the other
        [Fact]
        public void AppendManyFramesAddsOneFramePerColumnWithoutOne()
        {
            StartDesigning(1);
            Assert.False(F<RibbonButton>("ribbonToggleButtonAppendManyFrames").Visible);
            // The only frame takes column 2, so the click adds a frame for column 1 below it, and
            // that new frame becomes the selection.
            Frames[0].insertColumn1 = 2;
            Click("ribbonToggleButtonAppendManyFrames");
            List<DrawRectangle> f = Frames.OrderBy(r => r.Rect.Top).ToList();
            Assert.Equal(new[] { 2, 1 }, f.Select(r => r.insertColumn1).ToArray());
            Assert.True(f[1].Rect.Top >= f[0].Rect.Bottom && f[1].Selected && !f[0].Selected);
            // Every column now has a frame, so a second click adds nothing.
            Click("ribbonToggleButtonAppendManyFrames");
            Assert.Equal(2, Frames.Count);
        }

        // ---- the frame editor at the page edge and without data; resizing a frame over its edge ----

        // a frame past the right edge keeps its left and is cut to the page; with no data imported
        // OK saves the frame as not set; a page with no database opens the editor too
        [Fact]
        public void FrameEditorCutsTheWidthAtTheRightEdgeAndSavesWithoutData()
        {
            StartDesigning(0);
            // Left 1000 and width 1000; the editor keeps the left and cuts the right to 1696.
            DrawRectangle wide = new DrawRectangle(1000, 100, 1000, 50);
            Doc.Items.Add(wide);
            Select(wide);
            answers.Enqueue((Action<Form>)(e => Press(e, "btOk")));
            Button("SetupFrame");
            Assert.Equal(new[] { 1000, 1696 }, new[] { wide.Rect.Left, wide.Rect.Right });

            // no list imported: OK closes the editor and keeps the position
            form.Close(); form.Dispose();
            Start(true);
            Area.AppendTiffFiles(new[] { Tif("b.tif") });
            DrawRectangle frame = new DrawRectangle(100, 100, 300, 50);
            Doc.Items.Add(frame);
            Select(frame);
            // (closed here too, in case OK fails)
            DialogResult ok = DialogResult.None;
            // Top is set to 200; the finally block records the result and closes the editor even
            // if OK throws.
            answers.Enqueue((Action<Form>)(e => { ((NumericUpDown)Ctl(e, "RectTop")).Value = 200; try { Press(e, "btOk"); } finally { ok = e.DialogResult; e.Close(); } }));
            Button("SetupFrame");
            Assert.Equal(DialogResult.OK, ok);
            Assert.Equal(200, frame.Rect.Top);

            // a page with no database attached: the editor opens and saves the size
            Document page = new Document();
            page.AddBackground(Tif("c.tif"));
            DrawRectangle alone = new DrawRectangle(100, 100, 300, 50);
            page.Items.Add(alone);
            ok = DialogResult.None;
            answers.Enqueue((Action<Form>)(e => { ((NumericUpDown)Ctl(e, "RectWidth")).Value = 400; try { Press(e, "btOk"); } finally { ok = e.DialogResult; e.Close(); } }));
            Common.ShowEditor(alone);
            Assert.Equal(DialogResult.OK, ok);
            Assert.Equal(400, alone.Rect.Width);
        }

        // a frame not yet set, dragged by its right handle past its left edge, turns over
        [Fact]
        public void ResizingAFrameNotSetPastItsOppositeEdgeTurnsItOver()
        {
            StartDesigning(0);
            DrawRectangle frame = new DrawRectangle(400, 400, 200, 50);
            Doc.Items.Add(frame);
            Select(frame);
            // Zoom converts page coordinates to canvas pixels. The Down at 600 is the frame's
            // right edge (400 + 200), and y 425 is its middle (400 + 50 / 2).
            double z = Canvas.Zoom;
            foreach (var m in new[] { Tuple.Create("Down", 600), Tuple.Create("Move", 100), Tuple.Create("Up", 100) })
                typeof(Control).GetMethod("OnMouse" + m.Item1, Private).Invoke(Canvas, new object[] {
                    new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(m.Item2 * z), (int)Math.Round(425 * z), 0) });
            // Dragging the right edge to 100 passes the left edge at 400, so the old left becomes
            // the right and the new left lands near 100, with rounding allowed.
            Assert.Equal(400, frame.Rect.Right);
            Assert.InRange(frame.Rect.Left, 98, 102);
        }
    }
}
