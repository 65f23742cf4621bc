/*
 * These xUnit tests walk AccountSetupWizard through two paths: creating a new account with an
 * emailed PIN, and adding an existing account. Each path first enters a wrong value and checks
 * that the same field is still visible, meaning the page did not advance. The tests then read the
 * errors collected by Ui.ShowDialog and the account held by FennedorAccountManager. The
 * new-account test also checks that the plain password text does not appear in the accounts file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own accounts
        /// file from Backend.
        /// </summary>
        private readonly string _accountsFile = Backend.NewAccountsFile();

        [Fact]
        public void CreateNewAccountWithThePinAndAPasswordAndAWrongPinKeepsThePage()
        {
            var address = Backend.NewAddress();
            var wizard = Ui.Run(() => new AccountSetupWizard());
            var (result, errors) = Ui.ShowDialog(wizard, () =>
            {
                Ui.Click(wizard, "Next >");
                Ui.Find<TextEdit>(wizard, "textEditEmailAddress").Text = address;
                Ui.Click(wizard, "Next >");

                var pin = Ui.Find<TextEdit>(wizard, "textEditRegistrationPin");
                // A made-up seven-digit PIN. The next click must leave the PIN field visible and
                // add "The PIN is invalid." to the errors.
                pin.Text = "0000000";
                Ui.Click(wizard, "Next >");
                if (!pin.Visible) throw new Exception("A wrong PIN left the page.");

                // The real PIN is taken from the backend log entry for this address.
                pin.Text = Backend.ReadFromLog("PIN", address);
                Ui.Click(wizard, "Next >");
                Ui.Find<ButtonEdit>(wizard, "edtPassword").Text = "new-password";
                Ui.Find<ButtonEdit>(wizard, "edtPasswordConfirm").Text = "new-password";
                Ui.Click(wizard, "Next >");
                Ui.Click(wizard, "Finish");
            }, dialog => DialogResult.OK);

            Assert.Equal(DialogResult.OK, result);
            Assert.Contains(errors, t => t.Contains("The PIN is invalid."));
            var account = FennedorAccountManager.Instance.GetAccountByUsername(address);
            Assert.Equal("new-password", account.Password);
            // The finished account is expected to hold exactly two key ids.
            Assert.Equal(2, account.KeyIds.Count);
            // The password must be readable from the account object but must not appear as plain
            // text in the saved accounts file.
            Assert.DoesNotContain("new-password", File.ReadAllText(_accountsFile));
        }

        [Fact]
        public void AddExistingAccountWithItsPasswordAndAWrongPasswordKeepsThePage()
        {
            var address = Backend.CreateAccount("existing-password");
            var wizard = Ui.Run(() => new AccountSetupWizard());
            var (result, errors) = Ui.ShowDialog(wizard, () =>
            {
                // Index 1 of the action group selects the existing-account path, which asks for
                // the password on the same page as the address.
                Ui.Find<RadioGroup>(wizard, "radioGroupWizardAction").SelectedIndex = 1;
                Ui.Click(wizard, "Next >");
                Ui.Find<TextEdit>(wizard, "textEditEmailAddress").Text = address;
                var password = Ui.Find<ButtonEdit>(wizard, "edtExistingAccountPassword");
                password.Text = "wrong";
                Ui.Click(wizard, "Next >");
                if (!password.Visible) throw new Exception("A wrong password left the page.");

                password.Text = "existing-password";
                Ui.Click(wizard, "Next >");
                Ui.Click(wizard, "Finish");
            }, dialog => DialogResult.OK);

            Assert.Equal(DialogResult.OK, result);
            // The rejected first attempt must have added this message to the collected errors.
            Assert.Contains(errors, t => t.Contains("Invalid username or password."));
            Assert.Equal("existing-password", FennedorAccountManager.Instance.GetAccountByUsername(address).Password);
        }
    }
}
