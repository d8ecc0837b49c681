/*
 * Wraps one ClosedXML cell so callers can read and change it using plain types: bytes and ints
 * become ClosedXML enums, hex strings become colors, and DataTables or tab-delimited files become
 * ranges and tables. Each proxy holds a replaceable cell reference and a fixed helper. Any proxy
 * it produces for a neighbouring cell, range, row, column or table gets that same helper. Mutating
 * methods return this so calls can be chained. A proxy built with only the helper has no cell, so
 * ProxyObject must be assigned before almost any other member is used.
 */
using ClosedXML.Excel;
using System.Data;

namespace CsExportXlsx
{
    public class CellProxy
    {
        /// <summary>
        /// Stays null after the one-argument constructor until ProxyObject is assigned; every
        /// member except SetAlignmentTextRotation dereferences it without a check.
        /// </summary>
        IXLCell cell;
        /// <summary>
        /// Passed unchanged to every proxy this class creates, so derived objects share it.
        /// </summary>
        readonly csExportHelper helper;
        /// <summary>
        /// Leaves cell unset; assign ProxyObject before reading or writing anything else.
        /// </summary>
        public CellProxy(csExportHelper _helper)
        {
            helper = _helper;
        }
        public csExportHelper GetHelper() => helper;
        public CellProxy(csExportHelper _helper, IXLCell _cell)
        {
            helper = _helper;
            cell = _cell;
        }
        /// <summary>
        /// The setter swaps the wrapped cell in place, so one proxy can be reused across cells.
        /// SetActive, the SetFormula methods and SetValue also use it to store the cell that
        /// ClosedXML hands back.
        /// </summary>
        public IXLCell ProxyObject
        {
            get => cell;
            set { cell = value; }
        }
        public bool Active { get => cell.Active; set => cell.Active = value; }
        public IXLAddress Address => cell.Address;
        /// <summary>
        /// Joins the column letter and row number with no '$' markers, whatever FixedColumn or
        /// FixedRow say; column B, row 5 gives "B5".
        /// </summary>
        public string AddressA => cell.Address.ColumnLetter + cell.Address.RowNumber.ToString();
        public string ColumnLetter
        {
            get
            {
                return cell.Address.ColumnLetter;
            }
        }
        public int ColumnNumber
        {
            get
            {
                return cell.Address.ColumnNumber;
            }
        }
        public bool FixedColumn
        {
            get { return cell.Address.FixedColumn; }
        }
        public int RowNumber
        {
            get
            {
                return cell.Address.RowNumber;

            }
        }
        public bool FixedRow
        {
            get { return cell.Address.FixedRow; }
        }
        public string UniqueId
        {
            get { return cell.Address.UniqueId; }
        }
        /// <summary>
        /// Builds a new RangeProxy on each read, so two reads give two wrapper objects.
        /// </summary>
        public RangeProxy CurrentRegion
        {
            get
            {
                return new(helper, cell.CurrentRegion);
            }
        }
        /// <summary>
        /// Exposes the ClosedXML data-type enum as its underlying number, so callers compare
        /// against numeric codes, not enum names.
        /// </summary>
        public byte DataType
        {
            get => (byte)cell.DataType;
        }
        /// <summary>
        /// Getters convert the stored value through GetValue&lt;T&gt;, and setters assign through
        /// Value. Each ValueAs* property below works this way, so reading a cell whose content
        /// cannot convert to the requested type fails inside ClosedXML.
        /// </summary>
        public string ValueAsString
        {
            get => cell.GetValue<string>(); set => cell.Value = value;
        }
        public decimal ValueAsNumber
        {
            get => cell.GetValue<decimal>(); set => cell.Value = value;
        }
        public int ValueAsInt
        {
            get => cell.GetValue<int>(); set => cell.Value = value;
        }
        public DateTime ValueAsDateTime
        {
            get => cell.GetValue<DateTime>(); set => cell.Value = value;
        }
        public bool ValueAsBool
        {
            get => cell.GetValue<bool>(); set => cell.Value = value;
        }
        public string FormulaA1
        {
            get => cell.FormulaA1;
            set => cell.FormulaA1 = value;
        }
        public string FormulaR1C1
        {
            get => cell.FormulaR1C1;
            set => cell.FormulaR1C1 = value;
        }
        public bool HasArrayFormula => cell.HasArrayFormula;
        public bool HasComment => cell.HasComment;
        public bool HasDataValidation => cell.HasDataValidation;
        public bool HasFormula => cell.HasFormula;
        public bool HasHyperlink => cell.HasHyperlink;
        public bool HasRichText => cell.HasRichText;
        public bool HasSparkline => cell.HasSparkline;
        public bool NeedsRecalculation => cell.NeedsRecalculation;
        public bool ShareString
        {
            get => cell.ShareString;
            set => cell.ShareString = value;
        }
        /// <summary>
        /// Assigning replaces the whole style object, unlike the Set* helpers below, which change a
        /// single setting.
        /// </summary>
        public IXLStyle Style
        {
            get => cell.Style;
            set => cell.Style = value;
        }

        /// <summary>
        /// The byte is cast straight to XLAlignmentVerticalValues, so its meaning follows that
        /// enum's numeric order. Out-of-range numbers are not checked here.
        /// </summary>
        public CellProxy SetVerticalAlignment(byte value)
        {
            cell.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }
        public CellProxy SetHorizontalAlignment(byte value)
        {
            cell.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }
        public IXLWorksheet Worksheet => cell.Worksheet;
        public bool ShowPhonetic { get => cell.ShowPhonetic; set => cell.ShowPhonetic = value; }
        /// <summary>
        /// Returns the ClosedXML object rather than this, so configure it directly instead of
        /// chaining back to the proxy.
        /// </summary>
        public IXLConditionalFormat AddConditionalFormat()
        {
            return cell.AddConditionalFormat();
        }
        public CellProxy AddToNamed(string rangeName)
        {
            cell.AddToNamed(rangeName);
            return this;
        }
        /// <summary>
        /// The scope byte is cast straight to XLScope with no range check.
        /// </summary>
        public CellProxy AddToNamedScoped(string rangeName, byte scope)
        {
            cell.AddToNamed(rangeName, (XLScope)scope);
            return this;
        }
        public RangeProxy AsRange()
        {
            return cell.AsRange().RangeProxy(helper);
        }
        /// <summary>
        /// Navigation never moves this proxy. Each of these methods wraps the neighbouring cell in
        /// a new CellProxy that shares the helper.
        /// </summary>
        public CellProxy CellAbove()
        {
            var ocell = cell.CellAbove();
            return new CellProxy(helper, ocell);
        }
        /// <summary>
        /// The step is passed to ClosedXML unchanged; CellAboveN(1) reaches the same cell as
        /// CellAbove().
        /// </summary>
        public CellProxy CellAboveN(int step)
        {
            var ocell = cell.CellAbove(step);
            return new CellProxy(helper,ocell );
        }
        public CellProxy CellBelow()
        {
            var ocell = cell.CellBelow();
            return new CellProxy(helper,ocell);
        }
        public CellProxy CellBelowN(int step)
        {
            var ocell = cell.CellBelow(step);
            return new CellProxy(helper,ocell);
        }
        public CellProxy CellLeft()
        {
            var ocell = cell.CellLeft();
            return new CellProxy(helper,ocell);
        }
        public CellProxy CellLeftN(int step)
        {
            var ocell = cell.CellLeft(step);
            return new CellProxy(helper,ocell);
        }
        public CellProxy CellRight()
        {
            var ocell = cell.CellRight();
            return new CellProxy(helper,ocell);
        }
        public CellProxy CellRightN(int step)
        {
            var ocell = cell.CellRight(step);
            return new CellProxy(helper,ocell);
        }
        /// <summary>
        /// Zero and the omitted argument both end up as 253. The int is turned into XLClearOptions
        /// with Enum.ToObject, which does not reject values the enum does not define.
        /// </summary>
        public CellProxy Clear(int clearOptions = 253)
        {
            if (clearOptions == 0)
            {
                clearOptions = 253;
            }
            var clearO = (XLClearOptions)Enum.ToObject(typeof(XLClearOptions), clearOptions);
            cell.Clear(clearO);
            return this;
        }
        /// <summary>
        /// These CopyFrom overloads copy onto this cell, taking a cell object, an address string or
        /// a range as the source.
        /// </summary>
        public CellProxy CopyFrom(IXLCell otherCell)
        {
            cell.CopyFrom(otherCell);
            return this;
        }
        public CellProxy CopyFromA(string otherCell)
        {
            cell.CopyFrom(otherCell);
            return this;
        }
        public CellProxy CopyFromB(IXLRangeBase rangeBase)
        {
            cell.CopyFrom(rangeBase);
            return this;
        }

        /// <summary>
        /// CopyTo goes the other way from CopyFrom: this cell is the source and the argument is the
        /// target. The proxy still wraps the source afterwards.
        /// </summary>
        public CellProxy CopyTo(IXLCell target)
        {
            cell.CopyTo(target);
            return this;
        }
        public CellProxy CopyToA(string target)
        {
            cell.CopyTo(target);
            return this;
        }
        public IXLComment CreateComment()
        {
            return cell.CreateComment();

        }
        public IXLDataValidation CreateDataValidation()
        {
            return cell.CreateDataValidation();
        }
        public XLHyperlink CreateHyperlink()
        {
            return cell.CreateHyperlink();
        }
        public IXLRichText CreateRichText()
        {
            return cell.CreateRichText();
        }
        /// <summary>
        /// As in Clear, Enum.ToObject turns the byte into XLShiftDeletedCells without validation.
        /// The proxy keeps returning itself even though its cell has just been deleted.
        /// </summary>
        public CellProxy Delete(byte shiftDeleteCells)
        {
            var shiftd = (XLShiftDeletedCells)Enum.ToObject(typeof(XLShiftDeletedCells), shiftDeleteCells);
            cell.Delete(shiftd);
            return this;
        }
        /// <summary>
        /// These typed setters differ only in the value type they pass to SetValue, so the stored
        /// cell type follows the method chosen.
        /// </summary>
        public CellProxy SetNumber(decimal value)
        {
            cell.SetValue(value);
            return this;
        }
        public CellProxy SetInt(int value)
        {
            cell.SetValue(value);
            return this;
        }
        public CellProxy SetDateTime(DateTime value)
        {
            cell.SetValue(value);
            return this;
        }
        /// <summary>
        /// Stores only the date part, with the time of day set to midnight, while SetDateTime keeps
        /// the time.
        /// </summary>
        public CellProxy SetDate(DateTime value)
        {
            cell.SetValue(value.Date);
            return this;
        }
        public CellProxy SetBool(bool value)
        {
            cell.SetValue(value);
            return this;
        }
        public CellProxy SetString(string value)
        {
            cell.SetValue(value);
            return this;
        }

        public bool GetBoolean()
        {
            return cell.GetBoolean();
        }
        public string GetString()
        {
            return cell.GetString();
        }
        /// <summary>
        /// Returns the same as GetFormattedString below; both call the same ClosedXML method.
        /// </summary>
        public string GetFormatedString()
        {
            return cell.GetFormattedString();
        }
        public IXLComment GetComment()
        {
            return cell.GetComment();
        }
        public IXLDataValidation GetDataValidation()
        {
            return cell.GetDataValidation();
        }
        public DateTime GetDateTime()
        {
            return cell.GetDateTime();
        }
        /// <summary>
        /// Truncates the ClosedXML date-time to its date part, mirroring SetDate.
        /// </summary>
        public DateTime GetDate()
        {
            return cell.GetDateTime().Date;
        }
        public double GetDouble()
        {
            return cell.GetDouble();
        }
        public XLError GetError()
        {
            return cell.GetError();
        }
        public string GetFormattedString()
        {
            return cell.GetFormattedString();
        }
        public XLHyperlink GetHyperlink()
        {
            return cell.GetHyperlink();
        }
        public IXLRichText GetRichText()
        {
            return cell.GetRichText();
        }
        public string GetText()
        {
            return cell.GetText();
        }
        public TimeSpan GetTimeSpan()
        {
            return cell.GetTimeSpan();
        }
        /// <summary>
        /// The Insert* methods return ClosedXML's collection of inserted cells, not proxies, and
        /// they do not change which cell this proxy wraps.
        /// </summary>
        public IXLCells InsertCellsAbove(int numberOfRows)
        {
            return cell.InsertCellsAbove(numberOfRows);
        }
        public IXLCells InsertCellsAfter(int numberOfColumns)
        {
            return cell.InsertCellsAfter(numberOfColumns);
        }
        public IXLCells InsertCellsBefore(int numberOfColumns)
        {
            return cell.InsertCellsBefore(numberOfColumns);
        }
        public IXLCells InsertCellsBelow(int numberOfRows)
        {
            return cell.InsertCellsBelow(numberOfRows);
        }
        /// <summary>
        /// Writes the DataTable's rows starting at this cell, with no table object, and wraps the
        /// affected range with the shared helper.
        /// </summary>
        public RangeProxy InsertData(DataTable dataTable)
        {
            return cell.InsertData(dataTable).RangeProxy(helper);
        }
        /// <summary>
        /// Calls ClosedXML's InsertTable directly, while InsertTable and AddTable below go through
        /// the worksheet proxy's AddDataTableInt.
        /// </summary>
        public TableProxy InsertTableA(DataTable data, string tableName)
        {
            return cell.InsertTable(data, tableName).TableProxy(helper);
        }
        /// <summary>
        /// Builds a worksheet proxy from this cell's sheet and lets AddDataTableInt place the table
        /// anchored at this cell. The result is then wrapped as a TableProxy.
        /// </summary>
        public TableProxy InsertTable(DataTable data, string tablename)
        {
            var sheet=cell.Worksheet.WorkSheetProxy(helper);
            var tableproxy=sheet.AddDataTableInt(data,cell,tablename);
            return tableproxy.TableProxy(helper);
        }
        /// <summary>
        /// Has the same body as InsertTable.
        /// </summary>
        public TableProxy AddTable(DataTable data, string tablename)
        {
            var sheet=cell.Worksheet.WorkSheetProxy(helper);
            var tableproxy=sheet.AddDataTableInt(data,cell,tablename);
            return tableproxy.TableProxy(helper);
        }
        /// <summary>
        /// DataTableExt builds a DataTable from the file and optional schema, with the final
        /// argument false. The table name is then set again before the table is placed at this
        /// cell.
        /// </summary>
        public TableProxy AddTabDelimitedFile(string cFilePath, string tablename, string csvShema = "")
        {
            var table= DataTableExt.TabDelimitedToDataTable(cFilePath, csvShema, tablename, false);
            table.TableName = tablename;
            return InsertTable(table, tablename);
        }
        /// <summary>
        /// Identical to AddTabDelimitedFile except that it passes true as the final argument to
        /// TabDelimitedToDataTable.
        /// </summary>
        public TableProxy AddUtf8TabDelimitedFile(string cFilePath, string tablename, string csvShema = "")
        {
            var table = DataTableExt.TabDelimitedToDataTable(cFilePath, csvShema, tablename, true);
            table.TableName = tablename;
            return InsertTable(table, tablename);
        }
        public CellProxy InvalidateFormula()
        {
            cell.InvalidateFormula();
            return this;
        }
        public bool IsEmpty()
        {
            return cell.IsEmpty();
        }
        public bool IsMerged()
        {
            return cell.IsMerged();
        }
        public RangeProxy MergedRange()
        {
            return cell.MergedRange().RangeProxy(helper);
        }
        public CellProxy Select()
        {
            cell.Select();
            return this;
        }

        /// <summary>
        /// Stores the cell ClosedXML returns, so chained calls keep working on that object.
        /// </summary>
        public CellProxy SetActive(bool value = true)
        {
            ProxyObject = cell.SetActive(value);
            return this;
        }
        public IXLDataValidation SetDataValidation()
        {
            return cell.SetDataValidation();
        }
        public CellProxy SetFormulaA1(string formula)
        {
            ProxyObject=cell.SetFormulaA1(formula);
            return this;
        }
        public CellProxy SetFormulaR1C1(string formula)
        {
            ProxyObject=cell.SetFormulaR1C1(formula);
            return this;
        }
        /// <summary>
        /// The address is always given to the XLHyperlink constructor. With isInternal set, it is
        /// also copied into InternalAddress, so one string serves as both targets.
        /// </summary>
        public CellProxy SetHyperlink(string address, string tooltip = "", bool isInternal = false)
        {
            var link = new XLHyperlink(address, tooltip);
            if (isInternal)
            {
                link.InternalAddress = address;
            }
            cell.SetHyperlink(link);
            return this;
        }
        public CellProxy SetValue(XLCellValue value)
        {
            ProxyObject=cell.SetValue(value);
            return this;
        }
        public XLTableCellType TableCellType()
        {
            return cell.TableCellType();
        }
        /// <summary>
        /// Formats the cell through its ToString overload with the given format string.
        /// </summary>
        public string ToStringFormat(string format)
        {
            return cell.ToString(format);
        }
        public ColumnProxy WorksheetColumn()
        {
            return cell.WorksheetColumn().ColumnProxy(helper);
        }
        public RowProxy WorksheetRow()
        {
            return cell.WorksheetRow().RowProxy(helper);
        }
        public string NumberFormat
        {
            get { return cell.Style.NumberFormat.Format; }
            set { cell.Style.NumberFormat.Format = value; }
        }
        public int NumberFormatId
        {
            get { return cell.Style.NumberFormat.NumberFormatId; }
            set { cell.Style.NumberFormat.NumberFormatId = value; }
        }
        public string DateFormat
        {
            get { return cell.Style.DateFormat.Format; }
            set { cell.Style.DateFormat.Format = value; }
        }
        public bool FontBold
        {
            get { return cell.Style.Font.Bold; }
            set { cell.Style.Font.Bold = value; }
        }
        public bool FontItalic
        {
            get { return cell.Style.Font.Italic; }
            set { cell.Style.Font.Italic = value; }
        }
        public bool FontStrikethrough
        {
            get { return cell.Style.Font.Strikethrough; }
            set { cell.Style.Font.Strikethrough = value; }
        }
        /// <summary>
        /// The getter reads the enum's numeric value through a byte cast, and the setter casts the
        /// int back. A value that round-trips keeps the same enum member.
        /// </summary>
        public int FontUnderline
        {
            get { return (byte)cell.Style.Font.Underline; }
            set { cell.Style.Font.Underline = (XLFontUnderlineValues)value; }
        }
        public string FontName
        {
            get { return cell.Style.Font.FontName; }
            set { cell.Style.Font.FontName = value; }
        }
        /// <summary>
        /// Both FontSize and FontSizeInt write the same font size. FontSize keeps fractions.
        /// </summary>
        public double FontSize
        {
            get { return cell.Style.Font.FontSize; }
            set { cell.Style.Font.FontSize = value; }
        }
        public int FontSizeInt
        {
            // The cast truncates toward zero, so 11.5 reads as 11. Setting 11 stores exactly 11.0.
            get { return (int)cell.Style.Font.FontSize; }
            set { cell.Style.Font.FontSize = value; }
        }
        public string FontColor
        {
            // Resolves the font color against this cell's worksheet before ColorTranslator turns
            // it into an HTML color string. The setter parses an HTML color string.
            get { return System.Drawing.ColorTranslator.ToHtml(cell.Style.Font.FontColor.ToColor(cell.Worksheet)); }
            set { cell.Style.Font.FontColor = XLColor.FromHtml(value); }
        }
        public string BackgroundColor
        {
            // Unlike FontColor, this reads the fill's Color directly, with no worksheet passed in
            // before the HTML conversion.
            get { return System.Drawing.ColorTranslator.ToHtml(cell.Style.Fill.BackgroundColor.Color); }
            set { cell.Style.Fill.BackgroundColor = XLColor.FromHtml(value); }
        }
        /// <summary>
        /// Does the same as the FontColor setter, but returns this for chaining.
        /// </summary>
        public CellProxy SetFontColor(string cHexValue)
        {
            cell.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
            return this;
        }
        /// <summary>
        /// Does the same as the BackgroundColor setter, but returns this for chaining.
        /// </summary>
        public CellProxy SetBackGroundColor(string cHexValue)
        {
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
            return this;
        }
        public CellProxy SetFontName(string cValue)
        {
            cell.Style.Font.SetFontName(cValue);
            return this;
        }
        public CellProxy SetFontSize(double nValue)
        {
            cell.Style.Font.SetFontSize(nValue);
            return this;
        }
        public CellProxy SetFontBold(bool lStyle)
        {
            cell.Style.Font.SetBold(lStyle);
            return this;
        }
        public CellProxy SetFontItalic(bool lStyle)
        {
            cell.Style.Font.SetItalic(lStyle);
            return this;
        }
        public CellProxy SetFontStrikethrough(bool lStyle)
        {
            cell.Style.Font.SetStrikethrough(lStyle);
            return this;
        }
        /// <summary>
        /// The value is cast straight to XLFontUnderlineValues, so its meaning depends on that
        /// enum's numeric order; the default of 3 is Single.
        /// </summary>
        public CellProxy SetFontUnderline(int lStyle = 3)
        {
            cell.Style.Font.SetUnderline((XLFontUnderlineValues)lStyle);
            return this;
        }
        public CellProxy SetNumberFormat(string cStyle)
        {
            cell.Style.NumberFormat.SetFormat(cStyle);
            return this;
        }
        public CellProxy SetDateFormat(string cStyle)
        {
            cell.Style.DateFormat.SetFormat(cStyle);
            return this;
        }
        /// <summary>
        /// Hands back the wrapped ClosedXML cell, or null if none has been assigned yet.
        /// </summary>
        public IXLCell AsCell()
        {
            return cell;
        }
        /// <summary>
        /// Wraps the row with the RowProxy constructor, whereas WorksheetRow goes through the
        /// RowProxy extension on the ClosedXML row.
        /// </summary>
        public RowProxy RowProxy()
        {
            return new RowProxy(helper, cell.WorksheetRow());
        }
        /// <summary>
        /// Wraps the column with the ColumnProxy constructor, whereas WorksheetColumn goes through
        /// the ColumnProxy extension.
        /// </summary>
        public ColumnProxy ColumnProxy()
        {
            return new ColumnProxy(helper, cell.WorksheetColumn());
        }

        /// <summary>
        /// Does nothing when no cell is wrapped, and still returns this so a chain does not break.
        /// The rotation is passed straight to ClosedXML.
        /// </summary>
        public CellProxy SetAlignmentTextRotation(int rotation)
        {
            if (cell!=null)
            {
                cell.Style.Alignment.TextRotation = rotation;
            }
            return this;
        }
    }
}
