using Fennedor.Windows.Forms;
using Fennedor.Windows.Fennedor;
using Solterix.MailClient;

namespace Fennedor.Windows
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpMail;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgNew;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgMessages;
        private DevExpress.XtraBars.BarCheckItem bciShowUnreadMessageCount;
        private DevExpress.XtraBars.BarCheckItem bciShowAllMessageCount;
        private DevExpress.XtraBars.BarButtonItem bbiDelete;
        private DevExpress.XtraBars.BarButtonItem bbiNew;
        private DevExpress.XtraBars.BarButtonItem bbiReply;
        private DevExpress.XtraBars.BarButtonItem bbiForward;
        private DevExpress.XtraBars.BarButtonItem bbiReplyAll;
        private DevExpress.XtraBars.PopupMenu pmMessage;
        private DevExpress.XtraBars.BarButtonItem bbiSubjectColumn;
        private DevExpress.XtraBars.BarButtonItem bbiFromColumn;
        private DevExpress.XtraBars.BarButtonItem bbiDateColumn;
        private DevExpress.XtraBars.BarButtonItem bbiAttachmentColumn;
        private DevExpress.XtraBars.BarButtonItem bbiRefreshFeed;
        private DevExpress.XtraBars.BarEditItem beiZoom;
        private DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
        private DevExpress.XtraBars.BarButtonItem bbiManageView;
        private DevExpress.XtraBars.BarButtonItem bbiSaveCurrentView;
        private DevExpress.XtraBars.BarButtonItem bbiNewContact;
        private DevExpress.XtraScheduler.UI.RepositoryItemDuration repositoryItemDuration1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraBars.BarStaticItem bsiConnected;
        private DevExpress.XtraBars.BarButtonItem bbiSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgSettings;
        private DevExpress.XtraBars.Ribbon.RibbonPageCategory rpcSearch;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private MailboxTreeControl mailBoxTreeControl;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private MessageListControl messageListControl;
        private MailViewerControl mailViewerControl;
        private DevExpress.XtraBars.BarButtonItem bbiReloadMailbox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.mailBoxTreeControl = new MailboxTreeControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.messageListControl = new MessageListControl();
            this.mailViewerControl = new MailViewerControl();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.bbiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNew = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReply = new DevExpress.XtraBars.BarButtonItem();
            this.bbiForward = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReplyAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSubjectColumn = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFromColumn = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDateColumn = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAttachmentColumn = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefreshFeed = new DevExpress.XtraBars.BarButtonItem();
            this.beiZoom = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemZoomTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
            this.bbiManageView = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveCurrentView = new DevExpress.XtraBars.BarButtonItem();
            this.bsiConnected = new DevExpress.XtraBars.BarStaticItem();
            this.bbiSettings = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReloadMailbox = new DevExpress.XtraBars.BarButtonItem();
            this.rpMail = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgNew = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgMessages = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemDuration1 = new DevExpress.XtraScheduler.UI.RepositoryItemDuration();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.pmMessage = new DevExpress.XtraBars.PopupMenu(this.components);
            this.rpcSearch = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDuration1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.mailBoxTreeControl);
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.splitContainerControl2);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 310;
            // 
            // mailBoxTreeControl
            // 
            resources.ApplyResources(this.mailBoxTreeControl, "mailBoxTreeControl");
            this.mailBoxTreeControl.Name = "mailBoxTreeControl";
            this.mailBoxTreeControl.MailFolderChanged += new System.EventHandler<MailFolderChangedEventArgs>(this.mailBoxTreeControl_MailFolderChanged);
            // 
            // splitContainerControl2
            // 
            resources.ApplyResources(this.splitContainerControl2, "splitContainerControl2");
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.messageListControl);
            resources.ApplyResources(this.splitContainerControl2.Panel1, "splitContainerControl2.Panel1");
            this.splitContainerControl2.Panel2.Controls.Add(this.mailViewerControl);
            resources.ApplyResources(this.splitContainerControl2.Panel2, "splitContainerControl2.Panel2");
            this.splitContainerControl2.SplitterPosition = 366;
            // 
            // messageListControl
            // 
            resources.ApplyResources(this.messageListControl, "messageListControl");
            this.messageListControl.MailFolder = null;
            this.messageListControl.Name = "messageListControl";
            this.messageListControl.FocusedMessageChanged += new System.EventHandler(this.messageListControl_FocusedMessageChanged);
            this.messageListControl.SelectionChanged += new System.EventHandler(this.MessageListControl_SelectionChanged);
            // 
            // mailViewerControl
            // 
            resources.ApplyResources(this.mailViewerControl, "mailViewerControl");
            this.mailViewerControl.Name = "mailViewerControl";
            this.mailViewerControl.ZoomFactor = 1F;
            // 
            // ribbonControl
            // 
            this.ribbonControl.AllowMinimizeRibbon = false;
            this.ribbonControl.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControl.Categories")))});
            this.ribbonControl.ColorScheme = DevExpress.XtraBars.Ribbon.RibbonControlColorScheme.Purple;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.bbiDelete,
            this.bbiNew,
            this.bbiReply,
            this.bbiForward,
            this.bbiReplyAll,
            this.bbiSubjectColumn,
            this.bbiFromColumn,
            this.bbiDateColumn,
            this.bbiAttachmentColumn,
            this.bbiRefreshFeed,
            this.beiZoom,
            this.bbiManageView,
            this.bbiSaveCurrentView,
            this.bsiConnected,
            this.bbiSettings,
            this.bbiReloadMailbox});
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.MaxItemId = 3;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpMail});
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemZoomTrackBar1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemDuration1});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2019;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.StatusBar = this.ribbonStatusBar1;
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // bbiDelete
            // 
            resources.ApplyResources(this.bbiDelete, "bbiDelete");
            this.bbiDelete.Id = 6;
            this.bbiDelete.ImageOptions.SvgImage = global::Fennedor.Windows.Properties.Resources.delete;
            this.bbiDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
            this.bbiDelete.Name = "bbiDelete";
            this.bbiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDelete_ItemClick);
            // 
            // bbiNew
            // 
            resources.ApplyResources(this.bbiNew, "bbiNew");
            this.bbiNew.Id = 7;
            this.bbiNew.ImageOptions.Image = global::Fennedor.Windows.Properties.Resources.new_mail_32;
            this.bbiNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.bbiNew.Name = "bbiNew";
            this.bbiNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiNew_ItemClick);
            // 
            // bbiReply
            // 
            resources.ApplyResources(this.bbiReply, "bbiReply");
            this.bbiReply.Id = 8;
            this.bbiReply.ImageOptions.Image = global::Fennedor.Windows.Properties.Resources.reply_32;
            this.bbiReply.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R));
            this.bbiReply.Name = "bbiReply";
            this.bbiReply.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiReply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiReply_ItemClick);
            // 
            // bbiForward
            // 
            resources.ApplyResources(this.bbiForward, "bbiForward");
            this.bbiForward.Id = 9;
            this.bbiForward.ImageOptions.Image = global::Fennedor.Windows.Properties.Resources.forward_32;
            this.bbiForward.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
            this.bbiForward.Name = "bbiForward";
            this.bbiForward.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiForward.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiForward_ItemClick);
            // 
            // bbiReplyAll
            // 
            resources.ApplyResources(this.bbiReplyAll, "bbiReplyAll");
            this.bbiReplyAll.Id = 10;
            this.bbiReplyAll.ImageOptions.Image = global::Fennedor.Windows.Properties.Resources.reply_all2_32;
            this.bbiReplyAll.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) | System.Windows.Forms.Keys.R));
            this.bbiReplyAll.Name = "bbiReplyAll";
            this.bbiReplyAll.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiReplyAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiReplyAll_ItemClick);
            // 
            // bbiSubjectColumn
            // 
            this.bbiSubjectColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiSubjectColumn, "bbiSubjectColumn");
            this.bbiSubjectColumn.CloseSubMenuOnClick = false;
            this.bbiSubjectColumn.Id = 25;
            this.bbiSubjectColumn.Name = "bbiSubjectColumn";
            // 
            // bbiFromColumn
            // 
            this.bbiFromColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiFromColumn, "bbiFromColumn");
            this.bbiFromColumn.CloseSubMenuOnClick = false;
            this.bbiFromColumn.Id = 26;
            this.bbiFromColumn.Name = "bbiFromColumn";
            // 
            // bbiDateColumn
            // 
            this.bbiDateColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiDateColumn, "bbiDateColumn");
            this.bbiDateColumn.CloseSubMenuOnClick = false;
            this.bbiDateColumn.Id = 27;
            this.bbiDateColumn.Name = "bbiDateColumn";
            // 
            // bbiAttachmentColumn
            // 
            this.bbiAttachmentColumn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.bbiAttachmentColumn, "bbiAttachmentColumn");
            this.bbiAttachmentColumn.CloseSubMenuOnClick = false;
            this.bbiAttachmentColumn.Id = 29;
            this.bbiAttachmentColumn.Name = "bbiAttachmentColumn";
            // 
            // bbiRefreshFeed
            // 
            resources.ApplyResources(this.bbiRefreshFeed, "bbiRefreshFeed");
            this.bbiRefreshFeed.Id = 35;
            this.bbiRefreshFeed.Name = "bbiRefreshFeed";
            // 
            // beiZoom
            // 
            this.beiZoom.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.beiZoom.Edit = this.repositoryItemZoomTrackBar1;
            this.beiZoom.EditValue = 10;
            resources.ApplyResources(this.beiZoom, "beiZoom");
            this.beiZoom.Id = 38;
            this.beiZoom.Name = "beiZoom";
            this.beiZoom.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemZoomTrackBar1
            // 
            this.repositoryItemZoomTrackBar1.Alignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemZoomTrackBar1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemZoomTrackBar1.Maximum = 19;
            this.repositoryItemZoomTrackBar1.Middle = 10;
            this.repositoryItemZoomTrackBar1.Minimum = 1;
            this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
            // 
            // bbiManageView
            // 
            resources.ApplyResources(this.bbiManageView, "bbiManageView");
            this.bbiManageView.Enabled = false;
            this.bbiManageView.Id = 42;
            this.bbiManageView.Name = "bbiManageView";
            // 
            // bbiSaveCurrentView
            // 
            resources.ApplyResources(this.bbiSaveCurrentView, "bbiSaveCurrentView");
            this.bbiSaveCurrentView.Enabled = false;
            this.bbiSaveCurrentView.Id = 43;
            this.bbiSaveCurrentView.Name = "bbiSaveCurrentView";
            // 
            // bsiConnected
            // 
            this.bsiConnected.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.bsiConnected, "bsiConnected");
            this.bsiConnected.Id = 97;
            this.bsiConnected.Name = "bsiConnected";
            this.bsiConnected.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiSettings
            // 
            resources.ApplyResources(this.bbiSettings, "bbiSettings");
            this.bbiSettings.Id = 103;
            this.bbiSettings.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("bbiSettings.ImageOptions.Image")));
            this.bbiSettings.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("bbiSettings.ImageOptions.LargeImage")));
            this.bbiSettings.ImageOptions.SvgImage = global::Fennedor.Windows.Properties.Resources.settings;
            this.bbiSettings.Name = "bbiSettings";
            this.bbiSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiSettings_ItemClick);
            // 
            // bbiReloadMailbox
            // 
            resources.ApplyResources(this.bbiReloadMailbox, "bbiReloadMailbox");
            this.bbiReloadMailbox.Id = 2;
            this.bbiReloadMailbox.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("bbiReloadMailbox.ImageOptions.SvgImage")));
            this.bbiReloadMailbox.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.bbiReloadMailbox.Name = "bbiReloadMailbox";
            this.bbiReloadMailbox.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiReloadMailbox.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiReloadMailbox_ItemClick);
            // 
            // rpMail
            // 
            this.rpMail.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgNew,
            this.rpgMessages,
            this.rpgSettings});
            this.rpMail.Name = "rpMail";
            this.rpMail.Tag = "Mail";
            resources.ApplyResources(this.rpMail, "rpMail");
            // 
            // rpgNew
            // 
            this.rpgNew.ItemLinks.Add(this.bbiNew);
            this.rpgNew.ItemLinks.Add(this.bbiReply, true);
            this.rpgNew.ItemLinks.Add(this.bbiReplyAll);
            this.rpgNew.ItemLinks.Add(this.bbiForward);
            this.rpgNew.Name = "rpgNew";
            this.rpgNew.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgNew, "rpgNew");
            // 
            // rpgMessages
            // 
            this.rpgMessages.AllowTextClipping = false;
            this.rpgMessages.ItemLinks.Add(this.bbiReloadMailbox);
            this.rpgMessages.ItemLinks.Add(this.bbiDelete);
            this.rpgMessages.Name = "rpgMessages";
            this.rpgMessages.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgMessages, "rpgMessages");
            // 
            // rpgSettings
            // 
            this.rpgSettings.AllowTextClipping = false;
            this.rpgSettings.ItemLinks.Add(this.bbiSettings);
            this.rpgSettings.Name = "rpgSettings";
            this.rpgSettings.ShowCaptionButton = false;
            resources.ApplyResources(this.rpgSettings, "rpgSettings");
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemDuration1
            // 
            this.repositoryItemDuration1.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repositoryItemDuration1, "repositoryItemDuration1");
            this.repositoryItemDuration1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDuration1.Buttons"))))});
            this.repositoryItemDuration1.DisabledStateText = null;
            this.repositoryItemDuration1.Name = "repositoryItemDuration1";
            this.repositoryItemDuration1.ShowEmptyItem = true;
            this.repositoryItemDuration1.ValidateOnEnterKey = true;
            // 
            // ribbonStatusBar1
            // 
            this.ribbonStatusBar1.ItemLinks.Add(this.bsiConnected);
            this.ribbonStatusBar1.ItemLinks.Add(this.beiZoom, true);
            resources.ApplyResources(this.ribbonStatusBar1, "ribbonStatusBar1");
            this.ribbonStatusBar1.Name = "ribbonStatusBar1";
            this.ribbonStatusBar1.Ribbon = this.ribbonControl;
            // 
            // pmMessage
            // 
            this.pmMessage.ItemLinks.Add(this.bbiReply);
            this.pmMessage.ItemLinks.Add(this.bbiReplyAll);
            this.pmMessage.ItemLinks.Add(this.bbiForward);
            this.pmMessage.ItemLinks.Add(this.bbiDelete, true);
            this.pmMessage.Name = "pmMessage";
            this.pmMessage.Ribbon = this.ribbonControl;
            // 
            // rpcSearch
            // 
            resources.ApplyResources(this.rpcSearch, "rpcSearch");
            this.rpcSearch.Name = "rpcSearch";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.ribbonControl);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar1;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDuration1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmMessage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
