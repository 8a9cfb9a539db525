/*
 * Constructing an ErrorLogger appends a round-trip timestamp and the exception's full text to one
 * fixed log file in the temporary folder.
 */
using System;
using System.IO;

namespace Utilities.Diagnostic
{
    public class ErrorLogger
    {
        private static readonly string LogFilePath = Path.Combine(Path.GetTempPath(), "DataShared error.log");

        public ErrorLogger(Exception ex)
        {
            File.AppendAllText(LogFilePath, DateTime.Now.ToString("o") + Environment.NewLine + ex + Environment.NewLine);
        }
    }
}
