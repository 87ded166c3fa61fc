/*
 * Shows the given languages in a drop-down list and records the chosen position in
 * intUserSelectedlanguage, once when the page is built and again when it is left with Next; the
 * field is -1 when the list is empty.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace bs365.Installer
{
    /// <summary>Chooses the help desk's language from the list the wizard gives.</summary>
    public partial class frmSelectLanguage : frmInstallerPage
    {
        #region Declarations

        /// <summary>The position of the chosen language in the given list; set when the page is left with Next.</summary>
        public int intUserSelectedlanguage = -1;

        #endregion

        #region Constructor

        /// <summary>arrLanguages: the languages in list order; intSelectedIndex: the one chosen first.</summary>
        public frmSelectLanguage(Image imgSetup, string[] arrLanguages, int intSelectedIndex, Image imgLogo)
            : base(imgSetup, imgLogo)
        {
            InitializeComponent();

            if (!cCommonFunctions.LogAndCheck("frmSelectLanguage", "bs365.Installer.frmSelectLanguage", "", intSelectedIndex.ToString())) return;

            try
            {
                if (arrLanguages != null)
                {
                    foreach (string strLanguage in arrLanguages)
                    {
                        // A null entry becomes an empty item, so list positions stay the same as
                        // the array's.
                        cboLanguage.Items.Add(strLanguage ?? "");
                    }
                }

                // An out-of-range start is replaced by the first item: with three languages and a
                // start of 5, item 0 is chosen; with no languages the selection stays -1.
                if (intSelectedIndex >= 0 && intSelectedIndex < cboLanguage.Items.Count)
                {
                    cboLanguage.SelectedIndex = intSelectedIndex;
                }
                else if (cboLanguage.Items.Count > 0)
                {
                    cboLanguage.SelectedIndex = 0;
                }

                // Set here too, so a page left by Back or Cancel still reports its starting
                // choice.
                intUserSelectedlanguage = cboLanguage.SelectedIndex;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion

        #region Page actions

        protected override void NextPage()
        {
            if (!cCommonFunctions.LogAndCheck("NextPage", "bs365.Installer.frmSelectLanguage", "", "")) return;

            try
            {
                // The list only takes its own items, so this is -1 only when it is empty.
                intUserSelectedlanguage = cboLanguage.SelectedIndex;
                ClosePage(cManageInstallation.FormAction.Next);
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
