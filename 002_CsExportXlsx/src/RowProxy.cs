/*
 * Wraps one ClosedXML row (IXLRow) together with a csExportHelper, so callers can work with a row
 * through a flat set of uniquely named members. Most members forward straight to the wrapped row.
 * Style properties reach through row.Style, so each assignment applies to the whole row. Calls
 * that return a row, cell or range pass the ClosedXML result and the same helper to the RowProxy,
 * CellProxy, RangeRowProxy, RangeProxy or RangeBaseProxy extensions, so chained calls keep the
 * helper. Collection results come back as raw ClosedXML types. CirToLat is the one member that
 * loops, rewriting text cells one at a time.
 */
using System;
using System.Drawing;

using ClosedXML.Excel;

using CsExportXlsx;

using VfpLibrary.Extensions.Strings;

namespace CsExportXlsx
{
   public class RowProxy
   {
      /// <summary>
      /// The wrapped row. Every member except GetHelper and the constructors dereferences it, so it
      /// must be set before use, or a NullReferenceException follows. It can be set by the
      /// two-argument constructor, GetInstance, ProxyObject or AsRow.
      /// </summary>
      private IXLRow row;
      /// <summary>
      /// Helper handed on to each proxy these methods produce. Apart from GetHelper, this class
      /// never reads it for anything else.
      /// </summary>
      private csExportHelper helper;

      public csExportHelper GetHelper()
      {
         return helper;
      }

      /// <summary>
      /// Leaves row null, so ProxyObject or AsRow must be assigned before calling any other member.
      /// </summary>
      public RowProxy( csExportHelper _helper )
      {
         helper = _helper;
      }

      public RowProxy( csExportHelper _helper,
         IXLRow _row )
      {
         row = _row;
         helper = _helper;
      }

      /// <summary>
      /// Fetches row nRow through worksheet.Row. ClosedXML row numbers start at 1.
      /// </summary>
      public static RowProxy GetInstance( csExportHelper _helper,
         IXLWorksheet worksheet, int nRow )
      {
         return new RowProxy( _helper, worksheet.Row( nRow ) );
      }

      /// <summary>
      /// ProxyObject and AsRow read and write the same field, so either one can swap the wrapped
      /// row while the helper stays unchanged.
      /// </summary>
      public IXLRow ProxyObject
      {
         get { return row; }
         set { row = value;}
      }

      public IXLRow AsRow
      {
         get { return row; }
         set { row = value; }
      }

      public double Height
      {
         get { return row.Height; }
         set { row.Height = value;}
      }

      public void ClearHeight()
      {
         row.ClearHeight();
      }

      public void Delete()
      {
         row.Delete();
      }

      public int RowNumber()
      {
         return row.RowNumber();
      }

      public IXLRows InsertRowsBelow( int numberOfRows )
      {
         return row.InsertRowsBelow( numberOfRows );
      }

      public IXLRows InsertRowsAbove( int numberOfRows )
      {
         return row.InsertRowsAbove( numberOfRows );
      }

      /// <summary>
      /// XLColor.FromHtml parses an HTML-style colour string such as "#FF0000", and the fill
      /// applies to the whole row. Returns this so calls chain, e.g.
      /// SetBackGroundColor(...).SetFontColor(...).
      /// </summary>
      public RowProxy SetBackGroundColor( string cHexValue )
      {
         row.Style.Fill.BackgroundColor = XLColor.FromHtml( cHexValue );
         return this;
      }

      public RowProxy SetFontColor( string cHexValue )
      {
         row.Style.Font.FontColor = XLColor.FromHtml( cHexValue );
         return this;
      }

      public IXLStyle Style
      {
         get { return row.Style; }
         set { row.Style = value; }
      }

      /// <summary>
      /// The byte is cast directly to XLAlignmentVerticalValues, so it must equal the numeric value
      /// of an existing enum member. The cast itself does not check this.
      /// </summary>
      public RowProxy SetVerticalAlignment( byte value )
      {
         row.Style.Alignment.SetVertical( (XLAlignmentVerticalValues)value );
         return this;
      }

      /// <summary>
      /// Follows the same numeric-cast rule as SetVerticalAlignment, for
      /// XLAlignmentHorizontalValues.
      /// </summary>
      public RowProxy SetHorizontalAlignment( byte value )
      {
         row.Style.Alignment.SetHorizontal( (XLAlignmentHorizontalValues)value );
         return this;
      }

      public string NumberFormat
      {
         get { return row.Style.NumberFormat.Format; }
         set { row.Style.NumberFormat.Format = value; }
      }

      public int NumberFormatId
      {
         get { return row.Style.NumberFormat.NumberFormatId; }
         set { row.Style.NumberFormat.NumberFormatId = value; }
      }

      public string DateFormat
      {
         get { return row.Style.DateFormat.Format; }
         set { row.Style.DateFormat.Format = value; }
      }

      public bool FontBold
      {
         get { return row.Style.Font.Bold; }
         set { row.Style.Font.Bold = value; }
      }

      public bool FontItalic
      {
         get { return row.Style.Font.Italic; }
         set { row.Style.Font.Italic = value; }
      }

      public bool FontStrikethrough
      {
         get { return row.Style.Font.Strikethrough; }
         set { row.Style.Font.Strikethrough = value; }
      }

      /// <summary>
      /// Exposed as an int. The getter casts the enum to byte and then widens it to int, and the
      /// setter casts the int back to XLFontUnderlineValues without any range check.
      /// </summary>
      public int FontUnderline
      {
         get { return (byte)row.Style.Font.Underline; }
         set { row.Style.Font.Underline = (XLFontUnderlineValues)value; }
      }

      public string FontName
      {
         get { return row.Style.Font.FontName; }
         set { row.Style.Font.FontName = value; }
      }

      public double FontSize
      {
         get { return row.Style.Font.FontSize; }
         set { row.Style.Font.FontSize = value; }
      }

      /// <summary>
      /// Gives an integer view of FontSize. The getter truncates, so 10.5 reads as 10, while the
      /// setter stores the int as a double exactly.
      /// </summary>
      public int FontSizeInt
      {
         get { return (int)row.Style.Font.FontSize; }
         set { row.Style.Font.FontSize = value; }
      }

      /// <summary>
      /// The getter resolves the font colour against the row's worksheet before
      /// ColorTranslator.ToHtml turns it into text, so the string read back need not match the
      /// string that was set. The setter parses with XLColor.FromHtml.
      /// </summary>
      public string FontColor
      {
         get { return ColorTranslator.ToHtml( row.Style.Font.FontColor.ToColor(row.Worksheet) ); }
         set { row.Style.Font.FontColor = XLColor.FromHtml( value ); }
      }

      /// <summary>
      /// Unlike FontColor, the getter reads BackgroundColor.Color directly, without resolving it
      /// against the worksheet.
      /// </summary>
      public string BackgroundColor {
         get { return ColorTranslator.ToHtml( row.Style.Fill.BackgroundColor.Color ); }
         set { row.Style.Fill.BackgroundColor = XLColor.FromHtml( value ); }
      }

      public bool IsHidden { get { return row.IsHidden; } }

      /// <summary>
      /// Outline (grouping) level of the row. The Group and Ungroup methods below change it as
      /// well.
      /// </summary>
      public int OutlineLevel
      {
         get { return row.OutlineLevel; }
         set { row.OutlineLevel = value;}
      }

      public IXLWorksheet Worksheet { get { return row.Worksheet; } }
      /// <summary>
      /// Value, the three formula properties and ShareString are write-only, and each assignment
      /// goes to the whole row through ClosedXML.
      /// </summary>
      public XLCellValue Value { set { row.Value = value; } }
      public string FormulaA1 { set { row.FormulaA1 = value; } }
      public string FormulaArrayA1 { set { row.FormulaArrayA1 = value; } }
      public string FormulaR1C1 { set { row.FormulaR1C1 = value; } }
      public bool ShareString { set { row.ShareString = value; } }
      /// <summary>
      /// Returns the worksheet's entire hyperlink collection, not only the hyperlinks in this row.
      /// </summary>
      public IXLHyperlinks Hyperlinks { get { return row.Worksheet.Hyperlinks; } }
      public IXLRangeAddress RangeAddress { get { return row.RangeAddress; } }

      /// <summary>
      /// Hide and the grouping, sizing and navigation methods below pass ClosedXML's returned row
      /// to the RowProxy extension with this helper, so the result can be chained as a RowProxy.
      /// </summary>
      public RowProxy Hide()
      {
         return row.Hide().RowProxy( helper );
      }

      public RowProxy Unhide()
      {
         return row.Unhide().RowProxy( helper );
      }

      /// <summary>
      /// Letter suffixes (GroupA, GroupB, GroupC) give each ClosedXML Group overload its own name.
      /// AdjustToContents, Cells, CellsUsed, FirstCellUsed, LastCellUsed, Contains, CopyTo and
      /// others use the same scheme.
      /// </summary>
      public RowProxy Group()
      {
         return row.Group().RowProxy( helper );
      }

      public RowProxy GroupA( bool collapse )
      {
         return row.Group( collapse ).RowProxy( helper );
      }

      public RowProxy GroupB( int outlineLevel )
      {
         return row.Group( outlineLevel ).RowProxy( helper );
      }

      public RowProxy GroupC( int outlineLevel, bool collapse )
      {
         return row.Group( outlineLevel, collapse ).RowProxy( helper );
      }

      public RowProxy Ungroup()
      {
         return row.Ungroup().RowProxy( helper );
      }

      public RowProxy UngroupA( bool fromAll )
      {
         return row.Ungroup( fromAll ).RowProxy( helper );
      }

      public RowProxy Collapse()
      {
         return row.Collapse().RowProxy( helper );
      }

      /// <summary>
      /// Sets the row height from its contents. The A to E variants limit which columns are
      /// considered, or bound the height between a minimum and a maximum, or both.
      /// </summary>
      public RowProxy AdjustToContents()
         => row.AdjustToContents().RowProxy( helper );

      public RowProxy AdjustToContentsA( int startColumn )
      {
         return row.AdjustToContents( startColumn ).RowProxy( helper );
      }

      public RowProxy AdjustToContentsB( int startColumn, int endColumn )
      {
         return row.AdjustToContents( startColumn, endColumn ).RowProxy( helper );
      }

      public RowProxy AdjustToContentsC( double minHeight, double maxHeight )
      {
         return row.AdjustToContents( minHeight, maxHeight ).RowProxy( helper );
      }

      public RowProxy AdjustToContentsD( int startColumn, double minHeight,
         double maxHeight )
      {
         return row.AdjustToContents( startColumn, minHeight, maxHeight ).RowProxy( helper );
      }

      public RowProxy AdjustToContentsE( int startColumn, int endColumn,
         double minHeightPt, double maxHeightPt )
      {
         return row.AdjustToContents( startColumn, endColumn, minHeightPt,
            maxHeightPt )
            .RowProxy( helper );
      }

      /// <summary>
      /// Column numbers are 1-based, as in ClosedXML, and the cell comes back wrapped as a
      /// CellProxy that shares this helper.
      /// </summary>
      public CellProxy Cell( int columnNumber )
      {
         return row.Cell( columnNumber ).CellProxy( helper );
      }

      /// <summary>
      /// The column is given by letters, e.g. "C" for column 3.
      /// </summary>
      public CellProxy CellA( string columnLetter )
      {
         return row.Cell( columnLetter ).CellProxy( helper );
      }

      /// <summary>
      /// The Cells family returns ClosedXML's IXLCells unwrapped, so enumerated cells are plain
      /// IXLCell objects, not CellProxy.
      /// </summary>
      public IXLCells Cells()
      {
         return row.Cells();
      }

      public IXLCells CellsA( string cellsInRow )
      {
         return row.Cells( cellsInRow );
      }

      public IXLCells CellsB( int firstColumn, int lastColumn )
      {
         return row.Cells( firstColumn, lastColumn );
      }

      public IXLCells CellsC( string firstColumn, string lastColumn )
      {
         return row.Cells( firstColumn, lastColumn );
      }

      public IXLCells CellsD( bool usedCellsOnly )
      {
         return row.Cells( usedCellsOnly );
      }

      public IXLCells CellsE( bool usedCellsOnly, XLCellsUsedOptions options )
      {
         return row.Cells( usedCellsOnly, options );
      }

      public IXLCells CellsF( Func<IXLCell, bool> predicate )
      {
         return row.Cells( predicate );
      }

      public RowProxy Expand()
      {
         return row.Expand().RowProxy( helper );
      }

      public int CellCount()
      {
         return row.CellCount();
      }

      /// <summary>
      /// CopyTo and CopyToA hand back a RangeRowProxy, while CopyToB, which copies onto a whole
      /// row, hands back a RowProxy.
      /// </summary>
      public RangeRowProxy CopyTo( IXLCell cell )
      {
         return row.CopyTo( cell ).RangeRowProxy( helper );
      }

      public RangeRowProxy CopyToA( IXLRangeBase range )
      {
         return row.CopyTo( range ).RangeRowProxy( helper );
      }

      /// <summary>
      /// The parameter named row shadows the field, so this.row is needed to copy from the wrapped
      /// row rather than from the target.
      /// </summary>
      public RowProxy CopyToB( IXLRow row )
      {
         return this.row.CopyTo( row ).RowProxy( helper );
      }

      public RowProxy Sort()
      {
         return row.Sort().RowProxy( helper );
      }

      /// <summary>
      /// Defaults are ascending order, case-insensitive matching and blank cells ignored. All three
      /// go to ClosedXML unchanged.
      /// </summary>
      public RowProxy SortLeftToRight( XLSortOrder sortOrder =
            XLSortOrder.Ascending,
         bool matchCase = false,
         bool ignoreBlanks = true )
      {
         return row.SortLeftToRight( sortOrder, matchCase, ignoreBlanks )
            .RowProxy( helper );
      }

      /// <summary>
      /// Returns the part of this row from column start to column end, e.g. Row(2, 4) covers
      /// columns B to D.
      /// </summary>
      public RangeRowProxy Row( int start, int end )
      {
         return row.Row( start, end ).RangeRowProxy( helper );
      }

      public RangeRowProxy RowA( IXLCell start, IXLCell end )
      {
         return row.Row( start, end ).RangeRowProxy( helper );
      }

      public IXLRangeRows Rows( string columns )
      {
         return row.Rows( columns );
      }

      public RowProxy AddHorizontalPageBreak()
      {
         return row.AddHorizontalPageBreak().RowProxy( helper );
      }

      /// <summary>
      /// RowAbove and RowBelow step one row, and their A variants step by the given count.
      /// </summary>
      public RowProxy RowAbove()
      {
         return row.RowAbove().RowProxy( helper );
      }

      public RowProxy RowAboveA( int step )
      {
         return row.RowAbove( step ).RowProxy( helper );
      }

      public RowProxy RowBelow()
      {
         return row.RowBelow().RowProxy( helper );
      }

      public RowProxy RowBelowA( int step )
      {
         return row.RowBelow( step ).RowProxy( helper );
      }

      /// <summary>
      /// Clears everything by default. Pass a narrower XLClearOptions value to clear only part of
      /// the row.
      /// </summary>
      public RowProxy Clear( XLClearOptions clearOptions =
         XLClearOptions.All )
      {
         return row.Clear( clearOptions ).RowProxy( helper );
      }

      public RangeRowProxy RowUsed( XLCellsUsedOptions options =
            XLCellsUsedOptions.AllContents )
      {
         return row.RowUsed( options ).RangeRowProxy( helper );
      }

      public IXLCells CellsUsed()
      {
         return row.CellsUsed();
      }

      public IXLCells CellsUsedA( XLCellsUsedOptions options )
      {
         return row.CellsUsed( options );
      }

      public IXLCells CellsUsedB( Func<IXLCell, bool> predicate )
      {
         return row.CellsUsed( predicate );
      }

      public IXLCells CellsUsedC( XLCellsUsedOptions options,
         Func<IXLCell, bool> predicate )
      {
         return row.CellsUsed( options, predicate );
      }

      /// <summary>
      /// Text comparison defaults to Ordinal, and formula text is searched only when searchFormulae
      /// is true.
      /// </summary>
      public IXLCells Search( string searchText,
         System.Globalization.CompareOptions compareOptions  =
            System.Globalization.CompareOptions.Ordinal,
         bool searchFormulae = false)
      {
         return row.Search( searchText,compareOptions, searchFormulae );
      }

      public CellProxy FirstCell()
      {
         return row.FirstCell().CellProxy( helper );
      }

      public CellProxy FirstCellUsed()
      {
         return row.FirstCellUsed().CellProxy( helper );
      }

      public CellProxy FirstCellUsedA( XLCellsUsedOptions options )
      {
         return row.FirstCellUsed( options ).CellProxy( helper );
      }

      public CellProxy FirstCellUsedB( Func<IXLCell, bool> predicate )
      {
         return row.FirstCellUsed( predicate ).CellProxy( helper );
      }

      public CellProxy FirstCellUsedC( XLCellsUsedOptions options,
         Func<IXLCell, bool> predicate )
      {
         return row.FirstCellUsed( options, predicate).CellProxy( helper );
      }

      public CellProxy LastCell()
      {
         return row.LastCell().CellProxy( helper );
      }

      public CellProxy LastCellUsed()
      {
         return row.LastCellUsed().CellProxy( helper );
      }

      public CellProxy LastCellUsedA( XLCellsUsedOptions options )
      {
         return row.LastCellUsed( options ).CellProxy( helper );
      }

      public CellProxy LastCellUsedB( Func<IXLCell, bool> predicate )
      {
         return row.LastCellUsed( predicate ).CellProxy(helper );
      }

      public CellProxy LastCellUsedC( XLCellsUsedOptions options,
         Func<IXLCell, bool> predicate )
      {
         return row.LastCellUsed( options, predicate ).CellProxy( helper );
      }

      public bool Contains( string rangeAddress )
      {
         return row.Contains( rangeAddress );
      }

      public bool ContainsA( IXLRangeBase range )
      {
         return row.Contains( range );
      }

      public bool ContainsB( IXLCell cell )
      {
         return row.Contains( cell );
      }

      public bool Intersects( string rangeAddress )
      {
         return row.Intersects( rangeAddress );
      }

      public bool IntersectsA( IXLRangeBase range )
      {
         return row.Intersects( range );
      }

      /// <summary>
      /// Merge, Unmerge and the named-range methods return a RangeProxy rather than a RowProxy,
      /// following the range type that ClosedXML returns.
      /// </summary>
      public RangeProxy Unmerge()
      {
         return row.Unmerge().RangeProxy( helper );
      }

      public RangeProxy Merge()
      {
         return row.Merge().RangeProxy( helper );
      }

      public RangeProxy MergeA( bool checkIntersect )
      {
         return row.Merge( checkIntersect ).RangeProxy( helper );
      }

      public RangeProxy AddToNamed( string rangeName )
      {
         return row.AddToNamed( rangeName ).RangeProxy( helper );
      }

      public RangeProxy AddToNamedA( string rangeName, XLScope scope )
      {
         return row.AddToNamed( rangeName, scope ).RangeProxy( helper );
      }

      public RangeProxy AddToNamedB( string rangeName, XLScope scope,
         string comment )
      {
         return row.AddToNamed( rangeName, scope, comment ).RangeProxy( helper );
      }

      public void DeleteComments()
      {
         row.DeleteComments();
      }

      /// <summary>
      /// Returns ClosedXML's IXLRangeBase rather than this proxy. The typed setters below return
      /// this instead.
      /// </summary>
      public IXLRangeBase SetValue( XLCellValue value )
      {
         return row.SetValue( value );
      }

      /// <summary>
      /// SetNumber, SetInt, SetDateTime, SetBool and SetString differ only in parameter type, so a
      /// caller can pick the value type explicitly. Each one writes the value to the row and
      /// returns this for chaining.
      /// </summary>
      public RowProxy SetNumber( decimal value )
      {
         row.SetValue( value );
         return this;
      }

      public RowProxy SetInt( int value )
      {
         row.SetValue( value );
         return this;
      }

      public RowProxy SetDateTime( DateTime value )
      {
         row.SetValue( value );
         return this;
      }

      public RowProxy SetBool( bool value )
      {
         row.SetValue( value );
         return this;
      }

      public RowProxy SetString( string value )
      {
         row.SetValue( value );
         return this;
      }

      public RangeProxy AsRange()
      {
         return row.AsRange().RangeProxy( helper );
      }

      public bool IsMerged()
      {
         return row.IsMerged();
      }

      public bool IsEmpty()
      {
         return row.IsEmpty();
      }

      public bool IsEmptyA( XLCellsUsedOptions options )
      {
         return row.IsEmpty( options );
      }

      public bool IsEntireColumn()
      {
         return row.IsEntireColumn();
      }

      public bool IsEntireRow()
      {
         return row.IsEntireRow();
      }

      public bool IsEntireSheet()
      {
         return row.IsEntireSheet();
      }

      public IXLPivotTable CreatePivotTable( IXLCell targetCell,
         string name )
      {
         return row.CreatePivotTable( targetCell, name );
      }

      public IXLAutoFilter SetAutoFilter()
      {
         return row.SetAutoFilter();
      }

      public IXLAutoFilter SetAutoFilterA( bool value )
      {
         return row.SetAutoFilter( value );
      }

      public IXLDataValidation GetDataValidation()
      {
         return row.GetDataValidation();
      }

      public IXLDataValidation CreateDataValidationA()
      {
         return row.CreateDataValidation();
      }

      public IXLConditionalFormat AddConditionalFormat()
      {
         return row.AddConditionalFormat();
      }

      public void Select()
      {
         row.Select();
      }

      /// <summary>
      /// Grow, Shrink and Relative return a RangeBaseProxy, because the resulting range is in
      /// general no longer a single row.
      /// </summary>
      public RangeBaseProxy Grow()
      {
         return row.Grow().RangeBaseProxy( helper );
      }

      public RangeBaseProxy GrowA( int growCount )
      {
         return row.Grow( growCount ).RangeBaseProxy( helper );
      }

      public RangeBaseProxy Shrink()
      {
         return row.Shrink().RangeBaseProxy( helper );
      }

      public RangeBaseProxy ShrinkA( int shrinkCount )
      {
         return row.Shrink( shrinkCount ).RangeBaseProxy( helper );
      }

      /// <summary>
      /// Both predicates default to null and are forwarded unchanged. Only the address of the
      /// intersection is returned, not its cells.
      /// </summary>
      public IXLRangeAddress Intersection( IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate =null,
         Func<IXLCell, bool>? otherRangePredicate =null )
      {
         return row.Intersection( otherRange, thisRangePredicate,
            otherRangePredicate );
      }

      public IXLCells SurroundingCells( Func<IXLCell, bool>? predicate = null )
      {
         return row.SurroundingCells( predicate );
      }

      /// <summary>
      /// Union and Difference return the resulting cells as raw IXLCells.
      /// </summary>
      public IXLCells Union( IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null,
         Func<IXLCell, bool>? otherRangePredicate = null )
      {
         return row.Union( otherRange, thisRangePredicate, otherRangePredicate );
      }

      public IXLCells Difference( IXLRangeBase otherRange,
         Func<IXLCell, bool>? thisRangePredicate = null,
         Func<IXLCell, bool>? otherRangePredicate = null )
      {
         return row.Difference( otherRange, thisRangePredicate, otherRangePredicate );
      }

      public RangeBaseProxy Relative( IXLRangeBase sourceBaseRange,
         IXLRangeBase targetBaseRange )
      {
         return row.Relative( sourceBaseRange,targetBaseRange )
            .RangeBaseProxy( helper );
      }

      /// <summary>
      /// Converts the text of used text cells in place; numbers, dates and formulas are left as
      /// they are.
      /// </summary>
      public RowProxy CirToLat()
      {
         // Only used cells that hold text and have no formula pass the filter, so empty cells and
         // computed text are never rewritten.
         foreach (IXLCell? cell in row.CellsUsed(c => c.DataType == XLDataType.Text && !c.HasFormula))
         {
            string cellString = cell.GetString();
            // GetString yields the cell text. The null guard keeps CirToLat from being called on a
            // null string and passes null to SetValue instead.
            string? converted = cellString == null ? null : cellString.CirToLat();
            // Writes the converted text back into the same cell, replacing its previous value.
            cell.SetValue( converted );
         }
         // Returns this so the conversion can be chained with other row calls.
         return this;
      }
   }
}
