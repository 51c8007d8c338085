/*
 * Drives the cover-page editor the way the main window does and checks what it ends up holding and
 * drawing. xUnit makes a new instance for each test, so every test gets its own temporary folder.
 * In that folder, fax TIFFs are made by running ImageMagick's convert, and each test gets its own
 * copy of the template recipient database. Area builds the editor, and AreaWithPage adds one
 * standard fax page to it. Mouse input reaches the canvas through Control's protected OnMouse
 * handlers, called by reflection. The Dialogs timer answers the modal boxes the code opens,
 * records message-box texts, and hands other forms to the test. Dispose deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AtesakiDb;
using BizDraw.Controls;
using BizDraw.Core;
using BizDraw.Objects;
using BizDraw.Tools;
using Xunit;

namespace Tests
{
    // BizDraw: the cover-page editor as the main window drives it (DocumentArea, Document,
    // tools, frame editor, .fmf2 files), on fax TIFFs made at run time with ImageMagick.
    public class BizDrawTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name keeps folders apart, so tests never see each other's TIFFs, layouts
        /// or databases.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "bizdraw-" + Guid.NewGuid().ToString("N"));

        public BizDrawTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Errors are swallowed, so a failed cleanup never fails a test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        // A TIFF made by ImageMagick: 1-bit Group 4 fax pages unless colour is asked for.
        string Tif(string name, int w = 1728, int h = 2292, string dpi = "204x196", int pages = 1, bool colour = false)
        {
            string path = Path.Combine(dir, name);
            // Each page spec draws one canvas: white, or red when colour is asked for. It then
            // draws a black square from 100,100 to 300,300 on it.
            string page = string.Format("-size {0}x{1} xc:{2} -fill black -draw \"rectangle 100,100 300,300\"", w, h, colour ? "red" : "white");
            // Repeating the spec builds a multi-page file, for example pages 3 gives three
            // canvases. -density with PixelsPerInch sets the horizontal x vertical resolution, for
            // example 204x196. Colour pages use LZW, and the others are monochrome Group 4.
            string args = string.Join(" ", Enumerable.Repeat(page, pages)) + " -density " + dpi + " -units PixelsPerInch "
                + (colour ? "-compress lzw" : "-monochrome -compress Group4") + " \"" + path + "\"";
            // Waits for convert to finish, so the file is complete before it is used;
            // Process.Start throws if convert cannot be started.
            using (Process p = Process.Start(new ProcessStartInfo("convert", args) { UseShellExecute = false }))
                p.WaitForExit();
            // The message carries the convert arguments, so a failure shows which command produced
            // nothing.
            Assert.True(File.Exists(path), "convert " + args);
            return path;
        }

        // Recipient data: a copy of the program's template database with two imported rows, the
        // first one current.
        Db NewDb()
        {
            // The template is first looked for next to the assembly that holds Db.
            string template = Path.Combine(Path.GetDirectoryName(typeof(Db).Assembly.Location), Db.DefaultDbFile);
            // The search then climbs one parent at a time, trying that folder's alleTia subfolder,
            // and stops when the file exists or the root is passed. If the file is never found,
            // File.Copy below throws.
            for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(template)); !File.Exists(template) && d != null; d = d.Parent)
                template = Path.Combine(d.FullName, "alleTia", Db.DefaultDbFile);
            // A new file name for each call, so two editors in one test (as in the saved-layout
            // test) do not share a database.
            string file = Path.Combine(dir, "atesaki" + Guid.NewGuid().ToString("N") + ".bfs");
            File.Copy(template, file);
            Db db = new Db(file);
            db.Import.AddTable(Path.Combine(dir, "list.csv"), "list");
            db.Import.CurrentTable.AddColumn(0, "会社名");
            db.Import.CurrentTable.AddColumn(1, "氏名");
            db.InsertRow("03-1234-5678", new List<string> { "株式会社サンプル商事", "山田太郎" }, 0);
            db.InsertRow("06-1234-5678", new List<string> { "商事", "佐藤" }, 0);
            // The first row the filter returns becomes current; Rows[0] throws if no row matches.
            db.Row = db.GetRows("送信フラグ=true", 10, true).Rows[0];
            return db;
        }

        // The editor as the main window sets it up: a document with an empty background and
        // recipient data, the first dropped picture becoming the background.
        DocumentArea Area()
        {
            DocumentArea area = new DocumentArea { Size = new Size(800, 600) };
            area.Document = new Document();
            // The background starts with an empty picture path, and the first appended TIFF
            // replaces it through the FilesDropped handler below.
            area.Document.AddBackground("");
            area.Document.Db = NewDb();
            area.FilesDropped += (s, e) => {
                if (0 < area.Document.Pictures.Count)
                    area.Document.BackGround.PicturePath = area.Document.Pictures[0].Filename;
            };
            // Forces the handle and the child controls to be created, so Panel.Controls[0] exists
            // and the canvas can be painted.
            area.CreateControl();
            return area;
        }

        /// <summary>
        /// Relies on the drawing canvas being the first control inside the area's panel.
        /// </summary>
        static DrawArea Canvas(DocumentArea area) { return (DrawArea)area.Panel.Controls[0]; }

        // Mouse input reaches the canvas as a window message would: through its protected handlers.
        static void Mouse(Control c, string what, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            // Names such as Down, Move, Up and DoubleClick select OnMouseDown and its siblings.
            // Any other name makes GetMethod return null, and the call then throws. A double click
            // is sent with a click count of 2, and every event has a wheel delta of 0.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(b, what == "DoubleClick" ? 2 : 1, x, y, 0) });
        }

        /// <summary>
        /// Sends one move straight to the end point with no steps between. A drag whose two ends
        /// are the same is therefore a plain click.
        /// </summary>
        static void Drag(Control c, int x1, int y1, int x2, int y2)
        {
            Mouse(c, "Down", x1, y1);
            Mouse(c, "Move", x2, y2);
            Mouse(c, "Up", x2, y2);
        }

        // Answers the modal dialogs the code opens, as a user would, from a timer running in their
        // message loop: message boxes get the next answer (their text is recorded), other forms
        // are handed to the given action.
        sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread. It therefore keeps firing inside the
            /// message loop of a modal ShowDialog or MessageBox, which is what lets it answer them.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 100 };
            readonly Queue<DialogResult> answers;
            /// <summary>
            /// done holds forms already answered; shown holds forms seen on at least one tick.
            /// </summary>
            readonly HashSet<Form> done = new HashSet<Form>();
            readonly HashSet<Form> shown = new HashSet<Form>();
            public readonly List<string> Seen = new List<string>();
            public Action<Form> OnForm;

            public Dialogs(params DialogResult[] answers)
            {
                this.answers = new Queue<DialogResult>(answers);
                timer.Tick += Tick;
                timer.Start();
            }

            void Tick(object sender, EventArgs e)
            {
                // Copies the list first, because answering a form closes it and changes OpenForms
                // during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
                    if (!f.Visible || done.Contains(f)) continue;
                    // A form is answered on the tick after it was first seen, once it has been shown.
                    if (shown.Add(f)) return;
                    done.Add(f);
                    // The message box is recognised by the name of its form class, and its text is
                    // read from that class's private msgbox_text field.
                    if (f.GetType().Name == "MessageBoxForm") {
                        Seen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        // Answers are used in order, and OK is used once they run out. For
                        // example, Dialogs(OK, Yes, Yes) gives the fourth box OK.
                        f.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    } else if (OnForm != null) {
                        OnForm(f);
                    }
                    // Only one form is handled per tick, so nested dialogs are answered one after
                    // another.
                    return;
                }
            }

            /// <summary>
            /// Stopping the timer here matters: a timer left running would keep answering forms in
            /// later tests.
            /// </summary>
            public void Dispose() { timer.Dispose(); }
        }

        DocumentArea AreaWithPage()
        {
            // The default TIFF is 1728 by 2292 pixels at 204x196 dpi, one page, which must be
            // accepted without any message box.
            DocumentArea area = Area();
            using (Dialogs d = new Dialogs()) {
                area.AppendTiffFiles(new[] { Tif("page.tif") });
                Assert.Empty(d.Seen);
            }
            return area;
        }

        /// <summary>
        /// Adds the frame directly, without a tool. The tests below find such frames at index 0,
        /// ahead of earlier items.
        /// </summary>
        DrawRectangle AddFrame(DocumentArea area, int x, int y, int w, int h)
        {
            DrawRectangle r = new DrawRectangle(x, y, w, h);
            area.Document.Items.Add(r);
            return r;
        }

        /// <summary>
        /// Searches all nested controls; Single throws if the name is missing or used twice.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true).Single(); }

        // Paints the canvas as the window would and returns the picture.
        static Bitmap Render(DocumentArea area)
        {
            DrawArea canvas = Canvas(area);
            // The bitmap takes the canvas's current size, so what it shows depends on the zoom set
            // before the call.
            Bitmap b = new Bitmap(canvas.Width, canvas.Height);
            canvas.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
            return b;
        }

        /// <summary>
        /// Joins the text pieces of each laid-out frame with no separator, and the frames with "/".
        /// Placeholders and data can then be found with a plain Contains.
        /// </summary>
        static string Laid(DrawRectangle r) { return string.Join("/", r.detail.StringOfFrames.Select(f => string.Join("", f))); }

        static int Blue(Bitmap b, Rectangle r)
        {
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++) {
                    Color c = b.GetPixel(x, y);
                    // Counts strongly blue pixels only. Pure blue (0,0,255) counts, while black,
                    // white and grey never do.
                    if (c.B > 150 && c.R < 100 && c.G < 100) n++;
                }
            return n;
        }

        // ---- job 1: open and append fax pages, switch pages ----

        [Theory]
        [InlineData("colour", "・カラーTIFFファイルが指定されました。")]
        [InlineData("width", "・幅が A4サイズ(1,728ピクセル)でもB4サイズ(2,048ピクセル)でもありません。")]
        [InlineData("dpi", "・垂直解像度が 196dpiでも 98dpiでもありません。")]
        [InlineData("mustfine", "・垂直解像度が 196dpiではありません。")]
        public void AppendTiffFiles_RefusesAFileBreakingTheFaxRulesWithItsMessage(string fault, string message)
        {
            DocumentArea area = Area();
            // MustFine is turned on only for the last case, where the page has 98 dpi vertically.
            // That resolution is otherwise allowed, as the dpi case's message shows.
            area.Document.BackGround.MustFine = fault == "mustfine";
            // Each case breaks one rule. Colour gives red LZW; width gives 1700 pixels instead of
            // 1728 or 2048; dpi gives a vertical resolution of 150. The last case gives 98 dpi at
            // half height (1146 of 2292).
            string file = fault == "colour" ? Tif("c.tif", colour: true)
                : fault == "width" ? Tif("w.tif", w: 1700)
                : fault == "dpi" ? Tif("d.tif", dpi: "204x150")
                : Tif("s.tif", h: 1146, dpi: "204x98");
            using (Dialogs d = new Dialogs()) {
                area.AppendTiffFiles(new[] { file });
                // Exactly one message box must appear: the heading followed by the reason for this
                // case.
                Assert.StartsWith("以下のエラーのためファックス画像の読み込みを中止しました。", d.Seen.Single());
                Assert.Contains(message, d.Seen.Single());
            }
            // A refused file adds nothing to the picture list.
            Assert.Equal(0, area.Document.Pictures.Count);
        }

        [Fact]
        public void AppendTiffFiles_KeepsToFiveFilesAnd32PagesAndRefusesTheSameFileTwice()
        {
            DocumentArea area = Area();
            // Six single-page files go in one call, one more than the five-file limit.
            string[] six = Enumerable.Range(0, 6).Select(i => Tif("f" + i + ".tif")).ToArray();
            using (Dialogs d = new Dialogs()) {
                area.AppendTiffFiles(six);
                Assert.Contains("一度に送信できるのは5ファイル・32ページまでです。", d.Seen.Single());
            }
            // The first five are kept and the sixth is dropped after the message.
            Assert.Equal(5, area.Document.Pictures.Count);

            area = Area();
            using (Dialogs d = new Dialogs(DialogResult.OK, DialogResult.Yes, DialogResult.Yes)) {
                // 31 + 2 = 33 pages is one more than 32, so the limit message comes first and is
                // answered OK. The next two boxes get Yes, and then the same single-page file is
                // appended twice.
                area.AppendTiffFiles(new[] { Tif("p31.tif", h: 200, pages: 31), Tif("p2.tif", h: 200, pages: 2) });
                area.AppendTiffFiles(new[] { six[0] });
                area.AppendTiffFiles(new[] { six[0] });
                // Four boxes in all; only the first and the last texts are checked.
                Assert.Equal(4, d.Seen.Count);
                Assert.Contains("一度に送信できるのは5ファイル・32ページまでです。", d.Seen[0]);
                Assert.Contains("同じファイルは複数追加できません。", d.Seen[3]);
            }
            // The document ends exactly at the 32-page limit named in the first message.
            Assert.Equal(32, area.Document.Pictures.FrameCount);
        }

        // ---- job 2: zoom ----

        [Theory]
        [InlineData(10.0, 4.0)]
        [InlineData(0.01, 0.1)]
        [InlineData(0.555, 0.56)]
        public void Zoom_ByHandIsClampedAndKeepsTwoDecimals(double asked, double got)
        {
            DocumentArea area = AreaWithPage();
            // The expected values are clamped into 0.1 to 4 and rounded to two decimals. For
            // example, 10 gives 4, 0.01 gives 0.1, and 0.555 gives 0.56.
            area.Zoom = asked;
            // Compares to 6 decimal places, so binary rounding noise in the double does not
            // matter.
            Assert.Equal(got, area.Zoom, 6);
        }

        // ---- job 3: add, select, move, resize, delete, cut, copy, paste frames ----

        [Fact]
        public void Job3_AddSelectMoveResizeDeleteCutCopyPasteFrames()
        {
            DocumentArea area = AreaWithPage();
            // At zoom 0.5, each screen pixel is two document units; the expected rectangles below
            // are the screen points doubled.
            area.Zoom = 0.5;
            DrawArea canvas = Canvas(area);
            List<object> senders = new List<object>();
            area.Document.SelectedObjectChanged += (s, e) => senders.Add(s);

            area.ActiveTool = new ToolRectangle();
            // Screen (100,100)-(300,150) doubles to (200,200)-(600,300), which is Rect
            // 200,200,400,100.
            Drag(canvas, 100, 100, 300, 150);            // document (200,200)-(600,300)
            Drag(canvas, 400, 500, 400, 500);            // a click gives the smallest frame
            Assert.Equal(3, area.Document.Items.Count);
            Assert.IsType<DrawBackground>(area.Document.Items[2]);
            DrawRectangle first = (DrawRectangle)area.Document.Items[1];
            DrawRectangle second = (DrawRectangle)area.Document.Items[0];
            Assert.Equal(new Rectangle(200, 200, 400, 100), first.Rect);
            // The click at (400,500) becomes document (800,1000) and gets the smallest frame, 150
            // by 25. The newest item sits at index 0 and the background stays last.
            Assert.Equal(new Rectangle(800, 1000, 150, 25), second.Rect);
            Assert.True(area.Document.IsDirty);
            Assert.Contains(second, senders);

            area.ActiveTool = new ToolPointer();
            // Screen (150,110) is document (300,220), inside the first frame only.
            Mouse(canvas, "Down", 150, 110);             // body of the first frame
            Assert.True(first.Selected);
            Assert.False(second.Selected);
            Mouse(canvas, "Move", 160, 120);
            Mouse(canvas, "Up", 160, 120);
            // A 10,10 screen move is 20,20 in the document, so the frame moves from 200,200 to
            // 220,220.
            Assert.Equal(new Rectangle(220, 220, 400, 100), first.Rect);
            // The frame's bottom-right corner at document (620,320) is screen (310,160). Dragging
            // it by 50,25 adds 100,50, giving 500 by 150.
            Drag(canvas, 310, 160, 360, 185);            // handle 5 (bottom right)
            Assert.Equal(new Rectangle(220, 220, 500, 150), first.Rect);

            // The band is document (20,10)-(1200,1400), which encloses both frames, 220..720 by
            // 220..370 and 800..950 by 1000..1025.
            Drag(canvas, 10, 5, 600, 700);               // rubber band round both
            Assert.Equal(2, area.Document.Items.SelectionCount);
            // Once the mouse is up, the rubber band is no longer drawn.
            Assert.False(canvas.DrawNetRectangle);

            area.Document.CopySelection();
            area.Document.Paste();
            // The two selected frames are pasted as two new items. The first copy shows up at
            // index 0, 20 units right and down of the original (220,220 to 240,240).
            Assert.Equal(5, area.Document.Items.Count);
            Assert.Equal(new Rectangle(240, 240, 500, 150), ((DrawRectangle)area.Document.Items[0]).Rect);

            area.Document.Items.UnselectAll();
            second.SetSelectedState(true);
            area.Document.CutSelection();
            // Cut removes only the selected second frame. The remaining four items are the two
            // copies, the first frame and the background.
            Assert.Equal(4, area.Document.Items.Count);
            Assert.DoesNotContain(second, area.Document.Items);
            area.Document.Items.UnselectAll();
            first.SetSelectedState(true);
            area.Document.DeleteSelection();
            // Deleting the first frame leaves the two copies and the background, which is still
            // last.
            Assert.Equal(3, area.Document.Items.Count);
            Assert.IsType<DrawBackground>(area.Document.Items[2]);
        }

        [Theory]
        [InlineData(0, 0, 20, 5, 32, 0, 150, 25)]              // pulled to the left margin, smallest size
        [InlineData(1600, 2280, 1900, 2400, 1546, 2267, 150, 25)] // kept inside the right edge and the page
        [InlineData(700, 800, 300, 600, 300, 600, 400, 200)]   // dragged up-left: normalised
        public void ToolRectangle_KeepsNewFramesOnThePageAndAtLeast150By25(int x1, int y1, int x2, int y2, int x, int y, int w, int h)
        {
            DocumentArea area = AreaWithPage();
            // At zoom 1, screen and document coordinates match, so the InlineData numbers can be
            // read directly.
            area.Zoom = 1;
            area.ActiveTool = new ToolRectangle();
            Drag(Canvas(area), x1, y1, x2, y2);
            // In the first case, the 20 by 5 drag is moved to x 32 and raised to 150 by 25. In the
            // second, the expected values fit an end point held at x 1696 (1728 less the same 32)
            // and y 2292, with the frame grown to 150 by 25 inside them: 1696 - 150 = 1546 and
            // 2292 - 25 = 2267. In the third, a drag up and to the left gives the same rectangle
            // as one drawn down and to the right.
            Assert.Equal(new Rectangle(x, y, w, h), ((DrawRectangle)area.Document.Items[0]).Rect);
        }

        // ---- job 4: edit a frame and see it drawn with recipient data ----

        [Fact]
        public void Job4_EditAFrameInTheEditorAndSeeItDrawnWithRecipientDataInDesignAndPreview()
        {
            DocumentArea area = AreaWithPage();
            area.Zoom = 0.5;
            DrawRectangle r = AddFrame(area, 100, 200, 600, 120);
            r.SetSelectedState(true);
            using (Dialogs d = new Dialogs()) {
                // Fills the frame editor field by field, through the control names. If OK is
                // disabled, the form is closed with Abort, so the test fails on the values instead
                // of hanging.
                d.OnForm = f => {
                    Find<TextBox>(f, "PreInsertString").Text = "御中 ";
                    Find<ComboBox>(f, "InsertColumn").SelectedIndex = 1;
                    Find<ComboBox>(f, "InsertColumn2").SelectedIndex = 2;
                    Find<TextBox>(f, "PostInsertString").Text = " 様";
                    Find<ComboBox>(f, "TextFont").SelectedIndex = (int)Common.TextFont.G;
                    Find<ComboBox>(f, "cmbFontSizeCalculation").SelectedIndex = (int)Common.FontSizeCalculation.FixedSize;
                    Find<NumericUpDown>(f, "FontSize").Value = 10;
                    Find<ComboBox>(f, "cmbHorizontalAlign").SelectedIndex = (int)Common.HorizontalAlign.Center;
                    Find<ComboBox>(f, "cmbVerticalAlign").SelectedIndex = (int)Common.VerticalAlign.Top;
                    Find<NumericUpDown>(f, "RectLeft").Value = 120;
                    Find<NumericUpDown>(f, "RectTop").Value = 220;
                    Button ok = Find<Button>(f, "btOk");
                    // PerformClick goes through the editor's own OK handler, as a user's click
                    // would.
                    if (ok.Enabled) ok.PerformClick(); else f.DialogResult = DialogResult.Abort;
                };
                area.ActiveTool = new ToolPointer();
                // Screen (100,130) at zoom 0.5 is document (200,260), inside the frame 100..700 by
                // 200..320.
                Mouse(Canvas(area), "DoubleClick", 100, 130);   // document (200,260), inside the frame
                Assert.Empty(d.Seen);
            }
            // Position and size are set separately: the editor moved the frame to 120,220 but kept
            // its 600 by 120 size. Column choices 1 and 2 are stored as the combo indices.
            Assert.Equal(new object[] { "御中 ", 1, 2, " 様", Common.TextFont.G, Common.FontSizeCalculation.FixedSize, 10.0, Common.HorizontalAlign.Center, Common.VerticalAlign.Top, new Rectangle(120, 220, 600, 120), true },
                new object[] { r.preInsertString, r.insertColumn1, r.insertColumn2, r.postInsertString, r.font, r.fontSizeCalculation, r.fontSize, r.horizontalAlign, r.verticalAlign, r.Rect, r.IsValid });
            Assert.True(area.Document.IsDirty);

            // The frame's document rectangle, 120,220,600,120, halved by the zoom.
            Rectangle onScreen = new Rectangle(60, 110, 300, 60);
            Bitmap design = Render(area);
            // In design mode, the frame lays out the column-name placeholder, not the current
            // row's data.
            Assert.Contains("[会社名]", Laid(r));
            Assert.DoesNotContain("山田", Laid(r));
            area.Document.DesignMode = false;
            Bitmap preview = Render(area);
            // In preview, the same frame lays out the text before the column followed by the first
            // row's data.
            Assert.Contains("御中 株式会社サンプル商事", Laid(r));
            Assert.Contains("山田太郎", Laid(r));
            // Blue pixels inside the frame in both pictures show that the frame itself was drawn
            // both times.
            Assert.True(Blue(design, onScreen) > 20 && Blue(preview, onScreen) > 20);
        }

        // ---- job 6: the status of each frame ----

        [Fact]
        public void Job6_ValidateSashikomiReportsEachFramesStatus()
        {
            DocumentArea area = AreaWithPage();
            DrawRectangle empty = AddFrame(area, 100, 100, 300, 60);
            DrawRectangle fits = AddFrame(area, 100, 300, 800, 100);
            DrawRectangle small = AddFrame(area, 100, 600, 150, 25);
            foreach (DrawRectangle r in new[] { fits, small }) {
                // Only fits and small get columns, so empty stays without settings. Both frames
                // use a fixed 20-point font with one field per line.
                r.insertColumn1 = 1;
                r.insertColumn2 = 2;
                r.separator = Common.FieldSeparator.NewLine;
                r.fontSizeCalculation = Common.FontSizeCalculation.FixedSize;
                r.fontSize = 20;
            }
            Render(area).Dispose();
            // Graphics from the area itself, so the fonts are measured as on screen.
            using (Graphics g = area.CreateGraphics()) {
                Dictionary<int, Document.SashikomiStatus> status = area.Document.ValidateSashikomi(g);
                // Keys are item indexes, and AddFrame put the last frame first. So 0 is small (150
                // by 25, too small for two lines at 20 points), 1 is fits, and 2 is empty.
                Assert.Equal(new[] { Document.SashikomiStatus.枠サイズオーバー, Document.SashikomiStatus.エラーなし, Document.SashikomiStatus.設定なし },
                    Enumerable.Range(0, 3).Select(i => status[i]).ToArray());
                // The background, at index 3, gets no entry.
                Assert.Equal(3, status.Count);
            }
        }

        // ---- text layout ----

        [Theory]
        [InlineData(Common.FontSizeCalculation.FitToMaxLengthPerLine)]
        [InlineData(Common.FontSizeCalculation.FitToMaxLengthOfAllDatas)]
        [InlineData(Common.FontSizeCalculation.FitToRect)]
        public void SetSashikomiDetail_TwoLinesInAFrameTooLowForThemShrinkTheFontAndEnd(Common.FontSizeCalculation mode)
        {
            Common.SashikomiDetail detail = new Common.SashikomiDetail { fontSizeCalc = mode, fontSize = 11, vAlign = Common.VerticalAlign.Top };
            string text = "株式会社サンプル商事" + Environment.NewLine + "山田太郎様";
            // Runs on another thread with a 20-second limit, so a layout that never ends fails the
            // test instead of stopping the run. The lambda captures detail, so what
            // SetSashikomiDetail writes through ref is seen by the asserts after Wait.
            Task t = Task.Run(() => {
                using (Bitmap b = new Bitmap(10, 10))
                using (Graphics g = Graphics.FromImage(b))
                    Common.SetSashikomiDetail(g, ref detail, new Rectangle(0, 0, 300, 30), 5, 10, 20, 2, 2, text, text, 0);
            });
            Assert.True(t.Wait(20000), "layout did not end");
            // Two lines fit 30 px only below the 5 pt minimum, and the layout says so.
            Assert.True(detail.tooSmallFont);
            Assert.InRange(detail.fontSize, 0.1, 5);
        }

        // ---- layouts saved and opened, paste, the page list, the background, pictures ----

        [Fact]
        public void SavedLayoutOpensAgainWithItsFramesAlsoWhenThePageFileIsGone()
        {
            DocumentArea area = AreaWithPage();
            DrawRectangle r = AddFrame(area, 100, 200, 600, 120);
            r.preInsertString = "御中 ";
            r.insertColumn1 = 1;
            string file = Path.Combine(dir, "layout.fmf2");
            // The page TIFF is deleted after saving, so loading must cope with a layout whose page
            // file is gone.
            BizDraw.IO.DocumentManager.Save(area.Document, file);
            File.Delete(area.Document.PicturePath);

            DocumentArea other = AreaWithPage();
            string opened = file;
            // Load is given a second editor's document and the path by ref; the asserts show it
            // fills that same document and leaves the path as it was.
            Document doc = BizDraw.IO.DocumentManager.Load(other.Document, ref opened);
            Assert.Equal(file, opened);
            Assert.Same(other.Document, doc);
            DrawRectangle loaded = (DrawRectangle)doc.Items[0];
            // One frame plus the background.
            Assert.Equal(2, doc.Items.Count);
            Assert.Equal(new object[] { new Rectangle(100, 200, 600, 120), "御中 ", 1 }, new object[] { loaded.Rect, loaded.preInsertString, loaded.insertColumn1 });

            // the document the file holds, read back, passes on the selection of its frames
            Document held;
            using (FileStream fs = File.OpenRead(file))
                held = (Document)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(fs);
            List<object> senders = new List<object>();
            held.SelectedObjectChanged += (s, e) => senders.Add(s);
            // The selection event must still reach the document's handlers after deserialisation,
            // with the frame as sender.
            held.Items[0].SetSelectedState(true);
            Assert.Equal(new object[] { held.Items[0] }, senders);
        }

        [Fact]
        public void PastingTwiceAddsTwoNewFramesAndLeavesTheFirstWhereItWent()
        {
            DocumentArea area = AreaWithPage();
            DrawRectangle r = AddFrame(area, 100, 200, 300, 60);
            r.SetSelectedState(true);
            area.Document.CopySelection();
            area.Document.Paste();
            DrawRectangle first = (DrawRectangle)area.Document.Items[0];
            // Each paste of the same copy moves further by 20: 100,200, then 120,220, then
            // 140,240.
            area.Document.Paste();
            Assert.Equal(4, area.Document.Items.Count);
            // Two pastes add two distinct objects rather than the same one twice.
            Assert.Equal(4, area.Document.Items.Distinct().Count());
            // The first pasted frame keeps its place when the second paste lands.
            Assert.Equal(new Rectangle(120, 220, 300, 60), first.Rect);
            Assert.Equal(new Rectangle(140, 240, 300, 60), ((DrawRectangle)area.Document.Items[0]).Rect);
        }

        [Fact]
        public void ReplacingAnImageInThePageListRenumbersThePages()
        {
            DocumentArea area = AreaWithPage();
            string three = Tif("three.tif", h: 200, pages: 3);
            // Assigning through the indexer must rebuild the page numbering: three frames of one
            // file make three pages.
            area.Document.Pictures[0] = new FaxImage(three);
            Assert.Equal(3, area.Document.Pictures.FrameCount);
            // Frame 2 of the file is page 3, and page 2 maps back to this file.
            Assert.Equal(3, area.Document.Pictures.GetPageByFileFrame(three, 2));
            Assert.Equal(three, area.Document.Pictures.GetFileFrameByPage(2).FileName);
        }

        [Fact]
        public void AnEmptyPicturePathRemovesTheBackgroundPicture()
        {
            DocumentArea area = AreaWithPage();
            Assert.NotNull(area.Document.BackGround.Picture);
            area.Document.PicturePath = "";
            Assert.Null(area.Document.BackGround.Picture);
            // The document width follows the background picture, so removing the picture leaves
            // width 0.
            Assert.Equal(0, area.Document.Width);
        }

        [Fact]
        public void PreviewWithAHeaderDrawsARowWhoseSendFlagIsEmpty()
        {
            DocumentArea area = AreaWithPage();
            area.Document.BackGround.Mode = Common.MergeMode.漢字宛名;
            // A row whose send flag is DBNull must still be drawn in preview.
            area.Document.Db.Row["送信フラグ"] = DBNull.Value;
            area.Document.DesignMode = false;
            Render(area).Dispose();
            // The header text is compared with column 5 of the current row as a string.
            Assert.Equal(area.Document.Db.Row[5].ToString(), area.Document.BackGround.HeaderText);
        }

        [Fact]
        public void APictureFileOpenElsewhereForReadingIsLoadedAndDrawn()
        {
            DocumentArea area = AreaWithPage();
            string png = Path.Combine(dir, "logo.png");
            using (Bitmap b = new Bitmap(40, 30)) {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.Red);
                b.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            DrawImage image = new DrawImage(0, 0, 400, 300);
            area.Document.Items.Add(image);
            // The file is held open with FileShare.Read while PicturePath is set, so loading must
            // only need read access.
            using (new FileStream(png, FileMode.Open, FileAccess.Read, FileShare.Read))
                image.PicturePath = png;
            area.Zoom = 1;
            using (Bitmap shown = Render(area))
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(200, 150).ToArgb());
        }

        // ---- rulers and merge templates (finds 5, 36) ----

        [Fact]
        public void Ruler_InInchesDrawsItsMarksAnInchApart()
        {
            using (HRuler ruler = new HRuler { Size = new Size(400, 26), Unit = MeasureUnit.Inch, dpiX = 96 })
            using (Bitmap b = new Bitmap(400, 26)) {
                ruler.DrawToBitmap(b, new Rectangle(0, 0, 400, 26));
                // Margin 20: the half-inch tick at 20 + 48 px, two of them before the 3-inch end.
                foreach (int x in new[] { 68, 164, 260 }) {
                    // y = 26 / 2 + 2 = 15, a row that a tick mark must cross; the pixel there must
                    // be dark.
                    Color c = b.GetPixel(x, 26 / 2 + 2);
                    Assert.True(c.R < 100 && c.G < 100 && c.B < 100, "no tick at x=" + x);
                }
            }
        }

        [Fact]
        public void MakeTextWithTemplate_ExpertPlaceholderForColumnZeroIsEmpty()
        {
            string[] fields = { "株式会社サンプル商事", "山田太郎" };
            // An expert frame's template is its own text, as the preview builds it.
            string template = Common.MakeTemplate("[@1] [@0][@2]様", 0, 0, 0, true, Common.FieldSeparator.Space);
            Assert.Equal("株式会社サンプル商事 山田太郎様", Common.MakeTextWithTemplate(template, fields, false, false, "", Common.FieldSeparator.Space));
            // [@0] names no field and gives an empty string, so only 様 remains.
            Assert.Equal("様", Common.MakeTextWithTemplate("[@0]様", fields, false, false, "", Common.FieldSeparator.Space));
        }
    }
}
