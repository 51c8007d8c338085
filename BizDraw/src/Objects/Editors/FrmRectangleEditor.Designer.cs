namespace BizDraw.Objects.Editors {
    partial class FrmRectangleEditor {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRectangleEditor));
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.Sample = new System.Windows.Forms.DataGridView();
            this.ChangeAtesakiList = new System.Windows.Forms.Button();
            this.PreInsertString = new System.Windows.Forms.TextBox();
            this.PostInsertString = new System.Windows.Forms.TextBox();
            this.InsertColumn = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TextFont = new System.Windows.Forms.ComboBox();
            this.MaxLength = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.NumFrames = new System.Windows.Forms.Label();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.BytesLines = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.SquareSize = new System.Windows.Forms.Label();
            this.RectHeight = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.RectTop = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.RectWidth = new System.Windows.Forms.NumericUpDown();
            this.RectLeft = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.PreviewGroupBox = new System.Windows.Forms.GroupBox();
            this.Preview = new System.Windows.Forms.Panel();
            this.Remark = new System.Windows.Forms.Label();
            this.ForceInsertChar = new System.Windows.Forms.CheckBox();
            this.InsertColumn2 = new System.Windows.Forms.ComboBox();
            this.InsertColumn3 = new System.Windows.Forms.ComboBox();
            this.chkDoWordWrap = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.cmbTypeConcatenate = new ComboBoxEx.OwnerDrawComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbFontSizeCalculation = new ComboBoxEx.OwnerDrawComboBox();
            this.cmbVerticalAlign = new ComboBoxEx.OwnerDrawComboBox();
            this.cmbHorizontalAlign = new ComboBoxEx.OwnerDrawComboBox();
            this.pnlFontSize = new System.Windows.Forms.Panel();
            this.FontSize = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.PreviewTopData = new System.Windows.Forms.RadioButton();
            this.PreviewLongestData = new System.Windows.Forms.RadioButton();
            this.ErrorMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.Sample)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RectHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectLeft)).BeginInit();
            this.PreviewGroupBox.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlFontSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(454, 596);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(84, 21);
            this.btOk.TabIndex = 10;
            this.btOk.Text = "OK(&O)";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(544, 596);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(84, 21);
            this.btCancel.TabIndex = 11;
            this.btCancel.Text = "キャンセル(&C)";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // Sample
            // 
            this.Sample.AllowUserToAddRows = false;
            this.Sample.AllowUserToDeleteRows = false;
            this.Sample.AllowUserToResizeRows = false;
            this.Sample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Sample.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Sample.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Sample.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Sample.DefaultCellStyle = dataGridViewCellStyle2;
            this.Sample.Location = new System.Drawing.Point(12, 12);
            this.Sample.MultiSelect = false;
            this.Sample.Name = "Sample";
            this.Sample.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Sample.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Sample.RowHeadersVisible = false;
            this.Sample.RowTemplate.Height = 21;
            this.Sample.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullColumnSelect;
            this.Sample.Size = new System.Drawing.Size(616, 118);
            this.Sample.TabIndex = 0;
            // 
            // ChangeAtesakiList
            // 
            this.ChangeAtesakiList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChangeAtesakiList.Location = new System.Drawing.Point(514, 136);
            this.ChangeAtesakiList.Name = "ChangeAtesakiList";
            this.ChangeAtesakiList.Size = new System.Drawing.Size(110, 23);
            this.ChangeAtesakiList.TabIndex = 2;
            this.ChangeAtesakiList.Text = "宛先リスト変更(&L)";
            this.ChangeAtesakiList.UseVisualStyleBackColor = true;
            this.ChangeAtesakiList.Visible = false;
            this.ChangeAtesakiList.Click += new System.EventHandler(this.ChangeAtesakiList_Click);
            // 
            // PreInsertString
            // 
            this.PreInsertString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PreInsertString.Location = new System.Drawing.Point(3, 3);
            this.PreInsertString.Multiline = true;
            this.PreInsertString.Name = "PreInsertString";
            this.PreInsertString.Size = new System.Drawing.Size(145, 19);
            this.PreInsertString.TabIndex = 0;
            this.PreInsertString.TextChanged += new System.EventHandler(this.PreInsertString_TextChanged);
            // 
            // PostInsertString
            // 
            this.PostInsertString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PostInsertString.Enabled = false;
            this.PostInsertString.Location = new System.Drawing.Point(454, 3);
            this.PostInsertString.Multiline = true;
            this.PostInsertString.Name = "PostInsertString";
            this.PostInsertString.Size = new System.Drawing.Size(145, 19);
            this.PostInsertString.TabIndex = 4;
            this.PostInsertString.TextChanged += new System.EventHandler(this.PostInsertString_TextChanged);
            // 
            // InsertColumn
            // 
            this.InsertColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.InsertColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsertColumn.FormattingEnabled = true;
            this.InsertColumn.Items.AddRange(new object[] {
            "なし",
            "項目1",
            "項目2",
            "項目3",
            "項目4",
            "項目5"});
            this.InsertColumn.Location = new System.Drawing.Point(154, 3);
            this.InsertColumn.Name = "InsertColumn";
            this.InsertColumn.Size = new System.Drawing.Size(94, 20);
            this.InsertColumn.TabIndex = 1;
            this.InsertColumn.SelectedIndexChanged += new System.EventHandler(this.InsertColumn_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 26);
            this.label2.TabIndex = 0;
            this.label2.Text = "フォント";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TextFont
            // 
            this.TextFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TextFont.FormattingEnabled = true;
            this.TextFont.Items.AddRange(new object[] {
            "ＭＳ 明朝",
            "ＭＳ ゴシック"});
            this.TextFont.Location = new System.Drawing.Point(125, 3);
            this.TextFont.Name = "TextFont";
            this.TextFont.Size = new System.Drawing.Size(126, 20);
            this.TextFont.TabIndex = 1;
            this.TextFont.SelectedIndexChanged += new System.EventHandler(this.TextFont_SelectedIndexChanged);
            // 
            // MaxLength
            // 
            this.MaxLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MaxLength.Location = new System.Drawing.Point(361, 51);
            this.MaxLength.Name = "MaxLength";
            this.MaxLength.Size = new System.Drawing.Size(245, 15);
            this.MaxLength.TabIndex = 2;
            this.MaxLength.Text = "（最長 xx文字）";
            this.MaxLength.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.flowLayoutPanel1);
            this.groupBox2.Controls.Add(this.flowLayoutPanel5);
            this.groupBox2.Controls.Add(this.flowLayoutPanel4);
            this.groupBox2.Controls.Add(this.RectHeight);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.RectTop);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.RectWidth);
            this.groupBox2.Controls.Add(this.RectLeft);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(395, 286);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(233, 163);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "差し込み枠の位置／サイズ （ピクセル単位）";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.NumFrames);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(143, 134);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(83, 15);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // NumFrames
            // 
            this.NumFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.NumFrames.AutoSize = true;
            this.NumFrames.Location = new System.Drawing.Point(3, 0);
            this.NumFrames.Name = "NumFrames";
            this.NumFrames.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.NumFrames.Size = new System.Drawing.Size(77, 15);
            this.NumFrames.TabIndex = 0;
            this.NumFrames.Text = "複合枠（1×2）";
            this.NumFrames.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel5.Controls.Add(this.BytesLines);
            this.flowLayoutPanel5.Location = new System.Drawing.Point(141, 108);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(85, 15);
            this.flowLayoutPanel5.TabIndex = 9;
            // 
            // BytesLines
            // 
            this.BytesLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BytesLines.AutoSize = true;
            this.BytesLines.Location = new System.Drawing.Point(3, 0);
            this.BytesLines.Name = "BytesLines";
            this.BytesLines.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.BytesLines.Size = new System.Drawing.Size(79, 15);
            this.BytesLines.TabIndex = 0;
            this.BytesLines.Text = "40文字 × 2行";
            this.BytesLines.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel4.Controls.Add(this.SquareSize);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(136, 82);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(89, 15);
            this.flowLayoutPanel4.TabIndex = 8;
            // 
            // SquareSize
            // 
            this.SquareSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SquareSize.AutoSize = true;
            this.SquareSize.Location = new System.Drawing.Point(3, 0);
            this.SquareSize.Name = "SquareSize";
            this.SquareSize.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.SquareSize.Size = new System.Drawing.Size(83, 15);
            this.SquareSize.TabIndex = 0;
            this.SquareSize.Text = "3.7cm × 1.2cm";
            this.SquareSize.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RectHeight
            // 
            this.RectHeight.Location = new System.Drawing.Point(151, 52);
            this.RectHeight.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.RectHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.RectHeight.Name = "RectHeight";
            this.RectHeight.Size = new System.Drawing.Size(47, 19);
            this.RectHeight.TabIndex = 7;
            this.RectHeight.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.RectHeight.ValueChanged += new System.EventHandler(this.RectHeight_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(111, 54);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(25, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "高さ";
            // 
            // RectTop
            // 
            this.RectTop.Location = new System.Drawing.Point(151, 23);
            this.RectTop.Maximum = new decimal(new int[] {
            2514,
            0,
            0,
            0});
            this.RectTop.Name = "RectTop";
            this.RectTop.Size = new System.Drawing.Size(47, 19);
            this.RectTop.TabIndex = 3;
            this.RectTop.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.RectTop.ValueChanged += new System.EventHandler(this.RectTop_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(111, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 12);
            this.label7.TabIndex = 2;
            this.label7.Text = "上から";
            // 
            // RectWidth
            // 
            this.RectWidth.Location = new System.Drawing.Point(46, 52);
            this.RectWidth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.RectWidth.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.RectWidth.Name = "RectWidth";
            this.RectWidth.Size = new System.Drawing.Size(47, 19);
            this.RectWidth.TabIndex = 5;
            this.RectWidth.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.RectWidth.ValueChanged += new System.EventHandler(this.RectWidth_ValueChanged);
            // 
            // RectLeft
            // 
            this.RectLeft.Location = new System.Drawing.Point(46, 23);
            this.RectLeft.Maximum = new decimal(new int[] {
            1694,
            0,
            0,
            0});
            this.RectLeft.Minimum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.RectLeft.Name = "RectLeft";
            this.RectLeft.Size = new System.Drawing.Size(47, 19);
            this.RectLeft.TabIndex = 1;
            this.RectLeft.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.RectLeft.ValueChanged += new System.EventHandler(this.RectLeft_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 54);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "幅";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "左から";
            // 
            // PreviewGroupBox
            // 
            this.PreviewGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.PreviewGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.PreviewGroupBox.Controls.Add(this.Preview);
            this.PreviewGroupBox.Location = new System.Drawing.Point(12, 455);
            this.PreviewGroupBox.MinimumSize = new System.Drawing.Size(0, 30);
            this.PreviewGroupBox.Name = "PreviewGroupBox";
            this.PreviewGroupBox.Padding = new System.Windows.Forms.Padding(6);
            this.PreviewGroupBox.Size = new System.Drawing.Size(616, 126);
            this.PreviewGroupBox.TabIndex = 6;
            this.PreviewGroupBox.TabStop = false;
            this.PreviewGroupBox.Text = "プレビュー";
            // 
            // Preview
            // 
            this.Preview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Preview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Preview.Location = new System.Drawing.Point(9, 19);
            this.Preview.MinimumSize = new System.Drawing.Size(2, 2);
            this.Preview.Name = "Preview";
            this.Preview.Size = new System.Drawing.Size(598, 98);
            this.Preview.TabIndex = 0;
            // 
            // Remark
            // 
            this.Remark.AutoSize = true;
            this.Remark.Location = new System.Drawing.Point(12, 133);
            this.Remark.Name = "Remark";
            this.Remark.Size = new System.Drawing.Size(205, 12);
            this.Remark.TabIndex = 1;
            this.Remark.Text = "（）内は各項目の最長文字数（半角換算）";
            // 
            // ForceInsertChar
            // 
            this.ForceInsertChar.AutoSize = true;
            this.ForceInsertChar.Enabled = false;
            this.ForceInsertChar.Location = new System.Drawing.Point(260, 75);
            this.ForceInsertChar.Name = "ForceInsertChar";
            this.ForceInsertChar.Size = new System.Drawing.Size(152, 16);
            this.ForceInsertChar.TabIndex = 6;
            this.ForceInsertChar.Text = "常に後ろの文字を差し込む";
            this.ForceInsertChar.UseVisualStyleBackColor = true;
            this.ForceInsertChar.CheckedChanged += new System.EventHandler(this.ForceInsertChar_CheckedChanged);
            // 
            // InsertColumn2
            // 
            this.InsertColumn2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.InsertColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsertColumn2.Enabled = false;
            this.InsertColumn2.FormattingEnabled = true;
            this.InsertColumn2.Items.AddRange(new object[] {
            "なし",
            "項目1",
            "項目2",
            "項目3",
            "項目4",
            "項目5"});
            this.InsertColumn2.Location = new System.Drawing.Point(254, 3);
            this.InsertColumn2.Name = "InsertColumn2";
            this.InsertColumn2.Size = new System.Drawing.Size(94, 20);
            this.InsertColumn2.TabIndex = 2;
            this.InsertColumn2.SelectedIndexChanged += new System.EventHandler(this.InsertColumn2_SelectedIndexChanged);
            // 
            // InsertColumn3
            // 
            this.InsertColumn3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.InsertColumn3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InsertColumn3.Enabled = false;
            this.InsertColumn3.FormattingEnabled = true;
            this.InsertColumn3.Items.AddRange(new object[] {
            "なし",
            "項目1",
            "項目2",
            "項目3",
            "項目4",
            "項目5"});
            this.InsertColumn3.Location = new System.Drawing.Point(354, 3);
            this.InsertColumn3.Name = "InsertColumn3";
            this.InsertColumn3.Size = new System.Drawing.Size(94, 20);
            this.InsertColumn3.TabIndex = 3;
            this.InsertColumn3.SelectedIndexChanged += new System.EventHandler(this.InsertColumn3_SelectedIndexChanged);
            // 
            // chkDoWordWrap
            // 
            this.chkDoWordWrap.AutoSize = true;
            this.chkDoWordWrap.Location = new System.Drawing.Point(9, 50);
            this.chkDoWordWrap.Name = "chkDoWordWrap";
            this.chkDoWordWrap.Size = new System.Drawing.Size(111, 16);
            this.chkDoWordWrap.TabIndex = 1;
            this.chkDoWordWrap.Text = "自動的に折り返す";
            this.chkDoWordWrap.UseVisualStyleBackColor = true;
            this.chkDoWordWrap.Visible = false;
            this.chkDoWordWrap.CheckedChanged += new System.EventHandler(this.chkDoWordWrap_CheckedChanged);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 5;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.PostInsertString, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.InsertColumn3, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.InsertColumn2, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.InsertColumn, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.PreInsertString, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(602, 26);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "項目のつなげ方";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox6.Controls.Add(this.MaxLength);
            this.groupBox6.Controls.Add(this.flowLayoutPanel3);
            this.groupBox6.Controls.Add(this.chkDoWordWrap);
            this.groupBox6.Controls.Add(this.tableLayoutPanel4);
            this.groupBox6.Controls.Add(this.cmbTypeConcatenate);
            this.groupBox6.Controls.Add(this.label9);
            this.groupBox6.Controls.Add(this.ForceInsertChar);
            this.groupBox6.Location = new System.Drawing.Point(12, 169);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(616, 111);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "差し込む内容";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(521, 51);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(0, 0);
            this.flowLayoutPanel3.TabIndex = 3;
            // 
            // cmbTypeConcatenate
            // 
            this.cmbTypeConcatenate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbTypeConcatenate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTypeConcatenate.DropDownWidth = 152;
            this.cmbTypeConcatenate.FormattingEnabled = true;
            this.cmbTypeConcatenate.ImageItems = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("cmbTypeConcatenate.ImageItems")));
            this.cmbTypeConcatenate.IntegralHeight = false;
            this.cmbTypeConcatenate.Location = new System.Drawing.Point(93, 73);
            this.cmbTypeConcatenate.Name = "cmbTypeConcatenate";
            this.cmbTypeConcatenate.Size = new System.Drawing.Size(161, 20);
            this.cmbTypeConcatenate.TabIndex = 5;
            this.cmbTypeConcatenate.SelectedIndexChanged += new System.EventHandler(this.cmbTypeConcatenate_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 26);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(116, 26);
            this.label10.TabIndex = 2;
            this.label10.Text = "文字サイズの調整方法";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 26);
            this.label3.TabIndex = 5;
            this.label3.Text = "文字の配置";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 108);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 26);
            this.label11.TabIndex = 7;
            this.label11.Text = "行の配置";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.tableLayoutPanel1);
            this.groupBox3.Location = new System.Drawing.Point(12, 286);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(362, 163);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "フォント／文字サイズ／文字・行の配置方法";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.cmbFontSizeCalculation, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.TextFont, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbVerticalAlign, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.cmbHorizontalAlign, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlFontSize, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(354, 134);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cmbFontSizeCalculation
            // 
            this.cmbFontSizeCalculation.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbFontSizeCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSizeCalculation.DropDownWidth = 186;
            this.cmbFontSizeCalculation.FormattingEnabled = true;
            this.cmbFontSizeCalculation.ImageItems = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("cmbFontSizeCalculation.ImageItems")));
            this.cmbFontSizeCalculation.IntegralHeight = false;
            this.cmbFontSizeCalculation.Location = new System.Drawing.Point(125, 29);
            this.cmbFontSizeCalculation.Name = "cmbFontSizeCalculation";
            this.cmbFontSizeCalculation.Size = new System.Drawing.Size(226, 20);
            this.cmbFontSizeCalculation.TabIndex = 3;
            this.cmbFontSizeCalculation.SelectedIndexChanged += new System.EventHandler(this.cmbFontSizeCalculation_SelectedIndexChanged);
            // 
            // cmbVerticalAlign
            // 
            this.cmbVerticalAlign.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbVerticalAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVerticalAlign.DropDownWidth = 186;
            this.cmbVerticalAlign.FormattingEnabled = true;
            this.cmbVerticalAlign.ImageItems = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("cmbVerticalAlign.ImageItems")));
            this.cmbVerticalAlign.IntegralHeight = false;
            this.cmbVerticalAlign.Location = new System.Drawing.Point(125, 111);
            this.cmbVerticalAlign.Name = "cmbVerticalAlign";
            this.cmbVerticalAlign.Size = new System.Drawing.Size(226, 20);
            this.cmbVerticalAlign.TabIndex = 8;
            this.cmbVerticalAlign.SelectedIndexChanged += new System.EventHandler(this.cmbVerticalAlign_SelectedIndexChanged);
            // 
            // cmbHorizontalAlign
            // 
            this.cmbHorizontalAlign.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbHorizontalAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHorizontalAlign.DropDownWidth = 186;
            this.cmbHorizontalAlign.FormattingEnabled = true;
            this.cmbHorizontalAlign.ImageItems = ((System.Collections.Generic.List<System.Drawing.Image>)(resources.GetObject("cmbHorizontalAlign.ImageItems")));
            this.cmbHorizontalAlign.IntegralHeight = false;
            this.cmbHorizontalAlign.Location = new System.Drawing.Point(125, 85);
            this.cmbHorizontalAlign.Name = "cmbHorizontalAlign";
            this.cmbHorizontalAlign.Size = new System.Drawing.Size(226, 20);
            this.cmbHorizontalAlign.TabIndex = 6;
            this.cmbHorizontalAlign.SelectedIndexChanged += new System.EventHandler(this.cmbHorizontalAlign_SelectedIndexChanged);
            // 
            // pnlFontSize
            // 
            this.pnlFontSize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlFontSize.Controls.Add(this.FontSize);
            this.pnlFontSize.Controls.Add(this.label1);
            this.pnlFontSize.Location = new System.Drawing.Point(125, 55);
            this.pnlFontSize.Name = "pnlFontSize";
            this.pnlFontSize.Size = new System.Drawing.Size(226, 24);
            this.pnlFontSize.TabIndex = 4;
            this.pnlFontSize.Visible = false;
            // 
            // FontSize
            // 
            this.FontSize.DecimalPlaces = 2;
            this.FontSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.FontSize.Location = new System.Drawing.Point(3, 4);
            this.FontSize.Maximum = new decimal(new int[] {
            5953,
            0,
            0,
            65536});
            this.FontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.FontSize.Name = "FontSize";
            this.FontSize.Size = new System.Drawing.Size(57, 19);
            this.FontSize.TabIndex = 0;
            this.FontSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.FontSize.Value = new decimal(new int[] {
            110,
            0,
            0,
            65536});
            this.FontSize.ValueChanged += new System.EventHandler(this.FontSize_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "ポイント";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PreviewTopData
            // 
            this.PreviewTopData.AutoSize = true;
            this.PreviewTopData.Checked = true;
            this.PreviewTopData.Location = new System.Drawing.Point(74, 452);
            this.PreviewTopData.Name = "PreviewTopData";
            this.PreviewTopData.Size = new System.Drawing.Size(85, 16);
            this.PreviewTopData.TabIndex = 7;
            this.PreviewTopData.TabStop = true;
            this.PreviewTopData.Text = "先頭のデータ";
            this.PreviewTopData.UseVisualStyleBackColor = true;
            // 
            // PreviewLongestData
            // 
            this.PreviewLongestData.AutoSize = true;
            this.PreviewLongestData.Location = new System.Drawing.Point(165, 452);
            this.PreviewLongestData.Name = "PreviewLongestData";
            this.PreviewLongestData.Size = new System.Drawing.Size(75, 16);
            this.PreviewLongestData.TabIndex = 8;
            this.PreviewLongestData.Text = "最長データ";
            this.PreviewLongestData.UseVisualStyleBackColor = true;
            this.PreviewLongestData.CheckedChanged += new System.EventHandler(this.PreviewLongestData_CheckedChanged);
            // 
            // ErrorMessage
            // 
            this.ErrorMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ErrorMessage.AutoSize = true;
            this.ErrorMessage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ErrorMessage.ForeColor = System.Drawing.Color.Red;
            this.ErrorMessage.Location = new System.Drawing.Point(18, 596);
            this.ErrorMessage.Name = "ErrorMessage";
            this.ErrorMessage.Size = new System.Drawing.Size(433, 16);
            this.ErrorMessage.TabIndex = 9;
            this.ErrorMessage.Text = "文字がはみ出ます。枠を広げるか文字サイズを小さくしてください";
            this.ErrorMessage.Visible = false;
            // 
            // FrmRectangleEditor
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(640, 629);
            this.Controls.Add(this.ErrorMessage);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.PreviewTopData);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.PreviewLongestData);
            this.Controls.Add(this.PreviewGroupBox);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.Remark);
            this.Controls.Add(this.ChangeAtesakiList);
            this.Controls.Add(this.Sample);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(656, 667);
            this.Name = "FrmRectangleEditor";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "差し込み枠の設定";
            this.Load += new System.EventHandler(this.FrmRectangleEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Sample)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RectHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RectLeft)).EndInit();
            this.PreviewGroupBox.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlFontSize.ResumeLayout(false);
            this.pnlFontSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.DataGridView Sample;
        private System.Windows.Forms.Button ChangeAtesakiList;
        private System.Windows.Forms.TextBox PreInsertString;
        private System.Windows.Forms.TextBox PostInsertString;
        private System.Windows.Forms.ComboBox InsertColumn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox TextFont;
        private System.Windows.Forms.Label MaxLength;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown RectHeight;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown RectTop;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown RectWidth;
        private System.Windows.Forms.NumericUpDown RectLeft;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox PreviewGroupBox;
        private System.Windows.Forms.Label Remark;
        private System.Windows.Forms.RadioButton PreviewTopData;
        private System.Windows.Forms.RadioButton PreviewLongestData;
        private System.Windows.Forms.CheckBox ForceInsertChar;
        private System.Windows.Forms.ComboBox InsertColumn2;
        private System.Windows.Forms.ComboBox InsertColumn3;
        private System.Windows.Forms.Panel Preview;
        private System.Windows.Forms.CheckBox chkDoWordWrap;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private ComboBoxEx.OwnerDrawComboBox cmbTypeConcatenate;
        private System.Windows.Forms.Label label9;
        private ComboBoxEx.OwnerDrawComboBox cmbFontSizeCalculation;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label3;
        private ComboBoxEx.OwnerDrawComboBox cmbHorizontalAlign;
        private System.Windows.Forms.Label label11;
        private ComboBoxEx.OwnerDrawComboBox cmbVerticalAlign;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label BytesLines;
        private System.Windows.Forms.Label SquareSize;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlFontSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown FontSize;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label NumFrames;
        private System.Windows.Forms.Label ErrorMessage;
    }
}
