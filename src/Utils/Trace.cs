/*
 * Writes info, warning and error messages to System.Diagnostics.Trace and counts warnings and
 * errors. An optional BooleanSwitch filters each message first and adds its display name as a
 * prefix; mainSwitch's level then decides whether the message is written.
 */
using System.Diagnostics;

namespace GameWizard.Utils
{
    public class Trace
    {
        public static TraceSwitch mainSwitch = new TraceSwitch("mainSwitch","Entire Application");
        public static int errors = 0;
        public static int warnings = 0;
        public static void Info(string s)
        {
            // The else belongs to the inner if: with no Switch set the message passes without a
            // prefix, while a Switch that is set but disabled drops it.
            if (Switch != null)
                if (Switch.Enabled)
                    s = "[" + Switch.DisplayName + "]" + s;
                else
                    return;
            if (mainSwitch.TraceInfo)
                System.Diagnostics.Trace.WriteLine(s);
        }
        public static void Warning(string s)
        {
            // Counted before any filtering, so suppressed warnings still raise the count.
            warnings++;
            if (Switch != null)
                if (Switch.Enabled)
                    s = "[" + Switch.DisplayName + "]" + s;
                else
                    return;
            if (mainSwitch.TraceWarning)
                System.Diagnostics.Trace.WriteLine("[WARNING]" + s);
        }
        public static void Error(string s)
        {
            errors++;
            if (Switch != null)
                if (Switch.Enabled)
                    s = "[" + Switch.DisplayName + "]" + s;
                else
                    return;
            if (mainSwitch.TraceError)
                System.Diagnostics.Trace.WriteLine("[ERROR]" + s);
        }
        /// <summary>
        /// Switch reads and writes this same field; when it is null, every message goes on to the
        /// mainSwitch check.
        /// </summary>
        public static BooleanSwitch boolSwitch;
        public static BooleanSwitch Switch
        {
            get
            {
                return boolSwitch;
            }
            set
            {
                boolSwitch = value;
            }
        }
    }
}
