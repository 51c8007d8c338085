/*
 * Runs the main form's commands for merge mode, fax sending, test sending and the recipient
 * database, and sets up the import-column grid. Turning merge mode on or off first checks the
 * loaded fax images; SetUseSashikomi then stores the mode in IsNormal and reshapes the guide
 * panel. GetModeAndAddress later reads IsNormal to pick the sending mode and build the gateway
 * address, and GetOptionString adds the options and the send date to it. The send, test and
 * save-list buttons each check settings, ask GetModeAndAddress for a mode, open a PreviewMail
 * dialog over the current document and dispose it afterward. Recipient data lives in a working
 * database file whose path is kept in settings: LoadAtesakiDb copies a chosen file there and binds
 * the document's Db to it, and DoSaveAtesaki exports that data.
 */
namespace alleTia
{
    using BizDraw.Objects;
    using C1.C1Excel;
    using C1.Win.C1Ribbon;
    using C1.Win.C1TrueDBGrid;
    using ComboBoxEx;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Main Ribbon Form class.
    /// </summary>
    public partial class RibbonForm1 : C1RibbonForm
    {
        /// <summary>
        /// Runs when the merge checkbox changes. The new state is checked against the loaded
        /// images, and the user may be asked to confirm. The state that results is then pushed to
        /// the panes and the grid.
        /// </summary>
        private void ribbonCheckBoxUseSashikomi_CheckedChanged(object sender, System.EventArgs e)
        {
            // 入力した書類を１件単位に差し込んで送信したい
            // 顧客情報を差し込んだ文書を送信したい場合に使用します。

            // Setting the box below must not run this handler again; the end of this call
            // applies the final state.
            this.ribbonCheckBoxUseSashikomi.CheckedChanged -= this.ribbonCheckBoxUseSashikomi_CheckedChanged;
            // The first-picture test applies only while the box is checked. Unchecking always
            // passes this test, and it also passes when no pictures are loaded.
            if (this.CheckFirstFileIsVoid(this.ribbonCheckBoxUseSashikomi.Checked))
            {
                MessageBox.Show(
                    this,
                    "差し込み機能は、A4サイズのファイン画質のファックス画像でのみご利用いただけます。",
                    TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                // 画像が不適切ならキャンセル
                this.ribbonCheckBoxUseSashikomi.Checked = false;
            }
            
            else
            {
                // Every picture after the first must report IsA4 before merge mode can be turned
                // on. A box that is being unchecked always passes this test.
                if (this.CheckSecondFileIsVoid(this.ribbonCheckBoxUseSashikomi.Checked))
                {
                    MessageBox.Show(
                        this,
                        "差し込み機能を使う場合、2ファイル目以降の最初のページもA4サイズに統一してくだ" +
                        "さい" + Environment.NewLine +
                        "（1ページ目がA4サイズ、2ページ目以降がB4サイズのマルチTIFFファイルの場合は問題ありませ" +
                        "ん）。",
                        TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    // 画像が不適切ならキャンセル
                    this.ribbonCheckBoxUseSashikomi.Checked = false;
                }

                // Turning merge off clears every frame only when the user confirms. If the user
                // declines, the checkbox is forced back on. A box the image check just unchecked
                // skips this confirmation.
                else if (!this.ribbonCheckBoxUseSashikomi.Checked && this.ConfirmDeleteSashikomi())
                {
                    // オフにしたら枠を全て削除するか、オフにできないかする
                    this.documentArea1.Document.DeleteAllItems();
                    // The frames were removed on purpose, so the document is marked unchanged and
                    // is not treated as modified.
                    this.documentArea1.Document.SetDirtyFlag(false);
                }

                else
                {
                    // This branch runs when the box was checked with acceptable images, and the
                    // assignment then keeps it on. It also runs when the user refused to delete
                    // the frames.
                    this.ribbonCheckBoxUseSashikomi.Checked = true;
                }
            }

            // Whatever the branches above decided, the current checkbox state now drives the pane
            // layout and the grid refresh. Only after that is the handler attached again.
            this.SetUseSashikomi(this.ribbonCheckBoxUseSashikomi.Checked);
            this.setResultToGrid();
            this.ribbonCheckBoxUseSashikomi.CheckedChanged += this.ribbonCheckBoxUseSashikomi_CheckedChanged;
        }

        /// <summary>
        /// Returns true only when flag is set, at least one picture is loaded, and the first
        /// picture differs from a width of 1728 or a resolution of 204 by 196. A null or empty
        /// picture list gives false.
        /// </summary>
        private bool CheckFirstFileIsVoid(bool flag)
        {
            return flag &&
                   this.documentArea1.Document.Pictures != null &&
                   0 < this.documentArea1.Document.Pictures.Count &&
                   (this.documentArea1.Document.Pictures[0].Picture.Width != 1728 ||
                    this.documentArea1.Document.Pictures[0].Picture.HorizontalResolution != 204f ||
                    this.documentArea1.Document.Pictures[0].Picture.VerticalResolution != 196f);
        }

        /// <summary>
        /// Scans the pictures from index 1 and stops at the first one whose IsA4 is false. With
        /// zero or one picture, or with flag false, the result is false.
        /// </summary>
        private bool CheckSecondFileIsVoid(bool flag)
        {
            bool result = false;
            for (int i = 1; i < this.documentArea1.Document.Pictures.Count; i++)
            {
                if (flag && !this.documentArea1.Document.Pictures[i].IsA4)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        private void c1OutBarType_SelectedPageChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ペインの表示モード（通常 or 差し込み送信）を切り替える。
        /// </summary>
        /// <param name="flag">True=差し込み, False=通常</param>
        private void SetUseSashikomi(bool flag)
        {
            // The two branches set the same controls to opposite states. IsNormal, which
            // GetModeAndAddress reads, is the flag that decides how the document is later sent.
            if (flag)
            {
                // 差し込み機能リボンタブを表示する。
                ribbonTabSashikomi.Visible = true;

                // ガイドコントロールを差し込みモードに切替える。
                this.IsNormal = false;
                // Tab page 1 of tabSashikomi belongs to merge mode and page 0 to normal mode.
                this.tabSashikomi.SelectedIndex = 1;
                // Layout is suspended so that showing the guide image and arrow and widening
                // columns 5 and 6 to 85 and 16 cause a single relayout.
                panelGuide.SuspendLayout();
                pictSashikomi.Visible = true;
                pictArrow4.Visible = true;
                panelGuide.ColumnStyles[5].Width = 85;
                panelGuide.ColumnStyles[6].Width = 16;
                panelGuide.ResumeLayout();
            }
            else
            {
                // 差し込み機能リボンタブを隠す。
                ribbonTabSashikomi.Visible = false;

                // ガイドコントロールを通常モードに切替える。
                this.IsNormal = true;
                this.tabSashikomi.SelectedIndex = 0;
                // Setting columns 5 and 6 to width 0 hides the space that held the merge guide
                // image and its arrow.
                panelGuide.SuspendLayout();
                pictSashikomi.Visible = false;
                pictArrow4.Visible = false;
                panelGuide.ColumnStyles[5].Width = 0;
                panelGuide.ColumnStyles[6].Width = 0;
                panelGuide.ResumeLayout();
            }
        }

        /// <summary>
        /// 最近使ったファイル一覧を初期化する。
        /// </summary>
        private void InitializeRecentDocumentList()
        {
            // 保存済み最近使った文書一覧は再利用するので、インスタンスを追加するだけにして上書き
            if (alleTia.Properties.Settings.Default.RecentDocuments == null)
            {
                // A saved list is kept as it is. A new empty collection is created only when the
                // setting is null, so RecentDocumentList always receives a collection.
                alleTia.Properties.Settings.Default.RecentDocuments = new System.Collections.Specialized.StringCollection();
            }

            // The list shows its entries in the application menu's right pane, keeps them in the
            // settings collection, and calls LoadRecentDocument when an entry is picked.
            this.recentDocuments = new RecentDocumentList(
                this.c1Ribbon1.ApplicationMenu.RightPaneItems,
                alleTia.Properties.Settings.Default.RecentDocuments,
                this.LoadRecentDocument);
        }

        /// <summary>
        /// 最近使った文書一覧から文書を開く。
        /// </summary>
        /// <param name="filename">指定する文書のファイルパス</param>
        private void LoadRecentDocument(string filename)
        {
            // A missing file is reported and then removed from the recent list, so the stale entry
            // is not offered again.
            if (!File.Exists(filename))
            {
                MessageBox.Show(
                    this,
                    string.Format(
                        "'{0}' が見つかりません。" + Environment.NewLine + "ファイルの名前が変更されているか、移動または削除されています。",
                        filename),
                    TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.recentDocuments.Delete(filename);
                return;
            }

            // The extension is compared in lower case, so ".TIF" and ".tif" take the same branch.
            // Each branch acts only when the matching open button is enabled, and otherwise does
            // nothing without a message.
            switch (Path.GetExtension(filename).ToLower())
            {
                case ".tif":
                case ".tiff":
                    if (this.ribbonButtonOpenFax.Enabled)
                    {
                        this.documentArea1.AppendTiffFiles(new string[] { filename });
                    }

                    break;
                case ".fmf2":
                case ".fmf":
                case ".fmt":
                    // Merge layout files open only while the merge tab is visible, which means
                    // merge mode is on.
                    if (this.ribbonTabSashikomi.Visible && this.ribbonButtonOpenSashikomi.Enabled)
                    {
                        this.LoadSashikomi(filename);
                    }

                    break;

                case ".bfs":

                    // A database file replaces the current one only when the document already has
                    // a Db. IsDbFileChangeable decides whether the switch may happen.
                    if (this.ribbonButtonOpenAtesaki.Enabled && this.documentArea1.Document != null && this.documentArea1.Document.Db != null)
                    {
                        if (this.IsDbFileChangeable(filename))
                        {
                            this.changeDbFile(this.documentArea1.Document.Db.DbFile, filename);
                            // The guide panel is redrawn so that it reflects the newly attached
                            // database.
                            this.panelGuide.Refresh();
                        }
                    }

                    break;

                default:

                    // csvでもOK
                    if (this.ribbonButtonOpenAtesaki.Enabled)
                    {
                        // Any other extension, including CSV, is added to the file grid as
                        // recipient data.
                        this.append2FlexGrid(ref c1fgFiles, new string[] { filename });
                    }

                    break;
            }
        }

        /// <summary>
        /// 送信リストを保存するダイアログを表示する。
        /// </summary>
        private void ribbonButtonSaveSendlist_Click(object sender, EventArgs e)
        {
            // 送信モードの確認
            SendingMode mode = SendingMode.差し込みなし;
            // The preview is created inside the try block, so a failed construction leaves preview
            // null and the finally block skips Dispose.
            PreviewMail preview = null;
            string address = "";

            // GetModeAndAddress may show a message itself. It reports a refusal by returning the
            // cancel mode.
            this.GetModeAndAddress(ref mode, ref address);
            if (mode == SendingMode.キャンセル)
            {
                return;
            }

            try
            {
                // The preview is opened in save mode over the current document. The current time
                // is passed as formatted text, together with the split count and interval from
                // settings.
                preview = new PreviewMail(
                    address,
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                    (int)(Properties.Settings.Default.SplitNum),
                    (int)(Properties.Settings.Default.Interval),
                    mode,
                    ListMode.保存,
                    this.documentArea1.Document);
                // Any exception from the preview is shown. The finally block still disposes the
                // dialog.
                preview.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("保存の準備中に以下のエラーが発生しました。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (preview != null)
                {
                    preview.Dispose();
                }
            }
        }

        /// <summary>
        /// 送信
        /// </summary>
        private void ribbonButtonSendFax_Click(object sender, EventArgs e)
        {
            // 送信モードの確認
            SendingMode mode = SendingMode.差し込みなし;
            PreviewMail preview = null;
            string address = "";

            // Missing account or mail settings are reported inside CheckSettings, so the caller
            // only returns.
            if (!this.CheckSettings())
            {
                return;
            }

            // FaxTimeが不正な値でないかチェック
            if (this.ribbonToggleSendDate.Pressed && this.CheckValidSendDateTime() != 0)
            {
                MessageBox.Show(
                    this,
                    "送信日時が設定可能な範囲を超えています。" + Environment.NewLine + "お手数ですが設定しなおしてください。",
                    TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.SetLabelMinMax();
                return;
            }

            // 送信中ならワーニング
            if (common.IsNowSending())
            {
                MessageBox.Show(
                    this,
                    "現在、別の同報ファイルを送信中です。" + Environment.NewLine +
                    "送信が完了するまでお待ちになるか送信処理を中止してください。" + Environment.NewLine + Environment.NewLine +
                    "※送信処理を中止した場合、未送信の同報ファイルは削除されます。",
                    "操作の確認",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            // 送信対象の確認
            this.GetModeAndAddress(ref mode, ref address);
            if (mode == SendingMode.キャンセル)
            {
                return;
            }

            // The imported recipient data is loaded before the preview is built. Its return value
            // is not used here.
            this.documentArea1.Document.Db.GetImportedData(true);

            try
            {
                // 送信確認プレビューを表示する
                if (this.ribbonToggleSendNow.Pressed)
                {
                    preview = new PreviewMail(
                        address,
                        DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                        (int)(Properties.Settings.Default.SplitNum),
                        (int)(Properties.Settings.Default.Interval),
                        mode,
                        ListMode.送信,
                        this.documentArea1.Document);
                }
                else
                {
                    // タイムアウト時間を満たすようなもっとも長い送信時間のシミュレートをする
                    int splitNum = (int)(Properties.Settings.Default.SplitNum);
                    // The time budget is one hour plus one interval for each batch after the
                    // first. For example, with 250 rows, a split of 100 and an interval of 600,
                    // the batch count is ceil(2.5) = 3, and the budget is 3600 + (3 - 1) × 600 =
                    // 4800 seconds.
                    int offsetsec = 3600 + (int)(
                        (Math.Ceiling(
                            (double)this.documentArea1.Document.Db.RowCount / (double)splitNum) - 1.0) *
                        (double)Properties.Settings.Default.Interval);

                    // 現在日時が (送信日時 - 上記計算時間) 以前なら実行
                    if ((DateTime.Now).CompareTo(
                        this.GetSendDateTime().AddSeconds(-offsetsec)) < 1)
                    {
                        preview = new PreviewMail(
                            address,
                            DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                            splitNum,
                            (int)(Properties.Settings.Default.Interval),
                            mode,
                            ListMode.送信,
                            this.documentArea1.Document);
                    }
                    else
                    {
                        // 送信不可能な場合のメッセージ
                        DateTime senddatetime = DateTime.Now.AddSeconds(offsetsec);
                        // If even that start is more than 96 hours away, the user is told to send
                        // without a date or to send fewer rows. Otherwise the user is told to pick
                        // a later start.
                        if ((DateTime.Now.AddHours(96)).CompareTo(senddatetime) < 0)
                        {
                            MessageBox.Show(
                                this,
                                "送信件数が多いか送信間隔が長いため、送信完了まで96時間以上かかります。" + Environment.NewLine +
                                "送信日時を指定しないで送信するか、送信件数を減らしてください。",
                                TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                        else
                        {
                            MessageBox.Show(
                                this,
                                "送信件数が多いため、指定された送信開始日時に間に合いません。" + Environment.NewLine +
                                "送信開始日時を" + senddatetime.ToString("ddHH") + "以降にするか、送信件数を減らしてください。",
                                TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }

                        return;
                    }
                }
                // Reached only when one of the branches above created the preview. The branch that
                // cannot meet the schedule has already returned.
                preview.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("送信の準備中に以下のエラーが発生しました。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (preview != null)
                {
                    preview.Dispose();
                }
            }
            this.ResetMouseCursor();
        }

        private void ribbonButtonTest_Click(object sender, EventArgs e)
        {
            // 送信モードの確認
            SendingMode mode = SendingMode.差し込みなし;
            PreviewMail preview = null;
            string address = "";

            // Passing true also requires the test fax number to be set.
            if (!this.CheckSettings(true))
            {
                return;
            }

            // 送信中ならワーニング
            if (common.IsNowSending())
            {
                MessageBox.Show(
                    this,
                    "現在、別の同報ファイルを送信中です。" + Environment.NewLine +
                    "送信が完了するまでお待ちになるか送信処理を中止してください。" + Environment.NewLine + Environment.NewLine +
                    "※送信処理を中止した場合、未送信の同報ファイルは削除されます。",
                    "操作の確認",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            // 送信対象の確認
            this.GetModeAndAddress(ref mode, ref address, true /*=IsTest*/);
            if (mode == SendingMode.キャンセル)
            {
                return;
            }

            // The user confirms a paid test send. The message shows the frame count of all loaded
            // pictures.
            if (DialogResult.Cancel == MessageBox.Show(this,
                string.Format("現在プレビュー表示しているページを含む全 {0}ページを、お客様情報に設定したファックス番号にテスト送信（有料）します。よろしいですか？",
                this.documentArea1.Document.Pictures.FrameCount),
                "操作の確認",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information))
            {
                return;
            }

            this.documentArea1.Document.Db.GetImportedData(true);

            try
            {
                // The test uses the Db's current row. Without a current row, nothing is sent, and
                // the finally block has nothing to dispose.
                if (this.documentArea1.Document.Db.Row == null)
                {
                    return;
                }

                preview = new PreviewMail(
                    address,
                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                    (int)(Properties.Settings.Default.SplitNum),
                    (int)(Properties.Settings.Default.Interval),
                    mode,
                    ListMode.送信,
                    this.documentArea1.Document);

                // テスト送信に設定する
                preview.IsTest = true;
                // Every non-digit is removed from the configured number, so "12-345" becomes
                // "12345".
                preview.TestFaxNum = Regex.Replace(Properties.Settings.Default.FaxNumber, "[^0-9]", "");
                // Assumes the current row has a "整理番号" field holding an integer. A parse error
                // is shown by the catch below.
                preview.IdRow = int.Parse(this.documentArea1.Document.Db.Row["整理番号"].ToString());


                if (this.ribbonCheckBoxCheckLongestData1.Checked)
                {
                    // When the longest-data option is checked, the preview receives the Db's
                    // longest strings, so the widest values can be seen in the test.
                    preview.RowsString = this.documentArea1.Document.Db.MaxLengthStrings;
                }

                preview.ShowDialog(this);

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("テスト送信の準備中に以下のエラーが発生しました。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (preview != null)
                {
                    preview.Dispose();
                }
            }

        }

        /// <summary>
        /// Checks the settings for a normal send, where the test fax number is not required.
        /// </summary>
        private bool CheckSettings()
        {
            return this.CheckSettings(false);
        }

        /// <summary>
        /// Collects one line for each empty required setting: customer number, password, the test
        /// fax number when CheckFaxNum is true, and the SMTP server or mail address. It shows all
        /// of them in one message with a guidance line in front, and returns false if any were
        /// found.
        /// </summary>
        private bool CheckSettings(bool CheckFaxNum)
        {
            // 各設定項目が空でないかを確認する
            StringBuilder errbuffer = new StringBuilder();

            // Only the empty string counts as unset here.
            if (Properties.Settings.Default.teldeZaUser == "")
            {
                errbuffer.Append("・お客様番号が設定されていません。" + Environment.NewLine);
            }
            if (Properties.Settings.Default.teldeZaPassword == "")
            {
                errbuffer.Append("・パスワードが設定されていません。" + Environment.NewLine);
            }
            if (CheckFaxNum && Properties.Settings.Default.FaxNumber == "")
            {
                errbuffer.Append("・テスト送信用ファックス番号が設定されていません。" + Environment.NewLine);
            }
            if (Properties.Settings.Default.SmtpAddress == "" ||
                Properties.Settings.Default.MailAddress == "")
            {
                errbuffer.Append("・メール情報が設定されていません。" + Environment.NewLine);
            }

            if (0 < errbuffer.Length)
            {
                // The guidance line goes in front of the collected lines. It is added only when at
                // least one problem was found.
                errbuffer.Insert(0,
                    "「状況確認・各種設定」タブの「お客様情報」より設定内容を確認してください。" +
                    Environment.NewLine + Environment.NewLine);

                MessageBox.Show(
                    this, 
                    errbuffer.ToString(),
                    TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the mode and address for a real send, so the send date is included in the
        /// options.
        /// </summary>
        private void GetModeAndAddress(ref SendingMode mode, ref string address)
        {
            this.GetModeAndAddress(ref mode, ref address, false);
        }

        /// <summary>
        /// Sets mode and address through ref parameters. In normal mode the choice depends on
        /// whether the import table has columns. In merge mode the template frames must be
        /// complete, and otherwise the result is the cancel mode with an empty address.
        /// </summary>
        private void GetModeAndAddress(ref SendingMode mode, ref string address, bool isTest)
        {
            if (this.IsNormal)
            {
                // An import table with no columns means there is nothing to merge, so the fax is
                // sent plain. Any columns select the address-only mode.
                mode = (this.documentArea1.Document.Db.Import.CurrentTable.Columns.Count == 0) ? SendingMode.差し込みなし : SendingMode.宛名のみ;
                address = string.Format("address-j{0}@fax-gateway.example", this.GetOptionString(isTest));
            }
            else
            {
                // テンプレートの枠が１つも追加されていないか、内容を設定していない枠がある
                if (this.documentArea1.Document.Items.Count < 2 ||
                    !this.documentArea1.Document.HasTemplateAllSashikomi)
                {
                    MessageBox.Show(this,
                        "差し込み枠が1つも追加されていない、または、" +
                        "内容が未設定の枠があります。" +
                        "差し込み枠を先に設定してください。",
                        TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    mode = SendingMode.キャンセル;
                    // The merge tab is selected so that the user lands where the frames can be
                    // set.
                    this.ribbonTabSashikomi.Selected = true;
                    address = "";
                }
                else
                {
                    mode = SendingMode.オーバーレイ;
                    // The option string is embedded in the address's local part, right after the
                    // mode prefix.
                    address = string.Format("overlay{0}@fax-gateway.example", this.GetOptionString(isTest));
                }
            }
            return;
        }

        /// <summary>
        /// Builds the option suffix from the user's option text and, for a non-test send with a
        /// date set, the day and hour. For example, with the header box unchecked, "**ab" and a
        /// send at day 05, hour 09, the result is "ab.d05.h09".
        /// </summary>
        private string GetOptionString(bool isTest)
        {
            // 送信日時を表す文字列を組み立てる
            StringBuilder option = new StringBuilder("");
            // The send date is read on every call, even when the date part is not added.
            DateTime dt = this.GetSendDateTime();

            if (!this.chkAddDateHeader.Checked)
            {
                option.Append("");
            }

            if (this.ribbonEditBoxSendOption.Text != "")
            {
                // 先頭の*を二重にするのを防ぐ
                if (this.chkAddDateHeader.Checked)
                {
                    option.Append(this.ribbonEditBoxSendOption.Text);
                }
                else
                {
                    // Without the date header, the leading asterisks typed by the user are
                    // removed, as the comment above explains.
                    option.Append(this.ribbonEditBoxSendOption.Text.TrimStart(new char[] {'*'}));
                }
            }

            // The day and hour are zero-padded two-digit fields, and the month and minutes are not
            // sent.
            if (!isTest && this.ribbonToggleSendDate.Pressed)
            {
                option.AppendFormat(
                    ".d{0}.h{1}",
                    dt.ToString("dd"),
                    dt.ToString("HH"));
            }


            return option.ToString();
        }

        private void ribbonButtonOpenAtesaki_Click(object sender, EventArgs e)
        {
            // Opening recipient data goes through appendFile.
            this.appendFile();
        }

        /// <summary>
        /// Copies filename into the working database path when the two differ, then binds the
        /// document's Db to that working path. A missing filename skips the copy but still binds
        /// the working path. A failed copy reports the error and returns before the Db is touched.
        /// </summary>
        private void LoadAtesakiDb(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    if (filename != Properties.Settings.Default.AtesakiDbPath)
                    {
                        // 作業ファイルを終了時に削除するとき、
                        // または存在しないときに上書きでコピーする。
                        if (Properties.Settings.Default.DropOnExit ||
                            !File.Exists(Properties.Settings.Default.AtesakiDbPath))
                        {
                            // 本来の作業ファイルの場所にコピーする。
                            File.Copy(filename, Properties.Settings.Default.AtesakiDbPath, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    string s = string.Format(
                        "宛先データベースの作成に失敗しました。{0}" +
                        "指定したフォルダが読み取り専用になっていないか、アクセス権があるかご確認ください。{0}{0}" +
                        "エラーの詳細：{1}",
                        Environment.NewLine,
                        ex.Message);
                    MessageBox.Show(
                        this,
                        s,
                        "申し訳ございません",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
            }

            // The first load creates the Db. With DropOnExit the Db opens the working path
            // directly; otherwise a default Db is moved to that path with changeDbFile.
            if (this.documentArea1.Document.Db == null)
            {
                if (Properties.Settings.Default.DropOnExit)
                {
                    this.documentArea1.Document.Db = new AtesakiDb.Db(Properties.Settings.Default.AtesakiDbPath);
                }
                else
                {
                    this.documentArea1.Document.Db = new AtesakiDb.Db();
                    if (!changeDbFile(this.documentArea1.Document.Db.DbFile, Properties.Settings.Default.AtesakiDbPath))
                    {
                        // If changeDbFile reports false, the path is set directly, so the Db ends
                        // up pointing at the working file either way.
                        this.documentArea1.Document.Db.SetFile(Properties.Settings.Default.AtesakiDbPath);
                    }
                }
            }
            else
            {
                if (!changeDbFile(this.documentArea1.Document.Db.DbFile, Properties.Settings.Default.AtesakiDbPath))
                {
                    this.documentArea1.Document.Db.DbFile = Properties.Settings.Default.AtesakiDbPath;
                }
            }
        }

        private static void SetDefaultAtesakiDbPath(string filename)
        {
            // The working database lives in the user's temp folder under the given file name.
            Properties.Settings.Default.AtesakiDbPath = Path.Combine(Path.GetTempPath(), filename);
        }

        private static void CopyNewMDB(string filename)
        {
            // Copies the empty template database "bfsct.bfs", which sits next to the executable,
            // to filename and overwrites any existing file.
            File.Copy(
                System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(Application.ExecutablePath),
                    "bfsct.bfs"),
                filename,
                true);
        }

        private void ribbonButtonEditAtesaki_Click(object sender, System.EventArgs e)
        {
            // Page 1 of tabAtesaki is the recipient editing page.
            this.tabAtesaki.SelectedIndex = 1;
        }

        private void ribbonButtonSaveAtesaki_Click(object sender, EventArgs e)
        {
            // An empty default name gives an empty file name field to non-expert users. Expert
            // users get a name built by MakeFilenameWithRowcount.
            this.DoSaveAtesaki("");
        }

        /// <summary>
        /// Exports the imported recipient data as CSV, or copies the working database file as a
        /// .bfs file. Every return inside the try block still runs the finally block, which resets
        /// the cursor, status bar and progress. The success message appears only when the loop ends
        /// normally.
        /// </summary>
        private void DoSaveAtesaki(string defaultFilename)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            bool retry = true;

            try
            {
                // The imported data is fetched once. Both the row count check and the CSV rows use
                // it.
                DataTable dt = this.documentArea1.Document.Db.GetImportedData(true);
                int rowcount = dt.Rows.Count;

                // An empty table is reported and saving stops. The finally block still restores
                // the status bar.
                if (rowcount < 1)
                {
                    MessageBox.Show(
                        this,
                        "保存対象のデータはありません。",
                        TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                this.enableStatusBar(true);
                // Expert users get the row count in the suggested name. Non-expert users instead
                // get the last-used folder and the file type filter below.
                sfd.FileName = IsExpert ?
                    MakeFilenameWithRowcount(defaultFilename, rowcount) : defaultFilename;

                // Each path through the body either clears retry or returns, so the loop body runs
                // once.
                while (retry)
                {
                    if (!IsExpert)
                    {
                        sfd.InitialDirectory = Properties.Settings.Default.PrevAtesakiFolder;

                        sfd.Filter = string.Format(
                            "{0}用宛先データベース(*.bfs)|*.bfs|宛先データ(*.csv)|*.csv", TITLE);
                        sfd.FilterIndex = 1;
                        sfd.AddExtension = true;
                    }
                    this.ribbonStatus.Text = " 保存先のファイルを選択してください";
                    sfd.Title = "保存先のファイルを選択してください";
                    sfd.RestoreDirectory = false;

                    if (DialogResult.OK == sfd.ShowDialog())
                    {
                        this.SetMouseCursorWait();
                        this.ribbonStatus.Text = " 保存中です...";

                        // The chosen folder is remembered as the starting folder for the next
                        // save.
                        Properties.Settings.Default.PrevAtesakiFolder =
                            Path.GetDirectoryName(sfd.FileName);

                        switch (Path.GetExtension(sfd.FileName).ToLower())
                        {
                            case ".csv":
                                try
                                {
                                    // 宛先データをcsvで保存する
                                    StringBuilder sb = new StringBuilder();

                                    // 見出しを作成
                                    sb.Append("ファックス番号");
                                    // The header starts with the fax number. Table columns from
                                    // index 5 onward then follow, named after import column j - 5,
                                    // so the two column lists must stay aligned.
                                    for (int j = 5;
                                        j < dt.Columns.Count;
                                        j++)
                                    {
                                        sb.AppendFormat(",{0}",
                                            this.documentArea1.Document.Db.Import.CurrentTable.Columns[
                                            j - 5].NameColumn);
                                    }
                                    sb.Append(Environment.NewLine);

                                    // Dataの生成
                                    this.pgProgress.Value = 10;
                                    for (int i = 0; i < rowcount; i++)
                                    {
                                        // DoEvents keeps the window responsive while a long list
                                        // is written.
                                        Application.DoEvents();

                                        // Every field is wrapped in quotes, and quotes inside the
                                        // values are doubled.
                                        sb.AppendFormat(
                                            "\"{0}\"",
                                            dt.Rows[i]["FAX番号"].ToString().Replace("\"", "\"\""));

                                        for (int j = 5;
                                            j < dt.Columns.Count;
                                            j++)
                                        {
                                            sb.AppendFormat(",\"{0}\"", dt.Rows[i][j].ToString().Replace("\"", "\"\""));
                                        }
                                        sb.Append(Environment.NewLine);
                                        // The multiplication comes before the integer division, so
                                        // progress runs from 10 toward 90. For example, with 200
                                        // rows and i = 100, the value is 10 + 8000 / 200 = 50.
                                        this.pgProgress.Value = 10 + 80 * i / dt.Rows.Count;
                                    }
                                    // The whole CSV is built in memory and written in one call
                                    // using code page 932.
                                    File.WriteAllText(sfd.FileName, sb.ToString(),
                                        Encoding.GetEncoding(932));

                                    this.pgProgress.Value = 95;
                                    // csvの場合は最近使ったファイルには記録しない。

                                    retry = false;
                                }
                                catch (Exception ex)
                                {
                                    string s = string.Format(
                                        "ファイルの保存に失敗しました。{0}" +
                                        "指定したファイルをExcelなどで開いていないか、フォルダが読み取り専用になって" +
                                        "いないかやアクセス権があるかご確認ください。{0}{0}" +
                                        "エラーの詳細：{1}",
                                        Environment.NewLine,
                                        ex.Message);
                                    MessageBox.Show(
                                        this,
                                        s,
                                        "申し訳ございません",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    return;
                                }
                                break;
                            case ".bfs":
                                try
                                {
                                    // ファイルを上書き保存
                                    this.pgProgress.Value = 10;

                                    // A .bfs save copies the working database file as it is and
                                    // overwrites the target. Only this format is added to the
                                    // recent list.
                                    File.Copy(
                                        this.documentArea1.Document.Db.DbFile,
                                        sfd.FileName,
                                        true);

                                    this.pgProgress.Value = 50;

                                    this.recentDocuments.Update(sfd.FileName);
                                }
                                catch (Exception ex)
                                {
                                    string s = string.Format(
                                        "ファイルの保存に失敗しました。{0}" +
                                        "指定したフォルダが読み取り専用になっていないか、アクセス権があるかご確認ください。{0}{0}" +
                                        "エラーの詳細：{1}",
                                        Environment.NewLine,
                                        ex.Message);
                                    MessageBox.Show(
                                        this,
                                        s,
                                        "申し訳ございません",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    return;
                                }
                                break;
                            default:

                                // Any extension other than .csv or .bfs is refused, and nothing is
                                // written.
                                MessageBox.Show(
                                    this,
                                    "拡張子は .csvまたは .bfsを指定してください。",
                                    TITLE,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                        }
                        retry = false;
                    }
                    else
                    {
                        // A cancelled dialog returns without the success message.
                        retry = false;
                        return;
                    }
                }
            }
            finally
            {
                this.ResetMouseCursor();
                this.disableStatusBar();
                this.pgProgress.Value = 0;
            }

            MessageBox.Show(
                this,
                "保存しました。",
                TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// 宛先データベースから取得した列データのcsvリストを作成し、返す。
        /// </summary>
        /// <param name="sql">宛先データベースの取得に利用するSQL文。</param>
        /// <returns>csvリスト</returns>
        private StringBuilder MakeReportList(string sql)
        {
            // Runs sql against the recipient database and returns one CSV line per row. Every
            // field except the last is quoted and followed by a comma. The last field is read as a
            // status code and written as its error reason text. If the connection cannot be
            // opened, the result is empty.
            OleDbConnection oleDBConn = null;
            OleDbCommand myCommand = null;
            OleDbDataReader myReader = null;

            // 戻り値
            StringBuilder sb = new StringBuilder();

            try
            {
                Application.DoEvents();
                // OpenDb fills the connection and command through ref parameters. A null
                // connection means nothing is read.
                this.documentArea1.Document.Db.OpenDb(ref oleDBConn, ref myCommand);

                if (oleDBConn != null)
                {
                    myCommand.CommandText = sql;
                    myReader = myCommand.ExecuteReader();

                    // FAX番号 ～ ステータス
                    while (myReader.Read())
                    {
                        int i;
                        // After this loop, i is the index of the last field, which the next step
                        // reads as the status.
                        for (i = 0; i < myReader.FieldCount - 1; i++)
                        {
                            Application.DoEvents();
                            sb.AppendFormat("\"{0}\",", myReader[i].ToString());
                        }

                        // ステータスエラーの理由テキストを変換して付加する
                        sb.AppendFormat(
                            "\"{0}\"",
                            common.getErrorReasonString((AtesakiDb.STATUS)int.Parse(myReader[i].ToString()))
                            );

                        sb.Append(Environment.NewLine);
                    }
                    myReader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("レポートの作成中に以下のエラーが発生しました。{0}{0}エラーの詳細：{1}", Environment.NewLine, ex.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Application.DoEvents();
                // The connection is closed even when reading fails. A failure is shown and returns
                // whatever rows were built so far.
                AtesakiDb.Db.CloseDb(ref oleDBConn, ref myCommand);//クローズ処理・インスタンスの破棄
            }
            return sb;
        }

        private static string MakeFilenameWithRowcount(string defaultFilename, int rowcount)
        {
            // An empty name falls back to the default list name, and the row count goes before the
            // extension. For example, "" with 42 rows gives "宛先リスト(42).csv".
            defaultFilename = (defaultFilename == "") ? "宛先リスト.csv" : defaultFilename;
            return string.Format("{0}({1}){2}",
                Path.GetFileNameWithoutExtension(defaultFilename),
                rowcount,
                Path.GetExtension(defaultFilename)
                );
        }

        /// <summary>
        /// Adds the three import-mapping columns and wires the grid events. It adds the Display and
        /// Value columns to dataColumnTable, and adding them a second time throws a DataTable
        /// duplicate-name error, so it must run only once.
        /// </summary>
        private void SetupImportColumns()
        {
            DataGridViewTextBoxColumn idClmn = new DataGridViewTextBoxColumn();
            idClmn.Name = "番号";
            idClmn.DataPropertyName = "id";
            idClmn.ReadOnly = true;
            idClmn.SortMode = DataGridViewColumnSortMode.NotSortable;


            // ドロップダウンリストに表示する DataSourceを作成
            this.dataColumnTable.Columns.Add("Display", typeof(string));
            this.dataColumnTable.Columns.Add("Value", typeof(int));
            // The "なし" entry with value 0 is always first in the drop-down, before any column
            // choices added later.
            this.dataColumnTable.Rows.Add(new object[] { "なし", 0 });

            DataGridViewComboBoxColumn columnNamesClmn = new DataGridViewComboBoxColumn();
            columnNamesClmn.Name = "差し込む項目";
            columnNamesClmn.DataPropertyName = "ColumnNames";
            columnNamesClmn.DataSource = this.dataColumnTable;
            // The combo stores the integer Value in the row's ColumnNames field and shows the
            // Display text.
            columnNamesClmn.ValueMember = "Value";
            columnNamesClmn.DisplayMember = "Display";
            columnNamesClmn.SortMode = DataGridViewColumnSortMode.NotSortable;

            DataGridViewCheckBoxColumn autoSetColumnsClmn = new DataGridViewCheckBoxColumn();
            autoSetColumnsClmn.Name = "以降の列の自動割り当て";
            autoSetColumnsClmn.DataPropertyName = "AutoSetColumns";
            autoSetColumnsClmn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // The auto-assign column is read-only and three-state, and CellClick below checks its
            // ThreeState setting.
            autoSetColumnsClmn.ReadOnly = true;
            autoSetColumnsClmn.ThreeState = true;

            this.dgvImportColums.Columns.Add(idClmn);
            this.dgvImportColums.Columns.Add(columnNamesClmn);
            this.dgvImportColums.Columns.Add(autoSetColumnsClmn);

            // ヘッダ行の書式設定
            this.dgvImportColums.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dgvImportColums.ColumnHeadersDefaultCellStyle.Alignment
                = DataGridViewContentAlignment.MiddleCenter;

            this.dgvImportColums.Resize += new System.EventHandler(this.dgvImportColums_Resize);
            this.dgvImportColums.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgvImportColums_RowsAdded);
            this.dgvImportColums.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dgvImportColums_UserDeletingRow);
            this.dgvImportColums.RowEnter += new DataGridViewCellEventHandler(this.dgvImportColums_RowEnter);
            this.dgvImportColums.CellClick += DataGridView_CellClick;
            this.dgvImportColums.CellContentClick += new DataGridViewCellEventHandler(this.dgvImportColums_CellContentClick);
            this.dgvImportColums.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvImportColums_EditingControlShowing);
            this.dgvImportColums.CellEndEdit += new DataGridViewCellEventHandler(this.dgvImportColums_CellEndEdit);
            this.dgvImportColums.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvImportColums_CellFormatting);
        }

        private void dgvImportColums_Resize(object sender, System.EventArgs e)
        {
            // Column widths are recalculated whenever the grid's size changes.
            this.ResetImportColumnsColumnsWidth();
        }

        private void dgvImportColums_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                // 行が増えた場合は再描画が要求されにくいので、強制的に書き換えさせて最新に保つ。
                // ただし 100行を超えたらはやくないから処理しない。
                if (this.dgvImportColums.RowCount < 100)
                {
                    // When new rows can be added and some rows are not fully visible, the grid
                    // scrolls so the last rows show. For example, with 30 rows and 10 fully
                    // displayed, the first displayed row becomes index 20.
                    if (this.dgvImportColums.AllowUserToAddRows &&
                        0 < this.dgvImportColums.RowCount -
                        this.dgvImportColums.DisplayedRowCount(false)) // non-partial
                    {
                        this.dgvImportColums.FirstDisplayedScrollingRowIndex =
                            Math.Min(this.dgvImportColums.RowCount - 1, 
                                this.dgvImportColums.RowCount -
                                this.dgvImportColums.DisplayedRowCount(false));
                    }
                    else
                    {
                        Console.WriteLine();
                    }
                    // Widths are reset on each added row while the grid has fewer than 100 rows.
                    this.ResetImportColumnsColumnsWidth();
                }
            }
            catch (Exception ex)
            {
                // Errors during this redraw step are written to the console and not shown to the
                // user.
                Console.WriteLine(ex.Message);
            }
        }

        private void dgvImportColums_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            DataGridView dgv = e.Row.DataGridView;
            dgv.SuspendLayout();
            // Each row after the deleted one gets its current index as its number. Once the
            // deleted row is removed, that value is its new position plus one, so the numbers stay
            // consecutive.
            for (int i = e.Row.Index + 1;
                i < dgv.Rows.Count;
                i++)
            {
                dgv.Rows[i].Cells[0].Value = i;
            }
            dgv.ResumeLayout();
            this.ResetImportColumnsColumnsWidth();
        }

        private void dgvImportColums_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            Console.WriteLine("dgvImportColums_RowEnter");
            // A row with an empty number cell has not been set up yet, so defaults are filled in
            // when it is entered.
            if (this.dgvImportColums.Rows[e.RowIndex].Cells[0].Value == null)
            {
                // 行追加時に初期値を設定する。
                this.SetDefaultColumnValues(this.dgvImportColums.Rows[e.RowIndex], e.RowIndex);
            }
        }
        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            Console.WriteLine("DataGridView_CellClick");

            DataGridView dgv = (DataGridView)sender;

            // ヘッダ行が押された時は no action
            if (-1 < e.ColumnIndex && -1 < e.RowIndex)
            {
                // 自動オンへの３値セルを人為的に動かさない限り、手動でON/OFFさせない
                if (dgv.Rows[e.RowIndex].IsNewRow ||
                    !((DataGridViewCheckBoxCell)dgv.Rows[e.RowIndex].Cells[2]).ThreeState)
                {
                    if (dgv.Columns[e.ColumnIndex].GetType().Equals(typeof(DataGridViewComboBoxColumn)))
                    {
                        #region "Comboのドロップダウンの開閉"

                        DataGridViewComboBoxEditingControl combo;
                        // Without a cached combo, edit mode is started so that the grid creates
                        // its editing control, and that control is used. Otherwise the cached
                        // dataGridViewComboBox is reused.
                        if (this.dataGridViewComboBox == null)
                        {
                            dgv.BeginEdit(true);
                            combo = dgv.EditingControl as DataGridViewComboBoxEditingControl;
                        }
                        else
                        {
                            combo = this.dataGridViewComboBox;
                        }
                        // The combo is attached to its handlers through SetComboBoxEventHandler
                        // with true.
                        this.SetComboBoxEventHandler(dgv, combo, true);

                        #endregion
                    }
                }
            }
        }
    }
}
