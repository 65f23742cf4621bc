/*
 * Shows one MimeMessage in a window of its own: ShowMessage builds the form, titles it with the
 * message subject, passes the message to the viewer control that fills the window, and shows it.
 */
namespace Fennedor.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using MimeKit;

    /// <summary>
    /// A window of its own for one message, such as a decrypted message file.
    /// </summary>
    public class MailViewForm : XtraForm
    {
        private readonly MailViewerControl mailViewerControl;

        public MailViewForm()
        {
            mailViewerControl = new MailViewerControl { Dock = DockStyle.Fill };
            ClientSize = new Size(800, 600);
            Controls.Add(mailViewerControl);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public static void ShowMessage(MimeMessage message)
        {
            var form = new MailViewForm { Text = message.Subject };
            form.mailViewerControl.ShowMessage(message);
            // Show, not ShowDialog, so the call returns at once and the window stays open beside
            // the others.
            form.Show();
        }
    }
}
