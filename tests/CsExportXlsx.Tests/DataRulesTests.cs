/*
 * Checks the CsExportXlsx helpers that make field names, read tab-delimited files and XML into
 * DataTables, and write DataTables out as CSV and tab text. Inputs go into a temporary folder,
 * some in code page 1250, where a letter such as Ž reads back right only if that code page is
 * used; Dispose deletes the folder and everything in it.
 */
using System.Data;
using System.Text;
using CsExportXlsx;
using Newtonsoft.Json.Linq;

public class DataRulesTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("rules").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    [Fact]
    public void ValidFieldNamesDropDiacriticsAndPunctuation()
    {
        // Outer spaces are expected to vanish and the hyphen and dot to become underscores. In the
        // second call Š, Č and Ž lose their marks, while the space, "(" and ")" each become one
        // underscore, hence the double underscore before CZ.
        Assert.Equal("a_b_c", DataTableExt.GetValidFieldName("\t", " a-b.c "));
        Assert.Equal("Sifra_artikla__CZ_", DataTableExt.GetValidFieldName("", "Šifra artikla (ČŽ)"));
    }

    [Fact]
    public void TabDelimitedSchemaTypesTheColumns()
    {
        var file = Path.Combine(dir, "t.txt");
        File.WriteAllBytes(file, CodePagesEncodingProvider.Instance.GetEncoding(1250).GetBytes(
            "Sifra\tNaziv\tCena\tDatum\tVreme\tAktivan\tOstalo\n" +
            "1\tŽito\t1,5\t31.12.2024.\t2.3.2024\ttrue\tx\n" +
            "2\tSo\t2.25\t1.1.24\t2024-03-04\tfalse\t\n"));
        // Schema entries are name:type pairs: number gives decimal, date gives DateOnly, datetime
        // gives DateTime and logical gives bool. The seventh column, Ostalo, has no entry and
        // stays string.
        var dt = file.TabDelimitedToDataTable("sifra:int, naziv:string, cena:number, datum:date, vreme:datetime, aktivan:logical");
        Assert.Equal(new[] { typeof(int), typeof(string), typeof(decimal), typeof(DateOnly), typeof(DateTime), typeof(bool), typeof(string) },
            dt.Columns.Cast<DataColumn>().Select(c => c.DataType));
        Assert.Equal("sifra", dt.Columns[0].ColumnName);
        // Row 1 expects "1,5" as 1.5, "31.12.2024." with its trailing dot as 31 December, and
        // "2.3.2024" read day first as 2 March.
        Assert.Equal(new object[] { 1, "Žito", 1.5m, new DateOnly(2024, 12, 31), new DateTime(2024, 3, 2), true, "x" }, dt.Rows[0].ItemArray);
        // Row 2 expects "2.25" as 2.25, "1.1.24" with its two-digit year as DBNull, and the empty
        // last cell as "" rather than DBNull.
        Assert.Equal(new object[] { 2, "So", 2.25m, DBNull.Value, new DateTime(2024, 3, 4), false, "" }, dt.Rows[1].ItemArray);

        File.WriteAllText(Path.Combine(dir, "u.txt"), "a\tb\nĐ\t1\n");
        // WriteAllText writes UTF-8, so Đ must read back unchanged. With an empty schema, column b
        // is expected to stay string even though it holds 1.
        var utf8 = DataTableExt.TabDelimitedToDataTable(Path.Combine(dir, "u.txt"), "", "t", true);
        Assert.Equal("Đ", utf8.Rows[0]["a"]);
        Assert.Equal(typeof(string), utf8.Columns["b"].DataType);
    }

    [Fact]
    public void TextExportsKeepOneLinePerRow()
    {
        var dt = new DataTable("t");
        dt.Columns.Add("Naziv", typeof(string));
        dt.Columns.Add("Datum", typeof(DateTime));
        dt.Rows.Add("Dva" + Environment.NewLine + "reda", DBNull.Value);
        dt.Rows.Add("Jedan", new DateTime(2024, 3, 1));
        // The line break inside the value is expected as the literal characters \r\n, so each row
        // stays on one line. DBNull becomes an empty field, and a DateTime becomes ^ followed by
        // its ISO form.
        Assert.Equal(new[] { "Naziv,Datum", "Dva\\r\\nreda,", "Jedan,^2024-03-01T00:00:00" }, dt.GetCsvString(true).ToString().Split(Environment.NewLine));
        Assert.Equal(new[] { "Naziv\tDatum", "Dva\\r\\nreda\t", "Jedan\t^2024-03-01T00:00:00" }, dt.GetTabDelimitedString(true).ToString().Split(Environment.NewLine));
    }

    [Fact]
    public void XmlLoadingInfersTypes()
    {
        // An empty string is expected to give null, not an empty DataSet.
        Assert.Null("".XmlStringToDataSet());
        var ds = "<R><S><N>Ana</N><K>3</K></S><S><N>Iva</N><K>4</K></S></R>".XmlStringToDataSet();
        Assert.Equal(2, ds.Tables["S"].Rows.Count);
        // K holds only digits, so its column is expected to get a type other than string.
        Assert.NotEqual(typeof(string), ds.Tables["S"].Columns["K"].DataType);
        var file = Path.Combine(dir, "x.xml");
        File.WriteAllBytes(file, CodePagesEncodingProvider.Instance.GetEncoding(1250).GetBytes("<?xml version=\"1.0\" encoding=\"windows-1250\"?><R><S><N>Čika</N></S></R>"));
        Assert.Equal("Čika", file.XmlFileToDataSet("1250").Tables[0].Rows[0]["N"]);

        File.WriteAllText(file, "<R><A><x>prva</x></A><B><y>druga</y></B></R>");
        // The A and B groups are expected to give one text each, and B's text must not carry A's
        // value.
        var texts = DataTableExt.XmlFileToTabDelimited(file);
        Assert.Equal(2, texts.Count);
        Assert.DoesNotContain("prva", texts[1]);
    }
}
