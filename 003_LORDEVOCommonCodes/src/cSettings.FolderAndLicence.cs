using bs365;

namespace LORDEVOCommonCodes
{
    public partial class cSettings
    {
        #region Properties

        /// <summary>
        /// The help-desk Outlook folder (ids, Outlook path) and its network folder. Kept in the
        /// registry per user (cCommonVariables.SaveRegSettings/ReadRegSettings) and, as a public
        /// property, in the shared settings file, so a settings object read from that file knows
        /// its network folder again.
        /// </summary>
        public cOutlookFolder objLORDEVOOutlookFolder { get; set; }

        /// <summary>
        /// Licence state found by SetupRegistration (or set by the settings program from the
        /// sync program's answer); the sync program hands its text to the clients.
        /// </summary>
        public cCommonFunctions.RegStatus RegistgrationStatus { get; set; }

        #endregion
    }
}
