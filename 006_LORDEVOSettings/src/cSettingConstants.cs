/*
 * Holds the fixed text lists shown in the template and subject editors: macro name lists, a
 * ||-separated list of predefined field options, and localized weekday names. LoadMacroDefinitions
 * picks the macro list for a template id. GetDefaultTamplate returns the stored template text or,
 * when none is stored, the built-in HTML from cHTMLCreator for known ids. IsValidSubject rejects
 * subjects that contain curly braces after the first character. Each method is gated by
 * LogAndCheck and turns exceptions into an error report plus an empty or false result.
 */
using System;
using LORDEVOCommonCodes;
using System.Windows.Forms;
using System.Diagnostics;

namespace LORDEVOSettings
{
    public static class cSettingConstants
    {
        #region Public Variables
        /// <summary>
        /// Macros offered for full ticket templates, one per line, with empty lines only grouping
        /// them. LoadMacroDefinitions strips the signature line from this text for some templates,
        /// so that line must stay exactly '[SIGNATURE]' followed by Environment.NewLine for the
        /// removal to match.
        /// </summary>
        public static string MACRO_DEFINITIONS =               "[TICKETID]" + Environment.NewLine + "[SUBJECT]" + Environment.NewLine
                                                                        + "[RESPONSIBLE]" + Environment.NewLine
                                                                        + "[SIGNATURE]" + Environment.NewLine
                                                                        + Environment.NewLine
                                                                        + "[INCIDENTTYPE]" + Environment.NewLine + "[DESCRIPTION]" 
                                                                        + Environment.NewLine
                                                                        + Environment.NewLine
                                                                        + "[CALLERNAME]" + Environment.NewLine
                                                                        + "[CALLEREMAIL]" + Environment.NewLine + "[CALLERPHONE]"
                                                                        + Environment.NewLine
                                                                        + Environment.NewLine   
                                                                        + "[CALLERCATEGORY]" + Environment.NewLine 
                                                                        + "[STATUS]" + Environment.NewLine + "[DATECREATED]" + Environment.NewLine + "[DUEDATE]" + Environment.NewLine
                                                                        + Environment.NewLine
                                                                        + "[PRIORITY]";

        public static string MACRO_DEFINITIONS_FOR_COMFIRMATION_TEMPLATE =         "[TICKETID]" + Environment.NewLine + "[SUBJECT]" + Environment.NewLine + "[BODY]";

        public static string MACRO_DEFINITIONS_FOR_NEW_TEMPLATE = "[SUBJECT]" + Environment.NewLine
                                                                        + "[BODY]" + Environment.NewLine   
                                                                        + Environment.NewLine                                  
                                                                        + "[CALLERNAME]" + Environment.NewLine
                                                                        + "[CALLEREMAIL]" + Environment.NewLine + "[CALLERCATEGORY]";
        /// <summary>
        /// Options are separated by a double pipe, so splitting on '||' yields one entry per
        /// option. An option name that itself contained '||' would be split in two.
        /// </summary>
        public static string PREDEFINEDOPTIONS =               "Add to KB||Caller Category||Caller Comment||Caller Email||Caller Name||Caller phone||closed Date" +
                                                                        "||Created at||Created By||Custom Status||Ticket Status||Date due||Minutes worked||Problem Category||Problem Type||" +
                                                                        "Responsible||Subject||Ticket||Ticket ID||Work Description||Work descriptions||Workdescriptions0||Workdescriptions1||WorkdescriptionsCount";

        /// <summary>
        /// Evaluated when the class's static fields are initialized, before any static member is
        /// first used, so objLang must already be set by then. Otherwise the NullReferenceException
        /// surfaces as a TypeInitializationException. The names are captured once and do not follow
        /// a later language change.
        /// </summary>
        public static string[] strDays = new String[] { LORDEVOCommonCodes.cCommonVariables.objLang.LNGMONDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGTUESDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGWEDNESDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGTHURSDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGFRIDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGSATURDAY, LORDEVOCommonCodes.cCommonVariables.objLang.LNGSUNDAY };
        #endregion
        #region Public Variables
        /// <summary>
        /// Shared process-wide value that stays null until some caller assigns it.
        /// </summary>
        public static string strCurrentTemplateId;
    
        #endregion
        #region Public Enums
        public enum TemplateEditMode
        {
            temSimple = 0,
            temWithSubjectLine = 1
        }
        #endregion
        #region Public Methods
        public static string LoadMacroDefinitions(String strTemplateId)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadMacroDefinitions", "LORDEVOSettings.cSettingConstants", "", ""))
            {
                return "";
            }
            try
            {
                String strTemplate;
                if (strTemplateId == "ConvertedEmailMessage")
                {

                    strTemplate = MACRO_DEFINITIONS;
                   
                }
                else if (strTemplateId == "NewHTML")
                {
                    // Only NewHTML gets the shorter list. Every other id, ConvertedEmailMessage
                    // included, gets MACRO_DEFINITIONS.
                    strTemplate = MACRO_DEFINITIONS_FOR_NEW_TEMPLATE;
                }
                else
                {
                    strTemplate = MACRO_DEFINITIONS;
                }
                if (strTemplateId == "NewHTML" || strTemplateId == "PrintOut")
                {
                    // Strips the signature macro together with its line break. For PrintOut the
                    // full list loses its [SIGNATURE] line, while the NewHTML list has no such
                    // line, so the call changes nothing there.
                    strTemplate = strTemplate.Replace("[SIGNATURE]" + Environment.NewLine, "");
                }
                return strTemplate;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return "";
            }
        }
        public static string GetDefaultTamplate(String strTemplateId)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GetDefaultTamplate", "LORDEVOSettings.cSettingConstants", "", ""))
            {
                return "";
            }
            try
            {
                String strDefaultTemplate = "";
                // A non-empty stored value is returned as is. The built-in defaults below are used
                // only when nothing is stored.
                strDefaultTemplate = LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue(strTemplateId, LORDEVOCommonCodes.cCommonVariables.PropertyDataType.StringType);
                if (String.IsNullOrEmpty(strDefaultTemplate))
                {
                    // An id not listed here keeps whatever GetValue returned, which may be null or
                    // empty, so unknown ids get no built-in fallback.
                    switch (strTemplateId)
                    {
                        case "EmailToCaller":
                            strDefaultTemplate = cHTMLCreator.DefaultEmailCallerHTMLTemplate();
                            break;
                        case "EmailToResponsible":
                            // EmailToResponsible gets the same caller email default as
                            // EmailToCaller.
                            strDefaultTemplate = cHTMLCreator.DefaultEmailCallerHTMLTemplate();
                            break;
                        case "NewHTML":
                            strDefaultTemplate = cHTMLCreator.DefaultNewHTML();
                            break;
                        case "PrintOut":
                            strDefaultTemplate = cHTMLCreator.DefaultPrintHTMLTemplate();
                            break;
                        case "CloseTicketNotifyTemplate":
                            strDefaultTemplate = cHTMLCreator.DefaultCloseTicketNotificationHTMLTemplate();
                            break;
                        case "NewTicketNotificationEmail":
                            strDefaultTemplate = cHTMLCreator.DefaultNewTicketNotificationHTMLTemplate();
                            break;
                        case "ConvertedEmailMessage":
                            strDefaultTemplate = cHTMLCreator.DefaultNewTicketNotificationCallerHTMLTemplate();
                            break;
                        case "NewReplyFromCaller":
                            strDefaultTemplate = cHTMLCreator.DefaultReplyEmailNotificationHTMLTemplate();
                            break;
                    }
                }
                return strDefaultTemplate;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return "";
            }
        }
        public static bool IsValidSubject(string strSubject)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("IsValidSubject", "LORDEVOSettings.frmSettings", "", ""))
            {
                return false;
                
            }
            try
            {
                Int32 intStart = 0;
                Int32 intEnd = 0;
                Boolean nullable = false;
                // The search starts at index 1, so a brace in the first character is not seen:
                // '{x' passes, while 'Ticket {[TICKETID]}' finds '{' at 7 and fails. An empty
                // subject makes startIndex exceed the length and throw, and a null subject also
                // throws; both end up false through the catch.
                intStart = strSubject.IndexOf("{", 1);
                if (intStart > 0)
                {
                    return false;
                }
                else
                {
                    nullable = true;
                }

                // Checked separately so that a lone closing brace also fails, e.g. 'Ticket 5}'
                // finds '}' at 8.
                intEnd = strSubject.IndexOf("}", 1);
                if (intEnd > 0)
                {
                    return false;
                }
                else
                {
                    nullable = true;
                }
                // Reaching this line means neither brace was found after the first character, so
                // the value is always true here.
                return nullable;
            }
            catch (Exception exp)
            {
                bs365.cErrorHandling objError = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), exp);
                return false;
            }
        }
        #endregion
    }
}
