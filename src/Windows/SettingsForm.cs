/*
 * Shows the account list and the application settings in one dialog, and writes the settings back
 * only when OK succeeds. On Load the account grid is filled from FennedorAccountManager, and the
 * language, update, proxy and environment values are copied from Settings.Instance into the
 * controls. A timer repaints the grid twice a second while the form is visible, so each account's
 * live client status shows in the Status column. The proxy radio buttons decide which editors are
 * enabled, and that enabled state later decides which values are validated and saved. The update
 * check and the connection test run asynchronously under an overlay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Fennedor.Windows.Forms;

namespace Fennedor.Windows
{
    public partial class SettingsForm : XtraForm
    {
        private readonly Image authenticatedImage = SvgImages.GetImage("check-circle", new Size(12, 12));
        private readonly Image notAuthenticatedImage = SvgImages.GetImage("not-found", new Size(12, 12));

        /// <summary>
        /// The grid binds to this one list instance for the form's whole life; LoadAccounts refills
        /// it in place and delete removes from it, so the grid follows both without being rebound.
        /// </summary>
        private readonly BindingList<Common.FennedorAccount> _accounts = new BindingList<Common.FennedorAccount>();

        public SettingsForm()
        {
            InitializeComponent();

            // The developer tab starts hidden on every new form; only the key combination in
            // SettingsForm_KeyDown shows it again.
            tabDeveloperPage.PageVisible = false;
        }

        private void SettingsFrom_Load(object sender, EventArgs e)
        {
            // The whole form is localized first; the tab captions and help text are then set from
            // their own keys.
            I18n.Localize(this);

            tabAccountsPage.Caption = I18n.Localize("I18N_FENNEDOR_ACCOUNTS");
            tabSettingsPage.Caption = I18n.Localize("I18N_SETTINGS");
            tabProxyPage.Caption = I18n.Localize("I18N_PROXY");
            tabUpdatePage.Caption = I18n.Localize("I18N_UPDATE");
            helpTextLabel.Text = I18n.Localize("I18N_SETTINGS_ACCOUNTS_TAB_HELP");

            // LoadSettings must run only once per form, because LoadLanguage appends to the
            // language list and a second call would duplicate every entry.
            LoadAccounts();
            LoadSettings();
        }

        private void SettingsForm_Shown(object sender, EventArgs e)
        {
            // The refresh timer runs only between Shown and FormClosing, so no repaint is
            // attempted while the form is hidden or closing.
            timerRefreshAccounts.Enabled = true;
        }

        private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerRefreshAccounts.Enabled = false;
        }

        private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so this combination is seen even while a child
            // control has focus. It also shows the Logout button, which is otherwise never
            // visible.
            if (e.Alt && e.Control && e.Shift && e.KeyCode == Keys.F12)
            {
                tabDeveloperPage.PageVisible = true;
                bbiLogout.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the form closes only after SaveSettings
        /// returns; on an exception the message is shown and the dialog stays open for correction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSettings();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void LoadAccounts()
        {
            _accounts.Clear();
            foreach (var account in FennedorAccountManager.Instance.GetAccounts())
            {
                _accounts.Add(account);
            }
            accountsGrid.DataSource = _accounts;
        }

        /// <summary>
        /// Fills the controls from Settings.Instance and must run after the controls exist, that is
        /// from Load.
        /// </summary>
        private void LoadSettings()
        {
            LoadLanguage();

            checkForUpdatesOnStartCheckEdit.Checked = Settings.Instance.CheckForUpdateOnStart;
            // The enum value is used directly as the list position, so it depends on the Stable,
            // Beta order in the designer: a value of 1 selects "Beta".
            updateChannelComboBox.SelectedIndex = (int)Settings.Instance.UpdateChannel;

            switch (Settings.Instance.HTTPProxy.Type)
            {
                case HttpProxySettingsType.NoProxy:
                    checkEditNoProxy.Checked = true;
                    break;
                case HttpProxySettingsType.CustomProxy:
                    checkEditUseCustomProxySettings.Checked = true;
                    break;
                // Any proxy type other than NoProxy and CustomProxy shows as the system proxy
                // option.
                default:
                    checkEditUseSystemProxySettings.Checked = true;
                    break;
            }

            edtProxyHost.Text = Settings.Instance.HTTPProxy.Host;
            edtProxyPort.Text = Settings.Instance.HTTPProxy.Port.ToString();
            edtProxyUsername.Text = Settings.Instance.HTTPProxy.Username;
            edtProxyPassword.Text = Settings.Instance.HTTPProxy.Password;

            // Checking the custom radio raises its CheckedChanged handler, but checking either
            // other radio does not, so the editors are synced explicitly here for every case.
            UpdateProxyControls();

            // selet production as default
            environmentComboBoxEdit.SelectedIndex = 0;

            // The match ignores case, so a stored "staging" selects "Staging" at index 2; a name
            // not in the list leaves "Production" selected.
            for (int i = 0; i < environmentComboBoxEdit.Properties.Items.Count; i++)
            {
                var item = environmentComboBoxEdit.Properties.Items[i] as string;
                if (item != null && item.Equals(Settings.Instance.Environment, StringComparison.InvariantCultureIgnoreCase))
                {
                    environmentComboBoxEdit.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the controls into Settings.Instance, then applies the proxy and saves. An invalid
        /// port throws before ProxyManager.ApplyProxySettings and Settings.Instance.Save run.
        /// </summary>
        private void SaveSettings()
        {
            SaveLanguage();

            Settings.Instance.CheckForUpdateOnStart = checkForUpdatesOnStartCheckEdit.Checked;
            Settings.Instance.UpdateChannel = (UpdateChannel)updateChannelComboBox.SelectedIndex;

            // If no radio is checked, the stored proxy type is left unchanged.
            if (checkEditNoProxy.Checked)
                Settings.Instance.HTTPProxy.Type = HttpProxySettingsType.NoProxy;

            else if (checkEditUseSystemProxySettings.Checked)
                Settings.Instance.HTTPProxy.Type = HttpProxySettingsType.SystemDefault;

            else if (checkEditUseCustomProxySettings.Checked)
                Settings.Instance.HTTPProxy.Type = HttpProxySettingsType.CustomProxy;

            Settings.Instance.HTTPProxy.Host = edtProxyHost.Text.Trim();
            // The port is checked only when its editor is enabled, which means the custom proxy
            // radio is checked; otherwise the stored port is kept. For example "8080" is stored,
            // while "70000" or "abc" mark the editor and throw.
            if (edtProxyPort.Enabled)
            {
                if (!int.TryParse(edtProxyPort.Text.Trim(), out var port) || port < 1 || port > 65535)
                {
                    dxErrorProvider.SetError(edtProxyPort, "Invalid port number.");
                    throw new Exception("Invalid port number.");
                }
                Settings.Instance.HTTPProxy.Port = port;
            }
            Settings.Instance.HTTPProxy.Username = edtProxyUsername.Text.Trim();
            Settings.Instance.HTTPProxy.Password = edtProxyPassword.Text.Trim();

            var environment = (string)environmentComboBoxEdit.SelectedItem;
            // A warning is shown only when the environment actually changes.
            if (Settings.Instance.Environment != environment)
            {
                Settings.Instance.Environment = environment;
                AlvarioMessageBox.ShowWarning("You have to restart the application after the environment has been changed!", this);
            }

            ProxyManager.ApplyProxySettings(Settings.Instance.HTTPProxy);
            Settings.Instance.Save();
        }

        private void helpTextLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Only the "create-account" link is handled, and the list reloads only when the wizard
            // returns OK.
            if (e.Link == "create-account")
            {
                using (var dlg = new AccountSetupWizard())
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                        LoadAccounts();
                }
            }
        }

        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // The Status column is not bound to an account property; its text is built on each
            // paint from the client that FennedorClientManager returns for the row's username.
            if (e.Column == gridColumnConnectionStatus)
            {
                var account = gridView.GetRow(e.RowHandle) as Common.FennedorAccount;
                var client = FennedorClientManager.Instance.GetClient(account.Username);
                switch (client.ConnectionStatus)
                {
                    case Client.FennedorConnectionStatus.NotAuthenticated:
                        e.DisplayText = I18n.GetText("NotAuthenticated");
                        break;
                    case Client.FennedorConnectionStatus.Authenticated:
                        e.DisplayText = I18n.GetText("Authenticated");
                        break;
                    case Client.FennedorConnectionStatus.Error:
                        // The Error case shows the client's last error message in the localized
                        // text.
                        e.DisplayText = I18n.GetTextFormat("ConnectionError", client.LastErrorMessage);
                        break;
                    // Any other status keeps whatever display text the grid produced.
                    default:
                        break;
                }
            }
        }

        private void TimerRefreshAccounts_Tick(object sender, EventArgs e)
        {
            // Runs every 500 ms and only repaints the rows, which makes CustomDrawCell read the
            // current client statuses.
            accountsGrid.RefreshDataSource();
        }

        private void gridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // A right click on the empty area below the rows replaces the grid's own menu with the
            // account menu; other hits are left to the grid.
            if (e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow)
            {
                e.Allow = false;
                gridMenu.ShowPopup(gridView.GridControl.PointToScreen(e.Point));
            }
        }

        private void BbiAddAccount_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The list is reloaded whatever the wizard returns.
            using (var dlg = new AccountSetupWizard())
            {
                dlg.ShowDialog(this);
                LoadAccounts();
            }
        }

        private void BbiReconnect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var account = gridView.GetFocusedRow() as Common.FennedorAccount;
            if (account != null)
            {
                var overlayFormHandle = DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);
                var client = FennedorClientManager.Instance.GetClient(account.Username);

                // Authentication runs on a worker thread and every exception is dropped; the
                // result shows only through the status column on later repaints. Invoke moves the
                // overlay close back to the UI thread once authentication ends.
                Task.Run(() =>
                {
                    try
                    {
                        client.Authenticate(account.Username, account.Password);
                    }
                    catch
                    {
                    }
                    Invoke(new Action(() =>
                    {
                        DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                    }));
                });
            }
        }

        private void BbiDeleteAccount_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var account = gridView.GetFocusedRow() as Common.FennedorAccount;
            if (account != null)
            {
                // The account leaves the bound list first, so the grid updates at once, and is
                // then removed from the manager by username.
                if (AlvarioMessageBox.Confirm("I18N_REMOVE_ACCOUNT_CONFIRMATION", false, this) == DialogResult.Yes)
                {
                    _accounts.Remove(account);
                    FennedorAccountManager.Instance.RemoveAccount(account.Username);
                }
            }
        }

        private void BbiLogout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var account = gridView.GetFocusedRow() as Common.FennedorAccount;
            if (account != null)
            {
                var client = FennedorClientManager.Instance.GetClient(account.Username);
                client.Logout();
            }
        }

        /// <summary>
        /// Returns the CultureInfo for the selected entry, matched by native name rather than by
        /// position; a name not found in I18n.SupportedCultures yields null.
        /// </summary>
        private CultureInfo GetSelectedLanguage()
        {
            // locale 0 = system default
            if (languageComboBox.SelectedIndex == 0)
            {
                return CultureInfo.InstalledUICulture;
            }

            // else get selected locale
            var languageName = languageComboBox.SelectedItem as string;
            return I18n.SupportedCultures.FirstOrDefault(x => x.NativeName == languageName);
        }

        private void LoadLanguage()
        {
            // locale 0 = system default
            languageComboBox.Properties.Items.Add(I18n.GetText("SystemLanguageDefault"));

            foreach (var culture in I18n.SupportedCultures.OrderBy(ci => ci.NativeName))
            {
                languageComboBox.Properties.Items.Add(culture.NativeName);
            }

            languageComboBox.SelectedIndex = 0;

            // Without a stored language, or with one whose name the CultureInfo constructor
            // rejects, the system default entry stays selected.
            try
            {
                if (string.IsNullOrWhiteSpace(Settings.Instance.Language) == false)
                {
                    var culture = new CultureInfo(Settings.Instance.Language);
                    // A valid culture that is not in the list keeps the system default selected,
                    // as I18n.SetLanguage falls back to it. An invalid culture name throws here,
                    // and the empty catch below keeps the system default selected.
                    languageComboBox.SelectedIndex = Math.Max(0, languageComboBox.Properties.Items.IndexOf(culture.NativeName));
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Stores an empty string for the system default, or otherwise the two-letter code of the
        /// chosen culture, so a culture named "de-DE" is stored as "de". The choice is applied at
        /// once through I18n.SetLanguage.
        /// </summary>
        private void SaveLanguage()
        {
            if (languageComboBox.SelectedIndex == 0)
            {
                Settings.Instance.Language = "";
            }
            else
            {
                Settings.Instance.Language = GetSelectedLanguage().TwoLetterISOLanguageName;
            }

            I18n.SetLanguage(Settings.Instance.Language);
        }

        private async void CheckForUpdatesBtn_Click(object sender, EventArgs e)
        {
            await CheckForUpdate();
        }

        private async Task CheckForUpdate()
        {
            var overlayFormHandle = DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);
            // The proxy in use before the check is saved so the finally block can put it back on
            // success and on failure.
            var appliedProxy = HttpMessageHandlerFactory.Proxy;

            try
            {
                var username = edtProxyUsername.Text.Trim();
                var password = edtProxyPassword.Text.Trim();

                // Credentials are passed only when both username and password are filled in. In
                // every case the system proxy is used here, not the custom host and port; the
                // applied proxy is put back once the check is done.
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                {
                    HttpMessageHandlerFactory.Proxy = WebProxyFactory.GetSystemProxy(username, password);
                }
                else
                {
                    HttpMessageHandlerFactory.Proxy = WebProxyFactory.GetSystemProxy();
                }

                // The check uses the channel shown in the combo box, even if it has not been saved
                // yet, and tries the request only once.
                var client = new Client.FennedorClient(Settings.Instance.ServiceUrl);
                client.RetryCount = 1;
                var channel = (string)updateChannelComboBox.EditValue;
                var response = await client.UpdateCheckAsync(channel, App.ClientType, App.Instance.Version);
                // The overlay is closed before any message or update dialog so those dialogs are
                // usable.
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayFormHandle);

                if (response.UpdateAvailable)
                {
                    if (AlvarioMessageBox.Confirm(string.Format(I18n.GetText("ANewVersionIsAvailableDoYouWantToUpdateNow"), response.ProdcutVersion), true, this) == DialogResult.Yes)
                    {
                        // Unless the update dialog is cancelled, the main form is closed.
                        if (ApplicationUpdateForm.ShowDialog(response, this) != DialogResult.Cancel)
                        {
                            App.Instance.MainForm.Close();
                        }
                    }
                }
                else
                {
                    AlvarioMessageBox.ShowInformation(I18n.GetText("NoUpdateAvailable"), this);
                }
            }
            catch (Exception ex)
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayFormHandle);

                // Only the innermost exception's message is shown.
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                AlvarioMessageBox.ShowError(ex.Message, this);
            }
            finally
            {
                HttpMessageHandlerFactory.Proxy = appliedProxy;
            }
        }



        /// <summary>
        /// Returns the trimmed host, or null after marking the editor when the text is empty or
        /// whitespace.
        /// </summary>
        private string GetProxyHost()
        {
            var host = edtProxyHost.Text.Trim();
            if (string.IsNullOrEmpty(host))
            {
                dxErrorProvider.SetError(edtProxyHost, "Invalid hostname.");
                return null;
            }
            return host;
        }

        /// <summary>
        /// Returns 0 for anything that is not a whole number from 1 to 65535, after marking the
        /// editor; 0 can mark failure because it is never a valid port. For example "0", "" and
        /// "65536" all return 0.
        /// </summary>
        private int GetProxyPort()
        {
            if (!int.TryParse(edtProxyPort.Text.Trim(), out var port) || port < 1 || port > 65535)
            {
                dxErrorProvider.SetError(edtProxyPort, "Invalid port number.");
                return 0;
            }
            return port;
        }

        /// <summary>
        /// Wired only to the custom radio; because the three radios share a group, leaving or
        /// entering the custom option always changes this radio.
        /// </summary>
        private void checkEditUseCustomProxySettings_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateProxyControls();
        }

        private void EdtProxyPassword_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Each click of the editor button switches between masked and plain text.
            edtProxyPassword.Properties.UseSystemPasswordChar = !edtProxyPassword.Properties.UseSystemPasswordChar;
        }

        /// <summary>
        /// Enabled state doubles as the rule for which values count: SaveSettings and
        /// btnCheckConnection validate host and port only when these editors are enabled.
        /// </summary>
        private void UpdateProxyControls()
        {
            edtProxyHost.Enabled = checkEditUseCustomProxySettings.Checked;
            edtProxyPort.Enabled = checkEditUseCustomProxySettings.Checked;
            edtProxyUsername.Enabled = checkEditUseCustomProxySettings.Checked;
            edtProxyPassword.Enabled = checkEditUseCustomProxySettings.Checked;
        }

        private async void btnCheckConnection_Click(object sender, EventArgs e)
        {
            // Tests the values currently in the editors without touching Settings.Instance; a
            // failed host or port check throws into the catch below, which closes the overlay and
            // shows the message.
            var overlayFormHandle = DevExpress.XtraSplashScreen.SplashScreenManager.ShowOverlayForm(this);

            try
            {
                var settings = new HttpProxySettings();
                if (checkEditNoProxy.Checked)
                    settings.Type = HttpProxySettingsType.NoProxy;

                else if (checkEditUseSystemProxySettings.Checked)
                    settings.Type = HttpProxySettingsType.SystemDefault;

                else if (checkEditUseCustomProxySettings.Checked)
                    settings.Type = HttpProxySettingsType.CustomProxy;

                if (edtProxyHost.Enabled)
                {
                    var host = GetProxyHost();
                    if (string.IsNullOrEmpty(host))
                    {
                        throw new Exception("Invalid hostname.");
                    }
                    settings.Host = host;
                }
                if (edtProxyPort.Enabled)
                {
                    if (GetProxyPort() == 0)
                    {
                        throw new Exception("Invalid port number.");
                    }
                    settings.Port = GetProxyPort();
                }
                settings.Username = edtProxyUsername.Text.Trim();
                settings.Password = edtProxyPassword.Text.Trim();

                var connection = await ProxyManager.CheckConnection(settings);
                switch (connection)
                {
                    case ConnectionStatus.Connected:
                        AlvarioMessageBox.ShowInformation(I18n.GetText("ConnectionSuccessfullyTested"));
                        break;
                    case ConnectionStatus.NotConnected:
                        AlvarioMessageBox.ShowError(I18n.GetText("ConnectionTestFailed") + "\r\n" + ProxyManager.LastErrorMessage);
                        break;
                    case ConnectionStatus.ProxyAuthenticationRequired:
                        {
                            // When the proxy asks for credentials, the dialog's username and
                            // password are copied back into the editors on OK; they are stored
                            // only if the user then presses OK on this form.
                            using (var dlg = new ProxyAuthenticationForm(settings))
                            {
                                if (dlg.ShowDialog(this) == DialogResult.OK)
                                {
                                    edtProxyUsername.Text = dlg.Username;
                                    edtProxyPassword.Text = dlg.Password;
                                    AlvarioMessageBox.ShowInformation(I18n.GetText("ConnectionSuccessfullyTested"));
                                }
                                else
                                {
                                    AlvarioMessageBox.ShowError(I18n.GetText("ProxyAuthenticationFailed"));
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // On the normal path the overlay stays up until the result messages have been
                // closed.
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayFormHandle);
            }
            catch (Exception ex)
            {
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayFormHandle);

                while (ex.InnerException != null)
                    ex = ex.InnerException;
                AlvarioMessageBox.ShowError(ex.Message, this);
            }
        }
    }
}
