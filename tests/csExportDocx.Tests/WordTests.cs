/*
 * Tests the DOCX side of DocumentHelper. It covers formatted writing, reading by headings and
 * positions, merge and text edits, copying and deleting chapters, DataTable handling and document
 * tables, styles, page layout, links, pictures, barcodes and licence limits. Most tests pass their
 * document through Reopen and inspect the loaded copy, so each assertion covers what survives a
 * DOCX save and load. Reopen also runs the Open XML SDK validator on the saved package, so any
 * output that breaks the Microsoft 365 schema fails before content is checked. Chapters supplies a
 * shared three-heading document with the {{ime}} and {{TABELA_1}} placeholders used by the merge
 * and table-replacement tests.
 */
using System.Data;
using csExportDocx;
using DocumentFormat.OpenXml.Packaging;
using GemBox.Document;
using GemBox.Document.Tables;
using W = DocumentFormat.OpenXml.Wordprocessing;

public class WordTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("docx").FullName;

    public WordTests() => DocumentHelper.SetLicense("FREE-LIMITED-KEY");

    public void Dispose() => Directory.Delete(dir, true);

    private string PathOf(string name) => Path.Combine(dir, name);

    /// <summary>
    /// Saving, validating and reloading happen in that order; the validator's package is opened
    /// read-only and disposed before the helper loads the same file.
    /// </summary>
    private DocumentHelper Reopen(DocumentHelper helper, string name = "d.docx")
    {
        helper.Save(PathOf(name));
        using (var package = WordprocessingDocument.Open(PathOf(name), false))
            Assert.Empty(new DocumentFormat.OpenXml.Validation.OpenXmlValidator(DocumentFormat.OpenXml.FileFormatVersions.Microsoft365).Validate(package));
        return DocumentHelper.Load(PathOf(name));
    }

    private static List<Paragraph> Paragraphs(DocumentHelper helper) =>
        helper.GetDocument().GetChildElements(true, ElementType.Paragraph).Cast<Paragraph>().ToList();

    /// <summary>
    /// Empty paragraphs are dropped but text is not trimmed, so leading spaces stay visible in the
    /// asserts.
    /// </summary>
    private static List<string> Texts(DocumentHelper helper) =>
        Paragraphs(helper).Select(p => p.Content.ToString()).Where(t => t.Length > 0).ToList();

    private static DocumentHelper Chapters()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        helper.AddHeading("Uvod");
        helper.WriteLine("Prvi pasus {{ime}}.");
        // Detalji is a level-2 heading under Uvod, so it belongs to the first chapter.
        helper.AddHeading("Detalji", 2);
        helper.WriteLine("Drugi pasus {{TABELA_1}}");
        helper.AddHeading("Zakljucak");
        helper.WriteLine("Treci pasus.");
        return helper;
    }

    [Fact]
    public void CreateWriteSaveAndLoad()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        helper.AddHeading("Naslov");
        // Write and WriteLine return the helper; these three calls fill one paragraph with three
        // runs, and the WriteLine ends it.
        helper.Write("Podebljano", bold: true).Write(" i ").WriteLine("kurziv", italic: true, textColor: "#FF0000", fontName: "Arial");
        // Markup read by WriteFormatted: ** bold, * italic, __ underline, ~~ strikethrough, == red
        // text, === yellow highlight and backticks the Consolas font, each checked run by run
        // below.
        helper.WriteFormatted("**jako** *nagnuto* __podvuceno__ ~~precrtano~~ ==istaknuto== ===oznaceno=== `kod`").WriteLine();
        // Line markup: ## starts a level-2 heading, - starts a bullet, two extra leading spaces
        // make a nested bullet, and a blank line ends the list.
        helper.WriteFormattedText("## Podnaslov\n- stavka\n  - podstavka\n\nkraj", true);
        helper.AddTextToNewParagraph("Zaseban pasus");
        helper.AddHtmlToNewParagraph("<ol><li>prvi</li></ol>");

        var back = Reopen(helper);
        Assert.Equal(new[] { "Naslov", "Podebljano i kurziv", "jako nagnuto podvuceno precrtano istaknuto oznaceno kod", "Podnaslov", "stavka", "podstavka", "kraj", "Zaseban pasus", "prvi" }, Texts(back));
        var paragraphs = Paragraphs(back).Where(p => p.Content.ToString().Length > 0).ToList();
        // From Podnaslov on, only the two bullets and the numbered item carry a list style.
        Assert.Equal(new[] { false, true, true, false, false, true }, paragraphs.Skip(3).Select(p => p.ListFormat.Style != null));
        // The nested bullet sits at list level 1, with levels counted from 0.
        Assert.Equal(1, paragraphs[5].ListFormat.ListLevelNumber);
        back.Save(PathOf("l.html"));
        var html = File.ReadAllText(PathOf("l.html"));
        // On HTML export the bullets become an unordered list and the numbered item an ordered
        // one.
        Assert.Contains("<ul>\n<li>stavka</li>\n</ul>", html);
        Assert.Contains("<ol>\n<li>prvi</li>\n</ol>", html);
        Assert.Equal("Heading 1", paragraphs[0].ParagraphFormat.Style.Name);
        Assert.Equal("Heading 2", paragraphs[3].ParagraphFormat.Style.Name);
        var runs = paragraphs[1].Inlines.OfType<Run>().ToList();
        Assert.True(runs[0].CharacterFormat.Bold);
        Assert.True(runs[2].CharacterFormat.Italic);
        // The hex colour #FF0000 becomes RGB 255, 0, 0.
        Assert.Equal(new GemBox.Document.Color(255, 0, 0), runs[2].CharacterFormat.FontColor);
        Assert.Equal("Arial", runs[2].CharacterFormat.FontName);
        var formatted = paragraphs[2].Inlines.OfType<Run>().Where(r => r.Content.ToString().Trim().Length > 0).ToList();
        Assert.True(formatted[0].CharacterFormat.Bold);
        Assert.True(formatted[1].CharacterFormat.Italic);
        Assert.Equal(UnderlineType.Single, formatted[2].CharacterFormat.UnderlineStyle);
        Assert.True(formatted[3].CharacterFormat.Strikethrough);
        Assert.Equal(new GemBox.Document.Color(255, 0, 0), formatted[4].CharacterFormat.FontColor);
        Assert.Equal(new GemBox.Document.Color(255, 255, 0), formatted[5].CharacterFormat.HighlightColor);
        Assert.Equal("Consolas", formatted[6].CharacterFormat.FontName);

        var textThenHeading = DocumentHelper.CreateDocumentModel();
        // A heading marker in the middle of text still splits the text into separate paragraphs
        // around the heading.
        textThenHeading.WriteFormattedText("tekst\n# Naslov\nposle");
        Assert.Equal(new[] { "tekst", "Naslov", "posle" }, Texts(textThenHeading));
    }

    [Fact]
    public void ReadByHeadings()
    {
        var helper = Chapters();
        // The one-row, two-column table is appended after Zakljucak, inside chapter 2.
        var table = helper.CreateTableWithRowsAndColumns(1, 2);
        helper.AddTableToNewParagraph(table.GetTable());
        Assert.Equal("Detalji", helper.GetHeadingByNumber(1, 2));
        Assert.Equal("Zakljucak", helper.GetHeadingByNumber(2));
        // A heading that does not exist yields an empty string rather than an exception.
        Assert.Equal("", helper.GetHeadingByNumber(3));
        Assert.Contains("Drugi pasus", helper.GetContentByHeadingNumber(1));
        Assert.DoesNotContain("Treci", helper.GetContentByHeadingNumber(1));
        // Positions count characters of the paragraph texts joined with no separator: true gives
        // the start of the match (4, after Uvod) and false gives its end (8, after UvodPrvi).
        Assert.Equal("Uvod".Length, helper.GetPositionByText("Prvi", true));
        Assert.Equal("UvodPrvi".Length, helper.GetPositionByText("Prvi", false));
        int beforeSecond = helper.GetPositionByHeadingIndex(2, true);
        // For a heading, the end position is its start plus the length of the heading text.
        Assert.Equal(beforeSecond + "Zakljucak".Length, helper.GetPositionByHeadingIndex(2, false));
        Assert.True(helper.GetPositionByTableProxy(helper.FindTableInChapter(2, 1), true) > beforeSecond);
        // Text that is not found throws instead of returning a sentinel position.
        Assert.Throws<InvalidOperationException>(() => helper.GetPositionByText("nema", true));
        // Only table markers are reported, as a JSON array; {{ime}} is not listed.
        Assert.Equal("[\"{{TABELA_1}}\"]", helper.FindTableMarkers());
    }

    [Fact]
    public void EditTheText()
    {
        var helper = Chapters();
        helper.WriteLine("{{ime}} i {{ime}}: Treci i Treci pasus pasus");
        // The merge takes a JSON object and replaces every {{ime}} with its value.
        helper.PerformTextMerge("{\"ime\":\"Ana\"}");
        helper.FindAndReplaceText("Treci", "Poslednji");
        // Traced on the last paragraph: after the merge and the replace it ends in Poslednji i
        // Poslednji pasus pasus, and deleting every space-plus-pasus leaves Poslednji i Poslednji.
        helper.DeleteTextInDocument(" pasus");
        // Offset 8 falls right after UvodPrvi, so the first paragraph is split there into Prvi,
        // the inserted text and the rest of the line as its own paragraph.
        helper.InsertTextAtPosition("Umetnuto", "UvodPrvi".Length);
        var other = DocumentHelper.CreateDocumentModel();
        other.WriteLine("Iz drugog dokumenta");
        // The same offset still falls right after Prvi, so the other document's paragraph lands
        // before Umetnuto.
        helper.InsertDocumentAtPosition(other, "UvodPrvi".Length);
        // Prefixes follow heading levels: 1. and 2. for the level-1 headings, 1.1. for the level-2
        // heading.
        helper.AddNumberedPrefixesToHeadings();
        var copy = helper.CloneDocument();
        // The clone is independent: this replace changes only the copy, and the original still
        // holds Umetnuto.
        copy.FindAndReplaceText("Umetnuto", "Samo u kopiji");

        var texts = Texts(Reopen(helper));
        Assert.Equal(new[] { "1. Uvod", "Prvi", "Iz drugog dokumenta", "Umetnuto", " Ana.", "1.1. Detalji", "Drugi {{TABELA_1}}", "2. Zakljucak", "Poslednji.", "Ana i Ana: Poslednji i Poslednji" }, texts);
        Assert.Contains("Samo u kopiji", Texts(copy));
    }

    [Fact]
    public void DeleteAndCopyChapters()
    {
        // Chapters are numbered from 1 by top-level heading and passed as a JSON array; chapter 2
        // is Zakljucak with its paragraph.
        var copy = Chapters().CopyChaptersToNewDocument("[2]");
        Assert.Equal(new[] { "Zakljucak", "Treci pasus." }, Texts(Reopen(copy, "c.docx")));

        var helper = Chapters();
        // Deleting chapter 1 removes Uvod together with its level-2 subheading Detalji and all
        // their text.
        helper.DeleteHeadingsWithContent("[1]");
        Assert.Equal(new[] { "Zakljucak", "Treci pasus." }, Texts(Reopen(helper)));
    }

    [Fact]
    public void DataTablesToDocumentTables()
    {
        var helper = Chapters();
        var data = helper.CreateDataTable("Artikli");
        data.AddStringColumn("Naziv");
        data.AddInt32Column("Kolicina");
        data.AddDecimalColumn("Cena");
        data.AddDateTimeColumn("Datum");
        foreach (var (naziv, kolicina) in new[] { ("Čaj", 3), ("So", 1), ("Čaj", 2) })
        {
            data.AddRow();
            // The Add calls set columns of the row just added and return the wrapper, so each
            // chain fills one row.
            data.AddString("Naziv", naziv).AddInt32("Kolicina", kolicina).AddDecimal("Cena", 1.5m).AddDateTime("Datum", new DateTime(2024, 5, 6));
        }
        // Distinct values come back in the order they first appear.
        Assert.Equal(new object[] { "Čaj", "So" }, data.GetDistinctValues("Naziv"));
        // Filter and sort expressions use DataView syntax and return a wrapper rather than a
        // DataTable.
        Assert.Equal(2, data.FilterRows("Naziv = 'Čaj'").GetRowCount());
        Assert.Equal("So", data.SortRows("Kolicina ASC").AsDataTable().Rows[0]["Naziv"]);
        data.UpdateCellByCondition("Naziv = 'So'", "Kolicina", 9);
        data.UpdateStringCell(0, "Naziv", "Kafa");
        // After these edits the So row has Kolicina 9, row 0 reads Kafa, and the remaining Čaj row
        // with Kolicina 2 is removed, leaving two rows.
        data.RemoveRowByCondition("Kolicina = 2");
        // Clone copies the schema without rows, so the merge adds exactly one row, giving 3.
        var extra = data.AsDataTable().Clone();
        extra.Rows.Add("Med", 4, 2m, DateTime.Today);
        data.MergeDataTables(extra);
        Assert.Equal(3, data.GetRowCount());

        data.SaveAsCsv(PathOf("a.csv"));
        Assert.StartsWith("Naziv,Kolicina,Cena,Datum", File.ReadAllText(PathOf("a.csv")));
        data.SaveAsXml(PathOf("a.xml"));
        Assert.Equal(3, helper.CreateDataTable("Artikli").LoadFromXml(PathOf("a.xml")).GetRowCount());
        // SaveAsTabDelimited writes the table passed as its argument, not the wrapper's own.
        data.SaveAsTabDelimited(data.AsDataTable(), PathOf("a.txt"));
        // Column names come back in lower case, so the lookup uses naziv.
        Assert.Equal("Kafa", data.LoadFromTabDelimited(PathOf("a.txt"), "kolicina:int", "t", false).AsDataTable().Rows[0]["naziv"]);
        var json = data.AsJson();
        Assert.Equal(3, helper.JsonToDataTable(json).GetRowCount());
        Assert.Equal(3, helper.CreateDataTable().JsonToDataTable(json).GetRowCount());
        helper.JsonToDataTable(json).SaveAsXml(PathOf("j.xml"));
        Assert.Equal(3, helper.CreateDataTable().LoadFromXml(PathOf("j.xml")).GetRowCount());

        // Only the Kafa row is left for the document table.
        data.RemoveRowByCondition("Naziv <> 'Kafa'");
        var documentTable = data.CreateDocumentTable();
        helper.AddTableToNewParagraph(documentTable.GetTable(), "Tabela 1", 1);
        // The (merged 2 cells) suffix makes Ukupno span two columns and is removed from the cell
        // text.
        var marker = helper.CreateTableFromDescription("| Naziv | Cena |\n| Ukupno (merged 2 cells) |");
        // The marker sits in the Detalji paragraph, ahead of the other tables, so this table
        // becomes the first in the document.
        helper.ReplaceTextWithTable("{{TABELA_1}}", marker.GetTable());
        helper.AddTableToNewParagraph(helper.CreateEmptyTable().GetTable());

        // The mini schema lists comma-separated name:type pairs, and each pair becomes a column of
        // that .NET type.
        var schema = helper.CreateDataTableFromMiniSchema("sifra:int32, naziv:string, aktivan:boolean");
        schema.AddRow();
        schema.AddInt32("sifra", 7).AddString("naziv", "X").AddBoolean("aktivan", true);
        Assert.Equal(new[] { typeof(int), typeof(string), typeof(bool) }, schema.AsDataTable().Columns.Cast<DataColumn>().Select(c => c.DataType));

        var back = Reopen(helper);
        var tables = back.GetDocument().GetChildElements(true, ElementType.Table).Cast<Table>().ToList();
        // The marker table, the data table and the empty table; the mini-schema table was never
        // placed in the document.
        Assert.Equal(3, tables.Count);
        Assert.Equal("Naziv\tCena\r\nUkupno\r\n", tables[0].Content.ToString());
        Assert.Equal(2, tables[0].Rows[1].Cells[0].ColumnSpan);
        // The decimal prints with a dot, and the date prints as day-month-year separated by
        // dashes.
        Assert.StartsWith("Naziv\tKolicina\tCena\tDatum\r\nKafa\t3\t1.5\t06-05-2024", tables[1].Content.ToString());
        Assert.Equal(HorizontalAlignment.Center, tables[1].TableFormat.Alignment);
        Assert.Contains("Tabela 1", Texts(back));
        // Row 0 of the data table holds the column names, so Rows[1] is the first data row.
        Assert.Equal("Kafa", back.FindTableInChapter(2, 1).GetTable().Rows[1].Cells[0].Content.ToString());
    }

    [Fact]
    public void StylesAndFormatting()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        var citat = helper.CreateParagraphStyle("Citat");
        citat.GetParagraphStyle().CharacterFormat.Italic = true;
        // Creating a style under an existing name returns the existing style object.
        Assert.Same(citat.GetParagraphStyle(), helper.CreateParagraphStyle("Citat").GetParagraphStyle());
        helper.WriteLine("Obican");
        // Of these arguments, the asserts check the first flag, the font name and the size: the
        // run comes back bold, Verdana, 14 points.
        helper.Write("Istaknut").ApplyFormattingToCurrentParagraph(true, false, false, false, "#0000FF", null, "Verdana", 14);
        var saved = helper.SaveCurrentParagraphStyleAsNewStyle("Plavi");
        Assert.Equal("Plavi", saved.Name);
        // Saving under an existing name throws, while the 2 variant matches names regardless of
        // case and returns the existing style.
        Assert.Throws<ArgumentException>(() => helper.SaveCurrentParagraphStyleAsNewStyle("Plavi"));
        Assert.Equal("Plavi", helper.SaveCurrentParagraphStyleAsNewStyle2("plavi").Name);
        // 2 gives right alignment; values outside the accepted range throw.
        helper.SetParagraphAlignment(2);
        Assert.Throws<ArgumentOutOfRangeException>(() => helper.SetParagraphAlignment(7));
        helper.WriteLine();
        helper.Write("Citiran").ApplyStyleToCurrentParagraph("Citat");
        Assert.True(helper.SaveCurrentParagraphStyleAsNewStyle2("Citat kopija").GetParagraphStyle().CharacterFormat.Italic);
        // Applying an unknown style throws instead of falling back to Normal.
        Assert.Throws<InvalidOperationException>(() => helper.ApplyStyleToCurrentParagraph("Nepostojeci"));
        helper.WriteLine();
        // The asserts show each style set here reaching the paragraph opened by the following
        // WriteLine. So Novi pasus carries Plavi and Normalan pasus carries Novi. An unknown name
        // without the create flag leads to Normal, and passing true creates the style.
        helper.SetCurrentStyleByName("Plavi").WriteLine("Plavi pasus");
        helper.SetCurrentStyleByName("Novi", true).WriteLine("Novi pasus");
        helper.SetCurrentStyleByName("Nema").WriteLine("Normalan pasus");
        helper.SetCurrentStyle(citat).WriteLine("Opet citat");
        helper.CreateParagraphStyle("Tabela 1").GetParagraphStyle().CharacterFormat.Bold = true;
        helper.CreateParagraphStyle("Tabela-1");
        // Tabela 1 and Tabela-1 are separate styles, and each paragraph keeps the one it names.
        helper.AddTextToNewParagraph("Prva tabela", "Tabela 1").AddTextToNewParagraph("Druga tabela", "Tabela-1").WriteLine();
        // SetParagraphStyle changes the current paragraph directly, which is the last one in the
        // document.
        helper.SetParagraphStyle("Plavi");

        var back = Reopen(helper);
        var paragraphs = Paragraphs(back);
        string StyleOf(string text) => paragraphs.First(p => p.Content.ToString() == text).ParagraphFormat.Style?.Name;
        var blue = paragraphs.First(p => p.Content.ToString() == "Istaknut");
        var run = blue.Inlines.OfType<Run>().First();
        Assert.True(run.CharacterFormat.Bold);
        Assert.Equal(14, run.CharacterFormat.Size);
        Assert.Equal("Verdana", run.CharacterFormat.FontName);
        Assert.Equal(HorizontalAlignment.Right, blue.ParagraphFormat.Alignment);
        Assert.Equal("Citat", StyleOf("Citiran"));
        Assert.True(((ParagraphStyle)back.GetDocument().Styles["Citat kopija"]).CharacterFormat.Italic);
        Assert.Equal("Tabela 1", StyleOf("Prva tabela"));
        Assert.Equal("Tabela-1", StyleOf("Druga tabela"));
        Assert.True(((ParagraphStyle)back.GetDocument().Styles["Citat"]).CharacterFormat.Italic);
        Assert.Equal("Plavi", StyleOf("Novi pasus"));
        Assert.Equal("Novi", StyleOf("Normalan pasus"));
        Assert.Equal("Normal", StyleOf("Opet citat"));
        Assert.Equal("Plavi", paragraphs.Last().ParagraphFormat.Style.Name);
        Assert.Equal("Verdana", ((ParagraphStyle)back.GetDocument().Styles["Plavi"]).CharacterFormat.FontName);
    }

    [Fact]
    public void PageLayout()
    {
        var helper = DocumentHelper.CreateDocumentModel(1, 9);
        helper.WriteLine("Prva strana");
        // Margins are given in millimetres and stored in points, 2.83465 per millimetre; the first
        // argument becomes the top margin and the fourth the right margin.
        helper.SetMargins(20, 20, 25, 15).SetColumns(2).AddHeader("Zaglavlje").AddFooter("Podnozje").AddPageBreak();
        // The new section gets its own layout; SetPageSize takes width, then height, in
        // millimetres.
        helper.AddNewSection().SetOrientation(0).SetPaperType(1).SetPageSize(100, 200);
        helper.WriteLine("Druga sekcija");
        // The watermark goes into the first section's default header after Zaglavlje, and
        // hyphenation is a document-wide setting.
        helper.AddWatermark("NACRT").SetAutoHyphenation(true, 2);
        Assert.Equal(2, helper.GetSectionCount());
        // A section number past the count yields null rather than throwing.
        Assert.Null(helper.GetSectionByNumber(3));
        Assert.Throws<ArgumentOutOfRangeException>(() => DocumentHelper.CreateDocumentModel(0, 2));

        var back = Reopen(helper);
        Assert.Equal(2, back.GetSectionCount());
        var first = back.GetSectionByNumber(1)!;
        Assert.Equal(Orientation.Landscape, first.PageSetup.Orientation);
        Assert.True(first.PageSetup.PageWidth > first.PageSetup.PageHeight);
        Assert.Equal(20 * 2.83465, first.PageSetup.PageMargins.Top, 0.1);
        Assert.Equal(15 * 2.83465, first.PageSetup.PageMargins.Right, 0.1);
        Assert.Equal(2, first.PageSetup.TextColumns.Count);
        // The page break is stored as a special character inside a paragraph.
        Assert.Contains(first.Blocks.OfType<Paragraph>(), p => p.Inlines.OfType<SpecialCharacter>().Any());
        var headers = first.HeadersFooters.ToList();
        Assert.Equal("ZaglavljeNACRT", string.Concat(headers.Where(h => h.HeaderFooterType == HeaderFooterType.HeaderDefault).Select(h => h.Content.ToString().Replace("\r\n", ""))));
        Assert.Equal("Podnozje\r\n", headers.Single(h => h.HeaderFooterType == HeaderFooterType.FooterDefault).Content.ToString());
        var second = back.GetSectionByNumber(2)!;
        Assert.Equal(100 * 2.83465, second.PageSetup.PageWidth, 0.1);
        Assert.Equal(200 * 2.83465, second.PageSetup.PageHeight, 0.1);
        Assert.Equal(Orientation.Portrait, second.PageSetup.Orientation);
        Assert.True(back.GetDocument().HyphenationOptions.AutoHyphenation);
        Assert.Equal(2, back.GetDocument().HyphenationOptions.ConsecutiveHyphensLimit);
        Assert.False(back.GetDocument().HyphenationOptions.HyphenateCaps);
    }

    [Fact]
    public void LinksPicturesAndBarcodes()
    {
        var png = PathOf("slika.png");
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAAASFvFNAAAAEklEQVR4nGP4z8AARAwMDAwMAA/8Af/CIfWPAAAAAElFTkSuQmCC"));
        var helper = DocumentHelper.CreateDocumentModel();
        // The placeholder is written bold and merged later, to check that the replacement keeps
        // the bold run and stays in the paragraph beside the picture.
        helper.Write("{{potpis}}", bold: true);
        helper.AddImage(png);
        helper.PerformTextMerge("{\"potpis\":\"Petar\"}");
        helper.AddHyperlink("Sajt", "https://example.com/");
        helper.AddImage(png, 40, 20, true);
        // Each barcode call returns the helper and inserts a DISPLAYBARCODE field; the EAN-13 flag
        // and height appear as its \t and \h switches.
        helper.InsertQrCode("https://example.com/").InsertEan13("5901234123457", true, 36).InsertCode128("ABC-1").InsertCode39("ABC");
        helper.Save(PathOf("l.docx"));

        using (var package = WordprocessingDocument.Open(PathOf("l.docx"), false))
        {
            var main = package.MainDocumentPart!;
            Assert.Equal("https://example.com/", main.HyperlinkRelationships.Single().Uri.OriginalString);
            // Each AddImage call stores its own image part, even when both use the same file.
            Assert.Equal(2, main.ImageParts.Count());
            var codes = main.Document.Body!.Descendants<W.SimpleField>().Select(f => f.Instruction!.Value).ToList();
            Assert.Equal(new[] { "DISPLAYBARCODE https://example.com/ QR \\q 3", "DISPLAYBARCODE 5901234123457 EAN13 \\h 12.7 \\t", "DISPLAYBARCODE ABC-1 CODE128", "DISPLAYBARCODE ABC CODE39" }, codes);
        }
        var back = DocumentHelper.Load(PathOf("l.docx"));
        Assert.Contains("Sajt", Texts(back));
        var signed = Paragraphs(back).First(p => p.Content.ToString() == "Petar");
        Assert.True(signed.Inlines.OfType<Run>().Single().CharacterFormat.Bold);
        Assert.Single(signed.Inlines.OfType<Picture>());
        var pictures = back.GetDocument().GetChildElements(true, ElementType.Picture).Cast<Picture>().ToList();
        Assert.Equal(3, pictures[0].Layout.Size.Width);
        Assert.Equal(40, pictures[1].Layout.Size.Width, 0.1);
        Assert.Equal(20, pictures[1].Layout.Size.Height, 0.1);
        Assert.Equal(4, back.GetDocument().GetChildElements(true, ElementType.Field).Count());
    }

    [Fact]
    public void MadeUpLicenceKeyIsRefused()
    {
        // A key that is not recognised throws ArgumentException.
        Assert.Throws<ArgumentException>(() => DocumentHelper.SetLicense("MOJ-PLACENI-KLJUC"));
    }

    [Fact]
    public void FreeModeSavesAtMostTwentyParagraphs()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        while (Paragraphs(helper).Count < 20) helper.AddTextToNewParagraph("Pasus");
        helper.Save(PathOf("20.docx"));
        helper.AddTextToNewParagraph("Dvadeset prvi");
        // Free mode allows saving at most 20 paragraphs, so adding a 21st makes Save throw.
        Assert.Throws<InvalidOperationException>(() => helper.Save(PathOf("21.docx")));
    }
}
