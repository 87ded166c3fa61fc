/*
 * Builds and saves the ticket editing form, which is an HTML document hosted in a browser control
 * inside an Outlook add-in form. The Fill methods add option lists from the shared settings to the
 * form's dropdowns. The onchange handlers let the user type a new value when the "new entry"
 * option is picked. SaveTicket copies every form control into user properties of the Outlook post
 * item and checks any new list values against the settings. It then saves the item and, unless
 * told not to, asks the sync layer to store the ticket. checkreadonly decides whether this form
 * may edit the ticket by checking for a lock, and takes the lock when it may.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using bs365;

namespace SelteRex
{
    using Microsoft.Office.Interop.Outlook;
    using System.Drawing.Imaging;
    using mshtml;
    using System.Web.Script.Serialization;
    using Exception = System.Exception;
    public partial class frmFHDHTML : AddinExpress.OL.ADXOlForm
    {
        /// <summary>
        /// Adds one option per configured caller category to the "Caller category" select, in
        /// dictionary value order. The localized new-entry option always follows the list, and the
        /// existing comments cover the blank option. The method only appends, so each call adds to
        /// the options already in the element.
        /// </summary>
        void FillCallerCategory()
        {
            try
            {
                HtmlElement objDDCallerCCategory = webProperties.Document.GetElementById("Caller category");
                // If the element id is missing, objDDCallerCCategory is null and the first
                // AppendChild throws; the catch below logs it and the dropdown stays empty.
                foreach (cCallerCategory objCategory in cCommonVariables.objCommonSettings.objCallerCategory.DicList.Values)
                {
                    HtmlElement objOption = webProperties.Document.CreateElement("OPTION");
                    objOption.InnerText = objCategory.CallerCategory;
                    objDDCallerCCategory.AppendChild(objOption);
                }
                // Adding New Entry option
                HtmlElement objOptionNewEntry = webProperties.Document.CreateElement("OPTION");
                objOptionNewEntry.InnerText = cCommonVariables.objLang.LNGNEWENTRY;
                objDDCallerCCategory.AppendChild(objOptionNewEntry);
                // Blank entry for search items
                if (!blnNewTicket)
                {
                    HtmlElement objOptionBlank = webProperties.Document.CreateElement("OPTION");
                    objOptionBlank.InnerText = "";
                    objDDCallerCCategory.AppendChild(objOptionBlank);
                }

            }
            catch (Exception err)
            {
                // The error handler gets a stack trace that skips this frame, captured with file
                // and line info, plus the exception; the false flag is passed through unchanged
                // here and in every other handler below.
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);


            }

        }
        /// <summary>
        /// Same pattern as FillCallerCategory, but for the "Ticket Status" select filled from the
        /// configured statuses.
        /// </summary>
        void FillStatus()
        {

            try
            {
                HtmlElement objDDCStatus = webProperties.Document.GetElementById("Ticket Status");
                foreach (cStatus objStatus in cCommonVariables.objCommonSettings.objStatuses.DicList.Values)
                {
                    HtmlElement objOption = webProperties.Document.CreateElement("OPTION");
                    objOption.InnerText = objStatus.Status;
                    objDDCStatus.AppendChild(objOption);
                }
                // Adding New Entry option
                HtmlElement objOptionNewEntry = webProperties.Document.CreateElement("OPTION");
                objOptionNewEntry.InnerText = cCommonVariables.objLang.LNGNEWENTRY;
                objDDCStatus.AppendChild(objOptionNewEntry);
                // Blank entry for search items
                if (!blnNewTicket)
                {
                    HtmlElement objOptionBlank = webProperties.Document.CreateElement("OPTION");
                    objOptionBlank.InnerText = "";
                    objDDCStatus.AppendChild(objOptionBlank);
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);


            }
        }
        /// <summary>
        /// Same pattern for the "Problem Type" select; each option shows a problem type's
        /// description, which later serves as the dictionary key when the problem category is
        /// looked up on save.
        /// </summary>
        void FillProblemType()
        {
            try
            {

                HtmlElement objDDProblemType = webProperties.Document.GetElementById("Problem Type");
                foreach (cProblemType objProblemType in cCommonVariables.objCommonSettings.objProblemTypes.DicList.Values)
                {
                    HtmlElement objOption = webProperties.Document.CreateElement("OPTION");
                    objOption.InnerText = objProblemType.ProblemDescription;
                    objDDProblemType.AppendChild(objOption);
                }
                // Adding New Entry option
                HtmlElement objNewEntry = webProperties.Document.CreateElement("OPTION");
                objNewEntry.InnerText = cCommonVariables.objLang.LNGNEWENTRY;
                objDDProblemType.AppendChild(objNewEntry);
                // Blank entry for search items
                if (!blnNewTicket)
                {
                    HtmlElement objBlank = webProperties.Document.CreateElement("OPTION");
                    objBlank.InnerText = "";
                    objDDProblemType.AppendChild(objBlank);
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);

            }

        }
        /// <summary>
        /// Same pattern for the "Responsible" select; options show each responsible's full name.
        /// </summary>
        void FillResponsible()
        {
            try
            {
                HtmlElement objDDResponsible = webProperties.Document.GetElementById("Responsible");
                foreach (cResponsible objResponsible in cCommonVariables.objCommonSettings.Responsibles.DicList.Values)
                {
                    HtmlElement objOption = webProperties.Document.CreateElement("OPTION");
                    objOption.InnerText = objResponsible.FullName;
                    objDDResponsible.AppendChild(objOption);
                }
                // Adding New Entry option
                HtmlElement objOptionNewEntry = webProperties.Document.CreateElement("OPTION");
                objOptionNewEntry.InnerText = cCommonVariables.objLang.LNGNEWENTRY;
                objDDResponsible.AppendChild(objOptionNewEntry);
                // Blank entry for search items
                if (!blnNewTicket)
                {
                    HtmlElement objOptionBlank = webProperties.Document.CreateElement("OPTION");
                    objOptionBlank.InnerText = "";
                    objDDResponsible.AppendChild(objOptionBlank);
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Sets the alt attribute of the element with the given id, but only when IsAlternate is
        /// true; with false the call changes nothing.
        /// </summary>
        void SetCaptionToHTMLControl(HtmlDocument  HTMLDoc, string ControlID, bool IsAlternate, string caption)
        {
            try
            {

                // A missing id gives null here, and the resulting exception is swallowed by the
                // empty catch, so a bad id fails silently.
                HtmlElement objControls = HTMLDoc.All[ControlID];


                if (IsAlternate)
                {
                    objControls.SetAttribute("alt", caption);

                }



            }
            catch
            {

            }
        }



        /// <summary>
        /// Decides whether this form may edit the ticket in ObjPost and sets IsReadOnly to match. A
        /// new, unsaved post or one without a "Ticket ID" property is always editable. Otherwise
        /// the shared lock check decides; when the ticket is free, this form writes the lock and
        /// records the ticket id in the shared ReadOnlyTikcetsList.
        /// </summary>
        private void checkreadonly(_PostItem ObjPost)
        {
            // The shared list is created before the LogAndCheck gate, so it exists even when the
            // rest of the method is skipped; CreateTicketDbCallBack later removes ids from it.
            if (cCommonVariables.ReadOnlyTikcetsList == null)
            {
                cCommonVariables.ReadOnlyTikcetsList = new Dictionary<string, string>();
            }
            if (!cCommonFunctions.LogAndCheck("checkreadonly", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {



                // An empty EntryID means Outlook has not stored the item yet, so no other form can
                // hold a lock on it.
                if (string.IsNullOrEmpty(ObjPost.EntryID))
                {
                    IsReadOnly = false;
                    return;
                }


                string strTicketID = objOL.getOutlookItemUserPropety(ObjPost, "Ticket ID", "");
                if (string.IsNullOrEmpty(strTicketID))
                {
                    IsReadOnly = false;
                    return;
                }
                // Called with the ticket id before the lock test; this method ignores its result.
                cCommonVariables.DeleteLORDEVOClientAvoidInsprcotreWriteEvent(strTicketID);

                IsReadOnly = cCommonVariables.IsTicketLocked(strTicketID);

                // Only the form that finds the ticket unlocked writes the lock file, so a second
                // form opened on the same ticket sees it as locked and becomes read-only.
                if (!IsReadOnly)
                {
                    cCommonVariables.WriteLockFile(strTicketID, ObjPost.Subject);

                    // ContainsKey guards the Add, since Dictionary.Add throws on a duplicate key
                    // when the same ticket is checked twice.
                    if (!cCommonVariables.ReadOnlyTikcetsList.ContainsKey(strTicketID))
                    {
                        cCommonVariables.ReadOnlyTikcetsList.Add(strTicketID, strTicketID);
                    }

                }

                // The toolbar is only updated on this path; the early returns for new or id-less
                // items set IsReadOnly without touching the toolbar's Enabled state.
                tbLORDEVOTicket.Enabled = !IsReadOnly;

            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Public entry point for saving; a null post does nothing. Its own try/catch logs any
        /// exception, and the bool result of SaveTicketProperties is dropped, so callers get no
        /// success flag.
        /// </summary>
        public void SaveTicket(_PostItem ObjPost, bool AboutToClose,bool ignoreDBSave)
        {

            if (!cCommonFunctions.LogAndCheck("SaveTicket", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                    // Sequence shall be followed
                    // When ObjPost is saved and then SaveTicketProperties, it is throwing immediate exchange save error
                    // Reason is which is not clear, but Event to Save properties shall be before Save Post
                    if (ObjPost != null)
                    {
                        SaveTicketProperties(ObjPost, AboutToClose, ignoreDBSave);
                    }    


            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);


            }
          
        }
        /// <summary>
        /// Writes every form value into user properties of ObjPost, checks the list values against
        /// the settings, saves the item and then queues the sync callback. It returns true only
        /// when ObjPost.Save succeeded. It returns false for read-only forms, a null post, a
        /// missing document, a failed gate or any exception, which is logged.
        /// </summary>
        private bool SaveTicketProperties(_PostItem ObjPost, bool AboutToClose,bool ignoreDBSave)
        {

            if (!cCommonFunctions.LogAndCheck("SaveTicketProperties", "FolderHelpDeskClientTool.frmFHDHTML")) return false;
            try
            {
                // SaveProgress(true) runs before the read-only and null checks, so it runs even
                // when the method returns false right after.
                this.SaveProgress(true);
                if (IsReadOnly) return false;

                if (ObjPost == null)
                {
                    return false;
                }
                if (webProperties.Document == null)
                {
                    return false;
                }
                try
                {
                    HtmlElement objControls = webProperties.Document.GetElementById("Responsible");
                }
                catch
                {
                    return false;
                }

                // The control dictionary is shared and loaded once from the DOM; later saves reuse
                // its keys as element ids and property names.
                if (cCommonVariables.objdicControls == null || cCommonVariables.objdicControls.Count == 0)
                {
                    cCommonVariables.GetControlsfromHTMLDoc(webProperties.Document.DomDocument as mshtml.HTMLDocument);
                }
                if (cCommonVariables.objdicControls != null)
                {
                    foreach (string s in cCommonVariables.objdicControls.Keys)
                    {

                        // Subject, importance and due date are handled elsewhere or below. The
                        // first two are compared case-insensitively, while "Date due" must match
                        // exactly.
                        if ((s.ToLower() != "subject") && (s.ToLower() != "cbimportance") && (s!= "Date due"))
                        {
                            // Input and textarea elements store their current value attribute as a
                            // text property named after the control id.
                            if ((webProperties.Document.GetElementById(s).TagName.ToLower() == "input") || 
                                    (webProperties.Document.GetElementById(s).TagName.ToLower() == "textarea"))
                            {
                                HtmlElement objControl = (HtmlElement)webProperties.Document.GetElementById(s);
                                objOL.setOutlookItemUserPrperty(ObjPost, s, objControl.GetAttribute("value"), OlUserPropertyType.olText);
                            }
                            else if (webProperties.Document.GetElementById(s).TagName.ToLower() == "select")
                            {
                                // For selects the property name starts as the control id, but ids
                                // outside the predefined dropdown set go through
                                // FilterInvalidCharacters first, so the property name can differ
                                // from the element id.
                                string strColumn = s;
                                
                                string strValue;
                                

                                HtmlElement objControl = (HtmlElement)webProperties.Document.GetElementById(strColumn);
                                strValue = GetHTMLDDSelectedValue(objControl);

                                // PREDEFINEDDROPDOWNIDS is lowercased before it is parsed and the
                                // id is lowercased before the lookup, so the membership test
                                // ignores case.
                                cStringSet ssDic = new cStringSet();
                                ssDic.FromString(cCommonVariables.PREDEFINEDDROPDOWNIDS.ToLower());
                                if (!ssDic.Exist(s.ToLower()))
                                {
                                    strColumn = cCommonFunctions.FilterInvalidCharacters(s);
                                }
                                // The new-entry option text is never saved as a value. An empty
                                // selection still writes an empty string, because
                                // GetHTMLDDSelectedValue returns "" rather than null.
                                if (strValue != null && !strValue.Equals(cCommonVariables.objLang.LNGNEWENTRY))
                                {
                                    objOL.setOutlookItemUserPrperty(ObjPost, strColumn, strValue, OlUserPropertyType.olText);
                                }
                            }
                        }
                    }
                }
                // The due date is saved as an olDateTime property, not as text. If the value
                // cannot be converted, the empty catch skips it and leaves any earlier value on
                // the item.
                HtmlElement objDateDue = webProperties.Document.GetElementById("Date due");
                if (objDateDue != null)
                {
                    try
                    {
                        DateTime  dtpDateDue = Convert.ToDateTime(objDateDue.GetAttribute("value"));
                        objOL.setOutlookItemUserPrperty(ObjPost, "Date due", dtpDateDue, OlUserPropertyType.olDateTime);
                    
                     }
                    catch
                    { 
                    
                    }
                }
                // The caller comment comes from a form field, strFullCallerCommnet, not from the
                // HTML document.
                objOL.setOutlookItemUserPrperty(ObjPost, "Caller comment", strFullCallerCommnet, OlUserPropertyType.olText);

                // Any minutes still typed in the work box are added as a work entry through the
                // button handler, so they are included in the work descriptions and total saved
                // below.
                if(txtWorkMins.Text!="0")
                {
                    btnAddWork_Click(null, null);
                }


                string strWorkDesc;

                try
                {
                    // If objWorkDescs is null this throws, and the catch stores an empty string
                    // instead.
                    strWorkDesc = objWorkDescs.ToString();
                }
                catch
                {

                    strWorkDesc = "";
                }

                // The work descriptions go through SetOLLongProperty instead of the ordinary text
                // property setter.
                objOL.SetOLLongProperty(ObjPost, "Workdescriptions", strWorkDesc);


                ToolStripButton ChkboxItemAddtoKB = null;
                try
                {
                    // The add-to-KB toggle is taken by its fixed position, item 12 in the toolbar.
                    // An index out of range is caught, and an item of another type gives null
                    // through "as", so in both cases the flag is not written.
                    ChkboxItemAddtoKB = tbLORDEVOTicket.Items[12] as ToolStripButton;
                }
                catch
                {

                }
                if (ChkboxItemAddtoKB != null)
                {
                    SetAddtoKBFlag(ObjPost, ChkboxItemAddtoKB.Checked);
                }
                // The problem category is derived from the chosen problem type. For example,
                // selecting a type whose settings entry has a ProblemCategory set writes that
                // category; an unknown type or an empty category leaves "Problem Category"
                // unchanged.
                if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count > 0)
                {
                    HtmlElement objProblemType = webProperties.Document.GetElementById("Problem Type");
                    string strProblemType = GetHTMLDDSelectedValue(objProblemType);
                    if (objProblemType!=null && strProblemType!=null)
                    {
                        if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(strProblemType))
                            {
                            cProblemType objPType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[strProblemType];
                            if(objPType!=null)
                            {
                                string strProblemCategory;
                                strProblemCategory = objPType.ProblemCategory;
                                if (!string.IsNullOrEmpty(strProblemCategory))
                                {
                                    objOL.setOutlookItemUserPrperty(ObjPost, "Problem Category", strProblemCategory, OlUserPropertyType.olText);
                                }
                            }

                        }
                    
                    }
                }




                // These checks run after the properties are written because each reads its value
                // back from ObjPost and may add it to the shared lists.
                CheckProblemType(ObjPost);
                CheckStatus(ObjPost);

                CheckCallerCategory(ObjPost);
                CheckResponsible(ObjPost);


                // Minutes worked is the total over all work entries, stored as a number property.
                if (objWorkDescs != null)
                {
                    objOL.setOutlookItemUserPrperty(ObjPost, "Minutes worked", objWorkDescs.MinutesTotal(), OlUserPropertyType.olNumber);
                }
                // _IgnoreSavetoDB is raised only around Save, which lets the item's own save
                // handling tell this save apart. If Save throws, the flag is cleared and the error
                // is passed to the outer handler, so the method reports failure.
                try
                {
                    _IgnoreSavetoDB = true;
                    ObjPost.Save();
                    _IgnoreSavetoDB = false;
                }
                catch
                {
                    _IgnoreSavetoDB = false;
                    throw;
                    
                }                
                // With ignoreDBSave the item is saved in Outlook only. Otherwise the change flag
                // is cleared, the sync callback is created and the inspector events are removed.
                if (!ignoreDBSave)
                {
                    IsChanged = false;
                    // AboutToClose chooses between the SAVE and SAVECLOSE sync messages.
                    if (!AboutToClose)
                    {
                        CreateTicketDbCallBack(ObjPost, cCommonVariables.LORDEVOSynchSendMessage.SAVE);

                    }
                    else
                    {
                        CreateTicketDbCallBack(ObjPost, cCommonVariables.LORDEVOSynchSendMessage.SAVECLOSE);

                    }
                    RemoveInspectorEvent();
                }

                
                // Reached only after Save returned; a throw from Save goes to the outer catch,
                // which returns false.
                return true;
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
                return false;
            }
        }
        /// <summary>
        /// Asks the shared sync helper to create the save callback for this ticket. On failure it
        /// releases the ticket from ReadOnlyTikcetsList, using the id shown in the "lblIDValue"
        /// label, and tells the user to close and retry.
        /// </summary>
        void CreateTicketDbCallBack(_PostItem ObjPost, cCommonVariables.LORDEVOSynchSendMessage Action)
        {
            if (!cCommonFunctions.LogAndCheck("CreateTicketDbCallBack", "FolderHelpDeskClientTool.frmFHDHTML", "1571")) return;

            try
            {
                // ObjPost is passed by ref, so the helper may replace the caller's local
                // reference; blnNewTicket tells it whether this is a new ticket.
                if (!cCommonVariables.CreateTicketSyncSaveCallBack(Action,ref  ObjPost,
                                                                        blnNewTicket, false))
                {
                    string strTicketID="";
                    try
                    {
                        // Any exception while reading the label, removing the id or showing the
                        // message is swallowed by the inner empty catch.
                        HtmlElement objlblIDValue = webProperties.Document.GetElementById("lblIDValue");
                        strTicketID=objlblIDValue.InnerText;
                        if (!string.IsNullOrEmpty(strTicketID))
                        {
                            // Only a non-empty label text is removed; Dictionary.Remove on an id
                            // that is absent does nothing.
                            cCommonVariables.ReadOnlyTikcetsList.Remove(strTicketID);
                        }
                        cCommonFunctions.ShowMessageBox("There is a problem in saving process, please close the ticket window and try again", MessageBoxButtons.OK);
                    }
                    catch
                    {
                        
                    }
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Runs after the form values are written to ObjPost and reads "Responsible" back from the
        /// item. An empty value is ignored. If the name is unknown and the user confirms, it is
        /// added to the in-memory list and sent as JSON through a callback file.
        /// </summary>
        void CheckResponsible(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CheckResponsible", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                string strResponsible = objOL.getOutlookItemUserPropety(ObjPost, "Responsible", "");
                if (String.IsNullOrEmpty(strResponsible)) return;

                if (!cCommonVariables.objCommonSettings.Responsibles.IsResponsibleExist(strResponsible))
                {
                    int returnvalue = cCommonVariables.DisplayReminderMessage(cCommonVariables.DisplayMessageType.RESPONSIBLE, cCommonVariables.objLang.LNGNONEXISTANTRESPONSIBLE.Replace( "<BR>", Environment.NewLine));
                    // Return value 1 is the only one acted on; any other return leaves the lists
                    // and callbacks untouched.
                    if (returnvalue == 1)//OK
                    {
                        cResponsible newResponsible = new cResponsible();
                        newResponsible.FullName = strResponsible;
                        // Keyed by the full name. If the key is already present, Dictionary.Add
                        // throws and the catch logs it, so no callback is sent.
                        cCommonVariables.objCommonSettings.Responsibles.DicList.Add(strResponsible, newResponsible);

                        // The whole cResponsible object is sent as JSON, so the payload holds its
                        // FullName and any other public properties at their defaults.
                        JavaScriptSerializer objJSONserialize = new JavaScriptSerializer();
                        string strData = objJSONserialize.Serialize(newResponsible);
                        CreateADDCallBack("LORDEVOCallbackAddResponsible.txt",strData); 
                    }
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Same flow as CheckResponsible for "Caller category", except that the callback payload is
        /// the plain category string, not JSON.
        /// </summary>
        void CheckCallerCategory(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CheckCallerCategory", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                string strCallerCategory = objOL.getOutlookItemUserPropety(ObjPost, "Caller category", "");
                if (string.IsNullOrEmpty(strCallerCategory)) return;


                if (!cCommonVariables.objCommonSettings.objCallerCategory.IsCallerCategoryExist(strCallerCategory))
                {
                    int returnvalue = cCommonVariables.DisplayReminderMessage(cCommonVariables.DisplayMessageType.CALLERCATEGORY, cCommonVariables.objLang.LNGNONEXISTANTCALLERCATEGORY.Replace("<BR>", Environment.NewLine));
                    if (returnvalue == 1)//OK
                    {
                        cCallerCategory newCallerCategory = new cCallerCategory();
                        newCallerCategory.CallerCategory = strCallerCategory;
                        cCommonVariables.objCommonSettings.objCallerCategory.DicList.Add(strCallerCategory, newCallerCategory);
                    
                        // The payload is the raw category text.
                        CreateADDCallBack("LORDEVOCallbackCallerCategory.txt", strCallerCategory); 
                    }
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Same flow for "Ticket Status". A new status gets a sequence one above the highest
        /// existing one, so it sorts after all current statuses.
        /// </summary>
        void CheckStatus(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CheckStatus", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                string strStatus = objOL.getOutlookItemUserPropety(ObjPost, "Ticket Status", "");
                if (string.IsNullOrEmpty(strStatus)) return;
 
                
                if (!cCommonVariables.objCommonSettings.objStatuses.IsStatusExist(strStatus))
                {
                    int returnvalue = cCommonVariables.DisplayReminderMessage(cCommonVariables.DisplayMessageType.STATUS, cCommonVariables.objLang.LNGNONEXISTANTSTATUS.Replace("<BR>", Environment.NewLine));
                    if (returnvalue == 1)//OK
                    {
                        cStatus newStatus = new cStatus();
                        newStatus.Status = strStatus;

                        // Worked example: existing sequences 0, 3, 1 give iSeq 0→1 (0<=0), then
                        // 1→4 (1<=3), and 4<=1 is false, so the new status gets 4. With no
                        // statuses it gets 0.
                        int iSeq = 0;
                        foreach (KeyValuePair<string, cStatus> objStatus in cCommonVariables.objCommonSettings.objStatuses.DicList)
                        {
                            if (iSeq <= objStatus.Value.Sequence)
                            {
                                iSeq = objStatus.Value.Sequence + 1;
                            }
                        }
                        newStatus.Sequence = iSeq;

                        cCommonVariables.objCommonSettings.objStatuses.DicList.Add(strStatus, newStatus);

                        // The payload is the status text only; the computed sequence stays in the
                        // in-memory settings.
                        CreateADDCallBack("LORDEVOCallbackAddStatus.txt", strStatus); 
                    }

                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }



        }
        /// <summary>
        /// Same flow for "Problem Type". The new cProblemType has only its description set, so its
        /// ProblemCategory is unset and no "Problem Category" is written for it on this save.
        /// </summary>
        void CheckProblemType(_PostItem ObjPost)
        {
            if (!cCommonFunctions.LogAndCheck("CheckProblemType", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                string strProblemType = objOL.getOutlookItemUserPropety(ObjPost, "Problem Type", "");
                if (string.IsNullOrEmpty(strProblemType)) return;
  


                if (!cCommonVariables.objCommonSettings.objProblemTypes.IsProblemTypeExist(strProblemType))
                {
                    int returnvalue = cCommonVariables.DisplayReminderMessage(cCommonVariables.DisplayMessageType.PROBLEMTYPE, cCommonVariables.objLang.LNGNONEXISTANTPROBLEMTYPE.Replace("<BR>", Environment.NewLine));
                    if (returnvalue == 1)//OK
                    {
                        cProblemType newProblemType = new cProblemType();
                        newProblemType.ProblemDescription = strProblemType;

                        cCommonVariables.objCommonSettings.objProblemTypes.DicList.Add(strProblemType, newProblemType);

                        JavaScriptSerializer objJSONserialize = new JavaScriptSerializer();
                        string strData = objJSONserialize.Serialize(newProblemType);
                        CreateADDCallBack("LORDEVOCallbackAddProblemType.txt", strData);
                        
                    }

                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Hands a named callback file and its data to a new sync sender created for each call.
        /// Failures are logged and not reported to the caller.
        /// </summary>
        void CreateADDCallBack(string Name, string data)
        {
            if (!cCommonFunctions.LogAndCheck("CreateADDCallBack", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                cSendMessagetoLORDEVOSynch objLORDEVOSynchSend = new cSendMessagetoLORDEVOSynch();

                objLORDEVOSynchSend.CreateLORDEVOSynchCallBack(Name, data);
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }

        }
        /// <summary>
        /// Writes "Add to KB" as an olYesNo property that matches the toolbar toggle; a null post
        /// writes nothing.
        /// </summary>
        void SetAddtoKBFlag(_PostItem ObjPost, bool blnChecked)
        {
            if (!cCommonFunctions.LogAndCheck("SetAddtoKBFlag", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {

                if (ObjPost != null)
                {
                    if (blnChecked)
                    {
                        objOL.setOutlookItemUserPrperty(ObjPost, "Add to KB", true, OlUserPropertyType.olYesNo);
                    }
                    else
                    {
                        objOL.setOutlookItemUserPrperty(ObjPost, "Add to KB", false, OlUserPropertyType.olYesNo);
                    }
                }
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);


            }
        }

        /// <summary>
        /// Runs when the caller category dropdown changes. Picking the new-entry option opens the
        /// input dialog, and setDDNewEntry applies whatever text was entered, which may be empty if
        /// the dialog failed or was skipped.
        /// </summary>
        void objDDCallerCategory_onchange()
        {
            if (!cCommonFunctions.LogAndCheck("objDDCallerCategory_onchange", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                HtmlElement objDDCallerCategory = webProperties.Document.GetElementById("Caller category");

                // The selected text is read before the null check. GetHTMLDDSelectedValue catches
                // its own errors and returns "" for a null element, so the check below then skips
                // the rest.
                string strValue = GetHTMLDDSelectedValue(objDDCallerCategory);
                if (objDDCallerCategory != null)
                {
                    if (strValue == cCommonVariables.objLang.LNGNEWENTRY)
                    {

                        string strCAllerCategory=ShowInputForm(cCommonVariables.objLang.LNGENTERCALLERCATEGORY);
                        setDDNewEntry(ref objDDCallerCategory, strCAllerCategory);
                    }
                    objDDCallerCategory = null;
                }   
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }

        /// <summary>
        /// Same new-entry handling for the "Ticket Status" dropdown, using the status prompt text.
        /// </summary>
        void objDDCustomStatus_onchange()
        {
            if (!cCommonFunctions.LogAndCheck("objDDCustomStatus_onchange", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {

                HtmlElement objDDStstus = webProperties.Document.GetElementById("Ticket Status");
                string strValue = GetHTMLDDSelectedValue(objDDStstus);
                if (objDDStstus != null)
                {
                    if (strValue == cCommonVariables.objLang.LNGNEWENTRY)
                    {
                        string objStatus = ShowInputForm(cCommonVariables.objLang.LNGENTERSTATUS);
                        setDDNewEntry(ref objDDStstus, objStatus);
                    }
                    objDDStstus = null;
                }    
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }

        /// <summary>
        /// Same new-entry handling for the "Problem Type" dropdown. The prompt uses the
        /// LNGENTERINCIDENT text.
        /// </summary>
        void objDDProblemType_onchange()
        {
            if (!cCommonFunctions.LogAndCheck("objDDProblemType_onchange", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                HtmlElement objDDProblemType = webProperties.Document.GetElementById("Problem Type");


                string strValue = GetHTMLDDSelectedValue(objDDProblemType);
                if (objDDProblemType != null)
                {
                    if (strValue == cCommonVariables.objLang.LNGNEWENTRY)
                    {

                        string strProblemType = ShowInputForm(cCommonVariables.objLang.LNGENTERINCIDENT);
                        setDDNewEntry(ref objDDProblemType, strProblemType);
                    }
                    objDDProblemType = null;
                }    
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }

        /// <summary>
        /// Same new-entry handling for the "Responsible" dropdown.
        /// </summary>
        void objDDResponsible_onchange()
        {
            if (!cCommonFunctions.LogAndCheck("objDDResponsible_onchange", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {
                HtmlElement objDDResponsible = webProperties.Document.GetElementById("Responsible");
                string strValue = GetHTMLDDSelectedValue(objDDResponsible);

                if (objDDResponsible != null)
                {
                    if (strValue == cCommonVariables.objLang.LNGNEWENTRY)
                    {
                        string strResponsible = ShowInputForm(cCommonVariables.objLang.LNGENTERRESPONSIBLE);
                        setDDNewEntry(ref objDDResponsible, strResponsible);
                    }
                    objDDResponsible = null;
                }

            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }
        /// <summary>
        /// Handles a change of caller name. A newly typed name clears the caller's email, phone,
        /// telephone, category and comment so no details from the previous caller remain.
        /// Fill_Caller_Info then runs for the selected value in every case.
        /// </summary>
        void objDDCallerName_onchange()
        {
            if (!cCommonFunctions.LogAndCheck("objDDCallerName_onchange", "FolderHelpDeskClientTool.frmFHDHTML")) return;

            try
            {

                HtmlElement objHTMLDDCaller = webProperties.Document.GetElementById("Caller Name");
                string value = GetHTMLDDSelectedValue(objHTMLDDCaller);
                if (objHTMLDDCaller != null)
                {

                    if (value == cCommonVariables.objLang.LNGNEWENTRY)
                    {
                        string strCallerName = ShowInputForm(cCommonVariables.objLang.LNGENTERCALLER);

                        setDDNewEntry(ref objHTMLDDCaller, strCallerName);
                        // The fields are cleared only when a name was actually entered; an empty
                        // or cancelled dialog leaves them as they were.
                        if (!string.IsNullOrEmpty(strCallerName))
                        {
                            objCallerEmail = webProperties.Document.GetElementById("Caller email");
                            objCallerPhone = webProperties.Document.GetElementById("Caller phone");


                            objCallerEmail.SetAttribute("value", "");
                            objCallerPhone.SetAttribute("value", "");
                            SetCallerTelephone("");
                            HtmlElement objDDCallerCategory = webProperties.Document.GetElementById("Caller category");
                            objDDCallerCategory.SetAttribute("value", "");
                            objDDCallerCategory = null;
                            SetCallerComment("");
                        }


                    }
                }
                // value was read before the prompt, so after a new entry it still holds the
                // new-entry option text, not the typed name.
                Fill_Caller_Info(value);
                objHTMLDDCaller = null;
            } 
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
            }
        }

 

 

        /// <summary>
        /// Returns the text of the selected option of a select element. It reads the SelectedIndex
        /// attribute, uses it as an index into the element's children and returns that child's
        /// InnerText. An empty index, a null element, a non-numeric index or an index out of range
        /// all give "".
        /// </summary>
        string GetHTMLDDSelectedValue(HtmlElement  ObjDD)
        {
            try
            {
                string strValue;


                strValue = ObjDD.GetAttribute("SelectedIndex");
                if (!string.IsNullOrEmpty(strValue))
                {
                    int iValue = Convert.ToInt32(strValue);
                    // Example: SelectedIndex "2" returns the inner text of the third child; a null
                    // InnerText is turned into "".
                    string returnvalue = ObjDD.Children[iValue].InnerText;
                    if (returnvalue == null)
                    {
                        returnvalue = "";
                    }
                    return returnvalue;
                }
                else
                {
                    return "";
                }

            }
            catch 
            {
                return "";
            }
        }

        /// <summary>
        /// Shows the input dialog modally with the given title and returns its ReturnValue once it
        /// closes. It returns "" when the gate fails or an exception is logged.
        /// </summary>
        string ShowInputForm(string Title)
        {

            if (!cCommonFunctions.LogAndCheck("ShowInputForm", "FolderHelpDeskClientTool.frmFHDHTML")) return "";

            try
            {
                frmInput objfrmInput = new frmInput(); ;
                objfrmInput.Title = Title;
                // ShowDialog blocks until the user closes the dialog, so ReturnValue is read only
                // after input ends.
                objfrmInput.ShowDialog();
                return objfrmInput.ReturnValue;
            }
            catch (Exception err)
            {
                cErrorHandling er = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), err, false);
                return "";
            }
        }

    }
}
