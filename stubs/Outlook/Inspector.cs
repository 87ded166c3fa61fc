// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// item windows (inspectors): a plain window showing the item's subject and body text (and a mail's
// recipients, with Send for an unsent one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    #region Inspector events
    public delegate void InspectorEvents_10_ActivateEventHandler();
    public delegate void InspectorEvents_10_DeactivateEventHandler();
    public delegate void InspectorEvents_10_CloseEventHandler();

    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;
        event InspectorEvents_10_DeactivateEventHandler Deactivate;
        event InspectorEvents_10_CloseEventHandler Close;
    }

    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

    public interface InspectorsEvents_Event
    {
        event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }
    #endregion

    /// <summary>The inspector's members (the real library's _Inspector).</summary>
    public abstract class _Inspector
    {
        internal readonly OlItemBase objItem;
        internal ItemWindowForm frmWindow;

        internal _Inspector(OlItemBase objItem) { this.objItem = objItem; }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public OlObjectClass Class { get { return OlObjectClass.olInspector; } }
        public dynamic Parent { get { return Application.Current; } }
        public dynamic CurrentItem { get { return objItem; } }
        public string Caption { get { return (string.IsNullOrEmpty(objItem.Subject) ? "Untitled" : objItem.Subject) + " - " + (objItem is _PostItem ? "Post" : objItem is _TaskItem ? "Task" : "Message"); } }
        /// <summary>
        /// In this stub, WindowState, Left, Top, Width and Height only hold what is assigned and
        /// never move, resize, minimize or maximize the window, unlike Outlook, where setting them
        /// changes the inspector window.
        /// </summary>
        public OlWindowState WindowState { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>Shows the item in a plain window (modal when Modal is true); raises the item's Open and NewInspector.</summary>
        public void Display(object Modal = null)
        {
            if (frmWindow != null && !frmWindow.IsDisposed) { frmWindow.Activate(); return; }
            if (!objItem.RaiseOpen()) return;
            Inspectors.Instance.Opened((Inspector)this);
            frmWindow = new ItemWindowForm((Inspector)this);
            if (Modal is bool && (bool)Modal) frmWindow.ShowDialog();
            else frmWindow.Show();
            ((Inspector)this).RaiseActivate();
        }

        public void Close(OlInspectorClose SaveMode) { objItem.Close(SaveMode); }

        public void Activate()
        {
            if (frmWindow != null && !frmWindow.IsDisposed) frmWindow.Activate();
            Inspectors.Instance.objActive = (Inspector)this;
            ((Inspector)this).RaiseActivate();
        }

        /// <summary>Closes the window (after the item's Close event) and leaves the Inspectors.</summary>
        internal void CloseWindow()
        {
            ItemWindowForm frm = frmWindow;
            frmWindow = null;
            if (frm != null && !frm.IsDisposed) { frm.blnClosingByCode = true; frm.Close(); }
            Gone();
        }

        internal void Gone()
        {
            if (!Inspectors.Instance.List.Contains((Inspector)this)) return;
            Inspectors.Instance.Closed((Inspector)this);
            ((Inspector)this).RaiseClose();
            objItem.RaiseUnload();
            objItem.objInspector = null;
        }
    }

    public class Inspector : _Inspector, InspectorEvents_10_Event
    {
        internal Inspector(OlItemBase objItem) : base(objItem) { }

        private InspectorEvents_10_ActivateEventHandler evtActivate;
        private InspectorEvents_10_DeactivateEventHandler evtDeactivate;
        private InspectorEvents_10_CloseEventHandler evtClose;

        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add { evtActivate += value; } remove { evtActivate -= value; } }
        event InspectorEvents_10_DeactivateEventHandler InspectorEvents_10_Event.Deactivate { add { evtDeactivate += value; } remove { evtDeactivate -= value; } }
        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add { evtClose += value; } remove { evtClose -= value; } }

        internal void RaiseActivate() { InspectorEvents_10_ActivateEventHandler h = evtActivate; if (h != null) h(); }
        internal void RaiseDeactivate() { InspectorEvents_10_DeactivateEventHandler h = evtDeactivate; if (h != null) h(); }
        internal void RaiseClose() { InspectorEvents_10_CloseEventHandler h = evtClose; if (h != null) h(); }
    }

    /// <summary>The open item windows of this process.</summary>
    public class Inspectors : IEnumerable, InspectorsEvents_Event
    {
        internal static readonly Inspectors Instance = new Inspectors();
        internal readonly List<Inspector> List = new List<Inspector>();
        internal Inspector objActive;

        private Inspectors() { }

        internal Inspector Active { get { return objActive != null && List.Contains(objActive) ? objActive : List.LastOrDefault(); } }

        internal void Opened(Inspector objInspector)
        {
            if (List.Contains(objInspector)) return;
            List.Add(objInspector);
            objActive = objInspector;
            InspectorsEvents_NewInspectorEventHandler h = NewInspector;
            if (h != null) h(objInspector);
        }

        internal void Closed(Inspector objInspector)
        {
            List.Remove(objInspector);
            if (objActive == objInspector) objActive = null;
        }

        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return NameSpace.Instance; } }
        public OlObjectClass Class { get { return OlObjectClass.olInspectors; } }
        public dynamic Parent { get { return Application.Current; } }
        public int Count { get { return List.Count; } }
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public Inspector this[object Index] { get { return List[Convert.ToInt32(Index) - 1]; } }
        public Inspector Item(object Index) { return this[Index]; }

        /// <summary>An inspector for an item (shown by Display).</summary>
        public Inspector Add(object Item)
        {
            OlItemBase obj = Item as OlItemBase;
            if (obj == null) throw new ArgumentException("Not an Outlook item.", "Item");
            return obj.GetInspector;
        }

        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }

        public event InspectorsEvents_NewInspectorEventHandler NewInspector;
    }
}
