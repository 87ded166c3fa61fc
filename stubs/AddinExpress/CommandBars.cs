// Stand-in for Add-in Express (AddinExpress.MSO), not the real thing:
// the command bar components (the toolbars of Outlook versions before the ribbon). The Outlook
// stand-in is a ribbon-era Outlook, so the host example shows the ribbon and not these; they keep
// what the add-in sets.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    /// <summary>Base of the command bar controls.</summary>
    public abstract class ADXCommandBarControl : Component
    {
        protected ADXCommandBarControl() { Visible = true; Enabled = true; }

        protected ADXCommandBarControl(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public string Caption { get; set; }
        public string TooltipText { get; set; }
        public string ControlTag { get; set; }
        public string Tag { get; set; }
        public bool BeginGroup { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
    }

    public class ADXCommandBarControls : Collection<ADXCommandBarControl>
    {
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton() { Image = -1; }
        public ADXCommandBarButton(IContainer container) : base(container) { Image = -1; }

        public int FaceID { get; set; }
        public int Image { get; set; }
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXOLItemTypeAction OlItemTypeAction { get; set; }
        public ADXMsoButtonStyle Style { get; set; }

        public event ADXClick_EventHandler Click;
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        private readonly ADXCommandBarControls colControls = new ADXCommandBarControls();

        public ADXCommandBarPopup() { }
        public ADXCommandBarPopup(IContainer container) : base(container) { }

        public ADXCommandBarControls Controls { get { return colControls; } }
    }

    /// <summary>A command bar of Outlook's explorer window, shown for the folders FolderName names ("*": all).</summary>
    public class ADXOlExplorerCommandBar : Component
    {
        private readonly ADXCommandBarControls colControls = new ADXCommandBarControls();

        public ADXOlExplorerCommandBar() { Visible = true; Enabled = true; }

        public ADXOlExplorerCommandBar(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public string FolderName { get; set; }
        public ADXMsoBarPosition Position { get; set; }
        public bool Temporary { get; set; }
        public int UpdateCounter { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public ADXCommandBarControls Controls { get { return colControls; } }
    }
}
