/*
 * RangeBaseProxy wraps one ClosedXML IXLRangeBase, held in rangebase, together with a
 * csExportHelper, and forwards each call straight to that range. Each library overload appears
 * under its own name, so Cells, CellsA, CellsB and the rest pick overloads by name rather than by
 * argument types. The two alignment setters return the proxy itself so they can be chained, while
 * the other forwarding methods return library objects. Colour properties convert between HTML hex
 * strings and XLColor. The range must be set, through the two-argument constructor, GetInstance or
 * ProxyObject, before any member other than GetHelper is used.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using ClosedXML.Excel;

namespace CsExportXlsx
{
    /// <summary>
    /// Classe de acesso ao objeto IXLRangeBase
    /// </summary>
    public class RangeBaseProxy
    {
        /// <summary>
        /// The wrapped range read by every forwarding member at call time; it stays null after the
        /// one-argument constructor until ProxyObject is assigned.
        /// </summary>
        private IXLRangeBase rangebase;

        /// <summary>
        /// Helper supplied at construction; in this class it is only handed back by GetHelper.
        /// </summary>
        private csExportHelper helper;
        public csExportHelper GetHelper() => helper;


        private RangeBaseProxy()
        {
            // Bloquear construtor sem parâmetros
        }

        /// <summary>
        /// Extensão da classe RangeBaseProxy
        /// </summary>
        public RangeBaseProxy(csExportHelper _helper)
        {
            // Only the helper is stored here, so ProxyObject has to be assigned before Style,
            // Cells or any other forwarding member is touched.
            helper = _helper;
        }

        /// <summary>
        /// Extensão da classe RangeBaseProxy
        /// </summary>
        public RangeBaseProxy(csExportHelper _helper, IXLRangeBase _rangebase)
        {
            rangebase = _rangebase;
            helper = _helper;
        }

        /// <summary>
        /// The address text is resolved by ws.Range, so "A1:C3" yields a three-by-three range, and
        /// any error in parsing the address comes from that call before the proxy is built.
        /// </summary>
        public static RangeBaseProxy GetInstance(csExportHelper _helper, IXLWorksheet ws, string cRangebase)
        {
            return new RangeBaseProxy(_helper,ws.Range(cRangebase));

        }

        /// <summary>
        /// Assigning this redirects every later call to the new range, because no member caches
        /// anything from the old one.
        /// </summary>
        public IXLRangeBase ProxyObject { get => rangebase; set => rangebase = value; }



        public IXLStyle Style
        {

            get { return rangebase.Style; }
            set { rangebase.Style = value; }

        }

        /// <summary>
        /// Altera o alinhamento vertical da célula indicada
        /// </summary>
        public RangeBaseProxy SetVerticalAlignment(byte value)
        {
            rangebase.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        /// <summary>
        /// Altera o alinhamento horizontal da célula indicada
        /// </summary>
        public RangeBaseProxy SetHorizontalAlignment(byte value)
        {
            rangebase.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }

        /// <summary>
        /// The suffixes choose the library overload: A takes the used-only flag, B adds
        /// XLCellsUsedOptions, C takes an address string and D a cell predicate.
        /// </summary>
        public IXLCells Cells() { return rangebase.Cells(); }
        public IXLCells CellsA(bool usedCellsOnly) { return rangebase.Cells(usedCellsOnly); }
        public IXLCells CellsB(bool usedCellsOnly, XLCellsUsedOptions options) { return rangebase.Cells(usedCellsOnly, options); }
        public IXLCells CellsC(string cells) { return rangebase.Cells(cells); }
        public IXLCells CellsD(Func<IXLCell, bool> predicate) { return rangebase.Cells(predicate); }

        public IXLCells CellsUsed() { return rangebase.CellsUsed(); }
        public IXLCells CellsUsedA(XLCellsUsedOptions options) { return rangebase.CellsUsed(options); }
        public IXLCells CellsUsedB(Func<IXLCell, bool> predicate) { return rangebase.CellsUsed(predicate); }
        /// <summary>
        /// The predicate may be null here, so only the options filter applies when none is given.
        /// </summary>
        public IXLCells CellsUsedC(XLCellsUsedOptions options, Func<IXLCell, bool>? predicate) { return rangebase.CellsUsed(options, predicate); }

        /// <summary>
        /// By default the match is ordinal and only cell values are searched; pass searchFormulae
        /// true to look inside formulas as well.
        /// </summary>
        public IXLCells Search(string searchText, CompareOptions compareOptions = CompareOptions.Ordinal, bool searchFormulae = false) { return rangebase.Search(searchText, compareOptions, searchFormulae); }

        /// <summary>
        /// FirstCell and LastCell give the corners of the range whether empty or not, while the
        /// Used variants look only at cells that hold something, narrowed further by options or
        /// predicate.
        /// </summary>
        public IXLCell FirstCell() { return rangebase.FirstCell(); }
        public IXLCell FirstCellUsed() { return rangebase.FirstCellUsed(); }
        public IXLCell FirstCellUsedA(XLCellsUsedOptions options) { return rangebase.FirstCellUsed(options); }
        public IXLCell FirstCellUsedB(Func<IXLCell, bool> predicate) { return rangebase.FirstCellUsed(predicate); }
        public IXLCell FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate) { return rangebase.FirstCellUsed(options, predicate); }

        public IXLCell LastCell() { return rangebase.LastCell(); }
        public IXLCell LastCellUsed() { return rangebase.LastCellUsed(); }
        public IXLCell LastCellUsedA(XLCellsUsedOptions options) { return rangebase.LastCellUsed(options); }
        public IXLCell LastCellUsedB(Func<IXLCell, bool> predicate) { return rangebase.LastCellUsed(predicate); }
        public IXLCell LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell, bool> predicate) { return rangebase.LastCellUsed(options, predicate); }

        /// <summary>
        /// Containment is tested against an address string, another range or a single cell,
        /// depending on the suffix.
        /// </summary>
        public bool Contains(string rangeAddress) { return rangebase.Contains(rangeAddress); }
        public bool ContainsA(IXLRangeBase range) { return rangebase.Contains(range); }
        public bool ContainsB(IXLCell cell) { return rangebase.Contains(cell); }

        public bool Intersects(string rangeAddress) { return rangebase.Intersects(rangeAddress); }
        public bool IntersectsA(IXLRangeBase range) { return rangebase.Intersects(range); }

        /// <summary>
        /// These return the library range rather than the proxy, so a chain that continues from
        /// them leaves the proxy behind.
        /// </summary>
        public IXLRange Unmerge() { return rangebase.Unmerge(); }
        public IXLRange Merge() { return rangebase.Merge(); }
        public IXLRange MergeA(bool checkIntersect) { return rangebase.Merge(checkIntersect); }

        public IXLRange AddToNamed(string rangeName) { return rangebase.AddToNamed(rangeName); }
        public IXLRange AddToNamedA(string rangeName, XLScope scope) { return rangebase.AddToNamed(rangeName, scope); }
        public IXLRange AddToNamedB(string rangeName, XLScope scope, string comment) { return rangebase.AddToNamed(rangeName, scope, comment); }

        /// <summary>
        /// Without an argument the call clears contents, normal formats, conditional formats, data
        /// validation, comments, merged ranges and sparklines together; pass a narrower flag set to
        /// keep some of them.
        /// </summary>
        public IXLRangeBase Clear(XLClearOptions clearOptions = XLClearOptions.Contents | XLClearOptions.NormalFormats | XLClearOptions.ConditionalFormats | XLClearOptions.DataValidation | XLClearOptions.Comments | XLClearOptions.MergedRanges | XLClearOptions.Sparklines) { return rangebase.Clear(clearOptions); }

        public void DeleteComments() { rangebase.DeleteComments(); }

        /// <summary>
        /// The result is the library range, not this proxy.
        /// </summary>
        public IXLRangeBase SetValue(XLCellValue value) { return rangebase.SetValue(value); }

        public IXLRange AsRange() { return rangebase.AsRange(); }

        public bool IsMerged() { return rangebase.IsMerged(); }
        public bool IsEmpty() { return rangebase.IsEmpty(); }
        public bool IsEmpty(XLCellsUsedOptions options) { return rangebase.IsEmpty(options); }
        public bool IsEntireColumn() { return rangebase.IsEntireColumn(); }
        public bool IsEntireRow() { return rangebase.IsEntireRow(); }
        public bool IsEntireSheet() { return rangebase.IsEntireSheet(); }

        public IXLPivotTable CreatePivotTable(IXLCell targetCell, string name) { return rangebase.CreatePivotTable(targetCell, name); }

        public IXLAutoFilter SetAutoFilter() { return rangebase.SetAutoFilter(); }
        public IXLAutoFilter SetAutoFilterA(bool value) { return rangebase.SetAutoFilter(value); }

        public IXLDataValidation GetDataValidation() { return rangebase.GetDataValidation(); }
        public IXLDataValidation CreateDataValidation() { return rangebase.CreateDataValidation(); }
        public IXLDataValidation SetDataValidation() { return rangebase.SetDataValidation(); }

        public IXLConditionalFormat AddConditionalFormat() { return rangebase.AddConditionalFormat(); }

        public void Select() { rangebase.Select(); }

        /// <summary>
        /// Grow and Shrink hand back a new range and leave rangebase as it was; assign the result
        /// to ProxyObject to keep working on the resized area.
        /// </summary>
        public IXLRangeBase Grow() { return rangebase.Grow(); }
        public IXLRangeBase Grow(int growCount) { return rangebase.Grow(growCount); }

        public IXLRangeBase Shrink() { return rangebase.Shrink(); }
        public IXLRangeBase Shrink(int shrinkCount) { return rangebase.Shrink(shrinkCount); }

        public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null) { return rangebase.Intersection(otherRange, thisRangePredicate, otherRangePredicate); }
        public IXLCells SurroundingCells(Func<IXLCell, bool>? predicate = null) { return rangebase.SurroundingCells(predicate); }
        public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null) { return rangebase.Union(otherRange, thisRangePredicate, otherRangePredicate); }
        public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null) { return rangebase.Difference(otherRange, thisRangePredicate, otherRangePredicate); }

        public IXLRangeBase Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange) { return rangebase.Relative(sourceBaseRange, targetBaseRange); }

        /// <summary>
        /// NumberFormat holds a custom format string, while NumberFormatId selects one of the
        /// built-in formats by number.
        /// </summary>
        public string NumberFormat { get => rangebase.Style.NumberFormat.Format; set => rangebase.Style.NumberFormat.Format = value; }
        public int NumberFormatId { get => rangebase.Style.NumberFormat.NumberFormatId; set => rangebase.Style.NumberFormat.NumberFormatId = value; }

        public string DateFormat { get => rangebase.Style.DateFormat.Format; set => rangebase.Style.DateFormat.Format = value; }

        public bool FontBold { get => rangebase.Style.Font.Bold; set => rangebase.Style.Font.Bold = value; }
        public bool FontItalic { get => rangebase.Style.Font.Italic; set => rangebase.Style.Font.Italic = value; }
        public bool FontStrikethrough { get => rangebase.Style.Font.Strikethrough; set => rangebase.Style.Font.Strikethrough = value; }
        /// <summary>
        /// The underline enum is read as a byte and widened to int, and written back with a plain
        /// cast, using the same numbering as ItemStyleService.SetFontUnderline.
        /// </summary>
        public int FontUnderline { get => (byte)rangebase.Style.Font.Underline; set => rangebase.Style.Font.Underline = (XLFontUnderlineValues)value; }
        public string FontName { get => rangebase.Style.Font.FontName; set => rangebase.Style.Font.FontName = value; }
        /// <summary>
        /// Reading resolves a theme colour through the workbook's theme via the ToColor extension
        /// before turning it into HTML text; writing parses HTML text with XLColor.FromHtml.
        /// </summary>
        public string FontColor { get { return System.Drawing.ColorTranslator.ToHtml(rangebase.Style.Font.FontColor.ToColor(rangebase.Worksheet)); } set => rangebase.Style.Font.FontColor = XLColor.FromHtml(value); }
        /// <summary>
        /// Unlike FontColor, the background is read from XLColor.Color directly, with no theme
        /// lookup.
        /// </summary>
        public string BackgroundColor { get { return System.Drawing.ColorTranslator.ToHtml(rangebase.Style.Fill.BackgroundColor.Color); } set => rangebase.Style.Fill.BackgroundColor = XLColor.FromHtml(value); }

        public double FontSize { get => rangebase.Style.Font.FontSize; set => rangebase.Style.Font.FontSize = value; }
        /// <summary>
        /// The getter truncates, so a size of 10.5 reads back as 10; the setter widens the int to
        /// double.
        /// </summary>
        public int FontSizeInt { get => (int)rangebase.Style.Font.FontSize; set => rangebase.Style.Font.FontSize = (double)value; }


        public IXLWorksheet Worksheet { get => rangebase.Worksheet; }

        /// <summary>
        /// These are write-only, so reading values or formulas has to go through Cells or AsRange.
        /// </summary>
        public XLCellValue Value { set => rangebase.Value = value; }
        public string FormulaA1 { set => rangebase.FormulaA1 = value; }
        public string FormulaArrayA1 { set => rangebase.FormulaArrayA1 = value; }
        public string FormulaR1C1 { set => rangebase.FormulaR1C1 = value; }
        public bool ShareString { set => rangebase.ShareString = value; }

        /// <summary>
        /// This is the hyperlink collection of the whole worksheet, not only the links inside this
        /// range.
        /// </summary>
        public IXLHyperlinks Hyperlinks { get => rangebase.Worksheet.Hyperlinks; }
        public IXLRangeAddress RangeAddress { get => rangebase.RangeAddress; }

        /// <summary>
        /// Read-only twin of the Style getter, returning the same style object.
        /// </summary>
        public IXLStyle GetStyle { get => rangebase.Style; }
    }

}
