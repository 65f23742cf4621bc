/*
 * A DevExpress wizard form that either registers a new account (email, PIN check, password) or
 * signs in to an existing one, then stores it locally. The SelectedPageChanging handler runs the
 * server step for the page being left when moving forward. Any exception cancels the move and
 * shows its message, so the user stays on that page. All server calls share one client, created on
 * first use with the username typed at that moment. Both paths end in AddAccount, which
 * authenticates, loads the keys and saves the account.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Fennedor.Windows.Forms;
using Fennedor.Client;
using Solterix.Common;
using Solterix.Pgp;

namespace Fennedor.Windows
{
	/// <summary>
	/// Shows a wizard to create a new FENNEDOR account or  add a FENNEDOR account to the application.
	/// </summary>
	public class AccountSetupWizard : XtraForm
	{
		#region Fields

		/// <summary>
		/// Created lazily by GetClient and reused for every later call, so it keeps the username
		/// that was read when it was built.
		/// </summary>
		private FennedorClient _client;

		private System.ComponentModel.IContainer components;
		private WizardControl wizardControl;
		private WelcomeWizardPage welcomePage;
		private CompletionWizardPage completionWizardPage;
		private TextEdit textEditEmailAddress;
		private Label label1;
		private WizardPage validationPage;
		private LabelControl labelValidationHelpText;
		private LabelControl labelControl1;
		private Label label2;
		private TextEdit textEditRegistrationPin;
		private WizardPage setPasswordPage;
		private Label label4;
		private Label label3;
		private ButtonEdit edtPasswordConfirm;
		private LabelControl labelControl2;
		private Label label5;
		private TextEdit textEditUsername;
		private ButtonEdit edtPassword;
		private LabelControl labelControl3;
		private WizardPage emailAddressPage;
		private RadioGroup radioGroupWizardAction;
		private LabelControl labelWelcomeHelp;
		private ButtonEdit edtExistingAccountPassword;
		private Label labelExistingAccountPassword;
		private PictureBox okImage;

		#endregion
		#region Properties

		/// <summary>
		/// Gets if the user has choosen to create a new account. If false, he has to add an existing account.
		/// </summary>
		public bool IsNewAccount
		{
			// Index 0 is the first radio item; any other index is treated as adding an existing
			// account.
			get { return this.radioGroupWizardAction.SelectedIndex == 0; }
		}

		/// <summary>
		/// Gets the username to create or add to FENNEDOR.
		/// </summary>
		public string Username
		{
			get { return this.textEditEmailAddress.Text.Trim().ToLower(); }
		}

		/// <summary>
		/// Gets the password entered for the new account.
		/// </summary>
		public string Password
		{
			// Reads edtPassword only; on the existing-account path the password comes from
			// edtExistingAccountPassword instead.
			get { return this.edtPassword.Text.Trim(); }
		}

		#endregion

		#region Construction

		public AccountSetupWizard()
		{
			this.InitializeComponent();

			// Must follow InitializeComponent, because it uses controls created there.
			this.SetupControls();
		}

		#endregion

		#region Private Methods

		private void SetupControls()
		{
			this.okImage.Image = SvgImages.GetImage("ok", new Size(60,60));

			I18n.Localize(this);

			// The radio item descriptions are set explicitly after the form is localized.
			this.radioGroupWizardAction.Properties.Items[0].Description = I18n.GetText("I18N_CREATE_ACCOUNT_WIZARD_WELCOME_ACTION_1");
			this.radioGroupWizardAction.Properties.Items[1].Description = I18n.GetText("I18N_CREATE_ACCOUNT_WIZARD_WELCOME_ACTION_2");
		}

		private FennedorClient GetClient()
		{
			if (this._client == null)
			{
				this._client = new FennedorClient(Singleton<Settings>.Instance.ServiceUrl, this.Username, App.Instance.GetDeviceId());
				// The handler is attached once, when the client is created, so any call that
				// raises the event shows the two-factor dialog.
				this._client.TwoFactorAuthenticationNeeded += (sender, ea) =>
				{
					this.ShowFennedorTwoFactorAutentication(this._client, ea);
				};
			}

			return this._client;
		}

		public void ShowFennedorTwoFactorAutentication(FennedorClient client, TwoFactorAuthenticationNeededEventArgs ea)
		{
			// Invoke runs the dialog on the form's thread and waits for it, so the event args are
			// filled in before this method returns.
			this.Invoke(new Action(() =>
			{
				using (FennedorTwoFactorAuthenticationForm frm = new FennedorTwoFactorAuthenticationForm(client))
				{
					if (frm.ShowDialog(this) == DialogResult.OK)
					{
						// On OK the device is marked trusted and the code is passed back; any
						// other dialog result sets Cancel instead.
						ea.SetAsTrustedDevice = true;
						ea.AuthCode = frm.AuthCode;
					}
					else
					{
						ea.Cancel = true;
					}
				}
			}));
		}

		#endregion

		#region Events

		private void wizardControl_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
		{
			if (e.Page == this.emailAddressPage)
			{
				this.textEditEmailAddress.Focus();
			}

			if (e.Page == this.validationPage)
			{
				this.textEditRegistrationPin.Focus();
			}

			// Set the username and focus to password edit.
			if (e.Page == this.setPasswordPage)
			{
				this.textEditUsername.Text = this.Username;
				this.edtPassword.Focus();
			}
		}

		private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
		{
			// Only work of moving forward.
			if (e.Direction != Direction.Forward)
			{
				return;
			}

			try
			{
				// The server calls below are synchronous, so a wait cursor is shown; finally
				// resets it on every path.
				this.Cursor = Cursors.WaitCursor;

				// The user has finished the welcome page. He has two choice
				// so create a new account or adding an existing.
				if (e.PrevPage == this.welcomePage)
				{
					// If the user wants to add an existing account, show the password control.
					this.labelExistingAccountPassword.Visible = !this.IsNewAccount;
					// Set when leaving the welcome page, so the email page shows the password
					// field only for an existing account.
					this.edtExistingAccountPassword.Visible = !this.IsNewAccount;
				}

				// The user has given the username
				else if (e.PrevPage == this.emailAddressPage)
				{
					// Try if he wants to create a new account. The user has to validate the address.
					if (this.IsNewAccount)
					{
						this.RegisterAddress();
					}
					// He wants to add an existing account. Sign in with the given password and store the account.
					else
					{
						this.AddExistingAccount();
						// Skips the validation and password pages and jumps straight to
						// completion.
						e.Page = this.completionWizardPage;
					}
				}

				// The user has given us the address validation pin
				else if (e.PrevPage == this.validationPage)
				{
					this.ValidateRegistrationVerifier();
				}

				// Last page. Create the account
				else if (e.PrevPage == this.setPasswordPage)
				{
					this.CreateNewAccount();
				}
			}
			catch (Exception ex)
			{
				// Cancelling keeps the user on the current page so the input can be corrected.
				e.Cancel = true;

				this.Cursor = Cursors.Default;

				AlvarioMessageBox.ShowError(ex.Message, null);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void RegisterAddress()
		{
			// Sends the address to the server; the PIN entered on the next page is checked against
			// it.
			this.GetClient().RegisterAccount(this.Username);
		}

		private void AddExistingAccount()
		{
			string password = this.edtExistingAccountPassword.Text.Trim();

			AddAccount(this.Username, password);
		}

		private void ValidateRegistrationVerifier()
		{
			string pin = this.textEditRegistrationPin.Text.Trim();
			// The address returned by the server must equal Username; a mismatch throws, and the
			// page-changing handler turns that into a cancelled move.
			if (!this.GetClient().ValidateRegistrationVerifier(pin).Address.Equals(this.Username))
			{
				throw new Exception(I18n.GetText("InvalidRegistrationPin"));
			}
		}

		private void CreateNewAccount()
		{
			string pin = this.textEditRegistrationPin.Text.Trim();
			string password = this.edtPassword.Text.Trim();
			string passwordConfirmed = this.edtPasswordConfirm.Text.Trim();
			// Compared after trimming, so "abc " and "abc" count as the same.
			if (!passwordConfirmed.Equals(password))
			{
				throw new Exception(I18n.GetText("ThePasswordsAreNotTheSame"));
			}

			this.GetClient().CreateAccount(this.Username, password, pin);

			// A newly created account is then stored through the same path as an existing one.
			AddAccount(this.Username, password);
		}

		private void AddAccount(string username, string password)
		{
			FennedorClient client = this.GetClient();

			// Authentication must succeed before the keys can be read; a failure throws and
			// cancels the page change.
			client.Authenticate(username, password);

			var keys =  client.GetKeys();
			var secretKey = PgpUtils.LoadSecretKeyFromString(keys.PgpSecretKey);
			// True only when a password key is present and its encrypted value is non-empty.
			bool usePassswordKey = keys.PasswordKey != null && !string.IsNullOrEmpty(keys.PasswordKey.EncryptedPasswordKey);
			
			FennedorAccountManager.Instance.SaveAccount(username, password, secretKey, usePassswordKey);
		}

		private void wizardControl_CancelClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Both Cancel and Finish simply close the form; the account is already saved before
			// the completion page is reached.
			this.Close();
		}

		private void wizardControl_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Close();
		}

		private void edtPassword_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// The button toggles masking, so the typed password can be shown or hidden.
			this.edtPassword.Properties.UseSystemPasswordChar = !this.edtPassword.Properties.UseSystemPasswordChar;
		}

		private void edtPasswordConfirm_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			this.edtPasswordConfirm.Properties.UseSystemPasswordChar = !this.edtPasswordConfirm.Properties.UseSystemPasswordChar;
		}

		private void edtExistingAccountPassword_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			this.edtExistingAccountPassword.Properties.UseSystemPasswordChar = !this.edtExistingAccountPassword.Properties.UseSystemPasswordChar;
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order in Pages.AddRange sets forward navigation: welcome, email, validation,
		/// password, completion. The I18N_ texts set here are followed by the I18n.Localize call in
		/// SetupControls.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSetupWizard));
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
			this.wizardControl = new WizardControl();
			this.welcomePage = new WelcomeWizardPage();
			this.labelWelcomeHelp = new LabelControl();
			this.radioGroupWizardAction = new RadioGroup();
			this.completionWizardPage = new CompletionWizardPage();
			this.labelControl3 = new LabelControl();
			this.validationPage = new WizardPage();
			this.textEditRegistrationPin = new TextEdit();
			this.label2 = new Label();
			this.labelValidationHelpText = new LabelControl();
			this.setPasswordPage = new WizardPage();
			this.edtPassword = new ButtonEdit();
			this.labelControl2 = new LabelControl();
			this.textEditUsername = new TextEdit();
			this.edtPasswordConfirm = new ButtonEdit();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.emailAddressPage = new WizardPage();
			this.edtExistingAccountPassword = new ButtonEdit();
			this.textEditEmailAddress = new TextEdit();
			this.labelExistingAccountPassword = new Label();
			this.label1 = new Label();
			this.labelControl1 = new LabelControl();
			this.okImage = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
			this.wizardControl.SuspendLayout();
			this.welcomePage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupWizardAction.Properties)).BeginInit();
			this.completionWizardPage.SuspendLayout();
			this.validationPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditRegistrationPin.Properties)).BeginInit();
			this.setPasswordPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordConfirm.Properties)).BeginInit();
			this.emailAddressPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExistingAccountPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditEmailAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.okImage)).BeginInit();
			this.SuspendLayout();
			// 
			// wizardControl
			// 
			this.wizardControl.Controls.Add(this.welcomePage);
			this.wizardControl.Controls.Add(this.completionWizardPage);
			this.wizardControl.Controls.Add(this.validationPage);
			this.wizardControl.Controls.Add(this.setPasswordPage);
			this.wizardControl.Controls.Add(this.emailAddressPage);
			this.wizardControl.Dock = DockStyle.Fill;
			this.wizardControl.Location = new Point(0, 0);
			this.wizardControl.Name = "wizardControl";
			this.wizardControl.Pages.AddRange(new BaseWizardPage[] {
				this.welcomePage,
				this.emailAddressPage,
				this.validationPage,
				this.setPasswordPage,
				this.completionWizardPage});
			this.wizardControl.Size = new Size(585, 383);
			this.wizardControl.Text = "I18N_CREATE_ACCOUNT_WIZARD_TITLE";
			this.wizardControl.WizardStyle = WizardStyle.WizardAero;
			this.wizardControl.SelectedPageChanged += new WizardPageChangedEventHandler(this.wizardControl_SelectedPageChanged);
			this.wizardControl.SelectedPageChanging += new WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
			this.wizardControl.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_CancelClick);
			this.wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl_FinishClick);
			// 
			// welcomePage
			// 
			this.welcomePage.Controls.Add(this.labelWelcomeHelp);
			this.welcomePage.Controls.Add(this.radioGroupWizardAction);
			this.welcomePage.IntroductionText = "This wizard helps you to create a new FENNEDOR account.";
			this.welcomePage.Name = "welcomePage";
			this.welcomePage.Size = new Size(525, 215);
			this.welcomePage.Text = "I18N_CREATE_ACCOUNT_WIZARD_WELCOME_PAGE_TITLE";
			// 
			// labelWelcomeHelp
			// 
			this.labelWelcomeHelp.Location = new Point(0, 20);
			this.labelWelcomeHelp.Name = "labelWelcomeHelp";
			this.labelWelcomeHelp.Size = new Size(288, 13);
			this.labelWelcomeHelp.TabIndex = 1;
			this.labelWelcomeHelp.Text = "I18N_CREATE_ACCOUNT_WIZARD_WELCOME_PAGE_HELP";
			// 
			// radioGroupWizardAction
			// 
			this.radioGroupWizardAction.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.radioGroupWizardAction.Location = new Point(0, 74);
			this.radioGroupWizardAction.Name = "radioGroupWizardAction";
			this.radioGroupWizardAction.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioGroupWizardAction.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "I18N_CREATE_ACCOUNT_WIZARD_WELCOME_ACTION_1"),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "I18N_CREATE_ACCOUNT_WIZARD_WELCOME_ACTION_2")});
			this.radioGroupWizardAction.Size = new Size(525, 87);
			this.radioGroupWizardAction.TabIndex = 2;
			// 
			// completionWizardPage
			// 
			this.completionWizardPage.AllowCancel = false;
			this.completionWizardPage.Controls.Add(this.okImage);
			this.completionWizardPage.Controls.Add(this.labelControl3);
			this.completionWizardPage.FinishText = "";
			this.completionWizardPage.Name = "completionWizardPage";
			this.completionWizardPage.ProceedText = "";
			this.completionWizardPage.Size = new Size(525, 215);
			this.completionWizardPage.Text = "I18N_CREATE_ACCOUNT_WIZARD_COMPLETION_PAGE_TITLE";
			// 
			// labelControl3
			// 
			this.labelControl3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelControl3.AutoSizeMode = LabelAutoSizeMode.None;
			this.labelControl3.Location = new Point(87, 73);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new Size(421, 60);
			this.labelControl3.TabIndex = 11;
			this.labelControl3.Text = "I18N_CREATE_ACCOUNT_WIZARD_COMPLETION_PAGE_MESSAGE";
			// 
			// validationPage
			// 
			this.validationPage.Controls.Add(this.textEditRegistrationPin);
			this.validationPage.Controls.Add(this.label2);
			this.validationPage.Controls.Add(this.labelValidationHelpText);
			this.validationPage.DescriptionText = "Geben Sie die PIN für die Adressvalidierung ein";
			this.validationPage.Name = "validationPage";
			this.validationPage.Size = new Size(525, 215);
			this.validationPage.Text = "I18N_CREATE_ACCOUNT_WIZARD_VALIDATION_PAGE_TITLE";
			// 
			// textEditRegistrationPin
			// 
			this.textEditRegistrationPin.Location = new Point(117, 91);
			this.textEditRegistrationPin.Name = "textEditRegistrationPin";
			this.textEditRegistrationPin.Size = new Size(61, 20);
			this.textEditRegistrationPin.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(0, 94);
			this.label2.Name = "label2";
			this.label2.Size = new Size(334, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "I18N_CREATE_ACCOUNT_WIZARD_VALIDATION_PAGE_PIN_LABEL";
			// 
			// labelValidationHelpText
			// 
			this.labelValidationHelpText.Location = new Point(0, 20);
			this.labelValidationHelpText.Name = "labelValidationHelpText";
			this.labelValidationHelpText.Size = new Size(299, 13);
			this.labelValidationHelpText.TabIndex = 0;
			this.labelValidationHelpText.Text = "I18N_CREATE_ACCOUNT_WIZARD_VALIDATION_PAGE_HELP";
			// 
			// setPasswordPage
			// 
			this.setPasswordPage.Controls.Add(this.edtPassword);
			this.setPasswordPage.Controls.Add(this.labelControl2);
			this.setPasswordPage.Controls.Add(this.textEditUsername);
			this.setPasswordPage.Controls.Add(this.edtPasswordConfirm);
			this.setPasswordPage.Controls.Add(this.label5);
			this.setPasswordPage.Controls.Add(this.label4);
			this.setPasswordPage.Controls.Add(this.label3);
			this.setPasswordPage.DescriptionText = "Geben Sie ein Passwort für Ihr neues FENNEDOR Konto ein.";
			this.setPasswordPage.Name = "setPasswordPage";
			this.setPasswordPage.Size = new Size(525, 215);
			this.setPasswordPage.Text = "I18N_CREATE_ACCOUNT_WIZARD_PASSWORD_PAGE_TITLE";
			// 
			// edtPassword
			// 
			this.edtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.edtPassword.Location = new Point(135, 106);
			this.edtPassword.Name = "edtPassword";
			editorButtonImageOptions1.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions1.SvgImage")));
			editorButtonImageOptions1.SvgImageSize = new Size(16, 16);
			this.edtPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.edtPassword.Properties.UseSystemPasswordChar = true;
			this.edtPassword.Size = new Size(339, 22);
			this.edtPassword.TabIndex = 4;
			this.edtPassword.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtPassword_ButtonClick);
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new Point(0, 20);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(295, 13);
			this.labelControl2.TabIndex = 0;
			this.labelControl2.Text = "I18N_CREATE_ACCOUNT_WIZARD_PASSWORD_PAGE_HELP";
			// 
			// textEditUsername
			// 
			this.textEditUsername.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textEditUsername.Location = new Point(135, 80);
			this.textEditUsername.Name = "textEditUsername";
			this.textEditUsername.Properties.ReadOnly = true;
			this.textEditUsername.Size = new Size(339, 20);
			this.textEditUsername.TabIndex = 2;
			// 
			// edtPasswordConfirm
			// 
			this.edtPasswordConfirm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.edtPasswordConfirm.Location = new Point(135, 134);
			this.edtPasswordConfirm.Name = "edtPasswordConfirm";
			editorButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
			editorButtonImageOptions2.SvgImageSize = new Size(16, 16);
			this.edtPasswordConfirm.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.edtPasswordConfirm.Properties.UseSystemPasswordChar = true;
			this.edtPasswordConfirm.Size = new Size(339, 22);
			this.edtPasswordConfirm.TabIndex = 6;
			this.edtPasswordConfirm.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtPasswordConfirm_ButtonClick);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(0, 83);
			this.label5.Name = "label5";
			this.label5.Size = new Size(343, 13);
			this.label5.TabIndex = 1;
			this.label5.Text = "I18N_CREATE_ACCOUNT_WIZARD_PASSWORD_PAGE_EMAIL_LABEL";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(0, 138);
			this.label4.Name = "label4";
			this.label4.Size = new Size(423, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "I18N_CREATE_ACCOUNT_WIZARD_PASSWORD_PAGE_PASSWORD_CONFIRM_LABEL";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(0, 110);
			this.label3.Name = "label3";
			this.label3.Size = new Size(370, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "I18N_CREATE_ACCOUNT_WIZARD_PASSWORD_PAGE_PASSWORD_LABEL";
			// 
			// emailAddressPage
			// 
			this.emailAddressPage.Controls.Add(this.edtExistingAccountPassword);
			this.emailAddressPage.Controls.Add(this.textEditEmailAddress);
			this.emailAddressPage.Controls.Add(this.labelExistingAccountPassword);
			this.emailAddressPage.Controls.Add(this.label1);
			this.emailAddressPage.Controls.Add(this.labelControl1);
			this.emailAddressPage.Name = "emailAddressPage";
			this.emailAddressPage.Size = new Size(525, 215);
			this.emailAddressPage.Text = "I18N_CREATE_ACCOUNT_WIZARD_EMAIL_PAGE_TITLE";
			// 
			// edtExistingAccountPassword
			// 
			this.edtExistingAccountPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.edtExistingAccountPassword.Location = new Point(102, 103);
			this.edtExistingAccountPassword.Name = "edtExistingAccountPassword";
			editorButtonImageOptions3.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions3.SvgImage")));
			editorButtonImageOptions3.SvgImageSize = new Size(16, 16);
			this.edtExistingAccountPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
			this.edtExistingAccountPassword.Properties.UseSystemPasswordChar = true;
			this.edtExistingAccountPassword.Size = new Size(402, 22);
			this.edtExistingAccountPassword.TabIndex = 4;
			this.edtExistingAccountPassword.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtExistingAccountPassword_ButtonClick);
			// 
			// textEditEmailAddress
			// 
			this.textEditEmailAddress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textEditEmailAddress.Location = new Point(102, 77);
			this.textEditEmailAddress.Name = "textEditEmailAddress";
			this.textEditEmailAddress.Size = new Size(402, 20);
			this.textEditEmailAddress.TabIndex = 2;
			// 
			// labelExistingAccountPassword
			// 
			this.labelExistingAccountPassword.AutoSize = true;
			this.labelExistingAccountPassword.Location = new Point(0, 107);
			this.labelExistingAccountPassword.Name = "labelExistingAccountPassword";
			this.labelExistingAccountPassword.Size = new Size(343, 13);
			this.labelExistingAccountPassword.TabIndex = 3;
			this.labelExistingAccountPassword.Text = "I18N_CREATE_ACCOUNT_WIZARD_EMAIL_PAGE_PASSWORD_LABEL";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(0, 80);
			this.label1.Name = "label1";
			this.label1.Size = new Size(316, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "I18N_CREATE_ACCOUNT_WIZARD_EMAIL_PAGE_EMAIL_LABEL";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new Point(0, 20);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new Size(268, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "I18N_CREATE_ACCOUNT_WIZARD_EMAIL_PAGE_HELP";
			// 
			// okImage
			// 
			this.okImage.Location = new Point(0, 73);
			this.okImage.Name = "okImage";
			this.okImage.Size = new Size(60, 60);
			this.okImage.TabIndex = 12;
			this.okImage.TabStop = false;
			// 
			// AccountSetupWizard
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(585, 383);
			this.Controls.Add(this.wizardControl);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateAccountWizard";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "I18N_CREATE_ACCOUNT_WIZARD_TITLE";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
			this.wizardControl.ResumeLayout(false);
			this.welcomePage.ResumeLayout(false);
			this.welcomePage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupWizardAction.Properties)).EndInit();
			this.completionWizardPage.ResumeLayout(false);
			this.validationPage.ResumeLayout(false);
			this.validationPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEditRegistrationPin.Properties)).EndInit();
			this.setPasswordPage.ResumeLayout(false);
			this.setPasswordPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditUsername.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPasswordConfirm.Properties)).EndInit();
			this.emailAddressPage.ResumeLayout(false);
			this.emailAddressPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtExistingAccountPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditEmailAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.okImage)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
