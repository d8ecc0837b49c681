// Does the host's part: calls each library as the VFP program would, on a little input of its own,
// and prints what comes back.
using Entities.Configuration;
using Entities.Mail;
using SendMailApi.MailUtility;
using VFPScriptingLib;
using VfpLibrary.Extensions.Strings;
using VfpLibrary.Utils;

// VFP runs from its own folder; here that is the build output, where Configuration/Settings.json lies.
Directory.SetCurrentDirectory(AppContext.BaseDirectory);
var work = Directory.CreateTempSubdirectory("host").FullName;

Console.WriteLine("== VfpLibrary");
var file = Path.Combine(work, "pozdrav.txt");
FileUtils.StrToFile("Здраво, свете!", file);
Console.WriteLine($"JustStem: {FileUtils.JustStem(file)}  JustExt: {FileUtils.JustExt(file)}  ForceExt: {FileUtils.ForceExt(@"C:\dok\pozdrav.txt", "bak")}");
Console.WriteLine($"FileToStr: {FileUtils.FileToStr(file, "UTF8")}  CirToLat: {FileUtils.FileToStr(file, "UTF8").CirToLat()}");
Console.WriteLine($"ChrTran: {"Šđčćž".ChrTran("ŠĐČĆŽšđčćž", "SDCCZsdccz")}  AddBS: {@"C:\dok".AddBS()}  FileSize: {FileUtils.FileSize(file)}");
FileUtils.SetAttributes(file, "R");
foreach (var entry in ArrayUtils.Adir(Path.Combine(work, "*.txt"), "R"))
    Console.WriteLine($"Adir: {entry.FileName} {entry.FileSize} {entry.LastAccessDate} {entry.FileAttribute}");
FileUtils.SetAttributes(file, "");
Console.WriteLine($"Transform: {Common.Transform(new DateTime(2024, 9, 30), "dd.MM.yyyy")} {Common.Transform(new[] { 1, 2 })}  VarType: {Common.VarType(1.5m)}  NVL: {Common.NVL(null, "zamena")}  KeyBoard: {Common.KeyBoard("{ENTER}")}");

Console.WriteLine("== VFPScriptingLib");
var engine = new Engine(work);
Console.WriteLine($"ExecuteScript: {engine.ExecuteScript("var n = 6; n * 7")}  ContinueScript: {engine.ContinueScript("n += 1; n")}  GetScriptVarValue: {engine.GetScriptVarValue("n")}");
var host = Console.Out;
engine.UseConsole = true;
engine.ExecuteScript("Console.WriteLine(\"iz skripte\"); new[] { \"a\", \"b\" }.Dump(\"Dump\");");
Console.SetOut(host);
engine.UseConsole = false;
Console.WriteLine($"Console.txt: {File.ReadAllText(Path.Combine(work, "Console.txt")).ReplaceLineEndings(" | ")}");
Console.WriteLine($"Greška: {engine.ExecuteScript("int x = \"a\";") ?? "null"} / {engine.cErrorMsg}");
engine.Compile("public static class Zbir { public static int Saberi(int a, int b) => a + b; }", "Zbir");
Console.WriteLine($"Compile: Zbir.Saberi(2, 3) = {engine.GetCompiledAssembly().GetType("Zbir").GetMethod("Saberi").Invoke(null, new object[] { 2, 3 })}");

Console.WriteLine("== Entities and SendMailApi.MailUtility");
Console.WriteLine($"GetDbFolder: {SettingsHelper.GetDbFolder()}");
// The SMTP server on this machine: SMTP_PORT names its port (see README).
var smtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "2525");
try
{
    SendMailLib.SendEmail(new EmailDTO
    {
        smtpClient = "127.0.0.1", port = smtpPort, username = "", password = "", senderEmail = "vfp@example.com",
        receptionsList = new List<string> { "kupac@example.com" }, subject = "Račun", body = "U prilogu je račun.", signature = "VFP",
        attachmentList = new List<AttachmentDTO> { new AttachmentDTO { Type = AttachmentType.pdf, FileName = "racun", Data = Convert.ToBase64String("%PDF-1.4"u8.ToArray()) } }
    });
    Console.WriteLine($"SendEmail: sent to 127.0.0.1:{smtpPort}");
}
catch (Exception ex)
{
    Console.WriteLine($"SendEmail: {ex.Message}");
}

Directory.Delete(work, true);
