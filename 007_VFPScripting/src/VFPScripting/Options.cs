/*
 * Builds Roslyn ScriptOptions from a semicolon-separated folder list and lets callers extend them
 * with imports and references. The constructor builds the options once, so setting SourceFolder
 * afterward leaves them unchanged. ScriptOptions is immutable, so each Add method replaces the
 * stored instance, and GetOptions returns whatever the latest call produced.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Scripting;

namespace VFPScripting
{
    public class Options
    {
        private string sourceFolder = "";
        public string SourceFolder {
            get { return sourceFolder;} 
            set { sourceFolder=value; } 
        }

        private ScriptOptions _scriptOptions;

        public ScriptOptions GetOptions() => _scriptOptions;

        public Options(string sourceFolder)
        {
            SourceFolder = sourceFolder;
            _scriptOptions = SetScriptOptions();
        }

        private ScriptOptions SetScriptOptions() {
            // For "C:\s;C:\lib", C:\s becomes the base directory for #load resolution and C:\lib
            // its only extra search path, and both folders are searched for #r metadata.
            string[] folders = SourceFolder.Split(";");
            string mainSourceFolder = folders.First();
            string[] additionalPaths = folders.Skip(1).ToArray();

            var source = default(ImmutableArray<string>);

            // An empty folder string splits into a single empty entry, which leaves no extra
            // search paths.
            if (additionalPaths.Count() == 0)
            {
                source = ImmutableArray<string>.Empty;
            }
            else
            {
                source = ImmutableArray.Create<string>(additionalPaths);
            }

            ScriptOptions options = ScriptOptions.Default
              .WithMetadataResolver(ScriptMetadataResolver.Default.WithSearchPaths(folders))
              .WithSourceResolver(new MySourceFileResolver(source, mainSourceFolder))
              .WithEmitDebugInformation(true);

            // Default namespaces that every script sees without writing using directives.
            options = options.AddImports("System");
            options = options.AddImports("System.Collections");
            options = options.AddImports("System.Collections.Generic");
            options = options.AddImports("System.Linq");
            options = options.AddImports("System.Linq.Expressions");
            options = options.AddImports("System.IO");
            options = options.AddImports("System.Reflection");
            options = options.AddImports("System.Text");
            options = options.AddImports("System.Text.RegularExpressions");
            options = options.AddImports("System.Xml");
            options = options.AddImports("System.Xml.Linq");
            options = options.AddImports("System.Xml.XPath");
            options = options.AddImports("VFPScripting.Extensions");
            return options;
        }

        public void AddImport(string import)
        {
            // Null or empty names are ignored rather than passed to Roslyn.
            if (string.IsNullOrEmpty(import)) return;
            _scriptOptions = _scriptOptions.AddImports(import);
        }

        public void AddManyImports(string imports)
        {
            // Empty segments, such as those from "a;;b" or a trailing ';', are dropped, and names
            // already imported are skipped; Except also removes repeats, so "Foo;Foo" adds Foo
            // once.
            string[] list = imports.Split(";");
            list = list.Where(x => !string.IsNullOrEmpty(x)).ToArray();
            var uniqueImports = list.Except(_scriptOptions.Imports);
            if (uniqueImports.ToList().Count== 0) return;

               _scriptOptions = _scriptOptions.AddImports(uniqueImports);
        }

        public void AddReference(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return;
            _scriptOptions = _scriptOptions.AddReferences(reference);
        }

        public void AddAssemblyReference(Assembly reference)
        {
            _scriptOptions = _scriptOptions.AddReferences(new[] { reference });
        }

        public void AddAssemblyList(params Assembly[] references)
        {
            _scriptOptions = _scriptOptions.AddReferences(references);
        }

        public void AddManyReferences(string references)
        {
            string[] list = references.Split(";");
            list = list.Where(x => !string.IsNullOrEmpty(x)).ToArray();
            // Unlike AddManyImports, these entries are not checked against existing references.
            _scriptOptions = _scriptOptions.AddReferences(list);
        }

        protected IEnumerable<string> GetAllReferences()
        {
            // A failed lookup or load is swallowed, so the set holds whatever was gathered before
            // the exception.
            HashSet<string> localRef = new HashSet<string>();

            try
            {
                List<AssemblyName> names = Assembly.GetEntryAssembly().GetReferencedAssemblies().ToList();
                names.ForEach(a => localRef.Add(Assembly.Load(a).Location));

                localRef.Add(Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception)
            {
            }
            return localRef;
        }


        public void LoadTrustedReferences() {
            // The runtime lists its framework assembly paths in this value, separated by the
            // platform path separator, and each path becomes a file-based metadata reference.
            IEnumerable<PortableExecutableReference> references = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")).Split(Path.PathSeparator).Select(path => MetadataReference.CreateFromFile(path));
            _scriptOptions = _scriptOptions.AddReferences(references);
        }
    }
}
