/*
 * Turns an IMAP message summary into a mail item and fetches its full MIME message on demand,
 * keeping a copy in a per-folder directory under the account's store path. The cache file name
 * combines UIDVALIDITY and UID, so a folder with a new UIDVALIDITY gets new file names.
 * ImapMailFolder removes the file through DeleteCachedMessage when the message is deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MailKit;
using MimeKit;

namespace Solterix.MailClient.IMAP
{
    /// <summary>
    /// A message of an IMAP folder. Its MIME message is downloaded once and then read from a .eml
    /// file under the account's store path.
    /// </summary>
    public class ImapMailItem : IMailItem
    {
        /// <summary>
        /// Adds the reserved characters of Windows file names explicitly, since
        /// GetInvalidFileNameChars returns fewer on other platforms.
        /// </summary>
        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars().Concat("<>:\"/\\|?*").ToArray();

        private readonly ImapMailFolder _folder;

        internal UniqueId Uid { get; }
        internal uint UidValidity { get; }

        public string Id { get; }
        public string From { get; }
        public string Subject { get; }
        public DateTimeOffset Date { get; }
        public bool HasAttachments { get; }

        private string CachePath
        {
            get
            {
                // Each reserved character in the folder's full name becomes an underscore; folder
                // INBOX/Work with UIDVALIDITY 7 and UID 42 is stored as INBOX_Work/7-42.eml.
                var folderName = new string(_folder.FullName.Select(c => InvalidFileNameChars.Contains(c) ? '_' : c).ToArray());
                return Path.Combine(_folder.Account.StorePath, folderName, $"{UidValidity}-{Uid.Id}.eml");
            }
        }

        internal ImapMailItem(ImapMailFolder folder, uint uidValidity, IMessageSummary summary)
        {
            _folder = folder;
            Uid = summary.UniqueId;
            UidValidity = uidValidity;
            // Combines account, folder, UIDVALIDITY and UID; DeleteMailsAsync matches items by it.
            Id = $"{folder.Account.Username}/{folder.FullName}/{uidValidity}/{Uid.Id}";
            // The first sender's display name, or its address when the name is empty; empty when
            // there is no sender.
            From = summary.Envelope.From.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name).FirstOrDefault() ?? "";
            Subject = summary.Envelope.Subject ?? "";
            // Falls back to the server's internal date, then to DateTimeOffset.MinValue, which
            // puts such messages last in the newest-first list.
            Date = summary.Envelope.Date ?? summary.InternalDate ?? DateTimeOffset.MinValue;
            HasAttachments = summary.Attachments.Any();
        }

        public async Task<MimeMessage> GetMimeMessage()
        {
            var path = CachePath;

            // A cached file is read without contacting the server.
            if (File.Exists(path))
            {
                return await MimeMessage.LoadAsync(path).ConfigureAwait(false);
            }

            var message = await _folder.Account.RunAsync(async client =>
            {
                // Throws when UIDVALIDITY has changed, since the UID would then name another
                // message.
                var folder = await _folder.OpenAsync(client, FolderAccess.ReadOnly, UidValidity).ConfigureAwait(false);
                return await folder.GetMessageAsync(Uid).ConfigureAwait(false);
            }).ConfigureAwait(false);

            // Written under a temporary name first, so an interrupted write never leaves a partial
            // message in the store.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var tempPath = path + "." + Guid.NewGuid().ToString("N") + ".tmp";
            await message.WriteToAsync(tempPath).ConfigureAwait(false);

            try
            {
                // File.Move does not overwrite an existing file and throws IOException in that
                // case.
                File.Move(tempPath, path);
            }
            catch (IOException)
            {
                // Another download of the same message got there first.
                File.Delete(tempPath);
            }

            return message;
        }

        internal void DeleteCachedMessage()
        {
            // Called after a delete on the server; a missing file is not an error.
            if (File.Exists(CachePath))
            {
                File.Delete(CachePath);
            }
        }
    }
}
