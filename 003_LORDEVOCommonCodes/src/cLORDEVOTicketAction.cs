/*
 * Two plain data holders. cLORDEVOTicketAction pairs an item EntryID with a
 * cCommonVariables.LORDEVOSynchSendMessage action and two flags. cFoundItem carries an Outlook
 * item's ids, attachment, importance and unread state, plus an int-keyed property-bag dictionary.
 */
using System.Collections.Generic;

namespace LORDEVOCommonCodes
{
  public  class cLORDEVOTicketAction
    {
        public string EntryID { get; set; }

        public cCommonVariables.LORDEVOSynchSendMessage ActionType { get; set; }

        public bool IsNewTicket { get; set; }

        public bool IsKanbanBoardUpdate { get; set; }
    }

  public class cFoundItem
  {
      public cFoundItem()
      {
          // Creating the dictionary here means a new cFoundItem starts with an empty dictionary
          // rather than null.
          dicProptryBag = new Dictionary<int, cPropertybag>();
      }
      public string EntryID { get; set; }

      public string StoreId { get; set; }

      public bool HasAttachment { get; set; }

      public Microsoft.Office.Interop.Outlook.OlImportance Importance;

      public bool UnRead { get; set; }

      public Dictionary<int, cPropertybag> dicProptryBag;
  }
}
