// Stands in for the outside HTML to RTF converter library (HTMLConverter.HtmlToRtfConverter):
// HTML is parsed by HtmlAgilityPack and written as RTF text: paragraphs and headings, line
// breaks, bold/italic/underline/strike, super- and subscript, lists, table rows (cells split by
// tabs), preformatted text, rules and links. Images, colours and fonts of the page are not carried.
using System;
using System.Globalization;
using System.Text;
using HtmlAgilityPack;

namespace HTMLConverter
{
    public static class HtmlToRtfConverter
    {
        /// <summary>Converts an HTML text (a whole page or a fragment) into an RTF document.</summary>
        public static string ConvertHtmlToRtf(string htmlString)
        {
            HtmlDocument objDoc = new HtmlDocument();
            objDoc.LoadHtml(htmlString ?? "");
            RtfWriter objWriter = new RtfWriter();
            objWriter.WriteChildren(objDoc.DocumentNode);
            return objWriter.ToRtf();
        }

        private class RtfWriter
        {
            private readonly StringBuilder sbBody = new StringBuilder();
            private bool blnLineHasText;
            private bool blnLastWasSpace = true;
            private int intPre;
            private int intListDepth;

            public string ToRtf()
            {
                return @"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss Arial;}{\f1\fmodern Courier New;}}" +
                       @"{\colortbl;\red0\green0\blue0;\red0\green0\blue255;}" +
                       @"\viewkind4\pard\f0\fs20 " + sbBody.ToString() + "}";
            }

            public void WriteChildren(HtmlNode objNode)
            {
                foreach (HtmlNode objChild in objNode.ChildNodes)
                {
                    WriteNode(objChild);
                }
            }

            private void WriteNode(HtmlNode objNode)
            {
                if (objNode.NodeType == HtmlNodeType.Comment) return;
                if (objNode.NodeType == HtmlNodeType.Text)
                {
                    WriteText(HtmlEntity.DeEntitize(objNode.InnerText));
                    return;
                }
                string strName = objNode.Name.ToLowerInvariant();
                switch (strName)
                {
                    case "head":
                    case "script":
                    case "style":
                    case "title":
                    case "meta":
                    case "link":
                    case "img":
                        return;
                    case "br":
                        sbBody.Append(@"\line ");
                        blnLastWasSpace = true;
                        return;
                    case "hr":
                        EndParagraph();
                        sbBody.Append(@"\pard\brdrb\brdrs\brdrw10\brsp20 \par\pard ");
                        return;
                    case "b":
                    case "strong":
                        Group(@"\b ", objNode);
                        return;
                    case "i":
                    case "em":
                        Group(@"\i ", objNode);
                        return;
                    case "u":
                        Group(@"\ul ", objNode);
                        return;
                    case "s":
                    case "strike":
                    case "del":
                        Group(@"\strike ", objNode);
                        return;
                    case "sup":
                        Group(@"\super ", objNode);
                        return;
                    case "sub":
                        Group(@"\sub ", objNode);
                        return;
                    case "a":
                        WriteLink(objNode);
                        return;
                    case "h1":
                    case "h2":
                    case "h3":
                    case "h4":
                    case "h5":
                    case "h6":
                        int[] arrSizes = { 32, 28, 24, 22, 20, 18 };
                        EndParagraph();
                        Group(@"\b\fs" + arrSizes[strName[1] - '1'] + " ", objNode);
                        EndParagraph();
                        return;
                    case "pre":
                        EndParagraph();
                        intPre++;
                        Group(@"\f1 ", objNode);
                        intPre--;
                        EndParagraph();
                        return;
                    case "ul":
                    case "ol":
                        EndParagraph();
                        intListDepth++;
                        int intNumber = 0;
                        foreach (HtmlNode objChild in objNode.ChildNodes)
                        {
                            if (objChild.NodeType == HtmlNodeType.Element && objChild.Name.Equals("li", StringComparison.OrdinalIgnoreCase))
                            {
                                intNumber++;
                                WriteListItem(objChild, strName == "ol" ? intNumber.ToString(CultureInfo.InvariantCulture) + "." : @"\bullet");
                            }
                            else
                            {
                                WriteNode(objChild);
                            }
                        }
                        intListDepth--;
                        EndParagraph();
                        return;
                    case "li":
                        WriteListItem(objNode, @"\bullet");
                        return;
                    case "tr":
                        EndParagraph();
                        bool blnFirstCell = true;
                        foreach (HtmlNode objCell in objNode.ChildNodes)
                        {
                            if (objCell.NodeType != HtmlNodeType.Element) continue;
                            if (!blnFirstCell)
                            {
                                sbBody.Append(@"\tab ");
                                blnLastWasSpace = true;
                            }
                            blnFirstCell = false;
                            WriteChildren(objCell);
                        }
                        EndParagraph();
                        return;
                    case "p":
                    case "div":
                    case "table":
                    case "tbody":
                    case "thead":
                    case "tfoot":
                    case "blockquote":
                    case "center":
                    case "dl":
                    case "dt":
                    case "dd":
                    case "address":
                    case "section":
                    case "article":
                    case "header":
                    case "footer":
                        EndParagraph();
                        WriteChildren(objNode);
                        EndParagraph();
                        return;
                    default:
                        WriteChildren(objNode);
                        return;
                }
            }

            private void Group(string strControl, HtmlNode objNode)
            {
                sbBody.Append("{").Append(strControl);
                WriteChildren(objNode);
                sbBody.Append("}");
            }

            private void WriteListItem(HtmlNode objItem, string strMark)
            {
                EndParagraph();
                int intIndent = 360 * Math.Max(1, intListDepth);
                sbBody.Append(@"\pard\fi-360\li").Append(intIndent).Append(@"\tx").Append(intIndent).Append(" ")
                      .Append(strMark).Append(@"\tab ");
                blnLineHasText = true;
                blnLastWasSpace = true;
                WriteChildren(objItem);
                EndParagraph();
                sbBody.Append(@"\pard ");
            }

            private void WriteLink(HtmlNode objNode)
            {
                string strHref = objNode.GetAttributeValue("href", "");
                if (string.IsNullOrEmpty(strHref) || strHref.StartsWith("#"))
                {
                    WriteChildren(objNode);
                    return;
                }
                sbBody.Append(@"{\field{\*\fldinst HYPERLINK """).Append(Escape(HtmlEntity.DeEntitize(strHref).Replace("\"", ""))).Append(@"""}{\fldrslt {\ul\cf2 ");
                WriteChildren(objNode);
                sbBody.Append("}}}");
            }

            private void EndParagraph()
            {
                if (blnLineHasText)
                {
                    sbBody.Append(@"\par ");
                }
                blnLineHasText = false;
                blnLastWasSpace = true;
            }

            private void WriteText(string strText)
            {
                if (string.IsNullOrEmpty(strText)) return;
                if (intPre > 0)
                {
                    string[] arrLines = strText.Replace("\r\n", "\n").Split('\n');
                    for (int i = 0; i < arrLines.Length; i++)
                    {
                        if (i > 0) sbBody.Append(@"\line ");
                        sbBody.Append(Escape(arrLines[i].Replace("\t", "    ")));
                    }
                    blnLineHasText = true;
                    return;
                }
                StringBuilder sbText = new StringBuilder();
                foreach (char c in strText)
                {
                    if (char.IsWhiteSpace(c) && c != '\u00a0')
                    {
                        if (!blnLastWasSpace) sbText.Append(' ');
                        blnLastWasSpace = true;
                    }
                    else
                    {
                        sbText.Append(c);
                        blnLastWasSpace = false;
                    }
                }
                if (sbText.Length == 0) return;
                sbBody.Append(Escape(sbText.ToString()));
                blnLineHasText = true;
            }

            /// <summary>RTF text: control characters escaped, others as \uN with a Latin-1 (or ?) fallback byte.</summary>
            private static string Escape(string strText)
            {
                StringBuilder sb = new StringBuilder(strText.Length);
                foreach (char c in strText)
                {
                    if (c == '\\' || c == '{' || c == '}')
                    {
                        sb.Append('\\').Append(c);
                    }
                    else if (c == '\u00a0')
                    {
                        sb.Append(@"\~");
                    }
                    else if (c < 0x80)
                    {
                        if (c >= 0x20) sb.Append(c);
                    }
                    else
                    {
                        sb.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture));
                        if (c >= 0xa0 && c <= 0xff)
                        {
                            sb.Append(@"\'").Append(((int)c).ToString("x2"));
                        }
                        else
                        {
                            sb.Append('?');
                        }
                    }
                }
                return sb.ToString();
            }
        }
    }
}
