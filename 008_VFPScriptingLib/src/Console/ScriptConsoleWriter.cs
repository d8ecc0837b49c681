/*
 * Exposes an IConsoleHandler as the writer that Engine installs with Console.SetOut.
 */
using ScriptingAPI.Interfaces;
using ScriptingAPI.Console;

namespace VFPScriptingLib.Console
{
    public class ScriptConsoleWriter : ScriptWriter
    {
        public ScriptConsoleWriter(IConsoleHandler consoleHandler) : base(consoleHandler) { }
    }
}
