/*
 * Fills a MimeKit BodyBuilder from HTML. Inline base64 data: images are moved into linked
 * resources that the HTML references by cid: URLs. The rewritten HTML then becomes the HTML body,
 * and a plain-text rendering of it becomes the text body. PrepareMimeBodyBuilder runs the image
 * step before the body step, so both bodies see the rewritten src attributes.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using MimeKit;
using MimeKit.Utils;
using Solterix.Common;

namespace Fennedor.Common {
    public class Html2MessageBodyHelper {
        private HtmlDocument _htmlDoc;
        private BodyBuilder _builder;

        private Html2MessageBodyHelper(string html, BodyBuilder builder) {
            _htmlDoc = new HtmlDocument();
            _htmlDoc.LoadHtml(html);
            _builder = builder;
        }

        void ConvertEmbeddedImagesToLinkedRecources() {
            // SelectNodes returns null rather than an empty collection when nothing matches. Each
            // hit is read through its src attribute.
            var imgNodes = _htmlDoc.DocumentNode.SelectNodes("//img/@src");
            if (imgNodes == null) {
                return;
            }
            // For "data:image/png;base64,iVBOR..." the groups are mime "image/png", encoding
            // "base64" and data "iVBOR...". A src that does not match has an empty encoding group
            // and is left unchanged.
            var regex = new Regex(@"data:(?<mime>[\w/\-\.]+);(?<encoding>\w+),(?<data>.*)", RegexOptions.Compiled);
            foreach (var node in imgNodes) {
                string srcUrl = node.Attributes["src"].Value;
                Match matches = regex.Match(srcUrl);
                if (ContentType.TryParse(matches.Groups["mime"].Value, out ContentType type)
                            && matches.Groups["encoding"].Value == "base64") {
                    byte[] bytes = Base64.ToByteArray(matches.Groups["data"].Value);
                    // One generated unique value serves as both the resource name and its
                    // Content-Id, so the cid: reference written below resolves to this part.
                    string id = MimeUtils.GenerateMessageId();
                    var resource = _builder.LinkedResources.Add(id, bytes, type);
                    resource.ContentId = id;
                    // The Location header is cleared so the part is found only through its
                    // Content-Id.
                    resource.ContentLocation = null;

                    node.SetAttributeValue("src", "cid:" + id);
                }
            }
        }

        void SetMailBodyText() {
            using (StringWriter sw = new StringWriter()) {
                _htmlDoc.Save(sw);
                var html = sw.ToString();

                _builder.HtmlBody = html;
                // The text version is built from the rewritten HTML. HtmlUtils wraps it in a full
                // document before stripping tags.
                _builder.TextBody = HtmlUtils.BuildPlainTextMailBody(html);
            }
        }

        public static void PrepareMimeBodyBuilder(string html, BodyBuilder builder) {
            var helper = new Html2MessageBodyHelper(html, builder);
            helper.ConvertEmbeddedImagesToLinkedRecources();
            helper.SetMailBodyText();
        }
    }
}
