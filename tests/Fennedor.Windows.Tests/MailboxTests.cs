/*
 * Tests folder listing, the message list control and deletion against a live account created per
 * test. Mail enters through Backend, and the test waits until the folder shows the expected count.
 * The MessageListControl is built and driven on the UI thread through Ui, and rows are counted on
 * its single DataGridView. Encrypted builds a message whose inner MIME content is encoded for the
 * account's own public key and attached as a file, so the list has to decode it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fennedor.Common;
using Fennedor.Windows.Fennedor;
using Fennedor.Windows.Forms;
using MimeKit;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Solterix.MailClient;
using Solterix.MailClient.IMAP;
using Solterix.Pgp;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class MailboxTests
    {
        private const string Password = "mail-password";
        private readonly string _address;

        public MailboxTests()
        {
            Backend.NewAccountsFile();
            _address = Backend.AddAccount(Password);
        }

        /// <summary>
        /// Single fails if the control holds no grid or more than one.
        /// </summary>
        private static int Rows(MessageListControl list)
        {
            return Ui.Run(() => Ui.All(list).OfType<DataGridView>().Single().Rows.Count);
        }

        [Fact]
        public async Task FoldersAreListedWithTheirRolesAndAServerThatIsDownGivesAnError()
        {
            var folders = await Backend.Mailbox(_address, Password).GetFoldersAsync();
            // The folders come back in this fixed order of roles.
            Assert.Equal(new[] { NodeType.Inbox, NodeType.Sent, NodeType.Drafts, NodeType.Trash, NodeType.Junk }, folders.Select(f => f.Type).ToArray());

            // An account pointed at a host the test expects to be unreachable; the error text must
            // include that host name.
            var down = new ImapMailAccount("ip6-localhost", _address, Password, Path.GetTempPath());
            var error = await Assert.ThrowsAnyAsync<Exception>(() => down.GetFoldersAsync());
            Assert.Contains("ip6-localhost", error.Message);
        }

        [Fact]
        public async Task ListShowsPlainAndEncryptedMessagesReadableAndANewOneAfterReload()
        {
            Backend.SendPlain(_address, "Plain hello", "Just text.");
            var inbox = await Backend.Folder(_address, Password, NodeType.Inbox);
            await Backend.WaitForMessages(inbox, 1);
            var list = Ui.Run(() => new MessageListControl { MailFolder = inbox });

            // With a single message, the focused item is that message, and a plain message decodes
            // to its text unchanged.
            var plain = Assert.IsType<FennedorMailItem>(Ui.Run(() => list.GetFocusedMailItem()));
            Assert.Equal("Just text.", (await plain.GetMimeMessage()).TextBody.Trim());

            // Fetches the account's public key from the service and encodes a message to it, so
            // the account's own secret key can decode it later.
            var client = Backend.NewClient(_address);
            client.Authenticate(_address, Password);
            var key = PgpUtils.LoadPublicKeyFromString(await client.LookupPublicKeyByUserIdAsync(_address));
            Backend.Send(Encrypted(_address, "Secret plans", key));
            await Backend.WaitForMessages(inbox, 2);
            // ReloadMailItems returns a task started on the UI thread; Wait blocks this thread
            // until that task finishes.
            Ui.Wait(() => list.ReloadMailItems());
            Assert.Equal(2, Rows(list));

            var newest = Ui.Run(() =>
            {
                var grid = Ui.All(list).OfType<DataGridView>().Single();
                // Setting CurrentCell on row 0 moves the focus there, so GetFocusedMailItem
                // returns the row the test expects to be the newest message.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                return list.GetFocusedMailItem();
            });
            // Decoding unwraps the attachment, so the subject and text come from the inner
            // message.
            var decrypted = await newest.GetMimeMessage();
            Assert.Equal("Secret plans", decrypted.Subject);
            Assert.Equal("Meet at noon.", decrypted.TextBody.Trim());
        }

        [Fact]
        public async Task DeleteMovesToTrashAndDeletesForGoodFromTrash()
        {
            Backend.SendPlain(_address, "Old news", "Delete me.");
            var inbox = await Backend.Folder(_address, Password, NodeType.Inbox);
            await Backend.WaitForMessages(inbox, 1);
            var list = Ui.Run(() => new MessageListControl { MailFolder = inbox });

            // Deleting in the inbox empties the list and moves the message to Trash, which then
            // gains one item.
            Ui.Wait(() => list.DeleteSelectedMailItems());
            Assert.Equal(0, Rows(list));

            var trash = await Backend.Folder(_address, Password, NodeType.Trash);
            await Backend.WaitForMessages(trash, 1);
            Ui.Run(() => list.MailFolder = trash);
            // Deleting from Trash removes the message for good, so a fresh load finds nothing.
            Ui.Wait(() => list.DeleteSelectedMailItems());
            await trash.LoadMailsAsync();
            Assert.Empty(trash.MailItems);
        }

        /// <summary>
        /// Builds the outer message a recipient would get: a short text body, plus the inner MIME
        /// message encoded for the one key with no passphrase and attached under a name ending in
        /// the encoder's extension.
        /// </summary>
        private static MimeMessage Encrypted(string to, string subject, PgpPublicKeyRing key)
        {
            var inner = new MimeMessage { Subject = subject };
            inner.Body = new TextPart("plain") { Text = "Meet at noon." };
            var mime = new MemoryStream();
            inner.WriteTo(mime);
            mime.Position = 0;
            var encrypted = new MemoryStream();
            FennedorEncoder.Encode(mime, encrypted, new[] { key }, null);

            var outer = new MimeMessage { Subject = subject };
            outer.From.Add(MailboxAddress.Parse("sender@example.org"));
            outer.To.Add(MailboxAddress.Parse(to));
            var body = new BodyBuilder { TextBody = "Encrypted." };
            body.Attachments.Add("message" + FennedorEncoder.FileExtension, encrypted.ToArray());
            outer.Body = body.ToMessageBody();
            return outer;
        }
    }
}
