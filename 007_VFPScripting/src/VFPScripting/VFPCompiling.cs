/*
 * Compiles C# source text into a debug DLL with Roslyn and keeps the bytes in a static field,
 * which GetCompiledAssembly loads. CompileAsync clears those bytes, derives the source folder and
 * assembly name, and builds compiler options and references. CompileToAssembly then emits to
 * memory and either stores the image, also writing it to filePath when one is given, or throws
 * RoslynCompilationException. References live in the shared EnviromentClass set, so they
 * accumulate across instances and calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;

namespace VFPScripting
{

    public class VFPCompiling
    {
        /// <summary>
        /// Shared by all instances: the latest successful compile wins, and a failed one leaves
        /// this null.
        /// </summary>
        private static byte[] asmArray = null;
        CSharpCompilationOptions _options;
        public bool UseReferencedAssemblies { get; set; } = false;
        public string SourceFolder { get; set; } = "";

        EnviromentClass environment = EnviromentClass.GetInstance();

        public VFPCompiling()
        {
            // Core library paths; the HashSet drops repeats, so creating many compilers adds each
            // path only once.
            environment._references.Add(typeof(object).Assembly.Location);
            environment._references.Add(typeof(Hashtable).Assembly.Location);
            environment._references.Add(typeof(Enumerable).Assembly.Location);
            environment._references.Add(typeof(RoslynCompilationException).Assembly.Location);
            environment._references.Add(typeof(DynamicObject).Assembly.Location);

        }  // ctor

        public static Assembly GetCompiledAssembly()
        {
            try
            {
                // Assembly.Load throws ArgumentNullException while no compile has succeeded.
                return Assembly.Load(asmArray);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public Assembly GetAssemblyFromFile(string cFile)
        {
            return Assembly.LoadFrom(cFile);
        }

        protected IEnumerable<MetadataReference> GetAllReferences()
        {
            if (UseReferencedAssemblies)
            {
                List<AssemblyName> names = Assembly.GetEntryAssembly().GetReferencedAssemblies().ToList();
                // Optionally adds every assembly the entry assembly references, loading each one
                // to learn its path.
                names.ForEach(a => environment._references.Add(Assembly.Load(a).Location));
            }

            environment._references.Add(Assembly.GetExecutingAssembly().Location);

            // Empty locations, which assemblies loaded from bytes report, are filtered out before
            // each path becomes a reference.
            return environment._references.Where(x => !string.IsNullOrEmpty(x)).Select(p => MetadataReference.CreateFromFile(p)).ToList();
        }

        public async Task<Assembly> CompileAsync(string code, string assemblyName = "", string filePath = "", bool force = false)
        {
            // Cleared first, so a failed compile cannot leave the previous assembly loadable.
            asmArray = null;

            // This must run before GetDefaultCompilerOptions, which reads SourceFolder. An empty
            // filePath gives null, so no source resolver is set.
            this.SourceFolder = Path.GetDirectoryName(filePath);
            ChkAssemblyName(ref assemblyName);
            _options = GetDefaultCompilerOptions(); 
            IEnumerable<MetadataReference> allReferences = GetAllReferences();

            CSharpCompilation compilation;
            try
            {
                compilation = CSharpCompilation.Create(
                   assemblyName, new[] { CSharpSyntaxTree.ParseText(code) },
                   allReferences,
                   _options);
            }
            catch (Exception)
            {
                throw;
            }


            Assembly result = null;
            try
            {
                CompileToAssembly(assemblyName, filePath, compilation);
            }
            catch (Exception)
            {

                throw;
            }

            return result;
        }


        private void CompileToAssembly(string assemblyName, string filePath, Compilation compilation)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Emit writes the PE image into the memory stream and reports compile errors as
                // diagnostics instead of throwing.
                EmitResult compileResult = compilation.Emit(ms);

                if (compileResult.Success)
                {
                    // CopyStreamToFile reads from the current position, which Emit left at the end
                    // of the stream.
                    ms.Seek(0, SeekOrigin.Begin);

                    if (!string.IsNullOrEmpty(filePath)) IoScript.CopyStreamToFile(ms, filePath);

                    // ToArray still works after CopyStreamToFile has closed the stream.
                    asmArray = ms.ToArray();
                }
                else
                {
                    throw new RoslynCompilationException("Sklop nije moguce kreirati.", compileResult);
                }
            }
        }

        private void ChkAssemblyName(ref string assemblyName)
        {
            // When no name is given, a unique one is made: an underscore followed by a hyphenated
            // GUID, such as _0f8fad5b-d9cb-469f-a165-70867728950e.
            if (string.IsNullOrEmpty(assemblyName)) { assemblyName = "_" + Guid.NewGuid().ToString("D"); }
        }

        private CSharpCompilationOptions GetDefaultCompilerOptions()
        {
            Microsoft.CodeAnalysis.SourceFileResolver sourceFileResolver = null;
            if (!string.IsNullOrEmpty(SourceFolder))
            {
                sourceFileResolver = new Microsoft.CodeAnalysis.SourceFileResolver(System.Collections.Immutable.ImmutableArray<string>.Empty, SourceFolder);
            }
                
            // The positional arguments set a DLL with suppressed diagnostics reported and debug
            // optimization, with no overflow checks and no unsafe code. They target AnyCpu and
            // report warnings as errors at level 4, so any warning makes the emit fail. The build
            // is concurrent and non-deterministic, and the source resolver built above is used
            // when there is one.
            return
               new CSharpCompilationOptions(
                   OutputKind.DynamicallyLinkedLibrary, true, null, null, null, null, Microsoft.CodeAnalysis.OptimizationLevel.Debug, false, false,null, null, default(System.Collections.Immutable.ImmutableArray<byte>), null, Microsoft.CodeAnalysis.Platform.AnyCpu, Microsoft.CodeAnalysis.ReportDiagnostic.Error, 4, null, true, false, null, sourceFileResolver,null);
        }
    }
}
