namespace bs365
{
    /// <summary>
    /// Web proxy of the SharePoint connection; the task store's data layer keeps a field of it.
    /// The connection goes straight to the site, so it holds nothing.
    /// </summary>
    public class cSharePointProxy
    {
    }
}
