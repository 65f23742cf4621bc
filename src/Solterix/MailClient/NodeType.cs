/*
 * Kinds of mail-tree node: an account, its standard folders, other folders.
 */
namespace Solterix.MailClient
{
    public enum NodeType
    {
        Account,
        Inbox,
        Sent,
        Drafts,
        Trash,
        Junk,
        Folder
    }
}
