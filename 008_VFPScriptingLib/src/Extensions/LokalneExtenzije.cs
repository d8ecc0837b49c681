/*
 * Turns any object into a titled text block and appends it to a StringBuilder; the Dump overload
 * without a builder argument writes to the static sGlobalBuilder, which Engine sets to its output
 * buffer.
 */
using System.Text;

using VFPScripting.Extensions;

namespace VFPScriptingLib.Extensions
{
    public static class LokalneExtenzije
    {
        public static StringBuilder? sGlobalBuilder;

        private static string GetDumpString(dynamic host, string title)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(title))
            {
                sb.AppendLine("== " + title + " ==");
            }
            try
            {
                string s = "";
                // Strings are tested first because a string is also IEnumerable and would
                // otherwise take the ToCSV path.
                if (host is string)
                {
                    s = host;
                }
                else
                {
                    s = (host is System.Collections.IEnumerable items) ? EnumerableExtensions.ToCSV(items.Cast<object>(), Environment.NewLine) : host.ToString();
                }
                sb.AppendLine(s);
            }
            catch (Exception ex)
            {
                sb.AppendLine(string.Format("Host: {0}, Error: {1}", host, ex.Message));
            }
            // The extra newline leaves a blank line between successive dumps.
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }

        public static void Dump(this object host, string title = "")
        {
            // Requires sGlobalBuilder to have been set by constructing an Engine first.
            sGlobalBuilder.Append(GetDumpString(host, title));
        }

        public static void Dump(this StringBuilder sBuilder, dynamic host, string title)
        {
            sBuilder.Append(GetDumpString(host, title));
        }

    }
}
