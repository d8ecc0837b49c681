/*
 * Edits worksheets addressed by their 1-based position. It formats whole columns, rows and A1
 * ranges, writes cell values, and builds or reuses a table over a sheet's data. It also adds new
 * sheets filled from enumerables, DataSets, XML, DBF files, JSON and tab-delimited files. Almost
 * every setter looks its target up anew, applies one ClosedXML change and returns this, so calls
 * can be chained. All table methods go through GetTable, which creates a table on first use, and
 * saving goes through SaveAs or Save.
 */
using System.Data;
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;
using System;

namespace CsExportXlsx
{
    public partial class csExportHelper
    {


        public csExportHelper ShowAutoFilter(int nWorkSheet, bool lValue)
        {
            // The null-conditional assignment skips an empty sheet, where GetTable gives null. On
            // any other sheet the first call also creates the table.
            this.GetTable(nWorkSheet)?.ShowAutoFilter = lValue;
            return this;
        }

        public csExportHelper AdjustToContents(int nWorkSheet)
        {
            // Sizes every used column to its current content. Values written later do not resize
            // the columns, so call this after the data is in place.
            this.GetWorkSheet(nWorkSheet).Columns().AdjustToContents();
            return this;
        }

        /// <summary>
        /// If the sheet has no table yet, one is created over the used range, so the first call
        /// changes the sheet. Later calls reuse the first table. A completely empty sheet has no
        /// table, and the result is null.
        /// </summary>
        public TableProxy GetTable(int nWorkSheet)
        {
            IXLTable? t;
            var S = this.GetWorkSheet(nWorkSheet);
            if (this.GetWorkSheet(nWorkSheet).Tables.Count() < 1)
            {
                var firstcell = S.FirstCellUsed();
                if (firstcell == null) return null;
                var lastcell = S.LastCellUsed();
                // The table spans from the first used cell to the last one, for example B2 to D10
                // when data sits there. ClosedXML treats the first row of that range as the header
                // row.
                var range = S.Range(firstcell.Address, lastcell.Address);
                t = range.CreateTable();
            }
            else
            {
                // Takes the table at index 0 in the sheet's collection, so any further tables on
                // the sheet are not reached by these methods.
                t = S.Table(0);
            }

            return t.TableProxy(this);

        }

        public RangeRowProxy GetTableRow(int nWorkSheet, int nRowNum)
        {
            // nRowNum counts within the table range, so row 1 is the table's header row, not sheet
            // row 1.
            return this.GetTable(nWorkSheet).AsTable().Row(nRowNum).RangeRowProxy(this);
        }

        public RangeColumnProxy GetTableColumn(int nWorkSheet, int nColumn)
        {
            // nColumn counts within the table, so 1 is the table's leftmost column wherever the
            // table starts.
            return this.GetTable(nWorkSheet).AsTable().Column(nColumn).RangeColumnProxy(this);
        }

        public RangeProxy GetTableColumnAsRange(int nWorkSheet, int nColumn)
        {
            // Selects the same table column as GetTableColumn, but wraps it as a plain range
            // proxy.
            return this.GetTable(nWorkSheet).AsTable().Column(nColumn).AsRange().RangeProxy(this);
        }

        public csExportHelper SetTableRowBackGroundColor(int nWorkSheet, int nRowNum, string hexValue)
        {
            // hexValue is parsed by XLColor.FromHtml, for example "#FF0000".
            this.GetTableRow(nWorkSheet, nRowNum).Style.Fill.BackgroundColor = XLColor.FromHtml(hexValue);
            return this;
        }

        /// <summary>
        /// Postavlja boju pozadine kolone u određenoj tabeli iz radnog lista.
        /// </summary>
        /// <param name="nWorkSheet">Indeks radnog lista od kojeg se pristupa tabeli.</param>
        /// <param name="nColumn">Indeks kolone čiju pozadinu želite da promenite.</param>
        /// <param name="hexValue">Heksadecimalni kod boje (npr. #RRGGBB).</param>
        /// <returns>Instancu trenutne klase csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper SetTableColumnBackGroundColor(int nWorkSheet, int nColumn, string hexValue)
        {
            GetTableColumn(nWorkSheet, nColumn).Style.Fill.BackgroundColor = XLColor.FromHtml(hexValue);
            return this;
        }

        /// <summary>
        /// Postavlja temu na trenutnu tabelu u radnom listu.
        /// </summary>
        /// <param name="nWorkSheet">Indeks trenutnog radnog lista.</param>
        /// <param name="themeName">Ime teme koja se postavlja. (Primeti da 'Ime' treba da bude niz karaktera)</param>
        /// <returns>Instancu trenutne klase csExportHelper radi ulančavanja metoda.</returns>
        public csExportHelper SetTheme(int nWorkSheet, string themeName)
        {
            // GetThemeFromName throws when the name does not match a built-in theme, for example
            // "TableStyleMedium2".
            this.GetTable(nWorkSheet)?.Theme = GetThemeFromName(themeName);
            return this;
        }

        /// <summary>
        /// Dobija ime teme koja je trenutno postavljena na tabelu u radnom listu.
        /// </summary>
        /// <param name="nWorkSheet">Indeks trenutnog radnog lista.</param>
        /// <returns>Ime trenutne teme tabele. Ako tema nije postavljena, vraća poruku 'None'.</returns>
        public string GetThemeName(int nWorkSheet)
        {
            // Returns "None" both when the sheet is empty and when the table has no theme. On a
            // sheet with data, even this read creates a table through GetTable.
            return this.GetTable(nWorkSheet)?.Theme?.Name ?? "None";
        }

        /// <summary>
        /// Stvara teme iz imena.
        /// </summary>
        /// <param name="themeName">Ime teme (kao niz karaktera) koja se želi dobiti.</param>
        /// <returns>Instancu odgovarajuće teme iz imena.</returns>
        /// <exception cref="ArgumentException">Kada ime nije ime ugrađene teme.</exception>
        public XLTableTheme GetThemeFromName(string themeName)
        {
            return XLTableTheme.FromName(themeName) ?? throw new ArgumentException($"'{themeName}' is no table theme.", nameof(themeName));
        }


        /// <summary>
        /// Postavlja ime fonta na radnom listu.
        /// </summary>
        /// <param name="nWorkSheet">Javni pozitivni ceo broj koji predstavlja radni list u xlsx dokumentu.</param>
        /// <param name="cValue">Ime fonta koje će se postaviti.</param>
        /// <returns>Instanca trenutne csExportHelper klase.</returns>
        public csExportHelper SetWsFontName(int nWorkSheet, string cValue)
        {
            this.GetWorkSheet(nWorkSheet).Style.Font.SetFontName(cValue);
            return this; // Ovo pomaže da se pozivi postavljanja treba da se ulančaju
        }

        /// <summary>
        /// Postavlja veličinu fonta za određeni radni list.
        /// </summary>
        /// <param name="nWorkSheet">Broj radnog lista.</param>
        /// <param name="nValue">Veličina fonta.</param>
        /// <returns>Instanca trenutnog objekta.</returns>
        public csExportHelper SetWsFontSize(int nWorkSheet, double nValue)
        {
            this.GetWorkSheet(nWorkSheet).Style.Font.SetFontSize(nValue);
            return this;
        }

        public ColumnProxy GetColumn(int nWorkSheet, int nColumn)
        {
            // Each column-styling setter below calls this, so every call wraps the whole sheet
            // column anew.
            return this.GetWorkSheet(nWorkSheet).Column(nColumn).ColumnProxy(this);
        }

        public ColumnProxy NewColumnProxy(int nWorkSheet, int nColumn)
        {
            // Builds the proxy with its constructor, while GetColumn uses the ColumnProxy
            // extension. Both wrap the same column.
            return new ColumnProxy(this, this.GetWorkSheet(nWorkSheet).Column(nColumn));
        }

        public CellProxy NewCellProxy(int nWorkSheet, int row, int coll)
        {
            // Takes the column as a 1-based number. NewCellProxyA takes letters such as "C"
            // instead.
            return new CellProxy(this, this.workbook.Worksheet(nWorkSheet).Cell(row, coll));
        }

        public CellProxy NewCellProxyA(int nWorkSheet, int row, string coll)
        {
            return new CellProxy(this, this.workbook.Worksheet(nWorkSheet).Cell(row, coll));
        }


        public CellProxy NewCellProxyByInstance(IXLCell oCell)
        {
            return new CellProxy(this, oCell);
        }

        /// <summary>
        /// Colors the whole sheet column, unlike SetTableColumnBackGroundColor, which colors only
        /// the column's cells inside the table.
        /// </summary>
        public csExportHelper SetColumnBackGroundColor(int nWorkSheet, int nColumn, string hexValue)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Fill.BackgroundColor = XLColor.FromHtml(hexValue);
            return this;
        }

        public csExportHelper SetColumnNumberFormat(int nWorkSheet, int nColumn, string cStyle)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.NumberFormat.SetFormat(cStyle);
            return this;
        }

        public csExportHelper SetColumnDateFormat(int nWorkSheet, int nColumn, string cStyle)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.DateFormat.SetFormat(cStyle);
            return this;
        }

        public csExportHelper SetColumnFontBold(int nWorkSheet, int nColumn, bool lStyle)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetBold(lStyle);
            return this;
        }

        public csExportHelper SetColumnFontItalic(int nWorkSheet, int nColumn, bool lStyle)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetItalic(lStyle);
            return this;
        }

        public csExportHelper SetColumnFontStrikethrough(int nWorkSheet, int nColumn, bool lStyle)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetStrikethrough(lStyle);
            return this;
        }

        /// <summary>
        /// The int is cast straight to the enum, so any out-of-range number passes through without
        /// a check. The default of 3 is Single in XLFontUnderlineValues.
        /// </summary>
        public csExportHelper SetColumnFontUnderline(int nWorkSheet, int nColumn, int lStyle = 3)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetUnderline((XLFontUnderlineValues)lStyle);
            return this;
        }



        public csExportHelper SetColumnFontColor(int nWorkSheet, int nColumn, string cHexValue)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetFontColor(XLColor.FromHtml(cHexValue));
            return this;
        }

        public csExportHelper SetColumnFontName(int nWorkSheet, int nColumn, string cFontName)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetFontName(cFontName);
            return this;
        }

        public csExportHelper SetColumnFontSize(int nWorkSheet, int nColumn, double nFontSize)
        {
            this.GetColumn(nWorkSheet, nColumn).Style.Font.SetFontSize(nFontSize);
            return this;
        }

        public RowProxy GetRow(int nWorkSheet, int nRow)
        {
            return this.GetWorkSheet(nWorkSheet).Row(nRow).RowProxy(this);
        }

        public csExportHelper SetRowHeight(int nWorkSheet, int nRow, double nHeight)
        {
            // Height is in points and is set on the row proxy that GetRow returns.
            this.GetRow(nWorkSheet, nRow).Height = nHeight;
            return this;
        }
        public csExportHelper SetString(int nWorkSheet, int row, string column, string value)
        {
            var cell = this.GetWorkSheet(nWorkSheet).Cell(row, column);
            cell.SetValue(value);
            return this;
        }

        public csExportHelper SetNumber(int nWorkSheet, int row, string column, decimal value)
        {
            var cell = this.GetWorkSheet(nWorkSheet).Cell(row, column);
            // The value is passed as a decimal, but GetNumber reads it back as a double, so long
            // fractions may come back rounded.
            cell.SetValue(value);
            return this;
        }

        public csExportHelper SetInt(int nWorkSheet, int row, string column, int value)
        {
            var cell = this.GetWorkSheet(nWorkSheet).Cell(row, column);
            cell.SetValue(value);
            return this;
        }

        public csExportHelper SetDateTime(int nWorkSheet, int row, string column, System.DateTime value)
        {
            var cell = this.GetWorkSheet(nWorkSheet).Cell(row, column);
            // Stores a date value. How it looks depends on the cell's date format, which can be
            // set with SetColumnDateFormat or SetRangeDateFormat.
            cell.SetValue(value);
            return this;
        }

        public csExportHelper SetBool(int nWorkSheet, int row, string column, bool value)
        {
            var cell = this.GetWorkSheet(nWorkSheet).Cell(row, column);
            cell.SetValue(value);
            return this;
        }

        public RangeProxy GetRange(int nWorkSheet, string cRange)
        {
            // cRange is A1 notation such as "A1:D4". Each range setter below calls GetRange again,
            // so chained calls look the range up each time.
            var r = this.GetWorkSheet(nWorkSheet).Range(cRange);
            return this.NewRangeProxyByInstance(r);
        }

        public csExportHelper SetRangeBackGroundColor(int nWorkSheet, string cRange, string hexValue)
        {
            this.GetRange(nWorkSheet, cRange).Style.Fill.BackgroundColor = XLColor.FromHtml(hexValue);
            return this;
        }

        public csExportHelper SetRangeNumberFormat(int nWorkSheet, string cRange, string cStyle)
        {
            this.GetRange(nWorkSheet, cRange).Style.NumberFormat.SetFormat(cStyle);
            return this;
        }

        public csExportHelper SetRangeDateFormat(int nWorkSheet, string cRange, string cStyle)
        {
            this.GetRange(nWorkSheet, cRange).Style.DateFormat.SetFormat(cStyle);
            return this;
        }

        public csExportHelper SetRangeFontSize(int nWorkSheet, string cRange, double nFontSize)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.FontSize = nFontSize;
            return this;
        }

        public csExportHelper SetRangeFontBold(int nWorkSheet, string cRange, bool lStyle)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetBold(lStyle);
            return this;
        }

        public csExportHelper SetRangeFontItalic(int nWorkSheet, string cRange, bool lStyle)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetItalic(lStyle);
            return this;
        }

        public csExportHelper SetRangeFontStrikethrough(int nWorkSheet, string cRange, bool lStyle)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetStrikethrough(lStyle);
            return this;
        }

        public csExportHelper SetRangeFontUnderline(int nWorkSheet, string cRange, int lStyle = 3)
        {
            // Uses the same unchecked int-to-enum cast and the same default as
            // SetColumnFontUnderline.
            this.GetRange(nWorkSheet, cRange).Style.Font.SetUnderline((XLFontUnderlineValues)lStyle);
            return this;
        }

        public csExportHelper SetRangeFontColor(int nWorkSheet, string cRange, string cHexValue)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetFontColor(XLColor.FromHtml(cHexValue));
            return this;
        }

        public XLColor GetColorFromHtml(string cHexValue)
        {
            return XLColor.FromHtml(cHexValue);
        }

        public csExportHelper SetRangeFontName(int nWorkSheet, string cRange, string cFontName)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetFontName(cFontName);
            return this;
        }

        public csExportHelper SetRangeFontNameA(int nWorkSheet, string cRange, double nFontSize)
        {
            this.GetRange(nWorkSheet, cRange).Style.Font.SetFontSize(nFontSize);
            return this;
        }

        /// <summary>
        /// Turns the items into a DataTable with the ToDataTable extension. Worksheets.Add then
        /// makes a new sheet with the data inserted as a table, and ClosedXML names the sheet after
        /// the DataTable's TableName.
        /// </summary>
        public WorkSheetProxy AddEnumerable<T>(IEnumerable<T> eObject, string tableName)
        {


            DataTable dt = eObject.ToDataTable(tableName); ;


            IXLWorksheet ws = this.workbook.Worksheets.Add(dt);

            return ws.WorkSheetProxy(this);

        }

        public csExportHelper AddDataSet(DataSet ts)
        {

            // Each DataTable in the set becomes its own new worksheet.
            this.workbook.Worksheets.Add(ts);
            return this;

        }

        public csExportHelper AddXmlString(string xml)
        {
            // The XML text is first parsed into a DataSet, so each table it yields becomes one
            // worksheet, as in AddDataSet.
            DataSet ds = xml.XmlStringToDataSet();
            this.workbook.Worksheets.Add(ds);
            return this;
        }

        public csExportHelper AddXmlFile(string filename, string encoding = "UTF8")
        {
            // The encoding is passed as text, "UTF8" by default, to XmlFileToDataSet.
            DataSet ds = filename.XmlFileToDataSet(encoding);
            this.workbook.Worksheets.Add(ds);
            return this;
        }

        public WorkSheetProxy AddDataTable(DataTable dt, string cSheetName)
        {
            // The new sheet is named cSheetName. A name that the workbook already uses makes
            // ClosedXML throw.
            var ws = this.workbook.Worksheets.Add(dt, cSheetName);

            return ws.WorkSheetProxy(this);
        }

        public WorkSheetProxy AddDataTableName(DataTable dt, string cSheetName, string tablename = "")
        {
            // Creates an empty sheet first, then inserts the data at A1 through the proxy's
            // AddDataTableInt under the given table name. The returned proxy is the sheet, not the
            // table.
            var ws = this.AddWorksheetName(cSheetName);
            var table = ws.AddDataTableInt(dt, ws.AsWorkSheet().Cell(1, 1), tablename);

            return ws;
        }

        public WorkSheetProxy AddDbfFile(string dbfFilePath, string sheetName, string jsonFields, string? fieldNameMapList = null)
        {
            // VfpDataHelper turns the DBF into JSON, using the field list in jsonFields and the
            // optional name mapping. The JSON then follows the AddJson path to a new sheet.
            var json = VfpDataHelper.DbfToJson(dbfFilePath, jsonFields, false, fieldNameMapList);
            return this.AddJson(json, sheetName);
        }

        public WorkSheetProxy AddTabDelimitedFile(string cFilePath, string sheetName, string csvShema = "", string tablename = "")
        {
            // A blank or whitespace-only table name becomes "tabela". That name is used both for
            // the DataTable and for the table inserted on the sheet.
            if (string.IsNullOrWhiteSpace(tablename))
                tablename = "tabela";

            // Differs from AddUtf8TabDelimitedFile only in the last argument to
            // TabDelimitedToDataTable, which is false here and true there.
            var dt = DataTableExt.TabDelimitedToDataTable(cFilePath, csvShema, tablename, false);

            return this.AddDataTableName(dt, sheetName, tablename);
        }

        public WorkSheetProxy AddUtf8TabDelimitedFile(string cFilePath, string sheetName, string csvShema = "", string tablename = "")
        {
            if (string.IsNullOrWhiteSpace(tablename))
                tablename = "tabela";

            DataTable dt = DataTableExt.TabDelimitedToDataTable(cFilePath, csvShema, tablename, true);
            return this.AddDataTableName(dt, sheetName, tablename);
        }

        public WorkSheetProxy AddWorksheetName(string sheetName)
        {
            // ClosedXML throws when sheetName is already in use or is not a valid sheet name.
            var W = this.workbook.AddWorksheet(sheetName);
            return W.WorkSheetProxy(this);
        }

        public WorkSheetProxy AddWorksheetOnPosition(string sheetName, int position)
        {
            // position is 1-based, so 1 puts the new sheet first.
            var w = this.workbook.AddWorksheet(sheetName, position);

            return w.WorkSheetProxy(this);
        }

        public WorkSheetProxy AddWorksheetInstance(IXLWorksheet ws)
        {
            this.workbook.AddWorksheet(ws);
            return ws.WorkSheetProxy(this);
        }

        public csExportHelper SaveAs(string file)
        {
            this.workbook.SaveAs(file);
            return this;
        }

        public csExportHelper Save()
        {
            // Writes back to the path the workbook already has, from GetInstanceFromFile or an
            // earlier SaveAs. A new workbook with no path makes ClosedXML throw.
            this.workbook.Save(); ;
            return this;
        }




    }
}
