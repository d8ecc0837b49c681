// Replacement for ClosedXML.Report (not served by the NuGet mirror), written on ClosedXML with
// only the members csExportTemplate calls. A template is a workbook whose cells hold {{name}} or
// {{name.Member}} expressions; a defined name whose name is a variable holding a DataTable or
// another list marks rows that are repeated once for each row or item, with {{item.Field}} in them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace ClosedXML.Report
{
    public interface IXLTemplate : IDisposable
    {
        IXLWorkbook Workbook { get; }
        void SaveAs(string file, SaveOptions options);
        void SaveAs(string file, bool validate, bool evaluateFormulae = false);
        void SaveAs(Stream stream);
        void SaveAs(Stream stream, SaveOptions options);
        void SaveAs(Stream stream, bool validate, bool evaluateFormulae = false);
    }

    /// <summary>
    /// What Generate did: HasErrors when an expression could not be filled, and which in Errors.
    /// </summary>
    public class XLGenerateResult
    {
        public List<string> Errors { get; } = new List<string>();
        public bool HasErrors => Errors.Count > 0;
    }

    public class XLTemplate : IXLTemplate
    {
        private static readonly Regex expression = new Regex(@"\{\{\s*([^{}]+?)\s*\}\}");
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public IXLWorkbook Workbook { get; }

        public XLTemplate(string file)
        {
            Workbook = new XLWorkbook(file);
        }

        public void AddVariable(string alias, object value) => variables[alias] = value;

        public void AddVariable(object value)
        {
            foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
                variables[property.Name] = property.GetValue(value);
        }

        public XLGenerateResult Generate()
        {
            var result = new XLGenerateResult();
            var lists = Workbook.DefinedNames.Concat(Workbook.Worksheets.SelectMany(ws => ws.DefinedNames))
                .Where(n => variables.TryGetValue(n.Name, out var v) && Items(v) != null)
                .SelectMany(n => n.Ranges.Select(r => (Range: r, Items: Items(variables[n.Name]))))
                .OrderByDescending(x => x.Range.RangeAddress.FirstAddress.RowNumber)
                .ToList();
            // Cells outside the repeated ranges are filled first; Repeat fills the ranges' own cells.
            var ranges = lists.Select(x => x.Range).ToList();
            foreach (var cell in Workbook.Worksheets.SelectMany(ws => ws.CellsUsed()).Where(c => !ranges.Any(r => r.Worksheet == c.Worksheet && r.Contains(c))).ToList())
                Fill(cell, name => variables.TryGetValue(name, out var v) ? (true, v) : (false, null), result);

            foreach (var (range, items) in lists)
                Repeat(range, items, result);
            return result;
        }

        private static List<object> Items(object value) => value switch
        {
            DataTable table => table.Rows.Cast<object>().ToList(),
            string or IDictionary => null,
            IEnumerable list => list.Cast<object>().ToList(),
            _ => null
        };

        // The range's rows are copied once for each item, below the range, and filled from it.
        private void Repeat(IXLRange range, List<object> items, XLGenerateResult result)
        {
            // Every row of the named range is repeated here, whereas ClosedXML.Report treats a
            // range's last row as a service row that is not repeated.
            var ws = range.Worksheet;
            int first = range.RangeAddress.FirstAddress.RowNumber;
            int column = range.RangeAddress.FirstAddress.ColumnNumber;
            int height = range.RowCount();
            var template = ws.Range(first, column, first + height - 1, range.RangeAddress.LastAddress.ColumnNumber);
            if (items.Count > 1)
                ws.Row(first + height - 1).InsertRowsBelow((items.Count - 1) * height);
            for (int i = 1; i < items.Count; i++)
                template.CopyTo(ws.Cell(first + i * height, column));
            if (items.Count == 0)
                template.Clear(XLClearOptions.Contents);
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                var block = ws.Range(first + i * height, column, first + (i + 1) * height - 1, template.RangeAddress.LastAddress.ColumnNumber);
                foreach (var cell in block.CellsUsed().ToList())
                    Fill(cell, name => name.Equals("item", StringComparison.OrdinalIgnoreCase) ? (true, item)
                        : variables.TryGetValue(name, out var v) ? (true, v) : (false, null), result);
            }
        }

        private static void Fill(IXLCell cell, Func<string, (bool, object)> lookup, XLGenerateResult result)
        {
            if (cell.HasFormula || cell.DataType != XLDataType.Text) return;
            var text = cell.GetString();
            var matches = expression.Matches(text);
            if (matches.Count == 0) return;
            bool whole = matches.Count == 1 && matches[0].Value == text.Trim();
            object single = null;
            var filled = expression.Replace(text, m =>
            {
                if (!TryResolve(m.Groups[1].Value, lookup, out var value))
                {
                    result.Errors.Add($"{cell.Worksheet.Name}!{cell.Address}: {m.Value} names no variable or member");
                    return m.Value;
                }
                single = value;
                return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
            });
            if (whole && filled != text)
                cell.Value = ToCellValue(single);
            else if (filled != text)
                cell.Value = filled;
        }

        /// <summary>
        /// Only a variable and a dotted member path are resolved. ClosedXML.Report evaluates full
        /// expressions, so a form such as {{item.Price * 2}} fills there but is recorded as an
        /// error in this stub.
        /// </summary>
        private static bool TryResolve(string path, Func<string, (bool, object)> lookup, out object value)
        {
            var parts = path.Split('.');
            (bool found, value) = lookup(parts[0]);
            for (int i = 1; found && i < parts.Length; i++)
            {
                var name = parts[i];
                switch (value)
                {
                    case IDictionary dictionary when dictionary.Contains(name):
                        value = dictionary[name];
                        break;
                    case DataRow row when row.Table.Columns.Contains(name):
                        value = row[name];
                        break;
                    case null:
                        found = false;
                        break;
                    default:
                        var property = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        found = property != null;
                        value = property?.GetValue(value);
                        break;
                }
            }
            if (value == DBNull.Value) value = null;
            return found;
        }

        private static XLCellValue ToCellValue(object value) => value switch
        {
            null => Blank.Value,
            string s => s,
            bool b => b,
            DateTime d => d,
            DateOnly d => d.ToDateTime(TimeOnly.MinValue),
            TimeSpan t => t,
            byte or sbyte or short or ushort or int or uint or long or ulong or float or double or decimal => Convert.ToDouble(value),
            _ => value.ToString()
        };

        public void SaveAs(string file) => Workbook.SaveAs(file);
        public void SaveAs(string file, SaveOptions options) => Workbook.SaveAs(file, options);
        public void SaveAs(string file, bool validate, bool evaluateFormulae = false) => Workbook.SaveAs(file, validate, evaluateFormulae);
        public void SaveAs(Stream stream) => Workbook.SaveAs(stream);
        public void SaveAs(Stream stream, SaveOptions options) => Workbook.SaveAs(stream, options);
        public void SaveAs(Stream stream, bool validate, bool evaluateFormulae = false) => Workbook.SaveAs(stream, validate, evaluateFormulae);

        public void Dispose() => Workbook.Dispose();
    }
}
