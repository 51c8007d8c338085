/*
 * Loads the account, sender, SMTP, S/MIME and bulk-sending options from
 * Properties.Settings.Default into the dialog's controls. When the user presses OK, it checks the
 * sender name, writes every control back and saves. SetEnabled greys out the authentication fields
 * and the certificate fields unless their check box is ticked. Saving goes through the settings
 * class, which swaps the secret values for encrypted text while writing. For that reason
 * RestoreEncryptedSettings must run after Save whether or not Save throws. A failed save is
 * reported, but the dialog still closes with OK.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace alleTia
{
    /// <summary>
    /// お客様情報（お客様番号・メール送信・宛先が大量の時）の設定
    /// </summary>
    public partial class MailSettingsForm : Form
    {
        public MailSettingsForm()
        {
            InitializeComponent();
        }

        private void MailSettingsForm_Load(object sender, EventArgs e)
        {
            // Default is the single shared instance, so every value assigned later on OK is
            // visible to the rest of the program at once, even if Save then fails.
            Properties.Settings settings = Properties.Settings.Default;

            this.tbUser.Text = settings.teldeZaUser;
            this.tbPassword.Text = settings.teldeZaPassword;
            this.tbFaxNumber.Text = settings.FaxNumber;

            this.tbSenderName.Text = settings.SenderName;
            this.tbMailAddress.Text = settings.MailAddress;
            this.tbSmtpAddress.Text = settings.SmtpAddress;
            // NumericUpDown.Value throws when set outside Minimum..Maximum, so the stored value is
            // clamped first. A stored value above Maximum shows as Maximum, and pressing OK then
            // writes that clamped value back.
            this.nudSmtpPort.Value = Math.Max(this.nudSmtpPort.Minimum, Math.Min(settings.SmtpPort, this.nudSmtpPort.Maximum));
            this.chkSmtpAuth.Checked = settings.SmtpAuth;
            this.chkCram.Checked = settings.Cram;
            this.chkLogin.Checked = settings.Login;
            this.chkPlain.Checked = settings.Plain;
            this.tbAuthId.Text = settings.AuthId;
            this.tbAuthPassword.Text = settings.AuthPassword;
            this.chkUseSmime.Checked = settings.UseSmime;
            this.tbCertiFax.Text = settings.CertiFax;
            this.tbCertUser.Text = settings.CertUser;

            // The same clamping applies to the split count, interval and size threshold; on OK the
            // clamped values replace the stored ones.
            this.nudSplitNum.Value = Math.Max(this.nudSplitNum.Minimum, Math.Min(settings.SplitNum, this.nudSplitNum.Maximum));
            this.nudInterval.Value = Math.Max(this.nudInterval.Minimum, Math.Min(settings.Interval, this.nudInterval.Maximum));
            this.nudMailSizeThreshold.Value = Math.Max(this.nudMailSizeThreshold.Minimum, Math.Min(settings.MailSizeThreshold, this.nudMailSizeThreshold.Maximum));

            // Called explicitly because CheckedChanged fires only when a value really changes. A
            // box loaded with its designer state would otherwise leave the dependent fields in
            // their designer state.
            this.SetEnabled();
        }

        /// <summary>
        /// Authentication fields follow chkSmtpAuth and certificate fields follow chkUseSmime.
        /// Disabled fields keep their text and are still saved on OK.
        /// </summary>
        private void SetEnabled()
        {
            this.chkCram.Enabled = this.chkSmtpAuth.Checked;
            this.chkLogin.Enabled = this.chkSmtpAuth.Checked;
            this.chkPlain.Enabled = this.chkSmtpAuth.Checked;
            this.tbAuthId.Enabled = this.chkSmtpAuth.Checked;
            this.tbAuthPassword.Enabled = this.chkSmtpAuth.Checked;
            this.tbCertiFax.Enabled = this.chkUseSmime.Checked;
            this.tbCertUser.Enabled = this.chkUseSmime.Checked;
        }

        private void chkSmtpAuth_CheckedChanged(object sender, EventArgs e)
        {
            this.SetEnabled();
        }

        private void chkUseSmime_CheckedChanged(object sender, EventArgs e)
        {
            this.SetEnabled();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // 送信者の名前は半角英数記号のみ（起動時の確認と同じ）
            if (!Regex.IsMatch(this.tbSenderName.Text, @"^[ -~]*$"))
            {
                // Reached when any character lies outside the printable ASCII range from space to
                // tilde; an empty name passes the pattern.
                MessageBox.Show(this, "「送信者の名前」は半角英数字・記号で入力してください。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.tbSenderName.Focus();
                // None keeps the dialog open, overriding whatever result the OK button itself
                // would close with.
                this.DialogResult = DialogResult.None;
                return;
            }

            Properties.Settings settings = Properties.Settings.Default;

            // Identifiers, the fax number and addresses are trimmed. Passwords, the auth ID, the
            // sender name and the certificate names are stored exactly as typed.
            settings.teldeZaUser = this.tbUser.Text.Trim();
            settings.teldeZaPassword = this.tbPassword.Text;
            settings.FaxNumber = this.tbFaxNumber.Text.Trim();

            settings.SenderName = this.tbSenderName.Text;
            settings.MailAddress = this.tbMailAddress.Text.Trim();
            settings.SmtpAddress = this.tbSmtpAddress.Text.Trim();
            // Each NumericUpDown value is a decimal, matching the decimal settings, so no
            // conversion is needed.
            settings.SmtpPort = this.nudSmtpPort.Value;
            settings.SmtpAuth = this.chkSmtpAuth.Checked;
            settings.Cram = this.chkCram.Checked;
            settings.Login = this.chkLogin.Checked;
            settings.Plain = this.chkPlain.Checked;
            settings.AuthId = this.tbAuthId.Text;
            settings.AuthPassword = this.tbAuthPassword.Text;
            settings.UseSmime = this.chkUseSmime.Checked;
            settings.CertiFax = this.tbCertiFax.Text;
            settings.CertUser = this.tbCertUser.Text;

            settings.SplitNum = this.nudSplitNum.Value;
            settings.Interval = this.nudInterval.Value;
            settings.MailSizeThreshold = this.nudMailSizeThreshold.Value;

            try
            {
                // Save raises SettingsSaving, which keeps the plain secrets in _plainValues and
                // puts encrypted text in their place for writing.
                settings.Save();
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so execution continues to the finally block
                // and the dialog still ends with OK.
                MessageBox.Show(this, "ユーザ情報の書き込みでエラーが発生しました。" + Environment.NewLine + Environment.NewLine + "エラーの詳細：" + ex.Message, "申し訳ございません", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // 保存のために暗号化した値を元に戻す
                settings.RestoreEncryptedSettings();
            }
            // Set after the finally block, so the settings object already holds plain values again
            // when the caller regains control.
            this.DialogResult = DialogResult.OK;
        }
    }
}
