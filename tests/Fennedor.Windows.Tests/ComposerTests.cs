/*
 * Drives the mail composer end to end against a live backend. Each test instance creates two new
 * accounts and signs in as the first. It then fills in or opens a composer on the UI thread
 * through Ui and answers the dialogs the composer raises. Finally it polls a mailbox until the
 * message carrying this instance's unique subject arrives, decodes it and checks the result.
 * Answer supplies the dialog replies, Opened picks up the composer that a static factory just
 * showed, Original builds the message that reply and forward start from, and ReceivedBy does the
 * polling and decoding.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Fennedor.Common;
using Fennedor.Windows.Fennedor;
using Fennedor.Windows.Forms;
using MimeKit;
using Solterix.MailClient;
using Xunit;

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// Account A writes through the composer; the mail host delivers to account B, or to the one
    /// mailbox that keeps mail for addresses outside the service.
    /// </summary>
    public class ComposerTests
    {
        private const string Password = "composer-password";
        private readonly string _a;
        private readonly string _b;
        /// <summary>
        /// The subject ends in eight hex digits of a new GUID, so each test instance matches only
        /// its own messages in mailboxes that other runs may share. ReceivedBy matches with
        /// EndsWith, so a prefixed subject such as a reply's still matches.
        /// </summary>
        private readonly string _subject = "Plans " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public ComposerTests()
        {
            // Points the settings singleton at a new random temp file, so values saved by earlier
            // tests do not carry over. This has to happen before ServiceUrl is read below.
            SettingsSingleton.Load(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            Backend.NewAccountsFile();
            _a = Backend.AddAccount(Password);
            _b = Backend.AddAccount(Password);
            // ApiUrl is set before Instance is first used. Only account A is authenticated here;
            // B's mail is read through Backend with its password.
            FennedorClientManager.ApiUrl = Settings.Instance.ServiceUrl;
            FennedorClientManager.Instance.GetClient(_a).Authenticate(_a, Password);
        }

        /// <summary>
        /// Builds the dialog handler for Ui. A passphrase prompt gets the given text and OK, or
        /// Cancel when the passphrase is null. Any other dialog gets Yes if it holds a
        /// ConfirmationControl and OK otherwise. For example, Answer() cancels a passphrase prompt,
        /// while Answer("p") types p and confirms.
        /// </summary>
        private static Func<Form, DialogResult> Answer(string passphrase = null)
        {
            return dialog =>
            {
                if (dialog is PassphraseInputForm)
                {
                    // Single fails the test if the prompt has no TextEdit or more than one,
                    // instead of typing into the wrong field.
                    Ui.All(dialog).OfType<TextEdit>().Single().Text = passphrase;
                    return passphrase == null ? DialogResult.Cancel : DialogResult.OK;
                }
                return Ui.All(dialog).OfType<ConfirmationControl>().Any() ? DialogResult.Yes : DialogResult.OK;
            };
        }

        /// <summary>
        /// Runs a factory that shows a composer, then returns the last MailComposerForm listed in
        /// Application.OpenForms. It has to run on the UI thread, because it reads the open forms.
        /// </summary>
        private static MailComposerForm Opened(Action open)
        {
            open();
            return Application.OpenForms.OfType<MailComposerForm>().Last();
        }

        /// <summary>
        /// Builds the incoming message that reply and forward start from. It goes from B to A with
        /// one more address in Cc, and has a plain text body, one attachment and a unique
        /// Message-ID.
        /// </summary>
        private MimeMessage Original()
        {
            var message = new MimeMessage { Subject = _subject, MessageId = Guid.NewGuid().ToString("N") + "@mailvault.example" };
            message.From.Add(MailboxAddress.Parse(_b));
            message.To.Add(MailboxAddress.Parse(_a));
            message.Cc.Add(MailboxAddress.Parse("carol@example.org"));
            var body = new BodyBuilder { TextBody = "Original words." };
            body.Attachments.Add("report.txt", System.Text.Encoding.ASCII.GetBytes("Report body"));
            message.Body = body.ToMessageBody();
            return message;
        }

        /// <summary>
        /// Reloads the inbox up to 100 times at 200 ms intervals, about 20 seconds in all, until an
        /// item's subject ends with this test's subject, then decodes that item. If the message
        /// never arrives, First throws and the test fails there.
        /// </summary>
        private async Task<MimeMessage> ReceivedBy(string address, string password)
        {
            var inbox = await Backend.Folder(address, password, NodeType.Inbox);
            for (int i = 0; i < 100 && !inbox.MailItems.Any(m => m.Subject.EndsWith(_subject)); i++)
            {
                await Task.Delay(200);
                await inbox.LoadMailsAsync();
            }
            return await new FennedorMailItem(inbox.MailItems.First(m => m.Subject.EndsWith(_subject))).GetMimeMessage();
        }

        [Fact]
        public async Task NewMessageIsDecryptedByTheRecipientAndACopyLandsInSent()
        {
            // Composes from scratch. WhileOpen pumps messages until the composer closes itself
            // after sending, or throws after two minutes.
            Ui.WhileOpen(() => new MailComposerForm(), form =>
            {
                Ui.Find<TextEdit>(form, "edtTo").Text = _b;
                Ui.Find<TextEdit>(form, "edtSubject").Text = _subject;
                Ui.Find<TextBox>(form, "bodyText").Text = "Hello B,\r\nsee you.";
                Ui.Click(form, "Encrypt and send");
            }, Answer());

            // B's copy is read and decoded through B's own account, and its sender must be A.
            var received = await ReceivedBy(_b, Password);
            Assert.Equal(_a, MailUtils.GetSenderAddress(received));
            Assert.Contains("Hello B,", received.TextBody);
            // The sender's copy must also land in A's Sent folder, as exactly one item.
            var sent = await Backend.Folder(_a, Password, NodeType.Sent);
            await Backend.WaitForMessages(sent, 1);
            Assert.Equal(_subject, sent.MailItems.Single().Subject);

            // Takes the single non-master key from B's ring, looked up by address, and checks that
            // fetching a key by that subkey's id returns the same id.
            var subkey = (await FennedorKeyProvider.Instance.LookupByUserIdAsync(_b)).GetPublicKeys().Single(k => !k.IsMasterKey);
            Assert.Equal(subkey.KeyId, (await FennedorKeyProvider.Instance.GetPublicKey(subkey.KeyId)).KeyId);
        }

        [Fact]
        public async Task ReplyQuotesTheMessageAndReplyToAllLeavesOutTheAccount()
        {
            var original = Original();
            // The empty group added to To must not show up in the reply-all recipient list
            // asserted below.
            original.To.Add(new GroupAddress("undisclosed-recipients"));
            // Reads the To field of a reply to all and closes the form without sending. The
            // expected value holds the original sender followed by the Cc address, and leaves out
            // A, which was itself a To recipient.
            var toAll = Ui.Run(() =>
            {
                var form = Opened(() => MailComposerForm.ReplyMessage(original, true));
                var to = Ui.Find<TextEdit>(form, "edtTo").Text;
                form.Close();
                return to;
            });
            Assert.Equal(_b + ", carol@example.org", toAll);

            // A plain reply is addressed to the original sender, B, and is sent without further
            // edits.
            Ui.WhileOpen(() => Opened(() => MailComposerForm.ReplyMessage(original, false)), form => Ui.Click(form, "Encrypt and send"), Answer());

            var reply = await ReceivedBy(_b, Password);
            // The subject gets an uppercase RE: prefix, and the quoted original lands in the HTML
            // body rather than the text body.
            Assert.Equal("RE: " + _subject, reply.Subject);
            Assert.Contains("Original message", reply.HtmlBody);
            Assert.Contains("Original words.", reply.HtmlBody);
        }

        [Fact]
        public async Task ForwardToAnAddressWithoutAKeyOpensWithThePassphraseAndKeepsTheAttachment()
        {
            // A random address that has no key, so sending must fall back to passphrase
            // encryption.
            var outsider = "x" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";
            // Answer with a passphrase types it into the passphrase prompt and confirms every
            // other dialog. One of those dialogs is the warning about the missing key, whose text
            // is checked next.
            var dialogs = Ui.WhileOpen(() => Opened(() => MailComposerForm.ForwardMessage(Original())), form =>
            {
                Ui.Find<TextEdit>(form, "edtTo").Text = outsider;
                Ui.Click(form, "Encrypt and send");
            }, Answer("forward-passphrase"));
            Assert.Contains(dialogs, t => t.Contains("do not have a FENNEDOR key"));

            // Polls the same way as ReceivedBy, but in the catch-all mailbox with its own
            // credentials and with an exact match on the forwarded subject.
            var inbox = await Backend.Folder("outside@mailvault.example", "outside", NodeType.Inbox);
            for (int i = 0; i < 100 && !inbox.MailItems.Any(m => m.Subject == "FW: " + _subject); i++)
            {
                await Task.Delay(200);
                await inbox.LoadMailsAsync();
            }
            var delivered = await inbox.MailItems.First(m => m.Subject == "FW: " + _subject).GetMimeMessage();
            // The outsider gets one attachment holding the encoded message, with a file name that
            // ends in the encoder's extension.
            var file = (MimePart)delivered.Attachments.Single();
            Assert.EndsWith(FennedorEncoder.FileExtension, file.FileName);

            // Decodes that attachment as the outsider would, answering the key provider's
            // passphrase request with the passphrase typed into the composer. The handler is
            // removed in finally because the provider is a shared instance and would otherwise
            // answer prompts in later tests.
            EventHandler<PassphraseNeededEventArgs> passphrase = (s, ea) => ea.Passphrase = "forward-passphrase";
            FennedorKeyProvider.Instance.PassphraseNeeded += passphrase;
            try
            {
                var input = new MemoryStream();
                // DecodeTo removes the MIME transfer encoding. The stream must then be rewound
                // before the decoder reads it.
                file.Content.DecodeTo(input);
                input.Position = 0;
                var output = new MemoryStream();
                await new FennedorDecoder(FennedorKeyProvider.Instance).DecodeAsync(input, output);
                var forwarded = MimeMessage.Load(output);
                // The forwarded content keeps the original attachment's name and the quoted
                // original text.
                Assert.Equal("report.txt", MailUtils.GetFileName(forwarded.Attachments.Single()));
                Assert.Contains("Original words.", forwarded.HtmlBody);
            }
            finally
            {
                FennedorKeyProvider.Instance.PassphraseNeeded -= passphrase;
            }
        }

        [Fact]
        public async Task NoRecipientOrAnInvalidAddressIsRefusedAndNothingIsSent()
        {
            // Clicks send twice, first with no recipient and then with a malformed address. Each
            // attempt raises one dialog, which Answer() dismisses. The form is closed by hand
            // because nothing is sent.
            var dialogs = Ui.WhileOpen(() => new MailComposerForm(), form =>
            {
                Ui.Click(form, "Encrypt and send");
                Ui.Find<TextEdit>(form, "edtTo").Text = "not-an-address";
                Ui.Click(form, "Encrypt and send");
                form.Close();
            }, Answer());

            // Exactly two dialogs are expected, in click order.
            Assert.Equal(2, dialogs.Count);
            Assert.Contains("Please enter at least one recipient.", dialogs[0]);
            Assert.Contains("Invalid address: not-an-address", dialogs[1]);
            // Sent is loaded once, without waiting, so an empty folder shows that neither attempt
            // sent anything.
            var sent = await Backend.Folder(_a, Password, NodeType.Sent);
            await sent.LoadMailsAsync();
            Assert.Empty(sent.MailItems);
        }
    }
}
