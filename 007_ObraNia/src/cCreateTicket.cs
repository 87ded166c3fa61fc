/*
 * Takes one incoming Outlook item, either files it under an existing ticket or creates a new
 * ticket from it, and returns the ticket ID with an optional message for the user. The item is
 * checked first and, outside manual conversion, marked "Queued..." in BillingInformation. A ticket
 * ID is then taken from the subject, checked as a number and looked up, and a closed ticket is
 * reopened. If the subject has no ID and an item for the Redemption helper is given, a dialog lets
 * the user pick a ticket. A known ID stores, moves or attaches the mail according to the
 * "SaveMailHistoryInTicketBody" and "EmailSubFolders" settings; an empty ID creates a ticket
 * instead. Settings, the MakeTicketUnRead flag and the root ticket folder are read from shared
 * cCommonVariables state.
 */
using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Net.Mail;

namespace ObraNia
{
    public partial class cCreateTicket
    {
        //***************
        #region "FUNCTIONS"
        //***************


        //***************
        public EmailProcessingResult ProcessSingleIncomingEmail(dynamic objIncomingEmail, dynamic objSafeEmail,
                                                                      bool blnManualConversion)
        //***************
        {
            // The result object is returned on every exit path, so callers always get an object
            // even when processing stops early or throws.
            EmailProcessingResult oResult = new EmailProcessingResult();
            // When the log check fails, the method returns before strTicketID is set to empty, so
            // every result field keeps its default value.
            if (!bs365.cCommonFunctions.LogAndCheck("ProcessSingleIncomingEmail", "LORDEVOSyncLoader.cCreateTicket", "", "")) return oResult;
            oResult.strTicketID = "";
            //***************
            try
            //***************
            {
                //***************
                #region DECLARATIONS
                //***************
                string strTicketID = "";
                // Stays empty unless blnManualConversion is true, so automatic runs return no user
                // message.
                string openMSG = "";
                // Holds a subject ticket ID that matched no ticket; CreateSingleTicket receives it
                // when a new ticket is made in its place.
                string strVariableEmailSubject = "";
                // Set only by the automatic new-ticket path; it is released once processing
                // finishes.
                Outlook.MAPIFolder objIncomingFolder = null;
                // Becomes true only when a closed ticket is reopened, and picks the reopen wording
                // of the manual-conversion message.
                bool OriginalVariableIsReopened;
                //***************
                //-----------
                #region COMPONENTS
                //-----------  
                bs365.cRedemption oRedemption = new bs365.cRedemption();
                // Used to write the "Ticket ID" user property and to close the open inspector
                // after a manual move.
                bs365.cOutlookCode oOutlookCode = new bs365.cOutlookCode();
                //-----------                   
                #endregion
                //-----------                       
                //-----------
                #region VARIABLES
                //-----------                
                oResult.strTicketID = "";
                //-----------
                #endregion
                //-----------

                //*******
                #endregion
                //*******
                #region LOGIC
                //*******
                //----------------
                #region CHECK INCOMING EMAIL
                //----------------
                if (CheckMessage(objIncomingEmail))
                {
                    //----------------
                    #region MARK AS QUEUED
                    //----------------
                    if (!blnManualConversion)
                    {
                        // The "Queued..." marker is cleared again once the mail has been filed or
                        // a ticket created; if an exception or early return comes first, the
                        // marker stays on the item.
                        LORDEVOCommonCodes.cCommonVariables.SafeSaveOutlookItem(ref objIncomingEmail);
                        objIncomingEmail.BillingInformation = "Queued...";
                        LORDEVOCommonCodes.cCommonVariables.SafeSaveOutlookItem(ref objIncomingEmail);
                    }
                    //----------------
                    #endregion
                    //----------------
                    //----------------
                    #region CHECK TICKET ID
                    //----------------
                    string strSubject = "";
                    // The same ticket object is loaded here, possibly again after the dialog or
                    // before AddMailTicket, and is finally passed to the reply notification.
                    LORDEVOCommonCodes.cTicket oCheckTicket = new LORDEVOCommonCodes.cTicket();
                    OriginalVariableIsReopened = false;

                    strSubject = objIncomingEmail.Subject;
                    // An empty result sends the mail to the dialog or straight to new-ticket
                    // creation.
                    strTicketID = LORDEVOCommonCodes.cOutput.TicketIDOfMessage(strSubject);
                    if (!String.IsNullOrEmpty(strTicketID))
                    {
                        // The conversion only validates the ID. For example, "12a" throws a
                        // FormatException and "99999999999" throws an OverflowException; both are
                        // caught, the braces in the subject are turned into spaces, the item is
                        // saved and the ID is dropped, so a new ticket is created.
                        try
                        {
                            int iTicketID = Convert.ToInt32(strTicketID);
                        }
                        catch
                        {
                            objIncomingEmail.Subject = objIncomingEmail.Subject.Replace("{", " ");
                            objIncomingEmail.Subject = objIncomingEmail.Subject.Replace("}", " ");
                            objIncomingEmail.Save();
                            strTicketID = "";
                        }
                    }

                    // For example, ID "57" found and closed is reopened with the flag set; found
                    // and open it is used as is; not found, "57" is kept in
                    // strVariableEmailSubject and the ID is cleared.
                    if (!String.IsNullOrEmpty(strTicketID))
                    {
                        //*******
                        #region TICKET ID OK
                        //*******
                        /* 
                         * Load The Ticket then
                         * Check If Ticket Now Closed
                         * 
                         * */
                        //----------------

                        if (oCheckTicket.LoadByID(strTicketID))
                        {
                            //--------
                            #region TICKET FOUND
                            //--------
                            if (oCheckTicket.Closed)
                            {
                                //--------
                                #region TICKET CLOSED AND NEW EMAIL (REOPEN THIS)
                                //--------
                                oCheckTicket.ReOpen();
                                OriginalVariableIsReopened = true;
                                //--------
                                #endregion
                                //--------
                            }
                            //--------
                            #endregion
                            //--------
                        }
                        else
                        {
                            //--------
                            #region TICKET NOT FOUND - CREATE A NEW TICKET FROM THIS
                            //--------
                            //---------------
                            strVariableEmailSubject = strTicketID;
                            // Clearing the ID routes the mail to the new-ticket branch below,
                            // which receives the unmatched ID.
                            strTicketID = "";
                            //---------------
                            #endregion
                            //------------------
                        }
                        //*******
                        #endregion
                        //*******


                    }

                    //----------------
                    #endregion
                    //----------------

                    //----------------
                    #region TICKET ID NOT OK
                    //----------------
                    else
                    {
                        //*******
                        #region TICKET ID EMPTY - ASK USER
                        //*******
                        if (objSafeEmail != null)
                        {
                            // The dialog appears only when objSafeEmail is given; with a null
                            // objSafeEmail and no ID, a new ticket is created without asking.
                            frmEmailAttach frmEmailAttachObj = new frmEmailAttach();
                            string strRequestSender = oRedemption.GetSenderEmail(objSafeEmail);
                            // An empty sender address ends processing here; iResCode is not set
                            // and any "Queued..." marker stays.
                            if (String.IsNullOrEmpty(strRequestSender))
                                return oResult;
                            //***
                            frmEmailAttachObj.CallerEmail = strRequestSender;
                            // ShowDialog is modal, so frmEmailAttachObj.result is read only after
                            // the user closes the form.
                            frmEmailAttachObj.ShowDialog();



                            // Any result not listed here leaves strTicketID empty, which leads to
                            // new-ticket creation.
                            switch (frmEmailAttachObj.result)
                            {
                                case frmEmailAttach.EmailPFAttachStatus.easProcessCancel:
                                    try
                                    {
                                        // Clears the queued marker before ApplicationEnd is
                                        // called; a failing clear or save is ignored.
                                        objIncomingEmail.BillingInformation = "";
                                        objIncomingEmail.Save();
                                    }
                                    catch
                                    {

                                    }
                                    LORDEVOCommonCodes.cCommonVariables.ApplicationEnd();
                                    break;
                                case frmEmailAttach.EmailPFAttachStatus.easCreateNewTicket:
                                    strTicketID = "";
                                    break;
                                case frmEmailAttach.EmailPFAttachStatus.easAddToTicket:
                                    // An empty TicketID from the dialog also leads to a new
                                    // ticket.
                                    strTicketID = frmEmailAttachObj.TicketID;
                                    if (!String.IsNullOrEmpty(strTicketID))
                                    {
                                        //---------
                                        if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody",
                                            LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) != 0 ||
                                            LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders",
                                            LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) != 0)
                                        {
                                            // The ticket is loaded here only when history storage
                                            // or subfolders are enabled; otherwise it is loaded
                                            // before AddMailTicket further down.
                                            oCheckTicket.LoadByID(strTicketID);
                                        }
                                        //---------
                                    }
                                    break;
                            }
                        }
                        //*******
                        #endregion
                        //*******
                    }

                    //----------------
                    #endregion
                    //----------------

                    //----------------
                    #region TICKET ID OK OR CREATED A TICKED FOR CLIENT CODE
                    //----------------

                    if (!String.IsNullOrEmpty(strTicketID))
                    {
                        // Gates the reply notification; no path in this method sets it to false.
                        bool blnMailMoved = true;

                        // History mode records the mail as an incoming stored mail, then rebuilds
                        // the ticket item's HTML body from the whole stored history.
                        if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) != 0)
                        {
                            LORDEVOCommonCodes.cStoredMails oStoredMail = new LORDEVOCommonCodes.cStoredMails();
                            oStoredMail.AddReplyMail(objIncomingEmail, strTicketID, LORDEVOCommonCodes.cCommonVariables.StoredMailType.incomingMail, false, false);

                            Outlook._PostItem oCurrentTicketItem = null;

                            try
                            {
                                // Finds the ticket post in the root ticket folder by its "Ticket
                                // ID" property; a failing filter is swallowed, the item stays null
                                // and the body update is skipped.
                                oCurrentTicketItem = LORDEVOCommonCodes.cCommonVariables.oufRoot.Items.Find("[Ticket ID] ='" + strTicketID + "'");
                            }
                            catch { }

                            if (oCurrentTicketItem != null)
                            {
                                // The body is rewritten only when CreateOriginalMessageIfNeeded
                                // returns true and the built history is not empty; otherwise the
                                // existing body stays.
                                if (oStoredMail.CreateOriginalMessageIfNeeded(oCurrentTicketItem, strTicketID))
                                {
                                    string strCurrentMailHistory = oStoredMail.BuildTicketMailHistory(strTicketID);
                                    if (!String.IsNullOrEmpty(strCurrentMailHistory))
                                    {
                                        oCurrentTicketItem.HTMLBody = strCurrentMailHistory;
                                        oCurrentTicketItem.Save();
                                    }
                                }

                                //----
                                if (LORDEVOCommonCodes.cCommonVariables.MakeTicketUnRead == true)
                                {
                                    // MakeTicketUnRead is shared and works once: it is reset
                                    // before use, so only this ticket is marked unread until other
                                    // code sets the flag again.
                                    LORDEVOCommonCodes.cCommonVariables.MakeTicketUnRead = false;
                                    oCurrentTicketItem.UnRead = true;
                                    try
                                    {
                                        oCurrentTicketItem.Save();
                                    }
                                    catch
                                    {
                                    }
                                }

                                //----
                                Marshal.ReleaseComObject(oCurrentTicketItem);
                            }
                        }

                        // In subfolder mode the mail goes into the ticket's "Received" subfolder,
                        // and no AddMailTicket or MoveMailAfterTicket call is made.
                        if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders",
                                                                                  LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) != 0)
                        {
                            //-------------------------
                            Outlook.MAPIFolder objTicketFolder = LORDEVOCommonCodes.cOutput.GetTicketSubFolder(strTicketID, "Received");
                            if (objTicketFolder != null)
                            {
                                // Move returns the item in its new folder; reassigning it makes
                                // the property write and save below act on the moved item.
                                objIncomingEmail = objIncomingEmail.Move(objTicketFolder);
                                blnMailMoved = true;
                                //----
                                if (blnManualConversion)
                                {
                                    // In manual conversion the mail is usually open, and its
                                    // inspector is closed after the move.
                                    oOutlookCode.CloseActiveInspector();
                                }
                            }

                            if (objTicketFolder != null)
                            {
                                // The folder COM reference is released straight away so Outlook
                                // does not keep it alive.
                                Marshal.ReleaseComObject(objTicketFolder);
                                objTicketFolder = null;
                            }
                            //-------------------------
                        }
                        else
                        {
                            // Without subfolders and without history storage, the mail is attached
                            // to the ticket through AddMailTicket, but only if the ticket loads.
                            if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody",
                                LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) == 0)
                            {
                                if (oCheckTicket.LoadByID(strTicketID) == true)
                                {
                                    AddMailTicket(objIncomingEmail, strTicketID, LORDEVOCommonCodes.cCommonVariables.StoredMailType.incomingMail, false);
                                }
                            }

                            //---------
                            if (!blnManualConversion)
                            {
                                // Automatic runs move the mail on from its current parent folder;
                                // manual runs leave it in place.
                                objIncomingEmail = MoveMailAfterTicket(objIncomingEmail, objIncomingEmail.Parent);
                            }
                        }


                        //----------------------                                    
                        try
                        {
                            // Tags the final item with the ticket ID and clears the queued marker;
                            // errors are ignored, so a failure leaves the marker set.
                            oOutlookCode.setOutlookItemUserPrperty(objIncomingEmail, "Ticket ID", strTicketID, Outlook.OlUserPropertyType.olText);
                            //---- 
                            objIncomingEmail.BillingInformation = "";
                            objIncomingEmail.Save();
                        }
                        catch
                        {
                        }

                        if (blnMailMoved)
                        {
                            // Report items get no reply notification; other item types notify
                            // using the ticket loaded in oCheckTicket.
                            if ((!(objIncomingEmail is Outlook._ReportItem)))
                            {
                                LORDEVOCommonCodes.cOutput.NewReplyEmailReceivedNotification(oCheckTicket);
                            }
                        }
                        //---------
                        if (blnManualConversion)
                        {
                            if (OriginalVariableIsReopened == false)
                            {
                                // Language strings hold "<BR>" as line breaks, which become
                                // Environment.NewLine for display.
                                openMSG = LORDEVOCommonCodes.cCommonVariables.objLang.LNGEMAILMOVEDTORECIEVEDSF.Replace("<BR>", Environment.NewLine);
                            }
                            else
                            {
                                openMSG = LORDEVOCommonCodes.cCommonVariables.objLang.LNGEREOPENMAILMOVEDTORECIEVEDSF.Replace("<BR>", Environment.NewLine);
                            }
                        }
                    }
                    else
                    {
                        //*******
                        #region CREATE NEW TICKET
                        //*******
                        //----------------------
                        strTicketID = CreateSingleTicket(objIncomingEmail, strVariableEmailSubject);
                        // An empty ID means CreateSingleTicket made no ticket; nothing further is
                        // done, and the result returns an empty ID with iResCode -1.
                        if (!String.IsNullOrEmpty(strTicketID))
                        {
                            //--------
                            #region TICKET CREATED SUCCESSFULLY
                            //--------
                            //---------
                            if (blnManualConversion)
                            {
                                openMSG = LORDEVOCommonCodes.cCommonVariables.objLang.LNGTICKETCREATEDOPENNOW.Replace("<BR>", Environment.NewLine);
                            }
                            //--------
                            //---------
                            try
                            {
                                // The ticket now exists, so the queued marker is cleared; a failed
                                // save is ignored.
                                objIncomingEmail.BillingInformation = "";
                                objIncomingEmail.Save();
                            }
                            catch
                            {
                            }
                            //-------------
                            if (LORDEVOCommonCodes.cCommonVariables.objCommonSettings.OtherSettings.GetValue("EmailSubFolders",
                                      LORDEVOCommonCodes.cCommonVariables.PropertyDataType.pdtText) != 0 && (objIncomingEmail is Outlook._MailItem))
                            {
                                // Only mail items are filed into the new ticket's "Received"
                                // subfolder; other item types skip this step.
                                Outlook.MAPIFolder objTicketFolder = LORDEVOCommonCodes.cOutput.GetTicketSubFolder(strTicketID, "Received");
                                if (objTicketFolder != null)
                                {
                                    if (objIncomingEmail != null)
                                    {
                                        if (!blnManualConversion)
                                        {
                                            // The original folder is kept first, because the move
                                            // changes Parent and MoveMailAfterTicket needs the
                                            // folder the mail came from.
                                            objIncomingFolder = objIncomingEmail.Parent;
                                            dynamic objMovedEmail = objIncomingEmail.Move(objTicketFolder);
                                            // The original now sits in the ticket folder, and a
                                            // copy of it becomes objIncomingEmail for the move
                                            // step below.
                                            objIncomingEmail = objMovedEmail.Copy();
                                        }
                                        else
                                        {
                                            //Check if this is an opened email

                                            dynamic openInspector = null;
                                            try
                                            {
                                                // In manual conversion a copy goes into the ticket
                                                // folder and the original stays where it was for the
                                                // client move to "Converted".
                                                openInspector = objIncomingEmail.Copy();
                                            }
                                            catch { }

                                            //
                                            if (openInspector != null)
                                            {
                                                try
                                                {
                                                    // The moved copy is not used further, and its COM
                                                    // reference is released at once.
                                                    openInspector.Move(objTicketFolder);
                                                    //Dispose or MS sent me a VSTO Dialog Message

                                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(openInspector);
                                                    openInspector = null;
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }

                                if (objTicketFolder != null)
                                {
                                    Marshal.ReleaseComObject(objTicketFolder);
                                    objTicketFolder = null;
                                }
                            }

                            // In automatic runs the source folder falls back to the item's current
                            // parent when the subfolder step did not record one.
                            if (!blnManualConversion)
                            {
                                if (objIncomingFolder == null)
                                {
                                    objIncomingFolder = objIncomingEmail.Parent;
                                }

                                if (objIncomingFolder != null)
                                {
                                    objIncomingEmail = MoveMailAfterTicket(objIncomingEmail, objIncomingFolder);
                                }
                            }
                            else
                            {
                                // A mail converted by hand is the client's to move, into "Converted" of its folder.
                                LORDEVOCommonCodes.cCommonVariables.LORDEVOClientMoveemailtoConverted(objIncomingEmail.EntryID, objIncomingEmail.Parent);
                            }

                            //*******
                            #endregion
                            //*******
                        }
                        //*******
                        #endregion
                        //*******
                    }

                    //----------------
                    #endregion
                    //----------------


                }
                //----------------
                #endregion
                //----------------

                //-------
                #region Clear Messages
                //-------
                oResult.openMSG = openMSG;
                // The ticket ID is reported here; it is empty when CheckMessage rejects the mail
                // or no ticket was created.
                oResult.strTicketID = strTicketID;
                // -1 is set on every path that reaches this point, even when no ticket was linked
                // or created; an exception skips it, and the ticket ID stays empty.
                oResult.iResCode = -1;

                if (objIncomingFolder != null)
                {
                    // Releases the folder kept by the automatic new-ticket path; all other paths
                    // leave it null.
                    Marshal.ReleaseComObject(objIncomingFolder);
                }
                //---------
                #endregion
                //----------
            }

            //*******
            #endregion
            //*******
            //***************
            #region ERRORS
            //***************
            catch (Exception ex)
            //***************
            {
                //*******
                #region CAPTURE ERROR
                //*******
                bs365.cErrorHandling errHandle = new bs365.cErrorHandling(new StackTrace(1, true), ex, false);
                //*******
                #endregion
                //*******
            }
            //***************
            #endregion
            //***************

            return oResult;
            //***************
        }
        //***************


        //---------

        //***************
        #endregion
        //***************
    }
    //*******************
}
//*******************
