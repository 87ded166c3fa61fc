// Stands in for the mshtml interop assembly (Microsoft.mshtml): the DOM interfaces the code uses,
// served by HTMLDocument over HtmlAgilityPack instead of Internet Explorer's engine.
using System.Collections;

namespace mshtml
{
    /// <summary>Document: write/close parse the HTML; body and all read it.</summary>
    public interface IHTMLDocument2
    {
        void write(params object[] psarray);
        void close();
        IHTMLElement body { get; }
        IHTMLElementCollection all { get; }
    }

    /// <summary>Document: the root element and element look-ups.</summary>
    public interface IHTMLDocument3
    {
        IHTMLElement documentElement { get; }
        IHTMLElement getElementById(string v);
        IHTMLElementCollection getElementsByTagName(string v);
    }

    /// <summary>One element of the parsed page.</summary>
    public interface IHTMLElement
    {
        string id { get; }
        string innerHTML { get; set; }
        string outerHTML { get; }
        dynamic getAttribute(string strAttributeName, int lFlags = 0);
    }

    /// <summary>A live list of elements.</summary>
    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
        dynamic item(object name = null, object index = null);
    }

    /// <summary>An hr element.</summary>
    public interface HTMLHRElement : IHTMLElement
    {
        string size { get; }
        string width { get; }
        string align { get; }
    }

    /// <summary>Markup services of a document: pointers and removal of a range.</summary>
    public interface IMarkupServices
    {
        void CreateMarkupPointer(out IMarkupPointer ppPointer);
        void remove(IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish);
    }

    /// <summary>A document seen as a markup container.</summary>
    public interface IMarkupContainer
    {
    }

    /// <summary>A position between nodes of a document.</summary>
    public interface IMarkupPointer
    {
        void MoveAdjacentToElement(IHTMLElement pElement, _ELEMENT_ADJACENCY eAdj);
        void MoveToContainer(IMarkupContainer pContainer, int fAtStart);
    }

    public enum _ELEMENT_ADJACENCY
    {
        ELEM_ADJ_BeforeBegin = 0,
        ELEM_ADJ_AfterBegin = 1,
        ELEM_ADJ_BeforeEnd = 2,
        ELEM_ADJ_AfterEnd = 3
    }
}
