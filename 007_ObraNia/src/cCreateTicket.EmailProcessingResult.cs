using Microsoft.Office.Interop.Outlook;
using log4net;
using LORDEVOCommonCodes;
using Redemption;
using InteropOutlook = Microsoft.Office.Interop.Outlook;
using bs365;


namespace ObraNia
{
    /// <summary>
    /// Provide collection of functions that creates tickets
    /// </summary>
    public partial class cCreateTicket
    {
        /// <summary>
        /// Value type returned per processed item; iResCode tells callers whether a ticket was
        /// created, failed or the mail was already assigned.
        /// </summary>
        public struct EmailProcessingResult
        {
            /// <summary>
            /// result code defGEN_OK, defGEN_ERROR or defGEN_MAILASSIGNED 
            /// </summary>
            public int iResCode;

            /// <summary>
            /// Ticket ID
            /// </summary>
            public string strTicketID;

			/// <summary>
			/// Carries a message alongside the result code and ticket ID.
			/// </summary>
			public string openMSG;
        }
    }
}
