using System.Xml;
using System.Xml.Linq;

namespace VFPScripting.Helpers;

/// <summary>
/// Class to access c# script (.csx) file data.
/// </summary>
public class ScriptFile
{
    /// <summary>
    /// Set only by LoadScript; the helper methods below assume it is already filled.
    /// </summary>
    private string[]? _lines;

    /// <summary>
    /// Gets type of the Script given after processing is completed.
    /// </summary>
    public string QueryKind { get; set; } = "";

    /// <summary>
    /// Gets file path of the .csx file.
    /// </summary>
    public string FilePath { get; } = "";

    /// <summary>
    /// Gets folder where .csx files are located.
    /// </summary>
    public string SourceFolder => Path.GetDirectoryName(FilePath);

    /// <summary>
    /// Gets or sets edited script code.
    /// </summary>
    public string Script { get; set; } = "";

    private readonly HashSet<string> _nameSpacesSet = new ();
    private readonly HashSet<string> _referencesSet = new ();
    private readonly HashSet<string> _descriptSet = new ();
    private readonly HashSet<string> _scriptSet = new ();
    private string _xmlParameters = "";

    /// <summary>
    /// Default constructor.
    /// </summary>
    private ScriptFile()
    {
    }

    /// <summary>
    /// Constructor getting path to file as parameter.
    /// </summary>
    /// <param name="filePath">path to file.</param>
    public ScriptFile(string filePath)
    {
        FilePath = filePath;
    }

    /// <summary>
    /// Method gets a set of xml defined namespaces.
    /// </summary>
    /// <returns>Xml defined namespaces.</returns>
    public IEnumerable<string> GetNameSpacesSet() => _nameSpacesSet;

    /// <summary>
    /// Method gets a set of xml defined references.
    /// </summary>
    /// <returns>Xml defined references.</returns>
    public IEnumerable<string> GetReferencesSet() => _referencesSet;

    /// <summary>
    /// Method loads script from .csx script file.
    /// </summary>
    public void LoadScript()
    {
        _lines = File.ReadAllLines(FilePath);
        // Must run before GetXmlFromLines, which removes the script lines collected here to leave
        // the header.
        Script = GetScriptCode();
        _xmlParameters = GetXmlFromLines();
        GetXmlElements(_xmlParameters);
    }

    /// <summary>
    /// Method loads script from .csx script file.
    /// </summary>
    /// <param name="code">code as string array.</param>
    public void LoadScript(string[] code)
    {
        _lines = code;
        Script = GetScriptCode();
        _xmlParameters = GetXmlFromLines();
        GetXmlElements(_xmlParameters);
    }

    /// <summary>
    /// Method fetches script part from .csx script file.
    /// </summary>
    private string GetScriptCode()
    {
        _scriptSet.Clear();

        // With a "<Query" header, the script starts after the first empty line; without one, every
        // line counts as script.
        IEnumerable<string> sl = _lines.Count(p => p.StartsWith("<Query")) > 0 ? _lines.SkipWhile(s => !string.IsNullOrEmpty(s)).Skip(1) : _lines;

        IEnumerable<string> scripts = sl.ToList();
        _scriptSet.UnionWith(scripts);

        return string.Join(Environment.NewLine, scripts);
    }

    /// <summary>
    /// Method fetches parameters part from .csx script file.
    /// </summary>
    private void GetXmlElements(string xmlParameters)
    {
        if (!string.IsNullOrEmpty(xmlParameters))
        {
            var doc = new XmlDocument();
            // Loading into XmlDocument first makes malformed header XML throw XmlException before
            // any field changes.
            doc.LoadXml(xmlParameters);
            var root = XElement.Parse(xmlParameters);

            if (root.HasAttributes)
            {
                // Throws if the root has attributes but none named Kind.
                QueryKind = root.Attributes("Kind").Last().Value;
            }

            if (root.HasElements)
            {
                IEnumerable<string>? nameSpacesSet = GetXmlSet(root.Elements(), "Namespace");
                _nameSpacesSet.Clear();

                if (nameSpacesSet != null)
                    _nameSpacesSet.UnionWith(nameSpacesSet.ToList());

                IEnumerable<string>? referencesSet = GetXmlSet(root.Elements(), "Reference");
                _referencesSet.Clear();

                if (referencesSet != null)
                    _referencesSet.UnionWith(referencesSet.ToList());

                IEnumerable<string>? descriptSet = GetXmlSet(root.Elements(), "Descript");
                _descriptSet.Clear();

                if (descriptSet != null)
                    _descriptSet.UnionWith(descriptSet.ToList());
            }
        }
    }

    /// <summary>
    /// Method gets Xml data defined by id.
    /// </summary>
    /// <param name="elements">elements from xml.</param>
    /// <param name="setName">defined setName.</param>
    /// <param name="trimLines">flag to trim lines.</param>
    /// <returns>defined data.</returns>
    private IEnumerable<string> GetXmlSet(IEnumerable<XElement> elements, string setName, bool trimLines = false)
    {
        // Deferred query; callers materialize it with ToList before the sets are filled.
        return from t in elements
               where t.Name == setName
               select t.Value;
    }

    /// <summary>
    /// Method fetches parameters part from xml parameters part.
    /// </summary>
    private string GetXmlFromLines()
    {
        // Except yields distinct values, so a header line that also appears in the script, such as
        // a lone brace, is dropped from the XML. With no header the join of one null yields "",
        // which GetXmlElements skips.
        IEnumerable<string?> lines = _lines.Count(p => p.StartsWith("<Query")) > 0 ? _lines.Except(_scriptSet) : new string?[] { null };
        return string.Join(Environment.NewLine, lines);
    }
}
