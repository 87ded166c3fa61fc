// Stand-in for Add-in Express (AddinExpress.MSO / AddinExpress.OL), not the real thing:
// the enumerations the add-in sets in its designer code.
using System;

namespace AddinExpress.MSO
{
    /// <summary>The host applications a module supports.</summary>
    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaOutlook = 1,
    }

    /// <summary>The ribbons (Outlook windows) a ribbon control belongs to.</summary>
    [Flags]
    public enum ADXRibbons
    {
        msrOutlookExplorer = 1,
        msrOutlookMailRead = 2,
        msrOutlookAppointment = 4,
        msrOutlookTask = 8,
    }

    public enum ADXRibbonXControlSize
    {
        Regular = 0,
        Large = 1,
    }

    /// <summary>What a command bar control does with the item types of a folder.</summary>
    public enum ADXOLItemTypeAction
    {
        None = 0,
        Add = 1,
    }

    public enum ADXMsoButtonStyle
    {
        adxMsoButtonIcon = 1,
    }

    public enum ADXMsoBarPosition
    {
        adxMsoBarRight = 1,
    }
}

namespace AddinExpress.OL
{
    /// <summary>The item types whose windows get a form.</summary>
    [Flags]
    public enum ADXOlInspectorItemTypes
    {
        olPost = 1,
    }

    /// <summary>Where a form is placed in an item window.</summary>
    public enum ADXOlInspectorLayout
    {
        /// <summary>A region below the item's body.</summary>
        InspectorRegion = 1,
    }
}

namespace AddinExpress.OL.SilentFolder
{
    // The add-in names this namespace in a using directive and uses nothing of it; this type only
    // makes the namespace exist in the assembly.
    internal static class NamespaceMarker
    {
    }
}
