/*
 * Shows a message box owned by a temporary topmost form sized 1 by 1, so the dialog opens in front
 * of other windows. The shorter overloads fill in an empty title, an OK button and no icon, then
 * all forward to the four-argument version.
 */
using System.Windows.Forms;

namespace PrinterSetup
{
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, System.Windows.Forms.MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, System.Windows.Forms.MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title, System.Windows.Forms.MessageBoxButtons buttons)
        {
            return Show(message, title, buttons, System.Windows.Forms.MessageBoxIcon.None);
        }

        public static DialogResult Show(string message, string title, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
        {
            // The owner form must be shown and made TopMost before MessageBox.Show, which blocks
            // until the user closes the dialog.
            Form topmostForm = new Form();
            topmostForm.Size = new System.Drawing.Size(1, 1);
            topmostForm.StartPosition = FormStartPosition.Manual;
            System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
            topmostForm.Location = new System.Drawing.Point(rect.Bottom + 10, rect.Right + 10);
            topmostForm.Show();
            topmostForm.Focus();
            topmostForm.BringToFront();
            topmostForm.TopMost = true;

            DialogResult result = MessageBox.Show(topmostForm, message, title, buttons, icon);

            // The form is disposed once the dialog returns, so the owner window does not outlive
            // the call.
            topmostForm.Dispose();

            return result;
        }
    }
}
