/*
 * Wraps one ClosedXML column together with a csExportHelper and forwards styling, value, search,
 * grouping, sizing and export calls to that column. Calls that change the column in place return
 * the same proxy for chaining. Calls that reach other cells, ranges or columns wrap the ClosedXML
 * result in CellProxy, RangeProxy, RangeColumnProxy or ColumnProxy, handing on the same helper
 * either through an extension method or through the helper itself. The column reference is the
 * only state the members share. When the proxy is built with the helper alone, ProxyObject must be
 * assigned before any member that touches the column, or that member throws a
 * NullReferenceException. File export goes through ItemStyleService, while SaveAs builds a
 * separate workbook holding a copy of the column.
 */
using ClosedXML.Excel;
using System.Globalization;
using VfpLibrary.Extensions.Strings;

namespace CsExportXlsx
{
    /// <summary>
    /// Holds the wrapped column and the helper; every proxy this class creates receives the same
    /// helper instance.
    /// </summary>
    public class ColumnProxy
    {
        /// <summary>
        /// The wrapped column; it stays null after the helper-only constructor until ProxyObject is
        /// set.
        /// </summary>
        private IXLColumn coll;
        private csExportHelper helper;
        public csExportHelper GetHelper() => helper;

        /// <summary>
        /// Leaves coll null, so this proxy is usable only after ProxyObject is assigned.
        /// </summary>
        public ColumnProxy(csExportHelper _helper)
        {
            helper = _helper;
        }

        public ColumnProxy(csExportHelper _helper, IXLColumn _coll)
        {
            coll = _coll;
            helper = _helper;
        }

        /// <summary>
        /// ClosedXML column numbers start at 1, so nColumn 1 wraps column A and nColumn 3 wraps
        /// column C.
        /// </summary>
        public static ColumnProxy GetInstance(csExportHelper _helper, IXLWorksheet worksheet, int nColumn)
        {
            return new ColumnProxy(_helper, worksheet.Column(nColumn));
        }

        /// <summary>
        /// The setter retargets this proxy to another column while keeping the same helper, which
        /// lets one instance be reused across columns.
        /// </summary>
        public IXLColumn ProxyObject
        {
            get { return coll; }
            set { coll = value; }
        }

        /// <summary>
        /// Assigning replaces the column's whole style object instead of changing single
        /// properties.
        /// </summary>
        public IXLStyle Style
        {
            get { return coll.Style; }
            set { coll.Style = value; }
        }

        /// <summary>
        /// The byte is cast to the ClosedXML enum by its numeric value, with no range check, so a
        /// number that matches no enum member is passed on unchanged.
        /// </summary>
        public ColumnProxy SetVerticalAlignment(byte value)
        {
            coll.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        /// <summary>
        /// Same numeric cast as SetVerticalAlignment, here onto the horizontal alignment enum.
        /// </summary>
        public ColumnProxy SetHorizontalAlignment(byte value)
        {
            coll.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }

        public string NumberFormat
        {
            get {
                return coll.Style.NumberFormat.Format;
            }
            set {
                coll.Style.NumberFormat.Format = value;
            }
        }

        /// <summary>
        /// Sets a built-in number format by id, as an alternative to the format string in
        /// NumberFormat; both write the same NumberFormat style.
        /// </summary>
        public int NumberFormatId
        {
            get {
                return coll.Style.NumberFormat.NumberFormatId;
            }
            set {
                coll.Style.NumberFormat.NumberFormatId = value;
            }
        }

        public string DateFormat
        {
            get {
                return coll.Style.DateFormat.Format;
            }
            set {
                coll.Style.DateFormat.Format = value;
            }
        }

        public bool FontBold
        {
            get {
                return coll.Style.Font.Bold;
            }
            set {
                coll.Style.Font.Bold = value;
            }
        }

        public bool FontItalic
        {
            get {
                return coll.Style.Font.Italic;
            }
            set {
                coll.Style.Font.Italic = value;
            }
        }

        public bool FontStrikethrough
        {
            get {
                return coll.Style.Font.Strikethrough;
            }
            set {
                coll.Style.Font.Strikethrough = value;
            }
        }

        /// <summary>
        /// The getter narrows the enum to a byte before widening it to int. The setter casts any
        /// int straight to the enum without validation.
        /// </summary>
        public int FontUnderline
        {
            get {
                return (byte)coll.Style.Font.Underline;
            }
            set {
                coll.Style.Font.Underline = (XLFontUnderlineValues)value;
            }
        }

        public string FontName
        {
            get {
                return coll.Style.Font.FontName;
            }
            set {
                coll.Style.Font.FontName = value;
            }
        }

        public double FontSize
        {
            get {
                return coll.Style.Font.FontSize;
            }
            set {
                coll.Style.Font.FontSize = value;
            }
        }

        /// <summary>
        /// The getter truncates the fractional part, so a size of 10.5 reads as 10. The setter
        /// stores the whole number as a double.
        /// </summary>
        public int FontSizeInt
        {
            get {
                return (int)coll.Style.Font.FontSize;
            }
            set {
                coll.Style.Font.FontSize = value;
            }
        }

        /// <summary>
        /// The getter resolves the color against the column's worksheet and formats it with
        /// ColorTranslator.ToHtml, which may return a color name instead of a hex string for named
        /// colors. The setter parses HTML notation through XLColor.FromHtml.
        /// </summary>
        public string FontColor
        {
            get {
                return System.Drawing.ColorTranslator.ToHtml(coll.Style.Font.FontColor.ToColor(coll.Worksheet));
            }
            set {
                coll.Style.Font.FontColor = XLColor.FromHtml(value);
            }
        }

        /// <summary>
        /// Unlike FontColor, the getter reads the fill color directly without passing the
        /// worksheet.
        /// </summary>
        public string BackgroundColor
        {
            get {
                return System.Drawing.ColorTranslator.ToHtml(coll.Style.Fill.BackgroundColor.Color);
            }
            set {
                coll.Style.Fill.BackgroundColor = XLColor.FromHtml(value);
            }
        }

        /// <summary>
        /// The getter truncates the width, so 8.43 reads as 8; the setter accepts whole widths
        /// only.
        /// </summary>
        public int Width
        {
            get { return (int)coll.Width; }
            set { coll.Width = value; }
        }

        /// <summary>
        /// Read-only; the hidden state changes only through Hide and Unhide.
        /// </summary>
        public bool IsHidden
        {
            get { return coll.IsHidden; }
        }

        public int OutlineLevel
        {
            get { return coll.OutlineLevel; }
            set { coll.OutlineLevel = value; }
        }

        public IXLWorksheet Worksheet
        {
            get { return coll.Worksheet; }
        }

        /// <summary>
        /// Write-only: cell contents are read back through Cell or the GetCellAs methods instead.
        /// </summary>
        public XLCellValue Value
        {
            set { coll.Value = value; }
        }

        public string FormulaA1
        {
            set { coll.FormulaA1 = value; }
        }

        public string FormulaArrayA1
        {
            set { coll.FormulaArrayA1 = value; }
        }

        public string FormulaR1C1
        {
            set { coll.FormulaR1C1 = value; }
        }

        public bool ShareString
        {
            set { coll.ShareString = value; }
        }

        /// <summary>
        /// Returns the hyperlink collection of the whole worksheet, not only the links inside this
        /// column.
        /// </summary>
        public IXLHyperlinks Hyperlinks
        {
            get { return coll.Worksheet.Hyperlinks; }
        }

        public IXLRangeAddress RangeAddress
        {
            get { return coll.RangeAddress; }
        }

        /// <summary>
        /// The byte is cast to the XLClearOptions flags value without a check. It returns this
        /// proxy, whereas ClearA wraps ClosedXML's return value in a new proxy.
        /// </summary>
        public ColumnProxy Clear(byte clearOptions)
        {
            coll.Clear((XLClearOptions)clearOptions);
            return this;
        }

        /// <summary>
        /// Merges the entire column into one merged range and wraps it with the shared helper.
        /// </summary>
        public RangeProxy Merge()
        {
            return coll.Merge().RangeProxy(helper);
        }

        /// <summary>
        /// row is the 1-based position inside this column. Each call creates a new CellProxy, even
        /// for the same row.
        /// </summary>
        public CellProxy Cell(int row)
        {
            var oCell = coll.Cell(row);
            return new CellProxy(helper, oCell);
        }

        /// <summary>
        /// The typed setters write through SetValue and return a proxy for the cell, not the
        /// column, so a chain continues on that cell.
        /// </summary>
        public CellProxy SetString(int row, string value)
        {
            var oCell = coll.Cell(row);
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetNumber(int row, decimal value)
        {
            var oCell = coll.Cell(row);
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetInt(int row, int value)
        {
            var oCell = coll.Cell(row);
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetDateTime(int row, DateTime value)
        {
            var oCell = coll.Cell(row);
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetBool(int row, bool value)
        {
            var oCell = coll.Cell(row);
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        /// <summary>
        /// The A variants accept any cell, which need not lie in this column; from this proxy only
        /// the helper is used.
        /// </summary>
        public CellProxy SetStringA(IXLCell oCell, string value)
        {
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetNumberA(IXLCell oCell, decimal value)
        {
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetIntA(IXLCell oCell, int value)
        {
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetDateTimeA(IXLCell oCell, DateTime value)
        {
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        public CellProxy SetBoolA(IXLCell oCell, bool value)
        {
            oCell.SetValue(value);
            return new CellProxy(helper, oCell);
        }

        /// <summary>
        /// The row picks the cell within this column, and ClosedXML's GetValue does the conversion
        /// to the requested type.
        /// </summary>
        public string GetCellAsString(int row)
        {
            var oCell = coll.Cell(row);
            return oCell.GetValue<string>();
        }

        public decimal GetCellAsNumber(int row, string column)
        {
            var oCell = coll.Cell(row);
            return oCell.GetValue<decimal>();
        }

        public DateTime GetCellAsDateTime(int row, string column)
        {
            var oCell = coll.Cell(row);
            return oCell.GetValue<DateTime>();
        }

        public bool GetCellAsBool(int row, string column)
        {
            var oCell = coll.Cell(row);
            return oCell.GetValue<bool>();
        }

        //Metodos utilitarios

        public ColumnProxy SetFontColor(string cHexValue)
        {
            // Same effect as assigning FontColor, but returns this proxy so the call can be
            // chained.
            coll.Style.Font.FontColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        public ColumnProxy SetBackGroundColor(string cHexValue)
        {
            coll.Style.Fill.BackgroundColor = XLColor.FromHtml(cHexValue);
            return this;
        }

        public IXLColumn AsColumn()
        {
            return coll;
        }

        /// <summary>
        /// Passes the raw column to ItemStyleService, which performs the write; this proxy is
        /// returned unchanged for chaining.
        /// </summary>
        public ColumnProxy SaveAsXml(string fileName, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsXml(AsColumn(), fileName, useSimpleFieldName);
            return this;
        }

        /// <summary>
        /// The VFPDate and useSimpleFieldName flags are passed through to ItemStyleService
        /// unchanged.
        /// </summary>
        public ColumnProxy SaveAsTabDelimited(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsTabDelimited(AsColumn(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }

        public ColumnProxy SaveAsCsv(string fileName, bool VFPDate = false, bool useSimpleFieldName = false)
        {
            ItemStyleService.SaveAsCsv(AsColumn(), fileName, VFPDate, useSimpleFieldName);
            return this;
        }

        /// <summary>
        /// Copies the whole column into the sheet "Range Copy" of a new workbook and saves that
        /// workbook, so styling outside this column is not carried over. An empty theme name or an
        /// empty column skips the table and theme step.
        /// </summary>
        public ColumnProxy SaveAs(string file, string themeName = "")
        {
            // The using declaration disposes the temporary workbook when the method returns, after
            // the save has run.
            using var wb = new XLWorkbook();
            var ws = wb.Worksheets.Add("Range Copy");
            // The copy starts at the first cell of the target sheet, so data copied from column D
            // appears in column A of the new workbook.
            coll.AsRange().CopyTo(ws);

            // The used-cell check avoids building a table over an empty sheet, where FirstCellUsed
            // would give no address.
            if (!string.IsNullOrEmpty(themeName) && ws.FirstCellUsed() != null) {
                IXLTable? table;

                // A table is created only when the sheet has none; otherwise the theme goes onto
                // the table at index 0.
                if (ws.Tables.Count() < 1)
                {
                    IXLCell? firstCellUsed = ws.FirstCellUsed();
                    IXLCell? lastCellUsed = ws.LastCellUsed();
                    // The table spans from the first to the last used cell. For example, if cells
                    // A1 to A20 are used, the table covers A1:A20 and its first row serves as the
                    // header.
                    IXLRange? rngTable = ws.Range(firstCellUsed.Address, lastCellUsed.Address);
                    table = rngTable.CreateTable();
                } else
                {
                    table = ws.Table(0);
                }

                // The helper maps the theme name to a ClosedXML table theme.
                table.Theme = helper.GetThemeFromName(themeName);
            }

            // Ajustar el ancho de las columnas
            ws.Columns().AdjustToContents();
            wb.SaveAs(file);

            return this;
        }

        /// <summary>
        /// Removes the column from its sheet. coll still refers to the removed column afterwards.
        /// </summary>
        public void Delete()
        {
            coll.Delete();
        }

        public RangeProxy AsRange()
        {
            return coll.AsRange().RangeProxy(helper);
        }

        /// <summary>
        /// The address is resolved against the whole worksheet, so "B2:D5" works even though it
        /// extends beyond this column.
        /// </summary>
        public RangeProxy Range(string rangeAddress)
        {
            return coll.Worksheet.Range(rangeAddress).RangeProxy(helper);
        }

        /// <summary>
        /// FirstCell, FirstCellUsed, LastCell and LastCellUsed wrap through the helper, while the
        /// A, B and C overloads wrap through the CellProxy extension method.
        /// </summary>
        public CellProxy FirstCell()
        {
            return helper.NewCellProxyByInstance(coll.FirstCell());
        }

        public CellProxy FirstCellUsed()
        {
            return helper.NewCellProxyByInstance(coll.FirstCellUsed());
        }

        public CellProxy FirstCellUsedA(XLCellsUsedOptions options)
        {
            return coll.FirstCellUsed(options).CellProxy(helper);
        }

        public CellProxy FirstCellUsedB(Func<IXLCell, bool> predicate)
        {
            return coll.FirstCellUsed(predicate).CellProxy(helper);
        }

        public CellProxy FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return coll.FirstCellUsed(options, predicate).CellProxy(helper);
        }

        public CellProxy LastCell()
        {
            return helper.NewCellProxyByInstance(coll.LastCell());
        }

        public CellProxy LastCellUsed()
        {
            return helper.NewCellProxyByInstance(coll.LastCellUsed());
        }

        public CellProxy LastCellUsedA(XLCellsUsedOptions options)
        {
            return coll.LastCellUsed(options).CellProxy(helper);
        }

        public CellProxy LastCellUsedB(Func<IXLCell, bool> predicate)
        {
            return coll.LastCellUsed(predicate).CellProxy(helper);
        }

        public CellProxy LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return coll.LastCellUsed(options, predicate).CellProxy(helper);
        }

        /// <summary>
        /// The match trims the cell text and ignores case; the search value is not trimmed. With no
        /// match, the result is null.
        /// </summary>
        public CellProxy FindCellByStringValue(string value)
        {
            // For example, a cell holding "  Total " matches the search "total", but a search for
            // "total " with a trailing space matches nothing. Numeric cells are compared through
            // their string form.
            var oCell = coll.CellsUsed()
                .Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
            return oCell == null ? null : helper.NewCellProxyByInstance(oCell);
        }

        public IEnumerable<IXLCell> FindAllCellByStringValue(string value)
        {
            // The Where query runs only when the result is enumerated, and again on each
            // enumeration, so cell edits made after this call are reflected. The cells are
            // returned raw, without proxies.
            var oCell = coll.CellsUsed()
                .Where(x => x.GetValue<string>().Trim().Equals(value, StringComparison.OrdinalIgnoreCase));

            return oCell;
        }

        /// <summary>
        /// The three AddToNamed overloads add the column to a named range, optionally with a scope
        /// and a comment, and wrap the result as a RangeProxy.
        /// </summary>
        public RangeProxy AddToNamed(string rangeName)
        {
            return coll.AddToNamed(rangeName).RangeProxy(helper);
        }

        public RangeProxy AddToNamedA(string rangeName, XLScope scope)
        {
            return coll.AddToNamed(rangeName, scope).RangeProxy(helper);
        }

        public RangeProxy AddToNamedB(string rangeName, XLScope scope, string comment)
        {
            return coll.AddToNamed(rangeName, scope, comment).RangeProxy(helper);
        }

        /// <summary>
        /// CopyToCell and CopyTo copy the column as a plain range; CopyToA and CopyToB use the
        /// column-specific copy overloads instead.
        /// </summary>
        public RangeProxy CopyToCell(IXLCell target)
        {
            return coll.AsRange().CopyTo(target).RangeProxy(helper);
        }

        public RangeProxy CopyTo(IXLRangeBase target)
        {
            return coll.AsRange().CopyTo(target).RangeProxy(helper);
        }

        public RangeColumnProxy CopyToA(IXLCell cell)
        {
            return coll.CopyTo(cell).RangeColumnProxy(helper);
        }

        public ColumnProxy CopyToB(IXLColumn column)
        {
            return coll.CopyTo(column).ColumnProxy(helper);
        }

        /// <summary>
        /// Returns the 1-based number; ColumnLetter gives letters instead, for example column 28 is
        /// 26 + 2, which is "AB".
        /// </summary>
        public int ColumnNumber()
        {
            return coll.ColumnNumber();
        }

        public string ColumnLetter()
        {
            return coll.ColumnLetter();
        }

        /// <summary>
        /// Both insert methods return ClosedXML's column collection directly, without proxies.
        /// </summary>
        public IXLColumns InsertColumnsAfter(int numberOfColumns)
        {
            return coll.InsertColumnsAfter(numberOfColumns);
        }

        public IXLColumns InsertColumnsBefore(int numberOfColumns)
        {
            return coll.InsertColumnsBefore(numberOfColumns);
        }

        public IXLCells Cells()
        {
            return coll.Cells();
        }

        /// <summary>
        /// CellsA and CellsByRange make the same call, limiting the cells to rows firstRow through
        /// lastRow of this column.
        /// </summary>
        public IXLCells CellsA(int firstRow, int lastRow)
        {
            return coll.Cells(firstRow, lastRow);
        }

        /// <summary>
        /// The cellsInColumn string is passed to ClosedXML as is.
        /// </summary>
        public IXLCells CellsB(string cellsInColumn)
        {
            return coll.Cells(cellsInColumn);
        }

        public IXLCells CellsC(bool usedCellsOnly)
        {
            return coll.Cells(usedCellsOnly);
        }

        public IXLCells CellsD(bool usedCellsOnly, XLCellsUsedOptions options)
        {
            return coll.Cells(usedCellsOnly, options);
        }

        public IXLCells CellsE(Func<IXLCell, bool> predicate)
        {
            return coll.Cells(predicate);
        }

        public IXLCells CellsByRange(int firstRow, int lastRow)
        {
            return coll.Cells(firstRow, lastRow);
        }

        public ColumnProxy AdjustToContents()
        {
            coll.AdjustToContents();
            return this;
        }

        public ColumnProxy Hide()
        {
            coll.Hide();
            return this;
        }

        public ColumnProxy Unhide()
        {
            coll.Unhide();
            return this;
        }

        /// <summary>
        /// ColumnLeft and ColumnRight return new proxies for neighboring columns. For example, from
        /// column E, ColumnLeftA(2) gives column C.
        /// </summary>
        public ColumnProxy ColumnLeft()
        {
            return coll.ColumnLeft().ColumnProxy(helper);
        }

        public ColumnProxy ColumnLeftA(int step)
        {
            return coll.ColumnLeft(step).ColumnProxy(helper);
        }

        public ColumnProxy ColumnRight()
        {
            return coll.ColumnRight().ColumnProxy(helper);
        }

        public ColumnProxy ColumnRightA(int step)
        {
            return coll.ColumnRight(step).ColumnProxy(helper);
        }

        /// <summary>
        /// Fixes the used-cell test to AllContents, so cells that carry only formatting also count
        /// toward the used range; ColumnUsedA lets the caller choose.
        /// </summary>
        public RangeColumnProxy ColumnUsed()
        {
            return coll.ColumnUsed(XLCellsUsedOptions.AllContents).RangeColumnProxy(helper);
        }

        public RangeColumnProxy ColumnUsedA(XLCellsUsedOptions options = XLCellsUsedOptions.AllContents)
        {
            return coll.ColumnUsed(options).RangeColumnProxy(helper);
        }

        public IXLConditionalFormat AddConditionalFormat()
        {
            return coll.AddConditionalFormat();
        }

        /// <summary>
        /// The overloads restrict which rows are measured (startRow, endRow) and clamp the fitted
        /// width between minWidth and maxWidth.
        /// </summary>
        public ColumnProxy AdjustToContentsA(int startRow)
        {
            coll.AdjustToContents(startRow);
            return this;
        }

        public ColumnProxy AdjustToContentsB(int startRow, int endRow)
        {
            coll.AdjustToContents(startRow,  endRow);
            return this;
        }

        public ColumnProxy AdjustToContentsC(double minWidth, double maxWidth)
        {
            coll.AdjustToContents(minWidth, maxWidth);
            return this;
        }

        public ColumnProxy AdjustToContentsD(int startRow, double minWidth, double maxWidth)
        {
            coll.AdjustToContents(startRow, minWidth, maxWidth);
            return this;
        }

        public ColumnProxy AdjustToContentsE(int startRow, int endRow, double minWidth, double maxWidth)
        {
            coll.AdjustToContents(startRow, endRow, minWidth, maxWidth);
            return this;
        }

        /// <summary>
        /// The Group variants add the column to an outline level and optionally collapse it.
        /// Ungroup, Collapse and Expand act on that same outline.
        /// </summary>
        public ColumnProxy Group()
        {
            coll.Group();

            return this;
        }

        public ColumnProxy GroupA(bool collapse)
        {
            coll.Group(collapse);

            return this;
        }

        public ColumnProxy GroupB(int outlineLevel)
        {
            coll.Group(outlineLevel);

            return this;
        }

        public ColumnProxy GroupC(int outlineLevel, bool collapse)
        {
            coll.Group(outlineLevel, collapse);

            return this;
        }

        public ColumnProxy Ungroup()
        {
            coll.Ungroup();

            return this;
        }

        public ColumnProxy UngroupA(bool fromAll)
        {
            coll.Ungroup(fromAll);

            return this;
        }

        public ColumnProxy Collapse()
        {
            coll.Collapse();

            return this;
        }

        public ColumnProxy Expand()
        {
            coll.Expand();
            return this;
        }

        public int CellCount()
        {
            return coll.CellCount();
        }

        /// <summary>
        /// By default, sorting is ascending, case-insensitive and skips blanks.
        /// </summary>
        public ColumnProxy Sort(
            XLSortOrder sortOrder = XLSortOrder.Ascending,
            bool matchCase = false,
            bool ignoreBlanks = true)
        {
            coll.Sort(sortOrder, matchCase, ignoreBlanks);
            return this;
        }

        public RangeColumnProxy Column(int start, int end)
        {
            return coll.Column(start, end).RangeColumnProxy(helper);
        }

        public RangeColumnProxy ColumnA(IXLCell start, IXLCell end)
        {
            return coll.Column(start, end).RangeColumnProxy(helper);
        }

        public IXLRangeColumns Columns(string columns)
        {
            return coll.Columns(columns);
        }

        public ColumnProxy AddVerticalPageBreak()
        {
            coll.AddVerticalPageBreak();
            return this;
        }

        /// <summary>
        /// Wraps ClosedXML's return value in a new proxy instead of returning this one.
        /// </summary>
        public ColumnProxy ClearA(XLClearOptions clearOptions = XLClearOptions.All)
        {
            return coll.Clear(clearOptions).ColumnProxy(helper);
        }

        public IXLCells CellsUsed()
        {
            return coll.CellsUsed();
        }

        public IXLCells CellsUsedA(XLCellsUsedOptions options)
        {
            return coll.CellsUsed(options);
        }

        public IXLCells CellsUsedB(Func<IXLCell, bool> predicate)
        {
            return coll.CellsUsed(predicate);
        }

        public IXLCells CellsUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate)
        {
            return coll.CellsUsed(options, predicate);
        }

        /// <summary>
        /// The defaults search cell values by ordinal comparison, which is case-sensitive, and
        /// leave formulas out.
        /// </summary>
        public IXLCells Search(string searchText, CompareOptions compareOptions = CompareOptions.Ordinal, bool searchFormulae = false)
        {
            return coll.Search(searchText, compareOptions, searchFormulae);
        }

        public bool Contains(string rangeAddress)
        {
            return coll.Contains(rangeAddress);
        }

        public bool ContainsA(IXLRangeBase range)
        {
            return coll.Contains(range);
        }

        public bool ContainsB(IXLCell cell)
        {
            return coll.Contains(cell);
        }

        public bool Intersects(string rangeAddress)
        {
            return coll.Intersects(rangeAddress);
        }

        public bool IntersectsA(IXLRangeBase range)
        {
            return coll.Intersects(range);
        }

        public RangeProxy Unmerge()
        {
            return coll.Unmerge().RangeProxy(helper);
        }

        public RangeProxy MergeA(bool checkIntersect)
        {
            return coll.Merge(checkIntersect).RangeProxy(helper);
        }

        public void DeleteComments()
        {
            coll.DeleteComments();
        }

        /// <summary>
        /// Writes the same value to the column's range and returns that range as a RangeBaseProxy,
        /// not as this column proxy.
        /// </summary>
        public RangeBaseProxy SetValue(XLCellValue value)
        {
            return coll.SetValue(value).RangeBaseProxy(helper);
        }

        public bool IsMerged()
        {
            return coll.IsMerged();
        }

        public bool IsEntireColumn()
        {
            return coll.IsEntireColumn();
        }

        public bool IsEntireRow()
        {
            return coll.IsEntireRow();
        }

        public bool IsEntireSheet()
        {
            return coll.IsEntireSheet();
        }

        /// <summary>
        /// Uses this column as the source range of the new pivot table, placed at targetCell under
        /// the given name.
        /// </summary>
        public IXLPivotTable CreatePivotTable(IXLCell targetCell, string name)
        {
            return coll.CreatePivotTable(targetCell, name);
        }

        public IXLAutoFilter SetAutoFilter()
        {
            return coll.SetAutoFilter();
        }

        public IXLAutoFilter SetAutoFilterA(bool value)
        {
            return coll.SetAutoFilter(value);
        }

        public IXLDataValidation GetDataValidation()
        {
            return coll.GetDataValidation();
        }

        public IXLDataValidation CreateDataValidation()
        {
            return coll.CreateDataValidation();
        }

        public IXLDataValidation SetDataValidation()
        {
            return coll.SetDataValidation();
        }

        public void Select()
        {
            coll.Select();
        }

        public bool IsEmpty()
        {
            return coll.IsEmpty();
        }

        public bool IsEmptyA(XLCellsUsedOptions options)
        {
            return coll.IsEmpty(options);
        }

        /// <summary>
        /// Grow and Shrink return new range objects; the wrapped column itself stays the same.
        /// </summary>
        public RangeBaseProxy Grow()
        {
            return coll.Grow().RangeBaseProxy(helper);
        }

        public RangeBaseProxy GrowA(int growCount)
        {
            return coll.Grow(growCount).RangeBaseProxy(helper);
        }

        public RangeBaseProxy Shrink()
        {
            return coll.Shrink().RangeBaseProxy(helper);
        }

        public RangeBaseProxy ShrinkA(int shrinkCount)
        {
            return coll.Shrink(shrinkCount).RangeBaseProxy(helper);
        }

        /// <summary>
        /// The set operations return ClosedXML's results directly; the predicates, when given,
        /// filter the cells of each range before the operation.
        /// </summary>
        public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null)
        {
            return coll.Intersection(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public IXLCells SurroundingCells(Func<IXLCell, bool>? predicate = null)
        {
            return coll.SurroundingCells(predicate);
        }

        public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null)
        {
            return coll.Union(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null)
        {
            return coll.Difference(otherRange, thisRangePredicate, otherRangePredicate);
        }

        public RangeBaseProxy Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange)
        {
            return coll.Relative(sourceBaseRange, targetBaseRange).RangeBaseProxy(helper);
        }

        /// <summary>
        /// Replaces each used text cell with its text converted by CirToLat; numbers, dates and
        /// formulas in the column are left as they are.
        /// </summary>
        public ColumnProxy CirToLat()
        {
            // Only text cells without a formula are selected, so a formula cell is never
            // overwritten by a constant value.
            foreach (var item in coll.CellsUsed(c => c.DataType == XLDataType.Text && !c.HasFormula))
            {
                var actValue = item.GetString();
                // CirToLat comes from the VfpLibrary string extensions. The converted text is
                // written back into the same cell.
                var newValue = actValue.CirToLat();
                item.SetValue(newValue);
            }
            return this;
        }
    }
}
