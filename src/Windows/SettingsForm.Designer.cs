namespace Fennedor.Windows
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.tabPane = new DevExpress.XtraBars.Navigation.TabPane();
            this.tabAccountsPage = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.gridPanel = new DevExpress.XtraEditors.PanelControl();
            this.accountsGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnUsername = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnConnectionStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.spacePanel = new DevExpress.XtraEditors.PanelControl();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.accountsToolbar = new DevExpress.XtraBars.Bar();
            this.bbiAddAccount = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReconnect = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteAccout = new DevExpress.XtraBars.BarButtonItem();
            this.bbiLogout = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.helpTextLabel = new DevExpress.XtraEditors.LabelControl();
            this.tabSettingsPage = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabUpdatePage = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.checkForUpdatesBtn = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.updateChannelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkForUpdatesOnStartCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tabDeveloperPage = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.environmentComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.tabProxyPage = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.btnCheckConnection = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditUseCustomProxySettings = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditUseSystemProxySettings = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNoProxy = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.edtProxyPort = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.edtProxyHost = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.edtProxyPassword = new DevExpress.XtraEditors.ButtonEdit();
            this.edtProxyUsername = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.panelButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.gridMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.timerRefreshAccounts = new System.Windows.Forms.Timer(this.components);
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.languageComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPane)).BeginInit();
            this.tabPane.SuspendLayout();
            this.tabAccountsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).BeginInit();
            this.gridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spacePanel)).BeginInit();
            this.spacePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.tabSettingsPage.SuspendLayout();
            this.tabUpdatePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updateChannelComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkForUpdatesOnStartCheckEdit.Properties)).BeginInit();
            this.tabDeveloperPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.environmentComboBoxEdit.Properties)).BeginInit();
            this.tabProxyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseCustomProxySettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSystemProxySettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNoProxy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPane
            // 
            this.tabPane.Controls.Add(this.tabAccountsPage);
            this.tabPane.Controls.Add(this.tabSettingsPage);
            this.tabPane.Controls.Add(this.tabUpdatePage);
            this.tabPane.Controls.Add(this.tabDeveloperPage);
            this.tabPane.Controls.Add(this.tabProxyPage);
            this.tabPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPane.Location = new System.Drawing.Point(0, 0);
            this.tabPane.Name = "tabPane";
            this.tabPane.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabAccountsPage,
            this.tabSettingsPage,
            this.tabUpdatePage,
            this.tabProxyPage,
            this.tabDeveloperPage});
            this.tabPane.RegularSize = new System.Drawing.Size(568, 362);
            this.tabPane.SelectedPage = this.tabAccountsPage;
            this.tabPane.Size = new System.Drawing.Size(568, 362);
            this.tabPane.TabIndex = 0;
            this.tabPane.Text = "tabPane";
            // 
            // tabAccountsPage
            // 
            this.tabAccountsPage.Caption = "FENNEDOR Accounts";
            this.tabAccountsPage.Controls.Add(this.gridPanel);
            this.tabAccountsPage.Controls.Add(this.spacePanel);
            this.tabAccountsPage.Controls.Add(this.helpTextLabel);
            this.tabAccountsPage.Name = "tabAccountsPage";
            this.tabAccountsPage.Padding = new System.Windows.Forms.Padding(15);
            this.tabAccountsPage.Size = new System.Drawing.Size(568, 333);
            // 
            // gridPanel
            // 
            this.gridPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridPanel.Controls.Add(this.accountsGrid);
            this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPanel.Location = new System.Drawing.Point(15, 83);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.Size = new System.Drawing.Size(538, 235);
            this.gridPanel.TabIndex = 1;
            // 
            // accountsGrid
            // 
            this.accountsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.accountsGrid.Location = new System.Drawing.Point(0, 0);
            this.accountsGrid.MainView = this.gridView;
            this.accountsGrid.Name = "accountsGrid";
            this.accountsGrid.Size = new System.Drawing.Size(538, 235);
            this.accountsGrid.TabIndex = 1;
            this.accountsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnUsername,
            this.gridColumnConnectionStatus});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.accountsGrid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridView_PopupMenuShowing);
            // 
            // gridColumnUsername
            // 
            this.gridColumnUsername.Caption = "Username";
            this.gridColumnUsername.FieldName = "Username";
            this.gridColumnUsername.Name = "gridColumnUsername";
            this.gridColumnUsername.OptionsColumn.AllowEdit = false;
            this.gridColumnUsername.Visible = true;
            this.gridColumnUsername.VisibleIndex = 0;
            this.gridColumnUsername.Width = 427;
            // 
            // gridColumnConnectionStatus
            // 
            this.gridColumnConnectionStatus.Caption = "Status";
            this.gridColumnConnectionStatus.FieldName = "gridColumnConnectionStatus";
            this.gridColumnConnectionStatus.Name = "gridColumnConnectionStatus";
            this.gridColumnConnectionStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnConnectionStatus.Visible = true;
            this.gridColumnConnectionStatus.VisibleIndex = 1;
            this.gridColumnConnectionStatus.Width = 200;
            // 
            // spacePanel
            // 
            this.spacePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.spacePanel.Controls.Add(this.standaloneBarDockControl1);
            this.spacePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.spacePanel.Location = new System.Drawing.Point(15, 48);
            this.spacePanel.Name = "spacePanel";
            this.spacePanel.Size = new System.Drawing.Size(538, 35);
            this.spacePanel.TabIndex = 2;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.AutoSize = true;
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Manager = this.barManager;
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(538, 28);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.accountsToolbar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiDeleteAccout,
            this.bbiAddAccount,
            this.bbiReconnect,
            this.bbiLogout});
            this.barManager.MaxItemId = 4;
            // 
            // accountsToolbar
            // 
            this.accountsToolbar.BarName = "Account Toolbar";
            this.accountsToolbar.DockCol = 0;
            this.accountsToolbar.DockRow = 0;
            this.accountsToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.accountsToolbar.FloatLocation = new System.Drawing.Point(2370, 244);
            this.accountsToolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiReconnect, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteAccout, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiLogout, true)});
            this.accountsToolbar.OptionsBar.AllowQuickCustomization = false;
            this.accountsToolbar.OptionsBar.DisableClose = true;
            this.accountsToolbar.OptionsBar.DisableCustomization = true;
            this.accountsToolbar.OptionsBar.DrawDragBorder = false;
            this.accountsToolbar.OptionsBar.UseWholeRow = true;
            this.accountsToolbar.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.accountsToolbar.Text = "Account Toolbar";
            // 
            // bbiAddAccount
            // 
            this.bbiAddAccount.Caption = "Add account";
            this.bbiAddAccount.Id = 1;
            this.bbiAddAccount.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiAddAccount.ImageOptions.SvgImage")));
            this.bbiAddAccount.Name = "bbiAddAccount";
            this.bbiAddAccount.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiAddAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiAddAccount_ItemClick);
            // 
            // bbiReconnect
            // 
            this.bbiReconnect.Caption = "Reconnect";
            this.bbiReconnect.Id = 2;
            this.bbiReconnect.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiReconnect.ImageOptions.SvgImage")));
            this.bbiReconnect.Name = "bbiReconnect";
            this.bbiReconnect.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiReconnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiReconnect_ItemClick);
            // 
            // bbiDeleteAccout
            // 
            this.bbiDeleteAccout.Caption = "Delete";
            this.bbiDeleteAccout.Id = 0;
            this.bbiDeleteAccout.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiDeleteAccout.ImageOptions.SvgImage")));
            this.bbiDeleteAccout.Name = "bbiDeleteAccout";
            this.bbiDeleteAccout.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiDeleteAccout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDeleteAccount_ItemClick);
            // 
            // bbiLogout
            // 
            this.bbiLogout.Caption = "Logout";
            this.bbiLogout.Id = 3;
            this.bbiLogout.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiLogout.ImageOptions.SvgImage")));
            this.bbiLogout.Name = "bbiLogout";
            this.bbiLogout.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiLogout.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiLogout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiLogout_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(568, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 400);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(568, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 400);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(568, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 400);
            // 
            // helpTextLabel
            // 
            this.helpTextLabel.AllowHtmlString = true;
            this.helpTextLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.helpTextLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTextLabel.Location = new System.Drawing.Point(15, 15);
            this.helpTextLabel.Name = "helpTextLabel";
            this.helpTextLabel.Padding = new System.Windows.Forms.Padding(5, 5, 5, 15);
            this.helpTextLabel.Size = new System.Drawing.Size(538, 33);
            this.helpTextLabel.TabIndex = 4;
            this.helpTextLabel.Text = "I18N_SETTINGS_ACCOUNTS_TAB_HELP";
            this.helpTextLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.helpTextLabel_HyperlinkClick);
            // 
            // tabSettingsPage
            // 
            this.tabSettingsPage.Caption = "Settings";
            this.tabSettingsPage.Controls.Add(this.labelControl4);
            this.tabSettingsPage.Controls.Add(this.languageComboBox);
            this.tabSettingsPage.Controls.Add(this.labelControl2);
            this.tabSettingsPage.Name = "tabSettingsPage";
            this.tabSettingsPage.Padding = new System.Windows.Forms.Padding(10);
            this.tabSettingsPage.Size = new System.Drawing.Size(568, 333);
            // 
            // tabUpdatePage
            // 
            this.tabUpdatePage.Caption = "Update";
            this.tabUpdatePage.Controls.Add(this.checkForUpdatesBtn);
            this.tabUpdatePage.Controls.Add(this.labelControl5);
            this.tabUpdatePage.Controls.Add(this.updateChannelComboBox);
            this.tabUpdatePage.Controls.Add(this.checkForUpdatesOnStartCheckEdit);
            this.tabUpdatePage.Controls.Add(this.labelControl1);
            this.tabUpdatePage.Name = "tabUpdatePage";
            this.tabUpdatePage.Size = new System.Drawing.Size(568, 333);
            // 
            // checkForUpdatesBtn
            // 
            this.checkForUpdatesBtn.AutoSize = true;
            this.checkForUpdatesBtn.Location = new System.Drawing.Point(20, 133);
            this.checkForUpdatesBtn.Name = "checkForUpdatesBtn";
            this.checkForUpdatesBtn.Size = new System.Drawing.Size(178, 22);
            this.checkForUpdatesBtn.TabIndex = 14;
            this.checkForUpdatesBtn.Text = "I18N_CHECK_FOR_UPDATES_NOW";
            this.checkForUpdatesBtn.Click += new System.EventHandler(this.CheckForUpdatesBtn_Click);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(20, 78);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(120, 13);
            this.labelControl5.TabIndex = 13;
            this.labelControl5.Text = "I18N_UPDATE_CHANNEL";
            // 
            // updateChannelComboBox
            // 
            this.updateChannelComboBox.EditValue = "Stable";
            this.updateChannelComboBox.Location = new System.Drawing.Point(124, 75);
            this.updateChannelComboBox.MenuManager = this.barManager;
            this.updateChannelComboBox.Name = "updateChannelComboBox";
            this.updateChannelComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.updateChannelComboBox.Properties.Items.AddRange(new object[] {
            "Stable",
            "Beta"});
            this.updateChannelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.updateChannelComboBox.Size = new System.Drawing.Size(127, 20);
            this.updateChannelComboBox.TabIndex = 12;
            // 
            // checkForUpdatesOnStartCheckEdit
            // 
            this.checkForUpdatesOnStartCheckEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkForUpdatesOnStartCheckEdit.Location = new System.Drawing.Point(20, 40);
            this.checkForUpdatesOnStartCheckEdit.Name = "checkForUpdatesOnStartCheckEdit";
            this.checkForUpdatesOnStartCheckEdit.Properties.Caption = "I18N_CHECK_FOR_UPDATES_ON_START";
            this.checkForUpdatesOnStartCheckEdit.Size = new System.Drawing.Size(524, 20);
            this.checkForUpdatesOnStartCheckEdit.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.LineVisible = true;
            this.labelControl1.Location = new System.Drawing.Point(20, 14);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(524, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "I18N_UPDATE_SETTINGS";
            // 
            // tabDeveloperPage
            // 
            this.tabDeveloperPage.Caption = "Development";
            this.tabDeveloperPage.Controls.Add(this.labelControl6);
            this.tabDeveloperPage.Controls.Add(this.environmentComboBoxEdit);
            this.tabDeveloperPage.Controls.Add(this.labelControl3);
            this.tabDeveloperPage.Name = "tabDeveloperPage";
            this.tabDeveloperPage.Size = new System.Drawing.Size(568, 333);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(20, 45);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(64, 13);
            this.labelControl6.TabIndex = 14;
            this.labelControl6.Text = "Environment:";
            // 
            // environmentComboBoxEdit
            // 
            this.environmentComboBoxEdit.EditValue = "Production";
            this.environmentComboBoxEdit.Location = new System.Drawing.Point(110, 42);
            this.environmentComboBoxEdit.MenuManager = this.barManager;
            this.environmentComboBoxEdit.Name = "environmentComboBoxEdit";
            this.environmentComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.environmentComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Production",
            "QA",
            "Staging",
            "Test"});
            this.environmentComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.environmentComboBoxEdit.Size = new System.Drawing.Size(139, 20);
            this.environmentComboBoxEdit.TabIndex = 13;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.LineVisible = true;
            this.labelControl3.Location = new System.Drawing.Point(20, 14);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(524, 13);
            this.labelControl3.TabIndex = 12;
            this.labelControl3.Text = "Development Settings";
            // 
            // tabProxyPage
            // 
            this.tabProxyPage.Caption = "Proxy";
            this.tabProxyPage.Controls.Add(this.btnCheckConnection);
            this.tabProxyPage.Controls.Add(this.checkEditUseCustomProxySettings);
            this.tabProxyPage.Controls.Add(this.checkEditUseSystemProxySettings);
            this.tabProxyPage.Controls.Add(this.checkEditNoProxy);
            this.tabProxyPage.Controls.Add(this.labelControl12);
            this.tabProxyPage.Controls.Add(this.edtProxyPort);
            this.tabProxyPage.Controls.Add(this.labelControl11);
            this.tabProxyPage.Controls.Add(this.edtProxyHost);
            this.tabProxyPage.Controls.Add(this.labelControl10);
            this.tabProxyPage.Controls.Add(this.edtProxyPassword);
            this.tabProxyPage.Controls.Add(this.edtProxyUsername);
            this.tabProxyPage.Controls.Add(this.labelControl9);
            this.tabProxyPage.Controls.Add(this.labelControl8);
            this.tabProxyPage.Controls.Add(this.labelControl7);
            this.tabProxyPage.Name = "tabProxyPage";
            this.tabProxyPage.Size = new System.Drawing.Size(568, 333);
            // 
            // btnCheckConnection
            // 
            this.btnCheckConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCheckConnection.AutoSize = true;
            this.btnCheckConnection.Location = new System.Drawing.Point(18, 292);
            this.btnCheckConnection.Name = "btnCheckConnection";
            this.btnCheckConnection.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.btnCheckConnection.Size = new System.Drawing.Size(162, 22);
            this.btnCheckConnection.TabIndex = 40;
            this.btnCheckConnection.Text = "I18N_CHECK_CONNECTION";
            this.btnCheckConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
            // 
            // checkEditUseCustomProxySettings
            // 
            this.checkEditUseCustomProxySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditUseCustomProxySettings.Location = new System.Drawing.Point(20, 101);
            this.checkEditUseCustomProxySettings.MenuManager = this.barManager;
            this.checkEditUseCustomProxySettings.Name = "checkEditUseCustomProxySettings";
            this.checkEditUseCustomProxySettings.Properties.Caption = "I18N_USE_CUSTOM_PROXY_SETTINGS";
            this.checkEditUseCustomProxySettings.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditUseCustomProxySettings.Properties.RadioGroupIndex = 1;
            this.checkEditUseCustomProxySettings.Size = new System.Drawing.Size(508, 20);
            this.checkEditUseCustomProxySettings.TabIndex = 35;
            this.checkEditUseCustomProxySettings.TabStop = false;
            this.checkEditUseCustomProxySettings.CheckedChanged += new System.EventHandler(this.checkEditUseCustomProxySettings_CheckStateChanged);
            // 
            // checkEditUseSystemProxySettings
            // 
            this.checkEditUseSystemProxySettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditUseSystemProxySettings.Location = new System.Drawing.Point(20, 66);
            this.checkEditUseSystemProxySettings.MenuManager = this.barManager;
            this.checkEditUseSystemProxySettings.Name = "checkEditUseSystemProxySettings";
            this.checkEditUseSystemProxySettings.Properties.Caption = "I18N_USE_SYSTEM_PROXY_SETTINGS";
            this.checkEditUseSystemProxySettings.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditUseSystemProxySettings.Properties.RadioGroupIndex = 1;
            this.checkEditUseSystemProxySettings.Size = new System.Drawing.Size(508, 20);
            this.checkEditUseSystemProxySettings.TabIndex = 34;
            this.checkEditUseSystemProxySettings.TabStop = false;
            // 
            // checkEditNoProxy
            // 
            this.checkEditNoProxy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkEditNoProxy.Location = new System.Drawing.Point(20, 41);
            this.checkEditNoProxy.MenuManager = this.barManager;
            this.checkEditNoProxy.Name = "checkEditNoProxy";
            this.checkEditNoProxy.Properties.Caption = "I18N_USE_NO_PROXY";
            this.checkEditNoProxy.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.checkEditNoProxy.Properties.RadioGroupIndex = 1;
            this.checkEditNoProxy.Size = new System.Drawing.Size(508, 20);
            this.checkEditNoProxy.TabIndex = 33;
            this.checkEditNoProxy.TabStop = false;
            // 
            // labelControl12
            // 
            this.labelControl12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl12.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl12.Location = new System.Drawing.Point(177, 227);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(351, 13);
            this.labelControl12.TabIndex = 46;
            this.labelControl12.Text = "I18N_PROXY_CREDENTIALS_HELP";
            // 
            // edtProxyPort
            // 
            this.edtProxyPort.Location = new System.Drawing.Point(465, 133);
            this.edtProxyPort.MenuManager = this.barManager;
            this.edtProxyPort.Name = "edtProxyPort";
            this.edtProxyPort.Size = new System.Drawing.Size(63, 20);
            this.edtProxyPort.TabIndex = 37;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(381, 136);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(95, 13);
            this.labelControl11.TabIndex = 45;
            this.labelControl11.Text = "I18N_PROXY_PORT";
            // 
            // edtProxyHost
            // 
            this.edtProxyHost.Location = new System.Drawing.Point(177, 133);
            this.edtProxyHost.MenuManager = this.barManager;
            this.edtProxyHost.Name = "edtProxyHost";
            this.edtProxyHost.Size = new System.Drawing.Size(191, 20);
            this.edtProxyHost.TabIndex = 36;
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(38, 136);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(95, 13);
            this.labelControl10.TabIndex = 44;
            this.labelControl10.Text = "I18N_PROXY_HOST";
            // 
            // edtProxyPassword
            // 
            this.edtProxyPassword.Location = new System.Drawing.Point(177, 199);
            this.edtProxyPassword.Name = "edtProxyPassword";
            editorButtonImageOptions2.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("editorButtonImageOptions2.SvgImage")));
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            this.edtProxyPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.edtProxyPassword.Properties.UseSystemPasswordChar = true;
            this.edtProxyPassword.Size = new System.Drawing.Size(351, 20);
            this.edtProxyPassword.TabIndex = 39;
            this.edtProxyPassword.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.EdtProxyPassword_ButtonClick);
            // 
            // edtProxyUsername
            // 
            this.edtProxyUsername.Location = new System.Drawing.Point(177, 169);
            this.edtProxyUsername.MenuManager = this.barManager;
            this.edtProxyUsername.Name = "edtProxyUsername";
            this.edtProxyUsername.Size = new System.Drawing.Size(351, 20);
            this.edtProxyUsername.TabIndex = 38;
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(38, 203);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(125, 13);
            this.labelControl9.TabIndex = 43;
            this.labelControl9.Text = "I18N_PROXY_PASSWORD";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(38, 172);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(122, 13);
            this.labelControl8.TabIndex = 42;
            this.labelControl8.Text = "I18N_PROXY_USERNAME";
            // 
            // labelControl7
            // 
            this.labelControl7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl7.LineVisible = true;
            this.labelControl7.Location = new System.Drawing.Point(20, 14);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(527, 13);
            this.labelControl7.TabIndex = 41;
            this.labelControl7.Text = "I18N_PROXY_SETTINGS";
            // 
            // panelButtons
            // 
            this.panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 362);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(568, 38);
            this.panelButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(479, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "I18N_CANCEL";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(389, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "I18N_OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gridMenu
            // 
            this.gridMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiReconnect, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDeleteAccout, true)});
            this.gridMenu.Manager = this.barManager;
            this.gridMenu.Name = "gridMenu";
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // bar2
            // 
            this.bar2.BarName = "Benutzerdefiniert 2";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar2.FloatLocation = new System.Drawing.Point(479, 237);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiAddAccount),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiReconnect, true)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar2.Text = "Benutzerdefiniert 2";
            // 
            // timerRefreshAccounts
            // 
            this.timerRefreshAccounts.Interval = 500;
            this.timerRefreshAccounts.Tick += new System.EventHandler(this.TimerRefreshAccounts_Tick);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.LineVisible = true;
            this.labelControl2.Location = new System.Drawing.Point(20, 14);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(524, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "I18N_COMMON_SETTINGS";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(20, 45);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(82, 13);
            this.labelControl4.TabIndex = 15;
            this.labelControl4.Text = "I18N_LANGUAGE";
            // 
            // languageComboBox
            // 
            this.languageComboBox.EditValue = "";
            this.languageComboBox.Location = new System.Drawing.Point(127, 42);
            this.languageComboBox.MenuManager = this.barManager;
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.languageComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.languageComboBox.Size = new System.Drawing.Size(417, 20);
            this.languageComboBox.TabIndex = 14;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(568, 400);
            this.Controls.Add(this.tabPane);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "I18N_SETTINGS_WINDOW_TITLE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsForm_FormClosing);
            this.Load += new System.EventHandler(this.SettingsFrom_Load);
            this.Shown += new System.EventHandler(this.SettingsForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.tabPane)).EndInit();
            this.tabPane.ResumeLayout(false);
            this.tabAccountsPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPanel)).EndInit();
            this.gridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accountsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spacePanel)).EndInit();
            this.spacePanel.ResumeLayout(false);
            this.spacePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.tabSettingsPage.ResumeLayout(false);
            this.tabSettingsPage.PerformLayout();
            this.tabUpdatePage.ResumeLayout(false);
            this.tabUpdatePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updateChannelComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkForUpdatesOnStartCheckEdit.Properties)).EndInit();
            this.tabDeveloperPage.ResumeLayout(false);
            this.tabDeveloperPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.environmentComboBoxEdit.Properties)).EndInit();
            this.tabProxyPage.ResumeLayout(false);
            this.tabProxyPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseCustomProxySettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSystemProxySettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNoProxy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProxyUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.languageComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Navigation.TabPane tabPane;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabAccountsPage;
        private DevExpress.XtraEditors.PanelControl panelButtons;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.PanelControl gridPanel;
        private DevExpress.XtraGrid.GridControl accountsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUsername;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabSettingsPage;
        private DevExpress.XtraBars.PopupMenu gridMenu;
        private DevExpress.XtraBars.BarButtonItem bbiDeleteAccout;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabUpdatePage;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ComboBoxEdit updateChannelComboBox;
        private DevExpress.XtraEditors.CheckEdit checkForUpdatesOnStartCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton checkForUpdatesBtn;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabDeveloperPage;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.ComboBoxEdit environmentComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabProxyPage;
        private DevExpress.XtraEditors.SimpleButton btnCheckConnection;
        private DevExpress.XtraEditors.CheckEdit checkEditUseCustomProxySettings;
        private DevExpress.XtraEditors.CheckEdit checkEditUseSystemProxySettings;
        private DevExpress.XtraEditors.CheckEdit checkEditNoProxy;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit edtProxyPort;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TextEdit edtProxyHost;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.ButtonEdit edtProxyPassword;
        private DevExpress.XtraEditors.TextEdit edtProxyUsername;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraEditors.LabelControl helpTextLabel;
        private DevExpress.XtraBars.BarButtonItem bbiAddAccount;
        private DevExpress.XtraBars.BarButtonItem bbiReconnect;
        private DevExpress.XtraBars.Bar accountsToolbar;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraEditors.PanelControl spacePanel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConnectionStatus;
        private System.Windows.Forms.Timer timerRefreshAccounts;
        private DevExpress.XtraBars.BarButtonItem bbiLogout;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit languageComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl2;
    }
}
