/*
 * Declares the output sink that ScriptWriter forwards text to.
 */
namespace ScriptingAPI.Interfaces
{
    public interface IConsoleHandler
    {
        void WriteLine(string str);
        void Write(string str);
        void Clear();
    }
}
