/*
 * A dialog that edits a Document's fax image list by adding, deleting and moving files. Every
 * change rebuilds the list box with ResetList, which also reselects a row, refreshes the file and
 * page totals and updates the buttons. Additions are capped at five files and 32 pages, and any
 * change to which file comes first must pass CanChangeFirst.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BizDraw.Core;

namespace alleTia
{
    /// <summary>
    /// ファックス画像ファイルの追加・削除・入れ替え
    /// </summary>
    public partial class ArrangePage : Form
    {
        private Document _document;

        /// <param name="owner">呼び出し元のメイン画面</param>
        /// <param name="document">ファックス画像を持つドキュメント</param>
        public ArrangePage(RibbonForm1 owner, Document document)
        {
            InitializeComponent();

            this._document = document;
        }

        private void ArrangePage_Load(object sender, EventArgs e)
        {
            this.ResetList(0);
        }

        /// <summary>
        /// ファイルの一覧を作り直して index の行を選ぶ
        /// </summary>
        private void ResetList(int index)
        {
            this.lstFiles.Items.Clear();
            foreach (FaxImage picture in this._document.Pictures)
            {
                this.lstFiles.Items.Add(string.Format("{0}（{1}ページ）", Path.GetFileName(picture.Filename), picture.FrameCount));
            }
            if (0 < this.lstFiles.Items.Count)
            {
                // Math.Min clamps to the last row: deleting row 2 of three calls ResetList(2) with
                // two rows left and selects row 1. With no rows nothing is selected, SelectedIndex
                // stays -1 and Delete, Up and Down are all disabled.
                this.lstFiles.SelectedIndex = Math.Min(index, this.lstFiles.Items.Count - 1);
            }
            this.lbTotal.Text = string.Format("{0}ファイル・{1}ページ", this._document.Pictures.Count, this._document.Pictures.FrameCount);
            this.SetButtonEnabled();
        }

        private void SetButtonEnabled()
        {
            int index = this.lstFiles.SelectedIndex;
            this.btnDelete.Enabled = -1 < index;
            this.btnUp.Enabled = 0 < index;
            // Example with three rows: row 0 enables Delete and Down, row 1 all three, row 2
            // Delete and Up.
            this.btnDown.Enabled = -1 < index && index < this.lstFiles.Items.Count - 1;
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetButtonEnabled();
        }

        /// <summary>
        /// 1つめのファイルを変えてよいか
        /// 差し込み枠があるときは変えられない。差し込みありでは1つめはファインのA4画像
        /// </summary>
        private bool CanChangeFirst(FaxImage newFirst)
        {
            if (2 <= this._document.Items.Count)
            {
                MessageBox.Show(this, "差し込み枠が設定されているため、1つめのファックス画像は削除・入れ替えできません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // A null newFirst, as when deleting the only file, skips this check so only the item
            // count applies.
            if (newFirst != null && this._document.BackGround.MustFine && !(newFirst.IsFine && newFirst.IsA4))
            {
                MessageBox.Show(this, "差し込みありの場合、1つめのファックス画像はファインモードのA4画像にしてください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Rejects up front only when the list is already full: five files, or all 32 pages
            // used.
            if (4 < this._document.Pictures.Count || 31 < this._document.Pictures.FrameCount)
            {
                MessageBox.Show(this, "一度に送信できるのは5ファイル・32ページまでです。" + Environment.NewLine + "これ以上は追加できません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Properties.Settings.Default.PrevPictureFolder;
            ofd.FileName = "";
            ofd.Filter = "ファックス画像(*.tif;*.tiff)|*.tif;*.tiff";
            ofd.Title = "追加するファックス画像を指定してください";
            ofd.Multiselect = true;
            ofd.CheckFileExists = true;
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                // Remembers the folder of the first selected file for the next dialog.
                Properties.Settings.Default.PrevPictureFolder = Path.GetDirectoryName(ofd.FileName);
                foreach (string file in ofd.FileNames)
                {
                    // Matches by the exact path string, compared case-sensitively.
                    if (this.IsOpened(file))
                    {
                        MessageBox.Show(this, "同じファイルは複数追加できません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Stops at the first rejected file; files added earlier in this loop stay
                        // in the list.
                        break;
                    }
                    // 差し込みありでは、1つめはファインのA4、2つめ以降はA4
                    FaxImage picture = new FaxImage(
                        file
                        , this._document.BackGround.MustFine && this._document.Pictures.Count == 0
                        , this._document.BackGround.MustFine && 0 < this._document.Pictures.Count);
                    if (picture.LastError != "")
                    {
                        MessageBox.Show(this, picture.LastError, "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    // Checked after opening because only then is the page count known: 30 pages
                    // plus a 3-page file gives 33 and is refused.
                    if (4 < this._document.Pictures.Count || 32 < this._document.Pictures.FrameCount + picture.FrameCount)
                    {
                        MessageBox.Show(this, "一度に送信できるのは5ファイル・32ページまでです。" + Environment.NewLine + "これ以上は追加できません。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    // Pictures.Count grows with each add, so when the list starts empty only the
                    // first selected file is checked as the first image and the rest as later
                    // images.
                    this._document.Pictures.Add(picture);
                }
                // Selects the last file, whether or not the loop stopped early.
                this.ResetList(this._document.Pictures.Count - 1);
            }
            ofd.Dispose();
        }

        private bool IsOpened(string file)
        {
            foreach (FaxImage picture in this._document.Pictures)
            {
                if (picture.Filename == file)
                {
                    return true;
                }
            }
            return false;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            int index = this.lstFiles.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            // Deleting the first file makes the second one first, so that is the image checked;
            // with a single file null is passed.
            if (index == 0 && !this.CanChangeFirst(1 < this._document.Pictures.Count ? this._document.Pictures[1] : null))
            {
                return;
            }
            if (MessageBox.Show(this, string.Format("{0}を削除してもよろしいですか？", Path.GetFileName(this._document.Pictures[index].Filename)),
                "操作の確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                this._document.Pictures.RemoveAt(index);
                // Reselecting the same index shows the file that moved up into that row, or the
                // new last row.
                this.ResetList(index);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.MoveFile(this.lstFiles.SelectedIndex, this.lstFiles.SelectedIndex - 1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            this.MoveFile(this.lstFiles.SelectedIndex, this.lstFiles.SelectedIndex + 1);
        }

        /// <summary>
        /// from の位置のファイルを to の位置に移す（隣との入れ替え）
        /// </summary>
        private void MoveFile(int from, int to)
        {
            // Also covers Up on row 0 (to = -1), Down on the last row, and no selection (from =
            // -1).
            if (from < 0 || to < 0 || this._document.Pictures.Count <= from || this._document.Pictures.Count <= to)
            {
                return;
            }
            // 1つめが入れ替わる場合
            if ((from == 0 || to == 0) && !this.CanChangeFirst(this._document.Pictures[from == 0 ? to : from]))
            {
                return;
            }
            // Remove then insert swaps neighbours: moving 0 to 1 in [A, B, C] gives [B, C], then
            // [B, A, C]. In an adjacent move the image that becomes first is always the one at
            // index 1, which is what CanChangeFirst receives.
            FaxImage picture = this._document.Pictures[from];
            this._document.Pictures.RemoveAt(from);
            this._document.Pictures.Insert(to, picture);
            this.ResetList(to);
        }
    }
}
