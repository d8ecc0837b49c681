/*
 * VFP-style text helpers: writing and reading text files, with the read encoding picked by name or
 * code page in GetEncoding, appending a backslash, substring and per-character replacement, and
 * Cyrillic to Latin transliteration driven by the cirLat pair table. The static constructor
 * registers the code-page encodings before any member runs.
 */
using System;
using System.IO;
using System.Text;

namespace VfpLibrary.Extensions.Strings
{
    /// <summary>
    /// VFP string functions: STRTOFILE, FILETOSTR, ADDBS, STRTRAN, CHRTRAN, and Serbian Cyrillic to Latin.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Even indexes hold capital Cyrillic letters and the next index their Latin spelling;
        /// CirToLat derives the lower-case pairs from these.
        /// </summary>
        private static readonly string[] cirLat =
        {
            "А", "A", "Б", "B", "В", "V", "Г", "G", "Д", "D", "Ђ", "Đ", "Е", "E", "Ж", "Ž", "З", "Z", "И", "I",
            "Ј", "J", "К", "K", "Л", "L", "Љ", "Lj", "М", "M", "Н", "N", "Њ", "Nj", "О", "O", "П", "P", "Р", "R",
            "С", "S", "Т", "T", "Ћ", "Ć", "У", "U", "Ф", "F", "Х", "H", "Ц", "C", "Ч", "Č", "Џ", "Dž", "Ш", "Š"
        };

        static StringUtil()
        {
            // Without this provider, .NET offers no code-page encodings such as 1250.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        // "UTF8" or "UTF-8", a code page number such as "1250", or any other encoding name.
        private static Encoding GetEncoding(string encoding)
        {
            if (string.IsNullOrEmpty(encoding) || encoding.Replace("-", "").Equals("UTF8", StringComparison.OrdinalIgnoreCase))
                return new UTF8Encoding(false);
            return int.TryParse(encoding, out var codePage) ? Encoding.GetEncoding(codePage) : Encoding.GetEncoding(encoding);
        }

        public static void StrToFile(string cText, string cFileName, bool append = false)
        {
            if (append)
                File.AppendAllText(cFileName, cText);
            else
                File.WriteAllText(cFileName, cText);
        }

        public static string FileToStr(this string cFileName, string encoding = "UTF8") =>
            File.ReadAllText(cFileName, GetEncoding(encoding));

        /// <summary>
        /// Only a backslash counts, so an empty string becomes a lone backslash.
        /// </summary>
        public static string AddBS(this string cPath) =>
            cPath.EndsWith("\\") ? cPath : cPath + "\\";

        public static string StrTran(this string cText, string cSearch, string cReplace) =>
            cText.Replace(cSearch, cReplace ?? "");

        public static string ChrTran(this string cText, string cFrom, string cTo)
        {
            var sb = new StringBuilder(cText.Length);
            foreach (var ch in cText)
            {
                // A character found in cFrom maps to the cTo character at the same index, or is
                // dropped when cTo is shorter: "ab" with cFrom "ab" and cTo "x" gives "x".
                int i = cFrom.IndexOf(ch);
                if (i < 0) sb.Append(ch);
                else if (i < cTo.Length) sb.Append(cTo[i]);
            }
            return sb.ToString();
        }

        public static string CirToLat(this string cText)
        {
            var sb = new StringBuilder(cText);
            for (int i = 0; i < cirLat.Length; i += 2)
            {
                sb.Replace(cirLat[i], cirLat[i + 1]);
                // Lower case follows the capitals, so "Љубав" becomes "Ljubav".
                sb.Replace(cirLat[i].ToLowerInvariant(), cirLat[i + 1].ToLowerInvariant());
            }
            return sb.ToString();
        }
    }
}
