// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// the items of a folder (one XML file each), with Add/Find/Restrict/Sort and the ItemAdd,
// ItemChange and ItemRemove events, which fire for changes made by any process (the folder
// directory is polled).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;
        event ItemsEvents_ItemChangeEventHandler ItemChange;
        event ItemsEvents_ItemRemoveEventHandler ItemRemove;
    }

    /// <summary>The items' members (the real library's _Items).</summary>
    public abstract class _Items : IEnumerable
    {
        internal readonly MAPIFolder objFolder;
        internal readonly string strRestrict;
        private string strSortProperty;
        private bool blnSortDescending;
        private string strFindFilter;
        private int intFindPosition;
        private List<string> lstCache;
        private string strCacheKey;

        internal _Items(MAPIFolder objFolder, string strRestrict)
        {
            this.objFolder = objFolder;
            this.strRestrict = strRestrict;
        }

        #region Listing
        /// <summary>The item files in collection order (restricted and sorted as asked).</summary>
        private List<string> Files()
        {
            List<string> lstFiles = StoreFs.ItemFiles(objFolder.Dir);
            if (strRestrict == null && strSortProperty == null) return lstFiles;
            string strKey = string.Join("|", lstFiles.Select(f => f + "@" + File.GetLastWriteTimeUtc(f).Ticks)) + "#" + strSortProperty + blnSortDescending;
            if (strKey == strCacheKey && lstCache != null) return lstCache;
            List<OlItemBase> lst = lstFiles.Select(OlItemBase.Load).Where(i => i != null).ToList();
            if (strRestrict != null)
            {
                ItemFilter objFilter = ItemFilter.Parse(strRestrict);
                lst = lst.Where(objFilter.Matches).ToList();
            }
            if (strSortProperty != null)
            {
                string strProp = strSortProperty.Trim().Trim('[', ']');
                Comparison<OlItemBase> cmp = (a, b) => ItemFilter.CompareValues(ItemFilter.ValueOf(a, strProp), ItemFilter.ValueOf(b, strProp));
                lst = blnSortDescending ? lst.OrderByDescending(i => i, Comparer<OlItemBase>.Create(cmp)).ToList() : lst.OrderBy(i => i, Comparer<OlItemBase>.Create(cmp)).ToList();
            }
            lstCache = lst.Select(i => i.strFile).ToList();
            strCacheKey = strKey;
            return lstCache;
        }

        private OlItemBase At(int intIndex)
        {
            List<string> lst = Files();
            if (intIndex < 1 || intIndex > lst.Count) return null;
            return OlItemBase.Load(lst[intIndex - 1]);
        }
        #endregion

        #region Properties
        public Application Application { get { return Application.Current; } }
        public NameSpace Session { get { return Application.Current.Session; } }
        public OlObjectClass Class { get { return OlObjectClass.olItems; } }
        public dynamic Parent { get { return objFolder; } }
        public int Count { get { return Files().Count; } }

        /// <summary>By 1-based index, or by subject.</summary>
        [System.Runtime.CompilerServices.IndexerName("ItemIndex")]
        public dynamic this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    foreach (string strFile in Files())
                    {
                        OlItemBase obj = OlItemBase.Load(strFile);
                        if (obj != null && string.Equals(obj.Subject, (string)Index, StringComparison.OrdinalIgnoreCase)) return obj;
                    }
                    throw new System.Runtime.InteropServices.COMException("The attempted operation failed.  An object could not be found.");
                }
                OlItemBase objItem = At(Convert.ToInt32(Index));
                if (objItem == null) throw new IndexOutOfRangeException("Array index out of bounds.");
                return objItem;
            }
        }

        public dynamic Item(object Index) { return this[Index]; }
        #endregion

        #region Methods
        /// <summary>A new (unsaved) item of the folder; Type is an OlItemType or a message class.</summary>
        public dynamic Add(object Type = null)
        {
            OlItemBase obj;
            if (Type is string) obj = OlItemBase.New(OlItemBase.CreateForClass((string)Type), (string)Type);
            else if (Type is OlItemType) obj = OlItemBase.CreateForType((OlItemType)Type);
            else if (Type is int) obj = OlItemBase.CreateForType((OlItemType)(int)Type);
            else
            {
                string strClass = objFolder.DefaultMessageClass;
                obj = OlItemBase.New(OlItemBase.CreateForClass(strClass), strClass);
            }
            obj.strFolderDir = objFolder.Dir;
            return obj;
        }

        public dynamic Find(string Filter)
        {
            strFindFilter = Filter;
            intFindPosition = 0;
            return FindNext();
        }

        public dynamic FindNext()
        {
            if (strFindFilter == null) return null;
            ItemFilter objFilter = ItemFilter.Parse(strFindFilter);
            List<string> lst = Files();
            for (int i = intFindPosition; i < lst.Count; i++)
            {
                OlItemBase obj = OlItemBase.Load(lst[i]);
                if (obj != null && objFilter.Matches(obj))
                {
                    intFindPosition = i + 1;
                    return obj;
                }
            }
            intFindPosition = lst.Count;
            return null;
        }

        public Items Restrict(string Filter)
        {
            string strFilter = strRestrict == null ? Filter : "(" + strRestrict + ") AND (" + Filter + ")";
            Items objNew = new Items(objFolder, strFilter);
            objNew.strSortProperty = strSortProperty;
            objNew.blnSortDescending = blnSortDescending;
            return objNew;
        }

        public void Sort(string Property, object Descending = null)
        {
            strSortProperty = Property;
            blnSortDescending = Descending is bool && (bool)Descending;
            lstCache = null;
        }

        public void Remove(int Index)
        {
            OlItemBase obj = At(Index);
            if (obj != null) obj.Delete();
        }

        public IEnumerator GetEnumerator()
        {
            return Files().Select(OlItemBase.Load).Where(i => i != null).ToList().GetEnumerator();
        }
        #endregion
    }

    public class Items : _Items, ItemsEvents_Event
    {
        internal Items(MAPIFolder objFolder) : base(objFolder, null) { }

        internal Items(MAPIFolder objFolder, string strRestrict) : base(objFolder, strRestrict) { }

        #region Events
        private ItemsEvents_ItemAddEventHandler evtItemAdd;
        private ItemsEvents_ItemChangeEventHandler evtItemChange;
        private ItemsEvents_ItemRemoveEventHandler evtItemRemove;
        private SynchronizationContext objContext;
        private bool blnWatching;

        /// <summary>
        /// The watcher keeps this collection in its subscriber list, so events keep coming even
        /// after the caller drops its own reference. In Outlook, an Items object that is no longer
        /// referenced can be released and stop raising them.
        /// </summary>
        public event ItemsEvents_ItemAddEventHandler ItemAdd { add { evtItemAdd += value; Watch(); } remove { evtItemAdd -= value; Unwatch(); } }
        public event ItemsEvents_ItemChangeEventHandler ItemChange { add { evtItemChange += value; Watch(); } remove { evtItemChange -= value; Unwatch(); } }
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove { add { evtItemRemove += value; Watch(); } remove { evtItemRemove -= value; Unwatch(); } }

        private void Watch()
        {
            if (blnWatching) return;
            // Handlers later run through the SynchronizationContext that is current at the first
            // subscription, or straight on the timer's pool thread when there is none, while
            // Outlook raises these events on its own main thread.
            objContext = SynchronizationContext.Current;
            blnWatching = true;
            FolderWatcher.Subscribe(objFolder.Dir, this);
        }

        private void Unwatch()
        {
            if (evtItemAdd != null || evtItemChange != null || evtItemRemove != null || !blnWatching) return;
            blnWatching = false;
            FolderWatcher.Unsubscribe(this);
        }

        /// <summary>Called by the folder watcher: 0 add, 1 change, 2 remove.</summary>
        internal void Raise(int intKind, string strFile)
        {
            SendOrPostCallback cb = delegate
            {
                try
                {
                    if (intKind == 2)
                    {
                        ItemsEvents_ItemRemoveEventHandler h = evtItemRemove;
                        if (h != null) h();
                        return;
                    }
                    ItemsEvents_ItemAddEventHandler hAdd = evtItemAdd;
                    ItemsEvents_ItemChangeEventHandler hChange = evtItemChange;
                    if ((intKind == 0 && hAdd == null) || (intKind == 1 && hChange == null)) return;
                    OlItemBase obj = OlItemBase.Load(strFile);
                    if (obj == null) return;
                    if (strRestrict != null && !ItemFilter.Parse(strRestrict).Matches(obj)) return;
                    if (intKind == 0) hAdd(obj); else hChange(obj);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Outlook stand-in: item event handler failed: " + ex);
                }
            };
            if (objContext != null) objContext.Post(cb, null);
            else cb(null);
        }
        #endregion
    }

    /// <summary>Polls folder directories for item files added, changed or removed by any process.</summary>
    internal static class FolderWatcher
    {
        private class Watch
        {
            public string strDir;
            public Dictionary<string, long> dicState;
            public List<Items> lstSubscribers = new List<Items>();
        }

        private static readonly Dictionary<string, Watch> dicWatches = new Dictionary<string, Watch>(StringComparer.Ordinal);
        private static Timer objTimer;
        private static int intBusy;

        internal static int PollMilliseconds
        {
            get
            {
                int int1;
                // Changes reach the events only at the next poll, up to this many milliseconds
                // later. Changes are found by comparing each file's write time and length, so
                // several edits of one file within one interval give a single ItemChange.
                return int.TryParse(Environment.GetEnvironmentVariable("OUTLOOK_STUB_POLL_MS"), out int1) && int1 > 0 ? int1 : 1000;
            }
        }

        private static Dictionary<string, long> State(string strDir)
        {
            Dictionary<string, long> dic = new Dictionary<string, long>(StringComparer.Ordinal);
            try
            {
                foreach (string strFile in StoreFs.ItemFiles(strDir))
                {
                    try { FileInfo fi = new FileInfo(strFile); dic[strFile] = fi.LastWriteTimeUtc.Ticks ^ (fi.Length << 20); } catch { }
                }
            }
            catch { }
            return dic;
        }

        internal static void Subscribe(string strDir, Items objItems)
        {
            lock (dicWatches)
            {
                Watch w;
                if (!dicWatches.TryGetValue(strDir, out w))
                {
                    w = new Watch { strDir = strDir, dicState = State(strDir) };
                    dicWatches[strDir] = w;
                }
                if (!w.lstSubscribers.Contains(objItems)) w.lstSubscribers.Add(objItems);
                if (objTimer == null) objTimer = new Timer(Poll, null, PollMilliseconds, PollMilliseconds);
            }
        }

        internal static void Unsubscribe(Items objItems)
        {
            lock (dicWatches)
            {
                foreach (Watch w in dicWatches.Values.ToList())
                {
                    w.lstSubscribers.Remove(objItems);
                    if (w.lstSubscribers.Count == 0) dicWatches.Remove(w.strDir);
                }
            }
        }

        private static void Poll(object objState)
        {
            if (Interlocked.Exchange(ref intBusy, 1) == 1) return;
            try
            {
                List<Watch> lst;
                lock (dicWatches) lst = dicWatches.Values.ToList();
                foreach (Watch w in lst)
                {
                    Dictionary<string, long> dicNew = State(w.strDir);
                    List<KeyValuePair<int, string>> lstEvents = new List<KeyValuePair<int, string>>();
                    foreach (KeyValuePair<string, long> kv in dicNew)
                    {
                        long lngOld;
                        if (!w.dicState.TryGetValue(kv.Key, out lngOld)) lstEvents.Add(new KeyValuePair<int, string>(0, kv.Key));
                        else if (lngOld != kv.Value) lstEvents.Add(new KeyValuePair<int, string>(1, kv.Key));
                    }
                    foreach (string strOld in w.dicState.Keys)
                        if (!dicNew.ContainsKey(strOld)) lstEvents.Add(new KeyValuePair<int, string>(2, strOld));
                    w.dicState = dicNew;
                    if (lstEvents.Count == 0) continue;
                    List<Items> lstSubs;
                    lock (dicWatches) lstSubs = w.lstSubscribers.ToList();
                    foreach (KeyValuePair<int, string> e in lstEvents)
                        foreach (Items objItems in lstSubs) objItems.Raise(e.Key, e.Value);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Outlook stand-in: folder poll failed: " + ex.Message);
            }
            finally
            {
                Interlocked.Exchange(ref intBusy, 0);
            }
        }
    }
}
