/*
 * Wraps one ClosedXML range column together with a csExportHelper, so callers work through a
 * single object that carries the helper along. Nearly every member forwards straight to the
 * wrapped IXLRangeColumn. Results that are a single column, cell, range, table, worksheet or
 * worksheet column are wrapped again through extension methods that receive the same helper, so it
 * passes down every navigation chain. Other results, such as cell collections, column sets and
 * data validations, come back as raw ClosedXML objects and leave the proxy chain. Every member
 * that touches the column needs it set first, either by the two-argument constructor or through
 * ProxyObject.
 */
using System;
using ClosedXML.Excel;

namespace CsExportXlsx
{
	public class RangeColumnProxy
	{
		/// <summary>
		/// The wrapped column that every member reads or writes; it stays null after the
		/// helper-only constructor until ProxyObject is assigned.
		/// </summary>
		private IXLRangeColumn rangeColumn;
		/// <summary>
		/// Handed to each proxy this class creates, so chained proxies share one helper instance.
		/// </summary>
		private csExportHelper helper;

		public csExportHelper GetHelper()
		{
			return helper;
		}

		/// <summary>
		/// Private, so outside code cannot build a proxy that has no helper.
		/// </summary>
		private RangeColumnProxy() { }
		/// <summary>
		/// Leaves rangeColumn null; assign ProxyObject before calling any forwarding member.
		/// </summary>
		public RangeColumnProxy(csExportHelper _helper) 
		{
			helper = _helper;
		}
		public RangeColumnProxy(csExportHelper _helper, IXLRangeColumn _rangeColumn)
		{
			rangeColumn = _rangeColumn;
			helper = _helper;
		}
		/// <summary>
		/// Same result as the two-argument constructor, offered as a static factory.
		/// </summary>
		public static RangeColumnProxy GetInstance(csExportHelper _helper, IXLRangeColumn _rangeColumn)
		{
			return new RangeColumnProxy(_helper, _rangeColumn);
		}
		//property
		public IXLRangeColumn ProxyObject
		{
			// Replacing the column retargets every later call on this proxy while keeping the same
			// helper.
			get{ return rangeColumn; }
			set{ rangeColumn = value; }
		}
		public WorkSheetProxy Worksheet
		{
			// Climbs to the owning worksheet and wraps it with this helper, building a new
			// WorkSheetProxy on each read.
			get { return rangeColumn.Worksheet.WorkSheetProxy(helper); }
		}
		public XLCellValue Value
		{
			set { rangeColumn.Value = value; }
		}
		public string FormulaA1
		{
			// The formula properties are write-only; FormulaA1 and FormulaR1C1 take the two
			// reference notations, and FormulaArrayA1 sets an array formula.
			set { rangeColumn.FormulaA1 = value; }
		}
		public string FormulaArrayA1
		{
			set { rangeColumn.FormulaArrayA1 = value; }
		}
		public string FormulaR1C1
		{
			set { rangeColumn.FormulaR1C1 = value; }
		}
		public IXLStyle Style
		{
			get { return rangeColumn.Style; }
			set { rangeColumn.Style = value; }
		}
		public bool ShareString
		{
			set { rangeColumn.ShareString = value; }
		}
		public IXLHyperlinks Hyperlinks
		{
			// Returns the hyperlinks of the whole worksheet, not only those inside this column.
			get { return rangeColumn.Worksheet.Hyperlinks; }
		}
		public IXLRangeAddress RangeAddress
		{
			get { return rangeColumn.RangeAddress; }
		}
		//method
		public IXLRangeColumn AsRangeColumn()
		{
			return rangeColumn;
		}
		public RangeColumnProxy SetBackGroundColor(string cHexValue)
		{
			// XLColor.FromHtml parses the string, e.g. "#FF0000" for red. Returning this allows
			// chains such as SetBackGroundColor("#FF0000").SetFontColor("#FFFFFF").
			rangeColumn.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
			return this;
		}
		public RangeColumnProxy SetFontColor(string cHexValue)
		{
			rangeColumn.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
			return this;
		}
		public string BackgroundColor
		{
			// Converts the fill's System.Drawing.Color back to an HTML color string, the same kind
			// of text the setter parses.
			get { return System.Drawing.ColorTranslator.ToHtml(rangeColumn.Style.Fill.BackgroundColor.Color); }
			set {rangeColumn.Style.Fill.BackgroundColor = XLColor.FromHtml(value);}
		}
		public RangeColumnProxy SetVerticalAlignment(byte value)
		{
			// The byte is cast directly to the enum, so it must equal the member's underlying
			// value; the cast itself does not reject a number that matches no member.
			rangeColumn.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
			return this;
		}
		public RangeColumnProxy SetHorizontalAlignment(byte value)
		{
			// Uses the same direct byte-to-enum cast as the vertical setter, this time for
			// XLAlignmentHorizontalValues.
			rangeColumn.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
			return this;
		}
		public string NumberFormat
		{
			get { return rangeColumn.Style.NumberFormat.Format; }
			set { rangeColumn.Style.NumberFormat.Format = value;}
		}
		public int NumberFormatId
		{
			// Chooses a built-in Excel format by its numeric id, while NumberFormat sets a custom
			// format string on the same style.
			get { return rangeColumn.Style.NumberFormat.NumberFormatId; }
			set{ rangeColumn.Style.NumberFormat.NumberFormatId = value; }
		}
		public string DateFormat
		{
			// Writes the style's date format string, which is kept apart from NumberFormat.
			get { return rangeColumn.Style.DateFormat.Format; }
			set { rangeColumn.Style.DateFormat.Format = value; }
		}
		public bool FontBold
		{
			get { return rangeColumn.Style.Font.Bold; }
			set { rangeColumn.Style.Font.Bold = value; }
		}
		public bool FontItalic
		{
			get { return rangeColumn.Style.Font.Italic; }
			set { rangeColumn.Style.Font.Italic= value; }
		}
		public bool FontStrikethrough
		{
			get { return rangeColumn.Style.Font.Strikethrough; }
			set { rangeColumn.Style.Font.Strikethrough = value; }
		}
		public int FontUnderline
		{
			// The enum is narrowed to byte and then widened to int. The setter casts the int
			// straight back, so callers use the enum's numeric values.
			get { return (byte)rangeColumn.Style.Font.Underline; }
			set { rangeColumn.Style.Font.Underline = (XLFontUnderlineValues)value; }
		}
		public string FontName
		{
			get{ return rangeColumn.Style.Font.FontName; }
			set { rangeColumn.Style.Font.FontName = value; }
		}
		public double FontSize
		{
			get { return rangeColumn.Style.Font.FontSize; }
			set { rangeColumn.Style.Font.FontSize = value; }
		}
		public int FontSizeInt
		{
			// The int cast truncates, so a size of 10.5 reads as 10. Setting through this property
			// can store only whole-number sizes.
			get { return (int)rangeColumn.Style.Font.FontSize; }
			set { rangeColumn.Style.Font.FontSize = (double)value; }
		}
		
		//row
		public CellProxy Cell(int rowNumber)
		{
			// The row number counts from the top of this range column and starts at 1, not at the
			// worksheet row.
			return rangeColumn.Cell(rowNumber).CellProxy(helper);
		}
		public IXLCells Cells()
		{
			return rangeColumn.Cells();
		}
		/// <summary>
		/// Each lettered variant forwards a different Cells overload. This one takes a text
		/// selection of rows within the column.
		/// </summary>
		public IXLCells CellsA(string cellsInColumn)
		{
			return rangeColumn.Cells(cellsInColumn);
		}
		public IXLCells CellsB(int firstRow, int lastRow)
		{
			// firstRow and lastRow are also relative to the top of this range column.
			return rangeColumn.Cells(firstRow, lastRow);
		}
		public IXLCells CellsD(bool usedCellsOnly)
		{
			return rangeColumn.Cells(usedCellsOnly);
		}
		public IXLCells CellsE(bool usedCellsOnly, XLCellsUsedOptions options)
		{
			return rangeColumn.Cells(usedCellsOnly, options);
		}
		public IXLCells CellsF(Func<IXLCell, bool>  predicate)
		{
			return rangeColumn.Cells(predicate);
		}
		public IXLRangeColumns InsertColumnsAfter(int numberOfColumns)
		{
			// Inserted columns come back as a raw IXLRangeColumns, unlike the single-column
			// results that get wrapped.
			return rangeColumn.InsertColumnsAfter(numberOfColumns);
		}
		public IXLRangeColumns InsertColumnsAfterA(int numberOfColumns , bool expandRange)
		{
			return rangeColumn.InsertColumnsAfter(numberOfColumns,expandRange);
		}
		public IXLRangeColumns InsertColumnsBefore(int numberOfColumns)
		{
			return rangeColumn.InsertColumnsBefore(numberOfColumns);
		}
		public IXLRangeColumns InsertColumnsBeforeA(int numberOfColumns, bool expandRange)
		{
			return rangeColumn.InsertColumnsBefore(numberOfColumns,expandRange);
		}
		public IXLCells InsertCellsAbove(int numberOfRows)
		{
			// Inserts blank cells and shifts the existing cells down. The A variants let the
			// caller say whether this range grows to include them.
			return rangeColumn.InsertCellsAbove(numberOfRows);
		}
		public IXLCells InsertCellsAboveA(int numberOfRows, bool expandRange)
		{
			return rangeColumn.InsertCellsAbove(numberOfRows, expandRange);
		}
		public IXLCells InsertCellsBelow(int numberOfRows)
		{
			return rangeColumn.InsertCellsBelow(numberOfRows);
		}
		public IXLCells InsertCellsBelowA(int numberOfRows, bool expandRange)
		{
			return rangeColumn.InsertCellsBelow(numberOfRows, expandRange);
		}
		public void Delete()
		{
			rangeColumn.Delete();
		}
		public void DeleteA(XLShiftDeletedCells shiftDeleteCells)
		{
			// Delete uses ClosedXML's default shift, while DeleteA lets the caller choose how the
			// remaining cells move.
			rangeColumn.Delete(shiftDeleteCells);
		}
		public int ColumnNumber()
		{
			return rangeColumn.ColumnNumber();	
		}
		public string ColumnLetter()
		{
			return rangeColumn.ColumnLetter();
		}
		public int CellCount()
		{
			return rangeColumn.CellCount();
		}
		public RangeColumnProxy CopyTo(IXLCell target)
		{
			// Wraps the copied column at the target with the same helper, so later calls on the
			// result act on the copy, not the source.
			return rangeColumn.CopyTo(target).RangeColumnProxy(helper);
		}
		public RangeColumnProxy CopyToA(IXLRangeBase target)
		{
			return rangeColumn.CopyTo(target).RangeColumnProxy(helper);
		}
		public RangeColumnProxy Sort(XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
		{
			// Defaults to ascending order, case-insensitive, with blanks ignored. The sorted
			// result is wrapped in a new proxy.
			return rangeColumn.Sort(sortOrder, matchCase, ignoreBlanks).RangeColumnProxy(helper);
		}
		public RangeColumnProxy Column(int start, int end)
		{
			// Narrows to the part of this column between the given rows and wraps it with the same
			// helper.
			return rangeColumn.Column(start, end).RangeColumnProxy(helper);
		}
		public RangeColumnProxy ColumnA(IXLCell start, IXLCell end)
		{
			return rangeColumn.Column(start, end).RangeColumnProxy(helper);
		}
		public IXLRangeColumns Columns(string columns)
		{
			return rangeColumn.Columns(columns);
		}
		public RangeColumnProxy ColumnLeft()
		{
			// Moves to the neighbouring column; the A variants move by step columns instead of
			// one.
			return rangeColumn.ColumnLeft().RangeColumnProxy(helper);
		}
		public RangeColumnProxy ColumnLeftA(int step)
		{
			return rangeColumn.ColumnLeft(step).RangeColumnProxy(helper);
		}
		public RangeColumnProxy ColumnRight()
		{
			return rangeColumn.ColumnRight().RangeColumnProxy(helper);
		}
		public RangeColumnProxy ColumnRightA(int step)
		{
			return rangeColumn.ColumnRight(step).RangeColumnProxy(helper);
		}
		public ColumnProxy WorksheetColumn()
		{
			// Widens from this range to the full worksheet column that contains it.
			return rangeColumn.WorksheetColumn().ColumnProxy(helper);
		}
		public TableProxy AsTable()
		{
			// AsTable gives a table view over the range, while CreateTable adds a table to the
			// worksheet. The name overloads set the table's name.
			return rangeColumn.AsTable().TableProxy(helper);
		}
		public TableProxy AsTableA(string name)
		{
			return rangeColumn.AsTable(name).TableProxy(helper);
		}
		public TableProxy CreateTable()
		{
			return rangeColumn.CreateTable().TableProxy(helper);
		}
		public TableProxy CreateTableA(string name)
		{
			return rangeColumn.CreateTable(name).TableProxy(helper);
		}		
		public RangeColumnProxy Clear(XLClearOptions clearOptions = XLClearOptions.All)
		{
			// With the default option this clears contents, formats and everything else ClosedXML
			// can remove.
			return rangeColumn.Clear(clearOptions).RangeColumnProxy(helper);
		}
		public RangeColumnProxy ColumnUsed(XLCellsUsedOptions options = XLCellsUsedOptions.AllContents)
		{
			// Trims the column to the span of used cells, where "used" follows options and
			// defaults to any content.
			return rangeColumn.ColumnUsed(options).RangeColumnProxy(helper);
		}
		public IXLCells CellsUsed()
		{
			// The Used variants skip empty cells; options and predicate narrow which cells count.
			return rangeColumn.CellsUsed();
		}
		public IXLCells CellsUsedA(XLCellsUsedOptions options)
		{
			return rangeColumn.CellsUsed(options);
		}
		public IXLCells CellsUsedB(Func<IXLCell, bool> predicate)
		{
			return rangeColumn.CellsUsed(predicate);
		}
		public IXLCells CellsUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
		{
			return rangeColumn.CellsUsed(options, predicate);
		}
		public IXLCells Search(string searchText, System.Globalization.CompareOptions compareOptions = System.Globalization.CompareOptions.Ordinal, bool searchFormulae = false)
		{
			// By default this compares ordinally and searches cell values; set searchFormulae to
			// look in formula text.
			return rangeColumn.Search(searchText, compareOptions, searchFormulae);
		}
		public CellProxy FirstCell()
		{
			return rangeColumn.FirstCell().CellProxy(helper);
		}
		public CellProxy FirstCellUsed()
		{
			// The FirstCellUsed and LastCellUsed variants find the edge cell by the same used-cell
			// rules and wrap it with the helper.
			return rangeColumn.FirstCellUsed().CellProxy(helper);
		}
		public CellProxy FirstCellUsedA(XLCellsUsedOptions options)
		{
			return rangeColumn.FirstCellUsed(options).CellProxy(helper);
		}
		public CellProxy FirstCellUsedB(Func<IXLCell, bool> predicate)
		{
			return rangeColumn.FirstCellUsed(predicate).CellProxy(helper);
		}
		public CellProxy FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
		{
			return rangeColumn.FirstCellUsed(options,predicate).CellProxy(helper);
		}
		public CellProxy LastCell()
		{
			return rangeColumn .LastCell().CellProxy(helper);
		}
		public CellProxy LastCellUsed()
		{
			return rangeColumn.LastCellUsed().CellProxy(helper);
		}
		public CellProxy LastCellUsedA(XLCellsUsedOptions options)
		{
			return rangeColumn.LastCellUsed(options).CellProxy(helper);
		}
		public CellProxy LastCellUsedB(Func<IXLCell, bool> predicate)
		{
			return rangeColumn.LastCellUsed(predicate).CellProxy(helper);
		}
		public CellProxy LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
		{
			return rangeColumn.LastCellUsed(options, predicate).CellProxy(helper);
		}
		public bool Contains(string rangeAddress)
		{
			// Contains requires the whole target to lie inside this column, while Intersects needs
			// only some overlap.
			return rangeColumn.Contains(rangeAddress);
		}
		public bool ContainsA(IXLRangeBase range)
		{
			return rangeColumn.Contains(range);
		}
		public bool ContainsB(IXLCell cell)
		{
			return rangeColumn.Contains(cell);
		}
		public bool Intersects(string rangeAddress)
		{
			return rangeColumn.Intersects(rangeAddress);
		}
		public bool IntersectsA(IXLRangeBase range)
		{
			return rangeColumn.Intersects(range);
		}
		public RangeProxy Unmerge()
		{
			// Merge and unmerge results come back as a general RangeProxy, not as a column proxy.
			return rangeColumn.Unmerge().RangeProxy(helper);
		}
		public RangeProxy Merge()
		{
			return rangeColumn.Merge().RangeProxy(helper);
		}
		public RangeProxy MergeA(bool checkIntersect)
		{
			return rangeColumn.Merge(checkIntersect).RangeProxy(helper);
		}		
		public RangeProxy AddToNamed(string rangeName)
		{
			// Adds this column to a named range; the scope and comment overloads forward those
			// settings to ClosedXML.
			return rangeColumn.AddToNamed(rangeName).RangeProxy(helper);
		}
		public RangeProxy AddToNamedA(string rangeName, XLScope scope)
		{
			return rangeColumn.AddToNamed(rangeName, scope).RangeProxy(helper);
		}
		public RangeProxy AddToNamedB(string rangeName, XLScope scope , string comment)
		{
			return rangeColumn.AddToNamed(rangeName, scope,comment).RangeProxy(helper);
		}
		public void DeleteComments()
		{
			rangeColumn.DeleteComments();
		}
		public IXLRangeBase SetValue(XLCellValue value)
		{
			// Returns the raw range, so chaining after this call leaves the proxy types.
			return rangeColumn.SetValue(value);
		}
		public RangeProxy AsRange()
		{
			return rangeColumn.AsRange().RangeProxy(helper);
		}
		public bool IsMerged()
		{
			return rangeColumn.IsMerged();
		}
		public bool IsEmpty()
		{
			return rangeColumn.IsEmpty();
		}
		public bool IsEmptyA(XLCellsUsedOptions options)
		{
			return rangeColumn.IsEmpty(options);
		}
		public bool IsEntireColumn()
		{
			return rangeColumn.IsEntireColumn();
		}
		public bool IsEntireRow()
		{
			return rangeColumn.IsEntireRow();
		}
		public bool IsEntireSheet()
		{
			return rangeColumn.IsEntireSheet();
		}
		public IXLPivotTable CreatePivotTable(IXLCell targetCell , string name)
		{
			// Builds a pivot table from this column's data, placed at targetCell under the given
			// name.
			return rangeColumn.CreatePivotTable(targetCell,name);
		}
		public IXLAutoFilter SetAutoFilter()
		{
			return rangeColumn.SetAutoFilter();
		}
		public IXLAutoFilter SetAutoFilterA(bool value)
		{
			return rangeColumn.SetAutoFilter(value);
		}
		public IXLDataValidation GetDataValidation()
		{
			return rangeColumn.GetDataValidation();
		}
		public IXLDataValidation CreateDataValidation()
		{
			return rangeColumn.CreateDataValidation();
		}
		public IXLConditionalFormat AddConditionalFormat()
		{
			return rangeColumn.AddConditionalFormat();
		}
		public void Select()
		{
			rangeColumn.Select();
		}
		public IXLRangeBase Grow()
		{
			// Grow and Shrink return a raw range, enlarged or reduced on each side by one cell or
			// by the given count.
			return rangeColumn.Grow();
		}
		public IXLRangeBase GrowA(int growCount)
		{
			return rangeColumn.Grow(growCount);
		}
		public IXLRangeBase Shrink()
		{
			return rangeColumn.Shrink();
		}
		public IXLRangeBase ShrinkA(int shrinkCount)
		{
			return rangeColumn.Shrink(shrinkCount);
		}
		
		public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
		{
			// A null predicate applies no filter to that side of the comparison.
			return rangeColumn.Intersection(otherRange, thisRangePredicate, otherRangePredicate);
		}
		public IXLCells SurroundingCells(Func<IXLCell, bool> predicate = null)
		{
			return rangeColumn.SurroundingCells(predicate);
		}
		public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
		{
			return rangeColumn.Union(otherRange, thisRangePredicate, otherRangePredicate);
		}
		public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool> thisRangePredicate = null, Func<IXLCell, bool> otherRangePredicate = null)
		{
			return rangeColumn.Difference(otherRange, thisRangePredicate, otherRangePredicate);
		}
		public IXLRangeBase Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange)
		{
			return rangeColumn.Relative(sourceBaseRange, targetBaseRange);
		}
		//属性帮助
		public IXLStyle GetStyle
		{
			// Read-only duplicate of the Style getter; it returns the same style object.
			get { return rangeColumn.Style; }
		}
		
	}
}
