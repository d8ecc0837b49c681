// Stand-in for Windows Forms' SendKeys on machines without a Windows desktop: it stands in for the
// desktop's keyboard, keeping the keys sent, and refuses a key string with an unclosed brace.
using System;
using System.Text;

namespace System.Windows.Forms
{
    public static class SendKeys
    {
        private static readonly StringBuilder sent = new StringBuilder();

        public static void Send(string keys)
        {
            int depth = 0;
            foreach (var ch in keys)
            {
                if (ch == '{') depth++;
                else if (ch == '}' && depth > 0) depth--;
            }
            if (depth > 0)
                throw new ArgumentException("Keyword '" + keys + "' is not valid.");
            sent.Append(keys);
        }
    }
}
