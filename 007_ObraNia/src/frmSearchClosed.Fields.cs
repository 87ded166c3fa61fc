using System.Collections.Generic;
using LORDEVOCommonCodes;

namespace ObraNia
{
    public partial class frmSearchClosed
    {
        #region "Delarations"
        /// <summary>
        /// Ticket of the selected grid row, the one Reopen acts on.
        /// </summary>
        cTicket objTicket;
        /// <summary>
        /// Tickets of the page shown, keyed by ticket ID.
        /// </summary>
        Dictionary<string, cTicket> objDicTicket;
        /// <summary>
        /// Pages already fetched, keyed by page number; ResetFilterParameters starts it anew.
        /// </summary>
        Dictionary<int, Dictionary<string, cTicket>> objDicClosedTickets;
        #endregion
    }
}
