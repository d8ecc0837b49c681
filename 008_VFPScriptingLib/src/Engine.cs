/*
 * Wraps one VfpScripting instance so a host can run C# script code, continue it and compile code,
 * reporting failures through cErrorMsg unless RaiseExceptions is set. The constructor seeds the
 * environment's reference and import sets, and the Add methods only grow them. ExecuteScript and
 * ContinueScript copy those sets into the script options on every run, so additions take effect on
 * the next run. With UseConsole on, Console output is captured in sb and written to a file after
 * each successful run.
 */
using System.Reflection;
using System.Text;

using Microsoft.CodeAnalysis;

using VFPScripting;
using VFPScripting.Extensions;
using VFPScripting.Helpers;
using VFPScripting.Log;

using VFPScriptingLib.Console;

namespace VFPScriptingLib
{
    public class Engine
    {
        /// <summary>
        /// May hold several directories separated by semicolons; only the first is used for the log
        /// file and the console file.
        /// </summary>
        private readonly string baseDir;
        private readonly VfpScripting script;

        public string Version { get; } = "1.2.250429.6";
        public string Autor { get; } = "Petar Nikolic, petar.nikolic@mail.example";

        public string cErrorMsg { get; set; } = "";

        /// <summary>
        /// Receives captured Console output and Dump text; cleared at the start of every run.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        private EnviromentClass environment = EnviromentClass.GetInstance();

        public bool UseLog { get; set; } = false;
        public bool RaiseExceptions { get; set; } = false;
        public bool UseConsole { get; set; } = false;
        public string ConsoleFileName { get; set; } = "Console.txt";

        public Engine(string baseDir)
        {
            this.baseDir = baseDir;
            // LogToFile.FileName is static, so the last constructed Engine decides where every log
            // entry goes; with baseDir "dirA;dirB" it is greska.txt inside dirA.
            LogToFile.FileName = Path.Combine(baseDir.Split(";").First(), "greska.txt");
            script = new VfpScripting(baseDir);

            Options options = script.GetOptions();
            options.SourceFolder = baseDir;

            // Baseline framework references every script gets, each passed through FixUpAssembly
            // before storing, the same step AddReference and AddManyReferences apply.
            environment._references.Add("System.Linq".FixUpAssembly());
            environment._references.Add("System.Runtime".FixUpAssembly());
            environment._references.Add("System.Diagnostics.Debug".FixUpAssembly());
            environment._references.Add("System.Threading.Tasks".FixUpAssembly());
            environment._references.Add("System.Collections.Immutable".FixUpAssembly());
            environment._references.Add("System.Linq.Expressions".FixUpAssembly());
            environment._references.Add("System.Collections".FixUpAssembly());
            environment._references.Add("System.Xml.ReaderWriter".FixUpAssembly());
            environment._references.Add("System.Xml.XDocument".FixUpAssembly());
            environment._references.Add("System.Runtime.Extensions".FixUpAssembly());
            environment._references.Add("System.IO.FileSystem".FixUpAssembly());
            environment._references.Add("System.Private.CoreLib".FixUpAssembly());
            environment._references.Add(typeof(VfpScripting).Assembly.Location);
            environment._references.Add(typeof(object).Assembly.Location);
            options.AddAssemblyReference(Assembly.GetExecutingAssembly());

            environment._imports.Add("VFPScriptingLib.Extensions");
            environment._imports.Add("VFPScripting.Extensions");
            environment._imports.Add("System.Collections.Generic");

            // Omogućava da me metoda Dump nađe bez ikakvog using-a
            Extensions.LokalneExtenzije.sGlobalBuilder = this.sb;
        }

        public object? ExecuteScript(string code)
        {
            // Reset first so a stale message from an earlier call cannot be mistaken for a failure
            // of this one.
            cErrorMsg = "";

            // Redirection of console output to file
            if (UseConsole)
            {
                // Console.SetOut is process-wide and stays in effect after this method returns, so
                // later Console writes from anywhere, including ContinueScript, also land in sb.
                ListConsoleManager consoleHandler = new ListConsoleManager(sb);
                ScriptConsoleWriter consoleWriter = new ScriptConsoleWriter(consoleHandler);
                System.Console.SetOut(consoleWriter);
            }
            // Cleared after the redirect, so output left from a previous run never reaches this
            // run's file.
            sb.Clear();

            object result = "";

            try
            {
                Options options = script.GetOptions();
                options.AddManyReferences(string.Join(";", environment._references));
                foreach (Assembly a in environment._assemblies)
                {
                    options.AddAssemblyReference(a);
                }
                options.AddManyImports(string.Join(";", environment._imports));

                // Execute script
                result = script.ExecuteScript(code);
                // Runs only on success; if the script throws, its captured output stays in sb and
                // the console file keeps its previous contents.
                WriteToConsole(false);
            }
            catch (Exception ex)
            {
                if (UseLog)
                {
                    LogToFile.Log(ex.Message);
                    LogToFile.Log(ex.StackTrace);
                }
                // Only the message is kept here; the stack trace goes to the log alone, and the
                // bare throw keeps the original trace for callers.
                cErrorMsg = ex.Message;
                if (RaiseExceptions)
                    throw;
                return null;
            }

            return result;
        }

        /// <summary>
        /// Writes the buffered output to ConsoleFileName; both callers pass false, which overwrites
        /// the file, so it holds only the latest run.
        /// </summary>
        private void WriteToConsole(bool lAppend)
        {
            // Ne pišemo Command vrednosti ako je prazan sadržaj
            if (sb.Length == 0)
                return;

            if (UseConsole)
            {
                string fullFileName = ConsoleFileName;
                // A bare name gets the first baseDir entry prepended: "Console.txt" with baseDir
                // "dirA;dirB" becomes Console.txt inside dirA; a name with a directory part is
                // used as given.
                if (string.IsNullOrEmpty(Path.GetDirectoryName(ConsoleFileName)))
                    fullFileName = Path.Combine(baseDir.Split(";").First(), ConsoleFileName);
                using (StreamWriter w = new StreamWriter(fullFileName, lAppend))
                {
                    w.WriteLine(sb.ToString());
                }
            }
        }

        public void SetScriptVarValue(string scVar, dynamic value)
            => script.SetScriptVarValue(scVar, value);

        public object? GetScriptVar(string scVar) => script.GetScriptVar(scVar);

        public object? GetScriptVarValue(string scVar) => script.GetScriptVarValue(scVar);

        /// <summary>
        /// Passes the code to VfpScripting.ContinueScript after refreshing imports and references;
        /// it installs no console writer, so output reaches sb only if an earlier ExecuteScript
        /// with UseConsole redirected Console.
        /// </summary>
        public object? ContinueScript(string code)
        {
            cErrorMsg = "";
            try
            {
                sb.Clear();

                Options options = script.GetOptions();
                options.AddManyImports(string.Join(";", environment._imports));
                // Moram da opet dodam opciju u references za system Assemblies koji
                // sam uključio u ExecuteScript metodi
                options.AddManyReferences(string.Join(";", environment._references));

                // Execute script
                object result = script.ContinueScript(code);
                WriteToConsole(false);
                return result;
            }
            catch (Exception ex)
            {
                if (UseLog)
                {
                    LogToFile.Log(ex.Message);
                    LogToFile.Log(ex.StackTrace);
                }
                cErrorMsg = ex.Message;
                if (RaiseExceptions)
                    throw;
                return null;
            }
        }

        public void AddImport(string import)
        {
            if (string.IsNullOrEmpty(import))
                return;
            environment._imports.Add(import);
        }

        public void AddManyImports(string imports)
        {
            if (string.IsNullOrEmpty(imports))
                return;
            // Splits on semicolons and drops empty entries: "System.Text;;System.IO;System.Text"
            // adds System.Text and System.IO once each, since the set keeps no duplicates.
            string[] impSet = imports.Split(';').Distinct().ToArray();
            impSet = impSet.Where(x => !string.IsNullOrEmpty(x)).ToArray();
            environment._imports.UnionWith(impSet);
        }

        public void AddReference(string reference)
        {
            if (string.IsNullOrEmpty(reference))
                return;
            environment._references.Add(reference.FixUpAssembly());
        }

        public void LoadAssembly(string reference)
        {
            AddReference(reference);
        }

        public void AddAssemblyReference(Assembly reference)
        {
            // Applied by ExecuteScript, which adds each stored assembly to the options;
            // ContinueScript refreshes only imports and references.
            environment._assemblies.Add(reference);
        }

        public void AddManyReferences(string references)
        {
            if (string.IsNullOrEmpty(references))
                return;
            string[] refSet = references.Split(';').Distinct().ToArray();
            // FixUpAssembly runs before the empty-entry filter, so entries are judged by what it
            // returns, not by the raw text.
            refSet = refSet.Select(x => x.FixUpAssembly()).Where(x => !string.IsNullOrEmpty(x)).ToArray();
            environment._references.UnionWith(refSet);
        }

        public void ExecuteScriptFile(string filename)
        {
            cErrorMsg = "";
            // Loading happens outside any try block, so a failure to read the file propagates
            // whatever RaiseExceptions says.
            ScriptFile sf = new ScriptFile(filename);
            sf.LoadScript();
            // The file's namespaces and references are merged into the shared sets, so they stay
            // in place for every later run, not just this one.
            environment._imports.UnionWith(sf.GetNameSpacesSet());
            environment._references.UnionWith(sf.GetReferencesSet().Select(x => x.FixUpAssembly()));
            ExecuteScript(sf.Script);
        }

        public bool Compile(string code, string assemblyName = "", string? filePath = "")
        {
            cErrorMsg = "";
            VFPCompiling compiler = new VFPCompiling();

            try
            {
                // Task.Run plus GetResult blocks until the async compile finishes, making Compile
                // synchronous for callers.
                Task.Run(async () => await compiler.CompileAsync(code, assemblyName, filePath, false)).ConfigureAwait(true).GetAwaiter().GetResult();
                return true;
            }
            catch (RoslynCompilationException rce)
            {
                StringBuilder resultSb = new StringBuilder();
                // Each compiler diagnostic becomes one line of cErrorMsg, so several errors are
                // reported together rather than only the first.
                foreach (Diagnostic d in rce.Result.Diagnostics)
                {
                    if (UseLog)
                    {
                        LogToFile.Log(d.GetMessage());
                    }
                    resultSb.AppendLine(d.GetMessage());
                }
                cErrorMsg = resultSb.ToString();
                if (RaiseExceptions)
                    throw;
                return false;
            }
            catch (Exception ex)
            {
                if (UseLog)
                {
                    LogToFile.Log(ex.Message);
                    LogToFile.Log(ex.StackTrace);
                }
                cErrorMsg = ex.Message;
                if (RaiseExceptions)
                    throw;
                return false;
            }
        }

        public Assembly? GetCompiledAssembly()
        {
            return VFPCompiling.GetCompiledAssembly();
        }
    }
}
