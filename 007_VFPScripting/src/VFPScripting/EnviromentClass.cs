/*
 * Holds process-wide paths and reference sets for script compilation behind one shared instance,
 * which only GetInstance creates. Folder paths are computed from the OS special folders when that
 * instance is built. The .NET shared-framework folder is found on first read and then cached. The
 * hash sets and the static reference list are mutable and are never reset, so whatever callers add
 * stays for the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace VFPScripting
{
    public class EnviromentClass
    {
        public readonly string ProgramFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        /// <summary>
        /// In a 32-bit process ProgramFiles resolves to the x86 folder, so stripping the suffix
        /// turns, for example, C:\Program Files (x86) into C:\Program Files.
        /// </summary>
        public readonly string ProgramFiles64Path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(" (x86)", "").Replace(" (X86)", "");
        public string UserDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ScriptForm");
        public readonly string CommonAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ScriptForm");
        public string LastSelectedDirectory { get; set; } = AppContext.BaseDirectory;
        public readonly HashSet<string> _imports = new HashSet<string>();
        public readonly HashSet<string> _references = new HashSet<string>();
        public readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();

        /// <summary>
        /// Static, so every caller of References sees and edits this same list.
        /// </summary>
        public static List<string> IntReferences = new List<string>();

        List<string> references = new List<string>();
        /// <summary>
        /// Computed on the first DotNetSharedFolder read and cached; if the probe throws,
        /// ProgramFiles\dotnet\shared is used instead.
        /// </summary>
        private readonly Lazy<string> _dotNetSharedFolder = new Lazy<string>(() => {
            try {
                return GetDotNetSharedFolder();
            }
            catch {
                return Path.Combine(_instance.ProgramFilesPath, "dotnet", "shared");
            }
        });

        EnviromentClass() {

        }

        private static EnviromentClass _instance = null;
        public static EnviromentClass GetInstance() {
            if (_instance == null) _instance = new EnviromentClass();
            return _instance;
        }

        public string RuntimeDirectory {
            get {
                Assembly assembly = typeof(object).Assembly;
                string path = assembly.Location;
                if (!Path.IsPathRooted(path)) {   // Workaround for single file deployment
                    path = AppDomain.CurrentDomain.BaseDirectory;
                }

                // Path.GetDirectoryName drops the last segment, so a base directory such as
                // C:\app\ becomes C:\app and gets its separator back here.
                return Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
            }
        }


        public List<string> References { get { return IntReferences; } set => _ = value; }


        public string SamplesFolder => Path.Combine(UserDataFolder, "Samples");

        public string DotNetSharedFolder => _dotNetSharedFolder.Value;

        internal static string GetDotNetSharedFolder() {
            // For a runtime under dotnet\shared\Microsoft.NETCore.App\<version>\, the core
            // library's folder is the version folder, its Parent is Microsoft.NETCore.App, and the
            // grandparent is shared.
            DirectoryInfo frameworkFolder = new FileInfo(typeof(int).Assembly.Location).Directory.Parent;
            if (frameworkFolder?.Parent == null) return null;
            if (!frameworkFolder.Name.Equals("Microsoft.NetCore.App", StringComparison.OrdinalIgnoreCase)) return null;

            string sharedFolder = frameworkFolder.Parent.FullName;
            // The shared folder is returned only when Microsoft.WindowsDesktop.App sits beside the
            // core framework; otherwise the result is null.
            if (!Directory.Exists(Path.Combine(sharedFolder, "Microsoft.WindowsDesktop.App"))) return null;
            return sharedFolder;
        }

    }
}
