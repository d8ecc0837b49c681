/*
 * Wraps one DataTable together with a csExportHelper and offers row building, JSON conversion,
 * saving, loading and worksheet creation over it. To build a row, call AddRow and then pass its
 * index to the typed Add methods. Calling an Add method with rowIndex -1 instead appends a new row
 * holding only that one field. The load methods return new proxies that share this proxy's helper
 * and leave this table unchanged. AsJson, JsonToDataTable and CreateWorkSheet go through the
 * helper.
 */
using System;
using Newtonsoft.Json;
using ClosedXML.Excel;
using System.Data;

namespace CsExportXlsx
{
    public class DataTableProxy
    {
	    private  DataTable dt;	    
	    private csExportHelper helper;
	    /// <summary>
	    /// The only public constructor takes both the helper and the table, which the other members
	    /// use.
	    /// </summary>
	    private DataTableProxy()
	    {
	    }	    
	    
	    public DataTableProxy(csExportHelper _helper, DataTable table)
	    {
		    helper = _helper;
		    dt = table;
	    }        
	    
        public DataTable AsDataTable()
        {
	        return dt;
        }	    
	    
        /// <summary>
        /// Appends an empty row and returns its position, which is Rows.Count - 1 after the add.
        /// Pass it as rowIndex to the Add methods to fill that row.
        /// </summary>
        public int AddRow()
        {	        
           DataRow dr = dt.NewRow();
           dt.Rows.Add(dr);	   
           return dt.Rows.IndexOf(dr);
        }	    
        
        
        
        /// <summary>
        /// A rowIndex of -1 appends a new row with only cField set, and 0 to Rows.Count - 1
        /// overwrites that cell in an existing row. Any other value throws
        /// IndexOutOfRangeException. AddDecimal, AddInt32, AddBoolean and AddTimeSpan follow the
        /// same rule. An unknown cField makes the DataRow indexer throw ArgumentException.
        /// </summary>
        public DataTable AddString(string cField, string cValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        dr[cField] = cValue;
		        dt.Rows.Add(dr);	                
	        }
	        else if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
	        {
		        dt.Rows[rowIndex][cField] = cValue;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	    
        
        
        public DataTable AddDecimal(string cField, decimal nValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        dr[cField] = nValue;
		        dt.Rows.Add(dr);	                
	        }
	        else if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
	        {
		        dt.Rows[rowIndex][cField] = nValue;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	        
        
        public DataTable AddInt32(string cField, int nValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        dr[cField] = nValue;
		        dt.Rows.Add(dr);	                
	        }
	        else if (rowIndex >= 0 && rowIndex < dt.Rows.Count)
	        {
		        dt.Rows[rowIndex][cField] = nValue;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	           
        
        
        public DataTable AddBoolean(string cField, bool bValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        dr[cField] = bValue;
		        dt.Rows.Add(dr);	                
	        }
	        else if ((rowIndex >= 0) && (rowIndex < dt.Rows.Count))
	        {
		        dt.Rows[rowIndex][cField] = bValue;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	        
        
        /// <summary>
        /// A null value is stored as DBNull. On append anything else is cast to DateTime; on update
        /// the value is assigned as passed, without the cast.
        /// </summary>
        public DataTable AddDateTime(string cField, dynamic dtValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        if (dtValue == null) {
			        dr[cField] = DBNull.Value;
		        } else {
			        dr[cField] = (DateTime)dtValue;
		        }
		        dt.Rows.Add(dr);	                
	        }
	        else if ((rowIndex >= 0) && (rowIndex < dt.Rows.Count))
	        {
		        dt.Rows[rowIndex][cField] = dtValue ?? DBNull.Value;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	                
        
        
        
        public DataTable AddTimeSpan(string cField, TimeSpan tsValue, int rowIndex = -1)
        {
	        if (rowIndex == -1)
	        {
		        var dr = dt.NewRow();	
		        dr[cField] = tsValue;
		        dt.Rows.Add(dr);	                
	        }
	        else if ((rowIndex >= 0) && (rowIndex < dt.Rows.Count))
	        {
		        dt.Rows[rowIndex][cField] = tsValue;
	        }
	        else
	        {
		        throw new IndexOutOfRangeException("Indeks reda je van opsega.");
	        }	         
	        return dt;
        }	                
        
        
        
        
        
        
        public int GetRowCount() 
        {
	        return dt.Rows.Count;
        }        
        
        public string AsJson(bool formatted = false)
        {
	        return helper.DataTableToJson(dt, formatted);
        }
        
        public DataTableProxy JsonToDataTable(string json)
        {
	        return helper.JsonToDataTable(json);
        }	    
	    
        /// <summary>
        /// Adds a sheet named sheetName built from this table through the helper's Worksheets
        /// collection. It returns the sheet wrapped as a WorkSheetProxy bound to the same helper.
        /// </summary>
        public WorkSheetProxy CreateWorkSheet(string sheetName)
        {
	        var ws = helper.Worksheets.Add(dt, sheetName);
	        return ws.WorkSheetProxy(helper);
        }	    
        
        
        
        
        /// <summary>
        /// Writes the comma text from GetCsvString; DateTime values keep their default ToString
        /// form because VFPDate is left false.
        /// </summary>
        public void SaveAsCsv(string filePath)
        {
	        if(filePath is null) throw new ArgumentNullException(nameof(filePath));
	        var sb = dt.GetCsvString();	        
	        DataTableExt.SaveStringBuilderData(sb, filePath);
        }	        
        
        public void SaveAsXml(string filePath)
        {
	        if(filePath is null) throw new ArgumentNullException(nameof(filePath));
	        
	        // WriteXml needs a table name; a table from JSON has none.
	        if (string.IsNullOrEmpty(dt.TableName)) dt.TableName = "tabela";
            // WriteSchema stores the column definitions with the data, which DataTable.ReadXml in
            // LoadFromXml needs to rebuild the table.
            dt.WriteXml(filePath, XmlWriteMode.WriteSchema);
        }	        
        
        /// <summary>
        /// Writes the table passed in, not this proxy's own table, as tab-delimited text with a
        /// header line.
        /// </summary>
        public void SaveAsTabDelimited(DataTable dataTable, string filePath)
        {
	        if(dataTable is null) throw new ArgumentNullException(nameof(dataTable));
	        if(filePath is null) throw new ArgumentNullException(nameof(filePath));
	        
	        var sb = dataTable.GetTabDelimitedString();  
	        DataTableExt.SaveStringBuilderData(sb, filePath);
        }	        
        
        /// <summary>
        /// Reads a table from a file that contains its schema, as SaveAsXml writes it, and returns
        /// it in a new proxy; this proxy keeps its own table.
        /// </summary>
        public DataTableProxy LoadFromXml(string filePath)
        {
	        if(filePath is null) throw new ArgumentNullException(nameof(filePath));
	        var dt = new DataTable();
	        dt.ReadXml(filePath);
	        return XlsxTypesExt.DataTableProxy(dt, this.helper);
        }	        
        
        
        
        /// <summary>
        /// The parameters pass through to TabDelimitedToDataTable: csvShema types the columns, and
        /// isUTF8 switches from code page 1250 to UTF-8.
        /// </summary>
        public DataTableProxy LoadFromTabDelimited(string filePath, string csvShema = "", string tableName = "tabela", bool isUTF8 = false)
        {
	        if(filePath is null) throw new ArgumentNullException(nameof(filePath));
	        var dt = DataTableExt.TabDelimitedToDataTable(filePath, csvShema, tableName, isUTF8);
	        return XlsxTypesExt.DataTableProxy(dt, this.helper);
        }        
        
        
        /// <summary>
        /// Serializes the table directly with Newtonsoft.Json as an array of row objects, unlike
        /// AsJson, which goes through the helper. The formatted flag selects indented output.
        /// </summary>
        public string DataTableToJson(bool formatted)
        {
	        JsonSerializerSettings settings = new JsonSerializerSettings();
	        settings.Formatting   = formatted ? Formatting.Indented : Formatting.None; 
            return JsonConvert.SerializeObject(dt, settings);
        }        
        
        
        
    }
}
