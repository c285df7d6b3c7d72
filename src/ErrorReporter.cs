using System;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// Shows errors to the user. InfoMessage moves the message to the main window's thread, so
    /// these can be called from any thread.
    /// </summary>
    public static class ErrorReporter
    {
        public static void ReportError(string message)
        {
            InfoMessage.ShowError(message);
        }

        public static void ReportError(string message, Exception ex)
        {
            ReportError(message + "\n\n" + ex.Message);
        }

        public static void ReportError(Exception ex)
        {
            ReportError(ex.Message);
        }
    }
}
