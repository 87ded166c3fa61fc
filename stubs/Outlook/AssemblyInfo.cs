// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real thing:
// assembly attributes. The Redemption and Add-in Express stand-ins work below the object model
// (raw item data, raising the host's events), so they may see its internals.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Interop.Redemption")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AddinExpress")]
