using System;
using System.Collections.Generic;


namespace ObraNia
{
    /// <summary>
    /// Main class that holds the folder monitors
    /// </summary>
    public class cMain
    {
        /// <summary>
        /// List of instances of cInomingMonitor, monitoring all subfolders in the folder
        /// </summary>
		public static List<cIncomingMonitor> lstFolderMonitors; 

        /// <summary>
        /// Releases the folder monitors before the loader client ends.
        /// </summary>
        public static void RemoveMonitoringFalg()
        {
            try
            {
                // Safe to call more than once, because the list is set to null after the first
                // release.
                if (lstFolderMonitors != null)
                {
                    //releases all instances 
                    for (int i = 0; i < lstFolderMonitors.Count; i++)
                    {
                        cIncomingMonitor objMonitor = lstFolderMonitors[i];
                        // Only the local reference is cleared; the list entry stays until Clear
                        // below.
                        objMonitor = null;
                        // Collection runs once per monitor, so the cost grows with the number of
                        // monitored folders.
                        GC.Collect();
                    }

                    lstFolderMonitors.Clear();
                    // Setting the list to null makes a later call do nothing.
                    lstFolderMonitors = null;
                }
            }
            catch
            {
            }
        }
    }
}
