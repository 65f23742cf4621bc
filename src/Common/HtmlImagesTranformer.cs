/*
 * Reverses cid: linking for display. In the parsed HtmlBody of a received message, each image that
 * points to a cid: part gets a data: URL carrying that part's content as base64 instead. The
 * constructor parses the HTML once. GetHtmlWithEmbeddedResources edits that parsed tree, using
 * FindContentPart to resolve ids and GetPartContentAsBase64 to produce the payload.
 */
using System.IO;
using HtmlAgilityPack;
using MimeKit;
using System.Security.Cryptography;

namespace Fennedor.Common {
    public class HtmlImagesTranformer {
        HtmlDocument _htmlDoc;
        MimeMessage _message;

        public HtmlImagesTranformer (MimeMessage message) {
            _message = message;
            _htmlDoc = new HtmlDocument();
            _htmlDoc.LoadHtml(_message.HtmlBody);
        }

        public string GetHtmlWithEmbeddedResources () {
            var imgNodes = _htmlDoc.DocumentNode.SelectNodes ("//img/@src");
            if (imgNodes == null) {
                // With no images, the HTML text as loaded is returned untouched.
                return _htmlDoc.Text;
            }

            foreach (var node in imgNodes) {
                var srcUrl = node.Attributes["src"].Value;
                if (srcUrl != null && srcUrl.StartsWith ("cid:") == true) {
                    // This drops the four-character "cid:" prefix, so "cid:img1@host" looks up
                    // Content-Id "img1@host".
                    string id = srcUrl.Substring (4);
                    var part = FindContentPart (id);
                    // An id with no matching part keeps its cid: URL.
                    if (part != null) {
                        string base64img = GetPartContentAsBase64 (part);
                        // A part without a content type yields "data:;base64,...".
                        string mime = part.ContentType != null ? part.ContentType.MimeType : "";
                        node.SetAttributeValue ("src", "data:" + mime + ";base64," + base64img);
                    }
                }
            }

            using (var sw = new StringWriter ()) {
                _htmlDoc.Save (sw);
                return sw.ToString ();
            }
        }

        /// <summary>
        /// This is a linear scan of BodyParts by exact string match, and the first hit wins. A
        /// match that is not a MimePart comes back as null.
        /// </summary>
        MimePart FindContentPart (string cid) {
            foreach (MimeEntity bodyPart in _message.BodyParts) {
                if (bodyPart.ContentId == cid) {
                    return bodyPart as MimePart;
                }
            }
            return null;
        }

        string GetPartContentAsBase64 (MimePart part) {
            using (MemoryStream stream = new MemoryStream ()) {
                // Content whose transfer encoding is already base64 is copied as stored, which
                // skips a decode and re-encode. Other encodings are decoded to raw bytes and then
                // encoded.
                if (part.ContentTransferEncoding == ContentEncoding.Base64) {
                    part.Content.WriteTo (stream);
                    stream.Position = 0;
                    return new StreamReader (stream).ReadToEnd ();
                }
                else {
                    part.Content.DecodeTo (stream);
                    stream.Position = 0;
                    return Base64FromStream (stream);
                }
            }
        }

        /// <summary>
        /// The stream is copied through ToBase64Transform. FlushFinalBlock must come before
        /// reading, because it emits the last partial group with padding; 5 input bytes give 8
        /// characters ending in "=".
        /// </summary>
        string Base64FromStream (Stream stream) {
            using (MemoryStream ms = new MemoryStream ()) {
                using (CryptoStream cryptoStream = new CryptoStream (ms, new ToBase64Transform (), CryptoStreamMode.Write)) {
                    stream.CopyTo (cryptoStream);
                    cryptoStream.FlushFinalBlock ();
                    ms.Position = 0;
                    return new StreamReader (ms).ReadToEnd (); ;
                }
            }
        }
    }
}
