namespace Fennedor.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    /// <summary>
    /// Asks for the passphrase of a message; the input is masked and OK stays disabled until a
    /// passphrase is typed.
    /// </summary>
    public class PassphraseInputForm : XtraForm
    {
        private LabelControl labelHelp;
        private LabelControl labelPassphrase;
        private TextEdit edtPassphrase;
        private PanelControl panelButtons;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public PassphraseInputForm()
        {
            InitializeComponent();
            I18n.Localize(this);
            btnOK.Enabled = false;
        }

        /// <summary>
        /// Returns the passphrase, or null when the prompt is cancelled.
        /// </summary>
        public static string GetPassphrase(string helpText, IWin32Window owner)
        {
            using (var form = new PassphraseInputForm())
            {
                form.labelHelp.Text = helpText;
                return form.ShowDialog(owner) == DialogResult.OK ? form.edtPassphrase.Text : null;
            }
        }

        private void EdtPassphrase_EditValueChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = edtPassphrase.Text.Length > 0;
        }

        private void InitializeComponent()
        {
            labelHelp = new LabelControl();
            labelPassphrase = new LabelControl();
            edtPassphrase = new TextEdit();
            panelButtons = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelHelp.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelHelp.Location = new Point(15, 20);
            labelHelp.Size = new Size(444, 45);

            labelPassphrase.Location = new Point(15, 85);
            labelPassphrase.Size = new Size(125, 13);
            labelPassphrase.Text = "I18N_PASSPHRASE";

            edtPassphrase.Location = new Point(152, 82);
            edtPassphrase.Size = new Size(307, 20);
            edtPassphrase.TabIndex = 0;
            edtPassphrase.Properties.UseSystemPasswordChar = true;
            edtPassphrase.EditValueChanged += EdtPassphrase_EditValueChanged;

            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(294, 7);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "I18N_OK";

            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(384, 7);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "I18N_CANCEL";

            panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelButtons.Size = new Size(473, 38);
            panelButtons.Controls.Add(btnOK);
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Dock = DockStyle.Bottom;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(473, 160);
            Controls.Add(labelHelp);
            Controls.Add(labelPassphrase);
            Controls.Add(edtPassphrase);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PassphraseInputForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "I18N_PASSPHRASE_INPUT_TITLE";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
