// Does the host's part: calls each library as the VFP program would, on a little input of its own,
// and prints what comes back.
using System.Data;
using CsExportXlsx;
using csExportDocx;
using Entities.Configuration;
using Entities.Mail;
using SendMailApi.MailUtility;
using KzoReader;
using VFPScriptingLib;
using ZaltaFen.Model;
using ZaltaFen.Proxies;
using VfpLibrary.Extensions.Strings;
using VfpLibrary.Utils;

// VFP runs from its own folder; here that is the build output, where Configuration/Settings.json lies.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);
// A fresh folder under the system temp path. It is deleted at the end only when every step has
// run, since nothing outside the mail block catches exceptions.
var work = Directory.CreateTempSubdirectory("host").FullName;

Console.WriteLine("== VfpLibrary");
var file = Path.Combine(work, "pozdrav.txt");
FileUtils.StrToFile("Здраво, свете!", file);
Console.WriteLine($"JustStem: {FileUtils.JustStem(file)}  JustExt: {FileUtils.JustExt(file)}  ForceExt: {FileUtils.ForceExt(@"C:\dok\pozdrav.txt", "bak")}");
Console.WriteLine($"FileToStr: {FileUtils.FileToStr(file, "UTF8")}  CirToLat: {FileUtils.FileToStr(file, "UTF8").CirToLat()}");
// ChrTran maps each letter to the one at the same index of the second string, so this prints
// "Sdccz".
Console.WriteLine($"ChrTran: {"Šđčćž".ChrTran("ŠĐČĆŽšđčćž", "SDCCZsdccz")}  AddBS: {@"C:\dok".AddBS()}  FileSize: {FileUtils.FileSize(file)}");
FileUtils.SetAttributes(file, "R");
foreach (var entry in ArrayUtils.Adir(Path.Combine(work, "*.txt"), "R"))
    Console.WriteLine($"Adir: {entry.FileName} {entry.FileSize} {entry.LastAccessDate} {entry.FileAttribute}");
FileUtils.SetAttributes(file, "");
Console.WriteLine($"Transform: {Common.Transform(new DateTime(2024, 9, 30), "dd.MM.yyyy")} {Common.Transform(new DateTime(2024, 9, 30))} {Common.Transform(new[] { 1, 2 })}  VarType: {Common.VarType(1.5m)}  NVL: {Common.NVL(null, "zamena")}  KeyBoard: {Common.KeyBoard("{ENTER}")}");

Console.WriteLine("== VFPScriptingLib");
var engine = new Engine(work);
engine.AddImport("System.Globalization");
// Interpolation runs the calls from left to right, so the values printed are 42 from 6 * 7, then 7
// after n += 1, then the culture name, which the import lets CultureInfo be written without its
// namespace, and n as 7.
Console.WriteLine($"ExecuteScript: {engine.ExecuteScript("var n = 6; n * 7")}  ContinueScript: {engine.ContinueScript("n += 1; n")} {engine.ContinueScript("CultureInfo.GetCultureInfo(\"sr-Latn\").Name")}  GetScriptVarValue: {engine.GetScriptVarValue("n")}");
// Console.Out is kept so it can be put back once the script has run with UseConsole on; the
// script's output from that time is read back from Console.txt in the work folder.
var host = Console.Out;
engine.UseConsole = true;
engine.ExecuteScript("Console.WriteLine(\"iz skripte\"); new List<int> { 3, 4 }.Dump(\"Dump\");");
Console.SetOut(host);
engine.UseConsole = false;
Console.WriteLine($"Console.txt: {File.ReadAllText(Path.Combine(work, "Console.txt")).ReplaceLineEndings(" | ")}");
// This script fails to compile because it assigns a string to an int. A null result prints as
// "null", and cErrorMsg is read after the call, so it holds this script's message.
Console.WriteLine($"Greška: {engine.ExecuteScript("int x = \"a\";") ?? "null"} / {engine.cErrorMsg}");
engine.Compile("public static class Zbir { public static int Saberi(int a, int b) => a + b; }", "Zbir");
// The compiled assembly is reached by reflection: the static method Saberi of type Zbir, invoked
// with 2 and 3, prints 5.
Console.WriteLine($"Compile: Zbir.Saberi(2, 3) = {engine.GetCompiledAssembly().GetType("Zbir").GetMethod("Saberi").Invoke(null, new object[] { 2, 3 })}");

Console.WriteLine("== Entities and SendMailApi.MailUtility");
Console.WriteLine($"GetDbFolder: {SettingsHelper.GetDbFolder()}");
// The SMTP server on this machine: SMTP_PORT names its port (see README).
var smtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
// A failed send, for example with no server listening on the port, is caught and printed, so the
// run goes on.
try
{
    SendMailLib.SendEmail(new EmailDTO
    {
        smtpClient = "127.0.0.1", port = smtpPort, username = "", password = "", senderEmail = "vfp@example.com",
        receptionsList = new List<string> { "kupac@example.com" }, subject = "Račun", body = "U prilogu je račun.", signature = "VFP",
        attachmentList = new List<AttachmentDTO> { new AttachmentDTO { Type = AttachmentType.pdf, FileName = "racun", Data = Convert.ToBase64String("%PDF-1.4"u8.ToArray()) },
                                                   new AttachmentDTO { Type = AttachmentType.Image, FileName = "logo.png", Data = Convert.ToBase64String("\x89PNG"u8.ToArray()) } }
    });
    Console.WriteLine($"SendEmail: sent to 127.0.0.1:{smtpPort}");
}
catch (Exception ex)
{
    Console.WriteLine($"SendEmail: {ex.Message}");
}

Console.WriteLine("== KzoReader");
// The card reader stand-in reads the card in the reader from the file that KZO_CARD_FILE names.
var cardFile = Path.Combine(work, "kartica.json");
// The card data is written, and its path is put in KZO_CARD_FILE, before the first GetInstance
// call reads the card.
File.WriteAllText(cardFile, """
    { "Reader": "Citac 0",
      "ZKFixedPersoBlock": { "InsurantNumber": "12345678901", "LastName": "Петровић", "FirstName": "Ана", "DateOfBirth": "1980-05-17T00:00:00" },
      "ZKVariablePersoBlock": { "CardID": "K1", "DateOfExpiry": "2030-01-31T00:00:00", "DateOfExpirySpecified": true },
      "ZKDocumentBlock": { "InsurerName": "RFZO", "CardID": "K1" },
      "ZKVariableAdminBlock": { "CardID": "K1", "Street": "Glavna", "Place": "Beograd" } }
    """);
Environment.SetEnvironmentVariable("KZO_CARD_FILE", cardFile);
var card = KzoReaderProxy.GetInstance().ReadData();
// The surname is stored in Cyrillic and printed through CirToLat.
Console.WriteLine($"ReadData: {card.ZkFixedPersoBlock.LastName.CirToLat()} {card.ZkFixedPersoBlock.InsurantNumber} {card.ZkFixedPersoBlock.DateOfBirth:dd.MM.yyyy}, {card.ZkDocumentBlock.InsurerName} {card.ZkVariablePersoBlock.DateOfExpiry:dd.MM.yyyy}, {card.ZkVariableAdminBlock.Street} {card.ZkVariableAdminBlock.Place}");
// Store is given the changed block, and Load is called on the block read after Reset, with the
// same stored object passed by ref between the two calls.
card.ZkVariableAdminBlock.Street = "Nova";
object stored = null;
card.ZkVariableAdminBlock.Store(ref stored);
KzoReaderProxy.GetInstance().Reset();
var again = KzoReaderProxy.GetInstance().ReadData();
again.ZkVariableAdminBlock.Load(ref stored);
Console.WriteLine($"Reset, ReadData, Load: {again.ZkVariableAdminBlock.Street}");

Console.WriteLine("== ZaltaFen");
var korisnici = Korisnici.InstanceFromJsonText("""[ { "Id": 1, "Naziv": "Marko", "ObracunskaMjesta": [ { "Id": 10, "Oznaka": "OM-1" } ] } ]""");
korisnici.GetObracunskaMesta(0).Add(new ObracunskoMjesto { Id = 11, Oznaka = "OM-2" });
Console.WriteLine($"Korisnici: {korisnici.Count}, {korisnici[0].Naziv}, obračunska mjesta {string.Join(", ", korisnici[0].ObracunskaMjesta.Select(m => m.Oznaka))}");
Console.WriteLine($"OdvozOtpada.ToJson: {new OdvozOtpada(5, "E-1", "B-1", vrijeme: new DateTime(2024, 2, 3), vrstaOtpada: "papir").ToJson().ReplaceLineEndings(" ")}");

Console.WriteLine("== CsExportXlsx and VfpSharp");
// Two rows of three typed columns feed the workbook, dBASE, CSV, template and pivot steps below.
var artikli = new DataTable("Artikli");
artikli.Columns.Add("Naziv", typeof(string));
artikli.Columns.Add("Kolicina", typeof(int));
artikli.Columns.Add("Cena", typeof(decimal));
artikli.Rows.Add("Čaj", 3, 12.5m);
artikli.Rows.Add("Šećer", 5, 2.25m);
var excel = new csExportHelper();
var sheet = excel.AddDataTableName(artikli, "Artikli", "Tabela");
excel.SetTheme(1, "TableStyleMedium2").SetColumnFontBold(1, 1, true).SetColumnNumberFormat(1, 3, "0.00").AdjustToContents(1);
excel.GetTable(1).SetShowTotalsRow(true).FieldByName("Kolicina").TotalsRowFunction = "Sum";
excel.Title = "Artikli";
var xlsx = Path.Combine(work, "artikli.xlsx");
excel.SaveAs(xlsx);
var reopened = csExportHelper.GetInstanceFromFile(xlsx);
// SUM over Artikli!B2:B3 covers the two Kolicina values, 3 and 5, and gives 8 when the data rows
// sit under a header in row 1.
Console.WriteLine($"SaveAs and open: {reopened.Title}, {reopened.GetString(1, 3, "A")} {reopened.GetNumber(1, 3, "C")}, SUM = {reopened.EvaluateAsNumber("SUM(Artikli!B2:B3)")}");
var dbf = Path.Combine(work, "artikli.dbf");
// With an empty name map, the dBASE fields take the upper-cased column names NAZIV, KOLICINA and
// CENA, the names DbfToJson selects just below; that match ignores case anyway.
VfpSharp.VfpData.VfpDataHelper.JsonToDbf(excel.DataTableToJson(artikli, false), dbf, "");
Console.WriteLine($"JsonToDbf, DbfToJson: {VfpSharp.VfpData.VfpDataHelper.DbfToJson(dbf, "NAZIV,CENA", false, null)}");
var fromDbf = excel.AddDbfFile(dbf, "IzDbf", "");
Console.WriteLine($"AddDbfFile: {fromDbf.GetCellString(2, "A")} {fromDbf.GetCellNumber(2, "C")}");
sheet.SaveAsCsv(Path.Combine(work, "artikli.csv"));
Console.WriteLine($"SaveAsCsv: {File.ReadAllText(Path.Combine(work, "artikli.csv")).ReplaceLineEndings(" | ")}");
var pivotSheet = excel.AddWorksheetName("Pivot");
var pivot = pivotSheet.CreatePivotFromTableA("PoNazivu", pivotSheet.Cell(1, "A"), excel.GetTable(1));
pivot.RowLabels.Add("Naziv");
pivot.Values.Add("Kolicina");
var png = Path.Combine(work, "logo.png");
// The picture file is written from embedded Base64 bytes, so the example needs no image on disk.
File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAACCAIAAAASFvFNAAAAEklEQVR4nGP4z8AARAwMDAwMAA/8Af/CIfWPAAAAAElFTkSuQmCC"));
var logo = pivotSheet.AddPictureToCell(png, 10, "A");
pivotSheet.PictureScale(logo, 4);
pivotSheet.Protect("tajna");
// SaveAs is chained on ProtectWorkbook's result and writes over the same xlsx, which is reopened
// to read IsPasswordProtected.
excel.ProtectWorkbook("lozinka").SaveAs(xlsx);
Console.WriteLine($"Pivot, picture ({logo.Width}x{logo.Height} px) and protection: workbook protected {csExportHelper.GetInstanceFromFile(xlsx).IsPasswordProtected}");

Console.WriteLine("== csExportTemplate");
var templateFile = Path.Combine(work, "sablon.xlsx");
// The template workbook is built on the spot: A1 holds a global, row 2 is the named range Artikli
// with item expressions, and A3 holds an expression that no variable fills.
using (var templateBook = new ClosedXML.Excel.XLWorkbook())
{
    var tws = templateBook.AddWorksheet("Izvestaj");
    tws.Cell("A1").Value = "{{global.Naslov}}";
    tws.Cell("A2").Value = "{{item.Naziv}}";
    tws.Cell("B2").Value = "{{item.Cena}}";
    tws.Range("A2:B2").AddToNamed("Artikli");
    tws.Cell("A3").Value = "{{nepoznato}}";
    templateBook.SaveAs(templateFile);
}
// With XLTemplate's Generate as shown below, A1 is filled first and {{nepoznato}} is recorded as
// an error. Row 2 is then repeated for the two artikli rows with one row inserted, so the articles
// land in rows 2 and 3 and the unknown expression moves to A4.
using (var template = new csExportTemplate(templateFile))
{
    template.AddGlobalVariable("Naslov", "Cenovnik");
    template.AddVariableAlias("Artikli", artikli);
    var generated = template.Generate();
    template.SaveAs(Path.Combine(work, "cenovnik.xlsx"));
    var filled = csExportHelper.GetInstanceFromFile(Path.Combine(work, "cenovnik.xlsx"));
    Console.WriteLine($"Generate: {filled.GetString(1, 1, "A")}, {filled.GetString(1, 2, "A")} {filled.GetNumber(1, 2, "B")}, {filled.GetString(1, 3, "A")} {filled.GetNumber(1, 3, "B")}; errors: {string.Join("; ", generated.Errors)}");
}

Console.WriteLine("== csExportDocx");
// The license is set before any document is made, as GemBox requires.
DocumentHelper.SetLicense("FREE-LIMITED-KEY");
var word = DocumentHelper.CreateDocumentModel();
// The {{kupac}} placeholder written here is filled later by PerformTextMerge from the JSON member
// kupac, so the merge has to come after the text.
word.AddHeading("Izveštaj").WriteFormatted("Promet za **maj**, *bez PDV-a* {{kupac}}").WriteLine();
var wordTable = word.CreateDataTable("Artikli");
wordTable.AddStringColumn("Naziv");
wordTable.AddDecimalColumn("Cena");
wordTable.AddRow();
wordTable.AddString("Naziv", "Čaj").AddDecimal("Cena", 12.5m);
word.AddTableToNewParagraph(wordTable.CreateDocumentTable().GetTable(), "Tabela 1");
word.AddHeading("Napomene").AddHyperlink("Portal", "https://example.com/").AddFooter("Strana").AddPageNumber();
word.PerformTextMerge("{\"kupac\":\"Zalta d.o.o.\"}");
// The new style is made italic and then made current by name, so the WriteLine after it uses that
// style.
word.CreateParagraphStyle("Napomena").GetParagraphStyle().CharacterFormat.Italic = true;
word.SetCurrentStyleByName("Napomena").WriteLine("Cene su informativne.").SetParagraphAlignment(1);
word.AddImage(png, 40, 20).InsertQrCode("https://example.com/").SetMargins(20, 20, 25, 20).AddHeader("Zalta").AddWatermark("NACRT");
word.AddHtmlToNewParagraph("<p>Iz <b>HTML</b>-a</p>").AddRtfTextToNewParagraph(@"{\rtf1\ansi Iz {\b RTF}-a\par}").InsertMarkdownAsHtml("Iz *Markdown*-a");
Console.WriteLine($"Chapters: {word.CopyChaptersToNewDocument("[2]").GetHeadingByNumber(1)}; sections: {word.GetSectionCount()}");
var docx = Path.Combine(work, "izvestaj.docx");
word.Save(docx);
var opened = DocumentHelper.Load(docx);
Console.WriteLine($"Save and Load: headings {opened.GetHeadingByNumber(1)}, {opened.GetHeadingByNumber(2)}; first chapter: {opened.GetContentByHeadingNumber(1).ReplaceLineEndings(" | ")}");
// The free key handles documents of at most 20 paragraphs, so the pages are shown on a copy of one chapter.
var prilog = word.CopyChaptersToNewDocument("[2]");
// UpdateAllFields comes last in the chain, after the page break, heading and table of contents,
// and the page lookup below reads its result.
prilog.SetActiveSection(prilog.GetSectionByNumber(1)!).AddPageBreak().AddHeading("Prilog").AddTableOfContents("Sadržaj").UpdateAllFields();
Console.WriteLine($"Pages: Prilog on page {prilog.GetPageNumberOfHeading(2)}; chapter 1 as HTML: {opened.ExportHeadingContentToHtml(1).Length} characters, as RTF: {opened.ExportHeadingContentToRtf(1).Length}");
// Each format is saved from the reopened document and loaded back, and up to five trimmed,
// non-empty paragraph texts show what survived the round trip.
foreach (var ext in new[] { "pdf", "html", "rtf", "txt" })
{
    opened.Save(Path.ChangeExtension(docx, ext));
    var loaded = DocumentHelper.Load(Path.ChangeExtension(docx, ext)).GetDocument()!;
    var loadedTexts = loaded.GetChildElements(true, GemBox.Document.ElementType.Paragraph).Select(p => p.Content.ToString().Trim()).Where(t => t.Length > 0);
    Console.WriteLine($"Save and Load .{ext}: {string.Join(" | ", loadedTexts.Take(5))}");
}

// Deletes the work folder recursively, together with everything written into it.
Directory.Delete(work, true);
