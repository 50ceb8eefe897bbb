/*
 * Sends a message, or an exception's full text from ToString, to the trace listeners through
 * System.Diagnostics.Trace.
 */
using System;

namespace GameWizard.Debug
{
    public static class DebugTrace
    {
        public static void Log(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        public static void Log(Exception ex)
        {
            System.Diagnostics.Trace.WriteLine(ex.ToString());
        }
    }
}
