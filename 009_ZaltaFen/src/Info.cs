/*
 * Supplies fixed descriptive metadata for the library through get-only static properties; each
 * returns a private static field set by its own initializer, and no code here reassigns those
 * fields.
 */
using System;
namespace ZaltaFen
{
    public static class Info
    {

        public static string Version
        {
            get { return _version; }
        }

        public static string Author { get { return _autor; } }
        public static string Comment { get { return _comment; } }
        public static string Description { get { return _description; } }

        private static string _version = "1.0.1.231027";

        private static string _comment = "";

        private static string _autor = "Petar Primjer";

        private static string _description = "Model i proksi klase za pristup portalu DorriMex iz VFP programskog jezika.";

    }
}
