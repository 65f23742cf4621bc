/*
 * Lists each stored account as a top-level tree node. Once an account's IMAP folders have been
 * fetched in the background, it adds one child node per folder and keeps the folder in that node's
 * Tag. ReloadMailboxes clears the tree and starts one unawaited load per account. If a load fails,
 * its account node shows the error instead of folders. Selecting any node raises MailFolderChanged
 * with that node's folder, or with null and the Account type for an account node.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Fennedor.Common;
using Solterix.MailClient;
using Solterix.MailClient.IMAP;

namespace Fennedor.Windows.Forms
{
    /// <summary>
    /// The accounts, each with the folders of its mailbox.
    /// </summary>
    public class MailboxTreeControl : XtraUserControl
    {
        private readonly TreeView treeView;

        public event EventHandler<MailFolderChangedEventArgs> MailFolderChanged;

        public MailboxTreeControl()
        {
            treeView = new TreeView
            {
                Dock = DockStyle.Fill,
                HideSelection = false,
                ShowNodeToolTips = true
            };
            treeView.AfterSelect += TreeView_AfterSelect;

            Controls.Add(treeView);
        }

        /// <summary>
        /// Returns at once; each account's folders are listed in the background and added when they
        /// arrive.
        /// </summary>
        public void ReloadMailboxes()
        {
            treeView.Nodes.Clear();

            foreach (var account in FennedorAccountManager.Instance.GetAccounts())
            {
                LoadMailbox(account, treeView.Nodes.Add(account.Username));
            }
        }

        /// <summary>
        /// Being async void, nothing awaits this method, so every failure is caught below and shown
        /// on the account node.
        /// </summary>
        private async void LoadMailbox(FennedorAccount account, TreeNode accountNode)
        {
            try
            {
                var client = FennedorClientManager.Instance.GetClient(account.Username);
                // Client sign-in runs on a thread-pool thread and is not awaited; any exception it
                // throws is discarded, and folder listing goes on regardless.
                _ = Task.Run(() => { try { client.Authenticate(account.Username, account.Password); } catch { } });

                var mailAccount = new ImapMailAccount(Settings.Instance.ServiceDomain, account.Username, account.Password,
                    App.Instance.GetMailStorePath(account.Username));

                var folders = await mailAccount.GetFoldersAsync();

                // A reload in the meantime has replaced this node.
                if (accountNode.TreeView == null)
                {
                    return;
                }

                foreach (var folder in folders)
                {
                    accountNode.Nodes.Add(new TreeNode(folder.Name) { Tag = folder });
                }

                accountNode.Expand();
            }
            catch (Exception ex)
            {
                // A node shows one line only; the whole message is its tool tip.
                accountNode.Text = account.Username + " - " + ex.Message.Split('\r', '\n')[0];
                accountNode.ToolTipText = ex.Message;
            }
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var folder = e.Node.Tag as IMailFolder;

            // An account node has no Tag, so folder is null here and the type falls back to
            // Account.
            MailFolderChanged?.Invoke(this, new MailFolderChangedEventArgs(folder, folder?.Type ?? NodeType.Account));
        }
    }
}
