namespace alleTia
{
    partial class MailSettingsForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.grpCustomer = new System.Windows.Forms.GroupBox();
            this.grpMail = new System.Windows.Forms.GroupBox();
            this.grpLarge = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbFaxNumber = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSenderName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbMailAddress = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbSmtpAddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudSmtpPort = new System.Windows.Forms.NumericUpDown();
            this.chkSmtpAuth = new System.Windows.Forms.CheckBox();
            this.chkCram = new System.Windows.Forms.CheckBox();
            this.chkLogin = new System.Windows.Forms.CheckBox();
            this.chkPlain = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbAuthId = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbAuthPassword = new System.Windows.Forms.TextBox();
            this.chkUseSmime = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbCertiFax = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbCertUser = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.nudSplitNum = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.nudMailSizeThreshold = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpCustomer.SuspendLayout();
            this.grpMail.SuspendLayout();
            this.grpLarge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmtpPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSizeThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCustomer
            // 
            this.grpCustomer.Controls.Add(this.tbFaxNumber);
            this.grpCustomer.Controls.Add(this.label3);
            this.grpCustomer.Controls.Add(this.tbPassword);
            this.grpCustomer.Controls.Add(this.label2);
            this.grpCustomer.Controls.Add(this.tbUser);
            this.grpCustomer.Controls.Add(this.label1);
            this.grpCustomer.Location = new System.Drawing.Point(12, 12);
            this.grpCustomer.Name = "grpCustomer";
            this.grpCustomer.Size = new System.Drawing.Size(436, 102);
            this.grpCustomer.TabIndex = 0;
            this.grpCustomer.TabStop = false;
            this.grpCustomer.Text = "お客様番号";
            // 
            // grpMail
            // 
            this.grpMail.Controls.Add(this.tbCertUser);
            this.grpMail.Controls.Add(this.label11);
            this.grpMail.Controls.Add(this.tbCertiFax);
            this.grpMail.Controls.Add(this.label10);
            this.grpMail.Controls.Add(this.chkUseSmime);
            this.grpMail.Controls.Add(this.tbAuthPassword);
            this.grpMail.Controls.Add(this.label9);
            this.grpMail.Controls.Add(this.tbAuthId);
            this.grpMail.Controls.Add(this.label8);
            this.grpMail.Controls.Add(this.chkPlain);
            this.grpMail.Controls.Add(this.chkLogin);
            this.grpMail.Controls.Add(this.chkCram);
            this.grpMail.Controls.Add(this.chkSmtpAuth);
            this.grpMail.Controls.Add(this.nudSmtpPort);
            this.grpMail.Controls.Add(this.label7);
            this.grpMail.Controls.Add(this.tbSmtpAddress);
            this.grpMail.Controls.Add(this.label6);
            this.grpMail.Controls.Add(this.tbMailAddress);
            this.grpMail.Controls.Add(this.label5);
            this.grpMail.Controls.Add(this.tbSenderName);
            this.grpMail.Controls.Add(this.label4);
            this.grpMail.Location = new System.Drawing.Point(12, 120);
            this.grpMail.Name = "grpMail";
            this.grpMail.Size = new System.Drawing.Size(436, 282);
            this.grpMail.TabIndex = 1;
            this.grpMail.TabStop = false;
            this.grpMail.Text = "メールの設定";
            // 
            // grpLarge
            // 
            this.grpLarge.Controls.Add(this.nudMailSizeThreshold);
            this.grpLarge.Controls.Add(this.label14);
            this.grpLarge.Controls.Add(this.nudInterval);
            this.grpLarge.Controls.Add(this.label13);
            this.grpLarge.Controls.Add(this.nudSplitNum);
            this.grpLarge.Controls.Add(this.label12);
            this.grpLarge.Location = new System.Drawing.Point(12, 408);
            this.grpLarge.Name = "grpLarge";
            this.grpLarge.Size = new System.Drawing.Size(436, 102);
            this.grpLarge.TabIndex = 2;
            this.grpLarge.TabStop = false;
            this.grpLarge.Text = "宛先が大量の時";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 24);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "お客様番号";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(190, 21);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(230, 19);
            this.tbUser.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 49);
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.Text = "パスワード";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(190, 46);
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(230, 19);
            this.tbPassword.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 74);
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "テスト送信先ファックス番号";
            // 
            // tbFaxNumber
            // 
            this.tbFaxNumber.Location = new System.Drawing.Point(190, 71);
            this.tbFaxNumber.Name = "tbFaxNumber";
            this.tbFaxNumber.Size = new System.Drawing.Size(230, 19);
            this.tbFaxNumber.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 24);
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            this.label4.Text = "送信者の名前（半角英数字）";
            // 
            // tbSenderName
            // 
            this.tbSenderName.Location = new System.Drawing.Point(190, 21);
            this.tbSenderName.Name = "tbSenderName";
            this.tbSenderName.Size = new System.Drawing.Size(230, 19);
            this.tbSenderName.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 49);
            this.label5.Name = "label5";
            this.label5.TabIndex = 9;
            this.label5.Text = "送信者のメールアドレス";
            // 
            // tbMailAddress
            // 
            this.tbMailAddress.Location = new System.Drawing.Point(190, 46);
            this.tbMailAddress.Name = "tbMailAddress";
            this.tbMailAddress.Size = new System.Drawing.Size(230, 19);
            this.tbMailAddress.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 74);
            this.label6.Name = "label6";
            this.label6.TabIndex = 11;
            this.label6.Text = "SMTPサーバー";
            // 
            // tbSmtpAddress
            // 
            this.tbSmtpAddress.Location = new System.Drawing.Point(190, 71);
            this.tbSmtpAddress.Name = "tbSmtpAddress";
            this.tbSmtpAddress.Size = new System.Drawing.Size(230, 19);
            this.tbSmtpAddress.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 99);
            this.label7.Name = "label7";
            this.label7.TabIndex = 13;
            this.label7.Text = "ポート番号";
            // 
            // nudSmtpPort
            // 
            this.nudSmtpPort.Location = new System.Drawing.Point(190, 96);
            this.nudSmtpPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudSmtpPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSmtpPort.Name = "nudSmtpPort";
            this.nudSmtpPort.Size = new System.Drawing.Size(90, 19);
            this.nudSmtpPort.TabIndex = 14;
            // 
            // chkSmtpAuth
            // 
            this.chkSmtpAuth.AutoSize = true;
            this.chkSmtpAuth.Location = new System.Drawing.Point(15, 125);
            this.chkSmtpAuth.Name = "chkSmtpAuth";
            this.chkSmtpAuth.TabIndex = 15;
            this.chkSmtpAuth.Text = "SMTP認証を使う";
            this.chkSmtpAuth.UseVisualStyleBackColor = true;
            this.chkSmtpAuth.CheckedChanged += new System.EventHandler(this.chkSmtpAuth_CheckedChanged);
            // 
            // chkCram
            // 
            this.chkCram.AutoSize = true;
            this.chkCram.Location = new System.Drawing.Point(190, 125);
            this.chkCram.Name = "chkCram";
            this.chkCram.TabIndex = 16;
            this.chkCram.Text = "CRAM-MD5";
            this.chkCram.UseVisualStyleBackColor = true;
            // 
            // chkLogin
            // 
            this.chkLogin.AutoSize = true;
            this.chkLogin.Location = new System.Drawing.Point(275, 125);
            this.chkLogin.Name = "chkLogin";
            this.chkLogin.TabIndex = 17;
            this.chkLogin.Text = "LOGIN";
            this.chkLogin.UseVisualStyleBackColor = true;
            // 
            // chkPlain
            // 
            this.chkPlain.AutoSize = true;
            this.chkPlain.Location = new System.Drawing.Point(345, 125);
            this.chkPlain.Name = "chkPlain";
            this.chkPlain.TabIndex = 18;
            this.chkPlain.Text = "PLAIN";
            this.chkPlain.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(31, 151);
            this.label8.Name = "label8";
            this.label8.TabIndex = 19;
            this.label8.Text = "認証ID";
            // 
            // tbAuthId
            // 
            this.tbAuthId.Location = new System.Drawing.Point(190, 148);
            this.tbAuthId.Name = "tbAuthId";
            this.tbAuthId.Size = new System.Drawing.Size(230, 19);
            this.tbAuthId.TabIndex = 20;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(31, 176);
            this.label9.Name = "label9";
            this.label9.TabIndex = 21;
            this.label9.Text = "認証パスワード";
            // 
            // tbAuthPassword
            // 
            this.tbAuthPassword.Location = new System.Drawing.Point(190, 173);
            this.tbAuthPassword.PasswordChar = '*';
            this.tbAuthPassword.Name = "tbAuthPassword";
            this.tbAuthPassword.Size = new System.Drawing.Size(230, 19);
            this.tbAuthPassword.TabIndex = 22;
            // 
            // chkUseSmime
            // 
            this.chkUseSmime.AutoSize = true;
            this.chkUseSmime.Location = new System.Drawing.Point(15, 202);
            this.chkUseSmime.Name = "chkUseSmime";
            this.chkUseSmime.TabIndex = 23;
            this.chkUseSmime.Text = "S/MIMEを使う";
            this.chkUseSmime.UseVisualStyleBackColor = true;
            this.chkUseSmime.CheckedChanged += new System.EventHandler(this.chkUseSmime_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(31, 228);
            this.label10.Name = "label10";
            this.label10.TabIndex = 24;
            this.label10.Text = "送信先の証明書";
            // 
            // tbCertiFax
            // 
            this.tbCertiFax.Location = new System.Drawing.Point(190, 225);
            this.tbCertiFax.Name = "tbCertiFax";
            this.tbCertiFax.Size = new System.Drawing.Size(230, 19);
            this.tbCertiFax.TabIndex = 25;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(31, 253);
            this.label11.Name = "label11";
            this.label11.TabIndex = 26;
            this.label11.Text = "送信者の証明書";
            // 
            // tbCertUser
            // 
            this.tbCertUser.Location = new System.Drawing.Point(190, 250);
            this.tbCertUser.Name = "tbCertUser";
            this.tbCertUser.Size = new System.Drawing.Size(230, 19);
            this.tbCertUser.TabIndex = 27;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 24);
            this.label12.Name = "label12";
            this.label12.TabIndex = 28;
            this.label12.Text = "1回に送信する件数";
            // 
            // nudSplitNum
            // 
            this.nudSplitNum.Location = new System.Drawing.Point(190, 21);
            this.nudSplitNum.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudSplitNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSplitNum.Name = "nudSplitNum";
            this.nudSplitNum.Size = new System.Drawing.Size(90, 19);
            this.nudSplitNum.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 49);
            this.label13.Name = "label13";
            this.label13.TabIndex = 30;
            this.label13.Text = "送信の間隔（秒）";
            // 
            // nudInterval
            // 
            this.nudInterval.Location = new System.Drawing.Point(190, 46);
            this.nudInterval.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nudInterval.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Size = new System.Drawing.Size(90, 19);
            this.nudInterval.TabIndex = 31;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(15, 74);
            this.label14.Name = "label14";
            this.label14.TabIndex = 32;
            this.label14.Text = "警告する宛先のサイズ（KB）";
            // 
            // nudMailSizeThreshold
            // 
            this.nudMailSizeThreshold.Location = new System.Drawing.Point(190, 71);
            this.nudMailSizeThreshold.Maximum = new decimal(new int[] {
            1048576,
            0,
            0,
            0});
            this.nudMailSizeThreshold.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMailSizeThreshold.Name = "nudMailSizeThreshold";
            this.nudMailSizeThreshold.Size = new System.Drawing.Size(90, 19);
            this.nudMailSizeThreshold.TabIndex = 33;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(292, 518);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(373, 518);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MailSettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 553);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpLarge);
            this.Controls.Add(this.grpMail);
            this.Controls.Add(this.grpCustomer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "お客様情報";
            this.Load += new System.EventHandler(this.MailSettingsForm_Load);
            this.grpCustomer.ResumeLayout(false);
            this.grpCustomer.PerformLayout();
            this.grpMail.ResumeLayout(false);
            this.grpMail.PerformLayout();
            this.grpLarge.ResumeLayout(false);
            this.grpLarge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSmtpPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMailSizeThreshold)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox grpCustomer;
        private System.Windows.Forms.GroupBox grpMail;
        private System.Windows.Forms.GroupBox grpLarge;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbFaxNumber;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSenderName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbMailAddress;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbSmtpAddress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudSmtpPort;
        private System.Windows.Forms.CheckBox chkSmtpAuth;
        private System.Windows.Forms.CheckBox chkCram;
        private System.Windows.Forms.CheckBox chkLogin;
        private System.Windows.Forms.CheckBox chkPlain;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbAuthId;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbAuthPassword;
        private System.Windows.Forms.CheckBox chkUseSmime;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbCertiFax;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbCertUser;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nudSplitNum;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown nudMailSizeThreshold;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
