/*
 * Lets the user pick one Outlook folder from a tree showing either every top-level store of the
 * session or the public folders, and hands its path back through two public fields. The Load event
 * and the radio buttons rebuild the tree through LoadFolders, which adds only root nodes.
 * CreateNode gives each folder that has sub folders a placeholder child, and BeforeExpand swaps
 * that placeholder for the real children the first time a node opens. Every real node keeps its
 * MAPIFolder in Tag, which AfterSelect reads for the path shown and OK reads for the path
 * returned.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace bs365.Forms
{
    /// <summary>
    /// Picks an Outlook mail folder (in a mailbox or in the public folders) to be monitored.
    /// After OK, IsOkClicked is true and strSelectedFolderPath holds the folder's path.
    /// </summary>
    public partial class frmAddFolder : Form
    {
        #region Declarations

        /// <summary>True when the form was closed with OK and a folder.</summary>
        public bool IsOkClicked = false;

        /// <summary>Path of the folder picked (without the user's id).</summary>
        public string strSelectedFolderPath = "";

        /// <summary>
        /// Message shown by OK when nothing or a root node is selected; set once in the
        /// constructor.
        /// </summary>
        private string strSubFolderIssue = "";
        /// <summary>
        /// Used as both key and text of the placeholder child. BeforeExpand compares only Name, and
        /// real nodes are built without a Name, so a real folder displayed as this text is never
        /// mistaken for the placeholder.
        /// </summary>
        private const string strDummyNode = "@dummy@";

        #endregion

        #region Constructor

        public frmAddFolder(Icon objIcon, string strCaption, string strPublicFolder, string strMailbox, string strOK, string strCancel, string strName, string strChooseFolder, string strSubFolderIssueMessage)
        {
            InitializeComponent();
            // When the check fails the form keeps its designer texts and strSubFolderIssue stays
            // empty.
            if (!cCommonFunctions.LogAndCheck("frmAddFolder", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // A null icon keeps the form's own icon.
                if (objIcon != null) this.Icon = objIcon;
                this.Text = strCaption;
                rbPublicFolder.Text = strPublicFolder;
                rbMailbox.Text = strMailbox;
                btnOK.Text = strOK;
                btnCancel.Text = strCancel;
                lblName.Text = strName;
                lblDescription.Text = strChooseFolder;
                strSubFolderIssue = strSubFolderIssueMessage;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion

        #region Folders

        /// <summary>Fills the tree with the mailboxes' or the public folders' top folders.</summary>
        private void LoadFolders()
        {
            if (!cCommonFunctions.LogAndCheck("LoadFolders", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // EndUpdate in finally resumes drawing even when loading throws.
                tvFolders.BeginUpdate();
                tvFolders.Nodes.Clear();
                // The old selection is gone with the nodes, so its path is cleared too.
                txtName.Text = "";
                _NameSpace objSession = cCommonFunctions.OutlookApp.Session;
                if (rbPublicFolder.Checked)
                {
                    MAPIFolder objPublic = null;
                    try
                    {
                        // When this throws, objPublic stays null and the tree is left empty.
                        objPublic = objSession.GetDefaultFolder(OlDefaultFolders.olPublicFoldersAllPublicFolders);
                    }
                    catch
                    {
                        // No public folders in this profile.
                    }
                    if (objPublic != null)
                    {
                        tvFolders.Nodes.Add(CreateNode(objPublic));
                    }
                }
                else
                {
                    Folders objStores = objSession.Folders;
                    // Outlook collections are 1-based, so the index runs from 1 to Count
                    // inclusive.
                    for (int intIndex = 1; intIndex <= objStores.Count; intIndex++)
                    {
                        tvFolders.Nodes.Add(CreateNode(objStores[intIndex]));
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
            finally
            {
                tvFolders.EndUpdate();
            }
        }

        /// <summary>
        /// Builds a node for one folder with the folder in Tag. Only Folders.Count is read, not the
        /// children themselves, so a folder with children gets the placeholder and the tree draws
        /// an expand sign for it.
        /// </summary>
        private TreeNode CreateNode(MAPIFolder objFolder)
        {
            TreeNode objNode = new TreeNode(objFolder.Name);
            objNode.Tag = objFolder;
            try
            {
                if (objFolder.Folders.Count > 0)
                {
                    objNode.Nodes.Add(strDummyNode, strDummyNode);
                }
            }
            catch
            {
                // A folder whose sub folders cannot be read is shown without them.
            }
            return objNode;
        }

        #endregion

        #region Events

        private void frmAddFolder_Load(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("frmAddFolder_Load", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                LoadFolders();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void rbFolderKind_CheckedChanged(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("rbFolderKind_CheckedChanged", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // The button being cleared also raises CheckedChanged, so only the newly checked
                // one reloads. Before the form is visible, Load does the first fill instead.
                if (((RadioButton)sender).Checked && this.Visible)
                {
                    LoadFolders();
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void tvFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("tvFolders_BeforeExpand", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // A single placeholder child marks a node never opened; after loading, the test
                // fails, so later expands do not reload.
                if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Name == strDummyNode)
                {
                    // The placeholder is removed first so it does not sit beside the real
                    // children.
                    e.Node.Nodes.Clear();
                    Folders objSubFolders = ((MAPIFolder)e.Node.Tag).Folders;
                    for (int intIndex = 1; intIndex <= objSubFolders.Count; intIndex++)
                    {
                        e.Node.Nodes.Add(CreateNode(objSubFolders[intIndex]));
                    }
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("tvFolders_AfterSelect", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // The as-cast yields null for any node without a folder in Tag, which shows an
                // empty path.
                MAPIFolder objFolder = e.Node.Tag as MAPIFolder;
                txtName.Text = objFolder == null ? "" : objFolder.FolderPath;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnOK_Click", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                TreeNode objNode = tvFolders.SelectedNode;
                // A mailbox or the public folders' top cannot be monitored itself: a folder in it is needed.
                if (objNode == null || objNode.Parent == null || !(objNode.Tag is MAPIFolder))
                {
                    // The form stays open so the user can choose a folder inside a store.
                    MessageBox.Show(this, strSubFolderIssue, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                MAPIFolder objFolder = (MAPIFolder)objNode.Tag;
                cRedemption objRedemption = new cRedemption();
                // A root node was refused above, so objFolder lies inside a store or the public
                // folders.
                strSelectedFolderPath = objRedemption.GetOLFolderPathWithoutUserID(objFolder);
                // An empty path leaves IsOkClicked false even though DialogResult is OK, so
                // DialogResult alone does not prove a folder was returned.
                IsOkClicked = !string.IsNullOrEmpty(strSelectedFolderPath);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (!cCommonFunctions.LogAndCheck("btnCancel_Click", "bs365.Forms.frmAddFolder", "", "")) return;

            try
            {
                // Both results are reset so a cancel after an earlier pick reports nothing.
                IsOkClicked = false;
                strSelectedFolderPath = "";
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex);
            }
        }

        #endregion
    }
}
