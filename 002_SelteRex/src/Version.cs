/*
 * Exposes the running assembly's version to COM callers as one digit string built from its major,
 * minor and revision numbers.
 */
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace SelteRex
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach the members only through the interfaces the
    /// class implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("13FE32AD-4BF8-495f-AB4D-6C61BD463EA4"), ProgId("FolderHelpDeskClientTool.Version")]
    public class Version : _Version
    {
        public Version()
        {
        }

        ~Version()
        {
            this.Dispose();
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the version string without the dots.
        /// </summary>
        public string GetVersion()
        {
            return string.Format("{0:##}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major)
            + string.Format("{0:00}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor)
            + string.Format("{0:000}", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision);
        }
    }
}
