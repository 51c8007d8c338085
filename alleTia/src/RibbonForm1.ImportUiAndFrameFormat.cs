/*
 * Drives the destination tab of the main ribbon form and the formatting commands for merge frames.
 * InitializeUI creates the background loader, the file-list table and the sheet selector, wires
 * the events, then calls ShowLoadedList. ShowLoadedList picks one of four tab states, each encoded
 * by setImportControlsEnabled and btnStart's caption. Added files go through append2FlexGrid into
 * tfTargets and dtTargets, which stay index-aligned with grid rows after the single fixed row.
 * Later regions switch the destination database, edit the exclusion list, open settings or web
 * pages, and restyle, align or distribute the selected DrawRectangle frames through
 * ChangeSelectedFrames.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BizDraw.Core;
using BizDraw.Objects;
using C1.Win.C1Ribbon;

namespace alleTia
{
    public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
    {
        /*************
         * 画面の初期化
         * */

        /// <summary>
        /// 宛先ファイル、読み込み、送信先一覧の部品を用意してイベントを登録する
        /// </summary>
        private void InitializeUI()
        {
            // 宛先データの読み込みは別スレッドで行い、進捗と中止を受け付ける
            bwCleanup = new BackgroundWorker();
            // Progress and cancellation are switched on so the worker can report counts and be
            // asked to stop while btnStart shows its stop caption.
            bwCleanup.WorkerReportsProgress = true;
            bwCleanup.WorkerSupportsCancellation = true;
            bwCleanup.DoWork += new DoWorkEventHandler(bwCleanup_DoWork);
            bwCleanup.ProgressChanged += new ProgressChangedEventHandler(bwCleanup_ProgressChanged);
            bwCleanup.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwCleanup_RunWorkerCompleted);

            // エラー件数は読み込み可能件数を超えないので、そこに達したら件数による中止とみなす
            MAX_ERROR = common.DataRowMax();

            // One tooltip is shared by the mouse-move handlers; db_MouseMoveTooltip changes its
            // text only when the text differs.
            _ttip = new ToolTip();

            // 列選択コンボボックス：通常の FAX、ヘッダー文字１～３、差し込みありの FAX
            cmbArray = new ComboBox[] { cmbFAX2, cmbAtena1, cmbAtena2, cmbAtena3, cmbFAX };

            // 重複の扱いは、宛先データベースの既定（dupe_condition=1）と同じ「FAX番号重複データを除外」から始める
            cmbDupeCondition.SelectedIndex = (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす;

            // 宛先ファイル一覧：種類のアイコンと（短くした）ファイル名
            tfTargets = new TargetFiles();
            // Row i of dtTargets describes tfTargets item i. Every add and remove below touches
            // both, so that grid row minus one always indexes tfTargets.
            dtTargets = new DataTable("TargetFiles");
            dtTargets.Columns.Add("FileType", typeof(Image)).Caption = "種類";
            dtTargets.Columns.Add("FilePath", typeof(string)).Caption = "ファイル";
            c1fgFiles.DataSource = dtTargets;
            // Without AllowDrop the grid never raises DragEnter or DragDrop, so the drop handlers
            // below would stay silent.
            c1fgFiles.AllowDrop = true;

            // Excelファイルのシートの選択
            cmbSheet = new ComboBox();
            // DropDownList prevents free typing, so SelectedIndex is always a real sheet or -1.
            cmbSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSheet.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Starts 80 pixels left of btnResetFile and is 80 pixels wider, so its right edge
            // lines up with the button's. It sits 2 pixels below the button, and the top-right
            // anchor keeps it there when the panel resizes.
            cmbSheet.SetBounds(btnResetFile.Left - 80, btnResetFile.Bottom + 2, btnResetFile.Width + 80, 20);
            cmbSheet.Visible = false;
            cmbSheet.SelectedIndexChanged += new EventHandler(cmbSheet_SelectedIndexChanged);
            panelList.Controls.Add(cmbSheet);
            // Added last and brought to the front so it is not hidden by controls already in
            // panelList.
            cmbSheet.BringToFront();

            btnStart.Click += new EventHandler(btnStart_Click);
            btnAppendFile.Click += new EventHandler(btnAppendFile_Click);
            btnRemoveFile.Click += new EventHandler(btnRemoveFile_Click);
            c1fgFiles.RowColChange += c1fgFiles_RowColChange;
            c1fgFiles.MouseMove += new MouseEventHandler(fg_MouseMoveTooltip);
            c1fgFiles.DragEnter += new DragEventHandler(c1fgFiles_DragEnter);
            c1fgFiles.DragDrop += new DragEventHandler(c1fgFiles_DragDrop);
            c1fgPreview.MouseMove += new MouseEventHandler(c1fgPreview_MouseMove);

            // 送信先一覧
            tabAtesaki.SelectedIndexChanged += new EventHandler(tabAtesaki_SelectedIndexChanged);
            cmbDisplayResult.SelectedIndexChanged += new EventHandler(cmbDisplayResult_SelectedIndexChanged);
            chkNoFaxNoDisplay.CheckedChanged += new EventHandler(chkNoFaxNoDisplay_CheckedChanged);
            c1dbResult.DataSourceChanged += c1dbResult_DataSourceChanged;
            c1dbResult.BeforeColEdit += c1dbResult_BeforeColEdit;
            c1dbResult.AfterColEdit += c1dbResult_AfterColEdit;
            c1dbResult.BeforeDelete += c1dbResult_BeforeDelete;
            c1dbResult.AfterDelete += c1dbResult_AfterDelete;
            c1dbResult.FetchRowStyle += c1dbResult_FetchRowStyle;
            c1dbResult.MouseMove += c1dbResult_MouseMove;
            c1dbResult.AfterSort += c1dbResult_AfterSort;
            c1dbResult.AfterFilter += c1dbResult_AfterFilter;
            c1dbResult.RowColChange += c1dbResult_RowColChange;

            resetColumnSelectCombobox();
            setPreviewDataSource();

            // 前回の宛先データベースに読み込み済みのデータがあれば、一覧を表示する
            ShowLoadedList();
        }

        /// <summary>
        /// 宛先データベースの内容に合わせて宛先タブの状態を決める
        /// </summary>
        private void ShowLoadedList()
        {
            // A database that already holds data takes precedence over any pending file list.
            if (IsDbReady())
            {
                madeListForm();
                SetUIAfterImportData(false);
            }
            else
            {
                // With no loaded data, queued files put the tab in the waiting-to-load state;
                // otherwise nothing can be loaded yet.
                if (0 < tfTargets.Count)
                {
                    droppedFileForm();
                }
                else
                {
                    startupForm();
                }
            }
            panelGuide.Refresh();
        }

        /// <summary>
        /// フォントサイズの選択肢を設定する
        /// </summary>
        private void setFontSizeComboBox()
        {
            // Includes 10.5, which is why the sizes are doubles rather than ints.
            double[] sizes = { 8, 9, 10, 10.5, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

            FontSizeComboBox.Items.Clear();
            // The format "###.0" always keeps one decimal, so 8 shows as "8.0" and 10.5 as "10.5".
            // The texts must match what UpdateAlignmentUI writes so the current size is found in
            // the list.
            foreach (double size in sizes)
            {
                // 選択枠の表示（UpdateAlignmentUI）と同じ書式にする
                FontSizeComboBox.Items.Add(size.ToString("###.0"));
            }
        }

        /// <summary>
        /// ステータスバーのページメニューとファックス画像メニューを作り直す
        /// </summary>
        private void ResetPageMenu()
        {
            RibbonButton button;

            // Both menus are cleared before being rebuilt, so repeated calls never duplicate
            // items. Pages run from 1 to FrameCount, the frame total over all pictures.
            ribbonMenuPage.Items.Clear();
            for (int i = 1; i <= documentArea1.Document.Pictures.FrameCount; i++)
            {
                button = new RibbonButton();
                button.Text = i.ToString();
                button.Click += new EventHandler(ribbonMenu_Page_Button_Click);
                ribbonMenuPage.Items.Add(button);
            }

            ribbonMenuFaxImage.Items.Clear();
            // One entry per picture, labelled with its file name.
            foreach (FaxImage picture in documentArea1.Document.Pictures)
            {
                button = new RibbonButton();
                button.Text = picture.Filename;
                button.Click += new EventHandler(ribbonMenu_FaxImage_Button_Click);
                ribbonMenuFaxImage.Items.Add(button);
            }

            // ページ数が変わっても表示中のページはそのままなので、総ページ数だけ書き直す
            ribbonMenuPage.Text = string.Format("ページ：{0}/{1}"
                , documentArea1.Document.Pictures.GetPageByFileFrame(documentArea1.Document.PicturePath, documentArea1.Document.BackGround.SelectedFrame)
                , documentArea1.Document.Pictures.FrameCount);
        }

        /// <summary>
        /// 宛先パネルが最小幅より狭くならないように分割位置を決める
        /// </summary>
        private void SetSplitContainer()
        {
            // This distance leaves exactly tabAtesaki's minimum width for the second panel. For
            // example, width 1000, splitter 4 and minimum 400 give 596.
            int distance = splitContainer1.Width - splitContainer1.SplitterWidth - tabAtesaki.MinimumSize.Width;

            // Only moves the splitter left, and only if the first panel still meets its own
            // minimum. Otherwise the current position is kept even though the tab is then narrower
            // than its minimum.
            if (distance < splitContainer1.SplitterDistance && splitContainer1.Panel1MinSize <= distance)
            {
                splitContainer1.SplitterDistance = distance;
            }
            // Zoom is recomputed because the picture area may have changed size.
            ResetZoom();
        }

        /// <summary>
        /// ステータスバーに表示する画像ファイルのパスを maxLen 文字以内にする
        /// 例：長いフォルダ名は "C:\Users\...\fax.tif" のように途中を省く
        /// </summary>
        private string MakeImagePathString(int maxLen)
        {
            // A null picture path is treated as empty, which fits any maxLen and is returned as
            // is.
            string path = documentArea1.Document.BackGround.PicturePath ?? "";
            string name = Path.GetFileName(path);

            if (path.Length <= maxLen)
            {
                return path;
            }
            // The 4 is the length of the three dots and backslash. For maxLen 20 and a 7-character
            // name, the first 9 path characters are kept, giving exactly 20. Otherwise only the
            // last maxLen-3 characters of the name follow the dots, so maxLen below 3 yields just
            // the dots.
            if (name.Length + 4 < maxLen)
            {
                return path.Substring(0, maxLen - name.Length - 4) + "...\\" + name;
            }
            // ファイル名だけでも長すぎるときは末尾を残す
            return "..." + name.Substring(name.Length - Math.Max(0, maxLen - 3));
        }

        /// <summary>
        /// 送信日時の指定欄を使用可否にする
        /// </summary>
        private void SetSendFaxOptionsEnabled(bool flag)
        {
            // The two toggles follow flag alone. The month, day, hour and range label also need
            // the send-date toggle to be pressed.
            ribbonToolBarSendDate.Enabled = flag;
            ribbonToggleSendNow.Enabled = flag;
            ribbonToggleSendDate.Enabled = flag;
            ribbonComboBoxMonth.Enabled = flag && ribbonToggleSendDate.Pressed;
            ribbonComboBoxDate.Enabled = flag && ribbonToggleSendDate.Pressed;
            ribbonComboBoxHour.Enabled = flag && ribbonToggleSendDate.Pressed;
            labelSendMinMax.Enabled = flag && ribbonToggleSendDate.Pressed;
        }

        #region カーソル

        private void SetMouseCursorWait()
        {
            // ResetMouseCursor の前に一度だけ呼ぶ（二度呼ぶと砂時計を戻す先として覚えてしまう）
            MyCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        private void ResetMouseCursor()
        {
            // Restores whatever SetMouseCursorWait saved. Callers pair the two in try/finally so
            // an exception cannot leave the wait cursor showing.
            Cursor.Current = MyCursor;
        }

        #endregion

        /// <summary>
        /// 背景（BizDraw）の描画モードを宛先の設定に合わせる
        /// 差し込みありは枠の差し込み、通常でヘッダー文字があれば漢字宛名、それ以外はヘッダーなし
        /// </summary>
        private void UpdateBackGround()
        {
            bool hasHeader;
            Common.MergeMode mode;

            // May be called from the loader thread. Invoke reruns the method on the UI thread, and
            // the early return keeps the worker thread away from the controls.
            if (InvokeRequired)
            {
                Invoke(new UpdateBackGroundDelegate(UpdateBackGround));
                return;
            }

            // 読み込み済みならその列、まだなら選択中のヘッダー文字の列で判断する
            if (IsDbReady())
            {
                // After loading, any column in the imported table counts as header text; before
                // loading, a header column chosen in cmbAtena1 does.
                hasHeader = 0 < documentArea1.Document.Db.Import.CurrentTable.Columns.Count;
            }
            else
            {
                hasHeader = 0 < GetSelectedIndex(cmbAtena1);
            }

            // Merge mode wins over the header test.
            if (!IsNormal)
            {
                mode = Common.MergeMode.差し込み;
            }
            else if (hasHeader)
            {
                mode = Common.MergeMode.漢字宛名;
            }
            else
            {
                mode = Common.MergeMode.なし;
            }
            // 描画モードを変えると背景の画像を作り直すので、変わったときだけ設定する
            if (documentArea1.Document.BackGround.Mode != mode)
            {
                documentArea1.Document.BackGround.Mode = mode;
            }
            // The panel is repainted even when the mode is unchanged.
            documentArea1.Panel.Refresh();
        }

        #region 宛先タブの状態

        /// <summary>
        /// 宛先ファイルの一覧、列の割り当て、読み込み条件の使用可否をまとめて設定する
        /// </summary>
        private void setImportControlsEnabled(bool canEditFiles, bool canEditSettings)
        {
            // Remove and reset additionally need at least one file in tfTargets.
            c1fgFiles.Enabled = canEditFiles;
            btnAppendFile.Enabled = canEditFiles;
            btnRemoveFile.Enabled = canEditFiles && 0 < tfTargets.Count;
            btnResetFile.Enabled = canEditFiles && 0 < tfTargets.Count;
            cmbSheet.Enabled = canEditFiles;

            // Settings are separate from files so startupForm can allow adding files while the
            // conditions stay locked until a file exists.
            tabSashikomi.Enabled = canEditSettings;
            cmbDupeCondition.Enabled = canEditSettings;
            chkUseExclusive.Enabled = canEditSettings;
            chkAllow0x0.Enabled = canEditSettings;
            btnAdvanceConditions.Enabled = canEditSettings;
        }

        /// <summary>宛先ファイルがまだ無い状態</summary>
        private void startupForm()
        {
            setImportControlsEnabled(true, false);
            btnStart.Text = "読み込み(&L)";
            // Disabled because there is no file to load yet.
            btnStart.Enabled = false;
        }

        /// <summary>宛先ファイルを追加し、まだ読み込んでいない状態</summary>
        private void droppedFileForm()
        {
            setImportControlsEnabled(true, true);
            btnStart.Text = "読み込み(&L)";
            // SetStartButtonEnabled acts only when the caption is the load caption, so the caption
            // must be set first.
            SetStartButtonEnabled();
        }

        /// <summary>宛先リストを作った状態（やり直しで元に戻る）</summary>
        private void madeListForm()
        {
            setImportControlsEnabled(false, false);
            btnStart.Text = "やり直し(&R)";
            // Always enabled, so the loaded list can be reset.
            btnStart.Enabled = true;
        }

        /// <summary>読み込み中の状態（中止だけ受け付ける）</summary>
        private void disableForm()
        {
            setImportControlsEnabled(false, false);
            btnStart.Text = "中止(&S)";
            // Always enabled, so the running load can be stopped.
            btnStart.Enabled = true;
        }

        /// <summary>
        /// 表示中のタブのファックス番号の列が選ばれていれば読み込みを許す
        /// </summary>
        private void SetStartButtonEnabled()
        {
            // 画面の準備（InitializeUI）の前にタブが切り替わったときは何もしない
            if (tfTargets != null && btnStart.Text == "読み込み(&L)")
            {
                // Uses the FAX column combo of the visible tab: cmbFAX2 on the normal tab (index
                // 0) and cmbFAX on the merge tab. Combo index 0 is the empty choice, so a real
                // column needs index 1 or more.
                btnStart.Enabled = 0 < tfTargets.Count && 0 < (tabSashikomi.SelectedIndex == 0 ? cmbFAX2 : cmbFAX).SelectedIndex;
            }
        }

        #endregion

        #region 宛先ファイルの一覧

        /// <summary>
        /// 宛先ファイルを選んで一覧に追加する（宛先データベースを選んだときはそれに切り替える）
        /// </summary>
        private void appendFile()
        {
            // Non-database files are collected and added in one batch, so the wait cursor and any
            // failure message appear once.
            List<string> files = new List<string>();
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.InitialDirectory = Properties.Settings.Default.PrevAtesakiFolder;
            ofd.FileName = "";
            // Two filters: ordinary destination files, and the .bfs destination database named
            // with TITLE.
            ofd.Filter = string.Format("宛先ファイル(*.xls;*.xlsx;*.csv;*.txt;*.vat)|*.xls;*.xlsx;*.csv;*.txt;*.vat|{0}用宛先データベース(*.bfs)|*.bfs", TITLE);
            ofd.FilterIndex = 0;
            ofd.Title = "宛先ファイルを指定してください";
            ofd.Multiselect = true;
            ofd.RestoreDirectory = false;
            ofd.CheckFileExists = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Only the folder of the first selected file is remembered for the next dialog.
                Properties.Settings.Default.PrevAtesakiFolder = Path.GetDirectoryName(ofd.FileName);
                foreach (string file in ofd.FileNames)
                {
                    // A .bfs file is opened as a database through LoadRecentDocument instead of
                    // being listed; the extension test ignores case.
                    if (Path.GetExtension(file).ToLower() == ".bfs")
                    {
                        LoadRecentDocument(file);
                    }
                    else
                    {
                        files.Add(file);
                    }
                }
                if (0 < files.Count)
                {
                    // Skipped when only .bfs files were chosen, so the list and tab state stay as
                    // they were.
                    append2FlexGrid(ref c1fgFiles, files.ToArray());
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// ファイルを読み込み対象に加え、一覧の行を追加して最後のファイルを選択する
        /// </summary>
        private void append2FlexGrid(ref C1.Win.C1FlexGrid.C1FlexGrid grid, string[] files)
        {
            List<string> failed = new List<string>();

            // The cursor is restored in finally, so a throwing Add cannot leave the wait cursor
            // set.
            SetMouseCursorWait();
            try
            {
                foreach (string file in files)
                {
                    // 読めないファイル（形式違い、使用中など）は -1
                    if (tfTargets.Add(file) < 0)
                    {
                        failed.Add(Path.GetFileName(file));
                        continue;
                    }
                    // The file just added is the last item, so its Type picks the icon; the grid
                    // shows the shortened name.
                    dtTargets.Rows.Add(new object[] { getFileTypeIcon(tfTargets.Item(tfTargets.Count - 1).Type), shortenFilename(file) });
                }
            }
            finally
            {
                ResetMouseCursor();
            }

            if (0 < failed.Count)
            {
                // Failed file names are listed one per line after the explanation, and the files
                // that did load remain in the list.
                MessageBox.Show(this, string.Format("次のファイルを読み込めませんでした。{0}Excel／CSVファイルか、ほかのアプリケーションで開いていないかご確認ください。{0}{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, failed.ToArray())), TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (0 < tfTargets.Count)
            {
                // 固定行が１行あるので、最後のファイルはファイル数と同じ行
                grid.Row = tfTargets.Count;
                // Runs even if every new file failed, so the last file in the list becomes current
                // and the tab returns to the waiting-to-load state.
                selectTargetFile();
                droppedFileForm();
            }
        }

        /// <summary>
        /// Unknown types, including text files, get the text icon; every call makes a new bitmap.
        /// </summary>
        private static Image getFileTypeIcon(string type)
        {
            switch (type)
            {
                case "Excel":
                    return Properties.Resources.ex.ToBitmap();
                case "Access":
                    return Properties.Resources.ac.ToBitmap();
                default:
                    return Properties.Resources.text.ToBitmap();
            }
        }

        /// <summary>
        /// 選択中のファイルのプレビュー、シートの選択肢、列の選択肢を作り直す
        /// </summary>
        private void selectTargetFile()
        {
            // Row 0 is the fixed header row, so grid row r maps to tfTargets item r-1 and row 0
            // means no file.
            TargetFile target = (0 < c1fgFiles.Row) ? tfTargets.Item(c1fgFiles.Row - 1) : null;

            // 複数シートのExcelファイルだけシートを選べる
            cmbSheet.SelectedIndexChanged -= new EventHandler(cmbSheet_SelectedIndexChanged);
            // The handler is detached during the refill so that clearing and restoring
            // SelectedIndex neither write a sheet index back nor rebuild the preview twice.
            cmbSheet.Items.Clear();
            // Hidden when nothing is selected and for files with one sheet.
            cmbSheet.Visible = target != null && 1 < target.Sheets().Count;
            if (cmbSheet.Visible)
            {
                foreach (Sheet sheet in target.Sheets())
                {
                    cmbSheet.Items.Add(sheet.Name);
                }
                // Restores the sheet previously chosen for this file.
                cmbSheet.SelectedIndex = target.TargetSheetIndex;
            }
            cmbSheet.SelectedIndexChanged += new EventHandler(cmbSheet_SelectedIndexChanged);

            setPreviewDataSource();
            resetColumnSelectCombobox();
        }

        private void cmbSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the -1 that clearing produces, and the case of no selected file.
            if (0 < c1fgFiles.Row && -1 < cmbSheet.SelectedIndex)
            {
                // The choice is stored on the file object, where getMinColumns and
                // SetErrorHeaderLength read it later.
                tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex = cmbSheet.SelectedIndex;
                setPreviewDataSource();
                resetColumnSelectCombobox();
            }
        }

        private void c1fgFiles_RowColChange(object sender, EventArgs e)
        {
            selectTargetFile();
        }

        private void c1fgFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are accepted only while btnAppendFile is enabled, so the locked tab states
            // also block dragging.
            e.Effect = (btnAppendFile.Enabled && e.Data.GetDataPresent(DataFormats.FileDrop)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void c1fgFiles_DragDrop(object sender, DragEventArgs e)
        {
            if (btnAppendFile.Enabled && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // FileDrop data is a string array of full paths.
                append2FlexGrid(ref c1fgFiles, (string[])e.Data.GetData(DataFormats.FileDrop));
            }
        }

        private void btnAppendFile_Click(object sender, EventArgs e)
        {
            appendFile();
        }

        /// <summary>選択中のファイルを一覧から外す</summary>
        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            // Grid row minus the fixed row; the header row or any out-of-range row does nothing.
            int index = c1fgFiles.Row - 1;

            if (index < 0 || tfTargets.Count <= index)
            {
                return;
            }
            // Both lists lose the same index so they stay aligned.
            tfTargets.Remove(index);
            dtTargets.Rows.RemoveAt(index);
            afterFilesRemoved();
        }

        /// <summary>すべてのファイルを一覧から外す</summary>
        private void btnResetFile_Click(object sender, EventArgs e)
        {
            // Only OK continues; Cancel or closing the box leaves the list unchanged.
            if (MessageBox.Show(this, "宛先ファイルをすべて一覧から外します。", TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            // Both lists are emptied together, keeping their alignment.
            tfTargets.Clear();
            dtTargets.Rows.Clear();
            afterFilesRemoved();
        }

        private void afterFilesRemoved()
        {
            // Re-reads the current row, which is 0 once the list is empty, so the preview and
            // column lists are rebuilt for whatever remains.
            selectTargetFile();
            if (0 < tfTargets.Count)
            {
                droppedFileForm();
            }
            else
            {
                startupForm();
            }
        }

        /// <summary>
        /// すべてのファイルのシートのうち、見出しの数が最も少ないものの列数
        /// </summary>
        private int getMinColumns()
        {
            // Starts at int.MaxValue so any sheet lowers it; for sheets with 5, 3 and 7 headers
            // the result is 3. With no files it stays unchanged and 0 is returned.
            int min = int.MaxValue;

            for (int i = 0; i < tfTargets.Count; i++)
            {
                min = Math.Min(min, tfTargets.Item(i).Sheets(tfTargets.Item(i).TargetSheetIndex).Headers.Count);
            }
            return (min == int.MaxValue) ? 0 : min;
        }

        /// <summary>
        /// プレビューのファックス番号の列を、ファックス番号のコンボボックスと同じ色にする（-1 で解除）
        /// </summary>
        private void changeColStyle(int col)
        {
            // The combo's SelectedIndex is used directly as a grid column index. Any value below
            // Cols.Fixed, including -1, colours nothing and resets every data column.
            for (int i = c1fgPreview.Cols.Fixed; i < c1fgPreview.Cols.Count; i++)
            {
                c1fgPreview.Cols[i].StyleNew.BackColor = (i == col) ? cmbFAX2.BackColor : SystemColors.Window;
            }
        }

        /// <summary>
        /// マウスの下のセルの文字が列に収まっていなければ、ツールチップで全体を表示する
        /// </summary>
        private void db_MouseMoveTooltip(object sender, MouseEventArgs e)
        {
            string txt = null;

            // Only while no mouse button is held, so dragging or selecting clears the tip.
            if (e.Button == MouseButtons.None)
            {
                C1.Win.C1TrueDBGrid.C1TrueDBGrid db = sender as C1.Win.C1TrueDBGrid.C1TrueDBGrid;

                // A position outside the cells gives -1, which leaves txt null and removes the
                // tip.
                int r = db.RowContaining(e.Y);
                int c = db.ColContaining(e.X);

                if (-1 < r && -1 < c)
                {
                    txt = db.Columns[c].CellText(r);
                    using (Graphics g = db.CreateGraphics())
                    {
                        // Text narrower than its column in the first split needs no tip.
                        if (g.MeasureString(txt, db.Font).Width < db.Splits[0, 0].DisplayColumns[c].Width)
                        {
                            txt = null;
                        }
                    }
                }
            }

            // Setting the tip only on change avoids resetting it on every mouse move.
            if (_ttip.GetToolTip((Control)sender) != txt)
            {
                _ttip.SetToolTip((Control)sender, txt);
            }
        }

        #endregion

        #region 列の割り当て（通常）

        /// <summary>
        /// 選ばれている列の番号（1から）。「なし」と使えないコンボボックスは 0
        /// </summary>
        private int GetSelectedIndex(ComboBox cmb)
        {
            // A disabled combo counts as empty even if it still has a selection. For example,
            // cmbAtena2 at index 3 but disabled returns 0.
            return (cmb.Enabled && 0 < cmb.SelectedIndex) ? cmb.SelectedIndex : 0;
        }

        /// <summary>ヘッダー文字が空欄の場合も記載するか</summary>
        private bool GetForceInsertChar()
        {
            return chkForceInsertChar.Enabled && chkForceInsertChar.Checked;
        }

        /// <summary>
        /// 別のファイルに読み込み直すまで選択を覚えておく
        /// </summary>
        private void rememberSelectedIndex(ComboBox cmb)
        {
            // The slot in aPrevSelectedIndex follows the order of cmbArray; combos outside the
            // array and the -1 of a cleared combo are ignored.
            int i = Array.IndexOf(cmbArray, cmb);
            if (-1 < i && -1 < cmb.SelectedIndex)
            {
                aPrevSelectedIndex[i] = cmb.SelectedIndex;
            }
        }

        /// <summary>
        /// ヘッダー文字１を選んだときだけ２以降と書式の指定を使えるようにする
        /// </summary>
        private void SetAtenaControlsEnabled()
        {
            bool hasHeader = 0 < GetSelectedIndex(cmbAtena1);

            cmbAtena2.Enabled = hasHeader;
            // Each header level needs the one before it. GetSelectedIndex returns 0 for a disabled
            // cmbAtena2, so disabling it also disables cmbAtena3.
            cmbAtena3.Enabled = 0 < GetSelectedIndex(cmbAtena2);
            // Spacing, suffix, alignment and the force option matter only when header text exists.
            chkInsertSpace.Enabled = hasHeader;
            tbPostfix.Enabled = hasHeader;
            chkAlignRight.Enabled = hasHeader;
            chkForceInsertChar.Enabled = hasHeader;
        }

        /// <summary>
        /// プレビューの行からヘッダー文字を作り、最長（半角64文字）を超えるものがあれば知らせる
        /// </summary>
        private void SetErrorHeaderLength()
        {
            bool over = false;
            // The selections are 1-based, with 0 meaning the level is unused.
            int[] cols = { GetSelectedIndex(cmbAtena1), GetSelectedIndex(cmbAtena2), GetSelectedIndex(cmbAtena3) };

            // Without a first header column or a selected file, nothing is checked and the warning
            // stays hidden.
            if (0 < cols[0] && 0 < c1fgFiles.Row)
            {
                // Only the sample rows of the chosen sheet of the current file are checked, not
                // the full data.
                DataTable sample = tfTargets.Item(c1fgFiles.Row - 1).Sheets(tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex).Sample;
                // Stops at the first row that is too long.
                for (int r = 0; sample != null && r < sample.Rows.Count && !over; r++)
                {
                    // With right alignment, every header starts with the □ character before the
                    // cells.
                    StringBuilder header = new StringBuilder(chkAlignRight.Checked ? "□" : "");
                    foreach (int col in cols)
                    {
                        if (0 < col && col <= sample.Columns.Count)
                        {
                            // Half-width and full-width spaces are trimmed from each cell, and
                            // col-1 turns the 1-based choice into a table column index.
                            header.Append(sample.Rows[r][col - 1].ToString().Trim(' ').Trim('　'));
                            header.Append(chkInsertSpace.Checked ? " " : "");
                        }
                    }
                    // The trailing half-width space is dropped before the suffix. For example,
                    // cells "山田" and "太郎" with spacing and suffix "様" give "山田 太郎様".
                    string text = header.ToString().TrimEnd(' ') + tbPostfix.Text;
                    // The length rule is in getErrorReasonValueString; only its 差込文字数超過 bit is
                    // tested here.
                    over = (common.getErrorReasonValueString(ref text, true) & AtesakiDb.STATUS.差込文字数超過) != 0;
                }
            }
            lbError漢字宛名.Visible = over;
        }

        private void cmbFAX2_SelectedIndexChanged(object sender, EventArgs e)
        {
            rememberSelectedIndex(cmbFAX2);
            changeColStyle(cmbFAX2.SelectedIndex);
            // Header columns need a FAX column. Choosing the empty entry disables cmbAtena1, whose
            // EnabledChanged handler then disables the later levels.
            cmbAtena1.Enabled = 0 < cmbFAX2.SelectedIndex;
            SetStartButtonEnabled();
        }

        private void cmbAtena1_SelectedIndexChanged(object sender, EventArgs e)
        {
            rememberSelectedIndex(cmbAtena1);
            SetAtenaControlsEnabled();
            SetErrorHeaderLength();
            // Only the first header column changes the background mode, because UpdateBackGround
            // tests cmbAtena1 alone.
            UpdateBackGround();
        }

        private void cmbAtena1_EnabledChanged(object sender, EventArgs e)
        {
            SetAtenaControlsEnabled();
        }

        private void cmbAtena2_SelectedIndexChanged(object sender, EventArgs e)
        {
            rememberSelectedIndex(cmbAtena2);
            SetAtenaControlsEnabled();
            SetErrorHeaderLength();
        }

        private void cmbAtena2_EnabledChanged(object sender, EventArgs e)
        {
            SetAtenaControlsEnabled();
        }

        private void cmbAtena3_SelectedIndexChanged(object sender, EventArgs e)
        {
            rememberSelectedIndex(cmbAtena3);
            SetErrorHeaderLength();
        }

        private void chkInsertSpace_CheckedChanged(object sender, EventArgs e)
        {
            SetErrorHeaderLength();
        }

        private void chkAlignRight_CheckedChanged(object sender, EventArgs e)
        {
            SetErrorHeaderLength();
        }

        private void chkForceInsertChar_CheckedChanged(object sender, EventArgs e)
        {
            SetErrorHeaderLength();
        }

        /// <summary>
        /// 日付発番の指定は通常と差し込みありの２つのタブで共通（送信オプションは chkAddDateHeader を読む）
        /// </summary>
        private void chkAddDateHeader_CheckedChanged(object sender, EventArgs e)
        {
            // The equality test stops the two handlers from setting each other endlessly; the
            // other box fires once and then finds the values equal.
            if (chkAddDateHeader_Sashikomi.Checked != chkAddDateHeader.Checked)
            {
                chkAddDateHeader_Sashikomi.Checked = chkAddDateHeader.Checked;
            }
        }

        private void chkAddDateHeader_Sashikomi_CheckedChanged(object sender, EventArgs e)
        {
            if (chkAddDateHeader.Checked != chkAddDateHeader_Sashikomi.Checked)
            {
                chkAddDateHeader.Checked = chkAddDateHeader_Sashikomi.Checked;
            }
        }

        /// <summary>
        /// 通常／差し込みありのタブは、リボンの「差し込みあり」と同じ状態にする
        /// </summary>
        private void tabSashikomi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Tab index 1 is the merge tab.
            bool useSashikomi = tabSashikomi.SelectedIndex == 1;

            if (ribbonCheckBoxUseSashikomi.Checked != useSashikomi)
            {
                // The ribbon box's own handler does the checks. While that box is disabled, the
                // tab is forced back to match IsNormal, which re-enters this handler once.
                if (ribbonCheckBoxUseSashikomi.Enabled)
                {
                    // 画像の確認などはリボンのチェックボックスの処理で行う
                    ribbonCheckBoxUseSashikomi.Checked = useSashikomi;
                }
                else
                {
                    // 読み込み済みの間は切り替えられない
                    tabSashikomi.SelectedIndex = IsNormal ? 0 : 1;
                    return;
                }
            }
            // Recolours the preview by the FAX column of the tab now shown.
            changeColStyle((tabSashikomi.SelectedIndex == 0 ? cmbFAX2 : cmbFAX).SelectedIndex);
            SetStartButtonEnabled();
            UpdateBackGround();
        }

        #endregion

        #region 列の割り当て（差し込みあり）

        private void cmbFAX_SelectedIndexChanged(object sender, EventArgs e)
        {
            rememberSelectedIndex(cmbFAX);
            changeColStyle(cmbFAX.SelectedIndex);
            // The merge column grid becomes usable only after a FAX column is chosen.
            dgvImportColums.Enabled = 0 < cmbFAX.SelectedIndex;
            SetStartButtonEnabled();
        }

        /// <summary>
        /// 差し込み項目の列幅：番号と自動割り当ては固定、差し込む項目は残りの幅
        /// </summary>
        private void ResetImportColumnsColumnsWidth()
        {
            int width = dgvImportColums.ClientSize.Width - (dgvImportColums.RowHeadersVisible ? dgvImportColums.RowHeadersWidth : 0) - 2;

            // With fewer than three columns the grid is not built yet, so there is nothing to
            // size.
            if (dgvImportColums.Columns.Count < 3)
            {
                return;
            }
            // 縦スクロールバーが出ている分を除く
            if (dgvImportColums.DisplayedRowCount(false) < dgvImportColums.RowCount)
            {
                // DisplayedRowCount(false) counts only fully visible rows; fewer than RowCount
                // means a vertical scroll bar is taking width.
                width -= SystemInformation.VerticalScrollBarWidth;
            }
            dgvImportColums.Columns[0].Width = 40;
            dgvImportColums.Columns[2].Width = 140;
            // Columns 0 and 2 take 40 and 140 pixels, so column 1 gets the rest minus 180, never
            // below its MinimumWidth. For example, a 400-pixel client area without row headers or
            // scroll bar gives 400-2-180 = 218.
            dgvImportColums.Columns[1].Width = Math.Max(dgvImportColums.Columns[1].MinimumWidth, width - 180);
        }

        /// <summary>
        /// 追加した行の初期値：番号、前の行の次の列、手動で割り当てる行（２値のチェック）
        /// </summary>
        private void SetDefaultColumnValues(DataGridViewRow row, int index)
        {
            int prev = 0;

            // The previous row counts only if it has a column value.
            if (0 < index && dgvImportColums.Rows[index - 1].Cells[1].Value != null)
            {
                // 追加を確定した行は、ここで初めて表の行になる
                setColumnValue(dgvImportColums.Rows[index - 1]);
                // Parsed from text because the cell may hold an int or its string form.
                prev = int.Parse(dgvImportColums.Rows[index - 1].Cells[1].Value.ToString());
            }
            // Row numbers shown to the user start at 1.
            row.Cells[0].Value = index + 1;
            // Proposes the column after the previous row's column if that column exists in
            // dataColumnTable, otherwise 0. With 6 table rows, a previous 4 gives 5 and a previous
            // 5 gives 0.
            row.Cells[1].Value = (0 < prev && prev + 1 < dataColumnTable.Rows.Count) ? prev + 1 : 0;
            ((DataGridViewCheckBoxCell)row.Cells[2]).ThreeState = false;
            // Manual rows are two-state and start unticked; the automatic rows made by
            // setAutoColumns are three-state.
            row.Cells[2].Value = false;
        }

        /// <summary>
        /// Mono の DataGridViewComboBoxCell は選んだ項目の表示の文字を値にするので、項目の値（列の番号）に直す
        /// </summary>
        private void setColumnValue(DataGridViewRow row)
        {
            foreach (DataRow column in dataColumnTable.Rows)
            {
                // Matches the display text in column 0 of dataColumnTable and stores that row's
                // column 1 value. Int values and unmatched text are left as they are.
                if (row.Cells[1].Value is string && column[0].ToString() == (string)row.Cells[1].Value)
                {
                    row.Cells[1].Value = column[1];
                }
            }
        }

        /// <summary>
        /// Mono の DataGridViewComboBoxCell は値（列の番号）をそのまま表示するので、項目の表示の文字（列の名前）にする
        /// </summary>
        private void dgvImportColums_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only column 1 holding an int is translated; anything else keeps the default
            // formatting.
            if (e.ColumnIndex != 1 || !(e.Value is int))
            {
                return;
            }
            foreach (DataRow column in dataColumnTable.Rows)
            {
                if ((int)column[1] == (int)e.Value)
                {
                    e.Value = column[0];
                    e.FormattingApplied = true;
                    // The first matching table row wins.
                    break;
                }
            }
        }

        /// <summary>
        /// 差し込む項目のドロップダウンで選んだら、すぐに確定させる
        /// </summary>
        private void SetComboBoxEventHandler(DataGridView dgv, DataGridViewComboBoxEditingControl combo, bool flag)
        {
            // Null when the editing control is not a combo box, for example in the number or check
            // column.
            if (combo == null)
            {
                return;
            }
            // Always detached first so a reused editing control never carries the handler twice.
            combo.SelectionChangeCommitted -= new EventHandler(dataGridViewComboBox_SelectionChangeCommitted);
            if (flag)
            {
                combo.SelectionChangeCommitted += new EventHandler(dataGridViewComboBox_SelectionChangeCommitted);
                // Kept in dataGridViewComboBox so CellEndEdit can detach the handler from the same
                // control.
                dataGridViewComboBox = combo;
                // セルの位置に置かれて見えてから開く（EditingControlShowing の時はまだ左上にあって見えない）
                if (dgv.IsCurrentCellInEditMode && combo.Visible)
                {
                    combo.DroppedDown = true;
                }
            }
            else
            {
                dataGridViewComboBox = null;
            }
        }

        private void dataGridViewComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // CommitEdit pushes the chosen item into the cell, and EndEdit leaves edit mode,
            // raising CellEndEdit, which fills in the row.
            dgvImportColums.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dgvImportColums.EndEdit();
        }

        /// <summary>
        /// 行を追加できるのは、指示があり、割り当てが最大（100列）に達していないときだけ
        /// </summary>
        private void SetAllowUserToAddRows(DataGridView dgv, bool flag)
        {
            // Counts real rows, leaving out the new-row placeholder when it is shown.
            int rows = dgv.Rows.Count - (dgv.AllowUserToAddRows ? 1 : 0);

            // Mono は新しい行にいるまま追加をやめると、あとで新しい行を作り直さないので、先にその行の編集を取り消す
            if (dgv.CurrentCell != null && dgv.CurrentCell.RowIndex == dgv.NewRowIndex)
            {
                dgv.CancelEdit();
            }
            // Adding stays possible only while there are fewer real rows than
            // Common.MAX_NUM_DATACOLUMNS.
            dgv.AllowUserToAddRows = flag && rows < Common.MAX_NUM_DATACOLUMNS;
        }

        /// <summary>
        /// 自動割り当てを指定した行の後ろを作り直す：オンなら続きの列をすべて割り当てる（３値・変更不可の行）
        /// </summary>
        private void setAutoColumns(DataGridView dgv, int index, bool on)
        {
            // Removes every real row after index, walking backwards so removals never shift rows
            // still to visit. The new-row placeholder is skipped.
            for (int i = dgv.Rows.Count - 1; index < i; i--)
            {
                if (!dgv.Rows[i].IsNewRow)
                {
                    dgv.Rows.RemoveAt(i);
                }
            }
            if (on)
            {
                // Adds one row per remaining column after the one chosen in row index. It stops at
                // the last dataColumnTable row or when the row count passes
                // Common.MAX_NUM_DATACOLUMNS. For example, column 3 with 6 table rows adds columns
                // 4 and 5.
                for (int col = int.Parse(dgv.Rows[index].Cells[1].Value.ToString()) + 1; col < dataColumnTable.Rows.Count && dgv.Rows.Count <= Common.MAX_NUM_DATACOLUMNS; col++)
                {
                    int n = dgv.Rows.Add();
                    dgv.Rows[n].Cells[0].Value = n + 1;
                    dgv.Rows[n].Cells[1].Value = col;
                    ((DataGridViewCheckBoxCell)dgv.Rows[n].Cells[2]).ThreeState = true;
                    // Indeterminate marks an automatic row, which the user cannot toggle.
                    dgv.Rows[n].Cells[2].Value = CheckState.Indeterminate;
                }
            }
            // With automatic assignment on, adding rows is blocked; turning it off allows adding
            // again.
            SetAllowUserToAddRows(dgv, !on);
            ResetImportColumnsColumnsWidth();
        }

        private static bool isAutoColumnsOn(DataGridViewRow row)
        {
            // True only for a two-state, manual row whose cell holds true.
            return !((DataGridViewCheckBoxCell)row.Cells[2]).ThreeState && row.Cells[2].Value is bool && (bool)row.Cells[2].Value;
        }

        /// <summary>
        /// 「以降の列の自動割り当て」のチェックを切り替える（自動で割り当てた行は切り替えない）
        /// </summary>
        private void dgvImportColums_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // Ignores header clicks, other columns and the new-row placeholder.
            if (e.RowIndex < 0 || e.ColumnIndex != 2 || dgv.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }
            DataGridViewRow row = dgv.Rows[e.RowIndex];
            // Automatic rows, and rows without a column of 1 or more, cannot be toggled.
            if (((DataGridViewCheckBoxCell)row.Cells[2]).ThreeState || row.Cells[1].Value == null || int.Parse(row.Cells[1].Value.ToString()) < 1)
            {
                return;
            }
            // The cell is flipped here rather than by the grid, so it changes exactly once per
            // click.
            bool on = !isAutoColumnsOn(row);
            row.Cells[2].Value = on;
            setAutoColumns(dgv, e.RowIndex, on);
            SetConditionAndFlashPanel();
        }

        private void dgvImportColums_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            SetComboBoxEventHandler((DataGridView)sender, e.Control as DataGridViewComboBoxEditingControl, true);
        }

        /// <summary>
        /// 差し込む項目を決めたら、番号などを補い、自動割り当ての行を作り直す
        /// </summary>
        private void dgvImportColums_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // Detached first so the next editing session starts without the handler.
            SetComboBoxEventHandler(dgv, dataGridViewComboBox, false);
            if (e.RowIndex < 0 || dgv.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }
            // Turns display text into the column number first, because the later steps parse
            // Cells[1] as a number.
            setColumnValue(dgv.Rows[e.RowIndex]);
            // An empty number cell marks a row just committed from the new-row line; it gets its
            // number and default values.
            if (dgv.Rows[e.RowIndex].Cells[0].Value == null)
            {
                SetDefaultColumnValues(dgv.Rows[e.RowIndex], e.RowIndex);
            }
            // Rebuilds the automatic rows so they follow the changed column.
            if (isAutoColumnsOn(dgv.Rows[e.RowIndex]))
            {
                setAutoColumns(dgv, e.RowIndex, true);
            }
            btnClearColumn.Visible = true;
            ResetImportColumnsColumnsWidth();
        }

        /// <summary>
        /// 割り当ての変更を読み込み条件に反映し、割り当て欄を点滅させて知らせる
        /// </summary>
        private void SetConditionAndFlashPanel()
        {
            Color color = panelAsignColumns.BackColor;

            // Clear is shown while any real row exists.
            btnClearColumn.Visible = 0 < dgvImportColums.Rows.Count - (dgvImportColums.AllowUserToAddRows ? 1 : 0);
            lbOptionalConditions.Visible = HasOptionalConditions();
            SetStartButtonEnabled();

            // Two 100 ms gold flashes, about 400 ms in all, blocking the UI thread. Refresh is
            // needed because the message loop does not paint during Sleep.
            for (int i = 0; i < 2; i++)
            {
                panelAsignColumns.BackColor = Color.Gold;
                panelAsignColumns.Refresh();
                Thread.Sleep(100);
                panelAsignColumns.BackColor = color;
                panelAsignColumns.Refresh();
                Thread.Sleep(100);
            }
        }

        #endregion

        #region 読み込み条件

        private bool HasOptionalConditions()
        {
            // A condition with a non-zero Column counts as set.
            foreach (AtesakiDb.ConditionStruct condition in _mySetCondition._conditions)
            {
                if (condition.Column != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>追加条件の指定</summary>
        private void btnAdvanceConditions_Click(object sender, EventArgs e)
        {
            if (_mySetCondition.ShowDialog(this) == DialogResult.OK)
            {
                lbOptionalConditions.Visible = HasOptionalConditions();
            }
        }

        /// <summary>
        /// 使用中の宛先データベースが設定の（標準の）ものでないか
        /// </summary>
        private bool UsingTemporaryBFS()
        {
            // Compares the path strings exactly, without normalising them.
            return documentArea1.Document.Db.DbFile != Properties.Settings.Default.AtesakiDbPath;
        }

        /// <summary>
        /// エラーの内容を表示する（読み込み中のスレッドからも呼ばれるので親ウインドウは指定しない）
        /// </summary>
        private DialogResult errorMessage(Exception ex)
        {
            return MessageBox.Show(string.Format("下記のエラーが発生しました。{1}{1}{0}", ex.Message, Environment.NewLine)
                , "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region 宛先データベース

        /// <summary>
        /// 宛先データベースを切り替えてよいか（読み込み中でない、別のファイル、今のデータを閉じてよい）
        /// </summary>
        private bool IsDbFileChangeable(string filename)
        {
            // Refuses while the loader runs, or when both names resolve to the same full path.
            if (bwCleanup.IsBusy || Path.GetFullPath(filename) == Path.GetFullPath(documentArea1.Document.Db.DbFile))
            {
                return false;
            }
            // Asks only when data is loaded; an empty database is replaced without asking.
            if (IsDbReady() && MessageBox.Show(this, string.Format("読み込んでいる宛先リストを閉じて、次の宛先データベースを開きます。{0}{0}{1}", Environment.NewLine, filename), TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return false;
            }
            // 差し込み枠は列の割り当てに結びついているので、新しくする
            return IsNormal || NewSashikomi();
        }

        /// <summary>
        /// 宛先データベースを from から to に切り替え、画面を合わせる
        /// </summary>
        /// <returns>to を読み込めたら true</returns>
        private bool changeDbFile(string from, string to)
        {
            bool result;

            // A missing target fails before anything changes.
            if (!File.Exists(to))
            {
                return false;
            }
            // Identical strings are treated as already switched.
            if (from == to)
            {
                return true;
            }

            SetMouseCursorWait();
            try
            {
                // Whether SetFile succeeds decides all the screen updates below.
                result = documentArea1.Document.Db.SetFile(to);
            }
            finally
            {
                ResetMouseCursor();
            }
            // 起動時（画面の準備前）は InitializeUI が表示する
            if (result && bwCleanup != null)
            {
                // The standard database is never added to the recent list.
                if (to != Properties.Settings.Default.AtesakiDbPath)
                {
                    recentDocuments.Update(to);
                }
                // 空のデータベースなら前の一覧を消す（やり直しと同じ）
                if (!IsDbReady())
                {
                    setNumText();
                    setResultToGrid();
                }
                ShowLoadedList();
            }
            return result;
        }

        /// <summary>
        /// ファイルの拡張子（小文字、ピリオドなし）
        /// </summary>
        private string getFileType(string path)
        {
            // For example, "List.XLSX" gives "xlsx", and a path without an extension gives an
            // empty string.
            return Path.GetExtension(path).TrimStart('.').ToLower();
        }

        /// <summary>エキスパート用の保存（元のファイル名と件数を付けて保存する）</summary>
        private void btnSaveExpert_Click(object sender, EventArgs e)
        {
            // Proposes the first file's name with .csv, or an empty name when no files are listed.
            DoSaveAtesaki(0 < tfTargets.Count ? Path.GetFileNameWithoutExtension(tfTargets.Item(0).Name) + ".csv" : "");
        }

        #endregion

        #region 除外番号リスト

        /// <summary>
        /// Excel／CSVファイルの番号を除外番号リストに加える
        /// </summary>
        private void ribbonButtonImportBlackList_Click(object sender, EventArgs e)
        {
            // The form is held in exclusiveForm while it lives and reset to null once disposed.
            exclusiveForm = new ExclusiveListForm(documentArea1.Document.Db);
            try
            {
                exclusiveForm.ImportFile();
            }
            finally
            {
                // Disposal and the refresh of the exclusion table happen even if the import
                // throws.
                exclusiveForm.Dispose();
                exclusiveForm = null;
                // 追加後の番号で除外を判定する
                documentArea1.Document.Db.SetExclusiveTable();
            }
        }

        /// <summary>除外番号リストの表示・編集</summary>
        private void ribbonButtonEditBlackList_Click(object sender, EventArgs e)
        {
            exclusiveForm = new ExclusiveListForm(documentArea1.Document.Db);
            try
            {
                exclusiveForm.ShowDialog(this);
            }
            finally
            {
                exclusiveForm.Dispose();
                exclusiveForm = null;
                // 編集後の番号で除外を判定する
                documentArea1.Document.Db.SetExclusiveTable();
            }
        }

        #endregion

        #region 設定・ヘルプ・ウェブサービス

        /// <summary>お客様情報（お客様番号、メールの送信）の設定</summary>
        private void ribbonButtonMailSettings_Click(object sender, EventArgs e)
        {
            using (MailSettingsForm form = new MailSettingsForm())
            {
                form.ShowDialog(this);
            }
        }

        private void ribbonButtonVersion_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, string.Format("{0}{1}バージョン {2}", TITLE, Environment.NewLine, GetType().Assembly.GetName().Version), TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ribbonButtonHelp_Click(object sender, EventArgs e)
        {
            OpenWebPage(common.WEB_SERVICE_INFO_URL);
        }

        /// <summary>配送状況ご確認サービス</summary>
        private void ribbonButtonOpenMenuPage_Click(object sender, EventArgs e)
        {
            OpenWebPage(common.HAISO_URL);
        }

        /// <summary>利用状況ご確認サービス</summary>
        private void ribbonButtonOpenRiyoPage_Click(object sender, EventArgs e)
        {
            OpenWebPage(common.RIYO_URL);
        }

        private void OpenWebPage(string url)
        {
            // Errors from opening the browser are shown rather than thrown, and the cursor is
            // restored in every case.
            SetMouseCursorWait();
            try
            {
                using (InternetExplorer browser = new InternetExplorer())
                {
                    browser.openBrowser(url);
                }
            }
            catch (Exception ex)
            {
                errorMessage(ex);
            }
            finally
            {
                ResetMouseCursor();
            }
        }

        private void documentArea1_Load(object sender, EventArgs e)
        {
            // 表示領域の大きさが決まってから倍率を合わせる
            ResetZoom();
        }

        #endregion

        #region 差し込み枠の書式と配置

        /// <summary>
        /// 選択中の差し込み枠に変更を加え、変わった枠があれば更新ありにして再描画する
        /// </summary>
        private void ChangeSelectedFrames(Func<DrawRectangle, bool> change)
        {
            // Accumulated with OR, so one changed frame is enough to set the dirty flag.
            bool changed = false;

            foreach (DrawObject o in documentArea1.Document.GetSelectedObjects())
            {
                // Only DrawRectangle frames are changed; other selected objects are skipped.
                if (documentArea1.Document.IsDrawRectangle(o))
                {
                    changed |= change((DrawRectangle)o);
                }
            }
            if (changed)
            {
                documentArea1.Document.SetDirtyFlag(true);
            }
            // The formatting controls are refreshed from the selection even when nothing changed.
            UpdateAlignmentUI(documentArea1.Document.GetSelectedObjects());
            documentArea1.Panel.Refresh();
        }

        private void FontNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FontNameComboBox.SelectedItem == null)
            {
                return;
            }
            // Any font other than the one named for Common.TextFont.M maps to G.
            Common.TextFont font = (FontNameComboBox.SelectedItem.Text == Common.FontName(Common.TextFont.M)) ? Common.TextFont.M : Common.TextFont.G;
            ChangeSelectedFrames(r =>
            {
                if (r.font == font) return false;
                r.font = font;
                return true;
            });
        }

        /// <summary>
        /// 入力したサイズを固定サイズの枠に設定する（最小サイズ未満や数字でないときは元に戻す）
        /// </summary>
        private void FontSizeComboBox_ChangeCommitted(object sender, EventArgs e)
        {
            double size;

            // Text that is not a number, or is below Common.MIN_FONT_SIZE, puts the box back to
            // the current size through UpdateAlignmentUI.
            if (!double.TryParse(FontSizeComboBox.Text, out size) || size < Common.MIN_FONT_SIZE)
            {
                UpdateAlignmentUI(documentArea1.Document.GetSelectedObjects());
                return;
            }
            ChangeSelectedFrames(r =>
            {
                // Only fixed-size frames take a typed size; frames sized by another calculation
                // are unchanged.
                if (r.fontSizeCalculation != Common.FontSizeCalculation.FixedSize || r.fontSize == size) return false;
                r.fontSize = size;
                return true;
            });
        }

        /// <summary>数字と小数点だけ入力でき、Enter で確定する</summary>
        private void FontSizeComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits; other control keys such as Backspace pass through; digits and '.' are
            // the only printable keys allowed. A second '.' can still be typed, and TryParse then
            // rejects the text.
            if (e.KeyChar == (char)Keys.Enter)
            {
                FontSizeComboBox_ChangeCommitted(sender, e);
                e.Handled = true;
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        private void SetHorizontalAlign(Common.HorizontalAlign align)
        {
            ChangeSelectedFrames(r =>
            {
                if (r.horizontalAlign == align) return false;
                r.horizontalAlign = align;
                return true;
            });
        }

        private void SetVerticalAlign(Common.VerticalAlign align)
        {
            ChangeSelectedFrames(r =>
            {
                if (r.verticalAlign == align) return false;
                r.verticalAlign = align;
                return true;
            });
        }

        private void ParagraphAlignLeftButton_Click(object sender, EventArgs e)
        {
            SetHorizontalAlign(Common.HorizontalAlign.Left);
        }

        private void ParagraphAlignCenterButton_Click(object sender, EventArgs e)
        {
            SetHorizontalAlign(Common.HorizontalAlign.Center);
        }

        private void ParagraphAlignRightButton_Click(object sender, EventArgs e)
        {
            SetHorizontalAlign(Common.HorizontalAlign.Right);
        }

        private void ParagraphAlignTopButton_Click(object sender, EventArgs e)
        {
            SetVerticalAlign(Common.VerticalAlign.Top);
        }

        private void ParagraphAlignMiddleButton_Click(object sender, EventArgs e)
        {
            SetVerticalAlign(Common.VerticalAlign.Middle);
        }

        private void ParagraphAlignBottomButton_Click(object sender, EventArgs e)
        {
            SetVerticalAlign(Common.VerticalAlign.Bottom);
        }

        private void ParagraphAlignEvenButton_Click(object sender, EventArgs e)
        {
            SetVerticalAlign(Common.VerticalAlign.Evenly);
        }

        /// <summary>
        /// 選択中の枠を、全体を囲む四角形（bounds）を基準に動かす。move は bounds と枠から移動量を返す
        /// </summary>
        private void MoveSelectedFrames(Func<Rectangle, Rectangle, Point> move)
        {
            List<DrawRectangle> frames = new List<DrawRectangle>();
            // The bounds start from the first frame, because a union with Rectangle.Empty would
            // pull the origin into the bounds.
            Rectangle bounds = Rectangle.Empty;

            foreach (DrawObject o in documentArea1.Document.GetSelectedObjects())
            {
                if (documentArea1.Document.IsDrawRectangle(o))
                {
                    frames.Add((DrawRectangle)o);
                    bounds = (frames.Count == 1) ? ((DrawRectangle)o).Rect : Rectangle.Union(bounds, ((DrawRectangle)o).Rect);
                }
            }
            ChangeSelectedFrames(r =>
            {
                Point delta = move(bounds, r.Rect);
                // With fewer than two frames there is nothing to align to; a zero shift leaves the
                // frame unchanged and not dirty.
                if (frames.Count < 2 || delta.IsEmpty) return false;
                r.Move(delta.X, delta.Y);
                return true;
            });
        }

        /// <summary>
        /// 選択中の枠を、両端の枠はそのままに、間隔が等しくなるように並べる
        /// </summary>
        private void DistributeSelectedFrames(bool horizontal)
        {
            List<DrawRectangle> frames = new List<DrawRectangle>();
            int total = 0;

            foreach (DrawObject o in documentArea1.Document.GetSelectedObjects())
            {
                if (documentArea1.Document.IsDrawRectangle(o))
                {
                    frames.Add((DrawRectangle)o);
                    total += horizontal ? ((DrawRectangle)o).Rect.Width : ((DrawRectangle)o).Rect.Height;
                }
            }
            // The two end frames stay put, so at least three frames are needed.
            if (frames.Count < 3)
            {
                return;
            }
            // Sorted by leading edge; the first frame keeps its start and the last frame keeps its
            // far edge.
            frames.Sort((a, b) => horizontal ? a.Rect.Left.CompareTo(b.Rect.Left) : a.Rect.Top.CompareTo(b.Rect.Top));

            DrawRectangle last = frames[frames.Count - 1];
            int start = horizontal ? frames[0].Rect.Left : frames[0].Rect.Top;
            int end = horizontal ? last.Rect.Right : last.Rect.Bottom;
            // The gap may be negative when the frames overlap. For example, start 0, end 300 and
            // three frames 60 wide give (300-0-180)/2 = 60, so the targets are 0, 120 and 240.
            double gap = (double)(end - start - total) / (frames.Count - 1);
            double pos = start;
            Dictionary<DrawRectangle, int> target = new Dictionary<DrawRectangle, int>();
            foreach (DrawRectangle f in frames)
            {
                // Targets are rounded from a running double position, so rounding errors do not
                // pile up from frame to frame.
                target[f] = (int)Math.Round(pos);
                pos += (horizontal ? f.Rect.Width : f.Rect.Height) + gap;
            }
            ChangeSelectedFrames(r =>
            {
                // Moves only along the chosen axis.
                int delta = target[r] - (horizontal ? r.Rect.Left : r.Rect.Top);
                if (delta == 0) return false;
                r.Move(horizontal ? delta : 0, horizontal ? 0 : delta);
                return true;
            });
        }

        private void FramesAlignLeftButton_Click(object sender, EventArgs e)
        {
            // Each lambda gets the bounds b and one frame r and returns the shift; here every left
            // edge moves to b.Left.
            MoveSelectedFrames((b, r) => new Point(b.Left - r.Left, 0));
        }

        private void FramesAlignCenterButton_Click(object sender, EventArgs e)
        {
            // Integer division: bounds left 10, width 100 and a frame 30 wide at left 50 give 10 +
            // 35 - 50 = -15.
            MoveSelectedFrames((b, r) => new Point(b.Left + (b.Width - r.Width) / 2 - r.Left, 0));
        }

        private void FramesAlignRightButton_Click(object sender, EventArgs e)
        {
            MoveSelectedFrames((b, r) => new Point(b.Right - r.Right, 0));
        }

        private void FramesAlignTopButton_Click(object sender, EventArgs e)
        {
            MoveSelectedFrames((b, r) => new Point(0, b.Top - r.Top));
        }

        private void FramesAlignMiddleButton_Click(object sender, EventArgs e)
        {
            MoveSelectedFrames((b, r) => new Point(0, b.Top + (b.Height - r.Height) / 2 - r.Top));
        }

        private void FramesAlignBottomButton_Click(object sender, EventArgs e)
        {
            MoveSelectedFrames((b, r) => new Point(0, b.Bottom - r.Bottom));
        }

        private void FramesAlignEvneHorizontalButton_Click(object sender, EventArgs e)
        {
            DistributeSelectedFrames(true);
        }

        private void FramesAlignEvneVerticalButton_Click(object sender, EventArgs e)
        {
            DistributeSelectedFrames(false);
        }

        /// <summary>
        /// まだ枠の無い差し込み項目の枠を、最後の枠の下に縦に並べてまとめて追加する（最大数まで）
        /// </summary>
        private void ribbonToggleButtonAppendManyFrames_Click(object sender, EventArgs e)
        {
            // Columns that already have a frame are skipped, and new frames stack below the lowest
            // existing frame.
            List<int> used = new List<int>();
            int top = 0;
            // Counting starts at the document's current total, so the total never passes
            // Common.SashikomiMax().
            int count = documentArea1.Document.TotalSashikomi;

            foreach (DrawObject o in documentArea1.Document.Items)
            {
                if (documentArea1.Document.IsDrawRectangle(o))
                {
                    used.Add(((DrawRectangle)o).insertColumn1);
                    top = Math.Max(top, ((DrawRectangle)o).Rect.Bottom);
                }
            }

            // The selection is cleared so only the new frames end up selected.
            documentArea1.Document.Items.UnselectAll();
            // Walks the 1-based columns of the imported table.
            for (int col = 1; col <= documentArea1.Document.Db.Import.CurrentTable.Columns.Count && count < Common.SashikomiMax(); col++)
            {
                if (used.Contains(col))
                {
                    continue;
                }
                // Each new frame starts at the side margin with the minimum size used when there
                // is no template.
                DrawRectangle frame = new DrawRectangle(Common.PICTURE_SIDE_MARGIN, top, Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH, Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT);
                frame.insertColumn1 = col;
                documentArea1.Document.Items.Add(frame);
                frame.Normalize(Common.MIN_NO_TEMPLATE_SASHIKOMI_WIDTH, Common.MIN_NO_TEMPLATE_SASHIKOMI_HEIGHT);
                frame.SetSelectedState(true);
                // The next frame starts at this frame's bottom after Normalize.
                top = frame.Rect.Bottom;
                count++;
            }

            // 追加した枠に宛先データが収まるかを確かめる（LoadSashikomi と同じ）
            using (Graphics graphics = CreateGraphics())
            {
                // Every frame is validated again, not only the new ones; the result's keys are
                // indices into Items.
                Dictionary<int, Document.SashikomiStatus> result = documentArea1.Document.ValidateSashikomi(graphics);
                foreach (int key in result.Keys)
                {
                    ((DrawRectangle)documentArea1.Document.Items[key]).IsValid = result[key] == Document.SashikomiStatus.エラーなし;
                }
            }
            // Marked dirty even when no frame was added.
            documentArea1.Document.SetDirtyFlag(true);
            ActivateSelect();
            // The commands follow whether anything is selected after the batch.
            SetEnableCommands(0 < documentArea1.Document.GetSelectedObjects().Count);
        }

        #endregion
    }
}
