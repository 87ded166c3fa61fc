/*
 * Holds one help-desk ticket and moves it between an Outlook post item in the shared root folder,
 * a database row reached through the shared data layer, and text or HTML renderings built from
 * templates in the settings. ReadFromOutlook and ReadFromDB fill the properties, and SaveToOutlook
 * and SaveToDB write them back. All methods share the static cCommonVariables state: root folder,
 * settings, data layer and language labels. Closing a ticket through SaveToDB can copy its files
 * into an attachment store and delete its subfolders, and ReOpen recreates the post item and
 * imports those files back. Besides the constructor, each method starts with a LogAndCheck gate
 * and returns a neutral value when it fails.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using bs365;
using System.Runtime.InteropServices;
using System.Data;
using Exception = System.Exception;


namespace LORDEVOCommonCodes
{
    public class cTicket
    {
        /// <summary>
        /// Kept as a string, but DeleteFromDB converts it with Convert.ToInt64, so it has to hold
        /// digits there; GetPostItem finds the Outlook item by this value in the "Ticket ID" user
        /// property.
        /// </summary>
        public string TicketID { get; set; }
        
        /// <summary>
        /// Copied to and from the post item's own subject; ToString and ToHTML ([SUBJECT]) put it
        /// in their output.
        /// </summary>
        public string Subject { get; set; }
        
        /// <summary>
        /// Plain-text body. When HTMLDescription is empty, SaveToOutlook builds the item's HTML
        /// body from this text through NewTicketHTML; ToString puts it at the end of the summary.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The problem stored is referred to in folder helpdesk as the 'incident type' (incType)
        /// </summary>
        public cProblemType ProblemType { get; set; }

        /// <summary>
        /// Written to five "Caller ..." text properties of the post item; SaveToDB may add it to
        /// the shared caller list through UpdateCaller.
        /// </summary>
        public cCaller Caller { get; set; }

        /// <summary>
        /// Outlook importance of the post item; both readers fall back to olImportanceNormal when
        /// the stored value can't be cast.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.OlImportance TicketPriority { get; set; }

        /// <summary>
        /// ReadFromOutlook passes the current time as the fallback for the "Created at" property;
        /// ReadFromDB takes it from dteCreated.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// SaveToOutlook replaces an unset value (default(DateTime)) with the current time before
        /// writing it, and ReadFromOutlook uses the current time when the stored value won't
        /// convert.
        /// </summary>
        public DateTime DueDate { get; set; }

        /// <summary>
        /// Only ReadFromDB and SaveToDB set it; SaveToOutlook doesn't write it to the post item.
        /// </summary>
        public DateTime DateClosed { get; set; }

        /// <summary>
        /// Resolved by name from the settings list in ReadFromOutlook and by id in ReadFromDB; its
        /// Rate is the hourly factor behind Rate.
        /// </summary>
        public cResponsible Responsible { get; set; }

        /// <summary>
        /// Drives SaveToDB: a closed ticket triggers the close notification, the attachment copy
        /// and the subfolder removal. ReadFromOutlook always sets it to false, ReadFromDB takes it
        /// from blnClosed.
        /// </summary>
        public bool Closed { get; set; }

        public cWorkDescs WorkDescs { get; set; }

        /// <summary>
        /// Derived in ReadFromOutlook as hours worked times Responsible.Rate, but taken as stored
        /// from curRate in ReadFromDB.
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// HTML body. SaveToOutlook trims it in place and ToHTML puts it in for [DESCRIPTION];
        /// SaveToDB stores a single space when it's empty and otherwise passes it through
        /// RemoveTempVectorInlineCode first.
        /// </summary>
        public string HTMLDescription { get; set; }

        /// <summary>
        /// Free text written to the "Ticket Status" property and the strTicketStatus column; ToHTML
        /// puts it in for [STATUS].
        /// </summary>
        public string TicketStatus { get; set; }

        /// <summary>
        /// Outlook's id of the post item; ReadFromOutlook and SaveToOutlook (when it doesn't
        /// display the item) refresh it, and a failed read keeps the old value.
        /// </summary>
        public string EntryID { get; set; }

        /// <summary>
        /// Set by ReOpen; while true, SaveToDB doesn't restamp DateClosed on a closed ticket.
        /// </summary>
        public bool IsReopen { get; set; }

        /// <summary>
        /// Keys are the custom field names listed in the CustomFieldsStringSet setting; values are
        /// kept as text, in the post item under the key itself and in database columns named
        /// "Custom" plus the cleaned key.
        /// </summary>
        public Dictionary<string,string> CustomProperties { get; set; } //ini 由string,string字典构建的

        public string AttachmentURL { get; set; }

        /// <summary>
        /// Persisted in the numeric "FHDKTMSequence" user property; ReadFromOutlook's fallback for
        /// it is 0.
        /// </summary>
        public double KanbanSequence { get; set; }

        /// <summary>
        /// When it's DateTime.MinValue, SaveToOutlook copies DateCreated into it before writing;
        /// ReadFromOutlook also uses DateCreated as its fallback.
        /// </summary>
        public DateTime DateEmailReceived { get; set; }

        /// <summary>
        /// Creates empty parts so ToString and the save methods can read Caller, Responsible,
        /// ProblemType, WorkDescs and CustomProperties straight after construction; the readers
        /// replace most of them later.
        /// </summary>
        public cTicket()
        {
            Caller = new cCaller();
            Responsible = new cResponsible();
            ProblemType = new cProblemType();
            WorkDescs = new cWorkDescs();

            CustomProperties = new Dictionary<string, string>();
        }

        bool bForceInstallTicketID;

        #region properties
        public bool ForceTicketID
        {
            set { this.bForceInstallTicketID = value; }
        }
        #endregion

        #region public functions

        /// <summary>
        /// Fills the ticket from a post item and returns true only when every step completes; a
        /// null item, a failed gate, a failed save or any exception return false and leave the
        /// fields set so far in place. With blnSave, an unsaved item first gets the class IPM.Post
        /// and is saved before the body and properties are read; strCallFrom only goes into the
        /// error report.
        /// </summary>
        public bool ReadFromOutlook(Microsoft.Office.Interop.Outlook._PostItem ouiPostItem, bool blnSave, string strCallFrom)
        {
            if (!cCommonFunctions.LogAndCheck("ReadFromOutlook", "FHDcommonCodes.cticket", "" , "")) return false;
            try
            {

                if (ouiPostItem == null)
                {
                    return false;
                }
                // The body and HTML body are read through the Redemption SafePostItem wrapper
                // rather than the item itself; the wrapper is released as soon as both are copied.
                Redemption.SafePostItem safeItem = new cRedemption().GetSafeItem(ouiPostItem);
                Subject = ouiPostItem.Subject;

                try
                {
                    // Importance is cast straight to the enum; a failing read leaves the ticket at
                    // normal priority.
                    TicketPriority = (OlImportance)ouiPostItem.Importance;
                }
                catch (Exception ex)
                {
                    TicketPriority = OlImportance.olImportanceNormal;
                }
                if (blnSave)
                {
                    if (!ouiPostItem.Saved)
                    {
                        try
                        {
                            // A failed save stops the read with false, so Subject and
                            // TicketPriority are already updated while the other fields keep their
                            // earlier values.
                            ouiPostItem.MessageClass = "IPM.Post";
                            ouiPostItem.Save();
                        }
                        catch (Exception exSaveTemp)
                        {
                            return false;
                        }
                    }
                }


                Description = safeItem.Body;
                HTMLDescription = safeItem.HTMLBody;


                // Keeps HTMLDescription non-null after a read, even when the item has no HTML
                // body.
                if (String.IsNullOrEmpty(HTMLDescription))
                {
                    HTMLDescription = "";
                }

                System.Runtime.InteropServices.Marshal.ReleaseComObject(safeItem);

                Closed = false;
                // The Responsible property holds a name. A known name reuses the shared
                // responsible from the settings list, so its Rate applies; an unknown name becomes
                // a new responsible with only FullName set, and an empty one a blank responsible.
                string RespTemp = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Responsible", "", OlUserPropertyType.olText);
                if (!String.IsNullOrEmpty(RespTemp))
                {
                    if (cCommonVariables.objCommonSettings.Responsibles.DicList.ContainsKey(RespTemp))
                    {
                        Responsible = cCommonVariables.objCommonSettings.Responsibles.DicList[RespTemp];
                    }
                    else
                    {
                        Responsible = new cResponsible();
                        Responsible.FullName = RespTemp;
                    }
                }
                else
                {
                    Responsible = new cResponsible();
                }

                // The Workdescriptions long property holds the text SaveToOutlook wrote from
                // WorkDescs.ToString; it is parsed back into the work list here.
                string workdescription = new cOutlookCode().GetOLLongProperty(ouiPostItem, "Workdescriptions");
                WorkDescs.FromString(workdescription);

                // Responsible has to be resolved first because the rate uses its hourly Rate: 90
                // minutes with a Rate of 40 gives 90 / 60 = 1.5, times 40 = 60.
                Rate = Convert.ToDecimal((decimal)WorkDescs.MinutesTotal() / Convert.ToDecimal(60)) * Responsible.Rate;

                // Unlike Responsible, an unknown problem name is kept in ProblemCategory of a new
                // problem type. SaveToOutlook writes ProblemDescription into this property and
                // ProblemCategory into "Problem Category", which is not read here.
                string ProbTemp = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Problem Type", "", OlUserPropertyType.olText);
                if (!String.IsNullOrEmpty(ProbTemp))
                {
                    if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.ContainsKey(ProbTemp))
                    {
                        ProblemType = cCommonVariables.objCommonSettings.objProblemTypes.DicList[ProbTemp];
                    }
                    else
                    {
                        ProblemType = new cProblemType();
                        ProblemType.ProblemCategory = ProbTemp;
                    }
                }
                else
                {
                    ProblemType = new cProblemType();
                }
                try
                {
                    // The current time is passed as the fallback value, and any conversion failure
                    // also lands on the current time.
                    DueDate = Convert.ToDateTime(new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Date due", DateTime.Now, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime));
                }
                catch
                {
                    DueDate = DateTime.Now;
                }
                // The int 0 fallback is widened into the double KanbanSequence.
                KanbanSequence = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "FHDKTMSequence", (int)0, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                TicketStatus = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Ticket Status", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                TicketID = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Ticket ID", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                DateCreated = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Created at", System.DateTime.Now, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime);
                // Has to follow DateCreated, which it uses as its fallback.
                DateEmailReceived = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "LORDEVOEmailReceivedDate", DateCreated, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime);
                IsReopen = Convert.ToBoolean(new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "IsReopen", false, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olYesNo));
                // A fresh caller replaces the old one, so no field of an earlier caller survives
                // the read.
                Caller = new cCaller();
                
                Caller.FullName = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Caller name", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                Caller.Email = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Caller email", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                Caller.Comment = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Caller comment", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                Caller.Telephone = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Caller phone", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                Caller.Category = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, "Caller category", "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);

                cStringSet objList = new cStringSet();
                // The custom field names come from one settings string parsed into a string set;
                // each name is read as a text user property of the same name.
                objList.FromString(cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.dtString));


                // Clearing first drops keys from an earlier read; if Values() yields a name twice,
                // Add throws and the outer catch turns that into false.
                CustomProperties.Clear();
                foreach (string key in objList.Values())
                {
                    string CustomFieldresult = new cOutlookCode().getOutlookItemUserPropety(ouiPostItem, key, "", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                    CustomProperties.Add(key, CustomFieldresult);

                }
                // A failure reading EntryID is ignored and the property keeps its previous value.
                try
                {
                    EntryID = ouiPostItem.EntryID;
                }
                catch
                {
                }
                if (safeItem != null)
                {
                    Marshal.ReleaseComObject((object)safeItem);

                }

                GC.Collect();

            }
            catch (Exception ex)
            {
                // Errors are logged without a message box; the caller only sees false.
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false, strCallFrom: strCallFrom);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the fields into a post item and saves it. With no item given it adds a new
        /// IPM.Post to the shared root folder; a failed add shows a permission message and stops.
        /// RandomRead only affects new items, and blnDisplay opens the saved item instead of
        /// copying back its EntryID. Failures end in cErrorHandling or are swallowed around the
        /// Save calls.
        /// </summary>
        public void SaveToOutlook(bool RandomRead, bool blnDisplay, Microsoft.Office.Interop.Outlook._PostItem ouiTicket, string strCallFrom)
        {
            if (!cCommonFunctions.LogAndCheck("SaveToOutlook", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                // Tracks whether the caller passed the item in: a caller's item is marked unread
                // after saving and is not released here, while an item created here is released at
                // the end.
                bool blnExistingTicket = false;
                if (ouiTicket == null)
                {
                    try
                    {
                        ouiTicket = cCommonVariables.oufRoot.Items.Add("IPM.Post");
                    }
                    catch
                    {
                        cCommonFunctions.ShowMessageBox("You don't appear to have appropriate permission to save the ticket!" + Environment.NewLine + "Please consult the owner of the folder to grant you permission!", MessageBoxButtons.OK);
                        return;
                    }

                }
                else
                {
                    blnExistingTicket = true;
                }
                if (ouiTicket != null)
                {
                    // An unset due date becomes the current time before it is written, and the
                    // ticket object keeps that value.
                    if (DueDate == default(DateTime))
                    {
                        DueDate = System.DateTime.Now;
                    }
                    cOutlookCode objOutlook = new cOutlookCode();
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "FHDKTMSequence", KanbanSequence, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olNumber);
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "Date due", DueDate, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime);
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "Ticket Status", TicketStatus, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                    if (ProblemType != null)
                    {
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Problem Type", ProblemType.ProblemDescription, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Problem Category", ProblemType.ProblemCategory, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                    }
                    // GetPostItem later finds the item with a filter on this same "Ticket ID"
                    // property.
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "Ticket ID", TicketID, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText, blnIDProperty: true);
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "Created at", DateCreated, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime);
                    // Filling DateEmailReceived from DateCreated changes the ticket object too, so
                    // later reads of the property see the same value.
                    if (DateEmailReceived == DateTime.MinValue)
                    {
                        DateEmailReceived = DateCreated;
                    }
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "LORDEVOEmailReceivedDate", DateEmailReceived, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olDateTime);
                    if (Responsible != null)
                    {
                        // "Created by" is written on every save from the current user's
                        // responsible entry in the settings, not from the ticket's Responsible,
                        // and only when Responsible is not null.
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Created by", cCommonVariables.objCommonSettings.CurrentResponsible.FullName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Responsible", Responsible.FullName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                    }
                    if (Caller != null)
                    {
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Caller name", Caller.FullName, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Caller email", Caller.Email, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Caller comment", Caller.Comment, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Caller phone", Caller.Telephone, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        objOutlook.setOutlookItemUserPrperty(ouiTicket, "Caller category", Caller.Category, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                    }

                    // The "Ticket" long property gets the plain-text summary from ToString, and
                    // "Workdescriptions" gets the serialized work list that ReadFromOutlook parses
                    // back.
                    objOutlook.SetOLLongProperty(ouiTicket, "Ticket", this.ToString());
                    objOutlook.setOutlookItemUserPrperty(ouiTicket, "IsReopen", IsReopen, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olYesNo);

                    objOutlook.SetOLLongProperty(ouiTicket, "Workdescriptions", WorkDescs.ToString());

                    ouiTicket.Subject = this.Subject;
                    ouiTicket.Importance = this.TicketPriority;

                    // Trimming changes HTMLDescription on the object itself; a body of only white
                    // space then counts as empty below.
                    if (HTMLDescription != null)
                    {
                      HTMLDescription=  HTMLDescription.Trim();
                    }

                    // The format is set to HTML before the body is assigned; an empty HTML
                    // description is replaced by the new-ticket HTML built from the plain
                    // Description.
                    ouiTicket.BodyFormat = Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;

                    if (String.IsNullOrEmpty(HTMLDescription))
                    {
                        ouiTicket.HTMLBody = cCommonVariables.objCommonSettings.NewTicketHTML(Description);
                    }
                    else
                    {
                        ouiTicket.HTMLBody = HTMLDescription;
                    }
                    // Every key in the dictionary is written as a text property, including keys
                    // not in the CustomFieldsStringSet setting.
                    if (CustomProperties != null)
                    {
                        foreach (string key in CustomProperties.Keys)
                        {
                            objOutlook.setOutlookItemUserPrperty(ouiTicket, key, CustomProperties[key], Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText);
                        }
                    }
                    // Only the non-display branch copies EntryID back; both branches ignore any
                    // Save or Display failure, so the UnRead handling below still runs.
                    if (!blnDisplay)
                    {
                        try
                        {
                            ouiTicket.Save();
                            EntryID = ouiTicket.EntryID;
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            ouiTicket.Save();
                            ouiTicket.Display(System.Type.Missing);
                        }
                        catch { }
                    }
                    // Random.Next(1, 100) returns 1 to 99, so 51 to 99 (49 of 99 values) mark a
                    // new item unread and 1 to 50 mark it read. New items without RandomRead keep
                    // their state, and an item passed in by the caller always ends unread. UnRead
                    // is set after the Save call above.
                    if (!blnExistingTicket)
                    {
                        if (RandomRead)
                        {
                            Random r = new Random();
                            int intPercent = r.Next(1, 100);
                            if (intPercent > 50)
                            {
                                ouiTicket.UnRead = true;
                            }
                            else
                            {
                                ouiTicket.UnRead = false;
                            }
                        }
                    }
                    else
                    {
                        ouiTicket.UnRead = true;
                    }
                }
                // Only the item this method created is released; a caller's item stays usable by
                // the caller.
                if (!blnExistingTicket)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(ouiTicket);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false, strCallFrom: "Called From: " + strCallFrom);
            }
        }

        /// <summary>
        /// Fills the ticket from one ticket row. Nullable text columns go through SafeValue; an
        /// exception anywhere is logged and stops the read, keeping the fields assigned before it.
        /// FromExampleData skips loading the work descriptions for this TicketID.
        /// </summary>
        public void ReadFromDB(DataRow objRow, bool FromExampleData = false)
        {
            if (!cCommonFunctions.LogAndCheck("ReadFromDB", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                HTMLDescription = cCommonFunctions.SafeValue(objRow["strDescriptionHTML"]);
                Description = cCommonFunctions.SafeValue(objRow["strDescription"]);
                Subject = objRow["strTicketSubject"].ToString();
                TicketID = objRow["strTicketID"].ToString();
                // blnClosed and dteCreated are converted with no DBNull check; a null in either
                // ends the read through the outer catch.
                Closed = Convert.ToBoolean(objRow["blnClosed"]);
                // A DBNull value is not null, so this branch runs for it too; a failed conversion
                // leaves the id at 0 and the lookup runs with 0.
                if (objRow["intTicketType"] != null)
                {
                    int i = 0;
                    try
                    {
                        i = Convert.ToInt32(objRow["intTicketType"]);
                    }
                    catch { }
                    ProblemType = cCommonVariables.objCommonSettings.objProblemTypes.GetProblemFromID(i);
                }
                Caller = new cCaller();
                Caller.Category = cCommonFunctions.SafeValue(objRow["strCustomerCategory"]);
                Caller.Comment = cCommonFunctions.SafeValue(objRow["strCustomerComment"]);
                Caller.Email = cCommonFunctions.SafeValue(objRow["strCustomerEmail"]);
                Caller.FullName = cCommonFunctions.SafeValue(objRow["strCustomerName"]);
                Caller.Telephone = cCommonFunctions.SafeValue(objRow["strCustomerPhone"]);
                // The cast unboxes the column value, which only succeeds when the box holds an int
                // or the enum itself; a long, a short or DBNull throws and gives normal priority.
                try
                {
                    TicketPriority = (OlImportance)objRow["intPriority"];
                }
                catch
                {
                    TicketPriority = OlImportance.olImportanceNormal;
                }
                DateCreated = Convert.ToDateTime(objRow["dteCreated"]);
                // A null closed or due date leaves the property's previous value untouched;
                // conversion errors are ignored the same way.
                try
                {
                    if (!Convert.IsDBNull(objRow["dteClosed"]))
                    {

                        this.DateClosed = Convert.ToDateTime(objRow["dteClosed"]);
                    }
                }
                catch { }
                try
                {
                    if (!Convert.IsDBNull(objRow["dteDueDate"]))
                    {
                        this.DueDate = Convert.ToDateTime(objRow["dteDueDate"]);
                    }
                }
                catch { }
                // A DBNull IsReopen means false; a row without the column throws on the lookup,
                // which is ignored and keeps the previous value.
                try
                {
                    if (!Convert.IsDBNull(objRow["IsReopen"]))
                    {
                        this.IsReopen = Convert.ToBoolean(objRow["IsReopen"]);
                    }
                    else
                    {
                        this.IsReopen = false;
                    }
                }
                catch { }
                // An unassigned ticket (DBNull) or an unconvertible value keeps id 0 for the
                // responsible lookup.
                int intRespID = 0;
                try
                {
                    if (!Convert.IsDBNull(objRow["intAssignedTo"]))
                    {
                        intRespID = Convert.ToInt32(objRow["intAssignedTo"]);
                    }
                }
                catch { }
                Responsible = cCommonVariables.objCommonSettings.Responsibles.GetResponsibleFromID(intRespID);
                // Rate is taken as stored, not recomputed from work minutes as ReadFromOutlook
                // does.
                Rate = Convert.ToDecimal(objRow["curRate"]);
                TicketStatus = cCommonFunctions.SafeValue(objRow["strTicketStatus"]);

                if (!FromExampleData)
                {
                    WorkDescs.ReadFromDB(TicketID);
                }
                // Custom values live in columns named "Custom" plus the key cleaned by
                // ReplaceSpecialCharacter; values are trimmed, and empty or DBNull values (whose
                // ToString is empty) become an empty string. A missing column throws and ends the
                // read.
                cStringSet objList = new cStringSet();
                objList.FromString(cCommonVariables.objCommonSettings.OtherSettings.GetValue("CustomFieldsStringSet", cCommonVariables.PropertyDataType.dtString));
                CustomProperties.Clear();
                foreach (string key in objList.Values())
                {
                    string i = objRow["Custom" + cCommonFunctions.ReplaceSpecialCharacter(key)].ToString();
                    if (!string.IsNullOrEmpty(i))
                    {
                        i = i.Trim();
                    }
                    else
                    {
                        i = "";
                    }
                    CustomProperties.Add(key, i);
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
        }
        /// <summary>
        /// This is the standard function to save a ticket to the database.
        /// </summary>
        public string SaveToDB(bool blnItemAboutToClose, bool GoingForExample = false)
        {
            // Writes the ticket through AddEditTicket and returns TicketID as it stands
            // afterwards, or an empty string on a failed gate or any exception. A closed ticket
            // then goes through the closing steps, and unless GoingForExample is set the work
            // descriptions are written last.
            if (!cCommonFunctions.LogAndCheck("SaveToDB", "FHDcommonCodes.cticket", "" , "")) return "";
            try
            {
                // With AutoAddNewCaller on, an unknown caller name is added to the caller list
                // before the ticket row is written.
                if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("AutoAddNewCaller", cCommonVariables.PropertyDataType.dtInteger) != 0)
                {
                    if (Caller != null)
                    {
                        UpdateCaller();
                    }
                }
                // DateClosed is stamped with the current time on a save of a closed ticket that
                // is not a reopen.
                if (!IsReopen && this.Closed)
                {
                    this.DateClosed = System.DateTime.Now;
                }
                Int64 PreSetTicketID;
                if (!string.IsNullOrEmpty(this.TicketID))
                {
                    PreSetTicketID = Convert.ToInt64(TicketID.Trim());
                }
                else
                {
                    PreSetTicketID = 0;
                }
                // Empty descriptions are stored as a single space; a non-empty HTML description is
                // first passed through RemoveTempVectorInlineCode, which changes the property on
                // the object.
                if (string.IsNullOrEmpty(Description))
                {
                    Description = " ";
                }
                if (string.IsNullOrEmpty(HTMLDescription))
                {
                    HTMLDescription = " ";
                }
                else
                {
                    HTMLDescription = cCommonFunctions.RemoveTempVectorInlineCode(HTMLDescription);
                }
                // The ticket row is written before any closing step runs.
                cCommonVariables.objDataLayer.AddEditTicket(this, GoingForExample, false);
                _PostItem TempTicketPostItem = null;
                // GoingForExample skips the lookup, which leaves TempTicketPostItem null and so
                // also skips the attachment copy below. A closed ticket whose post item can't be
                // found gets no notification and no attachment copy.
                if (this.Closed && !GoingForExample)
                {
                    TempTicketPostItem = this.GetPostItem();
                    if (TempTicketPostItem != null)
                    {
                        cCommonVariables.CloseTicketNotification(this, TempTicketPostItem);
                    }
                }

                // The attachment copy exports the mails of the ticket's Sent and Received folders,
                // so it runs before DeleteSubFoldersOnCloseTicket removes the ticket's folder
                // under the root.
                if (this.Closed && cCommonVariables.IsAllowToSaveEmailsAndAttachmentsInDB() && TempTicketPostItem != null)
                {
                    this.AttachmentProcessWhenClosedTicket(TempTicketPostItem);
                }
                // The post item is released only after both steps that use it are done.
                if (TempTicketPostItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(TempTicketPostItem);
                    TempTicketPostItem = null;
                    System.GC.Collect();
                }
                if (Closed && !GoingForExample)
                {
                    DeleteSubFoldersOnCloseTicket();
                }

                // Work descriptions are written keyed by TicketID, after the ticket itself.
                if (!GoingForExample)
                {
                    this.WorkDescs.WriteToDB(this.TicketID);
                }
                return TicketID;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return "";
            }

        }

        /// <summary>
        /// Copies a closing ticket's files into its attachment folder and records each in the
        /// database. The folder is a prefix plus \Attachments\ plus TicketID, for example
        /// prefix\Attachments\1042 for ticket 1042. A direct database connection uses the shared
        /// folder's network path as the prefix; any other connection type uses the local app
        /// folder.
        /// </summary>
        private void AttachmentProcessWhenClosedTicket(_PostItem ouiItem)
        {
            if (!cCommonFunctions.LogAndCheck("AttachmentProcessWhenClosedTicket", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                string strTicketAttachmentFolder = "";
                string strAttachmentsFolderPrefix;
                cRedemption objRedemption = new cRedemption();
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.DBDirect)
                {
                    strAttachmentsFolderPrefix = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath;
                }
                else
                {
                    strAttachmentsFolderPrefix = cCommonFunctions.getAppFolderPath("LORDEVO");
                }

                strTicketAttachmentFolder = strAttachmentsFolderPrefix + "\\Attachments\\" + this.TicketID;
                if (ouiItem != null)
                {
                    // Each attachment returned for the item is wrapped in a cLORDEVOAttachment and
                    // added for this ticket.
                    Dictionary<string, cAttachment> attList = objRedemption.getAttachments(ouiItem, strTicketAttachmentFolder);
                    if (attList != null)
                    {
                        foreach (string key in attList.Keys)
                        {
                            cLORDEVOAttachment thisAtt = new cLORDEVOAttachment(attList[key]);
                            cCommonVariables.objDataLayer.AddAttachment(thisAtt, this.TicketID);
                        }
                    }

                    // With EmailSubFolders on and a folder named after TicketID under the root,
                    // every mail in the Sent and then the Received subfolder is exported next to
                    // the attachments. Each record keeps the mail's EntryID in InlineImageId,
                    // which the reopen code compares to skip mails still in the folders.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        MAPIFolder Folder = cCommonFunctions.GetSubFolder(cCommonVariables.oufRoot, this.TicketID, false);
                        if (Folder != null)
                        {
                            MAPIFolder SubFolder = null;
                            SubFolder = cOutput.GetTicketSubFolder(this.TicketID, "Sent");
                            if (SubFolder != null)
                            {
                                if (SubFolder.Items.Count > 0)
                                {
                                    foreach (dynamic objSent in SubFolder.Items)
                                    {
                                        // ExportEmail gets the ticket item and the mail and
                                        // returns the written file's path; that file's name
                                        // becomes the attachment name.
                                        string picFile = objRedemption.ExportEmail(ouiItem, objSent, strTicketAttachmentFolder);
                                        FileInfo info = new FileInfo(picFile);
                                        cLORDEVOAttachment thisAtt = new cLORDEVOAttachment();
                                        thisAtt.AttachmentName = info.Name;
                                        thisAtt.AttachmentPath = picFile;
                                        thisAtt.LORDEVOAttachmentType = cCommonVariables.AttachmentType.SentEmail;
                                        thisAtt.Isinline = false;
                                        thisAtt.InlineImageId = objSent.EntryID;
                                        cCommonVariables.objDataLayer.AddAttachment(thisAtt, this.TicketID);
                                    }
                                }
                                // Each subfolder, and afterwards the ticket folder, is released
                                // once its loop ends.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(SubFolder);
                                SubFolder = null;
                            }

                            SubFolder = cOutput.GetTicketSubFolder(this.TicketID, "Received");
                            if (SubFolder != null)
                            {
                                if (SubFolder.Items.Count > 0)
                                {
                                    foreach (dynamic objReceived in SubFolder.Items)
                                    {
                                        string picFile = objRedemption.ExportEmail(ouiItem, objReceived, strTicketAttachmentFolder);
                                        FileInfo info = new FileInfo(picFile);
                                        cLORDEVOAttachment thisAtt = new cLORDEVOAttachment();
                                        thisAtt.AttachmentName = info.Name;
                                        thisAtt.AttachmentPath = picFile;
                                        thisAtt.LORDEVOAttachmentType = cCommonVariables.AttachmentType.ReceivedEmail;
                                        thisAtt.Isinline = false;
                                        thisAtt.InlineImageId = objReceived.EntryID;
                                        cCommonVariables.objDataLayer.AddAttachment(thisAtt, this.TicketID);
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(SubFolder);
                                SubFolder = null;
                            }

                            System.Runtime.InteropServices.Marshal.ReleaseComObject(Folder);
                            Folder = null;
                        }
                    }
                    if (!string.IsNullOrEmpty(strTicketAttachmentFolder))
                    {
                        cCommonFunctions.DeleteDirectoryIfnoFile(strTicketAttachmentFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
            finally
            {
                // The collection runs on every exit, including after an error.
                GC.Collect();
            }
        }

        /// <summary>
        /// Runs only when the settings object exists and the boolean setting "Delete sub folders
        /// after ticket closed" is true; then the folder named after TicketID under the root is
        /// emptied and deleted through DeleteSubFolders.
        /// </summary>
        private void DeleteSubFoldersOnCloseTicket()
        {
            if (!cCommonFunctions.LogAndCheck("DeleteSubFoldersOnCloseTicket", "FHDcommonCodes.cticket", "607", "")) return;
            try
            {
                MAPIFolder ObjFolder = null;
                if (cCommonVariables.objCommonSettings != null)
                {
                    bool blnCloseAndDelete = (bool)cCommonVariables.objCommonSettings.OtherSettings.GetValue("Delete sub folders after ticket closed", cCommonVariables.PropertyDataType.dtBoolean);
                    if (blnCloseAndDelete)
                    {
                        ObjFolder = cCommonFunctions.GetSubFolder(cCommonVariables.oufRoot, this.TicketID, false);
                        if (ObjFolder != null)
                        {
                            DeleteSubFolders(ObjFolder);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(ObjFolder);
                            ObjFolder = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Deletes depth first: the folder's items, then each child folder recursively, then the
        /// folder itself. A failed item or folder delete is ignored so the rest still goes; an
        /// exception from the enumeration is logged and stops this level.
        /// </summary>
        private void DeleteSubFolders(MAPIFolder ObjSubFolder)
        {
            if (!cCommonFunctions.LogAndCheck("DeleteSubFolders", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                foreach (dynamic objCurItem in ObjSubFolder.Items)
                {
                    try
                    {
                        objCurItem.Delete();
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objCurItem);
                    }
                    catch { }
                }
                foreach (MAPIFolder objChildSubFolder in ObjSubFolder.Folders)
                {

                    DeleteSubFolders(objChildSubFolder);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objChildSubFolder);
                }
                try
                {
                    ObjSubFolder.Delete();
                }
                catch { }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
        }


        /// <summary>
        /// Update  external caller 
        /// </summary>
        public void UpdateCaller()
        {
            if (!cCommonFunctions.LogAndCheck("UpdateCaller", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                // Adds the caller only when the name is non-empty and not yet a key in the shared
                // caller list; an existing name is left as it is, so changed email or phone
                // details aren't stored. Comment is not copied, and Caller has to be non-null here
                // (SaveToDB checks this first).
                if (!string.IsNullOrEmpty(Caller.FullName))
                {
                    cCaller item = new cCaller();
                    item.FullName = this.Caller.FullName;
                    item.Email = this.Caller.Email;
                    item.Telephone = this.Caller.Telephone;
                    item.Category = this.Caller.Category;
                    item.AutoEmail = true;
                    if (!(cCommonVariables.objCommonSettings.Callers.DicList.ContainsKey(item.FullName)))
                    {
                        cCaller updatedTmp = new cCaller();
                        item.ID = 0;
                        updatedTmp = cCommonVariables.objDataLayer.AddEditCaller(item);
                        if (updatedTmp != null)
                        {
                            // The stored caller is keyed by the name AddEditCaller returned, and
                            // the settings are saved, so later tickets with the same name skip the
                            // insert.
                            cCommonVariables.objCommonSettings.Callers.DicList[updatedTmp.FullName] = updatedTmp;
                            cCommonVariables.objCommonSettings.SaveJsonSetting();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
        }

        /// <summary>
        /// Builds the plain-text summary that SaveToOutlook stores in the "Ticket" long property: a
        /// header with TicketID and subject, the assignee, the problem, caller lines (email, phone
        /// and category only when non-empty), total minutes, each work description and finally
        /// Description. Labels come from the current language object.
        /// </summary>
        public override string ToString()
        {
            if (!cCommonFunctions.LogAndCheck("ToString", "FHDcommonCodes.cticket", "" , "")) return "";
            try
            {
                string strContent = String.Empty;
                strContent = "Folder HelpDesk Ticket " + this.TicketID + Environment.NewLine;
                strContent += "===================================================" + Environment.NewLine;
                strContent += Subject + Environment.NewLine;
                strContent += "===================================================" + Environment.NewLine + Environment.NewLine;
                strContent += cCommonVariables.objLang.LNGASSIGNTO + ":" + Responsible.FullName + Environment.NewLine;
                if (ProblemType != null)
                {
                    strContent += cCommonVariables.objLang.LNGPROBLEMTYPE + ":" + ProblemType.ProblemDescription + Environment.NewLine + Environment.NewLine;
                }
                strContent += cCommonVariables.objLang.LNGCALLER + ":" + Environment.NewLine;
                strContent += "=========" + Environment.NewLine;
                strContent += cCommonVariables.objLang.LNGNAME + ": " + Caller.FullName + Environment.NewLine;
                if (!string.IsNullOrEmpty(Caller.Email))
                {
                    strContent += cCommonVariables.objLang.LNGEMAIL + ": " + Caller.Email + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(Caller.Telephone))
                {
                    strContent += cCommonVariables.objLang.LNGPHONE + ": " + Caller.Telephone + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(Caller.Category))
                {
                    strContent += cCommonVariables.objLang.LNGCALLERCATEGORY + ": " + Caller.Category + Environment.NewLine;
                }
                strContent += cCommonVariables.objLang.LNGMINUTES + ": " + WorkDescs.MinutesTotal().ToString() + Environment.NewLine + Environment.NewLine;
                strContent += cCommonVariables.objLang.LNGWORK + Environment.NewLine;
                strContent += "===================================================" + Environment.NewLine;
                foreach (KeyValuePair<string, cWorkDescription> itm in WorkDescs.dicWorkDesc)
                {
                    strContent += itm.Value.ToString() + Environment.NewLine;
                }
                strContent += "===================================================" + Environment.NewLine;
                strContent += Environment.NewLine;
                strContent += "==============" + Environment.NewLine;
                strContent += Description;
                return strContent;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return "";
            }
        }

        /// <summary>
        /// Fills an HTML template for the chosen output with ticket values. Each option reads its
        /// own template setting; an empty PrintOut template falls back to the print default, and
        /// any template still empty, or an option not in the switch, falls back to DefaultHTML.
        /// Returns an empty string on a failed gate or an error.
        /// </summary>
        public string ToHTML(cCommonVariables.enOutput OutputOption, String strAdditionalContent = "")
        {
            if (!cCommonFunctions.LogAndCheck("ToHTML", "FHDcommonCodes.cticket", "" , "")) return "";
            try
            {
                string html = "";

                switch (OutputOption)
                {
                    case cCommonVariables.enOutput.EmailToCaller:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailToCaller", cCommonVariables.PropertyDataType.dtString);
                        break;
                    case cCommonVariables.enOutput.EmailToResponsible:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailToResponsible", cCommonVariables.PropertyDataType.dtString);
                        break;
                    case cCommonVariables.enOutput.PrintOut:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PrintOut", cCommonVariables.PropertyDataType.dtString);
                        if (String.IsNullOrEmpty(html))
                        {
                            // use default html print
                            html = cHTMLCreator.DefaultPrintHTMLTemplate();
                        }
                        break;
                    case cCommonVariables.enOutput.NewTicketNotificationEmail:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("NewTicketNotificationEmail", cCommonVariables.PropertyDataType.dtString);
                        break;
                    case cCommonVariables.enOutput.CloseTicketNotificationEmail:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("CloseTicketNotifyTemplate", cCommonVariables.PropertyDataType.dtString);
                        break;
                    case cCommonVariables.enOutput.NewReplyEmailNotification:
                        html = cCommonVariables.objCommonSettings.OtherSettings.GetValue("NewReplyFromCaller", cCommonVariables.PropertyDataType.dtString);
                        break;
                }

                if (string.IsNullOrEmpty(html))
                {
                    // use default html print
                    html = cHTMLCreator.DefaultHTML();


                }

                // Placeholders are replaced in order, and String.Replace with a null value removes
                // the placeholder, so a null TicketID or Subject leaves nothing behind.
                html = html.Replace("[TICKETID]", this.TicketID);
                html = html.Replace("[SUBJECT]", this.Subject);
                if (Responsible != null)
                {
                    html = html.Replace("[RESPONSIBLE]", Responsible.FullName);
                }
                else
                {
                    html = html.Replace("[RESPONSIBLE]", "");
                }
                // [INCIDENTTYPE] and [PROBLEMTYPE] both receive ProblemDescription.
                if (ProblemType != null)
                {
                    html = html.Replace("[INCIDENTTYPE]", ProblemType.ProblemDescription);
                    html = html.Replace("[PROBLEMTYPE]", ProblemType.ProblemDescription);
                }
                else
                {
                    html = html.Replace("[INCIDENTTYPE]", "");
                    html = html.Replace("[PROBLEMTYPE]", "");
                }
                // Extra content goes in front of the description by keeping the placeholder: with
                // the template <p>[DESCRIPTION]</p>, the extra text Reply and HTMLDescription
                // Body, the result is <p>Reply<BR>Body</p>. Placeholders replaced after this point
                // also change matching text inside the description.
                if (!string.IsNullOrEmpty(strAdditionalContent))
                {
                    html = html.Replace("[DESCRIPTION]", strAdditionalContent + "<BR>[DESCRIPTION]");
                }
                html = html.Replace("[DESCRIPTION]", HTMLDescription);
                if (Caller != null)
                {
                    html = html.Replace("[CALLERNAME]", Caller.FullName);
                    html = html.Replace("[CALLEREMAIL]", Caller.Email);
                    html = html.Replace("[CALLERPHONE]", Caller.Telephone);
                    html = html.Replace("[CALLERCATEGORY]", Caller.Category);
                }
                else
                {
                    html = html.Replace("[CALLERNAME]", "");
                    html = html.Replace("[CALLEREMAIL]", "");
                    html = html.Replace("[CALLERPHONE]", "");
                    html = html.Replace("[CALLERCATEGORY]", "");
                }
                // The signature setting is inserted as it is, so [STATUS], [PRIORITY],
                // [DATECREATED] and [DUEDATE] inside it are filled by the steps after it.
                html = html.Replace("[SIGNATURE]", cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSignature", cCommonVariables.PropertyDataType.dtString));


                html = html.Replace("[STATUS]", this.TicketStatus);
                // Priority is the enum name, for example olImportanceHigh, and the dates use
                // DateTime.ToString with the current culture.
                html = html.Replace("[PRIORITY]", this.TicketPriority.ToString());

                html = html.Replace("[DATECREATED]", this.DateCreated.ToString());
                html = html.Replace("[DUEDATE]", this.DueDate.ToString());
                return html;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return "";
            }
        }

        /// <summary>
        /// Finds the first item in the shared root folder whose "Ticket ID" property equals
        /// TicketID. Single quotes are doubled so the value stays one literal, e.g. 12'3 becomes
        /// '12''3', and null searches for an empty id. If the search throws, the root folder is
        /// reloaded from the stored entry id and path, replacing the shared oufRoot for later
        /// callers, and the search runs once more; a second failure returns null.
        /// </summary>
        public _PostItem GetPostItem()
        {
            if (!cCommonFunctions.LogAndCheck("GetPostItem", "FHDcommonCodes.cticket", "" , "")) return null;
            try
            {
                _PostItem objOLItem = cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + (TicketID ?? "").Replace("'", "''") + "'");
                return objOLItem;
            }
            catch
            {
                try
                {
                    cOutlookCode objOutlookCode = new cOutlookCode();
                    cCommonVariables.oufRoot = objOutlookCode.trytoLoadFolderbyIDorPath(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.EntrryID, cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.EntrryID, cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.FolderPath);
                    _PostItem objOLItem = cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + (TicketID ?? "").Replace("'", "''") + "'");
                    return objOLItem;
                }
                catch
                {
                    return null;
                }

            }
        }

        /// <summary>
        /// Does nothing unless the ticket is closed. IsReopen is set first so SaveToDB keeps
        /// DateClosed; the old post item is deleted and a new one is created in the root from the
        /// ticket's fields. Closed is cleared before SaveToDB, so the closing steps don't run
        /// again. The stored attachments are restored last, since that step finds the new post item
        /// by TicketID.
        /// </summary>
        public void ReOpen()
        {
            if (!cCommonFunctions.LogAndCheck("ReOpen", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                if (this.Closed)
                {
                    IsReopen = true;
                    try
                    {
                        _PostItem objCurrentTicket;
                        objCurrentTicket = GetPostItem();
                        if (objCurrentTicket != null)
                        {
                            objCurrentTicket.Delete();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objCurrentTicket);
                            objCurrentTicket = null;
                        }
                    }
                    catch { }
                    this.SaveToOutlook(false, false, null, "ReOpen");
                    Closed = false;
                    this.SaveToDB(false);
                    if (cCommonVariables.IsAllowToSaveEmailsAndAttachmentsInDB())
                    {
                        AttachmentProcessatTicketReopen();
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
        }

        /// <summary>
        /// Puts a reopened ticket's stored files back: ticket attachments are merged into the new
        /// post item, and exported mails are imported into the Sent or Received folder unless a
        /// mail with the recorded EntryID is already there. When that folder exists, each mail file
        /// is deleted either way. Direct connections read the records from the shared network path,
        /// disconnected ones from the local app folder; any other connection type finds no records
        /// and goes straight to saving the item.
        /// </summary>
        private void AttachmentProcessatTicketReopen()
        {
            if (!cCommonFunctions.LogAndCheck("AttachmentProcessWhenReopenTicket", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                string strSourceAttachmentFolder = "";
                string appFolderPath = "";
                cRedemption objRedemption = new cRedemption();

                _PostItem objCurrentTicket = GetPostItem();
                MAPIFolder objEmailSentFolder = null;
                MAPIFolder objEmailReceivedFolder = null;

                Dictionary<string, string> dicItemsInSentFolder = new Dictionary<string, string>();
                Dictionary<string, string> dicItemsInReceivedFolder = new Dictionary<string, string>();
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.DBDirect)
                {
                    appFolderPath = cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath;
                }
                else if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.DBDisconnected)
                {
                    appFolderPath = cCommonFunctions.getAppFolderPath("LORDEVO");
                }
                Dictionary<string, cLORDEVOAttachment> attList = null;
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.DBDirect)
                {
                    attList = cCommonVariables.objDataLayer.GetDBAttachments(TicketID, false);
                }
                else if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == cConnectionInfo.DBConnectionType.DBDisconnected)
                {
                    attList = cCommonVariables.objDataLayer.GetDBAttachments(TicketID, true);
                }

                strSourceAttachmentFolder = appFolderPath + "\\Attachments\\" + TicketID;

                if (attList != null && attList.Count > 0)
                {
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) != 0)
                    {
                        // Both folder lookups run only with EmailSubFolders on; the EntryIDs found
                        // in them are collected first so each stored mail can be checked without
                        // searching the folder.
                        objEmailSentFolder = cOutput.GetTicketSubFolder(TicketID, "Sent");
                        objEmailReceivedFolder = cOutput.GetTicketSubFolder(TicketID, "Received");

                        if (objEmailSentFolder != null)
                        {
                            foreach (dynamic SentvarItem in objEmailSentFolder.Items)
                            {
                                dicItemsInSentFolder.Add(SentvarItem.EntryID, SentvarItem.EntryID);
                            }
                        }
                        if (objEmailReceivedFolder != null)
                        {
                            foreach (dynamic ReceivedvarItem in objEmailReceivedFolder.Items)
                            {
                                dicItemsInReceivedFolder.Add(ReceivedvarItem.EntryID, ReceivedvarItem.EntryID);
                            }
                        }
                    }
                    Dictionary<string, cAttachment> attList4Enumerate = new Dictionary<string, cAttachment>();
                    // Ticket attachments are gathered by name; two records with the same name make
                    // Add throw, which ends the method before the item is saved.
                    foreach (cLORDEVOAttachment itm in attList.Values)
                    {
                        if (itm.LORDEVOAttachmentType == cCommonVariables.AttachmentType.TicketAttachment)
                        {
                            attList4Enumerate.Add(itm.AttachmentName, itm);
                        }
                        // The EmailSubFolders setting is read again for each record; mail records
                        // are skipped when it is off, leaving their files on disk.
                        if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders", cCommonVariables.PropertyDataType.dtInteger) != 0)
                        {
                            if (itm.LORDEVOAttachmentType == cCommonVariables.AttachmentType.SentEmail)
                            {
                                if (objEmailSentFolder != null)
                                {
                                    if (!dicItemsInSentFolder.ContainsKey(itm.InlineImageId))
                                    {
                                        objRedemption.ImportEmail(itm.AttachmentPath, objEmailSentFolder);
                                    }
                                    File.Delete(itm.AttachmentPath);
                                }
                            }
                            else if (itm.LORDEVOAttachmentType == cCommonVariables.AttachmentType.ReceivedEmail)
                            {
                                if (objEmailReceivedFolder != null)
                                {
                                    if (!dicItemsInReceivedFolder.ContainsKey(itm.InlineImageId))
                                    {
                                        objRedemption.ImportEmail(itm.AttachmentPath, objEmailReceivedFolder);
                                    }
                                    File.Delete(itm.AttachmentPath);
                                }
                            }
                        }
                    }

                    if (objEmailSentFolder != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objEmailSentFolder);
                    }
                    if (objEmailReceivedFolder != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objEmailReceivedFolder);
                    }

                    // load attachments into the objCurrentTicket
                    if (attList4Enumerate.Count > 0)
                    {
                        // Runs only when at least one TicketAttachment record was found, with the
                        // ticket's attachment folder as the source.
                        objRedemption.MergeAttachmentsinOLItem(objCurrentTicket, attList4Enumerate, true, strSourceAttachmentFolder);
                    }
                }
                // write ticket to outlook
                if (objCurrentTicket != null)
                {
                    objCurrentTicket.Save();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objCurrentTicket);
                    objCurrentTicket = null;
                }
                // DeleteAttachment with an empty name runs for this ticket after the item is
                // saved, and also when no records were found.
                cCommonVariables.objDataLayer.DeleteAttachment("", TicketID, false);
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);

            }
        }

        /// <summary>
        /// An empty TicketID does nothing. History and work rows are deleted only when DeleteTicket
        /// reports success, both keyed by the id as Int64.
        /// </summary>
        public void DeleteFromDB()
        {
            if (!cCommonFunctions.LogAndCheck("DeleteFromDB", "FHDcommonCodes.cticket", "" , "")) return;
            try
            {
                if (!string.IsNullOrEmpty(this.TicketID))
                {
                    if (cCommonVariables.objDataLayer.DeleteTicket(this.TicketID))
                    {
                        cCommonVariables.objDataLayer.DeleteTicketHistory(Convert.ToInt64(this.TicketID));
                        cCommonVariables.objDataLayer.DeleteWork(Convert.ToInt64(this.TicketID));
                    }
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
            }
        }

        /// <summary>
        /// True means a row was found and passed to ReadFromDB with work descriptions loaded;
        /// ReadFromDB logs its own errors, so a partly read row still returns true.
        /// </summary>
        public bool LoadByID(string strTicketID)
        {
            if (!cCommonFunctions.LogAndCheck("LoadByID", "FHDcommonCodes.cticket", "" , "")) return false;
            try
            {
                var row = cCommonVariables.objDataLayer.GetTicketsById(strTicketID);
                if (row != null)
                {
                    this.ReadFromDB(row);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return false;
            }

        }
        #endregion


        /// <summary>
        /// True when GetPostItem finds the item, including after it reloads the root folder; a
        /// failed lookup gives false.
        /// </summary>
        public bool CheckOutlookPostItemExists()
        {
            if (!cCommonFunctions.LogAndCheck("CheckOutlookPostItemExists", "FHDcommonCodes.cticket", "" , "")) return false;
            try
            {
                var objTicket = this.GetPostItem();
                return objTicket != null;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return false;
            }
        }

        /// <summary>
        /// Removes underscores, spaces and a fixed list of punctuation, keeping letters, digits and
        /// any character not listed, such as dots, commas, double quotes and equals signs. For
        /// example "Order-No (2)" becomes "OrderNo2". A null argument throws inside the try and
        /// yields an empty string.
        /// </summary>
        public string FilterInvalidCharacters(string strFieldName)
        {
            if (!cCommonFunctions.LogAndCheck("FilterInvalidCharacters", "FHDcommonCodes.cticket", "" , "")) return "";
            try
            {
                string returnString = strFieldName.Replace("_", "");
                returnString = returnString.Replace("&", "");
                returnString = returnString.Replace("@", "");
                returnString = returnString.Replace("~", "");
                returnString = returnString.Replace("`", "");
                returnString = returnString.Replace("[", "");
                returnString = returnString.Replace("]", "");
                returnString = returnString.Replace("(", "");
                returnString = returnString.Replace(")", "");
                returnString = returnString.Replace("#", "");
                returnString = returnString.Replace("!", "");
                returnString = returnString.Replace("*", "");
                returnString = returnString.Replace("$", "");
                returnString = returnString.Replace("^", "");
                returnString = returnString.Replace("%", "");
                returnString = returnString.Replace("+", "");
                returnString = returnString.Replace("-", "");
                returnString = returnString.Replace("'", "");
                returnString = returnString.Replace("<", "");
                returnString = returnString.Replace(">", "");
                returnString = returnString.Replace("'", "");
                returnString = returnString.Replace("?", "");
                returnString = returnString.Replace("/", "");
                returnString = returnString.Replace("\\", "");
                returnString = returnString.Replace("}", "");
                returnString = returnString.Replace("{", "");
                returnString = returnString.Replace("|", "");
                returnString = returnString.Replace(":", "");
                returnString = returnString.Replace(";", "");
                returnString = returnString.Replace(" ", ""); //替换空格
                return returnString;
            }
            catch (Exception ex)
            {
                cErrorHandling objError = new cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, blnDisplayMsgBox: false);
                return "";
            }
        }
    }

}
