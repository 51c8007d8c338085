/*
 * Shows the exclusion number list kept by Db in a grid, and lets the user add, update or delete
 * entries from the text boxes or import many numbers from an Excel or CSV file. Every path runs
 * the typed or read value through common.convertFax and then common.getErrorReasonValueFax, and a
 * number reaches Db only when the reason is zero. After each change, ResetList reloads the whole
 * table from Db, rebinds the grid and recomputes the count and the button states. Import first
 * finds the fax column in the sheet's sample rows with GetFaxColumn, then reads every non-header
 * row of that column with ReadColumn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C1.C1Excel;
using LumenWorks.Framework.IO.Csv;

using AtesakiDb;

namespace alleTia
{
    /// <summary>
    /// 除外番号リストの表示・編集・インポート
    /// </summary>
    public partial class ExclusiveListForm : Form
    {
        /// <summary>
        /// Supplied by the caller and not created here; every read and write of the list goes
        /// through it.
        /// </summary>
        private Db db { get; set; }

        public ExclusiveListForm(Db db)
        {
            InitializeComponent();

            this.db = db;
        }

        private void ExclusiveListForm_Load(object sender, EventArgs e)
        {
            this.ResetList();
        }

        /// <summary>
        /// 除外番号リストを読み直して表示する
        /// </summary>
        private void ResetList()
        {
            // Binding a freshly read table replaces the grid's rows, so the selection and the edit
            // boxes are refreshed through SelectionChanged. The Contains checks let a table
            // without the hidden columns bind without error.
            this.dgvExclusive.DataSource = this.db.GetExclusiveTable();
            if (this.dgvExclusive.Columns.Contains("id_exclusive"))
            {
                this.dgvExclusive.Columns["id_exclusive"].Visible = false;
            }
            if (this.dgvExclusive.Columns.Contains("ハイフン無し"))
            {
                this.dgvExclusive.Columns["ハイフン無し"].Visible = false;
            }
            this.lbCount.Text = string.Format("{0}件", this.dgvExclusive.Rows.Count);
            this.SetButtonEnabled();
        }

        private void SetButtonEnabled()
        {
            // Update and delete both act on the current row's id_exclusive, so both need a current
            // row.
            this.btnUpdate.Enabled = this.dgvExclusive.CurrentRow != null;
            this.btnDelete.Enabled = this.dgvExclusive.CurrentRow != null;
        }

        /// <summary>
        /// 選択している行の id_exclusive（選択がなければ -1）
        /// </summary>
        private int SelectedId()
        {
            if (this.dgvExclusive.CurrentRow == null)
            {
                return -1;
            }
            // Parses the hidden id cell's text back into an int, so that cell is expected to hold
            // an integer value.
            return int.Parse(this.dgvExclusive.CurrentRow.Cells["id_exclusive"].Value.ToString());
        }

        private void dgvExclusive_SelectionChanged(object sender, EventArgs e)
        {
            if (this.dgvExclusive.CurrentRow != null)
            {
                // Copies the selected entry into the edit boxes so that Update starts from the
                // stored values. When no row is current, the boxes keep their last text.
                this.tbFax.Text = this.dgvExclusive.CurrentRow.Cells["ファックス番号"].Value.ToString();
                this.tbRemarks.Text = this.dgvExclusive.CurrentRow.Cells["備考"].Value.ToString();
            }
            this.SetButtonEnabled();
        }

        /// <summary>
        /// 入力されたファックス番号を整えて検査する
        /// 使えない番号の場合はメッセージを出して false を返す
        /// </summary>
        private bool GetFax(out string fax)
        {
            fax = this.tbFax.Text;
            // convertFax normalises the text in place, and the check also takes fax by ref, so the
            // out value is the final form that gets stored.
            common.convertFax(ref fax);
            STATUS reason = common.getErrorReasonValueFax(ref fax, true);
            // Any non-zero STATUS marks the number as unusable; its text is shown and focus
            // returns to the fax box.
            if (reason != 0)
            {
                MessageBox.Show(this, "ファックス番号をご確認ください。" + Environment.NewLine + Environment.NewLine + common.getErrorReasonString(reason), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.tbFax.Focus();
                return false;
            }
            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string fax;
            if (!this.GetFax(out fax))
            {
                return;
            }
            // 0 は登録済み、-1 はエラー（メッセージは Db が出す）
            if (this.db.InsertExclusive(fax, this.tbRemarks.Text) == 0)
            {
                MessageBox.Show(this, string.Format("{0}は既に登録されています。", fax), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.ResetList();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            string fax;
            int id = this.SelectedId();
            // The check short-circuits, so with no selection GetFax is not called and no message
            // appears.
            if (id < 0 || !this.GetFax(out fax))
            {
                return;
            }
            // 0 は他の行が持っている番号（Db は変えない）、-1 はエラー（メッセージは Db が出す）
            if (this.db.UpdateExclusive(id, fax, this.tbRemarks.Text) == 0)
            {
                MessageBox.Show(this, string.Format("{0}は既に登録されています。", fax), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.ResetList();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int id = this.SelectedId();
            if (id < 0)
            {
                return;
            }
            // Shows the current row's fax number for confirmation; Cancel deletes nothing.
            if (MessageBox.Show(this, string.Format("{0}を削除してもよろしいですか？", this.dgvExclusive.CurrentRow.Cells["ファックス番号"].Value),
                "操作の確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                this.db.DeleteExclusive(id);
                this.ResetList();
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            this.ImportFile();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Excelファイル・CSVファイルから除外番号を読み込んでリストに追加する
        /// ファックス番号の列は、先頭のシートでファックス番号が入っている最初の列
        /// </summary>
        public void ImportFile()
        {
            // 画面を表示せずに呼ばれた場合は、呼び出し元の画面にダイアログを出す
            IWin32Window owner = this.Visible ? (IWin32Window)this : Form.ActiveForm;

            OpenFileDialog ofd = new OpenFileDialog();
            // Opens in the folder stored in the PrevAtesakiFolder setting; this method does not
            // write the chosen folder back.
            ofd.InitialDirectory = Properties.Settings.Default.PrevAtesakiFolder;
            ofd.FileName = "";
            ofd.Filter = "Excelファイル・CSVファイル(*.xls;*.xlsx;*.csv;*.txt)|*.xls;*.xlsx;*.csv;*.txt";
            ofd.Title = "除外する番号のリストを指定してください";
            ofd.CheckFileExists = true;
            if (ofd.ShowDialog(owner) != DialogResult.OK)
            {
                ofd.Dispose();
                return;
            }
            string fileName = ofd.FileName;
            ofd.Dispose();

            TargetFile target = null;
            Sheet sheet = null;
            // If opening the file or its target sheet throws, sheet stays null, and GetFaxColumn
            // turns that into -1 and the "could not read" message below.
            try
            {
                target = new TargetFile(fileName);
                sheet = target.Sheets(target.TargetSheetIndex);
            }
            catch
            {
            }
            int posFax = this.GetFaxColumn(sheet);
            if (posFax < 0)
            {
                MessageBox.Show(owner, string.Format("{0}からファックス番号を読み込めませんでした。", Path.GetFileName(fileName)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            Cursor cursor = Cursor.Current;
            // The previous cursor is restored in finally, even when reading or inserting throws.
            Cursor.Current = Cursors.WaitCursor;
            int added = 0;
            int skipped = 0;
            try
            {
                // ReadColumn loads the whole column into memory before any insert is made.
                foreach (string value in this.ReadColumn(target, sheet, posFax))
                {
                    string fax = value;
                    common.convertFax(ref fax);
                    // Cells that are blank after conversion are ignored and count toward neither
                    // total.
                    if (fax == "")
                    {
                        continue;
                    }
                    // 使えない番号と登録済みの番号は追加しない
                    if (common.getErrorReasonValueFax(ref fax, true) != 0 || this.db.InsertExclusive(fax, Path.GetFileName(fileName)) <= 0)
                    {
                        // An invalid number stops before InsertExclusive is called. A return of 0
                        // (already listed) or -1 (error) also counts as skipped. For example, a
                        // new valid number, a blank cell and the same number again give added 1
                        // and skipped 1. The stored remark is the file name without its folder.
                        skipped++;
                    }
                    else
                    {
                        added++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows inserted before the exception stay inserted, and the list reload and the
                // summary below still run with the counts reached so far.
                MessageBox.Show(owner, string.Format("下記のエラーが発生しました。{1}{1}{0}", ex.Message, Environment.NewLine), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = cursor;
            }
            this.ResetList();
            MessageBox.Show(owner, string.Format("{0}件の番号を除外番号リストに追加しました。{1}追加しなかった番号（登録済み・無効な番号）：{2}件", added, Environment.NewLine, skipped), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// サンプルデータでファックス番号が入っている最初の列（見つからなければ -1）
        /// </summary>
        private int GetFaxColumn(Sheet sheet)
        {
            // A null sheet means the file or sheet could not be opened in ImportFile.
            if (sheet == null || sheet.Sample == null)
            {
                return -1;
            }
            // Scans columns left to right and, within each column, every sample row, so the first
            // column holding any valid number wins. With names in column 0 and valid fax numbers
            // in column 1, the result is 1.
            for (int col = 0; col < sheet.Sample.Columns.Count; col++)
            {
                foreach (DataRow row in sheet.Sample.Rows)
                {
                    string fax = row[col].ToString();
                    common.convertFax(ref fax);
                    if (fax != "" && common.getErrorReasonValueFax(ref fax, true) == 0)
                    {
                        return col;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// シートの見出しなどを除いたすべての行から指定した列の値を読む
        /// </summary>
        private List<string> ReadColumn(TargetFile target, Sheet sheet, int posFax)
        {
            List<string> values = new List<string>();
            // Excel files are opened with C1XLBook and the sheet is found by name; every other
            // type is parsed as CSV.
            if (target.Type == "Excel")
            {
                C1XLBook book = new C1XLBook();
                book.Load(target.Name);
                XLSheet xlSheet = book.Sheets[sheet.Name];
                // Starts at sheet.Skips (zero-based) so that the rows counted there as headings
                // are left out.
                for (int row = sheet.Skips; row < xlSheet.Rows.Count; row++)
                {
                    XLCell cell = xlSheet.GetCell(row, posFax);
                    // Missing or empty cells become "", which ImportFile skips.
                    values.Add(cell == null || cell.Value == null ? "" : cell.Value.ToString());
                }
            }
            else
            {
                // Reads the file as Shift_JIS with no header row, and a record that cannot be
                // parsed is dropped by moving on to the next line.
                using (CsvReader csv = new CsvReader(new StreamReader(target.Name, Encoding.GetEncoding("Shift_JIS")), false))
                {
                    csv.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
                    csv.SupportsMultiline = true;
                    csv.DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine;
                    int row = 0;
                    while (csv.ReadNextRecord())
                    {
                        // Records before Skips are dropped, as are records with fewer than posFax
                        // + 1 fields. row counts records, so a quoted field that spans several
                        // lines counts as one row.
                        if (sheet.Skips <= row && posFax < csv.FieldCount)
                        {
                            values.Add(csv[posFax]);
                        }
                        row++;
                    }
                }
            }
            return values;
        }
    }
}
