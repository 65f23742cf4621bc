/*
 * Mail HTML helpers: wrapping a fragment in a full UTF-8 document, taking a body's inner HTML back
 * out, and rendering HTML as plain text. The plain-text conversion parses with HtmlAgilityPack and
 * walks the tree recursively. ConvertTo dispatches on node type, and ConvertContentTo recurses
 * into the children, with every step writing to one shared TextWriter.
 */
using HtmlAgilityPack;
using System.IO;
using System.Text;

namespace Fennedor.Common
{
    public class HtmlUtils
    {
        public static string BuildPlainTextMailBody(string htmlText)
        {
            // The fragment is wrapped first so that it parses as the content of a body element.
            return ConvertToPlainText(BuildHtmlMailBody(htmlText));
        }

        public static string BuildHtmlMailBody(string htmlText)
        {
            var builder = new StringBuilder();
            builder.Append("<!DOCTYPE html><html>");
            builder.Append("<head><meta charset=utf-8></head>");
            // The fragment is inserted as-is, without encoding.
            builder.Append("<body>" + htmlText + "</body>");
            builder.Append("</html>");
            return builder.ToString();
        }

        public static string GetHtmlTextFromHtmlDoc(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            var body = doc.DocumentNode.SelectSingleNode("//body");
            // Input with no body element returns the whole document's inner HTML, so a bare
            // fragment comes back unchanged.
            return body != null ? body.InnerHtml : doc.DocumentNode.InnerHtml;
        }

        public static string ConvertToPlainText(string html)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);

            using (StringWriter sw = new StringWriter())
            {
                ConvertTo(doc.DocumentNode, sw);
                sw.Flush();
                return sw.ToString();
            }
        }

        /// <summary>
        /// Children are converted in document order into the same writer.
        /// </summary>
        static void ConvertContentTo(HtmlNode node, TextWriter outText)
        {
            foreach (HtmlNode subnode in node.ChildNodes)
            {
                ConvertTo(subnode, outText);
            }
        }

        static void ConvertTo(HtmlNode node, TextWriter outText)
        {
            switch (node.NodeType)
            {
                // Node types not handled below, like comments, write nothing.
                case HtmlNodeType.Comment:
                    // don't output comments
                    break;

                case HtmlNodeType.Document:
                    ConvertContentTo(node, outText);
                    break;

                case HtmlNodeType.Text:
                    // script and style must not be output
                    string parentName = node.ParentNode.Name;
                    // Text whose direct parent is script or style is skipped.
                    if ((parentName == "script") || (parentName == "style"))
                        break;

                    // get text
                    string html = ((HtmlTextNode)node).Text;

                    // is it in fact a special closing node output as text?
                    if (HtmlNode.IsOverlappedClosingElement(html))
                        break;

                    // check the text is meaningful and not a bunch of whitespaces
                    if (html.Trim().Length > 0)
                    {
                        // Only text containing non-whitespace is written, so whitespace-only nodes
                        // between tags vanish. Written text keeps its own spacing and has its
                        // entities decoded, so "a &amp; b" becomes "a & b".
                        outText.Write(HtmlEntity.DeEntitize(html));
                    }
                    break;

                case HtmlNodeType.Element:
                    switch (node.Name)
                    {
                        // Both p and br write CRLF before the element's children, which starts a
                        // paragraph on a new line. Nothing is written after a paragraph closes.
                        case "p":
                            // treat paragraphs as crlf
                            outText.Write("\r\n");
                            break;
                        case "br":
                            outText.Write("\r\n");
                            break;
                    }

                    // All other elements contribute only the text of their children.
                    if (node.HasChildNodes)
                    {
                        ConvertContentTo(node, outText);
                    }
                    break;
            }
        }
    }
}
