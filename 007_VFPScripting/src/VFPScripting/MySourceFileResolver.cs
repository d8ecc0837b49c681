/*
 * Customizes Roslyn's source-file resolution: path lookup is inherited unchanged, but each
 * resolved file's text is taken from ScriptFile rather than read straight from disk.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Text;
using Microsoft.CodeAnalysis;
using VFPScripting.Helpers;

namespace VFPScripting
{
    public class MySourceFileResolver : SourceFileResolver
    {
        public MySourceFileResolver(IEnumerable<string> searchPaths, string baseDirectory) : base(searchPaths, baseDirectory)
        {
        }

        public MySourceFileResolver(ImmutableArray<string> searchPaths, string baseDirectory) : base(searchPaths, baseDirectory)
        {
        }

        public MySourceFileResolver(ImmutableArray<string> searchPaths, string baseDirectory,
            ImmutableArray<KeyValuePair<string, string>> pathMap) : base(searchPaths, baseDirectory, pathMap)
        {
        }

        /// <summary>
        /// Overriden method for opening source file located in given resolved directory.
        /// </summary>
        /// <param name="resolvedPath"></param>
        /// <returns></returns>
        public override Stream OpenRead(string resolvedPath)
        {
            // The text that ScriptFile exposes after LoadScript is re-encoded as UTF-8 into a
            // fresh stream, which Roslyn reads as the file's contents.
            ScriptFile vfpFile = new ScriptFile(resolvedPath);
            vfpFile.LoadScript();
            return new MemoryStream(Encoding.UTF8.GetBytes(vfpFile.Script));
        }
    }
}
