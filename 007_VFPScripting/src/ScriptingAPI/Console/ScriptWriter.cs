/*
 * Adapts the TextWriter API to a console handler, so code that writes through a TextWriter has its
 * output delivered to an IConsoleHandler. Every Write overload turns its argument into a string
 * and calls the handler's Write, and every WriteLine overload does the same through the handler's
 * WriteLine. The class holds no buffer or other state beyond the handler reference.
 */
using ScriptingAPI.Interfaces;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace ScriptingAPI.Console
{
    public class ScriptWriter : TextWriter
    {
        /// <summary>
        /// Receives all output; the constructor stores it as given, with no null check.
        /// </summary>
        private readonly IConsoleHandler _consoleHandler;

        public ScriptWriter(IConsoleHandler consoleHandler) => _consoleHandler = consoleHandler;

        /// <summary>
        /// Reported to callers only: the overloads pass strings to the handler unchanged, so no
        /// encoding step takes place here.
        /// </summary>
        public override Encoding Encoding => Encoding.UTF8;

        public override IFormatProvider FormatProvider { get; }

        /// <summary>
        /// No overload reads this value; WriteLine output goes to the handler's WriteLine, which
        /// decides how a line ends.
        /// </summary>
        public override string NewLine { get; set; }

        public override void Write(ulong value) => _consoleHandler.Write(value.ToString());
        public override void Write(uint value) => _consoleHandler.Write(value.ToString());
        public override void Write(StringBuilder value) => _consoleHandler.Write(value?.ToString());
        /// <summary>
        /// string.Format is called without a provider, so composite formats follow the current
        /// culture, and a malformed format string throws FormatException before the handler is
        /// called.
        /// </summary>
        public override void Write(string format, params object[] arg) => _consoleHandler.Write(string.Format(format, arg));
        public override void Write(string format, object arg0, object arg1, object arg2)
        {
            _consoleHandler.Write(string.Format(format, arg0, arg1, arg2));
        }
        public override void Write(string format, object arg0, object arg1)
        {
            _consoleHandler.Write(string.Format(format, arg0, arg1));
        }
        public override void Write(string value)
        {
            // Null is sent as an empty string, so the handler never receives null from this
            // overload.
            var str = string.IsNullOrEmpty(value) ? "" : value;
            _consoleHandler.Write(str);
        }
        /// <summary>
        /// The current culture sets the decimal separator, e.g. 1.5f is written as "1,5" under a
        /// culture that uses a comma.
        /// </summary>
        public override void Write(float value) => _consoleHandler.Write(value.ToString(CultureInfo.CurrentCulture));
        public override void Write(string format, object arg0)
        {
            _consoleHandler.Write(string.Format(format, arg0));
        }
        public override void Write(object value)
        {
            // A null object becomes an empty string; any other object is written through its own
            // ToString.
            string str = value == null ? "" : value.ToString();
            _consoleHandler.Write(str);
        }

        public override void Write(ReadOnlySpan<char> buffer) => _consoleHandler.Write(buffer.ToString());
        public override void Write(bool value) => _consoleHandler.Write(value.ToString());
        public override void Write(char[] buffer)
        {
            string str = buffer == null ? "" : new string(buffer);
            _consoleHandler.Write(str);
        }
        public override void Write(char[] buffer, int index, int count)
        {
            // Skip and Take clamp the range instead of throwing on out-of-range bounds: for buffer
            // "abcde", index 1 and count 10 give "bcde", and an index past the end gives an empty
            // string.
            var charList = buffer.Skip(index).Take(count);
            // string.Join calls ToString on each char and concatenates the results with no
            // separator.
            var writeString = string.Join("", charList);
            _consoleHandler.Write(writeString);
        }

        public override void Write(double value) => _consoleHandler.Write(value.ToString(CultureInfo.CurrentCulture));
        public override void Write(int value) => _consoleHandler.Write(value.ToString());
        public override void Write(long value) => _consoleHandler.Write(value.ToString());
        public override void Write(decimal value) => _consoleHandler.Write(value.ToString(CultureInfo.CurrentCulture));
        public override void Write(char value) => _consoleHandler.Write(value.ToString());

        public override void WriteLine(ulong value) => _consoleHandler.WriteLine(value.ToString());
        public override void WriteLine(uint value) => _consoleHandler.WriteLine(value.ToString());
        public override void WriteLine(StringBuilder value) => _consoleHandler.WriteLine(value?.ToString());
        public override void WriteLine(string format, params object[] arg) => _consoleHandler.WriteLine(string.Format(format, arg));
        public override void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            _consoleHandler.WriteLine(string.Format(format, arg0, arg1, arg2));
        }
        public override void WriteLine(string format, object arg0, object arg1)
        {
            _consoleHandler.WriteLine(string.Format(format, arg0, arg1));
        }
        public override void WriteLine(string value)
        {
            var str = string.IsNullOrEmpty(value) ? "" : value;
            _consoleHandler.WriteLine(str);
        }
        public override void WriteLine(float value) => _consoleHandler.WriteLine(value.ToString(CultureInfo.CurrentCulture));
        public override void WriteLine(string format, object arg0)
        {
            _consoleHandler.WriteLine(string.Format(format, arg0));
        }
        public override void WriteLine(object value)
        {
            string str = value == null ? "" : value.ToString();
            _consoleHandler.WriteLine(str);
        }

        public override void WriteLine(ReadOnlySpan<char> buffer) => _consoleHandler.WriteLine(buffer.ToString());
        public override void WriteLine(bool value) => _consoleHandler.WriteLine(value.ToString());
        public override void WriteLine(char[] buffer)
        {
            string str = buffer == null ? "" : new string(buffer);
            _consoleHandler.WriteLine(str);
        }
        public override void WriteLine(char[] buffer, int index, int count)
        {
            // Uses the same clamped range as the Write overload above, then sends the result as
            // one line.
            _consoleHandler.WriteLine(string.Join("", buffer.Skip(index).Take(count)));
        }

        /// <summary>
        /// A bare WriteLine passes an empty string, leaving the handler to end the line.
        /// </summary>
        public override void WriteLine() => _consoleHandler.WriteLine("");
        public override void WriteLine(double value) => _consoleHandler.WriteLine(value.ToString(CultureInfo.CurrentCulture));
        public override void WriteLine(int value) => _consoleHandler.WriteLine(value.ToString());
        public override void WriteLine(long value) => _consoleHandler.WriteLine(value.ToString());
        public override void WriteLine(decimal value)=> _consoleHandler.WriteLine(value.ToString(CultureInfo.CurrentCulture));
        public override void WriteLine(char value) => _consoleHandler.WriteLine(value.ToString());
    }
}
