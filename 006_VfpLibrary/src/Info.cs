/*
 * Exposes three static methods that each return a fixed string describing the library, its author
 * and its version; nothing is computed.
 */
namespace VfpLibrary
{
    public static class Info
    {
        public static string GetInfo()
        {
            return "ovo je biblioteka prilagodjena za rad sa C# funkcijama iz VFP-a.";
        }
        public static string GetAuthor()
        {
            return "Petar Novak";
        }
        public static string GetVersion()
        {
            return "1.2.2.240930";
        }
    }
}
