// Build tool for the Access-database-engine stand-in (stubs/OleDb): copies a reference
// System.Data.dll with its System.Data.OleDb types made non-public, so that `using System.Data.OleDb`
// in the parts binds to the stand-in assembly while every other System.Data type stays as it is.
using System;
using System.IO;
using Mono.Cecil;

class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: SystemDataRef <reference System.Data.dll> <copy to write>");
            return 2;
        }
        string strSource = args[0];
        string strTarget = args[1];
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strTarget)));

        int intHidden = 0;
        using (AssemblyDefinition objAssembly = AssemblyDefinition.ReadAssembly(strSource))
        {
            foreach (TypeDefinition objType in objAssembly.MainModule.Types)
            {
                if (objType.Namespace == "System.Data.OleDb" && objType.IsPublic)
                {
                    objType.IsPublic = false;
                    intHidden++;
                }
            }
            // Written beside the target and moved in place, so a reader never sees half a file.
            string strTemp = strTarget + "." + Guid.NewGuid().ToString("N") + ".tmp";
            objAssembly.Write(strTemp);
            File.Move(strTemp, strTarget, true);
        }
        Console.WriteLine("SystemDataRef: " + intHidden + " System.Data.OleDb types made non-public in " + strTarget);
        return 0;
    }
}
