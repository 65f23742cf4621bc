/*
 * Static helpers over MimeKit messages: sender and recipient addresses, a quoted HTML block for
 * replies and forwards, and attachment names and sizes. GetReplyHtmlText combines the others. It
 * takes the HTML body with cid: images inlined and cut down to the body's inner HTML, or else the
 * HTML-encoded plain text. It then puts a header with translated labels in front.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;

namespace Fennedor.Common {
    public class MailUtils {
        public static string GetSenderAddress(MimeMessage message) {
            if (message.From == null ||
                message.From.Count == 0) {
                return null;
            }

            // Only the first From entry is used.
            return (message.From[0] as MailboxAddress).Address;
        }

        /// <summary>
        /// Addresses are collected from To and then Cc, with duplicates kept. Bcc is not read.
        /// </summary>
        public static List<string> GetAllRecipientAddresses(MimeMessage message) {
            List<string> result = new List<string>();
            if (message.To != null &&
                message.To.Count > 0) {
                var addressList = message.To.Mailboxes
                    .Select(x => x.Address);

                result.AddRange(addressList);
            }

            if (message.Cc != null &&
                message.Cc.Count > 0) {
                var addressList = message.Cc.Mailboxes
                    .Select(x => x.Address);

                result.AddRange(addressList);
            }

            return result;
        }

        public static string GetReplyHtmlText(string action, MimeMessage message) {
            // Date is a DateTimeOffset, formatted with the current thread culture.
            string arrivalDate = message.Date.ToString();
            string sender = GetSenderAddress(message);
            string subject = message.Subject;

            string textBody = "";
            // An HTML body is preferred over a plain-text one.
            if (string.IsNullOrEmpty(message.HtmlBody) == false) {
                var transformer = new HtmlImagesTranformer(message);
                textBody = HtmlUtils.GetHtmlTextFromHtmlDoc(transformer.GetHtmlWithEmbeddedResources());
            }
            else if (string.IsNullOrEmpty(message.TextBody) == false) {
                // Plain text is encoded so characters like "<" and "&" display literally. Line
                // breaks are not turned into tags.
                textBody = WebUtility.HtmlEncode(message.TextBody);
            }

            // An empty result means no quote block at all, not just an empty header.
            if (string.IsNullOrWhiteSpace(textBody)) {
                return ""; // no body text
            }

            string actionText = I18n.Translate("AnsweredMessage");
            // Only the exact string "FORWARD" selects the forwarded label. Any other action counts
            // as an answer.
            if (action == "FORWARD") {
                actionText = I18n.Translate("ForwardedMessage");
            }

            string sentText = I18n.Translate("Sent");
            string fromText = I18n.Translate("From");
            string subjectText = I18n.Translate("Subject");

            StringBuilder sb = new StringBuilder();
            // Three empty paragraphs leave room for the new text above the quote.
            sb.Append("<p><br /></p>");
            sb.Append("<p><br /></p>");
            sb.Append("<p><br /></p>");
            sb.Append("<p>----------------- " + actionText + " ----------------</p>");
            sb.Append("<p><strong>" + sentText + "</strong> " + WebUtility.HtmlEncode(arrivalDate) + "</p>");
            sb.Append("<p><strong>" + fromText + "</strong> &lt;" + WebUtility.HtmlEncode(sender) + "&gt;</p>");
            sb.Append("<p><strong>" + subjectText + "</strong> " + WebUtility.HtmlEncode(subject) + "</p>");
            sb.Append("<p><br /></p>");
            // The body is already HTML at this point, either inlined HTML or encoded text, so it
            // is appended without further encoding.
            sb.Append(textBody);

            return sb.ToString();
        }

        /// <summary>
        /// For an attached message, the name comes from Content-Disposition if present, otherwise
        /// from the Content-Type name, with "attached.eml" as the default. Other entities use the
        /// part's file name or "unknown_attachment.dat".
        /// </summary>
        public static string GetFileName(MimeEntity mimeEntity) {
            string fileName = "unknown";

            if (mimeEntity is MessagePart) {
                if (mimeEntity.ContentDisposition != null) {
                    fileName = mimeEntity.ContentDisposition?.FileName ?? "attached.eml";
                }
                else {
                    fileName = mimeEntity.ContentType.Name ?? "attached.eml";
                }
            }
            else {
                fileName = (mimeEntity as MimePart).FileName;

                if (fileName == null) {
                    fileName = "unknown_attachment.dat";
                }
            }

            return fileName;
        }

        /// <summary>
        /// MeasuringStream only counts bytes. An attached message is measured as serialized, and a
        /// part as its decoded content, so a base64 attachment reports its original byte count.
        /// </summary>
        public static long GetSize(MimeEntity mimeEntity) {
            using (MimeKit.IO.MeasuringStream stream = new MimeKit.IO.MeasuringStream()) {
                MessagePart messagePart = mimeEntity as MessagePart;
                MimePart mimePart = mimeEntity as MimePart;
                if (messagePart != null) {
                    messagePart.Message.WriteTo(stream);
                }
                else {
                    mimePart.Content.DecodeTo(stream);
                }

                return stream.Length;
            }
        }
    }
}
