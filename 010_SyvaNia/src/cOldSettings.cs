/*
 * Groups the older settings layout into one object. It holds folder identifiers and path, a
 * registration dictionary, arrays of old project, responsible, phase, lane and extra-value
 * records, and bs365 status and connection data. The arrays and dictionary stay null until
 * assigned, because no constructor fills them.
 */
using System.Collections.Generic;

namespace SyvaNia
{
    public class cOldSettings
    {
        public string strfolderStoreId { get; set; }
        public string strfolderPath { get; set; }
        public string strfolderEntryId { get; set; }
        public Dictionary<string, string> objDicRegistration { get; set; }
        public cOldProjectProperties[] objProjectProp { get; set; }
        public cOldResponsibleProperties[] objResponsibleProp { get; set; }
        public cOldPhaseProperties[] objPhaseProp { get; set; }
        public cExtraValue[] objExtravalues { get; set; }
        public bool Showextravalue { get; set; }
        public cOldLaneProperties[] objLaneProp { get; set; }
        public bs365.cCommonFunctions.RegStatus objRegStatus;
        public bs365.cConnectionInfo objConnectionInfo;
    }
}
