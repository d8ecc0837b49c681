/*
 * Exercises the VFP-style helpers in FileUtils, ArrayUtils, Common and the string extensions
 * against real files in a temporary directory made for each test. Each test builds its own files,
 * calls a helper and compares the result with a value worked out by hand. The expected values
 * therefore pin down edge cases such as multi-dot names, missing extensions and attribute letters.
 * Tests that change the process-wide current directory restore it in a finally block, because
 * other tests resolve relative paths against it.
 */
using System.Runtime.Serialization;
using VfpLibrary.Extensions.Strings;
using VfpLibrary.Utils;

public class VfpLibraryTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for every test, so each test gets its own uniquely named
    /// temporary directory.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory("vfplib").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    /// <summary>
    /// One member carries an EnumMember value and one does not, so Transform is checked both for
    /// the mapped text and for the plain member name.
    /// </summary>
    enum Boja { [EnumMember(Value = "crvena")] Crvena, Plava }

    [Fact]
    public void PathFunctions()
    {
        Assert.Equal("b", FileUtils.JustStem("/a/b.txt"));
        // Only the last extension is dropped, so a.tar.gz keeps a.tar as its stem.
        Assert.Equal("a.tar", FileUtils.JustStem("/x/a.tar.gz"));
        Assert.Equal(".txt", FileUtils.JustExt("/a/b.txt"));
        Assert.Equal("b.txt", FileUtils.JustFName("/a/b.txt"));
        Assert.Equal(@"C:\a", FileUtils.JustPath(@"C:\a\b.txt"));
        Assert.Equal("", FileUtils.JustPath("b.txt"));
        Assert.Equal("/", FileUtils.JustDrive("/tmp/f.txt"));
        Assert.Equal(@"C:\a\file.txt", FileUtils.ForceExt(@"C:\a\file.old", "txt"));
        // The dot in the folder name a.b is not taken as an extension; the file name has none, so
        // .txt is appended.
        Assert.Equal(@"C:\a.b\file.txt", FileUtils.ForceExt(@"C:\a.b\file", "txt"));
        // With false as the third argument, a leading dot in the new extension is accepted as
        // given, and an empty extension strips the old one together with its dot.
        Assert.Equal("/a/file.pdf", FileUtils.ForceExt("/a/file.txt", ".pdf", false));
        Assert.Equal("/a/file", FileUtils.ForceExt("/a/file.txt", "", false));
        Assert.Equal(@"C:\a\", FileUtils.AddBS(@"C:\a"));
        Assert.Equal(@"C:\a\", FileUtils.AddBS(@"C:\a\"));
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "x.txt"), FileUtils.FullPath("x.txt"));
        Assert.Equal("c.txt", FileUtils.SanitizeFilename(@"a/b\c.txt"));
        Assert.Equal("plain", FileUtils.SanitizeFilename("plain"));
    }

    [Fact]
    public void FileWork()
    {
        var a = Path.Combine(dir, "a.txt");
        FileUtils.StrToFile("Ćao", a);
        FileUtils.StrToFile("!", a, true);
        Assert.True(FileUtils.File(a));
        Assert.Equal("Ćao!", FileUtils.FileToStr(a, "UTF8"));
        FileUtils.AppendAllText(a, "?");
        Assert.Equal("Ćao!?", FileUtils.ReadAllText(a));
        // Size is counted in bytes: Ć takes two bytes in UTF-8 and the other four characters one
        // each, so Ćao!? is 6, which also shows that no byte order mark was written.
        Assert.Equal(6, FileUtils.FileSize(a));

        var sub = Path.Combine(dir, "x", "y");
        FileUtils.CreatePath(sub);
        Assert.True(FileUtils.Directory(sub));
        var b = Path.Combine(sub, "b.txt");
        FileUtils.CopyFile(a, b);
        // Copy without the overwrite flag must fail because CopyFile already created b.txt;
        // passing true on the next line replaces it.
        Assert.Throws<IOException>(() => FileUtils.Copy(a, b));
        FileUtils.Copy(a, b, true);
        FileUtils.RenameFile(b, b + ".old");
        FileUtils.MoveFile(b + ".old", Path.Combine(dir, "c.txt"));
        Assert.Equal(new[] { Path.Combine(dir, "x") }, FileUtils.GetDirectories(dir));
        Assert.Equal(new[] { a, Path.Combine(dir, "c.txt") }, FileUtils.GetFiles(dir, "*.txt").OrderBy(f => f));
        FileUtils.DeleteFile(Path.Combine(dir, "c.txt"));
        Assert.False(FileUtils.File(Path.Combine(dir, "c.txt")));

        FileUtils.WriteAllLines(b, new[] { "1", "2" });
        Assert.Equal(new[] { "1", "2" }, FileUtils.ReadAllLines(b));
        FileUtils.WriteAllText(b, "w");
        Assert.Equal("w", FileUtils.ReadAllText(b));

        // Attributes are given as letter codes: R sets ReadOnly, FileAttribute reports the names
        // as text, and an empty string clears them again.
        FileUtils.SetAttributes(b, "R");
        Assert.Contains("ReadOnly", FileUtils.FileAttribute(b));
        FileUtils.SetAttributes(b, "");
        Assert.DoesNotContain("ReadOnly", FileUtils.FileAttribute(b));

        // The current directory is shared by the whole process, so it is saved here and restored
        // in finally even when an assertion fails.
        var cwd = FileUtils.CurDir();
        try
        {
            FileUtils.SetDefault(sub);
            Assert.Equal(sub, FileUtils.CurDir());
            Assert.Equal(b, FileUtils.FullPath("b.txt"));
        }
        finally { FileUtils.SetDefault(cwd); }
    }

    [Fact]
    public void AdirListsEntriesByAttribute()
    {
        File.WriteAllText(Path.Combine(dir, "r1.txt"), "12345");
        File.WriteAllText(Path.Combine(dir, "w.txt"), "1");
        File.SetAttributes(Path.Combine(dir, "r1.txt"), FileAttributes.ReadOnly);
        File.WriteAllText(Path.Combine(dir, ".h.txt"), "");
        Directory.CreateDirectory(Path.Combine(dir, "sub.txt"));

        // The letter is matched regardless of case, and only entries carrying a listed attribute
        // are returned, so the plain w.txt is left out.
        var ro = Assert.Single(ArrayUtils.Adir(Path.Combine(dir, "*.txt"), "r"));
        Assert.Equal("r1.txt", ro.FileName);
        Assert.Equal(5, ro.FileSize);
        Assert.Equal("R", ro.FileAttribute);
        Assert.Equal(DateOnly.FromDateTime(File.GetLastWriteTime(ro.FullName)), ro.LastAccessDate);

        // HRD asks for hidden, read-only and directory entries; the dot-prefixed file is expected
        // to report as hidden, and each entry carries the single letter it matched.
        var entries = ArrayUtils.Adir(Path.Combine(dir, "*.txt"), "HRD").OrderBy(e => e.FileName).ToArray();
        Assert.Equal(new[] { ".h.txt", "r1.txt", "sub.txt" }, entries.Select(e => e.FileName));
        Assert.Equal(new[] { "H", "R", "D" }, entries.Select(e => e.FileAttribute));

        var cwd = Directory.GetCurrentDirectory();
        try
        {
            Directory.SetCurrentDirectory(dir);
            Assert.Equal("sub.txt", Assert.Single(ArrayUtils.Adir("*.txt", "D")).FileName);
        }
        finally { Directory.SetCurrentDirectory(cwd); }
    }

    [Fact]
    public void CommonFunctions()
    {
        var date = new DateTime(2024, 9, 30, 10, 15, 0);
        Assert.Equal("30.09.2024", Common.Transform(date, "dd.MM.yyyy"));
        Assert.Equal("2024-09-30", Common.Transform(date));
        Assert.Equal("true", Common.Transform(true));
        // Array elements are transformed one by one and joined with commas; the decimal uses a dot
        // and the bool is written in lower case.
        Assert.Equal("1.5,false", Common.Transform(new object[] { 1.5m, false }));
        Assert.Equal("crvena", Common.Transform(Boja.Crvena));
        Assert.Equal("Plava", Common.Transform(Boja.Plava));
        Assert.Equal("", Common.Transform(null));

        Assert.Equal("System.Int32", Common.VarType(1));
        Assert.Equal("null", Common.Type(null));
        Assert.True(Common.IsNull(null));
        Assert.Equal(2, Common.NVL(null, 2));
        Assert.Equal(1, Common.NVL(1, 2));
        Assert.Null(Common.NVL(null, null));

        Assert.True(Common.KeyBoard("{ENTER}abc"));
        Assert.False(Common.KeyBoard("{ENTER"));
    }

    [Fact]
    public void StringFunctions()
    {
        Assert.Equal("a-b-c", "a b c".StrTran(" ", "-"));
        Assert.Equal("SDcz_", "ŠĐčž!".ChrTran("ŠĐčž!", "SDcz_"));
        // Characters that have no counterpart in a shorter replacement string are deleted.
        Assert.Equal("ab", "a1b2".ChrTran("12", ""));
        // Each of the single letters Љ, Њ and Џ becomes two Latin letters, and the case of the
        // source is kept.
        Assert.Equal("Ljubav Njegoš Džep ćup ŽIVOT", "Љубав Његош Џеп ћуп ЖИВОТ".CirToLat());
        Assert.Equal("x\\", "x".AddBS());

        var file = Path.Combine(dir, "cp.txt");
        File.WriteAllBytes(file, new byte[] { 0x8A, 0x9E }); // Š ž in code page 1250
        Assert.Equal("Šž", StringUtil.FileToStr(file, "1250"));
        StringUtil.StrToFile("ok", file);
        Assert.Equal("ok", StringUtil.FileToStr(file, "UTF-8"));
    }
}
