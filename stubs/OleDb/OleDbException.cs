// Stand-in for System.Data.OleDb.OleDbException of the Access database engine: carries the SQLite
// error that the stand-in met while running the code's SQL.
using System;
using System.Runtime.InteropServices;

namespace System.Data.OleDb
{
    [Serializable]
    public sealed class OleDbException : ExternalException
    {
        // DB_E_ERRORSINCOMMAND, the code Jet reports for SQL it cannot run.
        private const int intErrorsInCommand = unchecked((int)0x80040E14);

        internal OleDbException(string message, Exception inner) : base(message, inner)
        {
            HResult = intErrorsInCommand;
        }
    }
}
