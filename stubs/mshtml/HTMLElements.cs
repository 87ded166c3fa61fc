// Stands in for the mshtml interop assembly (Microsoft.mshtml): elements and element
// collections over the nodes HtmlAgilityPack parsed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;

namespace mshtml
{
    public class HTMLElementBase : IHTMLElement, HTMLSelectElementEvents_Event, HTMLButtonElementEvents_Event
    {
        internal HTMLElementBase(HTMLDocument objDoc, HtmlNode objNode)
        {
            Document = objDoc;
            Node = objNode;
        }

        internal HTMLDocument Document { get; }
        internal HtmlNode Node { get; }

        internal static HTMLElementBase Create(HTMLDocument objDoc, HtmlNode objNode)
        {
            if (objNode.Name.Equals("hr", StringComparison.OrdinalIgnoreCase)) return new HTMLHRElementClass(objDoc, objNode);
            return new HTMLElementBase(objDoc, objNode);
        }

        public string id => Node.GetAttributeValue("id", "");

        public string innerHTML
        {
            get => Node.InnerHtml;
            set => Node.InnerHtml = value ?? "";
        }

        public string outerHTML => Node.OuterHtml;

        /// <summary>
        /// The attribute's text (names are not case sensitive), null when absent. An input without
        /// a type reads "text" and "style" gives the style object, as the browser answers.
        /// </summary>
        public dynamic getAttribute(string strAttributeName, int lFlags = 0)
        {
            string strName = (strAttributeName ?? "").ToLowerInvariant();
            HtmlAttribute objAttribute = Node.Attributes[strName];
            if (strName == "style") return new HTMLStyle(objAttribute?.Value);
            if (objAttribute == null)
            {
                if (strName == "type" && Node.Name.Equals("input", StringComparison.OrdinalIgnoreCase)) return "text";
                return null;
            }
            return HtmlEntity.DeEntitize(objAttribute.Value);
        }

        internal string Attribute(string strName) => getAttribute(strName) as string;

        // Raised by a rendered page only; kept so the code can subscribe.
        public event HTMLSelectElementEvents_onchangeEventHandler onchange;
        public event HTMLButtonElementEvents_onclickEventHandler onclick;
    }

    public class HTMLHRElementClass : HTMLElementBase, HTMLHRElement
    {
        internal HTMLHRElementClass(HTMLDocument objDoc, HtmlNode objNode) : base(objDoc, objNode)
        {
        }

        public string size => Attribute("size") ?? "";
        public string width => Attribute("width") ?? "";
        public string align => Attribute("align") ?? "";
    }

    /// <summary>A live collection: it reads the document each time it is asked.</summary>
    internal class HTMLElementCollection : IHTMLElementCollection
    {
        private readonly HTMLDocument objDocument;
        private readonly Func<IEnumerable<HtmlNode>> objSource;

        internal HTMLElementCollection(HTMLDocument objDoc, Func<IEnumerable<HtmlNode>> objNodes)
        {
            objDocument = objDoc;
            objSource = objNodes;
        }

        private List<HTMLElementBase> Items() => objSource().Select(n => objDocument.Wrap(n)).ToList();

        public int length => objSource().Count();

        /// <summary>By number: that element. By text: the element of that id or name, or a collection if several.</summary>
        public dynamic item(object name = null, object index = null)
        {
            if (name == null) return null;
            if (name is string strName)
            {
                var lstMatch = Items().Where(e => string.Equals(e.id, strName, StringComparison.OrdinalIgnoreCase) ||
                                                  string.Equals(e.Attribute("name"), strName, StringComparison.OrdinalIgnoreCase)).ToList();
                if (index != null)
                {
                    int intAt = Convert.ToInt32(index);
                    return intAt >= 0 && intAt < lstMatch.Count ? lstMatch[intAt] : null;
                }
                if (lstMatch.Count == 0) return null;
                if (lstMatch.Count == 1) return lstMatch[0];
                return new HTMLElementCollection(objDocument, () => lstMatch.Select(e => e.Node));
            }
            int intIndex = Convert.ToInt32(name);
            var lstItems = Items();
            return intIndex >= 0 && intIndex < lstItems.Count ? lstItems[intIndex] : null;
        }

        public IEnumerator GetEnumerator() => Items().GetEnumerator();
    }
}
