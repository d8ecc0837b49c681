using System.Data;
using System.Reflection;
using System.Text;

namespace VFPScripting.Extensions;

/// <summary>
/// Static class collection of extensions(methods) for IEnumerable<typeparamref name="T"/>.
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// Method converts IEnumerable object to DataTable.
    /// </summary>
    /// <param name="varlist">collection of object to be transformed to DataTable.</param>
    /// <returns>DataTable.</returns>
    public static DataTable ToDataTable<T>(
        this IEnumerable<T> varlist)
    {
        DataTable? dtReturn = new ();
        PropertyInfo[]? oProps = null;

        // A null list gives an empty table with no columns rather than an exception.
        if (varlist == null)
            return dtReturn;

        foreach (T? rec in varlist)
        {
            if (oProps == null)
            {
                // Columns come from the first item's runtime type, so later items of another
                // derived type may lack or add properties.
                oProps = rec.GetType().GetProperties();

                foreach (PropertyInfo? pi in oProps)
                {
                    Type colType = pi.PropertyType;

                    if (colType.IsGenericType && (colType.GetGenericTypeDefinition()
                        == typeof(Nullable<>)))
                    {
                        // Nullable<int> becomes an int column, since DataColumn cannot take a
                        // Nullable type; null values are stored as DBNull.
                        colType = colType.GetGenericArguments()[0];
                    }

                    dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                }
            }

            DataRow? dr = dtReturn.NewRow();

            foreach (PropertyInfo? pi in oProps)
            {
                try
                {
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue(rec, null);
                }
                catch (Exception)
                {
                    // When reading or storing a property fails, the whole item is stored in that
                    // column instead, or DBNull where the column's type cannot hold it (an
                    // indexer such as string's Chars).
                    dr[pi.Name] = dtReturn.Columns[pi.Name].DataType.IsInstanceOfType(rec) ? rec : DBNull.Value;
                }
            }

            dtReturn.Rows.Add(dr);
        }

        return dtReturn;
    }

    /// <summary>
    /// Method is a short hand to call the Func type, and performs same as "foreach".
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="enumerable">collection of T.</param>
    /// <param name="action">Action predicate.</param>
    public static void Each<T>(
        this IEnumerable<T> enumerable,
        Action<T> action)
    {
        foreach (var item in enumerable)
        {
            action(item);
        }
    }

    /// <summary>
    /// Method defines character to be used when exporting to csv.
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="instance">collection of T to be exported to csv.</param>
    /// <param name="separator">character to be used as .ToCSV separator.</param>
    /// <returns>csv string.</returns>
    public static string? ToCSV<T>(
        this IEnumerable<T> instance,
        char separator)
    {
        if (instance != null)
        {
            var csv = new StringBuilder();
            instance.Each(value => csv.AppendFormat("{0}{1}", value, separator));
            // Removes only the trailing separator; an empty input gives "" because Math.Max keeps
            // the length at zero.
            return csv.ToString(0, Math.Max(0, csv.Length - 1));
        }

        return null;
    }

    /// <summary>
    /// Method defines character to be used when exporting to csv.
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="instance">collection of T to be exported to csv.</param>
    /// <param name="separator">character to be used as .ToCSV separator.</param>
    /// <returns>csv string.</returns>
    public static string? ToCSV<T>(
        this IEnumerable<T> instance,
        string separator)
    {
        if (instance != null)
        {
            var csv = new StringBuilder();
            instance.Each(value => csv.AppendFormat("{0}{1}", value, separator));
            // Trims by the separator's length, so "; " removes two characters; a null separator
            // appends nothing and trims nothing.
            return csv.ToString(0, Math.Max(0, csv.Length - (separator?.Length ?? 0)));
        }

        return null;
    }

    /// <summary>
    /// Method converts collection of T to csv string.
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="instance">collection of T.</param>
    /// <returns>csv string.</returns>
    public static string? ToCSV<T>(
        this IEnumerable<T> instance)
    {
        if (instance != null)
        {
            var csv = new StringBuilder();
            instance.Each(v => csv.AppendFormat("{0},", v));
            return csv.ToString(0, Math.Max(0, csv.Length - 1));
        }

        return null;
    }

    /// <summary>
    /// Method converts collection of T to HTML table.
    /// Useful for Razor pages.
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="list">Collection of T.</param>
    /// <param name="tableStyle">HTML table stylesheet name.</param>
    /// <param name="headerStyle">HTML header stylesheet name.</param>
    /// <param name="rowStyle">HTML row style name.</param>
    /// <param name="alternateRowStyle">HTML alternate row style name.</param>
    /// <returns>A string with HTML code.</returns>
    public static string ToHtmlTable<T>(
        this IEnumerable<T> list,
        string tableStyle,
        string headerStyle,
        string rowStyle,
        string alternateRowStyle)
    {
        StringBuilder theString = new ();

        // Append TABLE.
        if (string.IsNullOrEmpty(tableStyle))
        {
            theString.Append("<table id=\"" + typeof(T).Name + "Table\">");
        }
        else
        {
            theString.Append("<table id=\"" + typeof(T).Name + "Table\" class=\"" + tableStyle + "\">");
        }

        // Append Header.
        PropertyInfo[] properties = typeof(T).GetProperties();
        foreach (PropertyInfo property in properties)
        {
            if (string.IsNullOrEmpty(headerStyle))
            {
                theString.AppendFormat("<th>{0}</th>", property.Name);
            }
            else
            {
                theString.AppendFormat("<th class=\"{0}\">{1}</th>", headerStyle, property.Name);
            }
        }

        // Append required number of rows
        for (int i = 0; i < list.Count(); i++)
        {
            // Alternating classes apply only when both styles are set; even rows, starting at
            // zero, get rowStyle.
            if (!string.IsNullOrEmpty(rowStyle) && !string.IsNullOrEmpty(alternateRowStyle))
            {
                theString.AppendFormat("<tr class=\"{0}\">", (i % 2) == 0 ? rowStyle : alternateRowStyle);
            }
            else
            {
                theString.AppendFormat("<tr>");
            }

            foreach (PropertyInfo property in properties)
            {
                object value = property.GetValue(list.ElementAt(i), null);
                // Values and names go into the HTML without encoding.
                theString.AppendFormat("<td>{0}</td>", value ?? string.Empty);
            }

            theString.AppendLine("</tr>");
        }

        theString.Append("</table>");

        return theString.ToString();
    }

    /// <summary>
    /// Method performs randomization of IEnumerable<typeparamref name="T"/> elements.
    /// </summary>
    /// <typeparam name="T">.</typeparam>
    /// <param name="source">collection of IEnumerable.</param>
    /// <returns>randomized collection.</returns>
    public static IEnumerable<T> Randomize<T>(this IEnumerable<T> source)
    {
        // Each item gets a fresh Guid key, so every enumeration yields a new order.
        return source.OrderBy(s => Guid.NewGuid());
    }
}
