/*
 * Bootstrapper form that checks the registry for .NET Framework 4 or later and, if found, unpacks
 * the installer binaries embedded as resources into a temp subfolder and launches the 32-bit or
 * 64-bit installer. Which installer runs depends on the Bitness value read from the newest Office
 * version key found. All work happens in the Load handler, which ends the process with
 * Environment.Exit, so the form is never used beyond startup. When the framework is missing, or
 * any step in Load throws, the user is offered the download page and the process exits.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using LORDEVOSetup.Properties;
using System.Diagnostics;
using Microsoft.Win32;

namespace LORDEVOSetup
{
    public partial class frmSetup : Form
    {
        public frmSetup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the framework check comes first, then the files are written, and only
        /// then is an installer started, because the started exe is read from the temp folder.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //See if Framework is installed on machine
            try
            {
                bool IsFramworkAvailable = IsFramworkInstalled();
                if (!IsFramworkAvailable)
                {
                    ShowMessageForFramework();
                                
                }
                else if (IsFramworkAvailable)
                {
                    string FolderPath = Path.Combine(Path.GetTempPath(), "LORDEVOSetupTemp");
                    if (!Directory.Exists(FolderPath))
                    {
                        Directory.CreateDirectory(FolderPath);
                    }

                    //Write the installer files to temp folder
                    GetFilesToWrite(FolderPath);

                    //Open 64-bit installer if 64-bit Outlook is installed

                    if (!Is64BitOutlookInstalled()) 
                    {
                        // The setup's own startup folder is passed as the installer's command-line
                        // argument; a missing or unwritten exe makes Process.Start throw, which
                        // the catch below reports through the framework message.
                        Process.Start(Path.Combine(FolderPath, "LORDEVOInstaller.exe"), Application.StartupPath);                    
                    }
                    else
                    {
                        Process.Start(Path.Combine(FolderPath, "LORDEVOInstaller64.exe"), Application.StartupPath);  
                    }

                    //Exit the setup
                    Environment.Exit(0);


                }
            }
            catch (Exception)
            {
                ShowMessageForFramework();
            }
        }

        private void ShowMessageForFramework()
        {

            // Lines in the text are marked with <BR> and turned into Environment.NewLine before
            // display.
            string caption = "Folder HelpDesk Setup";
            string text = "Unable to find the correct .NET Framework on this machine!<BR>Please download and install .NET Framework 4.0 or above from Microsoft.com.<BR>Do you want to go to that website now?";
            text = text.Replace("<BR>", Environment.NewLine);
            if (MessageBox.Show(text, caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ExecuteURL("http://www.microsoft.com/en-us/download/details.aspx?id=17851");
            }

            // Exits whether the user answers Yes or No, so setup never continues past this
            // message.
            System.Environment.Exit(0);
        }

        /// <summary>
        /// With a URL as the file name, Process.Start hands it to the shell, which normally opens
        /// the default browser; any failure is silently ignored.
        /// </summary>
        public void ExecuteURL(string strURL)
        {
            try
            {
                ProcessStartInfo proc_start_info = new ProcessStartInfo(strURL);

                Process.Start(proc_start_info);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes six resources, an exe or dll plus its pdb for each of the 32-bit installer, the
        /// 64-bit installer and the loader, so both installers are present before one is chosen.
        /// </summary>
        private void GetFilesToWrite(string FolderPath)
        {
            try
            {

                //Get file from resource and write it to temp folder.

                //*******************For 32-Bit Files

                byte[] ExtractedFile = Resources.LORDEVOInstaller; //Installer.pdb
                string fileName = "LORDEVOInstaller.pdb";
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

                ExtractedFile = Resources.LORDEVOInstaller1; //Installer.exe            
                fileName = "LORDEVOInstaller.exe";
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

                //*******************For 64-Bit Files

                ExtractedFile = Resources.LORDEVOInstaller64; //Installer64.pdb
                fileName = "LORDEVOInstaller64.pdb";
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

                ExtractedFile = Resources.LORDEVOInstaller641;//Installer64.exe
                fileName = "LORDEVOInstaller64.exe";
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

                ExtractedFile = Resources.LORDEVOInstallerLoader1;//LORDEVOInstallerLoader.pdb
                fileName = "LORDEVOInstallerLoader.pdb";                
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

                ExtractedFile = Resources.LORDEVOInstallerLoader;//LORDEVOInstallerLoader.dll
                fileName = "LORDEVOInstallerLoader.dll";                            
                WriteFileToTemp(ExtractedFile, fileName, FolderPath);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns true when any NDP subkey parses to a version of 4 or more; if reading the key
        /// throws, it also returns true, so setup goes on rather than blocking.
        /// </summary>
        public bool IsFramworkInstalled()
        {
            try
            {
                //Microsoft\NET Framework Setup\NDP
                RegistryKey rkNDPRegistry = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP");

                string[] sNDPKeyName = rkNDPRegistry.GetSubKeyNames();

                bool bIsDotNet4xInstalled = false;

                double[] dVersion = new double[sNDPKeyName.Length];
                for (int i = (sNDPKeyName.Length - 1); i >= 0; i--)
                {
                    //Not able to cocersion double so used strings & replaced it with double.

                    try
                    {
                        // Key names look like "v4" or "v3.5"; stripping "v" gives "4" or "3.5".
                        string strVersion = sNDPKeyName[i].Replace("v", "");

                        //On France machine "." is not supported so need to get decimal seperator [use current in machine.]
                        strVersion = strVersion.Replace(".", GetDecimalFormat());
                        // Example: "3.5" becomes "3,5" under a comma-separator culture and parses
                        // to 3.5; "v4" parses to 4.0, which passes the check below. Names that
                        // don't parse, such as "CDF", fall into the catch and count as 0.0.
                        dVersion[i] = Convert.ToDouble(strVersion);

                    }
                    catch
                    {
                        dVersion[i] = 0.0;
                    }
                }
                foreach (double item in dVersion)
                {
                    if (item == 4 || item > 4)
                    {
                        bIsDotNet4xInstalled = true;
                        break;
                    }
                }

                return bIsDotNet4xInstalled;
            }
            catch
            {
                return true;
            }
        }

        //For correct decimal format for any language

        private string GetDecimalFormat()
        {
            try
            {
                string strDecFormat = "";
                // Returns the current culture's separator, for example "," on a French culture, so
                // the replaced version string parses under that culture.
                strDecFormat = Application.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                return strDecFormat;

            }
            catch
            {
                return "";
            }
        }

        private void WriteFileToTemp(byte[] objFile, string fileName, string FolderPath)
        {
          try
            {
                // The file name is joined to the folder with a backslash, and any existing file is
                // deleted first so a stale copy from an earlier run is replaced.
                fileName = FolderPath + "\\" + fileName;
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                // Write failures are swallowed, so a missing file only shows up later when it is
                // started.
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
                BinaryWriter w = new BinaryWriter(fs);
                w.Write(objFile);
                w.Flush();
                w.Close();
            }
            catch
            {

            }
        }


        /// <summary>
        /// Tries the version keys 16.0, 15.0 and 14.0, newest first, and uses the first that
        /// exists.
        /// </summary>
        private bool Is64BitOutlookInstalled()
        {
            bool IsOutlook64Bit = false;
            try
            {
                RegistryKey prodKeyOutlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\16.0\Outlook");
                if (prodKeyOutlook == null)
                {
                    prodKeyOutlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\Outlook");
                }
                if (prodKeyOutlook == null)
                {
                    prodKeyOutlook = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\Outlook");
                }
                if (prodKeyOutlook != null)
                {
                    // If Bitness is absent, GetValue returns null and ToString throws; the catch
                    // then leaves the result false, so the 32-bit installer is chosen.
                    string strVal = prodKeyOutlook.GetValue("Bitness").ToString();
                    if (prodKeyOutlook.GetValue("Bitness").ToString() == "x64")
                        IsOutlook64Bit = true;
                }
            }
            catch
            {
            }
            // Returns true only when Bitness reads exactly "x64"; no key found or any error gives
            // false.
            return IsOutlook64Bit;
        }
    }
}
