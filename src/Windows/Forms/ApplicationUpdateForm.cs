/*
 * Shows the update offer as a modal dialog through the static ShowDialog, which disposes the form
 * when it returns. The download button runs DownloadInstaller behind an overlay, starts the saved
 * file through the shell and then closes the dialog with OK. Any failure leaves the dialog open
 * and shows the innermost error message.
 */
namespace Fennedor.Windows.Forms
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraSplashScreen;
    using Client;

    /// <summary>
    /// Offers a new version: downloads its installer through the program's HTTP settings into a
    /// temporary folder and starts it. OK tells the caller to close the program; Cancel leaves it
    /// running.
    /// </summary>
    public class ApplicationUpdateForm : XtraForm
    {
        private readonly UpdateCheckResponse _update;
        private LabelControl labelDescription;
        private PanelControl panelButtons;
        private SimpleButton btnDownload;
        private SimpleButton btnCancel;

        public ApplicationUpdateForm(UpdateCheckResponse update)
        {
            _update = update;
            InitializeComponent();
            I18n.Localize(this);
            // Set after I18n.Localize, so the formatted version text is the last value written to
            // the label.
            labelDescription.Text = I18n.GetTextFormat("I18N_UPDATE_FORM_DESCRIPTION", update.ProdcutVersion);
        }

        public static DialogResult ShowDialog(UpdateCheckResponse update, IWin32Window owner)
        {
            using (var form = new ApplicationUpdateForm(update))
            {
                return form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// The installer file, downloaded into a new temporary folder.
        /// </summary>
        private async Task<string> DownloadInstaller()
        {
            using (var client = new HttpClient(HttpMessageHandlerFactory.GetHttpClientHandler()))
            {
                var bytes = await client.GetByteArrayAsync(_update.DownloadUrl);
                // Each download gets a fresh folder named with a 32-digit hex Guid, so repeated
                // downloads don't collide.
                var folder = Path.Combine(Path.GetTempPath(), "FENNEDOR-Update-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // Path.GetFileName keeps only the last part of the given name, so the file lands
                // inside the new folder.
                var file = Path.Combine(folder, Path.GetFileName(_update.FileName));
                File.WriteAllBytes(file, bytes);
                return file;
            }
        }

        private async void BtnDownload_Click(object sender, EventArgs e)
        {
            var overlayFormHandle = SplashScreenManager.ShowOverlayForm(this);
            try
            {
                var installer = await DownloadInstaller();
                // UseShellExecute lets the shell open the file by its type instead of requiring it
                // to be started as an executable.
                Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                // Setting DialogResult closes the modal form; the overlay is closed first so it
                // doesn't outlive the dialog.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                // Walks down to the innermost exception so that the message shown names the
                // underlying cause.
                while (ex.InnerException != null)
                    ex = ex.InnerException;
                AlvarioMessageBox.ShowError(ex.Message, this);
            }
        }

        private void InitializeComponent()
        {
            labelDescription = new LabelControl();
            panelButtons = new PanelControl();
            btnDownload = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelDescription.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelDescription.Location = new Point(15, 20);
            labelDescription.Size = new Size(444, 60);

            btnDownload.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDownload.Location = new Point(164, 7);
            btnDownload.Size = new Size(205, 23);
            btnDownload.Text = "I18N_DOWNLOAD_AND_INSTALL";
            btnDownload.Click += BtnDownload_Click;

            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(384, 7);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "I18N_CANCEL";

            panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelButtons.Size = new Size(473, 38);
            panelButtons.Controls.Add(btnDownload);
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Dock = DockStyle.Bottom;

            CancelButton = btnCancel;
            ClientSize = new Size(473, 140);
            Controls.Add(labelDescription);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ApplicationUpdateForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "I18N_UPDATE_FORM_INPUT_TITLE";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
