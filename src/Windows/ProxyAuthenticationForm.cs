/*
 * A dialog that asks for proxy credentials and accepts them only after a test connection succeeds.
 * OK is enabled only while the trimmed password is non-empty. Clicking it copies the proxy
 * settings passed in, adds the typed username and password, and checks the connection. The dialog
 * closes with DialogResult.OK only when the check returns Connected; otherwise it shows an error
 * and stays open. On load, the help text names the proxy in use and the saved username is filled
 * in.
 */
namespace Fennedor.Windows
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.Utils.Extensions;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraSplashScreen;
    using Solterix.Common;
    using ServiceStack;

    public partial class ProxyAuthenticationForm : XtraForm
    {
        /// <summary>
        /// Set only by the settings constructor; Load and CheckConnection read its members, so the
        /// dialog must be built with that constructor.
        /// </summary>
        HttpProxySettings _proxySettings;

        public ProxyAuthenticationForm()
        {
            InitializeComponent();
            I18n.Localize(this);
            btnOK.Enabled = false;
        }

        public ProxyAuthenticationForm(HttpProxySettings proxySettings)
        {
            InitializeComponent();
            I18n.Localize(this);
            btnOK.Enabled = false;
            _proxySettings = proxySettings;
        }

        public string Username
        {
            get { return edtProxyUsername.Text.Trim(); }
            set { edtProxyUsername.Text = value.Trim(); }
        }

        /// <summary>
        /// Trimmed, so a password of only spaces has length 0 and keeps OK disabled.
        /// </summary>
        public string Password 
        {
            get { return edtProxyPassword.Text.Trim(); }
            set { edtProxyPassword.Text = value.Trim(); }
        }


        private void ProxyAuthenticationForm_Load(object sender, EventArgs e)
        {
            // Shows the proxy that would actually carry traffic to the service URL, which may
            // differ from the configured proxy settings; none when a blank custom host left no proxy.
            var uri = HttpMessageHandlerFactory.Proxy?.GetProxy(new Uri(Singleton<Settings>.Instance.ServiceUrl));

            // string.Format writes a null uri as an empty string.
            labelHelp.Text = string.Format(I18n.GetText("I18N_PROXY_AUTH_HELP"), uri);
            // The username is filled in only when the settings already have one.
            if (!string.IsNullOrEmpty(_proxySettings.Username))
            {
                Username = _proxySettings.Username;
            }
        }           

        /// <summary>
        /// When the check fails, DialogResult is not set, so the dialog stays open for another try.
        /// </summary>
        async void BtnOK_Click(object sender, EventArgs e)
        {
            if (await CheckConnection())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void EdtProxyPassword_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The edit box button switches between masked and plain text.
            edtProxyPassword.Properties.UseSystemPasswordChar = !edtProxyPassword.Properties.UseSystemPasswordChar;
        }

        void EdtProxyPassword_EditValueChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = Password.Length > 0;
        }

        /// <summary>
        /// The overlay is closed on both the normal and the exception path. Any status outside the
        /// three cases, and any exception, falls through to the generic error and returns false.
        /// </summary>
        async Task<bool> CheckConnection()
        {
            var overlayFormHandle = SplashScreenManager.ShowOverlayForm(this);

            try
            {
                var proxyAuthentication = new HttpProxySettings();
                // Works on a copy, so the caller's settings object is not changed by the trial
                // credentials.
                proxyAuthentication.PopulateWith(_proxySettings);
                proxyAuthentication.Username = Username;
                proxyAuthentication.Password = Password;

                var result = await ProxyManager.CheckConnection(proxyAuthentication);

                SplashScreenManager.CloseOverlayForm(overlayFormHandle);

                switch (result)
                {
                    case ConnectionStatus.Connected:
                        return true;
                    case ConnectionStatus.NotConnected:
                        AlvarioMessageBox.ShowError(I18n.GetText("UnableToConncetFENNEDORService"), this);
                        return false;
                    case ConnectionStatus.ProxyAuthenticationRequired:
                        AlvarioMessageBox.ShowError(I18n.GetText("InvalidUsernameOrPassword"), this);
                        return false;
                }
            }
            catch
            {
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
            }

            AlvarioMessageBox.ShowError("Unknown error.", this);
            return false;
        }
    }
}
