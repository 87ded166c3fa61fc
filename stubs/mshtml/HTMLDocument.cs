// Stands in for the mshtml interop assembly (Microsoft.mshtml): the document object. The HTML
// written into it is parsed by HtmlAgilityPack; elements, ids, attributes and markup removal
// work on that parsed tree.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using HtmlAgilityPack;

namespace mshtml
{
    public class HTMLDocument : IHTMLDocument2, IHTMLDocument3, IMarkupServices, IMarkupContainer
    {
        private readonly StringBuilder objWritten = new StringBuilder();
        private readonly ConditionalWeakTable<HtmlNode, HTMLElementBase> objWrappers = new ConditionalWeakTable<HtmlNode, HTMLElementBase>();

        internal HtmlDocument Document { get; private set; }

        public HTMLDocument()
        {
            Load("");
        }

        #region Writing
        /// <summary>Adds the text to the page and parses the whole page written so far.</summary>
        public void write(params object[] psarray)
        {
            if (psarray != null)
            {
                foreach (object objPart in psarray)
                {
                    if (objPart != null) objWritten.Append(objPart.ToString());
                }
            }
            Load(objWritten.ToString());
        }

        /// <summary>Ends writing: the next write starts a new page.</summary>
        public void close()
        {
            objWritten.Clear();
        }

        private void Load(string strHTML)
        {
            var objDoc = new HtmlDocument();
            objDoc.OptionOutputOriginalCase = true;
            objDoc.LoadHtml(strHTML ?? "");
            // Like the browser, a page without an html element gets one, with a body around the content.
            if (objDoc.DocumentNode.SelectSingleNode("//html") == null)
            {
                objDoc = new HtmlDocument();
                objDoc.OptionOutputOriginalCase = true;
                objDoc.LoadHtml("<html><body>" + strHTML + "</body></html>");
            }
            Document = objDoc;
        }
        #endregion

        #region Elements
        public IHTMLElement documentElement => Wrap(Document.DocumentNode.Descendants("html").FirstOrDefault());

        public IHTMLElement body => Wrap(Document.DocumentNode.Descendants("body").FirstOrDefault());

        public IHTMLElementCollection all => new HTMLElementCollection(this, () => Document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element));

        public IHTMLElement getElementById(string v)
        {
            if (string.IsNullOrEmpty(v)) return null;
            // The browser also finds an element by its name when no id matches.
            HtmlNode objNode = Elements().FirstOrDefault(n => string.Equals(n.GetAttributeValue("id", null), v, System.StringComparison.OrdinalIgnoreCase))
                ?? Elements().FirstOrDefault(n => string.Equals(n.GetAttributeValue("name", null), v, System.StringComparison.OrdinalIgnoreCase));
            return Wrap(objNode);
        }

        public IHTMLElementCollection getElementsByTagName(string v)
        {
            string strTag = (v ?? "").ToLowerInvariant();
            return new HTMLElementCollection(this, () => Elements().Where(n => strTag == "*" || n.Name.ToLowerInvariant() == strTag));
        }

        internal IEnumerable<HtmlNode> Elements()
        {
            return Document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element);
        }

        /// <summary>One wrapper per node, so the same element is the same object each time.</summary>
        internal HTMLElementBase Wrap(HtmlNode objNode)
        {
            if (objNode == null) return null;
            return objWrappers.GetValue(objNode, n => HTMLElementBase.Create(this, n));
        }
        #endregion

        #region Markup services
        public void CreateMarkupPointer(out IMarkupPointer ppPointer)
        {
            ppPointer = new MarkupPointer(this);
        }

        /// <summary>Removes everything between the two pointers, as a range of the document.</summary>
        public void remove(IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish)
        {
            var objStart = pPointerStart as MarkupPointer;
            var objEnd = pPointerFinish as MarkupPointer;
            if (objStart == null || objEnd == null || !objStart.IsPositioned || !objEnd.IsPositioned)
                throw new System.ArgumentException("The markup pointers are not positioned.");

            // Number the gaps between nodes and the starts and ends of nodes in document order.
            var dicOpen = new Dictionary<HtmlNode, int>();
            var dicClose = new Dictionary<HtmlNode, int>();
            var dicGap = new Dictionary<HtmlNode, int[]>();
            int intCounter = 0;
            Number(Document.DocumentNode, dicOpen, dicClose, dicGap, ref intCounter);

            int intStart = dicGap[objStart.Container][objStart.Offset];
            int intEnd = dicGap[objEnd.Container][objEnd.Offset];
            if (intStart > intEnd)
            {
                int intSwap = intStart; intStart = intEnd; intEnd = intSwap;
            }

            // Nodes wholly inside the range go; the outermost of them is removed with its content.
            var lstRemove = new List<HtmlNode>();
            foreach (HtmlNode objNode in Document.DocumentNode.Descendants())
            {
                if (dicOpen[objNode] > intStart && dicClose[objNode] < intEnd)
                {
                    HtmlNode objParent = objNode.ParentNode;
                    bool blnParentInside = objParent != null && dicOpen.ContainsKey(objParent) &&
                                           dicOpen[objParent] > intStart && dicClose[objParent] < intEnd;
                    if (!blnParentInside) lstRemove.Add(objNode);
                }
            }
            foreach (HtmlNode objNode in lstRemove) objNode.Remove();
        }

        private static void Number(HtmlNode objNode, Dictionary<HtmlNode, int> dicOpen, Dictionary<HtmlNode, int> dicClose,
                                   Dictionary<HtmlNode, int[]> dicGap, ref int intCounter)
        {
            dicOpen[objNode] = intCounter++;
            var arrGaps = new int[objNode.ChildNodes.Count + 1];
            for (int intIndex = 0; intIndex < objNode.ChildNodes.Count; intIndex++)
            {
                arrGaps[intIndex] = intCounter++;
                Number(objNode.ChildNodes[intIndex], dicOpen, dicClose, dicGap, ref intCounter);
            }
            arrGaps[objNode.ChildNodes.Count] = intCounter++;
            dicGap[objNode] = arrGaps;
            dicClose[objNode] = intCounter++;
        }
        #endregion
    }
}
