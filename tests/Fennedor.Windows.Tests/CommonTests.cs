/*
 * Tests three helpers of Fennedor.Common. DeviceId keeps one id per file and replaces a file it
 * cannot read. HtmlUtils turns an HTML page into plain text, and MailUtils builds the quoted HTML
 * of a reply or forward and names and sizes attachments.
 */
using System.IO;
using Fennedor.Common;
using MimeKit;
using Xunit;

namespace Fennedor.Windows.Tests
{
    public class DeviceIdTests
    {
        [Fact]
        public void IdIsKeptAcrossCallsAndADamagedFileGivesANewOne()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            var id = DeviceId.GetId(file);
            Assert.Equal(id, DeviceId.GetId(file));
            // The id is stored in the file only in a form that does not contain it as plain text.
            Assert.DoesNotContain(id, File.ReadAllText(file));

            // A file that cannot be read back gives a new id, which is then stored, so the next
            // call returns it again.
            File.WriteAllText(file, "damaged");
            var newId = DeviceId.GetId(file);
            Assert.NotEqual(id, newId);
            Assert.Equal(newId, DeviceId.GetId(file));
        }
    }

    public class HtmlUtilsTests
    {
        [Fact]
        public void PlainTextDropsScriptsAndCommentsAndBreaksParagraphs()
        {
            var text = HtmlUtils.ConvertToPlainText("<html><head><style>p{}</style><script>x()</script></head><body><!-- c --><p>Fish &amp; chips</p><p>line<br>next</p></body></html>");

            // Style, script and comment text are dropped and &amp; is decoded; each paragraph
            // starts with CRLF and br gives CRLF, so the text begins with a break and has none at
            // its end.
            Assert.Equal("\r\nFish & chips\r\nline\r\nnext", text);
        }
    }

    public class MailUtilsTests
    {
        private static MimeMessage Message(string htmlBody, string textBody)
        {
            var message = new MimeMessage { Subject = "Tom & Jerry" };
            message.From.Add(new MailboxAddress("", "tom@mailvault.example"));
            message.Body = new BodyBuilder { HtmlBody = htmlBody, TextBody = textBody }.ToMessageBody();
            return message;
        }

        [Fact]
        public void ReplyTextQuotesTheEncodedHeadersAndTheBody()
        {
            var reply = MailUtils.GetReplyHtmlText("REPLY", Message(null, "a < b"));
            Assert.Contains("Original message", reply);
            Assert.Contains("&lt;tom@mailvault.example&gt;", reply);
            Assert.Contains("Tom &amp; Jerry", reply);
            // The text body is HTML-escaped and comes last, after the quoted From and Subject
            // headers.
            Assert.EndsWith("a &lt; b", reply);

            var forward = MailUtils.GetReplyHtmlText("FORWARD", Message("<html><body><b>hi</b></body></html>", null));
            Assert.Contains("Forwarded message", forward);
            Assert.EndsWith("<b>hi</b>", forward);

            // A body of only white space gives an empty result, with no quoted header block
            // either.
            Assert.Equal("", MailUtils.GetReplyHtmlText("REPLY", Message(null, " ")));
        }

        [Fact]
        public void AttachmentNamesFallBackAndSizesAreDecoded()
        {
            // The 300 zero bytes are the decoded content; written as Base64 they would take at
            // least 400 characters, so 300 shows that GetSize reports the decoded length.
            var unnamed = new MimePart("application", "octet-stream") { Content = new MimeContent(new MemoryStream(new byte[300])), ContentTransferEncoding = ContentEncoding.Base64 };
            Assert.Equal("unknown_attachment.dat", MailUtils.GetFileName(unnamed));
            Assert.Equal(300, MailUtils.GetSize(unnamed));

            var attached = new MessagePart { Message = Message(null, "x") };
            // A message part with no file name gets attached.eml, while any other unnamed part
            // gets unknown_attachment.dat.
            Assert.Equal("attached.eml", MailUtils.GetFileName(attached));
        }
    }
}
