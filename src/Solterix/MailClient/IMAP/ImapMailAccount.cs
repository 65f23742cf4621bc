/*
 * Runs IMAP work against one mailbox with MailKit, opening a fresh connection for each operation
 * through RunAsync. ListFoldersAsync keeps the selectable folders of the personal namespace and
 * makes sure the inbox is present. GetNodeType maps each folder to a NodeType from the inbox name
 * and the server's special-use attributes. ImapMailFolder and ImapMailItem use the internal
 * RunAsync, GetSpecialFolderAsync, Username and StorePath for their own operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace Solterix.MailClient.IMAP
{
    /// <summary>
    /// A mailbox on an IMAP server (SSL on port 993). Every operation connects, signs in, does its
    /// work and disconnects.
    /// </summary>
    public class ImapMailAccount
    {
        private const int Port = 993;

        /// <summary>
        /// Checked in this order; a folder with several of these attributes gets the type of the
        /// first one that matches.
        /// </summary>
        private static readonly (FolderAttributes Role, NodeType Type)[] SpecialUses =
        {
            (FolderAttributes.Inbox, NodeType.Inbox),
            (FolderAttributes.Sent, NodeType.Sent),
            (FolderAttributes.Drafts, NodeType.Drafts),
            (FolderAttributes.Trash, NodeType.Trash),
            (FolderAttributes.Junk, NodeType.Junk)
        };

        private readonly string _host;
        private readonly string _password;

        internal string Username { get; }
        internal string StorePath { get; }

        public ImapMailAccount(string host, string username, string password, string storePath)
        {
            _host = host;
            Username = username;
            _password = password;
            StorePath = storePath;
        }

        /// <summary>
        /// Inbox, Sent, Drafts, Trash and Junk first, then the other folders by name.
        /// </summary>
        public Task<List<IMailFolder>> GetFoldersAsync()
        {
            return RunAsync(async client =>
            {
                var folders = await ListFoldersAsync(client).ConfigureAwait(false);

                // Sorting by Type follows the numeric order of NodeType's values; folders of the
                // same type are ordered by name, ignoring case.
                return folders
                    .Select(f => new ImapMailFolder(this, f.FullName, GetNodeType(client, f), f.DirectorySeparator))
                    .OrderBy(f => f.Type)
                    .ThenBy(f => f.Name, StringComparer.OrdinalIgnoreCase)
                    .Cast<IMailFolder>()
                    .ToList();
            });
        }

        public Task AppendToSentAsync(MimeMessage message)
        {
            return RunAsync(async client =>
            {
                var sent = await GetSpecialFolderAsync(client, NodeType.Sent).ConfigureAwait(false);
                // The copy is stored already flagged as Seen.
                await sent.AppendAsync(new AppendRequest(message, MessageFlags.Seen)).ConfigureAwait(false);
                return true;
            });
        }

        internal async Task<MailKit.IMailFolder> GetSpecialFolderAsync(ImapClient client, NodeType type)
        {
            // Lists the folders again on the same connection and throws when none has the
            // requested type, for example on a server that marks no folder as Trash.
            var folders = await ListFoldersAsync(client).ConfigureAwait(false);

            return folders.FirstOrDefault(f => GetNodeType(client, f) == type)
                ?? throw new InvalidOperationException($"The mailbox of {Username} has no {type} folder.");
        }

        /// <summary>
        /// Connection and sign-in failures are rethrown with a message naming the server or the user.
        /// </summary>
        internal async Task<T> RunAsync<T>(Func<ImapClient, Task<T>> work)
        {
            // The using block disposes the client whether the work succeeds or throws; only a
            // successful run sends a logout.
            using (var client = new ImapClient())
            {
                try
                {
                    await client.ConnectAsync(_host, Port, SecureSocketOptions.SslOnConnect).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException($"Cannot connect to the mail server {_host}: {ex.Message}", ex);
                }

                try
                {
                    // A null password is sent as an empty string.
                    await client.AuthenticateAsync(Username, _password ?? "").ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException($"The mail server {_host} refused the sign-in of {Username}: {ex.Message}", ex);
                }

                // Exceptions from the work pass through unchanged, without the wrapping used for
                // connect and sign-in.
                var result = await work(client).ConfigureAwait(false);

                try
                {
                    await client.DisconnectAsync(true).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // The work is done; a failed logout changes nothing for the caller.
                }

                return result;
            }
        }

        private static async Task<List<MailKit.IMailFolder>> ListFoldersAsync(ImapClient client)
        {
            // Uses the server's first personal namespace; when the server announces none, folders
            // are listed from the root with the inbox's separator.
            var folderNamespace = client.PersonalNamespaces.Count > 0
                ? client.PersonalNamespaces[0]
                : new FolderNamespace(client.Inbox.DirectorySeparator, "");

            // Folders that do not exist or carry NoSelect are dropped, so every listed folder can
            // be opened.
            var folders = (await client.GetFoldersAsync(folderNamespace).ConfigureAwait(false))
                .Where(f => f.Exists && !f.Attributes.HasFlag(FolderAttributes.NoSelect))
                .ToList();

            // When no listed folder's full name matches the inbox, ignoring case, the inbox is put
            // first.
            if (!folders.Any(f => IsInbox(client, f)))
            {
                folders.Insert(0, client.Inbox);
            }

            return folders;
        }

        private static bool IsInbox(ImapClient client, MailKit.IMailFolder folder)
        {
            return string.Equals(folder.FullName, client.Inbox.FullName, StringComparison.OrdinalIgnoreCase);
        }

        private static NodeType GetNodeType(ImapClient client, MailKit.IMailFolder folder)
        {
            if (IsInbox(client, folder))
            {
                return NodeType.Inbox;
            }

            // A folder with none of the special-use attributes is a plain Folder.
            return SpecialUses.Where(s => folder.Attributes.HasFlag(s.Role)).Select(s => s.Type).DefaultIfEmpty(NodeType.Folder).First();
        }
    }
}
