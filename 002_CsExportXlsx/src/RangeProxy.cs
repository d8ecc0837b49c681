/*
 * Wraps a ClosedXML worksheet range so that callers can style, read, write, search, copy and
 * export it through methods that take plain strings, numbers and small integer codes. Each member
 * works on the one stored range. Methods that reach a cell, row, column, sub-range or table wrap
 * the result in a proxy built with the same shared helper, so that helper follows every object
 * derived from this one. Most style and write methods return this proxy for chained calls, while
 * many query methods return raw ClosedXML objects. Exports go through ItemStyleService or, for
 * DBF, through the helper's JSON conversion into VfpDataHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;
using VfpSharp.VfpData;
using File = System.IO.File;

namespace CsExportXlsx

{

    /// <summary>
    /// Holds one range and one helper, and works on that range rather than on a sheet-wide
    /// selection. Most members dereference the range, so both fields must be set first; the
    /// two-argument constructor or GetInstance does this in one step.
    /// </summary>
    public class RangeProxy

    {
        /// <summary>
        /// The wrapped range. Most members dereference it, so it must not be null when they run.
        /// ProxyObject can replace it.
        /// </summary>
        private IXLRange range;
        /// <summary>
        /// The helper shared with every proxy this class creates. It builds cell proxies, turns
        /// DataTables into JSON and resolves table theme names.
        /// </summary>
        private csExportHelper helper;

        /// <summary>
        /// Exposes the shared helper so callers can build more proxies that belong to the same
        /// export.
        /// </summary>
        public csExportHelper GetHelper() => this.helper;

        /// <summary>
        /// Leaves both fields null. ProxyObject can supply the range later, but nothing sets the
        /// helper afterwards, so members that wrap their results in proxies need one of the other
        /// constructors.
        /// </summary>
        public RangeProxy() { }  // bez ovog ne može
        /// <summary>
        /// Sets only the helper. The range stays null until ProxyObject is assigned.
        /// </summary>
        public RangeProxy(csExportHelper _helper)
        {
            this.helper = _helper;
        }

        /// <summary>
        /// The complete constructor, used by GetInstance and NewRangeProxy. The proxy keeps
        /// references to the caller's range and helper.
        /// </summary>
        public RangeProxy(csExportHelper _helper,IXLRange _range)
        {
            this.range = _range;
            this.helper = _helper;
        }

        /// <summary>
        /// Resolves an A1-style address string, for example "B2:D5", on the given worksheet and
        /// wraps the resulting range with the helper.
        /// </summary>
        public static RangeProxy GetInstance(csExportHelper _helper, IXLWorksheet ws, String cRange)
        {
            return new RangeProxy(_helper, ws.Range(cRange));
        }
        /// <summary>
        /// Raw access to the wrapped range, and the only way to replace it after construction.
        /// Swapping it redirects every later call on this proxy.
        /// </summary>
        public IXLRange ProxyObject
        {
            get { return range; }
            set { range = value; }
        }



        /// <summary>
        /// Reads or replaces the whole style object. The specific properties below change one
        /// attribute at a time.
        /// </summary>
        public IXLStyle Style
        {
            get { return range.Style; }
            set { range.Style = value; }
        }

        // Method for SetVerticalAlignment
        public  RangeProxy  SetVerticalAlignment(byte value)
        {
            // The byte is cast straight to XLAlignmentVerticalValues with no range check, so the
            // caller must send the numeric value of the wanted enum member.
            range.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        // Method for SetHorizontalAlignment
        public  RangeProxy SetHorizontalAlignment(byte value)
        {
            // Uses the same unchecked cast as the vertical setter, here to
            // XLAlignmentHorizontalValues.
            range.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }

        // Method for NumberFormat
        public String NumberFormat
        {
            // A custom format string such as "#,##0.00", applied through the range style.
            get { return range.Style.NumberFormat.Format; }
            set { range.Style.NumberFormat.Format = value; }
        }

        // Method for NumberFormatId
        public Int32 NumberFormatId
        {
            // Picks a built-in number format by id instead of a custom format string.
            get { return range.Style.NumberFormat.NumberFormatId; }
            set { range.Style.NumberFormat.NumberFormatId = value; }
        }

        // Method for DateFormat
        public String DateFormat
        {
            get { return range.Style.DateFormat.Format; }
            set { range.Style.DateFormat.Format = value; }
        }

        // Method for FontBold
        public bool FontBold
        {
            get { return range.Style.Font.Bold; }
            set { range.Style.Font.Bold = value; }
        }

        // Method for FontItalic
        public bool FontItalic
        {
            get { return range.Style.Font.Italic; }
            set { range.Style.Font.Italic = value; }
        }

        // Method for FontStrikethrough
        public bool FontStrikethrough
        {
            get { return range.Style.Font.Strikethrough; }
            set { range.Style.Font.Strikethrough = value; }
        }

        // Method for FontUnderline
        public Int32 FontUnderline
        {
            // The getter narrows the underline enum to a byte and then widens it to Int32. The
            // setter casts any int back without a check, so the codes are the numeric values of
            // XLFontUnderlineValues.
            get { return (byte)range.Style.Font.Underline; }
            set { range.Style.Font.Underline = (XLFontUnderlineValues)value; }
        }

        // Method for FontName
        public String FontName
        {
            get { return range.Style.Font.FontName; }
            set { range.Style.Font.FontName = value; }
        }

        // Method for FontSize
        public double FontSize
        {
            get { return range.Style.Font.FontSize; }
            set { range.Style.Font.FontSize = value; }
        }


        // Method for FontColor
        public String FontColor
        {
            // The getter resolves the font color against the range's worksheet, so a theme-based
            // color comes out as a concrete color, and then formats it as HTML text. The setter
            // parses the same HTML form, for example "#FF0000".
            get { return System.Drawing.ColorTranslator.ToHtml(range.Style.Font.FontColor.ToColor(range.Worksheet)); }
            set { range.Style.Font.FontColor = XLColor.FromHtml(value); }
        }

        // Method for FontSizeInt
        public int FontSizeInt
        {
            // Truncates rather than rounds: a 10.5-point font reads back as 10. The setter stores
            // the whole number as the size.
            get { return (int)range.Style.Font.FontSize; }
            set { range.Style.Font.FontSize = value; }
        }

        // Method for RangeAddress
        public IXLRangeAddress RangeAddress
        {
            // The structured address, which can be passed on to RangeE or to ClosedXML calls.
            get { return range.RangeAddress; }
        }

        // Method for RangeAddressA
        public String RangeAddressA
        {
            // The text form of the address. GetRangeAddress gives the same text through string
            // concatenation.
            get { return range.RangeAddress.ToString(); }
        }

        // Method for GetRangeAddress
        public String GetRangeAddress()
        {
            return range.RangeAddress + "";
        }

        // Method for ColumnCount
        public Int32 ColumnCount()
        {
            return range.ColumnCount();
        }

        // Method for RowCount
        public Int32 RowCount()
        {
            return range.RowCount();
        }

        // Method for Column
        public RangeColumnProxy Column(Int32 columnNumber)
        {
            // Column numbers count from the range's first column, not from column A of the sheet.
            return range.Column(columnNumber).RangeColumnProxy(helper);
        }

        // Method for Row
        public RangeRowProxy Row(Int32 row)
        {
            // Row numbers are 1-based within the range, so row 1 is the range's top row.
            return range.Row(row).RangeRowProxy(helper);
        }

        // Method for Cell
        public CellProxy Cell(Int32 row, String column)
        {
            // Row and column letter are relative to the range: for the range B2:D5, Cell(1, "A")
            // is sheet cell B2. The cell is wrapped through the helper's factory, whereas CellB
            // and CellD use the CellProxy extension.
            return helper.NewCellProxyByInstance(range.Cell(row,column));
        }

        // Method for CellD
        public CellProxy CellD(String cellAddressInRange)
        {
            // The address string is read relative to the range, as in Cell.
            return range.Cell(cellAddressInRange).CellProxy(helper);
        }

        // Method for CellB
        public CellProxy CellB(Int32 row, Int32 column)
        {
            // Both numbers are 1-based and relative to the range's top-left cell.
            return range.Cell(row, column).CellProxy(helper);
        }

        // Method for CellC
        public CellProxy CellC(IXLAddress cellAddressInRange)
        {
            return range.Cell(cellAddressInRange).CellProxy(helper);
        }

        // Method for SetStringA
        public CellProxy SetStringA(int row, string column, string value)
        {
            // Writes through the range-relative address and returns a proxy for the written cell,
            // so further calls on the result affect that cell and not the range.
            var oCell = range.Cell(row, column);
            oCell.SetValue((XLCellValue)value);
            return helper.NewCellProxyByInstance(oCell);
        }

        // Method for SetNumber
        public CellProxy SetNumber(int row, string column, decimal value)
        {
            var oCell = range.Cell(row, column);
            // The explicit XLCellValue conversion stores the decimal as a number rather than as
            // text.
            oCell.SetValue((XLCellValue)value);
            return helper.NewCellProxyByInstance(oCell);
        }

        // Method for SetInt
        public CellProxy SetInt(int row, string column, int   value)
        {
            var oCell = range.Cell(row, column);
            // Stores the int as a number value, like SetNumber.
            oCell.SetValue((XLCellValue)value);
            return helper.NewCellProxyByInstance(oCell);
        }

        // Method for SetDateTime
        public CellProxy SetDateTime(int row, string column, DateTime value)
        {
            var oCell = range.Cell(row, column);
            // Stores a date value. How it is shown depends on the cell's number or date format.
            oCell.SetValue((XLCellValue)value);
            return helper.NewCellProxyByInstance(oCell);
        }

        // Method for SetBool
        public CellProxy SetBool(int row, string column, bool   value)
        {
            var oCell = range.Cell(row, column);
            // Stores a boolean value, not the text "TRUE" or "FALSE".
            oCell.SetValue((XLCellValue)value);
            return helper.NewCellProxyByInstance(oCell);
        }

        // Method for SetStringA
        public RangeProxy SetStringA(IXLCell oCell, string value)
        {
            // These A overloads ignore the wrapped range and write to whatever cell is passed,
            // even one on another sheet. They return this range proxy so range chaining can
            // continue.
            oCell.SetValue((XLCellValue)value);
            return this;
        }

        // Method for SetNumberA
        public RangeProxy SetNumberA(IXLCell oCell, decimal value)
        {
            // Same pattern as SetStringA, for a decimal number.
            oCell.SetValue((XLCellValue)value);
            return this;
        }

        // Method for SetIntA
        public RangeProxy SetIntA(IXLCell oCell, int value)
        {
            oCell.SetValue((XLCellValue)value);
            return this;
        }

        // Method for SetDateTimeA
        public RangeProxy SetDateTimeA(IXLCell oCell, DateTime value)
        {
            oCell.SetValue((XLCellValue)value);
            return this;
        }

        // Method for SetBoolA
        public RangeProxy SetBoolA(IXLCell oCell, bool value)
        {
            oCell.SetValue((XLCellValue)value);
            return this;
        }

        // Method for GetCellAsString
        public String GetCellAsString(int row, string column)
        {
            var oCell = range.Cell(row, column);
            // GetValue<string> turns whatever the cell holds into text. The number, date and bool
            // readers below ask ClosedXML for other types, so their result depends on the stored
            // value being convertible.
            return oCell.GetValue<string>();
        }

        // Method for GetCellAsNumber
        public decimal GetCellAsNumber(int row, string column)
        {
            var oCell = range.Cell(row, column);
            // Uses the same range-relative address as Cell.
            return oCell.GetValue<decimal>();
        }

        // Method for GetCellAsDateTime
        public DateTime GetCellAsDateTime(int row, string column)
        {
            var oCell = range.Cell(row, column);
            return oCell.GetValue<DateTime>();
        }

        // Method for Merge
        public RangeProxy Merge()
        {
            // Merges the whole range into one cell.
            range.Merge();
            return this;
        }

        // Method for MergeA
        public RangeProxy MergeA(bool checkIntersect)
        {
            // Same as Merge, but forwards checkIntersect to ClosedXML.
            range.Merge(checkIntersect);
            return this;
        }

        // Method for GetCellAsBool
        public bool GetCellAsBool(int row, string column)
        {
            var oCell = range.Cell(row, column);
            return oCell.GetValue<bool>();
        }

        // Method for SetFontColor
        public RangeProxy SetFontColor(string cHexValue)
        {
            // Same effect as assigning FontColor, but returns the proxy for chaining.
            range.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        // Method for BackgroundColor
        public String BackgroundColor
        {
            // The getter reads the fill's stored Color directly, while FontColor first resolves
            // its color against the worksheet.
            get { return System.Drawing.ColorTranslator.ToHtml(range.Style.Fill.BackgroundColor.Color); }
            set { range.Style.Fill.BackgroundColor = XLColor.FromHtml(value); }
        }

        // Method for SetBackGroundColor
        public RangeProxy SetBackGroundColor(string cHexValue)
        {
            // Same effect as assigning BackgroundColor, but chainable.
            range.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        // Method for SetOutsideBorder
        public RangeProxy SetOutsideBorder(byte value)
        {
            // Styles only the outside edges of the range. The byte code goes through
            // ConvertToBorderStyle, so a value above 13 throws.
            range.Style.Border.SetOutsideBorder(ConvertToBorderStyle(value));
            return this;
        }

        // Method for SetTopBorder
        public RangeProxy SetTopBorder(int value)
        {
            // Uses the same 0 to 13 codes. The bottom, left and right setters follow the same
            // pattern, one side each.
            range.Style.Border.TopBorder = ConvertToBorderStyle(value);
            return this;
        }

        // Method for SetBottomBorder
        public RangeProxy SetBottomBorder(int value)
        {
            range.Style.Border.BottomBorder = ConvertToBorderStyle(value);
            return this;
        }

        // Method for SetLeftBorder
        public RangeProxy SetLeftBorder(int value)
        {
            range.Style.Border.LeftBorder = ConvertToBorderStyle(value);
            return this;
        }

        // Method for SetRightBorder
        public RangeProxy SetRightBorder(int value)
        {
            range.Style.Border.RightBorder = ConvertToBorderStyle(value);
            return this;
        }






        // Method for SetBorderColor
        public RangeProxy SetBorderColor(string hexColor)
        {
            // Parses the hex string once with System.Drawing and applies the same color to all
            // four sides. Only colors change, so a side also needs a border style, for example
            // from SetBorderStyle, for a line to show.
            var drawingColor = System.Drawing.ColorTranslator.FromHtml(hexColor);

            range.Style.Border.TopBorderColor = XLColor.FromColor(drawingColor);
            range.Style.Border.BottomBorderColor = XLColor.FromColor(drawingColor);
            range.Style.Border.LeftBorderColor = XLColor.FromColor(drawingColor);
            range.Style.Border.RightBorderColor = XLColor.FromColor(drawingColor);

            return this;
        }

        // Method that maps a numeric code to a border style

        private XLBorderStyleValues ConvertToBorderStyle(int value)
        {
            // Maps the integer codes to ClosedXML border styles: 0 gives None, 1 Thin and 5 Thick.
            // Any code outside 0 to 13, such as -1 or 14, throws ArgumentOutOfRangeException.
            return value switch
            {
                0 => XLBorderStyleValues.None,
                1 => XLBorderStyleValues.Thin,
                2 => XLBorderStyleValues.Medium,
                3 => XLBorderStyleValues.Dashed,
                4 => XLBorderStyleValues.Dotted,
                5 => XLBorderStyleValues.Thick,
                6 => XLBorderStyleValues.Double,
                7 => XLBorderStyleValues.Hair,
                8 => XLBorderStyleValues.MediumDashed,
                9 => XLBorderStyleValues.DashDot,
                10 => XLBorderStyleValues.MediumDashDot,
                11 => XLBorderStyleValues.DashDotDot,
                12 => XLBorderStyleValues.MediumDashDotDot,
                13 => XLBorderStyleValues.SlantDashDot,
                _ => throw new ArgumentOutOfRangeException(nameof(value), "Nevažeća vrednost za stil ivice")
            };
        }

        // Method for SetBorderStyle
        public RangeProxy SetBorderStyle(int value)
        {

            // Each side converts the code on its own. A bad code throws on the top side before any
            // assignment, so no side changes.
            range.Style.Border.TopBorder = ConvertToBorderStyle(value);
            range.Style.Border.BottomBorder = ConvertToBorderStyle(value);
            range.Style.Border.LeftBorder = ConvertToBorderStyle(value);
            range.Style.Border.RightBorder = ConvertToBorderStyle(value);

            return this;
        }

        // Method for ClearBorders
        public RangeProxy ClearBorders()
        {
            // Clears by sending code 0 (None) to all four sides through SetBorderStyle.
            SetBorderStyle(0);
            return this;
        }


        // Method for SaveAsXml
        public RangeProxy SaveAsXml(string fileName, bool useSimpleFieldName = false)
        {
            // ItemStyleService does the export over the raw range; useSimpleFieldName is passed on
            // unchanged.
            ItemStyleService.SaveAsXml(AsRange(), fileName, useSimpleFieldName);
            return this;
        }
        // Method for SaveAsCsv
        public RangeProxy SaveAsCsv(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            // VFPDate and useSimpleFieldName are passed to ItemStyleService as given.
            ItemStyleService.SaveAsCsv(AsRange(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }

        // Method for AsRange
        public IXLRange AsRange()
        {
            // Returns the same object as the ProxyObject getter.
            return range;
        }



        // Method for SaveAsDbf
        public RangeProxy SaveAsDbf(string fileName)
        {
            // Runs three steps in order: the range becomes a DataTable named "tabela", the helper
            // serializes it to JSON, and VfpDataHelper writes that JSON to the DBF file. An
            // exception in any step stops the later ones.
            var oDataTable = ItemStyleService.ToDataTable(AsRange(), "tabela", true);
            var cJson = helper.DataTableToJson(oDataTable, false);
            VfpDataHelper.JsonToDbf(cJson, fileName, "");
            return this;
        }

        // Method for SaveAsTabDelimited
        public RangeProxy SaveAsTabDelimited(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            // Forwards both flags to ItemStyleService, as SaveAsCsv does.
            ItemStyleService.SaveAsTabDelimited(AsRange(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }


        // Method for SaveAs
        public RangeProxy SaveAs(string file, string sheetName = "Sheet1", string themeName = "")
        {
            // Builds a new workbook that holds only a copy of this range. The using declaration
            // disposes it when the method returns, after SaveAs has written the file.
            using var workBook = new XLWorkbook();

            // The sheet name defaults to "Sheet1". The workbook the range comes from is not saved
            // here.
            var workSheet = workBook.Worksheets.Add(sheetName);
            // Copies the range's contents and formats into the new sheet.
            range.CopyTo(workSheet);

            // Primena teme ako je zadata; an empty copied range is saved without a table
            if (!string.IsNullOrEmpty(themeName) && workSheet.FirstCellUsed() != null)
            {
                // The theme applies to a table, so one is needed: either the first table already
                // on the sheet or a new one created over the used cells.
                IXLTable iXLTable;
                // Ako nije formatirana u excel kao tabela, napravi tabelu
                if (workSheet.Tables.Count() < 1)
                {
                    // Spans from the first to the last used cell. If the copy fills A1:C10, the
                    // table covers A1:C10 and its first row becomes the header.
                    IXLCell firstCell = workSheet.FirstCellUsed();
                    IXLCell lastCell = workSheet.LastCellUsed();
                    IXLRange tableRange = workSheet.Range(firstCell.Address, lastCell.Address);
                    iXLTable = tableRange.CreateTable();
                }
                else
                {
                    // Only the first table gets the theme; any further tables keep their own.
                    iXLTable = workSheet.Table(0);
                }
                // The helper turns the theme name into a ClosedXML table theme.
                iXLTable.Theme = helper.GetThemeFromName(themeName);
            }

            // Automatsko podešavanje širine kolona
            workSheet.Columns().AdjustToContents();

            // Writes the file after the column widths are fitted, so the saved file carries them.
            // Returns the original proxy, not the copy.
            workBook.SaveAs(file);
            return this;
        }



        // Method for Delete
        public RangeProxy Delete(byte ShiftCells)
        {
            // The byte is cast without a check to XLShiftDeletedCells, which chooses whether
            // neighboring cells move left or up to fill the gap.
            range.Delete((XLShiftDeletedCells)ShiftCells);
            return this;
        }

        // Method for Range
        public RangeProxy Range(string rangeAddress)
        {
            // The address is relative to this range, and the result is wrapped with the same
            // helper.
            return range.Range(rangeAddress).RangeProxy(helper);
        }

        // Method for RangeA
        public RangeProxy RangeA(IXLCell firstCell, IXLCell lastCell)
        {
            // Builds the sub-range between two existing cells and wraps it with the same helper.
            return range.Range(firstCell, lastCell).RangeProxy(helper);
        }

        // Method for RangeB
        public RangeProxy RangeB(string firstCellAddress, string lastCellAddress)
        {
            // Both addresses are read relative to this range.
            return range.Range(firstCellAddress, lastCellAddress).RangeProxy(helper);
        }

        // Method for RangeC
        public RangeProxy RangeC(IXLAddress firstCellAddress, IXLAddress lastCellAddress)
        {
            return range.Range(firstCellAddress, lastCellAddress).RangeProxy(helper);
        }

        // Method for RangeD
        public RangeProxy RangeD(Int32 firstCellRow, Int32 firstCellColumn, Int32 lastCellRow, Int32 lastCellColumn)
        {
            // Rows and columns count from the range's top-left cell: in B2:F10, RangeD(1, 1, 2, 2)
            // is B2:C3.
            return range.Range(firstCellRow, firstCellColumn, lastCellRow, lastCellColumn).RangeProxy(helper);
        }

        // Method for RangeE
        public RangeProxy RangeE(IXLRangeAddress rangeAddress)
        {
            // Wraps the sub-range at the given structured address with the same helper.
            return range.Range(rangeAddress).RangeProxy(helper);
        }

        // Method for NewRangeProxy
        private RangeProxy NewRangeProxy(string rangeAddress)
        {
            // Goes through Range, so the address is relative to this range, and then puts the
            // underlying range into a second proxy with the same helper.
            return new RangeProxy(helper, Range(rangeAddress).AsRange());
        }



        // Method for FirstCell
        public CellProxy FirstCell()
        {
            // Returns the top-left cell whether or not it holds anything, wrapped by the helper's
            // factory.
            return helper.NewCellProxyByInstance(range.FirstCell());
        }

        // Method for FirstCellUsed
        public CellProxy FirstCellUsed()
        {
            // If no cell is used, ClosedXML's result is passed to the helper factory as it is.
            return helper.NewCellProxyByInstance(range.FirstCellUsed());
        }

        // Method for FirstCellUsedA
        public CellProxy FirstCellUsedA(XLCellsUsedOptions options)
        {
            // The options decide what counts as a used cell.
            return range.FirstCellUsed(options).CellProxy(helper);
        }

        // Method for FirstCellUsedB
        public CellProxy FirstCellUsedB(Func<IXLCell, bool> predicate)
        {
            // Returns the first used cell that satisfies the predicate.
            return range.FirstCellUsed(predicate).CellProxy(helper);
        }

        // Method for FirstCellUsedC
        public CellProxy FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return range.FirstCellUsed(options, predicate).CellProxy(helper);
        }

        // Method for FirstColumnA
        public RangeColumnProxy FirstColumnA(Func<IXLRangeColumn, bool> predicate = null)
        {
            // A null predicate leaves the first column unfiltered.
            return range.FirstColumn(predicate).RangeColumnProxy(helper);
        }

        // Method for FirstColumn
        public RangeColumnProxy FirstColumn()
        {
            return range.FirstColumn().RangeColumnProxy(helper);
        }

        // Method for FirstColumnUsed
        public RangeColumnProxy FirstColumnUsed()
        {
            // Returns the leftmost column that holds a used cell.
            return range.FirstColumnUsed().RangeColumnProxy(helper);
        }

        // Method for FirstColumnUsedA
        public RangeColumnProxy FirstColumnUsedA(XLCellsUsedOptions options, Func<IXLRangeColumn, bool> predicate = null)
        {
            // Returns the first used column under the given options and optional predicate.
            return range.FirstColumnUsed(options, predicate).RangeColumnProxy(helper);
        }

        // Method for RangeColumnProxy
        public RangeColumnProxy RangeColumnProxy(Func<IXLRangeColumn, bool> predicate = null)
        {
            // Despite its name, returns the first used column that matches the predicate.
            return range.FirstColumnUsed(predicate).RangeColumnProxy(helper);
        }

        // Method for FirstRow
        public RangeRowProxy FirstRow()
        {
            return range.FirstRow().RangeRowProxy(helper);
        }

        // Method for FirstRowA
        public RangeRowProxy FirstRowA(Func<IXLRangeRow, bool> predicate = null)
        {
            // Optional predicate; with null it behaves like FirstRow.
            return range.FirstRow(predicate).RangeRowProxy(helper);
        }

        // Method for FirstRowUsed
        public RangeRowProxy FirstRowUsed()
        {
            return range.FirstRowUsed().RangeRowProxy(helper);
        }

        // Method for FirstRowUsedA
        public RangeRowProxy FirstRowUsedA(XLCellsUsedOptions options, Func<IXLRangeRow, bool> predicate = null)
        {
            return range.FirstRowUsed(options, predicate).RangeRowProxy(helper);
        }

        // Method for FirstRowUsedB
        public RangeRowProxy FirstRowUsedB(Func<IXLRangeRow, bool> predicate = null)
        {
            // Returns the first used row that satisfies the predicate.
            return range.FirstRowUsed(predicate).RangeRowProxy(helper);
        }

        // Method for LastCell
        public CellProxy LastCell()
        {
            // Returns the bottom-right cell whether or not it is used.
            return helper.NewCellProxyByInstance(range.LastCell());
        }

        // Method for LastCellUsed
        public CellProxy LastCellUsed()
        {
            // Returns the last used cell, wrapped by the helper factory like FirstCellUsed.
            return helper.NewCellProxyByInstance(range.LastCellUsed());
        }

        // Method for LastCellUsedA
        public CellProxy LastCellUsedA(XLCellsUsedOptions options)
        {
            return range.LastCellUsed(options).CellProxy(helper);
        }

        // Method for LastCellUsedB
        public CellProxy LastCellUsedB(Func<IXLCell, bool> predicate)
        {
            // Returns the last used cell that satisfies the predicate.
            return range.LastCellUsed(predicate).CellProxy(helper);
        }

        // Method for LastCellUsedC
        public CellProxy LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return range.LastCellUsed(options, predicate).CellProxy(helper);
        }

        // Method for LastColumn
        public RangeColumnProxy LastColumn()
        {
            return range.LastColumn().RangeColumnProxy(helper);
        }

        // Method for LastColumnA
        public RangeColumnProxy LastColumnA(Func<IXLRangeColumn, bool> predicate = null)
        {
            // Optional predicate; with null it behaves like LastColumn.
            return range.LastColumn(predicate).RangeColumnProxy(helper);
        }

        // Method for LastColumnUsed
        public RangeColumnProxy LastColumnUsed()
        {
            return range.LastColumnUsed().RangeColumnProxy(helper);
        }

        // Method for LastColumnUsedA
        public RangeColumnProxy LastColumnUsedA(XLCellsUsedOptions options, Func<IXLRangeColumn, bool> predicate = null)
        {
            return range.LastColumnUsed(options, predicate).RangeColumnProxy(helper);
        }

        // Method for LastColumnUsedB
        public RangeColumnProxy LastColumnUsedB(Func<IXLRangeColumn, bool> predicate = null)
        {
            // Returns the last used column that matches the predicate.
            return range.LastColumnUsed(predicate).RangeColumnProxy(helper);
        }

        // Method for LastRow
        public RangeRowProxy LastRow()
        {
            return range.LastRow().RangeRowProxy(helper);
        }

        // Method for LastRowA
        public RangeRowProxy LastRowA(Func<IXLRangeRow, bool> predicate = null)
        {
            return range.LastRow(predicate).RangeRowProxy(helper);
        }

        // Method for LastRowUsed
        public RangeRowProxy LastRowUsed()
        {
            return range.LastRowUsed().RangeRowProxy(helper);
        }

        // Method for LastRowUsedA
        public RangeRowProxy LastRowUsedA(XLCellsUsedOptions options, Func<IXLRangeRow, bool> predicate = null)
        {
            return range.LastRowUsed(options, predicate).RangeRowProxy(helper);
        }

        // Method for LastRowUsedB
        public RangeRowProxy LastRowUsedB(Func<IXLRangeRow, bool> predicate = null)
        {
            // Returns the last used row that matches the predicate.
            return range.LastRowUsed(predicate).RangeRowProxy(helper);
        }


        // Method for FindCellByStringValue
        // With a range proxy, you can get a cell by passing something FindCellByStringValue('Value')
        public CellProxy FindCellByStringValue(string value)
        {
            // Scans the used cells in ClosedXML's order, reads each one as text, trims it and
            // compares it ordinally while ignoring case. Only the cell text is trimmed, so a
            // search value with spaces at either end never matches, but a cell holding "  Total "
            // matches "total". The first match wins.
            var cell = range.CellsUsed().Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase))
                            .FirstOrDefault();
            // When nothing matches, the result is null.
            return cell == null ? null : helper.NewCellProxyByInstance(cell);
            
        }


        // Method for FindAllCellByStringValue
        public IEnumerable<IXLCell> FindAllCellByStringValue(string value)
        {
            // Returns raw cells, not proxies, and the query is lazy. It runs each time it is
            // enumerated, so edits made in between change its result.
            return range.CellsUsed().Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase));
        }





        // Method for AddToNamed
        public RangeProxy AddToNamed(string rangeName)
        {
            // Adds the range to a named range under ClosedXML's default scope.
            range.AddToNamed(rangeName);
            return this;
        }

        // Method for AddToNamedA
        public RangeProxy AddToNamedA(string rangeName, XLScope scope)
        {
            // Same as AddToNamed, with an explicit scope.
            range.AddToNamed(rangeName, scope);
            return this;
        }

        // Method for AddToNamedB
        public RangeProxy AddToNamedB(string rangeName, XLScope scope, string comment)
        {
            // Also stores a comment on the named range.
            range.AddToNamed(rangeName, scope, comment);
            return this;
        }

        // Method for CopyToCell
        public RangeProxy CopyToCell(IXLCell targetCell)
        {
            // The target area has the source's size anchored at targetCell. A 3-row, 2-column
            // source copied to C5 ends at row 5+3-1=7 and column 3+2-1=4, so the target is C5:D7.
            var targetRange = targetCell.Worksheet.Range(
              targetCell.Address,
              targetCell.Worksheet.Cell(targetCell.Address.RowNumber + range.RowCount()-1, 
              targetCell.Address.ColumnNumber + range.ColumnCount()-1).Address);
            // Copies contents and formats into the target area.
            range.CopyTo(targetRange);

            // Copy column widths
            for (int i = 0; i < range.ColumnCount(); i++)
            {
                // Range columns are 1-based, hence i + 1. The width comes from the whole worksheet
                // column, because a range column has no width of its own.
                IXLRangeColumn SourceColumn = range.Column(i + 1);
                // In the C5 example, source columns 1 and 2 set the widths of sheet columns 3 and
                // 4. The whole target columns change width, not only the copied rows.
                int targetColumnNumber = targetCell.Address.ColumnNumber + i;
                var targetColumn = targetCell.Worksheet.Column(targetColumnNumber);
                targetColumn.Width = SourceColumn.WorksheetColumn().Width;
            }
            return this;  
        }

        // Method for CopyTo
        public RangeProxy CopyTo(IXLRangeBase target)
        {
            // Unlike CopyToCell, this copies no column widths.
            range.CopyTo(target);
            return this;
        }



        // Method for SortRows
        public IXLSortElements SortRows
        {
            // The sort elements that Sort uses for row order; fill them before calling Sort.
            get { return range.SortRows; }
        }

        // Method for SortColumns
        public IXLSortElements SortColumns
        {
            get { return range.SortColumns; }
        }

        // Method for Worksheet
        public IXLWorksheet Worksheet
        {
            // The worksheet that holds the range.
            get { return range.Worksheet; }
        }

        // Method for Value
        public XLCellValue Value
        {
            // Write-only: assigning a value sets it in every cell of the range.
            set { range.Value = value; }
        }

        // Method for FormulaA1
        public String FormulaA1
        {
            // Write-only: sets the same A1-style formula on every cell of the range.
            set { range.FormulaA1 = value; }
        }

        // Method for FormulaArrayA1
        public String FormulaArrayA1
        {
            // Write-only: sets one array formula across the range.
            set { range.FormulaArrayA1 = value; }
        }

        // Method for FormulaR1C1
        public String FormulaR1C1
        {
            // Write-only, like FormulaA1 but in R1C1 notation.
            set { range.FormulaR1C1 = value; }
        }

        // Method for ShareString
        public bool ShareString
        {
            // Write-only flag, passed to ClosedXML's ShareString for the range.
            set { range.ShareString = value; }
        }

        // Method for Hyperlinks
        public IXLHyperlinks Hyperlinks
        {
            // Returns the hyperlinks of the whole worksheet, not only those inside this range.
            get { return range.Worksheet.Hyperlinks; }
        }

        // Method for AddConditionalFormat
        public IXLConditionalFormat AddConditionalFormat()
        {
            // The new conditional format covers this range; its rules are set on the returned
            // object.
            return range.AddConditionalFormat();
        }

        // Method for AsTable
        public TableProxy AsTable()
        {
            // Presents the range as a table and wraps it with the helper.
            return range.AsTable().TableProxy(helper);
        }

        // Method for AsTableName
        public TableProxy AsTableName(string name)
        {
            return range.AsTable(name).TableProxy(helper);
        }

        // Method for AsTableA
        public TableProxy AsTableA(string name)
        {
            // Makes the same call as AsTableName.
            return range.AsTable(name).TableProxy(helper);
        }

        // Method for Cells
        public IXLCells Cells()
        {
            // Returns the raw cell collection, not proxies.
            return range.Cells();
        }

        // Method for CellsA
        public IXLCells CellsA(bool usedCellsOnly = true)
        {
            // usedCellsOnly defaults to true here, so CellsA() with no arguments returns only used
            // cells, unlike Cells().
            return range.Cells(usedCellsOnly);
        }

        // Method for CellsB
        public IXLCells CellsB(bool usedCellsOnly, XLCellsUsedOptions options)
        {
            return range.Cells(usedCellsOnly, options);
        }

        // Method for CellsC
        public IXLCells CellsC(string cells)
        {
            // The cell address string is read relative to the range.
            return range.Cells(cells);
        }

        // Method for CellsD
        public IXLCells CellsD(Func<IXLCell, bool> predicate)
        {
            // Returns the cells that satisfy the predicate.
            return range.Cells(predicate);
        }

        // Method for CellsUsed
        public IXLCells CellsUsed()
        {
            return range.CellsUsed();
        }

        // Method for CellsUsedA
        public IXLCells CellsUsedA(XLCellsUsedOptions options)
        {
            return range.CellsUsed(options);
        }

        // Method for CellsUsedB
        public IXLCells CellsUsedB(Func<IXLCell, bool> predicate)
        {
            return range.CellsUsed(predicate);
        }

        // Method for CellsUsedC
        public IXLCells CellsUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return range.CellsUsed(options, predicate);
        }

        /// <summary>
        /// Returns the raw range rather than this proxy, so a chain continues on ClosedXML's API.
        /// By default it removes contents and formats alike.
        /// </summary>
        public IXLRange Clear(XLClearOptions clearOptions = XLClearOptions.All)
        {
            range.Clear(clearOptions);
            return range;
        }
        
        


        // Method for ClearNormalFormats
        public IXLRange ClearNormalFormats(XLClearOptions clearOptions = XLClearOptions.NormalFormats)
        {
            // Same code as Clear with a narrower default. Passing another option makes it act like
            // Clear with that option.
            range.Clear(clearOptions);
            return range;
        }

        // Method for ClearAllFormats
        public IXLRange ClearAllFormats(XLClearOptions clearOptions = XLClearOptions.AllFormats)
        {
            // Same as Clear, but defaults to removing all formats.
            range.Clear(clearOptions);
            return range;
        }



        // Method for ColumnA
        public IXLRangeColumn ColumnA(string columnLetter)
        {
            // The column letter is relative to the range.
            return range.Column(columnLetter);
        }

        // Method for Columns
        public IXLRangeColumns Columns(Int32 firstColumn, Int32 lastColumn)
        {
            // Column numbers are relative to the range.
            return range.Columns(firstColumn, lastColumn);
        }

        // Method for ColumnsA
        public IXLRangeColumns ColumnsA(string firstColumn, string lastColumn)
        {
            return range.Columns(firstColumn, lastColumn);
        }

        // Method for ColumnsB
        public IXLRangeColumns ColumnsB(string columns)
        {
            // Selects columns from a text specification.
            return range.Columns(columns);
        }

        // Method for ColumnsUsed
        public IXLRangeColumns ColumnsUsed(XLCellsUsedOptions options)
        {
            return range.ColumnsUsed(options);
        }

        // Method for ColumnsUsedA
        public IXLRangeColumns ColumnsUsedA(XLCellsUsedOptions options, Func<IXLRangeColumn, bool> predicate = null)
        {
            // Returns the used columns under the given options and optional predicate.
            return range.ColumnsUsed(options, predicate);
        }

        // Method for ColumnsUsedB
        public IXLRangeColumns ColumnsUsedB(Func<IXLRangeColumn, bool> predicate = null)
        {
            return range.ColumnsUsed(predicate);
        }

        // Method for Contains
        public bool Contains(string rangeAddress)
        {
            // Tells whether the given address lies inside this range.
            return range.Contains(rangeAddress);
        }

        // Method for ContainsRange
        public bool ContainsRange(IXLRangeBase range)
        {
            // The parameter shadows the field, so this.range names the wrapped range.
            return this.range.Contains(range);
        }

        // Method for ContainsCell
        public bool ContainsCell(IXLCell cell)
        {
            // Tells whether the given cell lies inside this range.
            return range.Contains(cell);
        }

        // Method for CreateDataValidation
        public IXLDataValidation CreateDataValidation()
        {
            // Returns a raw data-validation object for the range.
            return range.CreateDataValidation();
        }

        // Method for CreatePivotTable
        public IXLPivotTable CreatePivotTable(IXLCell targetCell, string name)
        {
            // The pivot table takes this range as its source and is placed at targetCell under the
            // given name.
            return range.CreatePivotTable(targetCell, name);
        }

        // Method for CreateTable
        public TableProxy CreateTable()
        {
            // Creates a table over the range and wraps it with the helper.
            return range.CreateTable().TableProxy(helper);
        }

        // Method for CreateTableName
        public TableProxy CreateTableName(string name)
        {
            // Same as CreateTable, with the given table name.
            return range.CreateTable(name).TableProxy(helper);
        }

        // Method for DeleteComments
        public void DeleteComments()
        {
            // Removes the comments of the range's cells.
            range.DeleteComments();
        }

        // Method for Difference
        public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            // Both predicates are optional filters on each side's cells, passed to ClosedXML as
            // given.
            return range.Difference(otherRange, thisRangePredicate, otherRangePredicate);
        }

        // Method for FindColumn
        public IXLRangeColumn FindColumn(Func<IXLRangeColumn, bool> predicate)
        {
            return range.FindColumn(predicate);
        }

        // Method for FindRow
        public IXLRangeRow FindRow(Func<IXLRangeRow, bool> predicate)
        {
            return range.FindRow(predicate);
        }

        // Method for GetDataValidation
        public IXLDataValidation GetDataValidation()
        {
            return range.GetDataValidation();
        }

        // Method for Grow
        public IXLRangeBase Grow()
        {
            // The grown range comes back raw, not wrapped.
            return range.Grow();
        }

        // Method for GrowA
        public IXLRangeBase GrowA(Int32 growCount)
        {
            // Same as Grow, passing growCount to ClosedXML.
            return range.Grow(growCount);
        }

        // Method for InsertColumnsAfter
        public IXLRangeColumns InsertColumnsAfter(Int32 numberOfColumns)
        {
            // Returns the inserted columns as raw objects.
            return range.InsertColumnsAfter(numberOfColumns);
        }

        // Method for InsertColumnsAfter2
        public IXLRangeColumns InsertColumnsAfter2(Int32 numberOfColumns, bool expandRange)
        {
            // expandRange is forwarded to ClosedXML.
            return range.InsertColumnsAfter(numberOfColumns, expandRange);
        }

        // Method for InsertColumnsBefore
        public IXLRangeColumns InsertColumnsBefore(Int32 numberOfColumns)
        {
            return range.InsertColumnsBefore(numberOfColumns);
        }

        // Method for InsertColumnsBefore2
        public IXLRangeColumns InsertColumnsBefore2(Int32 numberOfColumns, bool expandRange)
        {
            // expandRange is forwarded to ClosedXML.
            return range.InsertColumnsBefore(numberOfColumns, expandRange);
        }

        // Method for InsertRowsAbove
        public IXLRangeRows InsertRowsAbove(Int32 numberOfRows)
        {
            // Returns the inserted rows as raw objects.
            return range.InsertRowsAbove(numberOfRows);
        }

        // Method for InsertRowsAbove2
        public IXLRangeRows InsertRowsAbove2(Int32 numberOfRows, bool expandRange)
        {
            // expandRange is forwarded to ClosedXML.
            return range.InsertRowsAbove(numberOfRows, expandRange);
        }

        // Method for InsertRowsBelow
        public IXLRangeRows InsertRowsBelow(Int32 numberOfRows)
        {
            return range.InsertRowsBelow(numberOfRows);
        }

        // Method for InsertRowsBelow2
        public IXLRangeRows InsertRowsBelow2(Int32 numberOfRows, bool expandRange)
        {
            // expandRange is forwarded to ClosedXML.
            return range.InsertRowsBelow(numberOfRows, expandRange);
        }

        // Method for Intersection
        public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            // Returns an address rather than cells; the predicates filter each side's cells.
            return range.Intersection(otherRange, thisRangePredicate, otherRangePredicate);
        }

        // Method for Intersects
        public bool Intersects(string rangeAddress)
        {
            // Tells whether the given address overlaps this range.
            return range.Intersects(rangeAddress);
        }

        // Method for Intersects2
        public bool Intersects2(IXLRangeBase range)
        {
            // The parameter shadows the field, as in ContainsRange.
            return this.range.Intersects(range);
        }

        // Method for IsEmpty
        public bool IsEmpty()
        {
            // Uses ClosedXML's default idea of an empty cell; IsEmpty2 lets the caller pass
            // options.
            return range.IsEmpty();
        }

        // Method for IsEmpty2
        public bool IsEmpty2(XLCellsUsedOptions options)
        {
            return range.IsEmpty(options);
        }

        // Method for IsEntireColumn
        public bool IsEntireColumn()
        {
            // Tells whether the range spans whole sheet columns.
            return range.IsEntireColumn();
        }

        // Method for IsEntireRow
        public bool IsEntireRow()
        {
            return range.IsEntireRow();
        }

        // Method for IsEntireSheet
        public bool IsEntireSheet()
        {
            return range.IsEntireSheet();
        }

        // Method for IsMerged
        public bool IsMerged()
        {
            // Tells whether the range is merged.
            return range.IsMerged();
        }

        // Method for Ranges
        public IXLRanges Ranges(string ranges)
        {
            // Returns a raw collection of the given ranges.
            return range.Ranges(ranges);
        }

        // Method for RangeUsed
        public RangeProxy RangeUsed()
        {
            // Wraps the used part of the range in a new proxy with the same helper.
            return range.RangeUsed().RangeProxy(helper);
        }

        // Method for Relative
        public IXLRangeBase Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange)
        {
            // Returns the raw result of ClosedXML's Relative for the two ranges.
            return range.Relative(sourceBaseRange, targetBaseRange);
        }

        // Method for Rows
        public IXLRangeRows Rows()
        {
            return range.Rows();
        }

        // Method for RowsA
        public IXLRangeRows RowsA(Int32 firstRow, Int32 lastRow)
        {
            // Row numbers are relative to the range.
            return range.Rows(firstRow, lastRow);
        }

        // Method for RowsB
        public IXLRangeRows RowsB(string rows)
        {
            return range.Rows(rows);
        }

        // Method for RowsC
        public IXLRangeRows RowsC(Func<IXLRangeRow, bool> predicate = null)
        {
            // Returns the rows that match the optional predicate.
            return range.Rows(predicate);
        }

        // Method for RowsUsed
        public IXLRangeRows RowsUsed()
        {
            // Returns the used rows as raw objects.
            return range.RowsUsed();
        }

        // Method for RowsUsedA
        public IXLRangeRows RowsUsedA(XLCellsUsedOptions options, Func<IXLRangeRow, bool> predicate = null)
        {
            return range.RowsUsed(options, predicate);
        }

        // Method for RowsUsedB
        public IXLRangeRows RowsUsedB(Func<IXLRangeRow, bool> predicate = null)
        {
            return range.RowsUsed(predicate);
        }

        // Method for Search
        public IXLCells Search(
        string searchText,
        System.Globalization.CompareOptions compareOptions = System.Globalization.CompareOptions.Ordinal,
        bool searchFormulae = false
        )
        {
            // Compares ordinally by default, so case must match unless the caller passes
            // IgnoreCase. Formulas are searched only when searchFormulae is true.
            return range.Search(searchText, compareOptions, searchFormulae);
        }

        // Method for Select
        public void Select()
        {
            // Marks the range as selected on its sheet.
            range.Select();
        }

        // Method for SetAutoFilter
        public IXLAutoFilter SetAutoFilter()
        {
            // Adds an autofilter over the range and returns the raw filter object.
            return range.SetAutoFilter();
        }

        /// <summary>
        /// Forwards the flag to SetAutoFilter and returns the raw autofilter object.
        /// </summary>
        public IXLAutoFilter SetAutoFilterA(bool  value)
        {
            return range.SetAutoFilter(value);
        }

        // Method for SetDataValidation
        public IXLDataValidation SetDataValidation()
        {
            // Returns a raw data-validation object for the range.
            return range.SetDataValidation();
        }

        // Method for Shrink
        public RangeProxy Shrink()
        {
            // Shrink returns a base range, so AsRange converts it before it is wrapped in a new
            // proxy; this proxy keeps its own range.
            return range.Shrink().AsRange().RangeProxy(helper);
        }

        // Method for ShrinkA
        public RangeProxy ShrinkA(Int32 shrinkCount)
        {
            // Same as Shrink, passing shrinkCount to ClosedXML.
            return range.Shrink(shrinkCount).AsRange().RangeProxy(helper);
        }

        // Method for Sort
        public RangeProxy Sort()
        {
            // Sorts the range in place; the proxy still points at the same range.
            range.Sort();
            return this;
        }

        // Method for SortA
        public RangeProxy SortA(string columnsToSortBy, XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
        {
            // Defaults are ascending order, case-insensitive matching and ignoreBlanks true, all
            // forwarded to ClosedXML.
            range.Sort(columnsToSortBy, sortOrder, matchCase, ignoreBlanks);
            return this;
        }

        // Method for SortB
        public RangeProxy SortB(Int32 columnToSortBy, XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
        {
            // The column number is relative to the range.
            range.Sort(columnToSortBy, sortOrder, matchCase, ignoreBlanks);
            return this;
        }

        // Method for SortLeftToRight
        public RangeProxy SortLeftToRight(XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
        {
            // Sorts the range's columns left to right in place.
            range.SortLeftToRight(sortOrder, matchCase, ignoreBlanks);
            return this;
        }

        // Method for SurroundingCells
        public IXLCells SurroundingCells(Func<IXLCell, bool> predicate = null)
        {
            // Returns the raw cells surrounding the range, filtered by the optional predicate.
            return range.SurroundingCells(predicate);
        }

        // Method for Transpose
        public void Transpose(XLTransposeOptions transposeOption)
        {
            // Transposes the range in place with the given option.
            range.Transpose(transposeOption);
        }

        // Method for Union
        public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            // Returns the raw cells of both ranges, each filtered by its own optional predicate.
            return range.Union(otherRange, thisRangePredicate, otherRangePredicate);
        }

        // Method for Unmerge
        public RangeProxy Unmerge()
        {
            // Unmerge returns the range, which is wrapped in a fresh proxy with the same helper.
            return range.Unmerge().RangeProxy(helper);
        }

        /// <summary>
        /// Read-only twin of Style.
        /// </summary>
        public IXLStyle GetStyle
        {
            get {  return range.Style; }
          
        }




        // Method for SetFontBold
        public RangeProxy SetFontBold(bool lStyle)
        {
            // Same as setting FontBold, but returns the proxy for chaining.
            range.Style.Font.Bold = lStyle;
            return this;
        }

        // Method for SetFontItalic
        public RangeProxy SetFontItalic(bool lStyle)
        {
            // Same as setting FontItalic, but returns the proxy for chaining.
            range.Style.Font.Italic = lStyle;
            return this;
        }

        /// <summary>
        /// Sets only the perimeter, through OutsideBorder, like SetOutsideBorder but taking an int.
        /// Unlike SetBorderStyle, it leaves the separate top, bottom, left and right settings
        /// alone.
        /// </summary>
        public RangeProxy SetBorders(int  borderStyle)
        {

            // Like the other border setters, this one takes the 0 to 13 host codes.
            this.range.Style.Border.OutsideBorder = ConvertToBorderStyle(borderStyle);

            return this;
        }

    }

}
