/*
 * Tests for csExportTemplate that build a small workbook template in a temporary folder, fill its
 * placeholders from several kinds of sources, and check the generated sheet. Template writes a
 * one-sheet workbook through a callback that sets placeholder cells and named ranges, then returns
 * the file path. Each test opens that file with csExportTemplate, registers values, and calls
 * Generate. The first test then checks the saved file and the streamed bytes. The second test
 * checks the Errors list and the workbook in memory. Dispose deletes the folder and everything
 * written into it.
 */
using System.Text;
using ClosedXML.Excel;
using CsExportXlsx;

public class TemplateTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own folder, and Dispose
    /// removes it recursively.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("tpl").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    private string Template(Action<IXLWorksheet> fill)
    {
        // Every call writes the same file name, so a second call within one test would overwrite
        // the first template.
        var file = Path.Combine(dir, "sablon.xlsx");
        using var wb = new XLWorkbook();
        fill(wb.AddWorksheet("Izvestaj"));
        // The workbook must be fully saved before the `using` ends and before csExportTemplate
        // opens the path.
        wb.SaveAs(file);
        return file;
    }

    [Fact]
    public void FillsVariablesAndRepeatsNamedRanges()
    {
        var file = Template(ws =>
        {
            ws.Cell("A1").Value = "{{global.Naslov}}";
            ws.Cell("B1").Value = "Firma: {{firma}}";
            ws.Cell("C1").Value = "{{Grad}}";
            ws.Cell("D1").Value = "{{global.Broj}}";
            ws.Cell("A3").Value = "{{item.naziv}}";
            ws.Cell("B3").Value = "{{item.kolicina}}";
            // The range name matches the variable name given to AddTabDelimitedFileAsVariable,
            // which is how the row learns which data to repeat.
            ws.Range("A3:B3").AddToNamed("Artikli");
            ws.Cell("A4").Value = "{{item.ime}}";
            ws.Range("A4:A4").AddToNamed("Kupac");
            ws.Cell("A5").Value = "{{item.naziv}}";
            ws.Range("A5:A5").AddToNamed("Utf");
            ws.Cell("A6").Value = "{{item.grad}}";
            ws.Range("A6:A6").AddToNamed("Mesto");
            ws.Cell("A8").Value = "kraj";
        });
        // The bytes are encoded in code page 1250, so Č, Š and ć survive only if the reader
        // decodes that page. The first line supplies the column names naziv and kolicina.
        File.WriteAllBytes(Path.Combine(dir, "a.txt"), CodePagesEncodingProvider.Instance.GetEncoding(1250).GetBytes("naziv\tkolicina\nČaj\t3\nŠećer\t5\n"));
        File.WriteAllText(Path.Combine(dir, "u.txt"), "naziv\nĐumbir\n");
        File.WriteAllText(Path.Combine(dir, "m.xml"), "<Mesta><Mesto><grad>Niš</grad></Mesto><Mesto><grad>Užice</grad></Mesto></Mesta>");

        using var template = new csExportTemplate(file);
        template.AddGlobalVariable("Naslov", "Promet");
        template.AddGlobalVariable("Broj", 42);
        template.AddVariableAlias("firma", "Zalta");
        template.AddVariable(new { Grad = "Beograd" });
        // B4 is later read with GetDouble as 5, so the kolicina column must land in the sheet as a
        // number rather than as text.
        template.AddTabDelimitedFileAsVariable("Artikli", Path.Combine(dir, "a.txt"), "kolicina:int");
        template.AddUtf8TabDelimitedFileAsVariable("Utf", Path.Combine(dir, "u.txt"));
        // No name is given here, yet the expected rows show the Kupac range filled with Ana from
        // the Kupac element.
        template.AddXmlStringAsVariable("<Kupci><Kupac><ime>Ana</ime></Kupac></Kupci>");
        template.AddXmlFileAsVariable("", Path.Combine(dir, "m.xml"));
        var result = template.Generate();
        Assert.False(result.HasErrors, string.Join("\n", result.Errors));

        var saved = Path.Combine(dir, "izvestaj.xlsx");
        template.SaveAs(saved);
        using var stream = new MemoryStream();
        template.SaveToStream(stream);

        // The file written by SaveAs and the bytes from SaveToStream must both reopen with
        // identical content. ToArray gives a new stream positioned at the start.
        foreach (var wb in new[] { new XLWorkbook(saved), new XLWorkbook(new MemoryStream(stream.ToArray())) })
        {
            var ws = wb.Worksheet(1);
            Assert.Equal("Promet", ws.Cell("A1").GetString());
            Assert.Equal("Firma: Zalta", ws.Cell("B1").GetString());
            Assert.Equal("Beograd", ws.Cell("C1").GetString());
            Assert.Equal(42, ws.Cell("D1").GetDouble());
            // Artikli grows from one template row to two (rows 3–4) and Mesto from one to two
            // (rows 7–8). Together they push later rows down by 2: the empty original row 7 lands
            // at row 9, and "kraj" moves from A8 to row 10.
            Assert.Equal(new[] { "Čaj", "Šećer", "Ana", "Đumbir", "Niš", "Užice", "", "kraj" }, Enumerable.Range(3, 8).Select(r => ws.Cell(r, 1).GetString()));
            // B4 is the second Artikli row, so it holds Šećer's kolicina of 5.
            Assert.Equal(5, ws.Cell("B4").GetDouble());
        }
    }

    [Fact]
    public void UnknownExpressionShowsInTheResult()
    {
        var file = Template(ws =>
        {
            ws.Cell("A1").Value = "{{nepoznato}}";
            ws.Cell("A2").Value = "{{global.nema}}";
            ws.Cell("A3").Value = "{{global.ima}}";
            ws.Cell("A5").Value = "{{item.nema}}";
            ws.Range("A5:A5").AddToNamed("Lista");
        });
        using var template = new csExportTemplate(file);
        template.AddGlobalVariable("ima", "da");
        // Lista is a plain string array, so `item.nema` cannot resolve against its elements.
        template.AddVariableAlias("Lista", new[] { "a", "b" });
        var result = template.Generate();
        Assert.True(result.HasErrors);
        // The errors follow cell order: the message for A1 comes first, then the one for A2.
        Assert.Equal(4, result.Errors.Count);
        Assert.Contains("{{nepoznato}}", result.Errors[0]);
        Assert.Contains("{{global.nema}}", result.Errors[1]);
        // Generate still replaces the placeholders it can resolve when others fail.
        Assert.Equal("da", template.Workbook.Worksheet(1).Cell("A3").GetString());
        // An unresolved placeholder is left in the cell as its literal text.
        Assert.Equal("{{nepoznato}}", template.Workbook.Worksheet(1).Cell("A1").GetString());
    }
}
