/*
 * Wraps one ClosedXML worksheet and passes a shared csExportHelper into every CellProxy,
 * RangeProxy, RowProxy, ColumnProxy and TableProxy it builds, so derived proxies use the same
 * helper. Most members forward to the IXLWorksheet, and mutators return this so calls can be
 * chained. Larger routines turn sheet data into other forms: DBF, XML, CSV and tab-delimited
 * exports through ItemStyleService and VfpDataHelper, a Visual FoxPro CREATE CURSOR text, and a
 * table built from a DataTable. Theme and auto-filter calls go through GetFirstTable, which may
 * create a table. The sheet must be set, through the two-argument constructor, GetInstance or
 * ProxyObject, before any forwarding member is used.
 */
using ClosedXML.Excel;
using ClosedXML.Graphics;
using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.Spreadsheet;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using static System.Net.Mime.MediaTypeNames;
using ClosedXML.Excel.Drawings;
using VfpSharp.VfpData;
using DocumentFormat.OpenXml;

namespace CsExportXlsx
{
    public class WorkSheetProxy
    {
        /// <summary>
        /// The wrapped sheet. The one-argument constructor leaves it null, and almost every member
        /// dereferences it directly, so set ProxyObject before use.
        /// </summary>
        private IXLWorksheet wSheet;
        /// <summary>
        /// Handed to every proxy this class creates. It also supplies table themes,
        /// DataTable-to-JSON conversion and new worksheets.
        /// </summary>
        private csExportHelper helper;
        public csExportHelper GetHelper() { return helper; }
        /// <summary>
        /// Builds a proxy with no sheet attached; assign ProxyObject before calling any member that
        /// touches the worksheet.
        /// </summary>
        public WorkSheetProxy(csExportHelper _helper)
        {
            helper = _helper;
        }
        public WorkSheetProxy(csExportHelper _helper,IXLWorksheet _wSheet)
        {
            wSheet = _wSheet;
            helper = _helper;
        }
        /// <summary>
        /// nWorkSheet is passed to XLWorkbook.Worksheet(int), which selects by position in the
        /// workbook.
        /// </summary>
        public static WorkSheetProxy GetInstance(csExportHelper _helper, XLWorkbook workbook, int nWorkSheet)
        {
            return new WorkSheetProxy(_helper,workbook.Worksheet(nWorkSheet));
        }

        public IXLSheetView SheetView { get { return wSheet.SheetView; } }
        public IXLPageSetup PageSetup { get { return wSheet.PageSetup; } }
        public IXLTables Tables { get { return wSheet.Tables; } }

        public IXLWorksheet ProxyObject { get { return this.wSheet; } set { this.wSheet = value; } }

        /// <summary>
        /// Reads and writes the same field as the other properties, through AsWorkSheet.
        /// </summary>
        public string Name { get { return AsWorkSheet().Name; } set { AsWorkSheet().Name = value; } }

        public bool TabSelected { get { return wSheet.TabSelected; } set { wSheet.TabSelected = value; } }
        public bool TabActive { get { return wSheet.TabActive; } set { wSheet.TabActive = value; } }

        /// <summary>
        /// The style properties below act on the sheet-wide style, not on one cell or range.
        /// </summary>
        public IXLStyle Style { get { return wSheet.Style; } set { wSheet.Style = value; } }
        public string NumberFormat { get { return wSheet.Style.NumberFormat.Format; } set { wSheet.Style.NumberFormat.Format = value; } }
        public int NumberFormatId { get { return wSheet.Style.NumberFormat.NumberFormatId; } set { wSheet.Style.NumberFormat.NumberFormatId = value; } }
        public string DateFormat { get { return wSheet.Style.DateFormat.Format; } set { wSheet.Style.DateFormat.Format = value; } }
        public bool FontBold { get { return wSheet.Style.Font.Bold; } set { wSheet.Style.Font.Bold = value; } }
        public bool FontItalic { get { return wSheet.Style.Font.Italic; } set { wSheet.Style.Font.Italic = value; } }
        public bool FontStrikethrough { get { return wSheet.Style.Font.Strikethrough; } set { wSheet.Style.Font.Strikethrough = value; } }
        /// <summary>
        /// Exposes the underline enum as its underlying numeric value and casts back on set, so
        /// callers must pass the enum's own numbers.
        /// </summary>
        public int FontUnderline { get { return (byte)wSheet.Style.Font.Underline; } set { wSheet.Style.Font.Underline = (XLFontUnderlineValues)value; } }
        public string FontName { get { return wSheet.Style.Font.FontName; } set { wSheet.Style.Font.FontName = value; } }
        public double FontSize { get { return wSheet.Style.Font.FontSize; } set { wSheet.Style.Font.FontSize = value; } }
        /// <summary>
        /// The getter truncates toward zero, so a size of 10.5 reads as 10. The setter only gives
        /// whole sizes.
        /// </summary>
        public int FontSizeInt { get { return (int)wSheet.Style.Font.FontSize; } set { wSheet.Style.Font.FontSize = (double)value; } }
        /// <summary>
        /// The getter resolves the font colour against this sheet and formats it with
        /// ColorTranslator.ToHtml. The setter parses any HTML colour string through
        /// XLColor.FromHtml.
        /// </summary>
        public string FontColor { get { return System.Drawing.ColorTranslator.ToHtml(wSheet.Style.Font.FontColor.ToColor(wSheet)); } set { wSheet.Style.Font.FontColor = XLColor.FromHtml(value); } }
        /// <summary>
        /// The byte is cast straight to the XLClearOptions flags enum, so callers combine flag
        /// values bitwise.
        /// </summary>
        public WorkSheetProxy Clear(byte clearOptions)
        {
            wSheet.Clear((XLClearOptions)clearOptions);
            return this;
        }

        /// <summary>
        /// Rewrites the used header cells of row 1 through DataTableExt.GetValidFieldName. Only
        /// text cells are touched, so numeric or date headers stay as they are.
        /// </summary>
        public void ReviseHeader()
        {
            var cells = wSheet.FirstRow().CellsUsed();
            foreach (var oCell in cells)
            {
                if (oCell.DataType == XLDataType.Text)
                {
                    // prima di restituire una colonna mi assicuro di cambiare i caratteri non validi
                    var str = oCell.GetString();
                    str = DataTableExt.GetValidFieldName("", str);
                    // aggiorna l'intestazione
                    oCell.SetValue(str);
                }

            }
        }
        /// <summary>
        /// Counts the tables defined on this sheet.
        /// </summary>
        public int TablesCount()
        {
            return wSheet.Tables.Count();
        }
        /// <summary>
        /// Returns the number of the last used column, not how many columns are used. Data in
        /// columns C to E gives 5, and an empty sheet gives 0.
        /// </summary>
        public int ColumnCount()
        {
            var column = wSheet.LastColumnUsed();
            return column == null ? 0 : column.ColumnNumber();
        }
        public IXLRange Merge()
        {
            return wSheet.Merge();
        }
        /// <summary>
        /// Same rule as ColumnCount, for rows: data only in rows 4 to 6 gives 6, and an empty sheet
        /// gives 0.
        /// </summary>
        public int RowCount()
        {
            var row = wSheet.LastRowUsed();
            return row == null ? 0 : row.RowNumber();
        }
        /// <summary>
        /// Wraps a column the caller already holds, sharing this proxy's helper.
        /// </summary>
        public ColumnProxy NewColumnProxyFromIstance(IXLColumn instance)
        {
            return new ColumnProxy(this.helper, instance);
        }
        public IXLColumns Columns()
        {
            return wSheet.Columns();
        }
        public IXLColumns ColumnsA(string columns)
        {
            return wSheet.Columns(columns);
        }

        public IXLColumns ColumnsUsed()
        {
            return wSheet.ColumnsUsed();
        }

        public IXLRows RowsUsed()
        {
            return wSheet.RowsUsed();
        }
        public IXLRows Rows()
        {
            return wSheet.Rows();
        }

        public IXLCells CellsUsed()
        {
            return wSheet.CellsUsed();
        }

        public IXLTables GetTables()
        {
            return wSheet.Tables;
        }

        public IXLCells Cells()
        {
            return wSheet.Cells();
        }

        /// <summary>
        /// Builds the ColumnProxy with its constructor. Column and GetColumn below reach one
        /// through the ColumnProxy extension on IXLColumn.
        /// </summary>
        public ColumnProxy NewColumnProxy(int columnNumber)
        {
            IXLColumn column = wSheet.Column(columnNumber);
            return new ColumnProxy(this.helper,column);
        }

        public ColumnProxy Column(int columnNumber)
        {
            return wSheet.Column(columnNumber).ColumnProxy(helper);
        }

        public ColumnProxy GetColumn(int columnNumber)
        {
            return wSheet.Column(columnNumber).ColumnProxy(helper);
        }
        /// <summary>
        /// Hands each used column, in turn, to ColumnProxy.CirToLat. Unused columns are skipped.
        /// </summary>
        public WorkSheetProxy CirToLat()
        {
            IXLColumns columns = wSheet.ColumnsUsed();
            foreach (var column  in columns)
            {
                ColumnProxy colNew = new ColumnProxy(this.helper,column);
                colNew.CirToLat();
            }
            return this;
         }
        public ColumnProxy ColumnA(string cColumn)
        {
            return wSheet.Column(cColumn).ColumnProxy(helper);
        }

        public RowProxy GetRow(int row)
        {
            return wSheet.Row(row).RowProxy(helper);
        }
        public RowProxy Row(int row)
        {
            return wSheet.Row(row).RowProxy(helper);
        }
        /// <summary>
        /// column is a column letter such as "C"; CellA takes a full address such as "C7".
        /// </summary>
        public CellProxy Cell(int row, string column)
        {
            var ocell = wSheet.Cell(row, column);
            return new CellProxy(this.helper,ocell);
        }
        public CellProxy CellA(string adresa)
        {
            var ocell = wSheet.Cell(adresa);
            return new CellProxy(this.helper, ocell);
        }
        public CellProxy CellB(int row, int column)
        {
            var ocell = wSheet.Cell(row, column);
            return new CellProxy(this.helper,ocell);
        }
        public CellProxy CellC(IXLAddress cellAddressInRange)
        {
            var ocell = wSheet.Cell(cellAddressInRange);
            return new CellProxy(this.helper,ocell);
        }

        public CellProxy CellD(IXLCell _cell)
        {
            return new CellProxy(this.helper,_cell);
        }
        /// <summary>
        /// Sets an A1-style formula on the cell found by row number and column letter. The
        /// A-suffixed variant takes the cell itself.
        /// </summary>
        public WorkSheetProxy CellFormulaA1(int row, string column, string formula)
        {
            wSheet.Cell(row, column).FormulaA1 = formula;
            return this;
        }
        public WorkSheetProxy CellFormulaA1A(IXLCell cell, string formula)
        {
            cell.FormulaA1 = formula;
            return this;
        }
        public string GetCellFormulaA1(int row, string column)
        {
            return wSheet.Cell(row, column).FormulaA1;
        }
        public string GetCellFormulaA1A(IXLCell cell)
        {
            return cell.FormulaA1;
        }
        /// <summary>
        /// R1C1 formulas are relative to the target cell, so the same text gives different
        /// references in different cells.
        /// </summary>
        public WorkSheetProxy CellFormulaR1C1(int row, string column, string formula)
        {
            wSheet.Cell(row, column).FormulaR1C1 = formula;
            return this;
        }
        public WorkSheetProxy CellFormulaR1C1A(IXLCell cell, string formula)
        {
            cell.FormulaR1C1 = formula;
            return this;
        }
        public string GetCellFormulaR1C1(int row, string column)
        {
            return wSheet.Cell(row, column).FormulaR1C1;
        }
        public string GetCellFormulaR1C1A(IXLCell cell)
        {
            return cell.FormulaR1C1;
        }
        /// <summary>
        /// The Set* methods addressed by row and column write a typed value and return a new
        /// CellProxy over that cell. The A-suffixed variants take the cell and return this sheet
        /// proxy for chaining.
        /// </summary>
        public CellProxy SetString(int row, string column, string value)
        {
            var oCell = wSheet.Cell(row, column);
            oCell = oCell.SetValue(value) as IXLCell;
            return new CellProxy(helper,oCell);
        }
        public CellProxy SetNumber(int row, string column, decimal value)
        {
            var oCell = wSheet.Cell(row, column);
            oCell.SetValue(value);
            return new CellProxy(helper,oCell);
        }
        public CellProxy SetInt(int row, string column, int value)
        {
            var oCell = wSheet.Cell(row, column);
            oCell.SetValue(value);
            return new CellProxy(helper,oCell);
        }
        public CellProxy SetDateTime(int row, string column, DateTime value)
        {
            var oCell = wSheet.Cell(row, column);
            oCell.SetValue(value);
            return new CellProxy(helper,oCell);
        }
        public CellProxy SetBool(int row, string column, bool value)
        {
            var oCell = wSheet.Cell(row, column);
            oCell.SetValue(value);
            return new CellProxy(helper,oCell);
        }
        /// <summary>
        /// Reassigning the parameter does not change the caller's variable; only the cell's value
        /// is affected.
        /// </summary>
        public WorkSheetProxy SetStringA(IXLCell oCell, string value)
        {
            oCell = oCell.SetValue(value) as IXLCell;
            return this;
        }
        public WorkSheetProxy SetNumberA(IXLCell oCell, decimal value)
        {
            oCell.SetValue(value);
            return this;
        }
        public WorkSheetProxy SetIntA(IXLCell oCell, int value)
        {
            oCell.SetValue(value);
            return this;
        }
        public WorkSheetProxy SetDateTimeA(IXLCell oCell, DateTime value)
        {
            oCell.SetValue(value);
            return this;
        }
        public WorkSheetProxy SetBoolA(IXLCell oCell, bool value)
        {
            oCell = oCell.SetValue(value) as IXLCell;
            return this;
        }
        /// <summary>
        /// The GetCell* readers convert the stored value to the requested type through
        /// GetValue&lt;T&gt;.
        /// </summary>
        public string GetCellString(int row, string column)
        {
            return wSheet.Cell(row, column).GetValue<string>();
        }
        public string GetCellStringA(IXLCell oCell)
        {
            return oCell.GetValue<string>();
        }
        public decimal GetCellNumber(int row, string column)
        {
            return wSheet.Cell(row, column).GetValue<decimal>();
        }
        public decimal GetCellNumberA(IXLCell oCell)
        {
            return oCell.GetValue<decimal>();
        }
        public DateTime GetCellDateTime(int row, string column)
        {
            return wSheet.Cell(row, column).GetValue<DateTime>();
        }
        public DateTime GetCellDateTimeA(IXLCell oCell)
        {
            return oCell.GetValue<DateTime>();
        }
        public bool GetCellBool(int row, string column)
        {
            return wSheet.Cell(row, column).GetValue<bool>();
        }
        public bool GetCellBoolA(IXLCell oCell)
        {
            return oCell.GetValue<bool>();
        }

        /// <summary>
        /// Like the FontColor setter, this colours the whole sheet's default font from an HTML
        /// colour string.
        /// </summary>
        public void SetFontColor(string cHexValue)
        {
            wSheet.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
        }
        /// <summary>
        /// The getter converts the sheet fill colour to an HTML string; the setter parses one.
        /// </summary>
        public string BackgroundColor { get { return System.Drawing.ColorTranslator.ToHtml(wSheet.Style.Fill.BackgroundColor.Color); } set { wSheet.Style.Fill.BackgroundColor = XLColor.FromHtml(value); } }
        public WorkSheetProxy SetBackGroundColor(string cHexValue)
        {
            wSheet.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        /// <summary>
        /// Converts the sheet to a DataTable named "tabela", then to JSON through the helper, and
        /// writes that JSON to a DBF file through VfpDataHelper. SaveAsDbf below follows the same
        /// path.
        /// </summary>
        public WorkSheetProxy SaveAsdBF(string fileName)
        {
            DataTable dta = ItemStyleService.ToDataTable(this.AsWorkSheet(), "tabela",true);
            var json = helper.DataTableToJson(dta,false);

            VfpDataHelper.JsonToDbf(json, fileName, "");
            return this;
        }
        public WorkSheetProxy SaveAsDbf(string fileName)
        {
            DataTable dta = ItemStyleService.ToDataTable(this.AsWorkSheet(), "tabela",true);
            var json = helper.DataTableToJson(dta,false);

            VfpDataHelper.JsonToDbf(json, fileName, "");
            return this;
        }
        /// <summary>
        /// Delegates to ItemStyleService. useSimpleFieldName is passed on to decide how column
        /// names are formed.
        /// </summary>
        public WorkSheetProxy SaveAsXml(string fileName, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsXml(this.AsWorkSheet(), fileName,useSimpleFieldName);
            return this;
        }
        /// <summary>
        /// VFPDate and useSimpleFieldName are passed unchanged to ItemStyleService, which decides
        /// how dates and header names are written.
        /// </summary>
        public WorkSheetProxy SaveAsCsv(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsCsv(this.AsWorkSheet(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }

        public IXLWorksheet  AsWorkSheet() { return this.wSheet; }
        public WorkSheetProxy SaveAsTabDelimited(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsTabDelimited(this.AsWorkSheet(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }

        /// <summary>
        /// GetSheetFromRange: copies each range in a comma-separated address list into row 1 of a
        /// new sheet, starting in column 1; each range starts in the column after the one before.
        /// </summary>
        public WorkSheetProxy GetSheetFromRange(string range, string sheetName = "", bool addToWorkBook = false)
        {
            // range may hold several comma-separated addresses, each becoming one IXLRange.
            IXLRanges oRanges = wSheet.Ranges(range);
            if (string.IsNullOrWhiteSpace(sheetName)) sheetName = "Sheet1";
            WorkSheetProxy oSheetTarget;
            // When true, the new sheet goes into the workbook behind this proxy's helper.
            // Otherwise a fresh csExportHelper is created, so the new sheet is not added through
            // the shared helper.
            if (addToWorkBook)
            {
                oSheetTarget = helper.AddWorksheetName(sheetName);
            }
            else
            {
                csExportHelper oHelper = new csExportHelper();
                oSheetTarget = oHelper.AddWorksheetName(sheetName);
            }


            // Each block lands in row 1 whatever its source row. For "A1:B5,D3:D9" the first block
            // goes to A1 (2 columns wide) and the second to C1.
            int column = 1;
            foreach (IXLRange oRg in oRanges)
            {
                oRg.CopyTo(oSheetTarget.AsWorkSheet().Cell(1, column));
                column += oRg.ColumnCount();
            }
            return oSheetTarget;
        }
        /// <summary>
        /// Saves a copy rather than the workbook that holds this sheet. The whole sheet range is
        /// copied into a new one-sheet workbook, which the using declaration disposes after saving.
        /// </summary>
        public WorkSheetProxy SaveAs(string file, string themeName = "")
        {
            // Creating ClosedXML workbook and worksheet to store the data
            using var wb = new XLWorkbook();
            var ws = wb.Worksheets.Add();
            wSheet.AsRange().CopyTo(ws);
            
            // A theme needs a table. If the copy has none, one is created over the used area,
            // first used cell to last used cell. An empty sheet is saved without a table.
            if (!string.IsNullOrEmpty(themeName) && ws.FirstCellUsed() != null)
            {
                IXLTable table;
                // The table is built from the first to the last used cell, so for data in B2:D9
                // the table covers B2:D9.
                if (ws.Tables.Count() < 1)
                {
                    IXLCell firstCell = ws.FirstCellUsed();
                    IXLCell lastCell = ws.LastCellUsed();
                    IXLRange range = ws.Range(firstCell.Address, lastCell.Address);
                    table=range.CreateTable();
                }
                else
                {
                    // If the copy already holds tables, only the first gets the theme.
                    table = ws.Table(0);
                }

                table.Theme = helper.GetThemeFromName(themeName);
            }
         

            // Widths are fitted on the copy just before saving, so the saved file has adjusted
            // columns while this sheet keeps its own.
            ws.Columns().AdjustToContents();
            wb.SaveAs(file);

            // Returns the original sheet's proxy, not the saved copy.
            return this;
        }
        /// <summary>
        /// Deletes the whole worksheet from its workbook.
        /// </summary>
        public WorkSheetProxy Delete(int ShiftCells)
        {
            wSheet.Delete();
            return this;
        }
        public RangeProxy AsRange()
        {
            return wSheet.AsRange().RangeProxy(helper);
        }
        /// <summary>
        /// If no sheet is attached, the null-conditional chain gives null instead of throwing.
        /// </summary>
        public RangeProxy RangeUsed() { 
            return wSheet?.RangeUsed().RangeProxy(helper) ?? null; 
        }
        public RangeProxy Range(string rangeAddress)
        {
            return wSheet.Range(rangeAddress).RangeProxy(helper);
        }
        public RangeProxy RangeA(IXLCell firstCell, IXLCell lastCell)
        {
            return wSheet.Range(firstCell,lastCell).RangeProxy(helper);
        }
        public RangeProxy RangeB(string firstCellAddress, string lastCellAddress)
        {
            return wSheet.Range(firstCellAddress, lastCellAddress).RangeProxy(helper);
        }
        public RangeProxy RangeC(IXLAddress firstCellAddress, IXLAddress lastCellAddress)
        {
            return wSheet.Range(firstCellAddress, lastCellAddress).RangeProxy(helper);
        }
        /// <summary>
        /// Same as Range; kept as a separate entry point.
        /// </summary>
        public RangeProxy NewRangeProxy(string rangeAddress)
        {
            return this.Range(rangeAddress);
        }
        public RangeProxy NewRangeProxyFromInstance(IXLRange instance) 
        {
            return new RangeProxy(this.helper,instance);
        }

        /// <summary>
        /// FirstCell is always A1-style top-left. FirstCellUsed below depends on content.
        /// </summary>
        public CellProxy FirstCell()
        {
            IXLCell cell = this.wSheet.FirstCell();
            return new CellProxy(this.helper,cell);
        }
        public CellProxy FirstCellUsed()
        {
            // On an empty sheet ClosedXML returns null here, and the CellProxy is built around
            // that null. GetFirstTable tests for this case.
            IXLCell cell = this.wSheet.FirstCellUsed();
            return new CellProxy(this.helper,cell);
        }
        public ColumnProxy FirstColumn()
        {
            return wSheet.FirstColumn().ColumnProxy(helper);
        }
        public ColumnProxy FirstColumnUsed()
        {
            return wSheet.FirstColumnUsed().ColumnProxy(helper);
        }
        public RowProxy FirstRow()
        {
            return wSheet.FirstRow().RowProxy(helper);
        }
        public RowProxy FirstRowUsed()
        {
            return wSheet.FirstRowUsed().RowProxy(helper);
        }
        public CellProxy LastCell()
        {
            IXLCell cell = this.wSheet.LastCell();
            return new CellProxy(this.helper, cell);
        }
        public CellProxy LastCellUsed()
        {
            IXLCell cell = this.wSheet.LastCellUsed();
            return new CellProxy(this.helper, cell);
        }

        public ColumnProxy LastColumn()
        {
            return wSheet.LastColumn().ColumnProxy(helper);
        }
        public ColumnProxy LastColumnUsed()
        {
            return wSheet.LastColumnUsed().ColumnProxy(helper);
        }
        public RowProxy LastRow()
        {
            return wSheet.LastRow().RowProxy(helper);
        }
        public RowProxy LastRowUsed()
        {
            return wSheet.LastRowUsed().RowProxy(helper);
        }

        /// <summary>
        /// Fits every column of the sheet. AutoFitColumns only fits the used ones.
        /// </summary>
        public WorkSheetProxy AdjustToContents()
        {
            wSheet.Columns().AdjustToContents();
            return this;
        }
        /// <summary>
        /// index is passed straight to IXLWorksheet.Table(int); TableByName selects by name
        /// instead.
        /// </summary>
        public TableProxy Table(int index)
        {
            return new TableProxy(this.helper, this.wSheet.Table(index)); 
        }
        /// <summary>
        /// GetFirstTable: returns table 0. If the sheet has no tables yet, it creates one over the
        /// used area, which changes the sheet; an empty sheet has none, and the result is null.
        /// SetTheme, GetThemeName and ShowAutoFilter rely on this, so even reading the theme name
        /// can add a table.
        /// </summary>
        public TableProxy GetFirstTable()
        {
            TableProxy oTable;
            // Creating a table here changes the sheet, so callers that only read still add a table
            // the first time.
            if (this.wSheet.Tables.Count() < 1)
            {
                IXLCell firstCell = this.wSheet.FirstCellUsed();
                // Without this, an empty sheet would have no used range to build a table from.
                if (firstCell == null) return null;
                IXLCell lastCell = this.wSheet.LastCellUsed();
                IXLRange range = this.wSheet.Range(firstCell.Address, lastCell.Address);
                oTable = new TableProxy(this.helper,range.CreateTable());
            }
            else
            {
                oTable = new TableProxy(this.helper, this.wSheet.Table(0));
            }
            return oTable;

        }
        public WorkSheetProxy  SetTheme(string cTableTheme)
        {
            
            // With null-conditional assignment the right side is evaluated only when a table
            // exists, so on an empty sheet the theme name is never looked up.
            this.GetFirstTable()?.Theme = helper.GetThemeFromName(cTableTheme);
            return this;
        }
        public string  GetThemeName()
        {
            // Returns "None" both when the sheet is empty and when the table's theme is null.
            return this.GetFirstTable()?.Theme?.Name ?? "None";
        }

        public WorkSheetProxy ShowAutoFilter(bool lValue)
        {
            this.GetFirstTable()?.ShowAutoFilter = lValue;
            return this;
        }

        /// <summary>
        /// Matches each used cell's text after trimming, comparing ordinally and ignoring case, so
        /// a cell holding "  Total " matches "total". The search value is not trimmed. The first
        /// match in CellsUsed order wins; no match gives null.
        /// </summary>
        public CellProxy FindCellByStringValue(string value)
        {
            IXLCell cell = this.wSheet.CellsUsed().Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (cell != null)
            {
                return new CellProxy(this.helper,cell);
            }
            return null;
        }
        /// <summary>
        /// The result is lazy: each enumeration scans the sheet again and reflects its current
        /// contents.
        /// </summary>
        public IEnumerable<IXLCell> FindAllCellByStringValue(string value)
        {
            return this.wSheet.CellsUsed().Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Copies the whole sheet range to the target and wraps the range returned by CopyTo.
        /// </summary>
        public RangeProxy CopyTo(IXLRangeBase target)
        {
            return wSheet.AsRange().CopyTo(target).RangeProxy(helper);
        }

        public RangeProxy CopyToCell(IXLCell target)
        {
            return wSheet.AsRange().CopyTo(target).RangeProxy(helper);
        }

        public TableProxy TableByName(string tablename)
        {
            return new TableProxy(this.helper,this.wSheet.Table(tablename));
        }
        /// <summary>
        /// An error result is returned as its enum name via ToString, not as an exception. Other
        /// results go through GetText.
        /// </summary>
        public string EvaluateAsString(string expression)
        {
            var result = this.wSheet.Evaluate(expression);
            if (result.IsError)
            {
                return result.GetError().ToString();
            }
            return result.GetText();
        }
        /// <summary>
        /// Reads the evaluated result as a number through GetNumber.
        /// </summary>
        public double EvaluateAsNumber(string expression)
        {
            var result = this.wSheet.Evaluate(expression);
            return result.GetNumber();

        }
        /// <summary>
        /// The number is read as an OLE Automation date serial: the whole part counts days and the
        /// fraction is the time of day, so a result of 0.5 gives noon.
        /// </summary>
        public DateTime EvaluateDateTime(string expression)
        {

            var result = this.wSheet.Evaluate(expression);
            var d = result.GetNumber();
            return DateTime.FromOADate(d);
        }
        /// <summary>
        /// Reads the evaluated result as a boolean through GetBoolean; EvaluateTimeSpan below reads
        /// it through GetTimeSpan.
        /// </summary>
        public bool EvaluateBoolean(string expression)
        {
            return this.wSheet.Evaluate(expression).GetBoolean();
        }

        public TimeSpan EvaluateTimeSpan(string expression)
        {
            return this.wSheet.Evaluate(expression).GetTimeSpan();
        }
        /// <summary>
        /// pictureName is handed to AddPicture, which loads the image from that path.
        /// </summary>
        public IXLPicture AddPicture(string pictureName)
        {
            return this.wSheet.AddPicture(pictureName);
        }
        /// <summary>
        /// Adds the picture, then anchors it at the cell given by row number and column letter.
        /// </summary>
        public IXLPicture AddPictureToCell(string pictureName,int row, string column)
        {
            var picture = this.wSheet.AddPicture(pictureName);
            picture.MoveTo(wSheet.Cell(row,column));
            return picture;
        }
        public IXLPicture PictureMoveToCell(IXLPicture picture, int row, string column)
        {
            return picture.MoveTo(wSheet.Cell(row, column));
        }
        /// <summary>
        /// Delegates to IXLPicture.Scale with the given factor.
        /// </summary>
        public IXLPicture PictureScale(IXLPicture picture,double factor)
        {
            return picture.Scale(factor);
        }
        public IXLRanges Ranges(string v)
        {
            return this.wSheet.Ranges(v);
        }

        /// <summary>
        /// Calls ClosedXML's Sort on the worksheet with its default settings.
        /// </summary>
        public WorkSheetProxy Sort()
        {
            this.wSheet.Sort();
            return this;
        }
        public IXLRows RowsXY(int firstRow, int lastRow)
        {
            return this.wSheet.Rows(firstRow, lastRow);
        }
        public IXLRows RowsFromString(string rows)
        {
            return this.wSheet.Rows(rows);
        }

        /// <summary>
        /// Builds the text of a Visual FoxPro CREATE CURSOR command from the sheet. Each line ends
        /// with " ;" so FoxPro reads the whole text as one command.
        /// </summary>
        public string  GetVFPSql(string cursorname = "", bool useSimpleFieldName = false)
        {
            if (string.IsNullOrEmpty(cursorname))
            {
                cursorname = "cTable";
            }
            string cCreateSql = "create cursor " + cursorname + "( ; " + Environment.NewLine + "   ";
            DataTable dta = ItemStyleService.ToDataTable(this.AsWorkSheet(), "tabela",useSimpleFieldName);

            // Column nc of the DataTable is paired with sheet column nc + 1, so widths assume the
            // data starts in column A.
            for (int nc = 0; nc < dta.Columns.Count; nc++)
            {
                string cColName = dta.Columns[nc].ColumnName;
                string fieldtype = "C";
                cColName = DataTableExt.GetValidFieldName("", cColName);
                cCreateSql = cCreateSql + cColName;
                // The width is the sheet column width truncated to an integer. Over 254 the field
                // becomes M(10). Below 252 two is added. So width 8.43 gives C(10), 300 gives
                // M(12), 252 stays C(252), and 253 stays C(253).
                int nwidth = (int)this.AsWorkSheet().Column(nc + 1).Width;
                if (nwidth > 254)
                {
                    fieldtype = "M"; nwidth = 10;
                }
                //ADATTO LA LUNGHEZZA SECONDO EVENTUALE FORMATTAZIONE DEL CAMPO
                if (nwidth < 252) nwidth += 2;
                // Only the last field is followed by the closing parenthesis; the others get a
                // comma and continuation.
                if (nc == dta.Columns.Count - 1)
                    cCreateSql = cCreateSql + " " + fieldtype + "(" + nwidth.ToString() + ") ;" + Environment.NewLine + ")";
                else
                    cCreateSql = cCreateSql + " " + fieldtype + "(" + nwidth.ToString() + "), ;" + Environment.NewLine + "   ";
            }
            return cCreateSql;
        }

        /// <summary>
        /// Adds a pivot table named name at targetCell, fed from an existing table. The A-suffixed
        /// variant unwraps the proxies first.
        /// </summary>
        public IXLPivotTable CreatePivotFromTable(string name,IXLCell targetCell,IXLTable table)
        {
           return this.wSheet.PivotTables.Add(name,targetCell,table);
        }
        public IXLPivotTable CreatePivotFromTableA(string name, CellProxy targetCell, TableProxy table)
        {
            return this.wSheet.PivotTables.Add(name, targetCell.AsCell(), table.AsTable());
        }

        /// <summary>
        /// Same as CreatePivotFromTable, but the source is a plain range.
        /// </summary>
        public IXLPivotTable CreatePivotFromRange(
           string name,
           IXLCell targetCell,
           IXLRange range)
        {
            return this.wSheet.PivotTables.Add(name, targetCell, range);
        }
        public IXLPivotTable CreatePivotFromRangeA(
        string name,
        CellProxy targetCell,
        RangeProxy range)
        {
            return this.wSheet.PivotTables.Add(name, targetCell.AsCell(), range.AsRange());
        }

        /// <summary>
        /// Writes a header row of column names and then one row per DataRow, starting at _startCell
        /// or A1. It turns the written block into a table. With three columns and two rows starting
        /// at B2, headers fill B2:D2, data fills rows 3 and 4, and the table covers B2:D4. A
        /// DataTable with no rows gives a header-only table.
        /// </summary>
        public IXLTable AddDataTableInt(DataTable dt, IXLCell _startCell=null,string tablename="")
        {
            var ws = this.AsWorkSheet();
            var tableStartCell = ws.Cell(1, 1);
            var startCell     = ws.Cell(1, 1);
            //create a reference to the start of the range

            //move to the start of the headers 
            var lastCell = ws.Cell(1, 1);
            // 'cell' ends up as the bottom-right corner of the table range: the last header cell,
            // then reset after every data row.
            var cell     = ws.Cell(1, 1).CellRight();
        
            // A given start cell replaces every cursor, so headers, data and table corner all
            // start from it.
            if (_startCell!=null)
            {
                tableStartCell = _startCell;
                startCell = _startCell;
                lastCell = _startCell;
                cell = _startCell.CellRight();
            }
            //set the column name for each column
            for (int col = 0; col < dt.Columns.Count; col++)
            {
                startCell.Value = dt.Columns[col].ColumnName;
                // After the loop, cell is the last header cell. That is the table corner if no
                // data rows follow.
                cell = startCell;
                startCell = startCell.CellRight();
            }
            // Both cursors drop to the first data row, back in the start column.
            startCell = lastCell.CellBelow(1);
            lastCell = lastCell.CellBelow(1);

            //iterate through each row of the data table
            foreach (DataRow rw in dt.AsEnumerable())
            {
                int col = 0;
                while (col < dt.Columns.Count)
                {

                    // A DBNull leaves the target cell untouched, so any value already in it stays.
                    if (rw[col].GetType() == typeof(DBNull))
                    {
                    }
                    else
                    {
                        // Only the types below are written. A column of any other type, such as
                        // float or byte, leaves its cells untouched.
                        if (dt.Columns[col].DataType == typeof(string))
                        {
                            startCell.Value = (string)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(DateOnly))
                        {
                            if (!(rw[col].GetType() == typeof(DBNull)))
                            {
                                DateOnly d = (DateOnly)rw[col];
                                TimeOnly time = new TimeOnly();
                                startCell.Value = d.ToDateTime(time);
                                startCell.Style.DateFormat.SetFormat("mm/dd/yyyy");
                            }
                        }
                        else if (dt.Columns[col].DataType == typeof(DateTime))
                        {
                            if (!(rw[col].GetType() == typeof(DBNull)))
                            {
                                startCell.Value = (DateTime)rw[col];
                                // DateTime cells get a day-first format that includes hours and
                                // minutes.
                                startCell.Style.DateFormat.SetFormat("dd/mm/yyyy h:mm;@");
                            }
                        }
                        else if (dt.Columns[col].DataType == typeof(decimal))
                        {
                            startCell.Value = (decimal)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(bool))
                        {
                            startCell.Value = (bool)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(Int64))
                        {
                            startCell.Value = (long)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(Int16))
                        {
                            startCell.Value = (short)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(Int32))
                        {
                            startCell.Value = (Int32)rw[col];
                        }
                        else if (dt.Columns[col].DataType == typeof(double))
                        {
                            startCell.Value = (double)rw[col];
                        }
                    }
                    //move one cell to the right
                    startCell = startCell.CellRight();
                    col++;
                }
                // The cell left of the cursor is the last column of this row. After the final row
                // it is the table's bottom-right corner.
                cell = startCell.CellLeft();
                //move down one row and back to the first column
                startCell = lastCell.CellBelow(1);
                lastCell = lastCell.CellBelow(1);
            }

            // A blank name lets ClosedXML assign a default table name.
            if (string.IsNullOrWhiteSpace(tablename))
            {
                return ws.Range(tableStartCell, cell).CreateTable();
            }
            return ws.Range(tableStartCell, cell).CreateTable(tablename);

        }
        /// <summary>
        /// The byte is cast directly to XLAlignmentVerticalValues, so callers pass the enum's
        /// numeric value. SetHorizontalAlignment below does the same.
        /// </summary>
        public WorkSheetProxy SetVerticalAlignment(byte value)
        {
            wSheet.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        public WorkSheetProxy SetHorizontalAlignment(byte value)
        {
            wSheet.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }
        /// <summary>
        /// Loads a tab-delimited file into a DataTable using csvShema, then writes it as a table at
        /// A1. A blank tablename becomes "tabela". The returned table is not kept.
        /// </summary>
        public WorkSheetProxy  AddTabDelimitedFile(string cFilePath, string csvShema ="",string tablename="")
        {

            if (String.IsNullOrWhiteSpace(tablename))
            {
                tablename = "tabela";
            }
            DataTable dt = cFilePath.TabDelimitedToDataTable(csvShema, tablename, false);
            var tbl = this.AddDataTableInt(dt,wSheet.Cell(1,1), tablename);
            return this;
        }
        public WorkSheetProxy SetName(string sheetName)
        {
            this.AsWorkSheet().Name = sheetName;
            return this;
        }
        /// <summary>
        /// Expects a JSON array of column numbers: "[1,3]" hides columns A and C. The literal
        /// "null" deserializes to null and is treated as an empty list.
        /// </summary>
        public WorkSheetProxy HideColumns(string jsonColumnNumbers)
        {
            var list = JsonConvert.DeserializeObject<List<int>>(jsonColumnNumbers) ?? new List<int>();
            foreach (var n in list)
                wSheet.Column(n).Hide();

            return this;
        }

        /// <summary>
        /// Same JSON format as HideColumns. Each listed column is unhidden.
        /// </summary>
        public WorkSheetProxy UnhideColumns(string jsonColumnNumbers)
        {
            var list = JsonConvert.DeserializeObject<List<int>>(jsonColumnNumbers) ?? new List<int>();
            foreach (var n in list)
                wSheet.Column(n).Unhide();

            return this;
        }

        /// <summary>
        /// Same JSON format as HideColumns, with row numbers: "[2,5]" hides rows 2 and 5.
        /// </summary>
        public WorkSheetProxy HideRows(string jsonRowNumbers)
        {
            var list = JsonConvert.DeserializeObject<List<int>>(jsonRowNumbers) ?? new List<int>();
            foreach (var n in list)
                wSheet.Row(n).Hide();

            return this;
        }

        /// <summary>
        /// Same JSON format as HideRows. Each listed row is unhidden.
        /// </summary>
        public WorkSheetProxy UnhideRows(string jsonRowNumbers)
        {
            var list = JsonConvert.DeserializeObject<List<int>>(jsonRowNumbers) ?? new List<int>();
            foreach (var n in list)
                wSheet.Row(n).Unhide();

            return this;
        }

        /// <summary>
        /// Row and column counts are frozen from the top-left: FreezePanes(2, 1) keeps rows 1 and 2
        /// and column A in view while scrolling.
        /// </summary>
        public WorkSheetProxy FreezePanes(int row, int column)
        {
            wSheet.SheetView.FreezeRows(row);
            wSheet.SheetView.FreezeColumns(column);
            return this;
        }

        /// <summary>
        /// Only used columns are fitted, unlike AdjustToContents.
        /// </summary>
        public WorkSheetProxy AutoFitColumns()
        {
            wSheet.ColumnsUsed().AdjustToContents();
            return this;
        }

        /// <summary>
        /// Only used rows are fitted.
        /// </summary>
        public WorkSheetProxy AutoFitRows()
        {
            wSheet.RowsUsed().AdjustToContents();
            return this;
        }

        public WorkSheetProxy ClearFormats()
        {
            // Clear only the cell styles and number formats (not the values or comments)
            wSheet.Clear(XLClearOptions.AllFormats);
            return this;
        }

        /// <summary>
        /// The copy is added to the same workbook under newSheetName, and the returned proxy shares
        /// this helper.
        /// </summary>
        public WorkSheetProxy DuplicateSheet(string newSheetName)
        {
            var clone = wSheet.CopyTo(newSheetName);
            return new WorkSheetProxy(helper,clone);
        }

        /// <summary>
        /// Counts changed cells, not replacements: "a-a" with find "a" counts once. Only text cells
        /// are searched, and matching is case-sensitive and ordinal. An empty find matches every
        /// text cell, and string.Replace then throws ArgumentException.
        /// </summary>
        public int FindAndReplace(string find, string replace)
        {
            int count = 0;
            foreach (var cell in this.wSheet.CellsUsed())
            {
                if (cell.DataType == XLDataType.Text && cell.GetString().Contains(find))
                {
                    cell.Value = cell.GetString().Replace(find, replace);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The password is passed unchanged to ClosedXML's Protect; Unprotect below passes it the
        /// same way.
        /// </summary>
        public WorkSheetProxy Protect(string password = null)
        {
            wSheet.Protect(password);
            return this;
        }

        public WorkSheetProxy Unprotect(string password = null)
        {
            wSheet.Unprotect(password);
            return this;
        }

        /// <summary>
        /// Lock the specified cells.
        /// </summary>
        public WorkSheetProxy LockCells(string jsonCellAddresses)
        {
            var list = JsonConvert.DeserializeObject<List<string>>(jsonCellAddresses) ?? new List<string>();
            foreach (var addr in list)
            {
                wSheet.Cell(addr).Style.Protection.SetLocked(true);
            }

            return this;
        }

        /// <summary>
        /// Same JSON address format as LockCells; each listed cell is marked unlocked, so it stays
        /// editable under protection.
        /// </summary>
        public WorkSheetProxy UnlockCells(string jsonCellAddresses)
        {
            var list = JsonConvert.DeserializeObject<List<string>>(jsonCellAddresses) ?? new List<string>();
            foreach (var addr in list)
            {
                wSheet.Cell(addr).Style.Protection.SetLocked(false);
            }

            return this;
        }
    }
}
