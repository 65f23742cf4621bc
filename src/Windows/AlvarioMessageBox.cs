/*
 * Shows localized DevExpress dialogs: a Yes/No confirmation with an optional "don't ask again"
 * checkbox, and OK-only information, warning and error boxes. Every message text and caption goes
 * through I18n.Localize before it is shown, so callers can pass either translation keys or literal
 * text. The confirmation puts a ConfirmationControl inside the dialog and reads its checkbox state
 * back after the modal dialog returns.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Fennedor.Windows
{
    public class AlvarioMessageBox
    {
        /// <summary>
        /// returns DialogResult with value Yes or No.
        /// </summary>
        public static DialogResult Confirm(string text, bool defaultYes, IWin32Window parentForm = null)
        {
            // Discards the checkbox result, and the checkbox stays hidden because
            // showDontAskMeAgain defaults to false.
            return Confirm(text, defaultYes, out bool _, parentForm);
        }

        /// <summary>
        /// returns DialogResult with value Yes or No.
        /// The third parameter contains true if the user activated the checkbox for don't ask me again
        /// </summary>
        public static DialogResult Confirm(string text, bool defaultYes, out bool dontAskMeAgainValue, IWin32Window parentForm = null,
            bool showDontAskMeAgain = false, string dontAskMeAgainText = "I18N_DONT_ASK_AGAIN")
        {
            // Both strings are localized before the dialog is built, including the checkbox label
            // even when the checkbox is not shown.
            text = I18n.Localize(text);
            dontAskMeAgainText = I18n.Localize(dontAskMeAgainText);

            ConfirmationControl confirmationControl = new ConfirmationControl
            {
                MessageText = text,
                ShowCheckbox = showDontAskMeAgain,
                CheckboxText = dontAskMeAgainText
            };

            // The buttons are ordered Yes then No, so DefaultButtonIndex 0 focuses Yes and 1
            // focuses No; for example, defaultYes set to false makes Enter answer No.
            XtraDialogArgs xtraDialogArgs = new XtraDialogArgs
            {
                Owner = parentForm,
                Content = confirmationControl,
                Buttons = new[] { DialogResult.Yes, DialogResult.No },
                DefaultButtonIndex = defaultYes ? 0 : 1,
                Caption = I18n.Localize("I18N_CONFIRMATION")
            };

            var result = XtraDialog.Show(xtraDialogArgs);
            // Read after Show returns, so it reflects the box as the user left it when the dialog
            // closed.
            dontAskMeAgainValue = confirmationControl.IsChecked;
            return result;
        }

        public static void ShowInformation(string text, IWin32Window parentForm = null)
        {
            string caption = I18n.Localize("I18N_INFORMATION");
            text = I18n.Localize(text);

            // With an owner the box is shown modal to that window; ShowWarning and ShowError
            // repeat this branch with their own caption key and icon.
            if (parentForm != null)
            {
                XtraMessageBox.Show(parentForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string text, IWin32Window parentForm = null)
        {
            string caption = I18n.Localize("I18N_WARNING");
            text = I18n.Localize(text);

            if (parentForm != null)
            {
                XtraMessageBox.Show(parentForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string text, IWin32Window parentForm = null)
        {
            string caption = I18n.Localize("I18N_ERROR");
            text = I18n.Localize(text);

            if (parentForm != null)
            {
                XtraMessageBox.Show(parentForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            XtraMessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
