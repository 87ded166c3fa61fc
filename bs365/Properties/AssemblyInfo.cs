using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("bs365")]
[assembly: AssemblyDescription("Shared library of the help desk programs")]
[assembly: AssemblyProduct("bs365")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("15.2.0.0")]
[assembly: AssemblyFileVersion("15.2.0.0")]
