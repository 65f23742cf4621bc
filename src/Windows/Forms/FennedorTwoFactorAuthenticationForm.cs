/*
 * Code prompt for a second sign-in factor: the caller reads AuthCode after OK. The code box's
 * change handler keeps OK disabled while the trimmed text is empty.
 */
namespace Fennedor.Windows.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Client;

    /// <summary>
    /// Asks for the code of the second factor that the service sent for a device it does not trust
    /// yet; OK stays disabled until a code is typed.
    /// </summary>
    public class FennedorTwoFactorAuthenticationForm : XtraForm
    {
        private LabelControl labelHelp;
        private LabelControl labelCode;
        private TextEdit edtCode;
        private PanelControl panelButtons;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public FennedorTwoFactorAuthenticationForm(FennedorClient client)
        {
            InitializeComponent();
            I18n.Localize(this);
            btnOK.Enabled = false;
            if (!string.IsNullOrEmpty(client.Username))
            {
                Text = Text + " - " + client.Username;
            }
        }

        public string AuthCode
        {
            // Trimmed, so " 123456 " reads as "123456".
            get { return edtCode.Text.Trim(); }
        }

        private void EdtCode_EditValueChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = AuthCode.Length > 0;
        }

        private void InitializeComponent()
        {
            labelHelp = new LabelControl();
            labelCode = new LabelControl();
            edtCode = new TextEdit();
            panelButtons = new PanelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();

            labelHelp.AutoSizeMode = LabelAutoSizeMode.Vertical;
            labelHelp.Location = new Point(15, 20);
            labelHelp.Size = new Size(444, 30);
            labelHelp.Text = "I18N_FENNEDOR_2FA_AUTH_HELP";

            labelCode.Location = new Point(15, 72);
            labelCode.Size = new Size(125, 13);
            labelCode.Text = "I18N_2FA_CODE";

            edtCode.Location = new Point(152, 69);
            edtCode.Size = new Size(150, 20);
            edtCode.TabIndex = 0;
            edtCode.EditValueChanged += EdtCode_EditValueChanged;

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
            ClientSize = new Size(473, 150);
            Controls.Add(labelHelp);
            Controls.Add(labelCode);
            Controls.Add(edtCode);
            Controls.Add(panelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FennedorTwoFactorAuthenticationForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "I18N_FENNEDOR_2FA_AUTH_TITLE";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
