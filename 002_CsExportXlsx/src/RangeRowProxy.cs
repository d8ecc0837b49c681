/*
 * Wraps one ClosedXML range row together with a csExportHelper and forwards almost every member to
 * the wrapped IXLRangeRow, so reads and writes act directly on the workbook. Style setters named
 * Set... change the row's style and return the same proxy, so calls can be chained. Members that
 * produce another row, range or cell pass the result through the RangeRowProxy, RangeProxy or
 * CellProxy extension with the stored helper, so proxies derived from this one carry the same
 * helper. Each variant of a ClosedXML overload gets its own name with an A, B or C suffix.
 * Enum-typed settings can also be given as plain byte or int codes, which are cast to the
 * ClosedXML enum.
 */
namespace CsExportXlsx
{
    using System;
    using System.Linq;
    using VfpSharp;
    using ClosedXML.Excel;
    using System.Data.SqlTypes;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Data.Common;

    /// <summary>
    /// Holds no state of its own beyond the wrapped row and the helper; all formatting and content
    /// live in the ClosedXML workbook.
    /// </summary>
    public class RangeRowProxy
    {
        /// <summary>
        /// Stays null when the helper-only constructor is used; nearly every member dereferences
        /// it, so it must be assigned before use.
        /// </summary>
        private IXLRangeRow rangeRow;
        /// <summary>
        /// Fixed at construction and handed on unchanged to every proxy this class creates,
        /// including ones for rows, ranges and cells.
        /// </summary>
        private readonly csExportHelper helper;
        public csExportHelper GetHelper() => helper;
        private RangeRowProxy()
        {
        }

        /// <summary>
        /// Leaves the wrapped row unset, so ProxyObject has to be assigned before any member that
        /// touches the row is called, or a NullReferenceException follows.
        /// </summary>
        public RangeRowProxy(csExportHelper _helper)
        {
            helper = _helper;
        }

        public RangeRowProxy(csExportHelper _helper, IXLRangeRow _rangeRow)
        {
            rangeRow = _rangeRow;
            helper = _helper;
        }

        /// <summary>
        /// Same result as the two-argument constructor, offered as a static factory.
        /// </summary>
        public static RangeRowProxy GetInstance(csExportHelper _helper, IXLRangeRow _rangeRow)
        {
            return new RangeRowProxy(_helper, _rangeRow);
        }

        /// <summary>
        /// Assigning a new row retargets this proxy in place; the helper is kept, so one proxy can
        /// be reused for several rows.
        /// </summary>
        public IXLRangeRow ProxyObject
        {
            get { return rangeRow; }
            set { rangeRow = value; }
        }

        public IXLWorksheet Worksheet { get { return rangeRow.Worksheet; } }

        /// <summary>
        /// Write-only: the value is given to the whole row, and nothing here reads it back.
        /// </summary>
        public XLCellValue Value
        {
            set { rangeRow.Value = value; }
        }

        public string FormulaA1
        {
            set { rangeRow.FormulaA1 = value; }
        }

        public string FormulaArrayA1
        {
            set { rangeRow.FormulaArrayA1 = value; }
        }

        public string FormulaR1C1
        {
            set { rangeRow.FormulaR1C1 = value; }
        }

        public IXLStyle Style
        {
            get { return rangeRow.Style; }
            set { rangeRow.Style = value; }
        }

        public bool ShareString
        {
            set { rangeRow.ShareString = value; }
        }

        /// <summary>
        /// Returns the hyperlink collection of the entire worksheet, not only the links inside this
        /// row.
        /// </summary>
        public IXLHyperlinks Hyperlinks { get { return rangeRow.Worksheet.Hyperlinks; } }

        public IXLRangeAddress RangeAddress { get { return rangeRow.RangeAddress; } }

        public IXLRangeRow AsRangeRow()
        {
            return rangeRow;
        }

        /// <summary>
        /// Parses the string with XLColor.FromHtml and returns this proxy for chaining; a string
        /// that FromHtml cannot parse fails here.
        /// </summary>
        public RangeRowProxy SetBackGroundColor(string cHexValue)
        {
            rangeRow.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        public RangeRowProxy SetFontColor(string cHexValue)
        {
            rangeRow.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        /// <summary>
        /// The getter converts the fill's System.Drawing.Color with ColorTranslator.ToHtml, so it
        /// returns that method's format rather than the exact string that was set.
        /// </summary>
        public string BackgroundColor
        {
            get
            {
                return System.Drawing.ColorTranslator.ToHtml(rangeRow.Style.Fill.BackgroundColor.Color);
            }
            set
            {
                rangeRow.Style.Fill.BackgroundColor = XLColor.FromHtml(value);
            }
        }

        /// <summary>
        /// The byte is cast straight to XLAlignmentVerticalValues with no range check, so the
        /// caller must pass the numeric value of the wanted enum member; a number with no member is
        /// stored as an undefined enum value.
        /// </summary>
        public RangeRowProxy SetVerticalAlignment(byte value)
        {
            rangeRow.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        /// <summary>
        /// Same rule as the vertical variant: the byte must equal the numeric value of an
        /// XLAlignmentHorizontalValues member.
        /// </summary>
        public RangeRowProxy SetHorizontalAlignment(byte value)
        {
            rangeRow.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }

        public string NumberFormat
        {
            get { return rangeRow.Style.NumberFormat.Format; }
            set { rangeRow.Style.NumberFormat.Format = value; }
        }

        /// <summary>
        /// Works on the built-in format id, while NumberFormat above works on a custom format
        /// string; both edit the same NumberFormat object of the row style.
        /// </summary>
        public int NumberFormatId
        {
            get { return rangeRow.Style.NumberFormat.NumberFormatId; }
            set { rangeRow.Style.NumberFormat.NumberFormatId = value; }
        }

        /// <summary>
        /// DateFormat is a separate view of the number format in ClosedXML, so a date pattern set
        /// here applies to the same cells as NumberFormat.
        /// </summary>
        public string DateFormat
        {
            get { return rangeRow.Style.DateFormat.Format; }
            set { rangeRow.Style.DateFormat.Format = value; }
        }

        public bool FontBold
        {
            get { return rangeRow.Style.Font.Bold; }
            set { rangeRow.Style.Font.Bold = value; }
        }

        public bool FontItalic
        {
            get { return rangeRow.Style.Font.Italic; }
            set { rangeRow.Style.Font.Italic = value; }
        }

        public bool FontStrikethrough
        {
            get { return rangeRow.Style.Font.Strikethrough; }
            set { rangeRow.Style.Font.Strikethrough = value; }
        }

        /// <summary>
        /// Exposes the underline enum as a number: the getter casts through byte to int and the
        /// setter casts the int back without validation, so only the numeric values of
        /// XLFontUnderlineValues members make sense.
        /// </summary>
        public int FontUnderline
        {
            get { return (byte)rangeRow.Style.Font.Underline; }
            set { rangeRow.Style.Font.Underline = (XLFontUnderlineValues)value; }
        }

        public string FontName
        {
            get { return rangeRow.Style.Font.FontName; }
            set { rangeRow.Style.Font.FontName = value; }
        }

        public double FontSize
        {
            get { return rangeRow.Style.Font.FontSize; }
            set { rangeRow.Style.Font.FontSize = value; }
        }

        /// <summary>
        /// The getter truncates the double toward zero, e.g. a size of 10.5 reads as 10; the setter
        /// widens the int, so 11 is stored as 11.0.
        /// </summary>
        public int FontSizeInt
        {
            get { return (int)rangeRow.Style.Font.FontSize; }
            set { rangeRow.Style.Font.FontSize = value; }
        }

        /// <summary>
        /// Thin passthrough giving direct cell access; unlike FirstCell and LastCell it returns the
        /// raw IXLCell, not a CellProxy.
        /// </summary>
        public IXLCell Cell(int columnNumber)
        {
            return rangeRow.Cell(columnNumber);
        }

        public IXLCell CellA(string columnLetter)
        {
            return rangeRow.Cell(columnLetter);
        }

        public IXLCells Cells(string cellsInRow)
        {
            return rangeRow.Cells(cellsInRow);
        }

        /// <summary>
        /// Takes two column numbers; CellsB takes the same bounds as column letters, and Cells
        /// takes a single text range of columns.
        /// </summary>
        public IXLCells CellsA(int firstColumn, int lastColumn)
        {
            return rangeRow.Cells(firstColumn, lastColumn);
        }

        public IXLCells CellsB(string firstColumn, string lastColumn)
        {
            return rangeRow.Cells(firstColumn, lastColumn);
        }

        public IXLCells InsertCellsAfter(int numberOfColumns)
        {
            return rangeRow.InsertCellsAfter(numberOfColumns);
        }

        /// <summary>
        /// The expandRange flag is forwarded to ClosedXML, which uses it to decide whether this row
        /// grows to cover the inserted cells.
        /// </summary>
        public IXLCells InsertCellsAfterA(int numberOfColumns, bool expandRange)
        {
            return rangeRow.InsertCellsAfter(numberOfColumns, expandRange);
        }

        public IXLCells InsertCellsBefore(int numberOfColumns)
        {
            return rangeRow.InsertCellsBefore(numberOfColumns);
        }

        public IXLCells InsertCellsBeforeA(int numberOfColumns, bool expandRange)
        {
            return rangeRow.InsertCellsBefore(numberOfColumns, expandRange);
        }

        /// <summary>
        /// Returns the raw inserted rows from ClosedXML without wrapping them in proxies.
        /// </summary>
        public IXLRangeRows InsertRowsAbove(int numberOfRows)
        {
            return rangeRow.InsertRowsAbove(numberOfRows);
        }

        public IXLRangeRows InsertRowsAboveA(int numberOfRows, bool expandRange)
        {
            return rangeRow.InsertRowsAbove(numberOfRows, expandRange);
        }

        public IXLRangeRows InsertRowsBelow(int numberOfRows)
        {
            return rangeRow.InsertRowsBelow(numberOfRows);
        }

        public IXLRangeRows InsertRowsBelowA(int numberOfRows, bool expandRange)
        {
            return rangeRow.InsertRowsBelow(numberOfRows, expandRange);
        }

        /// <summary>
        /// Removes the row from the sheet, yet this proxy keeps its reference to the deleted row,
        /// so later calls through it act on a row that is gone.
        /// </summary>
        public void Delete()
        {
            rangeRow.Delete();
        }

        /// <summary>
        /// Variant of Delete whose shift direction for the surrounding cells is passed on to
        /// ClosedXML.
        /// </summary>
        public void DeleteA(XLShiftDeletedCells shiftDeleteCells)
        {
            rangeRow.Delete(shiftDeleteCells);
        }

        public int RowNumber()
        {
            return rangeRow.RowNumber();
        }

        public int CellCount()
        {
            return rangeRow.CellCount();
        }

        /// <summary>
        /// The returned proxy wraps the copy at the target, not this row; this proxy stays on the
        /// source.
        /// </summary>
        public RangeRowProxy CopyTo(IXLCell target)
        {
            return rangeRow.CopyTo(target).RangeRowProxy(helper);
        }

        public RangeRowProxy CopyToA(IXLRangeBase target)
        {
            return rangeRow.CopyTo(target).RangeRowProxy(helper);
        }

        /// <summary>
        /// Both sort methods wrap the row ClosedXML returns in a fresh proxy with the same helper.
        /// </summary>
        public RangeRowProxy Sort()
        {
            return rangeRow.Sort().RangeRowProxy(helper);
        }

        /// <summary>
        /// Defaults: ascending order, case-insensitive matching and blanks ignored, all forwarded
        /// as given.
        /// </summary>
        public RangeRowProxy SortLeftToRight(XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
        {
            return rangeRow.SortLeftToRight(sortOrder, matchCase, ignoreBlanks).RangeRowProxy(helper);
        }

        /// <summary>
        /// Builds a new proxy over the sub-row that ClosedXML returns for the start and end bounds;
        /// this proxy is not changed.
        /// </summary>
        public RangeRowProxy Row(int start, int end)
        {
            return rangeRow.Row(start, end).RangeRowProxy(helper);
        }

        public RangeRowProxy RowA(IXLCell start, IXLCell end)
        {
            return rangeRow.Row(start, end).RangeRowProxy(helper);
        }

        public IXLRangeRows Rows(string rows)
        {
            return rangeRow.Rows(rows);
        }

        /// <summary>
        /// Each RowAbove and RowBelow variant yields a new proxy; the step versions move by that
        /// many rows instead of one.
        /// </summary>
        public RangeRowProxy RowAbove()
        {
            return rangeRow.RowAbove().RangeRowProxy(helper);
        }

        public RangeRowProxy RowAboveA(int step)
        {
            return rangeRow.RowAbove(step).RangeRowProxy(helper);
        }

        public RangeRowProxy RowBelow()
        {
            return rangeRow.RowBelow().RangeRowProxy(helper);
        }

        public RangeRowProxy RowBelowA(int step)
        {
            return rangeRow.RowBelow(step).RangeRowProxy(helper);
        }

        public IXLRow WorksheetRow()
        {
            return rangeRow.WorksheetRow();
        }

        /// <summary>
        /// Defaults to XLClearOptions.All, which wipes contents and formatting alike; pass a
        /// narrower option to keep styles.
        /// </summary>
        public RangeRowProxy Clear(XLClearOptions clearOptions = XLClearOptions.All)
        {
            return rangeRow.Clear(clearOptions).RangeRowProxy(helper);
        }

        /// <summary>
        /// Unlike most row-returning members this hands back the raw IXLRangeRow, so the result has
        /// to be wrapped by the caller if proxy members are needed.
        /// </summary>
        public IXLRangeRow RowUsed(XLCellsUsedOptions options = XLCellsUsedOptions.AllContents)
        {
            return rangeRow.RowUsed(options);
        }

        /// <summary>
        /// Merge, MergeA and Unmerge return a RangeProxy rather than a RangeRowProxy, since
        /// ClosedXML returns a general range here.
        /// </summary>
        public RangeProxy Merge()
        {
            return rangeRow.Merge().RangeProxy(helper);
        }

        public RangeProxy MergeA(bool checkIntersect)
        {
            return rangeRow.Merge(checkIntersect).RangeProxy(helper);
        }

        public RangeProxy Unmerge()
        {
            return rangeRow.Unmerge().RangeProxy(helper);
        }

        /// <summary>
        /// The A, B and C variants narrow the used cells by an option set, a predicate, or both.
        /// </summary>
        public IXLCells CellsUsed()
        {
            return rangeRow.CellsUsed();
        }

        public IXLCells CellsUsedA(XLCellsUsedOptions options)
        {
            return rangeRow.CellsUsed(options);
        }

        public IXLCells CellsUsedB(Func<IXLCell, bool> predicate)
        {
            return rangeRow.CellsUsed(predicate);
        }

        public IXLCells CellsUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return rangeRow.CellsUsed(options, predicate);
        }

        /// <summary>
        /// Defaults to an ordinal compare over cell values only; set searchFormulae to true to
        /// match against formula text as well.
        /// </summary>
        public IXLCells Search(string searchText, CompareOptions compareOptions = CompareOptions.Ordinal, bool searchFormulae = false)
        {
            return rangeRow.Search(searchText, compareOptions, searchFormulae);
        }

        /// <summary>
        /// Every first and last cell member wraps the ClosedXML result in a CellProxy with the
        /// stored helper.
        /// </summary>
        public CellProxy FirstCell()
        {
            return rangeRow.FirstCell().CellProxy(helper);
        }

        /// <summary>
        /// Suffixes follow the same pattern as CellsUsed: A takes options, B a predicate, C both.
        /// </summary>
        public CellProxy FirstCellUsed()
        {
            return rangeRow.FirstCellUsed().CellProxy(helper);
        }

        public CellProxy FirstCellUsedA(XLCellsUsedOptions options)
        {
            return rangeRow.FirstCellUsed(options).CellProxy(helper);
        }

        public CellProxy FirstCellUsedB(Func<IXLCell, bool> predicate)
        {
            return rangeRow.FirstCellUsed(predicate).CellProxy(helper);
        }

        public CellProxy FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return rangeRow.FirstCellUsed(options, predicate).CellProxy(helper);
        }

        public CellProxy LastCell()
        {
            return rangeRow.LastCell().CellProxy(helper);
        }

        public CellProxy LastCellUsed()
        {
            return rangeRow.LastCellUsed().CellProxy(helper);
        }

        public CellProxy LastCellUsedA(XLCellsUsedOptions options)
        {
            return rangeRow.LastCellUsed(options).CellProxy(helper);
        }

        public CellProxy LastCellUsedB(Func<IXLCell, bool> predicate)
        {
            return rangeRow.LastCellUsed(predicate).CellProxy(helper);
        }

        public CellProxy LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return rangeRow.LastCellUsed(options, predicate).CellProxy(helper);
        }

        /// <summary>
        /// The three Contains variants take an address string, a range or a single cell, each
        /// forwarded as given.
        /// </summary>
        public bool Contains(string rangeAddress)
        {
            return rangeRow.Contains(rangeAddress);
        }

        public bool ContainsA(IXLRangeBase range)
        {
            return rangeRow.Contains(range);
        }

        public bool ContainsB(IXLCell cell)
        {
            return rangeRow.Contains(cell);
        }

        public bool Intersects(string rangeAddress)
        {
            return rangeRow.Intersects(rangeAddress);
        }

        public bool IntersectsA(IXLRangeBase range)
        {
            return rangeRow.Intersects(range);
        }

        /// <summary>
        /// Adds this row to the named range and wraps the range ClosedXML returns in a RangeProxy;
        /// the A and B variants add a scope and a comment.
        /// </summary>
        public RangeProxy AddToNamed(string rangeName)
        {
            return rangeRow.AddToNamed(rangeName).RangeProxy(helper);
        }

        public RangeProxy AddToNamedA(string rangeName, XLScope scope)
        {
            return rangeRow.AddToNamed(rangeName, scope).RangeProxy(helper);
        }

        public RangeProxy AddToNamedB(string rangeName, XLScope scope, string comment)
        {
            return rangeRow.AddToNamed(rangeName, scope, comment).RangeProxy(helper);
        }

        public void DeleteComments()
        {
            rangeRow.DeleteComments();
        }

        /// <summary>
        /// Returns the raw IXLRangeBase from ClosedXML, so the proxy's chainable style setters are
        /// not available on the result.
        /// </summary>
        public IXLRangeBase SetValue(XLCellValue value)
        {
            return rangeRow.SetValue(value);
        }

        /// <summary>
        /// Wraps this row's range view in a RangeProxy with the same helper.
        /// </summary>
        public RangeProxy AsRange()
        {
            return rangeRow.AsRange().RangeProxy(helper);
        }

        public bool IsMerged()
        {
            return rangeRow.IsMerged();
        }

        public bool IsEmpty()
        {
            return rangeRow.IsEmpty();
        }

        public bool IsEmptyA(XLCellsUsedOptions options)
        {
            return rangeRow.IsEmpty(options);
        }

        public bool IsEntireColumn()
        {
            return rangeRow.IsEntireColumn();
        }

        public bool IsEntireRow()
        {
            return rangeRow.IsEntireRow();
        }

        public bool IsEntireSheet()
        {
            return rangeRow.IsEntireSheet();
        }

        public IXLPivotTable CreatePivotTable(IXLCell targetCell, string name)
        {
            return rangeRow.CreatePivotTable(targetCell, name);
        }

        public IXLAutoFilter SetAutoFilter()
        {
            return rangeRow.SetAutoFilter();
        }

        public IXLAutoFilter SetAutoFilterA(bool value)
        {
            return rangeRow.SetAutoFilter(value);
        }

        public IXLDataValidation GetDataValidation()
        {
            return rangeRow.GetDataValidation();
        }

        public IXLDataValidation CreateDataValidation()
        {
            return rangeRow.CreateDataValidation();
        }

        public IXLDataValidation SetDataValidation()
        {
            return rangeRow.SetDataValidation();
        }

        public IXLConditionalFormat AddConditionalFormat()
        {
            return rangeRow.AddConditionalFormat();
        }

        public void Select()
        {
            rangeRow.Select();
        }

        /// <summary>
        /// Grow and Shrink return raw ranges and leave this proxy on its original row.
        /// </summary>
        public IXLRangeBase Grow()
        {
            return rangeRow.Grow();
        }

        public IXLRangeBase GrowA(int growCount)
        {
            return rangeRow.Grow(growCount);
        }

        public IXLRangeBase Shrink()
        {
            return rangeRow.Shrink();
        }

        public IXLRangeBase ShrinkA(int shrinkCount)
        {
            return rangeRow.Shrink(shrinkCount);
        }

        /// <summary>
        /// Both predicates default to null and are forwarded as null; the result is an address, not
        /// a set of cells.
        /// </summary>
        public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            return rangeRow.Intersection(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public IXLCells SurroundingCells(Func<IXLCell, bool> predicate = null)
        {
            return rangeRow.SurroundingCells(predicate);
        }

        public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            return rangeRow.Union(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
        {
            return rangeRow.Difference(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public IXLRangeBase Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange)
        {
            return rangeRow.Relative(sourceBaseRange, targetBaseRange);
        }

        /// <summary>
        /// Returns the same style object as the Style property.
        /// </summary>
        public IXLStyle GetStyle { get { return rangeRow.Style; } }

        /// <summary>
        /// Same effect as the FontBold setter, but returns this proxy so it can be chained with
        /// other Set... calls.
        /// </summary>
        public RangeRowProxy SetRangeFontBold(bool lStyle)
        {
            rangeRow.Style.Font.Bold = lStyle;
            return this;
        }

        public RangeRowProxy SetRangeFontItalic(bool lStyle)
        {
            rangeRow.Style.Font.Italic = lStyle;
            return this;
        }

        /// <summary>
        /// Sets only the outside border of the row range; the int is cast to XLBorderStyleValues
        /// with no range check, so it must equal the numeric value of an enum member.
        /// </summary>
        public RangeRowProxy SetRangeBorders(int borderStyle)
        {
            rangeRow.Style.Border.OutsideBorder = (XLBorderStyleValues)borderStyle;
            return this;
        }

        /// <summary>
        /// Each single-side setter casts the int the same way as SetRangeBorders and changes just
        /// that one edge.
        /// </summary>
        public RangeRowProxy SetBottomBorder(int borderStyle)
        {
            rangeRow.Style.Border.BottomBorder = (XLBorderStyleValues)borderStyle;
            return this;
        }

        public RangeRowProxy SetTopBorder(int borderStyle)
        {
            rangeRow.Style.Border.TopBorder = (XLBorderStyleValues)borderStyle;
            return this;
        }

        public RangeRowProxy SetLeftBorder(int borderStyle)
        {
            rangeRow.Style.Border.LeftBorder = (XLBorderStyleValues)borderStyle;
            return this;
        }

        public RangeRowProxy SetRightBorder(int borderStyle)
        {
            rangeRow.Style.Border.RightBorder = (XLBorderStyleValues)borderStyle;
            return this;
        }
    }
}
