namespace bs365
{
    /// <summary>
    /// Holder of the shared control instances of the forms; the parts refer to it by an alias.
    /// </summary>
    public static class cControlsInstance
    {
    }
}
