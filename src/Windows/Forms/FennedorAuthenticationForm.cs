/*
 * Modal sign-in prompt: the caller shows it and reads Username and Password after OK. The password
 * box's change handler keeps OK enabled only for a non-blank password.
 */
namespace Fennedor.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Client;

    /// <summary>
    /// Asks for the credentials of an account when the service wants a sign-in; OK stays disabled
    /// until a password is typed.
    /// </summary>
    public class FennedorAuthenticationForm : XtraForm
    {
        private LabelControl labelHelp;
        private LabelControl labelUsername;
        private LabelControl labelPassword;
        private TextEdit edtUsername;
        private TextEdit edtPassword;
        private PanelControl panelButtons;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public FennedorAuthenticationForm(FennedorClient client)
        {
            InitializeComponent();
            I18n.Localize(this);
            btnOK.Enabled = false;
            // The ?? guards the setter, which calls Trim on the value.
            Username = client.Username ?? "";
        }

        public string Username
        {
            // Leading and trailing spaces are dropped on read as well as on write.
            get { return edtUsername.Text.Trim(); }
            set { edtUsername.Text = value.Trim(); }
        }

        public string Password
        {
            // Trimmed, so a password of only spaces counts as empty and keeps OK disabled.
            get { return edtPassword.Text.Trim(); }
        }

        private void EdtPassword_EditValueChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = Password.Length > 0;
        }

        private void InitializeComponent()
        {
            labelHelp = new LabelControl();
            labelUsername = new LabelControl();
            labelPassword = new LabelControl();
            edtUsername = new TextEdit();
            edtPassword = new TextEdit();
            panelButtons = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelHelp.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelHelp.Location = new Point(15, 20);
            labelHelp.Size = new Size(444, 30);
            labelHelp.Text = "I18N_FENNEDOR_AUTH_HELP";

            labelUsername.Location = new Point(15, 72);
            labelUsername.Size = new Size(125, 13);
            labelUsername.Text = "I18N_USERNAME";

            edtUsername.Location = new Point(152, 69);
            edtUsername.Size = new Size(307, 20);
            edtUsername.TabIndex = 0;

            labelPassword.Location = new Point(15, 103);
            labelPassword.Size = new Size(125, 13);
            labelPassword.Text = "I18N_PASSWORD";

            edtPassword.Location = new Point(152, 100);
            edtPassword.Size = new Size(307, 20);
            edtPassword.TabIndex = 1;
            edtPassword.Properties.UseSystemPasswordChar = true;
            edtPassword.EditValueChanged += EdtPassword_EditValueChanged;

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
            ClientSize = new Size(473, 180);
            Controls.Add(labelHelp);
            Controls.Add(labelUsername);
            Controls.Add(edtUsername);
            Controls.Add(labelPassword);
            Controls.Add(edtPassword);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FennedorAuthenticationForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "I18N_FENNEDOR_AUTH_TITLE";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
