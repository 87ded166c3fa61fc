// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the ribbon components of the add-in's designer code (tabs, groups, buttons, drop-downs, menus).
// They hold what the add-in sets; the host example draws the visible ones and passes clicks back.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>Base of the ribbon components.</summary>
    public abstract class ADXRibbonControl : Component
    {
        private string strCaption = "";
        private bool blnVisible = true;

        /// <summary>Raised when a ribbon component changes what the host shows (the host redraws).</summary>
        internal static event EventHandler Invalidated;

        protected ADXRibbonControl() { }

        protected ADXRibbonControl(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public Color ImageTransparentColor { get; set; }
        public string Caption { get { return strCaption; } set { strCaption = value ?? ""; Invalidate(); } }
        public bool Visible { get { return blnVisible; } set { blnVisible = value; Invalidate(); } }

        internal static void Invalidate()
        {
            EventHandler h = Invalidated;
            if (h != null) h(null, EventArgs.Empty);
        }

        /// <summary>The context an action hands to the add-in: this control and the window it sits in.</summary>
        internal IRibbonControl ControlContext(object objWindow)
        {
            return new ADXRibbonControlContext(Id, "", objWindow);
        }
    }

    /// <summary>The child controls of a tab, group or menu.</summary>
    public class ADXRibbonControls : Collection<ADXRibbonControl>
    {
        protected override void InsertItem(int index, ADXRibbonControl item) { base.InsertItem(index, item); ADXRibbonControl.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); ADXRibbonControl.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); ADXRibbonControl.Invalidate(); }
    }

    /// <summary>The entries of a drop-down.</summary>
    public class ADXRibbonItems : Collection<ADXRibbonItem>
    {
        protected override void InsertItem(int index, ADXRibbonItem item) { base.InsertItem(index, item); ADXRibbonControl.Invalidate(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); ADXRibbonControl.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); ADXRibbonControl.Invalidate(); }
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        private readonly ADXRibbonControls colControls = new ADXRibbonControls();

        public ADXRibbonTab() { }
        public ADXRibbonTab(IContainer container) : base(container) { }

        /// <summary>The built-in tab the groups go into (TabMail, TabCalendar, TabTasks ...); empty for a tab of its own.</summary>
        public string IdMso { get; set; }
        public ADXRibbonControls Controls { get { return colControls; } }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        private readonly ADXRibbonControls colControls = new ADXRibbonControls();

        public ADXRibbonGroup() { }
        public ADXRibbonGroup(IContainer container) : base(container) { }

        public string InsertAfterIdMso { get; set; }
        public ImageList ImageList { get; set; }
        public ADXRibbonControls Controls { get { return colControls; } }
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        private string strScreenTip = "";

        public ADXRibbonButton() { Image = -1; }
        public ADXRibbonButton(IContainer container) : base(container) { Image = -1; }

        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public string ImageMso { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public string ScreenTip { get { return strScreenTip; } set { strScreenTip = value ?? ""; Invalidate(); } }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>A click in the host's window objWindow (explorer or inspector).</summary>
        internal void Click(object objWindow)
        {
            ADXRibbonOnAction_EventHandler h = OnClick;
            if (h != null) ADXAddinModule.Guard(delegate { h(this, ControlContext(objWindow), false); });
        }
    }

    public class ADXRibbonDropDown : ADXRibbonControl
    {
        private readonly ADXRibbonItems colItems = new ADXRibbonItems();
        private int intSelectedItemIndex;

        public ADXRibbonDropDown() { }
        public ADXRibbonDropDown(IContainer container) : base(container) { }

        public bool ShowCaption { get; set; }
        public ADXRibbonItems Items { get { return colItems; } }
        public int SelectedItemIndex { get { return intSelectedItemIndex; } set { intSelectedItemIndex = value; Invalidate(); } }

        public event ADXRibbonOnActionSelected_EventHandler OnAction;

        /// <summary>A person chose entry intIndex in the host's window objWindow.</summary>
        internal void Select(int intIndex, object objWindow)
        {
            if (intIndex < 0 || intIndex >= colItems.Count) return;
            intSelectedItemIndex = intIndex;
            ADXRibbonOnActionSelected_EventHandler h = OnAction;
            string strId = colItems[intIndex].Id;
            if (h != null) ADXAddinModule.Guard(delegate { h(this, ControlContext(objWindow), strId, intIndex); });
        }
    }

    public class ADXRibbonMenu : ADXRibbonControl
    {
        private readonly ADXRibbonControls colControls = new ADXRibbonControls();

        public ADXRibbonMenu() { }
        public ADXRibbonMenu(IContainer container) : base(container) { }

        public ADXRibbonControls Controls { get { return colControls; } }
    }

    /// <summary>An entry of a drop-down.</summary>
    public class ADXRibbonItem : ADXRibbonControl
    {
        public ADXRibbonItem() { }
        public ADXRibbonItem(IContainer container) : base(container) { }
    }
}
