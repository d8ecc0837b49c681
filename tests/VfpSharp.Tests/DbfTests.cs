/*
 * Round-trips a JSON array through a dBase table. JsonToDbf writes the file, and the test checks
 * its header and field-descriptor bytes directly. DbfToJson then reads it back three ways: with a
 * rename, with a chosen subset of fields and with one record marked deleted.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using VfpSharp.VfpData;

public class DbfTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("dbf").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    [Fact]
    public void DbfWriterAndReaderKeepTypesAndValues()
    {
        var file = Path.Combine(dir, "a.dbf");
        var json = """
            [ { "Naziv": "Šargarepa", "Kolicina": 12, "Cena": 1.25, "Datum": "2024-03-01T00:00:00", "Aktivan": true, "Napomena": null },
              { "Naziv": "Ćuran", "Kolicina": -3, "Cena": 10, "Datum": null, "Aktivan": false, "Napomena": "dug tekst" } ]
            """;
        // Napomena=NAP renames the JSON property to the DBF field NAP, and NAP=Napomena on read
        // maps it back.
        VfpDataHelper.JsonToDbf(json, file, "Napomena=NAP");

        var bytes = File.ReadAllBytes(file);
        Assert.Equal(0x03, bytes[0]);
        Assert.Equal(2, BitConverter.ToInt32(bytes, 4));
        // Header length is the 32-byte file header plus six 32-byte field descriptors plus one
        // terminator byte: 225.
        Assert.Equal(32 + 6 * 32 + 1, BitConverter.ToInt16(bytes, 8));
        Assert.Equal(0xC8, bytes[29]);
        string Field(int i, int at, int len) => Encoding.ASCII.GetString(bytes, 32 + 32 * i + at, len).TrimEnd('\0');
        Assert.Equal(new[] { "NAZIV:C", "KOLICINA:N", "CENA:N", "DATUM:D", "AKTIVAN:L", "NAP:C" }, Enumerable.Range(0, 6).Select(i => Field(i, 0, 11) + ":" + Field(i, 11, 1)));
        // Field length sits at descriptor offset 16; NAZIV is 9 wide, the length of the longer
        // value, counting one byte per character.
        Assert.Equal(9, bytes[32 + 16]);
        Assert.Equal(2, bytes[32 + 2 * 32 + 17]);
        Assert.Equal(0x1A, bytes[^1]);

        var rows = JArray.Parse(VfpDataHelper.DbfToJson(file, "", false, "NAP=Napomena"));
        Assert.Equal("Šargarepa", (string)rows[0]["NAZIV"]);
        Assert.Equal(12L, (long)rows[0]["KOLICINA"]);
        Assert.Equal(1.25m, (decimal)rows[0]["CENA"]);
        Assert.Equal(new DateTime(2024, 3, 1), (DateTime)rows[0]["DATUM"]);
        Assert.True((bool)rows[0]["AKTIVAN"]);
        // A null string comes back as empty text, while a null date comes back as JSON null.
        Assert.Equal("", (string)rows[0]["Napomena"]);
        Assert.Equal(-3L, (long)rows[1]["KOLICINA"]);
        // 10 reads as a decimal because CENA was written with decimal places, while KOLICINA
        // values read as long.
        Assert.Equal(10m, (decimal)rows[1]["CENA"]);
        Assert.Equal(JTokenType.Null, rows[1]["DATUM"].Type);
        Assert.Equal("dug tekst", (string)rows[1]["Napomena"]);

        var picked = JArray.Parse(VfpDataHelper.DbfToJson(file, "naziv, cena", true, null));
        Assert.Equal(new[] { "NAZIV", "CENA" }, ((JObject)picked[1]).Properties().Select(p => p.Name));

        int record = BitConverter.ToInt16(bytes, 8);
        // The first record starts at the header length, and its first byte is the delete flag; *
        // makes the reader skip that row.
        bytes[record] = (byte)'*';
        File.WriteAllBytes(file, bytes);
        Assert.Equal("Ćuran", (string)Assert.Single(JArray.Parse(VfpDataHelper.DbfToJson(file, "", false, null)))["NAZIV"]);
    }
}
