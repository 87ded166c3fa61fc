/*
 * Keeps the ticket data stored as user properties on an Outlook post item in step with an HTML
 * form shown in the webProperties browser control of an Add-in Express Outlook form. When the page
 * finishes loading, webProperties_DocumentCompleted reads the work descriptions and checks
 * read-only state. It then fills the ID and time labels, localized captions, dropdowns and field
 * values, wires events and starts the startup timer. RefreshCustomForm reloads an item already on
 * screen and sends any queued outgoing messages against it. IsTicketChanged compares every control
 * listed in cCommonVariables.objdicControls with its user property; that dictionary is built from
 * the DOM on the first SetDefaultValue call and then reused. Methods that can fail catch their own
 * exceptions, mostly passing them to cErrorHandling, and most begin with a LogAndCheck gate.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.OL;
using bs365;
using LORDEVOCommonCodes;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Outlook;
using SyvaNia;
using mshtml;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using Convert = System.Convert;
using Exception = System.Exception;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using Regex = System.Text.RegularExpressions.Regex;
using Timer = System.Windows.Forms.Timer;
using UserProperties = Microsoft.Office.Interop.Outlook.UserProperties;
using System.Resources;

#endregion

namespace SelteRex
{
    public partial class frmFHDHTML : ADXOlForm
    {
        /// <summary>
        /// Returns true when the form holds edits not yet stored: the IsChanged flag is set,
        /// Outlook reports the item unsaved, or any input, textarea or select differs from its user
        /// property. A null item, a refused LogAndCheck gate and any exception all give false, so a
        /// failure reads as unchanged.
        /// </summary>
        public bool IsTicketChanged(_PostItem ObjPost)
        {

                // When the LogAndCheck gate refuses, the method reports no change without looking
                // at the item.
                if (!cCommonFunctions.LogAndCheck("IsTicketChanged", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return false;
            try
            {
                bool blnReturn = false;
                if (ObjPost == null)
                {
                    return false;
                }
                // The explicit change flag wins before any per-control comparison is made.
                if (IsChanged == true)
                {
                    return true;
                }
                // An item Outlook marks as not saved counts as changed even if every control
                // matches its property.
                if (!(ObjPost.Saved))
                {
                    return true;
                }
                HtmlElement Item = null;
                // With no controls dictionary yet (SetDefaultValue builds it), no per-control
                // comparison is made and the result stays false.
                if (cCommonVariables.objdicControls != null)
                {
                    foreach (string strProperty in cCommonVariables.objdicControls.Keys)
                    {
                        // The skip test here is case-insensitive, while SetDefaultValue skips only
                        // the exact keys Subject and cbImportance.
                        if (strProperty.ToLower() != "subject" && strProperty.ToLower() != "cbimportance")
                        {
                            string strValue = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, strProperty));
                            // Every key is expected to have an element with that id; a missing one
                            // makes the TagName access throw, and the catch then reports false for
                            // the whole check.
                            if (webProperties.Document.GetElementById(strProperty).TagName.ToLower() == "input" || webProperties.Document.GetElementById(strProperty).TagName.ToLower() == "textarea")
                            {
                                Item = webProperties.Document.GetElementById(strProperty);
                                string strHTMLvalue = Item.GetAttribute("value");
                                // A null value attribute against an empty property is treated as
                                // equal; this branch leaves blnReturn as it is.
                                if (strHTMLvalue == null && strValue == "")
                                {
                                }
                                else
                                {
                                    // The reverse pair, an empty field against a null property, is
                                    // also treated as equal and moves on to the next key.
                                    if (strHTMLvalue == "" && strValue == null)
                                    {
                                        continue;
                                    }
                                    // Fix for formatted DateTime
                                    if (strProperty == "Date due" && !string.IsNullOrEmpty(strValue))
                                    {
                                        // The stored value is cut to the short date form that
                                        // SetDefaultValue writes into the Date due field, so a
                                        // stored value with a time part compares equal to the
                                        // date-only text shown.
                                        strValue = Convert.ToDateTime(strValue).ToShortDateString();
                                    }
                                    // The first differing control ends the loop; the controls
                                    // after it are not compared.
                                    if (strValue != strHTMLvalue)
                                    {
                                        blnReturn = true;
                                        break;
                                    }
                                }
                            }
                            else if (webProperties.Document.GetElementById(strProperty).TagName.ToLower() == "select")
                            {
                                // A null property counts as an empty selection, so it matches a
                                // select whose selected value is empty.
                                if (strValue == null)
                                {
                                    strValue = "";
                                }
                                Item = webProperties.Document.GetElementById(strProperty);
                                // For selects the value GetHTMLDDSelectedValue returns is
                                // compared, not the value attribute of the element itself.
                                string strHTMLvalue = GetHTMLDDSelectedValue(Item);
                                if (strValue != strHTMLvalue)
                                {
                                    blnReturn = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                Item = null;
                return blnReturn;
            }
            catch
            {
                // Any exception, including a missing element, is reported as no change.
                return false;
            }
        }

        /// <summary>
        /// To check if a PostItem has the given EntryID
        /// </summary>
        /// <param name="ObjPost">PostItem to be checked</param>
        /// <param name="EntryID">EntryID to compare with</param>
        /// <returns>
        /// True if the PostItem has the given EntryID
        /// False otherwise
        /// </returns>
        public bool IsItem(_PostItem ObjPost, string EntryID)
        {
            // Compares EntryID with plain string equality; a null item always yields false.
            bool blnReturn = false;
            if (ObjPost != null)
            {
                if (ObjPost.EntryID == EntryID)
                {
                    blnReturn = true;
                }
            }
            return blnReturn;
        }

        /// <summary>
        /// To set the HTMLBody into a PostItem
        /// </summary>
        /// <param name="ObjPost">The Postitem</param>
        /// <param name="HTMLBody">HTMLBody to be set</param>
        public void SetHTMLBody(_PostItem ObjPost, string HTMLBody)
        {
            // A null item is ignored with no error.
            if (ObjPost != null)
            {
                ObjPost.HTMLBody = HTMLBody;
            }
        }


        /// <summary>
        /// To refresh the ticket into browser control
        /// </summary>
        /// <param name="ObjPost">The PostItem</param>
        /// <param name="strEntryID">EntryID of the PostItem</param>
        public void RefreshCustomForm(_PostItem ObjPost, string strEntryID)
        {

                if (!cCommonFunctions.LogAndCheck("RefreshCustomForm", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return;
            try
            {
                // A null item leaves the form and the queue untouched.
                if (ObjPost != null)
                {
                    AddinModule addinModule = (AddinModule) AddinModule;
                    // Order matters: SaveProgress(false), editing re-enabled, ID and time labels
                    // refilled and inspector events connected, all before queued messages are
                    // sent.
                    SaveProgress(false);
                    addinModule.objAddinMethods.EnableEditinPostItem(addinModule, cCommonFunctions.ObjOutlookVersion);
                    LoadCustomForm(ObjPost);
                    ConnrettoInspectorEvent(ObjPost);
                    
              
                        
                    // Each queued message is sent with a fresh cTicket read from the item; if
                    // ReadFromOutlook returns false the message has still been dequeued and is not
                    // sent.
                    while (OutputQueue.Count > 0)
                    {
                        LORDEVOCommonCodes.cCommonVariables.LORDEVOSynchSendMessage newmessage = OutputQueue.Dequeue();
                        LORDEVOCommonCodes.cTicket objTicket = new LORDEVOCommonCodes.cTicket();
                        if (objTicket.ReadFromOutlook(ObjPost, false, "RefreshCustomForm"))
                        {

                            // ObjPost is passed by ref, so ManualOutPut can replace the item used
                            // by the next iteration and by the EntryID check below.
                            cCommonVariables.ManualOutPut(newmessage, objTicket, ref ObjPost);
                        }
                    }


                    // Edit mode and the startup timer restart only when the item still has the
                    // EntryID the caller passed in; an item with an empty EntryID never restarts
                    // them.
                    if (!string.IsNullOrEmpty(ObjPost.EntryID) && ObjPost.EntryID == strEntryID)
                    {
                        AppEditMode = true;
                        // The interval is in milliseconds, so 2000 delays the first tick by two
                        // seconds.
                        timStartUP.Interval = 2000;
                        timStartUP.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // cErrorHandling receives the stack from the caller's frame (StackTrace skips one
                // frame, with file info) and the exception; the instance is not used afterwards.
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }

        /// <summary>
        /// To loading the ticket information into HTML
        /// </summary>
        /// <param name="ObjPost">The PostItem which contains the ticket information</param>
        private void LoadCustomForm( _PostItem ObjPost)
        {

                if (!cCommonFunctions.LogAndCheck("LoadCustomForm", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return;

            try
            {
                // Ticket ID defaults to an empty string, so an item without that property counts
                // as new even if it has an EntryID.
                string strTicketID = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", ""));
                //if this is a new ticket then EntryID will be null (empty)
                if (string.IsNullOrEmpty(ObjPost.EntryID) || string.IsNullOrEmpty(strTicketID))
                {
                    blnNewTicket = true; 
                }
                else
                {
                    blnNewTicket = false;
                }
                HtmlElement Item = null;
                HtmlElement ItemTime = null;
                // If either label is missing, or the lookup throws, both labels are left as they
                // are.
                try
                {
                    Item = webProperties.Document.GetElementById("lblIDValue");
                    ItemTime = webProperties.Document.GetElementById("lblTimeValue");
                }
                catch
                {
               }
                if (Item != null && ItemTime != null)
                {
                    if (blnNewTicket)
                    {
                        Item.InnerText = "";
                        // A new ticket shows the current local time; an existing one shows its
                        // stored time below.
                        ItemTime.InnerText = DateTime.Now.ToString();
                    }
                    else
                    {
                        Item.InnerText = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", ""));
                        // A setting value that Convert.ToBoolean cannot convert throws here, and
                        // the time label is then left unchanged.
                        bool blnShowEmailTime =
                            Convert.ToBoolean(
                                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue(
                                    "Show email received time in ticket"));
                        // Created at falls back to the current time; with the setting on, the
                        // received date falls back to that Created at value, giving the chain
                        // received date, then Created at, then now.
                        DateTime TempDestDTS =
                            Convert.ToDateTime(objOL.getOutlookItemUserPropety(ObjPost, "Created at", DateTime.Now,
                                                                               OlUserPropertyType.olDateTime));
                        if (blnShowEmailTime == true)
                        {
                            TempDestDTS =
                                Convert.ToDateTime(objOL.getOutlookItemUserPropety(ObjPost, "LORDEVOEmailReceivedDate",
                                                                                   TempDestDTS, OlUserPropertyType.olDateTime));
                        }

                        // DateTime.ToString uses the current culture's general date and time
                        // format.
                        ItemTime.InnerText = TempDestDTS.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }

        /// <summary>
        /// Event to handle the webbrowser control document complete event
        /// Main functionality is to fill the Category and Problem type and other details on to browser control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webProperties_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

                if (!cCommonFunctions.LogAndCheck("webProperties_DocumentCompleted", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return;
            try
            {
                // Runs each time the browser finishes loading the form page; when LoadCurrentItem
                // returns null nothing else happens.
                _PostItem ObjPost = LoadCurrentItem();
                if (ObjPost != null)
                {
                    // A saved item's work descriptions come from a long text property and are
                    // parsed into objWorkDescs before SetDefaultValue shows them; an item with an
                    // empty EntryID keeps whatever objWorkDescs already held.
                    if (!string.IsNullOrEmpty(ObjPost.EntryID))
                    {
                        string strData = objOL.GetOLLongProperty(ObjPost, "Workdescriptions");

                        objWorkDescs.FromString(strData);
                    }


                    // checkreadonly runs before SetDefaultValue, which reads IsReadOnly at its end
                    // to show the read-only message.
                    checkreadonly(ObjPost);

                    // Labels, captions and field values are filled before Addevents, so events are
                    // attached only after the fields hold their values.
                    LoadCustomForm(ObjPost);
                    SetHTMLCaption();


                    SetDefaultValue(ObjPost);
                    Addevents();
                    //Cleaning  temp objects
                    Marshal.ReleaseComObject(ObjPost);
                    // The COM reference is released and a collection forced before editing is
                    // enabled; ObjPost must not be used after this point.
                    ObjPost = null;
                    GC.Collect();

                    // The same enable, edit-mode and timer sequence as in RefreshCustomForm, but
                    // here it runs for every loaded item without an EntryID check.
                    AddinModule addinModule = (AddinModule) AddinModule;
                    addinModule.objAddinMethods.EnableEditinPostItem(addinModule, cCommonFunctions.ObjOutlookVersion);
                    AppEditMode = true;
                    timStartUP.Interval = 2000;
                    timStartUP.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }

        /// <summary>
        /// Set the caption for Label on browser control
        /// </summary>
        private void SetHTMLCaption()
        {

                if (!cCommonFunctions.LogAndCheck("SetHTMLCaption", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return;
            try
            {
                // Each label gets its localized text plus a colon, except ID, which is fixed; a
                // missing id makes the Document.All lookup null, the assignment throws and the
                // empty catch skips every label after it.
                webProperties.Document.All["lblID"].InnerText = "ID:";
                webProperties.Document.All["lblTime"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGTIME + ":";
                webProperties.Document.All["lblDue"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGDUE + ":";

                webProperties.Document.All["lblCaller"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCALLER +
                                                                    ":";
                webProperties.Document.All["lblName"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGNAME + ":";
                webProperties.Document.All["lblEmail"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGEMAIL +
                                                                   ":";
                webProperties.Document.All["lblPhone"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGPHONE +
                                                                   ":";
                webProperties.Document.All["lblCategory"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCATEGORY + ":";
                webProperties.Document.All["lblCreatedby"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCREATEDBY + ":";
                webProperties.Document.All["lblStatus"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGSTATUS + ":";
                webProperties.Document.All["lblResponsible"].InnerText =
                    LORDEVOCommonCodes.cCommonVariables.objLang.LNGASSIGNTO + ":";
                webProperties.Document.All["lblProblemtype"].InnerText =
                    LORDEVOCommonCodes.cCommonVariables.objLang.LNGPROBLEMTYPE + ":";
            }
            catch
            {
            }
        }

        /// <summary>
        /// To set default value for browser control
        /// </summary>
        /// <param name="ObjPost">The PostItem which contains the ticket information</param>
        private void SetDefaultValue(_PostItem ObjPost)
        {

                if (!cCommonFunctions.LogAndCheck("SetDefaultValue", "FolderHelpDeskClientTool.frmFHDHTML", "", ""))
                    return;
            try
            {
                // The new-ticket test from LoadCustomForm is repeated so blnNewTicket is current
                // before FillCaller reads it below.
                string strTicketID = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", ""));
                //if this is a new ticket then EntryID will be null (empty)
                if (string.IsNullOrEmpty(ObjPost.EntryID) ||  string.IsNullOrEmpty(strTicketID))
                {
                    blnNewTicket = true;
                }
                else
                {
                    blnNewTicket = false;
                }

                //Get the list of html  control details from HTML control, if not already set
                if (cCommonVariables.objdicControls == null || cCommonVariables.objdicControls.Count == 0)
                {
                    // The controls dictionary is built once from the DOM and kept in
                    // cCommonVariables; later loads and IsTicketChanged reuse it, so its keys must
                    // match element ids on every load of the page.
                    cCommonVariables.GetControlsfromHTMLDoc(webProperties.Document.DomDocument as HTMLDocument);
                }

                //Set the tool tip for all calender control
                SetCaptionToHTMLControl(webProperties.Document, "imgCal", true,
                                        LORDEVOCommonCodes.cCommonVariables.objLang.LNGPICKADATE);
                SetCaptionToHTMLControl(webProperties.Document, "imgCal1", true,
                                        LORDEVOCommonCodes.cCommonVariables.objLang.LNGPICKADATE);

                //Caption for email button
                SetCaptionToHTMLControl(webProperties.Document, "emailcaller", true,
                                        LORDEVOCommonCodes.cCommonVariables.objLang.LNGSENDANEMAIL);
                SetCaptionToHTMLControl(webProperties.Document, "emailresponsible", true,
                                        LORDEVOCommonCodes.cCommonVariables.objLang.LNGSENDANEMAIL);

                //for new ticket uses can pick up caller from the dialog box
                SetCaptionToHTMLControl(webProperties.Document, "cmdPickCaller", true,
                                        LORDEVOCommonCodes.cCommonVariables.objLang.LNGPICKCALLER);
                

                // For a new ticket Created by and Created at are written to the item here, so the
                // item gains them when it is first shown.
                HtmlElement Item = webProperties.Document.GetElementById("lblCreatedbyValue");
                if (blnNewTicket)
                {
                    //For a new ticket set the Created by field
                    objOL.setOutlookItemUserPrperty(ObjPost, "Created by", cCommonFunctions.CurrentUser);
                    // Created at is stored as olDateTime, the type LoadCustomForm reads it back
                    // as.
                    objOL.setOutlookItemUserPrperty(ObjPost, "Created at", DateTime.Now, OlUserPropertyType.olDateTime);
                    Item.InnerText = cCommonFunctions.CurrentUser;
                }
                else
                {
                    //retrieve Created by field from the ticket and fill the same in control
                    Item.InnerText = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Created by", ""));
                }







                //Load WorkDescription
                if (objWorkDescs == null) objWorkDescs = new cWorkDescs();
                // An item with no stored work descriptions gets an empty cWorkDescs, whose text
                // fills txtWorkDesc.
                txtWorkDesc.Text = objWorkDescs.ToString();


                // FillCaller depends on blnNewTicket set above, since it appends an empty option
                // only for existing tickets.
                FillCaller();
                //Fill all Dropdowns
                FillCallerCategory();

                FillStatus();

                FillProblemType();

                FillResponsible();

                // The full comment is kept in the strFullCallerCommnet field, while
                // SetCallerComment only renders it.
                strFullCallerCommnet = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Caller comment", ""));
                SetCallerComment(strFullCallerCommnet);

                String strTelephone = Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Caller phone", ""));
                SetCallerTelephone(strTelephone);

                bool blnMatch;
                string strControlID;
                string strPropertyValue = "";
                // Each listed property is copied from the item into its element: inputs and
                // textareas get a value attribute, selects get a matching option selected or a new
                // option appended.
                foreach (
                    KeyValuePair<string, cHTMLElement> objCurrentPair in LORDEVOCommonCodes.cCommonVariables.objdicControls)
                {
                    strControlID = objCurrentPair.Key;

                    strPropertyValue = "";
                    // Exact-case test, so only these two keys are not filled here.
                    if (strControlID != "Subject" && strControlID != "cbImportance")
                    {
                        if ((strControlID == "Ticket Status"))
                        {
                            //for new tickets or tickets which do not has the previous application status value
                            string strActualStatus =
                                Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Ticket Status", ""));
                            // When Ticket Status is empty but Custom Status has a value, that
                            // value is written to Ticket Status on the item before the lookup
                            // below, so the form shows it.
                            if (string.IsNullOrEmpty(strActualStatus))
                            {
                                string strPreviousAppStatus =
                                    Convert.ToString(objOL.getOutlookItemUserPropety(ObjPost, "Custom Status", ""));
                                if (!string.IsNullOrEmpty(strPreviousAppStatus))
                                {
                                    objOL.setOutlookItemUserPrperty(ObjPost, "Ticket Status", strPreviousAppStatus);
                                }
                            }
                        }

                        try
                        {
                            // UserProperties.Find gives null for a missing property, leaving the
                            // value empty; an exception also leaves it empty.
                            UserProperty Property = ObjPost.UserProperties.Find(strControlID);
                            if (Property != null)
                            {
                                strPropertyValue = Convert.ToString(Property.Value);
                            }
                        }
                        catch
                        {
                            strPropertyValue = "";
                        }

                        if (
                            webProperties.Document.GetElementById(strControlID).TagName.ToLower() == "input" ||
                            webProperties.Document.GetElementById(strControlID).TagName.ToLower() == "textarea")
                        {
                            webProperties.Document.GetElementById(strControlID).SetAttribute("value", strPropertyValue);
                        }
                        else if (webProperties.Document.GetElementById(strControlID).TagName.ToLower() == "select")
                        {
                            blnMatch = false;
                            Item = webProperties.Document.GetElementById(strControlID);
                            HtmlElementCollection ocolBasic = Item.Children;
                            foreach (HtmlElement ieleBasic in ocolBasic)
                            {
                                string strValue = ieleBasic.InnerText;
                                if (!string.IsNullOrEmpty(strValue))
                                {
                                    // Options match on visible text, case-insensitively; a stored
                                    // value Open selects an option whose text is OPEN.
                                    if (strValue.ToLower() == strPropertyValue.ToLower())
                                    {
                                        ieleBasic.SetAttribute("Selected", true.ToString());
                                        blnMatch = true;
                                        break;
                                    }
                                }
                            }
                            // With no match the stored value is appended as a new selected option;
                            // since empty options are skipped above, an empty property always
                            // appends a blank selected option.
                            if (!blnMatch)
                            {
                                HtmlElement addItem = webProperties.Document.CreateElement("OPTION");
                                addItem.InnerText = strPropertyValue;
                                addItem.SetAttribute("Selected", true.ToString());
                                Item.AppendChild(addItem);
                            }
                        }
                    }
                }

                DateTime dueDate;
                try
                {
                    // Date due falls back to this time tomorrow when the property is missing, and
                    // again in the catch if reading or converting throws.
                    dueDate = Convert.ToDateTime(objOL.getOutlookItemUserPropety(ObjPost, "Date due",
                                                                                 DateTime.Now.AddDays(1),
                                                                                 OlUserPropertyType.olDateTime));
                }
                catch
                {
                    dueDate = DateTime.Now.AddDays(1);
                }

                HtmlElement addDueDate = webProperties.Document.All["Date due"];
                if (addDueDate != null)
                {
                    // Only the short date is shown, the same form IsTicketChanged converts the
                    // stored value to before comparing.
                    addDueDate.SetAttribute("value", dueDate.ToShortDateString());
                }


                // An item with an empty EntryID, not yet saved, gets the new-ticket HTML body.
                if (string.IsNullOrEmpty(ObjPost.EntryID))
                {
                    ObjPost.HTMLBody = LORDEVOCommonCodes.cCommonVariables.GetNewTicketHTML();
                }


                // The read-only notice appears only after all fields have been filled.
                if(IsReadOnly)
                {
                    cCommonFunctions.ShowMessageBox(LORDEVOCommonCodes.cCommonVariables.objLang.LNGREADONLYMSG, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }

        /// <summary>
        /// To set the caller comment
        /// </summary>
        /// <param name="CallerComment">Caller comment</param>
        private void SetCallerComment(string CallerComment)
        {
            try
            {
                // areaCaller is a field, so the element found here stays referenced after the
                // method returns.
                areaCaller = null;
                areaCaller = webProperties.Document.GetElementById("atagCallerComment");
                string strComment = CallerComment;
                // Two page layouts are handled: one with the atagCallerComment link, and one with
                // a divCallerComment block where the comment is written as text.
                if (areaCaller != null)
                {
                    if (!string.IsNullOrEmpty(CallerComment))
                    {
                        HtmlElement objimgCallreComment = null;

                        // The text FindURLinText returns becomes the link target below; an empty
                        // result leaves href empty.
                        strComment = cCommonFunctions.FindURLinText(strComment);

                        try
                        {
                            objimgCallreComment = webProperties.Document.GetElementById("imgCallerComment");
                        }
                        catch
                        {
                        }
                        finally
                        {
                            // The check sits in finally, so the link and image are rebuilt even
                            // when the image lookup throws.
                            if (objimgCallreComment == null)
                            {
                                // Replacing OuterHtml creates a new element, so the image and
                                // the link are looked up again afterwards.
                                areaCaller.OuterHtml =
                                    "<a href='' target='_blank' id='atagCallerComment'><img src='images/message.png' alt = '' id = 'imgCallerComment'/></a>";
                                areaCaller = webProperties.Document.GetElementById("atagCallerComment");
                                objimgCallreComment = webProperties.Document.GetElementById("imgCallerComment");
                            }
                        }
                        // The full comment becomes the image's alt and title, so the browser shows
                        // it as a hover tooltip.
                        objimgCallreComment.SetAttribute("alt", CallerComment);
                        objimgCallreComment.SetAttribute("title", CallerComment);
                        if (!string.IsNullOrEmpty(strComment))
                        {
                            areaCaller.SetAttribute("href", strComment);
                        }
                        else
                        {
                            areaCaller.SetAttribute("href", "");
                        }
                    }
                    else
                    {
                        // An empty comment swaps in an anchor with no image, so a later non-empty
                        // comment rebuilds the image in the branch above.
                        areaCaller.OuterHtml =
                            "<a id ='atagCallerComment' target='_blank' class='PFHDCaptions'></a>";
                    }
                }
                else
                {
                    HtmlElement areaCallerTable = webProperties.Document.GetElementById("divCallerComment");
                    if (areaCallerTable != null)
                    {
                        if (!string.IsNullOrEmpty(CallerComment))
                        {
                            // CSS visibility hides the block but keeps the space it takes in the
                            // layout.
                            areaCallerTable.Style = "visibility:visible";
                            webProperties.Document.All["lblCallerComment"].InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGCOMMENT + ":";
                            // The comment is HTML-encoded, with single quotes encoded as well,
                            // before it is inserted as InnerHtml. Only the http, https and ftp
                            // URLs matched below become links. Because "&" is now "&amp;", the
                            // character class includes "&amp;" so that encoded query strings still
                            // match.
                            string strEncodedComment = System.Net.WebUtility.HtmlEncode(CallerComment).Replace("'", "&#39;");
                            string strWithLinks = Regex.Replace(strEncodedComment, @"((http|ftp|https):\/\/[\w\-_]+(\.[\w\-_]+)+([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?)", "<a target='_blank' href='$1'>$1</a>");
                            webProperties.Document.All["lblCallerCommentValue"].InnerHtml = strWithLinks;
                        }
                        else
                        {
                            areaCallerTable.Style = "visibility:hidden";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }

        /// <summary>
        /// Appends one option per caller's full name to the Caller Name select, then a localized
        /// new-entry option, and for existing tickets a trailing empty option. It only appends and
        /// never clears, so each call adds to what the select holds, and blnNewTicket must be set
        /// first.
        /// </summary>
        private void FillCaller()
        {
            try
            {
                HtmlElement Item = webProperties.Document.GetElementById("Caller Name");
                // Options follow the order of the callers' dictionary values and carry only inner
                // text, so selection elsewhere matches on full name.
                foreach (cCaller objCaller in LORDEVOCommonCodes.cCommonVariables.objCommonSettings.Callers.DicList.Values)
                {
                    HtmlElement addItem = webProperties.Document.CreateElement("OPTION");
                    addItem.InnerText = objCaller.FullName;
                    Item.AppendChild(addItem);
                }
                HtmlElement addItem1 = webProperties.Document.CreateElement("OPTION");
                addItem1.InnerText = LORDEVOCommonCodes.cCommonVariables.objLang.LNGNEWENTRY;
                Item.AppendChild(addItem1);

                //adding empty when not new ticket
                if (!blnNewTicket)
                {
                    addItem1 = webProperties.Document.CreateElement("OPTION");
                    addItem1.InnerText = "";
                    Item.AppendChild(addItem1);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objErrorHandling = new cErrorHandling(new StackTrace(1, true ), ex, false);
            }
        }
    }
}
