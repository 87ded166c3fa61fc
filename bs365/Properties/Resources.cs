namespace bs365.Properties
{
    /// <summary>
    /// Resources of the library. The parts import this namespace but read no member of it; the
    /// library's own pictures are not part of the sources.
    /// </summary>
    public class Resources
    {
        #region Constructor

        internal Resources()
        {
        }

        #endregion
    }
}
