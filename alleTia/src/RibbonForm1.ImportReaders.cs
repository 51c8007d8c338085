/*
 * Reads address rows from an Excel workbook, a Shift_JIS CSV file or an Access table and inserts
 * each accepted row into the document's address database, reporting progress through the bwCleanup
 * background worker. Each reader loops over its records and calls CountUp to advance the
 * form-level counters and progress. It applies the optional condition groups through Filtering and
 * GetData, then hands the row to MakeSashikomi, which cleans and validates the fax number and
 * merge fields and calls InsertAtesaki. The counters and the deleteNull and _nodata fields persist
 * across rows and calls. RunWorkerCompleted reports the totals, resets the total counters and
 * rebuilds the result grid through SetUIAfterImportData and setResultToGrid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using C1.C1Excel;
using BizDraw.Core;
using LumenWorks.Framework.IO.Csv;
using C1.Win.C1Ribbon;
using ComboBoxEx;

namespace alleTia
{
    public partial class RibbonForm1 : global::C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 不正な文字コードを削除するかどうか
        /// </summary>
        private enum DeleteNull
        {
            /// <summary>
            /// These are the states held in the deleteNull field for control characters found by
            /// CheckNULL. 無い means the user has not been asked yet, so the next hit shows the
            /// Yes/No/Cancel prompt. 削除 strips the characters from every later value. そのまま rejects
            /// each later row for which the check reports them, without asking again.
            /// </summary>
            無い = 0,
            削除,
            そのまま,
            /// <summary>無いの別名</summary>
            未検出 = 無い
        }

        /// <summary>Excelファイルを読み込んで宛先リストに登録する C1XLBook用</summary>
        /// <param name="tfTargetFile"></param>
        /// <param name="PosFax"></param>
        /// <param name="mySashikomi"></param>
        private int readExcel(TargetFile tfTargetFile
                                    , int PosFax
                                    , Sashikomi[] mySashikomi
                                    , int DupeCondition
                                    , ArrayList[] OptionalCondition
                                    , bool IsNormal
                                    , bool ForceInsertChar
                                    , bool Allow0x0
                                    , bool UseExclusive
                                    )
        {
            C1XLBook mySheet = null;
            AtesakiDb.STATUS reason = AtesakiDb.STATUS.エラーなし;
            int id = 0;

            // Callers pass a 1-based column, but the Excel cell index, CSV field index and reader
            // ordinal are 0-based, so column 1 becomes index 0.
            PosFax -= 1;

            try
            {
                mySheet = new C1XLBook();
                try
                {
                    mySheet.Load(tfTargetFile.Name);
                }
                catch (Exception e)
                {
                    errorMessage(e);
                    return (int)READ_FILE_RESULT.Abort;
                }
                // id starts at the skip count and is advanced by CountUp, but the row handed to
                // MakeSashikomi is the loop index, which is the 0-based sheet row. With Skips = 2
                // the first row read is sheet row 2.
                id = tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).Skips;
                for (int index = tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).Skips;
                        index <= mySheet.Sheets[tfTargetFile.TargetSheetName].Rows.Count - 1;
                        index++)
                {
                    // CountUp also advances nSubTotal, the count this method returns, and reports
                    // progress. It runs before filtering, so rows rejected by the conditions still
                    // count as read.
                    CountUp(ref id, ref nSubTotal, ref nNowRowCount, ref reason);
                    // A null first group means no conditions were set, so the row goes straight to
                    // MakeSashikomi without calling Filtering.
                    if ((OptionalCondition[0] == null)
                        || Filtering(mySheet.Sheets[tfTargetFile.TargetSheetName], index, OptionalCondition))
                    {
                        if (!MakeSashikomi(
                                tfTargetFile.Name
                                , tfTargetFile.TargetSheetIndex.ToString() + "\t" + tfTargetFile.TargetSheetName
                                , IgnoreNothing(mySheet.Sheets[tfTargetFile.TargetSheetName].GetCell(index, PosFax))
                                , mySheet.Sheets[tfTargetFile.TargetSheetName]
                                , mySashikomi
                                , index
                                , IsNormal
                                , ForceInsertChar
                                , Allow0x0
                                , false
                                , UseExclusive)
                            )
                        {
                            // MakeSashikomi returns false when the run of empty rows reaches the
                            // allowed limit or the user stops on its error prompt. The rows not
                            // yet read, RowCount minus nSubTotal, are then counted both as void
                            // and as errors before the loop ends. For example, RowCount 500 with
                            // nSubTotal 120 adds 380 to each.
                            nTotalVoidCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                            nTotalErrorCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                        break;
                        }
                    }
                    else
                    {
                        nTotalSkipCount++;
                    }

                    // This is polled after each row, so a CancelAsync, including the one
                    // MakeSashikomi issues when the user picks Cancel on the control-character
                    // prompt, ends the file with CancelThread. The finally block still disposes
                    // the book.
                    if (bwCleanup.CancellationPending)
                    {
                        return (int)READ_FILE_RESULT.CancelThread;
                    }
                }
            }
            catch (Exception ex)
            {
                // Load failures are shown above and end this file with -2. Errors while the rows
                // are read are shown here.
                MessageBox.Show(string.Format("下記のエラーが発生しました。{1}{1}{0}", ex.Message, Environment.NewLine),
                    "申し訳ございません"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                mySheet.Dispose();
            }
            // This returns the form field nSubTotal. The method increments it but never resets it,
            // so the value includes whatever it held on entry.
            return nSubTotal;
        }

        /// <summary>C1XLSheetの中の、NULLとEmptyの値を構う（）</summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private string IgnoreNothing(XLCell cell)
        {
            string sRetVal = null;
            // Both an absent cell and a cell with no value map to "", so callers and the 空である test
            // in EvaluateCondition see missing cells as empty strings.
            if ((cell == null) || (cell.Value == null))
            {
                sRetVal = "";
            }
            else
            {
                sRetVal = cell.Value.ToString();
            }
            return sRetVal;
        }

        /// <summary>CSVファイルを読み込んで宛先リストに登録する</summary>
        /// <param name="tfTargetFile"></param>
        /// <param name="PosFax"></param>
        /// <param name="mySashikomi"></param>
        private int readCSV(TargetFile tfTargetFile
                                    , int PosFax
                                    , Sashikomi[] mySashikomi
                                    , int DupeCondition
                                    , ArrayList[] OptionalCondition
                                    , bool IsNormal
                                    , bool ForceInsertChar
                                    , bool Allow0x0
                                    , bool DeletePrePostFromData
                                    , bool UseExclusive
                                    )
        {
            string FileName = null;
            CsvReader csv = null;
            bool doRetry = false;
            AtesakiDb.STATUS reason = AtesakiDb.STATUS.エラーなし;
            int index = 0;

            FileName = tfTargetFile.Name;

            PosFax -= 1;

            try
            {
                // The file is opened as Shift_JIS with no header row (the second argument is
                // false), so header lines must be dropped through the sheet's Skips setting.
                csv = new CsvReader(new StreamReader(FileName, Encoding.GetEncoding("Shift_JIS")), false);
                // Short records yield "" for missing fields instead of throwing, quoted fields may
                // span lines, and a malformed line is skipped rather than ending the read.
                csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
                csv.SupportsMultiline = true;
                csv.DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine;
            }
            catch (Exception e)
            {
                // The sharing failure is recognised only by this fragment of the exception
                // message, so this branch depends on the message containing exactly that Japanese
                // text.
                if (0 <= e.Message.IndexOf("ほかのユーザーが排他的に開いているか"))
                {
                    switch (MessageBox.Show(this, FileName + "が Excelなどで使用中の可能性があります。" + Environment.NewLine
                        + "使用中のファイルを閉じて[再試行]ボタンをクリックしてください。" + Environment.NewLine
                        + "[無視]ボタンをクリックするとこのファイルを読み飛ばします。", "リストの読み込みに失敗しました", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning))
                    {
                        // Abort ends this file and returns the Abort result to the caller.
                        case System.Windows.Forms.DialogResult.Abort:
                            doRetry = true;
                            return (int)READ_FILE_RESULT.Abort;
                        case System.Windows.Forms.DialogResult.Retry:
                            // Retry re-enters readCSV with the same arguments. PosFax was already
                            // made 0-based above, so 1 is added back to pass the caller's 1-based
                            // column again. Each further Retry adds one level of recursion.
                            return readCSV(tfTargetFile
                                            , PosFax + 1
                                            , mySashikomi
                                            , DupeCondition
                                            , OptionalCondition
                                            , IsNormal
                                            , ForceInsertChar
                                            , Allow0x0
                                            , DeletePrePostFromData
                                            , UseExclusive);
                        case System.Windows.Forms.DialogResult.Ignore:
                            // Ignore skips this file and returns the Ignore result.
                            return (int)READ_FILE_RESULT.Ignore;
                    }
                }
                else
                {
                    // Any other open failure goes through errorMessage. A Cancel answer from that
                    // dialog re-enters readCSV the same way Retry does, and any other answer ends
                    // the file with Abort.
                    doRetry = (errorMessage(e) == DialogResult.Cancel);
                    if (doRetry)
                    {
                        return readCSV(tfTargetFile
                                        , PosFax + 1
                                        , mySashikomi
                                        , DupeCondition
                                        , OptionalCondition
                                        , IsNormal
                                        , ForceInsertChar
                                        , Allow0x0
                                        , DeletePrePostFromData
                                        , UseExclusive);
                    }
                    else
                    {
                        return (int)READ_FILE_RESULT.Abort;
                    }
                }
            }
            try
            {
                // The skipped records are counted into index, so after CountUp the first data
                // record is numbered Skips + 1. With Skips = 1 for a header line, the first data
                // row is reported as row 2. The result of ReadNextRecord is not checked here, so a
                // file shorter than the skip count simply leaves nothing for the while loop.
                for (int skip = 1; skip <= tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).Skips; skip++)
                {
                    index += 1;
                    csv.ReadNextRecord();
                }
                while (csv.ReadNextRecord())
                {
                    CountUp(ref index, ref nSubTotal, ref nNowRowCount, ref reason);
                    // For a CsvReader, Filtering and GetData read fields of the current record and
                    // ignore the row number.
                    if ((OptionalCondition[0] == null)
                        || Filtering(csv, index, OptionalCondition))
                    {
                        // Only this reader forwards DeletePrePostFromData. The Excel and Access
                        // readers pass false, so pre and post strings are stripped from data only
                        // for CSV files. CSV rows also carry an empty sheet name instead of the
                        // index and name joined by a tab.
                        if (!MakeSashikomi(
                                tfTargetFile.Name
                                , ""
                                , csv[PosFax]
                                , csv
                                , mySashikomi
                                , index
                                , IsNormal
                                , ForceInsertChar
                                , Allow0x0
                                , DeletePrePostFromData
                                , UseExclusive)
                            )
                        {
                            nTotalVoidCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                            nTotalErrorCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                        break;
                        }
                    }
                    else
                    {
                        nTotalSkipCount++;
                    }
                    if (bwCleanup.CancellationPending)
                    {
                        return (int)READ_FILE_RESULT.CancelThread;
                    }
                }
            }
            catch (Exception ex)
            {
                // Read errors show the error dialog and fall through to return the count reached
                // so far.
                errorMessage(ex);
            }
            finally
            {
                if (csv != null)
                {
                    csv.Dispose();
                }
            }
            return nSubTotal;
        }

        /// <summary>Accessファイルを読み込んで宛先リストに登録する</summary>
        /// <param name="tfTargetFile"></param>
        /// <param name="PosFax"></param>
        /// <param name="mySashikomi"></param>
        private int readAccess(TargetFile tfTargetFile
                                    , int PosFax
                                    , Sashikomi[] mySashikomi
                                    , int DupeCondition
                                    , ArrayList[] OptionalCondition
                                    , bool IsNormal
                                    , bool ForceInsertChar
                                    , bool Allow0x0
                                    , bool UseExclusive
                                    )
        {
            OleDbConnection objConn = null;
            OleDbCommand cmd = null;
            OleDbDataReader orderReader = null;
            AtesakiDb.STATUS reason = AtesakiDb.STATUS.エラーなし;
            int index = 0;

            PosFax -= 1;

            try
            {
                objConn = new OleDbConnection();
                objConn.ConnectionString = "Provider = Microsoft.Jet.OLEDB.4.0;" +
                        "Data Source = '" + tfTargetFile.Name + "'";
                objConn.Open();

                // Any "]" in the table name is doubled so the bracketed identifier stays closed.
                // The table a]b becomes select * from [a]]b].
                cmd = new OleDbCommand(string.Format("select * from [{0}]", tfTargetFile.TargetSheetName.Replace("]", "]]")), objConn);
                orderReader = cmd.ExecuteReader();

                // No records are skipped here. Skips only offsets the numbering, so with Skips = 0
                // every record is read and the first one is row 1.
                index = tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).Skips;
                while (orderReader.Read())
                {
                    CountUp(ref index, ref nSubTotal, ref nNowRowCount, ref reason);
                    // For an OleDbDataReader, Filtering and GetData read columns of the current
                    // record by 0-based ordinal and ignore the row number.
                    if ((OptionalCondition[0] == null)
                        || Filtering(orderReader, index, OptionalCondition))
                    {
                        if (!MakeSashikomi(
                                tfTargetFile.Name
                                , tfTargetFile.TargetSheetIndex.ToString() + "\t" + tfTargetFile.TargetSheetName
                                , IgnoreDBNull(orderReader[PosFax])
                                , orderReader
                                , mySashikomi
                                , index
                                , IsNormal
                                , ForceInsertChar
                                , Allow0x0
                                , false
                                , UseExclusive)
                            )
                        {
                            nTotalVoidCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                            nTotalErrorCount += (tfTargetFile.Sheets(tfTargetFile.TargetSheetIndex).RowCount - nSubTotal);
                            break;
                        }
                    }
                    else
                    {
                        nTotalSkipCount++;
                    }
                    if (bwCleanup.CancellationPending)
                    {
                        return (int)READ_FILE_RESULT.CancelThread;
                    }
                }
                orderReader.Close();
            }
            catch (Exception ex)
            {
                // Errors from opening, querying or reading are shown here, and the method still
                // returns the count reached so far.
                MessageBox.Show(string.Format("下記のエラーが発生しました。{1}{1}{0}", ex.Message, Environment.NewLine),
                    "申し訳ございません"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This cleanup runs on every exit, including the CancelThread return. The
                // connection is closed only if it reached the Open state.
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                if (objConn != null)
                {
                    if (objConn.State == ConnectionState.Open)
                    {
                        objConn.Close();
                    }
                    objConn.Dispose();
                }
            }

            return nSubTotal;
        }

        /// <summary>DBNullをぶっちぎる</summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string IgnoreDBNull(object obj)
        {
            string sRetVal = null;
            // DBNull.Value is a single shared instance, so a reference comparison detects it, and
            // NULL columns come back as "".
            if (ReferenceEquals(obj, System.DBNull.Value))
            {
                sRetVal = "";
            }
            else
            {
                sRetVal = obj.ToString();
            }
            return sRetVal;
        }

        /// <summary>カウントアップ。</summary>
        /// <param name="id">処理対象行の番号</param>
        /// <param name="nSubTotal">サブトータル</param>
        /// <param name="nNowRowCount">現在数</param>
        private void CountUp(ref int id, ref int nSubTotal, ref int nNowRowCount, ref AtesakiDb.STATUS reason)
        {
            // id is the caller's row number, nSubTotal is the count the readers return, and
            // nNowRowCount is the running total shown in the status text.
            id++;
            nSubTotal++;
            nNowRowCount++;
            // The caller's reason is reset to no error, so each row starts with a clear status.
            reason = AtesakiDb.STATUS.エラーなし;
            // The percentage uses integer arithmetic: 37 rows of 200 gives 3700 / 200 = 18.
            // nTotalRowCount must be above zero before the first row or the division throws. If
            // more rows are read than were counted, the value passes 100, and
            // bwCleanup_ProgressChanged then leaves the bar unchanged.
            bwCleanup.ReportProgress(nNowRowCount * 100 / nTotalRowCount, string.Format(" チェック中 ({0:#,##0}／{1:#,##0})", nNowRowCount, nTotalRowCount));
        }

        /// <summary>条件のフィルタリングをして True/False を返す（） OptionalCondition(4)まで扱う</summary>
        /// <param name="RowData"></param>
        /// <param name="row"></param>
        /// <param name="OptionalCondition"></param>
        /// <returns></returns>
        private bool Filtering(object RowData, int row, ArrayList[] OptionalCondition)
        {
            int i = 0;
            bool pResult = false;
            // pAndOr records whether the previous condition was marked AND and so decides how the
            // next one combines. It is declared outside the group loop, so the last condition of
            // one group sets it for the first condition of the next.
            bool pAndOr = false;
            List<bool> result = new List<bool>();
            // Up to five groups, OptionalCondition[0] to [4], are read. The array must hold five
            // entries unless a null entry ends the list earlier.
            const int MAXCONDITION = 5;

            for (i = 0; i < MAXCONDITION; i++)
            {
                pResult = false;
                if (OptionalCondition[i] == null)
                {
                    break;
                }
                // Within a group, conditions combine strictly left to right with no precedence. A
                // AND B OR C gives (A and B) or C, and A OR B AND C gives (A or B) and C. Under
                // AND, a result that is already false skips evaluating the next condition.
                foreach (AtesakiDb.ConditionStruct obj in OptionalCondition[i])
                {
                    if (pAndOr)
                    {
                        if (pResult)
                        {
                            // obj.Column is 1-based, hence the minus one for GetData.
                            pResult &= EvaluateCondition(GetData(RowData, row, obj.Column - 1), obj.Value, obj.Condition);
                        }
                    }
                    else
                    {
                        pResult |= EvaluateCondition(GetData(RowData, row, obj.Column - 1), obj.Value, obj.Condition);
                    }
                    pAndOr = obj.AndOr == common.CONDITION_AND_OR_VALUE.IS_AND;
                }
                result.Add(pResult);
            }
            pResult = false;
            // Groups are joined by OR, so the row passes when any evaluated group is true. With no
            // group at all the result is false.
            for (i = 0; i < result.Count; i++)
            {
                pResult |= result[i];
            }
            return pResult;
        }

        /// <summary>選択されている条件を満たすかどうか</summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <param name="conditionNum"></param>
        /// <returns></returns>
        private bool EvaluateCondition(string source, string dest, int conditionNum)
        {
            bool pResult = false;
            // conditionNum selects one of fourteen tests, 0 to 13, and any other number returns
            // false. source must not be null for tests 2 to 13, which call IndexOf or Length on
            // it.
            switch (conditionNum)
            {
                case 0: // 空である
                    pResult = (source == "");
                    break;
                case 1: // 空でない
                    pResult = (source != "");
                    break;
                case 2: // 含む
                    // string.IndexOf(string) compares using the current culture. An empty dest is
                    // found at position 0, so 含む and で始まる are true, and their negations false, for
                    // an empty search value.
                    pResult = (-1 < source.IndexOf(dest));
                    break;
                case 3: // 含まない
                    pResult = (-1 == source.IndexOf(dest));
                    break;
                case 4: // 等しい
                    pResult = (source == dest);
                    break;
                case 5: // 等しくない
                    pResult = (source != dest);
                    break;
                case 6: // で始まる
                    pResult = (0 == source.IndexOf(dest));
                    break;
                case 7: // で始まらない
                    pResult = (0 != source.IndexOf(dest));
                    break;
                case 8: // で終わる
                    // The length guard keeps Substring in range. With source "ABC" and dest "BC",
                    // Substring(1, 2) is "BC", so で終わる is true. An empty dest always matches.
                    pResult = ((source.Length >= dest.Length)
                        && (dest == source.Substring(source.Length - dest.Length, dest.Length)));
                    break;
                case 9: // で終わらない
                    // This is the exact negation of case 8: a dest longer than source cannot be a
                    // suffix, so it counts as not ending with it.
                    pResult = ((source.Length < dest.Length)
                        || ((source.Length >= dest.Length) && (dest != source.Substring(source.Length - dest.Length, dest.Length))));
                    break;
                case 10: // 以上
                    // Both sides must be non-empty and numeric to compare as numbers. Otherwise
                    // string.CompareTo applies, a culture-sensitive text order in which "10" sorts
                    // before "9".
                    if ((0 < source.Length) && (0 < dest.Length) && BizDraw.Core.Common.IsNumeric(source) && BizDraw.Core.Common.IsNumeric(dest))
                    {
                        // int.Parse is used here. A numeric string that is decimal or larger than
                        // int throws, and the reader's handler shows the error and ends the
                        // file.
                        pResult = (int.Parse(source) >= int.Parse(dest));
                    }
                    else
                    {
                        pResult = (0 <= source.CompareTo(dest));
                    }
                    break;
                case 11: // 以下
                    if ((0 < source.Length) && (0 < dest.Length) && BizDraw.Core.Common.IsNumeric(source) && BizDraw.Core.Common.IsNumeric(dest))
                    {
                        pResult = (int.Parse(source) <= int.Parse(dest));
                    }
                    else
                    {
                        // This follows the same numeric-or-text rule as case 10. Compared as
                        // numbers, "10" and "9" give 10 <= 9, which is false.
                        pResult = (0 >= source.CompareTo(dest));
                    }
                    break;
                case 12: // より大きい
                    if ((0 < source.Length) && (0 < dest.Length) && BizDraw.Core.Common.IsNumeric(source) && BizDraw.Core.Common.IsNumeric(dest))
                    {
                        pResult = (int.Parse(source) > int.Parse(dest));
                    }
                    else
                    {
                        pResult = (0 < source.CompareTo(dest));
                    }
                    break;
                case 13: // より小さい
                    if ((0 < source.Length) && (0 < dest.Length) && BizDraw.Core.Common.IsNumeric(source) && BizDraw.Core.Common.IsNumeric(dest))
                    {
                        pResult = (int.Parse(source) < int.Parse(dest));
                    }
                    else
                    {
                        pResult = (0 > source.CompareTo(dest));
                    }
                    break;
            }

            return pResult;
        }

        /// <summary>行Rowの間Indexにあたるセルのデータを返す（）</summary>
        /// <param name="RowData"></param>
        /// <param name="row"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        private string GetData(object RowData, int row, int index)
        {
            // Only an XLSheet uses row. CsvReader and OleDbDataReader return the field of their
            // current record, so the call must happen while that record is current. Any other
            // RowData type yields "". index is 0-based.
            if (RowData is XLSheet)
            {
                return IgnoreNothing(((XLSheet)RowData).GetCell(row, index));
            }
            else if (RowData is CsvReader)
            {
                return ((CsvReader)RowData)[index];
            }
            else if (RowData is OleDbDataReader)
            {
                return IgnoreDBNull(((OleDbDataReader)RowData)[index]);
            }
            return "";
        }

        /// <summary>１件分の差込文を作る、returnで戻す</summary>
        /// <param name="Filename">読み込んでいるファイルの名前</param>
        /// <param name="Fax">FAX番号</param>
        /// <param name="RowData">処理対象の行データ</param>
        /// <param name="mySashikomi">差込文の情報</param>
        /// <param name="row">処理対象行の配列番号</param>
        /// <param name="IsNormal">通常版かどうか</param>
        /// <returns></returns>
        private bool MakeSashikomi(string Filename
                        , string Sheet
                        , string Fax
                        , object RowData
                        , Sashikomi[] mySashikomi
                        , int row
                        , bool IsNormal
                        , bool ForceInsertChar
                        , bool Allow0x0
                        , bool DeletePrePostFromData
                        , bool UseExclusive
                        )
        {
            // There is one builder per merge field, in mySashikomi order. Entries after a field
            // that stops the loop stay null.
            StringBuilder[] sashikomiStr = new StringBuilder[mySashikomi.Length];
            string sTemp = null;
            AtesakiDb.STATUS reason = AtesakiDb.STATUS.エラーなし;
            bool bRetVal = true;

            try
            {
                //.FAX
                if (common.convertFax(ref Fax))
                {
                    // When common.convertFax reports true, the choice stored in deleteNull
                    // applies. With no choice yet, CheckNULL prompts only if the value holds a
                    // control character and otherwise returns None, which matches no case and
                    // leaves both the row and the state unchanged.
                    if (deleteNull == DeleteNull.無い)
                    {
                        switch (CheckNULL(Filename, row, Fax))
                        {
                            case System.Windows.Forms.DialogResult.Yes:
                                deleteNull = DeleteNull.削除;
                                break;
                            case System.Windows.Forms.DialogResult.No:
                                // No rejects this row and sets そのまま, so later rows hitting the
                                // same check are rejected without another prompt.
                                bRetVal = false;
                                deleteNull = DeleteNull.そのまま;
                                break;
                            case System.Windows.Forms.DialogResult.Cancel:
                                bRetVal = false;
                                deleteNull = DeleteNull.そのまま;

                                // Cancel also asks the worker to stop. The reader sees
                                // CancellationPending after this row and returns CancelThread.
                                bwCleanup.CancelAsync();
                                break;
                        }
                    }
                    else
                    {
                        if (deleteNull == DeleteNull.そのまま)
                        {
                            bRetVal = false;
                        }
                    }
                }
                // Stripping runs whenever delete mode is set, whether or not convertFax reported a
                // problem for this value.
                if (deleteNull == DeleteNull.削除)
                {
                    Fax = SyvoFen.String.CharCommon.DeleteNULL(Fax);
                }
                // The validation result is merged into reason. Only a fax that passes has every
                // non-digit removed, so "03-1234-5678" becomes "0312345678", while a failing value
                // keeps its other characters.
                CheckResult(ref reason, common.getErrorReasonValueFax(ref Fax, Allow0x0));
                if (reason == AtesakiDb.STATUS.エラーなし)
                {
                    Fax = Regex.Replace(Fax, "[^0-9]+", "");
                }

                // .差込文情報の作成
                sTemp = "";
                for (int i = 0; i < mySashikomi.Length; i++)
                {
                    // Once a row is rejected, the remaining fields are not built.
                    if (!bRetVal)
                    {
                        break;
                    }
                    sashikomiStr[i] = new StringBuilder();
                    if (mySashikomi[i].Columns != null)
                    {
                        for (int j = 0; j <= mySashikomi[i].Columns.Length - 1; j++)
                        {
                            // Negative column numbers are skipped, so unused slots in Columns can
                            // hold a negative value.
                            if (0 <= (mySashikomi[i].Columns[j]))
                            {
                                sTemp = GetData(RowData, row, mySashikomi[i].Columns[j]) ?? "";
                                sashikomiStr[i].Append(sTemp.Trim(' ').Trim('　'));
                                if (mySashikomi[i].InsertSpace)
                                {
                                    sashikomiStr[i].Append(" ");
                                }
                            }
                        }
                    }

                    // With DeletePrePostFromData, the pre and post strings are removed from the
                    // data instead of added: pre "【", post "】" and data "【ABC】" give "ABC". Each
                    // is removed only at the very start or end, and Regex.Escape keeps its
                    // characters literal.
                    if (DeletePrePostFromData)
                    {
                        sTemp = sashikomiStr[i].ToString().TrimEnd(' ');
                        if (mySashikomi[i].preInsertString != null)
                        {
                            sTemp = Regex.Replace(sTemp, "^" + Regex.Escape(mySashikomi[i].preInsertString), "");
                        }
                        if (mySashikomi[i].postInsertString != null)
                        {
                            sTemp = Regex.Replace(sTemp, Regex.Escape(mySashikomi[i].postInsertString) + "$", "");
                        }
                    }
                    else
                    {
                        // In normal mode without ForceInsertChar, an empty field stays empty
                        // rather than becoming the bare pre and post strings. Otherwise they are
                        // always wrapped around the data, so an empty field gives pre + post.
                        if (IsNormal && !ForceInsertChar)
                        {
                            if (sashikomiStr[i].ToString().TrimEnd(' ') == "")
                            {
                                sTemp = "";
                            }
                            else
                            {
                                sTemp = mySashikomi[i].preInsertString + sashikomiStr[i].ToString().TrimEnd(' ') + mySashikomi[i].postInsertString;
                            }
                        }
                        else
                        {
                            sTemp = mySashikomi[i].preInsertString + sashikomiStr[i].ToString().TrimEnd(' ') + mySashikomi[i].postInsertString;
                        }
                    }

                    // U+00A0 no-break spaces become ordinary spaces before the name check.
                    sTemp = Regex.Replace(sTemp, Microsoft.VisualBasic.Strings.ChrW(0xA0).ToString(), " ");

                    // This applies the same control-character decision as for the fax to each
                    // field, and any prompt shows the field's text.
                    if (common.convertName(ref sTemp, true))
                    {
                        if (deleteNull == DeleteNull.無い)
                        {
                            switch (CheckNULL(Filename, row, sTemp))
                            {
                                case System.Windows.Forms.DialogResult.Yes:
                                    deleteNull = DeleteNull.削除;
                                    break;
                                case System.Windows.Forms.DialogResult.No:
                                    bRetVal = false;
                                    deleteNull = DeleteNull.そのまま;
                                    break;
                                case System.Windows.Forms.DialogResult.Cancel:
                                    bRetVal = false;
                                    deleteNull = DeleteNull.そのまま;

                                    bwCleanup.CancelAsync();
                                    break;
                            }
                        }
                        else
                        {
                            if (deleteNull == DeleteNull.そのまま)
                            {
                                bRetVal = false;
                            }
                        }
                    }

                    // The loop is left before storing, so sashikomiStr[i] keeps the untrimmed
                    // builder and later entries stay null. The !bRetVal test below is checked
                    // first, so those nulls are never read.
                    if (!bRetVal)
                    {
                        break;
                    }
                    if (deleteNull == DeleteNull.削除)
                    {
                        sTemp = SyvoFen.String.CharCommon.DeleteNULL(sTemp);
                    }
                    // Both branches store the value. The check only records any string error in
                    // reason.
                    if (CheckResult(ref reason, common.getErrorReasonValueString(ref sTemp, IsNormal)))
                    {
                        sashikomiStr[i] = new StringBuilder(sTemp);
                    }
                    else
                    {
                        sashikomiStr[i] = new StringBuilder(sTemp);
                    }
                }
                // && binds tighter than ||. A row is void when it was rejected, or when, outside
                // expert mode, the fax and the first field are empty and either normal mode is on
                // or every other field is empty too.
                if ((!bRetVal)
                    || (false == IsExpert)
                    && (string.IsNullOrEmpty(Fax))
                    && (string.IsNullOrEmpty(sashikomiStr[0].ToString().Trim()))
                    && ((IsNormal) || (IsNullFields(sashikomiStr))))
                {
                    // Void rows are counted. Only empty rows, not rejected ones, extend the run in
                    // _nodata, and a rejected row neither extends nor resets it.
                    nTotalVoidCount += 1;
                    if (bRetVal)
                    {
                        _nodata += 1;
                    }
                }
                else
                {
                    // Any row that reaches insertion ends the run of empty rows.
                    _nodata = 0;
                    if (UseExclusive)
                    {
                        // With UseExclusive, a fax the database lists as excluded is still
                        // inserted but flagged 除外番号.
                        if (documentArea1.Document.Db.IsExclusive(Fax))
                        {
                            CheckResult(ref reason, AtesakiDb.STATUS.除外番号);
                        }
                    }
                    if (bRetVal)
                    {
                        // The stored file name keeps only the file part behind "." and the
                        // separator, so "C:\data\list.csv" becomes ".\list.csv" on Windows.
                        this.InsertAtesaki("." + Path.DirectorySeparatorChar + Path.GetFileName(Filename), Sheet, row, Fax, sashikomiStr, reason); //.その情報をINSERT
                    }
                }
            }
            catch (Exception ex)
            {
                // Yes skips the row, and the method continues to the empty-run check below. No
                // returns false, which makes the reader count the remaining rows and stop.
                if (MessageBox.Show(string.Format("{0}の{1:#,##}行目の読み込み中にエラーが発生しました。{2}データが抜けているなど、他の行と異なるフォーマットになっていないかご確認ください。{2}{2}この行を読み飛ばしますか？（「はい」→無視して次の行を読みます：「いいえ」→読み込みを打ち切ります）{2}{2}{3}",
                    Filename, row, Environment.NewLine, ex.Message),
                    "申し訳ございません", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
            }

            // This returns false once the run of consecutive empty rows reaches
            // common.AllowNullRows(). With a limit of 3, the third empty row in a row gives 3 < 3,
            // which is false, and the reader stops the file.
            return _nodata < common.AllowNullRows();
        }
        /// <summary>
        /// Reports true when every field after the first is empty after Trim(), and a single-field
        /// array gives true. Index 0 is left out because the caller tests it separately. The array
        /// must have no null entries from index 1 on, which the caller's short-circuit on !bRetVal
        /// ensures.
        /// </summary>
        private bool IsNullFields(StringBuilder[] sashikomiStr)
        {
            bool bResult = true;
            for (int i = 1; i < sashikomiStr.Length; i++)
            {
                bResult &= string.IsNullOrEmpty(sashikomiStr[i].ToString().Trim());
            }
            return bResult;
        }

        /// <summary>NULLコードを含んでいるか</summary>
        /// <returns></returns>
        private DialogResult CheckNULL(string filename, int num, string sSashikomi)
        {
            string sTemp = "";
            // The class \x00-\x1F covers every C0 control character, tab, CR and LF included, so a
            // CSV field spanning lines also triggers the prompt.
            if (Regex.Match(sSashikomi, @"[\x00-\x1F]+").Success)   // NULLを含んでいるかの比較
            {
                sTemp = "削除";
            }
            if (!string.IsNullOrEmpty(sTemp))
            {
                sTemp = string.Format("{0}の{1:#,##}行目のデータに不正な文字コードが含まれています。{3}このコードを{2}して処理を続けますか？{3}{3}\u3000「はい」→{2}して処理を続けます{3}\u3000「いいえ」→無視して次の行を読みます{3}\u3000「キャンセル」→ファイルの読み込みを打ち切ります"
                    , Path.GetFileName(filename), num, sTemp, Environment.NewLine);
                return MessageBox.Show(sTemp, "ファイルの内容に不備があります", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            }

            // None means nothing was found. MakeSashikomi matches no case for it and keeps the
            // row.
            return DialogResult.None;
        }

        /// <summary>成功したか結果を判断する</summary>
        /// <param name="reason"></param>
        /// <param name="st"></param>
        private bool CheckResult(ref AtesakiDb.STATUS reason, AtesakiDb.STATUS st)
        {
            bool bRetVal = true;
            // STATUS values are combined bitwise, so a row with both fax and name problems carries
            // both flags. nTotalErrorCount rises only for the first problem of a row, because
            // reason is no longer clear after it. Any problem returns false.
            if (st != AtesakiDb.STATUS.エラーなし)
            {
                bRetVal = false;
                if (reason == AtesakiDb.STATUS.エラーなし)
                {
                    nTotalErrorCount++;
                }
                reason = reason | st;
            }
            return bRetVal;
        }

        /// <summary>宛先リストデータベースに登録する</summary>
        /// <param name="filename">元ファイルファイル名</param>
        /// <param name="sheet">元シート</param>
        /// <param name="rowid">元レコード番号</param>
        /// <param name="fax">FAX番号</param>
        /// <param name="sashikomiStr">差込文</param>
        /// <param name="reason">エラー</param>
        /// <returns></returns>
        private bool InsertAtesaki(string filename, string sheet, int rowid, string fax, StringBuilder[] sashikomiStr, AtesakiDb.STATUS reason)
        {
            int inserted = documentArea1.Document.Db.InsertAtesaki(filename, sheet, rowid, fax, sashikomiStr, reason);
            // The database call reports a count, and zero means nothing was inserted, which yields
            // false.
            if (inserted == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>Shift_JISでの文字列のバイト数を調べて返す</summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int LenB(string str)
        {
            // Null counts as "", giving 0. In Shift_JIS, "aあ" is 3 bytes: one for the ASCII letter
            // and two for the kana.
            return Encoding.GetEncoding("Shift_JIS").GetByteCount(str ?? "");
        }

        #region ■■■■■■■■■■【 バックグラウンド ワーカ 】■■■■■■■■■■

        /// <summary>ステータス表示を更新</summary>
        private void bwCleanup_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ribbonStatus.Text = ((string)e.UserState);
            // Only values from 1 to 100 are applied to the bar, so 0 and any overshoot from
            // CountUp leave it unchanged while the status text still updates.
            if (0 < e.ProgressPercentage && e.ProgressPercentage < 101)
            {
                pgProgress.Value = e.ProgressPercentage;
            }
        }

        /// <summary>終わったら作った名簿を開く</summary>
        private void bwCleanup_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                // A cancelled run is reported as hitting the error limit when nTotalErrorCount has
                // reached MAX_ERROR, and otherwise as a plain stop.
                if (MAX_ERROR <= nTotalErrorCount)
                {
                    // The imported count is rows read minus void and skipped rows, so 300 read, 20
                    // void and 30 skipped gives 250. The error figure excludes the void count,
                    // because the readers add unread rows to both totals when they stop early.
                    MessageBox.Show(
                        this
                        , string.Format(
                            "エラー件数が{6}件に達したため、インポートを中止しました。{0}{0}読み込み対象件数：{1}{0}インポート件数：{2}{0}エラー件数：{3}{0}抽出対象外：{4}{0}無視した行：{5}"
                            , Environment.NewLine
                            , nTotalRowCount
                            , nNowRowCount - nTotalVoidCount - nTotalSkipCount
                            , nTotalErrorCount - nTotalVoidCount
                            , nTotalSkipCount
                            , nTotalVoidCount
                            , MAX_ERROR)
                        , RibbonForm1.TITLE
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(
                        this
                        , string.Format(
                            "インポート処理を中止しました。{0}{0}読み込み対象件数：{1}{0}インポート件数：{2}{0}エラー件数：{3}{0}抽出対象外：{4}{0}無視した行：{5}"
                            , Environment.NewLine
                            , nTotalRowCount
                            , nNowRowCount - nTotalVoidCount - nTotalSkipCount
                            , nTotalErrorCount - nTotalVoidCount
                            , nTotalSkipCount
                            , nTotalVoidCount)
                        , RibbonForm1.TITLE
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Information);
                }
            }
            else
            {
                // A null Result is a normal finish, and a non-null Result selects the row-limit
                // message. On a normal finish the counts use nTotalRowCount rather than
                // nNowRowCount.
                if (e.Result == null)
                {
                    MessageBox.Show(
                        this
                        , string.Format("宛先ファイルの読み込みが完了しました。{0}{0}読み込み対象件数：{1}{0}インポート件数：{2}{0}エラー件数：{3}{0}抽出対象外：{4}{0}無視した行：{5}"
                                        , Environment.NewLine
                                        , nTotalRowCount
                                        , nTotalRowCount - nTotalVoidCount - nTotalSkipCount
                                        , nTotalErrorCount - nTotalVoidCount
                                        , nTotalSkipCount
                                        , nTotalVoidCount)
                        , RibbonForm1.TITLE
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Information);
                    ribbonStatus.Text = " 読み込みが完了しました";
                }
                else
                {
                    MessageBox.Show(
                        this
                        , string.Format(
                            "読み込み対象件数が{2:#,##0}件を超えるため、インポート処理を中止しました。{0}{0}読み込み対象件数：{1}"
                            , Environment.NewLine
                            , nTotalRowCount
                            , common.DataRowMax())
                        , RibbonForm1.TITLE
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Information);
                    ribbonStatus.Text = " 中止しました";

                    droppedFileForm();
                    disableStatusBar();
                    tabAtesaki.SelectedIndex = 0; // フォームの名簿を開くタブを表示

                    // This return skips the cursor setting, the counter reset and the UI update
                    // below.
                    return;
                }
            }

            // The cursor points at the first record when any rows were counted, and is 0 when none
            // were.
            documentArea1.Document.Db.Cursor = (0 < nTotalRowCount) ? 1 : 0;

            madeListForm();

            // The readers only add to these counters, so they are cleared here before the next
            // import.
            nNowRowCount = 0;
            nTotalRowCount = 0;
            nTotalErrorCount = 0;
            nTotalVoidCount = 0;
            nTotalSkipCount = 0;

            disableStatusBar();

            // The ribbon tab is switched only when the import was not cancelled.
            SetUIAfterImportData(!e.Cancelled);
        }

        private void SetUIAfterImportData(bool updateMenuTab)
        {
            // Layout stays suspended and NoUpdate stays true for the whole rebuild. Both are
            // restored before UpdateBackGround runs.
            this.documentArea1.SuspendLayout();
            NoUpdate = true;
            ribbonCheckBoxUseSashikomi.Enabled = false;
            // setResultToGrid reads cmbDisplayResult.SelectedIndex to choose the row filter before
            // that index is set further down in this method.
            setResultToGrid();
            documentArea1.Document.Db.GetImportedData(true);
            documentArea1.Document.Db.ResetRowCount();
            SetRecordText();
            this.SetRibbonGroupSendFaxEnabled(!NoPicture());
            if (updateMenuTab)
            {
                // Expert mode selects ribbonTabAtesaki, otherwise normal mode selects
                // ribbonTabSend, and any other case selects ribbonTabSashikomi.
                if (IsExpert)
                {
                    ribbonTabAtesaki.Selected = true;
                }
                else if (IsNormal)
                {
                    ribbonTabSend.Selected = true;
                }
                else
                {
                    ribbonTabSashikomi.Selected = true;
                }
            }
            // Index 2 matches the エラー=-1 filter in setResultToGrid, and index 0 shows all rows.
            cmbDisplayResult.SelectedIndex = this.IsExpert ? 2 : 0;
            tabAtesaki.SelectedIndex = 1; // フォームの宛先リストを開くタブを表示
            NoUpdate = false;
            this.documentArea1.ResumeLayout();
            UpdateBackGround();
        }

        /// <summary>エラー内容のレポートをグリッドで表示させる（）</summary>
        private void setResultToGrid()
        {
            int i = 0;
            SetMouseCursorWait();
            c1dbResult.SuspendLayout();
            try
            {
                this.reloadResultTable();

                if (documentArea1.Document.Db.ResultTable == null)
                {
                // Returning here still runs the finally block, so the connection cleanup, filter,
                // cursor and layout resume happen even without a result table.
                return;
                }

                c1dbResult.SetDataBinding(documentArea1.Document.Db.ResultTable, documentArea1.Document.Db.ResultTable.TableName, false);

                // Columns are looked up by name, so the result table must contain 整理番号, ハイフン無し,
                // 送信フラグ and エラー. Otherwise this block throws and the catch shows the message with
                // its stack trace.
                this.c1dbResult.Splits[0,0].DisplayColumns["整理番号"].Visible = false;
                this.c1dbResult.Splits[0, 0].DisplayColumns["ハイフン無し"].Visible = false;

                c1dbResult.Splits[0,0].DisplayColumns["送信フラグ"].Visible = true;
                // The flag column is shown as check boxes in a 32-pixel column with a centred
                // heading.
                c1dbResult.Splits[0, 0].DisplayColumns["送信フラグ"].DataColumn.ValueItems.Presentation = C1.Win.C1TrueDBGrid.PresentationEnum.CheckBox;
                c1dbResult.Splits[0, 0].DisplayColumns["送信フラグ"].DataColumn.ValueItems.Translate = true;
                c1dbResult.Splits[0, 0].DisplayColumns["送信フラグ"].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
                c1dbResult.Splits[0, 0].DisplayColumns["送信フラグ"].Width = 32;

                c1dbResult.Splits[0,0].DisplayColumns["エラー"].DataColumn.ValueItems.Translate = true;
                c1dbResult.Splits[0,0].DisplayColumns["エラー"].Style.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;
                c1dbResult.Splits[0,0].DisplayColumns["エラー"].Style.WrapText = true;

                // Captions are copied from the DataTable by position for every column but the
                // first, so grid columns and table columns must stay in the same order.
                for (i = 1; i <= c1dbResult.Splits[0, 0].DisplayColumns.Count - 1; i++)
                {
                   c1dbResult.Splits[0,0].DisplayColumns[i].DataColumn.Caption = ((DataTable)c1dbResult.DataSource).Columns[i].Caption;
                   c1dbResult.Splits[0, 0].DisplayColumns[i].HeadingStyle.HorizontalAlignment = C1.Win.C1TrueDBGrid.AlignHorzEnum.Center;
                }

                // A translation is added for each code from 0 to 1023, covering every combination
                // of the lowest ten STATUS bits, so combined error flags show as text from
                // common.getErrorReasonString.
                for (i = 0; i < 1024; i++)
                {
                    c1dbResult.Splits[0,0].DisplayColumns["エラー"].DataColumn.ValueItems.Values.Add(new C1.Win.C1TrueDBGrid.ValueItem(i.ToString(), common.getErrorReasonString((AtesakiDb.STATUS)i)));
                }

                if (0 < ((DataTable)c1dbResult.DataSource).Rows.Count)
                {
                    // The save button is set only when rows exist. With an empty table it keeps
                    // its previous visibility.
                    this.btnSaveExpert.Visible = this.IsExpert;
                }

                setNumText();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            finally
            {
                // The form's shared command and connection fields are disposed on every exit,
                // whether or not binding succeeded.
                if (cmd_AtesakiDB != null)
                {
                    cmd_AtesakiDB.Dispose();
                }
                if (conn_AtesakiDB != null)
                {
                    if (ConnectionState.Open == conn_AtesakiDB.State)
                    {
                        conn_AtesakiDB.Close();
                    }
                    conn_AtesakiDB.Dispose();
                }

                // The combo index selects the row filter: 0 shows everything, 1 shows rows whose
                // send flag is true, and 2 shows rows whose エラー column is -1. Any other index
                // leaves the previous filter in place.
                switch (this.cmbDisplayResult.SelectedIndex)
                {
                    case 0:
                        documentArea1.Document.Db.FilterCondition = "";
                        break;
                    case 1:
                        documentArea1.Document.Db.FilterCondition = "送信フラグ=true";
                        break;
                    case 2:
                        documentArea1.Document.Db.FilterCondition = "エラー=-1";
                        break;
                }
                documentArea1.Document.Db.SortCondition = "";
                // The grid's Row is 0-based and Db.Cursor counts from 1, so grid row 0 sets the
                // cursor to 1.
                documentArea1.Document.Db.Cursor = c1dbResult.Row + 1;

                c1dbResult.ResumeLayout();

                ResetMouseCursor();
            }
        }
        #endregion //■■■■■■■■■■【 バックグラウンド ワーカ 】■■■■■■■■■■
    }
}
