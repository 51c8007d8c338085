/*
 * Shows, filters, sorts, edits and deletes the imported FAX list rows in the c1dbResult grid, and
 * keeps the summary labels and the document preview in step with them. Each refresh runs the same
 * chain: Db.GetImportedData(true), then reloadResultTable to rebuild Db.ResultTable from the
 * display choice and the grid's sort, then updateResultDataGrid to rebind the grid, then
 * setNumText to recount the totals. A cell edit recomputes the row's status from duplicate checks,
 * error reasons and the exclusion list, and writes the row through Db.InsertRow or Db.UpdateRow.
 * Edits and deletions then call updateDupe, which re-marks the duplicate bits of rows that share a
 * digits-only FAX number by sending OleDb queries straight to t_row and t_data. The counter fields
 * DataNum, SendNum, ErrorNum, ExclusiveNum and NoFaxNum are shared by all these paths, and
 * setNumText overwrites them from the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Text.RegularExpressions;
using BizDraw.Controls;
using BizDraw.Core;
using BizDraw.Objects;
using AtesakiDb;

namespace alleTia
{
    public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Bit mask for the send flag check. A row with a non-zero status may have its send flag
        /// changed only when its status shares a bit with this value. BeforeColEdit and the
        /// send-flag case of AfterColEdit both apply this test.
        /// </summary>
        private const int SendFlagEditableStatus = 960;

        /// <summary>
        /// Replaces Db.ResultTable but does not touch the grid, so a caller must follow it with
        /// updateResultDataGrid for the change to show. For example, grid column 7 sorted
        /// descending gives the order string "項目3 desc".
        /// </summary>
        private void reloadResultTable()
        {
            int colIdx;
            // Stays empty when no sorted column maps to a field, so GetRows then receives no order
            // column.
            string _newColumnName = "";

            // The first sorted column decides the ORDER BY. Column 2 maps to FAX番号, grid column n
            // > 4 maps to 項目(n-4), and a sort on any other column is ignored.
            for (colIdx = 0; colIdx < c1dbResult.Columns.Count; colIdx++)
            {
                if (c1dbResult.Columns[colIdx].SortDirection != C1.Win.C1TrueDBGrid.SortDirEnum.None)
                {
                    switch (colIdx)
                    {
                        case 2:
                            _newColumnName = "FAX番号";
                            break;
                        default:
                            // With this mapping, grid column 5 gives 項目1.
                            if (colIdx > 4)
                            {
                                _newColumnName = string.Format("項目{0}", (colIdx - 4));
                            }
                            break;
                    }
                    // An unmapped sorted column, such as column 3, leaves the name empty, so the
                    // scan moves on to the next sorted column instead of stopping.
                    if (_newColumnName != "")
                    {
                        if (c1dbResult.Columns[colIdx].SortDirection == C1.Win.C1TrueDBGrid.SortDirEnum.Descending)
                        {
                            _newColumnName = _newColumnName + " desc";
                        }
                        // Only the first mapped sorted column counts; sort directions on any later
                        // columns are ignored.
                        break;
                    }
                }
            }

            // The filter comes from the display combo index: 0 all rows, 1 send targets only, 2
            // rows with a status.
            documentArea1.Document.Db.ResultTable = documentArea1.Document.Db.GetRows(getConditionForResult(cmbDisplayResult.SelectedIndex), _newColumnName);
        }

        /// <summary>
        /// Rebinding resets the grid's sort marks, current cell and scroll position. This method
        /// saves all of them before SetDataBinding and puts them back afterwards. A missing Db or
        /// ResultTable only unbinds the grid.
        /// </summary>
        private void updateResultDataGrid()
        {
            int colIdx;

            if (((documentArea1.Document.Db == null)) || ((documentArea1.Document.Db.ResultTable == null)))
            {
                c1dbResult.DataSource = null;
                return;
            }

            C1.Win.C1TrueDBGrid.SortDirEnum[] ColumnSortDirection = new C1.Win.C1TrueDBGrid.SortDirEnum[c1dbResult.Columns.Count];

            int firstRow = c1dbResult.FirstRow;

            for (colIdx = 0; colIdx < c1dbResult.Columns.Count; colIdx++)
            {
                ColumnSortDirection[colIdx] = c1dbResult.Columns[colIdx].SortDirection;
            }
            int crtColSav = c1dbResult.Col;
            int crtRowSav = c1dbResult.Row;

            c1dbResult.SetDataBinding(documentArea1.Document.Db.ResultTable, documentArea1.Document.Db.ResultTable.TableName, true);
            c1dbResult.Col = crtColSav;
            c1dbResult.Row = crtRowSav;
            // Db.Cursor is one-based while the grid row is zero-based: grid row 0 gives cursor 1.
            // RowColChange uses the same mapping, and the panel refresh then redraws the preview
            // for that row.
            documentArea1.Document.Db.Cursor = c1dbResult.Row + 1;

            documentArea1.Panel.Refresh();

            for (colIdx = 0; colIdx < c1dbResult.Columns.Count; colIdx++)
            {
                c1dbResult.Columns[colIdx].SortDirection = ColumnSortDirection[colIdx];
            }

            // If the saved first visible row cannot be assigned to the rebound grid, it scrolls to
            // the top instead.
            try
            {
                c1dbResult.FirstRow = firstRow;
            }
            catch
            {
                c1dbResult.FirstRow = 0;
            }
        }

        /// <summary>
        /// Returns an empty condition for any combo index other than 0, 1 or 2, and for index 0
        /// when the checkbox is off.
        /// </summary>
        private string getConditionForResult(int type)
        {
            StringBuilder condition = new StringBuilder();

            switch (type)
            {
                case 0:
                    if (chkNoFaxNoDisplay.Checked)
                    {
                        // Produces "0=(エラー % 2)", which keeps only rows whose status value is
                        // even.
                        condition.AppendFormat("0=(エラー % {0})", 2);
                    }
                    break;
                case 1:
                    condition.Append("送信フラグ=true");
                    break;
                case 2:
                    if (chkNoFaxNoDisplay.Checked)
                    {
                        // With the checkbox checked, the strict comparison leaves out rows whose
                        // status equals FAX番号なし itself; unchecked, the >= comparison keeps them.
                        condition.AppendFormat("エラー>{0}", (int)STATUS.FAX番号なし);
                    }
                    else
                    {
                        condition.AppendFormat("エラー>={0}", (int)STATUS.FAX番号なし);
                    }
                    break;
            }
            return condition.ToString();
        }

        /// <summary>
        /// Recounts all five totals from the database and overwrites the fields, so any increments
        /// or decrements made earlier by AfterColEdit or deleteResultRows are replaced here. Errors
        /// are counted in the status range 2 to 1023, exclusions from STATUS.除外番号 upward, and
        /// missing numbers only where the status equals STATUS.FAX番号なし.
        /// </summary>
        private void setNumText()
        {
            DataNum = documentArea1.Document.Db.GetConditionedRowCount("1=1");
            SendNum = documentArea1.Document.Db.GetConditionedRowCount("送信フラグ=true");
            ErrorNum = documentArea1.Document.Db.GetConditionedRowCount("2<=エラー and エラー<=1023");
            ExclusiveNum = documentArea1.Document.Db.GetConditionedRowCount(string.Format("{0}<=エラー", (int)STATUS.除外番号));
            NoFaxNum = documentArea1.Document.Db.GetConditionedRowCount(string.Format("エラー={0}", (int)STATUS.FAX番号なし));

            setNumText(DataNum, SendNum, ErrorNum, ExclusiveNum, NoFaxNum);

        }

        private void setNumText(int NumData, int NumSend, int NumError, int NumExclusive, int NumNoFax)
        {
            // The #,##0 format adds thousands separators, so 12345 is shown as "12,345".
            lbDataNum.Text = string.Format("（全 {0:#,##0}件／送信対象 {1:#,##0}件／", NumData, NumSend);

            if (NumError < 1)
            {
                lbErrorNum.ForeColor = System.Drawing.SystemColors.ControlText;
            }
            else
            {
                lbErrorNum.ForeColor = System.Drawing.Color.Red;
            }
            lbErrorNum.Text = string.Format("エラー {0:#,##0}件", NumError);
            lbNoFaxNum.Text = string.Format("（除外番号 {0:#,##0}件）／番号なし {1:#,##0}件）", NumExclusive, NumNoFax);

            // Both ribbon groups stay disabled while the list has no rows.
            SetRibbonGroupSashikomiEnabled(NumData > 0);
            SetRibbonGroupSendFaxEnabled(NumData > 0);
        }

        private string getStringFromReader(object obj)
        {
            // Maps both DBNull and null to an empty string.
            return obj != System.DBNull.Value && obj != null ? obj.ToString() : "";
        }

        //ここからイベント
        #region resultDataGrid..event
        private void c1fgPreview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            fg_MouseMoveTooltip(sender, e);
        }

        private void c1dbResult_DataSourceChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs before a cell edit starts and may cancel it. It stores the current send flag in
        /// _old_flag_send, reading an empty flag cell as true. It also stores the cell's text in
        /// oldCellValue, which AfterColEdit uses to detect a real change and to roll the edit back.
        /// </summary>
        private void c1dbResult_BeforeColEdit(object sender, C1.Win.C1TrueDBGrid.BeforeColEditEventArgs e)
        {
            C1.Win.C1TrueDBGrid.C1TrueDBGrid c1db = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)sender;

            Console.WriteLine("c1dbResult_BeforeColEdit");
            _old_flag_send = (c1db[c1db.Row, "送信フラグ"].ToString() == "" || bool.Parse(c1db[c1db.Row, "送信フラグ"].ToString()));

            switch (e.Column.Name)
            {
                case "整理番号": break;
                case "FAX番号":
                case "エラー":
                    // The number and status columns cannot be edited in the grid, and the status
                    // bar text is cleared.
                    e.Cancel = true;
                    stStatus.Text = "";
                    break;
                case "送信フラグ":
                    // The send flag is editable when the row's status is 0 or shares at least one
                    // bit with SendFlagEditableStatus, as AfterColEdit allows.
                    if ((int.Parse(c1db[c1db.Row, "エラー"].ToString()) > 0) && ((int.Parse(c1db[c1db.Row, "エラー"].ToString()) & SendFlagEditableStatus) == 0))
                    {
                        e.Cancel = true;
                    }
                    break;
                default: break;
            }
            // oldCellValue is updated only for edits that go ahead, so a cancelled edit keeps the
            // previous value.
            if (!e.Cancel)
            {
                oldCellValue = c1db[c1db.Row, e.Column.Name].ToString();
            }
        }

        /// <summary>
        /// Recomputes and stores the status of the edited row, and does nothing if the cell text
        /// still equals oldCellValue. A row whose 整理番号 is not a number is treated as new and
        /// inserted. Otherwise the row is updated, and a rejected or declined mail-merge frame
        /// check writes the old data back. It then adjusts the counters, copies the final values
        /// into the grid row, reruns updateDupe and refreshes everything.
        /// </summary>
        private void c1dbResult_AfterColEdit(object sender, C1.Win.C1TrueDBGrid.ColEventArgs e)
        {
            C1.Win.C1TrueDBGrid.C1TrueDBGrid c1db = (C1.Win.C1TrueDBGrid.C1TrueDBGrid)sender;

            if (c1db.Columns[e.ColIndex].CellValue(c1db.Row).ToString() == oldCellValue)
            {
                return;
            }

            try
            {
                // The handler is detached so this method is not re-entered while it writes cells.
                // The finally block reattaches it on every path, including the early return in the
                // send-flag case.
                c1dbResult.AfterColEdit -= c1dbResult_AfterColEdit;

                int Index;
                string faxNoEntered, faxNoOld;
                List<string> _param = new List<string>();
                List<string> _param2 = new List<string>();
                bool flg_canceledSashikomi = false;
                int editRow = c1db.Row;
                // An empty or non-numeric 整理番号 leaves Index at 0, which later selects InsertRow
                // instead of UpdateRow.
                if (!int.TryParse(IgnoreDBNull(c1db[editRow, "整理番号"]),out Index))
                {
                    Index = 0;
                }
                faxNoEntered = IgnoreDBNull(c1db[editRow, "FAX番号"]);
                faxNoOld = faxNoEntered;
                // A new row starts with the flag true and status 0, because it has no stored
                // values to read.
                bool oldFlag = Index == 0 || bool.Parse(c1db[editRow, "送信フラグ"].ToString());
                STATUS oldStatus = (STATUS)(Index == 0 ? 0 : int.Parse(c1db[editRow, "エラー"].ToString()));

                STATUS _status = STATUS.エラーなし;

                // Grid columns 0 to 4 are fixed, so a count above 5 means data columns exist.
                // _param[0] then holds 項目1, which the duplicate check compares against.
                if (c1db.Columns.Count > 5)
                {
                    _param.Add(IgnoreDBNull(c1db[editRow, "項目1"]));
                }

                switch (e.ColIndex)
                {
                    case 2:
                        // convertFax rewrites the entered number in place. faxNoOld takes the
                        // pre-edit text so a rollback and updateDupe can work on the old number.
                        common.convertFax(ref faxNoEntered);
                        faxNoOld = oldCellValue;
                        break;
                    case 4:
                        // A status that fails the mask check forces the flag back to false and
                        // returns at once. The finally block still reattaches the handler, but the
                        // refresh at the end of this method is skipped.
                        if ((int.Parse(c1db[c1db.Row, "エラー"].ToString()) > 0) && ((int.Parse(c1db[c1db.Row, "エラー"].ToString()) & SendFlagEditableStatus) == 0))
                        {
                                c1db.Columns[e.ColIndex].Value = false;
                                return;
                        }

                        // In mail-merge mode with more than one document item, turning off the
                        // last send target (SendNum 1) is refused and the flag is kept true.
                        if ((SendNum == 1 && _old_flag_send && !oldFlag && !IsNormal && documentArea1.Document.Items.Count > 1))
                        {
                            MessageBox.Show(this, string.Format("差し込み枠が設定されている状態で送信対象件数を0にすることはできません。{0}この操作はキャンセルされます。", Environment.NewLine), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            oldFlag = true;
                        }
                        break;
                    default:
                        // The edited data value is appended as _param[1], normalised by
                        // convertName at that index, and written back into the cell.
                        if (e.ColIndex > 4)
                        {
                            _param.Add(IgnoreDBNull(c1db[editRow, e.ColIndex]));
                            common.convertName(_param, 1);
                            c1db[editRow, e.ColIndex] = _param[1];
                        }
                        break;
                }

                try
                {
                    STATUS _status_dupe = STATUS.エラーなし;

                    StringBuilder strSb = new StringBuilder();
                    // Finds other rows with the same digits-only number and no error; for example
                    // "03-1234-5678" is compared as "0312345678".
                    strSb.AppendFormat("ハイフン無し='{0}' and 整理番号<>{1} and エラー={2}", Regex.Replace(faxNoEntered, "[^0-9]+", ""), Index, (int)STATUS.エラーなし);
                    DataTable sameFaxRows = documentArea1.Document.Db.GetRows(strSb.ToString());
                    if (sameFaxRows.Rows.Count != 0)
                    {
                        // In the mode that treats the same number as a duplicate, a number match
                        // sets FAX番号重複. A match on 項目1 as well sets UnknownError, which replaces
                        // that bit.
                        if (cmbDupeCondition.SelectedIndex == (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす)
                        {
                            _status_dupe = STATUS.FAX番号重複;
                        }
                        if (c1db.Columns.Count > 5)
                        {
                            for (int rowIndex = 0; rowIndex < sameFaxRows.Rows.Count; rowIndex++)
                            {
                                if (sameFaxRows.Rows[rowIndex]["項目1"].ToString() == _param[0])
                                {
                                    _status_dupe = STATUS.UnknownError;
                                    break;
                                }
                            }
                        }
                    }
                    _status |= _status_dupe;

                    // Error reasons are checked only when no duplicate bit was set. Normal mode
                    // checks _param index 0 once. Otherwise _param is rebuilt from all 項目 columns,
                    // and the reason for each item is OR-ed into the status.
                    if (_status == 0)
                    {
                        if (IsNormal)
                        {
                            _status = common.getErrorReasonValue(ref faxNoEntered, _param, 0, IsNormal, IsExpert && chkAllow0x0.Checked);
                        }
                        else
                        {
                            if (c1db.Columns.Count > 5)
                            {
                                _param.Clear();
                                for (int i = 5; i < c1db.Columns.Count; i++)
                                {
                                    _param.Add(IgnoreDBNull(c1db[editRow, string.Format("項目{0}", (i - 4))]));
                                }
                            }
                            for (int i = 0; i < _param.Count; i++)
                            {
                                _status |= common.getErrorReasonValue(ref faxNoEntered, _param, i, IsNormal, chkAllow0x0.Visible && chkAllow0x0.Checked);
                            }
                        }
                    }

                    // The exclusion bit is added on top of whatever status was found, when the
                    // exclusion list is in use.
                    if (chkUseExclusive.Checked && documentArea1.Document.Db.IsExclusive(faxNoEntered))
                    {
                        _status |= STATUS.除外番号;
                    }

                    // Snapshot of the row's current values. Its slots are overwritten below and
                    // then assigned back to the grid row as one array.
                    object[] _objs = ((DataRowView)c1db[editRow]).Row.ItemArray;

                    // _param receives the current values of every 項目 column. _param2 receives the
                    // same values except that the edited column holds oldCellValue; editing grid
                    // column 6 (i == 1) puts the old 項目2 text into _param2. _param2 is the data
                    // used for every rollback.
                    StringBuilder strSb_colName = new StringBuilder();
                    _param.Clear();
                    for (int i = 0; i < c1db.Columns.Count - 5; i++)
                    {
                        strSb_colName.Length = 0;
                        strSb_colName.AppendFormat("項目{0}", (i + 1));
                        _param.Add(IgnoreDBNull(c1db[editRow, strSb_colName.ToString()]));
                        if (i == e.ColIndex - 5)
                        {
                            _param2.Add(oldCellValue);
                        }
                        else
                        {
                            _param2.Add(IgnoreDBNull(c1db[editRow, strSb_colName.ToString()]));
                        }
                    }

                    // A new row gets its send flag from its status (true only for status 0), is
                    // inserted to obtain its 整理番号, is added to the counters, and disables the
                    // mail-merge checkbox.
                    if (Index == 0)
                    {
                        oldFlag = _status == 0;
                        Index = documentArea1.Document.Db.InsertRow(faxNoEntered, _param, (int)_status, oldFlag);
                        DataNum++;
                        if (!oldFlag)
                        {
                            ErrorNum++;
                        }
                        ribbonCheckBoxUseSashikomi.Enabled = false;
                        SetRecordText();
                    }
                    else
                    {
                        documentArea1.Document.Db.UpdateRow(Index.ToString(), faxNoEntered, _param, (int)_status, oldFlag);
                        // A data-column edit in mail-merge mode revalidates the mail-merge frames,
                        // because the new text may no longer fit them.
                        if (e.ColIndex > 4 && !IsNormal)
                        {
                            try
                            {
                                using (Graphics g = CreateGraphics())
                                {
                                    // Keys are indexes into Document.Items. The first key with a
                                    // problem decides: a size overflow asks the user and cancels
                                    // on No, a frame-count overflow always cancels, and either one
                                    // ends the scan.
                                    Dictionary<int, BizDraw.Core.Document.SashikomiStatus> result = documentArea1.Document.ValidateSashikomi(g);
                                    foreach (int key in result.Keys)
                                    {
                                        if (result[key] == BizDraw.Core.Document.SashikomiStatus.枠サイズオーバー)
                                        {
                                            flg_canceledSashikomi = (DialogResult.No == MessageBox.Show(this, string.Format("既に設定されている差し込み枠に文字が収まりません。このまま変更してよろしいですか？{0}{0}　はい ⇒ データを変更します（差し込み枠の修正が必要です）。{0}　いいえ ⇒ データは変更されません。", Environment.NewLine), "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk));
                                            break;
                                        }
                                        if (result[key] == BizDraw.Core.Document.SashikomiStatus.差し込み枠数オーバー)
                                        {
                                            MessageBox.Show(this, "既に設定されている差し込み枠に収まりません。この操作はキャンセルされます。", "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            flg_canceledSashikomi = true;
                                            break;
                                        }
                                    }
                                    // A cancel writes the pre-edit data from _param2 back to the
                                    // database. Otherwise each rectangle is marked valid only when
                                    // its key came back with no error.
                                    if (flg_canceledSashikomi)
                                    {
                                        documentArea1.Document.Db.UpdateRow(Index.ToString(), faxNoEntered, _param2, (int)_status, oldFlag);
                                    }
                                    else
                                    {
                                        foreach (int key in result.Keys)
                                        {
                                            ((DrawRectangle)documentArea1.Document.Items[key]).IsValid = (result[key] == BizDraw.Core.Document.SashikomiStatus.エラーなし);
                                        }
                                    }
                                }
                            }
                            catch (Exception x)
                            {
                                // A failure in the frame check is only written to the console, and
                                // the row update above stays in place.
                                Console.WriteLine(x.Message);
                            }
                        }
                    }

                    // A row that was error-free and now has a status either triggers the
                    // last-send-target guard or increments NoFaxNum or ErrorNum by kind. A row
                    // whose error cleared gets its flag set and decrements ErrorNum.
                    if (oldStatus == 0 && _status != 0)
                    {
                        if (SendNum == 1 && !IsNormal && documentArea1.Document.Items.Count > 1)
                        {
                            MessageBox.Show(this, string.Format("差し込み枠が設定されている状態で送信対象件数が0になるような変更はできません。{0}この操作はキャンセルされます。", Environment.NewLine), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            oldFlag = true;
                            flg_canceledSashikomi = true;
                            // The rollback restores the old number, the old data and the old
                            // status together, with the flag set.
                            documentArea1.Document.Db.UpdateRow(Index.ToString(), faxNoOld, _param2, (int)oldStatus, oldFlag);
                        }
                        else
                        {
                            oldFlag = false;
                            if ((_status & STATUS.FAX番号なし) > 0)
                            {
                                NoFaxNum++;
                            }
                            else
                            {
                                ErrorNum++;
                            }
                        }
                    }
                    else if (oldStatus != 0 && _status == 0)
                    {
                        //エラー解消
                        oldFlag = true;
                        ErrorNum--;
                    }
                    else if (_old_flag_send || !oldFlag)
                    {
                        // When the flag went from on to off, a row whose status is 0 or has the
                        // exclusion bit adds to ExclusiveNum, and any other row adds to ErrorNum.
                        if (_old_flag_send && !oldFlag)
                        {
                            if (_status == 0 || (_status & STATUS.除外番号) == STATUS.除外番号)
                            {
                                ExclusiveNum++;
                            }
                            else
                            {
                                ErrorNum++;
                            }
                        }
                    }

                    // Slots 0 to 4 of the row hold the index, the digits-only number, the number
                    // as entered, the status and the send flag; data columns start at slot 5.
                    _objs[0] = Index;
                    _objs[1] = Regex.Replace(faxNoEntered, "[^0-9]*", "");
                    _objs[2] = faxNoEntered;
                    _objs[3] = _status;
                    _objs[4] = oldFlag;

                    // On a cancel the grid row shows the old number, status and data instead of
                    // the edited ones.
                    if (flg_canceledSashikomi)
                    {
                        _objs[1] = Regex.Replace(faxNoOld, "[^0-9]*", "");
                        _objs[2] = faxNoOld;
                        _objs[3] = oldStatus;
                        _objs[4] = oldFlag;
                        for (int i = 0; i < _param2.Count; i++)
                        {
                            _objs[i + 5] = _param2[i];
                        }
                    }

                    ((DataRowView)c1db[editRow]).Row.ItemArray = _objs;

                    // Duplicates are recomputed only when no cancel happened, the mode is not
                    // overwrite-all, the number is not empty, and the edit was to the number (2)
                    // or the first data column (5). A number edit recomputes the old number's
                    // group before the new one.
                    if (!flg_canceledSashikomi)
                    {
                        if (cmbDupeCondition.SelectedIndex != (int)common.DataOverlayMode.重複を探さずにすべて上書きする && faxNoEntered != "")
                        {
                            if (e.ColIndex == 2 || e.ColIndex == 5)
                            {
                                if (e.ColIndex == 2)
                                {
                                    updateDupe(Index, Regex.Replace(faxNoOld, "[^0-9]*", ""), _objs.Length > 5 ? _objs[5].ToString() : "", cmbDupeCondition.SelectedIndex == (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす);
                                }
                                updateDupe(Index, Regex.Replace(faxNoEntered, "[^0-9]*", ""), _objs.Length > 5 ? _objs[5].ToString() : "", cmbDupeCondition.SelectedIndex == (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす);
                            }
                        }
                        // Writes the final send flag for the row.
                        documentArea1.Document.Db.UpdateRow(Index.ToString(), oldFlag);
                    }
                }
                catch (Exception x)
                {
                    errorMessage(x);
                }
            }
            finally
            {
                c1dbResult.AfterColEdit += c1dbResult_AfterColEdit;
            }

            // Full refresh chain; setNumText at the end replaces the counters adjusted above with
            // fresh database counts.
            documentArea1.Document.Db.GetImportedData(true);

            reloadResultTable();

            updateResultDataGrid();

            setNumText();

            this.Refresh();
        }

        /// <summary>
        /// The grid's own delete is always cancelled. Rows are removed through deleteResultRows
        /// only after the user confirms, and any result other than Cancel counts as confirmed.
        /// </summary>
        private void c1dbResult_BeforeDelete(object sender, C1.Win.C1TrueDBGrid.CancelEventArgs e)
        {
            Console.WriteLine("c1dbResult_BeforeDelete");

            e.Cancel = true;

            switch (MessageBox.Show(this, "データを削除します。よろしいですか？", TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Cancel:
                    return;
                default:
                    deleteResultRows((C1.Win.C1TrueDBGrid.C1TrueDBGrid)sender);
                    break;
            }
        }

        private void c1dbResult_AfterDelete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes every selected row over one shared connection and collects each row's index,
        /// digits-only number and first data column for updateDupe. Any exception is swallowed, but
        /// the finally block still closes the connection and refreshes the grid and totals, and
        /// switches to the preview when no rows remain.
        /// </summary>
        private void deleteResultRows(C1.Win.C1TrueDBGrid.C1TrueDBGrid c1db)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            int rowIdx;

            try
            {
                List<int> Index = new List<int>();
                List<string> nohyphen = new List<string>();
                List<string> data1 = new List<string>();

                documentArea1.Document.Db.OpenDb(ref conn, ref cmd);

                for (rowIdx = 0; rowIdx < c1db.SelectedRows.Count; rowIdx++)
                {
                    documentArea1.Document.Db.DeleteRow(ref conn, ref cmd, c1db[c1db.SelectedRows[rowIdx], "整理番号"].ToString());

                    Index.Add(int.Parse(c1db[c1db.SelectedRows[rowIdx], "整理番号"].ToString()));
                    nohyphen.Add(c1db[c1db.SelectedRows[rowIdx], "ハイフン無し"].ToString());
                    if (c1db.Columns.Count > 5)
                    {
                        // Grid column 5 is the first data column, which updateDupe compares as the
                        // data value.
                        data1.Add(c1db[c1db.SelectedRows[rowIdx], 5].ToString());
                    }

                    DataNum--;
                    // These decrements are temporary, because setNumText in the finally block
                    // recounts all totals.
                    if (int.Parse(c1db[c1db.SelectedRows[rowIdx], "エラー"].ToString()) == (int)STATUS.FAX番号なし)
                    {
                        NoFaxNum--;
                    }
                    else if (int.Parse(c1db[c1db.SelectedRows[rowIdx], "エラー"].ToString()) != (int)STATUS.エラーなし)
                    {
                        ErrorNum--;
                    }
                }

                if (cmbDupeCondition.SelectedIndex != (int)common.DataOverlayMode.重複を探さずにすべて上書きする)
                {
                    updateDupe(ref conn, ref cmd, Index, nohyphen, data1, cmbDupeCondition.SelectedIndex == (int)common.DataOverlayMode.ファックス番号が同じ行を重複とみなす);
                }
            }
            catch { }
            finally
            {
                Db.CloseDb(ref conn, ref cmd);

                documentArea1.Document.Db.GetImportedData(true);

                reloadResultTable();

                updateResultDataGrid();

                setNumText();

                SetRecordText();

                if (documentArea1.Document.Db.RowCount < 1)
                {
                    ActivatePreview();
                }
            }
        }

        /// <summary>
        /// Single-row form of updateDupe. It wraps the values in one-element lists and opens and
        /// closes its own connection; errors are only written to the console.
        /// </summary>
        public void updateDupe(int index, string nohyphen, string data1, bool doCheckNumDupe)
        {
            OleDbConnection conn = null;
            OleDbCommand cmd = null;

            List<int> Index = new List<int>();
            List<string> nohyphen2 = new List<string>();
            List<string> data12 = new List<string>();
            Index.Add(index);
            nohyphen2.Add(nohyphen);
            data12.Add(data1);

            try
            {
                documentArea1.Document.Db.OpenDb(ref conn, ref cmd);
                updateDupe(ref conn, ref cmd, Index, nohyphen2, data12, doCheckNumDupe);
            }
            catch (Exception x)
            {
                Console.WriteLine(x.Message);
            }
            finally
            {
                Db.CloseDb(ref conn, ref cmd);
            }
        }

        /// <summary>
        /// OleDb parameters are positional, so the values must be passed in the same order as the ?
        /// marks in qry. A null value is sent as an empty string.
        /// </summary>
        private static void setCommand(OleDbCommand cmd, string qry, params string[] values)
        {
            cmd.CommandText = qry;
            cmd.Parameters.Clear();
            foreach (string value in values)
            {
                cmd.Parameters.AddWithValue("?", value ?? "");
            }
        }

        /// <summary>
        /// For each entry j it runs two passes over rows of the current import. The first, only
        /// when data columns exist, finds rows matching both number and data: every row but the
        /// earliest id_row gets UnknownError in place of FAX番号重複, and the earliest loses
        /// UnknownError. The second finds rows matching only the number and marks them with
        /// FAX番号重複. Each pass writes status and flag_send back to t_row, with flag_send true only
        /// for status 0.
        /// </summary>
        private void updateDupe(ref OleDbConnection conn, ref OleDbCommand cmd, List<int> index, List<string> nohyphen, List<string> data1, bool doCheckNumDupe)
        {
            OleDbDataReader reader = null;

            List<int> Index = new List<int>();
            List<STATUS> status = new List<STATUS>();
            List<string> data11 = new List<string>();
            Dictionary<int, string> data12 = new Dictionary<int, string>();
            Dictionary<int, string> nohyphen2 = new Dictionary<int, string>();
            Dictionary<int, STATUS> status2 = new Dictionary<int, STATUS>();

            StringBuilder qry = new StringBuilder();

            for (int j = 0; j < index.Count; j++)
            {
                // Each pass has its own try, so a failure is reported and the loop still runs the
                // next pass and the next entry.
                try
                {
                    int columnCount = c1dbResult.Columns.Count;
                    if (columnCount > 5 && data1.Count > 0)
                    {
                        Index.Clear();
                        status.Clear();

                        qry.Length = 0;
                        // The import id is formatted into the text, while the number and data
                        // value go in as parameters.
                        qry.AppendFormat("select r.id_row, status from t_row as r, t_data as d where r.id_import={0} and r.id_row=d.id_row and d.id_column=0 and fax_nohyphen=? and data=? order by r.id_row", documentArea1.Document.Db.Import.IdImport);
                        setCommand(cmd, qry.ToString(), nohyphen[j], data1[j]);
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            Index.Add(int.Parse(reader[0].ToString()));
                            if ((int.Parse(reader[1].ToString()) & (int)STATUS.FAX番号重複) == (int)STATUS.FAX番号重複)
                            {
                                // Subtraction binds before |, so the FAX番号重複 bit is removed and
                                // UnknownError is then set.
                                status.Add((STATUS)(int.Parse(reader[1].ToString()) - (int)STATUS.FAX番号重複 | (int)STATUS.UnknownError));
                            }
                            else
                            {
                                status.Add((STATUS)(int.Parse(reader[1].ToString()) | (int)STATUS.UnknownError));
                            }
                        }
                        reader.Close();

                        if (status.Count > 0)
                        {
                            //重複要確認を除去
                            status[0] = status[0] - (int)STATUS.UnknownError;
                        }

                        for (int i = 0; i < Index.Count; i++)
                        {
                            qry.Length = 0;
                            // flag_send is embedded as the text of a bool, true only where the new
                            // status is 0.
                            qry.AppendFormat("update t_row as r set r.status={0}, r.flag_send={1} where r.id_import={2} and r.id_row={3}", (int)status[i], (status[i] == 0).ToString(), documentArea1.Document.Db.Import.IdImport, Index[i]);
                            setCommand(cmd, qry.ToString());
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception x)
                {
                    errorMessage(x);
                }

                try
                {
                    int columnCount = c1dbResult.Columns.Count;
                    //アチラ側の処理
                    Index.Clear();
                    status.Clear();
                    data11.Clear();

                    data12.Clear();
                    nohyphen2.Clear();
                    status2.Clear();

                    qry.Length = 0;
                    qry.AppendFormat("select r.id_row, status, d.data, r.fax_nohyphen from t_row as r, t_data as d where r.id_import={0} and r.id_row=d.id_row and d.id_column=0 and fax_nohyphen=? order by r.id_row", documentArea1.Document.Db.Import.IdImport);
                    setCommand(cmd, qry.ToString(), nohyphen[j]);
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Rows without UnknownError get FAX番号重複 and have their data recorded in
                        // data11. Rows with UnknownError are kept by id_row, with a candidate
                        // status that drops UnknownError and adds FAX番号重複.
                        if ((int.Parse(reader[1].ToString()) & (int)STATUS.UnknownError) == 0)
                        {
                            Index.Add(int.Parse(reader[0].ToString()));
                            status.Add((STATUS)(int.Parse(reader[1].ToString()) | (int)STATUS.FAX番号重複));
                            data11.Add(reader[2].ToString());
                        }
                        else
                        {
                            data12.Add(int.Parse(reader[0].ToString()), reader[2].ToString());
                            nohyphen2.Add(int.Parse(reader[0].ToString()), reader[3].ToString());
                            status2.Add(int.Parse(reader[0].ToString()), (STATUS)(int.Parse(reader[1].ToString()) - (int)STATUS.UnknownError | (int)STATUS.FAX番号重複));
                        }
                    }
                    reader.Close();

                    // Without at least one row lacking UnknownError, Index stays empty and this
                    // pass writes nothing.
                    if (status.Count > 0)
                    {
                        //重複要確認を除去
                        status[0] = status[0] - (int)STATUS.FAX番号重複;

                        if (data12.Count > 0)
                        {
                            foreach (int key in data12.Keys)
                            {
                                // An UnknownError row whose data matches no plain row is handled
                                // on its own. If it is the only row with that number and data, it
                                // joins the update list with its candidate status.
                                if (!data11.Contains(data12[key]))
                                {
                                    qry.Length = 0;
                                    qry.AppendFormat("select count(*) from t_row as r, t_data as d where r.id_import={0} and r.id_row=d.id_row and d.id_column=0 and fax_nohyphen=? and data=?", documentArea1.Document.Db.Import.IdImport);
                                    setCommand(cmd, qry.ToString(), nohyphen2[key], data12[key]);

                                    if (int.Parse(cmd.ExecuteScalar().ToString()) < 2)
                                    {
                                        Index.Add(key);
                                        status.Add(status2[key]);
                                    }
                                    else
                                    {
                                        List<int> _new_Index = new List<int>();
                                        List<STATUS> _new_status = new List<STATUS>();
                                        bool canProc = true;

                                        qry.Length = 0;
                                        qry.AppendFormat("select r.id_row, status from t_row as r, t_data as d where r.id_import={0} and r.id_row=d.id_row and d.id_column=0 and fax_nohyphen=? and data=? order by r.id_row", documentArea1.Document.Db.Import.IdImport);
                                        setCommand(cmd, qry.ToString(), nohyphen2[key], data12[key]);
                                        reader = cmd.ExecuteReader();
                                        while (reader.Read())
                                        {
                                            _new_Index.Add(int.Parse(reader[0].ToString()));
                                            _new_status.Add((STATUS)int.Parse(reader[1].ToString()));
                                        }
                                        reader.Close();

                                        // A group that already has a status-0 row or a FAX番号重複 row
                                        // is left unchanged. Otherwise only its earliest row is
                                        // rewritten.
                                        for (int i = 0; i < _new_Index.Count; i++)
                                        {
                                            if (_new_status[i] == 0 || (_new_status[i] & STATUS.FAX番号重複) == STATUS.FAX番号重複)
                                            {
                                                canProc = false;
                                                break;
                                            }
                                        }

                                        if (canProc)
                                        {
                                            _new_status[0] = (STATUS)((int)_new_status[0] - (int)STATUS.UnknownError | ((columnCount < 6 || doCheckNumDupe) ? (int)STATUS.FAX番号重複 : 0)); //データ項目が実装されていなければ「重複チェックNG」で扱う

                                            qry.Length = 0;
                                            qry.AppendFormat("update t_row as r set r.status={0} where r.id_import={1} and r.id_row={2}", (int)_new_status[0], documentArea1.Document.Db.Import.IdImport, _new_Index[0]);
                                            setCommand(cmd, qry.ToString());
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    for (int i = 0; i < Index.Count; i++)
                    {
                        //データ項目が実装されていなければ「重複チェックNG」で扱う
                        if (columnCount >= 6 && !doCheckNumDupe && (status[i] & STATUS.FAX番号重複) == STATUS.FAX番号重複)
                        {
                            // With data columns present and number-only duplicates not enforced,
                            // the FAX番号重複 bit is removed again before writing.
                            status[i] = status[i] - (int)STATUS.FAX番号重複;
                        }

                        qry.Length = 0;
                        qry.AppendFormat("update t_row as r set r.status={0}, r.flag_send={1} where r.id_import={2} and r.id_row={3}", (int)status[i], (status[i] == 0).ToString(), documentArea1.Document.Db.Import.IdImport, Index[i]);
                        setCommand(cmd, qry.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception x)
                {
                    errorMessage(x);
                }
            }
        }

        /// <summary>
        /// Rows with a positive status take the fore color and font of the ErrorRow style; an empty
        /// status cell keeps the default style.
        /// </summary>
        private void c1dbResult_FetchRowStyle(object sender, C1.Win.C1TrueDBGrid.FetchRowStyleEventArgs e)
        {
            Console.WriteLine("c1dbResult_FetchRowStyle");

            if ((((C1.Win.C1TrueDBGrid.C1TrueDBGrid)sender).DataSource != null))
            {
                if (c1dbResult[e.Row, "エラー"].ToString() != "")
                {
                    if (int.Parse(c1dbResult[e.Row, "エラー"].ToString()) > 0)
                    {
                        e.CellStyle.ForeColor = c1dbResult.Styles["ErrorRow"].ForeColor;
                        e.CellStyle.Font = c1dbResult.Styles["ErrorRow"].Font;
                    }
                }
            }
        }

        private void cmbDisplayResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The send-target view's condition ignores the checkbox, so the checkbox is disabled
            // there.
            chkNoFaxNoDisplay.Enabled = cmbDisplayResult.SelectedIndex != 1; //1: "送信対象のみ", 

            reloadResultTable();

            try
            {
                // Moving to row 0 before rebinding makes updateResultDataGrid restore the top row
                // for the new view; a failure to move is ignored.
                c1dbResult.Row = 0;
            }
            catch { }
            updateResultDataGrid();
            documentArea1.Panel.Refresh();
        }

        private void chkNoFaxNoDisplay_CheckedChanged(object sender, EventArgs e)
        {
            reloadResultTable();

            updateResultDataGrid();
            documentArea1.Panel.Refresh();
        }

        private void btnResetData_Click(object sender, EventArgs e)
        {
            // The label is cleared and droppedFileForm is called only when resetResult allows
            // discarding.
            if (resetResult())
            {
                lbDataNum.Text = "";
                droppedFileForm();
            }
        }

        /// <summary>
        /// Returns false only when there are unsaved edits and the user answers No; answering Yes
        /// clears bRevised.
        /// </summary>
        private bool resetResult()
        {
            if (bRevised)
            {
                if (MessageBox.Show(this, "作成したリストは編集されましたが保存されていません。" + Environment.NewLine + "保存せずに編集内容を破棄してもよろしいですか？", TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return false;
                }
                bRevised = false;
            }
            return true;
        }

        private void c1dbResult_MouseMove(object sender, MouseEventArgs e)
        {
            db_MouseMoveTooltip(sender, e);
        }

        private void c1dbResult_AfterSort(object sender, C1.Win.C1TrueDBGrid.FilterEventArgs e)
        {
            Console.WriteLine("c1dbResult_AfterSort");

            // Only stores the condition on the Db; reloadResultTable builds its order from the
            // columns' sort directions.
            documentArea1.Document.Db.SortCondition = e.Condition;
        }

        private void c1dbResult_AfterFilter(object sender, C1.Win.C1TrueDBGrid.FilterEventArgs e)
        {
            Console.WriteLine("c1dbResult_AfterFilter");

            documentArea1.Document.Db.FilterCondition = e.Condition;
        }

        private void c1dbResult_RowColChange(object sender, C1.Win.C1TrueDBGrid.RowColChangeEventArgs e)
        {
            Console.WriteLine("c1dbResult_RowColChange");

            // Column-only moves and a LastRow of -1 are ignored. A real row change moves the
            // one-based Db.Cursor and redraws the preview.
            if (c1dbResult.Row != e.LastRow)
            {
                if (e.LastRow == -1)
                {
                    return;
                }

                documentArea1.Document.Db.Cursor = c1dbResult.Row + 1;

                documentArea1.Panel.Refresh();
            }
        }
        #endregion
    }
}
