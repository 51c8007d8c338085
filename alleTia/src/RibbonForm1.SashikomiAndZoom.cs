/*
 * Handles the sashikomi document in the ribbon form: creating, opening and saving it, keeping the
 * document's database cursor in step with the c1dbResult grid, enabling ribbon groups, and
 * zooming. Open and New first call DoCancelSashikomi so pending changes can be saved or dropped,
 * then end in ActivateSelect, which returns the view to the first frame of the first picture with
 * the pointer tool. DoSaveSashikomi and DoSaveAsSashikomi call each other: a save goes straight to
 * disk only for a named .fmf2 document, and Save As sets the file name and then calls
 * DoSaveSashikomi. The zoom combo box, the track bar and resizing all go through SetZoom, whose
 * SettingZoom flag makes the track bar's Scroll handler skip its own updates. KeepFollowResize and
 * the combo box text together decide whether the fit labels stay shown.
 */
namespace alleTia
{
    using BizDraw;
    using BizDraw.Core;
    using BizDraw.IO;
    using BizDraw.Objects;
    using BizDraw.Tools;
    using C1.Win.C1Ribbon;
    using C1.Win.C1TrueDBGrid;
    using alleTia.Properties;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class RibbonForm1 : C1RibbonForm
    {
        /// <summary>
        /// Cursor n maps to grid row n - 1. A cursor past the last grid row is pulled back to
        /// RowCount + 1 when the grid has rows. For example, 5 rows and cursor 8 give cursor 6. Any
        /// other cursor binds or clears the document's row and moves the grid to match.
        /// </summary>
        private void DB_CursorChanged(object sender, EventArgs e)
        {
            if (this.c1dbResult.RowCount <= (this.documentArea1.Document.Db.Cursor - 1))
            {
                if (0 < this.c1dbResult.RowCount)
                {
                    // Detaching first means that if the assignment below raises CursorChanged,
                    // this handler is not entered again while it is still running.
                    this.documentArea1.Document.Db.CursorChanged -= new EventHandler(this.DB_CursorChanged);
                    this.documentArea1.Document.Db.Cursor = this.c1dbResult.RowCount + 1;
                    this.documentArea1.Document.Db.CursorChanged += new EventHandler(this.DB_CursorChanged);
                }
            }
            else
            {
                // With no data rows and no imported tables, the use-sashikomi check box is enabled
                // again. base.Invoke runs the setter on the form's thread and waits for it.
                if ((this.documentArea1.Document.Db.RowCount == 0) && (this.documentArea1.Document.Db.Import.Tables.Count == 0))
                {
                    base.Invoke(new SetRibbonCheckBoxUseSashikomiEnableDelegate(this.SetRibbonCheckBoxUseSashikomiEnable), true);
                }
                // The new cursor's row is bound for merging only when its エラー cell is non-null and
                // its 送信フラグ cell parses as true. bool.Parse throws if that cell's text is not
                // "True" or "False".
                if ((1 <= this.documentArea1.Document.Db.Cursor) && ((0 < this.c1dbResult.RowCount) && ((this.c1dbResult[this.documentArea1.Document.Db.Cursor - 1, "エラー"] != DBNull.Value) && bool.Parse(this.c1dbResult[this.documentArea1.Document.Db.Cursor - 1, "送信フラグ"].ToString()))))
                {
                    this.documentArea1.Document.Db.Row = ((DataRowView) this.c1dbResult[this.documentArea1.Document.Db.Cursor - 1]).Row;
                }
                else
                {
                    // With no bound row, the background header text is also emptied so no text
                    // from an earlier record remains.
                    this.documentArea1.Document.Db.Row = null;
                    this.documentArea1.Document.BackGround.HeaderText = "";
                }
                // A cursor of 0 or less still selects grid row 0, because Row cannot be negative.
                this.c1dbResult.Row = (0 < this.documentArea1.Document.Db.Cursor) ? (this.documentArea1.Document.Db.Cursor - 1) : 0;
                // The record text and the navigation buttons are refreshed after the row changes,
                // so they describe the new cursor.
                base.Invoke(new SetRecordTextDelegate(this.SetRecordText));
                base.Invoke(new SetButtonEnableDelegate(this.SetButtonEnable), this.documentArea1.Document.Db.Cursor);
            }
        }

        private void documentArea1_DrawAreaMouseUp(object sender, EventArgs e)
        {
            // The check is true once TotalSashikomi reaches SashikomiMax(). For example, with a
            // maximum of 10, the mouse-up that completes the tenth frame disables both append
            // buttons and returns to select mode.
            if (((Common.SashikomiMax() - 1) < this.documentArea1.Document.TotalSashikomi) && this.ribbonToggleButtonAppendFrame.Pressed)
            {
                this.ribbonToggleButtonAppendFrame.Enabled = false;
                this.ribbonToggleButtonAppendManyFrames.Enabled = false;
                this.ActivateSelect();
            }
            this.documentArea1.Document.GetSelectedObjects();
        }

        /// <summary>
        /// Only the first dropped picture becomes the background. With no pictures, the background
        /// is left as it was and only the menu and guide are refreshed.
        /// </summary>
        private void documentArea1_FilesDropped(object sender, EventArgs e)
        {
            if (0 < this.documentArea1.Document.Pictures.Count)
            {
                this.documentArea1.Document.BackGround.PicturePath = this.documentArea1.Document.Pictures[0].Filename;
                this.documentArea1.Panel.Refresh();
            }
            // The page menu is rebuilt once the background shows its page, so the shown page is found.
            this.ResetPageMenu();
            this.panelGuide.Refresh();
        }

        private void documentArea1_Resize(object sender, EventArgs e)
        {
            // ResetZoom changes the zoom only while the combo box shows one of the fit labels. A
            // fixed percentage survives a resize.
            this.ResetZoom();
        }

        private void documentArea1_ZoomChanged(object sender, EventArgs e)
        {
            Console.WriteLine("documentArea1_ZoomChanged : {0}", this.documentArea1.Zoom);
        }

        /// <summary>
        /// Returns true when the caller must stop. A clean document returns false without asking.
        /// Yes saves and stops only if the save failed. No clears the dirty flag so the changes are
        /// dropped. Any other answer, such as Cancel, stops.
        /// </summary>
        private bool DoCancelSashikomi()
        {
            bool cancel = false;
            if (this.documentArea1.Document.IsDirty)
            {
                switch (this.ConfirmSaveSashikomi())
                {
                    case DialogResult.Yes:
                        cancel = !this.DoSaveSashikomi();
                        break;

                    case DialogResult.No:
                        this.documentArea1.Document.SetDirtyFlag(false);
                        break;

                    default:
                        cancel = true;
                        break;
                }
            }
            return cancel;
        }

        /// <summary>
        /// Returns true only when the dialog was confirmed and LoadSashikomi succeeded. The
        /// remembered folder and the recent list change only then. LoadSashikomi also updates the
        /// recent list with the same name.
        /// </summary>
        private bool DoOpenSashikomi()
        {
            bool loaded = false;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = "";
            dialog.InitialDirectory = Settings.Default.PrevSashikomiFolder;
            // The filter lists only .fmf2 files.
            dialog.Filter = GetSashikomiFileFilterWithOverlayExtension(true);
            dialog.FilterIndex = 0;
            dialog.Title = "差し込み枠ファイルを指定してください";
            dialog.RestoreDirectory = true;
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                loaded = this.LoadSashikomi(dialog.FileName);
                if (loaded)
                {
                    Settings.Default.PrevSashikomiFolder = Path.GetDirectoryName(dialog.FileName);
                    this.recentDocuments.Update(dialog.FileName);
                }
            }
            dialog.Dispose();
            return loaded;
        }

        /// <summary>
        /// Suggests a file name, shows the save dialog and saves through DoSaveSashikomi. Returns
        /// false when the dialog is cancelled or the save fails.
        /// </summary>
        private bool DoSaveAsSashikomi()
        {
            bool saved = false;
            string fileNameWithoutExtension;
            if (this.documentArea1.Document.Filename == Document.DefaultFilename)
            {
                Console.WriteLine(Settings.Default.PrevSashikomiFolder);
                Console.WriteLine(Path.GetFileNameWithoutExtension(this.documentArea1.Document.BackGround.PicturePath) + "*.fmf2");
                // Falls back to the user's documents folder so that Directory.GetFiles below is
                // not given a missing folder.
                if (!Directory.Exists(Settings.Default.PrevSashikomiFolder))
                {
                    Settings.Default.PrevSashikomiFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                // For an unnamed document, the suggestion starts from the background picture's
                // name. Existing .fmf2 files whose names begin with it are searched to find the
                // next free number.
                string[] files = Directory.GetFiles(Settings.Default.PrevSashikomiFolder, Path.GetFileNameWithoutExtension(this.documentArea1.Document.BackGround.PicturePath) + "*.fmf2", SearchOption.TopDirectoryOnly);
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.documentArea1.Document.BackGround.PicturePath);
                if (0 < files.Length)
                {
                    string maxNumber = "";
                    for (int i = 0; i < files.Length; i++)
                    {
                        // The group captures the first run of digits after the picture name and
                        // any non-digits. For a picture named scan and files scan_3 and scan_12,
                        // the captures are 3 and 12. A file named just scan captures nothing.
                        Match match = Regex.Match(Path.GetFileNameWithoutExtension(files[i]), Regex.Escape(fileNameWithoutExtension) + @"[^0-9]*([0-9]+)");
                        if (match.Groups[1].Success)
                        {
                            // Keeps the larger of the current candidate and this match, padded to
                            // width 10 so that the ordinal comparison orders the numbers by value.
                            maxNumber = string.Format("{0, 10}", (string.CompareOrdinal(string.Format("{0, 10}", match.Groups[1].Value), maxNumber) < 0) ? maxNumber : match.Groups[1].Value);
                        }
                    }
                    // In that example, the largest number is 12, so the suggestion is scan_13. If
                    // matching files exist but none has digits, the suggestion is scan_1. With no
                    // matching files, it is just the picture name.
                    fileNameWithoutExtension = "" == maxNumber ? (fileNameWithoutExtension + "_1") : (fileNameWithoutExtension + "_" + (int.Parse(maxNumber.Trim()) + 1).ToString());
                }
            }
            else if (Path.GetExtension(this.documentArea1.Document.Filename).ToLower() == ".fmf")
            {
                // A named document keeps its base name, and the dialog below adds .fmf2. So a .fmf
                // document is offered as a .fmf2 file with the same name.
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.documentArea1.Document.Filename);
            }
            else
            {
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(this.documentArea1.Document.Filename);
            }
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = fileNameWithoutExtension + ".fmf2";
            dialog.InitialDirectory = Settings.Default.PrevSashikomiFolder;
            dialog.Filter = GetSashikomiFileFilter();
            dialog.FilterIndex = 0;
            dialog.Title = "保存先のファイルを指定してください";
            dialog.RestoreDirectory = false;
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The name is set before the save so that DoSaveSashikomi writes to it. If the
                // chosen name does not end in .fmf2, DoSaveSashikomi comes back here and the
                // dialog opens again.
                this.documentArea1.Document.Filename = dialog.FileName;
                saved = this.DoSaveSashikomi();
                if (saved)
                {
                    Settings.Default.PrevSashikomiFolder = Path.GetDirectoryName(dialog.FileName);
                    this.recentDocuments.Update(dialog.FileName);
                }
            }
            return saved;
        }

        /// <summary>
        /// Writes directly only for a document that has a real name ending in .fmf2, compared
        /// case-insensitively. An unnamed document or another extension goes through Save As. Every
        /// path in the try block returns, so saved matters only after an exception.
        /// </summary>
        private bool DoSaveSashikomi()
        {
            bool saved = false;
            try
            {
                if (this.documentArea1.Document.Filename == Document.DefaultFilename)
                {
                    return this.DoSaveAsSashikomi();
                }
                if (Path.GetExtension(this.documentArea1.Document.Filename).ToLower() == ".fmf2")
                {
                    DocumentManager.Save(this.documentArea1.Document, this.documentArea1.Document.Filename);
                    // The dirty flag is cleared only after DocumentManager.Save returns without
                    // throwing. A failed write leaves the document marked as changed.
                    this.documentArea1.Document.SetDirtyFlag(false);
                    return true;
                }
                return this.DoSaveAsSashikomi();
            }
            catch (Exception exception)
            {
                // After reporting the error, Save As is offered so another folder can be picked.
                // Its result becomes this method's result.
                MessageBox.Show(this, string.Format("差し込み枠ファイルの保存中に以下のエラーが発生しました。{0}指定したフォルダが読み取り専用になっていないか、アクセス権があるかご確認ください。{0}{0}エラーの詳細：{1}", Environment.NewLine, exception.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                saved = this.DoSaveAsSashikomi();
            }
            return saved;
        }

        /// <summary>
        /// The cast requires e to be DirtyFlagChangedEventArgs, and it throws for any other
        /// argument type.
        /// </summary>
        private void Document_DirtyFlagChanged(object sender, EventArgs e)
        {
            // Appending needs at least one record to send and room for one more frame. For
            // example, with a maximum of 10, it is enabled at 9 frames and disabled at 10.
            this.ribbonToggleButtonAppendFrame.Enabled = (0 < this.SendNum) && (this.documentArea1.Document.TotalSashikomi < Common.SashikomiMax());
            this.ribbonToggleButtonAppendManyFrames.Enabled = this.ribbonToggleButtonAppendFrame.Enabled;
            this.SetRibbonButtonPreviewEnable();
            this.ribbonButtonSaveSashikomi.Enabled = ((DirtyFlagChangedEventArgs) e).DirtyFlag;
            this.ribbonButtonSaveAsSashikomi.Enabled = ((DirtyFlagChangedEventArgs) e).DirtyFlag;
            if (((DirtyFlagChangedEventArgs) e).DirtyFlag)
            {
                // A dirty document shows its file name with the 更新 marker in the title.
                this.Text = string.Format("{0} （更新） - {1}", this.documentArea1.Document.Filename, TITLE);
            }
            else
            {
                // A clean document shows its file name only while the use-sashikomi check box is
                // checked. Otherwise, only TITLE is shown.
                this.Text = this.ribbonCheckBoxUseSashikomi.Checked ? string.Format("{0} - {1}", this.documentArea1.Document.Filename, TITLE) : string.Format("{0}", TITLE);
            }
            this.panelGuide.Refresh();
        }

        private void Document_SelectedObjectChanged(object sender, EventArgs e)
        {
            // Only types whose direct base is DrawObject match here. A deeper subclass or any
            // other sender skips SetEnableCommands, but the send group and alignment UI below are
            // still refreshed.
            if (sender.GetType().BaseType == typeof(DrawObject))
            {
                this.SetEnableCommands(((DrawObject) sender).Selected);
            }
            else if (sender.GetType() == typeof(Document))
            {
                // For a Document sender, the selection state of Items[0] decides which commands
                // are enabled.
                this.SetEnableCommands(((Document) sender).Items[0].Selected);
            }
            this.SetRibbonGroupSendFaxEnabled(!this.NoPicture());
            this.UpdateAlignmentUI(this.documentArea1.Document.GetSelectedObjects());
        }

        private static string GetSashikomiFileFilter()
        {
            StringBuilder builder = new StringBuilder();
            // The dialog filter string is a description and a wildcard pattern joined by '|'.
            builder.AppendFormat("差し込み枠ファイル(*{0})|*{0}", ".fmf2");
            return builder.ToString();
        }

        /// <summary>
        /// Returns the same single .fmf2 filter that GetSashikomiFileFilter builds.
        /// </summary>
        private static string GetSashikomiFileFilterWithOverlayExtension(bool IncludeOldExtension)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(GetSashikomiFileFilter());
            return builder.ToString();
        }

        private bool LoadSashikomi(string filename)
        {
            bool loaded = false;
            try
            {
                // The early return leaves the document untouched and also skips the dirty-flag
                // reset and refresh at the end of the method.
                if (this.documentArea1.Document.BackGround.Picture == null)
                {
                    MessageBox.Show(this, "ファックス画像を開いてから差し込み枠ファイルを開いてください。", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                Document oldDoc = this.documentArea1.Document;
                // Load receives the current document, and filename is passed by ref. An empty name
                // afterwards is treated as no file having been loaded.
                this.documentArea1.Document = DocumentManager.Load(oldDoc, ref filename);
                if (filename == "")
                {
                    this.documentArea1.Document.Filename = Document.DefaultFilename;
                    loaded = false;
                }
                else
                {
                    using (Graphics graphics = base.CreateGraphics())
                    {
                        // The Graphics from this form is passed to ValidateSashikomi and disposed
                        // when the using block ends. The result maps an index in Items to that
                        // frame's status.
                        Dictionary<int, Document.SashikomiStatus> statuses = this.documentArea1.Document.ValidateSashikomi(graphics);
                        // Each break ends the whole loop, so at most one message is shown: the
                        // first frame, in key order, with one of these three statuses.
                        foreach (int index in statuses.Keys)
                        {
                            if (statuses[index] == Document.SashikomiStatus.枠サイズオーバー)
                            {
                                MessageBox.Show(this, "インポートされている宛先データが収まらない差し込み枠があります。差し込み枠の設定を修正してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            if (statuses[index] == Document.SashikomiStatus.設定なし)
                            {
                                MessageBox.Show(this, "未設定の差し込み枠があります。差し込み枠の設定を修正してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                            if (statuses[index] == Document.SashikomiStatus.差し込み枠数オーバー)
                            {
                                MessageBox.Show(this, "利用可能な差し込み枠数をオーバーしています。差し込み枠の設定を修正してください。", "操作の確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        // Every validated frame is marked valid only when its status is エラーなし. All
                        // other statuses mark it invalid.
                        foreach (int index in statuses.Keys)
                        {
                            (this.documentArea1.Document.Items[index] as DrawRectangle).IsValid = statuses[index] == Document.SashikomiStatus.エラーなし;
                        }
                    }
                    this.documentArea1.Document.Filename = filename;
                    this.recentDocuments.Update(this.documentArea1.Document.Filename);
                    loaded = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, string.Format("差し込み枠ファイルの読み込み中に以下のエラーが発生しました。{0}{0}エラーの詳細：{1}", Environment.NewLine, exception.Message), "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                loaded = false;
            }
            // Reached after a load that found a file or after a caught error. The document then
            // starts clean, so the just-loaded frames do not count as unsaved changes.
            this.documentArea1.Document.SetDirtyFlag(false);
            this.documentArea1.Panel.Refresh();
            return loaded;
        }

        /// <summary>
        /// Returns false when DoCancelSashikomi stops the action. Otherwise, the document keeps
        /// only its background picture, gets the default name and starts clean.
        /// </summary>
        private bool NewSashikomi()
        {
            if (this.DoCancelSashikomi())
            {
                return false;
            }
            this.Text = TITLE;
            // The picture path is read before Items.Clear so it can be passed to AddBackground.
            string picturePath = this.documentArea1.Document.BackGround.PicturePath;
            this.documentArea1.Document.Items.Clear();
            this.documentArea1.Document.Filename = Document.DefaultFilename;
            this.documentArea1.Document.AddBackground(picturePath);
            // The new background keeps the fine-image rule of merge mode.
            this.documentArea1.Document.BackGround.MustFine = !this.IsNormal;
            // Preview and design colors come from the saved settings each time a new document
            // starts.
            this.documentArea1.Document.BackGround.PreviewColor = Settings.Default.PreviewColor;
            this.documentArea1.Document.BackGround.DesignColor = Settings.Default.DesignColor;
            this.documentArea1.Document.SetDirtyFlag(false);
            this.documentArea1.Panel.Refresh();
            this.ActivateSelect();
            return true;
        }

        /// <summary>
        /// Switches to design mode with the pointer tool, presses only the Select toggle and
        /// disables the page and image menus.
        /// </summary>
        private void ActivateSelect()
        {
            this.documentArea1.Document.DesignMode = true;
            this.ribbonToggleButtonSelect.Pressed = true;
            this.ribbonToggleButtonAppendFrame.Pressed = false;
            this.ribbonToggleButtonPreview1.Pressed = false;
            this.ribbonToggleButtonPreview2.Pressed = false;
            this.ribbonToggleButtonPreview3.Pressed = false;
            this.ribbonCheckBoxCheckLongestData2.Enabled = false;
            this.ribbonToolBarPreviewRecord2.Enabled = false;
            this.ribbonLabelMode.Text = "デザインモード（選択）";
            this.ribbonMenuPage.Enabled = false;
            this.ribbonMenuFaxImage.Enabled = false;
            try
            {
                // The finally block still runs on this early return and after a caught exception.
                // So the pointer tool, the disabled menus and the refresh apply on every path.
                if ((this.documentArea1.Document.Pictures == null) || (this.documentArea1.Document.Pictures[0] == null))
                {
                    return;
                }
                // A different file on screen is replaced by the first picture's frame 0. If the
                // same file is on screen, only its selected frame is reset to 0.
                if (this.documentArea1.Document.PicturePath != this.documentArea1.Document.Pictures[0].Filename)
                {
                    this.SetPictureFrame(this.documentArea1.Document.Pictures[0].Filename, 0);
                }
                else if (this.documentArea1.Document.BackGround.SelectedFrame != 0)
                {
                    this.documentArea1.Document.BackGround.SelectedFrame = 0;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
            finally
            {
                this.documentArea1.ActiveTool = new ToolPointer();
                this.ribbonMenuPage.Enabled = false;
                this.ribbonMenuFaxImage.Enabled = false;
                this.documentArea1.Panel.Refresh();
            }
        }

        private void ribbonButtonDeleteFrame_Click(object sender, EventArgs e)
        {
            this.documentArea1.Document.DeleteSelection();
            this.documentArea1.Panel.Refresh();
        }

        private void ribbonButtonNewSashikomi_Click(object sender, EventArgs e)
        {
            this.NewSashikomi();
        }

        private void ribbonButtonOpenSashikomi_Click(object sender, EventArgs e)
        {
            // Opening stops if pending changes are not saved or dropped. ActivateSelect then runs
            // whether or not a file was loaded.
            if (this.DoCancelSashikomi())
            {
                return;
            }
            this.DoOpenSashikomi();
            this.ActivateSelect();
        }

        private void ribbonButtonSaveAsSashikomi_Click(object sender, EventArgs e)
        {
            this.DoSaveAsSashikomi();
        }

        private void ribbonButtonSaveSashikomi_Click(object sender, EventArgs e)
        {
            this.DoSaveSashikomi();
        }

        private void ribbonButtonSetupFrame_Click(object sender, EventArgs e)
        {
            Common.ShowEditor(this.documentArea1);
        }

        private void ribbonComboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            Console.WriteLine("ribbonComboBoxZoom_SelectedIndexChanged : {0}", this.ribbonComboBoxZoom.SelectedIndex);
            this.UpdateZoomSettings();
        }

        private void ribbonMenu_FaxImage_Button_Click(object sender, EventArgs e)
        {
            // The button text is the image file name, and that file is shown at frame 0.
            this.SetPictureFrame(((RibbonButton) sender).Text, 0);
        }

        private void ribbonMenu_Page_Button_Click(object sender, EventArgs e)
        {
            // The button text is a 1-based page number. For example, "3" becomes page index 2,
            // which GetFileFrameByPage turns into a file name and a frame. int.Parse throws if the
            // text is not a number.
            this.SetPictureFrame(this.documentArea1.Document.Pictures.GetFileFrameByPage(int.Parse(((RibbonButton) sender).Text) - 1).FileName, this.documentArea1.Document.Pictures.GetFileFrameByPage(int.Parse(((RibbonButton) sender).Text) - 1).Frame);
        }

        private void ribbonTabAtesaki_Select(object sender, EventArgs e)
        {
            this.ActivatePreview();
            this.panelGuide.Refresh();
        }

        private void ribbonTabSashikomi_Select(object sender, EventArgs e)
        {
            // Select mode needs a ready database, at most SashikomiMax() frames and a mode other
            // than IsNormal. For example, with a maximum of 10, ten frames still allow select mode
            // and eleven switch to preview.
            if ((this.IsDbReady() && (this.documentArea1.Document.TotalSashikomi < (Common.SashikomiMax() + 1))) && !this.IsNormal)
            {
                this.ActivateSelect();
            }
            else
            {
                this.ActivatePreview();
            }
            this.panelGuide.Refresh();
        }

        private void ribbonTabSend_Select(object sender, EventArgs e)
        {
            this.ActivatePreview();
            this.SetLabelMinMax();
            this.panelGuide.Refresh();
        }

        private void ribbonToggleButtonAppendFrame_Click(object sender, EventArgs e)
        {
            if (this.ribbonToggleButtonAppendFrame.Pressed)
            {
                this.ActivateAppendFrame();
            }
            else
            {
                this.ActivateSelect();
            }
        }

        /// <summary>
        /// Both branches activate select mode, so clicking the Select toggle when it is already
        /// pressed keeps select mode on.
        /// </summary>
        private void ribbonToggleButtonSelect_Click(object sender, EventArgs e)
        {
            if (this.ribbonToggleButtonSelect.Pressed)
            {
                this.ActivateSelect();
            }
            else
            {
                this.ActivateSelect();
            }
        }

        private void ribbonTrackBarZoom_Scroll(object sender, EventArgs e)
        {
            // SettingZoom is true while SetZoom runs, so any Scroll raised while it moves the bar
            // is ignored here.
            if (!this.SettingZoom)
            {
                Console.WriteLine("ribbonTrackBarZoom_Scroll : {0}", this.ribbonTrackBarZoom.Value);
                this.KeepFollowResize = false;
                // A manual zoom stops following resizes. The bar's value is a percentage: 150
                // becomes a zoom of 1.5.
                this.SetZoom(this.ribbonTrackBarZoom.Value / 100f);
            }
        }

        private void RibbonForm1_Resize(object sender, EventArgs e)
        {
        }

        private void ResetZoom()
        {
            // Zoom 0 is passed to documentArea1 only while a fit label is shown. SetZoom then
            // reads back the zoom the area reports for the bar and label.
            if (this.FollowResize())
            {
                this.SetZoom(0f);
            }
        }

        private void SetFitPage()
        {
            // KeepFollowResize is set first so SetZoomText keeps an existing fit label and the
            // later percentage does not replace it.
            this.KeepFollowResize = true;
            this.documentArea1.FitPage = true;
            this.SetZoomText("全体");
            this.ResetZoom();
        }

        private void SetFitWidth()
        {
            this.KeepFollowResize = true;
            this.documentArea1.FitPage = false;
            this.SetZoomText("ページ幅");
            this.ResetZoom();
        }

        private void SetRibbonCheckBoxUseSashikomiEnable(bool flag)
        {
            this.ribbonCheckBoxUseSashikomi.Enabled = flag;
        }

        private void SetRibbonGroupAtesakiEnabled(bool flag)
        {
            this.ribbonGroupAtesaki.Enabled = flag;
            this.ribbonButtonOpenAtesaki.Enabled = flag && this.btnAppendFile.Enabled;
            // Editing needs imported data with at least one row and at least one loaded picture.
            // Saving needs only the rows.
            this.ribbonButtonEditAtesaki.Enabled = (flag && (this.documentArea1.Document.Db != null)) && ((this.documentArea1.Document.Db.GetImportedData(false) != null) && ((0 < this.documentArea1.Document.Db.GetImportedData(false).Rows.Count) && (0 < this.documentArea1.Document.Pictures.Count)));
            this.ribbonButtonSaveAtesaki.Enabled = (flag && (this.documentArea1.Document.Db != null)) && ((this.documentArea1.Document.Db.GetImportedData(false) != null) && (0 < this.documentArea1.Document.Db.GetImportedData(false).Rows.Count));
        }

        private void SetRibbonGroupClipboardEnabled(bool flag)
        {
            // The clipboard group follows flag, but its three buttons are disabled here in every
            // case.
            this.ribbonGroupClipbord.Enabled = flag;
            this.ribbonButtonPaste.Enabled = false;
            this.ribbonButtonCut.Enabled = false;
            this.ribbonButtonCopy.Enabled = false;
        }

        private void SetRibbonGroupEnable(bool flag)
        {
            // In expert mode, the atesaki group and tab stay enabled even when flag is false.
            this.SetRibbonGroupAtesakiEnabled(flag || this.IsExpert);
            this.SetRibbonGroupPreviewEnabled(flag);
            this.SetRibbonGroupSashikomiEnabled(flag);
            this.SetRibbonGroupClipboardEnabled(flag);
            this.SetRibbonGroupFrameEnabled(flag);
            this.SetRibbonGroupSendFaxEnabled(flag);
            this.ribbonComboBoxZoom.Enabled = flag;
            this.ribbonTrackBarZoom.Enabled = flag;
            this.tabAtesaki.Enabled = flag || this.IsExpert;
            this.ribbonLabelMode.Enabled = flag;
            if (flag)
            {
                // The menu label shows the image path shortened by MakeImagePathString(80), and
                // the tooltip shows the full path.
                this.ribbonMenuFaxImage.Text = "ファックス画像：" + this.MakeImagePathString(80);
                this.ribbonMenuFaxImage.ToolTip = this.documentArea1.Document.BackGround.PicturePath;
            }
            else
            {
                this.ribbonMenuFaxImage.Text = "送信対象のファックス画像を開いてください";
                this.ribbonMenuFaxImage.ToolTip = "";
            }
        }

        private void SetRibbonGroupFrameEnabled(bool flag)
        {
            // Frame editing also needs a ready database and a mode other than IsNormal.
            flag = flag && this.IsDbReady();
            flag = flag && !this.IsNormal;
            this.ribbonGroupFrame.Enabled = flag;
            // With flag false, Preview1 is forced on. With flag true, Select is pressed unless
            // Preview1 is. In both cases Append ends up not pressed, so the pointer tool is chosen
            // below.
            if (!(this.ribbonToggleButtonPreview1.Pressed || flag))
            {
                this.ribbonToggleButtonPreview1.Pressed = true;
            }
            this.ribbonToggleButtonSelect.Enabled = flag;
            this.ribbonToggleButtonSelect.Pressed = flag && !this.ribbonToggleButtonPreview1.Pressed;
            this.ribbonToggleButtonAppendFrame.Enabled = (flag && (0 < this.SendNum)) && (this.documentArea1.Document.TotalSashikomi < Common.SashikomiMax());
            this.ribbonToggleButtonAppendFrame.Pressed = !this.ribbonToggleButtonSelect.Pressed && !this.ribbonToggleButtonPreview1.Pressed;
            this.ribbonToggleButtonAppendManyFrames.Enabled = this.ribbonToggleButtonAppendFrame.Enabled;
            // The frame commands that need a selection start disabled.
            // Document_SelectedObjectChanged enables them again.
            this.ribbonButtonDeleteFrame.Enabled = false;
            this.ribbonButtonSetupFrame.Enabled = false;
            this.ribbonToolBarFont.Enabled = false;
            this.ribbonToolBarAlign.Enabled = false;
            this.ribbonMenuFramesAlignment.Enabled = false;
            if (this.ribbonToggleButtonAppendFrame.Pressed)
            {
                this.documentArea1.ActiveTool = new ToolRectangle();
            }
            else
            {
                this.documentArea1.ActiveTool = new ToolPointer();
            }
        }

        private void SetRibbonGroupPreviewEnabled(bool flag)
        {
            this.ribbonGroupPreview1.Enabled = flag;
            this.ribbonToggleButtonPreview1.Enabled = flag;
            // Each record toolbar also needs CanEnablePreviewRecord, while its group and toggle
            // follow flag alone.
            this.ribbonToolBarPreviewRecord1.Enabled = flag && this.CanEnablePreviewRecord();
            this.ribbonGroupPreview2.Enabled = flag;
            this.ribbonToggleButtonPreview2.Enabled = flag;
            this.ribbonToolBarPreviewRecord2.Enabled = flag && this.CanEnablePreviewRecord();
            this.ribbonGroupPreview3.Enabled = flag;
            this.ribbonToggleButtonPreview3.Enabled = flag;
            this.ribbonToolBarPreviewRecord3.Enabled = flag && this.CanEnablePreviewRecord();
        }

        private void SetRibbonGroupSashikomiEnabled(bool flag)
        {
            flag = flag && this.IsDbReady();
            this.ribbonGroupSashikomi.Enabled = flag;
            // Open and New need at least one record to send. Save and Save As also need unsaved
            // changes.
            this.ribbonButtonOpenSashikomi.Enabled = flag && (0 < this.SendNum);
            this.ribbonButtonNewSashikomi.Enabled = flag && (0 < this.SendNum);
            this.ribbonButtonSaveSashikomi.Enabled = flag && this.documentArea1.Document.IsDirty;
            this.ribbonButtonSaveAsSashikomi.Enabled = flag && this.documentArea1.Document.IsDirty;
            this.ribbonToggleButtonAppendFrame.Enabled = (flag && (0 < this.SendNum)) && (this.documentArea1.Document.TotalSashikomi < Common.SashikomiMax());
            this.ribbonToggleButtonAppendManyFrames.Enabled = this.ribbonToggleButtonAppendFrame.Enabled;
        }

        private void SetRibbonGroupSendFaxEnabled(bool flag)
        {
            flag = flag && this.IsMaxLengthReady();
            // The group's own enabled state depends only on whether a picture is loaded. flag and
            // IsMaxLengthReady gate the buttons inside it.
            this.ribbonGroupSendFax.Enabled = !this.NoPicture();
            // A test send needs a sendable record or a data row without an error, plus a row bound
            // in the document's database.
            this.ribbonButtonTest.Enabled = flag && (((0 < this.SendNum) || (0 < (this.DataNum - this.ErrorNum))) && (this.documentArea1.Document.Db.Row != null));
            this.ribbonButtonSendFax.Enabled = flag && (0 < this.SendNum);
            this.ribbonButtonSaveSendlist.Enabled = this.ribbonButtonSendFax.Enabled;
            this.ribbonEditBoxSendOption.Enabled = this.ribbonButtonSendFax.Enabled;
            this.SetSendFaxOptionsEnabled(this.ribbonButtonSendFax.Enabled);
        }

        private void SetZoom(float zoom)
        {
            this.SettingZoom = true;
            // An unchanged zoom leaves the label and bar as they are. SettingZoom is still set and
            // cleared around the check.
            if (((float) this.documentArea1.Zoom) != zoom)
            {
                this.documentArea1.Zoom = zoom;
                this.SetZoomText(this.documentArea1.Zoom);
                this.SetZoomValue(this.documentArea1.Zoom);
            }
            this.SettingZoom = false;
        }

        private void SetZoomText(string text)
        {
            // While following resizes with a fit label shown, the text is kept, so a percentage
            // does not replace ページ幅 or 全体. It is only logged.
            if (this.KeepFollowResize && this.FollowResize())
            {
                Console.WriteLine("SetZoomText : {0}", this.ribbonComboBoxZoom.Text);
            }
            else
            {
                Console.WriteLine("SetZoomText : {0}", text);
                this.ribbonComboBoxZoom.Text = text;
            }
        }

        private void SetZoomText(double zoom)
        {
            // The % format multiplies by 100: 1.5 gives "150%" and 0.25 gives "25%".
            this.SetZoomText(zoom.ToString("###%"));
        }

        private void SetZoomValue(double zoom)
        {
            // Snaps the zoom to multiples of SmallChange and rounds halves away from zero. With
            // SmallChange 10, a zoom of 1.234 gives 12, so the bar shows 120. A zoom of 1.25 gives
            // 13, so the bar shows 130. The result is never below Minimum.
            int value = (int) Math.Round(zoom * (100f / this.ribbonTrackBarZoom.SmallChange), MidpointRounding.AwayFromZero);
            this.ribbonTrackBarZoom.Value = Math.Max(this.ribbonTrackBarZoom.Minimum, value * this.ribbonTrackBarZoom.SmallChange);
        }

        private void UpdateZoomSettings()
        {
            // Index 0 fits the width and index 1 fits the whole page. A higher index is read as a
            // percentage. An index of -1, for typed text, changes nothing.
            if (this.ribbonComboBoxZoom.SelectedIndex == 0)
            {
                this.SetFitWidth();
            }
            else if (this.ribbonComboBoxZoom.SelectedIndex == 1)
            {
                this.SetFitPage();
            }
            else if (1 < this.ribbonComboBoxZoom.SelectedIndex)
            {
                this.KeepFollowResize = false;
                string str = this.ribbonComboBoxZoom.SelectedItem.Text;
                Regex regex = new Regex("[^0-9]+");
                // Non-digits are removed before parsing: "200%" becomes 200, which gives a zoom of
                // 2.0.
                this.SetZoom(int.Parse(regex.Replace(str, "")) / 100f);
            }
        }

        /// <summary>
        /// The fit modes are recognised only by the combo box text.
        /// </summary>
        private bool FollowResize()
        {
            return ((this.ribbonComboBoxZoom.Text == "ページ幅") || (this.ribbonComboBoxZoom.Text == "全体"));
        }
    }
}
