/*
 * Static helpers that move tabular data between JSON text and DataTable objects, and inspect or
 * build GemBox Document formatting values. JSON is deserialized into a DataTable and wrapped,
 * together with the caller's DocumentHelper, in a DataTableProxy; a comma-separated mini-schema
 * builds a typed, empty table in the same wrapper. The class keeps no state, so the methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GemBox.Document;
using Newtonsoft.Json;

namespace csExportDocx
{
    public static class DocumentServices
    {
        /// <summary>
        /// A JSON "null" literal deserializes to null, which the ?? swaps for an empty DataTable,
        /// so the proxy always receives a table.
        /// </summary>
        public static DataTableProxy JsonToDataTable(DocumentHelper _helper, string json)
        {
            // Deserialize JSON to a DataTable
            DataTable? dataTable = JsonConvert.DeserializeObject<DataTable>(json) ?? new DataTable();
            return new DataTableProxy(_helper, dataTable);
        }


        /// <summary>
        /// With formatted true the output is indented across lines; otherwise it is written on a
        /// single line.
        /// </summary>
        public static string DataTableToJson(DataTable dt, bool formatted)
        {
            // Serialize DataTable to JSON
            var settings = new JsonSerializerSettings
            {
                Formatting = formatted ? Formatting.Indented : Formatting.None
            };

            return JsonConvert.SerializeObject(dt, settings);
        }

        /// <summary>
        /// cSchema should be a text with field:type pairs separated by comma 
        /// sample: Name:string,Age:int32,Salary:decimal
        /// 
        /// </summary>
        /// <param name="_helper"></param>
        /// <param name="cSchema"></param>
        /// <param name="tablename"></param>
        /// <returns></returns>
        public static DataTableProxy CreateDataTableFromMiniSchema(DocumentHelper _helper,string cSchema, string tablename)
        {

            if (string.IsNullOrEmpty(tablename))
            {
                // generates something like  'tabela_6d7f9c8a'
                tablename = "tabela_" + Guid.NewGuid().ToString("N")[..8];
            }

            var dataTable = new DataTable(tablename);

            // Each comma-separated entry must contain a colon, since reading x[1] outside the try
            // would otherwise throw before any column exists; text after a second colon is
            // ignored. Names and types are lowercased and trimmed, so " Age : Int32" yields column
            // "age" of type int.
            var fields = cSchema.Split(',')
                                      .Select(x => x.Split(':'))
                                      .Select(x => new { field = x[0].ToLower().Trim(),
                                          datatype = x[1].ToLower().Trim() }).ToList();           // field + Datatype

            foreach (var fld in fields)
            {
                try
                {
                    // Both "date" and "datetime" map to DateTime. A type name not listed here adds
                    // no column at all, and no error is raised.
                    if (fld.datatype.Equals("int32"))
                        dataTable.Columns.Add(fld.field, typeof(int)).AllowDBNull = true;
                    else if (fld.datatype.Equals("boolean"))
                        dataTable.Columns.Add(fld.field, typeof(bool)).AllowDBNull = true;
                    else if (fld.datatype.Equals("datetime"))
                        dataTable.Columns.Add(fld.field, typeof(DateTime)).AllowDBNull = true;
                    else if (fld.datatype.Equals("decimal"))
                        dataTable.Columns.Add(fld.field, typeof(decimal)).AllowDBNull = true;
                    else if (fld.datatype.Equals("timespan"))
                        dataTable.Columns.Add(fld.field, typeof(TimeSpan)).AllowDBNull = true;
                    else if (fld.datatype.Equals("string"))
                        dataTable.Columns.Add(fld.field, typeof(string)).AllowDBNull = true;
                    else if (fld.datatype.Equals("date"))
                        dataTable.Columns.Add(fld.field, typeof(DateTime)).AllowDBNull = true;
                }
                catch (Exception)   
                {
                    // Reached when Columns.Add throws; a duplicate field name keeps its first column.
                    if (!dataTable.Columns.Contains(fld.field))
                        dataTable.Columns.Add(fld.field, typeof(string));
                }

            }

            return new DataTableProxy(_helper, dataTable);
        }
        /// <summary>
        /// Returns true at the first Run whose font is in the set; a paragraph with no Run, or with
        /// no matching font, returns false.
        /// </summary>
        public static bool IsParagraphFontMonospace(Paragraph paragraph)
        {
            if (paragraph == null) throw new ArgumentNullException(nameof(paragraph));
            // Fontes monoespaçadas comuns (case insensitive para segurança)
            var monospaceFonts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Courier New", "Consolas", "Lucida Console", "Monaco", "Andale Mono",
                "Courier", "DejaVu Sans Mono", "Fixedsys", "Liberation Mono", "Menlo",
                "Monospace"
            };
            // Inspeciona runs que formam o texto
            // Paragraph.Inlines inclui Run, Picture, etc.
            foreach (var run in paragraph.Inlines.OfType<Run>())
            {
                var cf = run.CharacterFormat; // CharacterFormat contém propriedades de fonte
                var fontName = cf.FontName;  // nome da fonte aplicado ao texto desse run

                // Only the font name set on the Run's own CharacterFormat is compared, ignoring
                // case, so "consolas" matches "Consolas".
                if (monospaceFonts.Contains(fontName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The string is parsed by System.Drawing's ColorConverter, so "#FF8000" gives R=255,
        /// G=128, B=0. That result is rebuilt as a GemBox Color from those three channels only,
        /// which drops any alpha value.
        /// </summary>
        public static Color ColorFromHext(string hexColor = "#000000") 
        {
            var hexConverter = new System.Drawing.ColorConverter();
            var clr = (System.Drawing.Color)hexConverter.ConvertFromString(hexColor);
            return new Color(clr.R,clr.G,clr.B);

        }
    }
}
