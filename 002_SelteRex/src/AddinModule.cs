/*
 * Adds help desk commands to Outlook and links Outlook with a separate sync program through shared
 * state and small files. At startup, AddinModule_AddinStartupComplete fills the static settings in
 * bs365.cCommonFunctions and cCommonVariables, loads the help desk root folder, and arms
 * timStartup. The first tick of timStartup runs RefereshSettingsonFolderSwitch, which decides
 * whether the current folder is a help desk folder, loads its settings, binds the delete monitor
 * and lets setButtonVisibleState pick between ribbon controls (Outlook 2010 and later) and command
 * bars (Outlook 2007). Most commands only send a message through RunSynchByMessage. The sync side
 * answers by dropping .txt files into appFolder, which timCallBack polls every 800 ms. Flags such
 * as IsLORDEVOOutlookFolder, IgnoreDeleteEvent and NoDeleteMessage carry state between event
 * handlers, so the order in which those handlers set and clear them matters.
 */
#region Using directives
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Outlook;
using AddinExpress.MSO;
using AddinExpress.OL;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using LORDEVOCommonCodes;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.CSharp;
using Microsoft.CSharp.RuntimeBinder;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

#endregion

namespace SelteRex
{
    /// <summary>
    /// COM registration uses this ProgId and Guid to identify the add-in to Outlook. Changing
    /// either makes the add-in register as a different component.
    /// </summary>
    [ProgId("FolderHelpDeskClientTool.AddinModule")]
    [Guid("2A8B32E0-B387-406C-895D-0702DCFF918C")]
    public class AddinModule : ADXAddinModule
    {
        /// <summary>
        /// Passed as the first argument of HtmlFormCallBack. The values are explicit and no member
        /// has the value 2.
        /// </summary>
        public enum ChangeType
        {
            TaskAddEditDeleteChanges = 0,
            LoaderShow = 1,
            RefreshHtmlPage = 3,
            ExpireLicense = 4,
            LicenseActivate = 5,
            SetDropdownFilter = 6,
        }

        /// <summary>
        /// The one Kanban HTML view window. showHTMLView creates it, and hideHTMLView closes it and
        /// sets it to null. Every user checks IsDisposed first, because the user can close the
        /// window directly, which leaves a disposed object in this field.
        /// </summary>
        Forms.frmHTMLViews objHTMLView;
        public bool SyncInProgress = false;
        //Address of interface method
        public delegate void HtmlFormCallBack(ChangeType objChangeTye, String Command);
        public HtmlFormCallBack CallHTMLFormFunction { get; set; }

        /// <summary>
        /// Splash window shown on the first full load of a help desk folder whose settings were
        /// found. Each later folder refresh closes it and sets it to null, so at most one exists.
        /// </summary>
        bs365.frmCommonSplash objSettingsLoader;
        /// <summary>
        /// Result of the last folder check in RefereshSettingsonFolderSwitch, which overwrites it
        /// on every refresh. OpenTicket also sets it to true after a ticket opens. It controls
        /// button visibility, the save prompt before a folder switch, ReloadLoadSettings and the
        /// pane filter.
        /// </summary>
        bool IsLORDEVOOutlookFolder = false;
        /// <summary>
        /// Filled through the out parameter of IsLORDEVOOutlookFolder during each refresh and
        /// passed on to setButtonVisibleState.
        /// </summary>
        public String LORDEVONetworkPAth = "";
        /// <summary>
        /// Folder polled for callback files. AddinModule_AddinStartupComplete sets it, and the
        /// callback timer is enabled only after that, in timStartup_Tick.
        /// </summary>
        string appFolder;
        /// <summary>
        /// True when the PathToOnlineHelpDesk setting of the current help desk folder is non-empty.
        /// setButtonVisibleState reads it to show or hide the online tickets commands.
        /// </summary>
        bool blnEnableOnlineTicket = false;
        /// <summary>
        /// Set once the first full setup in timStartup_Tick has run. Until then
        /// adxOutlookEvents_ExplorerActivate does nothing.
        /// </summary>
        bool FirstExplorer = false;
        /// <summary>
        /// Delete monitor for the current help desk folder. A full refresh detaches and replaces
        /// it, and shutdown detaches it. It is null while the current folder is not a help desk
        /// folder.
        /// </summary>
        bs365.cDeleteMonitor objLORDEVODelete;
        /// <summary>
        /// When true, the next ticket delete seen by the delete monitor skips the confirmation,
        /// updates the Kanban board and resets this flag to false. It is set outside this class.
        /// </summary>
        public bool NoDeleteMessage = false;
        /// <summary>
        /// One-shot flag. DeleteTicketButton sets it just before it calls Delete itself.
        /// LORDEVOTicketDelete_Delete then clears it and returns, so the user is not asked a second
        /// time about a delete already confirmed.
        /// </summary>
        public bool IgnoreDeleteEvent = false;
        /// <summary>
        /// Set from the contents of the AvoidChangeEvent and StopAvoidingChangeEvent callback files
        /// by SetIgnoreChangeEventVariable.
        /// </summary>
        public bool IgnoreChangeEvent = false;
        bool FolderWebViewOn = false;
        bool IsKanbanOLFolderPresent = false;
        bool IsConnectedtoDB = false;
        bool CallBackFromExampleData = false;
        public bool IsInKanbanFolder = false;
        public bool isHTMLPageLoaded = false;
        /// <summary>
        /// Selects which branch of timStartup_Tick runs. It is false for the one-time startup setup
        /// and becomes true on the first explorer activation after that setup.
        /// </summary>
        bool AfterStartup = false;
        /// <summary>
        /// Read by adxOutlookEvents_InspectorActivate. While it is false, an inspector that opens
        /// while a help desk folder is current hides its Open Ticket buttons.
        /// </summary>
        bool IgnoreInsEventAttach = false;

        /// <summary>
        /// Copied into bs365.cCommonFunctions.ApplicationName at startup.
        /// </summary>
        private const string ApplicationName = "Folder HelpDesk Client Tools";
        /// <summary>
        /// Message class passed to Items.Add in NewTicket, so new tickets are post items. The
        /// delete handlers, the pane filter and the deletion code all test for PostItem.
        /// </summary>
        private const string HDTICKETCLASS = "IPM.Post";

        /// <summary>
        /// Source of the explorer and inspector events wired in InitializeComponent: folder switch,
        /// before folder switch, selection change, explorer activate and inspector activate.
        /// </summary>
        private AddinExpress.MSO.ADXOutlookAppEvents adxOutlookEvents;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTab_PFHD12Mail;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
        private AddinExpress.MSO.ADXRibbonButton btnConvertEmail;
        private AddinExpress.MSO.ADXRibbonButton btnOpenTicket;
        private AddinExpress.MSO.ADXRibbonButton btnShortCut;
        private AddinExpress.MSO.ADXRibbonButton btnNewTicket;
        private AddinExpress.MSO.ADXRibbonButton btnSettings;
        private AddinExpress.MSO.ADXRibbonButton btnStatistics;
        private AddinExpress.MSO.ADXRibbonButton btnSearch;
        /// <summary>
        /// Drop-down of custom views on the mail ribbon. FillViews rebuilds it, and
        /// cmbViews_OnAction applies the chosen view by caption.
        /// </summary>
        private AddinExpress.MSO.ADXRibbonDropDown cmbViews;
        private AddinExpress.MSO.ADXRibbonMenu menuAdvanced;
        private AddinExpress.MSO.ADXRibbonButton btnGotoPFHD;
        private AddinExpress.MSO.ADXRibbonButton btnSearchClosedTickets;
        private AddinExpress.MSO.ADXRibbonButton btnDeleteTicket;
        private AddinExpress.MSO.ADXRibbonButton btnCopyTicket;
        private AddinExpress.MSO.ADXRibbonButton btnPrintMutipleTickets;
        private AddinExpress.MSO.ADXRibbonButton btnMassEmail;
        private AddinExpress.MSO.ADXRibbonButton btnOnlineTickets;
        private AddinExpress.MSO.ADXRibbonTab PFHD12MailRead;
        private AddinExpress.MSO.ADXRibbonGroup PFHD12GroupMailRead;
        private AddinExpress.MSO.ADXRibbonButton btninsMailConvertEmail;
        private AddinExpress.MSO.ADXRibbonButton btninsMailOpenTicket;
        private AddinExpress.MSO.ADXRibbonTab PFHD12AppointmentOpen;
        private AddinExpress.MSO.ADXRibbonGroup PFHD12GroupAppointment;
        private AddinExpress.MSO.ADXRibbonButton btnInspAppointmentConvertEmail;
        private AddinExpress.MSO.ADXRibbonButton btnInspAppointmentOpenTicket;
        /// <summary>
        /// Folder picker reused by BrowseFHNWFolder for choosing the help desk network folder.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog PFHDNetworkBrowse;
        /// <summary>
        /// Polls appFolder for callback files. It is enabled only after the first full setup in
        /// timStartup_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timCallBack;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton1;
        private System.Windows.Forms.ImageList icons32;
        private System.Windows.Forms.ImageList icons16;
        /// <summary>
        /// Command bar for Outlook 2007 carrying the convert, open, shortcut and goto buttons.
        /// Later Outlook versions use the ribbon controls instead.
        /// </summary>
        private AddinExpress.MSO.ADXOlExplorerCommandBar LORDEVOStandardCommands;
        private AddinExpress.MSO.ADXCommandBarButton CmdConvertEmail;
        private AddinExpress.MSO.ADXCommandBarButton CmdOpenTicket;
        private AddinExpress.MSO.ADXCommandBarButton CmdShortCutPFHD;
        private AddinExpress.MSO.ADXCommandBarButton CmdgotoPFHD;
        /// <summary>
        /// Command bar for Outlook 2007 with the help desk management commands. It is shown by
        /// setting FolderName to "*" and Visible to true, and hidden by setting FolderName back to
        /// its designer value and Visible to false.
        /// </summary>
        private AddinExpress.MSO.ADXOlExplorerCommandBar cmdLORDEVOMail;
        private AddinExpress.MSO.ADXCommandBarButton cmdNewTicket;
        private AddinExpress.MSO.ADXCommandBarButton cmdSettings;
        private AddinExpress.MSO.ADXCommandBarButton cmdStatistics;
        private AddinExpress.MSO.ADXCommandBarButton cmdSearchTicket;
        private AddinExpress.MSO.ADXCommandBarButton cmdDeleteTicket;
        private AddinExpress.MSO.ADXCommandBarButton cmdCopy;
        private AddinExpress.MSO.ADXCommandBarButton cmdPrintMultipyTickets;
        private AddinExpress.MSO.ADXCommandBarButton cmdRetrieveOnlineTickets;
        private AddinExpress.MSO.ADXCommandBarButton cmdMassEmail;
        private AddinExpress.MSO.ADXCommandBarButton cmdSearchClosed;
        /// <summary>
        /// Outlook 2007 popup that FillViews fills with one button per custom view. Its caption can
        /// carry the current view name.
        /// </summary>
        private AddinExpress.MSO.ADXCommandBarPopup cmdViewPopup;
        /// <summary>
        /// Manages the inspector pane frmCustomProperties. LORDEVOPane_ADXBeforeFormInstanceCreate
        /// decides for each inspector whether the pane is created.
        /// </summary>
        private AddinExpress.OL.ADXOlFormsManager LORDEVOPane;
        /// <summary>
        /// Pane of type SelteRex.frmFHDHTML shown in post-item inspectors. Several methods look it
        /// up per inspector with GetForm to refresh, save or update open tickets.
        /// </summary>
        public AddinExpress.OL.ADXOlFormsCollectionItem frmCustomProperties;
        /// <summary>
        /// One-shot timer: first 2 s after startup for the full setup, later 100 ms after each
        /// explorer activation for a light refresh.
        /// </summary>
        private System.Windows.Forms.Timer timStartup;
        private AddinExpress.MSO.ADXRibbonButton btnMaintenance;
        private AddinExpress.MSO.ADXCommandBarButton cmdMaintenence;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonButton3;
        private AddinExpress.MSO.ADXRibbonTab LORDEVO12TaskOpen;
        private AddinExpress.MSO.ADXRibbonGroup LORDEVO12GroupTask;
        private AddinExpress.MSO.ADXRibbonButton btnInspTaskConvertEmail;
        private AddinExpress.MSO.ADXRibbonButton btnInspTaskOpenTicket;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabLORDEVOCalendar;
        private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupLORDEVOCalendar;
        private AddinExpress.MSO.ADXRibbonButton btnConvertEmailCalendar;
        private AddinExpress.MSO.ADXRibbonButton btnShortcutCalendar;
        private AddinExpress.MSO.ADXRibbonButton btnOpenTicketCalendar;
        private AddinExpress.MSO.ADXRibbonButton btnGoToLORDEVOCalendar;
        private AddinExpress.MSO.ADXRibbonTab adxRibbonTabLORDEVOTask;
        private AddinExpress.MSO.ADXRibbonGroup adxRbnGrpLORDEVOTask;
        private AddinExpress.MSO.ADXRibbonButton btnConvertTask;
        private AddinExpress.MSO.ADXRibbonButton btnShartcutTask;
        private AddinExpress.MSO.ADXRibbonButton btnOpenTask;
        private AddinExpress.MSO.ADXRibbonButton btnGoToTask;
        /// <summary>
        /// Helper created at startup and used there to fill bs365.cCommonFunctions.Is64Bit.
        /// </summary>
        public bs365.cAddinCommonCode objAddinMethods;
        private AddinExpress.MSO.ADXRibbonButton btnHTMLViews;
        private AddinExpress.MSO.ADXCommandBarButton cmdHTMLViews;
        private System.ComponentModel.IContainer components;

        #region "Constructor and Outlook Properties"

        /// <summary>
        /// Visual styles are enabled before InitializeComponent, so the WinForms windows and
        /// dialogs this add-in creates use themed controls.
        /// </summary>
        public AddinModule()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds every component inside this.components, so they are disposed together, then wires
        /// the handlers. Most explorer ribbon controls start hidden and setButtonVisibleState
        /// decides at run time which appear. Inspector ribbon buttons start visible, except the
        /// appointment Open Ticket button. Image numbers are indexes into the image lists, so
        /// adding or reordering SetKeyName entries shifts icons. For example, btnShortCut.Image = 4
        /// selects "ShortCut.ico" from icons32. Several handlers are shared: btninsMailConvertEmail
        /// and btnInspAppointmentConvertEmail both call btnConvertEmail_OnClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
            this.icons16 = new System.Windows.Forms.ImageList(this.components);
            this.adxOutlookEvents = new AddinExpress.MSO.ADXOutlookAppEvents(this.components);
            this.adxRibbonTab_PFHD12Mail = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnConvertEmail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.icons32 = new System.Windows.Forms.ImageList(this.components);
            this.btnOpenTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnShortCut = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnNewTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnSettings = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnStatistics = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnSearch = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.cmbViews = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
            this.menuAdvanced = new AddinExpress.MSO.ADXRibbonMenu(this.components);
            this.btnSearchClosedTickets = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnDeleteTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnCopyTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnPrintMutipleTickets = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnMassEmail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnOnlineTickets = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnMaintenance = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnHTMLViews = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnGotoPFHD = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.PFHD12MailRead = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.PFHD12GroupMailRead = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btninsMailConvertEmail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btninsMailOpenTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.PFHD12AppointmentOpen = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.PFHD12GroupAppointment = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnInspAppointmentConvertEmail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnInspAppointmentOpenTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.PFHDNetworkBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.timCallBack = new System.Windows.Forms.Timer(this.components);
            this.adxRibbonButton1 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.LORDEVOStandardCommands = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.CmdConvertEmail = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.CmdOpenTicket = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.CmdShortCutPFHD = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.CmdgotoPFHD = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdLORDEVOMail = new AddinExpress.MSO.ADXOlExplorerCommandBar(this.components);
            this.cmdNewTicket = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdSettings = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdStatistics = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdSearchTicket = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdDeleteTicket = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdCopy = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdPrintMultipyTickets = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdRetrieveOnlineTickets = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdMassEmail = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdSearchClosed = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdMaintenence = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.cmdViewPopup = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
            this.cmdHTMLViews = new AddinExpress.MSO.ADXCommandBarButton(this.components);
            this.LORDEVOPane = new AddinExpress.OL.ADXOlFormsManager(this.components);
            this.frmCustomProperties = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
            this.timStartup = new System.Windows.Forms.Timer(this.components);
            this.adxRibbonButton3 = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.LORDEVO12TaskOpen = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.LORDEVO12GroupTask = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnInspTaskConvertEmail = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnInspTaskOpenTicket = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabLORDEVOCalendar = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRibbonGroupLORDEVOCalendar = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnConvertEmailCalendar = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnOpenTicketCalendar = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnShortcutCalendar = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnGoToLORDEVOCalendar = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.adxRibbonTabLORDEVOTask = new AddinExpress.MSO.ADXRibbonTab(this.components);
            this.adxRbnGrpLORDEVOTask = new AddinExpress.MSO.ADXRibbonGroup(this.components);
            this.btnConvertTask = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnOpenTask = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnShartcutTask = new AddinExpress.MSO.ADXRibbonButton(this.components);
            this.btnGoToTask = new AddinExpress.MSO.ADXRibbonButton(this.components);
            // 
            // icons16
            // 
            this.icons16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons16.ImageStream")));
            this.icons16.TransparentColor = System.Drawing.Color.Transparent;
            this.icons16.Images.SetKeyName(0, "PFHD_Outlook07.bmp");
            this.icons16.Images.SetKeyName(1, "MeintanenceNew.png");
            this.icons16.Images.SetKeyName(2, "Configure1.bmp");
            this.icons16.Images.SetKeyName(3, "mnt.bmp");
            this.icons16.Images.SetKeyName(4, "LORDEVO16X16BMP.bmp");
            this.icons16.Images.SetKeyName(5, "NewTicketBMP.bmp");
            this.icons16.Images.SetKeyName(6, "StatisticsBMP.bmp");
            this.icons16.Images.SetKeyName(7, "HTML_View.bmp");
            this.icons16.Images.SetKeyName(8, "HTML_View.ico");
            // 
            // adxOutlookEvents
            // 
            this.adxOutlookEvents.InspectorActivate += new AddinExpress.MSO.ADXOlInspector_EventHandler(this.adxOutlookEvents_InspectorActivate);
            this.adxOutlookEvents.ExplorerActivate += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerActivate);
            this.adxOutlookEvents.ExplorerFolderSwitch += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerFolderSwitch);
            this.adxOutlookEvents.ExplorerBeforeFolderSwitch += new AddinExpress.MSO.ADXOlExplorerBeforeFolderSwitch_EventHandler(this.adxOutlookEvents_ExplorerBeforeFolderSwitch);
            this.adxOutlookEvents.ExplorerSelectionChange += new AddinExpress.MSO.ADXOlExplorer_EventHandler(this.adxOutlookEvents_ExplorerSelectionChange);
            // 
            // adxRibbonTab_PFHD12Mail
            // 
            this.adxRibbonTab_PFHD12Mail.Caption = "adxRibbonTab_PFHD12Mail";
            this.adxRibbonTab_PFHD12Mail.Controls.Add(this.adxRibbonGroup1);
            this.adxRibbonTab_PFHD12Mail.Id = "adxRibbonTab_PFHD12Mail";
            this.adxRibbonTab_PFHD12Mail.IdMso = "TabMail";
            this.adxRibbonTab_PFHD12Mail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroup1
            // 
            this.adxRibbonGroup1.Caption = "Folder HelpDesk";
            this.adxRibbonGroup1.Controls.Add(this.btnConvertEmail);
            this.adxRibbonGroup1.Controls.Add(this.btnOpenTicket);
            this.adxRibbonGroup1.Controls.Add(this.btnShortCut);
            this.adxRibbonGroup1.Controls.Add(this.btnNewTicket);
            this.adxRibbonGroup1.Controls.Add(this.btnSettings);
            this.adxRibbonGroup1.Controls.Add(this.btnStatistics);
            this.adxRibbonGroup1.Controls.Add(this.btnSearch);
            this.adxRibbonGroup1.Controls.Add(this.cmbViews);
            this.adxRibbonGroup1.Controls.Add(this.menuAdvanced);
            this.adxRibbonGroup1.Controls.Add(this.btnGotoPFHD);
            this.adxRibbonGroup1.Id = "PFHD12Group_Mail";
            this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroup1.InsertAfterIdMso = "GroupMailRespond";
            this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // btnConvertEmail
            // 
            this.btnConvertEmail.Caption = "Convert";
            this.btnConvertEmail.Id = "btnPFHD12MailConvertEmail";
            this.btnConvertEmail.Image = 0;
            this.btnConvertEmail.ImageList = this.icons32;
            this.btnConvertEmail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnConvertEmail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnConvertEmail.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnConvertEmail.Visible = false;
            this.btnConvertEmail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnConvertEmail_OnClick);
            // 
            // icons32
            // 
            this.icons32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("icons32.ImageStream")));
            this.icons32.TransparentColor = System.Drawing.Color.Magenta;
            this.icons32.Images.SetKeyName(0, "PFHD_Outlook10.ico");
            this.icons32.Images.SetKeyName(1, "configure.ico");
            this.icons32.Images.SetKeyName(2, "NewTicketICO.ico");
            this.icons32.Images.SetKeyName(3, "StatisticsIcon.ico");
            this.icons32.Images.SetKeyName(4, "ShortCut.ico");
            // 
            // btnOpenTicket
            // 
            this.btnOpenTicket.Caption = "Open Ticket";
            this.btnOpenTicket.Id = "btnPFHD12MailOpenTicket";
            this.btnOpenTicket.ImageMso = "CreateMailRule";
            this.btnOpenTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnOpenTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnOpenTicket.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnOpenTicket.Visible = false;
            this.btnOpenTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnOpenTicket_OnClick);
            // 
            // btnShortCut
            // 
            this.btnShortCut.Caption = "Shortcut";
            this.btnShortCut.Id = "btnPFHD12MailShortCut";
            this.btnShortCut.Image = 4;
            this.btnShortCut.ImageList = this.icons32;
            this.btnShortCut.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnShortCut.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnShortCut.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnShortCut.Visible = false;
            this.btnShortCut.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnShortCut_OnClick);
            // 
            // btnNewTicket
            // 
            this.btnNewTicket.Caption = "New Ticket";
            this.btnNewTicket.Id = "btnPFHD12NewTicket";
            this.btnNewTicket.Image = 2;
            this.btnNewTicket.ImageList = this.icons32;
            this.btnNewTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnNewTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnNewTicket.Visible = false;
            this.btnNewTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnNewTicket_OnClick);
            // 
            // btnSettings
            // 
            this.btnSettings.Caption = "Configure";
            this.btnSettings.Id = "btnPFHD12Configure";
            this.btnSettings.Image = 1;
            this.btnSettings.ImageList = this.icons32;
            this.btnSettings.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSettings.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnSettings.Visible = false;
            this.btnSettings.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnSettings_OnClick);
            // 
            // btnStatistics
            // 
            this.btnStatistics.Caption = "Statistics";
            this.btnStatistics.Id = "btnPFHD12Statistics";
            this.btnStatistics.Image = 3;
            this.btnStatistics.ImageList = this.icons32;
            this.btnStatistics.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnStatistics.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnStatistics.Visible = false;
            this.btnStatistics.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnStatistics_OnClick);
            // 
            // btnSearch
            // 
            this.btnSearch.Caption = "Search";
            this.btnSearch.Id = "btnPFHD12Search";
            this.btnSearch.ImageMso = "FileVersionHistory";
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSearch.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnSearch.Visible = false;
            this.btnSearch.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnSearch_OnClick);
            // 
            // cmbViews
            // 
            this.cmbViews.Id = "cmbPFHD12Views";
            this.cmbViews.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.cmbViews.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.cmbViews.SelectedItemIndex = 0;
            this.cmbViews.ShowCaption = false;
            this.cmbViews.Visible = false;
            this.cmbViews.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.cmbViews_OnAction);
            // 
            // menuAdvanced
            // 
            this.menuAdvanced.Caption = "Advanced";
            this.menuAdvanced.Controls.Add(this.btnSearchClosedTickets);
            this.menuAdvanced.Controls.Add(this.btnDeleteTicket);
            this.menuAdvanced.Controls.Add(this.btnCopyTicket);
            this.menuAdvanced.Controls.Add(this.btnPrintMutipleTickets);
            this.menuAdvanced.Controls.Add(this.btnMassEmail);
            this.menuAdvanced.Controls.Add(this.btnOnlineTickets);
            this.menuAdvanced.Controls.Add(this.btnMaintenance);
            this.menuAdvanced.Controls.Add(this.btnHTMLViews);
            this.menuAdvanced.Id = "btnPFHD12Advanced";
            this.menuAdvanced.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.menuAdvanced.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.menuAdvanced.Visible = false;
            // 
            // btnSearchClosedTickets
            // 
            this.btnSearchClosedTickets.Caption = "Search Closed Tickets";
            this.btnSearchClosedTickets.Id = "btnPFHD12SearchClosedTickets";
            this.btnSearchClosedTickets.ImageMso = "ZoomPrintPreviewExcel";
            this.btnSearchClosedTickets.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnSearchClosedTickets.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnSearchClosedTickets.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnSearchClosedTickets_OnClick);
            // 
            // btnDeleteTicket
            // 
            this.btnDeleteTicket.Caption = "Delete Ticket";
            this.btnDeleteTicket.Id = "btnPFHD12DeleteTicket";
            this.btnDeleteTicket.ImageMso = "DeclineInvitation";
            this.btnDeleteTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnDeleteTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnDeleteTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnDeleteTicket_OnClick);
            // 
            // btnCopyTicket
            // 
            this.btnCopyTicket.Caption = "Copy Ticket";
            this.btnCopyTicket.Id = "btnPFHD12CopyTicket";
            this.btnCopyTicket.ImageMso = "Copy";
            this.btnCopyTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnCopyTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnCopyTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnCopyTicket_OnClick);
            // 
            // btnPrintMutipleTickets
            // 
            this.btnPrintMutipleTickets.Caption = "Print Mutiple";
            this.btnPrintMutipleTickets.Id = "btnPFHD12PrintMutipleTickets";
            this.btnPrintMutipleTickets.ImageMso = "MailMergeMergeToPrinter";
            this.btnPrintMutipleTickets.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnPrintMutipleTickets.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnPrintMutipleTickets.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnPrintMutipleTickets_OnClick);
            // 
            // btnMassEmail
            // 
            this.btnMassEmail.Caption = "Mass Email";
            this.btnMassEmail.Id = "btnPFHD12MassEmail";
            this.btnMassEmail.ImageMso = "BibliographyManageSources";
            this.btnMassEmail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnMassEmail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnMassEmail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnMassEmail_OnClick);
            // 
            // btnOnlineTickets
            // 
            this.btnOnlineTickets.Caption = "Online Tickets";
            this.btnOnlineTickets.Id = "btnPFHD12OnlineTickets";
            this.btnOnlineTickets.ImageMso = "OutlookGlobe";
            this.btnOnlineTickets.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnOnlineTickets.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnOnlineTickets.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnOnlineTickets_OnClick);
            // 
            // btnMaintenance
            // 
            this.btnMaintenance.Caption = "Maintenance";
            this.btnMaintenance.Id = "adxRibbonButton_cf420ec3e08844f29cb4f0047c9b6baf";
            this.btnMaintenance.Image = 1;
            this.btnMaintenance.ImageList = this.icons16;
            this.btnMaintenance.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMaintenance.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnMaintenance.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnMaintenance_OnClick);
            // 
            // btnHTMLViews
            // 
            this.btnHTMLViews.Caption = "HTML Views";
            this.btnHTMLViews.Id = "adxRibbonButton_dae595510c194f119856f38c35859584";
            this.btnHTMLViews.Image = 8;
            this.btnHTMLViews.ImageList = this.icons16;
            this.btnHTMLViews.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHTMLViews.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnHTMLViews.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnHTMLViews_OnClick);
            // 
            // btnGotoPFHD
            // 
            this.btnGotoPFHD.Caption = "Goto PFHD";
            this.btnGotoPFHD.Id = "btnPFHD12GotoPFHD";
            this.btnGotoPFHD.ImageMso = "NewSearchFolder";
            this.btnGotoPFHD.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnGotoPFHD.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnGotoPFHD.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnGotoPFHD.Visible = false;
            this.btnGotoPFHD.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnGotoPFHD_OnClick);
            // 
            // PFHD12MailRead
            // 
            this.PFHD12MailRead.Caption = "Folder HelpDesk";
            this.PFHD12MailRead.Controls.Add(this.PFHD12GroupMailRead);
            this.PFHD12MailRead.Id = "PFHD12MailRead";
            this.PFHD12MailRead.IdMso = "TabReadMessage";
            this.PFHD12MailRead.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailRead;
            // 
            // PFHD12GroupMailRead
            // 
            this.PFHD12GroupMailRead.Caption = "Folder HelpDesk";
            this.PFHD12GroupMailRead.Controls.Add(this.btninsMailConvertEmail);
            this.PFHD12GroupMailRead.Controls.Add(this.btninsMailOpenTicket);
            this.PFHD12GroupMailRead.Id = "PFHD12GroupMailRead";
            this.PFHD12GroupMailRead.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.PFHD12GroupMailRead.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailRead;
            // 
            // btninsMailConvertEmail
            // 
            this.btninsMailConvertEmail.Id = "btninsMailConvertEmail";
            this.btninsMailConvertEmail.Image = 0;
            this.btninsMailConvertEmail.ImageList = this.icons32;
            this.btninsMailConvertEmail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btninsMailConvertEmail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailRead;
            this.btninsMailConvertEmail.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btninsMailConvertEmail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnConvertEmail_OnClick);
            // 
            // btninsMailOpenTicket
            // 
            this.btninsMailOpenTicket.Id = "btninsMailOpenTicket";
            this.btninsMailOpenTicket.ImageMso = "CreateMailRule";
            this.btninsMailOpenTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btninsMailOpenTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookMailRead;
            this.btninsMailOpenTicket.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btninsMailOpenTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btninsMailOpenTicket_OnClick);
            // 
            // PFHD12AppointmentOpen
            // 
            this.PFHD12AppointmentOpen.Caption = "Folder HelpDesk";
            this.PFHD12AppointmentOpen.Controls.Add(this.PFHD12GroupAppointment);
            this.PFHD12AppointmentOpen.Id = "PFHD12MailRead";
            this.PFHD12AppointmentOpen.IdMso = "TabAppointment";
            this.PFHD12AppointmentOpen.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            // 
            // PFHD12GroupAppointment
            // 
            this.PFHD12GroupAppointment.Caption = "Folder HelpDesk";
            this.PFHD12GroupAppointment.Controls.Add(this.btnInspAppointmentConvertEmail);
            this.PFHD12GroupAppointment.Controls.Add(this.btnInspAppointmentOpenTicket);
            this.PFHD12GroupAppointment.Id = "PFHD12GroupAppointment";
            this.PFHD12GroupAppointment.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.PFHD12GroupAppointment.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            // 
            // btnInspAppointmentConvertEmail
            // 
            this.btnInspAppointmentConvertEmail.Caption = "Convert Email";
            this.btnInspAppointmentConvertEmail.Id = "btnInspAppointmentConvertEmail";
            this.btnInspAppointmentConvertEmail.Image = 0;
            this.btnInspAppointmentConvertEmail.ImageList = this.icons32;
            this.btnInspAppointmentConvertEmail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnInspAppointmentConvertEmail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.btnInspAppointmentConvertEmail.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnInspAppointmentConvertEmail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnConvertEmail_OnClick);
            // 
            // btnInspAppointmentOpenTicket
            // 
            this.btnInspAppointmentOpenTicket.Caption = "Open Ticket";
            this.btnInspAppointmentOpenTicket.Id = "btnInspAppointmentOpenTicket";
            this.btnInspAppointmentOpenTicket.ImageMso = "CreateMailRule";
            this.btnInspAppointmentOpenTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnInspAppointmentOpenTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookAppointment;
            this.btnInspAppointmentOpenTicket.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnInspAppointmentOpenTicket.Visible = false;
            this.btnInspAppointmentOpenTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btninsMailOpenTicket_OnClick);
            // 
            // timCallBack
            // 
            this.timCallBack.Interval = 800;
            this.timCallBack.Tick += new System.EventHandler(this.timCallBack_Tick);
            // 
            // adxRibbonButton1
            // 
            this.adxRibbonButton1.Caption = "adxRibbonButton1";
            this.adxRibbonButton1.Id = "adxRibbonButton_c66a17d5ff9346f6985572d46c94678a";
            this.adxRibbonButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // LORDEVOStandardCommands
            // 
            this.LORDEVOStandardCommands.CommandBarName = "Standard";
            this.LORDEVOStandardCommands.CommandBarTag = "064d56cf-381d-43e8-bf94-6c1eeb0de42d";
            this.LORDEVOStandardCommands.Controls.Add(this.CmdConvertEmail);
            this.LORDEVOStandardCommands.Controls.Add(this.CmdOpenTicket);
            this.LORDEVOStandardCommands.Controls.Add(this.CmdShortCutPFHD);
            this.LORDEVOStandardCommands.Controls.Add(this.CmdgotoPFHD);
            this.LORDEVOStandardCommands.Temporary = true;
            this.LORDEVOStandardCommands.UpdateCounter = 15;
            // 
            // CmdConvertEmail
            // 
            this.CmdConvertEmail.Caption = "Convert Email";
            this.CmdConvertEmail.ControlTag = "69eefdf3-bc11-4d04-af9f-e47b74f86b53";
            this.CmdConvertEmail.Image = 4;
            this.CmdConvertEmail.ImageList = this.icons16;
            this.CmdConvertEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CmdConvertEmail.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.Add;
            this.CmdConvertEmail.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.CmdConvertEmail.Temporary = true;
            this.CmdConvertEmail.UpdateCounter = 23;
            this.CmdConvertEmail.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CmdConvertEmail_Click);
            // 
            // CmdOpenTicket
            // 
            this.CmdOpenTicket.Caption = "Open Ticket";
            this.CmdOpenTicket.ControlTag = "7774fab0-268f-45f8-8bce-75483f8e0cb5";
            this.CmdOpenTicket.FaceID = 1661;
            this.CmdOpenTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CmdOpenTicket.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.Add;
            this.CmdOpenTicket.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.CmdOpenTicket.Temporary = true;
            this.CmdOpenTicket.UpdateCounter = 19;
            this.CmdOpenTicket.Visible = false;
            this.CmdOpenTicket.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CmdOpenTicket_Click);
            // 
            // CmdShortCutPFHD
            // 
            this.CmdShortCutPFHD.Caption = "ShortCut to LORDEVO";
            this.CmdShortCutPFHD.ControlTag = "a9e1a711-1ec2-4235-a117-2b95668a3254";
            this.CmdShortCutPFHD.FaceID = 4083;
            this.CmdShortCutPFHD.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CmdShortCutPFHD.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.Add;
            this.CmdShortCutPFHD.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.CmdShortCutPFHD.Temporary = true;
            this.CmdShortCutPFHD.UpdateCounter = 14;
            this.CmdShortCutPFHD.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CmdShortCutPFHD_Click);
            // 
            // CmdgotoPFHD
            // 
            this.CmdgotoPFHD.Caption = "Goto LORDEVO";
            this.CmdgotoPFHD.ControlTag = "3d92b0d9-75c8-46a8-81e5-e9a147dd197a";
            this.CmdgotoPFHD.FaceID = 1660;
            this.CmdgotoPFHD.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CmdgotoPFHD.OlItemTypeAction = AddinExpress.MSO.ADXOLItemTypeAction.Add;
            this.CmdgotoPFHD.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.CmdgotoPFHD.Temporary = true;
            this.CmdgotoPFHD.UpdateCounter = 11;
            this.CmdgotoPFHD.Visible = false;
            this.CmdgotoPFHD.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.CmdgotoPFHD_Click);
            // 
            // cmdLORDEVOMail
            // 
            this.cmdLORDEVOMail.CommandBarName = "cmdLORDEVOMail";
            this.cmdLORDEVOMail.CommandBarTag = "41085dd4-52fe-4e6a-8407-f78e3af80bd0";
            this.cmdLORDEVOMail.Controls.Add(this.cmdNewTicket);
            this.cmdLORDEVOMail.Controls.Add(this.cmdSettings);
            this.cmdLORDEVOMail.Controls.Add(this.cmdStatistics);
            this.cmdLORDEVOMail.Controls.Add(this.cmdSearchTicket);
            this.cmdLORDEVOMail.Controls.Add(this.cmdDeleteTicket);
            this.cmdLORDEVOMail.Controls.Add(this.cmdCopy);
            this.cmdLORDEVOMail.Controls.Add(this.cmdPrintMultipyTickets);
            this.cmdLORDEVOMail.Controls.Add(this.cmdRetrieveOnlineTickets);
            this.cmdLORDEVOMail.Controls.Add(this.cmdMassEmail);
            this.cmdLORDEVOMail.Controls.Add(this.cmdSearchClosed);
            this.cmdLORDEVOMail.Controls.Add(this.cmdMaintenence);
            this.cmdLORDEVOMail.Controls.Add(this.cmdViewPopup);
            this.cmdLORDEVOMail.Controls.Add(this.cmdHTMLViews);
            this.cmdLORDEVOMail.FolderName = "qweqwe";
            this.cmdLORDEVOMail.Position = AddinExpress.MSO.ADXMsoBarPosition.adxMsoBarRight;
            this.cmdLORDEVOMail.Temporary = true;
            this.cmdLORDEVOMail.UpdateCounter = 13;
            // 
            // cmdNewTicket
            // 
            this.cmdNewTicket.BeginGroup = true;
            this.cmdNewTicket.Caption = "New ticket";
            this.cmdNewTicket.ControlTag = "79664033-b85a-41a8-8aa9-1b45d4be1f0b";
            this.cmdNewTicket.Image = 5;
            this.cmdNewTicket.ImageList = this.icons16;
            this.cmdNewTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdNewTicket.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdNewTicket.Temporary = true;
            this.cmdNewTicket.TooltipText = "New ticket";
            this.cmdNewTicket.UpdateCounter = 11;
            this.cmdNewTicket.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdNewTicket_Click);
            // 
            // cmdSettings
            // 
            this.cmdSettings.BeginGroup = true;
            this.cmdSettings.Caption = "Configure";
            this.cmdSettings.ControlTag = "07aadd22-3e59-48f1-a292-7b220a374d34";
            this.cmdSettings.Image = 2;
            this.cmdSettings.ImageList = this.icons16;
            this.cmdSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSettings.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdSettings.Temporary = true;
            this.cmdSettings.UpdateCounter = 24;
            this.cmdSettings.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdSettings_Click);
            // 
            // cmdStatistics
            // 
            this.cmdStatistics.BeginGroup = true;
            this.cmdStatistics.Caption = "Statistics";
            this.cmdStatistics.ControlTag = "74f895e6-6183-4e65-9c45-fdfdd59aac0e";
            this.cmdStatistics.Image = 6;
            this.cmdStatistics.ImageList = this.icons16;
            this.cmdStatistics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdStatistics.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdStatistics.Temporary = true;
            this.cmdStatistics.UpdateCounter = 10;
            this.cmdStatistics.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdStatistics_Click);
            // 
            // cmdSearchTicket
            // 
            this.cmdSearchTicket.BeginGroup = true;
            this.cmdSearchTicket.Caption = "Search";
            this.cmdSearchTicket.ControlTag = "5f821339-1975-4c0e-8225-dafada7945fe";
            this.cmdSearchTicket.FaceID = 1561;
            this.cmdSearchTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSearchTicket.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdSearchTicket.Temporary = true;
            this.cmdSearchTicket.UpdateCounter = 8;
            this.cmdSearchTicket.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdSearchTicket_Click);
            // 
            // cmdDeleteTicket
            // 
            this.cmdDeleteTicket.BeginGroup = true;
            this.cmdDeleteTicket.Caption = "Delete ticket";
            this.cmdDeleteTicket.ControlTag = "60c374c2-d572-469c-a9ae-83507c35ac72";
            this.cmdDeleteTicket.FaceID = 358;
            this.cmdDeleteTicket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdDeleteTicket.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdDeleteTicket.Temporary = true;
            this.cmdDeleteTicket.UpdateCounter = 8;
            this.cmdDeleteTicket.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdDeleteTicket_Click);
            // 
            // cmdCopy
            // 
            this.cmdCopy.BeginGroup = true;
            this.cmdCopy.Caption = "Copy";
            this.cmdCopy.ControlTag = "46c10c87-d7d4-433d-ab74-4732fbbe9495";
            this.cmdCopy.FaceID = 19;
            this.cmdCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdCopy.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdCopy.Temporary = true;
            this.cmdCopy.UpdateCounter = 8;
            this.cmdCopy.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdCopy_Click);
            // 
            // cmdPrintMultipyTickets
            // 
            this.cmdPrintMultipyTickets.BeginGroup = true;
            this.cmdPrintMultipyTickets.Caption = "Print multiple tickets";
            this.cmdPrintMultipyTickets.ControlTag = "3204d18a-8489-45e3-b1d3-fdc633b0ac32";
            this.cmdPrintMultipyTickets.FaceID = 160;
            this.cmdPrintMultipyTickets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdPrintMultipyTickets.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdPrintMultipyTickets.Temporary = true;
            this.cmdPrintMultipyTickets.UpdateCounter = 8;
            this.cmdPrintMultipyTickets.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdPrintMultipyTickets_Click);
            // 
            // cmdRetrieveOnlineTickets
            // 
            this.cmdRetrieveOnlineTickets.BeginGroup = true;
            this.cmdRetrieveOnlineTickets.Caption = "Retrieve online tickets";
            this.cmdRetrieveOnlineTickets.ControlTag = "99ec5493-6f4a-462c-b9e8-d7d391949bbd";
            this.cmdRetrieveOnlineTickets.FaceID = 2126;
            this.cmdRetrieveOnlineTickets.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdRetrieveOnlineTickets.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdRetrieveOnlineTickets.Temporary = true;
            this.cmdRetrieveOnlineTickets.UpdateCounter = 10;
            this.cmdRetrieveOnlineTickets.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdRetrieveOnlineTickets_Click);
            // 
            // cmdMassEmail
            // 
            this.cmdMassEmail.BeginGroup = true;
            this.cmdMassEmail.Caption = "E-mail to all callers in a category";
            this.cmdMassEmail.ControlTag = "baa4c62f-96ef-4636-aee4-2137667dbbd9";
            this.cmdMassEmail.FaceID = 5488;
            this.cmdMassEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMassEmail.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdMassEmail.Temporary = true;
            this.cmdMassEmail.UpdateCounter = 8;
            this.cmdMassEmail.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdMassEmail_Click);
            // 
            // cmdSearchClosed
            // 
            this.cmdSearchClosed.BeginGroup = true;
            this.cmdSearchClosed.Caption = "Search closed tickets";
            this.cmdSearchClosed.ControlTag = "cc7d625e-d8dd-474e-ae55-0270797d0b02";
            this.cmdSearchClosed.FaceID = 3981;
            this.cmdSearchClosed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdSearchClosed.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdSearchClosed.Temporary = true;
            this.cmdSearchClosed.UpdateCounter = 17;
            this.cmdSearchClosed.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdSearchClosed_Click);
            // 
            // cmdMaintenence
            // 
            this.cmdMaintenence.BeginGroup = true;
            this.cmdMaintenence.Caption = "Maintanance";
            this.cmdMaintenence.ControlTag = "4d0763ca-c1ac-428f-b097-14c7368e994e";
            this.cmdMaintenence.Image = 3;
            this.cmdMaintenence.ImageList = this.icons16;
            this.cmdMaintenence.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdMaintenence.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdMaintenence.Temporary = true;
            this.cmdMaintenence.UpdateCounter = 28;
            this.cmdMaintenence.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdMaintenence_Click);
            // 
            // cmdViewPopup
            // 
            this.cmdViewPopup.BeginGroup = true;
            this.cmdViewPopup.Caption = "Views";
            this.cmdViewPopup.ControlTag = "f5a4e007-9d89-4eb0-b4c0-217ef157bab8";
            this.cmdViewPopup.Temporary = true;
            this.cmdViewPopup.UpdateCounter = 3;
            // 
            // cmdHTMLViews
            // 
            this.cmdHTMLViews.Caption = "HTML Views";
            this.cmdHTMLViews.ControlTag = "f4e6d8bb-727c-4fcf-854a-0fd866f15cd4";
            this.cmdHTMLViews.Image = 7;
            this.cmdHTMLViews.ImageList = this.icons16;
            this.cmdHTMLViews.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmdHTMLViews.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            this.cmdHTMLViews.Temporary = true;
            this.cmdHTMLViews.UpdateCounter = 9;
            this.cmdHTMLViews.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.cmdHTMLViews_Click);
            // 
            // LORDEVOPane
            // 
            this.LORDEVOPane.Items.Add(this.frmCustomProperties);
            this.LORDEVOPane.ADXBeforeFormInstanceCreate += new AddinExpress.OL.ADXOlFormsManager.BeforeFormInstanceCreate_EventHandler(this.LORDEVOPane_ADXBeforeFormInstanceCreate);
            this.LORDEVOPane.SetOwner(this);
            // 
            // frmCustomProperties
            // 
            this.frmCustomProperties.FormClassName = "SelteRex.frmFHDHTML";
            this.frmCustomProperties.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.olPost;
            this.frmCustomProperties.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.InspectorRegion;
            this.frmCustomProperties.RestoreFromMinimizedState = true;
            // 
            // timStartup
            // 
            this.timStartup.Interval = 2000;
            this.timStartup.Tick += new System.EventHandler(this.timStartup_Tick);
            // 
            // adxRibbonButton3
            // 
            this.adxRibbonButton3.Caption = "Open Ticket";
            this.adxRibbonButton3.Id = "btninsAppointmentOpenTicket";
            this.adxRibbonButton3.ImageMso = "CreateMailRule";
            this.adxRibbonButton3.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonButton3.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.adxRibbonButton3.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            // 
            // LORDEVO12TaskOpen
            // 
            this.LORDEVO12TaskOpen.Caption = "Folder HelpDesk";
            this.LORDEVO12TaskOpen.Controls.Add(this.LORDEVO12GroupTask);
            this.LORDEVO12TaskOpen.Id = "LORDEVO12TaskOpen";
            this.LORDEVO12TaskOpen.IdMso = "TabTask";
            this.LORDEVO12TaskOpen.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            // 
            // LORDEVO12GroupTask
            // 
            this.LORDEVO12GroupTask.Caption = "Folder HelpDesk";
            this.LORDEVO12GroupTask.Controls.Add(this.btnInspTaskConvertEmail);
            this.LORDEVO12GroupTask.Controls.Add(this.btnInspTaskOpenTicket);
            this.LORDEVO12GroupTask.Id = "LORDEVO12GroupTask";
            this.LORDEVO12GroupTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.LORDEVO12GroupTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            // 
            // btnInspTaskConvertEmail
            // 
            this.btnInspTaskConvertEmail.Caption = "Convert Email";
            this.btnInspTaskConvertEmail.Id = "btnInspTaskConvertEmail";
            this.btnInspTaskConvertEmail.Image = 0;
            this.btnInspTaskConvertEmail.ImageList = this.icons32;
            this.btnInspTaskConvertEmail.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnInspTaskConvertEmail.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.btnInspTaskConvertEmail.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnInspTaskConvertEmail.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnInspTaskConvertEmail_OnClick);
            // 
            // btnInspTaskOpenTicket
            // 
            this.btnInspTaskOpenTicket.Caption = "Open Ticket";
            this.btnInspTaskOpenTicket.Id = "btnInspTaskOpenTicket";
            this.btnInspTaskOpenTicket.ImageMso = "CreateMailRule";
            this.btnInspTaskOpenTicket.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnInspTaskOpenTicket.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookTask;
            this.btnInspTaskOpenTicket.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnInspTaskOpenTicket.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnInspTaskOpenTicket_OnClick);
            // 
            // adxRibbonTabLORDEVOCalendar
            // 
            this.adxRibbonTabLORDEVOCalendar.Caption = "Folder HelpDesk";
            this.adxRibbonTabLORDEVOCalendar.Controls.Add(this.adxRibbonGroupLORDEVOCalendar);
            this.adxRibbonTabLORDEVOCalendar.Id = "adxRibbonTabLORDEVOCalendar";
            this.adxRibbonTabLORDEVOCalendar.IdMso = "TabCalendar";
            this.adxRibbonTabLORDEVOCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRibbonGroupLORDEVOCalendar
            // 
            this.adxRibbonGroupLORDEVOCalendar.Caption = "Folder HelpDesk";
            this.adxRibbonGroupLORDEVOCalendar.Controls.Add(this.btnConvertEmailCalendar);
            this.adxRibbonGroupLORDEVOCalendar.Controls.Add(this.btnOpenTicketCalendar);
            this.adxRibbonGroupLORDEVOCalendar.Controls.Add(this.btnShortcutCalendar);
            this.adxRibbonGroupLORDEVOCalendar.Controls.Add(this.btnGoToLORDEVOCalendar);
            this.adxRibbonGroupLORDEVOCalendar.Id = "adxRibbonGroup_b94e45edeb1c439da7f10f15cad3725f";
            this.adxRibbonGroupLORDEVOCalendar.ImageList = this.icons32;
            this.adxRibbonGroupLORDEVOCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRibbonGroupLORDEVOCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // btnConvertEmailCalendar
            // 
            this.btnConvertEmailCalendar.Caption = "Convert Email";
            this.btnConvertEmailCalendar.Id = "adxRibbonButton_2816e0e5905c464bb80a3f52e9b29a25";
            this.btnConvertEmailCalendar.Image = 0;
            this.btnConvertEmailCalendar.ImageList = this.icons32;
            this.btnConvertEmailCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnConvertEmailCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnConvertEmailCalendar.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnConvertEmailCalendar.Visible = false;
            this.btnConvertEmailCalendar.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonConvertEmailCalendar_OnClick);
            // 
            // btnOpenTicketCalendar
            // 
            this.btnOpenTicketCalendar.Caption = "Open Ticket";
            this.btnOpenTicketCalendar.Id = "adxRibbonButton_c824a6518d6a4593b000cc87b932c679";
            this.btnOpenTicketCalendar.ImageMso = "CreateMailRule";
            this.btnOpenTicketCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnOpenTicketCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnOpenTicketCalendar.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnOpenTicketCalendar.Visible = false;
            this.btnOpenTicketCalendar.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnOpenTicketCalendar_OnClick);
            // 
            // btnShortcutCalendar
            // 
            this.btnShortcutCalendar.Caption = "Shortcut";
            this.btnShortcutCalendar.Id = "adxRibbonButton_f130dc4409ae48b192f6c887a76ca669";
            this.btnShortcutCalendar.Image = 4;
            this.btnShortcutCalendar.ImageList = this.icons32;
            this.btnShortcutCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnShortcutCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnShortcutCalendar.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnShortcutCalendar.Visible = false;
            this.btnShortcutCalendar.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonbtnShortcutCalendar_OnClick);
            // 
            // btnGoToLORDEVOCalendar
            // 
            this.btnGoToLORDEVOCalendar.Caption = "Goto LORDEVO";
            this.btnGoToLORDEVOCalendar.Id = "adxRibbonButton_c61e6fdeda1645e38ea480872f8fa3e0";
            this.btnGoToLORDEVOCalendar.ImageMso = "NewSearchFolder";
            this.btnGoToLORDEVOCalendar.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnGoToLORDEVOCalendar.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnGoToLORDEVOCalendar.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnGoToLORDEVOCalendar.Visible = false;
            this.btnGoToLORDEVOCalendar.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnGoToLORDEVOCalendar_OnClick);
            // 
            // adxRibbonTabLORDEVOTask
            // 
            this.adxRibbonTabLORDEVOTask.Caption = "Folder HelpDesk";
            this.adxRibbonTabLORDEVOTask.Controls.Add(this.adxRbnGrpLORDEVOTask);
            this.adxRibbonTabLORDEVOTask.Id = "adxRibbonTab_c752f30eabf74ea99c4baa939edaf133";
            this.adxRibbonTabLORDEVOTask.IdMso = "TabTasks";
            this.adxRibbonTabLORDEVOTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // adxRbnGrpLORDEVOTask
            // 
            this.adxRbnGrpLORDEVOTask.Caption = "Folder HelpDesk";
            this.adxRbnGrpLORDEVOTask.Controls.Add(this.btnConvertTask);
            this.adxRbnGrpLORDEVOTask.Controls.Add(this.btnOpenTask);
            this.adxRbnGrpLORDEVOTask.Controls.Add(this.btnShartcutTask);
            this.adxRbnGrpLORDEVOTask.Controls.Add(this.btnGoToTask);
            this.adxRbnGrpLORDEVOTask.Id = "adxRibbonGroup_06a24eb240b54ec4b0d5855ddc201c46";
            this.adxRbnGrpLORDEVOTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.adxRbnGrpLORDEVOTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            // 
            // btnConvertTask
            // 
            this.btnConvertTask.Caption = "Convert";
            this.btnConvertTask.Id = "adxRibbonButton_06763905b1b547ceae3e163008c0b987";
            this.btnConvertTask.Image = 0;
            this.btnConvertTask.ImageList = this.icons32;
            this.btnConvertTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnConvertTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnConvertTask.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnConvertTask.Visible = false;
            this.btnConvertTask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnConvertTask_OnClick);
            // 
            // btnOpenTask
            // 
            this.btnOpenTask.Caption = "Open Ticket";
            this.btnOpenTask.Id = "adxRibbonButton_413833b42118404d9841cb442910f177";
            this.btnOpenTask.ImageMso = "CreateMailRule";
            this.btnOpenTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnOpenTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnOpenTask.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnOpenTask.Visible = false;
            this.btnOpenTask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnOpenTask_OnClick);
            // 
            // btnShartcutTask
            // 
            this.btnShartcutTask.Caption = "Shortcut";
            this.btnShartcutTask.Id = "adxRibbonButton_b6f2d243279b413bbe5f71aa391f8fa5";
            this.btnShartcutTask.Image = 4;
            this.btnShartcutTask.ImageList = this.icons32;
            this.btnShartcutTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnShartcutTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnShartcutTask.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnShartcutTask.Visible = false;
            this.btnShartcutTask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnShartcutTask_OnClick);
            // 
            // btnGoToTask
            // 
            this.btnGoToTask.Caption = "Goto LORDEVO";
            this.btnGoToTask.Id = "adxRibbonButton_699295bb61e6495baddbf6107b3bd2d1";
            this.btnGoToTask.ImageMso = "NewSearchFolder";
            this.btnGoToTask.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.btnGoToTask.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
            this.btnGoToTask.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
            this.btnGoToTask.Visible = false;
            this.btnGoToTask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.btnGoToTask_OnClick);
            // 
            // AddinModule
            // 
            this.AddinName = "FolderHelpDeskClientTool";
            this.HandleShortcuts = true;
            this.RegisterForAllUsers = true;
            this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
            this.AddinStartupComplete += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
            this.OnError += new AddinExpress.MSO.ADXError_EventHandler(this.AddinModule_OnError);
        }

        /// <summary>
        /// Creates the container on demand if it was never created, so callers always get a
        /// non-null container.
        /// </summary>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Only reached with null when InitializeComponent has not run yet.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called by COM registration (for example through regasm). It hands the type to Add-in
        /// Express, which writes the Outlook add-in registry entries.
        /// </summary>
        [ComRegisterFunctionAttribute]
        public static void AddinRegister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXRegister(t);
        }

        /// <summary>
        /// Counterpart of AddinRegister, called when the assembly is unregistered from COM.
        /// </summary>
        [ComUnregisterFunctionAttribute]
        public static void AddinUnregister(Type t)
        {
            AddinExpress.MSO.ADXAddinModule.ADXUnregister(t);
        }

        /// <summary>
        /// Adds nothing to the base behaviour. It exists only as an override point.
        /// </summary>
        public override void UninstallControls()
        {
            base.UninstallControls();
        }

        /// <summary>
        /// Hides the base property so callers get the typed module. The as-cast returns null if the
        /// running module is not an AddinModule.
        /// </summary>
        public new static AddinModule CurrentInstance
        {
            get
            {
                return ADXAddinModule.CurrentInstance as AddinModule;
            }
        }

        /// <summary>
        /// Host application viewed as Outlook. The as-cast yields null when the host is not
        /// Outlook, and every caller here uses the result without a check.
        /// </summary>
        public Microsoft.Office.Interop.Outlook._Application OutlookApp
        {
            get
            {
                return this.HostApplication as Microsoft.Office.Interop.Outlook._Application;
            }
        }

        #endregion

#region groups

        /// <summary>
        /// Shows the Open Ticket buttons only when the current folder is not a help desk folder and
        /// exactly one selected item is recognised by IsTicketEmail. In every other case they are
        /// hidden.
        /// </summary>
        private void ShowHideOpenTicketbyCurrentExp()
        {
            // When bs365.cCommonFunctions.LogAndCheck returns false the method does nothing. Most
            // methods in this module start with this same gate.
            if (!bs365.cCommonFunctions.LogAndCheck("ShowHideOpenTicketbyCurrentExp", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Explorer objExp = OutlookApp.ActiveExplorer();
            // With no active explorer the buttons keep their current state.
            if (objExp == null)
            {
                return;
            }

            try
            {
                // The empty block only reads Selection to see whether reading it throws. If it
                // does, the Open Ticket buttons are hidden and the method stops.
                if (objExp.Selection != null)
                {
                }
            }
            catch
            {
                ShowOpenTicket(false);
                return;
            }

            try
            {
                // While a help desk folder is current, the Open Ticket buttons are always hidden
                // here, whatever is selected.
                if (IsLORDEVOOutlookFolder == false && objExp.Selection != null)
                {
                    if (objExp.Selection.Count == 1)
                    {
                        LORDEVOCommonCodes.cLORDEVO13 mobjLORDEVO = new LORDEVOCommonCodes.cLORDEVO13();

                        object obj;
                        // Outlook collections are 1-based, so index 1 is the only selected item.
                        obj = objExp.Selection[1];
                        if (mobjLORDEVO.IsTicketEmail(obj))
                        {
                            ShowOpenTicket(true);
                        }
                        else
                        {
                            ShowOpenTicket(false);
                        }
                    }
                    else
                    {
                        ShowOpenTicket(false);
                    }
                }
                else
                {
                    ShowOpenTicket(false);
                }
            }
            catch
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// Outlook 2007 has only the command bar button. Later versions have three ribbon buttons,
        /// on the mail, calendar and task explorer tabs, and they are switched together.
        /// </summary>
        void ShowOpenTicket(bool Show)
        {
            try
            {
                if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                {
                    this.CmdOpenTicket.Visible = Show;
                }
                else
                {
                    this.btnOpenTicket.Visible = Show;
                    this.btnOpenTicketCalendar.Visible = Show;
                    this.btnOpenTask.Visible = Show;
                }
            }
            catch (Exception ex)
            {
                // Creating bs365.cErrorHandling with a stack trace and the exception is how errors
                // are reported throughout this module. The object is not kept, and StackTrace(1,
                // true) leaves out the current method's own frame.
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Resolves the help desk root folder from the saved entry ID, store ID and folder path in
        /// objCommonSettings and stores it in cCommonVariables.oufRoot. Settings must already be
        /// loaded, which is why the callers run ReadRegSettings first.
        /// </summary>
        private void LoadRootFolder()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("LoadRootFolder", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }

            try
            {
                bs365.cOutlookCode mcls = new bs365.cOutlookCode();
                cCommonVariables.oufRoot = mcls.trytoLoadFolderbyIDorPath(
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.EntrryID,
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.StoreID,
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.FolderPath);
                // The Kanban view fix runs only when the folder was found. When it was not,
                // oufRoot stays null and later commands offer a browse instead.
                if (cCommonVariables.oufRoot != null)
                {
                    cCommonVariables.FixLORDEVOFolderKanbanView(cCommonVariables.oufRoot);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Copies localized texts from cCommonVariables.objLang onto every ribbon and command bar
        /// control. If objLang is null, nothing changes and the designer captions remain.
        /// </summary>
        private void setCaption()
        {
            try
            {
                if (cCommonVariables.objLang != null)
                {
                    CmdConvertEmail.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    CmdConvertEmail.TooltipText = cCommonVariables.objLang.LNGCREATETICKET;

                    CmdOpenTicket.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    CmdOpenTicket.TooltipText = cCommonVariables.objLang.LNGOPENTICKETTT;

                    // The [PRODUCT] and [APP] tokens in the language strings are replaced with the
                    // fixed product name. For example, a text "Go to [APP]" becomes "Go to Folder
                    // HelpDesk".
                    CmdShortCutPFHD.Caption = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");
                    CmdShortCutPFHD.TooltipText = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");

                    CmdgotoPFHD.Caption = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");
                    CmdgotoPFHD.TooltipText = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");


                    btnConvertEmail.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btnConvertEmail.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;

                    btnConvertTask.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btnConvertTask.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;

                    btnConvertEmailCalendar.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btnConvertEmailCalendar.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;

                    btnInspAppointmentConvertEmail.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btnInspAppointmentConvertEmail.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;

                    btninsMailConvertEmail.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btninsMailConvertEmail.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;


                    btnOpenTicket.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btnOpenTicket.ScreenTip = cCommonVariables.objLang.LNGOPENTICKETTT;

                    btnOpenTask.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btnOpenTask.ScreenTip = cCommonVariables.objLang.LNGOPENTICKET;

                    btnOpenTicketCalendar.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btnOpenTicketCalendar.ScreenTip = cCommonVariables.objLang.LNGOPENTICKETTT;

                    btnInspAppointmentOpenTicket.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btnInspAppointmentOpenTicket.ScreenTip = cCommonVariables.objLang.LNGOPENTICKETTT;

                    btninsMailOpenTicket.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btninsMailOpenTicket.ScreenTip = cCommonVariables.objLang.LNGOPENTICKETTT;

                    btnShortCut.Caption = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");
                    btnShortCut.ScreenTip = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");

                    btnShartcutTask.Caption = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");
                    btnShartcutTask.ScreenTip = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");

                    btnShortcutCalendar.Caption = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");
                    btnShortcutCalendar.ScreenTip = cCommonVariables.objLang.LNGSHORTCUTPRODUCT.Replace("[PRODUCT]", "Folder HelpDesk");

                    btnGotoPFHD.Caption = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");
                    btnGotoPFHD.ScreenTip = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");

                    btnGoToTask.Caption = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");
                    btnGoToTask.ScreenTip = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");

                    btnGoToLORDEVOCalendar.Caption = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");
                    btnGoToLORDEVOCalendar.ScreenTip = cCommonVariables.objLang.LNGGOTOFOLDER.Replace("[APP]", "Folder HelpDesk");

                    btnNewTicket.Caption = cCommonVariables.objLang.LNGNEW;
                    btnNewTicket.ScreenTip = cCommonVariables.objLang.LNGNEW;

                    btnSearch.Caption = cCommonVariables.objLang.LNGSEARCH;
                    btnSearch.ScreenTip = cCommonVariables.objLang.LNGSEARCH;

                    btnSettings.Caption = cCommonVariables.objLang.LNGSETTINGS;
                    btnSettings.ScreenTip = cCommonVariables.objLang.LNGSETTINGSTT;

                    btnStatistics.Caption = cCommonVariables.objLang.LNGSTATISTICS;
                    btnStatistics.ScreenTip = cCommonVariables.objLang.LNGSTATISTICS;

                    menuAdvanced.Caption = cCommonVariables.objLang.LNGADVANCED;

                    btnSearchClosedTickets.Caption = cCommonVariables.objLang.LNGSEARCHCLOSEDTICKETS;
                    btnSearchClosedTickets.ScreenTip = cCommonVariables.objLang.LNGSEARCHCLOSEDTICKETS;

                    btnCopyTicket.Caption = cCommonVariables.objLang.LNGCOPYTICKET;
                    btnCopyTicket.ScreenTip = cCommonVariables.objLang.LNGCOPYTICKET;

                    btnDeleteTicket.Caption = cCommonVariables.objLang.LNGDELETETICKET;
                    btnDeleteTicket.ScreenTip = cCommonVariables.objLang.LNGDELETETICKET;

                    btnPrintMutipleTickets.Caption = cCommonVariables.objLang.LNGPRINTMULTIPLIETICKETSFORM;
                    btnPrintMutipleTickets.ScreenTip = cCommonVariables.objLang.LNGPRINTMULTIPLIETICKETSFORM;

                    btnMassEmail.Caption = cCommonVariables.objLang.LNGMASSEMAIL;
                    btnMassEmail.ScreenTip = cCommonVariables.objLang.LNGMASSEMAILTIP;

                    btnOnlineTickets.Caption = cCommonVariables.objLang.LNGRETRIEVEONLINETICKETS;
                    btnOnlineTickets.ScreenTip = cCommonVariables.objLang.LNGRETRIEVEONLINETICKETSTT;

                    btnMaintenance.Caption = cCommonVariables.objLang.LNGMAINTENANCE;
                    btnMaintenance.ScreenTip = cCommonVariables.objLang.LNGMAINTENANCE;

                    // The "HTML " prefix is not localized. Only the word for views comes from the
                    // language file.
                    btnHTMLViews.Caption = "HTML " + cCommonVariables.objLang.LNGVIEWS;
                    btnHTMLViews.ScreenTip = cCommonVariables.objLang.LNGHTMLVIEWSTT;

                    btnInspTaskConvertEmail.Caption = cCommonVariables.objLang.LNGCREATETICKET;
                    btnInspTaskConvertEmail.ScreenTip = cCommonVariables.objLang.LNGCREATETICKET;

                    btnInspTaskOpenTicket.Caption = cCommonVariables.objLang.LNGOPENTICKET;
                    btnInspTaskOpenTicket.ScreenTip = cCommonVariables.objLang.LNGOPENTICKET;

                    // Command bar captions are set last. That method reads objLang without its own
                    // null check and relies on the check made here.
                    SetLORDEVOCommandBarCaption();
                }

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Localizes the Outlook 2007 management command bar. It is called only from setCaption,
        /// after objLang has been checked.
        /// </summary>
        private void SetLORDEVOCommandBarCaption()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("SetLORDEVOCommandBarCaption", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                this.cmdNewTicket.Caption = cCommonVariables.objLang.LNGNEW;
                this.cmdNewTicket.TooltipText = cCommonVariables.objLang.LNGNEW;
                this.cmdSettings.Caption = cCommonVariables.objLang.LNGSETTINGS;
                this.cmdSettings.TooltipText = cCommonVariables.objLang.LNGSETTINGS;
                this.cmdStatistics.Caption = cCommonVariables.objLang.LNGSTATISTICS;
                this.cmdStatistics.TooltipText = cCommonVariables.objLang.LNGSTATISTICS;
                this.cmdSearchTicket.Caption = cCommonVariables.objLang.LNGSEARCH;
                this.cmdSearchTicket.TooltipText = cCommonVariables.objLang.LNGSEARCH;
                this.cmdDeleteTicket.Caption = cCommonVariables.objLang.LNGDELETETICKET;
                this.cmdDeleteTicket.TooltipText = cCommonVariables.objLang.LNGDELETETICKET;
                this.cmdCopy.Caption = cCommonVariables.objLang.LNGCOPYTICKET;
                this.cmdCopy.TooltipText = cCommonVariables.objLang.LNGCOPYTICKET;
                this.cmdPrintMultipyTickets.Caption = cCommonVariables.objLang.LNGPRINTMULTIPLIETICKETSFORM;
                this.cmdPrintMultipyTickets.TooltipText = cCommonVariables.objLang.LNGPRINTMULTIPLIETICKETSFORM;
                this.cmdRetrieveOnlineTickets.Caption = cCommonVariables.objLang.LNGRETRIEVEONLINETICKETS;
                this.cmdRetrieveOnlineTickets.TooltipText = cCommonVariables.objLang.LNGRETRIEVEONLINETICKETS;
                this.cmdMassEmail.Caption = cCommonVariables.objLang.LNGMASSEMAILTIP;
                this.cmdMassEmail.TooltipText = cCommonVariables.objLang.LNGMASSEMAILTIP;
                this.cmdSearchClosed.Caption = cCommonVariables.objLang.LNGSEARCHCLOSEDTICKETS;
                this.cmdSearchClosed.TooltipText = cCommonVariables.objLang.LNGSEARCHCLOSEDTICKETS;
                this.cmdMaintenence.Caption = cCommonVariables.objLang.LNGMAINTENANCE;
                this.cmdMaintenence.TooltipText = cCommonVariables.objLang.LNGMAINTENANCE;
                this.cmdHTMLViews.Caption = "HTML " + cCommonVariables.objLang.LNGVIEWS;
                // Built from the caption just set, so it must follow that line.
                this.cmdHTMLViews.TooltipText = cmdHTMLViews.Caption + " - " + cCommonVariables.objLang.LNGHTMLVIEWSTT;
                // FillViews may already have set the caption to the views word plus the current
                // view in parentheses. It is reset only when that suffix is absent, so a language
                // refresh keeps the current view name. Example: with LNGVIEWS "Views", the caption
                // "Views(Open)" contains "Views(" and stays as it is.
                if (!this.cmdViewPopup.Caption.Contains(cCommonVariables.objLang.LNGVIEWS + "("))
                {
                    this.cmdViewPopup.Caption = cCommonVariables.objLang.LNGVIEWS;
                }
                this.cmdViewPopup.TooltipText = cCommonVariables.objLang.LNGVIEWS;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }
#endregion



        #region "Events"

        /// <summary>
        /// Central refresh for the current folder. BindDeleteEvent is true for startup, real folder
        /// switches and settings reloads. It is false for the light refresh after an explorer
        /// activation, which skips the delete monitor, the settings-found splash, the sync compare
        /// message and the view list.
        /// </summary>
        private void RefereshSettingsonFolderSwitch(Microsoft.Office.Interop.Outlook.MAPIFolder objCUrrFolder, bool BindDeleteEvent)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("RefereshSettingsonFolderSwitch", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            // The old monitor is detached and the shared control dictionary cleared before the
            // folder check. Even when the new folder turns out not to be a help desk folder, no
            // monitor stays bound to the previous one.
            if (BindDeleteEvent)
            {
                if (objLORDEVODelete != null)
                {
                    objLORDEVODelete.DetechDeleteItemEvent();
                    objLORDEVODelete = null;
                }
                if (cCommonVariables.objdicControls != null)
                {
                    cCommonVariables.objdicControls.Clear();
                }
            }            
            try
            {
                // Closes any splash left from an earlier refresh, so at most one is ever shown.
                if (objSettingsLoader != null)
                {
                    objSettingsLoader.Close();
                    objSettingsLoader = null;
                }

                LORDEVOCommonCodes.cLORDEVOOutlookCode mcls = new LORDEVOCommonCodes.cLORDEVOOutlookCode();
                // IsLORDEVOOutlookFolder also returns the network path through LORDEVONetworkPAth. Both
                // fields are overwritten on every switch, including a switch to a non help desk
                // folder.
                IsLORDEVOOutlookFolder = mcls.IsLORDEVOOutlookFolder(objCUrrFolder, out LORDEVONetworkPAth,false,false);
                if (IsLORDEVOOutlookFolder)
                {
                    // DeleteSynchCallBackMessage runs first on every refresh into a help desk
                    // folder, before the new settings are built.
                    LORDEVOCommonCodes.cSendMessagetoLORDEVOSynch mobjLORDEVOSync = new LORDEVOCommonCodes.cSendMessagetoLORDEVOSynch();
                    mobjLORDEVOSync.DeleteSynchCallBackMessage();
                    cCommonVariables.oufRoot = objCUrrFolder;
                    // The shared settings are replaced by a new object. Only the name, network
                    // path, entry ID and store ID are filled in before GetJSonSettings loads the
                    // rest.
                    cCommonVariables.objCommonSettings = new LORDEVOCommonCodes.cSettings();
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.Name = objCUrrFolder.Name;
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = LORDEVONetworkPAth;
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.EntrryID = objCUrrFolder.EntryID;
                    cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.StoreID = objCUrrFolder.StoreID;
                    bool IsBassFound = false;

                   
                    // The language object is reloaded before setCaption, because the captions are
                    // read from it.
                    cCommonVariables.setLangObject();
                    setCaption();
                    if (BindDeleteEvent)
                    {
                        // A new monitor is bound only on a full refresh. Its ItemDeleted and
                        // ItemDragDroped events go to LORDEVOTicketDelete_Delete and
                        // LORDEVO_ItemDragDropped.
                        objLORDEVODelete = new bs365.cDeleteMonitor(objCUrrFolder);
                        objLORDEVODelete.ItemDeleted += new bs365.cDeleteMonitor.ItemDeleteCallBack(LORDEVOTicketDelete_Delete);
                        objLORDEVODelete.ItemDragDroped += new bs365.cDeleteMonitor.ItemDragDropedInSameFolder(LORDEVO_ItemDragDropped);
                    }
                    cCommonVariables.objCommonSettings.GetJSonSettings(ref IsBassFound);

                    // IsBassFound is set by GetJSonSettings. Only a full refresh with found
                    // settings sends the compare message and shows the splash, and the next
                    // refresh closes that splash.
                    if (IsBassFound)
                    {
                        if (BindDeleteEvent)
                        {
                            mobjLORDEVOSync.SendMessagetoLORDEVOSynch(cCommonVariables.LORDEVOSynchSendMessage.StartCompareFilesintoLORDEVORoot);

                            objSettingsLoader = new bs365.frmCommonSplash(bs365.cCommonFunctions.ProductName, cCommonVariables.objLang.LNGLOADINGFIRSTTIME);
                            objSettingsLoader.TopMost = true;
                            objSettingsLoader.Show();
                        }
                    }

                    // A non-empty PathToOnlineHelpDesk enables the online ticket commands. An
                    // empty or missing value disables them.
                    string EnableOnlineTicket = cCommonVariables.objCommonSettings.OtherSettings.GetValue("PathToOnlineHelpDesk", cCommonVariables.PropertyDataType.StringType);
                    if (!string.IsNullOrEmpty(EnableOnlineTicket))
                    {
                        blnEnableOnlineTicket = true;
                    }
                    else
                    {
                        blnEnableOnlineTicket = false;
                    }
                }

                // Runs for every folder, including folders that are not help desk folders, so the
                // convert and open buttons are restored when the user leaves one. The view list is
                // refilled only when BindDeleteEvent is true.
                setButtonVisibleState(IsLORDEVOOutlookFolder, LORDEVONetworkPAth, BindDeleteEvent);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Handles the delete monitor's ItemDragDroped event. It looks up the moved post by entry
        /// ID and passes it to CreateTicketSyncSaveCallBack with LORDEVOMoveItemBackandForth. An
        /// empty ID, an item that is not a post, or any exception leaves nothing done.
        /// </summary>
        private void LORDEVO_ItemDragDropped(string EntryID) 
        {
            try
            {
                if (!string.IsNullOrEmpty(EntryID))
                {
                    Outlook._PostItem objPost = OutlookApp.Session.GetItemFromID(EntryID) as Outlook.PostItem;
                    if (objPost != null)
                    {
                        cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.LORDEVOMoveItemBackandForth, ref objPost);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Decides whether an item deleted from the help desk folder may be deleted, through
        /// CancelDelete. Only posts with a positive ticket ID are handled. All others pass with
        /// CancelDelete false.
        /// </summary>
        private void LORDEVOTicketDelete_Delete(object Item, ref bool CancelDelete)
        {
            try
            {
                // The one-shot flag set by DeleteTicketButton. The delete was already confirmed
                // there, so the flag is cleared and CancelDelete is left as the caller passed it.
                if (IgnoreDeleteEvent)
                {
                    IgnoreDeleteEvent = false;
                    return;
                }
                CancelDelete = false;
                if (Item is Microsoft.Office.Interop.Outlook.PostItem)
                {
                    Microsoft.Office.Interop.Outlook._PostItem objPost = Item as Microsoft.Office.Interop.Outlook.PostItem;
                    if (objPost != null)
                    {
                        LORDEVOCommonCodes.cTicket objTicket = new cTicket();
                        objTicket.ReadFromOutlook(objPost, false, "LORDEVOTicketDelete_Delete");

                        // If TicketID cannot be converted to an integer, the exception is caught
                        // with CancelDelete already false, so the delete goes ahead without a
                        // prompt.
                        if (Convert.ToInt32(objTicket.TicketID) > 0)
                        {
                            if (NoDeleteMessage == false)
                            {
                                // On Yes, the ticket's subfolder is cleared, the sync side is told
                                // through DeleteLORDEVOTicketOutlookItem and the Kanban board
                                // drops the ticket. On No, CancelDelete keeps the item.
                                if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNAGDELETETICKET.Replace("[SUBJECT]", '"' + objPost.Subject + '"'), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {

                                    cOutput.ClearSubFolder(objTicket.TicketID);
                                    cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.DeleteLORDEVOTicketOutlookItem, ref objPost);
                                    UpdateHTMLView(objTicket, true);
                                }
                                else
                                {
                                    CancelDelete = true;
                                }
                            }
                            else
                            {
                                // With NoDeleteMessage set, the board is updated without asking
                                // and the flag is cleared, so only one delete is affected.
                                UpdateHTMLView(objTicket, true);
                                NoDeleteMessage = false;
                            }
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sets control visibility for three cases: a help desk folder with a valid network folder,
        /// a help desk folder whose network folder is missing or invalid, and any other folder. The
        /// parameters shadow the fields of the same names, so only the values passed in count. An
        /// empty network path takes the last branch, the same as a folder that is not a help desk
        /// folder.
        /// </summary>
        private void setButtonVisibleState(bool IsLORDEVOOutlookFolder, string LORDEVONetworkPAth, bool GetViews)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("setButtonVisibleState", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                
                if (IsLORDEVOOutlookFolder == true && !string.IsNullOrEmpty(LORDEVONetworkPAth))
                {
                    // In a help desk folder the convert, open and shortcut buttons are hidden on
                    // all three explorer tabs.
                    if (!(bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007))
                    {
                        btnConvertEmail.Visible = false;
                        btnOpenTicket.Visible = false;
                        btnShortCut.Visible = false;

                        btnConvertEmailCalendar.Visible = false;
                        btnOpenTicketCalendar.Visible = false;
                        btnShortcutCalendar.Visible = false;

                        btnConvertTask.Visible = false;
                        btnOpenTask.Visible = false;
                        btnShartcutTask.Visible = false;
                    }

                    if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                    {
                        CmdConvertEmail.Visible = false;
                        CmdOpenTicket.Visible = false;
                        CmdShortCutPFHD.Visible = false;
                    }


                    LORDEVOCommonCodes.cLORDEVO13 objLORDEVO = new LORDEVOCommonCodes.cLORDEVO13();
                    // The folder must exist and also pass IsPFHDNetworkFolder before the
                    // management commands appear.
                    if (System.IO.Directory.Exists(LORDEVONetworkPAth) && objLORDEVO.IsPFHDNetworkFolder(LORDEVONetworkPAth))
                    {
                        if (!(bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007))
                        {
                             btnSettings.Visible = true;
                            btnNewTicket.Visible = true;
                            btnSearch.Visible = true;
                            cmbViews.Visible = true;
                            btnStatistics.Visible = true;
                            menuAdvanced.Visible = true;
                            // The Goto buttons are hidden here. They appear only when the network
                            // folder is missing or invalid, as the way to browse for a new one.
                            btnGotoPFHD.Visible = false;
                            btnGoToLORDEVOCalendar.Visible = false;
                            btnGoToTask.Visible = false;

                            if (blnEnableOnlineTicket == true)
                            {
                                btnOnlineTickets.Visible = true;
                            }
                            else 
                            {
                                btnOnlineTickets.Visible = false;
                            }
 
                        }
                        if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                        {
                            // On Outlook 2007 the management bar is enabled, shown and given
                            // FolderName "*".
                            this.cmdLORDEVOMail.Enabled = true;
                            cmdLORDEVOMail.FolderName = "*";
                            cmdLORDEVOMail.Visible = true;
                            CmdgotoPFHD.Visible = false;
                            if (blnEnableOnlineTicket==true)
                            {
                                this.cmdRetrieveOnlineTickets.Visible = true;
                            }
                            else
                            {
                                this.cmdRetrieveOnlineTickets.Visible = false;
                            }
                        }
                        // The view list is rebuilt only on a full refresh, so a light refresh
                        // keeps the current list and selection.
                        if (GetViews == true)
                        {
                            FillViews(IsLORDEVOOutlookFolder, cCommonVariables.oufRoot);
                        }
                        // Runs on every refresh into a valid help desk folder, light ones
                        // included.
                        StartLORDEVOSyncExe();
                    }
                    else
                    {
                        // The network folder is missing or invalid, so the management commands are
                        // hidden and the Goto buttons, which open the folder browser, are shown.
                        if (!(bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007))
                        {
                            btnSettings.Visible = false;
                            btnNewTicket.Visible = false;
                            btnSearch.Visible = false;
                            cmbViews.Visible = false;
                            btnStatistics.Visible = false;
                            menuAdvanced.Visible = false;
                            btnGotoPFHD.Visible = true;
                            btnGoToLORDEVOCalendar.Visible = true;
                            btnGoToTask.Visible = true;
                        }
                        else
                        {
                            cmdLORDEVOMail.FolderName = "qweqwe";
                            cmdLORDEVOMail.Visible = false;
                            CmdgotoPFHD.Visible = true;
                        }
                    }
                }
                else
                {
                    // Outside help desk folders the convert, open and shortcut buttons are shown
                    // on all three tabs. ShowHideOpenTicketbyCurrentExp, called after a refresh,
                    // then narrows Open Ticket down to the current selection.
                    if (!(bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007))
                    {
                        btnConvertEmail.Visible = true;
                        btnOpenTicket.Visible = true;
                        btnShortCut.Visible = true;
                        btnConvertEmailCalendar.Visible = true;
                        btnOpenTicketCalendar.Visible = true;
                        btnShortcutCalendar.Visible = true;
                        btnShartcutTask.Visible = true;
                        btnConvertTask.Visible = true;
                        btnOpenTask.Visible = true;
                    }
                    if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                    {
                        
                        // Outlook 2007 gets the same set of commands on the standard command bar.
                        CmdConvertEmail.Visible = true;
                        CmdOpenTicket.Visible = true;
                        CmdShortCutPFHD.Visible = true;
                        this.CmdgotoPFHD.Visible = false;
                        this.LORDEVOStandardCommands.Visible = true;


                    }

                    // For versions other than 2007, the management ribbon controls are hidden and
                    // the 2007 command bar buttons are switched off as well.
                    if (!(bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007))
                    {
 
                        btnNewTicket.Visible = false;
                        btnSearch.Visible = false;
                        cmbViews.Visible = false;
                        btnStatistics.Visible = false;
                        menuAdvanced.Visible = false;
                        btnSettings.Visible = false;
                        btnGotoPFHD.Visible = false;
                        btnGoToLORDEVOCalendar.Visible = false;
                        btnGoToTask.Visible = false;

                        this.CmdShortCutPFHD.Visible = false;
                        this.CmdConvertEmail.Visible = false;
                    }

                    if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                    {
                        cmdLORDEVOMail.FolderName = "qweqwe";
                        cmdLORDEVOMail.Visible = false;
                        CmdgotoPFHD.Visible = false;
                        
                    }
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Calls CallLORDEVOSyncexe with an empty argument and false. Failures are reported and not
        /// passed on, so a refresh always finishes.
        /// </summary>
        private void StartLORDEVOSyncExe()
        {
            try
            {
                LORDEVOCommonCodes.cLORDEVO13 objLORDEVO = new LORDEVOCommonCodes.cLORDEVO13();
                objLORDEVO.CallLORDEVOSyncexe("", false);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Shared by the mail explorer button and the mail-read and appointment inspector buttons.
        /// </summary>
        private void btnConvertEmail_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnConvertEmail_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                convertEmail();               
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Does not convert anything itself. It makes sure the help desk folder and its network
        /// path are known, offering a browse through SetLORDEVOOutlookFolder(true), and then calls
        /// CallLORDEVOSyncexe with "Ticket".
        /// </summary>
        private void convertEmail()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("convertEmail", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            bool IsPFHDFolderPresent = false;
            try
            {
                LORDEVOCommonCodes.cLORDEVO13 objLORDEVO = new LORDEVOCommonCodes.cLORDEVO13();
                if (cCommonVariables.oufRoot != null)
                {
                    //Folder found
                    if (System.IO.Directory.Exists(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath))
                    {
                        IsPFHDFolderPresent = true;
                    }
                    else
                    {
                        IsPFHDFolderPresent = false;
                        // The network path of a known root no longer exists. Choosing Yes runs the
                        // browse and marks the folder as present, but the path is checked again
                        // before anything is called.
                        if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOFINDOHDFOLDER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(true);
                            IsPFHDFolderPresent = true;
                        }
                    }
                }
                else
                {
                    IsPFHDFolderPresent = false;
                    if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOFINDOHDFOLDER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        IsPFHDFolderPresent = true;
                        cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(true);
                        // After a successful browse from the no-root state, the active explorer
                        // switches to the newly known root folder.
                        if (cCommonVariables.oufRoot != null)
                        {
                            OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                        }
                    }
                }

                if (IsPFHDFolderPresent == true)
                {
                    // Checked again because a cancelled or invalid browse can leave the path
                    // missing. In that case nothing happens and no error is shown.
                    if (System.IO.Directory.Exists(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath))
                    {
                        objLORDEVO.CallLORDEVOSyncexe("Ticket", false);
                    }
                }

            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// A new cRootExplorer is stored in cCommonVariables.objExplorer before the full refresh.
        /// The Open Ticket check comes after the refresh, because the refresh sets
        /// IsLORDEVOOutlookFolder and shows btnOpenTicket by default outside help desk folders.
        /// </summary>
        private void adxOutlookEvents_ExplorerFolderSwitch(object sender, object explorer)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxOutlookEvents_ExplorerFolderSwitch", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                if (OutlookApp.ActiveExplorer() != null)
                {
                    if (OutlookApp.ActiveExplorer().CurrentFolder != null)
                    {
                        cCommonVariables.objExplorer = new cRootExplorer(OutlookApp.ActiveExplorer(), true);
                        RefereshSettingsonFolderSwitch(OutlookApp.ActiveExplorer().CurrentFolder, true);
                        ShowHideOpenTicketbyCurrentExp();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rechecks Open Ticket visibility each time the selection changes. Any exception is
        /// ignored.
        /// </summary>
        private void adxOutlookEvents_ExplorerSelectionChange(object sender, object explorer)
        {
            try
            {
                ShowHideOpenTicketbyCurrentExp();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Outlook 2007 command bar route to the same conversion as the ribbon buttons.
        /// </summary>
        private void CmdConvertEmail_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CmdConvertEmail_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                convertEmail();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Acts only when exactly one item is selected. With none or several, nothing happens. The
        /// finally block releases the explorer and forces a collection so Outlook's COM references
        /// are freed.
        /// </summary>
        private void btnOpenTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnOpenTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }

            Outlook.Explorer objExp = null;
            try
            {
                objExp = OutlookApp.ActiveExplorer();
                if (objExp.Selection.Count == 1)
                {
                    object objitem;
                    objitem = objExp.Selection[1];
                    if (objitem != null)
                    {
                        OpenTicket(objExp.Selection[1]);
                    }
                    Marshal.ReleaseComObject(objitem);

                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objExp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExp);
                }
                GC.Collect();
            }           
        }

        /// <summary>
        /// Uses the same folder check as convertEmail, but with a fixed English prompt. Even after
        /// a successful browse, the ticket opens only if oufRoot is non-null.
        /// </summary>
        private void OpenTicket(object currentItem)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("OpenTicket", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {                
                bool IsPFHDFolderPresent = false;
                LORDEVOCommonCodes.cLORDEVO13 objLORDEVO = new LORDEVOCommonCodes.cLORDEVO13();
                if (cCommonVariables.oufRoot != null)//Folder found
                {
                    if (System.IO.Directory.Exists(cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath))//Folder found
                    {
                        IsPFHDFolderPresent = true;
                    }
                    else
                    {
                        IsPFHDFolderPresent = false;
                        if (bs365.cCommonFunctions.ShowMessageBox("Not able to find Folder HelpDesk outlook folder, do you want to browse?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(true);
                            IsPFHDFolderPresent = true;
                        }
                    }
                }
                else
                {
                    IsPFHDFolderPresent = false;
                    if (bs365.cCommonFunctions.ShowMessageBox("Not able to find Folder HelpDesk outlook folder, do you want to browse?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(true);
                        IsPFHDFolderPresent = true;
                    }
                   
                }

                if (IsPFHDFolderPresent == true)
                {
                    if (cCommonVariables.oufRoot != null)
                    {
                        // A successful open sets IsLORDEVOOutlookFolder to true, which changes
                        // later Open Ticket visibility and the pane decisions until the next
                        // refresh.
                        if (objLORDEVO.OpenTicket(currentItem))
                        {
                            this.IsLORDEVOOutlookFolder = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// The Shortcut button navigates to the help desk root, where the Goto buttons open the
        /// folder browser instead.
        /// </summary>
        private void btnShortCut_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnShortCut_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                GoToPFHD();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Navigates Outlook to the help desk root folder. If the root is unknown, settings are
        /// re-read and the folder reloaded, and only then is the user offered a browse.
        /// </summary>
        private void GoToPFHD()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("GoToPFHD", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                if (cCommonVariables.oufRoot == null)
                {
                    cCommonVariables.ReadRegSettings();
                    LoadRootFolder();
                }
                if (cCommonVariables.oufRoot == null)
                {
                    if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGFAILEDTOFINDOHDFOLDER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(true);
                    }
                }

                if (cCommonVariables.oufRoot != null)
                {
                    // With several explorer windows, the one already showing the root, matched by
                    // entry ID, is brought to the front. If none matches, the active explorer
                    // switches folder.
                    if (OutlookApp.Explorers.Count > 1)
                    {
                        bool Found = false;
                        foreach (Outlook.Explorer objInspactor in OutlookApp.Explorers)
                        {
                            if (objInspactor.CurrentFolder.EntryID == cCommonVariables.oufRoot.EntryID)
                            {
                                objInspactor.Activate();
                                Found = true;
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objInspactor);
                        }
                        if (Found == false)
                        {
                            OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                        }
                    }
                    else
                    {
                        OutlookApp.ActiveExplorer().CurrentFolder = cCommonVariables.oufRoot;
                    }
                }
            }
            catch {}
        }

        /// <summary>
        /// Inspector version of Open Ticket, using the item open in the active inspector. The
        /// appointment inspector button is wired to this handler too.
        /// </summary>
        private void btninsMailOpenTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btninsMailOpenTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Inspector objInsp = null;
            try
            {
                objInsp = OutlookApp.ActiveInspector();
                object objitem;
                objitem = objInsp.CurrentItem;
                if (objitem != null)
                {
                    OpenTicket(objitem);
                    Marshal.ReleaseComObject(objitem);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objInsp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objInsp);
                }
                GC.Collect();
            }           
        }

        /// <summary>
        /// Outlook 2007 version of btnOpenTicket_OnClick. It acts only on a selection of exactly
        /// one item.
        /// </summary>
        private void CmdOpenTicket_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CmdOpenTicket_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Explorer objExp = null;
            
            try
            {
                objExp = OutlookApp.ActiveExplorer();
                if (objExp.Selection.Count == 1)
                {
                    object objitem;
                    objitem = objExp.Selection[1];
                    if (objitem != null)
                    {
                        OpenTicket(objitem);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objitem);  
                    }                
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objExp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExp);
                }
                GC.Collect();
            }           
        }

        /// <summary>
        /// Ribbon route to NewTicket. cmdNewTicket_Click is the Outlook 2007 route.
        /// </summary>
        private void btnNewTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnNewTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                NewTicket();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Lets the user pick the help desk network folder and stores it for the folder that is
        /// current in the active explorer, not necessarily oufRoot. Cancelling, a folder that does
        /// not exist, or a folder that fails IsPFHDNetworkFolder stops it before anything is
        /// stored. It does not refresh the buttons itself.
        /// </summary>
        private void BrowseFHNWFolder()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("subBrowsePFHNWFolder", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
               try
                {
                    string strPath = "";
                    if (PFHDNetworkBrowse != null)
                    {
                        // Without the New Folder button, only existing folders can be chosen.
                        PFHDNetworkBrowse.ShowNewFolderButton = false;
                        PFHDNetworkBrowse.Description = cCommonVariables.objLang.LNGSELECTNETWORKFOLDER.Replace("[APP]", "Folder HelpDesk");
                        if (PFHDNetworkBrowse.ShowDialog() == DialogResult.OK)
                        {
                            strPath = PFHDNetworkBrowse.SelectedPath;
                        }
                    }

                    if (string.IsNullOrEmpty(strPath))
                    {
                        return;
                    }
                    if (!System.IO.Directory.Exists(strPath))
                    {
                        return;
                    }
                    LORDEVOCommonCodes.cLORDEVO13 cls = new LORDEVOCommonCodes.cLORDEVO13();
                    if (!cls.IsPFHDNetworkFolder(strPath))
                    {
                        // The rejection message reuses the selection prompt text rather than a
                        // separate error text.
                        bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGSELECTNETWORKFOLDER.Replace("[APP]", "Folder HelpDesk"), MessageBoxButtons.OK);                        
                        return;
                    }
                    Outlook.Explorer objExplorer = OutlookApp.ActiveExplorer();
                    Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = objExplorer.CurrentFolder;
                    if (objFolder != null)
                    {
                        // The path, without its trailing separator, is written into the Outlook
                        // folder's description and into the settings.
                        strPath = bs365.cCommonFunctions.ClearEndSlash(strPath);
                        cCommonVariables.AddPathInFolderDescription(objFolder, strPath);
                        cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
                        bool IsBassFound = false;
                        // GetJSonSettings reloads the settings and can overwrite NetworkPath,
                        // which is why the chosen path is set again before SaveJsonSetting.
                        cCommonVariables.objCommonSettings.GetJSonSettings(ref IsBassFound);
                        cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strPath;
                        cCommonVariables.objCommonSettings.SaveJsonSetting();
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExplorer);
                }
                catch (Exception ex)
                {
                    bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
                }            
        }

        /// <summary>
        /// The Goto buttons, shown only when a help desk folder has no valid network folder, open
        /// the network folder browser.
        /// </summary>
        private void btnGotoPFHD_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnGotoPFHD_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                BrowseFHNWFolder();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends only ShowConfiguration to the sync side. Nothing here waits for a reply.
        /// </summary>
        private void btnSettings_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnSettings_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowConfiguration);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends ShowStatisitics through RunSynchByMessage, the same as cmdStatistics_Click.
        /// </summary>
        private void btnStatistics_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnStatistics_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowStatisitics);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends ShowSearchClosedTickesScreen, the same as cmdSearchClosed_Click.
        /// </summary>
        private void btnSearchClosedTickets_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnSearchClosedTickets_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowSearchClosedTickesScreen);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Ribbon route to DeleteTicketButton. cmdDeleteTicket_Click is the Outlook 2007 route.
        /// </summary>
        private void btnDeleteTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnDeleteTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                DeleteTicketButton();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }            
        }

        /// <summary>
        /// Deletes the selected tickets in two passes. First it collects the entry IDs of the
        /// selected posts, then it re-fetches each post by ID and deletes it. The deletes therefore
        /// do not depend on the Selection collection, which can change as items are removed.
        /// </summary>
        public void DeleteTicketButton()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("DeleteTicketButton", "LORDEVOSyncLoader.frmMain", "", ""))
            {
                return;
            }
            try
            {
                Microsoft.Office.Interop.Outlook._PostItem objPost = null;
                int iCount = bs365.cCommonFunctions.OutlookApp.ActiveExplorer().Selection.Count;
                if (iCount > 0)
                {
                    List<string> lstEntryIDs = new List<string>();
                    // Selection is 1-based. objPost is reset after each pass, so an item that is
                    // not a post never reuses the previous post.
                    for (int i = 1; i <= iCount; i++)
                    {
                        try
                        {
                            if (OutlookApp.ActiveExplorer().Selection[i] is Microsoft.Office.Interop.Outlook.PostItem)
                            {
                                objPost = OutlookApp.ActiveExplorer().Selection[i] as Microsoft.Office.Interop.Outlook.PostItem;
                            }
                        }
                        catch
                        {

                        }
                        if (objPost != null)
                        {
                            lstEntryIDs.Add(objPost.EntryID);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                            System.GC.Collect();
                        }
                        objPost = null;

                    }

                    // Several posts get a single confirmation for all of them, and declining it
                    // deletes nothing. A single post gets a prompt naming its subject further
                    // down.
                    if (lstEntryIDs.Count > 1)
                    {
                        if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGMUTIPLETICKETDELETMESSAGE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    for (int i = 0; i < lstEntryIDs.Count; i++)
                    {
                        try
                        {
                            objPost = OutlookApp.Session.GetItemFromID(lstEntryIDs[i].ToString()) as Microsoft.Office.Interop.Outlook.PostItem;
                        }
                        catch
                        {
                        }
                        if (objPost != null)
                        {
                            LORDEVOCommonCodes.cTicket objTicket = new cTicket();
                            objTicket.ReadFromOutlook(objPost, false, "LORDEVOTicketDelete_Delete");

                            // Posts with a ticket ID of 0 or less are skipped without a prompt.
                            // Example: three selected posts, one without a ticket ID, give one
                            // group confirmation, after which two are deleted and one stays.
                            if (Convert.ToInt32(objTicket.TicketID) > 0)
                            {
                                bool IsAllowToDelete = false;
                                if (lstEntryIDs.Count == 1)
                                {
                                    if (bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGNAGDELETETICKET.Replace("[SUBJECT]", '"' + objPost.Subject + '"'), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        IsAllowToDelete = true;
                                    }
                                }
                                else
                                {
                                    IsAllowToDelete = true;
                                }
                                if (IsAllowToDelete == true)
                                {
                                    cOutput.ClearSubFolder(objTicket.TicketID);
                                    cCommonVariables.CreateTicketSyncSaveCallBack(cCommonVariables.LORDEVOSynchSendMessage.DeleteLORDEVOTicketOutlookItem, ref objPost);
                                    UpdateHTMLView(objTicket,true);
                                    // Set just before Delete, so the delete monitor's handler
                                    // consumes the flag and does not ask a second time.
                                    IgnoreDeleteEvent = true;
                                    objPost.Delete();
                                }
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                            System.GC.Collect();                            
                        }                        
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends CopySelectedTicket. Which ticket is copied is decided on the sync side, not here.
        /// </summary>
        private void btnCopyTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnCopyTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.CopySelectedTicket);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 
        }

        /// <summary>
        /// Sends ShowPrintMutipleTicketForm, the same as cmdPrintMultipyTickets_Click.
        /// </summary>
        private void btnPrintMutipleTickets_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnPrintMutipleTickets_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowPrintMutipleTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends ShowMassEmailForm, the same as cmdMassEmail_Click.
        /// </summary>
        private void btnMassEmail_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnMassEmail_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowMassEmailForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 

        }

        /// <summary>
        /// Sends ShowGetOnlineTicketForm, the same as cmdRetrieveOnlineTickets_Click.
        /// </summary>
        private void btnOnlineTickets_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnOnlineTickets_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowGetOnlineTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 
        }
        /// <summary>
        /// Outlook 2010 and 2013 switch the management ribbon controls, and 2007 switches the whole
        /// command bar. For any other version this method changes nothing.
        /// </summary>
        private void HideShowButton(bool Show)
        {
            if ((bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2010) ||
                (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2013))
            {
                this.btnNewTicket.Visible = Show;
                this.btnSettings.Visible = Show;
                this.btnStatistics.Visible = Show;
                this.btnSearch.Visible = Show;
                this.cmbViews.Visible = Show;
                this.menuAdvanced.Visible = Show;
            }
            else if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
            {
                cmdLORDEVOMail.Enabled = Show;
                if (Show)
                {
                    cmdLORDEVOMail.FolderName = "*";
                }
                else
                {
                    cmdLORDEVOMail.FolderName = "qweqwe";
                }
                cmdLORDEVOMail.Visible = Show;
            }
        }

        /// <summary>
        /// Maps a command from the LORDEVOClientCallBackFile callback onto button state or
        /// refreshes. The entry ID is used only by RefereshReadingPane.
        /// </summary>
        private void ProcessCallback(cCommonVariables.LORDEVOClientCallBack Command, string EntryID)
        {
            switch (Command)
            {
                case cCommonVariables.LORDEVOClientCallBack.HideButton:
                    HideShowButton(false);
                    break;
                case cCommonVariables.LORDEVOClientCallBack.ShowButton:
                    HideShowButton(true);
                    break;
                case cCommonVariables.LORDEVOClientCallBack.DisableOnlineTicketButton:
                    this.btnOnlineTickets.Visible = false;
                    this.cmdRetrieveOnlineTickets.Visible = false;
                    break;
                case cCommonVariables.LORDEVOClientCallBack.EnableOnlineTicketButton:
                    this.btnOnlineTickets.Visible = true;
                    this.cmdRetrieveOnlineTickets.Visible = true;
                    break;
                case cCommonVariables.LORDEVOClientCallBack.RefereshReadingPane:
                    RefreshAllopenTickets(EntryID);
                    break;
                case cCommonVariables.LORDEVOClientCallBack.ReloadLoadSettings:
                    ReloadLoadSettings();
                    break;
            }
        }

        /// <summary>
        /// Does something only while a help desk folder is current. It reruns the full refresh on
        /// the active folder and then reloads the Kanban view's settings and tasks.
        /// </summary>
        private void ReloadLoadSettings()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("ReloadLoadSettings", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            if (IsLORDEVOOutlookFolder)
            {
                Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = OutlookApp.ActiveExplorer().CurrentFolder;
                this.RefereshSettingsonFolderSwitch(objFolder, true);
                // When the folder is still a help desk folder, the refresh stored this same object
                // in cCommonVariables.oufRoot, so it is released only when the refresh rejected
                // it.
                if (!IsLORDEVOOutlookFolder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objFolder);
                }
                if (objHTMLView != null && !objHTMLView.IsDisposed)
                {
                    objHTMLView.LoadSettingsandTasks();
                }
            }
        }

        /// <summary>
        /// Refreshes every open inspector whose ticket pane shows a post, passing the changed entry
        /// ID on. Then, if the Kanban view is open, it re-reads that ticket, fills in missing
        /// lookup IDs and updates its card.
        /// </summary>
        private void RefreshAllopenTickets(string strEntryID)
        {
            foreach (Inspector objInsp in OutlookApp.Inspectors)
            {
                if (objInsp != null)
                {
                    ADXOlForm objForm = this.frmCustomProperties.GetForm(objInsp);
                    if (objForm != null)
                    {
                        if (objForm is frmFHDHTML)
                        {
                            frmFHDHTML objFHDHTML = objForm as frmFHDHTML;
                            if (objInsp.CurrentItem is Microsoft.Office.Interop.Outlook.PostItem)
                            {
                                Microsoft.Office.Interop.Outlook.PostItem objPost = objInsp.CurrentItem as Microsoft.Office.Interop.Outlook.PostItem;
                                if (objPost != null)
                                {
                                    objFHDHTML.RefreshCustomForm(objPost,strEntryID);
                                    // With a single inspector open, that window is brought back to
                                    // the front after the refresh.
                                    if (OutlookApp.Inspectors.Count == 1)
                                    {
                                        objInsp.Activate();
                                    }
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                                    objPost = null;
                                    System.GC.Collect();
                                }
                            }
                        }
                    }
                }
                // Each inspector reference from the enumeration is released after use, whether or
                // not it had a pane.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(objInsp);
            }
            
            //Refresh Forms
            if (objHTMLView != null && !objHTMLView.IsDisposed)
            {
                // A missing or non-post entry ID gives null, and the board is then left unchanged.
                Microsoft.Office.Interop.Outlook.PostItem objPost = OutlookApp.Session.GetItemFromID(strEntryID) as Microsoft.Office.Interop.Outlook.PostItem;
                if (objPost != null)
                {
                    LORDEVOCommonCodes.cTicket objTicket = new cTicket();
                    objTicket.ReadFromOutlook(objPost, false, "Updating Kanban board after item save");
                    this.UpdateUserProperties(objPost, objTicket);
                    UpdateHTMLView(objTicket,false);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                }
            }
        }

        /// <summary>
        /// Fills problem type, responsible and caller IDs that are still 0 by looking up the item's
        /// user properties by name. Example: a ProblemType.ID of 0 and a "Problem Type" property
        /// "Network" lead to GetProjectByName("Network"), and its ID is copied in. A null lookup
        /// leaves the ID at 0.
        /// </summary>
        public void UpdateUserProperties(Outlook._PostItem ouiPostItem, LORDEVOCommonCodes.cTicket objTicket)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("UpdateUserProperties", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                bs365.cOutlookCode objOlookCode = new bs365.cOutlookCode();

                if (objTicket.ProblemType.ID == 0)
                {
                    string strLookup_Val = objOlookCode.getOutlookItemUserPropety(ouiPostItem, "Problem Type", "", Outlook.OlUserPropertyType.olText);
                    if (!string.IsNullOrEmpty(strLookup_Val))
                    {
                        SyvaNia.cProjectProps objProjProps = SyvaNia.RENTERAStatic.GetProjectByName(strLookup_Val);
                        if (objProjProps != null)
                        {
                            objTicket.ProblemType.ID = objProjProps.ID;
                        }
                    }
                }

                if (objTicket.Responsible.ID == 0)
                {
                    string strLookup_Val = objOlookCode.getOutlookItemUserPropety(ouiPostItem, "Responsible", "", Outlook.OlUserPropertyType.olText);
                    if (!string.IsNullOrEmpty(strLookup_Val))
                    {
                        // The responsible lookup result is used directly. If it throws, the
                        // exception is reported and the caller ID further down is not filled.
                        objTicket.Responsible.ID = SyvaNia.RENTERAStatic.GetResponsibleObjByName(strLookup_Val).ID;
                    }
                }                

                if (objTicket.Caller.ID == 0)
                {
                    string strLookup_Val = objOlookCode.getOutlookItemUserPropety(ouiPostItem, "Caller name", "", Outlook.OlUserPropertyType.olText);
                    if (!string.IsNullOrEmpty(strLookup_Val))
                    {
                        objTicket.Caller.ID = SyvaNia.RENTERAStatic.GetExtraValueIDByName(strLookup_Val);
                    }
                }
            }
            catch(Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }


        /// <summary>
        /// Handles every .txt file found in appFolder on each 800 ms tick. Four known file names go
        /// to helpers, one is parsed here as a command, and other names are ignored and left in
        /// place.
        /// </summary>
        private void timCallBack_Tick(object sender, EventArgs e)
        {
            try
            {
                
                DirectoryInfo di = new DirectoryInfo(appFolder);
                FileInfo[] rgFiles = di.GetFiles("*.txt");
                foreach (FileInfo fi in rgFiles)
                {
                    string EntryID = "";
                    switch (fi.Name)
                    {
                        // Only this file falls through to the command parsing below the switch. A
                        // failed LogAndCheck on any known file ends the whole tick.
                        case "LORDEVOClientCallBackFile.txt":
                            if (!bs365.cCommonFunctions.LogAndCheck("timCallBack_Tick.LORDEVOClientCallBackFile", "FolderHelpDeskClientTool.AddinModule", "", ""))
                            {
                                return;
                            }
                            break;
                        case "ClientHTMLBOdyCallBack.txt":
                            if (!bs365.cCommonFunctions.LogAndCheck("timCallBack_Tick.ClientHTMLBOdyCallBack", "FolderHelpDeskClientTool.AddinModule", "", ""))
                            {
                                return;
                            }
                            UpdateBody(fi);
                            // The helper reads and deletes the file itself, so the loop moves
                            // straight to the next file.
                            continue;
                        case "ClientemailConvertedmove.txt":
                            if (!bs365.cCommonFunctions.LogAndCheck("timCallBack_Tick.ClientMovetoConverted", "FolderHelpDeskClientTool.AddinModule", "", ""))
                            {
                                return;
                            }
                            MoveEmailAfterConversion(fi);
                            continue;
                        case "AvoidChangeEvent.txt":
                            if (!bs365.cCommonFunctions.LogAndCheck("timCallBack_Tick.AvoidChangeEvent", "FolderHelpDeskClientTool.AddinModule", "", ""))
                            {
                                return;
                            }
                            SetIgnoreChangeEventVariable(fi);
                            continue;
                        // Shares a helper with AvoidChangeEvent. The file's text, not its name,
                        // decides the flag value.
                        case "StopAvoidingChangeEvent.txt":
                            if (!bs365.cCommonFunctions.LogAndCheck("timCallBack_Tick.AvoidChangeEvent", "FolderHelpDeskClientTool.AddinModule", "", ""))
                            {
                                return;
                            }
                            SetIgnoreChangeEventVariable(fi);
                            continue;
                        default:
                            continue;
                    }

                    string message = "";
                    using (StreamReader tr = fi.OpenText())
                    {
                        message = tr.ReadToEnd();
                        tr.Close();
                    }
                    // The text is either a bare number or number@bz365@entry ID. Example:
                    // "3@bz365@X" gives command 3 and EntryID "X", and "3" alone gives command 3
                    // with an empty EntryID.
                    if (message.Contains("@bz365@"))
                    {
                        string[] arrString = Regex.Split(message, "@bz365@");
                        message = arrString[0].ToString();
                        EntryID = arrString[1].ToString();

                    }
                    // Non-numeric text throws before the file is deleted. The outer catch then
                    // ends the tick and the same file is read again on the next tick.
                    int command = Convert.ToInt32(message);
                    try
                    {
                        fi.Delete();
                    }
                    catch { }
                    // The integer is cast straight to LORDEVOClientCallBack. A value with no case in
                    // ProcessCallback is ignored.
                    ProcessCallback((cCommonVariables.LORDEVOClientCallBack)command, EntryID);
                }
            }
            catch 
            {
            }

        }

        /// <summary>
        /// Sets IgnoreChangeEvent to true only when the file's whole text is exactly "Start". Any
        /// other text, including "Start" followed by a newline, sets it to false. The file is
        /// deleted only after a successful read.
        /// </summary>
        private void SetIgnoreChangeEventVariable(FileInfo fi)
        {
            try
            {
                using (StreamReader tr = fi.OpenText())
                {
                    string message = tr.ReadToEnd();
                    tr.Close();
                    if (message == "Start")
                    {
                        IgnoreChangeEvent = true;
                    }
                    else
                    {
                        IgnoreChangeEvent = false;
                    }
                }
                fi.Delete();
            }
            catch { }
        }

        private void MoveEmailAfterConversion(FileInfo fi)
        {
            try
            {
                bs365.cOutlookCode mobjCode = new bs365.cOutlookCode();
                bs365.cRedemption rd = new bs365.cRedemption();

                StreamReader tr = fi.OpenText();
                string message = tr.ReadToEnd();
                tr.Close();
                tr = null;
                fi.Delete();
                string[] arrString = Regex.Split(message, "@bz365@");
                string EntryID = arrString[0];
                string RootFolderEntryID = arrString[1];
                string RootFolderStoreID = arrString[2];
                MAPIFolder objRoot = OutlookApp.GetNamespace("MAPI").GetFolderFromID(RootFolderEntryID, RootFolderStoreID);
                Redemption.RDOFolder2 objRdoRootFolder = rd.GetRDOFolder(objRoot) as Redemption.RDOFolder2;
                Redemption.RDOFolder objConverted = objRdoRootFolder.Folders["Converted"] as Redemption.RDOFolder;
                // Looked up in the root's store. dynamic lets Move be called whether the item is
                // mail, an appointment or a task.
                dynamic objItem = OutlookApp.Session.GetItemFromID(EntryID, RootFolderStoreID);
                if (objRoot != null)
                {
                    Microsoft.Office.Interop.Outlook.MAPIFolder oufConverted = null;
                    //Find Converted folder
                    oufConverted = bs365.cCommonFunctions.GetSubFolder(objRoot, "Converted", false);
                    if (oufConverted == null)
                    {
                        try
                        {
                            oufConverted = mobjCode.getFolderFromOutlookPath(System.IO.Path.Combine(objRoot.FolderPath, "Converted"));
                        }
                        catch { }
                    }

                    if (oufConverted == null)
                    {
                        oufConverted = objRoot.Folders.Add("Converted", System.Type.Missing);
                    }
                    if (oufConverted != null)
                    {
                        // Move returns the moved item, which replaces the original reference.
                        objItem = objItem.Move(oufConverted);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oufConverted);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRoot);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void UpdateBody(FileInfo fi)
        {
            try
            {

                StreamReader tr = fi.OpenText();
                string message = tr.ReadToEnd();
                tr.Close();
                tr = null;
                fi.Delete();
                string[] arrString = Regex.Split(message, "@bz365@");
                // Inspectors that have no ticket pane or do not hold a post are skipped.
                foreach (Inspector objInsp in OutlookApp.Inspectors)
                {
                    if (objInsp != null)
                    {
                        ADXOlForm objForm = this.frmCustomProperties.GetForm(objInsp);
                        if (objForm != null)
                        {
                            if (objForm is frmFHDHTML)
                            {
                                if (objInsp.CurrentItem is Microsoft.Office.Interop.Outlook.PostItem)
                                {
                                    Microsoft.Office.Interop.Outlook.PostItem objPost = objInsp.CurrentItem as Microsoft.Office.Interop.Outlook.PostItem;
                                    frmFHDHTML objFHDHTML = objForm as frmFHDHTML;
                                    if (objPost != null)
                                    {
                                        if (objFHDHTML.IsItem(objPost, arrString[0]))
                                        {
                                            objFHDHTML.SetHTMLBody(objPost, arrString[1]);
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                                            objPost = null;
                                            System.GC.Collect();
                                            break;
                                        }
                                        else
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                                            objPost = null;
                                            System.GC.Collect();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            
           }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }

        }

        /// <summary>
        /// Lists the folder's custom views, skipping views with Standard set, in the ribbon
        /// drop-down or, on Outlook 2007, in the popup, and selects the current one. Outside help
        /// desk folders only the drop-down is cleared.
        /// </summary>
        private void FillViews(bool _IsLORDEVOOutlookFolder, Outlook.MAPIFolder oufCurrent)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("FillViews", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                if (_IsLORDEVOOutlookFolder)
                {
                    this.cmbViews.Items.Clear();
                    this.cmdViewPopup.Controls.Clear();
                    LORDEVOCommonCodes.cLORDEVOOutlookCode objOutLook = new LORDEVOCommonCodes.cLORDEVOOutlookCode();
                    string CurrentView = "";
                    // The name of the current view is trimmed and compared case-insensitively.
                    CurrentView = oufCurrent.CurrentView.Name;
                    CurrentView = CurrentView.Trim();
                    int i = 0;
                    int SelectIndex = 0;
                    foreach (Outlook.View objView in oufCurrent.Views)
                    {
                        if (objView.Standard == false)
                        {
                            if (CurrentView.ToLower() == objView.Name.ToLower())
                            {
                                // i counts listed views only. Example: views A (standard), B and
                                // C, with C current, give B index 0 and C index 1, so SelectIndex
                                // is 1. If no view matches, index 0 stays selected.
                                SelectIndex = i;
                                if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007 ||
                                    bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2003)
                                {
                                    this.cmdViewPopup.Caption = cCommonVariables.objLang.LNGVIEWS + "(" + CurrentView + ")";
                                }
                            }
                            if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007)
                            {
                                ADXCommandBarButton objViews = new ADXCommandBarButton();
                                // Button tags and ribbon ids are "LORDEVO12" plus the view name. For
                                // example, a view "Open" gets the id "LORDEVO12Open".
                                objViews.Tag = "LORDEVO12" + objView.Name;
                                objViews.Caption = objView.Name;
                                this.cmdViewPopup.Controls.Add(objViews);
                                objViews.Click += new ADXClick_EventHandler(this.objButtonViews_Click);
                                cmdViewPopup.Enabled = true;
                            }
                            else
                            {
                                ADXRibbonItem rbnItem = new ADXRibbonItem();
                                rbnItem.Id = "LORDEVO12" + objView.Name;
                                rbnItem.Caption = objView.Name;
                                this.cmbViews.Items.Add(rbnItem);
                            }
                            i++;
                        }
                    }
                    cmbViews.SelectedItemIndex = SelectIndex;

                    if (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007 ||
                        bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2003)
                    {
                        // On Outlook 2007 and 2003, a zero-size topmost splash is shown and closed
                        // right after the list is rebuilt.
                        bs365.frmCommonSplash frm = new bs365.frmCommonSplash("", "");
                        frm.Width = 0;
                        frm.Height = 0;
                        frm.TopMost = true;
                        frm.Show();
                        frm.Close();
                    }
                }
                else
                {
                    this.cmbViews.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// The button caption is the view name, which ApplyView looks up on the active explorer's
        /// folder.
        /// </summary>
        private void objButtonViews_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("objButtonViews_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                ADXCommandBarButton objbtn = (ADXCommandBarButton)sender;
                Microsoft.Office.Interop.Outlook.Explorer objExplorer = OutlookApp.ActiveExplorer();
                Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = objExplorer.CurrentFolder;
                ApplyView(objbtn.Caption, objFolder);
                if (objExplorer != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExplorer);
                }
                if (objFolder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objFolder);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Applies a view by name. An unknown name throws and the error is ignored without any
        /// message, so the view stays unchanged.
        /// </summary>
        private void ApplyView(string ViewName, Outlook.MAPIFolder objfolder)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmbViews_OnAction", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                objfolder.Views[ViewName].Apply();
                cLORDEVOOutlookCode objLORDEVO = new cLORDEVOOutlookCode();
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drop-down items carry the view name as their caption, so selectedIndex picks the name
        /// that ApplyView uses.
        /// </summary>
        private void cmbViews_OnAction(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmbViews_OnAction", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                ADXRibbonItem objSelectedView = (ADXRibbonItem)this.cmbViews.Items[selectedIndex];
                Microsoft.Office.Interop.Outlook.Explorer objExplorer = OutlookApp.ActiveExplorer();
                Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = objExplorer.CurrentFolder;
                ApplyView(objSelectedView.Caption, objFolder);
                if (objExplorer != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExplorer);
                }
                if (objFolder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objFolder);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Sends ShowSearchTicketForm, the same as cmdSearchTicket_Click.
        /// </summary>
        private void btnSearch_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnSearch_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowSearchTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Outlook 2007 route to GoToPFHD.
        /// </summary>
        private void CmdShortCutPFHD_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CmdShortCutPFHD_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                GoToPFHD();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Outlook 2007 route to the network folder browser.
        /// </summary>
        private void CmdgotoPFHD_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("CmdgotoPFHD_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                BrowseFHNWFolder();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void SetLORDEVOPane(object inspectorObj)
        {
            bool ShowLORDEVO = true;
            try
            {
                Microsoft.Office.Interop.Outlook.PostItem objPost = null;
                if (IsLORDEVOOutlookFolder == true)
                {
                    ShowLORDEVO = true;

                    Outlook.Inspector objInsp = null;                    
                    if (inspectorObj is Outlook.Inspector)
                    {
                        try
                        {
                            objInsp = (Outlook.Inspector)inspectorObj;
                        }
                        catch { }
                        if (objInsp != null)
                        {
                            if (objInsp.CurrentItem is Outlook.PostItem)
                            {
                                objPost = objInsp.CurrentItem as Outlook.PostItem;
                                if (objPost != null)
                                {
                                    if (string.IsNullOrEmpty(objPost.EntryID))
                                    {
                                        if (string.IsNullOrEmpty(objPost.Subject))
                                        {
                                            ShowLORDEVO = true;
                                        }
                                        else
                                        {
                                            ShowLORDEVO = false;
                                        }
                                    }
                                    else
                                    {
                                        if (objPost.Parent is Microsoft.Office.Interop.Outlook.MAPIFolder)
                                        {
                                            Microsoft.Office.Interop.Outlook.MAPIFolder objParent = objPost.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder;
                                            if (objParent != null)
                                            {
                                                LORDEVOCommonCodes.cLORDEVOOutlookCode objLORDEVOOutLook = new LORDEVOCommonCodes.cLORDEVOOutlookCode();
                                                string networkpath;
                                                ShowLORDEVO = objLORDEVOOutLook.IsLORDEVOOutlookFolder(objParent, out networkpath, false, true);
                                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objParent);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ShowLORDEVO = true;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objInsp);
                        }
                    }
                }
                if (ShowLORDEVO)
                {
                    
                    if (objPost != null)
                    {

                        if (objPost.EntryID != null)
                        {
                            
                        }
                    }
                }
                if (objPost != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                }
            }
            catch
            {
            }
          
            // This runs outside the try, so the pane state is set even when the checks above fail.
            // ShowLORDEVO stays true in that case.
            LORDEVOPane.Items[0].Enabled = ShowLORDEVO;
            System.GC.Collect();
        }

        private void LORDEVOPane_ADXNewInspector(object inspectorObj)
        {
        }

        /// <summary>
        /// Detaches the delete monitor and flushes the lock files before Outlook closes. Errors are
        /// ignored, so shutdown is never blocked.
        /// </summary>
        private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            try
            {
                if (objLORDEVODelete != null)
                {
                    objLORDEVODelete.DetechDeleteItemEvent();
                    objLORDEVODelete = null;
                }
                cCommonVariables.FlushLockFiles();
            }
            catch
            {
            }
        }

        /// <summary>
        /// One timer serves two purposes. First, a 2 s delay after startup completes does the full
        /// setup and enables callback polling. After that, each explorer activation re-arms it at
        /// 100 ms for a light refresh without delete re-binding. It disables itself first, so each
        /// arm runs once, except that the startup arm re-arms while no explorer is open.
        /// </summary>
        private void timStartup_Tick(object sender, EventArgs e)
        {
            timStartup.Enabled = false;
            try
            {
                // If this gate fails, the timer stays off until the next explorer activation
                // re-arms it.
                if (!bs365.cCommonFunctions.LogAndCheck("timStartup_Tick", "FolderHelpDeskClientTool.AddinModule", "", ""))
                {
                    return;
                }
                // The one-time setup path. An explorer must exist, so the timer re-arms at its
                // current 2 s interval until one does.
                if (this.AfterStartup == false)
                {
                    if (OutlookApp.ActiveExplorer() == null)
                    {
                        timStartup.Enabled = true;
                        return;
                    }
                    // A full refresh, followed by captions, the Open Ticket check and callback
                    // polling. Polling starts only here, once appFolder and the settings are
                    // ready.
                    this.RefereshSettingsonFolderSwitch(OutlookApp.ActiveExplorer().CurrentFolder, true);
                    setCaption();
                    ShowHideOpenTicketbyCurrentExp();
                    this.timCallBack.Enabled = true;
                    // From now on explorer activations re-arm this timer for the light refresh.
                    this.FirstExplorer = true;
                }
                else
                {
                    if (OutlookApp.ActiveExplorer() != null)
                    {
                        if (OutlookApp.ActiveExplorer().CurrentFolder != null)
                        {
                            // Light refresh with BindDeleteEvent false: the delete monitor and the
                            // view list stay as they are, and no splash appears.
                            this.RefereshSettingsonFolderSwitch(OutlookApp.ActiveExplorer().CurrentFolder, false);
                            LORDEVOCommonCodes.cCommonVariables.objExplorer = new LORDEVOCommonCodes.cRootExplorer(OutlookApp.ActiveExplorer(), true);
                            ShowHideOpenTicketbyCurrentExp();
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// After the first setup, every explorer activation switches the timer to the light-refresh
        /// mode and re-arms it at 100 ms. Nothing in this module sets the interval back to 2000 ms
        /// afterwards.
        /// </summary>
        private void adxOutlookEvents_ExplorerActivate(object sender, object explorer)
        {
            if (FirstExplorer == true)
            {
                try
                {
                    AfterStartup = true;
                    this.timStartup.Interval = 100;
                    this.timStartup.Enabled = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Sends ShowMaintenance, the same as cmdMaintenence_Click.
        /// </summary>
        private void btnMaintenance_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnMaintenance_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowMaintenance);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// The single path through which commands reach the sync side. It creates a new sender for
        /// each message, and failures are reported, not thrown.
        /// </summary>
        private void RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage LORDEVOSynchSendMessage)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("RunSynchByMessage", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                LORDEVOCommonCodes.cSendMessagetoLORDEVOSynch mobjsynapp = new LORDEVOCommonCodes.cSendMessagetoLORDEVOSynch();
                mobjsynapp.SendMessagetoLORDEVOSynch(LORDEVOSynchSendMessage);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void cmdMaintenence_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdMaintenence_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowMaintenance);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Outlook 2007 route to NewTicket.
        /// </summary>
        private void cmdNewTicket_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdNewTicket_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                NewTicket();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Creates a post item in the folder current in the active explorer and displays it. The
        /// New Ticket commands are visible only in a valid help desk folder.
        /// </summary>
        private void NewTicket()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("NewTicket", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Explorer objExp = null;
            Microsoft.Office.Interop.Outlook.MAPIFolder objFolder = null;
            Microsoft.Office.Interop.Outlook.PostItem newPostItem = null;
            try
            {
                //Ticket Creation
                objExp = OutlookApp.ActiveExplorer();
                objFolder = objExp.CurrentFolder;
                bs365.cOutlookCode objOLook = new bs365.cOutlookCode();
                if (objFolder != null)
                {
                    newPostItem = (Microsoft.Office.Interop.Outlook.PostItem)objFolder.Items.Add(HDTICKETCLASS);

                    // The template is applied only when SaveMailHistoryInTicketBody is non-zero
                    // and Outlook is not 2007. It stamps the creator and time as user properties,
                    // sets the template HTML body and sets an empty subject.
                    if (cCommonVariables.objCommonSettings.OtherSettings.GetValue("SaveMailHistoryInTicketBody", cCommonVariables.PropertyDataType.IntType) != 0 && (bs365.cCommonFunctions.ObjOutlookVersion == bs365.cCommonFunctions.OutlookVersion.Outlook2007) == false)
                    {
                        objOLook.setOutlookItemUserPrperty(newPostItem, "Created by", bs365.cCommonFunctions.CurrentUser, Outlook.OlUserPropertyType.olText);
                        objOLook.setOutlookItemUserPrperty(newPostItem, "Created at", System.DateTime.Now, Outlook.OlUserPropertyType.olDateTime);
                        newPostItem.HTMLBody = cCommonVariables.GetNewTicketHTML();
                        // The empty subject matters: LORDEVOPane_ADXBeforeFormInstanceCreate
                        // allows the ticket pane on an unsaved post only when its subject is
                        // empty.
                        newPostItem.Subject = "";
                        this.IgnoreInsEventAttach = false;
                    }

                    if (newPostItem != null)
                    {
                        newPostItem.Display(System.Type.Missing);
                    }
                    else
                    {
                        bs365.cCommonFunctions.ShowMessageBox("Error in creating new ticket, please check your permission over the folder " + objFolder.Name, MessageBoxButtons.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                // Runs on success and on failure. The COM references are released after Display,
                // and the displayed item stays open.
                this.IgnoreInsEventAttach = false;
                if (objExp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExp);
                }
                if (objFolder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objFolder);
                }
                if (newPostItem != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(newPostItem);
                }
               
                GC.Collect();
            }           
        }

        /// <summary>
        /// Outlook 2007 route to the configuration message.
        /// </summary>
        private void cmdSettings_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdSettings_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowConfiguration);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void cmdStatistics_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdStatistics_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowStatisitics);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void cmdSearchTicket_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdSearchTicket_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowSearchTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Outlook 2007 route to DeleteTicketButton.
        /// </summary>
        private void cmdDeleteTicket_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdDeleteTicket_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                DeleteTicketButton();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Outlook 2007 route to CopySelectedTicket.
        /// </summary>
        private void cmdCopy_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdCopy_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.CopySelectedTicket);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void cmdPrintMultipyTickets_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdPrintMultipyTickets_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowPrintMutipleTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void cmdRetrieveOnlineTickets_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdRetrieveOnlineTickets_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowGetOnlineTicketForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 
        }

        private void cmdMassEmail_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdMassEmail_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowMassEmailForm);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 
        }

        private void cmdSearchClosed_Click(object sender)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("cmdSearchClosed_Click", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                RunSynchByMessage(cCommonVariables.LORDEVOSynchSendMessage.ShowSearchClosedTickesScreen);
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            } 
        }

        /// <summary>
        /// Marks every Add-in Express error as handled, which suppresses the framework's own error
        /// handling.
        /// </summary>
        private void AddinModule_OnError(ADXErrorEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// When leaving a help desk folder, closes the Kanban view and asks about each open ticket
        /// pane. Yes saves the ticket, and No discards it. The switch itself is never cancelled.
        /// </summary>
        private void adxOutlookEvents_ExplorerBeforeFolderSwitch(object sender, ADXOlExplorerBeforeFolderSwitchEventArgs e)
        {
            try
            {
                List<string> lstEntryID = new List<string>();
                if (IsLORDEVOOutlookFolder == true)
                {
                    hideHTMLView();
                    foreach (Outlook.Inspector objInspattch in OutlookApp.Inspectors)
                    {
                        if (objInspattch != null)
                        {
                            ADXOlForm objForm = this.frmCustomProperties.GetForm(objInspattch);
                            if (objForm != null)
                            {
                                if (objForm is frmFHDHTML)
                                {
                                    frmFHDHTML objFHDHTML = objForm as frmFHDHTML;
                                    if (objInspattch.CurrentItem is Microsoft.Office.Interop.Outlook.PostItem)
                                    {
                                        Microsoft.Office.Interop.Outlook.PostItem objPost = null;
                                        objPost = objInspattch.CurrentItem as Microsoft.Office.Interop.Outlook.PostItem;
                                        if (objPost != null)
                                        {
                                            DialogResult Result = bs365.cCommonFunctions.ShowMessageBox(objPost.Subject + " " + cCommonVariables.objLang.LNGSAVECONFIRMATIONMSG, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                            if (Result == DialogResult.Yes)
                                            {
                                                objFHDHTML.SaveTicket(objPost, false, false);
                                            }
                                            else
                                            {
                                                // Declined tickets are only recorded here and closed
                                                // after the loop, so the Inspectors collection is
                                                // not changed while it is being enumerated.
                                                lstEntryID.Add(objPost.EntryID);
                                            }
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                                            objPost = null;
                                            System.GC.Collect();
                                        }
                                    }
                                }
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objInspattch);
                        }
                    }

                    foreach (string EntryID in lstEntryID)
                    {
                        try
                        {
                            Microsoft.Office.Interop.Outlook.PostItem objPost = OutlookApp.Session.GetItemFromID(EntryID) as Microsoft.Office.Interop.Outlook.PostItem;
                            // An unsaved new post has no entry ID, so GetItemFromID fails, the
                            // exception is caught and that window stays open.
                            objPost.Close(Outlook.OlInspectorClose.olDiscard);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                        }
                        catch { }
                    }
                    // Lock files are flushed only after the prompts and discards have finished.
                    cCommonVariables.FlushLockFiles();
                }
            }
            catch
            {
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Decides whether the ticket pane is created for an inspector. The Kanban form is always
        /// allowed. A post qualifies when it is unsaved, a help desk folder is current and its
        /// subject is empty, or when its parent folder passes IsLORDEVOOutlookFolder. Items that
        /// are not posts are refused.
        /// </summary>
        private void LORDEVOPane_ADXBeforeFormInstanceCreate(object sender, BeforeFormInstanceCreateEventArgs args)
        {
            bool ShowLORDEVO = true;
            try
            {
                if (args.Item.FormClassName == "SelteRex.frmKanbanView")
                {
                    return;
                }
                Microsoft.Office.Interop.Outlook.PostItem objPost = null;
                ShowLORDEVO = false;
                Outlook.Inspector objInsp = null;
                if (args.InspectorObj is Outlook.Inspector)
                {
                    try
                    {
                        objInsp = (Outlook.Inspector)args.InspectorObj;
                    }
                    catch { }
                    if (objInsp != null)
                    {
                        if (objInsp.CurrentItem is Outlook.PostItem)
                        {
                            objPost = objInsp.CurrentItem as Outlook.PostItem;
                            if (objPost != null)
                            {
                                // An unsaved post while no help desk folder is current goes to the
                                // parent folder check instead.
                                if (string.IsNullOrEmpty(objPost.EntryID) && this.IsLORDEVOOutlookFolder == true)
                                {
                                    if (string.IsNullOrEmpty(objPost.Subject))
                                    {
                                        ShowLORDEVO = true;
                                    }
                                    else
                                    {
                                        ShowLORDEVO = false;
                                    }
                                }
                                else
                                {
                                    if (objPost.Parent is Microsoft.Office.Interop.Outlook.MAPIFolder)
                                    {
                                        Microsoft.Office.Interop.Outlook.MAPIFolder objParent = objPost.Parent as Microsoft.Office.Interop.Outlook.MAPIFolder;
                                        if (objParent != null)
                                        {
                                            LORDEVOCommonCodes.cLORDEVOOutlookCode objLORDEVOOutLook = new LORDEVOCommonCodes.cLORDEVOOutlookCode();
                                            string networkpath;
                                            ShowLORDEVO = objLORDEVOOutLook.IsLORDEVOOutlookFolder(objParent, out networkpath, false,true);
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objParent);
                                            objParent = null;
                                        }
                                    }
                                }
                                // Only a refused post is released here. An accepted post's
                                // reference is left as it is.
                                if (ShowLORDEVO == false)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objPost);
                                    objPost = null;
                                }
                                
                            }
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objInsp);
                        objInsp = null;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                GC.Collect();
            }

            // The decision comes after the finally block, so an exception during the checks
            // cancels the form. ShowLORDEVO was set to false first.
            if (ShowLORDEVO == false)
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// The startup order matters. SetOutlookVersion must run before anything compares
        /// ObjOutlookVersion, and ReadRegSettings must run before LoadRootFolder. The 2 s timer is
        /// armed last, so the full folder setup runs after Outlook finishes starting.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            try
            {
                bs365.cCommonFunctions.DeletedIntResource64dll();

                bs365.cCommonFunctions.ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                bs365.cCommonFunctions.ApplicationName = ApplicationName;
                
                bs365.cCommonFunctions.ProductName = "Folder HelpDesk";

                // Also the folder that timCallBack polls for callback files.
                appFolder = bs365.cCommonFunctions.getAppFolderPath("LORDEVO");
                cCommonVariables.setLangObject();

                bs365.cRedemption objRdo = new bs365.cRedemption();
                bs365.cOutlookCode objOutook = new bs365.cOutlookCode();                
                this.objAddinMethods = new bs365.cAddinCommonCode();
                // Shared helpers read Outlook through this static field, so it is set before any
                // of them is used.
                bs365.cCommonFunctions.OutlookApp = this.OutlookApp;
                bs365.cCommonFunctions.Is64Bit = this.objAddinMethods.Is64Bit(this);
                bs365.cCommonFunctions.CurrentUser = objRdo.GetCurrectUserName();

                objOutook.SetOutlookVersion();
                cCommonVariables.ReadRegSettings();
                LoadRootFolder();

                this.timStartup.Interval = 2000;
                this.timStartup.Enabled = true;
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Task inspector route to convertEmail.
        /// </summary>
        private void btnInspTaskConvertEmail_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnInspTaskConvertEmail_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                convertEmail();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Task inspector version of the inspector Open Ticket handler.
        /// </summary>
        private void btnInspTaskOpenTicket_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnInspTaskOpenTicket_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Inspector objInsp = null;
            try
            {
                objInsp = OutlookApp.ActiveInspector();
                object objitem;
                objitem = objInsp.CurrentItem;
                if (objitem != null)
                {
                    OpenTicket(objitem);
                    Marshal.ReleaseComObject(objitem);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objInsp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objInsp);
                }
                GC.Collect();
            }  
        }

        /// <summary>
        /// Sets Open Ticket visibility on the mail, appointment and task inspector ribbons. Outside
        /// help desk folders it follows IsTicketEmail for the open item. While a help desk folder
        /// is current it hides them, because IgnoreInsEventAttach is false there.
        /// </summary>
        private void adxOutlookEvents_InspectorActivate(object sender, object inspector, string folderName)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxOutlookEvents_NewInspector", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Microsoft.Office.Interop.Outlook.Inspector objInsp = null;
            try
            {
                objInsp = inspector as Microsoft.Office.Interop.Outlook.Inspector;
            }
            catch
            {
                return;
            }

            // Without a usable inspector, the task Convert button is hidden as well as the Open
            // Ticket buttons.
            if (objInsp == null)
            {
                this.btninsMailOpenTicket.Visible = false;
                this.btnInspAppointmentOpenTicket.Visible = false;
                this.btnInspTaskConvertEmail.Visible = false;
                this.btnInspTaskOpenTicket.Visible = false;
            }
            else
            {
                object objOLItem = null;
                try
                {
                    objOLItem = objInsp.CurrentItem;
                
                    cLORDEVO13 objLORDEVO = new cLORDEVO13();
                    if (this.IsLORDEVOOutlookFolder == false)
                    {
                        if (objLORDEVO.IsTicketEmail(objOLItem))
                        {
                            btninsMailOpenTicket.Visible = true;
                            btnInspAppointmentOpenTicket.Visible = true;
                            this.btnInspTaskOpenTicket.Visible = true;
                        }
                        else
                        {
                            btninsMailOpenTicket.Visible = false;
                            btnInspAppointmentOpenTicket.Visible = false;
                            this.btnInspTaskOpenTicket.Visible = false;
                        }
                    }
                    if (this.IsLORDEVOOutlookFolder == true && this.IgnoreInsEventAttach == false)
                    {
                        btninsMailOpenTicket.Visible = false;
                        btnInspAppointmentOpenTicket.Visible = false;
                        this.btnInspTaskOpenTicket.Visible = false;
                    }
                    
                    if (objOLItem != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objOLItem);
                    }
                }
                catch
                {
                    if (objOLItem != null)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(objOLItem);
                    }
                }
                finally
                {
                    GC.Collect();
                }                
            }
        }

        /// <summary>
        /// Calendar explorer route to convertEmail.
        /// </summary>
        private void adxRibbonButtonConvertEmailCalendar_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxRibbonButtonConvertEmailCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                convertEmail();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Calendar explorer route to GoToPFHD.
        /// </summary>
        private void adxRibbonbtnShortcutCalendar_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxRibbonbtnShortcutCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                GoToPFHD();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Calendar Goto button: opens the network folder browser, like the mail Goto button.
        /// </summary>
        private void btnGoToLORDEVOCalendar_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnGoToLORDEVOCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                BrowseFHNWFolder();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Calendar version of Open Ticket. It acts only when exactly one item is selected.
        /// </summary>
        private void btnOpenTicketCalendar_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnOpenTicketCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Explorer objExp = null;
            try
            {
                objExp = OutlookApp.ActiveExplorer();
                if (objExp.Selection.Count == 1)
                {
                    object objitem;
                    objitem = objExp.Selection[1];
                    if (objitem != null)
                    {
                        OpenTicket(objExp.Selection[1]);
                    }
                    Marshal.ReleaseComObject(objitem);

                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objExp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExp);
                }
                GC.Collect();
            }  
        }

 #region "Task view"

        /// <summary>
        /// Task explorer route to convertEmail.
        /// </summary>
        private void btnConvertTask_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxRibbonButtonConvertEmailCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                convertEmail();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Task explorer route to GoToPFHD.
        /// </summary>
        private void btnShartcutTask_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("adxRibbonbtnShortcutCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                GoToPFHD();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Task explorer version of Open Ticket. It acts only when exactly one item is selected.
        /// </summary>
        private void btnOpenTask_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnOpenTicketCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            Outlook.Explorer objExp = null;
            try
            {
                objExp = OutlookApp.ActiveExplorer();
                if (objExp.Selection.Count == 1)
                {
                    object objitem;
                    objitem = objExp.Selection[1];
                    if (objitem != null)
                    {
                        OpenTicket(objExp.Selection[1]);
                    }
                    Marshal.ReleaseComObject(objitem);

                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                if (objExp != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExp);
                }
                GC.Collect();
            }  
        }

        /// <summary>
        /// Task Goto button: opens the network folder browser.
        /// </summary>
        private void btnGoToTask_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnGoToLORDEVOCalendar_OnClick", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                BrowseFHNWFolder();
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }
#endregion
        #endregion

        #region "HTML View"

        /// <summary>
        /// The Kanban view needs at least one status, one problem type and one responsible. The
        /// first missing list stops the checks and shows a single message. Missing settings return
        /// false without a message.
        /// </summary>
        private bool ValidateKanbanView()
        {
            bool ret = true;
            if (!bs365.cCommonFunctions.LogAndCheck("ValidateKanbanView", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return false;
            }

            try
            {

                if (cCommonVariables.objCommonSettings == null)
                {
                    return false;
                }
                // A null status list counts as missing. For problem types and responsibles, a null
                // list throws instead, and the exception is reported while ret keeps its value of
                // true.
                if (cCommonVariables.objCommonSettings.objStatuses == null ||
                    cCommonVariables.objCommonSettings.objStatuses.DicList == null ||
                    cCommonVariables.objCommonSettings.objStatuses.DicList.Count == 0)
                {
                    ret = false;
                }

                if (ret)
                {
                    if (cCommonVariables.objCommonSettings.objProblemTypes.DicList.Count == 0)
                    {
                        ret = false;
                    }
                }

                if (ret)
                {
                    if (cCommonVariables.objCommonSettings.Responsibles.DicList.Count == 0)
                    {
                        ret = false;
                    }
                }

                if (!ret)
                {
                    bs365.cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGALLKANBANVALUESNOTFILLEDOUT.Replace("[PRODUCT]", "Folder HelpDesk"), MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
            return ret;
        }

        /// <summary>
        /// Keeps a single Kanban view window. A live window is activated, and a missing or disposed
        /// one is replaced by a new window. Nothing opens when validation fails.
        /// </summary>
        void showHTMLView()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("showHTMLView", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }

            try
            {
                if (ValidateKanbanView())
                {
                    // The lookup helper's language object is set before the form is built.
                    SyvaNia.RENTERAStatic.setLangObject();
                    if (objHTMLView == null)
                    {
                        objHTMLView = new Forms.frmHTMLViews(this);
                        objHTMLView.Show();
                    }
                    else
                    {
                        if (!objHTMLView.IsDisposed)
                        {
                            objHTMLView.Activate();
                        }
                        else
                        {
                            objHTMLView = new Forms.frmHTMLViews(this);
                            objHTMLView.Show();
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }
        /// <summary>
        /// Closes the Kanban view and drops the reference, so the next showHTMLView builds a new
        /// window. It is called before leaving a help desk folder.
        /// </summary>
        void hideHTMLView()
        {

            if (!bs365.cCommonFunctions.LogAndCheck("hidHTMLView", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }

            try
            {
                if (objHTMLView != null)
                {
                    if (!objHTMLView.IsDisposed)
                    {
                        objHTMLView.Close();
                    }
                    objHTMLView = null;
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Passes a changed or deleted ticket to the open board. With no live board, nothing
        /// happens. The delete paths pass true and the refresh path passes false.
        /// </summary>
        public void UpdateHTMLView(LORDEVOCommonCodes.cTicket ObjTikcet, bool IsDeleted)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("hidHTMLView", "FolderHelpDeskClientTool.AddinModule", "", ""))
            {
                return;
            }
            try
            {
                if (objHTMLView != null && !objHTMLView.IsDisposed)
                {
                    objHTMLView.UpdateBoardTask(ObjTikcet, IsDeleted);
                }
            }
            catch (Exception ex)
            {
                bs365.cErrorHandling ErrObj = new bs365.cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        /// <summary>
        /// Ribbon route to the Kanban view.
        /// </summary>
        private void btnHTMLViews_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            showHTMLView();
        }

        /// <summary>
        /// Outlook 2007 route to the Kanban view.
        /// </summary>
        private void cmdHTMLViews_Click(object sender)
        {
            showHTMLView();
        }




        #endregion
    }
}
