/*
 * Exercises csExportHelper and the sheet, range, row, column and table proxies it hands out over
 * ClosedXML. Each test builds a workbook in memory, and most save it into a per-test temporary
 * folder and reopen the file with a plain XLWorkbook, so assertions see what reached disk. Sheets
 * are addressed by 1-based position or by name, and cells by row number and column letter. Artikli
 * supplies the shared table of five typed columns.
 */
using System.Data;
using System.Text;
using ClosedXML.Excel;
using CsExportXlsx;
using Newtonsoft.Json.Linq;
using VfpSharp.VfpData;

public class ExcelTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, and Dispose removes the folder recursively.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("xlsx").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    private string PathOf(string name) => Path.Combine(dir, name);

    /// <summary>
    /// Two rows whose names carry Č, Š and ć let the tests check that such letters survive. The
    /// table name becomes the sheet name when the table is added through AddDataSet.
    /// </summary>
    private static DataTable Artikli()
    {
        var dt = new DataTable("Artikli");
        dt.Columns.Add("Naziv", typeof(string));
        dt.Columns.Add("Kolicina", typeof(int));
        dt.Columns.Add("Cena", typeof(decimal));
        dt.Columns.Add("Datum", typeof(DateTime));
        dt.Columns.Add("Aktivan", typeof(bool));
        dt.Rows.Add("Čaj", 3, 12.5m, new DateTime(2024, 3, 1), true);
        dt.Rows.Add("Šećer", 5, 2.25m, new DateTime(2024, 4, 2), false);
        return dt;
    }

    /// <summary>
    /// The helper writes the file and a fresh ClosedXML workbook reads it back. The caller owns the
    /// returned workbook and disposes it with using.
    /// </summary>
    private XLWorkbook SaveAndOpen(csExportHelper helper, string name)
    {
        helper.SaveAs(PathOf(name));
        return new XLWorkbook(PathOf(name));
    }

    [Fact]
    public void WorkbookSheetsAndCells()
    {
        var helper = new csExportHelper();
        var ws = helper.AddWorksheetA("Podaci");
        helper.AddWorksheetName("Drugi");
        helper.RenameWorksheets("Drugi", "Treci");
        // Sheet order is now Prvi, Podaci, Treci: "Drugi" was renamed, and Prvi went in at
        // position 1. From here on, sheet 2 is Podaci.
        helper.AddWorksheetOnPosition("Prvi", 1);
        helper.SetString(2, 1, "A", "Naziv").SetNumber(2, 2, "A", 1.5m).SetInt(2, 3, "A", 7)
              .SetDateTime(2, 4, "A", new DateTime(2024, 1, 2)).SetBool(2, 5, "A", true).SetFormula(2, 6, "A", "A2*2");
        ws.Cell(1, "B").SetString("Druga");
        ws.SetNumber(2, "B", 10m);
        helper.GetRow(2, 3).Cell(2).SetInt(20);
        helper.GetColumn(2, 3).SetString(1, "Kolona");
        helper.GetRange(2, "D1:E2").SetStringA(2, "B", "U opsegu");
        helper.CopyWorksheet("Podaci");
        ws.DuplicateSheet("Dupla");
        helper.DeleteWorksheetByName("Dupla");
        // Column 2 of Podaci is copied to a new sheet, where it is expected in column A, so A1
        // reads "Druga".
        var extracted = helper.ExtractColumnsToNewSheet(2, "[2]", null, "Izdvojeno");

        Assert.Equal("Naziv", helper.GetString(2, 1, "A"));
        Assert.Equal(1.5, helper.GetNumber(2, 2, "A"));
        Assert.Equal(7, helper.GetInt(2, 3, "A"));
        Assert.Equal(new DateTime(2024, 1, 2), helper.GetDateTime(2, 4, "A"));
        Assert.True(helper.GetBool(2, 5, "A"));
        Assert.Equal(30.0, helper.EvaluateAsNumber("SUM(Podaci!B2:B3)"));
        Assert.Equal("Naziv", helper.EvaluateAsString("Podaci!A1"));
        Assert.Equal(10m, ws.GetCellNumber(2, "B"));
        Assert.Equal("U opsegu", ws.GetCellString(2, "E"));
        Assert.Equal("Druga", extracted.GetCellString(1, "A"));
        // CopyWorksheet added Podaci_Copy and the extraction added Izdvojeno, while Dupla was
        // created and deleted again, which makes five sheets.
        Assert.Equal(new[] { "Prvi", "Podaci", "Treci", "Podaci_Copy", "Izdvojeno" }, Enumerable.Range(1, 5).Select(i => helper.Worksheet(i).Name));
        Assert.Equal(1, ws.FindAndReplace("Naziv", "Ime"));

        helper.Author = "VFP";
        helper.Title = "Izvestaj";
        helper.SaveAs(PathOf("a.xlsx"));
        helper.SetString(2, 1, "C", "posle");
        helper.Save();

        var back = csExportHelper.GetInstanceFromFile(PathOf("a.xlsx"));
        Assert.Equal("VFP", back.Author);
        Assert.Equal("Izvestaj", back.Title);
        Assert.Equal("Ime", back.GetString(2, 1, "A"));
        Assert.Equal("posle", back.GetString(2, 1, "C"));
        Assert.Equal("A2*2", back.GetWorkSheetByName("Podaci").GetCellFormulaA1(6, "A"));
        Assert.Equal(5, back.GetWorkSheetsCount());
        back.DeleteWorksheet(5);
        Assert.False(back.WorkSheetContains("Izdvojeno"));
        // Without a sheet name, the extracted sheet is expected to get a generated name starting
        // "Extracted_2_".
        Assert.StartsWith("Extracted_2_", back.ExtractColumnsToNewSheet(2, "[1]").AsWorkSheet().Name);
    }

    [Fact]
    public void Formatting()
    {
        var helper = new csExportHelper();
        // The sheet holds table T1 with headers in row 1 and data in rows 2 and 3. The column and
        // range formats below address those cells.
        var ws = helper.AddDataTableName(Artikli(), "Artikli", "T1");
        helper.SetWsFontName(1, "Arial").SetColumnFontBold(1, 1, true).SetColumnFontColor(1, 2, "#FF0000")
              .SetColumnNumberFormat(1, 3, "0.00").SetRangeDateFormat(1, "D2:D3", "dd.MM.yyyy")
              .SetColWidth(1, 1, 30).SetRowHeight(1, 1, 25).SetRangeFontItalic(1, "A2:A3", true)
              .SetRangeBackGroundColor(1, "B2:B3", "#00FF00").SetTheme(1, "TableStyleMedium2");
        // The proxy setters take the ClosedXML enum values as numbers, hence the casts.
        ws.Cell(1, "E").SetHorizontalAlignment((byte)XLAlignmentHorizontalValues.Center).SetFontUnderline((int)XLFontUnderlineValues.Single);
        ItemStyleService.SetFontSize(ws.AsWorkSheet().Range("A1:E1"), 14);
        ItemStyleService.SetFontStrikethrough(ws.AsWorkSheet().Cell("E3").AsRange(), true);
        // Row 3 is hidden and then unhidden, so it ends visible. FreezePanes(1, 1) is expected to
        // show up as SplitRow 1 after reload.
        ws.HideColumns("[5]").HideRows("[3]").UnhideRows("[3]").FreezePanes(1, 1);
        // Border style 5 is expected to read back as Thick on the merged A5:C5.
        helper.GetRange(1, "A5:C5").Merge().SetOutsideBorder(5).SetBorderColor("#0000FF");
        helper.AdjustToContents(1);
        Assert.Equal("TableStyleMedium2", helper.GetThemeName(1));
        // An unknown theme name is expected to throw rather than be ignored.
        Assert.Throws<ArgumentException>(() => helper.SetTheme(1, "NemaTeme"));

        using var back = SaveAndOpen(helper, "f.xlsx");
        var sheet = back.Worksheet(1);
        Assert.Equal("Arial", sheet.Cell("C3").Style.Font.FontName);
        Assert.True(sheet.Cell("A3").Style.Font.Bold);
        Assert.True(sheet.Cell("A3").Style.Font.Italic);
        Assert.Equal(XLColor.FromHtml("#FF0000"), sheet.Cell("B2").Style.Font.FontColor);
        Assert.Equal(XLColor.FromHtml("#00FF00"), sheet.Cell("B2").Style.Fill.BackgroundColor);
        Assert.Equal("0.00", sheet.Cell("C2").Style.NumberFormat.Format);
        Assert.Equal("dd.MM.yyyy", sheet.Cell("D2").Style.DateFormat.Format);
        Assert.Equal(14, sheet.Cell("B1").Style.Font.FontSize);
        Assert.True(sheet.Cell("E3").Style.Font.Strikethrough);
        Assert.Equal(XLAlignmentHorizontalValues.Center, sheet.Cell("E1").Style.Alignment.Horizontal);
        Assert.Equal(XLFontUnderlineValues.Single, sheet.Cell("E1").Style.Font.Underline);
        Assert.Equal(25, sheet.Row(1).Height);
        Assert.True(sheet.Column(5).IsHidden);
        Assert.False(sheet.Row(3).IsHidden);
        Assert.Equal(1, sheet.SheetView.SplitRow);
        Assert.True(sheet.Cell("A5").IsMerged());
        Assert.Equal(XLBorderStyleValues.Thick, sheet.Cell("A5").Style.Border.TopBorder);
        Assert.Equal("TableStyleMedium2", sheet.Table("T1").Theme.Name);
    }

    [Fact]
    public void ThemeFontColourReadsAsHtml()
    {
        var helper = new csExportHelper();
        var ws = helper.AddWorksheetA("Tema");
        ws.SetString(1, "A", "x");
        ws.AsWorkSheet().Style.Font.FontColor = XLColor.FromTheme(XLThemeColor.Accent1);
        // The theme colour is set on the raw sheet. Each of the six proxy kinds must report it as
        // the same HTML string, and Distinct collapses agreeing readings into a one-element
        // sequence.
        Assert.Equal(new[] { "#4F81BD" }, new[] { ws.Cell(1, "A").FontColor, ws.Column(1).FontColor, helper.GetRange(1, "A1:B2").FontColor,
            ws.Row(1).FontColor, ws.FontColor, ws.AsWorkSheet().Range("A1:B2").RangeBaseProxy(helper).FontColor }.Distinct());
    }

    [Fact]
    public void EmptySheetsSaveWithoutATable()
    {
        var helper = new csExportHelper();
        var empty = helper.AddWorksheetA("Prazan");
        // A sheet with no data has no table, so setting a theme and an autofilter is expected to
        // leave the theme name "None" instead of creating one.
        Assert.Equal("None", empty.SetTheme("TableStyleLight9").ShowAutoFilter(true).GetThemeName());
        Assert.Equal("None", helper.SetTheme(1, "TableStyleLight9").ShowAutoFilter(1, true).GetThemeName(1));
        empty.SaveAs(PathOf("s.xlsx"), "TableStyleLight9");
        empty.Column(2).SaveAs(PathOf("c.xlsx"), "TableStyleLight9");
        helper.GetRange(1, "A1:B2").SaveAs(PathOf("r.xlsx"), "Opseg", "TableStyleLight9");
        // Saving a sheet, a column or a range with a theme name must likewise write no table.
        foreach (var name in new[] { "s.xlsx", "c.xlsx", "r.xlsx" })
        {
            using var saved = new XLWorkbook(PathOf(name));
            Assert.Empty(saved.Worksheet(1).Tables);
        }
    }

    [Fact]
    public void ExcelTables()
    {
        var helper = new csExportHelper();
        var ws = helper.AddDataTableName(Artikli(), "Artikli", "T1");
        var table = ws.TableByName("T1");
        table.SetTheme("TableStyleLight9").SetShowTotalsRow(true).SetShowAutoFilter(false).SetEmphasizeFirstColumn(true);
        var kolicina = table.FieldByName("Kolicina");
        kolicina.TotalsRowFunction = "Sum";
        table.Field(0).TotalsRowLabel = "Ukupno";

        var more = Artikli();
        more.Rows.RemoveAt(1);
        // more holds one row, Čaj. Appending it after the two rows gives three data rows, and
        // ReplaceDataB then leaves only that one.
        table.AppendData(more);
        Assert.Equal(3, table.AsTable().DataRange.RowCount());
        table.ReplaceDataB(more);
        Assert.Equal(1, table.AsTable().DataRange.RowCount());
        // Resize takes first row, first column, last row and last column: 1, 1, 4, 5 gives A1:E4.
        table.SetShowTotalsRow(false).Resize(1, 1, 4, 5);
        Assert.Equal("A1:E4", table.AsTable().RangeAddress.ToString());
        table.SetShowTotalsRow(true);
        Assert.Equal(1, table.FirstColumn().ColumnNumber());
        Assert.Equal(1, table.FirstColumnUsed().ColumnNumber());
        Assert.Equal(5, table.LastColumn().ColumnNumber());
        // The predicate picks the last column whose header is "Cena", which is column 3.
        Assert.Equal(3, table.LastColumnUsed(c => c.FirstCell().GetString() == "Cena").ColumnNumber());

        var empty = Artikli();
        empty.Rows.Clear();
        var emptyTable = helper.AddDataTableName(empty, "Prazna", "Prazna").TableByName("Prazna");
        // A table with no rows still gets its header, spanning all five columns.
        Assert.Equal(5, emptyTable.AsTable().RangeAddress.ColumnSpan);

        var pivots = helper.AddWorksheetName("Pivot");
        var fromTable = pivots.CreatePivotFromTableA("PoTabeli", pivots.Cell(1, "A"), table);
        fromTable.RowLabels.Add("Naziv");
        fromTable.Values.Add("Kolicina");
        var fromRange = pivots.CreatePivotFromRangeA("PoOpsegu", pivots.Cell(1, "E"), helper.GetRange(1, "A1:C3"));
        fromRange.RowLabels.Add("Naziv");

        using var back = SaveAndOpen(helper, "t.xlsx");
        var saved = back.Worksheet("Artikli").Table("T1");
        Assert.Equal("TableStyleLight9", saved.Theme.Name);
        Assert.True(saved.ShowTotalsRow);
        Assert.False(saved.ShowAutoFilter);
        Assert.True(saved.EmphasizeFirstColumn);
        Assert.Equal(XLTotalsRowFunction.Sum, saved.Field("Kolicina").TotalsRowFunction);
        Assert.Equal("Čaj", saved.DataRange.FirstRow().Cell(1).GetString());
        Assert.Equal(new[] { "PoTabeli", "PoOpsegu" }, back.Worksheet("Pivot").PivotTables.Select(p => p.Name));
    }

    [Fact]
    public void DataIn()
    {
        var helper = new csExportHelper();
        var ds = new DataSet("Skup");
        ds.Tables.Add(Artikli());
        helper.AddDataSet(ds);
        var fromTable = Artikli();
        fromTable.TableName = "Druga";
        helper.AddDataTable(fromTable, "IzTabele");
        helper.AddJson(helper.DataTableToJson(Artikli(), false), "IzJsona");
        // An XML source is expected to get a sheet named after its repeating element, Kupac here
        // and Mesto for the file below.
        helper.AddXmlString("<Kupci><Kupac><Ime>Ana</Ime><Grad>Niš</Grad></Kupac></Kupci>");
        File.WriteAllText(PathOf("k.xml"), "<Mesta><Mesto><Naziv>Čačak</Naziv></Mesto></Mesta>");
        helper.AddXmlFile(PathOf("k.xml"));

        File.WriteAllBytes(PathOf("t1250.txt"), CodePagesEncodingProvider.Instance.GetEncoding(1250).GetBytes("naziv\tkolicina\tdatum\nČaj\t3\t01.03.2024\nŠljiva\t4\t2024-04-02\n"));
        // The file is code page 1250 and the schema types only kolicina and datum. "01.03.2024" is
        // read day first as 1 March, and the ISO date also parses.
        helper.AddTabDelimitedFile(PathOf("t1250.txt"), "Tab1250", "kolicina:int32,datum:datetime");
        File.WriteAllText(PathOf("tutf8.txt"), "naziv\tcena\nĐak\t1,5\n");
        helper.AddUtf8TabDelimitedFile(PathOf("tutf8.txt"), "TabUtf8", "", "Utf");

        VfpDataHelper.JsonToDbf(helper.DataTableToJson(Artikli(), false), PathOf("a.dbf"), "");
        helper.AddDbfFile(PathOf("a.dbf"), "IzDbf", "");

        var proxy = helper.CreateDataTableFromMiniSchema("sifra:int32, naziv:string, cena:decimal, datum:datetime", "Sema");
        // AddRow returns the new row's index, and each Add call sets one column of that row by
        // name.
        int row = proxy.AddRow();
        proxy.AddInt32("sifra", 1, row);
        proxy.AddString("naziv", "Hleb", row);
        proxy.AddDecimal("cena", 60.5m, row);
        proxy.AddDateTime("datum", new DateTime(2024, 1, 2), row);
        // A null date overwrites the value set just before with DBNull.
        proxy.AddDateTime("datum", null, row);
        Assert.Equal(DBNull.Value, proxy.AsDataTable().Rows[row]["datum"]);
        proxy.CreateWorkSheet("IzSeme");

        using var back = SaveAndOpen(helper, "in.xlsx");
        Assert.Equal("Čaj", back.Worksheet("Artikli").Cell("A2").GetString());
        Assert.Equal(2.25, back.Worksheet("IzTabele").Cell("C3").GetDouble());
        Assert.Equal("Šećer", back.Worksheet("IzJsona").Cell("A3").GetString());
        Assert.Equal("Niš", back.Worksheet("Kupac").Cell("B2").GetString());
        Assert.Equal("Čačak", back.Worksheet("Mesto").Cell("A2").GetString());
        Assert.Equal("Šljiva", back.Worksheet("Tab1250").Cell("A3").GetString());
        Assert.Equal(4, back.Worksheet("Tab1250").Cell("B3").GetDouble());
        Assert.Equal(new DateTime(2024, 3, 1), back.Worksheet("Tab1250").Cell("C2").GetDateTime());
        Assert.Equal("Đak", back.Worksheet("TabUtf8").Cell("A2").GetString());
        Assert.Equal("1,5", back.Worksheet("TabUtf8").Cell("B2").GetString());
        Assert.Equal("Šećer", back.Worksheet("IzDbf").Cell("A3").GetString());
        Assert.Equal(2.25, back.Worksheet("IzDbf").Cell("C3").GetDouble());
        Assert.Equal(new DateTime(2024, 4, 2), back.Worksheet("IzDbf").Cell("D3").GetDateTime());
        Assert.False(back.Worksheet("IzDbf").Cell("E3").GetBoolean());
        Assert.Equal("Hleb", back.Worksheet("IzSeme").Cell("B2").GetString());
        Assert.Equal(60.5, back.Worksheet("IzSeme").Cell("C2").GetDouble());
    }

    [Fact]
    public void DataOut()
    {
        var helper = new csExportHelper();
        var ws = helper.AddDataTable(Artikli(), "Artikli");
        ws.SaveAsDbf(PathOf("s.dbf"));
        helper.GetRange(1, "A1:B2").SaveAsDbf(PathOf("r.dbf"));
        ws.SaveAsXml(PathOf("s.xml"));
        ws.SaveAsCsv(PathOf("s.csv"));
        ws.SaveAsTabDelimited(PathOf("s.txt"));

        // The DBF fields are expected to come back as FIELD1, FIELD2 and so on rather than the
        // header names, and the integer 5 as the string "5".
        var fromDbf = JArray.Parse(VfpDataHelper.DbfToJson(PathOf("s.dbf"), "", false, null));
        Assert.Equal("Šećer", (string)fromDbf[1]["FIELD1"]);
        Assert.Equal("5", (string)fromDbf[1]["FIELD2"]);
        // A1:B2 holds the header row and one data row, so the DBF gets a single record.
        Assert.Single(JArray.Parse(VfpDataHelper.DbfToJson(PathOf("r.dbf"), "", false, null)));
        var xml = new DataSet();
        xml.ReadXml(PathOf("s.xml"));
        Assert.Equal("Čaj", xml.Tables[0].Rows[0]["Naziv"]);
        Assert.StartsWith("Naziv,Kolicina,Cena,Datum,Aktivan" + Environment.NewLine + "Čaj,3,12.5,", File.ReadAllText(PathOf("s.csv")));
        Assert.StartsWith("Naziv\tKolicina", File.ReadAllText(PathOf("s.txt")));
        helper.JsonToDataTable(helper.DataTableToJson(Artikli(), false)).SaveAsXml(PathOf("j.xml"));
        // An empty table loaded from j.xml is expected to take the two rows written from the JSON.
        Assert.Equal(2, helper.JsonToDataTable("[]").LoadFromXml(PathOf("j.xml")).GetRowCount());

        DataTable table = ItemStyleService.ToDataTable(ws.AsWorkSheet().RangeUsed(), "tabela", false);
        // With false, cells are expected to be read as text, so Cena holds "12.5" and not a
        // decimal.
        Assert.Equal("12.5", table.Rows[0]["Cena"]);
        Assert.Contains("\"Naziv\":\"Šećer\"", helper.DataTableToJson(table, false));

        var part = ws.GetSheetFromRange("A1:A3", "Deo", true);
        Assert.Equal("Šećer", part.GetCellString(3, "A"));
        // Artikli plus Deo make two sheets.
        Assert.Equal(2, helper.GetWorkSheetsCount());
        var two = ws.GetSheetFromRange("A1:B1,D1:E1");
        // The two areas are expected side by side in the new sheet, without column C.
        Assert.Equal(new[] { "Naziv", "Kolicina", "Datum", "Aktivan" }, Enumerable.Range(1, 4).Select(c => two.AsWorkSheet().Cell(1, c).GetString()));
        Assert.Null(helper.GetRange(1, "A1:B3").FindCellByStringValue("nema"));
        Assert.Null(ws.Column(1).FindCellByStringValue("nema"));

        var cyr = helper.AddWorksheetName("Cirilica");
        cyr.SetString(1, "A", "Љубав");
        cyr.SetString(2, "B", "Њива");
        cyr.SetString(3, "C", "Џеп");
        cyr.SetNumber(1, "B", 42.5m);
        cyr.AsWorkSheet().Cell(1, "C").FormulaA1 = "B1*2";
        cyr.Row(1).CirToLat();
        cyr.Column(2).CirToLat();
        // Љ, Њ and Џ each become two Latin letters (Lj, Nj, Dž).
        Assert.Equal("Džep", cyr.CirToLat().GetCellString(3, "C"));
        Assert.Equal("Ljubav", cyr.GetCellString(1, "A"));
        Assert.Equal("Njiva", cyr.GetCellString(2, "B"));
        // Conversion must leave the number in B1 and the formula in C1 untouched.
        Assert.Equal(XLDataType.Number, cyr.AsWorkSheet().Cell(1, "B").DataType);
        Assert.Equal("B1*2", cyr.AsWorkSheet().Cell(1, "C").FormulaA1);
    }

    [Fact]
    public void Protection()
    {
        var helper = new csExportHelper();
        var ws = helper.AddWorksheetA("Zasticen");
        ws.SetString(1, "A", "x");
        ws.UnlockCells("[\"B1\"]").LockCells("[\"A1\"]").Protect("tajna");
        helper.ProtectWorkbook("lozinka");
        Assert.True(helper.IsProtected);
        Assert.True(helper.IsPasswordProtected);

        // The file is saved while both protections are on, and the reopened workbook is disposed
        // before the in-memory one is unprotected.
        using (var back = SaveAndOpen(helper, "p.xlsx"))
        {
            Assert.True(back.Worksheet(1).IsPasswordProtected);
            Assert.False(back.Worksheet(1).Cell("B1").Style.Protection.Locked);
            Assert.True(back.IsPasswordProtected);
        }
        // A wrong workbook password is expected to throw, and the right one must clear
        // IsProtected.
        Assert.Throws<ArgumentException>(() => helper.UnprotectWorkbook("pogresna"));
        helper.UnprotectWorkbook("lozinka");
        ws.Unprotect("tajna");
        Assert.False(helper.IsProtected);
        Assert.False(ws.AsWorkSheet().IsProtected);
    }

    [Fact]
    public void Pictures()
    {
        var png = PathOf("slika.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAAASFvFNAAAAEklEQVR4nGP4z8AARAwMDAwMAA/8Af/CIfWPAAAAAElFTkSuQmCC"));
        var helper = new csExportHelper();
        var ws = helper.AddWorksheetA("Slike");
        // The first picture has no cell given. It is moved to B5 afterwards, and the second is
        // placed at C3.
        var first = ws.AddPicture(png);
        var second = ws.AddPictureToCell(png, 3, "C");
        ws.PictureMoveToCell(first, 5, "B");
        ws.PictureScale(second, 2);
        Assert.Equal(8, second.Width);

        using var back = SaveAndOpen(helper, "pic.xlsx");
        var pictures = back.Worksheet(1).Pictures.ToList();
        Assert.Equal(2, pictures.Count);
        Assert.Contains(pictures, p => p.TopLeftCell.Address.ToString() == "B5");
        Assert.Contains(pictures, p => p.TopLeftCell.Address.ToString() == "C3" && p.Height == 4);
    }
}
