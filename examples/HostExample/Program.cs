// Does the host's part: calls each library as the VFP program would, on a little input of its own,
// and prints what comes back.
using VfpLibrary.Extensions.Strings;
using VfpLibrary.Utils;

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

Directory.Delete(work, true);
