/*
 * Drives the import side of the form. Selecting a file row shows a sample of that target's chosen
 * sheet in the preview grid and refills the column combo boxes and condition columns from that
 * sheet's headers. The start button's text acts as its state: load packs the targets, columns,
 * duplicate mode and condition groups into a positional argument list for a background worker,
 * redo resets or swaps the destination database, and stop requests cancellation. The worker opens
 * its own OLE DB connection, shares it with the document database and its importer, reads each
 * file by type, trims trailing empty rows, then flags repeated rows through update宛先. Counters
 * such as nTotalRowCount and nTotalErrorCount are zeroed on the UI thread before the worker
 * starts, and the worker adds to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BizDraw.Controls;
using C1.Win.C1Ribbon;

namespace alleTia
{
    public partial class RibbonForm1 : C1RibbonForm
    {
        /*************
         * ファイル選択の処理
         * */


        /// <summary>
        /// 選択リストから、選択されたデータをプレビューに表示する
        /// </summary>
        private void setPreviewDataSource()
        {
            try
            {
                // Row is checked to be above 0 and then shifted by one, so grid row r of c1fgFiles
                // maps to tfTargets item r - 1.
                if (0 < tfTargets.Count && 0 < c1fgFiles.Row)
                {
                    Console.WriteLine("行:" + c1fgFiles.Row);

                    // The preview binds to the Sample of the sheet at TargetSheetIndex, so it
                    // follows whichever sheet is chosen for this target.
                    c1fgPreview.DataSource
                        = tfTargets.Item(c1fgFiles.Row - 1).Sheets(tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex).Sample;

                    // Only Excel targets add a sheet name to the label, e.g. '（
                    // C:\Users\s...\list.xlsx : Sheet1 ）'. Other types show just the shortened
                    // path.
                    if (tfTargets.Item(c1fgFiles.Row - 1).Type == "Excel")
                    {
                        lbPreview.Text = string.Format("（ {0} : {1} ）"
                            , shortenFilename(tfTargets.Item(c1fgFiles.Row - 1).Name)
                            , tfTargets.Item(c1fgFiles.Row - 1).TargetSheetName);
                    }
                    else
                    {
                        lbPreview.Text = string.Format("（ {0} ）"
                            , shortenFilename(tfTargets.Item(c1fgFiles.Row - 1).Name));
                    }

                    // Column 0 exists only once the data source has given the grid columns, so the
                    // count is checked before styling it.
                    if (0 < c1fgPreview.Cols.Count)
                    {
                        c1fgPreview.Cols[0].StyleDisplay.TextAlign
                            = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                    }
                }
                else
                {
                    // With nothing selected, the preview becomes an empty grid: one fixed header
                    // row and eight columns, the first fixed and hidden. The column style is reset
                    // by passing -1.
                    lbPreview.Text = "";
                    changeColStyle(-1);

                    c1fgPreview.DataSource = null;

                    c1fgPreview.Clear();
                    c1fgPreview.Rows.Count = 1;
                    c1fgPreview.Rows.Fixed = 1;
                    c1fgPreview.Cols.Count = 8;
                    c1fgPreview.Cols.Fixed = 1;


                    c1fgPreview.Cols[0].Visible = false;

                    UpdateBackGround();//BizDraw
                }
            }
            catch
            {
                // Any failure while binding or labelling falls back to unbinding the preview. A
                // failure there too is swallowed, so the caller never sees an exception.
                try
                {
                    c1fgPreview.DataSource = null;
                }
                catch { }
            }
        }


        /// <summary>
        /// Rebuilds the column choices from the selected target's headers. Row 0 of dataColumnTable
        /// is kept, and there is one row per header from row 1 with its 1-based number. Rows of
        /// dgvImportColums that point past the new header count are dropped. Each box in cmbArray
        /// gets 'なし' at index 0, followed by the headers. Without a selection, all choices,
        /// conditions and import rows are cleared instead.
        /// </summary>
        private void resetColumnSelectCombobox()
        {
            int i = 0;
            // selectedItems copies aPrevSelectedIndex, so each box's earlier choice can be
            // restored after its items are cleared.
            int[] selectedItems = new int[cmbArray.Length];
            int minColumns = getMinColumns();

            _mySetCondition.Columns = new System.Collections.ArrayList();

            if (0 < tfTargets.Count && 0 < c1fgFiles.Row)
            {
                string[] headers = tfTargets.Item(c1fgFiles.Row - 1).Sheets(tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex).Headers.ToArray();
                // The headers are cut to minColumns only when there are at least that many. For
                // example, 12 headers with minColumns 8 leave 8 choices.
                if (minColumns <= headers.Length)
                {
                    Array.Resize(ref headers, minColumns);
                }

                try
                {
                    for (i = 0; i < minColumns; i++)
                    {
                        // Row 0 of dataColumnTable is skipped. Header i goes to row i + 1 with
                        // number i + 1, overwriting an existing row or appending one when the
                        // table is shorter.
                        if ((i + 1) < dataColumnTable.Rows.Count)
                        {
                            dataColumnTable.Rows[i + 1][0] = headers[i];
                            dataColumnTable.Rows[i + 1][1] = (i + 1);
                        }
                        else
                        {
                            dataColumnTable.Rows.Add(new object[] { headers[i], i + 1 });
                        }
                    }
                    // Rows past headers.Length are removed from the end backwards, leaving row 0
                    // plus one row per header. Going backwards keeps the indices still to visit
                    // valid.
                    for (i = dataColumnTable.Rows.Count - 1; i > headers.Length; i--)
                    {
                        dataColumnTable.Rows.RemoveAt(i);
                    }

                    // Import rows are also walked backwards. A row goes when the column number in
                    // its cell 1 exceeds the last number now in dataColumnTable, e.g. a row set to
                    // 10 after the table shrinks to 8 headers. The new-row placeholder is skipped
                    // because it holds no value.
                    for (i = dgvImportColums.Rows.Count - 1; -1 < i; i--)
                    {
                        if (!dgvImportColums.Rows[i].IsNewRow)
                        {
                            if ((dataColumnTable.Rows.Count - 1) < int.Parse(dgvImportColums.Rows[i].Cells[1].Value.ToString()))
                            {
                                dgvImportColums.Rows.RemoveAt(i);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure here is only written to the console, so the combo boxes below are
                    // still refilled.
                    Console.WriteLine(ex.Message);
                }

                // BeginUpdate and EndUpdate wrap each refill so the box redraws once. The earlier
                // index is kept when it is at most minColumns; otherwise it becomes 0, which is
                // 'なし'. For example, index 9 with minColumns 8 becomes 0.
                for (i = 0; i <= cmbArray.Length - 1; i++)
                {
                    selectedItems[i] = aPrevSelectedIndex[i];
                    cmbArray[i].BeginUpdate();
                    cmbArray[i].Items.Clear();
                    cmbArray[i].Items.Add("なし");
                    cmbArray[i].Items.AddRange(headers);
                    cmbArray[i].SelectedIndex = selectedItems[i] <= minColumns ? selectedItems[i] : 0;
                    cmbArray[i].EndUpdate();
                }

                // The width is measured on cmbFAX alone and applied to every box in cmbArray, so
                // all lists open at the same width.
                int dropDownWidth = getMaxDropDownWidth(cmbFAX);
                for (i = 0; i <= cmbArray.Length - 1; i++)
                {
                    cmbArray[i].DropDownWidth = dropDownWidth;
                }

                // The condition columns mirror the combo layout: an empty entry at index 0 for no
                // column, then every header of the sheet, not cut to minColumns.
                _mySetCondition.Columns.Add("");
                _mySetCondition.Columns.AddRange(tfTargets.Item(c1fgFiles.Row - 1).Sheets(tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex).Headers.ToArray());

                // Each of the five conditions keeps its column only if that index still exists in
                // the new header list. Otherwise it falls back to 0, which btnStart_Click reads as
                // the end of the condition list.
                for (i = 0; i < 5; i++)
                {
                    _mySetCondition._conditions[i].Column = _mySetCondition._conditions[i].Column
                        <= tfTargets.Item(c1fgFiles.Row - 1).Sheets(tfTargets.Item(c1fgFiles.Row - 1).TargetSheetIndex).Headers.Count
                        ? _mySetCondition._conditions[i].Column : 0;
                }

                // Re-applies the column style for cmbFAX2's current choice. The empty branch of
                // setPreviewDataSource passes -1 instead.
                changeColStyle(cmbFAX2.SelectedIndex);
            }
            else
            {
                // With no selection, the remembered indices are zeroed too, so a later refill
                // starts from 'なし'. Each list's width falls back to its box width.
                for (i = 0; i <= cmbArray.Length - 1; i++)
                {
                    aPrevSelectedIndex[i] = 0;
                    cmbArray[i].BeginUpdate();
                    cmbArray[i].Items.Clear();
                    cmbArray[i].DropDownWidth = cmbArray[i].Width;
                    cmbArray[i].EndUpdate();
                }

                // Columns still gets its single empty entry, matching index 0 of the filled case.
                _mySetCondition.Columns.Add("");
                for (i = 0; i < 5; i++)
                {
                    _mySetCondition._conditions[i].Column = 0;
                }

                lbOptionalConditions.Visible = false;

                ClearImportColumnsRow();
            }
        }


        /// <summary>
        /// コンボボックスで展開した時のリストの幅のサイズを取得する
        /// </summary>
        /// <param name="comb">対象のコンボボックス</param>
        /// <returns>取得した幅</returns>
        private int getMaxDropDownWidth(ComboBox comb)
        {
            // maxWidth starts from the box's own width, so the list never opens narrower than the
            // box, while width tracks only the widest item. The scroll bar width is added unless
            // the widest item plus a scroll bar already fits. For example, with a box of 120, a
            // widest item of 80 and a scroll bar of 17, 97 < 120 gives 120; a widest item of 150
            // gives 150 + 17 = 167.
            Graphics g = comb.CreateGraphics();
            Font font = comb.Font;
            float maxWidth = comb.Width;
            float width = 0.0f;

            for (int i = 0; i < comb.Items.Count; i++)
            {
                maxWidth = Math.Max(maxWidth, g.MeasureString(comb.Items[i].ToString(), font).Width);
                width = Math.Max(width, g.MeasureString(comb.Items[i].ToString(), font).Width);
            }

            return (int)maxWidth + (((width + SystemInformation.VerticalScrollBarWidth) < maxWidth) ? 0 : SystemInformation.VerticalScrollBarWidth);
        }

        /// <summary>
        /// Paths over 20 characters keep their first 10 characters and the file name, joined by
        /// '...\'. For example, 'C:\Users\someone\Documents\list.xlsx' becomes
        /// 'C:\Users\s...\list.xlsx'. Shorter paths are returned as given.
        /// </summary>
        private string shortenFilename(string Filename)
        {
            string shortName = Filename;

            if (20 < Filename.Length)
            {
                shortName = Filename.Substring(0, 10) + "...\\" + Path.GetFileName(Filename);
            }

            return shortName;
        }

        /// <summary>
        /// Shows a tooltip for a grid cell only when its text is cut off. The mouse must move with
        /// no button held, over a non-fixed row and column other than FileType. In the FilePath
        /// column the full target name is used instead of the shown text, with grid row r mapped to
        /// tfTargets item r - 1.
        /// </summary>
        private void fg_MouseMoveTooltip(object sender, MouseEventArgs e)
        {
            string txt = null;

            if (e.Button == MouseButtons.None)
            {
                C1.Win.C1FlexGrid.C1FlexGrid fg = sender as C1.Win.C1FlexGrid.C1FlexGrid;

                int r = fg.MouseRow;
                int c = fg.MouseCol;

                if (0 < r && 0 < c && fg.Cols[c].Name != "FileType")
                {
                    if (fg.Cols[c].Name == "FilePath")
                    {
                        txt = tfTargets.Item(r - 1).Name;
                    }
                    else
                    {
                        txt = fg.GetDataDisplay(r, c);
                    }

                    // The cell rectangle is clipped to the visible client area, so a cell partly
                    // scrolled out of view also counts as cut off.
                    Rectangle rc = fg.GetCellRect(r, c, false);
                    rc.Intersect(fg.ClientRectangle);

                    Graphics g = fg.CreateGraphics();
                    try
                    {
                        C1.Win.C1FlexGrid.CellStyle cs = fg.GetCellStyleDisplay(r, c);

                        // The text width plus the left and right margins and the border is
                        // compared with the visible width. If it fits, txt is cleared and no
                        // tooltip is shown.
                        float width = g.MeasureString(txt, cs.Font).Width;
                        width += cs.Margins.Left + cs.Margins.Right + cs.Border.Width;
                        if (width < rc.Width) txt = null;
                    }
                    finally
                    {
                        g.Dispose();
                    }
                }
            }

            // The tooltip is replaced only when its text changes, so moving within the same cell
            // does not set it again on every move. A null txt clears it.
            if (_ttip.GetToolTip((Control)sender) != txt)
            {
                _ttip.SetToolTip((Control)sender, txt);
            }
        }

        /// <summary>
        /// The button text serves as its state. The load text starts an import, the redo text
        /// resets or swaps the destination database, and the stop text cancels a running worker.
        /// UpdateBackGround runs at the end unless a check returns early.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (btnStart.Text == "読み込み(&L)")
            {
                if (tfTargets.Count == 0)
                {
                    ribbonStatus.Text = " ファイルを指定してください";
                    return;
                }

                // IsNormal records whether the first tab is selected and is kept on the form, so
                // the redo branch later knows which mode the data was loaded in.
                IsNormal = tabSashikomi.SelectedIndex == 0;
                if (!IsNormal)
                {
                    // In the second mode, the first row of dgvImportColums must hold a column
                    // number of at least 1. An empty grid, a missing value or 0 stops here with a
                    // warning.
                    if (dgvImportColums.Rows.Count < 1
                        || dgvImportColums.Rows[0].Cells[1] == null
                        || dgvImportColums.Rows[0].Cells[1].Value == null
                        || int.Parse(dgvImportColums.Rows[0].Cells[1].Value.ToString()) < 1)
                    {
                        MessageBox.Show(this, "差し込む項目を1つ以上設定してください。", RibbonForm1.TITLE,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                enableStatusBar(true);

                System.Collections.ArrayList _args = new System.Collections.ArrayList();
                System.Collections.ArrayList[] _criteria = new System.Collections.ArrayList[5];
                List<Sashikomi> _sashikomies = new List<Sashikomi>();

                bool _isNormal;

                int i = 0, k = 0;

                // The shared counters are zeroed here, on the UI thread, before the worker starts
                // adding to them.
                nNowRowCount = 0;
                nTotalRowCount = 0;
                nTotalErrorCount = 0;
                nTotalVoidCount = 0;
                nTotalSkipCount = 0;
                deleteNull = DeleteNull.未検出;

                // _args is positional and bwCleanup_DoWork reads it by index: 0 targets, 1 FAX
                // column, 2 Sashikomi array, 3 duplicate mode, 4 condition groups, 5 mode flag, 6
                // GetForceInsertChar flag, 7 chkAllow0x0 flag, 8 a fixed false, 9 exclusive use.
                // Any entry added or moved here must be matched there.
                _args.Add(this.tfTargets);

                if (IsNormal)
                {
                    _args.Add(cmbFAX2.SelectedIndex);

                    // The first mode builds one Sashikomi from the three atena combo boxes. The
                    // '□' prefix is set only when right alignment is checked, and the suffix comes
                    // from tbPostfix.
                    _sashikomies.Add(new Sashikomi());
                    _sashikomies[0].SetData(GetSelectedIndex(cmbAtena1), GetSelectedIndex(cmbAtena2), GetSelectedIndex(cmbAtena3), chkInsertSpace.Checked);
                    _sashikomies[0].preInsertString = chkAlignRight.Checked ? "□" : "";
                    _sashikomies[0].postInsertString = tbPostfix.Text;
                    _isNormal = true;
                }
                else
                {
                    _args.Add(cmbFAX.SelectedIndex);

                    // The second mode builds one Sashikomi per grid row, each holding one column
                    // number. It stops at the first row whose value is missing or 0, so rows after
                    // a gap are ignored.
                    for (i = 0; i < dgvImportColums.Rows.Count; i++)
                    {
                        if (dgvImportColums.Rows[i].Cells[1] == null
                            || dgvImportColums.Rows[i].Cells[1].Value == null
                            || int.Parse(dgvImportColums.Rows[i].Cells[1].Value.ToString()) == 0)
                        {
                            break;
                        }
                        else
                        {
                            Sashikomi _s = new Sashikomi();
                            _s.SetData(int.Parse(dgvImportColums.Rows[i].Cells[1].Value.ToString()), 0, 0, false);
                            _sashikomies.Add(_s);
                        }
                    }
                    _isNormal = false;
                }
                _args.Add(_sashikomies.ToArray());
                _args.Add(cmbDupeCondition.SelectedIndex);

                // Conditions are grouped. A condition joined by AND stays in the current group,
                // any other joiner except IS_ONLY opens the next group, and IS_ONLY ends the list.
                // A column of 0 also ends it, setting the group being built to null. For example,
                // A (AND), B (OR), C (IS_ONLY) gives group 0 = [A, B] and group 1 = [C], while
                // groups 2 to 4 stay null.
                k = 0;
                _criteria[k] = new System.Collections.ArrayList();
                for (i = 0; i < 5; i++)
                {
                    if (_mySetCondition._conditions[i].Column == 0)
                    {
                        _criteria[k] = null;
                        break;
                    }
                    else
                    {
                        _criteria[k].Add(_mySetCondition._conditions[i]);
                        if (_mySetCondition._conditions[i].AndOr == common.CONDITION_AND_OR_VALUE.IS_ONLY)
                        {
                            break;
                        }
                        if (_mySetCondition._conditions[i].AndOr != common.CONDITION_AND_OR_VALUE.IS_AND)
                        {
                            k += 1;
                            // k can reach 5 after the fifth condition, so no group is created past
                            // the array's end.
                            if (k < 5) { _criteria[k] = new System.Collections.ArrayList(); }
                        }
                    }
                }
                _args.Add(_criteria);
                _args.Add(_isNormal);
                // The GetForceInsertChar flag can be true only in the first mode.
                _args.Add(_isNormal && GetForceInsertChar());
                _args.Add(chkAllow0x0.Visible && chkAllow0x0.Checked);

                _args.Add(false);

                _args.Add(chkUseExclusive.Checked);

                disableForm();

                // 差し込みで不要なレコードが圧迫しているのを整理するのを別スレッドで行う
                bwCleanup.RunWorkerAsync(_args);
            }
            else if (btnStart.Text == "やり直し(&R)")
            {

                // When a temporary destination database is in use, redo asks before switching back
                // to the standard file from the settings, showing both paths. Otherwise it asks
                // before dropping all loaded data from the current database.
                if (UsingTemporaryBFS())
                {
                    if (MessageBox.Show(
                        this,
                        string.Format("標準のBizFAX スマートキャスティングツール 宛先データベースに戻します。{0}{0}使用中：{1}{0}　↓{0}標準：{2}", Environment.NewLine, documentArea1.Document.Db.DbFile, Properties.Settings.Default.AtesakiDbPath),
                        TITLE,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // In the second mode NewSashikomi must succeed first. If it returns false,
                        // nothing is reset and the dialog's choice has no effect.
                        if (!IsNormal && !NewSashikomi())
                        {
                            return;
                        }

                        documentArea1.Document.Db.SetFile(Properties.Settings.Default.AtesakiDbPath);
                        // setNumText is called once without arguments and then with five zeros,
                        // which resets the displayed counts before the grid is refilled.
                        setNumText();
                        setResultToGrid();
                        setNumText(0, 0, 0, 0, 0);
                        ribbonTabAtesaki.Selected = true;
                        panelGuide.Refresh();

                        if (0 >= dtTargets.Rows.Count)
                        {
                            startupForm();
                        }
                        else
                        {
                            droppedFileForm();
                        }
                    }
                }
                else
                {
                    if (MessageBox.Show(
                        this,
                        string.Format("読み込んだデータをすべて破棄しますか？", Environment.NewLine),
                        TITLE,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (!IsNormal && !NewSashikomi())
                        {
                            return;
                        }

                        // Unlike the switch-back branch, this one keeps the database file and
                        // drops its data, so it also reloads the result table and refreshes its
                        // grid.
                        documentArea1.Document.Db.DropData();
                        setNumText();
                        setResultToGrid();
                        setNumText(0, 0, 0, 0, 0);
                        reloadResultTable();
                        updateResultDataGrid();
                        ribbonTabAtesaki.Selected = true;
                        panelGuide.Refresh();

                        if (0 >= dtTargets.Rows.Count)
                        {
                            startupForm();
                        }
                        else
                        {
                            droppedFileForm();
                        }
                    }
                }
            }
            else if (btnStart.Text == "中止(&S)" && bwCleanup.IsBusy)
            {
                // CancelAsync only sets the worker's CancellationPending flag. The file loop in
                // bwCleanup_DoWork ends when a reader returns CancelThread.
                bwCleanup.CancelAsync();
            }

            UpdateBackGround();//BizDraw
        }

        /// <summary>
        /// Shows the status text and its separator. With showProgress, the right pane widens to 350
        /// and the progress bar to 145. The image-path label is rebuilt with 32 here, where
        /// disableStatusBar uses 80.
        /// </summary>
        private void enableStatusBar(bool showProgress)
        {
            this.ribbonStatus.Visible = true;
            this.STBarSeparator.Visible = true;
            if (showProgress)
            {
                this.stStatus.RightPaneWidth = 350;
                this.PGBarSeparator.Visible = true;
                this.pgProgress.Width = 145;
            }
            this.ribbonMenuFaxImage.Text = "ファックス画像：" + MakeImagePathString(32);
        }

        /// <summary>
        /// Reverses enableStatusBar(true): the right pane goes back to 205, the status text and
        /// both separators are hidden, and the progress bar width becomes 0.
        /// </summary>
        private void disableStatusBar()
        {
            this.stStatus.RightPaneWidth = 205;
            this.ribbonStatus.Visible = false;
            this.STBarSeparator.Visible = false;
            this.PGBarSeparator.Visible = false;
            this.pgProgress.Width = 0;
            this.ribbonMenuFaxImage.Text = "ファックス画像：" + MakeImagePathString(80);
        }


        /// <summary>
        /// Runs on the worker thread, with the list built in btnStart_Click as e.Argument. It sums
        /// row counts, reads each target into a new import table and trims trailing empty rows per
        /// file. It then flags repeated rows according to entry 3. The connection it opens is kept
        /// in form fields for update宛先 and closed in finally.
        /// </summary>
        private void bwCleanup_DoWork(object sender, DoWorkEventArgs e)
        {
            int i = 0, n = 0, m = 0;
            bool blnAddedHeaderChar = false;
            OleDbDataReader _rdrTmp = null;
            try
            {
                //OleDB接続
                conn_AtesakiDB = new OleDbConnection();
                conn_AtesakiDB.ConnectionString = "Provider = Microsoft.Jet.OLEDB.4.0;" + "Data Source = '" + documentArea1.Document.Db.DbFile + "'";
                conn_AtesakiDB.Open();

                //SQLコマンドを実行する OleDbCommand
                cmd_AtesakiDB = new OleDbCommand("", conn_AtesakiDB);

                // The same connection and command are handed by reference to the database object
                // and its importer, so the readers and the queries below all run on this one
                // connection.
                documentArea1.Document.Db.SetConnection(ref conn_AtesakiDB, ref cmd_AtesakiDB);
                documentArea1.Document.Db.Import.SetConnection(ref conn_AtesakiDB, ref cmd_AtesakiDB);
                documentArea1.Document.Db.Import.Mode = (int)documentArea1.Document.BackGround.Mode;
                // Entry 3 is the cmbDupeCondition index and is also switched on after the loop.
                // Entry 9 is the exclusive-use flag.
                documentArea1.Document.Db.Import.DupeCondition = (int)((System.Collections.ArrayList)e.Argument)[3];
                documentArea1.Document.Db.Import.UseExclusive = (bool)((System.Collections.ArrayList)e.Argument)[9];

                // 合計行数を取得
                for (i = 0; i < ((TargetFiles)((System.Collections.ArrayList)e.Argument)[0]).Count; i++)
                {
                    // Each target counts only the rows of its chosen sheet. The total is checked
                    // against common.DataRowMax before any table is added; over the limit,
                    // e.Result carries the message and nothing is imported.
                    nTotalRowCount += ((TargetFiles)((System.Collections.ArrayList)e.Argument)[0]).Item(i).Sheets(((TargetFiles)((System.Collections.ArrayList)e.Argument)[0]).Item(i).TargetSheetIndex).RowCount;
                }

                if (common.DataRowMax() < nTotalRowCount)
                {
                    e.Result = "読み込み可能件数の上限を超えます。";
                    return;
                }

                // ファイルの数だけループ
                i = 0;
                foreach (TargetFile _f in (TargetFiles)((System.Collections.ArrayList)e.Argument)[0])
                {
                    // キャンセルボタンによる中止対応
                    if (e.Cancel)
                    {
                        // e.Cancel is set below when a reader returns CancelThread, so the next
                        // file ends the loop. Returning here also skips the duplicate passes.
                        return;
                    }

                    documentArea1.Document.Db.Import.AddTable(_f.Name, _f.TargetSheetName);
                    {
                            m = (int)((System.Collections.ArrayList)e.Argument)[1];
                            // Only the first column of each Sashikomi becomes a table column,
                            // under the header at that index. The loop stops at the first
                            // Sashikomi with no Columns, and a negative index is skipped.
                            for (int s = 0; s < ((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2])).Length; s++)
                            {
                                if (((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2]))[s].Columns == null)
                                {
                                    break;
                                }

                                //差込項目は最初だけ
                                m = ((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2]))[s].Columns[0];
                                if (-1 < m)
                                {
                                    documentArea1.Document.Db.Import.CurrentTable.AddColumn(m, _f.Sheets(_f.TargetSheetIndex).Headers[m]);
                                }
                            }

                            // The 'ヘッダー文字' column at index 0 is added only while
                            // blnAddedHeaderChar is false and entry 6 is true.
                            if (!blnAddedHeaderChar && (bool)((System.Collections.ArrayList)e.Argument)[6])
                            {
                                documentArea1.Document.Db.Import.CurrentTable.AddColumn(0, "ヘッダー文字");
                            }

                            // blnAddedHeaderChar is recomputed for each file as whether the
                            // current table has any column. Later it decides whether trimming runs
                            // and whether the item-1 duplicate pass runs.
                            blnAddedHeaderChar = (0 < documentArea1.Document.Db.Import.CurrentTable.Columns.Count);

                            nSubTotal = 0;// 現在処理している個別件数
                            // Every reader gets the same entries, but only readCSV also gets entry
                            // 8. Entries 7 and 8 fall back to false when the list is shorter. A
                            // negative m is a READ_FILE_RESULT code; any other value takes the
                            // success branch.
                            switch (_f.Type)
                            {
                                case "Excel":
                                    m = readExcel(_f
                                        , ((int)((System.Collections.ArrayList)e.Argument)[1])
                                        , ((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2]))
                                        , ((int)((System.Collections.ArrayList)e.Argument)[3])
                                        , ((System.Collections.ArrayList[])((System.Collections.ArrayList)e.Argument)[4])
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[5])
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[6])
                                        , (((System.Collections.ArrayList)e.Argument).Count < 8) ? false : ((bool)(((System.Collections.ArrayList)e.Argument)[7]))
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[9])
                                    );
                                    break;

                                case "CSV":
                                    m = readCSV(_f
                                        , ((int)((System.Collections.ArrayList)e.Argument)[1])
                                        , ((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2]))
                                        , ((int)((System.Collections.ArrayList)e.Argument)[3])
                                        , ((System.Collections.ArrayList[])((System.Collections.ArrayList)e.Argument)[4])
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[5])
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[6])
                                        , (((System.Collections.ArrayList)e.Argument).Count < 8) ? false : ((bool)(((System.Collections.ArrayList)e.Argument)[7]))
                                        , (((System.Collections.ArrayList)e.Argument).Count < 9) ? false : ((bool)(((System.Collections.ArrayList)e.Argument)[8]))
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[9])
                                    );
                                    break;

                                case "Access":
                                    m = readAccess(_f
                                        , (int)((System.Collections.ArrayList)e.Argument)[1]
                                        , ((Sashikomi[])(((System.Collections.ArrayList)e.Argument)[2]))
                                        , (int)((System.Collections.ArrayList)e.Argument)[3]
                                        , ((System.Collections.ArrayList[])((System.Collections.ArrayList)e.Argument)[4])
                                        , (bool)((System.Collections.ArrayList)e.Argument)[5]
                                        , (bool)((System.Collections.ArrayList)e.Argument)[6]
                                        , (((System.Collections.ArrayList)e.Argument).Count < 8) ? false : ((bool)(((System.Collections.ArrayList)e.Argument)[7]))
                                        , ((bool)((System.Collections.ArrayList)e.Argument)[9])
                                    );
                                    break;
                            }
                            if (m < 0)
                            {
                                // Ignore and Abort leave this file skipped, and the loop moves on
                                // to the next. Only CancelThread ends the loop, through e.Cancel.
                                switch (m)
                                {
                                    case (int)READ_FILE_RESULT.Ignore:
                                        break;

                                    case (int)READ_FILE_RESULT.Abort:
                                        break;

                                    case (int)READ_FILE_RESULT.CancelThread:
                                        e.Cancel = true;
                                        break;
                                }
                            }
                            else
                            {
                                // 最近使ったファイルを更新
                                recentDocuments.Update(_f.Name);
                                // i counts the files read successfully. It was reused from the
                                // row-count loop, so it is reset before this loop.
                                i++;

                                try
                                {
                                    // 取り込んだ行が項目１のみならば削除する
                                    n = 0;
                                    // n stays 0 unless rows are deleted, so a file with nothing
                                    // trimmed adds nothing to the error and void counts. The -1
                                    // values mark ids not yet read.
                                    int _idMax = -1;
                                    int _idMaxMax = -1;
                                    int _idMinAvailable = -1;
                                    StringBuilder _stb = new StringBuilder();

                                    // This reads the highest row id of this import, then the
                                    // highest row id with normal status. Trimming goes on only
                                    // when the list has a text column and both values are read,
                                    // they are equal and above 1, so the last row is normal.
                                    _stb.AppendFormat(
                                        "select max(id_row) from t_row where id_import={0} " +
                                        "union all " +
                                        "select max(id_row) from t_row where id_import={0} and status={1}"
                                        , documentArea1.Document.Db.Import.IdImport
                                        , (int)common.DataRowStatus.正常
                                    );

                                    // A reader on the shared command must be closed before that
                                    // command runs again, hence each Close before the next query.
                                    cmd_AtesakiDB.CommandText = _stb.ToString();
                                    _rdrTmp = cmd_AtesakiDB.ExecuteReader();
                                    // An empty import makes max() return null, whose text fails
                                    // TryParse, so no trimming happens.
                                    if (_rdrTmp.Read() && int.TryParse(_rdrTmp[0].ToString(), out _idMax)
                                        && _rdrTmp.Read() && int.TryParse(_rdrTmp[0].ToString(), out _idMaxMax))
                                    {
                                        _rdrTmp.Close();
                                        if (blnAddedHeaderChar && 1 < _idMax && _idMaxMax == _idMax)
                                        {
                                            _stb.Length = 0;
                                            _stb.AppendFormat(
                                                "select max(id_row) from t_row where id_import={0} and status<>{1}"
                                                , documentArea1.Document.Db.Import.IdImport
                                                , (int)common.DataRowStatus.正常
                                            );

                                            cmd_AtesakiDB.CommandText = _stb.ToString();
                                            _rdrTmp = cmd_AtesakiDB.ExecuteReader();
                                            // From the last row, the scan walks back toward the
                                            // last non-normal row and stops at the first row with
                                            // data longer than 0. Rows from n + 1 to _idMax are
                                            // then deleted from both t_row and t_data.
                                            if (_rdrTmp.Read() && _rdrTmp[0] != System.DBNull.Value)
                                            {
                                                _idMinAvailable = (int)_rdrTmp[0];
                                                _rdrTmp.Close();

                                                // For example, take _idMax 120 and a last non-normal
                                                // row of 100, where rows 118 to 120 hold only empty
                                                // data and row 117 has some. The scan stops at 117,
                                                // rows 118 to 120 are deleted and n becomes 3. If
                                                // every row down to 101 is empty, n ends at 100 and
                                                // rows 101 to 120 go.
                                                for (n = _idMax; _idMinAvailable < n; n--)
                                                {
                                                    _stb.Length = 0;
                                                    _stb.AppendFormat(
                                                        "select max(length) from t_data where id_import={0} and id_row={1}"
                                                        , documentArea1.Document.Db.Import.IdImport
                                                        , n
                                                    );
                                                    cmd_AtesakiDB.CommandText = _stb.ToString();
                                                    if (0 < (int)cmd_AtesakiDB.ExecuteScalar())
                                                    {
                                                        break;
                                                    }
                                                }

                                                _stb.Length = 0;
                                                _stb.AppendFormat("delete from t_row where id_row between {0} and {1}", n + 1, _idMax);
                                                cmd_AtesakiDB.CommandText = _stb.ToString();
                                                cmd_AtesakiDB.ExecuteNonQuery();

                                                _stb.Length = 0;
                                                _stb.AppendFormat("delete from t_data where id_row between {0} and {1}", n + 1, _idMax);
                                                cmd_AtesakiDB.CommandText = _stb.ToString();
                                                cmd_AtesakiDB.ExecuteNonQuery();
                                                n = _idMax - n; // 削除した行数
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    // Closing again here covers a query that throws while a reader
                                    // is still open.
                                    if (_rdrTmp != null) { _rdrTmp.Close(); }
                                }

                                // Each deleted row is counted both as an error and as void.
                                nTotalErrorCount += n;
                                nTotalVoidCount += n;
                            }
                    }
                }
                // The duplicate mode decides which passes run. In the FAX-number mode, the
                // item-1 pass runs only when a header column exists, and a FAX-only pass always
                // follows. Every updated row is counted as an error.
                switch ((int)((System.Collections.ArrayList)e.Argument)[3])
                {
                    // Running the item-1 pass first matters. The rows it flags get the
                    // not-matching bit, which the FAX-only pass then leaves out of both its
                    // grouping and its updates.
                    case (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす:
                        if (blnAddedHeaderChar)
                        {
                            nTotalErrorCount += update宛先(true);
                        }
                        nTotalErrorCount += update宛先(false);
                        break;

                    case (int)common.DataOverlayMode.ファックス番号と項目１が同じ行を重複とみなす:
                        nTotalErrorCount += update宛先(blnAddedHeaderChar);
                        break;

                    case (int)common.DataOverlayMode.重複を探さずにすべて上書きする:
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception is reported through errorMessage and ends the work, leaving
                // e.Result unset, unlike the row-limit case.
                errorMessage(ex);
                return;
            }
            finally
            {
                // Both are disposed on every path, including the early returns for the row limit
                // and for cancellation.
                if (cmd_AtesakiDB != null) { cmd_AtesakiDB.Dispose(); }
                if (conn_AtesakiDB != null) { if (conn_AtesakiDB.State == ConnectionState.Open) { conn_AtesakiDB.Close(); } conn_AtesakiDB.Dispose(); }
            }
        }

        /// <summary>
        /// Flags repeated rows of the current import and returns how many rows the updates touched.
        /// It first lists each group of rows that share a FAX number, and with check項目1 also the
        /// same column-0 data, keeping the lowest id_row of each group. Every later row of a group
        /// is then flagged and excluded from sending. Rows already marked duplicate or not matching
        /// are left out of the grouping.
        /// </summary>
        private int update宛先(bool check項目1)
        {
            OleDbDataReader _rdrUpdate;
            ArrayList _alIdRow = new ArrayList();
            ArrayList _alAtena_FAX = new ArrayList();
            ArrayList _alItem1 = new ArrayList();

            int i;
            int _iCount = 0;
            StringBuilder _stbQuery = new StringBuilder();

            // With check項目1, the match joins t_data on column 0, the index under which
            // bwCleanup_DoWork adds 'ヘッダー文字'. The matching rows get the not-matching flag rather
            // than the duplicate flag.
            if (check項目1)
            {
                bwCleanup.ReportProgress(0, " 重複データがないか確認しています...");
                _stbQuery.AppendFormat(
                    "select min(r.id_row) as id, fax_nohyphen as FAX番号, data as 項目1 from t_row as r, t_data as d where r.id_import={0} and r.id_row=d.id_row and d.id_column=0 and 0=(status and {1}) and 0=(status and {2}) group by fax_nohyphen, data having count(fax_nohyphen)>1"
                    , documentArea1.Document.Db.Import.IdImport
                    , ((int)common.DataRowStatus.重複)
                    , ((int)common.DataRowStatus.条件に合わない)
                );
            }
            else
            {
                bwCleanup.ReportProgress(0, " FAX番号が重複していないか確認しています...");
                _stbQuery.AppendFormat(
                    "select min(id_row) as id, fax_nohyphen as FAX番号 from t_row where id_import={0} and 0=(status and {1}) and 0=(status and {2}) group by fax_nohyphen having count(fax_nohyphen)>1"
                    , documentArea1.Document.Db.Import.IdImport
                    , ((int)common.DataRowStatus.重複)
                    , ((int)common.DataRowStatus.条件に合わない)
                );
            }
            cmd_AtesakiDB.CommandText = _stbQuery.ToString();
            _rdrUpdate = cmd_AtesakiDB.ExecuteReader();
            // All groups are read into the lists, and the reader is closed before any update runs,
            // because the same command is reused for each update.
            while (_rdrUpdate.Read())
            {
                if (check項目1)
                {
                    _alItem1.Add(_rdrUpdate["項目1"]);
                    _alIdRow.Add(_rdrUpdate["id"]);
                    _alAtena_FAX.Add(_rdrUpdate["FAX番号"]);
                }
                else
                {
                    _alIdRow.Add(_rdrUpdate["id"]);
                    _alAtena_FAX.Add(_rdrUpdate["FAX番号"]);
                }
            }
            _rdrUpdate.Close();
            string _text = "";
            // For example, if rows 5, 9 and 12 of this import share a FAX number and carry neither
            // flag, the group's minimum is 5. The update flags 9 and 12 and adds 2 to the count.
            for (i = 0; i < _alIdRow.Count; i++)
            {
                _stbQuery = new StringBuilder();
                // Parameters are cleared for each group and again after the loop, so no values
                // carry into the next command on the shared cmd_AtesakiDB.
                cmd_AtesakiDB.Parameters.Clear();
                if (check項目1)
                {
                    _text = " 重複データを整理しています";
                    // The status flag is added as a number. In both updates, the filter on the
                    // not-matching bit keeps rows that already have that bit from being counted
                    // again.
                    _stbQuery.AppendFormat(
                        "update t_row as r, t_data as d set r.status=r.status+{0}, r.flag_send=false where r.id_import={1} and r.id_row>{2} and r.id_row=d.id_row and d.id_column=0 and d.data=? and r.fax_nohyphen=? and 0=(r.status and {0})"
                        , ((int)common.DataRowStatus.条件に合わない)
                        , documentArea1.Document.Db.Import.IdImport
                        , _alIdRow[i].ToString()
                    );
                    // OLE DB parameters bind by position, not by name, so @data must be added
                    // before @fax to match the order of the ? marks.
                    cmd_AtesakiDB.Parameters.AddWithValue("@data", _alItem1[i].ToString());
                    cmd_AtesakiDB.Parameters.AddWithValue("@fax", _alAtena_FAX[i].ToString());
                }
                else
                {
                    _text = " 重複したFAX番号を整理しています";
                    _stbQuery.AppendFormat(
                        "update t_row as r set r.status=r.status+{0}, r.flag_send=false where r.id_import={1} and r.id_row>{2} and r.fax_nohyphen=? and 0=(r.status and {3})"
                        , ((int)common.DataRowStatus.重複)
                        , documentArea1.Document.Db.Import.IdImport
                        , _alIdRow[i].ToString()
                        , ((int)common.DataRowStatus.条件に合わない)
                    );
                    cmd_AtesakiDB.Parameters.AddWithValue("@fax", _alAtena_FAX[i].ToString());
                }

                // Progress climbs from 0 to just below 90 across the groups and then jumps to 100;
                // four groups report 0, 22, 45 and 67. The loop runs only when groups exist, so
                // the count is never zero here.
                bwCleanup.ReportProgress(i * 90 / _alIdRow.Count, _text);

                cmd_AtesakiDB.CommandText = _stbQuery.ToString();
                _iCount += cmd_AtesakiDB.ExecuteNonQuery();
            }
            cmd_AtesakiDB.Parameters.Clear();
            // With no groups, _text is still empty, so 100 is reported with an empty message.
            bwCleanup.ReportProgress(100, _text);
            return _iCount;
        }

    }
}
