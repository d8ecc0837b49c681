/*
 * Holds the one ClosedXML workbook that every part of this helper works on, and exposes its
 * settings as pass-through properties. A new instance starts with an empty workbook, and the
 * static factories swap in an existing workbook or one loaded from a file. Other methods look up
 * worksheets and wrap sheets, ranges and tables in proxies tied to this helper. They also move
 * data between DataTable, JSON and new worksheets. Dispose releases the workbook, and the helper
 * should not be used after that.
 */
using System.Data;
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx
{
    public partial class csExportHelper
    {
    /// <summary>
    /// Shared by all partial files of the class. The field is public and both factory methods
    /// reassign it, so the workbook a helper works on can change after construction.
    /// </summary>
    public IXLWorkbook workbook;
    public string DllAuthor = "Jan Novak";
    public string DllVersion = "1.0.9.3.250620";

    public csExportHelper()
    {
        // Every helper begins with a blank workbook. GetInstanceFromWorkbook and
        // GetInstanceFromFile overwrite this field right after calling the constructor, and the
        // blank workbook is simply dropped.
        workbook = new XLWorkbook();

    }


    //workbook.Author
    public string Author
    {
        // The getter tolerates a null workbook or Properties and then returns an empty string,
        // while the setter writes through with no such check. Title, Subject and Comments follow
        // the same pattern.
        get { return this.workbook?.Properties?.Author ?? ""; }
        set => this.workbook.Properties.Author = value;
    }

    //workbook.Title
    public string Title
    {
        get { return this.workbook?.Properties?.Title ?? ""; }
        set => this.workbook.Properties.Title = value;
    }

    //workbook.Subject
    public string Subject
    {
        get { return this.workbook?.Properties?.Subject ?? ""; }
        set => this.workbook.Properties.Subject = value;

    }

    //workbook.Comments
    public string Comments
    {
        get => this.workbook?.Properties?.Comments ?? "";
        set => this.workbook.Properties.Comments = value;

    }

    //workbook.ColumnWidth
    public double ColumnWidth
    {
        get => this.workbook.ColumnWidth;
        set => this.workbook.ColumnWidth = value;
    }

    //workbook.RowHeight
    public double RowHeight
    {
        get => this.workbook.RowHeight;
        set => this.workbook.RowHeight = value;
    }

    //workbook.ShowFormulas
    public bool ShowFormulas
    {
        get => this.workbook.ShowFormulas;
        set => this.workbook.ShowFormulas = value;
    }

    //workbook.ShowGridLines
    public bool ShowGridLines
    {
        get => this.workbook.ShowGridLines;
        set => this.workbook.ShowGridLines = value;
    }

    //workbook.ShowOutlineSymbols
    public bool ShowOutlineSymbols
    {
        get => this.workbook.ShowOutlineSymbols;
        set => this.workbook.ShowOutlineSymbols = value;
    }

    //workbook.ShowRowColHeaders
    public bool ShowRowColHeaders
    {
        get => this.workbook.ShowRowColHeaders;
        set => this.workbook.ShowRowColHeaders = value;
    }

    //workbook.ShowRuler
    public bool ShowRuler
    {
        get => this.workbook.ShowRuler;
        set => this.workbook.ShowRuler = value;
    }

    //workbook.ShowWhiteSpace
    public bool ShowWhiteSpace
    {
        get => this.workbook.ShowWhiteSpace;
        set => this.workbook.ShowWhiteSpace = value;
    }

    //workbook.ShowZeros
    public bool ShowZeros
    {
        get => this.workbook.ShowZeros;
        set => this.workbook.ShowZeros = value;
    }

    //workbook.IsPasswordProtected
    public bool IsPasswordProtected
    {
        // Read-only here. Protection is changed through ProtectWorkbook and UnprotectWorkbook, and
        // this property reports whether a password was part of it.
        get => this.workbook.IsPasswordProtected;
    }

    //workbook.IsProtected
    public bool IsProtected
    {
        get => this.workbook.IsProtected;
    }

    //workbook.CalculateMode
    public XLCalculateMode CalculateMode
    {
        get => this.workbook.CalculateMode;
        set => this.workbook.CalculateMode = value;
    }

    //workbook.CalculationOnSave
    public bool CalculationOnSave
    {
        get => this.workbook.CalculationOnSave;
        set => this.workbook.CalculationOnSave = value;
    }

    //workbook.CustomProperties
    public IXLCustomProperties CustomProperties
    {
        get => this.workbook.CustomProperties;
    }

    //workbook.DefaultRightToLeft
    public bool DefaultRightToLeft
    {
        get => this.workbook.DefaultRightToLeft;
    }

    //workbook.DefaultShowFormulas
    public bool DefaultShowFormulas
    {
        get => this.workbook.DefaultShowFormulas;
    }

    //workbook.DefaultShowGridLines
    public bool DefaultShowGridLines
    {
        get => this.workbook.DefaultShowGridLines;
    }

    //workbook.DefaultShowOutlineSymbols
    public bool DefaultShowOutlineSymbols
    {
        get => this.workbook.DefaultShowOutlineSymbols;
    }

    //workbook.DefaultShowRowColHeaders
    public bool DefaultShowRowColHeaders
    {
        get => this.workbook.DefaultShowRowColHeaders;
    }

    //workbook.DefaultShowRuler
    public bool DefaultShowRuler
    {
        get => this.workbook.DefaultShowRuler;
    }

    //workbook.DefaultShowWhiteSpace
    public bool DefaultShowWhiteSpace
    {
        get => this.workbook.DefaultShowWhiteSpace;
    }

    //workbook.DefaultShowZeros
    public bool DefaultShowZeros
    {
        get => this.workbook.DefaultShowZeros;
    }

    //workbook.FileSharing
    public IXLFileSharing FileSharing
    {
        get => this.workbook.FileSharing;
    }

    //workbook.ForceFullCalculation
    public bool ForceFullCalculation
    {
        get => this.workbook.ForceFullCalculation;
        set => this.workbook.ForceFullCalculation = value;
    }

    //workbook.FullCalculationOnLoad
    public bool FullCalculationOnLoad
    {
        get => this.workbook.FullCalculationOnLoad;
        set => this.workbook.FullCalculationOnLoad = value;
    }

    //workbook.FullPrecision
    public bool FullPrecision
    {
        get => this.workbook.FullPrecision;
        set => this.workbook.FullPrecision = value;
    }

    //workbook.LockStructure
    public bool LockStructure
    {
        get => this.workbook.LockStructure;
        set => this.workbook.LockStructure = value;
    }

    //workbook.LockWindows
    public bool LockWindows
    {
        get => this.workbook.LockWindows;
        set => this.workbook.LockWindows = value;
    }

    //workbook.NamedRanges
    public IXLDefinedNames NamedRanges
    {
        get => this.workbook.NamedRanges;
    }

    //workbook.Outline
    public IXLOutline Outline
    {
        get => this.workbook.Outline;
        set => this.workbook.Outline = value;
    }

    //workbook.PageOptions
    public IXLPageSetup PageOptions
    {
        get => this.workbook.PageOptions;
        set => this.workbook.PageOptions = value;
    }

    //workbook.PivotCaches
    public IXLPivotCaches PivotCaches
    {
        get => this.workbook.PivotCaches;
    }

    //workbook.Properties
    public XLWorkbookProperties Properties
    {
        get => this.workbook.Properties;
        set => this.workbook.Properties = value;
    }

    //workbook.ReferenceStyle
    public XLReferenceStyle ReferenceStyle
    {
        get => this.workbook.ReferenceStyle;
        set => this.workbook.ReferenceStyle = value;
    }

    //workbook.RightToLeft
    public bool RightToLeft
    {

        get => this.workbook.RightToLeft;
        set => this.workbook.RightToLeft = value;
    }

    //workbook.Style
    public IXLStyle Style
    {
        get => this.workbook.Style;
        set => this.workbook.Style = value;
    }

    //workbook.Theme
    public IXLTheme Theme
    {
        get => this.workbook.Theme;
    }

    //workbook.Use1904DateSystem
    public bool Use1904DateSystem
    {
        get => this.workbook.Use1904DateSystem;
        set => this.workbook.Use1904DateSystem = value;
    }

    //workbook.Worksheets
    public IXLWorksheets Worksheets
    {
        get => this.workbook.Worksheets;
    }

    //workbook.Protection
    public IXLWorkbookProtection Protection
    {
        get => this.workbook.Protection;
        set => this.workbook.Protection = value;
    }

    /// <summary>
    /// Wraps a workbook the caller already holds, so the helper shares that object. Edits show up
    /// in the caller's workbook, and Dispose on the helper disposes it as well.
    /// </summary>
    public static csExportHelper GetInstanceFromWorkbook(XLWorkbook _wb)
    {
        csExportHelper helper = new csExportHelper();
        helper.workbook = _wb;
        return helper;
    }

    public static csExportHelper GetInstanceFromFile(string filePath)
    {
        // The file is opened at once. A missing or unreadable file makes the XLWorkbook
        // constructor throw before any helper is created.
        XLWorkbook wb = new XLWorkbook(filePath);
        csExportHelper helper = new csExportHelper();
        helper.workbook = wb;
        return helper;
    }

    //workbook.GetWorkSheet
    public IXLWorksheet GetWorkSheet(int nWorkSheet)
    {
        // ClosedXML counts sheet positions from 1, so the first sheet is 1. Methods that take
        // nWorkSheet go through this method or the same Worksheet(int) call.
        return workbook.Worksheet(nWorkSheet);
    }

    public TableProxy NewTableProxyFromIstance(IXLTable? instance)
    {
        // The null-forgiving operator only silences the compiler warning. A null table is passed
        // on to TableProxy unchanged.
        return new TableProxy(this, instance!);
    }

    public WorkSheetProxy NewWorkSheetProxyFromIstance(IXLWorksheet instance)
    {
        return new WorkSheetProxy(this, instance);
    }

    public RangeProxy NewRangeProxyByInstance(IXLRange instance)
    {
        // Delegates to the RangeProxy extension on IXLRange, the same path that NewRangeProxy,
        // GetRange and RangeByName use.
        return instance.RangeProxy(this);
    }

    public RangeProxy NewRangeProxy(int nWorkSheet, string rangeAddress)
    {
        // rangeAddress is A1 notation on the chosen sheet, for example "A1:C10".
        var r = GetWorkSheet(nWorkSheet).Range(rangeAddress);
        return r.RangeProxy(this);
    }

    public WorkSheetProxy GetWorkSheetByName(string cwsName)
    {
        return (workbook.Worksheet(cwsName)).WorkSheetProxy(this);
    }

    public int GetWorkSheetsCount()
    {
        return workbook.Worksheets.Count;
    }

    public bool WorkSheetContains(string sheetName)
    {
        return workbook.Worksheets.Contains(sheetName);
    }

    public void Dispose()
    {
      // Releases the workbook this helper holds, which may be one shared through
      // GetInstanceFromWorkbook. No member should be used afterwards.
      this.workbook.Dispose(); // tvoja instanca
    }

    /// <summary>
    /// Builds an empty DataTable from a schema of comma-separated name:type pairs, with every
    /// column nullable. For example, " Amount : Decimal,Name:String" gives a decimal column
    /// "amount" and a string column "name", because names and types are trimmed and lowercased.
    /// When no table name is given, one is made from "tabela_" and the first 8 hex digits of a new
    /// GUID.
    /// </summary>
    public DataTableProxy CreateDataTableFromMiniSchema(string cSchema, string tablename = "")
    {
      if (string.IsNullOrEmpty(tablename))
        tablename = "tabela_" + Guid.NewGuid().ToString("N").Substring(0, 8);

      DataTable dt = new(tablename);
      // An entry with no colon fails on x[1] right here with IndexOutOfRangeException, outside the
      // try. Any text after a second colon is ignored.
      List<(string field, string datatype)> Columns = cSchema.Split(',')
          .Select(x => x.Split(':'))
          .Select(x => (field: x[0].ToLower().Trim(), datatype: x[1].ToLower().Trim()))
          .ToList();

      foreach (var Column in Columns)
      {
        // Adding a name that is already present throws DuplicateNameException. The catch then
        // keeps the existing column, so for a repeated field the first type wins.
        try
        {
          // "date" and "datetime" both give a DateTime column. A type name that matches none of
          // these branches adds no column for that field.
          if (Column.datatype.Equals("int32"))
            dt.Columns.Add(Column.field, typeof(int)).AllowDBNull = true;
          else if (Column.datatype.Equals("boolean"))
            dt.Columns.Add(Column.field, typeof(bool)).AllowDBNull = true;
          else if (Column.datatype.Equals("datetime"))
            dt.Columns.Add(Column.field, typeof(DateTime)).AllowDBNull = true;
          else if (Column.datatype.Equals("decimal"))
            dt.Columns.Add(Column.field, typeof(decimal)).AllowDBNull = true;
          else if (Column.datatype.Equals("timespan"))
            dt.Columns.Add(Column.field, typeof(TimeSpan)).AllowDBNull = true;
          else if (Column.datatype.Equals("string"))
            dt.Columns.Add(Column.field, typeof(string)).AllowDBNull = true;
          else if (Column.datatype.Equals("date"))
            dt.Columns.Add(Column.field, typeof(DateTime)).AllowDBNull = true;


        }
        catch (Exception) { if (!dt.Columns.Contains(Column.field)) dt.Columns.Add(Column.field, typeof(string)); }


      }


      return new DataTableProxy(this, dt);

    }

    public DataTableProxy CreateDataTable(String tablename)
    {

      DataTable dt = new(tablename);
      return new DataTableProxy(this, dt);
    }

    public DataSet CreateDataSet(String datasetname)
    {
      return new DataSet(datasetname);
    }

    /// <summary>
    /// Newtonsoft writes a DataTable as a JSON array with one object per row, keyed by column name.
    /// The formatted flag only chooses between indented and single-line output.
    /// </summary>
    public String DataTableToJson(DataTable dt, bool formatted)
    {

      JsonSerializerSettings jsonSettings = new JsonSerializerSettings();

      if (formatted)
      {
        jsonSettings.Formatting = Formatting.Indented;
      }
      else
      {
        jsonSettings.Formatting = Formatting.None;
      }
      return JsonConvert.SerializeObject(dt, jsonSettings);


    }

    public DataTableProxy JsonToDataTable(string json)
    {
      // Newtonsoft reads an array of row objects and infers each column's type from the values of
      // the first row. JSON null gives an empty unnamed table rather than null.
      var dataTable = JsonConvert.DeserializeObject<DataTable>(json) ?? new DataTable();

      // Convert the DataTable to DataTableProxy
      return new DataTableProxy(this, dataTable);
    }

    /// <summary>
    /// Turns the JSON into a table and puts it on a new sheet named cSheetName through
    /// AddDataTable. AddDbfFile also ends up on this path.
    /// </summary>
    public WorkSheetProxy AddJson(string json, string cSheetName)
    {
      var dataTable = this.JsonToDataTable(json);
      return AddDataTable(dataTable.AsDataTable(), cSheetName);
    }
    }

}
