/*
 * JsonToDbf scans every row first to settle each field's name, type, width and decimals, then
 * writes the 32-byte header, one 32-byte descriptor per field, a 0x0D terminator, fixed-width
 * records each led by a deletion byte, and a closing 0x1A. DbfToJson walks that layout back into a
 * typed DataTable, which Newtonsoft serializes. Both use ParseMap for name maps and the code page
 * 1250 encoding for text and byte counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VfpSharp.VfpData
{
    /// <summary>
    /// Moves table rows between JSON (an array of objects, one per row, as Newtonsoft writes a
    /// DataTable) and dBASE/VFP .dbf tables: a dBASE III header, field types C, N, L and D (F read
    /// as N), text in code page 1250.
    /// </summary>
    public static class VfpDataHelper
    {
        /// <summary>
        /// Written as the header byte at offset 29, where dBASE and VFP keep a table's code page
        /// mark.
        /// </summary>
        private const byte CodePage1250 = 0xC8;
        private static readonly Encoding encoding = CodePagesEncodingProvider.Instance.GetEncoding(1250);

        /// <summary>
        /// One field descriptor; Source, the JSON member the field is filled from, is set only by
        /// JsonToDbf.
        /// </summary>
        private class DbfField
        {
            public string Name;
            public string Source;
            public char Type;
            public int Length;
            public int Decimals;
        }

        /// <summary>
        /// Writes the rows of a JSON array to a new .dbf table, replacing dbfFile.
        /// fieldNameMapList: "jsonName=DBFNAME" pairs separated by commas, naming the table's field
        /// for a JSON member; other members take their own name, upper-cased and cut to 10
        /// characters. Each field's type follows its values: all true/false gives L, all dates D,
        /// all numbers N (with the decimals the values need), anything else C.
        /// </summary>
        public static void JsonToDbf(string json, string dbfFile, string fieldNameMapList)
        {
            var rows = JArray.Parse(json).Children<JObject>().ToList();
            var map = ParseMap(fieldNameMapList);
            var fields = new List<DbfField>();
            foreach (var name in rows.SelectMany(r => r.Properties().Select(p => p.Name)).Distinct())
            {
                // Missing and JSON null values are left out, so they never decide a type; the
                // Count checks below matter because All on an empty list is true, and a field with
                // no values stays C of width 1.
                var values = rows.Select(r => r[name]).Where(v => v != null && v.Type != JTokenType.Null).ToList();
                var field = new DbfField { Source = name, Type = 'C', Length = 1 };
                field.Name = map.TryGetValue(name, out var mapped) ? mapped : name.ToUpperInvariant();
                // Truncation runs after mapping, so a mapped name longer than 10 characters is cut
                // too; mapped names keep their own case.
                field.Name = field.Name.Length > 10 ? field.Name.Substring(0, 10) : field.Name;
                if (values.Count > 0 && values.All(v => v.Type == JTokenType.Boolean))
                    field.Type = 'L';
                else if (values.Count > 0 && values.All(v => v.Type == JTokenType.Date))
                    field.Type = 'D';
                else if (values.Count > 0 && values.All(v => v.Type == JTokenType.Integer || v.Type == JTokenType.Float))
                {
                    field.Type = 'N';
                    var numbers = values.Select(v => v.Value<decimal>()).ToList();
                    // Bits 16 to 23 of the fourth GetBits element are the decimal's scale: 12.5m
                    // has 1 and 2.25m has 2, so a field holding both gets 2 decimals, capped at
                    // 15.
                    field.Decimals = Math.Min(15, numbers.Max(n => (decimal.GetBits(n)[3] >> 16) & 0xFF));
                    // The width is the longest formatted value: "12.50" has 5 characters and
                    // "2.25" has 4, giving N(5,2); a minus sign counts in the width.
                    field.Length = numbers.Max(n => FormatNumber(n, field.Decimals).Length);
                }
                // Final widths: L 1, D 8, N at most 20, C the longest value's byte count in code
                // page 1250, kept between 1 and 254; dates in a C field count in their sortable
                // "s" form.
                field.Length = field.Type == 'L' ? 1 : field.Type == 'D' ? 8 : field.Type == 'N' ? Math.Min(20, field.Length)
                    : Math.Min(254, Math.Max(1, values.Select(v => encoding.GetByteCount(TextOf(v))).DefaultIfEmpty(1).Max()));
                fields.Add(field);
            }

            using var writer = new BinaryWriter(File.Create(dbfFile));
            var today = DateTime.Today;
            writer.Write((byte)0x03);
            // The last-update date as years since 1900, month and day, one byte each.
            writer.Write(new[] { (byte)(today.Year - 1900), (byte)today.Month, (byte)today.Day });
            writer.Write(rows.Count);
            // 32 header bytes, 32 per descriptor and one for the 0x0D terminator, so three fields
            // give 129.
            writer.Write((short)(32 + 32 * fields.Count + 1));
            writer.Write((short)(1 + fields.Sum(f => f.Length)));
            writer.Write(new byte[17]);
            writer.Write(CodePage1250);
            writer.Write(new byte[2]);
            foreach (var field in fields)
            {
                var name = new byte[11];
                Encoding.ASCII.GetBytes(field.Name, 0, field.Name.Length, name, 0);
                writer.Write(name);
                writer.Write((byte)field.Type);
                writer.Write(new byte[4]);
                writer.Write((byte)field.Length);
                writer.Write((byte)field.Decimals);
                writer.Write(new byte[14]);
            }
            writer.Write((byte)0x0D);
            foreach (var row in rows)
            {
                // A space in the deletion flag marks the record as live.
                writer.Write((byte)' ');
                foreach (var field in fields)
                {
                    var value = row[field.Source];
                    bool empty = value == null || value.Type == JTokenType.Null;
                    // Empty values become "?" in L fields and blanks in the others; numbers are
                    // right-aligned in their field, while text and dates start at its left edge.
                    string text = field.Type switch
                    {
                        'L' => empty ? "?" : value.Value<bool>() ? "T" : "F",
                        'D' => empty ? "" : value.Value<DateTime>().ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                        'N' => empty ? "" : FormatNumber(value.Value<decimal>(), field.Decimals).PadLeft(field.Length),
                        _ => empty ? "" : TextOf(value)
                    };
                    // Each field starts as spaces and the encoded value is copied over it, cut at
                    // the field width, so short values are space-padded and long ones truncated by
                    // bytes.
                    var bytes = Enumerable.Repeat((byte)' ', field.Length).ToArray();
                    var data = encoding.GetBytes(text);
                    Array.Copy(data, bytes, Math.Min(data.Length, field.Length));
                    writer.Write(bytes);
                }
            }
            writer.Write((byte)0x1A);
        }

        /// <summary>
        /// Reads a .dbf table into a JSON array, one object per row that is not marked deleted.
        /// jsonFields: the fields to take, separated by commas (empty takes them all).
        /// formatted: indented JSON.
        /// fieldNameMapList: "DBFNAME=jsonName" pairs separated by commas, naming the JSON member
        /// for a field; other fields keep the table's name.
        /// </summary>
        public static string DbfToJson(string dbfFile, string jsonFields, bool formatted, string? fieldNameMapList)
        {
            var bytes = File.ReadAllBytes(dbfFile);
            // Record count at offset 4, header length at 8, record length at 10.
            int count = BitConverter.ToInt32(bytes, 4);
            int headerLength = BitConverter.ToInt16(bytes, 8);
            int recordLength = BitConverter.ToInt16(bytes, 10);
            var wanted = (jsonFields ?? "").Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToList();
            var map = ParseMap(fieldNameMapList);

            var fields = new List<(DbfField Field, int Offset)>();
            int offset = 1;
            // Descriptors follow the 32-byte header until the 0x0D terminator or the end of the
            // header.
            for (int pos = 32; bytes[pos] != 0x0D && pos + 32 <= headerLength; pos += 32)
            {
                var field = new DbfField
                {
                    Name = Encoding.ASCII.GetString(bytes, pos, 11).TrimEnd('\0', ' '),
                    Type = (char)bytes[pos + 11],
                    Length = bytes[pos + 16],
                    Decimals = bytes[pos + 17]
                };
                if (wanted.Count == 0 || wanted.Any(w => w.Equals(field.Name, StringComparison.OrdinalIgnoreCase)))
                    fields.Add((field, offset));
                // The offset grows for every field, chosen or not, so chosen fields keep their
                // true position after the leading deletion byte; columns come out in table order,
                // not in jsonFields order.
                offset += field.Length;
            }

            var table = new DataTable();
            foreach (var (field, _) in fields)
            {
                // Numbers with decimals become decimal columns and the rest long, so a value too
                // large for long makes long.Parse throw.
                var type = field.Type switch
                {
                    'L' => typeof(bool),
                    'D' => typeof(DateTime),
                    'N' or 'F' => field.Decimals > 0 ? typeof(decimal) : typeof(long),
                    _ => typeof(string)
                };
                table.Columns.Add(map.TryGetValue(field.Name, out var name) ? name : field.Name, type);
            }

            for (int r = 0; r < count; r++)
            {
                int start = headerLength + r * recordLength;
                if (bytes[start] == (byte)'*') continue;
                var row = table.NewRow();
                for (int i = 0; i < fields.Count; i++)
                {
                    var (field, fieldOffset) = fields[i];
                    var text = encoding.GetString(bytes, start + fieldOffset, field.Length);
                    // Text fields keep leading spaces and drop trailing ones; the other types are
                    // read from the fully trimmed text.
                    var trimmed = text.Trim();
                    // L: a single T, t, Y or y is true, a single F, f, N or n is false, anything
                    // else, such as "?" or blanks, is null; D: eight characters are parsed as
                    // yyyyMMdd and blanks give null; N and F: blanks give null.
                    object value = field.Type switch
                    {
                        'L' => "TtYy".Contains(trimmed) && trimmed.Length == 1 ? true : "FfNn".Contains(trimmed) && trimmed.Length == 1 ? false : DBNull.Value,
                        'D' => trimmed.Length == 8 ? DateTime.ParseExact(trimmed, "yyyyMMdd", CultureInfo.InvariantCulture) : DBNull.Value,
                        'N' or 'F' => trimmed.Length == 0 ? DBNull.Value
                            : field.Decimals > 0 ? decimal.Parse(trimmed, CultureInfo.InvariantCulture) : long.Parse(trimmed, CultureInfo.InvariantCulture),
                        _ => text.TrimEnd()
                    };
                    row[i] = value;
                }
                table.Rows.Add(row);
            }

            return JsonConvert.SerializeObject(table, formatted ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// Uses the invariant culture, so the decimal separator is always a dot; "F2" turns 2.5
        /// into "2.50".
        /// </summary>
        private static string FormatNumber(decimal value, int decimals) =>
            value.ToString("F" + decimals, CultureInfo.InvariantCulture);

        private static string TextOf(JToken value) =>
            value.Type == JTokenType.Date ? value.Value<DateTime>().ToString("s", CultureInfo.InvariantCulture) : value.ToString();

        /// <summary>
        /// Entries without exactly one '=' or with an empty key are dropped; keys compare
        /// case-insensitively, and a key that appears twice makes ToDictionary throw.
        /// </summary>
        private static Dictionary<string, string> ParseMap(string? fieldNameMapList) =>
            (fieldNameMapList ?? "").Split(',')
                .Select(pair => pair.Split('='))
                .Where(pair => pair.Length == 2 && pair[0].Trim().Length > 0)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim(), StringComparer.OrdinalIgnoreCase);
    }
}
