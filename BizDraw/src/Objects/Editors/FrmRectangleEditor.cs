/*
 * Edits the insertion settings of one DrawRectangle: the text placed before and after, up to three
 * data columns, how they are joined, the font, the sizing mode, the alignment, and the position
 * and size in image pixels. DrawSource and Document must be set before the form loads, because
 * Load reads both. Load copies the rectangle's fields into the controls and clamps them. After
 * that, most control changes re-run SetPreview, which fills detailTemp through
 * Common.SetSashikomiDetail and paints the preview. They then run SetMaxLengthToLabel, which reads
 * detailTemp to show limits and errors and to enable OK. Only btOk_Click writes the controls back
 * to the rectangle. While the Db is still counting, the form waits for CountLengthCompleted and
 * then fills the grid on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BizDraw.Core;

namespace BizDraw.Objects.Editors {
    /// <summary>
    /// 差し込み枠の設定ウィンドウ
    /// </summary>
    [ComVisible(false)]
    public partial class FrmRectangleEditor : Form, IDrawObjectEditor {
        /// <summary>
        /// The object being edited. Cancel leaves it untouched, because fields are copied back only
        /// in btOk_Click.
        /// </summary>
        private DrawRectangle _drawRect;
        private Document _document;
        /// <summary>
        /// Scratch list used in the constructor. A new list is made before each combo, so every
        /// owner-draw combo keeps its own images, matched to its Items by index.
        /// </summary>
        private List<Image> images;
        /// <summary>
        /// Working result of the most recent SetPreview call, filled by Common.SetSashikomiDetail.
        /// SetMaxLengthToLabel and btOk_Click read it as it was last left, so SetPreview has to run
        /// first for the labels and the saved values to be current.
        /// </summary>
        private Common.SashikomiDetail detailTemp;
        /// <summary>
        /// Set only by UpdateTemplate inside SetPreview, and only when the grid has columns. It
        /// stays null until then, which GetMaxText, GetMinText and the IsValid check in btOk_Click
        /// all test for.
        /// </summary>
        private string _template;

        /// <summary>
        /// フォームの初期化
        /// </summary>
        public FrmRectangleEditor() {
            // Base
            InitializeComponent();

            images = new List<Image>();
            detailTemp = new Common.SashikomiDetail();
            images.Add(BizDraw.Properties.Resources.concat);
            images.Add(BizDraw.Properties.Resources.insert_space);
            images.Add(BizDraw.Properties.Resources.insert_newline);
            cmbTypeConcatenate.BlankPixcels = 12;
            cmbTypeConcatenate.ImageItems = images;
            cmbTypeConcatenate.Items.Add("そのままつなげる");
            cmbTypeConcatenate.Items.Add("半角スペースを挿入");

            // Fresh list, so the concatenation combo keeps the images it was just given.
            images = new List<Image>();
            images.Add(BizDraw.Properties.Resources.文字数に応じて可変);
            images.Add(BizDraw.Properties.Resources.最長文字数に合わせる);
            images.Add(BizDraw.Properties.Resources.高さを枠に合わせる);
            images.Add(BizDraw.Properties.Resources.固定サイズ);
            cmbFontSizeCalculation.BlankPixcels = 12;
            cmbFontSizeCalculation.ImageItems = images;
            // Item order must match Common.FontSizeCalculation. SelectedIndex is cast to that enum
            // when saving, and it is compared with FitToRect and FixedSize in the handlers.
            cmbFontSizeCalculation.Items.Add("文字数に応じて大きさを変える");
            cmbFontSizeCalculation.Items.Add("最長文字数で差し込み枠に合わせる");
            cmbFontSizeCalculation.Items.Add("文字の高さを差し込み枠に合わせる");
            cmbFontSizeCalculation.Items.Add("文字サイズ指定");

            images = new List<Image>();
            images.Add(BizDraw.Properties.Resources.左揃え);
            images.Add(BizDraw.Properties.Resources.中揃え);
            images.Add(BizDraw.Properties.Resources.右揃え);
            cmbHorizontalAlign.BlankPixcels = 12;
            cmbHorizontalAlign.ImageItems = images;
            // Order must match Common.HorizontalAlign, since the index is cast to it in
            // btOk_Click.
            cmbHorizontalAlign.Items.Add("左揃え");
            cmbHorizontalAlign.Items.Add("中央揃え");
            cmbHorizontalAlign.Items.Add("右揃え");

            images = new List<Image>();
            images.Add(BizDraw.Properties.Resources.上揃え);
            images.Add(BizDraw.Properties.Resources.中央揃え);
            images.Add(BizDraw.Properties.Resources.下揃え);
            cmbVerticalAlign.BlankPixcels = 12;
            cmbVerticalAlign.ImageItems = images;
            // Order must match Common.VerticalAlign. Index 0 is the one that FitToRect mode
            // forces, both at load and in cmbFontSizeCalculation_SelectedIndexChanged.
            cmbVerticalAlign.Items.Add("上揃え");
            cmbVerticalAlign.Items.Add("上下中央揃え");
            cmbVerticalAlign.Items.Add("下揃え");
        }

        #region プロパティ
        /// <summary>
        /// このアクションに関連する形状オブジェクト
        /// </summary>
        public DrawObject DrawSource {
            // The setter casts, so assigning any DrawObject that is not a DrawRectangle throws
            // InvalidCastException.
            get { return _drawRect; }
            set { _drawRect = (DrawRectangle)value; }
        }
        /// <summary>
        /// ドキュメント
        /// </summary>
        public Document Document {
            get { return _document; }
            set { _document = value; }
        }
        /// <summary>
        /// アテサキファイルを扱うプロパティ
        /// </summary>
        private AtesakiDb.Db Db {
            // Reached through the rectangle's parent document rather than the Document property,
            // so _drawRect must be set first. The result may be null, and callers check for that.
            get { return _drawRect.Parent.parentDocument.Db; }
        }
        #endregion

        #region フォームイベント ハンドラ
        /// <summary>
        /// フォームロード時のイベント ハンドラ
        /// </summary>
        private void FrmRectangleEditor_Load(object sender, EventArgs e) {
            // 位置，大きさの入力コントロールに値を設定
            this.SuspendLayout();
            // These raise the designer maximums before the stored values are assigned. SetMaxWidth
            // and SetMaxHeight then tighten them to the space left on the picture.
            RectWidth.Maximum = 1024 * 2;
            RectHeight.Maximum = 3083;
            // Restores the preview-source choice that btOk_Click last saved.
            if (BizDraw.Properties.Settings.Default.PreviewTopData) {
                PreviewTopData.Checked = true;
            } else {
                PreviewLongestData.Checked = true;
            }
            // With no Db, or while it is still counting, the grid stays empty. It is filled later
            // by Db_CountLengthCompleted.
            if (Db == null || Db.DoCounting) {
                SetCountingMode();
            } else {
                SetDataGridView();
                SetMaxLengthToLabel();
                // Grid column i corresponds to combo index i + 1, because combo item 0 is "なし".
                // Index 0 therefore selects no column.
                if (0 < InsertColumn.SelectedIndex && InsertColumn.SelectedIndex < Sample.Columns.Count) {
                    Sample.Columns[InsertColumn.SelectedIndex - 1].Selected = true;
                }
                Sample.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
            }
            Sample.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            Sample.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // 文字サイズを設定
            FontSize.Value = SetValueWithMinMax(_drawRect.fontSize, FontSize.Minimum, FontSize.Maximum);
            // 差し込む文字
            PreInsertString.Text = _drawRect.preInsertString;
            // Each control assignment from here on that changes a value raises its handler. Early
            // handlers can reach SetPreview before every combo has a selection, and SetPreview
            // returns early in that case.
            PostInsertString.Text = _drawRect.postInsertString;
            // A stored index at or past the item count falls back to 0. All three lines compare
            // against InsertColumn's item count.
            InsertColumn.SelectedIndex = InsertColumn.Items.Count <= _drawRect.insertColumn1 ? 0 : _drawRect.insertColumn1;
            InsertColumn2.SelectedIndex = InsertColumn.Items.Count <= _drawRect.insertColumn2 ? 0 : _drawRect.insertColumn2;
            InsertColumn3.SelectedIndex = InsertColumn.Items.Count <= _drawRect.insertColumn3 ? 0 : _drawRect.insertColumn3;
            // Enables combo 2 and combo 3 according to the selections just restored.
            SetInsertColumn2();
            SetForceInsertChar();
            // Assigned after SetForceInsertChar has set its Enabled, Visible and Text.
            ForceInsertChar.Checked = _drawRect.forceInsertPrePostString;
            // 使用するフォント
            TextFont.SelectedIndex = (int)_drawRect.font;
            // 文字サイズの調整方法
            cmbFontSizeCalculation.SelectedIndex = (int)_drawRect.fontSizeCalculation;
            // The checkbox is hidden in the designer and reset here. The wrap branches elsewhere
            // therefore run only if something else checks it, and doWordWrap is saved as false
            // otherwise.
            chkDoWordWrap.Checked = false;
            // 文字の配置
            cmbHorizontalAlign.SelectedIndex = (int)_drawRect.horizontalAlign;
            // 行の配置
            cmbVerticalAlign.SelectedIndex = (cmbFontSizeCalculation.SelectedIndex == (int)Common.FontSizeCalculation.FitToRect) ? (int)Common.VerticalAlign.Top : ((int)_drawRect.verticalAlign);
            // フィールドのつなげ方
            cmbTypeConcatenate.SelectedIndex = Math.Min(1, (int)_drawRect.separator);

            // 差し込み枠の位置・大きさ
            Rectangle rect = Common.ConvertToImageRect(_drawRect.Rect, Document);
            // The stored rectangle is in display coordinates and has been converted to image
            // pixels. Assigning Value fires RectLeft_ValueChanged, which recomputes the width
            // maximum.
            RectLeft.Value = SetValueWithMinMax(rect.Left, Common.PICTURE_SIDE_MARGIN, 1664);
            // The top edge must lie inside the background picture, at most its height minus one.
            RectTop.Value = SetValueWithMinMax(rect.Top, 0, Document.BackGround.Picture.Height - 1);
            // Capped by both the current control maximum (2048) and Common.MAX_WIDTH.
            RectWidth.Value = SetValueWithMinMax(rect.Width, Common.MIN_WIDTH, Math.Min((int)RectWidth.Maximum, Common.MAX_WIDTH));
            // Runs after left and top are set, so the width and height maximums reflect the space
            // remaining. Lowering a NumericUpDown Maximum below its Value pulls the Value down to
            // the new maximum.
            SetMaxWidth();
            SetMaxHeight();
            // 横位置が右にはみ出ていたら
            if (Common.MAX_LEFT < rect.Left + rect.Width) {
                // 幅を枠内に収める
                RectWidth.Value = Math.Min(RectWidth.Maximum, Math.Max(RectWidth.Minimum, Common.MAX_LEFT - RectLeft.Value));
            }
            // Example for the shrink below: with a picture 3000 pixels high, top 2950 and height
            // 80, 3000 < 3030, so the height becomes max(Minimum, 50), capped by MAX_HEIGHT.
            RectHeight.Value = SetValueWithMinMax(rect.Height, Common.MIN_HEIGHT, Math.Min((int)RectHeight.Maximum, Common.MAX_HEIGHT));
            // 縦位置が下にはみ出ていたら
            if (Document.BackGround.Picture.Height < rect.Top + rect.Height) {
                // 高さを枠内に収める
                RectHeight.Value = Math.Min(Common.MAX_HEIGHT, Math.Max(RectHeight.Minimum, Document.BackGround.Picture.Height - rect.Top));
            }

            // The handlers below are attached only after every value has been set. Grid selection
            // changes made above therefore do not feed back into InsertColumn.
            this.ResumeLayout();

            // エラーメッセージ領域を非表示
            ErrorMessage.Visible = false;

            // サンプルデータの選択変更イベント ハンドラを登録
            Sample.SelectionChanged += new EventHandler(Sample_SelectionChanged);
            // プレビュー領域の描画ハンドラを登録
            Preview.Paint+=new PaintEventHandler(Preview_Paint);
            // 最初の表示時に行う処理
            this.Shown += new EventHandler(FrmRectangleEditor_Shown);
        }

        /// <summary>
        /// NumericUpDown.Value throws when given an out-of-range value, so every assignment goes
        /// through these clamps. Example: value 5 with range 32–1664 gives 32.
        /// </summary>
        private decimal SetValueWithMinMax(int value, int min, int max) {
            return SetValueWithMinMax((decimal)value, (decimal)min, (decimal)max);
        }
        /// <summary>
        /// The explicit double-to-decimal cast throws OverflowException for NaN or for values
        /// beyond decimal's range.
        /// </summary>
        private decimal SetValueWithMinMax(double value, decimal min, decimal max) {
            return SetValueWithMinMax((decimal)value, min, max);
        }
        private decimal SetValueWithMinMax(decimal value, decimal min, decimal max) {
            if (value < min) {
                return min;
            } else if (max < value) {
                return max;
            } else {
                return value;
            }
        }

        /// <summary>
        /// Draws the item's image at the left edge, then its text 12 pixels to the right, centred
        /// vertically. Example: bounds 20 high, image 16, text 12 gives an offset of (20 − 12) / 2
        /// = 4.
        /// </summary>
        private void cmbTypeConcatenate_DrawItem(object sender, DrawItemEventArgs e) {
            if (e.Index == -1) { return; }
            e.DrawBackground();
            ComboBox cmb = (ComboBox)sender;
            string txt = e.Index > -1 ? cmb.Items[e.Index].ToString() : cmb.Text;
            Font fon = new Font(txt, cmb.Font.Size);
            Brush bru = new SolidBrush(e.ForeColor);
            e.Graphics.DrawImage(cmbTypeConcatenate.ImageItems[e.Index], e.Bounds.X, e.Bounds.Y, cmbTypeConcatenate.ImageItems[e.Index].Width, cmbTypeConcatenate.ImageItems[e.Index].Height);
            float offset = (Math.Max(e.Bounds.Height, cmbTypeConcatenate.ImageItems[e.Index].Height) - e.Graphics.MeasureString(txt, fon).Height) / 2f;
            e.Graphics.DrawString(txt, fon, bru, new RectangleF(e.Bounds.X + cmbTypeConcatenate.ImageItems[e.Index].Width + 12, e.Bounds.Y + offset, 450f, cmbTypeConcatenate.ImageItems[e.Index].Height));
            // The font and brush are created on every draw, so they are disposed here on every
            // draw as well.
            fon.Dispose();
            bru.Dispose();
            e.DrawFocusRectangle();
        }

        private void SetCountingMode() {
            // Once the grid has no columns, IsSampleValid is false, so SetPreview and
            // SetMaxLengthToLabel skip their calculations until the data arrives.
            Sample.DataSource = null;
            Remark.Text = "宛先データを読み込み中...";
            InsertColumn.Enabled = false;
            InsertColumn2.Enabled = false;
            InsertColumn3.Enabled = false;
            // 宛先データベースが無ければ待つカウントも無い
            if (Db != null) {
                // The completion handler unsubscribes itself. The FormClosed delegate also removes
                // it if the form closes first. Removing with a new delegate instance works because
                // C# delegate equality compares target and method.
                Db.CountLengthCompleted += new EventHandler(Db_CountLengthCompleted);
                // 閉じるボックスで閉じたときも外す
                this.FormClosed += delegate { Db.CountLengthCompleted -= new EventHandler(Db_CountLengthCompleted); };
            }
        }

        private void FitChars_CheckedChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Recomputes everything on each repaint. SetPreview draws through its own Graphics from
        /// CreateGraphics, not through e.Graphics.
        /// </summary>
        private void Preview_Paint(object sender, PaintEventArgs e) {
            SetPreview();
        }

        private void FrmRectangleEditor_Shown(object sender, EventArgs e) {
            // Detaches itself, so this runs only for the first showing.
            this.Shown -= new EventHandler(FrmRectangleEditor_Shown);
            // カウント作業中は無効にする．
            InsertColumn.Enabled &= Db != null && !Db.DoCounting;
            // Using &= keeps combos that were already disabled (such as combo 2 with no first
            // column chosen) disabled. It also disables all three while counting or when there is
            // no Db.
            InsertColumn2.Enabled &= Db != null && !Db.DoCounting;
            InsertColumn3.Enabled &= Db != null && !Db.DoCounting;
            // The trailing text is editable only once a first column is chosen. When the box is
            // disabled, btOk_Click saves an empty string.
            PostInsertString.Enabled = InsertColumn.Enabled && 0 < InsertColumn.SelectedIndex;

            // 文字列ウィンドウで選択済み字段を選択
            SetSelectedSampleColumn();
            // 表示内容を更新
            SetPreview();
            // 最大文字数を更新
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// アテサキ文字列カウントの終了ハンドラ
        /// </summary>
        private void Db_CountLengthCompleted(object sender, EventArgs e) {
            // Unsubscribes first so a later count does not run this again. Invoke runs each method
            // on the form's thread, in this order: grid, labels, then preview. Restoring the combo
            // selections inside SetDataGridView can already raise
            // InsertColumn_SelectedIndexChanged.
            Db.CountLengthCompleted -=new EventHandler(Db_CountLengthCompleted);
            this.Invoke(new SetDataGridViewDelegate(SetDataGridView));
            this.Invoke(new SetMaxLengthToLabelDelegate(SetMaxLengthToLabel));
            this.Invoke(new SetPreviewDelegate(SetPreview));
        }

        /// <summary>
        /// サンプルデータの選択変更ハンドラ
        /// </summary>
        private void Sample_SelectionChanged(object sender, EventArgs e) {
            // 表示させるフィールドと差し込む項目を合わせる
            SetSelectedInsertColumnIndex();
        }

        /// <summary>
        /// 差し込む文字の前ハンドラ
        /// （半角の引用符と半角カンマを置換）
        /// </summary>
        private void PreInsertString_TextChanged(object sender, EventArgs e) {
            // Assigning Text inside TextChanged raises the event again only when the text actually
            // changes. The second pass finds nothing to replace, so it stops there.
            PreInsertString.Text = ReplaceVoidChar(PreInsertString.Text);
            SetPreview();
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// 差し込む項目を選択変更するハンドラ
        /// </summary>
        private void InsertColumn_SelectedIndexChanged(object sender, System.EventArgs e) {
            // 表示させるフィールドと差し込む項目を合わせる
            SetSelectedSampleColumn();
            // The grid selection is updated first, then the dependent combos and the checkbox
            // text, and only then the preview and the labels that read its results.
            SetInsertColumn2();
            SetForceInsertChar();
            SetPreview();
            SetMaxLengthToLabel();
            PostInsertString.Enabled = (0 < InsertColumn.SelectedIndex);
        }

        private void InsertColumn2_SelectedIndexChanged(object sender, System.EventArgs e) {
            // A change in combo 2 decides whether combo 3 is usable.
            SetInsertColumn3();
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void InsertColumn3_SelectedIndexChanged(object sender, System.EventArgs e) {
            SetPreview();
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// Always chains to SetInsertColumn3, so disabling combo 2 also disables combo 3. Disabled
        /// combos keep their SelectedIndex, and btOk_Click still saves it.
        /// </summary>
        private void SetInsertColumn2() {
            // 差し込み項目１が未選択なら
            if (InsertColumn.SelectedIndex < 1) {
                // 差し込み項目２を無効にする
                InsertColumn2.Enabled = false;
            } else {
                // 差し込み項目２を有効にする
                InsertColumn2.Enabled = true;
            }
            SetInsertColumn3();
        }
        private void SetInsertColumn3() {
            // Combo 3 is usable only when combo 2 is both enabled and pointing at a real column,
            // that is, index 1 or higher.
            if (InsertColumn2.SelectedIndex < 1 || InsertColumn2.Enabled == false) {
                // 差し込み項目３を無効にする
                InsertColumn3.Enabled = false;
            } else {
                // 差し込み項目３を有効にする
                InsertColumn3.Enabled = true;
            }
        }

        /// <summary>
        /// 空データ時の後ろ挿入文字のメッセージを記載
        /// </summary>
        private void SetForceInsertChar() {
            // Shown only when a first column is chosen. The label names that column from
            // Document.Db's current table, at index minus one.
            ForceInsertChar.Enabled = (0 < InsertColumn.SelectedIndex);
            ForceInsertChar.Visible = (0 < InsertColumn.SelectedIndex);
            ForceInsertChar.Text = 0 < InsertColumn.SelectedIndex ? string.Format("{0}が空欄でも後ろの文字を差し込む", Document.Db.Import.CurrentTable.Columns[InsertColumn.SelectedIndex - 1].NameColumn) : "（常に前後の文字を差し込みます）";
        }

        /// <summary>
        /// 差し込む文字の後ハンドラ
        /// （半角の引用符と半角カンマを置換）
        /// </summary>
        private void PostInsertString_TextChanged(object sender, EventArgs e) {
            // Same replacement and refresh as for the leading text.
            PostInsertString.Text = ReplaceVoidChar(PostInsertString.Text);
            SetPreview();
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// 半角の引用符と半角カンマを置換
        /// </summary>
        /// <param name="str">置換元の文字列</param>
        /// <returns>置換後の文字列</returns>
        private string ReplaceVoidChar(string str) {
            // Example: a,"b" becomes a，”b”.
            return str.Replace("\"", "”").Replace(",", "，");
        }

        /// <summary>
        /// Moving the left edge changes how wide the frame may be.
        /// </summary>
        private void RectLeft_ValueChanged(object sender, EventArgs e) {
            SetPreview();
            SetMaxWidth();
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// Moving the top edge changes how tall the frame may be.
        /// </summary>
        private void RectTop_ValueChanged(object sender, EventArgs e) {
            SetPreview();
            SetMaxHeight();
            SetMaxLengthToLabel();
        }

        private void RectWidth_ValueChanged(object sender, EventArgs e) {
            // Keeps left + width ≤ MAX_LEFT. For a width of 300, the left maximum becomes MAX_LEFT
            // − 300. If this pulls RectLeft.Value down, RectLeft_ValueChanged fires.
            RectLeft.Maximum = Common.MAX_LEFT - RectWidth.Value;
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void RectHeight_ValueChanged(object sender, EventArgs e) {
            // Same rule vertically: top + height must not pass the picture's height.
            RectTop.Maximum = (decimal)Document.BackGround.Picture.Height - RectHeight.Value;
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void SetMaxWidth() {
            // Width maximum = min(MAX_LEFT − left, MAX_WIDTH). Together with
            // RectWidth_ValueChanged, the left and width controls cap each other.
            RectWidth.Maximum = (Common.MAX_LEFT - RectLeft.Value) < Common.MAX_WIDTH ? Common.MAX_LEFT - RectLeft.Value : Common.MAX_WIDTH;
        }
        private void SetMaxHeight() {
            // Height maximum = min(picture height − top, MAX_HEIGHT), which mirrors SetMaxWidth.
            RectHeight.Maximum = ((decimal)Document.BackGround.Picture.Height - RectTop.Value) < Common.MAX_HEIGHT ? ((decimal)Document.BackGround.Picture.Height - RectTop.Value) : Common.MAX_HEIGHT;
        }

        private void TextFont_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the preview is recomputed here; SetMaxLengthToLabel is not called.
            SetPreview();
        }

        private void ChangeAtesakiList_Click(object sender, EventArgs e) {
        }

        private void proc_Exited(object sender, EventArgs e) {
            // Reassigns DbFile to its own value, re-enables the form, and returns to counting
            // mode. Counting mode then waits for CountLengthCompleted before refilling the grid.
            Db.DbFile = Db.DbFile;
            Enabled = true;
            SetCountingMode();
        }

        private void PreviewLongestData_CheckedChanged(object sender, EventArgs e) {
            // Radio buttons in one group both change on a switch, so this single handler covers
            // switching in either direction.
            SetPreview();
        }

        /// <summary>
        /// OK ボタンを押したときのイベント ハンドラ
        /// </summary>
        private void btOk_Click(object sender, EventArgs e) {
            // Detaches the completion handler in case counting has not finished yet.
            if (Db != null) { Db.CountLengthCompleted -=new EventHandler(Db_CountLengthCompleted); }

            // 差し込む文字を反映
            _drawRect.preInsertString = PreInsertString.Text;
            _drawRect.postInsertString = PostInsertString.Enabled ? PostInsertString.Text : "";
            // All three indices are saved even when a combo is disabled.
            _drawRect.insertColumn1 = InsertColumn.SelectedIndex;
            _drawRect.insertColumn2 = InsertColumn2.SelectedIndex;
            _drawRect.insertColumn3 = InsertColumn3.SelectedIndex;
            _drawRect.doWordWrap = chkDoWordWrap.Checked;
            // Load clamps the stored separator with Math.Min(1, …), so the index stays within the
            // two items in this combo.
            _drawRect.separator = (Common.FieldSeparator)cmbTypeConcatenate.SelectedIndex;
            _drawRect.forceInsertPrePostString = ForceInsertChar.Checked;

            // フォントを反映
            _drawRect.font = (Common.TextFont)TextFont.SelectedIndex;
            // 文字サイズの調整方法を反映
            _drawRect.fontSizeCalculation = (Common.FontSizeCalculation)cmbFontSizeCalculation.SelectedIndex;
            // Taken from detailTemp as the most recent SetPreview left it.
            _drawRect.maxCharLengthPerLine = detailTemp.maxLengthInRect;
            // In the automatic modes, SetPreview may have already written a computed size into
            // this control.
            _drawRect.fontSize = (float)FontSize.Value;
            // 文字の配置
            _drawRect.horizontalAlign = (Common.HorizontalAlign)cmbHorizontalAlign.SelectedIndex;
            // 行の配置
            _drawRect.verticalAlign = (Common.VerticalAlign)cmbVerticalAlign.SelectedIndex;

            // 差し込み枠の位置・大きさを反映
            _drawRect.Rect = Common.ConvertToDisplayRect(new Rectangle((int)RectLeft.Value, (int)RectTop.Value, (int)RectWidth.Value, (int)RectHeight.Value), Document);

            // 縁
            _drawRect.numFramesX = detailTemp.numFramesX;
            // SetPreview seeds these from _drawRect, and SetSashikomiDetail may have changed them
            // since.
            _drawRect.numFramesY = detailTemp.numFramesY;
            // Depends on _template from the most recent UpdateTemplate. Without data it was never
            // built, and the frame is not set.
            _drawRect.IsValid = _template != null && _template.Length != 0;

            // Changes the in-memory setting that Load reads. Nothing in this form saves settings
            // to disk.
            BizDraw.Properties.Settings.Default.PreviewTopData = PreviewTopData.Checked;
            // Setting DialogResult closes a form shown modally.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// キャンセル ボタンを押したときのイベント ハンドラ
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e) {
            // Detaches the handler so a pending count does not call into a closed form.
            if (Db != null) { Db.CountLengthCompleted -=new EventHandler(Db_CountLengthCompleted); }
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region 差し込む枠の最長文字数を調べたり，プレビューを表示する処理
        /// <summary>
        /// 宛先データが存在するかどうかを判定する
        /// </summary>
        /// <returns>宛先データの登録行数が1以上なら true．0以下なら false． </returns>
        private bool IsSampleValid() {
            // Tests the column count, not the rows. A bound table with columns and zero rows
            // counts as valid.
            return 0 < Sample.Columns.Count;
        }

        /// <summary>
        /// サンプルデータと差し込む項目の選択肢を設定する処理
        /// </summary>
        private void SetDataGridView() {
            Sample.SuspendLayout();
            InsertColumn.SuspendLayout();
            InsertColumn2.SuspendLayout();
            InsertColumn3.SuspendLayout();
            // FullColumnSelect cannot coexist with columns whose SortMode is Automatic. The grid
            // therefore binds in CellSelect, marks each column NotSortable below, and only then
            // switches back.
            Sample.SelectionMode = DataGridViewSelectionMode.CellSelect;
            Sample.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.None);
            // Binds the grid to what Db.GetRows returns for this filter. The columns are generated
            // from it.
            Sample.DataSource = Db.GetRows("送信フラグ=true", 10, false);

            // ドロップダウン リストの選択項目を既存のプロパティから取得しておく
            int[] insertColumns = new int[] {InsertColumn.SelectedIndex, InsertColumn2.SelectedIndex, InsertColumn3.SelectedIndex};
            // ドロップダウン リストの内容を消去
            InsertColumn.Items.Clear();
            // The selections were saved just above because clearing the items resets SelectedIndex
            // to -1.
            InsertColumn2.Items.Clear();
            InsertColumn3.Items.Clear();
            StringBuilder builder = new StringBuilder();
            // Entry 0 stays "なし", which keeps the mapping of combo index = column index + 1.
            InsertColumn.Items.Add("なし");
            InsertColumn2.Items.Add("なし");
            InsertColumn3.Items.Add("なし");
            // カラムのタイトルにカラム名を書込み，選択可能項目に登録する
            for (int i = 0; i < Sample.Columns.Count; ++i) {
                builder.Length = 0;
                // The header shows the column name with Db.MaxLength in the same position,
                // formatted with thousands separators. Example: 1234 appears as "Name (1,234)".
                builder.AppendFormat("{0} ({1:#,##0})", Db.Import.CurrentTable.Columns[i].NameColumn, Db.MaxLength[i]);
                Sample.Columns[i].HeaderText = builder.ToString();
                InsertColumn.Items.Add(Db.Import.CurrentTable.Columns[i].NameColumn);
                InsertColumn2.Items.Add(Db.Import.CurrentTable.Columns[i].NameColumn);
                InsertColumn3.Items.Add(Db.Import.CurrentTable.Columns[i].NameColumn);
                Sample.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            Sample.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;

            // 備考欄を表示
            Remark.Text = "（）内は各項目の最長文字数（半角換算）";

            // 差し込む項目選択の変更を受け付ける
            InsertColumn.Enabled = true;

            // ドロップダウン リストの選択項目をプロパティの値に戻す
            InsertColumn.SelectedIndex = insertColumns[0];
            // Each restore that changes the index raises that combo's handler. That handler
            // recomputes the preview and the labels.
            InsertColumn2.SelectedIndex = insertColumns[1];
            InsertColumn3.SelectedIndex = insertColumns[2];

            InsertColumn.ResumeLayout();
            InsertColumn2.ResumeLayout();
            InsertColumn3.ResumeLayout();
            Sample.ResumeLayout();
        }

        /// <summary>
        /// 文字列ウィンドウのフィールドを選択する処理
        /// </summary>
        private void SetSelectedSampleColumn() {
            // 選択されているなら
            if (IsSampleValid()) {
                // 枠に差し込む項目が不正なら
                if (InsertColumn.SelectedIndex < 0 || Sample.Columns.Count < InsertColumn.SelectedIndex) {
                    // 枠に差し込む項目を「なし」にする
                    InsertColumn.SelectedIndex = 0;
                }
                // Index equal to Columns.Count passes the check above and maps to the last column.
                // Example: with 5 columns, index 5 selects column 4.
                if (InsertColumn.SelectedIndex == 0) {
                    // 文字列ウィンドウのフィールドを非選択
                    for (int i = 0; i < Sample.Columns.Count; ++i) {
                        // With "なし" chosen, all columns are cleared so that no column looks
                        // selected.
                        Sample.Columns[i].Selected = false;
                    }
                } else {
                    // 文字列ウィンドウのフィールドのうち，枠に差し込む項目を選択
                    Sample.Columns[InsertColumn.SelectedIndex - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// 文字列ウィンドウのフィールドから枠に差し込む項目を選択する処理
        /// </summary>
        private void SetSelectedInsertColumnIndex() {
            // 選択されているなら
            if (IsSampleValid()) {
                // Maps the first selected column back to a combo index. DisplayIndex matches the
                // column's position only while the display order equals the column order.
                InsertColumn.SelectedIndex = (Sample.SelectedColumns.Count == 0) ? 0 : Sample.SelectedColumns[0].DisplayIndex + 1;
            }
        }

        /// <summary>
        /// 枠内で最大の文字数を調べて記述
        /// </summary>
        private void SetMaxLengthToLabel() {
            // Reads detailTemp only, without recalculating, so it shows whatever the latest
            // SetPreview computed.
            if (IsSampleValid()) {
                if (chkDoWordWrap.Checked) {
                    // With wrapping, both counts are capped by what fits in the frame. The
                    // character count shows 0 whenever no template has been built.
                    MaxLength.Text = string.Format("（{0}文字×{1}行）", _template == null || (_template.Length == 0) ? 0: Math.Min(detailTemp.maxLength, detailTemp.maxLengthInRect), Math.Min(detailTemp.maxLines, detailTemp.maxLinesInRect));
                    BytesLines.Text = string.Format("最大 {0}文字×{1}行", detailTemp.maxLengthInRect, detailTemp.maxLinesInRect);
                } else {
                    // Without wrapping, the values are the raw longest-text figures from
                    // detailTemp.
                    MaxLength.Text = string.Format("（{0}文字×{1}行）", _template == null || (_template.Length == 0) ? 0 : detailTemp.maxLength, detailTemp.maxLines);
                    BytesLines.Text = string.Format("最大 {0}文字×{1}行", detailTemp.maxLength, detailTemp.maxLines);
                }
                // Each axis is converted using the picture's own resolution for that direction.
                SquareSize.Text = string.Format("{0:0.00}cm×{1:0.00}cm", Common.ConvertPixelToCm((int)RectWidth.Value, Document.BackGround.Picture.HorizontalResolution), Common.ConvertPixelToCm((int)RectHeight.Value, Document.BackGround.Picture.VerticalResolution));
                // Example: with SashikomiMax 10 and TotalSashikomi 7, this gives 3, shown as
                // "残り3". Zero shows "残りなし", and a negative value shows "超過しています".
                int sashikomi = Common.SashikomiMax() - Document.TotalSashikomi;
                string sashikomiMessage;
                if (sashikomi < 0) {
                    sashikomiMessage = "超過しています";
                } else if (sashikomi < 1) {
                    sashikomiMessage = "残りなし";
                } else {
                    sashikomiMessage = string.Format("残り{0}", sashikomi);
                }
                // A product of 1 means a single frame. Anything else is reported as a composite
                // frame of X by Y.
                NumFrames.Text = (detailTemp.numFramesX * detailTemp.numFramesY == 1) ?
                    string.Format("指定可能な差し込み枠 {0}", sashikomiMessage) :
                    string.Format("複合枠 横{0}×縦{1}（{2}）", detailTemp.numFramesX, detailTemp.numFramesY, sashikomiMessage);
                // Checks run in priority order: font too small, then text overflowing the frame,
                // then too many frames. Only the first one that matches is reported.
                if (detailTemp.tooSmallFont) {
                    NumFrames.ForeColor = SystemColors.ControlText;
                    ErrorMessage.Visible = true;
                    // In fixed-size mode the user controls the size directly, so the message asks
                    // for at least MIN_FONT_SIZE. The other modes point at the frame or the text
                    // length instead.
                    if (cmbFontSizeCalculation.SelectedIndex == (int)Common.FontSizeCalculation.FixedSize) {
                        BytesLines.ForeColor = SystemColors.ControlText;
                        ErrorMessage.Text = string.Format("文字が小さすぎます。サイズを{0:0.0}ポイント以上にしてください", Common.MIN_FONT_SIZE);
                    } else {
                        BytesLines.ForeColor = Color.Red;
                        ErrorMessage.Text = "文字が小さすぎます。枠を広げるか字数を減らしてください";
                    }
                } else if (detailTemp.overWidth || detailTemp.overHeight) {
                    BytesLines.ForeColor = Color.Red;
                    NumFrames.ForeColor = SystemColors.ControlText;
                    ErrorMessage.Visible = true;
                    ErrorMessage.Text = "文字がはみ出ます。枠を広げるか文字サイズを小さくしてください";
                } else if (detailTemp.overSashikomi) {
                    BytesLines.ForeColor = SystemColors.ControlText;
                    NumFrames.ForeColor = Color.Red;
                    ErrorMessage.Visible = true;
                    ErrorMessage.Text = "指定可能な枠数を超えます。字数や改行を減らしてください";
                } else {
                    BytesLines.ForeColor = SystemColors.ControlText;
                    NumFrames.ForeColor = SystemColors.ControlText;
                    ErrorMessage.Visible = false;
                }

                // OK is enabled only when no error message is showing.
                btOk.Enabled = !ErrorMessage.Visible;
            } else {
                // While counting, only this label changes. The OK button keeps its earlier enabled
                // state.
                MaxLength.Text = "（最長文字数は集計中です）";
            }
        }
        /// <summary>
        /// 枠内に収められる最大の文字数を返します．
        /// </summary>
        private int _GetMaxLength() {
            // Measures only the size, converted to display units. GetMaxLengthPerLine writes the
            // frame counts into detailTemp through its ref arguments.
            Rectangle rect = Common.ConvertToDisplayRect(new Rectangle(0, 0, (int)RectWidth.Value, (int)RectHeight.Value), Document);
            string maxText = GetMaxText();
            int lengthPerLine = Common.GetPrintableLengthPerLine(new Rectangle(0, 0, (int)Math.Round((double)rect.Width, 0, MidpointRounding.AwayFromZero), (int)Math.Round((double)rect.Height, 0, MidpointRounding.AwayFromZero)), (Common.TextFont)TextFont.SelectedIndex, (float)FontSize.Value);
            int length = Common.GetMaxLengthPerLine(maxText, Document.Db, chkDoWordWrap.Checked, lengthPerLine, ref detailTemp.numFramesX, ref detailTemp.numFramesY);
            BytesLines.Text = string.Format("{0}字×{1}行", lengthPerLine, detailTemp.numFramesY);
            // With wrapping, the result cannot exceed one line's capacity.
            return chkDoWordWrap.Checked ? Math.Min(length, lengthPerLine) : length;
        }


        private void SetPreview() {
            // Wrapper for the handlers. It detaches FontSize_ValueChanged while writing back the
            // computed size, so that write does not recurse into another preview. The value is
            // clamped to 0.1–595.3.
            double d = (double)FontSize.Value;
            SetPreview(ref d);
            FontSize.ValueChanged -= new EventHandler(FontSize_ValueChanged);
            FontSize.Value = (decimal)d < FontSize.Minimum ? FontSize.Minimum : (FontSize.Maximum < (decimal)d ? FontSize.Maximum : (decimal)d);
            FontSize.ValueChanged += new EventHandler(FontSize_ValueChanged);
        }
        /// <summary>
        /// プレビューを表示する処理
        /// </summary>
        private void SetPreview(ref double fontSize) {
            // 文字列ウィンドウのフィールドを反転表示
            if (IsSampleValid()) {
                // Fits the preview panel to the frame's aspect ratio inside the group box, leaving
                // 12 pixels horizontally and 24 vertically for the border and caption.
                Rectangle rect = Common.ConvertToDisplayRect(new Rectangle((int)RectLeft.Value, (int)RectTop.Value, (int)RectWidth.Value, (int)RectHeight.Value), Document);
                double rectRate = (double)rect.Width / rect.Height;
                double previewRate = (PreviewGroupBox.Width - 12) / (PreviewGroupBox.Height - 24);
                double devicePixelRatio = 1d;
                Font font = new Font(TextFont.SelectedIndex == 0 ? "ＭＳ 明朝" : "ＭＳ ゴシック", 12f);
                Graphics graphics = Preview.CreateGraphics();
                double previewWidth = 0.0;
                double previewHeight = 0.0;
                // アテサキ差し込み枠が横に長い
                if (1 <= previewRate) {
                    // 差し込み枠が横に長い
                    if (1 <= rectRate) {
                        // Example: a group box of 616×126 leaves 604×102. A frame of 300×80 has a
                        // ratio of 3.75, so the height would be 161.07. That exceeds 102, so the
                        // width is scaled to 604 × 102 / 161.07 ≈ 382.5 and the height becomes
                        // 102.
                        previewWidth = (PreviewGroupBox.Width - 12);
                        previewHeight = (PreviewGroupBox.Width - 12) / rectRate;

                        // グループボックスがはみ出てはみ出さないように幅を調節する
                        if (PreviewGroupBox.Height - 24 < previewHeight) {
                            previewWidth = previewWidth * (PreviewGroupBox.Height - 24) / previewHeight;
                            previewHeight = PreviewGroupBox.Height - 24;
                        }
                        // 差し込み枠が縦に長い(or 正方形)
                    } else {
                        previewWidth = (PreviewGroupBox.Height - 24) * rectRate;
                        previewHeight = PreviewGroupBox.Height - 24;
                        // グループボックスがはみ出てはみ出さないように幅を調節する
                        if (PreviewGroupBox.Width - 12 < previewWidth) {
                            previewWidth = PreviewGroupBox.Width - 12;
                            previewHeight = (PreviewGroupBox.Width - 12) / rectRate;
                        }
                    }
                    // アテサキ差し込み枠が縦に長い
                } else {
                    // 差し込み枠が横に長い
                    if (1 <= rectRate) {
                        previewWidth = (PreviewGroupBox.Height - 24) * rectRate;
                        previewHeight = PreviewGroupBox.Height - 24;
                        // グループボックスがはみ出てはみ出さないように幅を調節する
                        if (PreviewGroupBox.Width - 12 < previewWidth) {
                            previewWidth = PreviewGroupBox.Width - 12;
                            previewHeight = (PreviewGroupBox.Width - 12) / rectRate;
                        }
                        // 差し込み枠が縦に長い(or 正方形)
                    } else {
                        previewWidth = (PreviewGroupBox.Width - 12);
                        previewHeight = (PreviewGroupBox.Width - 12) / rectRate;

                        // グループボックスがはみ出てはみ出さないように幅を調節する
                        if (PreviewGroupBox.Height - 24 < previewHeight) {
                            previewWidth = previewWidth * (PreviewGroupBox.Height - 24) / previewHeight;
                            previewHeight = PreviewGroupBox.Height - 24;
                        }
                    }
                }
                // Floored to whole pixels, so the panel never exceeds the space computed above.
                Preview.Width = (int)Math.Floor(previewWidth);
                Preview.Height = (int)Math.Floor(previewHeight);
                // Uses the smaller of the two scale factors. Example: a frame of 300×80 on a
                // 382×102 panel gives min(0.785, 0.784) = 0.784.
                devicePixelRatio = Math.Min(rect.Width / (double)Preview.Width, rect.Height / (double)Preview.Height);
                Rectangle previewRect = new Rectangle(0, 0, Preview.Width, Preview.Height);
                // Clears the old drawing before any early return, so a stale preview is not left
                // on screen.
                graphics.FillRectangle(SystemBrushes.Control, previewRect);
                // Any combo without a selection stops the calculation. This happens during Load,
                // when early handlers run before every combo has been set.
                if (TextFont.SelectedIndex < 0 || cmbFontSizeCalculation.SelectedIndex < 0 || cmbVerticalAlign.SelectedIndex < 0 || cmbHorizontalAlign.SelectedIndex < 0) {
                    graphics.Dispose();
                    font.Dispose();
                    return;
                }
                // detailTemp is refilled from the controls on each call. The frame counts are
                // reset to the rectangle's stored values each time.
                detailTemp.fontId = (Common.TextFont)TextFont.SelectedIndex;
                detailTemp.fontSizeCalc = (Common.FontSizeCalculation)cmbFontSizeCalculation.SelectedIndex;
                detailTemp.fontSize = fontSize;
                detailTemp.wordWrap = chkDoWordWrap.Checked;
                detailTemp.vAlign = (Common.VerticalAlign)cmbVerticalAlign.SelectedIndex;
                detailTemp.hAlign = (Common.HorizontalAlign)cmbHorizontalAlign.SelectedIndex;
                detailTemp.numFramesX = _drawRect.numFramesX;
                detailTemp.numFramesY = _drawRect.numFramesY;
                // Must run before the text getters below, because they all read _template.
                UpdateTemplate();
                string maxText = GetMaxText();
                string minText = GetMinText();
                // Passes the line length and line count of both the shortest and the longest text,
                // plus the preview text. The frame budget excludes this rectangle's own frames so
                // they are not counted twice.
                Common.SetSashikomiDetail(graphics, ref detailTemp, rect, Common.MIN_FONT_SIZE, AtesakiDb.Db.GetMaxLengthPerLine(minText), AtesakiDb.Db.GetMaxLengthPerLine(maxText), Common.GetNumLines(minText), Common.GetNumLines(maxText), GetTargetText(), maxText, Document.TotalSashikomi - _drawRect.numTotalFrames);
                Common.PrintText(graphics, previewRect, devicePixelRatio, detailTemp);
                // Returns the size that SetSashikomiDetail settled on. In the automatic modes it
                // may differ from the input.
                fontSize = detailTemp.fontSize;
                graphics.Dispose();
                font.Dispose();
            }
        }

        #region ふつうの文字列
        internal void UpdateTemplate() {
            // The template covers the leading text, the three columns and the separator. The
            // trailing text is not part of it and is passed separately whenever text is built.
            _template = Common.MakeTemplate(PreInsertString.Text, InsertColumn.SelectedIndex, InsertColumn2.SelectedIndex, InsertColumn3.SelectedIndex, false, (Common.FieldSeparator)cmbTypeConcatenate.SelectedIndex);
        }

        /// <summary>
        /// プレビュー表示に使う文字列を取得
        /// </summary>
        internal string GetTargetText() {
            string targetText = string.Empty;
            // "Top data" builds from the first grid row, or stays empty when there are no rows.
            // The other option uses the longest text.
            if (PreviewTopData.Checked) {
                if (0 < Sample.Rows.Count) {
                    targetText = BizDraw.Core.Common.MakeTextWithTemplate(_template, Sample.Rows[0].Cells, false, ForceInsertChar.Checked, PostInsertString.Text, (Common.FieldSeparator)cmbTypeConcatenate.SelectedIndex);
                }
            } else {
                targetText = GetMaxText();
            }
            return targetText;
        }

        internal string GetMaxText() {
            string str = string.Empty;
            // Builds from the Db rather than from grid cells. The result is empty when there are
            // no rows or no template yet.
            if (0 < Sample.Rows.Count && _template != null) {
                str = Common.MakeTextWithTemplate(_template, true, Db, false, ForceInsertChar.Checked, PostInsertString.Text, (Common.FieldSeparator)cmbTypeConcatenate.SelectedIndex);
            }
            return str;
        }

        internal string GetMinText() {
            string str = string.Empty;
            if (0 < Sample.Rows.Count && _template != null) {
                // Same as GetMaxText, but fills the template from Db.MinLengthStrings.
                str = Common.MakeTextWithTemplate(_template, Db.MinLengthStrings, false, ForceInsertChar.Checked, PostInsertString.Text, (Common.FieldSeparator)cmbTypeConcatenate.SelectedIndex);
            }
            return str;
        }
    #endregion

        private void chkDoWordWrap_CheckedChanged(object sender, EventArgs e) {
            // Wrapping forces fixed-size mode and locks the combo. Changing its index raises that
            // combo's handler, so the preview runs twice.
            cmbFontSizeCalculation.Enabled = !chkDoWordWrap.Checked;
            if (chkDoWordWrap.Checked) { cmbFontSizeCalculation.SelectedIndex = (int)Common.FontSizeCalculation.FixedSize; }
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void cmbFontSizeCalculation_SelectedIndexChanged(object sender, EventArgs e) {
            // The size box only shows in manual mode. FitToRect pins the vertical alignment
            // to top and locks it, as at load.
            pnlFontSize.Visible = cmbFontSizeCalculation.SelectedIndex == (int)Common.FontSizeCalculation.FixedSize ;
            if (cmbFontSizeCalculation.SelectedIndex == (int)Common.FontSizeCalculation.FitToRect) {
                cmbVerticalAlign.SelectedIndex = 0;
                cmbVerticalAlign.Enabled = false;
            } else {
                cmbVerticalAlign.Enabled = true;
            }
            // Runs after the vertical alignment has been forced, so the preview reflects the
            // locked value.
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void cmbTypeConcatenate_SelectedIndexChanged(object sender, EventArgs e) {
            SetPreview();
            SetMaxLengthToLabel();
        }

        private void cmbHorizontalAlign_SelectedIndexChanged(object sender, EventArgs e) {
            // Alignment affects only the drawing, so the labels are not refreshed.
            SetPreview();
        }

        private void cmbVerticalAlign_SelectedIndexChanged(object sender, EventArgs e) {
            SetPreview();
        }

        private void FontSize_ValueChanged(object sender, EventArgs e) {
            // Calls SetPreview(ref) directly, so the computed size is not written back
            // unconditionally. Example: the user enters 20.00 but only 14.50 fits. The value
            // becomes 14.50, and this handler runs once more with no further change.
            double d = (double)FontSize.Value;
            SetPreview(ref d);
            // 枠内に収められない場合文字サイズを調節する
            SetMaxLengthToLabel();
            // Only shrinks. A larger computed size never raises what the user entered.
            if (Math.Round(d, 2) < Math.Round((double)FontSize.Value, 2))
            {
                FontSize.Value = SetValueWithMinMax(d, FontSize.Minimum, FontSize.Maximum);
            }
        }

        private void ForceInsertChar_CheckedChanged(object sender, EventArgs e) {
            SetPreview();
            SetMaxLengthToLabel();
        }

        /// <summary>
        /// Parameterless signatures matching the methods passed to Invoke in
        /// Db_CountLengthCompleted.
        /// </summary>
        private delegate void SetDataGridViewDelegate();
        private delegate void SetMaxLengthToLabelDelegate();
        private delegate void SetPreviewDelegate();
        #endregion
    }
}
