/*
 * Tests DocumentHelper's import and export beyond DOCX. It covers export of one chapter to RTF and
 * HTML, import of HTML, RTF and Markdown, tables of contents and page fields, page lookup and PNG
 * rendering, and saving and loading PDF, HTML, RTF and text. Chapters builds a shared two-chapter
 * document with a table and formatted runs, which several tests extend. Texts flattens a document
 * into trimmed, non-empty paragraph texts, so results from different formats can be compared.
 */
using csExportDocx;
using GemBox.Document;
using GemBox.Document.Tables;

public class FormatTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("formats").FullName;

    /// <summary>
    /// xUnit runs the constructor before every test, so the licence is set each time.
    /// </summary>
    public FormatTests() => DocumentHelper.SetLicense("FREE-LIMITED-KEY");

    public void Dispose() => Directory.Delete(dir, true);

    private string PathOf(string name) => Path.Combine(dir, name);

    /// <summary>
    /// The recursive search reaches paragraphs inside table cells, so each cell contributes its own
    /// entry.
    /// </summary>
    private static List<string> Texts(DocumentHelper helper) =>
        helper.GetDocument().GetChildElements(true, ElementType.Paragraph).Select(p => p.Content.ToString().Trim()).Where(t => t.Length > 0).ToList();

    private static DocumentHelper Chapters()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        helper.AddHeading("Uvod");
        helper.WriteLine("Prvi pasus");
        helper.AddTableToNewParagraph(helper.CreateTableFromDescription("| Naziv | Cena |\n| Hleb | 50 |").GetTable());
        helper.AddHeading("Kraj");
        // Write returns the helper, so both runs land in the same paragraph, one bold and one
        // italic.
        helper.Write("Poslednji ", bold: true).Write("pasus", italic: true);
        return helper;
    }

    [Fact]
    public void ExportOneChapterToRtfAndHtml()
    {
        var helper = Chapters();
        helper.AddNewSection();
        helper.WriteLine("Nova sekcija");
        helper.AddHeading("Dodatak");
        // Headings are counted from 1, and the export runs from the heading to the next one, so
        // Kraj stays out of chapter 1.
        var rtf = helper.ExportHeadingContentToRtf(1);
        Assert.StartsWith("{\\rtf1", rtf);
        Assert.Contains("{Prvi pasus}", rtf);
        Assert.Contains("Hleb}\\cell", rtf);
        Assert.DoesNotContain("Kraj", rtf);
        Assert.Contains("{\\b Poslednji }", helper.ExportHeadingContentToRtf(2));
        Assert.DoesNotContain("Nova sekcija", rtf);

        var html = helper.ExportHeadingContentToHtml(1);
        Assert.Contains("<h1>Uvod</h1>", html);
        Assert.Contains("<td><p>Hleb</p>", html);
        Assert.DoesNotContain("Kraj", html);
        Assert.DoesNotContain("Nova sekcija", html);
        // Only three headings exist, so asking for a fourth yields an empty string.
        Assert.Equal("", helper.ExportHeadingContentToHtml(4));
    }

    [Fact]
    public void AddHtmlRtfAndMarkdown()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        helper.AddHtmlToNewParagraph("<h2>Naslov</h2><p>Tekst <b>jak</b> i <i>kos</i> <u>pod</u></p><ul><li>jedan</li><li>dva</li></ul><table><tr><th>A</th><th>B</th></tr><tr><td>1</td><td>2</td></tr></table>");
        helper.AddRtfTextToNewParagraph(@"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Obi\u269?an {\b podebljan} tekst\par}");
        var css = PathOf("stil.css");
        File.WriteAllText(css, "p { color: red; }");
        // The Markdown is converted to HTML and inserted with the given stylesheet; the next call
        // uses no stylesheet.
        helper.InsertMarkdownAsHtml("# Markdown\n\nRed sa **jakim** delom\n\n| X | Y |\n|---|---|\n| 3 | 4 |", css);
        helper.InsertMarkdownAsHtml("- stavka");

        var texts = Texts(helper);
        Assert.Equal(new[] { "Naslov", "Tekst jak i kos pod", "jedan", "dva", "A", "B", "1", "2", "Običan podebljan tekst", "Markdown", "Red sa jakim delom", "X", "Y", "3", "4", "stavka" }, texts);
        var paragraphs = helper.GetDocument().GetChildElements(true, ElementType.Paragraph).Cast<Paragraph>().ToList();
        Assert.Equal("Heading 2", paragraphs.First(p => p.Content.ToString() == "Naslov").ParagraphFormat.Style.Name);
        Assert.True(paragraphs.First(p => p.Content.ToString() == "Tekst jak i kos pod").Inlines.OfType<Run>().Single(r => r.Content.ToString() == "jak").CharacterFormat.Bold);
        Assert.NotNull(paragraphs.First(p => p.Content.ToString() == "jedan").ListFormat.Style);
        Assert.True(paragraphs.First(p => p.Content.ToString() == "Običan podebljan tekst").Inlines.OfType<Run>().Single(r => r.Content.ToString().Contains("podebljan")).CharacterFormat.Bold);
        var tables = helper.GetDocument().GetChildElements(true, ElementType.Table).Cast<Table>().ToList();
        Assert.Equal(2, tables.Count);
        // Tables from HTML and from Markdown both get the same table style with banded rows,
        // whatever markup they came from.
        Assert.All(tables, t => Assert.Equal("VfpGridTable4Accent3", t.TableFormat.Style.Name));
        Assert.All(tables, t => Assert.True(t.TableFormat.StyleOptions.HasFlag(TableStyleOptions.BandedRows)));
    }

    [Fact]
    public void TableOfContentsAndFields()
    {
        var helper = DocumentHelper.CreateDocumentModel();
        helper.AddTableOfContents();
        helper.AddHeading("Prvo");
        helper.AddPageBreak();
        helper.AddHeading("Drugo", 2);
        // {0} becomes the current page number and {1} the page count.
        helper.AddPageNumber(1, "Strana {0} od {1}");
        // The table of contents is filled before the page fields are updated, so both its entries
        // and the footer carry real page numbers.
        helper.UpdateTableOfContents();
        helper.UpdateAllFields();

        var toc = helper.GetDocument().GetChildElements(true, ElementType.TableOfEntries).Single();
        // Each entry is the heading, a tab and its page; the page break puts Drugo on page 2.
        Assert.Equal("Prvo\t1\r\nDrugo\t2", toc.Content.ToString());
        var footer = helper.GetSectionByNumber(1)!.HeadersFooters.Single(h => h.HeaderFooterType == HeaderFooterType.FooterDefault);
        Assert.Equal("Strana 1 od 2\r\n", footer.Content.ToString());
        Assert.Equal("Sadržaj", helper.GetSectionByNumber(1)!.Blocks[0].Content.ToString());

        helper.Save(PathOf("toc.docx"));
        var back = DocumentHelper.Load(PathOf("toc.docx"));
        back.AddHeading("Trece");
        back.UpdateTableOfContents();
        // The table of contents still updates after a save and load; Trece follows Drugo and so
        // lands on page 2.
        Assert.EndsWith("Trece\t2", back.GetDocument().GetChildElements(true, ElementType.TableOfEntries).Single().Content.ToString());
    }

    [Fact]
    public void PagesOfHeadingsAndPageImages()
    {
        var helper = Chapters();
        helper.AddPageBreak();
        helper.AddHeading("Nova strana");
        helper.AddNewSection();
        helper.AddHeading("Nova sekcija");
        // Heading numbers count from 1: Uvod, Kraj, Nova strana, Nova sekcija. The page break and
        // the new section each start a page, and a heading number that does not exist yields -1.
        Assert.Equal(1, helper.GetPageNumberOfHeading(2));
        Assert.Equal(2, helper.GetPageNumberOfHeading(3));
        Assert.Equal(3, helper.GetPageNumberOfHeading(4));
        Assert.Equal(-1, helper.GetPageNumberOfHeading(5));

        // SavePageAsPng counts pages from 0, so 2 is the third page and 3 is past the end.
        helper.SavePageAsPng(2, PathOf("p3.png"));
        var png = File.ReadAllBytes(PathOf("p3.png"));
        Assert.Equal(0x89, png[0]);
        // The PNG width is the big-endian int at byte 16, inside the IHDR chunk.
        Assert.Equal(794, System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
        Assert.Throws<ArgumentOutOfRangeException>(() => helper.SavePageAsPng(3, PathOf("p4.png")));
    }

    [Fact]
    public void SaveAndLoadOtherFormats()
    {
        var helper = Chapters();
        helper.AddPageBreak();
        helper.WriteLine("Druga strana");
        foreach (var ext in new[] { "pdf", "html", "rtf", "txt" })
            helper.Save(PathOf("d." + ext));

        // Read back from PDF, a table row becomes one paragraph with its cells joined by a space,
        // while HTML gives one paragraph per cell.
        Assert.Equal(new[] { "Uvod", "Prvi pasus", "Naziv Cena", "Hleb 50", "Kraj", "Poslednji pasus", "Druga strana" }, Texts(DocumentHelper.Load(PathOf("d.pdf"))));
        Assert.Contains("Naziv\tCena", File.ReadAllText(PathOf("d.txt")));
        Assert.Contains("Poslednji pasus", Texts(DocumentHelper.Load(PathOf("d.txt"))));
        var fromHtml = DocumentHelper.Load(PathOf("d.html"));
        Assert.Equal(new[] { "Uvod", "Prvi pasus", "Naziv", "Cena", "Hleb", "50", "Kraj", "Poslednji pasus", "Druga strana" }, Texts(fromHtml));
        Assert.Equal("Heading 1", fromHtml.GetDocument().GetChildElements(true, ElementType.Paragraph).Cast<Paragraph>().First().ParagraphFormat.Style.Name);
        var fromRtf = DocumentHelper.Load(PathOf("d.rtf"));
        Assert.Contains("Prvi pasus", Texts(fromRtf));
        Assert.Contains("Hleb", Texts(fromRtf));
        Assert.Contains(fromRtf.GetDocument().GetChildElements(true, ElementType.Run).Cast<Run>(), r => r.Content.ToString().Contains("Poslednji") && r.CharacterFormat.Bold);
        fromRtf.SavePageAsPng(1, PathOf("rtf2.png"));
        var fromTxt = DocumentHelper.Load(PathOf("d.txt"));
        fromTxt.SavePageAsPng(1, PathOf("txt2.png"));
        fromTxt.Save(PathOf("t.pdf"));

        var lines = DocumentHelper.CreateDocumentModel();
        lines.AddTextToNewParagraph("jedan\r\ndva\f");
        lines.Save(PathOf("l.pdf"));
        Assert.Equal(new[] { "jedan", "dva" }, Texts(DocumentHelper.Load(PathOf("l.pdf"))));
        foreach (var ext in new[] { "html", "rtf" })
        {
            lines.Save(PathOf("l." + ext));
            // HTML and RTF keep the two lines in one paragraph joined by a line-break character,
            // which appears as \v.
            Assert.Equal("jedan\vdva", Texts(DocumentHelper.Load(PathOf("l." + ext))).Single());
        }
    }
}
