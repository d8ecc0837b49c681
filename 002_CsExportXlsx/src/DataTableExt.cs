/*
 * Static extension methods that move tabular data between DataTables and text, XML and
 * spreadsheets. XML strings or files become DataSets with inferred column types. DataTables are
 * written as tab-delimited or comma text in a StringBuilder, which SaveStringBuilderData then
 * writes to a file. Both writers clean header names through GetValidFieldName and escape line
 * breaks so each row stays on one line. TabDelimitedToDataTable reads tab-delimited text into a
 * DataTable, typing columns from an optional name:type schema. The two ToDataTable overloads build
 * tables from a ClosedXML range or from the properties of a typed sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Text;
using ClosedXML.Excel;
using Newtonsoft.Json;
using VfpLibrary;
using VfpLibrary.Extensions.Strings;

namespace CsExportXlsx
{
    public static class DataTableExt
    {

        /// <summary>
        /// Reads the whole file as text in the named encoding and hands it to XmlStringToDataSet,
        /// so an empty file yields null rather than an empty DataSet.
        /// </summary>
        public static DataSet XmlFileToDataSet(this string xmlFile, string encoding = "UTF8")
        {
            string strRText = xmlFile.FileToStr(encoding);
            return XmlStringToDataSet(strRText);
        }




        /// <summary>
        /// Uses column 0, read as a string, as the key and column 1 as the value, one entry per
        /// row. A non-string key column throws InvalidCastException, and a repeated key makes
        /// ToDictionary throw ArgumentException.
        /// </summary>
        public static Dictionary<string, object> ToDictionary(this DataTable dt)
        {
            return dt.AsEnumerable().ToDictionary<DataRow, string, object>
                                    (row => row.Field<string>(0),
                                     row => row.Field<object>(1));

        }



        /// <summary>
        /// Returns null for null or empty input; otherwise the DataSet's tables and columns are
        /// inferred from the XML.
        /// </summary>
        public static DataSet XmlStringToDataSet(this string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;

            // The string is read as text, so an encoding declaration in it is not applied again.
            using (var reader = new StringReader(xml))
            {
                DataSet tmpDs = new DataSet();
                // InferTypedSchema ignores any inline schema and infers each column's type from
                // the data, falling back to string where it cannot.
                tmpDs.ReadXml(reader, XmlReadMode.InferTypedSchema);
                return tmpDs;
            }
           
        }

        /// <summary>
        /// Returns one string per table in the file. Every header and data line starts with a tab
        /// and ends with a newline, and values are not escaped. For columns A and B with one row
        /// 1,2 the text is "\tA\tB", a newline, then "\t1\t2" and a newline.
        /// </summary>
        public static List<string> XmlFileToTabDelimited(string xmlFile)
        {
	        var ret = new List<string>();
	        var ds = new DataSet();
	        ds.ReadXml(xmlFile, XmlReadMode.InferTypedSchema);

	        foreach (DataTable dt in ds.Tables)
	        {
		        var sb = new StringBuilder();
		        //HEADER
		        for (int j = 0; j < dt.Columns.Count; j++)
			        sb.Append("\t" + dt.Columns[j].ColumnName);
		        sb.AppendLine();
		        //BODY
		        foreach (DataRow dr in dt.AsEnumerable())
		        {
			        for (int j = 0; j < dt.Columns.Count; j++)
			        {
				        sb.Append("\t" + dr[j]);
			        }
			        sb.AppendLine();
		        }
		        ret.Add(sb.ToString());
	        }

	        return ret;
        }        
        
        
        /// <summary>
        /// Builds a header line of cleaned column names, then one line per row, with fields joined
        /// by tabs. With no rows the result is the header plus one newline; otherwise the last row
        /// has no trailing newline. DBNull cells become empty strings through ToString.
        /// </summary>
        public static StringBuilder GetTabDelimitedString(this DataTable dtData, bool VFPDate = false)
        {
            var sb = new StringBuilder();
            string dlm = '\t'.ToString();
            for (var i = 0; i < dtData.Columns.Count; i++)
            {
                var field = dtData.Columns[i].ColumnName;
                field = GetValidFieldName(dlm, field);
                if (i == dtData.Columns.Count - 1)
                    sb.Append(field);
                else
                    sb.Append(field + dlm);
            }
            sb.Append(Environment.NewLine);
            for (var i = 0; i < dtData.Rows.Count; i++)
            {
                for (var j = 0; j < dtData.Columns.Count; j++)
                {
                    var cellValue = dtData.Rows[i][j].ToString();
                    var columnType = dtData.Columns[j].DataType;
                    if (VFPDate)
                    {
                        // With VFPDate, DateTime columns are written as "^yyyy-MM-ddTHH:mm:ss"; a
                        // DBNull in such a column stays empty.
                        if (columnType.ToString().ToLower() == "system.datetime" || columnType.ToString().ToLower() == "datetime")
                        {
                            if (dtData.Rows[i][j] is DateTime date) cellValue = date.ToString("^yyyy-MM-ddTHH:mm:ss");
                        }
                    }
                    // Environment.NewLine is replaced first so that a CR LF pair becomes the four
                    // characters \r\n as one escape rather than two. The single \n and \r
                    // replacements then catch stray breaks, and tabs become \t so they cannot
                    // split a field.
                    cellValue = cellValue.Replace(Environment.NewLine, "\\r\\n");
                    cellValue = cellValue.Replace("\n", "\\n");
                    cellValue = cellValue.Replace("\r", "\\r");
                    cellValue = cellValue.Replace("\t", "\\t");

                    if (j == dtData.Columns.Count - 1)
                        sb.Append(cellValue.Replace(dlm, ";"));
                    else sb.Append(cellValue.Replace(dlm, ";") + dlm);
                }
                if (i != dtData.Rows.Count - 1)
                {
                    sb.Append(Environment.NewLine);
                }
            }

            return sb;
        }

        /// <summary>
        /// Makes a column name usable as a header. It trims the name, turns the delimiter into ';',
        /// and maps line breaks, spaces, hyphens, punctuation, quotes and backslashes to '_'. For
        /// example, "Unit price-%" becomes "Unit_price__".
        /// </summary>
        public static string GetValidFieldName(string dlm, string fldname)
        {

	        fldname = fldname.Trim();
	        if (!string.IsNullOrEmpty(dlm))
	        {
		        // The ';' put here is itself turned into '_' by the punctuation ChrTran below, so
		        // with dlm "," a header "a,b" ends as "a_b".
		        fldname = fldname.Replace(dlm, ";");
	        }
	        fldname = fldname.Replace(Environment.NewLine, "_");
	        fldname = fldname.Replace("\n", "_");
	        fldname = fldname.Replace("\r", " ");
	        fldname = fldname.Replace("\t", "_");

	        fldname = fldname.Replace('\r', '_');
	        fldname = fldname.Replace(' ', '_');
	        // The two sets have equal length, pairing Š with S, đ with d and so on, and the hyphen
	        // with '_'.
	        fldname = fldname.ChrTran("-ŠĐČĆŽšđčćž", "_SDCCZsdccz");
	        fldname = fldname.ChrTran("!@#$%^&*()+-={}:|<>?;',./", "_________________________");
	        fldname = fldname.Replace('"', '_');
	        fldname = fldname.Replace("\\", "_");
	        return fldname;        
	        
        }
        
        
        
        /// <summary>
        /// Commas inside values become ";" and line breaks the escapes \r\n, \n and \r. No quoting
        /// is applied, so every row keeps the header's column count.
        /// </summary>
        public static StringBuilder GetCsvString(this System.Data.DataTable dtData, bool VFPDate = false)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < dtData.Columns.Count; i++)
            {
                var field = dtData.Columns[i].ColumnName;
                // Commas in column names end up as '_', so the header line has exactly one comma
                // between names.
                field = GetValidFieldName(",", field);
                if (i == dtData.Columns.Count - 1) sb.Append(field);
                else sb.Append(field + ",");
            }
            sb.Append(Environment.NewLine);
            for (var i = 0; i < dtData.Rows.Count; i++)
            {
                for (var j = 0; j < dtData.Columns.Count; j++)
                {
                    var cellValue = dtData.Rows[i][j].ToString();
                    var columnType = dtData.Columns[j].DataType;
                    if (VFPDate)
                    {
                        if (columnType.ToString().ToLower() == "system.datetime" || columnType.ToString().ToLower() == "datetime")
                        {
                            if (dtData.Rows[i][j] is DateTime date) cellValue = date.ToString("^yyyy-MM-ddTHH:mm:ss");
                        }
                    }
                    // Line breaks are escaped as in the tab-delimited text, so a value stays on its row.
                    cellValue = cellValue.Replace(Environment.NewLine, "\\r\\n").Replace("\n", "\\n").Replace("\r", "\\r");

                    if (j == dtData.Columns.Count - 1) sb.Append(cellValue.Replace(",", ";"));
                    else sb.Append(cellValue.Replace(",", ";") + ",");
                }
                if (i != dtData.Rows.Count - 1)
                {
                    sb.Append(Environment.NewLine);
                }
            }

            return sb;
        }

        /// <summary>
        /// One entry of the schema passed to TabDelimitedToDataTable: the lowercased column name
        /// and its lowercased type word.
        /// </summary>
        internal class TFieldType {
	        public string @field { get; set; }
	        public string datatype { get; set; }
        }

        /// <summary>
        /// Reads a tab-delimited file whose first line holds the column names and each later line
        /// one row. Columns get lowercased names. A column listed in csvShema gets the mapped .NET
        /// type and its values are parsed; other columns are plain strings. A data line with fewer
        /// fields than the header, or a typed value that fails to parse, throws.
        /// </summary>
        public static DataTable TabDelimitedToDataTable(this string filename, string csvShema = "", string tableName = "tabela",
	        bool isUTF8 = false)
        {

	        List<TFieldType> shema = null;
			
	        if (!string.IsNullOrEmpty(csvShema))
	        {
		        // csvShema is a comma-separated list of name:type pairs. For example, "Qty:int,
		        // Price:decimal" gives the entries qty/int and price/decimal. A pair without a
		        // colon throws IndexOutOfRangeException.
		        shema = csvShema.Split(',').Select(x => x.Split(':')).Select(x => new TFieldType() { field = x[0].ToLower().Trim(), datatype = x[1].ToLower().Trim() }).ToList();
	        }
            
	        // Code page 1250 is used unless isUTF8 is set; the provider instance supplies it
	        // without registering CodePagesEncodingProvider globally.
	        Encoding enc = CodePagesEncodingProvider.Instance.GetEncoding(1250);
	        if (isUTF8)
	        {
		        enc = Encoding.UTF8;
	        }
            
	        var dTable = new DataTable(tableName);
            
	        using (var reader = new StreamReader(filename, enc))
	        {
		        var headers = reader.ReadLine().Split('\t');
		        foreach (string header in headers)
		        {
			        // The lowercased header is compared with the lowercased schema names, so
			        // matching ignores case. A header absent from the schema gives "" and an
			        // untyped column.
			        string fldType = shema?.Find(x => x.field.Equals(header.ToLower()))?.datatype.ToLower() ?? "";

			        if (!string.IsNullOrEmpty(fldType))
			        {
				        if (fldType.Equals("string") || fldType.Equals("text"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(string));
				        }

				        if (fldType.Equals("int32") || fldType.Equals("int") || fldType.Equals("integer"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(int));
				        }
				        else if (fldType.Equals("date"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(DateOnly));
				        }
				        else if (fldType.Equals("datetime"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(DateTime));
				        }
				        else if (fldType.Equals("boolean") || fldType.Equals("logical"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(Boolean));
				        }
				        else if (fldType.Equals("decimal") || fldType.Equals("double") || fldType.Equals("number"))
				        {
					        dTable.Columns.Add(header.ToLower(), typeof(decimal));
				        }
			        }
			        else
			        {
				        dTable.Columns.Add(header.ToLower());
			        }


		        }
		        while (!reader.EndOfStream)
		        {
			        // Values are stored by the header text as read, while the columns were added
			        // lowercased. DataTable column lookup falls back to a case-insensitive match,
			        // so both names refer to the same column.
			        var rows = reader.ReadLine().Split('\t');
			        DataRow dr = dTable.NewRow();
			        for (int i = 0; i < headers.Length; i++)
			        {
				        var fldName = headers[i];
				        var fldType = shema?.Find(x => x.field.Equals(fldName.ToLower()))?.datatype.ToLower();
				        if (!string.IsNullOrEmpty(fldType))
				        {
					        if (fldType.Equals("int32") || fldType.Equals("int") || fldType.Equals("integer"))
					        {
						        dr[fldName] = int.Parse(rows[i]);
					        }
					        else if (fldType.Equals("decimal") || fldType.Equals("double") || fldType.Equals("number"))
					        {
						        string strDec = rows[i];
						        // hecekiramo kojim znakom moramo razdvajati decimale u double
						        if (Convert.ToDecimal("3.3") == 3.3M)
						        {
							        dr[fldName] = Convert.ToDecimal(strDec.Replace(",", "."));
						        }
						        else
						        {
							        dr[fldName] = Convert.ToDecimal(strDec.Replace(".", ","));
						        }
					        }
					        else if (fldType.Equals("date"))
					        {
						        // Values that are empty, or shorter than 7 characters after
						        // trimming, are stored as DBNull. Otherwise a single trailing dot
						        // is dropped before parsing.
						        if (string.IsNullOrEmpty(rows[i]) || rows[i].Trim().Length < 7)
						        {
							        dr[fldName] = DBNull.Value;
						        }
						        else
						        {
							        var strDate = rows[i];
							        if (strDate.EndsWith('.'))
							        {
								        strDate = strDate.Substring(0, strDate.Length - 1);
							        }

							        try
							        {
								        // Formats are tried in this order until one fits; if the
								        // last one also fails, its FormatException leaves the
								        // method. With a null provider the current culture
								        // applies, and '/' in a format means that culture's date
								        // separator.
								        dr[fldName] = DateOnly.ParseExact(strDate, "dd/MM/yyyy", null,
									        System.Globalization.DateTimeStyles.None);
							        }
							        catch (Exception)
							        {
								        try
								        {
									        dr[fldName] = DateOnly.ParseExact(strDate, "yyyy-MM-dd", null,
										        System.Globalization.DateTimeStyles.None);
								        }
								        catch (Exception)
								        {
									        try
									        {
										        dr[fldName] = DateOnly.ParseExact(strDate, "dd.MM.yyyy", null,
											        System.Globalization.DateTimeStyles.None);
									        }
									        catch (Exception)
									        {
										        try
										        {
											        dr[fldName] = DateOnly.ParseExact(strDate, "d.M.yyyy", null,
												        System.Globalization.DateTimeStyles.None);
										        }
										        catch (Exception)
										        {
											        dr[fldName] = DateOnly.ParseExact(strDate, "d/M/yyyy", null,
												        System.Globalization.DateTimeStyles.None);
										        }
									        }

								        }
							        }
						        }
					        }
					        else if (fldType.Equals("datetime"))
					        {
						        if (string.IsNullOrEmpty(rows[i]) || rows[i].Trim().Length < 7)
						        {
							        dr[fldName] = DBNull.Value;
						        }
						        else
						        {
							        var strDate = rows[i];
							        if (strDate.EndsWith('.'))
							        {
								        strDate = strDate.Substring(0, strDate.Length - 1);
							        }
							        try
							        {
								        // The same fallback is used for DateTime, but in a
								        // different order: dd/MM/yyyy, d/M/yyyy, dd.MM.yyyy,
								        // d.M.yyyy, then yyyy-MM-dd. None of these formats accepts
								        // a time part.
								        dr[fldName] = DateTime.ParseExact(strDate, "dd/MM/yyyy", null);
							        }
							        catch (Exception)
							        {
								        try
								        {
									        dr[fldName] = DateTime.ParseExact(strDate, "d/M/yyyy", null);
								        }
								        catch (Exception)
								        {
									        try
									        {
										        dr[fldName] = DateTime.ParseExact(strDate, "dd.MM.yyyy", null);
									        }
									        catch (Exception)
									        {
										        try
										        {
											        dr[fldName] = DateTime.ParseExact(strDate, "d.M.yyyy", null);
										        }
										        catch (Exception)
										        {
											        dr[fldName] = DateTime.ParseExact(strDate, "yyyy-MM-dd", null);
										        }
									        }
								        }
							        }
						        }
					        }
					        else
					        {
						        dr[fldName] = rows[i];
					        }
				        }
				        else
				        {
					        dr[fldName] = rows[i];
				        }
			        }
			        dTable.Rows.Add(dr);
		        }
	        }
	        return dTable;
        }
        
        

        /// <summary>
        /// Turns a ClosedXML range into a DataTable with string columns only. Column names come
        /// from the used cells of the first used row, cleaned like GetValidFieldName except for the
        /// trimming and delimiter steps. When useSimpleFieldName is set, the names are field1,
        /// field2 and so on instead. Two headers that clean to the same name make Columns.Add throw
        /// DuplicateNameException.
        /// </summary>
        public static DataTable ToDataTable(this IXLRange range, string tableName = "tabela", bool useSimpleFieldName = false)
        {
            var dt = new DataTable(tableName);
            var cellsNo = range.FirstRowUsed().CellsUsed().Count();
            if (!useSimpleFieldName)
            {
                range.FirstRowUsed().CellsUsed().ToList().ForEach(x =>
                                                                  {
                                                                      var field = x.Value.ToString();
                                                                      field     = field.Replace(Environment.NewLine, "_");
                                                                      field     = field.Replace("\n", "_");
                                                                      field     = field.Replace("\r", " ");
                                                                      field     = field.Replace("\t", "_");
                                                                      field     = field.Replace('\r', '_');
                                                                      field     = field.Replace(' ', '_');
                                                                      field     = field.ChrTran("-ŠĐČĆŽšđčćž", "_SDCCZsdccz");
                                                                      field     = field.ChrTran("!@#$%^&*()+-={}:|<>?;',./", "_________________________");
                                                                      field     = field.Replace('"', '_');
                                                                      field     = field.Replace("\\", "_");
                                                                      dt.Columns.Add(field);
                                                                  });
            }
            else
            {
                for (int i = 0; i < cellsNo; i++)
                {
                    var field = "field" + (i + 1).ToString();
                    dt.Columns.Add(field);
                }
            }

            // The first used row is the header and is skipped. Each remaining used row is read by
            // position, cell i + 1 for column i, and stored as the text of the cell's value.
            foreach (var row in range.RowsUsed().Skip(1))
            {
                DataRow dr = dt.NewRow();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dr[i] = row.Cell(i + 1).Value.ToString();
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Writes the builder's text to filePath, overwriting any existing file, in UTF-8 without a
        /// byte-order mark. WriteLine adds one newline at the end, which terminates the final row
        /// that both writers leave open.
        /// </summary>
        public static void SaveStringBuilderData(this StringBuilder data, string filePath) 
        {
	        using (StreamWriter outputFile = new StreamWriter(filePath))
	        {
		        outputFile.WriteLine(data);
	        }
        }        
        
        
         
        

        /// <summary>
        /// Makes one column per property that TypeDescriptor reports for T, using the underlying
        /// type for nullables, then adds one row per item. For example, an int? Age property gives
        /// an Int32 column named Age, and an item whose Age is null stores DBNull.
        /// </summary>
        public static DataTable ToDataTable<T>(this IEnumerable<T> data, string name)
        {
	        PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
	        DataTable table = new DataTable(name);
	        for (int i = 0; i < props.Count; i++)
	        {

		        PropertyDescriptor prop = props[i];
		        table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);

	        }

	        foreach (T item in data)
	        {
		        DataRow row = table.NewRow();
		        foreach (PropertyDescriptor prop in props)
			        row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;

		        table.Rows.Add(row);
	        }

	        return table;
        }

        
        
    }
}
