using System.Reflection;

namespace VFPScripting.Extensions;

/// <summary>
/// Class contains string extensions. Additional string functionalities to help out with FoxPro to C# transpilation.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Method Fixes up assembly path to be accessed.
    /// </summary>
    /// <param name="str">assembly name, to be checked if exists.</param>
    /// <returns>Full path to assembly.</returns>
    public static string FixUpAssembly(this string str)
    {
        string aname = str;
        // An existing file path is returned unchanged without loading anything.
        if (File.Exists(str))
            return str;

        try
        {
            // Any load failure is swallowed and the input string is returned as is.
            aname = Assembly.Load(str).Location;
        }
        catch (Exception)
        {
        }

        return aname;
    }

    /// <summary>
    /// Method emulates FoxPro GETWORDNUM function which is heavily used to solve text problems in vfp.
    /// </summary>
    /// <param name="str">string to be parsed and returned chosen substring, if it exists.</param>
    /// <param name="index">index of substring.</param>
    /// <param name="delimiter">delimiter, note for transpiling from vfp to C#, use this string as default.</param>
    /// <returns>Asked for substring, if exists.</returns>
    public static string _GetWordNum(this string str, int index, char delimiter = ' ')
    {
        // Empty entries are removed, so runs of delimiters count as one, as in "a  b" giving two
        // words.
        var parts = _SplitStringNoEmpty(str, delimiter);

        // Index is zero-based, so index 0 is the first word; an index past the end gives an empty
        // string.
        if (index > parts.Length - 1)
        {
            return string.Empty;
        }

        return parts[index];
    }

    /// <summary>
    /// Method emulates FoxPro GETWORDNUM function which is heavily used to solve text problems in vfp.
    /// </summary>
    /// <param name="str">string to be parsed and returned chosen substring, if it exists.</param>
    /// <param name="index">index of substring.</param>
    /// <param name="delimiters">delimiter, note for transpiling from vfp to C#, use this string as default.</param>
    /// <returns>Asked for substring, if exists.</returns>
    public static string _GetWordNum(this string str, int index, char[] delimiters)
    {
        var parts = _SplitStringNoEmpty(str, delimiters);

        if (index > parts.Length - 1)
        {
            return string.Empty;
        }

        return parts[index];
    }

    /// <summary>
    /// Method split string, without additional delimiters remaining.
    /// </summary>
    /// <param name="str">string to be split.</param>
    /// <param name="delimiter">char to split with.</param>
    /// <returns>array of parsed out strings.</returns>
    private static string[] _SplitStringNoEmpty(string str, char delimiter)
    {
        return str.Split(new char[] { delimiter }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Method split string, without additional delimiters remaining.
    /// </summary>
    /// <param name="str">string to be split.</param>
    /// <param name="delimiters">char array to split with.</param>
    /// <returns>array of parsed out strings.</returns>
    private static string[] _SplitStringNoEmpty(string str, char[] delimiters)
    {
        return str.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
    }
}
