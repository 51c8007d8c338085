/*
 * Sets up and tears down the main ribbon form, and keeps the fax send-date controls and the step
 * guide panel in line with the document and its address data. On load, unless the user has limited
 * privilege, it sets a default address database path when the saved one is missing, loads the
 * address database, and picks the exclusion-list file. It then wires the ribbon, zoom, font,
 * frame-alignment and tab handlers, fills the date combos, and finally appends a TIFF passed on
 * the command line. The send-date code shares MinDate and MaxDate: ResetSendMinMax computes them
 * from the clock, the Reset methods rebuild the month, day and hour combos from them, and
 * SetLabelMinMax recomputes them, shows them, and enables or disables the send button from
 * CheckValidSendDateTime. Closing asks to save a dirty document, may delete the address database
 * and then saves settings, while finished row counting re-enables buttons and recomputes each
 * rectangle frame's per-line length.
 */
namespace alleTia
{
    using C1.Win.C1Ribbon;
    using System;

    /// <summary>
    /// このフォームはデザイン時に RibbonForm を継承してください。
    /// </summary>
    public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// フォーム起動時の初期処理.
        /// </summary>
        /// <param name="sender">イベントの発生元オブジェクト</param>
        /// <param name="e">イベントに関するデータ</param>
        private void RibbonForm1_Load(object sender, System.EventArgs e)
        {
            // 制限ユーザーの場合は何もしない.
            if (this.IsLimitedPrivilege)
            {
                // For limited-privilege users Load stops here, so none of the database setup,
                // event registrations, combo filling or command-line loading below take place.
                return;
            }

            // 宛先DBのパスが格納されていないか.
            if (Properties.Settings.Default.AtesakiDbPath == string.Empty
                 || !System.IO.File.Exists(Properties.Settings.Default.AtesakiDbPath))
            {
                // 初期DBを設定する.
                SetDefaultAtesakiDbPath("bfsct.bfs");
            }

            // 宛先DBをロード.
            this.LoadAtesakiDb(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "bfsct.bfs"));

            // 明細のカウント処理完了後の処理を登録する.
            this.documentArea1.Document.Db.CountLengthCompleted += new System.EventHandler(this.DB_CountLengthCompleted);

            // 行変更時の処理を登録する.
            this.documentArea1.Document.Db.CursorChanged += new System.EventHandler(this.DB_CursorChanged);

            // 除外リストリボングループを使用可にして, 存在をチェック後使用可否を設定する.
            Properties.Settings.Default.CanUseExclusiveList = true;
            // The exclusion list uses its own copy of bfsct.bfs in the folder returned by
            // common.GetFolder(); a copy is made from the executable's folder only when that copy
            // is missing, so an existing copy is kept as it is.
            if (!System.IO.File.Exists(System.IO.Path.Combine(common.GetFolder(), "bfsct.bfs")))
            {
                try
                {
                    // The true argument lets File.Copy overwrite a target file that already
                    // exists.
                    System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "bfsct.bfs"), System.IO.Path.Combine(common.GetFolder(), "bfsct.bfs"), true);
                }
                catch (System.Exception ex)
                {
                    // Any copy failure is reported with its exception message and turns the
                    // exclusion-list feature off; the flag was set back to true just above, so the
                    // check is repeated on every load.
                    System.Windows.Forms.MessageBox.Show(this, "以下のエラーが発生したため、除外番号リスト機能は現在ご利用いただけません。" + System.Environment.NewLine + "PCを再起動してもこのメッセージが表示される場合はサポートセンターにご相談ください。" + System.Environment.NewLine + System.Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    Properties.Settings.Default.CanUseExclusiveList = false;
                }
            }
            
            // True here when the copy already existed or was just made.
            if (Properties.Settings.Default.CanUseExclusiveList)
            {
                this.documentArea1.Document.Db.ExclusiveFile = System.IO.Path.Combine(common.GetFolder(), "bfsct.bfs");
            }
            else
            {
                // Without the copy, the exclusion file is pointed at the current database file, so
                // ExclusiveFile is assigned in both branches before SetExclusiveTable runs.
                this.documentArea1.Document.Db.ExclusiveFile = this.documentArea1.Document.Db.DbFile;
                // Only this branch touches the ribbon group; the flag is false here, so the group
                // is disabled, while the true branch leaves the group's Enabled state unchanged.
                this.ribbonGroupBlackList.Enabled = Properties.Settings.Default.CanUseExclusiveList;
            }

            // SetConditions gets the same Db object after its ExclusiveFile has been chosen.
            this._mySetCondition = new SetConditions(this.documentArea1.Document.Db);

            // Runs after ExclusiveFile has been assigned by one of the two branches above.
            this.documentArea1.Document.Db.SetExclusiveTable();

            // メインフォームサイズ変更時の処理を登録する.
            this.Resize += new System.EventHandler(this.RibbonForm1_Resize);

            // アプリケーション終了時の処理を登録する.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RibbonForm1_FormClosing);
            // Both closing handlers are attached after the limited-privilege return; FormClosed
            // also checks IsLimitedPrivilege itself.
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RibbonForm1_FormClosed);

            // フォントサイズコンボボックスを設定する
            this.setFontSizeComboBox();

            // ズーム倍率コンボボックスを設定する.
            this.ribbonComboBoxZoom.Items.Add("ページ幅を基準");
            // Item order fixes the indexes: 0 is fit to page width, 1 is whole page, and 2 to 10
            // are percentages from 400% down to 10%.
            this.ribbonComboBoxZoom.Items.Add("ページ全体");
            this.ribbonComboBoxZoom.Items.Add("400%");
            this.ribbonComboBoxZoom.Items.Add("200%");
            this.ribbonComboBoxZoom.Items.Add("150%");
            this.ribbonComboBoxZoom.Items.Add("100%");
            this.ribbonComboBoxZoom.Items.Add("75%");
            this.ribbonComboBoxZoom.Items.Add("50%");
            this.ribbonComboBoxZoom.Items.Add("33%");
            this.ribbonComboBoxZoom.Items.Add("25%");
            this.ribbonComboBoxZoom.Items.Add("10%");
            // With the text box read-only, a zoom value can only be picked from the list.
            this.ribbonComboBoxZoom.TextBox.ReadOnly = true; // テキスト編集不可
            this.ribbonComboBoxZoom.SelectedIndexChanged += new System.EventHandler(this.ribbonComboBoxZoom_SelectedIndexChanged);

            // ズーム全体表示モードの最大ページ幅倍率をセットする.
            this.ribbonTrackBarZoom.Minimum = 0;
            // The track bar spans 0 to 400, the same span as the 400% top entry of the zoom list;
            // SetFitWidth is called only after the range is set.
            this.ribbonTrackBarZoom.Maximum = 400;
            this.SetFitWidth();

            this.FontNameComboBox.TextBox.ReadOnly = true; // テキスト編集不可

            // ズームトラックバー（スクロールバー）の処理を登録する.
            this.ribbonTrackBarZoom.Scroll += new System.EventHandler(this.ribbonTrackBarZoom_Scroll);

            // 宛先タブ選択時のイベントハンドラを登録する.
            this.ribbonTabAtesaki.Select += new System.EventHandler(this.ribbonTabAtesaki_Select);
            this.ribbonTabSashikomi.Select += new System.EventHandler(this.ribbonTabSashikomi_Select);
            this.ribbonTabSend.Select += new System.EventHandler(this.ribbonTabSend_Select);

            // レコード対象行が変更されたときのイベントハンドラを登録する.
            this.ribbonEditBoxRecord1.GotFocus += new System.EventHandler(this.ribbonEditBoxRecord_GotFocus);
            // All three record edit boxes share one GotFocus handler.
            this.ribbonEditBoxRecord2.GotFocus += new System.EventHandler(this.ribbonEditBoxRecord_GotFocus);
            this.ribbonEditBoxRecord3.GotFocus += new System.EventHandler(this.ribbonEditBoxRecord_GotFocus);

            // クリック/フレーム操作動作後のイベントハンドラを登録する.
            this.documentArea1.DrawAreaMouseUp += new System.EventHandler(this.documentArea1_DrawAreaMouseUp);

            // ズーム倍率変更後のイベントハンドラを登録する.
            this.documentArea1.ZoomChanged += new System.EventHandler(this.documentArea1_ZoomChanged);

            // ズーム設定用パネルのサイズ変更時のイベントハンドラを登録する.
            this.documentArea1.Resize += new System.EventHandler(this.documentArea1_Resize);

            // バージョン情報のクリック動作ハンドラを登録する
            this.ribbonButtonVersion.Click += new System.EventHandler(this.ribbonButtonVersion_Click);

            // フォントサイズ変更ハンドラを登録する
            this.FontSizeComboBox.ChangeCommitted += new System.EventHandler(this.FontSizeComboBox_ChangeCommitted);
            // Font size is handled both when a list choice is committed and on key presses in the
            // box.
            this.FontSizeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FontSizeComboBox_KeyPress);

            // フレームの整列ハンドラを登録する
            this.FramesAlignLeftButton.Click += new System.EventHandler(this.FramesAlignLeftButton_Click);
            // Each of the eight alignment buttons gets its own handler.
            this.FramesAlignCenterButton.Click += new System.EventHandler(this.FramesAlignCenterButton_Click);
            this.FramesAlignRightButton.Click += new System.EventHandler(this.FramesAlignRightButton_Click);
            this.FramesAlignTopButton.Click += new System.EventHandler(this.FramesAlignTopButton_Click);
            this.FramesAlignMiddleButton.Click += new System.EventHandler(this.FramesAlignMiddleButton_Click);
            this.FramesAlignBottomButton.Click += new System.EventHandler(this.FramesAlignBottomButton_Click);
            this.FramesAlignEvneHorizontalButton.Click += new System.EventHandler(this.FramesAlignEvneHorizontalButton_Click);
            this.FramesAlignEvneVerticalButton.Click += new System.EventHandler(this.FramesAlignEvneVerticalButton_Click);

            // リボンタブが変更された時のハンドラを追加する. 
            this.tabSashikomi.SelectedIndexChanged += new System.EventHandler(this.tabSashikomi_SelectedIndexChanged);

            // btnAppendFile_EnabledChanged copies this button's Enabled value to the
            // open-address-file button, and pictImport_Click checks that button's state.
            this.btnAppendFile.EnabledChanged += new System.EventHandler(this.btnAppendFile_EnabledChanged);

            // ページメニューを初期化する.
            this.ResetPageMenu();

            // プレビューを有効化する.
            this.ActivatePreview();

            // 差込印字とページの有無で分岐
            this.ribbonCheckBoxUseSashikomi.Checked = !this.IsNormal;
            // The switch stays usable only while no import table is loaded; once address data is
            // imported the mode cannot be changed here.
            this.ribbonCheckBoxUseSashikomi.Enabled = this.documentArea1.Document.Db.Import.Tables.Count == 0;
            this.SetUseSashikomi(!(this.IsNormal));

            // 取込列を設定する.
            this.SetupImportColumns();
            this.InitializeUI();

            // ResetSendMinMax must run first, because ResetSendMonth, ResetSendDay and
            // ResetSendTime read MinDate and MaxDate without recomputing them. Passing
            // MinDate.Month lists the days from the earliest allowed day, which matches month
            // index 0 selected by ResetSendMonth.
            this.ResetSendMinMax();
            this.ResetSendMonth();
            this.ResetSendDay(this.MinDate.Month);
            this.ResetSendTime();

            // CellPaint drives the step coloring in panelGuide_CellPaint; whether the guide is
            // visible comes from the saved DispGuide setting.
            this.panelGuide.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.panelGuide_CellPaint);
            this.panelGuide.Visible = Properties.Settings.Default.DispGuide;

            // スプリットコンテナにサムネイルのパネルを格納する.
            this.SetSplitContainer();

            // コマンドラインからTiffファイルが渡された場合は、そのファイルを追加開始する。
            this.LoadInitialFiles();
        }

        /// <summary>
        /// Tests write access by creating a file, writing one byte to it and deleting it, in two
        /// places: a subfolder of the roaming application-data folder obtained through
        /// common.GetFolder, and defaultFolder. Returns true only when both round trips succeed;
        /// any exception in either one gives false.
        /// </summary>
        private bool CanIWriteToMyFolders(string defaultFolder)
        {
            System.IO.Path.GetTempPath();
            string appPath = common.GetFolder(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "PeldeRia"));

            // The current tick count is a long decimal number, which makes a clash with an
            // existing file name unlikely; FileMode.Create would overwrite such a file anyway.
            string filename = System.DateTime.Now.Ticks.ToString();
            try
            {
                using (System.IO.FileStream fs = System.IO.File.Open(System.IO.Path.Combine(appPath, filename), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                {
                    fs.WriteByte(1);
                }

                System.IO.File.Delete(System.IO.Path.Combine(appPath, filename));

                // The inner try covers only defaultFolder, so a failure there returns false after
                // the application-data probe file has already been deleted.
                try
                {
                    using (System.IO.FileStream fs = System.IO.File.Open(System.IO.Path.Combine(defaultFolder, filename), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                    {
                        fs.WriteByte(1);
                    }
                    System.IO.File.Delete(System.IO.Path.Combine(defaultFolder, filename));
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        private void btnAppendFile_EnabledChanged(object sender, System.EventArgs e)
        {
            this.ribbonButtonOpenAtesaki.Enabled = this.btnAppendFile.Enabled;
        }

        /// <summary>
        /// Keeps only command-line arguments for which getFileType returns tif or tiff and whose
        /// file exists, and each one overwrites the last, so only the last such file is appended.
        /// For arguments app.exe a.tif b.tiff with both files present, only b.tiff is opened;
        /// missing files are skipped without a message.
        /// </summary>
        private void LoadInitialFiles()
        {
            // GetCommandLineArgs puts the executable path at index 0, so both the length test and
            // the loop start from 1.
            string[] args = System.Environment.GetCommandLineArgs();
            int i;
            string tiffFile = string.Empty;

            // リストファイルの初期化
            ListFiles = new System.Collections.Generic.List<string>();

            // 引数があった場合
            if (1 < args.Length)
            {
                // 引数の数だけ
                for (i = 1; i < args.Length; i++)
                {
                    // ファイルの拡張子により処理を分ける
                    switch (this.getFileType(args[i]))
                    {
                        // Tiffファイルの場合
                        case "tif":
                        case "tiff":

                            // Tiffファイルの格納
                            if (System.IO.File.Exists(args[i])) 
                            tiffFile = args[i];                            
                            break;
                      }
                
                  }
                
                // 全てのファイルリストをリストボックスに表示
                if (tiffFile != string.Empty) this.documentArea1.AppendTiffFiles(new string[] { tiffFile });
                // ListFiles was replaced with a new empty list above; it is shown in c1fgFiles
                // only when it holds entries.
                if (0 < ListFiles.Count) append2FlexGrid(ref this.c1fgFiles, ListFiles.ToArray());
            }
         
        }

        private void ribbonButtonExitSmall_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, so the unsaved-changes prompt in RibbonForm1_FormClosing
            // applies here whenever that handler is attached.
            this.Close();
        }

        private void ribbonApplicationMenu1_DoubleClick(object sender, System.EventArgs e)
        {
            // Takes the same path as the exit button, closing through Close.
            this.Close();
        }

        /// <summary>
        /// 閉じる時,変更があれば確認する.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">CancelEventArgs</param>
        private void RibbonForm1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A document with no changes closes without a prompt.
            if (this.documentArea1.Document.IsDirty)
            {
                switch (this.ConfirmSaveSashikomi())
                {
                    // No closes the form without saving.
                    case System.Windows.Forms.DialogResult.No:
                        break;

                    case System.Windows.Forms.DialogResult.Yes:
                        // Yes saves first; if DoSaveSashikomi returns false, the close is
                        // cancelled so the unsaved changes stay open.
                        e.Cancel = !this.DoSaveSashikomi();
                        break;

                    // Any other answer, such as Cancel, keeps the form open.
                    default:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// アプリケーション終了時の後処理を行う.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void RibbonForm1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // 制限ユーザーの場合は何もしない.
            if (this.IsLimitedPrivilege)
            {
                // Limited users skip both the database cleanup and the settings save below.
                return;
            }

                // The database is dropped and its file deleted only when DropOnExit is on and the
                // open database is the one recorded in AtesakiDbPath; a database file opened from
                // any other path is left in place.
                if (Properties.Settings.Default.DropOnExit
                 && this.documentArea1.Document.Db.DbFile == Properties.Settings.Default.AtesakiDbPath)
                {
                                                           
                    // 終了時に初期化（テーブル削除）する
                    this.documentArea1.Document.Db.DropData();
                    // DropData and CleanupDb run before File.Delete, which then removes the file
                    // itself.
                    this.documentArea1.Document.Db.CleanupDb();
                     
                    // ファイル削除に失敗したら無視する.
                    try
                    {
                        System.IO.File.Delete(this.documentArea1.Document.Db.DbFile);
                    }
                    catch (System.Exception ex)
                    {
                        // A failed delete is only written to the console; closing goes on and the
                        // settings are still saved.
                        System.Console.WriteLine(ex.Message);
                    }

                }
            
            // Any exception from the three steps in this block leads to the message below instead
            // of ending the close.
            try
            {
                // 最近使ったファイルを保存
                Properties.Settings.Default.RecentDocuments = this.recentDocuments.files;

                // プログラム設定を保存する.
                Properties.Settings.Default.Save();

                Properties.Settings.Default.RestoreEncryptedSettings();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("ユーザ情報の書き込みでエラーが発生しました。" + System.Environment.NewLine
                 + "Windows Vista以降のオペレーティングシステムでプリンタ連携を行う場合、ユーザーアカウント制御（UAC）を無効にする必要があります。", "申し訳ございません", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 日時指定ボタンのチェック状態変更時の処理.
        /// </summary>
        /// <param name="sender">イベントの発生元オブジェクト</param>
        /// <param name="e">イベントに関するデータ</param>
        private void ribbonToggleSendDate_PressedChanged(object sender, System.EventArgs e)
        {
            // Turning the send-date toggle on rebuilds the combos from MinDate and MaxDate as last
            // computed; SetLabelMinMax at the end then recomputes both bounds from the clock.
            if (this.ribbonToggleSendDate.Pressed)
            {
                // 指定可能な日時のコンボボックスを作り直す.
                this.ResetSendMonth();
                this.ResetSendDay(this.MinDate.Month);
                this.ResetSendTime();
            }
            else
            {
                // 送信ボタンを使用可能にする
                this.ribbonButtonSendFax.Enabled = this.ribbonToolBarSendDate.Enabled;

                // 選択項目を解除する.
                this.ribbonComboBoxMonth.SelectedIndex = -1;
                // With month, day and hour cleared, GetSendDateTime returns the current time,
                // which is always before MinDate. SetLabelMinMax below therefore shows the range
                // in red when the label exists, and in this branch the send button keeps the
                // toolbar's Enabled value set just above.
                this.ribbonComboBoxDate.SelectedIndex = -1;
                this.ribbonComboBoxHour.SelectedIndex = -1;
            }

            // The three combos are usable only while the toggle is pressed; the minute combo is
            // not changed here.
            this.ribbonComboBoxMonth.Enabled = this.ribbonToggleSendDate.Pressed;
            this.ribbonComboBoxDate.Enabled = this.ribbonToggleSendDate.Pressed;
            this.ribbonComboBoxHour.Enabled = this.ribbonToggleSendDate.Pressed;

            // Called last because it can override the send button's Enabled state set above.
            this.SetLabelMinMax();
        }

        /// <summary>
        /// 月の選択変更時の処理.
        /// </summary>
        /// <param name="sender">イベントの発生元オブジェクト</param>
        /// <param name="e">イベントに関するデータ</param>
        private void ribbonComboBoxMonth_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex counts months from MinDate.Month, so index 0 is MinDate's month and
            // index 1 the next one. When the range spans December and January, MinDate.Month is 12
            // and index 1 gives 13; that differs from MinDate.Month, so ResetSendDay lists 1 to
            // MaxDate.Day, the January days. An index of -1 falls into that same last case.
            this.ResetSendDay(this.MinDate.Month + this.ribbonComboBoxMonth.SelectedIndex);
            this.SetLabelMinMax();
        }

        /// <summary>
        /// A change of day, hour or minute only refreshes the range label and the button states;
        /// the day and hour lists are not rebuilt.
        /// </summary>
        private void ribbonComboBoxDate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetLabelMinMax();
        }

        private void ribbonComboBoxHour_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetLabelMinMax();
        }

        private void ribbonComboBoxMinute_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetLabelMinMax();
        }

        /// <summary>
        /// 指定可能な日時の範囲を再計算する.
        /// </summary>
        private void ResetSendMinMax()
        {
            // Each bound comes from its own read of the clock and is rounded as in GetMinDate and
            // GetMaxDate.
            this.MinDate = this.GetMinDate(System.DateTime.Now);
            this.MaxDate = this.GetMaxDate(System.DateTime.Now);
        }

        /// <summary>
        /// Earliest allowed send time: the start of the hour after next, counted from the next
        /// whole minute.
        /// </summary>
        private System.DateTime GetMinDate(System.DateTime datetime)
        {
            // 次の正時の1時間後から指定可能
            datetime = datetime.AddSeconds(60 - datetime.Second);
            // For 10:23:45, adding 15 seconds gives 10:24:00, adding 36 minutes gives 11:00:00,
            // and the final 60 minutes give 12:00:00. With zero seconds, 10:23:00 first moves a
            // full minute to 10:24:00, so the result is the same. Fractions of a second in the
            // input are not removed.
            datetime = datetime.AddMinutes(60 - datetime.Minute);
            return datetime.AddMinutes(60);
        }

        /// <summary>
        /// Latest allowed send time, about 96 hours ahead.
        /// </summary>
        private System.DateTime GetMaxDate(System.DateTime datetime)
        {
            // For 10:23:45, adding 96 hours gives 10:23:45 four days later; taking off the 23
            // original minutes gives 10:00:45, and adding 15 seconds gives 10:01:00. Any second
            // count ends on minute 01 of that hour, so a selected 10:00 on the last day is still
            // in range.
            System.DateTime max_date_time = datetime.AddHours(96);
            
            // 96時間後の正時頃まで指定可能
            return max_date_time.AddMinutes(-datetime.Minute).AddSeconds(60 - datetime.Second);
        }

        /// <summary>
        /// 月の選択肢を再作成し、選択位置を最小日時にする.
        /// </summary>
        private void ResetSendMonth()
        {
            // When MinDate's month is not after MaxDate's, each month between them is listed, for
            // example 03月 and 04月. A 96-hour span can cross only one month boundary, so a lower
            // MaxDate month can only mean December to January, which is why the pair below is
            // fixed.
            this.ribbonComboBoxMonth.Items.Clear();
            if (this.MinDate.Month <= this.MaxDate.Month)
            {
                for (int i = this.MinDate.Month; i <= this.MaxDate.Month; i++)
                {
                    // D2 pads the month to two digits, so 3 becomes 03月; GetSendDateTime later
                    // strips the non-digits back off.
                    this.ribbonComboBoxMonth.Items.Add(string.Format("{0:D2}月", i));
                }
            }
            else
            {
                this.ribbonComboBoxMonth.Items.Add("12月");
                this.ribbonComboBoxMonth.Items.Add("01月");
            }
            
            this.ribbonComboBoxMonth.SelectedIndex = 0;
        }

        /// <summary>
        /// 日の選択肢を再作成し、選択位置を最小日時にする.
        /// </summary>
        /// <param name="month">月</param>
        private void ResetSendDay(int month)
        {
            this.ribbonComboBoxDate.Items.Clear();

            // There are three cases. A range within one month lists MinDate.Day to MaxDate.Day,
            // MinDate's month lists MinDate.Day to that month's last day, and any other month
            // lists 1 to MaxDate.Day. With MinDate.Day 30 in a 31-day month and MaxDate.Day 3 in
            // the next, the first month gives 30日 and 31日 and the next gives 01日 to 03日.
            if (this.MinDate.Month == this.MaxDate.Month)
            {
                for (int i = this.MinDate.Day; i <= this.MaxDate.Day; i++)
                {
                    this.ribbonComboBoxDate.Items.Add(string.Format("{0:D2}日", i));
                }
            }
            else if (month == this.MinDate.Month)
            {
                // DaysInMonth uses MinDate's year, so February has 29 days in leap years.
                for (int i = this.MinDate.Day; i <= DateTime.DaysInMonth(this.MinDate.Year, this.MinDate.Month); i++)
                {
                    this.ribbonComboBoxDate.Items.Add(string.Format("{0:D2}日", i));
                }
            }
            else
            {
                for (int i = 1; i <= this.MaxDate.Day; i++)
                {
                    this.ribbonComboBoxDate.Items.Add(string.Format("{0:D2}日", i));
                }
            }

            this.ribbonComboBoxDate.SelectedIndex = 0;
        }

        /// <summary>
        /// 時の選択肢を再作成し、選択位置を最小日時にする.
        /// </summary>
        private void ResetSendTime()
        {
            this.ribbonComboBoxHour.Items.Clear();
            // All 24 hours are listed whatever day is chosen; an hour outside the range is caught
            // later by CheckValidSendDateTime.
            for (int i = 0; i <= 23; i++)
            {
                this.ribbonComboBoxHour.Items.Add(string.Format("{0:D2}時", i));
            }
            // Because the list starts at 00時, the list index equals the hour, and index
            // MinDate.Hour selects the earliest allowed hour.
            this.ribbonComboBoxHour.SelectedIndex = this.MinDate.Hour;
        }

        /// <summary>
        /// 時の選択肢を再作成し、選択位置を最小日時にする.
        /// </summary>
        private void ResetSendTime(System.DateTime minDate, System.DateTime maxDate, int month, int day)
        {
            // Narrows the hour list to the allowed hours of the given month and day: 0 to 23 by
            // default, starting at minDate.Hour on minDate's day and ending at maxDate.Hour on
            // maxDate's day. With minDate at 12:00 on that day, the list runs from 12時 to 23時 and
            // index 0 is 12時. Only month and day are compared, not the year.
            int n_min = 0;
            int n_max = 23;

            if (minDate.Month == month && minDate.Day == day)
            {
                n_min = minDate.Hour;
            }

            if (maxDate.Month == month && maxDate.Day == day)
            {
                n_max = maxDate.Hour;
            }

            this.ribbonComboBoxHour.Items.Clear();
            for (int i = n_min; i <= n_max; i++)
            {
                this.ribbonComboBoxHour.Items.Add(string.Format("{0:D2}時", i));
            }
            // 先頭がその日の最小の時.
            this.ribbonComboBoxHour.SelectedIndex = 0;
        }

        /// <summary>
        /// 指定可能範囲を表示する.
        /// </summary>
        private void SetLabelMinMax()
        {
            // Recomputed on every call, so the shown range follows the clock between user changes.
            this.ResetSendMinMax();

            // When labelSendMinMax or its Control is null, nothing below runs, including the
            // send-button updates.
            if (this.labelSendMinMax != null && this.labelSendMinMax.Control != null)
            {
                // 指定時間のとき、指定可能範囲を有効にする
                this.labelSendMinMax.Enabled = this.ribbonToolBarSendDate.Enabled && this.ribbonToggleSendDate.Pressed;

                // 指定可能範囲をラベルに表示する.
                this.labelSendMinMax.Control.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                // The label shows only month, day and hour, so MaxDate's minute 01 appears as the
                // plain hour. If the selection is out of range, the label turns red and the send
                // button goes off in date mode but keeps its state otherwise. In range, the button
                // depends only on having a picture and a positive SendNum, and the save-list
                // button follows that same rule in both cases.
                this.labelSendMinMax.Control.Text = "指定可能範囲：" + this.MinDate.ToString("MM月dd日 HH時～") + this.MaxDate.ToString(" MM月dd日 HH時");

                // 指定時刻が指定可能な範囲ではないとき.
                if (this.CheckValidSendDateTime() != 0)
                {
                    // 指定可能範囲のテキストを赤色にする.
                    this.labelSendMinMax.Control.ForeColor = System.Drawing.Color.Red;

                    // 送信日時指定モードの場合は送信ボタンオフ
                    this.ribbonButtonSendFax.Enabled = !this.ribbonToggleSendDate.Pressed && this.ribbonButtonSendFax.Enabled;
                }
                else
                {
                    // 通常モードのテキスト色に戻す.
                    this.labelSendMinMax.Control.ForeColor = System.Drawing.SystemColors.ControlText;

                    // 画像がある かつ 1ページ以上あるとき、送信ボタンオン
                    this.ribbonButtonSendFax.Enabled = (!this.NoPicture() && 0 < this.SendNum);
                }

                // 画像がある かつ 1ページ以上あるとき、送信指定保存ボタンオン
                this.ribbonButtonSaveSendlist.Enabled = (!this.NoPicture() && 0 < this.SendNum);
            }
        }

        /// <summary>
        /// 選択されている送信日時を取得する.
        /// </summary>
        /// <returns>選択された送信日時。未選択の場合は現在日時</returns>
        private System.DateTime GetSendDateTime()
        {
            // Reads the selection only when all three combos have one; otherwise it returns the
            // current time, which CheckValidSendDateTime reports as before the minimum.
            if (this.ribbonComboBoxMonth.SelectedItem != null && this.ribbonComboBoxDate.SelectedItem != null && this.ribbonComboBoxHour.SelectedItem != null)
            {
                int year, month, day, hour, minute;

                // Non-digits are removed from the item text, so 03月 parses to 3; if parsing fails,
                // the current month is used. Day and hour are handled the same way.
                if (!int.TryParse(global::System.Text.RegularExpressions.Regex.Replace(this.ribbonComboBoxMonth.SelectedItem.Text, @"[^0-9]+", string.Empty), out month ))
                {
                    month = System.DateTime.Now.Month;
                }

                if (!int.TryParse(global::System.Text.RegularExpressions.Regex.Replace(this.ribbonComboBoxDate.SelectedItem.Text, @"[^0-9]+", string.Empty), out day))
                {
                    day = System.DateTime.Now.Day;
                }
                if (!int.TryParse(global::System.Text.RegularExpressions.Regex.Replace(this.ribbonComboBoxHour.SelectedItem.Text, @"[^0-9]+", string.Empty), out hour))
                {
                    hour = System.DateTime.Now.Hour;
                }
                // Minutes are always zero. A month lower than the current one is taken as next
                // year: in December, 01月 gives January of the following year, while 12月 stays in
                // this year.
                minute = 0;

                // 現在の月より前の月は翌年とみなす.
                if (month >= System.DateTime.Now.Month)
                    year = System.DateTime.Now.Year;
                else
                    year = System.DateTime.Now.Year+1;

                return new System.DateTime(year, month, day, hour, minute, 0);
            }

            return System.DateTime.Now;
        }

        /// <summary>
        /// 有効期限の検査を行う.
        /// </summary>
        /// <returns>負数:最小時刻より前 零:範囲内 正数:最大時刻より後</returns>
        private int CheckValidSendDateTime()
        {
            // The selection is read before the bounds are refreshed.
            System.DateTime sendDateTime = this.GetSendDateTime();
            this.ResetSendMinMax();

            // Each side allows one minute of slack. With MinDate at 12:00:00.4, a selected
            // 12:00:00 plus one minute is 12:01:00, which is not earlier than MinDate, so it
            // counts as in range.
            if (sendDateTime.AddMinutes(1) < this.MinDate)
            {
                return -1;
            }
            else if (this.MaxDate < sendDateTime.AddMinutes(-1))
            {
                // With MaxDate at 10:01, a selected 11:00 minus one minute is 10:59, later than
                // MaxDate, so it is reported as too late.
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Page 1 of tabAtesaki may be opened only when the database exists and has at least one
        /// import table; otherwise the user is told to load an address file first and page 0 is
        /// selected again.
        /// </summary>
        private void tabAtesaki_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 「宛先情報取込」タブが選択されたとき
            if (this.tabAtesaki.SelectedIndex == 1)
            {
                // まだ差込データ（CSVファイル or 宛先一覧）を持っていないとき
                if (this.documentArea1.Document.Db == null || this.documentArea1.Document.Db.Import.Tables.Count == 0)
                {
                    // 「宛先情報取込」タブを選択できないようにする.
                    System.Windows.Forms.MessageBox.Show(this, "先に宛先ファイルを読み込んでください。", TITLE, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    this.tabAtesaki.SelectedIndex = 0;
                    // The early return skips the guide refresh and the column-width reset.
                    return;
                }
            }

            // ガイドパネルを再描画する.
            this.panelGuide.Refresh();

            this.ResetImportColumnsColumnsWidth();
        }

        /// <summary>
        /// ガイドパネルの指定されたセルを描画する.
        /// </summary>
        /// <param name="sender">イベントの発生元オブジェクト</param>
        /// <param name="e">イベントに関するデータ</param>
        private void panelGuide_CellPaint(object sender, System.Windows.Forms.TableLayoutCellPaintEventArgs e)
        {
            // Cells are painted one at a time, so each pair of columns sets the same colors on the
            // same controls. Columns 1 and 2 color the fax step, 3 and 4 the import step, 5 and 6
            // the insertion step, and 7 the send step; other columns change nothing. Gold marks
            // the current step, LightSlateGray a normal one, and MistyRose or Transparent the
            // other states noted in each branch.
            switch (e.Column)
            {
                case 1:
                case 2:
                    // Without a picture the fax step is MistyRose; with one, it is Gold only while
                    // the address ribbon tab shows a tabAtesaki page other than the first.
                    if (this.NoPicture())
                    {
                        // 背景色を薄い赤にして非アクティブにする.
                        this.pictFax.BackColor = System.Drawing.Color.MistyRose;
                        this.lbFax.BackColor = System.Drawing.Color.MistyRose;
                        this.pictArrow1.BackColor = System.Drawing.Color.MistyRose;
                    }
                    else
                    {
                        if (this.ribbonTabAtesaki.Selected && this.tabAtesaki.SelectedIndex != 0)
                        {
                            // 背景色を金色にしてアクティブにする.
                            this.pictFax.BackColor = System.Drawing.Color.Gold;
                            this.lbFax.BackColor = System.Drawing.Color.Gold;
                            this.pictArrow1.BackColor = System.Drawing.Color.Gold;
                        }
                        else
                        {
                            // 背景色を灰色にして通常にする.
                            this.pictFax.BackColor = System.Drawing.Color.LightSlateGray;
                            this.lbFax.BackColor = System.Drawing.Color.LightSlateGray;
                            this.pictArrow1.BackColor = System.Drawing.Color.LightSlateGray;
                        }
                    }

                    break;

                case 3:
                case 4:
                    if (this.NoPicture())
                    {
                        // 背景色を無色にして非アクティブにする.
                        this.pictImport.BackColor = System.Drawing.Color.Transparent;
                        this.lbImport.BackColor = System.Drawing.Color.Transparent;
                        this.pictArrow2.BackColor = System.Drawing.Color.Transparent;
                    }
                    else
                    {
                        // With a picture but no ready database the import step is MistyRose; once
                        // the database is ready it is Gold while the first tabAtesaki page is
                        // shown on the address ribbon tab.
                        if (!this.IsDbReady())
                        {
                            // 背景色を薄い赤にして非アクティブにする.
                            this.pictImport.BackColor = System.Drawing.Color.MistyRose;
                            this.lbImport.BackColor = System.Drawing.Color.MistyRose;
                            this.pictArrow2.BackColor = System.Drawing.Color.MistyRose;
                        }
                        else
                        {
                            if (this.tabAtesaki.SelectedIndex == 0 && this.ribbonTabAtesaki.Selected)
                            {
                                // 背景色を金色にして選択中にする.
                                this.pictImport.BackColor = System.Drawing.Color.Gold;
                                this.lbImport.BackColor = System.Drawing.Color.Gold;
                                this.pictArrow2.BackColor = System.Drawing.Color.Gold;
                            }
                            else
                            {
                                this.pictImport.BackColor = System.Drawing.Color.LightSlateGray;
                                this.lbImport.BackColor = System.Drawing.Color.LightSlateGray;
                                this.pictArrow2.BackColor = System.Drawing.Color.LightSlateGray;
                            }
                        }

                    }

                    break;

                // In normal mode the insertion step is never Gold or MistyRose: it is
                // LightSlateGray when both picture and database are ready, and Transparent
                // otherwise.
                case 5:
                case 6:
                    // 「通常」の判定
                    if (this.IsNormal)
                    {
                        // テキストデータ（CSVDB）を設定できているなら通常表示.
                        if (!this.NoPicture() && this.IsDbReady())
                        {
                            // 背景色を灰色にして通常にする.
                            this.pictSashikomi.BackColor = System.Drawing.Color.LightSlateGray;
                            this.lbSashikomi.BackColor = System.Drawing.Color.LightSlateGray;
                            this.pictArrow4.BackColor = System.Drawing.Color.LightSlateGray;
                        }
                        else
                        {
                            // 背景色を無色にして非アクティブにする.
                            this.pictSashikomi.BackColor = System.Drawing.Color.Transparent;
                            this.lbSashikomi.BackColor = System.Drawing.Color.Transparent;
                            this.pictArrow4.BackColor = System.Drawing.Color.Transparent;
                        }
                        break;
                    }

                    if (!this.NoPicture() && this.IsDbReady())
                    {
                        // In insertion mode the step needs at least one insertion, TotalSashikomi
                        // above zero, to be Gold or LightSlateGray; with none it is MistyRose.
                        if (0 < this.documentArea1.Document.TotalSashikomi)
                        {
                            if (this.ribbonTabSashikomi.Selected)
                            {
                                // 背景色を金色にしてアクティブにする.
                                this.pictSashikomi.BackColor = System.Drawing.Color.Gold;
                                this.lbSashikomi.BackColor = System.Drawing.Color.Gold;
                                this.pictArrow4.BackColor = System.Drawing.Color.Gold;
                            }
                            else
                            {
                                // 背景色を灰色にして通常にする.
                                this.pictSashikomi.BackColor = System.Drawing.Color.LightSlateGray;
                                this.lbSashikomi.BackColor = System.Drawing.Color.LightSlateGray;
                                this.pictArrow4.BackColor = System.Drawing.Color.LightSlateGray;
                            }
                        }
                        else
                        {
                            // 背景色を薄い赤にして非アクティブにする.
                            this.pictSashikomi.BackColor = System.Drawing.Color.MistyRose;
                            this.lbSashikomi.BackColor = System.Drawing.Color.MistyRose;
                            this.pictArrow4.BackColor = System.Drawing.Color.MistyRose;
                        }
                    }
                    else
                    {
                        // 背景色を無色にして非アクティブにする.
                        this.pictSashikomi.BackColor = System.Drawing.Color.Transparent;
                        this.lbSashikomi.BackColor = System.Drawing.Color.Transparent;
                        this.pictArrow4.BackColor = System.Drawing.Color.Transparent;
                    }

                    break;

                case 7:
                    if (!this.NoPicture() && this.IsDbReady())
                    {
                        // True in normal mode, or when at least one insertion exists; the send
                        // step is then MistyRose, otherwise Transparent.
                        if (this.IsNormal || (!this.IsNormal && 0 < this.documentArea1.Document.TotalSashikomi))
                        {
                            // 背景色を薄い赤にする.
                            this.pictSend.BackColor = System.Drawing.Color.MistyRose;
                            this.lbSend.BackColor = System.Drawing.Color.MistyRose;
                        }
                        else
                        {
                            // 背景色を無色にする.
                            this.pictSend.BackColor = System.Drawing.Color.Transparent;
                            this.lbSend.BackColor = System.Drawing.Color.Transparent;
                        }
                    }
                    else
                    {
                        e.Graphics.FillRectangle(System.Drawing.Brushes.Transparent, e.CellBounds);
                        // 背景色を無色にして非アクティブにする.
                        this.pictSend.BackColor = System.Drawing.Color.Transparent;
                        this.lbSend.BackColor = System.Drawing.Color.Transparent;
                    }

                    break;
            }
        }

        private void pictFax_Click(object sender, System.EventArgs e)
        {
            // Selects the address ribbon tab first, then runs the open-fax button handler as if
            // that button had been clicked.
            this.ribbonTabAtesaki.Selected = true;
            this.ribbonButtonOpenFax_Click(sender, e);
        }

        /// <summary>
        /// Each label click does the same as a click on its picture.
        /// </summary>
        private void lbFax_Click(object sender, System.EventArgs e)
        {
            this.pictFax_Click(sender, e);
        }

        /// <summary>
        /// Acts only while the open-address-file button is enabled, and that state follows
        /// btnAppendFile through btnAppendFile_EnabledChanged.
        /// </summary>
        private void pictImport_Click(object sender, System.EventArgs e)
        {
            // 宛先ファイルを開けるとき
            if (this.ribbonButtonOpenAtesaki.Enabled)
            {
                // 先頭のタブを選択し
                this.tabAtesaki.SelectedIndex = 0;
                // 「宛先設定方法」のリボンタブを選択状態にし
                this.ribbonTabAtesaki.Selected = true;
                // 宛先ファイルを開く
                this.ribbonButtonOpenAtesaki_Click(sender, e);
            }
        }

        private void lbImport_Click(object sender, System.EventArgs e)
        {
            this.pictImport_Click(sender, e);
        }

        private void pictSashikomi_Click(object sender, System.EventArgs e)
        {
            // Does nothing while the frame group is disabled.
            if (this.ribbonGroupFrame.Enabled)
            {
                this.ribbonTabSashikomi.Selected = true;
            }
        }

        private void lbSashikomi_Click(object sender, System.EventArgs e)
        {
            this.pictSashikomi_Click(sender, e);
        }

        private void pictSend_Click(object sender, System.EventArgs e)
        {
            // Does nothing while the send group is disabled.
            if (this.ribbonGroupSendFax.Enabled)
            {
                this.ribbonTabSend.Selected = true;
            }
        }

        private void lbSend_Click(object sender, System.EventArgs e)
        {
            this.pictSend_Click(sender, e);
        }

        /// <summary>
        /// 明細行のパースが完了したら、送信数と分割数を更新する.
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        private void DB_CountLengthCompleted(object sender, System.EventArgs e)
        {
            // Passes the address group's own current Enabled value back into
            // SetRibbonGroupAtesakiEnabled so it is applied again after the new counts.
            this.SetRibbonGroupAtesakiEnabled(this.ribbonGroupAtesaki.Enabled);
            // The test button needs a picture, either a positive SendNum or more data rows than
            // error rows, and a current Db.Row.
            this.ribbonButtonTest.Enabled = (!this.NoPicture() && (0 < this.SendNum || 0 < this.DataNum - this.ErrorNum))
                                            && (this.documentArea1.Document.Db.Row != null);
            // The send button, the save-list button, the send option box and
            // SetSendFaxOptionsEnabled all follow one rule: a picture exists and SendNum is above
            // zero.
            this.ribbonButtonSendFax.Enabled = !this.NoPicture() && 0 < this.SendNum;
            this.ribbonButtonSaveSendlist.Enabled = this.ribbonButtonSendFax.Enabled;
            this.ribbonEditBoxSendOption.Enabled = this.ribbonButtonSendFax.Enabled;
            this.SetSendFaxOptionsEnabled(this.ribbonButtonSendFax.Enabled);

            // 文章ではなく矩形枠の入力可能文字数を再計算する
            for (int x = 0; x < this.documentArea1.Document.Items.Count; x++)
            {
                // Only items whose runtime type is exactly DrawRectangle are recalculated, since
                // GetType is compared rather than tested with is. The limit starts as LenB of
                // preInsertString. When insertColumn1 names a 1-based column within MaxLength,
                // that column's MaxLength and the LenB of postInsertString are added. For
                // insertColumn1 2, MaxLength 10, 25, 8 and LenB 4 for both strings, the limit is 4
                // + 25 + 4 = 33; zero, negative or out-of-range columns leave only the prefix
                // length.
                if (this.documentArea1.Document.Items[x].GetType() == typeof(BizDraw.Objects.DrawRectangle))
                {
                    // 差込前文字列のバイト数を設定する
                    ((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).maxCharLengthPerLine = BizDraw.Core.Common.LenB(((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).preInsertString);

                    // 差込列の指定があるなら、その列の最大長と差込後文字列のバイト数を加える
                    if (0 < ((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).insertColumn1 && ((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).insertColumn1 - 1 < this.documentArea1.Document.Db.MaxLength.Length)
                        ((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).maxCharLengthPerLine += this.documentArea1.Document.Db.MaxLength[((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).insertColumn1 - 1] + BizDraw.Core.Common.LenB(((BizDraw.Objects.DrawRectangle)this.documentArea1.Document.Items[x]).postInsertString);
                }
            }
            
            // Invoke runs SetRecordText, and then SetButtonEnable with the current Db.Cursor, on
            // the form's UI thread and waits for each to finish; both run after the frame limits
            // above have been updated.
            this.Invoke(new SetRecordTextDelegate(this.SetRecordText));
            
            // 選択行内記入枠調整ボタン等のオン/オフ.
            this.Invoke(new SetButtonEnableDelegate(this.SetButtonEnable), this.documentArea1.Document.Db.Cursor);
        }
    }
}
