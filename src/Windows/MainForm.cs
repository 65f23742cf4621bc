/*
 * Main window of the mail client. The constructor sets up account storage and the API client
 * manager, then builds the layout with the message list and viewer hidden. On Shown, it checks
 * connectivity, may check for updates, ensures an account exists and loads the mailbox tree, and
 * then opens a file passed on the command line. Choosing a folder in the tree loads that folder's
 * mails into the message list. Focusing a message fetches it and shows it in the viewer.
 * UpdateButtonStates ties the ribbon buttons' enabled state to which panes are visible and to the
 * current selection.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using Fennedor.Client;
using Fennedor.Common;
using Fennedor.Windows.Forms;
using Fennedor.Windows.Fennedor;
using Solterix.Common;
using Solterix.MailClient;
using Solterix.MailClient.IMAP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Windows
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Holds the type from the last folder-change event, and is set even when that event
        /// carries no folder.
        /// </summary>
        private NodeType currentMailType = NodeType.Inbox;
        /// <summary>
        /// The item shown in the viewer, compared by Id so that refocusing the same message does
        /// not fetch it again.
        /// </summary>
        private FennedorMailItem _currentMailItem;
        private List<BarItem> AllowCustomizationMenuList = new List<BarItem>();

        public MainForm()
        {
            // Shows the splash screen before any setup work; MainForm_Shown closes it once the
            // window is on screen.
            SplashScreenManager.ShowForm(null, typeof(AppSplashScreen), true, true, false, 1000);

            App.Instance.MainForm = this;

            // Runs before InitializeComponent, so the account store and client manager are ready
            // before any child control is created.
            InitializeSettings();

            InitializeComponent();

            // Must come after InitializeComponent, because both calls end in UpdateButtonStates,
            // which reads the controls and buttons created there.
            HideMessageList();
            HideMessageView();

            I18n.Localize(this);

            // Runs after Localize and sets the captions of the listed ribbon items itself.
            RibbonButtonsInitialize();

            Text = "FENNEDOR for Windows - Version: " + App.Instance.Version;

            // Outside production the environment name is added to the title, for example "… - [
            // Staging ]", and a different skin palette is used, so these windows are easy to tell
            // apart.
            if (!Singleton<Settings>.Instance.IsProduction())
            {
                Text = Text + " - [ " + Singleton<Settings>.Instance.Environment + " ]";

                UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinSvgPalette.Office2019Colorful.Yale);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // A later launch of the app passes its arguments here, and they are handled by this
            // window.
            SingleInstanceApp.CommandlineArgs += SingleInstanceApp_CommandlineArgs;

            // Whenever a key needs a passphrase, a dialog is shown; the value it returns is handed
            // back through the event args.
            FennedorKeyProvider.Instance.PassphraseNeeded += (s, ea) =>
            {
                var helpText = I18n.GetText("I18N_PASSPHRASE_INPUT_HELP_FOR_DECRYPTION");
                ea.Passphrase = PassphraseInputForm.GetPassphrase(helpText, new ActiveWin32Window());
            };
        }

        /// <summary>
        /// async void event handler, so the steps below run in order only within this call; the
        /// form is already visible while they run.
        /// </summary>
        private async void MainForm_Shown(object sender, EventArgs e)
        {
            SplashScreenManager.CloseForm();

            await InitializeConnection();

            // Fire-and-forget; the account check below does not wait for it.
            if (Singleton<Settings>.Instance.CheckForUpdateOnStart)
            {
                CheckForUpdate();
            }

            // With no primary account, the mailbox tree is loaded only if the user accepts the
            // prompt and finishes the wizard with OK.
            if (FennedorAccountManager.Instance.GetPrimaryAccount() == null)
            {
                if (AlvarioMessageBox.Confirm("I18N_NO_ACCOUNT_CONFIRMATION", true, null) == DialogResult.Yes)
                {
                    using (AccountSetupWizard wizard = new AccountSetupWizard())
                    {
                        if (wizard.ShowDialog() == DialogResult.OK)
                        {
                            mailBoxTreeControl.ReloadMailboxes();
                        }
                    }
                }
            }
            else
            {
                mailBoxTreeControl.ReloadMailboxes();
            }

            // Runs on every path above, including when account setup was declined.
            HandleCommandlineArgs();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a window that is not in the first instance calls CloseInstance.
            if (!SingleInstanceApp.IsApplicationFirstInstance())
            {
                SingleInstanceApp.CloseInstance();
            }
        }

        private void SingleInstanceApp_CommandlineArgs(object sender, SingleInstanceEventArgs e)
        {
            // Stores the new arguments first, since HandleCommandlineArgs reads them from
            // App.Instance and not from the event.
            App.Instance.CommandlineArgs = e.CommandLineArguments;

            HandleCommandlineArgs();
        }

        private async void HandleCommandlineArgs()
        {
            // Needs at least two entries and uses only the one at index 1; with a single entry,
            // nothing happens.
            if (App.Instance.CommandlineArgs == null || App.Instance.CommandlineArgs.Count < 2)
            {
                return;
            }

            var file = App.Instance.CommandlineArgs[1];

            // A path that does not exist is ignored silently.
            if (!File.Exists(file))
            {
                return;
            }

            try
            {
                // Errors from reading, decoding or parsing the file are shown as a message box.
                await ShowEncryptedMessage(file);
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, new ActiveWin32Window());
            }
        }

        private void ShowMessageList()
        {
            messageListControl.Visible = true;

            UpdateButtonStates();
        }

        private void HideMessageList()
        {
            messageListControl.Visible = false;

            UpdateButtonStates();
        }

        private void CheckForUpdate()
        {
            // The update request runs on a thread-pool task. The continuation also runs off the UI
            // thread, so all UI work goes through Invoke.
            Task.Run(() =>
            {
                var client = new FennedorClient(Singleton<Settings>.Instance.ServiceUrl, null, null);
                var updateChannel = Singleton<Settings>.Instance.UpdateChannel.ToString();

                return client.UpdateCheck(updateChannel, App.ClientType, App.Instance.Version);

            }).ContinueWith(t =>
            {
                // A failed update check is ignored silently.
                if (t.IsFaulted)
                {
                    return;
                }

                var update = t.Result;

                if (!update.UpdateAvailable)
                {
                    return;
                }

                Invoke(new Action(() =>
                {
                    if (AlvarioMessageBox.Confirm(string.Format(I18n.GetText("ANewVersionIsAvailableDoYouWantToUpdateNow"), update.ProdcutVersion), true, this) == DialogResult.Yes)
                    {
                        var result = ApplicationUpdateForm.ShowDialog(update, this);

                        // Any result other than Cancel closes the main window.
                        if (result != DialogResult.Cancel)
                        {
                            Close();
                        }
                    }
                }));
            });
        }

        private async Task ShowEncryptedMessage(string filename)
        {
            // The decrypted bytes are collected in memory; the encrypted file is closed before the
            // message is parsed.
            var decodedStream = new MemoryStream();

            using (var encryptedStream = File.OpenRead(filename))
            {
                var fennedorDecoder = new FennedorDecoder(FennedorKeyProvider.Instance);

                await fennedorDecoder.DecodeAsync(encryptedStream, decodedStream);
            }

            var message = MimeKit.MimeMessage.Load(decodedStream);

            // Marshals to the UI thread, because this method can resume off it after the await.
            Invoke(new Action(() =>
            {
                MailViewForm.ShowMessage(message);
            }));
        }

        private void BringMainWindowToFront()
        {
            // Going to Minimized and then Maximized around Show brings the window back at full
            // size, even if it was minimized before.
            WindowState = FormWindowState.Minimized;

            Show();

            WindowState = FormWindowState.Maximized;
        }

        private void InitializeSettings()
        {
            var commonDataPath = App.Instance.CommonDataPath;

            // Has no effect when the directory already exists.
            Directory.CreateDirectory(commonDataPath);

            string accountConfigPath = Path.Combine(commonDataPath, "accounts.json");

            // Each non-production environment gets its own account file, for example Environment
            // "Staging" gives accounts_staging.json, so its accounts stay apart from the
            // production list.
            if (!Singleton<Settings>.Instance.IsProduction())
            {
                accountConfigPath = Path.Combine(commonDataPath, $"accounts_{Singleton<Settings>.Instance.Environment.ToLower()}.json");
            }

            FennedorAccountManager.Instance.Initialize(accountConfigPath);

            InitializeFennedorClientManager();
        }

        private void InitializeFennedorClientManager()
        {
            // The static API URL is set before Instance is first used here to attach the handlers.
            FennedorClientManager.ApiUrl = Singleton<Settings>.Instance.ServiceUrl;

            FennedorClientManager.Instance.AuthenticationRequired += (sender, ea) =>
            {
                // These handlers assume the sender is a FennedorClient. Any other sender leaves
                // client null and throws on the next line.
                var client = sender as FennedorClient;

                ea.Username = client.Username;

                ShowFennedorAutentication(client, ea);
            };

            // Marks the device as trusted before the code is asked for.
            FennedorClientManager.Instance.TwoFactorAuthenticationNeeded += (sender, ea) =>
            {
                var client = sender as FennedorClient;

                ea.SetAsTrustedDevice = true;

                ShowFennedorTwoFactorAutentication(client, ea);
            };
        }

        public async Task InitializeConnection()
        {
            var connectionStatus = await ProxyManager.CheckConnection(Singleton<Settings>.Instance.HTTPProxy);

            // Shows the proxy credential dialog and returns; IsConnected is left as it was on this
            // path.
            if (connectionStatus == ConnectionStatus.ProxyAuthenticationRequired)
            {
                ShowProxyAuthentication();
                return;
            }

            // True only for Connected; any other status, apart from the proxy case above, sets it
            // to false.
            App.Instance.IsConnected = connectionStatus == ConnectionStatus.Connected;
        }

        private void RibbonButtonsInitialize()
        {
            rpMail.Text = I18n.GetText("RibbonPageMailTitle");

            rpgNew.Text = I18n.GetText("NewRespond");
            rpgMessages.Text = I18n.GetText("Messages");
            rpgSettings.Text = I18n.GetText("I18N_SETTINGS");

            InitBarButtonItem(bbiNew, I18n.GetText("New"));
            InitBarButtonItem(bbiReply, I18n.GetText("Reply"));
            InitBarButtonItem(bbiReplyAll, I18n.GetText("ReplyAll"));
            InitBarButtonItem(bbiForward, I18n.GetText("Forward"));
            InitBarButtonItem(bbiReloadMailbox, I18n.GetText("Reload"));
            InitBarButtonItem(bbiDelete, I18n.GetText("Delete"));
            InitBarButtonItem(bbiSettings, I18n.GetText("I18N_SETTINGS"));
        }

        /// <summary>
        /// Sets the caption and clears the hint, because the description passed on is empty.
        /// </summary>
        private void InitBarButtonItem(BarButtonItem buttonItem, string caption)
        {
            InitBarButtonItem(buttonItem, caption, string.Empty);
        }

        private void InitBarButtonItem(BarButtonItem buttonItem, string caption, string description)
        {
            buttonItem.Caption = caption;
            buttonItem.Hint = description;
        }

        private async void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F5 reaches this handler even when a child control
            // has focus.
            if (e.KeyCode == Keys.F5)
            {
                try
                {
                    await messageListControl.ReloadMailItems();
                }
                catch (Exception ex)
                {
                    AlvarioMessageBox.ShowError(ex.Message, null);
                }
            }
        }

        /// <summary>
        /// async void handler for focus changes in the message list. The button states are
        /// refreshed before the early returns, so they follow the new focus on every path.
        /// </summary>
        private async void messageListControl_FocusedMessageChanged(object sender, EventArgs e)
        {
            var selectedMailItem = messageListControl.GetFocusedMailItem() as FennedorMailItem;

            UpdateButtonStates();

            // When nothing is focused, the viewer is hidden and the remembered item is cleared, so
            // focusing that message again reloads it.
            if (selectedMailItem == null)
            {
                _currentMailItem = null;
                HideMessageView();

                return;
            }

            if (selectedMailItem.Id == _currentMailItem?.Id)
            {
                return;
            }

            // Set before the await, so another focus event for the same Id that arrives while the
            // fetch is running returns early.
            _currentMailItem = selectedMailItem;

            await ShowMail(selectedMailItem);
        }

        private void MessageListControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
        }

        private void ShowProxyAuthentication()
        {
            using (var authForm = new ProxyAuthenticationForm(Singleton<Settings>.Instance.HTTPProxy))
            {
                // On OK, the new credentials are saved to the settings and the connection is
                // checked again; on Cancel, nothing changes.
                if (authForm.ShowDialog(this) == DialogResult.OK)
                {
                    Singleton<Settings>.Instance.HTTPProxy.Username = authForm.Username;
                    Singleton<Settings>.Instance.HTTPProxy.Password = authForm.Password;

                    Singleton<Settings>.Instance.Save();

                    InitializeConnection();
                }
            }
        }

        /// <summary>
        /// Invoke is synchronous: the dialog runs on the UI thread, and the raising thread waits
        /// until it closes, so the args hold the user's input once the handler returns.
        /// </summary>
        public void ShowFennedorAutentication(FennedorClient client, AuthenticationRequiredEventArgs ea)
        {
            Invoke(new Action(() =>
            {
                using (var authenticationForm = new FennedorAuthenticationForm(client))
                {
                    // Pre-fills the dialog with the username that was already known.
                    if (!string.IsNullOrEmpty(ea.Username))
                    {
                        authenticationForm.Username = ea.Username;
                    }

                    // If the dialog is cancelled, the username stays as it was and no password is
                    // set.
                    if (authenticationForm.ShowDialog(this) == DialogResult.OK)
                    {
                        ea.Username = authenticationForm.Username;
                        ea.Password = authenticationForm.Password;
                    }

                }
            }));
        }

        public void ShowFennedorTwoFactorAutentication(FennedorClient client, TwoFactorAuthenticationNeededEventArgs ea)
        {
            Invoke(new Action(() =>
            {
                using (var authenticationForm = new FennedorTwoFactorAuthenticationForm(client))
                {
                    // If the dialog is cancelled, the args get no auth code.
                    if (authenticationForm.ShowDialog(this) == DialogResult.OK)
                    {
                        ea.AuthCode = authenticationForm.AuthCode;
                    }
                }
            }));
        }

        private void ShowMessageView()
        {
            mailViewerControl.Visible = true;

            UpdateButtonStates();
        }

        private void HideMessageView()
        {
            mailViewerControl.Visible = false;

            UpdateButtonStates();
        }

        private async Task ShowMail(IMailItem mailItem)
        {
            // An overlay covers the form while the message is fetched. Both the success path and
            // the error path close it.
            var overlayFormHandle = SplashScreenManager.ShowOverlayForm(this);

            try
            {
                var message = await mailItem.GetMimeMessage();

                mailViewerControl.ShowMessage(message);
                ShowMessageView();

                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
            }
            catch (Exception ex)
            {
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                AlvarioMessageBox.ShowError(ex.Message, this);
            }
        }

        private async void mailBoxTreeControl_MailFolderChanged(object sender, MailFolderChangedEventArgs ea)
        {
            // Shows a wait cursor during the folder load and resets it in finally, even if the
            // load fails.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                currentMailType = ea.Type;

                // A change with no folder records only the type; the message list keeps its
                // previous folder.
                if (ea.Folder != null)
                {
                    // The folder's mails are loaded before the list is pointed at it and made
                    // visible.
                    await ea.Folder.LoadMailsAsync();

                    messageListControl.MailFolder = ea.Folder;

                    ShowMessageList();
                }
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void UpdateButtonStates()
        {
            // New and Reload need the message list to be visible. Reply, Reply All and Forward
            // need the viewer to be visible. Delete needs at least one selected item.
            bbiNew.Enabled = messageListControl.Visible;

            bbiReply.Enabled = mailViewerControl.Visible;
            bbiReplyAll.Enabled = mailViewerControl.Visible;

            bbiForward.Enabled = mailViewerControl.Visible;

            bbiDelete.Enabled = messageListControl.GetSelectedMailItems().Count > 0;

            bbiReloadMailbox.Enabled = messageListControl.Visible;
        }

        private void BbiNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                MailComposerForm.NewMessage();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
        }

        private void BbiReply_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                mailViewerControl.ReplyMessage();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
        }

        private void BbiReplyAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                mailViewerControl.ReplyMessageToAll();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
        }

        private void BbiForward_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                mailViewerControl.ForwardMessage();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
        }

        private void BbiSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With no primary account, accepting the prompt opens the wizard in place of the
            // settings form. Declining the prompt falls through to the settings form.
            if (FennedorAccountManager.Instance.GetPrimaryAccount() == null
                && AlvarioMessageBox.Confirm("I18N_NO_ACCOUNT_CONFIRMATION", true, null) == DialogResult.Yes)
            {
                using (AccountSetupWizard wizard = new AccountSetupWizard())
                {
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        mailBoxTreeControl.ReloadMailboxes();
                    }
                }

                return;
            }

            using (var settingsForm = new SettingsForm())
            {
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    // Reloads the mailbox tree only when the settings dialog closes with OK.
                    mailBoxTreeControl.ReloadMailboxes();
                }
            }
        }

        private async void BbiDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is deleted while no folder is loaded. Otherwise the user must confirm before
            // the selected items are removed.
            if (messageListControl.MailFolder == null)
            {
                return;
            }

            var result = AlvarioMessageBox.Confirm("I18N_DELETE_MAILS_CONFIRMATION", true, null);

            if (result == DialogResult.Yes)
            {
                try
                {
                    await messageListControl.DeleteSelectedMailItems();
                }
                catch (Exception ex)
                {
                    AlvarioMessageBox.ShowError(ex.Message, null);
                }
            }
        }

        private async void BbiReloadMailbox_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                await messageListControl.ReloadMailItems();
            }
            catch (Exception ex)
            {
                AlvarioMessageBox.ShowError(ex.Message, null);
            }
        }
    }
}
