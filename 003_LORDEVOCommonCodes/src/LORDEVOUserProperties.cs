/*
 * Declares the fixed key strings under which ticket data is stored as named properties, so every
 * reader and writer uses identical text. Because each is a const, its value is compiled into the
 * calling code, so changing one means rebuilding those callers.
 */
using System;
using bs365;

namespace LORDEVOCommonCodes
{
   /// <summary>
   /// Constants for property names
   /// This is used when creating UserProperties on Outlook Appointments
   /// </summary>
   public sealed class LORDEVOUserProperties
   {
      /// <summary>
      /// The value, not the identifier, is the stored key. Several values contain spaces, and
      /// changing any value would stop items already saved under the old text from being found.
      /// </summary>
      public const string AddtoKB = "Add to KB";
      public const string TicketReadOnly = "TicketReadOnly";
      /// <summary>
      /// Workdescriptions0 and Workdescriptions are separate keys that differ only by the trailing
      /// digit.
      /// </summary>
      public const string Workdescriptions0 = "Workdescriptions0";
      public const string TicketStatus = "Ticket Status";
      public const string CustomStatus = "Custom Status";
      public const string TicketID = "Ticket ID";
      public const string Createdat = "Created at";
      public const string Datedue = "Date due";
      public const string Responsible = "Responsible";
      public const string Workdescriptions = "Workdescriptions";
      public const string ProblemType = "Problem Type";
      public const string IsReopen = "IsReopen";
      public const string Callername = "Caller name";
      public const string Calleremail = "Caller email";
      public const string Callercomment = "Caller comment";
      public const string Callerphone = "Caller phone";
      public const string Callercategory = "Caller category";
      public const string ProblemCategory = "Problem Category";
      public const string Createdby = "Created by";
      public const string Ticket = "Ticket";
      public const string Minutesworked = "Minutes worked";
      public const string Closeddate = "Closed date";
      public const string ParentFolderEntryID = "ParentFolderEntryID";
      public const string strSavingTicket = "SavingTicket";
      /// <summary>
      /// The LORDEVO-prefixed names are kept apart from the user-visible ones, such as "Ticket ID",
      /// which contain spaces.
      /// </summary>
      public const string RENTERASequence = "FHDKTMSequence";
      public const string LORDEVOOutMail = "LORDEVOOutMail";
      public const string LORDEVOEmailReceivedDate = "LORDEVOEmailReceivedDate";
   } //class end.
}
