/*
 * Runs an installation wizard as a chain of modal dialogs from a host form that it hides. On load
 * it compares the detected Outlook bitness with the flag given to the constructor, and on a
 * mismatch it starts the other installer executable. Unless that ends the run, it then records
 * product details and opens the welcome dialog. Each Show method opens one dialog and reads the
 * shared static GetSetFormAction: Next calls the following step, Previous the earlier one, and
 * Exit mostly ends the process. Steps call each other by nesting, so the call stack grows with
 * every move, and errors go to cErrorHandling.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using LORDEVOCommonCodes;
using ralvatix = bs365;
using bs365;
using Microsoft.Win32;
using System.Reflection;

namespace LORDEVOInstallerLoader
{
    public partial class frmInstaller : Form
    {
        /// <summary>
        /// Set from the constructor argument. It is handed on to the other installer in
        /// RunProperExe, proposed as the folder in ShowChooseInstallationDialog, and given to
        /// AppFolderPath when no folder path is given.
        /// </summary>
        string strStartUpPath;
        /// <summary>
        /// Set from the constructor argument and read only in RunProperExe, where it is compared
        /// with the detected Outlook bitness to decide whether this installer should hand over to
        /// the other one.
        /// </summary>
        bool _Is64bitOffice;

        public frmInstaller(string _strStartUpPath,bool Is64bitOffice)
        {
            strStartUpPath = _strStartUpPath;

            // The controls are built before the cMain work below, so an exception swallowed there
            // still leaves a complete form.
            InitializeComponent();

            // CreateStartUpDll is given Application.StartupPath, the folder of the running
            // executable, not the _strStartUpPath argument. Any exception it throws is ignored, so
            // construction always reaches the assignment of _Is64bitOffice.
            cMain objAppFolderCreate = new cMain();
            try
            {
                objAppFolderCreate.CreateStartUpDll(Application.StartupPath);
            }
            catch
            {
                // A file of this folder still held by a closing installer keeps the copy there.
            }

            _Is64bitOffice = Is64bitOffice;
        }

        /// <summary>
        /// This function selects the proper installer based on the installed Outlook. Need different 
        /// installers for 32bit and 64bit Outlook
        /// </summary>
        private void RunProperExe(String strStatPath)
        {
            // As in every method here, a false result from LogAndCheck returns at once without
            // doing any step of the method, and the caller carries on with its own next step.
            if (!ralvatix.cCommonFunctions.LogAndCheck("RunProperExe", "LORDEVOExampleDataLoader.formExampledata"))
                return;

            try
            {
                // The detected bitness is stored in the shared static Is64Bit as well as compared
                // below, so code that runs later reads the same value.
                cCommonFunctions.Is64Bit = cCommonFunctions.Is64BitOutlookInstalled();
                cCommonFunctions.ApplicationName = "Folder HelpDesk Installer";

                // When the two values match, nothing is started and Load goes on to SetInstaller.
                // strStatPath has no trailing separator, so a base folder of C:\Setup becomes
                // C:\Setup\LORDEVOInstaller64.exe below.
                if (cCommonFunctions.Is64Bit != _Is64bitOffice)
                {
                    // A true _Is64bitOffice here means the detected Outlook is not 64-bit, so the
                    // other installer, LORDEVOInstaller.exe, is started, and the reverse for
                    // LORDEVOInstaller64.exe.
                    if (_Is64bitOffice)
                    {
                        strStatPath += "\\LORDEVOInstaller.exe";
                    }
                    else
                    {
                        strStatPath += "\\LORDEVOInstaller64.exe";
                    }
                    
                    // The loader's own startup path is handed to ExecuteApplication together with
                    // the executable path. If ApplicationEnd returns rather than ending the
                    // process, control goes back to Load, which carries on to SetInstaller and the
                    // welcome dialog.
                    cCommonFunctions.ExecuteApplication(strStatPath, strStartUpPath, false);
                    cCommonVariables.ApplicationEnd();
                }
            }
            catch (Exception err)
            {
                // Unlike the other handlers in this class, this catch does not exit. A failure in
                // detection or launch is passed to cErrorHandling, and Load continues with this
                // installer.
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), err, false);
            }
        }
        private void frmInstaller_Load(object sender, EventArgs e)
        {
            // Hide is requested before any dialog opens. The whole wizard then runs inside this
            // Load handler through nested modal ShowDialog calls.
            this.Hide();

            try
            {
                if (!cCommonFunctions.LogAndCheck("frmInstaller_Load", "LORDEVOInstallerLoader.frmInstaller"))
                    return;

                // The trailing separator is removed from the application base folder so that the
                // backslash RunProperExe puts before the file name is not doubled.
                string strStatPath = cCommonFunctions.ClearEndSlash(AppDomain.CurrentDomain.SetupInformation.ApplicationBase);

                // The bitness check runs first so that a mismatched installer can hand over before
                // any product values are set or any dialog is opened.
                RunProperExe(strStatPath);

                // SetInstaller runs before the welcome dialog so that the window title and the
                // static product values are ready when the wizard starts.
                SetInstaller();

                ShowWelComeDialog();
            }
            catch (System.Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                // Any failure in the load sequence ends the process with exit code 0, the same
                // code a normal Exit uses.
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up all the variables required for showing all the installer dialog in correct UI
        /// </summary>
        private void SetInstaller()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("SetInstaller", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                // These static values are set once here and read by the shared installer dialogs.
                cCommonFunctions.ApplicationVersion = Application.ProductVersion;
                cCommonFunctions.ProductName = "Folder HelpDesk";
                cCommonFunctions.ApplicationName = "Folder HelpDesk Installer";

                this.Text = this.Text + "("+ Application.ProductVersion + ")";
                // Environment.SetEnvironmentVariable with two arguments sets the variable for this
                // process only, and processes started after it inherit it. The name used here is
                // the ApplicationVersion string set above, and the value is the assembly version.
                Environment.SetEnvironmentVariable(cCommonFunctions.ApplicationVersion, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the welcome dialog UI for folder help desk installer
        /// </summary>
        private void ShowWelComeDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowWelComeDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;
            
            try
            {
                ralvatix.Installer.frmWelcome objWelcomeDialog = new ralvatix.Installer.frmWelcome(Properties .Resources .setup1,Properties .Resources .setup,Properties .Resources .LORDEVOLogo);
                objWelcomeDialog.ShowDialog();

                // Only Next and Exit are handled. Any other action falls to the default case,
                // which returns, and the chain unwinds back to Load.
                switch (ralvatix.Installer.cManageInstallation.GetSetFormAction)
                {
                    case ralvatix.Installer.cManageInstallation.FormAction.Next:
                    {
                        // The welcome dialog is hidden only after the whole chain that
                        // ShowLicenseDialog starts has returned, because its ShowDialog call has
                        // already ended by this point.
                        ShowLicenseDialog();
                        objWelcomeDialog.Hide();
                        break;
                    }
                    case ralvatix.Installer.cManageInstallation.FormAction.Exit:
                        {
                            objWelcomeDialog.Hide();
                            this.Hide();
                            System.Environment.Exit(0);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the license dialog UI for folder help desk installer
        /// </summary>
        private void ShowLicenseDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowLicenseDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                ralvatix.Installer.frmLicense objLicenseDialog = new ralvatix.Installer.frmLicense(Properties .Resources.setup,Properties.Resources.LORDEVOLogo);
                objLicenseDialog.ShowDialog();

                // These checks are separate if statements, not else-if. After a nested call
                // returns, the later checks read GetSetFormAction as the deeper dialogs last set
                // it.
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                {
                    ShowChooseInstallationDialog();
                    objLicenseDialog.Hide();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                {
                    objLicenseDialog.Hide();
                    this.Hide();
                    System.Environment.Exit(0);
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                {
                    // Going back opens a new welcome dialog one level deeper in the call stack. It
                    // does not return to the earlier call.
                    ShowWelComeDialog();
                    objLicenseDialog.Hide();
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }

        }
        /// <summary>
        /// This function sets up the Choose installation dialog UI for folder help desk installer
        /// </summary>
        private void ShowChooseInstallationDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowChooseInstallationDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                ralvatix.Installer.frmChooseInstallation objChooseInstallation = new ralvatix.Installer.frmChooseInstallation(Properties.Resources.setup, Properties.Resources.LORDEVOLogo);
                objChooseInstallation.ShowDialog();
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                {
                    // The dialog's IsNewIntallation flag chooses the branch. A new installation
                    // goes to folder selection with the loader's startup path as the proposal, and
                    // anything else goes to the upgrade dialog.
                    if (objChooseInstallation.IsNewIntallation)
                    {
                        ShowSelectFolderDialog(strStartUpPath);
                        
                    }
                    else 
                    {
                        ShowUpgradeDialog();
                    }
                    objChooseInstallation.Hide();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                {
                    ShowLicenseDialog();
                    objChooseInstallation.Hide();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                {
                    objChooseInstallation.Hide();
                    this.Hide();
                    System.Environment.Exit(0);
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }

        }
        /// <summary>
        /// This function sets up the Select folder location dialog UI for folder help desk installer
        /// </summary>
        private void ShowSelectFolderDialog(string strSelectedNetworkFolderPath)
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowSelectFolderDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                string strPathToAdd = "";
                string strSelectedPath = "";
                cMain objAppFolderCreate = new cMain();
                // A non-empty path is stored in the static cInstaller field at once, and a fixed
                // subfolder name is appended to form the proposed folder. For example, a path
                // ending in a backslash has that backslash removed before the subfolder name is
                // added. A null or empty path lets cMain.AppFolderPath supply the proposal from
                // strStartUpPath.
                if (!string.IsNullOrEmpty(strSelectedNetworkFolderPath))
                {
                    cInstaller.strSelectedNetworkFolderPath = strSelectedNetworkFolderPath;
                    strPathToAdd = cCommonFunctions.ClearEndSlash(strSelectedNetworkFolderPath)+ 
                        "\\Folder HelpDesk";
                }
                else
                {
                    strPathToAdd = objAppFolderCreate.AppFolderPath(strStartUpPath);
                }

                // If no proposal could be formed, no dialog is shown and the method returns with
                // GetSetFormAction still holding the previous dialog's value.
                if (!string.IsNullOrEmpty(strPathToAdd))
                {
                    ralvatix.Installer.frmSelectFolder objSelectFolder = new ralvatix.Installer.frmSelectFolder(Properties.Resources.setup, strPathToAdd, Properties.Resources.LORDEVOLogo);
                    objSelectFolder.ShowDialog();

                    if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                    {
                        // An empty selection with Next does nothing here. The Previous and Exit
                        // checks below do not match either, so the method returns and the chain
                        // unwinds.
                        if (!string.IsNullOrEmpty(objSelectFolder.strSelectedPath))
                        {
                            // The selection is trimmed and its trailing separator removed before
                            // IsSelectedPathCorrect checks it, and the same form is stored.
                            strSelectedPath = cCommonFunctions.ClearEndSlash(objSelectFolder.strSelectedPath.Trim());
                            if (objAppFolderCreate.IsSelectedPathCorrect(strSelectedPath.Trim()))
                            {
                                // Stored in the static cInstaller field, so that a later Previous
                                // from the language step can reopen folder selection with this
                                // path.
                                cInstaller.strSelectedNetworkFolderPath = strSelectedPath;
                                objSelectFolder.Hide();
                                ShowSelectLanguageDialog();

                            }
                            else
                            {
                                // A refused path asks for the folder again, and that answer is
                                // handled as the first one.
                                ShowSelectFolderDialog(strSelectedNetworkFolderPath);
                                // Returning here keeps the Previous and Exit checks below from
                                // acting on the value the retried dialog leaves behind. The retry
                                // is given the original argument, not the rejected path.
                                return;
                            }
                        }
                    }
                    if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                    {
                        ShowChooseInstallationDialog();
                        objSelectFolder.Hide();
                    }
                    if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                    {
                        objSelectFolder.Hide();
                        this.Hide();
                        System.Environment.Exit(0);
                    }
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the Select language dialog UI for folder help desk installer
        /// </summary>
        private void ShowSelectLanguageDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowSelectLanguageDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                // The array has a fixed 13 slots for AddLanguages to fill. Arrays are passed by
                // reference, so the entries it writes are the ones frmSelectLanguage receives.
                string[] iLangList = new string [13];
                int iLangIndex = 0;

                cMain objAppFolderCreate = new cMain();
                
                // To add language in the combo
                objAppFolderCreate.AddLanguages(iLangList);

                // To set the User Preference Language
                iLangIndex = objAppFolderCreate.GetCorrectLanguageIndex();

                // To add the language options
                ralvatix.Installer.frmSelectLanguage objSelectLanguage = new ralvatix.Installer.frmSelectLanguage(Properties.Resources.setup, iLangList, iLangIndex, Properties.Resources.LORDEVOLogo);
                objSelectLanguage.ShowDialog();

                // To take user action

                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                {
                    objSelectLanguage.Hide();
                    this.Hide();
                    System.Environment.Exit(0);

                    return;
                }

                // If User press next Button
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                {
                    objSelectLanguage.Hide();
                    // The chosen language is stored in the static cInstaller field before
                    // ShowStartCopyDialog runs, so it is already set when the copy step starts.
                    cInstaller.intSelectedLanguage = objSelectLanguage.intUserSelectedlanguage;

                    ShowStartCopyDialog();
                }

                // If User Press Previous Button
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                {
                    // Going back reopens folder selection with the stored path. The return that
                    // follows ends this method once that chain comes back.
                    ShowSelectFolderDialog(cInstaller.strSelectedNetworkFolderPath);
                    return;
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the start copy files dialog for folder help desk installer
        /// </summary>

        private void ShowStartCopyDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowStartCopyDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                cMain objAppFolderCreate = new cMain();
                // The copy work is not run here. It is wrapped as a CopyFilesCallBack around
                // cMain.InstallFolderHelpDesk and handed to frmStartCopy, with null as the second
                // argument.
                ralvatix.Installer.cManageInstallation.CopyFilesCallBack MyProcessToRun = new ralvatix.Installer.cManageInstallation.CopyFilesCallBack(objAppFolderCreate.InstallFolderHelpDesk);

                ralvatix.Installer.frmStartCopy objStartCopyDialog = new ralvatix.Installer.frmStartCopy(Properties.Resources.setup, null, MyProcessToRun, Properties.Resources.LORDEVOLogo);
                objStartCopyDialog.ShowDialog();
                // Exit is checked first. Previous reopens the language dialog without hiding this
                // one, and Next hides it before the settings step.
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                {
                    objStartCopyDialog.Hide();
                    this.Hide();
                    System.Environment.Exit(0);
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                {
                    ShowSelectLanguageDialog();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                {
                    objStartCopyDialog.Hide();
                    ShowSettingsDialog();
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the Setting dialog UI for folder help desk installer
        /// </summary>
        private void ShowSettingsDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowSettingsDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                string strDescription1 = "Mail and Post Items";
                // The text contains a BR tag as a line break, and frmSettings receives it as is.
                string strDescription2 = "To share the Folder HelpDesk tickets, use a<BR>public folder or a shared mailbox.";
                
                ralvatix.Installer.frmSettings objSettingsDialog = new ralvatix.Installer.frmSettings(Properties .Resources.setup,strDescription1, strDescription2,Properties.Resources.LORDEVOLogo);
                objSettingsDialog.ShowDialog();

                // Only Next is acted on. Previous, Exit and any other action fall to the default
                // case, which returns without ending the process.
                switch (ralvatix.Installer.cManageInstallation.GetSetFormAction)
                {
                    case ralvatix.Installer.cManageInstallation.FormAction.Next:
                    {
                        cMain objAppFolderCreate = new cMain();
                        // Settings(false) runs before the OutlookApp check, so it runs even when
                        // the installation then ends without the finish dialog.
                        objAppFolderCreate.Settings(false);

                        // A null static OutlookApp ends the process with code 0. In that case
                        // SetOlFolderWhileNewInstallation and the finish dialog are skipped.
                        if (ralvatix.cCommonFunctions.OutlookApp != null)
                        {
                            objAppFolderCreate.SetOlFolderWhileNewInstallation();
                            objSettingsDialog.Hide();
                            ShowFinishDialog();

                        }
                        else
                        {
                            System.Environment.Exit(0);
                        }


                        break;
                    }
                    default:
                    {
                        break;
                    }
                }

            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }

        }
        /// <summary>
        /// This function sets up the finish dialog UI for folder help desk installer
        /// </summary>
        private void ShowFinishDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowFinishDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                ralvatix.Installer.frmFinish objFinishDialog = new ralvatix.Installer.frmFinish(Properties .Resources.setup,false,Properties.Resources.LORDEVOLogo);
                objFinishDialog.ShowDialog();

                switch (ralvatix.Installer.cManageInstallation.GetSetFormAction)
                {
                    // Only Exit acts. The registry values are written before KillOLObjects, and
                    // both happen before the process ends. Any other action returns without
                    // writing them.
                    case ralvatix.Installer.cManageInstallation.FormAction.Exit:
                    {
                        cMain objAppFolderCreate = new cMain();
                        objAppFolderCreate.WriteValuesToRegistry();
                        objAppFolderCreate.KillOLObjects();
                        
                        System.Environment.Exit(0);
                        break;
                    }	
                    default :
                    {
                        break;
                    }
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the Upgrade dialog UI for folder help desk installer
        /// </summary>
        private void ShowUpgradeDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowUpgradeDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {
                cMain objAppFolderCreate = new cMain();

                // As in the copy step, the upgrade work is handed to the dialog as an
                // InstallerCallBack around cMain.RunUpgrade rather than being called here.
                ralvatix.Installer.cManageInstallation.InstallerCallBack MyProcessToRun = new ralvatix.Installer.cManageInstallation.InstallerCallBack(objAppFolderCreate.RunUpgrade);
                ralvatix.Installer.frmUpgrade objUpgradeDialog = new ralvatix.Installer.frmUpgrade(Properties.Resources.setup, MyProcessToRun, Properties.Resources.LORDEVOLogo);
                objUpgradeDialog.ShowDialog();

                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Next)
                {
                    objUpgradeDialog.Hide();
                    ShowFinishUpgradeDialog();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Previous)
                {
                    objUpgradeDialog.Hide();
                    ShowChooseInstallationDialog();
                }
                if (ralvatix.Installer.cManageInstallation.GetSetFormAction == ralvatix.Installer.cManageInstallation.FormAction.Exit)
                {
                    // This Exit ends the process without hiding the dialog first, unlike the other
                    // steps.
                    System.Environment.Exit(0);
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// This function sets up the Finish Upgrade dialog UI for folder help desk installer
        /// </summary>
        private void ShowFinishUpgradeDialog()
        {
            if (!ralvatix.cCommonFunctions.LogAndCheck("ShowFinishUpgradeDialog", "LORDEVOInstallerLoader.frmInstaller"))
                return;

            try
            {

                ralvatix.Installer.frmFinishUpgrade objFinishUpgradeDialog = new ralvatix.Installer.frmFinishUpgrade(Properties.Resources.setup, Properties.Resources.LORDEVOLogo);
                objFinishUpgradeDialog.ShowDialog();
                switch (ralvatix.Installer.cManageInstallation.GetSetFormAction)
                {
                    // Exit ends the process directly. On this path no registry values are written,
                    // unlike in the new-installation finish step.
                    case ralvatix.Installer.cManageInstallation.FormAction.Exit:
                    {
                        System.Environment.Exit(0);
                        break;
                    }
                    default :
                    {
                        break;
                    }
                }
            }
            catch (Exception expt)
            {
                ralvatix.cErrorHandling objerroHandling = new ralvatix.cErrorHandling(new StackTrace(1, true), expt, false);
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// The Exit button on this form's own error message layout ends the process with code 0.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            System.Environment.Exit(0);
        }
    }
}
