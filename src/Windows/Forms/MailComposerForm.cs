/*
 * Composes and sends encrypted mail in a form that the static NewMessage, ReplyMessage and
 * ForwardMessage methods open, each prefilling fields before Show. Leaving the To or Cc box runs
 * LookupRecipients, which keeps _recipients in step with the typed addresses and fetches missing
 * keys. Sending runs the same lookup once more so the keys used match the final text.
 * BtnSend_Click validates and confirms, then EncryptAndSend builds the inner message with
 * BuildMessage, encrypts it, wraps it, sends it and files the copy. _quoteHtml and
 * _repliedMessage, set only on the reply and forward paths, carry the quoted text and threading
 * headers into BuildMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Fennedor.Common;
using Fennedor.Windows.Fennedor;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using Solterix.MailClient.IMAP;

namespace Fennedor.Windows.Forms
{
    /// <summary>
    /// Writes a message from the primary account: every recipient's key is looked up, the MIME
    /// message is encrypted as FennedorDecoder reads it (to the keys found, the sender's own key and,
    /// for recipients without a key, a passphrase) and sent by SMTP as the attachment of a plain
    /// message, a copy of which goes into Sent.
    /// </summary>
    public class MailComposerForm : XtraForm
    {
        /// <summary>
        /// Read by the field initializer, before the constructor body runs; null means no account,
        /// and the constructor then throws.
        /// </summary>
        private readonly FennedorAccount _account = FennedorAccountManager.Instance.GetPrimaryAccount();
        /// <summary>
        /// Keyed by lower-cased address and holding only addresses that passed
        /// TokenEditHelper.ValidateEmail, each with its own lookup state. A key found once is
        /// reused until the address leaves the To and Cc text.
        /// </summary>
        private readonly Dictionary<string, FennedorRecipient> _recipients = new Dictionary<string, FennedorRecipient>();
        /// <summary>
        /// Empty unless SetQuote ran; BuildMessage appends it after the typed body.
        /// </summary>
        private string _quoteHtml = "";
        /// <summary>
        /// Set only by ReplyMessage; its MessageId becomes In-Reply-To and References.
        /// </summary>
        private MimeMessage _repliedMessage;

        private LabelControl labelFrom;
        private LabelControl labelTo;
        private LabelControl labelCc;
        private LabelControl labelSubject;
        private TextEdit edtTo;
        private TextEdit edtCc;
        private TextEdit edtSubject;
        private ListView recipientList;
        private TextBox bodyText;
        private TextBox quoteText;
        private ListView attachmentList;
        private PanelControl panelButtons;
        private SimpleButton btnAddAttachment;
        private SimpleButton btnRemoveAttachment;
        private SimpleButton btnSend;

        public MailComposerForm()
        {
            // The check comes before any control exists, so the static openers pass the exception
            // on and show nothing.
            if (_account == null)
            {
                throw new InvalidOperationException("No FENNEDOR account is set up yet.");
            }

            InitializeComponent();
            I18n.Localize(this);
            Text = I18n.GetText("New");
            labelFrom.Text = I18n.GetText("From") + " " + _account.Username;
            labelTo.Text = I18n.GetText("To");
            labelSubject.Text = I18n.GetText("Subject");
            btnAddAttachment.Text = I18n.GetText("AddAttachment");
            btnRemoveAttachment.Text = I18n.GetText("RemoveAttachment");
            btnSend.Text = I18n.GetText("EncryptAndSend");
        }

        public static void NewMessage()
        {
            new MailComposerForm().Show();
        }

        public static void ReplyMessage(MimeMessage message, bool replyToAll)
        {
            var form = new MailComposerForm { _repliedMessage = message };
            var addresses = new List<string> { MailUtils.GetSenderAddress(message) };
            if (replyToAll)
            {
                addresses.AddRange(MailUtils.GetAllRecipientAddresses(message));
            }
            form.edtTo.Text = string.Join(", ", addresses.Where(a => a != null && !a.Equals(form._account.Username, StringComparison.OrdinalIgnoreCase)).Distinct());
            form.edtSubject.Text = WithPrefix(I18n.GetText("ReplySubjectPrefix"), message.Subject);
            form.SetQuote(MailUtils.GetReplyHtmlText("REPLY", message));
            form.Show();
            form.UpdateRecipients(form, EventArgs.Empty);
        }

        /// <summary>
        /// Puts each original attachment as a MimeEntity in its item's Tag, and BuildMessage adds
        /// that entity directly. No recipients are filled in, so no lookup runs until To or Cc is
        /// left.
        /// </summary>
        public static void ForwardMessage(MimeMessage message)
        {
            var form = new MailComposerForm();
            form.edtSubject.Text = WithPrefix(I18n.GetText("ForwardSubjectPrefix"), message.Subject);
            form.SetQuote(MailUtils.GetReplyHtmlText("FORWARD", message));
            foreach (var attachment in message.Attachments)
            {
                form.attachmentList.Items.Add(new ListViewItem(MailUtils.GetFileName(attachment)) { Tag = attachment });
            }
            form.Show();
        }

        /// <summary>
        /// Adds the prefix unless the subject already starts with it, ignoring case and spaces
        /// around the prefix. With a prefix of "Re: ", "re: Plan" stays as it is and "Plan" becomes
        /// "Re: Plan"; a null subject yields just the prefix.
        /// </summary>
        private static string WithPrefix(string prefix, string subject)
        {
            subject = subject ?? "";
            return subject.StartsWith(prefix.Trim(), StringComparison.OrdinalIgnoreCase) ? subject : prefix + subject;
        }

        /// <summary>
        /// Keeps the HTML for sending and shows a trimmed plain-text copy; the quote box stays
        /// hidden when the HTML is empty.
        /// </summary>
        private void SetQuote(string quoteHtml)
        {
            _quoteHtml = quoteHtml;
            quoteText.Text = HtmlUtils.ConvertToPlainText(quoteHtml).Trim();
            quoteText.Visible = quoteHtml.Length > 0;
        }

        private static List<string> SplitAddresses(string text)
        {
            return text.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).ToList();
        }

        /// <summary>
        /// Handler for Leave on To and Cc, also called by ReplyMessage; it is async void, so no
        /// caller awaits the lookup.
        /// </summary>
        private async void UpdateRecipients(object sender, EventArgs e)
        {
            await LookupRecipients();
        }

        /// <summary>
        /// Checks every address in To and Cc with TokenEditHelper.ValidateEmail and looks up the key
        /// of each valid one not looked up yet; the list shows each address with its key status.
        /// </summary>
        private async Task<List<FennedorRecipient>> LookupRecipients()
        {
            var addresses = SplitAddresses(edtTo.Text).Concat(SplitAddresses(edtCc.Text)).Select(a => a.ToLower()).Distinct().ToList();
            // ToList takes the stale keys first, because removing from a Dictionary while
            // enumerating its Keys would throw.
            foreach (var address in _recipients.Keys.Except(addresses).ToList())
            {
                _recipients.Remove(address);
            }
            // Invalid addresses never enter the dictionary; ShowRecipients lists them as invalid
            // instead.
            foreach (var address in addresses.Where(a => !_recipients.ContainsKey(a) && TokenEditHelper.ValidateEmail(a)))
            {
                _recipients.Add(address, new FennedorRecipient(address));
            }

            // This first pass shows the current statuses right away, before any lookup finishes.
            ShowRecipients(addresses);
            // Lookups run in parallel. Only recipients without a final result (Success or
            // NoKeyFound) are looked up, so an earlier Error is retried on the next call.
            await Task.WhenAll(_recipients.Values.Where(r => r.KeyLookupStatus != KeyLookupStatus.Success && r.KeyLookupStatus != KeyLookupStatus.NoKeyFound)
                .Select(r => r.LookupPublicKey()));
            ShowRecipients(addresses);
            // Returns every valid recipient; invalid addresses are left out.
            return _recipients.Values.ToList();
        }

        private void ShowRecipients(List<string> addresses)
        {
            // The form can close while a lookup is awaited, and touching the list after disposal
            // would throw.
            if (IsDisposed)
            {
                return;
            }
            recipientList.Items.Clear();
            foreach (var address in addresses)
            {
                // An address missing from _recipients failed validation, so it is marked invalid.
                var status = _recipients.TryGetValue(address, out var recipient) ? StatusText(recipient) : "Invalid address";
                recipientList.Items.Add(new ListViewItem(new[] { address, status }));
            }
        }

        /// <summary>
        /// Error adds the stored error text; any status other than the three named ones shows as
        /// unknown.
        /// </summary>
        private static string StatusText(FennedorRecipient recipient)
        {
            switch (recipient.KeyLookupStatus)
            {
                case KeyLookupStatus.Success:
                    return I18n.GetText("I18N_KEY_LOOKUP_STATUS_SUCCESS");
                case KeyLookupStatus.NoKeyFound:
                    return I18n.GetText("I18N_KEY_LOOKUP_STATUS_NO_KEY_FOUND");
                case KeyLookupStatus.Error:
                    return I18n.GetText("I18N_KEY_LOOKUP_STATUS_ERROR") + " " + recipient.LastLookupError;
                default:
                    return I18n.GetText("I18N_KEY_LOOKUP_STATUS_UNKNOWN");
            }
        }

        /// <summary>
        /// Stores the full path in Tag; the file itself is read only when BuildMessage adds it.
        /// </summary>
        private void BtnAddAttachment_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var file in dialog.FileNames)
                    {
                        attachmentList.Items.Add(new ListViewItem(Path.GetFileName(file)) { Tag = file });
                    }
                }
            }
        }

        private void BtnRemoveAttachment_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in attachmentList.SelectedItems)
            {
                attachmentList.Items.Remove(item);
            }
        }

        private async void BtnSend_Click(object sender, EventArgs e)
        {
            var addresses = SplitAddresses(edtTo.Text).Concat(SplitAddresses(edtCc.Text)).ToList();
            if (addresses.Count == 0)
            {
                AlvarioMessageBox.ShowError("Please enter at least one recipient.", this);
                return;
            }
            var invalid = addresses.FirstOrDefault(a => !TokenEditHelper.ValidateEmail(a));
            if (invalid != null)
            {
                AlvarioMessageBox.ShowError("Invalid address: " + invalid, this);
                return;
            }
            // Nothing is encrypted or sent unless the user answers Yes.
            if (AlvarioMessageBox.Confirm("I18N_SEND_MESSAGE_CONFIRMATION", true, this) != DialogResult.Yes)
            {
                return;
            }

            // The overlay is closed on both paths before any message box, so it never covers the
            // error.
            var overlayFormHandle = SplashScreenManager.ShowOverlayForm(this);
            try
            {
                var sent = await EncryptAndSend();
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                // False means the passphrase prompt was cancelled, so the form stays open with its
                // contents.
                if (sent)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                SplashScreenManager.CloseOverlayForm(overlayFormHandle);
                AlvarioMessageBox.ShowError(ex.Message, this);
            }
        }

        /// <summary>
        /// False when the passphrase prompt is cancelled; nothing is sent then.
        /// </summary>
        private async Task<bool> EncryptAndSend()
        {
            // Runs the lookup again so the keys match the final To and Cc text, even if focus
            // never left those boxes.
            var recipients = await LookupRecipients();

            string passphrase = null;
            // A passphrase is needed when any recipient has no found key, whether NoKeyFound,
            // Error or still unknown. A null result from the prompt means cancel.
            if (recipients.Any(r => r.KeyLookupStatus != KeyLookupStatus.Success))
            {
                passphrase = PassphraseInputForm.GetPassphrase(I18n.GetText("I18N_PASSPHRASE_INPUT_HELP_FOR_ENCRYPTION"), this);
                if (passphrase == null)
                {
                    return false;
                }
            }

            var message = BuildMessage();
            // Only recipients with a key add one; the sender's own key is added when
            // FennedorKeyProvider finds one for the account's username.
            var keys = recipients.Where(r => r.PublicKey != null).Select(r => r.PublicKey).ToList();
            var ownKey = await FennedorKeyProvider.Instance.LookupByUserIdAsync(_account.Username);
            if (ownKey != null)
            {
                keys.Add(ownKey);
            }

            // Stays undisposed past the using block because its bytes go into the attachment
            // below; only the clear-text MIME buffer is disposed there.
            var encrypted = new MemoryStream();
            using (var mime = new MemoryStream())
            {
                message.WriteTo(mime);
                // Rewinds so that FennedorEncoder reads the serialized message from the start.
                mime.Position = 0;
                FennedorEncoder.Encode(mime, encrypted, keys, passphrase);
            }

            // The outer message repeats To, Cc, Subject and In-Reply-To in clear text, while the
            // body and attachments travel only inside the encrypted part.
            var outer = new MimeMessage();
            outer.From.Add(MailboxAddress.Parse(_account.Username));
            outer.To.AddRange(message.To);
            outer.Cc.AddRange(message.Cc);
            outer.Subject = message.Subject;
            outer.InReplyTo = message.InReplyTo;
            var body = new BodyBuilder { TextBody = "This message is encrypted with FENNEDOR. Open the attachment with FENNEDOR for Windows." };
            // The attachment name ends in FennedorEncoder.FileExtension, which is what
            // FennedorMailItem checks to recognise an encrypted message.
            body.Attachments.Add("message" + FennedorEncoder.FileExtension, encrypted.ToArray(), new ContentType("application", "octet-stream"));
            outer.Body = body.ToMessageBody();

            // Submits on port 587 with STARTTLS to the service domain, using the account's stored
            // credentials.
            using (var smtp = new SmtpClient())
            {
                await smtp.ConnectAsync(Settings.Instance.ServiceDomain, 587, SecureSocketOptions.StartTls);
                await smtp.AuthenticateAsync(_account.Username, _account.Password);
                await smtp.SendAsync(outer);
                await smtp.DisconnectAsync(true);
            }

            // The Sent copy is stored only after SMTP succeeded. If appending fails, the exception
            // reaches BtnSend_Click after the message has already gone out, and the form stays
            // open.
            var mailbox = new ImapMailAccount(Settings.Instance.ServiceDomain, _account.Username, _account.Password, App.Instance.GetMailStorePath(_account.Username));
            await mailbox.AppendToSentAsync(outer);
            return true;
        }

        /// <summary>
        /// Builds the clear-text message that gets encrypted. MailboxAddress.Parse throws on an
        /// address it can't parse, and BtnSend_Click's catch then shows that as an error.
        /// </summary>
        private MimeMessage BuildMessage()
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(_account.Username));
            message.To.AddRange(SplitAddresses(edtTo.Text).Select(MailboxAddress.Parse));
            message.Cc.AddRange(SplitAddresses(edtCc.Text).Select(MailboxAddress.Parse));
            message.Subject = edtSubject.Text;
            if (_repliedMessage?.MessageId != null)
            {
                message.InReplyTo = _repliedMessage.MessageId;
                message.References.Add(_repliedMessage.MessageId);
            }

            // Each typed line is HTML-encoded and the lines are joined with <br />, so the lines
            // "a<b" and "c" become "<p>a&lt;b<br />c</p>", followed by the quote HTML.
            var html = "<p>" + string.Join("<br />", bodyText.Lines.Select(WebUtility.HtmlEncode)) + "</p>" + _quoteHtml;
            var builder = new BodyBuilder();
            Html2MessageBodyHelper.PrepareMimeBodyBuilder(HtmlUtils.BuildHtmlMailBody(html), builder);
            // Tag holds a MimeEntity for forwarded attachments and a file path for attachments
            // added from disk.
            foreach (ListViewItem item in attachmentList.Items)
            {
                if (item.Tag is MimeEntity entity)
                    builder.Attachments.Add(entity);
                else
                    builder.Attachments.Add((string)item.Tag);
            }
            message.Body = builder.ToMessageBody();
            return message;
        }

        /// <summary>
        /// Wires Leave on To and Cc to the recipient lookup; most of the visible texts are set in
        /// the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            labelFrom = new LabelControl();
            labelTo = new LabelControl();
            labelCc = new LabelControl();
            labelSubject = new LabelControl();
            edtTo = new TextEdit();
            edtCc = new TextEdit();
            edtSubject = new TextEdit();
            recipientList = new ListView();
            bodyText = new TextBox();
            quoteText = new TextBox();
            attachmentList = new ListView();
            panelButtons = new PanelControl();
            btnAddAttachment = new SimpleButton();
            btnRemoveAttachment = new SimpleButton();
            btnSend = new SimpleButton();
            SuspendLayout();

            labelFrom.Location = new Point(15, 15);
            labelFrom.Size = new Size(600, 13);

            labelTo.Location = new Point(15, 43);
            labelTo.Size = new Size(80, 13);
                        edtTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edtTo.Location = new Point(100, 40);
            edtTo.Name = "edtTo";
            edtTo.Size = new Size(420, 20);
            edtTo.Leave += UpdateRecipients;

            labelCc.Location = new Point(15, 69);
            labelCc.Size = new Size(80, 13);
            labelCc.Text = "Cc:";
            edtCc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edtCc.Location = new Point(100, 66);
            edtCc.Name = "edtCc";
            edtCc.Size = new Size(420, 20);
            edtCc.Leave += UpdateRecipients;

            labelSubject.Location = new Point(15, 95);
            labelSubject.Size = new Size(80, 13);
                        edtSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            edtSubject.Location = new Point(100, 92);
            edtSubject.Name = "edtSubject";
            edtSubject.Size = new Size(420, 20);

            recipientList.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            recipientList.Columns.Add("", 180);
            recipientList.Columns.Add("", 110);
            recipientList.HeaderStyle = ColumnHeaderStyle.None;
            recipientList.Location = new Point(530, 40);
            recipientList.Name = "recipientList";
            recipientList.Size = new Size(300, 72);
            recipientList.View = View.Details;

            bodyText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            bodyText.Location = new Point(15, 122);
            bodyText.Multiline = true;
            bodyText.Name = "bodyText";
            bodyText.ScrollBars = ScrollBars.Vertical;
            bodyText.Size = new Size(815, 250);

            quoteText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            quoteText.Location = new Point(15, 378);
            quoteText.Multiline = true;
            quoteText.ReadOnly = true;
            quoteText.ScrollBars = ScrollBars.Vertical;
            quoteText.Size = new Size(815, 110);
            quoteText.Visible = false;

            attachmentList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            attachmentList.Location = new Point(15, 494);
            attachmentList.Name = "attachmentList";
            attachmentList.Size = new Size(815, 50);
            attachmentList.View = View.List;

            btnAddAttachment.Location = new Point(15, 7);
            btnAddAttachment.Size = new Size(130, 23);
                        btnAddAttachment.Click += BtnAddAttachment_Click;

            btnRemoveAttachment.Location = new Point(155, 7);
            btnRemoveAttachment.Size = new Size(130, 23);
                        btnRemoveAttachment.Click += BtnRemoveAttachment_Click;

            btnSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSend.Location = new Point(680, 7);
            btnSend.Name = "btnSend";
            btnSend.Size = new Size(150, 23);
                        btnSend.Click += BtnSend_Click;

            panelButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelButtons.Size = new Size(845, 38);
            panelButtons.Controls.Add(btnAddAttachment);
            panelButtons.Controls.Add(btnRemoveAttachment);
            panelButtons.Controls.Add(btnSend);
            panelButtons.Dock = DockStyle.Bottom;

            ClientSize = new Size(845, 590);
            Controls.Add(labelFrom);
            Controls.Add(labelTo);
            Controls.Add(edtTo);
            Controls.Add(labelCc);
            Controls.Add(edtCc);
            Controls.Add(labelSubject);
            Controls.Add(edtSubject);
            Controls.Add(recipientList);
            Controls.Add(bodyText);
            Controls.Add(quoteText);
            Controls.Add(attachmentList);
            Controls.Add(panelButtons);
            Name = "MailComposerForm";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
