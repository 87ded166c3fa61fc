// Stands in for the mshtml interop assembly (Microsoft.mshtml): the element event interfaces.
// Their events need a page rendered by Internet Explorer; with no such engine here they are
// kept as members and never fired.
namespace mshtml
{
    public delegate void HTMLSelectElementEvents_onchangeEventHandler();

    public delegate bool HTMLButtonElementEvents_onclickEventHandler();

    public interface HTMLSelectElementEvents_Event
    {
        event HTMLSelectElementEvents_onchangeEventHandler onchange;
    }

    public interface HTMLButtonElementEvents_Event
    {
        event HTMLButtonElementEvents_onclickEventHandler onclick;
    }
}
