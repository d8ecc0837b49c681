/*
 * Wraps an ADO.NET DataTable together with a DocumentHelper so callers can build typed, nullable
 * columns, append rows and fill cells by chained calls, then render the data as a GemBox document
 * table or move it to and from CSV, XML, tab-delimited text or JSON. The usual order is to add
 * columns, call AddRow, then call the Add* setters, which default to the newest row. FilterRows,
 * SortRows and LoadFromTabDelimited return new proxies that share the same helper.
 * JsonToDataTable, RemoveRowByCondition, UpdateCellByCondition and MergeDataTables change the
 * wrapped table in place. CreateDocumentTable takes the target document and the date format from
 * the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CsExportXlsx;
using GemBox.Document.Tables;
using GemBox.Document;
using Table = GemBox.Document.Tables.Table;
using VfpLibrary;
using System.Data;
using Paragraph = GemBox.Document.Paragraph;
using HorizontalAlignment = GemBox.Document.HorizontalAlignment;

namespace csExportDocx
{
    public class DataTableProxy
    {
        /// <summary>
        /// The wrapped table. JsonToDataTable replaces it outright, so a reference obtained earlier
        /// from AsDataTable or GetDataTable then points at the old table.
        /// </summary>
        private System.Data.DataTable dt;
        /// <summary>
        /// Supplies the GemBox document and DateFormat used by CreateDocumentTable, and is passed
        /// on to every proxy this one creates.
        /// </summary>
        private DocumentHelper helper;

        // Konstruktor bez parametara koji ocigledno postoji
        private DataTableProxy() { }

        // Novi konstruktor za korišćenje postojeće tabele
        public DataTableProxy(DocumentHelper _helper, System.Data.DataTable table)
        {
            // Stores the caller's table by reference, so changes made through the proxy are
            // visible to anyone else holding that table.
            helper = _helper;
            dt = table;
        }

        public DataTableProxy(DocumentHelper _helper)
        {
            helper = _helper;
            // The new table has no columns and no TableName, so columns must be added before any
            // value is set.
            dt = new System.Data.DataTable();
        }

        public void AddStringColumn(string columnName, int maxLength = -1)
        {
            var column = new System.Data.DataColumn(columnName, typeof(string))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            // A zero or negative maxLength leaves the column at its default length limit.
            if (maxLength > 0)
            {
                column.MaxLength = maxLength;
            }
            // Adding a name that is already present in the table throws from
            // DataColumnCollection.Add.
            dt.Columns.Add(column);
        }

        public void AddInt32Column(string columnName)
        {
            var column = new System.Data.DataColumn(columnName, typeof(int))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            dt.Columns.Add(column);
        }

        public void AddDecimalColumn(string columnName)
        {
            var column = new System.Data.DataColumn(columnName, typeof(decimal))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            dt.Columns.Add(column);
        }

        public void AddBooleanColumn(string columnName)
        {
            var column = new System.Data.DataColumn(columnName, typeof(bool))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            dt.Columns.Add(column);
        }

        public void AddDateTimeColumn(string columnName)
        {
            var column = new System.Data.DataColumn(columnName, typeof(DateTime))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            dt.Columns.Add(column);
        }

        public void AddTimeSpanColumn(string columnName)
        {
            var column = new System.Data.DataColumn(columnName, typeof(TimeSpan))
            {
                AllowDBNull = true // Dozvoljava DBNull vrednosti
            };
            dt.Columns.Add(column);
        }


        /// <summary>
        /// Returns the live table, the same reference as GetDataTable, not a copy.
        /// </summary>
        public System.Data.DataTable AsDataTable()
        {
            return dt;
        }

        public System.Data.DataTable GetDataTable()
        {
            return dt;
        }

        public DocumentHelper GetDocumentHelper()
        {
            return helper;
        }

        public string DataTableToJson(bool formatted)
        {
            return DocumentServices.DataTableToJson(dt, formatted);
        }


        /// <summary>
        /// The new row holds DBNull in every column until a value is set. The returned index is
        /// zero-based, so the first call on an empty table returns 0.
        /// </summary>
        public int AddRow()
        {
            var row = dt.NewRow();
            dt.Rows.Add(row);
            return dt.Rows.IndexOf(row);
        }

        public DataTableProxy AddString(string cField, string cValue, int rowIndex = -1)
        {
            // The value -1 means the last row. After three AddRow calls it targets index 2. With
            // no rows it becomes -1 and the range check below throws.
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                // The DataRow indexer throws if cField is not a column of the table.
                dt.Rows[rowIndex][cField] = cValue;
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public DataTableProxy AddDecimal(string cField, decimal nValue, int rowIndex = -1)
        {
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                dt.Rows[rowIndex][cField] = nValue;
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public DataTableProxy AddInt32(string cField, int nValue, int rowIndex = -1)
        {
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                dt.Rows[rowIndex][cField] = nValue;
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public DataTableProxy AddBoolean(string cField, bool bValue, int rowIndex = -1)
        {
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                dt.Rows[rowIndex][cField] = bValue;
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public DataTableProxy AddDateTime(string cField, dynamic dtValue, int rowIndex = -1)
        {
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            // Checked before the range test, so a null value clears the cell to DBNull instead of
            // failing. The dynamic parameter lets callers pass either a DateTime or null.
            if (dtValue == null)
            {
                dtValue = DBNull.Value;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                dt.Rows[rowIndex][cField] = dtValue;
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public DataTableProxy AddTimeSpan(string cField, string tsValue, int rowIndex = -1)
        {
            if (rowIndex == -1)
            {
                rowIndex = dt.Rows.Count - 1;
            }
            if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
            {
                // Parses the constant TimeSpan formats, so "08:30" gives 8 h 30 min and
                // "1.02:00:00" gives 1 day 2 h. Null or empty input fails and throws, so this
                // method cannot clear a cell.
                if (TimeSpan.TryParse(tsValue, out TimeSpan parsedTimeSpan))
                {
                    dt.Rows[rowIndex][cField] = parsedTimeSpan;
                }
                else
                {
                    throw new FormatException("String vrednost ne može biti parsirana u TimeSpan.");
                }
            }
            else
            {
                throw new IndexOutOfRangeException("Indeks reda je van opsega.");
            }
            return this;
        }

        public int GetRowCount()
        {
            return dt.Rows.Count;
        }

        public string AsJson(bool formatted = false)
        {
            return DocumentServices.DataTableToJson(dt, formatted);
        }

        public DataTableProxy JsonToDataTable(string json)
        {
            // Throws away the current columns and rows. A JSON literal null deserializes to null
            // and is replaced by an empty table.
            dt = Newtonsoft.Json.JsonConvert.DeserializeObject<DataTable>(json) ?? new DataTable();
            return this;
        }

        public void SaveAsCsv(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));
            // Builds the CSV text in memory from the wrapped table, then writes it to filePath.
            var csv = dt.GetCsvString(false);
            csv.SaveStringBuilderData(filePath);
        }

        public void SaveAsXml(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));
            // WriteXml needs a table name; a table from JSON or the helper-only constructor has none.
            if (string.IsNullOrEmpty(dt.TableName)) dt.TableName = "tabela";
            // WriteSchema stores the column definitions with the data, so a later ReadXml can
            // rebuild typed columns.
            dt.WriteXml(filePath, System.Data.XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Writes the table passed as an argument, not the wrapped one.
        /// </summary>
        public void SaveAsTabDelimited(System.Data.DataTable dataTable, string filePath)
        {
            // Validate input
            if (dataTable == null) throw new ArgumentNullException(nameof(dataTable));
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));
            // Convert data to tab-delimited format and save to new file
            var tabsSeparatedSb = dataTable.GetTabDelimitedString(false);
            tabsSeparatedSb.SaveStringBuilderData(filePath);
        }

        public DataTableProxy LoadFromXml(string filePath)
        {
            // Validate input
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));
            // Reads into the wrapped table in place rather than creating a new proxy.
            dt.ReadXml(filePath);
            return this;
        }

        public DataTableProxy LoadFromTabDelimited(string filePath, string csvShema = "", string tableName = "tabela", bool isUTF8 = false)
        {
            // Validate input
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));

            // Convert tab-delimited data to DataTable
            var table = CsExportXlsx.DataTableExt.TabDelimitedToDataTable(filePath, csvShema, tableName, isUTF8);
            // The loaded data goes into a new proxy, and this proxy's table is left unchanged.
            return new DataTableProxy(this.helper, table);
        }

        public DocumentTableProxy CreateDocumentTable(int tableWidthPercentage = 100, bool haveLastRow = true, int fontSize = 10)
        {
            // A table that has columns but no rows is also rejected, so a header-only document
            // table cannot be produced.
            if (dt == null || dt.Rows.Count == 0)
                throw new InvalidOperationException("DataTable is empty or null.");

            var table = new Table(helper.GetDocument());
            // The width is a percentage of the available width, so the default of 100 spans the
            // full width.
            table.TableFormat.PreferredWidth = new TableWidth(tableWidthPercentage, TableWidthUnit.Percentage);

            // Kreiranje header reda
            var headerRow = new TableRow(helper.GetDocument());
            // Builds one header cell per column in column order. Int and decimal headers are
            // right-aligned to line up with their values.
            foreach (DataColumn column in dt.Columns)
            {
                var paragraph = new Paragraph(helper.GetDocument(), column.ColumnName);

                // Provera tipa podatka 
                if (column.DataType == typeof(decimal) || column.DataType == typeof(int))
                {
                    paragraph.ParagraphFormat.Alignment = HorizontalAlignment.Right;
                }

                var cell = new TableCell(helper.GetDocument(), paragraph);
                headerRow.Cells.Add(cell);
            }

            table.Rows.Add(headerRow);

            // Kreiranje preostalih redova
            foreach (DataRow row in dt.Rows)
            {
                var tableRow = new TableRow(helper.GetDocument());
                foreach (DataColumn column in dt.Columns)
                {
                    var cell = new TableCell(helper.GetDocument());
                    // DBNull.ToString() returns an empty string, so null cells render blank.
                    var cellText = row[column].ToString();

                    // Only DateTime values use helper.DateFormat. Other types use their default
                    // ToString under the current culture.
                    if (column.DataType == typeof(DateTime) && row[column] != DBNull.Value)
                    {
                        cellText = ((DateTime)row[column]).ToString(helper.DateFormat);
                    }

                    var paragraph = new Paragraph(helper.GetDocument(), cellText);

                    // Provera tipa podatka 
                    if (column.DataType == typeof(decimal) || column.DataType == typeof(int))
                    {
                        paragraph.ParagraphFormat.Alignment = HorizontalAlignment.Right;
                    }
                    else if (column.DataType == typeof(bool))
                    {
                        paragraph.ParagraphFormat.Alignment = HorizontalAlignment.Center;
                    }
                    else
                    {
                        paragraph.ParagraphFormat.Alignment = HorizontalAlignment.Left;
                    }

                    cell.Blocks.Add(paragraph);
                    tableRow.Cells.Add(cell);
                }
                table.Rows.Add(tableRow);
            }
            // The table is created against the helper's document but is not added to any section
            // here. The caller does that through the returned proxy.
            return new DocumentTableProxy(this.helper,table);
        }

        public void RemoveColumn(string columnName)
        {
            // The explicit check gives an error message that names the column.
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Columns.Remove(columnName);
        }

        public void RemoveRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            // Later rows shift down by one. With three rows, removing index 0 moves the old index
            // 2 to index 1, so indices returned earlier by AddRow go stale.
            dt.Rows.RemoveAt(rowIndex);
        }

        // Metode za ažuriranje ćelija sa određenim tipovima podataka

        public void UpdateStringCell(int rowIndex, string columnName, string value)
        {
            // Unlike the Add* setters, the Update* methods have no -1 shortcut, so the index must
            // name an existing row.
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Rows[rowIndex][columnName] = value;
        }

        public void UpdateInt32Cell(int rowIndex, string columnName, int value)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Rows[rowIndex][columnName] = value;
        }

        public void UpdateDecimalCell(int rowIndex, string columnName, decimal value)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Rows[rowIndex][columnName] = value;
        }

        public void UpdateBooleanCell(int rowIndex, string columnName, bool value)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Rows[rowIndex][columnName] = value;
        }

        public void UpdateDateTimeCell(int rowIndex, string columnName, DateTime value)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");
            dt.Rows[rowIndex][columnName] = value;
        }

        public void UpdateTimeSpanCell(int rowIndex, string columnName, string value)
        {
            if (rowIndex < 0 || rowIndex >= dt.Rows.Count)
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "Indeks reda je van opsega.");
            if (!dt.Columns.Contains(columnName))
                throw new ArgumentException($"Kolona sa nazivom '{columnName}' ne postoji.");

            // Uses the same parsing rule as AddTimeSpan, for example "08:30" gives 8 h 30 min.
            if (TimeSpan.TryParse(value, out TimeSpan parsedTimeSpan))
            {
                dt.Rows[rowIndex][columnName] = parsedTimeSpan;
            }
            else
            {
                throw new FormatException("String vrednost ne može biti parsirana u TimeSpan.");
            }
        }

        // Primer metode za filtriranje redova

        public DataTableProxy FilterRows(string filterExpression)
        {
            // Uses DataColumn expression syntax, for example "Amount > 100 AND Name LIKE 'A%'".
            var rows = dt.Select(filterExpression);
            // Clone copies only the schema. ImportRow then copies each matched row's values, so
            // the result does not depend on this table.
            var filteredDt = dt.Clone();
            foreach (var row in rows)
            {
                filteredDt.ImportRow(row);
            }
            return new DataTableProxy(helper,filteredDt);
        }

       // Primer metode za sortiranje redova

        public DataTableProxy SortRows(string sortExpression)
        {
            var dataView = new System.Data.DataView(dt);
            // The sort syntax is column names with ASC or DESC, for example "Name ASC, Amount
            // DESC".
            dataView.Sort = sortExpression;
            // ToTable creates a new table in the sorted order, and the wrapped table's row order
            // is unchanged.
            return new DataTableProxy(helper, dataView.ToTable());
        }

        // Primer metode za dodavanje nove kolone

        public DataTableProxy AddColumn(string columnName, Type dataType)
        {
            // Accepts any type, with no length limit. In CreateDocumentTable only int, decimal,
            // bool and DateTime columns get special alignment or formatting.
            var column = new System.Data.DataColumn(columnName, dataType);
            dt.Columns.Add(column);
            return this;
        }

    // Primer metode za brisanje redova po uslovu

        public DataTableProxy RemoveRowByCondition(string condition)
        {
            // Select returns an array snapshot, so removing rows inside the loop does not disturb
            // the enumeration.
            var rows = dt.Select(condition);
            foreach (var row in rows)
            {
                dt.Rows.Remove(row);
            }
            return this;
        }

         // Primer metode za ažuriranje vrednosti ćelije po uslovu

        public DataTableProxy UpdateCellByCondition(string condition, string columnName, object newValue)
        {
            var rows = dt.Select(condition);
            foreach (var row in rows)
            {
                // ADO.NET converts newValue to the column's type, and a value it cannot convert
                // throws. Rows updated before that point keep their new values.
                row[columnName] = newValue;
            }
            return this;
        }

        // Dohvatanje unikalnih vrednosti iz određene kolone

        public List<object> GetDistinctValues(string columnName)
        {
            // Distinct compares the boxed values with Equals, so equal numbers or strings collapse
            // into one entry, and all null cells appear as a single DBNull.
            return dt.AsEnumerable()
                            .Select(row => row[columnName])
                            .Distinct()
                            .ToList<object>();
        }

        // Spajanje drugog DataTable objekta sa postojećim DataTable objektom

        public DataTableProxy MergeDataTables(System.Data.DataTable otherTable)
        {
            // Uses DataTable.Merge, which matches rows by primary key when one is defined and
            // otherwise appends them. By default, columns found only in otherTable are added to
            // the schema.
            dt.Merge(otherTable);
            return this;
        }
    }
}
