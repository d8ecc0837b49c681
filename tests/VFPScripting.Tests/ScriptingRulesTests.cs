/*
 * Tests for VFPScripting's script-file header parsing, import deduplication and trusted
 * references.
 */
using System.Xml;
using VFPScripting;
using VFPScripting.Helpers;

public class ScriptingRulesTests
{
    [Fact]
    public void ScriptFileSplitsHeaderFromScript()
    {
        var sf = new ScriptFile("x.csx");
        // The Query element up to its closing tag gives Kind, Namespace and Reference. The lines
        // after the blank line become Script, joined with Environment.NewLine.
        sf.LoadScript(new[]
        {
            "<Query Kind=\"Program\">",
            "  <Namespace>System.Data</Namespace>",
            "  <Namespace>System.Globalization</Namespace>",
            "  <Reference>System.Data.Common</Reference>",
            "</Query>",
            "",
            "var a = 1;",
            "",
            "a"
        });
        Assert.Equal("Program", sf.QueryKind);
        Assert.Equal(new[] { "System.Data", "System.Globalization" }, sf.GetNameSpacesSet());
        Assert.Equal(new[] { "System.Data.Common" }, sf.GetReferencesSet());
        Assert.Equal(string.Join(Environment.NewLine, "var a = 1;", "", "a"), sf.Script);

        // Input without a header is taken whole as the script and replaces the earlier Script on
        // the same instance.
        sf.LoadScript(new[] { "var b = 2;", "", "b" });
        Assert.Equal(string.Join(Environment.NewLine, "var b = 2;", "", "b"), sf.Script);

        // A header with no closing Query tag makes the XML parse fail with XmlException.
        Assert.Throws<XmlException>(() => new ScriptFile("y.csx").LoadScript(new[] { "<Query Kind=\"X\">", "", "1" }));
    }

    [Fact]
    public void OptionsSkipKnownAndRepeatedImports()
    {
        var options = new Options(Path.GetTempPath());
        int before = options.GetOptions().Imports.Length;
        // Of the four entries, only System.Data is new: System is already a default, and the empty
        // and repeated entries are skipped.
        options.AddManyImports("System;System.Data;;System.Data");
        Assert.Equal(before + 1, options.GetOptions().Imports.Length);
        Assert.Contains("System.Data", options.GetOptions().Imports);
    }

    [Fact]
    public void TrustedReferencesReachTheScripts()
    {
        var scripting = new VfpScripting(Path.GetTempPath());
        // After LoadTrustedReferences, System.Data types compile in a script without adding a
        // reference.
        scripting.GetOptions().LoadTrustedReferences();
        Assert.Equal("a", scripting.ExecuteScript("new System.Data.DataTable(\"a\").TableName"));
    }
}
