// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the base of an item event sink. ConnectTo hooks the events of one Outlook stand-in item and calls
// the Process* method the add-in overrides. Events the Outlook stand-in does not raise (attachment
// preview, check names, auto save ...) keep their methods and are never called.
using System;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace AddinExpress.MSO
{
    public abstract class ADXOutlookItemEvents : IDisposable
    {
        #region Fields
        private Outlook.ItemEvents_10_Event objItem;
        #endregion

        /// <summary>The sink of the add-in's module (errors in its Process* methods go to the module's OnError).</summary>
        protected ADXOutlookItemEvents(ADXAddinModule module)
        {
        }

        #region Connection
        public bool IsConnected { get { return objItem != null; } }

        /// <summary>Hooks the item's events (the item of the stand-in needs no release, so eventClassReleasesComObject changes nothing).</summary>
        public void ConnectTo(object item, bool eventClassReleasesComObject)
        {
            RemoveConnection();
            Outlook.ItemEvents_10_Event obj = item as Outlook.ItemEvents_10_Event;
            if (obj == null) throw new ArgumentException("Not an Outlook item.", "item");
            objItem = obj;
            obj.Open += Item_Open;
            obj.Close += Item_Close;
            obj.Write += Item_Write;
            obj.Send += Item_Send;
            obj.Reply += Item_Reply;
            obj.ReplyAll += Item_ReplyAll;
            obj.Forward += Item_Forward;
            obj.PropertyChange += Item_PropertyChange;
            obj.CustomPropertyChange += Item_CustomPropertyChange;
            obj.Read += Item_Read;
            obj.Unload += Item_Unload;
            obj.AfterWrite += Item_AfterWrite;
            obj.BeforeDelete += Item_BeforeDelete;
            obj.AttachmentAdd += Item_AttachmentAdd;
        }

        public void RemoveConnection()
        {
            Outlook.ItemEvents_10_Event obj = objItem;
            if (obj == null) return;
            objItem = null;
            obj.Open -= Item_Open;
            obj.Close -= Item_Close;
            obj.Write -= Item_Write;
            obj.Send -= Item_Send;
            obj.Reply -= Item_Reply;
            obj.ReplyAll -= Item_ReplyAll;
            obj.Forward -= Item_Forward;
            obj.PropertyChange -= Item_PropertyChange;
            obj.CustomPropertyChange -= Item_CustomPropertyChange;
            obj.Read -= Item_Read;
            obj.Unload -= Item_Unload;
            obj.AfterWrite -= Item_AfterWrite;
            obj.BeforeDelete -= Item_BeforeDelete;
            obj.AttachmentAdd -= Item_AttachmentAdd;
        }

        public void Dispose()
        {
            RemoveConnection();
        }
        #endregion

        #region Item events to Process* calls
        private void Cancellable(ref bool Cancel, Action<ADXCancelEventArgs> objProcess)
        {
            ADXCancelEventArgs e = new ADXCancelEventArgs(Cancel);
            ADXAddinModule.Guard(delegate { objProcess(e); });
            Cancel = e.Cancel;
        }

        private void Item_Open(ref bool Cancel) { Cancellable(ref Cancel, ProcessOpen); }
        private void Item_Close(ref bool Cancel) { Cancellable(ref Cancel, ProcessClose); }
        private void Item_Write(ref bool Cancel) { Cancellable(ref Cancel, ProcessWrite); }
        private void Item_Send(ref bool Cancel) { Cancellable(ref Cancel, ProcessSend); }
        private void Item_Reply(object Response, ref bool Cancel) { Cancellable(ref Cancel, e => ProcessReply(Response, e)); }
        private void Item_ReplyAll(object Response, ref bool Cancel) { Cancellable(ref Cancel, e => ProcessReplyAll(Response, e)); }
        private void Item_Forward(object Forward, ref bool Cancel) { Cancellable(ref Cancel, e => ProcessForward(Forward, e)); }
        private void Item_BeforeDelete(object Item, ref bool Cancel) { Cancellable(ref Cancel, e => ProcessBeforeDelete(Item, e)); }
        private void Item_PropertyChange(string Name) { ADXAddinModule.Guard(delegate { ProcessPropertyChange(Name); }); }
        private void Item_CustomPropertyChange(string Name) { ADXAddinModule.Guard(delegate { ProcessCustomPropertyChange(Name); }); }
        private void Item_Read() { ADXAddinModule.Guard(ProcessRead); }
        private void Item_Unload() { ADXAddinModule.Guard(ProcessUnload); }
        private void Item_AfterWrite() { ADXAddinModule.Guard(ProcessAfterWrite); }
        private void Item_AttachmentAdd(Outlook.Attachment Attachment) { ADXAddinModule.Guard(delegate { ProcessAttachmentAdd(Attachment); }); }
        #endregion

        #region What the add-in overrides
        public abstract void ProcessAttachmentAdd(object attachment);
        public abstract void ProcessAttachmentRead(object attachment);
        public abstract void ProcessAttachmentRemove(object attachment);
        public abstract void ProcessBeforeAttachmentSave(object attachment, ADXCancelEventArgs e);
        public abstract void ProcessBeforeAttachmentAdd(object attachment, ADXCancelEventArgs e);
        public abstract void ProcessBeforeAttachmentPreview(object attachment, ADXCancelEventArgs e);
        public abstract void ProcessBeforeAttachmentRead(object attachment, ADXCancelEventArgs e);
        public abstract void ProcessBeforeAttachmentWriteToTempFile(object attachment, ADXCancelEventArgs e);
        public abstract void ProcessBeforeCheckNames(ADXCancelEventArgs e);
        public abstract void ProcessBeforeAutoSave(ADXCancelEventArgs e);
        public abstract void ProcessBeforeDelete(object item, ADXCancelEventArgs e);
        public abstract void ProcessBeforeRead();
        public abstract void ProcessClose(ADXCancelEventArgs e);
        public abstract void ProcessCustomAction(object action, object response, ADXCancelEventArgs e);
        public abstract void ProcessCustomPropertyChange(string name);
        public abstract void ProcessForward(object forward, ADXCancelEventArgs e);
        public abstract void ProcessOpen(ADXCancelEventArgs e);
        public abstract void ProcessPropertyChange(string name);
        public abstract void ProcessRead();
        public abstract void ProcessReply(object response, ADXCancelEventArgs e);
        public abstract void ProcessReplyAll(object response, ADXCancelEventArgs e);
        public abstract void ProcessSend(ADXCancelEventArgs e);
        public abstract void ProcessUnload();
        public abstract void ProcessAfterWrite();
        public abstract void ProcessWrite(ADXCancelEventArgs e);
        #endregion
    }
}
