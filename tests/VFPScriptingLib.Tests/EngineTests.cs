/*
 * Tests for Engine, each on a fresh temporary folder passed as the engine's base folder. The
 * engine also writes Console.txt and greska.txt into that folder. ExecuteScript starts a run, and
 * ContinueScript, GetScriptVar and SetScriptVarValue work on the state that run left. Failures
 * leave null and a message in cErrorMsg, unless RaiseExceptions is set. Imports, references and
 * loaded assemblies added to the engine apply to later runs and to Compile.
 */
using System.Data;
using System.Reflection;
using VFPScriptingLib;

public class EngineTests : IDisposable
{
    private readonly string dir = Directory.CreateTempSubdirectory("engine").FullName;
    private readonly Engine engine;

    public EngineTests() => engine = new Engine(dir);

    public void Dispose() => Directory.Delete(dir, true);

    [Fact]
    public void ExecuteAndContinueKeepVariables()
    {
        // The value of the script's last expression is returned boxed, here int 5.
        Assert.Equal(5, engine.ExecuteScript("var x = 2; x + 3"));
        // ContinueScript runs on the previous state, so x is still defined and can be reassigned.
        Assert.Equal(20, engine.ContinueScript("x = x * 10; x"));
        Assert.Equal(20, engine.GetScriptVarValue("x"));
        // GetScriptVar returns an object whose Name property is read through dynamic.
        Assert.Equal("x", ((dynamic)engine.GetScriptVar("x")).Name);
        engine.SetScriptVarValue("x", 7);
        Assert.Equal(8, engine.ContinueScript("x + 1"));
        // Successful runs leave cErrorMsg empty rather than null.
        Assert.Equal("", engine.cErrorMsg);
    }

    [Fact]
    public void ExecuteScriptFileWithAndWithoutHeader()
    {
        var withHeader = Path.Combine(dir, "s.csx");
        File.WriteAllLines(withHeader, new[]
        {
            "<Query Kind=\"Statements\">",
            "  <Namespace>System.Globalization</Namespace>",
            "  <Reference>System.Data.Common</Reference>",
            "</Query>",
            "",
            "var t = new System.Data.DataTable(\"t\");",
            "CultureInfo.InvariantCulture.Name + t.TableName"
        });
        // The header's Namespace lets CultureInfo be used unqualified, and its Reference makes
        // DataTable available.
        engine.ExecuteScriptFile(withHeader);
        Assert.Equal("", engine.cErrorMsg);
        Assert.Equal("t", ((DataTable)engine.GetScriptVarValue("t")).TableName);

        var plain = Path.Combine(dir, "p.csx");
        File.WriteAllText(plain, "var r = 6 * 7;");
        // A file without a header is run as script in full.
        engine.ExecuteScriptFile(plain);
        Assert.Equal(42, engine.GetScriptVarValue("r"));
    }

    [Fact]
    public void ScriptFileReferencesStillCompile()
    {
        var file = Path.Combine(dir, "json.csx");
        File.WriteAllLines(file, new[] { "<Query Kind=\"Statements\">", "  <Reference>System.Text.Json</Reference>", "</Query>", "", "var j = 1;" });
        engine.ExecuteScriptFile(file);
        // Compiling after a run whose header added a reference must still succeed. cErrorMsg is
        // shown if it does not.
        Assert.True(engine.Compile("public class PoslijeSkripte { }"), engine.cErrorMsg);
    }

    [Fact]
    public void ContinueScriptSeesImportsAddedAfterTheRun()
    {
        engine.ExecuteScript("var a = 1;");
        engine.AddImport("System.Runtime.InteropServices");
        // The import added after the run applies to the next continuation; Marshal.SizeOf of int
        // is 4.
        Assert.Equal(4, engine.ContinueScript("Marshal.SizeOf<int>()"));
    }

    [Fact]
    public void LoadFindsScriptsInEveryBaseFolder()
    {
        var extra = Directory.CreateDirectory(Path.Combine(dir, "extra")).FullName;
        File.WriteAllLines(Path.Combine(extra, "lib.csx"), new[] { "<Query Kind=\"Statements\">", "</Query>", "", "int Dvaput(int x) => 2 * x;" });
        // Base folders are separated by ';', and #load finds lib.csx in the second one.
        var twoFolders = new Engine(dir + ";" + extra);
        Assert.Equal(42, twoFolders.ExecuteScript("#load \"lib.csx\"\nDvaput(21)"));
    }

    [Fact]
    public void ImportsAndReferences()
    {
        // Without the System.Data import, DataTable does not compile: the result is null and
        // cErrorMsg is filled.
        Assert.Null(engine.ExecuteScript("new DataTable(\"a\").TableName"));
        Assert.NotEqual("", engine.cErrorMsg);

        engine.AddImport("System.Data");
        // Empty entries and duplicates in these ';' lists are tolerated.
        engine.AddManyImports("System.Globalization;;System.Data");
        engine.AddReference("System.Data.Common");
        engine.AddManyReferences("System.ComponentModel.TypeConverter;;System.Data.Common");
        Assert.Equal("a", engine.ExecuteScript("new DataTable(\"a\").TableName"));
        // The invariant culture's name is the empty string.
        Assert.Equal("", engine.ExecuteScript("CultureInfo.InvariantCulture.Name"));

        // One assembly is added by file path and the other as an Assembly object. The script then
        // uses a type from each.
        engine.LoadAssembly(typeof(Xunit.Assert).Assembly.Location);
        engine.AddAssemblyReference(typeof(EngineTests).Assembly);
        Assert.Equal("EngineTests", engine.ExecuteScript("typeof(EngineTests).Name + (typeof(Xunit.Assert) == null ? \"\" : \"\")"));
    }

    [Fact]
    public void ConsoleAndDumpGoToConsoleFile()
    {
        var text = RunWithConsole("Console.WriteLine(\"zdravo\"); new[] { \"a\", \"b\" }.Dump(\"lista\");");
        Assert.Contains("zdravo", text);
        Assert.Contains("== lista ==", text);
        Assert.Contains("a" + Environment.NewLine + "b", text);
    }

    private string RunWithConsole(params string[] scripts)
    {
        // The original writer is restored in finally because UseConsole redirects Console output
        // into Console.txt in the base folder.
        var stdout = Console.Out;
        try
        {
            engine.UseConsole = true;
            foreach (var script in scripts) engine.ExecuteScript(script);
        }
        finally { Console.SetOut(stdout); }
        return File.ReadAllText(Path.Combine(dir, "Console.txt"));
    }

    [Fact]
    public void DumpWritesTheItemsOfValueTypeLists()
    {
        // Dumping a list of value types writes each item on its own line.
        Assert.Contains("3" + Environment.NewLine + "4", RunWithConsole("new List<int> { 3, 4 }.Dump();"));
    }

    [Fact]
    public void ARunThatPrintsNothingKeepsTheConsoleFile()
    {
        // The second run prints nothing, yet Console.txt must still hold the first run's text.
        Assert.Contains("prvi", RunWithConsole("Console.Write(\"prvi\");", "var tiho = 1;"));
    }

    [Fact]
    public void ErrorsGoToMessageLogAndExceptions()
    {
        // With UseLog, the runtime exception's message is written to greska.txt.
        engine.UseLog = true;
        engine.ExecuteScript("var ok = 1;");
        Assert.Null(engine.ExecuteScript("int x = \"a\";"));
        // A compile error puts the compiler's diagnostic, including its CS0029 code, in cErrorMsg.
        Assert.Contains("CS0029", engine.cErrorMsg);
        Assert.Null(engine.ExecuteScript("throw new InvalidOperationException(\"puklo\");"));
        // A runtime exception puts exactly the exception's message in cErrorMsg.
        Assert.Equal("puklo", engine.cErrorMsg);
        Assert.Contains("puklo", File.ReadAllText(Path.Combine(dir, "greska.txt")));

        // RaiseExceptions rethrows from both ExecuteScript and ContinueScript, and cErrorMsg is
        // still set.
        engine.RaiseExceptions = true;
        Assert.Throws<InvalidOperationException>(() => engine.ExecuteScript("throw new InvalidOperationException(\"x\");"));
        Assert.Throws<InvalidOperationException>(() => engine.ContinueScript("throw new InvalidOperationException(\"y\");"));
        Assert.Equal("y", engine.cErrorMsg);
    }

    [Fact]
    public void CompileBuildsAndLoadsAnAssembly()
    {
        var file = Path.Combine(dir, "Zbir.dll");
        // The second argument names the assembly and the third is the output path. The built
        // assembly is also loaded and returned by GetCompiledAssembly.
        Assert.True(engine.Compile("public static class Zbir { public static int Saberi(int a, int b) => a + b; }", "Zbir", file));
        Assert.True(File.Exists(file));
        Assembly asm = engine.GetCompiledAssembly();
        Assert.Equal(5, asm.GetType("Zbir").GetMethod("Saberi").Invoke(null, new object[] { 2, 3 }));

        Assert.False(engine.Compile("public class A { int x = \"a\"; void M() { undefined(); } }"));
        // Two compile errors give two non-empty lines in cErrorMsg.
        Assert.Equal(2, engine.cErrorMsg.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void ScriptHelpers()
    {
        engine.AddReference("System.Data.Common");
        // The anonymous type's properties become columns.
        var table = (DataTable)engine.ExecuteScript("new[] { new { Ime = \"Ana\", Godine = 30 } }.ToDataTable()");
        Assert.Equal("Ana", table.Rows[0]["Ime"]);
        var words = (DataTable)engine.ExecuteScript("new[] { \"Ana\" }.ToDataTable()");
        // A string's public properties become columns: Length holds 3, while the Chars indexer
        // yields DBNull.
        Assert.Equal(3, words.Rows[0]["Length"]);
        Assert.Equal(DBNull.Value, words.Rows[0]["Chars"]);
        Assert.Equal("1;2", engine.ExecuteScript("new[] { 1, 2 }.ToCSV(\";\")"));
        // The separator can be passed as a string or a char.
        Assert.Equal("1|2", engine.ExecuteScript("new[] { 1, 2 }.ToCSV('|')"));
        Assert.Contains("<td>Ana</td>", (string)engine.ExecuteScript("new[] { new { Ime = \"Ana\" } }.ToHtmlTable(\"\", \"\", \"\", \"\")"));
        // Each runs the lambda once per element, here summing 1 + 2 + 3 into s.
        Assert.Equal(6, engine.ExecuteScript("int s = 0; new[] { 1, 2, 3 }.Each(v => s += v); s"));
        // Word numbering starts at 0, and the double space does not count as an empty word.
        Assert.Equal("dva", engine.ExecuteScript("\"jedan  dva tri\"._GetWordNum(1)"));
        // FixUpAssembly turns an assembly name into a path ending in that name plus .dll.
        Assert.EndsWith("System.Data.Common.dll", (string)engine.ExecuteScript("\"System.Data.Common\".FixUpAssembly()"));
    }
}
