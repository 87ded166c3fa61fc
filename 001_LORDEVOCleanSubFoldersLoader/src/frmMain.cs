/*
 * Lists numbered subfolders of cCommonVariables.oufRoot for which objMain.IsTicketClosed returns
 * true, filtered by creation date, and deletes the checked ones through the Outlook object model.
 * On load the form compares the bitness of the installed Outlook with the value passed to the
 * constructor, launches the other loader executable on a mismatch, then SetupForm loads the shared
 * settings and language strings and builds the list columns. The search button runs LoadTickets,
 * which uses IsBetweenDate to filter folders and stores each folder's EntryID as both the item key
 * and the Tag. btnDelete_Click uses the Tag to fetch and delete the folder and the key to remove
 * its row. Every handler first calls cCommonFunctions.LogAndCheck and returns at once when it
 * gives false, and sends caught exceptions to cErrorHandling.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using bs365;
using LORDEVOCommonCodes;

namespace LORDEVOCleanSubFoldersLoader
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Bitness this executable was started for, as given to the constructor. It is separate
        /// from cCommonFunctions.Is64Bit, which frmMain_Load fills from the installed Outlook.
        /// </summary>
        bool Is64Bit;
        public frmMain(bool _Is64Bit)
        {
            // Stored before InitializeComponent, so the value is already set when the Load event
            // reaches frmMain_Load.
            Is64Bit = _Is64Bit;
            InitializeComponent();
        }



        // events
        private void btnClose_Click(System.Object sender, System.EventArgs e)
        {
            // Any exception from ApplicationEnd is swallowed, so Close never reaches the error
            // handler.
            try {
                cCommonVariables.ApplicationEnd();
            } catch {
            }
        }

        private void btnSearch_Click(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnSearch_Click", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                // LoadTickets checks every row it adds, so the toggle is reset to offer "select
                // none" to match the new list.
                btnSelect.Text = cCommonVariables.objLang.LNGSELECTNONE ;
                // search tickets
                if (lvFolders.Items.Count > 0)
                {
                    lvFolders.Items.Clear();
                }
                LoadTickets();
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        /// <summary>
        /// delete selected items
        /// </summary>
        private void btnDelete_Click(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnDelete_Click", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                // Becomes true once any checked row is found, so the confirmation box only appears
                // when there is something to delete.
                bool bSelectedProccessed = false;
                Dictionary<string, string> objFolders = new Dictionary<string, string>();
                Microsoft.Office.Interop.Outlook.MAPIFolder ofTicket = null;
                if (lvFolders.Items.Count > 0)
                {
                    foreach (ListViewItem li in lvFolders.Items)
                    {
                        if (li.Checked)
                        {
                            bSelectedProccessed = true;
                            break;
                        }
                    }
                    if (bSelectedProccessed)
                    {
                        if (cCommonFunctions.ShowMessageBox(cCommonVariables.objLang.LNGMSGCONFIRMDELETE.Replace("<BR>", Environment.NewLine), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            int iMaxValue = lvFolders.Items.Count;
                            // x starts at 1 and is increased before pb.Value is set, so it ends at
                            // Count + 1. With 3 rows, pb.Value runs 2, 3, 4, which needs a Maximum
                            // of 4.
                            pb.Maximum = iMaxValue + 1;
                            pb.Visible = true;
                            lblProgress.Visible = true ;
                            int x = 1;
                            foreach (ListViewItem li in lvFolders.Items)
                            {
                                if (li.Checked)
                                {
                                    try {
                                        // The Tag holds the EntryID that LoadTickets stored. A
                                        // failed lookup is swallowed, and the row is skipped when
                                        // ofTicket is still null.
                                        ofTicket = ((Microsoft.Office.Interop.Outlook._NameSpace)cCommonFunctions.OutlookApp.Session).GetFolderFromID(li.Tag.ToString());
                                    } catch {
                                    }
                                    if (ofTicket != null)
                                    {
                                        try
                                        {
                                            ofTicket.Delete();
                                            // Recorded only after Delete succeeds, keyed by the
                                            // row text, so rows whose delete failed stay in the
                                            // list with their status set.
                                            objFolders.Add(li.Text, li.Tag.ToString());
                                        } catch {
                                            string strMessage = cCommonVariables.objLang.LNGPERMISSIONFULLSUBPUBLICFOLDER.Replace("<BR>", "");
                                            // Sub-item 4 is the Status column, which LoadTickets
                                            // leaves empty for this message.
                                            li.SubItems[4].Text = strMessage;
                                            li.ForeColor = Color.Red;
                                        }
                                    }
                                }
                                x += 1;
                                lblProgress.Text = "Processed " + x + " out of " + iMaxValue;
                                pb.Value = x;
                            }
                            pb.Visible = false;
                            lblProgress.Visible = false;
                            // Rows are removed only after the loop, because removing items from
                            // lvFolders.Items during the foreach above would break its
                            // enumeration.
                            foreach (string strFolderEntry in objFolders.Values)
                            {
                                try {
                                    // LoadTickets adds each row under the EntryID as its key, so
                                    // indexing by the stored EntryID finds the row; any failure
                                    // here is ignored.
                                    ListViewItem lvi = lvFolders.Items[strFolderEntry];
                                    lvi.Remove();
                                } catch {};
                            }
                            if (ofTicket != null) {
                                // Frees the COM reference held for the Outlook folder and forces a
                                // collection so the runtime wrapper is released now rather than
                                // later.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(ofTicket);
                                ofTicket = null;
                                System.GC.Collect();
                            }
                            objFolders = null;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void frmMain_Load(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmMain_Load", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                //check outlook version
                cCommonFunctions.Is64Bit = cCommonFunctions.Is64BitOutlookInstalled();
                //check running programm version
                cCommonFunctions.ApplicationVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                cCommonFunctions.ApplicationName = "Folder HelpDesk Clean Sub Folders";
                cCommonFunctions.ProductName = "Folder HelpDesk";
                cCommonFunctions.IsExe = true;
                string strFileName = cCommonFunctions.ClearEndSlash(Application.StartupPath);

                // Compares the bitness of the installed Outlook with the bitness this loader was
                // started for. When they match, it carries on using the startup folder.
                if (cCommonFunctions.Is64Bit == Is64Bit)
                {
                    // assume installed in correct path for now
                }
                else
                {
                    // On a mismatch the other loader executable in the same folder is started. The
                    // 64-bit flag leads to LORDEVOCleanSubfolders.exe, otherwise
                    // LORDEVOCleanSubFolders64.exe, and then the application is ended.
                    if (Is64Bit == true)
                    {
                        strFileName += @"\LORDEVOCleanSubfolders.exe";
                    }
                    else
                    {
                        strFileName += @"\LORDEVOCleanSubFolders64.exe";
                    }
                    cCommonFunctions.ExecuteApplication(strFileName, "", false);
                    cCommonVariables.ApplicationEnd();
                }


                // Builds fresh shared settings. NetworkPath gets the startup folder after
                // ClearEndSlash, or the executable path built above on a mismatch.
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings = new cSettings();
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder = new cOutlookFolder();
                LORDEVOCommonCodes.cCommonVariables.objCommonSettings.objLORDEVOOutlookFolder.NetworkPath = strFileName;

                SetupForm();
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void SetupForm()
        {
            if (!cCommonFunctions.LogAndCheck("SetupForm", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                this.BringToFront();
                this.TopLevel = true;
                
                cCommonFunctions.ApplicationVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // Must run before SetFormCaptions and SetupListView, which read language strings
                // from cCommonVariables.objLang.
                cCommonVariables.LoadCommonVariables(true, true);
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                cCommonVariables.objCommonSettings.SetLORDEVOOutlookFolder(false);
                // Without a root folder there is nothing to search, so the application is ended.
                if (cCommonVariables.oufRoot == null)
                {
                    cCommonVariables.ApplicationEnd();
                }

                // Both pickers start at the current UTC date. In single-date mode that lists
                // folders created before today.
                dtpStartDate.Value = System.DateTime.UtcNow;
                dtpEndDate.Value = System.DateTime.UtcNow;

                SetupListView();
                optSingleDate.Checked = true;

                dtpEndDate.Visible = false;
                lblEndDate.Visible = false;
                // Stays disabled until LoadTickets finds at least one row.
                btnSelect.Enabled = false;
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void SetupListView()
        {
            if (!cCommonFunctions.LogAndCheck("SetupListView", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                // Column order matters. btnDelete_Click writes to sub-item 4, which is the Status
                // column added last.
                lvFolders.Columns.Add("TicketID",cCommonVariables.objLang.LNGTICKETID, 80);
                lvFolders.Columns.Add("DateCreated", cCommonVariables.objLang.LNGCREATEDDATE, 100);
                lvFolders.Columns.Add("SentEmails", cCommonVariables.objLang.LNGSENTEMAILS, 200);
                lvFolders.Columns.Add("ReceivedEmails", cCommonVariables.objLang.LNGRECEIVEDEMAILS, 200);
                lvFolders.Columns.Add("Status", cCommonVariables.objLang.LNGSTATUS, 80);
                lvFolders.View = View.Details;
                // The checkboxes are what btnDelete_Click and btnSelect_Click read and set.
                lvFolders.CheckBoxes = true;
                lvFolders.FullRowSelect = true;
            } catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void optSingleDate_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("optSingleDate_CheckedChanged", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                // Single-date mode needs only the start picker, so the end picker and its label
                // are hidden.
                dtpEndDate.Visible = !optSingleDate.Checked;
                lblEndDate.Visible = !optSingleDate.Checked;
                lblStartDate.Text = cCommonVariables.objLang.LNGDATE;
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }

        private void optTwoDate_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("optTwoDate_CheckedChanged", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                dtpEndDate.Visible = optTwoDate.Checked;
                lblEndDate.Visible = optTwoDate.Checked;
                // In range mode the start picker becomes the lower bound, so its label text
                // changes to the "from" wording.
                lblStartDate.Text = cCommonVariables.objLang.LNGFROM;
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }
        public void LoadTickets()
        {
            Microsoft.Office.Interop.Outlook.Folders ofs;

            // Supplies IsTicketClosed and the per-subfolder email counts, chosen through
            // SubfolderProperty.
            cMain objMain = new cMain();
            DateTime dtFolderDate;
            string strFolderId;
            int x = 0;
            if (!cCommonFunctions.LogAndCheck("LoadTickets", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                //if user's not logged in folders root folder
                if (cCommonVariables.oufRoot == null)
                {
                    return;
                }


                // With no subfolders the count is shown early. The loop below then runs zero times
                // and the same text is set again.
                if (cCommonVariables.oufRoot.Folders.Count < 1)
                {
                    lblResult.Text = lvFolders.Items.Count + " " + cCommonVariables.objLang.LNGSEARCHRESULT;
                    lblResult.Visible = true;
                }

                int iSentCount;
                int iReceivedCount;
                cRedemption objRedemption = new cRedemption();

                ofs = cCommonVariables.oufRoot.Folders;
                int iCount = ofs.Count;
                // The bar tracks every subfolder looked at, not only the rows that get listed.
                pb.Maximum = iCount;
                pb.Visible = true;

                lvFolders.Items.Clear();

                lvFolders.View = View.Details;

                cValidationClient objClientValidation = new cValidationClient();
                lblProgress.Visible = true ;

                int iTicketNumber = 0;
                foreach (Microsoft.Office.Interop.Outlook.MAPIFolder ofTicket in ofs)
                {
                    // Lets the form repaint and handle input while the COM loop runs, since it can
                    // take a long time.
                    Application.DoEvents();
                    strFolderId = ofTicket.Name;
                    // Only folders whose name is numeric are treated as tickets. Any other folder
                    // only advances the progress count.
                    if (objClientValidation.IsNumeric(strFolderId))
                    {
                        if (objMain.IsTicketClosed(strFolderId))
                        {
                            dtFolderDate = objRedemption.GetFolderCreationDate(ofTicket, "");
                            objMain.SubfolderProperty = cMain.Subfolder.Received;
                            // SubfolderProperty must be set before each GetSubfolderEmailCount
                            // call, since it picks the Received or the Sent subfolder. Both counts
                            // are taken before the date filter.
                            iReceivedCount = objMain.GetSubfolderEmailCount(ofTicket);
                            objMain.SubfolderProperty = cMain.Subfolder.Sent;
                            iSentCount = objMain.GetSubfolderEmailCount(ofTicket);
                            if (IsBetweenDate(dtFolderDate))
                            {
                                iTicketNumber += 1;
                                // The EntryID is used as the item key and the Tag, and
                                // btnDelete_Click needs both.
                                ListViewItem lvi = lvFolders.Items.Add(ofTicket.EntryID, strFolderId, "");
                                lvi.Tag = ofTicket.EntryID;
                                lvi.SubItems.Add(dtFolderDate.ToShortDateString());
                                lvi.SubItems.Add(iSentCount.ToString());
                                lvi.SubItems.Add(iReceivedCount.ToString());
                                lvi.SubItems.Add("");
                                lvi.Checked = true;
                                // Listing stops after 500 matching rows, even if more subfolders
                                // remain.
                                if (iTicketNumber == 500)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    x += 1;
                    // pb.Value is set only while x is below Maximum. When x reaches it, x goes
                    // back to 1; with 3 folders, x runs 1, 2, then 3 becomes 1.
                    if (x < pb.Maximum)
                    {
                        pb.Value = x;
                    }
                    else
                    {
                        x = 1;
                    }
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject(ofTicket) > 0);
                    System.GC.Collect();
                    lblProgress.Text = "Processed " + x + " out of " + iCount ;
                }
                lblProgress.Visible = false;
                pb.Visible = false;
                lblResult.Text = lvFolders.Items.Count + " " + cCommonVariables.objLang.LNGSEARCHRESULT;
                lblResult.Visible = true;

                if (ofs != null)
                {
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject(ofs) > 0) ;
                    ofs = null;
                    System.GC.Collect();
                }
                strFolderId = "";

                // Select all/none only makes sense when there are rows to toggle.
                if (lvFolders.Items.Count == 0)
                {
                    btnSelect.Enabled = false;
                }
                else
                {
                    btnSelect.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }


        private bool IsBetweenDate(System.DateTime folderDate)
        {
            bool bIsBetween = false;
            // When LogAndCheck fails, the folder counts as outside the range and is not listed.
            if (!cCommonFunctions.LogAndCheck("IsBetweenDate", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return false ; else
            try
            {
                // Only the date part is compared. With a start date of 20 Dec, a folder from 19
                // Dec passes and one from 20 Dec does not, because the check is strictly before.
                if (this.optSingleDate.Checked)
                {
                    //only check first variable
                    //check that date is less then date in dtpStartDate
                    if (folderDate.Date < this.dtpStartDate.Value.Date)
                    {
                        bIsBetween = true;
                    }
                    else
                    {
                        bIsBetween = false;
                    }
                }
                else
                {
                    //check if entered values is are logical
                    if (this.dtpStartDate.Value.Date > this.dtpEndDate.Value.Date)
                    {
                        return false;
                    }
                    //check if the date is between our selected dates
                    if ((folderDate.Date >= this.dtpStartDate.Value.Date) && (folderDate.Date <= this.dtpEndDate.Value.Date))
                    {
                        bIsBetween = true;
                    }
                    else
                    {
                        bIsBetween = false;
                    }
                }



            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
                return false;
            }
            return bIsBetween;
        }
        private void btnSelect_Click(System.Object sender, System.EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnSelect_Click", "LORDEVOCleanSubFoldersLoader.frmMain", "", "")) return;
            try
            {
                bool bCondition = false;
                // The button text serves as the toggle state. When it reads "select none", every
                // row is unchecked and the text switches to "select all"; the reverse checks every
                // row.
                if (btnSelect.Text == cCommonVariables.objLang.LNGSELECTNONE )
                {
                    btnSelect.Text = cCommonVariables.objLang.LNGSELECTALL;
                    // If the text matches neither string, bCondition stays false and every row is
                    // unchecked.
                    bCondition = false;
                }
                else if (btnSelect.Text == cCommonVariables.objLang.LNGSELECTALL )
                {
                    btnSelect.Text = cCommonVariables.objLang.LNGSELECTNONE;
                    bCondition = true;
                }
                if (lvFolders.Items.Count > 0)
                {
                    for (int i = 0; i <= lvFolders.Items.Count - 1; i++)
                    {
                        lvFolders.Items[i].Checked = bCondition;
                    }
                }
            }
            catch (Exception exc)
            {
                cErrorHandling eh = new cErrorHandling(new StackTrace(1, true), exc, false);
            }
        }


    }
}
