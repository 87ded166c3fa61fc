/*
 * A maintenance window with two repair jobs, each started by its own button and run on the UI
 * thread. The first job reads every ticket row whose blnClosed is false. It asks the Outlook
 * folder in cCommonVariables.oufRoot, through a Redemption MAPI table, whether an item with that
 * "Ticket ID" still exists, and closes each row that has none, stamping the close time and minutes
 * open. The second job deletes every .txt file in the lock folder. Both jobs share the
 * blnExitProcessing flag that Cancel sets, switch the progress controls through StartProcess, and
 * report a count in lblResult.
 */
namespace ObraNia
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using LORDEVOCommonCodes;
	using System.Linq;
	using ObraNia.Properties;
	using System.Data;
    public class frmMaintenance : System.Windows.Forms.Form
    {
        /// <summary>
        /// Collapsed form height, set to 115 in Load; the click handlers double it to open the
        /// lower progress area.
        /// </summary>
        int intHeight;
        private System.Windows.Forms.Label lblRepairClosedTickets;
        private System.Windows.Forms.Label lblRreadOnly;
        private System.Windows.Forms.Button btnClosedTicketsRepair;
        private System.Windows.Forms.Button btnFixReadOnly;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblProcessing;
        private System.Windows.Forms.ProgressBar pb;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Cancel request shared by both jobs: btnCancel_Click sets it, the loops read it once per
        /// item, and each job clears it at the end so the next run starts uncancelled.
        /// </summary>
        bool blnExitProcessing = false;
        private System.ComponentModel.IContainer components = null;
        public frmMaintenance(){
	   InitializeComponent();
	}

	/// <summary>
	/// Shrinks the designer height of 192 down to 115, which hides the controls placed lower down
	/// (lblProcessing at y 93, pb at 109, btnCancel at 132, lblResult at 160) until a job starts.
	/// </summary>
	private void frmMaintenance_Load(object sender, EventArgs e)
        {
		// Every method in this form starts with this gate and returns at once when LogAndCheck
		// yields false.
		if (!bs365.cCommonFunctions.LogAndCheck("frmMaintenance_Load", "ObraNia.frmMaintenance", "", "")) return ;
            try {
                this.TopMost = true;
                if (cCommonVariables.objLang == null)
                {
                    cCommonVariables.setLangObject();
                }
                cCommonVariables.objLang.objMultiLang.SetFormCaptions(this);
                this.Height = 115;
                intHeight = this.Height;
                this.pictureBox1.Visible=false;
                this.btnCancel.Enabled = false;
                this.lblResult.Visible = false;
                this.TopMost = false;
            }
            catch (System.Exception objException){
                // Errors are handed to cErrorHandling and not rethrown, so the form still opens in
                // a partly set-up state.
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1,true),objException,false);
            }
        }     
  
    private void btnClosedTicketsRepair_Click(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnClosedTicketsRepair_Click", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                // With intHeight at 115 this gives 230; resetting intHeight to 115 keeps every
                // later click at 230 and stops the height from growing.
                this.Height = intHeight * 2;
                intHeight = 115;
                this.pictureBox1.Visible = true;
                this.btnCancel.Enabled = true;
                // Both job buttons stay disabled while the job runs, because the loop calls
                // DoEvents and a second click could otherwise start a nested run.
                this.btnFixReadOnly.Enabled = false;
                this.btnClosedTicketsRepair.Enabled = false;
                // Runs synchronously, so the buttons are enabled again only after the loop ends or
                // is cancelled.
                FixClosedTickets();
                this.btnFixReadOnly.Enabled = true;
                this.btnClosedTicketsRepair.Enabled = true;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }
        }

private void FixClosedTickets()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("FixClosedTickets", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                string strSql;
                string strTicketID = "";
                int n = 0;
                double dblMinutesOpen = 0.0;
                DateTime dteCreatedTime = new DateTime();
                DateTime dteClosedTime = new DateTime();
                // OleDb connections compare blnClosed with the quoted text 'False'; other
                // connections use the bare literal.
                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.OleDb) {
                    strSql = "Select * from tblTickets where blnClosed = 'False'";
                } else {
                    strSql = "Select * from tblTickets where blnClosed = False";
                }
                DataTable dt = cCommonVariables.objDataLayer.GetLORDEVODataTable(strSql);
                if ((dt != null))
                {
                    // The bar's Maximum is the row count and the loop sets Value to i, so for 5
                    // rows it shows 0 to 4 and never fills.
                    pb.Value = 0;
                    pb.Maximum = dt.Rows.Count;
                    pb.Visible = true;
                    
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Pumps window messages so a Cancel click can set blnExitProcessing before
                        // the check below.
                        System.Windows.Forms.Application.DoEvents();
                        try
                        {
                            // A Value outside Minimum..Maximum throws; the empty catch keeps that
                            // from ending the loop.
                            pb.Value = i;
                        }
                        catch
                        {

                        }
                        pb.Refresh();
                        // Cancellation is checked before the row is examined, so the row at index
                        // i is left untouched.
                        if (blnExitProcessing)
                        {
                            break;
                        }
                        string strBlnClosed = dt.Rows[i]["blnClosed"].ToString();
                        if ((!string.IsNullOrEmpty(strBlnClosed)))
                        {
                            // IsTicketOpened returns true when its own lookup throws, so a
                            // ticket stays open in that case.
                            strTicketID = dt.Rows[i]["strTicketID"].ToString();
                            //check if ticket still opened
                            if (!IsTicketOpened(strTicketID))
                            {
                                // A null dteCreated falls back to now, which gives CalcOpenTime
                                // the same time for creation and close.
                                cCalculateOpenTime objOpenTime = new cCalculateOpenTime();
                                if (!(dt.Rows[i]["dteCreated"] == DBNull.Value))
                                {
                                    dteCreatedTime = System.Convert.ToDateTime(dt.Rows[i]["dteCreated"]);
                                }
                                else
                                {
                                    dteCreatedTime = System.DateTime.Now;
                                }
                                dteClosedTime = System.DateTime.Now;
                                dblMinutesOpen = objOpenTime.CalcOpenTime(dteCreatedTime, dteClosedTime);
                                //close ticket
                                if (cCommonVariables.objCommonSettings.objConInfo.ConnectionType == bs365.cConnectionInfo.DBConnectionType.OleDb)
                                {
                                    strSql = "Update tblTickets set blnClosed = '" + true.ToString() + "',dteClosed = " + bs365.cCommonFunctions.GetSQLDateFormat(dteClosedTime) + ",intMinutesOpen = " + dblMinutesOpen + " where strTicketid = '" + strTicketID.Replace("'", "''") + "'";
                                }
                                else
                                {
                                    strSql = "Update tblTickets set blnClosed = " + true.ToString() + ",dteClosed = " + bs365.cCommonFunctions.GetAccessDateFormat(dteClosedTime) + ",intMinutesOpen = " + dblMinutesOpen + " where strTicketid = '" + strTicketID.Replace("'", "''") + "'";
                                }
                                if ((cCommonVariables.objDataLayer != null))
                                {
                                    cCommonVariables.objDataLayer.ExecuteLORDEVOCommand(strSql);
                                }
                                // n counts every ticket this loop decided to close and is shown in
                                // lblResult.
                                n += 1;
                            }
                        }
                    }
                    if ((cCommonVariables.objDataLayer != null))
                    {
                        // The data layer connection is closed once after the loop, not per row.
                        cCommonVariables.objDataLayer.LORDEVOCloseCon();
                    }
                    // Hides lblProcessing, pb and btnCancel and enables the closed-tickets button
                    // again.
                    StartProcess(false, false);
                    this.lblResult.Text = n + " " + cCommonVariables.objLang.LNGTICKETSFIXED;
                    this.lblResult.Visible = true;
                    // When dt is null none of this block runs, so no result is shown and the flag
                    // is not cleared here.
                    blnExitProcessing = false;
                }
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }
        }

        /// <summary>
        /// blnStart true shows the progress controls and disables the button of the chosen job;
        /// false hides them and enables that button. IsForReadOnly picks btnFixReadOnly over
        /// btnClosedTicketsRepair.
        /// </summary>
        private void StartProcess(bool blnStart, bool IsForReadOnly) {
            if (!bs365.cCommonFunctions.LogAndCheck("StartProcess", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                this.lblProcessing.Visible = blnStart;
                if (IsForReadOnly)
                {
                    this.btnFixReadOnly.Enabled = (!blnStart);
                }
                else
                {
                    this.btnClosedTicketsRepair.Enabled = (!blnStart);
                }
                this.pb.Visible = blnStart;
                this.btnCancel.Visible = blnStart;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }

        }

        /// <summary>
        /// Returns false only when the MAPI query runs and its result is at EOF, meaning no item in
        /// oufRoot has that "Ticket ID". Missing table, missing root folder, null or empty Items,
        /// or an ExecSQL exception all leave bln at true. When LogAndCheck refuses, it returns
        /// false, which FixClosedTickets treats like a ticket with no matching item.
        /// </summary>
        private bool IsTicketOpened(string strTicketID)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("IsTicketOpened", "ObraNia.frmMaintenance", "", "")) return false;
            try
            {
                string strSQL = "";
                bool bln = true;

                Redemption.MAPITable redMAPITable = null;
                dynamic oObject = null;
                Microsoft.Office.Interop.Outlook.Items oitems = null;
                redMAPITable = Redemption.RedemptionLoader.new_MAPITable();
                if ((redMAPITable != null))
                {
                    if ((cCommonVariables.oufRoot != null))
                    {
                        oitems = cCommonVariables.oufRoot.Items;
                        if ((oitems != null))
                        {
                            // With an empty folder no query is run, so every ticket counts as
                            // still open and none is closed.
                            if (oitems.Count > 0)
                            {
                                redMAPITable.Item = oitems;    //assign the Items collection to the Item property
                                // Queries the named property "Ticket ID" on the folder's items,
                                // with single quotes in the ID doubled; a null ID becomes an empty
                                // string.
                                strSQL = "Select Subject, EntryID from folder where " + "\"Ticket ID\"" + " = " + "'" + (strTicketID ?? "").Replace("'", "''") + "'";
                                try
                                {
                                    // An exception here is swallowed and leaves oObject null,
                                    // which keeps bln at true.
                                    oObject = redMAPITable.ExecSQL(strSQL);
                                }
                                catch
                                {

                                }
                                if (oObject != null)
                                {
                                    if (oObject.EOF == true)
                                    {
                                        bln = false;
                                    }
                                    oObject.Close();
                                    
                                }
                            }
                        }
                    }
                }
                // The COM objects are released here on the normal path; when an exception reaches
                // the outer catch, these releases are skipped.
                if (oObject != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oObject);
                    oObject = null;
                }
                if (redMAPITable != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(redMAPITable);
                    redMAPITable = null;
                }
                if (oitems != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(oitems);
                    oitems = null;
                }
                return bln;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
                return true;
            }
        }

        private void btnFixReadOnly_Click(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnFixReadOnly_Click", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                // Same resizing and button locking as the closed-tickets handler.
                this.Height = intHeight * 2;
                intHeight = 115;
                this.pictureBox1.Visible = true;
                this.btnCancel.Enabled = true;
                this.btnClosedTicketsRepair.Enabled = false;
                this.btnFixReadOnly.Enabled = false;
                FixReadOnlyTickets();
                this.btnClosedTicketsRepair.Enabled = true;
                this.btnFixReadOnly.Enabled = true;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }
        }

        private void FixReadOnlyTickets()
        {
            if (!bs365.cCommonFunctions.LogAndCheck("FixReadOnlyTickets", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                int intNoOfTickets = 0;
                int intDeleted = 0;
                int n = 0;
                // When the lock folder does not exist, nothing is deleted and no result is shown,
                // but blnExitProcessing is still cleared.
                string strLockFolder = cCommonVariables.GetLockFolder();
                if (System.IO.Directory.Exists(strLockFolder))
                {
                    System.IO.DirectoryInfo objDir = new System.IO.DirectoryInfo(strLockFolder);
                    System.IO.FileInfo[] objLockFiles = objDir.GetFiles("*.txt");
                    if ((objLockFiles != null))
                    {
                        intNoOfTickets = objLockFiles.Length;
                            // Shows the progress controls and disables btnFixReadOnly; the closing
                            // StartProcess call reverses this.
                            this.StartProcess(true, true);
                            pb.Visible = true;
                            pb.Maximum = intNoOfTickets;
                            foreach (System.IO.FileInfo item in objLockFiles)
                            {
                                // Value is set to n + 1 before n is incremented, so for 3 files
                                // the bar shows 1, 2, 3 and ends full.
                                pb.Value = n + 1;
                                n += 1;
                                pb.Refresh();
                                // This loop does not call DoEvents, so a Cancel click queued
                                // during it is handled only after the method returns.
                                if (blnExitProcessing)
                                {
                                    break;
                                }
                                try
                                {
                                    // A file whose delete throws is skipped without being counted,
                                    // so intDeleted can be lower than the number of files.
                                    item.Delete();
                                    intDeleted += 1;
                                }
                                catch
                                {

                                }
                            }
                    }
                    this.StartProcess(false, true);
                    // Reports files actually deleted, not files found.
                    this.lblResult.Text = intDeleted + " " + cCommonVariables.objLang.LNGTICKETSFIXED;
                    this.lblResult.Visible = true;
                }
                blnExitProcessing = false;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!bs365.cCommonFunctions.LogAndCheck("btnCancel_Click", "ObraNia.frmMaintenance", "", "")) return ;
            try
            {
                // Only raises the flag; each running loop stops at its next check of it.
                blnExitProcessing = true;
            }
            catch (System.Exception objException)
            {
                bs365.cErrorHandling objErrorHandling = new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), objException, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components, so
            // usually only the base dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the job buttons sit at x 604 beside their labels, and the progress
        /// controls and lblResult sit below y 115, the height Load shrinks the form to.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMaintenance));
            this.lblRepairClosedTickets = new System.Windows.Forms.Label();
            this.lblRreadOnly = new System.Windows.Forms.Label();
            this.btnClosedTicketsRepair = new System.Windows.Forms.Button();
            this.btnFixReadOnly = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblProcessing = new System.Windows.Forms.Label();
            this.pb = new System.Windows.Forms.ProgressBar();
            this.lblResult = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRepairClosedTickets
            // 
            this.lblRepairClosedTickets.AutoSize = true;
            this.lblRepairClosedTickets.BackColor = System.Drawing.Color.Transparent;
            this.lblRepairClosedTickets.Location = new System.Drawing.Point(10, 18);
            this.lblRepairClosedTickets.Name = "lblRepairClosedTickets";
            this.lblRepairClosedTickets.Size = new System.Drawing.Size(167, 13);
            this.lblRepairClosedTickets.TabIndex = 0;
            this.lblRepairClosedTickets.Text = "LNGFIXCLOSEDTDBICKETSING";
            // 
            // lblRreadOnly
            // 
            this.lblRreadOnly.AutoSize = true;
            this.lblRreadOnly.BackColor = System.Drawing.Color.Transparent;
            this.lblRreadOnly.Location = new System.Drawing.Point(10, 49);
            this.lblRreadOnly.Name = "lblRreadOnly";
            this.lblRreadOnly.Size = new System.Drawing.Size(104, 13);
            this.lblRreadOnly.TabIndex = 1;
            this.lblRreadOnly.Text = "LNGFIXREADONLY";
            // 
            // btnClosedTicketsRepair
            // 
            this.btnClosedTicketsRepair.AutoSize = true;
            this.btnClosedTicketsRepair.Location = new System.Drawing.Point(604, 12);
            this.btnClosedTicketsRepair.Name = "btnClosedTicketsRepair";
            this.btnClosedTicketsRepair.Size = new System.Drawing.Size(100, 25);
            this.btnClosedTicketsRepair.TabIndex = 1;
            this.btnClosedTicketsRepair.Text = "LNGFIXNOW";
            this.btnClosedTicketsRepair.UseVisualStyleBackColor = true;
            this.btnClosedTicketsRepair.Click += new System.EventHandler(this.btnClosedTicketsRepair_Click);
            // 
            // btnFixReadOnly
            // 
            this.btnFixReadOnly.AutoSize = true;
            this.btnFixReadOnly.Location = new System.Drawing.Point(604, 43);
            this.btnFixReadOnly.Name = "btnFixReadOnly";
            this.btnFixReadOnly.Size = new System.Drawing.Size(100, 25);
            this.btnFixReadOnly.TabIndex = 2;
            this.btnFixReadOnly.Text = "LNGFIXNOW";
            this.btnFixReadOnly.UseVisualStyleBackColor = true;
            this.btnFixReadOnly.Click += new System.EventHandler(this.btnFixReadOnly_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(144, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "LNGCANCEL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblProcessing
            // 
            this.lblProcessing.AutoSize = true;
            this.lblProcessing.BackColor = System.Drawing.Color.Transparent;
            this.lblProcessing.Location = new System.Drawing.Point(141, 93);
            this.lblProcessing.Name = "lblProcessing";
            this.lblProcessing.Size = new System.Drawing.Size(98, 13);
            this.lblProcessing.TabIndex = 5;
            this.lblProcessing.Text = "LNGPLEASEWAIT";
            // 
            // pb
            // 
            this.pb.Location = new System.Drawing.Point(144, 109);
            this.pb.Name = "pb";
            this.pb.Size = new System.Drawing.Size(354, 17);
            this.pb.TabIndex = 6;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = System.Drawing.Color.Transparent;
            this.lblResult.Location = new System.Drawing.Point(262, 160);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 7;
            this.lblResult.Text = "lblResult";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::ObraNia.Properties.Resources.LORDEVO_image;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(575, 80);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(140, 111);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // frmMaintenance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraNia.Properties.Resources._1024X768;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(716, 192);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.pb);
            this.Controls.Add(this.lblProcessing);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFixReadOnly);
            this.Controls.Add(this.btnClosedTicketsRepair);
            this.Controls.Add(this.lblRreadOnly);
            this.Controls.Add(this.lblRepairClosedTickets);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMaintenance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LNGMAINTENANCE";
            this.Load += new System.EventHandler(this.frmMaintenance_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
