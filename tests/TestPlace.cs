using System;
using System.IO;

namespace LORDEVO.Tests
{
    /// <summary>A fresh folder under the system's temp folder for one test's files.</summary>
    static class TestPlace
    {
        public static string NewFolder()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "lordevo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPath);
            return strPath;
        }
    }
}
