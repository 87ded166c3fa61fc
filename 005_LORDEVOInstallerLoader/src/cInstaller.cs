namespace LORDEVOInstallerLoader
{
    /// <summary>
    /// The choices made in the installer's pages, read by the steps that come after them.
    /// </summary>
    public static class cInstaller
    {
        #region Declarations

        /// <summary>
        /// The folder the program files are written to (the help desk's network folder), without
        /// an end slash. An upgrade reads it from the chosen Outlook folder.
        /// </summary>
        public static string strSelectedNetworkFolderPath = "";

        /// <summary>
        /// The chosen language: its position in the installer's language list (cMain.AddLanguages).
        /// An upgrade reads it from the language file of the network folder.
        /// </summary>
        public static int intSelectedLanguage;

        #endregion
    }
}
