/*
 * Holds the queue of send requests put off while a ticket is saved, and hooks the drop-downs and
 * buttons of the HTML ticket form to their handlers once the page has loaded. Addevents takes the
 * MSHTML document from webProperties and looks up each control by its element id. It keeps each
 * element it finds in a field and attaches one handler to it, a change handler for selects and a
 * click handler for the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using mshtml;
using bs365;
using LORDEVOCommonCodes;
using AddinExpress.OL;

namespace SelteRex
{
    public partial class frmFHDHTML : ADXOlForm
    {
        #region "Output queue"

        /// <summary>
        /// Requests (mail to caller or responsible, print, forward, FAQ reply) asked for while the
        /// ticket had unsaved changes. The ticket is saved first; RefreshCustomForm sends them once
        /// the saved ticket comes back.
        /// </summary>
        private Queue<cCommonVariables.LORDEVOSynchSendMessage> OutputQueue = new Queue<cCommonVariables.LORDEVOSynchSendMessage>();

        #endregion

        #region "Page events"

        /// <summary>
        /// Attaches the page's drop-down and button handlers to the elements of the loaded ticket
        /// form; called after each load of the page. An element the form does not hold is skipped.
        /// </summary>
        private void Addevents()
        {
            if (!cCommonFunctions.LogAndCheck("Addevents", "FolderHelpDeskClientTool.frmFHDHTML", "", "")) return;
            try
            {
                // The as cast gives null when the browser holds no MSHTML document, and then no
                // handler is attached at all.
                HTMLDocument objDoc = webProperties.Document.DomDocument as HTMLDocument;
                if (objDoc == null)
                {
                    return;
                }

                // The ids must match the page's element ids exactly, spaces included. An element
                // that is missing, or is not a select, makes the cast null and is skipped, so the
                // form can lack any of these controls.
                objDDCallerName = objDoc.getElementById("Caller Name") as HTMLSelectElementEvents_Event;
                // Kept in a field, the element stays referenced, with the handler attached to it,
                // until the next load of the page replaces it.
                if (objDDCallerName != null) objDDCallerName.onchange += new HTMLSelectElementEvents_onchangeEventHandler(objDDCallerName_onchange);

                objDDCallerCategory = objDoc.getElementById("Caller category") as HTMLSelectElementEvents_Event;
                if (objDDCallerCategory != null) objDDCallerCategory.onchange += new HTMLSelectElementEvents_onchangeEventHandler(objDDCallerCategory_onchange);

                objDDCustomStatus = objDoc.getElementById("Ticket Status") as HTMLSelectElementEvents_Event;
                if (objDDCustomStatus != null) objDDCustomStatus.onchange += new HTMLSelectElementEvents_onchangeEventHandler(objDDCustomStatus_onchange);

                objDDProblemType = objDoc.getElementById("Problem Type") as HTMLSelectElementEvents_Event;
                if (objDDProblemType != null) objDDProblemType.onchange += new HTMLSelectElementEvents_onchangeEventHandler(objDDProblemType_onchange);

                objDDResponsible = objDoc.getElementById("Responsible") as HTMLSelectElementEvents_Event;
                if (objDDResponsible != null) objDDResponsible.onchange += new HTMLSelectElementEvents_onchangeEventHandler(objDDResponsible_onchange);

                // The calendar, e-mail, phone and pick-caller controls are hooked through the
                // onclick of the button event interface; one that does not expose that interface
                // is skipped like a missing element.
                objimgCalender = objDoc.getElementById("imgCal") as HTMLButtonElementEvents_Event;
                if (objimgCalender != null) objimgCalender.onclick += new HTMLButtonElementEvents_onclickEventHandler(objimgCalender_onclick);

                objImgEmailCaller = objDoc.getElementById("emailcaller") as HTMLButtonElementEvents_Event;
                if (objImgEmailCaller != null) objImgEmailCaller.onclick += new HTMLButtonElementEvents_onclickEventHandler(objImgEmailCaller_onclick);

                objImgEmailResponsible = objDoc.getElementById("emailresponsible") as HTMLButtonElementEvents_Event;
                if (objImgEmailResponsible != null) objImgEmailResponsible.onclick += new HTMLButtonElementEvents_onclickEventHandler(objImgEmailResponsible_onclick);

                objCallerPhoneEvent = objDoc.getElementById("imgCallerPhone1") as HTMLButtonElementEvents_Event;
                if (objCallerPhoneEvent != null) objCallerPhoneEvent.onclick += new HTMLButtonElementEvents_onclickEventHandler(objCallerPhoneEvent_onclick);

                objCmdPickCaller = objDoc.getElementById("cmdPickCaller") as HTMLButtonElementEvents_Event;
                if (objCmdPickCaller != null) objCmdPickCaller.onclick += new HTMLButtonElementEvents_onclickEventHandler(objCmdPickCaller_onclick);
            }
            catch (Exception ex)
            {
                // An exception part-way through leaves the handlers attached so far in place and
                // the later ones unattached.
                cErrorHandling objError = new cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        #endregion
    }
}
