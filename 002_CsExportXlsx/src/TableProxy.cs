using System;
using System.Collections.Generic;
using VfpSharp;
using ClosedXML.Excel;
using System.Globalization;
using System.Collections;
using System.Data;

namespace CsExportXlsx
{
    /// <summary>
    /// Wraps one table together with the export helper that every returned wrapper receives, so a
    /// script can chain calls and never touch the underlying table directly. Calls that return this
    /// same wrapper mutate the table in place; calls that return a new wrapper pass the same helper
    /// along.
    /// </summary>
    public class TableProxy
    {
        /// <summary>
        /// Every member forwards to this table, so it must be set before any call; only the public
        /// constructor assigns it.
        /// </summary>
        IXLTable table;
		/// <summary>
		/// Handed unchanged to every cell, row, column, field and range wrapper created here, so
		/// all wrappers from one table share one helper.
		/// </summary>
		csExportHelper helper;
		#region  data
		/// <summary>
		/// Library filter object, returned unwrapped.
		/// </summary>
		public IXLAutoFilter	AutoFilter		=>	table.AutoFilter;
		
		/// <summary>
		/// The data area without the header and totals rows, returned unwrapped.
		/// </summary>
		public IXLTableRange	DataRange		=>	table.DataRange;

		public bool				EmphasizeFirstColumn
						{
							get => table.EmphasizeFirstColumn;
							set => table.EmphasizeFirstColumn = value;
						}
		
		public bool			EmphasizeLastColumn
						{
							get => table.EmphasizeLastColumn;
							set => table.EmphasizeLastColumn = value;
						}


		/// <summary>
		/// Field collection returned directly from the library.
		/// </summary>
		public IEnumerable<IXLTableField>	Fields			=>	table.Fields;
		
		public string			Name
						{
							get => table.Name;
							set => table.Name = value;
						}
		
		public bool				ShowAutoFilter
						{
							get => table.ShowAutoFilter;
							set => table.ShowAutoFilter = value;
						}
		
		public bool				ShowColumnStripes
						{
							get => table.ShowColumnStripes;
							set => table.ShowColumnStripes = value;
						}
		public bool				ShowHeaderRow
						{
							get => table.ShowHeaderRow;
							set => table.ShowHeaderRow = value;
						}
		
		public bool				ShowRowStripes
						{
							get => table.ShowRowStripes;
							set => table.ShowRowStripes = value;
						}
		
		public bool				ShowTotalsRow
						{
							get => table.ShowTotalsRow;
							set => table.ShowTotalsRow = value;
						}
		
		public XLTableTheme		Theme
						{
							get => table.Theme;
							set => table.Theme = value;
						}
		/// <summary>
		/// Looks the theme up by its name, so the string must match a theme name the library knows.
		/// </summary>
		public TableProxy SetTheme( string cTableTheme) {
			// Replaces the whole theme; the stripe and emphasis flags are separate properties and
			// are not changed here.
			table.Theme =  helper.GetThemeFromName(cTableTheme);
			return this;
		}

		
        /// <summary>The sort rows for this range.</summary>
        public IXLSortElements	SortRows		=>	table.SortRows;
        /// <summary>The sort columns for this range.</summary>
        public IXLSortElements	SortColumns	=>	table.SortColumns;
        /// <summary>The worksheet to which this range belongs to.</summary>
        public IXLWorksheet	Worksheet		=>	table.Worksheet;
		
		//  <summary>Sets the value for all the cells in this range</summary>
        /// <value>
        /// The value to set. The value can be a string or any value type that's convertible to string.
        /// Structures and classes must have the <see cref="T:System.ComponentModel.TypeConverter" /> to be converted.
        /// </value>
		public XLCellValue	Value
						{
							// Write-only; the value is set on every cell of the table.
							set => table.Value = value;
						}
        /// <summary>The range formula in A1 notation.</summary>
		public string	FormulaA1
						{
							set => table.FormulaA1 = value;
						}

        /// <summary>The range array formula in A1 notation.</summary>
		public string				FormulaArrayA1
						{
							set => table.FormulaArrayA1 = value;
						}

        /// <summary>The range formula in R1C1 notation.</summary>
		public string				FormulaR1C1
						{
							set => table.FormulaR1C1 = value;
						}

        /// <summary>Gets or sets the style for all the cells in this range.</summary>
		public IXLStyle	Style
						{
							get => table.Style;
							set => table.Style = value;
						}
        /// <summary>
        /// Sets a flag indicating whether to share repeated strings between cells or not. By default strings
        /// are shared.
        /// </summary>
        /// <remarks>Setting this flag to false will set the related cells to use inline strings.</remarks>
        public bool				ShareString
						{
							set => table.ShareString = value;
						}
        /// <summary>
        /// Returns the hyperlinks of the table's worksheet.
        /// </summary>
		public IXLHyperlinks		Hyperlinks		=> 	table.Worksheet.Hyperlinks;
		
        /// <summary>Gets the range address.</summary>
		public IXLRangeAddress	RangeAddress	=>	table.RangeAddress;
		/// <summary>
		/// Gives scripts the same helper this wrapper passes to its children.
		/// </summary>
		public csExportHelper GetHelper() => helper;
		#endregion
		#region table method
		/// <summary>
		/// By default every listed aspect is cleared at once, so a call with no argument removes
		/// contents, formats, validation, comments, merges, conditional formats and sparklines
		/// together; pass a narrower flag set to keep some of them.
		/// </summary>
		public TableProxy Clear(XLClearOptions clearOptions = XLClearOptions.ConditionalFormats | XLClearOptions.Contents | XLClearOptions.DataValidation | XLClearOptions.Comments | XLClearOptions.MergedRanges | XLClearOptions.NormalFormats | XLClearOptions.Sparklines) {
			table.Clear(clearOptions);
			return this;
		}

		/// <summary>
		/// Wraps the field found by position with the shared helper.
		/// </summary>
		public TableFieldProxy Field(int fieldIndex) => (table.Field(fieldIndex)).TableFieldProxy(helper);
		
		/// <summary>
		/// Wraps the field found by its header name with the shared helper.
		/// </summary>
		public TableFieldProxy FieldByName( string fieldName) => (table.Field(fieldName)).TableFieldProxy(helper);
		
		/// <summary>
		/// Returns the header row as a row wrapper that carries the shared helper.
		/// </summary>
		public RangeRowProxy HeadersRow() => 
			(table.HeadersRow()).RangeRowProxy(helper);

		/// <summary>
		/// Appends the DataTable rows below the existing data and returns the range that now holds
		/// the appended rows.
		/// </summary>
		public RangeProxy AppendData( DataTable dataTable, bool propagateExtraColumns = false) => (table.AppendData(dataTable, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// Same as AppendData for a plain sequence; transpose decides whether each item fills a row
		/// or a column.
		/// </summary>
		public RangeProxy AppendDataA( IEnumerable data, bool transpose, bool propagateExtraColumns = false) => (table.AppendData(data, transpose, propagateExtraColumns)).RangeProxy(helper);

		/// <summary>
		/// Typed overload of AppendData; the returned range covers the rows that were added.
		/// </summary>
		public RangeProxy AppendDataB<T>( IEnumerable<T> data, bool propagateExtraColumns = false) => (table.AppendData<T>(data, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// Replaces the data rows rather than appending to them, and returns the range holding the
		/// new data.
		/// </summary>
		public RangeProxy ReplaceData( IEnumerable data, bool propagateExtraColumns = false) => (table.ReplaceData(data, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// Replacement with a transpose flag, as in AppendDataA.
		/// </summary>
		public RangeProxy ReplaceDataA( IEnumerable data, bool transpose, bool propagateExtraColumns = false) => (table.ReplaceData(data, transpose, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// Replacement from a DataTable.
		/// </summary>
		public RangeProxy ReplaceDataB( DataTable dataTable, bool propagateExtraColumns = false) => (table.ReplaceData(dataTable, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// Typed overload of ReplaceData.
		/// </summary>
		public RangeProxy ReplaceDataC<T>( IEnumerable<T> data, bool propagateExtraColumns = false) => (table.ReplaceData<T>(data, propagateExtraColumns)).RangeProxy(helper);
		
		/// <summary>
		/// All Resize variants return this same wrapper, so further calls act on the resized table.
		/// </summary>
		public TableProxy ResizeA( IXLRange range) {
			table.Resize(range);
			return this;
		}

		public TableProxy ResizeB( IXLRangeAddress rangeAddress){
			table.Resize(rangeAddress);
			return this;
		}

		/// <summary>
		/// The address is a text reference such as one given in A1 notation.
		/// </summary>
		public TableProxy ResizeC( string rangeAddress){
			table.Resize(rangeAddress);
			return this;
		}

		public TableProxy ResizeD( IXLCell firstCell, IXLCell lastCell) {
			table.Resize(firstCell, lastCell);
			return this;
		}

		public TableProxy ResizeE( string firstCellAddress, string lastCellAddress) {
			table.Resize(firstCellAddress, lastCellAddress);
			return this;
		}

		public TableProxy ResizeF( IXLAddress firstCellAddress, IXLAddress lastCellAddress) {
			table.Resize(firstCellAddress, lastCellAddress);
			return this;
		}

		/// <summary>
		/// Coordinates are passed first cell, then last cell, each as row then column.
		/// </summary>
		public TableProxy Resize(int firstCellRow, int firstCellColumn, int lastCellRow, int lastCellColumn) {
			table.Resize(firstCellRow, firstCellColumn, lastCellRow, lastCellColumn);
			return this;
		}
		
		/// <summary>
		/// Returns the library filter object directly, not a wrapper.
		/// </summary>
		public IXLAutoFilter SetAutoFilter() => 
			table.SetAutoFilter();
		
		/// <summary>
		/// The methods ending in A without an argument call the library setter that takes no value;
		/// the overloads with a bool set the flag to that value.
		/// </summary>
		public TableProxy SetEmphasizeFirstColumnA() {
			table.SetEmphasizeFirstColumn();
			return this;
		}

		public TableProxy SetEmphasizeFirstColumn( bool value) {
			table.SetEmphasizeFirstColumn(value);
			return this;
		}

		public TableProxy SetEmphasizeLastColumnA() {
			table.SetEmphasizeLastColumn();
			return this;
		}

		public TableProxy SetEmphasizeLastColumn( bool value) {
			table.SetEmphasizeLastColumn(value);
			return this;
		}
		
		public TableProxy SetShowAutoFilterA() {
			table.SetShowAutoFilter();
			return this;
		}

		public TableProxy SetShowAutoFilter( bool value) {
			table.SetShowAutoFilter(value);
			return this;
		}
		
		/// <summary>
		/// This variant keeps the library name without the A suffix; its bool overload follows it.
		/// </summary>
		public TableProxy SetShowColumnStripes() {
			table.SetShowColumnStripes();
			return this;
		}

		public TableProxy SetShowColumnStripes( bool value) {
			table.SetShowColumnStripes(value);
			return this;
		}

		public TableProxy SetShowHeaderRowA() {
			table.SetShowHeaderRow();
			return this;
		}

		public TableProxy SetShowHeaderRow( bool value) {
			table.SetShowHeaderRow(value);
			return this;
		}

		public TableProxy SetShowRowStripesA() {
			table.SetShowRowStripes();
			return this;
		}

		public TableProxy SetShowRowStripes( bool value) {
			table.SetShowRowStripes(value);
			return this;
		}

		public TableProxy SetShowTotalsRowA() {
			table.SetShowTotalsRow();
			return this;
		}

		public TableProxy SetShowTotalsRow( bool value) {
			table.SetShowTotalsRow(value);
			return this;
		}

		/// <summary>
		/// Returns the totals row as a row wrapper that carries the shared helper.
		/// </summary>
		public RangeRowProxy	TotalsRow() => (table.TotalsRow()).RangeRowProxy(helper);
		
		/// <summary>
		/// Returns one dynamic object per data row.
		/// </summary>
		public IEnumerable<object>	AsDynamicEnumerable() => table.AsDynamicEnumerable();
		
		/// <summary>
		/// Converts the table into a DataTable.
		/// </summary>
		public DataTable	AsNativeDataTable() => table.AsNativeDataTable();

		/// <summary>
		/// Copies the table to another worksheet but returns this wrapper, not the copy, so chained
		/// calls still act on the source table.
		/// </summary>
		public TableProxy CopyToWorksheet(IXLWorksheet targetSheet) {
			table.CopyTo(targetSheet);
			return this;
		}
		
		/// <summary>
		/// Cell lookups are relative to the table, not to the worksheet.
		/// </summary>
		public CellProxy Cell( int row, string column) => new CellProxy(helper, table.Cell(row, column));

		public CellProxy CellA( string cellAddressInRange) => new CellProxy(helper, table.Cell(cellAddressInRange));

		public CellProxy CellB( int row, int column) => new CellProxy(helper, table.Cell(row, column));

		public CellProxy CellC( IXLAddress cellAddressInRange) => new CellProxy(helper, table.Cell(cellAddressInRange));
		
		/// <summary>
		/// Column numbers are relative to the table's first column.
		/// </summary>
		public RangeColumnProxy Column( int columnNumber) {
			return table.Column(columnNumber).RangeColumnProxy(helper);
		}

		public RangeColumnProxy ColumnA( string columnLetter) {
			return table.Column(columnLetter).RangeColumnProxy(helper);
		}

		/// <summary>
		/// A null predicate means no filtering.
		/// </summary>
		public RangeColumnProxy FirstColumnA( Func<IXLRangeColumn,bool>? predicate = null) {
			return table.FirstColumn(predicate).RangeColumnProxy(helper);
		}
		
		/// <summary>
		/// Reuses FirstColumnA and wraps the worksheet column of its result.
		/// </summary>
		public ColumnProxy	FirstColumn() => new ColumnProxy(helper, FirstColumnA().AsRangeColumn().WorksheetColumn() );
		
		public RangeColumnProxy	FirstColumnUsedA( XLCellsUsedOptions options, Func<IXLRangeColumn,bool>? predicate = null) => (table.FirstColumnUsed(options, predicate)).RangeColumnProxy(helper);
		
		public RangeColumnProxy FirstColumnUsedB( Func<IXLRangeColumn,bool>? predicate = null) => (table.FirstColumnUsed(predicate)).RangeColumnProxy(helper);
		
		/// <summary>
		/// Built from FirstColumnUsedB with no predicate.
		/// </summary>
		public ColumnProxy	FirstColumnUsed() => new ColumnProxy(helper, FirstColumnUsedB().AsRangeColumn().WorksheetColumn() );
		
		public RangeColumnProxy LastColumnA( Func<IXLRangeColumn,bool>? predicate = null) => (table.LastColumn(predicate)).RangeColumnProxy(helper);

		/// <summary>
		/// Built from LastColumnA with no predicate.
		/// </summary>
		public ColumnProxy LastColumn() => new ColumnProxy(helper, LastColumnA().AsRangeColumn().WorksheetColumn() );
		
		public RangeColumnProxy LastColumnUsedA( XLCellsUsedOptions options, Func<IXLRangeColumn,bool>? predicate = null) => (table.LastColumnUsed(options, predicate)).RangeColumnProxy(helper);
		
		public RangeColumnProxy LastColumnUsedB( Func<IXLRangeColumn,bool>? predicate = null) => (table.LastColumnUsed(predicate)).RangeColumnProxy(helper);
		
		/// <summary>
		/// Built from LastColumnUsedB.
		/// </summary>
		public ColumnProxy LastColumnUsed( Func<IXLRangeColumn,bool>? predicate = null) => new ColumnProxy(helper, LastColumnUsedB(predicate).AsRangeColumn().WorksheetColumn() );
		
		/// <summary>
		/// Returns the library collection directly, not a wrapper.
		/// </summary>
		public IXLRangeColumns ColumnsB( Func<IXLRangeColumn,bool>? predicate = null) => table.Columns(predicate);
		
		public IXLRangeColumns Columns( int firstColumn, int lastColumn) => table.Columns(firstColumn, lastColumn);
		
		public IXLRangeColumns ColumnsAB( string firstColumn, string lastColumn) => table.Columns(firstColumn, lastColumn);
		
		public IXLRangeColumns ColumnsA( string columns) => table.Columns(columns);

        /// <summary>Returns the first column that matches the predicate.</summary>
        /// <param name="predicate">The predicate.</param>
		public RangeColumnProxy	FindColumn( Func<IXLRangeColumn,bool> predicate) => (table.FindColumn(predicate)).RangeColumnProxy(helper);
		
        /// <summary>Returns the first row that matches the predicate.</summary>
        /// <param name="predicate">The predicate.</param>
		public RangeRowProxy	FindRow( Func<IXLRangeRow,bool> predicate) => (table.FindRow(predicate)).RangeRowProxy(helper);

        /// <summary>Returns the first row that matches the predicate.</summary>
        /// <param name="predicate">The predicate.</param>
		public RangeRowProxy FirstRow( Func<IXLRangeRow,bool>? predicate = null) => (table.FirstRow(predicate)).RangeRowProxy(helper);

		public RangeRowProxy FirstRowUsed( XLCellsUsedOptions options, Func<IXLRangeRow,bool>? predicate = null) => (table.FirstRowUsed(options, predicate)).RangeRowProxy(helper);
		
		public RangeRowProxy FirstRowUsedA( Func<IXLRangeRow,bool>? predicate = null) => (table.FirstRowUsed(predicate)).RangeRowProxy(helper);
		
		public RangeRowProxy LastRow( Func<IXLRangeRow,bool>? predicate = null) => (table.LastRow(predicate)).RangeRowProxy(helper);

        /// <summary>Returns the last row that matches the predicate.</summary>
        /// <param name="options">The cells used options.</param>
        /// <param name="predicate">The predicate.</param>
		public RangeRowProxy LastRowUsed( XLCellsUsedOptions options, Func<IXLRangeRow,bool>? predicate = null) => (table.LastRowUsed(options, predicate)).RangeRowProxy(helper);

        /// <summary>Returns the last row that matches the predicate.</summary>
        /// <param name="predicate">The predicate.</param>
		public RangeRowProxy LastRowUsed( Func<IXLRangeRow,bool>? predicate = null) => (table.LastRowUsed(predicate)).RangeRowProxy(helper);

		/// <summary>
		/// Row numbers are relative to the table's first row.
		/// </summary>
		public RangeRowProxy Row( int row) => (table.Row(row)).RangeRowProxy(helper);
		
		/// <summary>
		/// Row collections are returned directly from the library, not wrapped.
		/// </summary>
		public IXLRangeRows RowsA( Func<IXLRangeRow,bool>? predicate = null) => table.Rows(predicate);
		
		public IXLRangeRows Rows( int firstRow, int lastRow) => table.Rows(firstRow, lastRow);
		
		public IXLRangeRows RowsB( string rows) => table.Rows(rows);
		
		/// <summary>
		/// Range variants return wrappers that carry the shared helper.
		/// </summary>
		public RangeProxy RangeA( IXLRangeAddress rangeAddress) => (table.Range(rangeAddress)).RangeProxy(helper);
		
		public RangeProxy Range( string rangeAddress) => (table.Range(rangeAddress)).RangeProxy(helper);
		
		public RangeProxy RangeB( IXLCell firstCell, IXLCell lastCell) => (table.Range(firstCell, lastCell)).RangeProxy(helper);
		
		public RangeProxy RangeC( string firstCellAddress, string lastCellAddress) => (table.Range(firstCellAddress, lastCellAddress)).RangeProxy(helper);
		
		public RangeProxy RangeD( IXLAddress firstCellAddress, IXLAddress lastCellAddress) => (table.Range(firstCellAddress, lastCellAddress)).RangeProxy(helper);
		
		/// <summary>
		/// Returns the library ranges collection directly.
		/// </summary>
		public IXLRanges Ranges( string ranges) => table.Ranges(ranges);
		
		public RangeProxy RangeE( int firstCellRow, int firstCellColumn, int lastCellRow, int lastCellColumn) => (table.Range(firstCellRow, firstCellColumn, lastCellRow, lastCellColumn)).RangeProxy(helper);

        /// <summary>Returns the number of rows in the range.</summary>
		public int	RowCount() => table.RowCount();
        /// <summary>Returns the number of columns in the range.</summary>
		public int	ColumnCount() => table.ColumnCount();

		/// <summary>
		/// The insert methods return the library collections of the new rows or columns, not
		/// wrappers.
		/// </summary>
		public IXLRangeColumns InsertColumnsAfter( int numberOfColumns) => table.InsertColumnsAfter(numberOfColumns);
		
		/// <summary>
		/// expandRange decides whether the table grows to include the inserted columns.
		/// </summary>
		public IXLRangeColumns InsertColumnsAfterA( int numberOfColumns, bool expandRange) => table.InsertColumnsAfter(numberOfColumns, expandRange );
		
		public IXLRangeColumns InsertColumnsBefore( int numberOfColumns) => table.InsertColumnsBefore(numberOfColumns);
		
		public IXLRangeColumns InsertColumnsBeforeA( int numberOfColumns, bool expandRange) => table.InsertColumnsBefore(numberOfColumns, expandRange );

		public IXLRangeRows InsertRowsAbove( int numberOfRows) => table.InsertRowsAbove(numberOfRows);
		
		/// <summary>
		/// expandRange decides whether the table grows to include the inserted rows.
		/// </summary>
		public IXLRangeRows InsertRowsAboveA( int numberOfRows, bool expandRange) => table.InsertRowsAbove(numberOfRows, expandRange );
		
		public IXLRangeRows InsertRowsBelow( int numberOfRows) => table.InsertRowsBelow(numberOfRows);
		
		public IXLRangeRows InsertRowsBelowA( int numberOfRows, bool expandRange) => table.InsertRowsBelow(numberOfRows, expandRange );
		
		/// <summary>
		/// The caller picks how the surrounding cells move into the space the table leaves.
		/// </summary>
		public void	DeleteA( XLShiftDeletedCells shiftDeleteCells) => table.Delete(shiftDeleteCells);

		/// <summary>
		/// Always shifts the remaining cells to the left; use DeleteA to choose another shift
		/// direction.
		/// </summary>
		public void Delete() => table.Delete(XLShiftDeletedCells.ShiftCellsLeft);

		/// <summary>
		/// Transposes the table in place and returns nothing, so it cannot be chained.
		/// </summary>
		public void Transpose( XLTransposeOptions transposeOption) => table.Transpose(transposeOption);
		
		/// <summary>
		/// Exposes the wrapped table itself for calls this class does not forward.
		/// </summary>
		public IXLTable AsTable() => table;

		/// <summary>
		/// Returns this wrapper, not the table the library returns, so chained calls stay on the
		/// wrapped table.
		/// </summary>
		public TableProxy CreateTable() {
			table.CreateTable();
			return this;
		}

		/// <summary>
		/// Same as CreateTable, with the table name given by the caller.
		/// </summary>
		public TableProxy CreateTableName(string name) {
			table.CreateTable(name);
			return this;
		}

		/// <summary>
		/// Range wrapper over the used cells only.
		/// </summary>
		public RangeProxy	RangeUsed() => (table.RangeUsed()).RangeProxy(helper);
		
		/// <summary>
		/// Returns the copied range at the target, unlike CopyToWorksheet, which returns this
		/// wrapper.
		/// </summary>
		public RangeProxy	CopyToCell( IXLCell target) => (table.CopyTo(target)).RangeProxy(helper);
		
		public RangeProxy CopyToRange( IXLRangeBase target) => (table.CopyTo(target)).RangeProxy(helper);

		/// <summary>
		/// With no arguments the sort follows the library defaults.
		/// </summary>
		public RangeProxy	Sort() => (table.Sort()).RangeProxy(helper);

		/// <summary>
		/// columnsToSortBy is a text list of columns; blanks are ignored and case does not matter
		/// unless told otherwise.
		/// </summary>
		public RangeProxy	SortA( string columnsToSortBy, XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
							=> (table.Sort(columnsToSortBy, sortOrder, matchCase, ignoreBlanks)).RangeProxy(helper);
		
		/// <summary>
		/// Sorts by one column number with the same defaults as SortA.
		/// </summary>
		public RangeProxy	SortB( int columnToSortBy, XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
							=> (table.Sort(columnToSortBy, sortOrder, matchCase, ignoreBlanks)).RangeProxy(helper);

		/// <summary>
		/// Sorts columns rather than rows.
		/// </summary>
		public RangeProxy	SortLeftToRight( XLSortOrder sortOrder = XLSortOrder.Ascending, bool matchCase = false, bool ignoreBlanks = true)
							=> (table.SortLeftToRight(sortOrder, matchCase, ignoreBlanks)).RangeProxy(helper);

		/// <summary>
		/// Used-row and used-column collections are returned directly from the library.
		/// </summary>
		public IXLRangeRows	RowsUsed( XLCellsUsedOptions options, Func<IXLRangeRow,bool>? predicate = null) => table.RowsUsed(options, predicate);

		public IXLRangeRows	RowsUsedA( Func<IXLRangeRow,bool>? predicate = null) => table.RowsUsed(predicate);

		public IXLRangeColumns	ColumnsUsed( XLCellsUsedOptions options, Func<IXLRangeColumn,bool>? predicate = null) => table.ColumnsUsed(options, predicate);
		
		public IXLRangeColumns	ColumnsUsedA( Func<IXLRangeColumn,bool>? predicate = null) => table.ColumnsUsed(predicate);

		/// <summary>
		/// Cell collections are returned directly from the library, not wrapped.
		/// </summary>
		public IXLCells	Cells() => table.Cells();

		public IXLCells	CellsA( bool usedCellsOnly) => table.Cells(usedCellsOnly);
		
		public IXLCells	CellsB( bool usedCellsOnly, XLCellsUsedOptions options) => table.Cells(usedCellsOnly, options);

		public IXLCells	CellsC( string cells) => table.Cells(cells);
		
		public IXLCells	CellsD( Func<IXLCell,bool> predicate) => table.Cells(predicate);
		
		public IXLCells	CellsUsed() => table.CellsUsed();

		public IXLCells	CellsUsedA( XLCellsUsedOptions options) => table.CellsUsed(options);
		
		public IXLCells	CellsUsedB( Func<IXLCell,bool> predicate) => table.CellsUsed(predicate);
		
		public IXLCells	CellsUsedC( XLCellsUsedOptions options, Func<IXLCell,bool> predicate) => table.CellsUsed(options, predicate);

		/// <summary>
		/// Ordinal comparison by default, so case and culture matter; formulas are not searched
		/// unless searchFormulae is true.
		/// </summary>
		public IXLCells	Search( string searchText, CompareOptions compareOptions = CompareOptions.Ordinal, bool searchFormulae = false) 
						=> table.Search(searchText, compareOptions, searchFormulae);

        /// <summary>Returns the first cell of the range.</summary>
		public CellProxy FirstCell() => (table.FirstCell()).CellProxy(helper);

        /// <summary>Returns the range's first used (non-empty) cell.</summary>
		public CellProxy FirstCellUsed() => (table.FirstCellUsed()).CellProxy(helper);
		
        /// <summary>Returns the range's first used (non-empty) cell.</summary>
        /// <param name="options">The used cells options.</param>
        public CellProxy FirstCellUsedA(XLCellsUsedOptions options) => (table.FirstCellUsed(options)).CellProxy(helper);
		
        /// <summary>Returns the range's first cell with a value that matches the predicate.</summary>
        /// <param name="predicate">The predicate the cells must satisfy.</param>
        public CellProxy FirstCellUsedB(Func<IXLCell,bool> predicate) => (table.FirstCellUsed(predicate)).CellProxy(helper);
		
        /// <summary>Returns the range's first cell with a value that matches the predicate.</summary>
        /// <param name="options">The used cells options.</param>
        /// <param name="predicate">The predicate the cells must satisfy.</param>
        public CellProxy FirstCellUsedC(XLCellsUsedOptions options, Func<IXLCell,bool> predicate) => (table.FirstCellUsed(options, predicate)).CellProxy(helper);

        /// <summary>Returns the last cell of the range.</summary>
        public CellProxy LastCell() => (table.LastCell()).CellProxy(helper);

        /// <summary>Returns the range's last used (non-empty) cell.</summary>
        public CellProxy LastCellUsed() => (table.LastCellUsed()).CellProxy(helper);
		
        /// <summary>Returns the range's last used (non-empty) cell.</summary>
        /// <param name="options">The used cells options.</param>
        public CellProxy LastCellUsedA(XLCellsUsedOptions options) => (table.LastCellUsed(options)).CellProxy(helper);
		
        /// <summary>Returns the range's last cell with a value that matches the predicate.</summary>
        /// <param name="predicate">The predicate the cells must satisfy.</param>
        public CellProxy LastCellUsedB(Func<IXLCell,bool> predicate) => (table.LastCellUsed(predicate)).CellProxy(helper);
		
        /// <summary>Returns the last cell of the range with a value.</summary>
        /// <param name="options">The used cells options.</param>
        /// <param name="predicate">The predicate the cells must satisfy.</param>
        public CellProxy LastCellUsedC(XLCellsUsedOptions options, Func<IXLCell,bool> predicate) => (table.LastCellUsed(options, predicate)).CellProxy(helper);

        /// <summary>Determines whether the current range contains all of the cells from the specified range.</summary>
        /// <param name="rangeAddress">Address in A1 or R1C1 notation.</param>
		public bool Contains(string rangeAddress) => table.Contains(rangeAddress);

        /// <summary>Determines whether the current range contains all of the cells from the specified range.</summary>
        /// <param name="range">The range to search.</param>
		public bool ContainsA(IXLRangeBase range) => table.Contains(range);
		
		/// <summary>Determines whether the current range contains the specified cell.</summary>
        /// <param name="cell">The cell to search.</param>
		public bool ContainsB(IXLCell cell) => table.Contains(cell);

        /// <summary>Determines whether a cell of the current range intersects any of cell of the specified range.</summary>
        /// <param name="rangeAddress">Address in A1 or R1C1 notation.</param>
		public bool Intersects(string rangeAddress) => table.Intersects(rangeAddress);

        /// <summary>Determines whether a cell of the current range intersects any of cell of the specified range.</summary>
        /// <param name="range">The range to search.</param>
		public bool IntersectsA(IXLRangeBase range) => table.Intersects(range);

        /// <summary>Unmerge all cells that are merged in this range.</summary>
		public RangeProxy Unmerge() => (table.Unmerge()).RangeProxy(helper);

        /// <summary>Merge all cells of this range</summary>
		public RangeProxy Merge() => (table.Merge()).RangeProxy(helper);
		
        /// <summary>Merge all cells of this range</summary>
        /// <param name="checkIntersect">Check if any of the range's cells is contained in an existing merged cell.</param>
		public RangeProxy MergeA(bool checkIntersect) => (table.Merge(checkIntersect)).RangeProxy(helper);

        /// <summary>Adds the current range to named ranges.</summary>
        /// <param name="rangeName">The name of the range.</param>
		public RangeProxy AddToNamed(string rangeName) => (table.AddToNamed(rangeName)).RangeProxy(helper);
		
        /// <summary>Adds the current range to named ranges.</summary>
        /// <param name="rangeName">The name of the range.</param>
        /// <param name="scope">The scope of the range. If null the scope is the whole workbook.</param>
        public RangeProxy AddToNamedA(string rangeName, XLScope scope) => (table.AddToNamed(rangeName, scope)).RangeProxy(helper);
		
        /// <summary>Adds the current range to named ranges.</summary>
        /// <param name="rangeName">The name of the range.</param>
        /// <param name="scope">The scope of the range. If null the scope is the whole workbook.</param>
        /// <param name="comment">The comment associated wit the range.</param>
        public RangeProxy AddToNamedB(string rangeName, XLScope scope, string comment) => (table.AddToNamed(rangeName, scope, comment)).RangeProxy(helper);
		
		/// <summary>Deletes all the comments in the range.</summary>
		public void DeleteComments() => table.DeleteComments();

        /// <summary>
        /// Sets the value of the range.
        /// </summary>
        /// <param name="value">The value to assign.</param>
		public RangeBaseProxy SetValue(XLCellValue value) => (table.SetValue(value)).RangeBaseProxy(helper);

        /// <summary>
        /// Returns this instance as an <see cref="IXLRange"/>.
        /// </summary>
        /// <returns>This instance as an <see cref="IXLRange" /> if this instance is an <see cref="XLRange" /> or a newly created <see cref="IXLRange"/> from this one.</returns>
		public IXLRange AsRange() => table.AsRange();
		
		/// <summary>
		/// Returns this instance as a <see cref="RangeProxy" />.
		/// </summary>
		public RangeProxy AsRangeProxy() => (table.AsRange()).RangeProxy(helper);

        /// <summary>Returns true if the cells of this range are merged.</summary>
		public bool IsMerged() => table.IsMerged();
		
        /// <summary>Returns true if all cells in this range are completely empty</summary>
		public bool IsEmpty() => table.IsEmpty();
		
        /// <summary>
        /// Returns true if all cells in this range are completely empty based on the approach specified in <paramref name="options" />.
        /// </summary>
        /// <param name="options">The used cells options.</param>
		public bool IsEmptyA(XLCellsUsedOptions options) => table.IsEmpty(options);
        /// <summary>Returns true if this <see cref="IXLRange"/> represents an entire column.</summary>
		public bool IsEntireColumn() => table.IsEntireColumn();
        /// <summary>Returns true if this <see cref="IXLRange"/> represents an entire row.</summary>
        public bool IsEntireRow() => table.IsEntireRow();
        /// <summary>Returns true if this <see cref="IXLRange"/> represents an entire sheet.</summary>
		public bool IsEntireSheet() => table.IsEntireSheet();
        /// <summary>Creates a pivot table from this range.</summary>
        /// <param name="targetCell">The cell that will contain the pivot table.</param>
        /// <param name="name">The name of the pivot table.</param>
		public IXLPivotTable CreatePivotTable(IXLCell targetCell, string name) => table.CreatePivotTable(targetCell, name);

        /// <summary>
        /// Sets a flag indicating whether the range includes an autofilter.
        /// Setting it will add/remove an actual filter from the range.
        /// </summary>
		public IXLAutoFilter SetAutoFilter(bool value) => table.SetAutoFilter(value);

        /// <summary>
        /// Gets the data validation object for this range.
        /// </summary>
        /// <returns>See <see cref="IXLRange"/>.</returns>
		public IXLDataValidation	GetDataValidation() => table.GetDataValidation();

        /// <summary>
        /// Creates the data validation object for this range.
        /// </summary>
        /// <returns>See <see cref="IXLRange"/>.</returns>
		public IXLDataValidation	CreateDataValidation() => table.CreateDataValidation();
		
		/// <summary>
        /// Sets (creates if necessary) the data validation object for this range.
        /// </summary>
        /// <returns>See <see cref="IXLRange"/>.</returns>	
		public IXLDataValidation SetDataValidation() => table.SetDataValidation();

        /// <summary>
        /// Adds a new conditional format to the range.
        /// </summary>
        public IXLConditionalFormat AddConditionalFormat() => table.AddConditionalFormat();


        /// <summary>Select the current range.</summary>
		public void Select() => table.Select();

        /// <summary>Extends the current range by one column to the right and by one row to the bottom.</summary>
		public RangeProxy Grow() => ((table.Grow()).AsRange()).RangeProxy(helper);

        /// <summary>Extends the current range horizontally to the right and vertically to the bottom by the given number of cells.</summary>
        /// <param name="growCount">Number of cells</param>
		public RangeProxy GrowA(int growCount) => ((table.Grow(growCount)).AsRange()).RangeProxy(helper);

        /// <summary>Shrinks the current range by one column on the right and by one row to the bottom</summary>
		public RangeProxy Shrink() => ((table.Shrink()).AsRange()).RangeProxy(helper);

        /// <summary>
        /// Reduces the current range horizontally from the right and vertically from the bottom by the given number of cells.
        /// If the count to shrink is more then the affected dimension of the range has count of cells the affected dimension is removed.
        /// </summary>
        /// <param name="shrinkCount">Number of cells</param>
        public RangeProxy ShrinkA(int shrinkCount) => ((table.Shrink(shrinkCount)).AsRange()).RangeProxy(helper);

        /// <summary>
        /// Returns the intersection of the range and otherRange. If there is no intersection, then the Columns and Rows counts are 0.
        /// </summary>
        /// <param name="otherRange">The other range.</param>
        /// <param name="thisRangePredicate">A function to select the cells to be taken from the current range. Null means all.</param>
        /// <param name="otherRangePredicate">A function to select the cells to be taken from the other range. Null means all.</param>
        public IXLRangeAddress Intersection(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null,  Func<IXLCell, bool>? otherRangePredicate = null)
				 => table.Intersection(otherRange, thisRangePredicate, otherRangePredicate);
		
        /// <summary>Returns all the cells in the range surrounding this one.</summary>
        /// <param name="predicate">The predicate cells should satisfy to be returned.</param>
		public IXLCells SurroundingCells(Func<IXLCell, bool>? predicate = null) => table.SurroundingCells(predicate);

		/// <summary>
		/// Returns the cells of both ranges combined, each side filtered by its own predicate; a
		/// null predicate keeps every cell.
		/// </summary>
		public IXLCells Union(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null)
				=> table.Union(otherRange, thisRangePredicate, otherRangePredicate);

        /// <summary>
        /// Returns the difference of the range and otherRange as a collection of the remaining cells.
        /// </summary>
        /// <param name="otherRange">The other range.</param>
        /// <param name="thisRangePredicate">A function to select the cells to be taken from the current range. Null means all.</param>
        /// <param name="otherRangePredicate">A function to select the cells to be taken from the other range. Null means all.</param>
		public IXLCells Difference(IXLRangeBase otherRange, Func<IXLCell, bool>? thisRangePredicate = null, Func<IXLCell, bool>? otherRangePredicate = null)
				=> table.Difference(otherRange, thisRangePredicate, otherRangePredicate);

        /// <summary>
        /// Returns a range that is relative to another range/
        /// For example if your range is C4:E9 and you have `sourceBase` = B2:B3 and `targetBase` = D2:D3, it will return the range F4:H9
        /// </summary>
        /// <param name="sourceBaseRange">The source base.</param>
        /// <param name="targetBaseRange">The target base.</param>
        /// <returns>The resulting range.</returns>
		public RangeProxy Relative(IXLRangeBase sourceBaseRange, IXLRangeBase targetBaseRange) => ((table.Relative(sourceBaseRange, targetBaseRange)).AsRange()).RangeProxy(helper);

		#endregion

		#region constructors
		//  <summary>Creates a new instance of the <see cref="TableProxy" /> class.</summary>
        TableProxy()
        {
			// for internal use only
        }

        /// <summary>
        /// The only constructor that assigns both fields; the parameterless one leaves the table
        /// and the helper null, and any member called on such an instance fails on the first
        /// forward.
        /// </summary>
        public TableProxy(csExportHelper _helper, IXLTable table)
		{
			// Stored as given, with no null check; GetHelper returns this same reference.
			helper = _helper;
			this.table = table;
		}
		#endregion

		#region Additional methods
        /// <summary>
        /// The byte is cast straight to the alignment enum, so the caller must pass the enum's
        /// numeric value; no range check is made here, and a number outside the enum still casts
        /// without error.
        /// </summary>
        public TableProxy SetVerticalAlignment(Byte value)
        {
            // Applies to the table's whole style, so every cell in the table gets the same
            // vertical alignment.
            table.Style.Alignment.SetVertical((XLAlignmentVerticalValues)value);
            return this;
        }

        /// <summary>
        /// Same rule as the vertical setter: the byte must be the numeric value of a horizontal
        /// alignment member, because the cast does no validation.
        /// </summary>
        public TableProxy SetHorizontalAlignment(Byte value)
        {
            table.Style.Alignment.SetHorizontal((XLAlignmentHorizontalValues)value);
            return this;
        }

        /// <summary>
        /// Exposes the same style object as the Style property, as a getter only, for callers that
        /// need a read-only entry point.
        /// </summary>
        public IXLStyle GetStyle => table.Style;

    }
        #endregion

}
