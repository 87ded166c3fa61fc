/*
 * Keeps named application settings as strings in a dictionary keyed by setting name, with typed
 * reads, writes and saving of changes only. SetValue stores a value and turns
 * "Checked"/"Unchecked" into "1"/"0". GetValue converts the stored string to a bool, int, date or
 * string, and falls back to defaults when the key is missing or the text can't be converted.
 * FromDatabase loads through the shared data layer. ToDatabase loads the stored settings into a
 * second instance and writes back only entries that differ or are new. Empty HTML template
 * settings get a default template, and template values pass through RemoveBadScript before they
 * are returned.
 */
using System;
using System.Collections.Generic;

namespace LORDEVOCommonCodes
{
  /// <summary>
  /// Every method except the constructor calls LogAndCheck first and returns early when it reports
  /// false; GetValue then returns null and FillDefaultHTML returns "". Exceptions are handed to
  /// cErrorHandling and are not rethrown.
  /// </summary>
  public class cOtherSettings
  {
    /// <summary>
    /// Each entry carries its own ID, name and value. The setter is public, so this can be replaced
    /// with null, which ToDatabase checks for before looping.
    /// </summary>
    public Dictionary<string, cOtherSetting> DicList { get; set;}

    public cOtherSettings()
    {
      // Starting with an empty dictionary lets GetValue and SetValue call ContainsKey before
      // anything is loaded.
      DicList = new Dictionary<string, cOtherSetting>();
    }

    public void FromDatabase()
    {
      if (!bs365.cCommonFunctions.LogAndCheck("FromDatabase", "LORDEVOCommoncodes.cOtherSettings", "", "")) return;
      try
      {
        // Passes this instance to the data layer's GetOtherSettings. ToDatabase relies on this
        // call to get the stored values it compares against.
        cCommonVariables.objDataLayer.GetOtherSettings(this);
      }
      catch (Exception ex)
      {
        // StackTrace(1, true) skips the current frame and includes file info. The error is
        // recorded and the method returns normally.
        bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
      }
    }

    public void ToDatabase()
    {
      // A separate instance holds the settings as they are stored now, so the in-memory entries
      // can be compared against it without being overwritten.
      cOtherSettings dicTemp = new cOtherSettings();
      cOtherSetting objNew = null;
      cOtherSetting objTemp = null;
      if (!bs365.cCommonFunctions.LogAndCheck("ToDatabase", "LORDEVOCommoncodes.cOtherSettings", "", "")) return;
      try
      {
        var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        // Raising the limit lets large values, such as HTML templates, serialize without exceeding
        // the serializer's maximum length.
        serializer.MaxJsonLength = int.MaxValue;
        dicTemp.FromDatabase();
        if (DicList != null)
        {
          foreach (var kvpNew in DicList)
          {
            objNew = DicList[kvpNew.Value.PropName];
            if (dicTemp.DicList.ContainsKey(objNew.PropName))
            {
              // With no data layer, nothing is written, even for entries that have changed.
              if(cCommonVariables.objDataLayer != null)
              {
                // Comparing the JSON of the two objects checks ID, name and value together. For
                // example, the same value with a different ID still counts as a change and is
                // written.
                var tmp1 = serializer.Serialize(dicTemp.DicList[objNew.PropName]);
                var tmp2 = serializer.Serialize(objNew);
                if (tmp2 != tmp1) 
                {
                    cCommonVariables.objDataLayer.AddEditOtherSetting(objNew);
                }
              }
            }
            else
            {
              // A name that isn't stored yet is inserted as a copy with ID 0. The ID returned by
              // AddEditOtherSetting is copied back onto the in-memory entry, so the next save's
              // JSON comparison sees no change.
              objTemp = new cOtherSetting();
              objTemp.PropName = objNew.PropName;
              objTemp.PropValue = objNew.PropValue;
              objTemp.ID = 0;
              if(cCommonVariables.objDataLayer != null)
              {
                  objTemp = cCommonVariables.objDataLayer.AddEditOtherSetting(objTemp);
                  if (objTemp != null)
                  {
                    DicList[objNew.PropName].ID = objTemp.ID;
                  }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
      }
    }

    public void SetValue(string PropName, object Value)
    {
      if (!bs365.cCommonFunctions.LogAndCheck("SetValue", "LORDEVOCommoncodes.cOtherSettings", "", "")) return;
      try
      {
        cOtherSetting objTemp = new cOtherSetting();
        int iTemp = 0;

        // An existing entry's ID is carried over so that the new object's JSON in ToDatabase
        // differs from the stored one only when the value changes. A missing key leaves ID 0.
        if (DicList.ContainsKey(PropName.Trim()))
        {
          try
          {
            // The conversion goes through Int16, so an ID above 32767 throws, is swallowed, and
            // leaves ID 0.
            iTemp = Convert.ToInt16(DicList[PropName].ID);
          }
          catch
          { }
        }

        objTemp.ID = iTemp;
        objTemp.PropName = PropName;
        // Checkbox states are stored as "1"/"0", which GetValue's boolean case reads back as
        // true/false. A null Value throws here and goes to error handling.
        if (Value.ToString() == "Checked")
        {
          objTemp.PropValue = "1";
        }
        else if (Value.ToString() == "Unchecked")
        {
          objTemp.PropValue = "0";
        }
        else
        {
          objTemp.PropValue = Value.ToString();
        }

        // Assigning through the indexer adds the entry under the trimmed name, or replaces an
        // existing one.
        DicList[PropName.Trim()] = objTemp;
      }
      catch (Exception ex)
      {
        bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
      }
    }

    /// <summary>
    /// Returns a boxed bool, int, DateTime or string depending on DataType, with bool as the
    /// default. It returns null if LogAndCheck fails or an exception occurs.
    /// </summary>
    public dynamic GetValue(string PropName, cCommonVariables.PropertyDataType DataType = cCommonVariables.PropertyDataType.dtBoolean)
    {

      string sTemp = null;
      object tmp = null;
      if (!bs365.cCommonFunctions.LogAndCheck("GetValue", "LORDEVOCommoncodes.cOtherSettings", "PropName" + PropName, "")) return null;
      try
      {

        string sTemp1 = null;


        if (DicList.ContainsKey(PropName.Trim()))
        {
          switch (DataType)
          {
            case cCommonVariables.PropertyDataType.dtString:
              {
                sTemp1 = DicList[PropName.Trim()].PropValue;
                // FillDefaultHTML replaces an empty stored value on a template key with that key's
                // default HTML, and scrubs the value of any template key.
                sTemp = FillDefaultHTML(PropName, sTemp1);
                tmp = sTemp;
                break;
              }

            case cCommonVariables.PropertyDataType.dtBoolean:
              {
                sTemp = DicList[PropName.Trim()].PropValue;
                // Only "Checked" or "1" give true. For example, "0", "true" or null all give
                // false.
                if (sTemp == "Checked" | sTemp == "1")
                {
                  tmp = true;
                }
                else
                {
                  tmp = false;
                }

                break;
              }

            case cCommonVariables.PropertyDataType.dtInteger:
              {
                sTemp = DicList[PropName.Trim()].PropValue;
                try
                {
                  // Convert.ToInt32 turns null into 0 and throws on text such as "abc", which the
                  // catch also maps to 0.
                  tmp = Convert.ToInt32(sTemp);
                }
                catch
                {
                  tmp = 0;
                }

                break;
              }

            case cCommonVariables.PropertyDataType.dtDate:
              {
                sTemp = DicList[PropName.Trim()].PropValue;
                try
                {
                  // Convert.ToDateTime returns DateTime.MinValue for null, so only text that can't
                  // be parsed reaches the fallback.
                  tmp = Convert.ToDateTime(sTemp);
                }
                catch
                {
                  // The fallback for the four schedule keys is today at a fixed hour. For example,
                  // unparseable ServiceStart gives today 08:00, ServiceEnd 17:00, BreakStart 12:00
                  // and BreakEnd 13:00.
                  int intHours = 0;
                  if (PropName == cOtherSettingsConstants.OSSERVICESTART)
                  {
                    intHours = 8;
                  }
                  else if (PropName == cOtherSettingsConstants.OSSERVICEEND)
                  {
                    intHours = 17;
                  }
                  else if (PropName == cOtherSettingsConstants.OSBREAKSTART)
                  {
                    intHours = 12;
                  }
                  else if (PropName == cOtherSettingsConstants.OSBREAKEND)
                  {
                    intHours = 13;
                  }
                  else
                  {
                    // Any other key falls back to the current time. The break leaves the switch
                    // before the hour-based date below is built.
                    tmp = DateTime.Now;
                    break;
                  }

                  TimeSpan ts = new TimeSpan(intHours, 0, 0);
                  DateTime dt = DateTime.Now;
                  dt = dt.Date;
                  tmp = dt.Add(ts);
                }

                break;
              }
          }
        }
        else
        {
          // When the key is missing, nothing is added to DicList; only a default value is
          // returned.
          switch (DataType)
          {
            case cCommonVariables.PropertyDataType.dtString:
              {
                // sTemp is still null here, so template keys get their default HTML and other keys
                // return null.
                tmp = FillDefaultHTML(PropName, sTemp);
                break;
              }

            case cCommonVariables.PropertyDataType.dtBoolean:
              {
                tmp = false;
                break;
              }

            case cCommonVariables.PropertyDataType.dtInteger:
              {
                tmp = 0;
                break;
              }

            case cCommonVariables.PropertyDataType.dtDate:
              {
                tmp = DateTime.Now;
                break;
              }
          }
        }

        return tmp;
      }
      catch (Exception ex)
      {
        bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
        return null;
      }
    }

    /// <summary>
    /// Returns FieldValue unchanged unless it is null or empty and FieldName has a default. Values
    /// of HTML template keys are then passed through RemoveBadScript.
    /// </summary>
    private string FillDefaultHTML(string FieldName, string FieldValue)
    {
      if (!bs365.cCommonFunctions.LogAndCheck("FillDefaultHTML", "LORDEVOCommoncodes.cOtherSettings", "", "")) return "";
      try
      {
        string sTemp = FieldValue;
        if (string.IsNullOrEmpty(FieldValue))
        {
          switch (FieldName)
          {
            // EmailToCaller and EmailToResponsible both receive the caller template.
            case cOtherSettingsConstants.OSEMAILTOCALLER:
              sTemp = cHTMLCreator.DefaultEmailCallerHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSEMAILTORESPONSIBLE:
              sTemp = cHTMLCreator.DefaultEmailCallerHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSNEWHTML:
              sTemp = cHTMLCreator.DefaultNewHTML();
              break;
            case cOtherSettingsConstants.OSPRINTOUT:
              sTemp = cHTMLCreator.DefaultPrintHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSCLOSETICKETNOTIFY:
              sTemp = cHTMLCreator.DefaultCloseTicketNotificationHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSNEWTICKETNOTIFICATIONEMAIL:
              sTemp = cHTMLCreator.DefaultNewTicketNotificationHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSCONVERTEDEMAILMSG:
              sTemp = cHTMLCreator.DefaultNewTicketNotificationCallerHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSNEWREPLYFROMALLER:
              sTemp = cHTMLCreator.DefaultReplyEmailNotificationHTMLTemplate();
              break;
            case cOtherSettingsConstants.OSCONVERTEDEMAILSUBJECT:
              // The subject default is plain text holding a literal [TICKETID] token; this key
              // isn't in the scrub list below.
              sTemp = "Incident Ticket Created# [TICKETID]";
              break;
            default:
              sTemp = FieldValue;
              break;

          }
        }
        else
        {
          sTemp = FieldValue;
        }

        // Scrubbing applies to these eight template keys whether the value came from storage or
        // from a default.
        if (FieldName == cOtherSettingsConstants.OSEMAILTOCALLER
          || FieldName == cOtherSettingsConstants.OSEMAILTORESPONSIBLE
          || FieldName == cOtherSettingsConstants.OSNEWHTML
          || FieldName == cOtherSettingsConstants.OSPRINTOUT
          || FieldName == cOtherSettingsConstants.OSCLOSETICKETNOTIFY
          || FieldName == cOtherSettingsConstants.OSNEWTICKETNOTIFICATIONEMAIL
          || FieldName == cOtherSettingsConstants.OSCONVERTEDEMAILMSG
          || FieldName == cOtherSettingsConstants.OSNEWREPLYFROMALLER
          )
        {
          sTemp = cCommonVariables.RemoveBadScript(sTemp);
        }
        return sTemp;
      }
      catch (Exception ex)
      {
        bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
        return "";
      }
    }
  }

  /// <summary>
  /// These are the key strings used in DicList and in storage. OSLUNCCHSTART and OSLUNCCHEND use
  /// the same strings as OSBREAKSTART and OSBREAKEND, so each pair addresses one setting. Some keys
  /// contain spaces.
  /// </summary>
  public sealed class cOtherSettingsConstants
  {
    public const string OSONLINEHELPDESKPATH = "PathToOnlineHelpDesk";
    public const string OSONLINETICKETTRACKING = "OnlineTrackingTimes";
    public const string OSAUTOTRACKINGTICKETS = "AutoTrackingTickets";
    public const string OSENABLENOTIFICATIONNEWTICKET = "EnableNotificationNewTicket";
    public const string OSTOBENOTIFIEDUSERLIST = "ToBeNotifiedUserList";
    public const string OSNEWTICKETNOTIFICATIONEMAIL = "NewTicketNotificationEmail";
    public const string OSNEWREPLYFROMALLER = "NewReplyFromCaller";
    public const string OSEMAILFROM = "EmailFrom";
    public const string OSEMAILSUBFOLDERS = "EmailSubFolders";
    public const string OSEMAILTOCALLER = "EmailToCaller";
    public const string OSEMAILTOCALLERSUBJECT = "EmailToCallerSubject";
    public const string OSEMAILTORESPONSIBLE = "EmailToResponsible";
    public const string OSPRINTOUT = "PrintOut";
    public const string OSROOTFOLDERPATH = "RootFolderPath";
    public const string OSKBPATH = "KBPath";
    public const string OSCONVERTEDEMAILMSG = "ConvertedEmailMessage";
    public const string OSCONVERTEDEMAILSUBJECT = "ConvertedEmailSubject";
    public const string OSSERVICESTART = "ServiceStart";
    public const string OSSERVICEHOURS = "ServiceHours";
    public const string OSSERVICEEND = "ServiceEnd";
    public const string OSBREAKEND = "BreakEnd";
    public const string OSBREAKSTART = "BreakStart";
    public const string OSDAYSERVICESTART = "DayServiceStart";
    public const string OSDAYSERVICEEND = "DayServiceEnd";
    public const string OSLUNCHHOURS = "LunchHours";
    public const string OSLUNCCHSTART = "BreakStart";
    public const string OSLUNCCHEND = "BreakEnd";
    public const string OSNEWHTML = "NewHTML";
    public const string OSEMAILFOLDERS = "EmailFolders";
    public const string OSCLOSETICKETNOTIFY = "CloseTicketNotifyTemplate";
    public const string OSENABLECLOSETICKETNOTIFY = "EnableCloseTicketNotify";
    public const string OSENABLENEWTICKETNOTIFYCALLER = "EnableNewTicketNotifyCaller";
    public const string OSENABLEEMAILRESPONSIBLEONREPLY = "EnableEmailResponsibleOnReply";
    public const string OSSAVEMAILHISTORYINTICKETBODY = "SaveMailHistoryInTicketBody";
    public const string OSSAVEMAILHISTORYINTICKETBODY_OLD = "SaveMailHistoryInTicketBodyLastValue";
    public const string OSCUSTOMFIELDSSET = "CustomFieldsStringSet";
    public const string OSSAVEEMAILSANDATTACHMENTSINDB = "SaveEMailsAndAttachmentsInDB";
    public const string OSEMAILSIGNATURE = "EmailSignature";
    public const string OSENABLEDEFAULTWORKMINUTES = "EnableDefaultWorkMinutes";
    public const string OSDEFAULTWORKMINUTES = "DefaultWorkMinutes";
    public const string OSAUTOADDNEWCALLER = "AutoAddNewCaller";
    public const string OSNOATTACHMENTCALLEREMAIL = "NoAttachmentCallerEmail";
    public const string OSFAQSUBJECT = "FAQSubject";
    public const string OSKBASEENTRYID = "KBaseEntryID";
    public const string OSKBASESTOREID = "KBaseStoreID";
    public const string OSLASTUPDATEDVERSION = "LastUpdatedVersion";
    public const string OSNOATTACHMENTMANUALCALLEREMAIL = "NoAttachmentManualCallerEmail";
    public const string OSKBASEARTICLES = "KBaseArticles";
    public const string OSDELETESUBFOLDERAFTERTICKETCLOSED = "Delete sub folders after ticket closed";
    public const string OSKTMLANE = "RENTERA View Lane";
    public const string OSKTMCOLORASSOCIATION = "Color Association";
    public const string OSKTMLANEFIELDNAME = "Kanban Lane Field Name";
    public const string OSEMAILRECEVEDTIMEINTICKET = "Show email received time in ticket";
  }
}
