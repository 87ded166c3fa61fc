// Stands in for the mshtml interop assembly (Microsoft.mshtml): a markup pointer, a position
// between two nodes of the parsed document (kept as a parent and the child it stands before).
using HtmlAgilityPack;

namespace mshtml
{
    internal class MarkupPointer : IMarkupPointer
    {
        private readonly HTMLDocument objDocument;
        private HtmlNode objBefore;

        internal MarkupPointer(HTMLDocument objDoc)
        {
            objDocument = objDoc;
        }

        internal HtmlNode Container { get; private set; }

        internal bool IsPositioned => Container != null;

        /// <summary>Index of the gap in Container: before objBefore, or after the last child.</summary>
        internal int Offset
        {
            get
            {
                if (objBefore == null || objBefore.ParentNode != Container) return Container.ChildNodes.Count;
                return Container.ChildNodes.IndexOf(objBefore);
            }
        }

        public void MoveAdjacentToElement(IHTMLElement pElement, _ELEMENT_ADJACENCY eAdj)
        {
            var objElement = pElement as HTMLElementBase;
            if (objElement == null) throw new System.ArgumentException("The element is not part of a document.");
            HtmlNode objNode = objElement.Node;
            switch (eAdj)
            {
                case _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeBegin:
                    Container = objNode.ParentNode;
                    objBefore = objNode;
                    break;
                case _ELEMENT_ADJACENCY.ELEM_ADJ_AfterBegin:
                    Container = objNode;
                    objBefore = objNode.FirstChild;
                    break;
                case _ELEMENT_ADJACENCY.ELEM_ADJ_BeforeEnd:
                    Container = objNode;
                    objBefore = null;
                    break;
                case _ELEMENT_ADJACENCY.ELEM_ADJ_AfterEnd:
                    Container = objNode.ParentNode;
                    objBefore = objNode.NextSibling;
                    break;
            }
        }

        public void MoveToContainer(IMarkupContainer pContainer, int fAtStart)
        {
            var objDoc = pContainer as HTMLDocument ?? objDocument;
            Container = objDoc.Document.DocumentNode;
            objBefore = fAtStart != 0 ? Container.FirstChild : null;
        }
    }
}
