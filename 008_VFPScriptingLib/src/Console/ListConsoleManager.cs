/*
 * Implements IConsoleHandler by appending every write to a caller-supplied StringBuilder rather
 * than a real console; Engine hands it its own buffer, which it later writes to a file.
 */
using System.Text;

using ScriptingAPI.Interfaces;

using VFPScriptingLib.Extensions;

namespace VFPScriptingLib.Console
{
    public class ListConsoleManager : IConsoleHandler
    {
        private StringBuilder sBuilder;

        public ListConsoleManager(StringBuilder sBuilder)
        {
            this.sBuilder = sBuilder;
        }

        public void WriteLine(string str)
        {
            sBuilder.AppendLine(str);
        }

        public void Write(string str)
        {
            sBuilder.Append(str);
        }

        public void Clear()
        {
            sBuilder.Clear();
        }

        public void Dump(dynamic host, string title)
        {
            // Formats through the shared dump routine into this same builder.
            LokalneExtenzije.Dump(sBuilder, host, title);
        }
    }
}
