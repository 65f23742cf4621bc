/*
 * Loads and deletes the messages of one IMAP folder, each operation on its own connection through
 * the account's RunAsync. LoadMailsAsync replaces MailItems with summaries fetched read-only.
 * DeleteMailsAsync removes items on the server, then from MailItems and the local message store.
 * Both, and ImapMailItem, open the folder through OpenAsync, which guards UIDs against a changed
 * UIDVALIDITY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MailKit;
using MailKit.Net.Imap;

namespace Solterix.MailClient.IMAP
{
    public class ImapMailFolder : IMailFolder
    {
        /// <summary>
        /// BodyStructure lets ImapMailItem tell whether a message has attachments; Envelope
        /// supplies sender, subject and date.
        /// </summary>
        private const MessageSummaryItems SummaryItems = MessageSummaryItems.UniqueId | MessageSummaryItems.Envelope
            | MessageSummaryItems.BodyStructure | MessageSummaryItems.InternalDate;

        internal ImapMailAccount Account { get; }
        internal string FullName { get; }

        public string Name { get; }
        public NodeType Type { get; }
        public IReadOnlyList<IMailItem> MailItems { get; private set; } = new List<IMailItem>();

        internal ImapMailFolder(ImapMailAccount account, string fullName, NodeType type, char directorySeparator)
        {
            Account = account;
            FullName = fullName;
            Type = type;
            // Hierarchy separators are shown as slashes; Work.Clients with a dot separator becomes
            // Work/Clients. The inbox always shows as Inbox.
            Name = type == NodeType.Inbox ? "Inbox" : fullName.Replace(directorySeparator, '/');
        }

        public async Task LoadMailsAsync()
        {
            MailItems = await Account.RunAsync(async client =>
            {
                var folder = await OpenAsync(client, FolderAccess.ReadOnly, null).ConfigureAwait(false);

                // An empty folder returns an empty list without a fetch.
                if (folder.Count == 0)
                {
                    return new List<IMailItem>();
                }

                // The range 0 to -1 fetches every message.
                var summaries = await folder.FetchAsync(0, -1, SummaryItems).ConfigureAwait(false);

                // Newest first by date; messages with equal dates are ordered by UID, higher
                // first.
                return summaries
                    .Select(s => new ImapMailItem(this, folder.UidValidity, s))
                    .OrderByDescending(m => m.Date)
                    .ThenByDescending(m => m.Uid.Id)
                    .ToList<IMailItem>();
            }).ConfigureAwait(false);
        }

        public async Task DeleteMailsAsync(IEnumerable<IMailItem> mailItems)
        {
            // Items are matched by Id against the loaded MailItems, so items not in the current
            // list are ignored, and with no match nothing is sent.
            var ids = new HashSet<string>(mailItems.Select(m => m.Id));
            var items = MailItems.OfType<ImapMailItem>().Where(m => ids.Contains(m.Id)).ToList();

            if (items.Count == 0)
            {
                return;
            }

            var uids = items.Select(m => m.Uid).ToList();

            await Account.RunAsync(async client =>
            {
                // The items come from one load and share a UIDVALIDITY, so the first one stands
                // for all.
                var folder = await OpenAsync(client, FolderAccess.ReadWrite, items[0].UidValidity).ConfigureAwait(false);

                // In Trash the messages are flagged Deleted and only those UIDs are expunged;
                // elsewhere they are moved to the Trash folder.
                if (Type == NodeType.Trash)
                {
                    await folder.AddFlagsAsync(uids, MessageFlags.Deleted, true).ConfigureAwait(false);
                    await folder.ExpungeAsync(uids).ConfigureAwait(false);
                }
                else
                {
                    var trash = await Account.GetSpecialFolderAsync(client, NodeType.Trash).ConfigureAwait(false);
                    await folder.MoveToAsync(uids, trash).ConfigureAwait(false);
                }

                return true;
            }).ConfigureAwait(false);

            // Local state changes only after the server work succeeds; a failure leaves MailItems
            // and the store as they were.
            MailItems = MailItems.Except(items).ToList();
            items.ForEach(m => m.DeleteCachedMessage());
        }

        /// <summary>
        /// Throws when the folder's UIDVALIDITY is no longer the one the items were loaded with,
        /// since their UIDs would then name other messages.
        /// </summary>
        internal async Task<MailKit.IMailFolder> OpenAsync(ImapClient client, FolderAccess access, uint? uidValidity)
        {
            // The inbox is opened through client.Inbox, other folders by full name.
            var folder = Type == NodeType.Inbox ? client.Inbox : await client.GetFolderAsync(FullName).ConfigureAwait(false);

            await folder.OpenAsync(access).ConfigureAwait(false);

            if (uidValidity != null && folder.UidValidity != uidValidity)
            {
                throw new InvalidOperationException($"The folder {Name} has changed on the server; reload it.");
            }

            return folder;
        }
    }
}
