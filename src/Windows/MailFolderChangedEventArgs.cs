/*
 * Immutable event payload that names the mail folder that changed and the node type involved.
 */
using Solterix.MailClient;
using System;

namespace Fennedor.Windows
{
    public class MailFolderChangedEventArgs : EventArgs
    {
        public IMailFolder Folder { get; }
        public NodeType Type { get; }

        public MailFolderChangedEventArgs(IMailFolder folder, NodeType type)
        {
            Folder = folder;
            Type = type;
        }
    }
}
