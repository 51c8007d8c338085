/*
 * Drives the ribbon of a form that lays rectangular frames (Items) over fax picture pages and
 * previews them against database rows. The mode switches ActivateAppendFrame and ActivatePreview
 * set DesignMode and the active tool, then work out which preview controls are enabled. Each
 * preview control exists in three copies (suffixes 1, 2, 3). Most 2 and 3 handlers delegate to the
 * 1 handler, and the longest-data checkbox handlers mirror each other's state. Record navigation
 * moves documentArea1.Document.Db.Cursor, a 1-based row position, and then repaints the panel.
 * Background events wired in Document_BackGroundAdded keep the picture and page menus in step with
 * the selected file and frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using BizDraw.Core;
using BizDraw.Objects;
using BizDraw.Tools;

namespace alleTia
{
  public partial class RibbonForm1 : C1.Win.C1Ribbon.C1RibbonForm
  {
    /// <summary>
    /// Puts the form into frame-drawing design mode and disables every preview control, since
    /// previewing and drawing are mutually exclusive here.
    /// </summary>
    private void ActivateAppendFrame()
    {
      // The selection is cleared before the tool changes, so no frame stays selected while new
      // frames are being drawn.
      documentArea1.Document.Items.UnselectAll();
      documentArea1.Document.DesignMode = true;

      ribbonToggleButtonSelect.Pressed = false;
      ribbonToggleButtonAppendFrame.Pressed = true;

      //プレビューグループ無効化
      ribbonToggleButtonPreview1.Pressed = false;
      ribbonToggleButtonPreview2.Pressed = false;
      ribbonToggleButtonPreview3.Pressed = false;
      ribbonCheckBoxCheckLongestData1.Enabled = false;
      ribbonCheckBoxCheckLongestData2.Enabled = false;
      ribbonCheckBoxCheckLongestData3.Enabled = false;
      ribbonToolBarPreviewRecord1.Enabled = false;
      ribbonToolBarPreviewRecord2.Enabled = false;
      ribbonToolBarPreviewRecord3.Enabled = false;

      ribbonLabelMode.Text = "デザインモード（追加）";


      //PDFからの展開ファイルを使用している場合、
      //必ずファイルを画像式PDFファイルに戻すために、
      //差し込み枠を編集モードにする前に、差し込み枠のセットと、
      //リボンメニューのページ最大化を不能にする。
      if (documentArea1.Document.Pictures[0] != null &&
        documentArea1.Document.PicturePath != documentArea1.Document.Pictures[0].Filename)
      {
        SetPictureFrame(documentArea1.Document.Pictures[0].Filename, 0);
      }
      else
      {
        // Frame 0 is assigned only when a different frame is showing, so an already-correct
        // background is left untouched.
        if (documentArea1.Document.BackGround.SelectedFrame != 0)
        {
          documentArea1.Document.BackGround.SelectedFrame = 0;
        }
      }

      // The page and fax-image menus stay disabled until ActivatePreview turns them back on.
      ribbonMenuPage.Enabled = false;
      ribbonMenuFaxImage.Enabled = false;

      // A ToolRectangle here, against the ToolPointer that ActivatePreview installs, is what
      // distinguishes this mode for mouse input on the document area.
      documentArea1.ActiveTool = new ToolRectangle();

      documentArea1.Panel.Refresh();
    }

    /// <summary>
    /// Leaves design mode, re-enables the page and fax-image menus, and presses all three preview
    /// toggles so the three ribbon copies agree.
    /// </summary>
    private void ActivatePreview()
    {
      documentArea1.Document.DesignMode = false;

      ribbonLabelMode.Text = "プレビューモード";

      ribbonMenuPage.Enabled = true;
      ribbonMenuFaxImage.Enabled = true;

      ribbonToggleButtonSelect.Pressed = false;
      ribbonToggleButtonAppendFrame.Pressed = false;

      ribbonToggleButtonPreview1.Pressed = true;
      ribbonToggleButtonPreview2.Pressed = true;
      ribbonToggleButtonPreview3.Pressed = true;
      // This must run after the Pressed flags are set, because it reads them to decide what to
      // enable.
      SetRibbonButtonPreviewEnable();

      documentArea1.ActiveTool = new ToolPointer();

      documentArea1.Panel.Refresh();
    }

    /// <summary>
    /// A longest-data checkbox is enabled only when its preview toggle is pressed, the database has
    /// at least one row, and there is more than one item; for example, with 5 rows but Items.Count
    /// of 1 it stays disabled. Record toolbars 2 and 3 simply copy toolbar 1's state.
    /// </summary>
    private void SetRibbonButtonPreviewEnable()
    {
      ribbonCheckBoxCheckLongestData1.Enabled = ribbonToggleButtonPreview1.Pressed &&
        0 < documentArea1.Document.Db.RowCount && 1 < documentArea1.Document.Items.Count;
      ribbonCheckBoxCheckLongestData2.Enabled = ribbonToggleButtonPreview2.Pressed &&
        0 < documentArea1.Document.Db.RowCount && 1 < documentArea1.Document.Items.Count;
      ribbonCheckBoxCheckLongestData3.Enabled = ribbonToggleButtonPreview3.Pressed &&
        0 < documentArea1.Document.Db.RowCount && 1 < documentArea1.Document.Items.Count;
      ribbonToolBarPreviewRecord1.Enabled = CanEnablePreviewRecord();
      ribbonToolBarPreviewRecord2.Enabled = ribbonToolBarPreviewRecord1.Enabled;
      ribbonToolBarPreviewRecord3.Enabled = ribbonToolBarPreviewRecord1.Enabled;
    }

    /// <summary>
    /// Only the copy-1 toggle and checkbox are consulted. This relies on the handlers in this form
    /// keeping copies 2 and 3 equal to copy 1.
    /// </summary>
    private bool CanEnablePreviewRecord()
    {
      // In the q and s modes, records can be browsed even without frames. Longest-data
      // display disables record browsing.
      return ribbonToggleButtonPreview1.Pressed && !ribbonCheckBoxCheckLongestData1.Checked &&
        documentArea1.Document != null && documentArea1.Document.Db != null &&
        0 < documentArea1.Document.Db.RowCount && (documentArea1.Document.BackGround.Mode == Common.MergeMode.q || documentArea1.Document.BackGround.Mode == Common.MergeMode.s ||
        1 < documentArea1.Document.Items.Count);
    }

    /// <summary>
    /// Returns the raw Yes/No/Cancel answer and leaves the caller to act on it. Only the file name
    /// part of Document.Filename appears in the message.
    /// </summary>
    private DialogResult ConfirmSaveSashikomi()
    {
      return MessageBox.Show(this, string.Format("差し込み枠ファイル {0} は変更されています。保存しますか？",
        Path.GetFileName(documentArea1.Document.Filename)), TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
    }

    /// <summary>
    /// Returns true when the caller may go on and discard the frames. With exactly one item it
    /// returns true at once without asking; with zero items it returns false.
    /// </summary>
    private bool ConfirmDeleteSashikomi()
    {
      if (documentArea1.Document.Items.Count == 1) return true;
      if (1 < documentArea1.Document.Items.Count)
      {
        // Yes proceeds only if DoSaveSashikomi reports success, No proceeds without saving, and
        // Cancel or any other result aborts.
        switch (MessageBox.Show(this, string.Format("差し込み機能を使わない場合、現在指定されている差し込み枠は全て削除されます。{0}" +
          "現在の差し込み枠を保存しますか？{0}{0}「はい」→差し込み枠を保存します。{0}" +
          "「いいえ」→差し込み枠を削除します。{0}「キャンセル」→操作画面に戻ります。", Environment.NewLine),
          TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
        {
          case DialogResult.Yes:
            return DoSaveSashikomi();
          case DialogResult.No:
            return true;
          case DialogResult.Cancel:
            return false;
        }
      }
      return false;
    }

    private void ribbonButtonCopy_Click(object sender, EventArgs e)
    {
      documentArea1.Document.CopySelection();
      // Paste becomes available only after a copy or cut has filled the document's clipboard.
      ribbonButtonPaste.Enabled = true;
    }

    private void ribbonButtonCut_Click(object sender, EventArgs e)
    {
      documentArea1.Document.CutSelection();
      documentArea1.Panel.Refresh();
      ribbonButtonPaste.Enabled = true;
    }

    private void ribbonButtonPaste_Click(object sender, EventArgs e)
    {
      documentArea1.Document.Items.UnselectAll();
      documentArea1.Document.Paste();
      documentArea1.Panel.Refresh();
      // Paste disables itself after one use, so each copy or cut allows a single paste.
      ribbonButtonPaste.Enabled = false;
    }

    /// <summary>
    /// Enables the edit commands when flag is true. Copy is further limited: it stays disabled once
    /// TotalSashikomi has reached Common.SashikomiMax(), so copying cannot push the count past that
    /// maximum.
    /// </summary>
    private void SetEnableCommands(bool flag)
    {
      ribbonButtonCopy.Enabled = flag && documentArea1.Document.TotalSashikomi < Common.SashikomiMax();
      ribbonButtonCut.Enabled = flag;
      ribbonButtonDeleteFrame.Enabled = flag;
      ribbonToolBarFont.Enabled = flag;
      ribbonToolBarAlign.Enabled = flag;

      List<DrawObject> SelectedObjects = documentArea1.Document.GetSelectedObjects();

      UpdateAlignmentUI(SelectedObjects);

      // A single selected frame can be set up on its own, while several selected frames get the
      // alignment menu instead. An empty selection also takes the else branch.
      if (SelectedObjects.Count == 1)
      {
        ribbonButtonSetupFrame.Enabled = flag;
        ribbonMenuFramesAlignment.Enabled = false;
      }
      else
      {
        ribbonButtonSetupFrame.Enabled = false;
        ribbonMenuFramesAlignment.Enabled = flag;
      }
    }

    /// <summary>
    /// Shows the shared font and alignment settings of the selected frames. A value on which the
    /// frames disagree is shown as blank or unpressed. The disagreement markers are a cast of -1
    /// for the enums, 0.0 for the size and an empty font name. Every selected object is cast to
    /// DrawRectangle. With nothing selected, no control is updated and the previous display
    /// remains.
    /// </summary>
    private void UpdateAlignmentUI(List<DrawObject> SelectedObjects)
    {
      bool anyFitToRect = false;

      if (SelectedObjects.Count > 0)
      {
        // These initial "mixed" values are overwritten straight away by the first object's
        // settings; only the loop can put them back.
        Common.FontSizeCalculation FontSizeCalculation = (Common.FontSizeCalculation)(-1);
        double FontSize = 0.0;
        string FontName = "";
        Common.HorizontalAlign HorizontalAlign = (Common.HorizontalAlign)(-1);
        Common.VerticalAlign VerticalAlign = (Common.VerticalAlign)(-1);

        FontSizeCalculation = ((DrawRectangle)SelectedObjects[0]).fontSizeCalculation;
        anyFitToRect = FontSizeCalculation == Common.FontSizeCalculation.FitToRect;
        // A size is taken only for fixed-size frames; otherwise FontSize stays 0.0 and the size
        // box is left blank.
        if (FontSizeCalculation == Common.FontSizeCalculation.FixedSize)
        {
          FontSize = ((DrawRectangle)SelectedObjects[0]).fontSize;
        }
        FontName = Common.FontName(((DrawRectangle)SelectedObjects[0]).font);
        HorizontalAlign = ((DrawRectangle)SelectedObjects[0]).horizontalAlign;
        VerticalAlign = ((DrawRectangle)SelectedObjects[0]).verticalAlign;

        // Folds the remaining objects into the first one's values. For example, two fixed-size
        // frames at 10.5 and 12 leave FontSize at 0.0, so the size box is cleared.
        for (int i = 1; i < SelectedObjects.Count; i++)
        {
          // anyFitToRect becomes true if even one selected frame fits its text to the rectangle.
          anyFitToRect |= ((DrawRectangle)SelectedObjects[i]).fontSizeCalculation == Common.FontSizeCalculation.FitToRect;
          if (FontSizeCalculation == Common.FontSizeCalculation.FixedSize &&
              FontSizeCalculation != ((DrawRectangle)SelectedObjects[i]).fontSizeCalculation)
          {
            FontSizeCalculation = (Common.FontSizeCalculation)(-1);
            FontSize = 0.0;
          }
          else if ((float)FontSize != (float)((DrawRectangle)SelectedObjects[i]).fontSize)
          {
            FontSize = 0.0;
          }
          if (FontName != Common.FontName(((DrawRectangle)SelectedObjects[i]).font))
          {
            FontName = "";
          }
          if (HorizontalAlign != ((DrawRectangle)SelectedObjects[i]).horizontalAlign)
          {
            HorizontalAlign = (Common.HorizontalAlign)(-1);
          }
          if (VerticalAlign != ((DrawRectangle)SelectedObjects[i]).verticalAlign)
          {
            VerticalAlign = (Common.VerticalAlign)(-1);
          }
        }

        // update font size combo
        if (0.0 < FontSize)
        {
          // With the "###.0" format, 10.5 shows as "10.5" and 12 as "12.0".
          FontSizeComboBox.Text = FontSize.ToString("###.0");
        }
        else
        {
          FontSizeComboBox.Text = "";
        }
        // The size can be edited only while every selected frame shares FixedSize calculation.
        FontSizeComboBox.Enabled = FontSizeCalculation == Common.FontSizeCalculation.FixedSize;

        // update font name combo
        FontNameComboBox.Text = FontName;

        // update text alignment 横方向
        switch (HorizontalAlign)
        {
          case Common.HorizontalAlign.Left:
            ParagraphAlignLeftButton.Pressed = true;
            break;
          case Common.HorizontalAlign.Center:
            ParagraphAlignCenterButton.Pressed = true;
            break;
          case Common.HorizontalAlign.Right:
            ParagraphAlignRightButton.Pressed = true;
            break;
          // A mixed or unknown horizontal alignment releases all three buttons instead of pressing
          // one.
          default:
            ParagraphAlignLeftButton.Pressed = false;
            ParagraphAlignCenterButton.Pressed = false;
            ParagraphAlignRightButton.Pressed = false;
            break;
        }

        // update text alignment 縦方向
        ToggleGroupVertical.Enabled = !anyFitToRect;
        // Vertical alignment is not offered when any selected frame uses FitToRect; the buttons
        // below still show the shared value.
        switch (VerticalAlign)
        {
          case Common.VerticalAlign.Top:
            ParagraphAlignTopButton.Pressed = true;
            break;
          case Common.VerticalAlign.Middle:
            ParagraphAlignMiddleButton.Pressed = true;
            break;
          case Common.VerticalAlign.Bottom:
            ParagraphAlignBottomButton.Pressed = true;
            break;
          case Common.VerticalAlign.Evenly:
            ParagraphAlignEvenButton.Pressed = true;
            break;
          default:
            ParagraphAlignTopButton.Pressed = false;
            ParagraphAlignMiddleButton.Pressed = false;
            ParagraphAlignBottomButton.Pressed = false;
            ParagraphAlignEvenButton.Pressed = false;
            break;
        }
      }
    }

    /// <summary>
    /// Counts the rows for the filter picked in cmbDisplayResult. Index 1 counts rows whose 送信フラグ
    /// is true, index 2 counts rows whose エラー lies between 2 and 1023 inclusive, and any other
    /// index uses "1=1", which matches every row.
    /// </summary>
    private void SetRecordText()
    {
      int cnt = 0;
      switch (cmbDisplayResult.SelectedIndex)
      {
        case 1:
          cnt = documentArea1.Document.Db.GetConditionedRowCount("送信フラグ=true");
          break;
        case 2:
          cnt = documentArea1.Document.Db.GetConditionedRowCount("2<=エラー and エラー<=1023");
          break;
        default:
          cnt = documentArea1.Document.Db.GetConditionedRowCount("1=1");
          break;
      }
      // Shows "cursor / count", for example "3 / 12", or an empty box when no rows match. All
      // three record boxes then get the same text.
      ribbonEditBoxRecord1.Text = cnt < 1 ? "" :
        string.Format("{0} / {1}", documentArea1.Document.Db.Cursor, cnt);
      ribbonEditBoxRecord2.Text = ribbonEditBoxRecord1.Text;
      ribbonEditBoxRecord3.Text = ribbonEditBoxRecord1.Text;
    }

    /// <summary>
    /// row is the 1-based record position. Layout is suspended while the ribbon groups and all
    /// twelve navigation buttons are updated, and resumed at the end.
    /// </summary>
    private void SetButtonEnable (int row)
    {
      SuspendLayout();

      // The Atesaki group is passed its own current Enabled value, so its state is reapplied
      // rather than changed.
      SetRibbonGroupAtesakiEnabled(ribbonGroupAtesaki.Enabled);
      SetRibbonGroupSashikomiEnabled(!NoPicture());
      SetRibbonGroupFrameEnabled(!NoPicture());
      SetRibbonGroupSendFaxEnabled(!NoPicture());

      SetRibbonButtonPreviewEnable();

      //最初のレコードの時
      if (row < 2)
      {
        ribbonButtonMoveFiest1.Enabled = false;
        ribbonButtonMovePrevious1.Enabled = false;
        ribbonButtonMoveNext1.Enabled = row < c1dbResult.RowCount;
        ribbonButtonMoveLast1.Enabled = ribbonButtonMoveNext1.Enabled;
        ribbonButtonMoveFiest2.Enabled = false;
        ribbonButtonMovePrevious2.Enabled = false;
        ribbonButtonMoveNext2.Enabled = ribbonButtonMoveNext1.Enabled;
        ribbonButtonMoveLast2.Enabled = ribbonButtonMoveNext2.Enabled;
        ribbonButtonMoveFiest3.Enabled = false;
        ribbonButtonMovePrevious3.Enabled = false;
        ribbonButtonMoveNext3.Enabled = ribbonButtonMoveNext1.Enabled;
        ribbonButtonMoveLast3.Enabled = ribbonButtonMoveNext3.Enabled;
      }
      //最後のレコードの時
      else if (c1dbResult.RowCount - 1 < row)
      {
        ribbonButtonMoveFiest1.Enabled = true;
        ribbonButtonMovePrevious1.Enabled = true;
        ribbonButtonMoveNext1.Enabled = false;
        ribbonButtonMoveLast1.Enabled = false;
        ribbonButtonMoveFiest2.Enabled = true;
        ribbonButtonMovePrevious2.Enabled = true;
        ribbonButtonMoveNext2.Enabled = false;
        ribbonButtonMoveLast2.Enabled = false;
        ribbonButtonMoveFiest3.Enabled = true;
        ribbonButtonMovePrevious3.Enabled = true;
        ribbonButtonMoveNext3.Enabled = false;
        ribbonButtonMoveLast3.Enabled = false;
      }
      //それ以外
      else
      {
        ribbonButtonMoveFiest1.Enabled = true;
        ribbonButtonMovePrevious1.Enabled = true;
        ribbonButtonMoveNext1.Enabled = true;
        ribbonButtonMoveLast1.Enabled = true;
        ribbonButtonMoveFiest2.Enabled = true;
        ribbonButtonMovePrevious2.Enabled = true;
        ribbonButtonMoveNext2.Enabled = true;
        ribbonButtonMoveLast2.Enabled = true;
        ribbonButtonMoveFiest3.Enabled = true;
        ribbonButtonMovePrevious3.Enabled = true;
        ribbonButtonMoveNext3.Enabled = true;
        ribbonButtonMoveLast3.Enabled = true;
      }

      ResumeLayout();
    }

    /// <summary>
    /// On focus, the "n / m" display is replaced with the bare cursor number. This gives the user
    /// an editable integer, which ChangeCommitted then parses.
    /// </summary>
    private void ribbonEditBoxRecord_GotFocus(object sender, EventArgs e)
    {
      ((C1.Win.C1Ribbon.RibbonEditBox)sender).Text = documentArea1.Document.Db.Cursor.ToString();
    }

    /// <summary>
    /// Shared by all three preview toggles: preview mode is entered while any toggle is pressed,
    /// and select mode otherwise.
    /// </summary>
    private void ribbonToggleButtonPreview1_Click(object sender, EventArgs e)
    {
      if (ribbonToggleButtonPreview1.Pressed || ribbonToggleButtonPreview2.Pressed ||
        ribbonToggleButtonPreview3.Pressed)
      {
        ActivatePreview();
      }
      else
      {
        ActivateSelect();
      }
    }
    
    private void ribbonToggleButtonPreview2_Click(object sender, EventArgs e)
    {
      ribbonToggleButtonPreview1_Click(sender, e);
    }

    private void ribbonToggleButtonPreview3_Click(object sender, EventArgs e)
    {
      ribbonToggleButtonPreview1_Click(sender, e);
    }

    /// <summary>
    /// Each longest-data handler pushes its checkbox state into the document and the other two
    /// checkboxes, then re-evaluates its own record toolbar, because longest-data display disables
    /// record browsing.
    /// </summary>
    private void ribbonCheckBoxCheckLongestData1_CheckedChanged(object sender, EventArgs e)
    {
      documentArea1.Document.DispLongestData = ribbonCheckBoxCheckLongestData1.Checked;
      ribbonCheckBoxCheckLongestData2.Checked = ribbonCheckBoxCheckLongestData1.Checked;
      ribbonCheckBoxCheckLongestData3.Checked = ribbonCheckBoxCheckLongestData1.Checked;
      ribbonToolBarPreviewRecord1.Enabled = CanEnablePreviewRecord();
      documentArea1.Panel.Refresh();
    }

    private void ribbonCheckBoxCheckLongestData2_CheckedChanged(object sender, EventArgs e)
    {
      documentArea1.Document.DispLongestData = ribbonCheckBoxCheckLongestData2.Checked;
      // Copy 1 is assigned before CanEnablePreviewRecord runs, since that method reads only
      // checkbox 1.
      ribbonCheckBoxCheckLongestData1.Checked = ribbonCheckBoxCheckLongestData2.Checked;
      ribbonCheckBoxCheckLongestData3.Checked = ribbonCheckBoxCheckLongestData2.Checked;
      ribbonToolBarPreviewRecord2.Enabled = CanEnablePreviewRecord();
      documentArea1.Panel.Refresh();
    }

    private void ribbonCheckBoxCheckLongestData3_CheckedChanged(object sender, EventArgs e)
    {
      documentArea1.Document.DispLongestData = ribbonCheckBoxCheckLongestData3.Checked;
      ribbonCheckBoxCheckLongestData1.Checked = ribbonCheckBoxCheckLongestData3.Checked;
      ribbonCheckBoxCheckLongestData2.Checked = ribbonCheckBoxCheckLongestData3.Checked;
      ribbonToolBarPreviewRecord3.Enabled = CanEnablePreviewRecord();
      documentArea1.Panel.Refresh();
    }

    /// <summary>
    /// Record 1 is the first row. The wait cursor covers the move, and the panel is repainted
    /// afterwards to show the new record.
    /// </summary>
    private void ribbonButtonMoveFiest1_Click(object sender, EventArgs e)
    {
      SetMouseCursorWait();
      documentArea1.Document.Items.UnselectAll();
      documentArea1.Document.Db.Cursor = 1;
      ResetMouseCursor();
      documentArea1.Panel.Refresh();
    }

    private void ribbonButtonMoveFiest2_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveFiest1_Click(sender, e);
    }

    private void ribbonButtonMoveFiest3_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveFiest1_Click(sender, e);
    }

    private void ribbonButtonMovePrevious1_Click(object sender, EventArgs e)
    {
      SetMouseCursorWait();
      documentArea1.Document.Items.UnselectAll();
      // If the cursor has run past the last row, it lands on the last row. For example, with 10
      // rows and the cursor at 11, it moves to 10.
      documentArea1.Document.Db.Cursor = c1dbResult.RowCount < documentArea1.Document.Db.Cursor ?
        c1dbResult.RowCount : documentArea1.Document.Db.Cursor - 1;
      ResetMouseCursor();
      documentArea1.Panel.Refresh();
    }

    private void ribbonButtonMovePrevious2_Click(object sender, EventArgs e)
    {
      ribbonButtonMovePrevious1_Click(sender, e);
    }

    private void ribbonButtonMovePrevious3_Click(object sender, EventArgs e)
    {
      ribbonButtonMovePrevious1_Click(sender, e);
    }

    /// <summary>
    /// Clamps the typed record number to the range 1 to RowCount. With RowCount 10, "0" gives 1,
    /// "7" gives 7 and "25" gives 10. Text that does not parse leaves the cursor unchanged.
    /// </summary>
    private void ribbonEditBoxRecord1_ChangeCommitted(object sender, EventArgs e)
    {
      documentArea1.Document.Items.UnselectAll();
      int number;
      if (int.TryParse(ribbonEditBoxRecord1.Text, out number))
      {
        SetMouseCursorWait();
        if (int.Parse(ribbonEditBoxRecord1.Text) < 1)
        {
          documentArea1.Document.Db.Cursor = 1;
        }
        else if (int.Parse(ribbonEditBoxRecord1.Text) < c1dbResult.RowCount)
        {
          documentArea1.Document.Db.Cursor = int.Parse(ribbonEditBoxRecord1.Text);
        }
        else
        {
          documentArea1.Document.Db.Cursor = c1dbResult.RowCount;
        }
        ResetMouseCursor();
      }
      // The box is always rewritten as "cursor / RowCount", whether or not the input parsed, so
      // invalid text is replaced.
      ribbonEditBoxRecord1.Text = string.Format("{0} / {1}", documentArea1.Document.Db.Cursor, c1dbResult.RowCount);
      ribbonEditBoxRecord2.Text = ribbonEditBoxRecord1.Text;
      ribbonEditBoxRecord3.Text = ribbonEditBoxRecord1.Text;
      documentArea1.Panel.Refresh();
    }

    /// <summary>
    /// Copy 2 and copy 3 route their text through box 1, so the parsing and clamping live in one
    /// place.
    /// </summary>
    private void ribbonEditBoxRecord2_ChangeCommitted(object sender, EventArgs e)
    {
      ribbonEditBoxRecord1.Text = ribbonEditBoxRecord2.Text;
      ribbonEditBoxRecord1_ChangeCommitted(sender, e);
    }

    private void ribbonEditBoxRecord3_ChangeCommitted(object sender, EventArgs e)
    {
      ribbonEditBoxRecord1.Text = ribbonEditBoxRecord3.Text;
      ribbonEditBoxRecord1_ChangeCommitted(sender, e);
    }

    private void ribbonButtonMoveNext1_Click(object sender, EventArgs e)
    {
      SetMouseCursorWait();
      documentArea1.Document.Items.UnselectAll();
      // No upper bound is applied here; ribbonButtonMovePrevious1_Click brings a cursor that has
      // passed RowCount back to the last row.
      documentArea1.Document.Db.Cursor += 1;
      ResetMouseCursor();
    }

    private void ribbonButtonMoveNext2_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveNext1_Click(sender, e);
    }

    private void ribbonButtonMoveNext3_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveNext1_Click(sender, e);
    }

    private void ribbonButtonMoveLast1_Click(object sender, EventArgs e)
    {
      SetMouseCursorWait();
      documentArea1.Document.Items.UnselectAll();
      documentArea1.Document.Db.Cursor = c1dbResult.RowCount;
      ResetMouseCursor();
      documentArea1.Panel.Refresh();
    }

    private void ribbonButtonMoveLast2_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveLast1_Click(sender, e);
    }

    private void ribbonButtonMoveLast3_Click(object sender, EventArgs e)
    {
      ribbonButtonMoveLast1_Click(sender, e);
    }

    /// <summary>
    /// Adding is refused once 5 or more files, or 32 or more frames, are loaded, because the tests
    /// are 4 &lt; Count and 31 &lt; FrameCount. These limits match the message shown.
    /// </summary>
    private void ribbonButtonOpenFax_Click(object sender, EventArgs e)
    {
      if (4 < documentArea1.Document.Pictures.Count || 31 < documentArea1.Document.Pictures.FrameCount)
      {
        MessageBox.Show(this, "一度に送信できるのは5ファイル・32ページまでです。" + Environment.NewLine + "これ以上は追加できません。", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      OpenFileDialog ofd = new OpenFileDialog();

      ofd.InitialDirectory = Properties.Settings.Default.PrevPictureFolder;
      ofd.FileName = "";
      ofd.Filter = "ファックス画像(*.tif;*.tiff)|*.tif;*.tiff";
      ofd.FilterIndex = 0;
      ofd.Title = "送信対象のファックス画像を指定してください";
      ofd.RestoreDirectory = false;
      ofd.CheckFileExists = true;
      //ダイアログを表示する
      if (ofd.ShowDialog() == DialogResult.OK)
      {
        // The chosen folder is stored in settings and becomes the starting directory the next time
        // this dialog opens.
        Properties.Settings.Default.PrevPictureFolder = Path.GetDirectoryName(ofd.FileName);
        // All selected TIFF file names are handed to documentArea1 to be appended to the
        // document's pictures.
        documentArea1.AppendTiffFiles(ofd.FileNames);
      }

      ofd.Dispose();
    }

    /// <summary>
    /// Expert mode never counts as having no picture, so the picture-dependent groups stay enabled
    /// in that mode even with no files loaded.
    /// </summary>
    private bool NoPicture()
    {
      return !IsExpert && documentArea1.Document.Pictures.Count == 0;
    }

    /// <summary>
    /// After the modal page-arrangement dialog closes, the page menu is rebuilt and the background
    /// is reset. If every picture was removed, the background is cleared with an empty path and the
    /// ribbon groups are disabled. Otherwise it returns to frame 0 of the first picture.
    /// </summary>
    private void ribbonButtonArrangePage_Click(object sender, EventArgs e)
    {
      ArrangePage dialog = new ArrangePage(this, documentArea1.Document);
      dialog.ShowDialog(this);
      dialog.Dispose();
      ResetPageMenu();
      if (documentArea1.Document.Pictures.Count == 0)
      {
        SetPictureFrame("", 0);
        SetRibbonGroupEnable(false);
        SetSplitContainer();
        panelGuide.Refresh();
      }
      else
      {
        SetPictureFrame(documentArea1.Document.Pictures[0].Filename, 0);
      }
      Refresh();
    }

    /// <summary>
    /// The path is assigned first and the frame second, so the frame index is applied to the newly
    /// set file.
    /// </summary>
    private void SetPictureFrame(string fileName, int frame)
    {
      //単にBackGround.SelectedFrameを変更すると、表示用に作り直さないので、
      //フレームの表示が変わらない。で、明示的に、PicturePathを変更した事にして
      //再構築もさせる！
      documentArea1.Document.PicturePath = fileName;
      documentArea1.Document.BackGround.SelectedFrame = frame;
    }

    /// <summary>
    /// Connects the background's frame and picture change events to this form, so the ribbon menus
    /// follow what the background shows.
    /// </summary>
    private void Document_BackGroundAdded(object sender, EventArgs e)
    {
      documentArea1.Document.BackGround.SelectedFrameChanged += new EventHandler(BackGround_SelectedFrameChanged);
      documentArea1.Document.BackGround.PictureChanged += new EventHandler(BackGround_PictureChanged);
    }

    private void BackGround_PictureChanged(object sender, EventArgs e)
    {
      // The ribbon groups are enabled exactly when the new picture path is non-empty.
      SetRibbonGroupEnable(((PictureChangedEventArgs)e).PicturePath != "");
      SetSplitContainer();
      panelGuide.Refresh();
      if (documentArea1.Document != null && documentArea1.Document.BackGround != null)
      {
        // The menu shows the path as shaped by MakeImagePathString(80), while the tooltip carries
        // the full PicturePath.
        ribbonMenuFaxImage.Text = "ファックス画像：" + MakeImagePathString(80);
        ribbonMenuFaxImage.ToolTip = documentArea1.Document.BackGround.PicturePath;
        documentArea1.Panel.Refresh();
        recentDocuments.Update(documentArea1.Document.BackGround.PicturePath);
      }
    }

    /// <summary>
    /// Builds a 1-based page label from either a page-menu button's text or the background's
    /// SelectedFrame. For example, SelectedFrame 2 gives "3", and 3 - 1 = 2 is passed on.
    /// GetPageByFileFrame turns that file and frame into the page number, shown as "page / total
    /// frames".
    /// </summary>
    private void BackGround_SelectedFrameChanged(object sender, EventArgs e)
    {
      string selectedPageText = "";
      if (sender.GetType() == typeof(C1.Win.C1Ribbon.RibbonButton))
      {
        selectedPageText = ((C1.Win.C1Ribbon.RibbonButton)sender).Text;
      }
      else if (sender.GetType() == typeof(DrawBackground))
      {
        selectedPageText = (((DrawBackground)sender).SelectedFrame + 1).ToString();
      }
      ribbonMenuPage.Enabled = true;
      ribbonMenuPage.Text = string.Format("ページ：{0}/{1}",
        documentArea1.Document.Pictures.GetPageByFileFrame(documentArea1.Document.BackGround.PicturePath,
        int.Parse(selectedPageText) - 1).ToString(), documentArea1.Document.Pictures.FrameCount.ToString());
      ResetZoom();
      documentArea1.Panel.Refresh();
    }

 }
}
