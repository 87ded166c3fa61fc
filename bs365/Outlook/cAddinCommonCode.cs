using System;
using System.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace bs365
{
    /// <summary>Code the add-in (running inside Outlook) shares: Outlook's bitness, editing post items.</summary>
    public class cAddinCommonCode
    {
        #region Constants

        /// <summary>Id of Outlook 2007's "Edit Message" command.</summary>
        public const int EditMessageControlID = 5604;

        #endregion

        #region Methods

        /// <summary>True when Outlook (the process the add-in runs in) is 64-bit.</summary>
        public bool Is64Bit(object objAddinModule)
        {
            if (!cCommonFunctions.LogAndCheck("Is64Bit", "bs365.cAddinCommonCode", "", "")) return false;
            try
            {
                return Environment.Is64BitProcess;
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
                return false;
            }
        }

        /// <summary>
        /// Switches the post item of the active item window to editing (Outlook opens posts
        /// read-only): the "Edit Message" command, by control id in Outlook 2007 and earlier, by
        /// its ribbon name later. Nothing happens when there is no item window or it has no commands.
        /// </summary>
        public void EnableEditinPostItem(object objAddinModule, cCommonFunctions.OutlookVersion enmVersion)
        {
            if (!cCommonFunctions.LogAndCheck("EnableEditinPostItem", "bs365.cAddinCommonCode", "", enmVersion.ToString())) return;
            try
            {
                if (cCommonFunctions.OutlookApp == null) return;
                Outlook._Inspector objInspector = cCommonFunctions.OutlookApp.ActiveInspector();
                if (objInspector == null || !(objInspector.CurrentItem is Outlook._PostItem)) return;
                dynamic objCommandBars;
                try
                {
                    objCommandBars = ((dynamic)objInspector).CommandBars;
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                {
                    // An item window without command bars: the post is edited in place already.
                    return;
                }
                if (objCommandBars == null) return;
                if (enmVersion <= cCommonFunctions.OutlookVersion.Outlook2007)
                {
                    dynamic objControl = objCommandBars.FindControl(Type.Missing, EditMessageControlID, Type.Missing, Type.Missing);
                    if (objControl != null && objControl.Enabled) objControl.Execute();
                }
                else
                {
                    if (objCommandBars.GetEnabledMso("EditMessage")) objCommandBars.ExecuteMso("EditMessage");
                }
            }
            catch (Exception ex)
            {
                new cErrorHandling(new StackTrace(1, true), ex, false);
            }
        }

        #endregion
    }
}
