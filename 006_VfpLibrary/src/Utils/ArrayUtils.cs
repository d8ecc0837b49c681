/*
 * Lists the files and subdirectories that match a path-with-wildcard skeleton, keeps only those
 * whose attributes include one of the requested letters, and returns them as an array of Adirniz
 * entries. The skeleton is split into a directory and a name pattern, and that directory is
 * enumerated once. Each file is tested against the letters A, H, S and R, and each directory
 * against D. Results gather in a HashSet keyed on full path, so an entry matching several letters
 * appears once, and that entry then receives the letters of all its attributes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VfpLibrary.Utils
{
    public static class ArrayUtils
    {
        /// <summary>
        /// cAttribute is upper-cased before matching, so "ah" and "AH" select alike. A file with
        /// none of the requested attributes is left out entirely, and a null cAttribute throws at
        /// ToUpper.
        /// </summary>
        public static Adirniz[] Adir(string cFileSkeleton, string cAttribute)
        {
            // For a bare pattern such as "*.txt" the directory part is empty, so the skeleton is
            // resolved against the current directory instead. The current directory is also the
            // last resort when no directory can be derived.
            string cPath = Path.GetDirectoryName(cFileSkeleton);
            if (string.IsNullOrEmpty(cPath))
            {
                cPath = Path.GetDirectoryName(Path.GetFullPath(cFileSkeleton));
                if (string.IsNullOrEmpty(cPath))
                {
                    cPath = Directory.GetCurrentDirectory();
                }
            }

            // The name part becomes the search pattern. A skeleton ending in a separator, like
            // "C:\data\", has none, so every entry is matched with "*.*".
            string pattern = Path.GetFileName(cFileSkeleton);
            if (string.IsNullOrEmpty(pattern))
            {
                pattern = "*.*";
            }

            var dir = new DirectoryInfo(cPath);
            // A set rather than a list: Adirniz equality is by FullName, so a second Add for the
            // same entry returns false and the first instance is kept.
            var adirArray = new HashSet<Adirniz>();
            cAttribute = cAttribute.ToUpper();

            // Not recursive; only files and directories of this one level are returned.
            var items = dir.GetFileSystemInfos(pattern);
            foreach (var fileSystemInfo in items)
            {
                string fl = "";
                // Records whether this entry was added in this pass, so attribute letters are
                // assigned only to entries that made it into the result.
                bool jelDodao = false;
                FileInfo? fileInfo = fileSystemInfo as FileInfo;
                if (fileInfo != null)
                {
                    // Each requested letter is tested on its own. For cAttribute "AH" and a file
                    // that is both archive and hidden, the hidden branch's Add is a no-op because
                    // the archive branch already added the same path.
                    if (cAttribute.Contains("A") && fileInfo.Attributes.HasFlag(System.IO.FileAttributes.Archive))
                    {
                        adirArray.Add(new Adirniz
                        {
                            FileName = fileInfo.Name,
                            FullName = fileInfo.FullName,
                            FileSize = fileInfo.Length,
                            LastAccessDate = DateOnly.FromDateTime(fileInfo.LastWriteTime),
                            LastAccessTime = TimeOnly.FromDateTime(fileInfo.LastWriteTime)
                        });
                        jelDodao = true;
                    }
                    if (cAttribute.Contains("H") && fileInfo.Attributes.HasFlag(System.IO.FileAttributes.Hidden))
                    {
                        adirArray.Add(new Adirniz
                        {
                            FileName = fileInfo.Name,
                            FullName = fileInfo.FullName,
                            FileSize = fileInfo.Length,
                            LastAccessDate = DateOnly.FromDateTime(fileInfo.LastWriteTime),
                            LastAccessTime = TimeOnly.FromDateTime(fileInfo.LastWriteTime)
                        });
                        jelDodao = true;
                    }
                    if (cAttribute.Contains("S") && fileInfo.Attributes.HasFlag(System.IO.FileAttributes.System))
                    {
                        adirArray.Add(new Adirniz
                        {
                            FileName = fileInfo.Name,
                            FullName = fileInfo.FullName,
                            FileSize = fileInfo.Length,
                            LastAccessDate = DateOnly.FromDateTime(fileInfo.LastWriteTime),
                            LastAccessTime = TimeOnly.FromDateTime(fileInfo.LastWriteTime)
                        });
                        jelDodao = true;
                    }
                    if (cAttribute.Contains("R") && fileInfo.Attributes.HasFlag(System.IO.FileAttributes.ReadOnly))
                    {
                        adirArray.Add(new Adirniz
                        {
                            FileName = fileInfo.Name,
                            FullName = fileInfo.FullName,
                            FileSize = fileInfo.Length,
                            LastAccessDate = DateOnly.FromDateTime(fileInfo.LastWriteTime),
                            LastAccessTime = TimeOnly.FromDateTime(fileInfo.LastWriteTime)
                        });
                        jelDodao = true;
                    }


                    // The letters describe every attribute the file has, not just the requested
                    // ones; a read-only archive file selected by "R" gets "AR".
                    if (fileInfo.Attributes.HasFlag(System.IO.FileAttributes.Archive))
                        fl += "A";
                    if (fileInfo.Attributes.HasFlag(System.IO.FileAttributes.Hidden))
                        fl += "H";
                    if (fileInfo.Attributes.HasFlag(System.IO.FileAttributes.System))
                        fl += "S";
                    if (fileInfo.Attributes.HasFlag(System.IO.FileAttributes.ReadOnly))
                        fl += "R";
                    if (fileInfo.Attributes.HasFlag(System.IO.FileAttributes.Directory))
                        fl += "D";

                }
                else
                {
                    DirectoryInfo? directoryInfo = fileSystemInfo as DirectoryInfo;
                    if (directoryInfo != null)
                    {
                        // Directories are added only when D was requested. They are built without
                        // a size, so FileSize stays 0.
                        if (directoryInfo.Attributes.HasFlag(System.IO.FileAttributes.Directory) && cAttribute.Contains("D"))
                        {
                            adirArray.Add(new Adirniz
                            {
                                FileName = directoryInfo.Name,
                                FullName = directoryInfo.FullName,
                                LastAccessDate = DateOnly.FromDateTime(directoryInfo.LastWriteTime),
                                LastAccessTime = TimeOnly.FromDateTime(directoryInfo.LastWriteTime)
                            });
                            jelDodao = true;
                            fl += "D";
                        }

                    }
                }

                // When the entry was selected, the collected letters replace the default "A" on
                // the element that Last() returns from the set.
                if (!string.IsNullOrEmpty(fl) & jelDodao)
                {
                    adirArray.Last().FileAttribute = fl;
                }
            }

            return adirArray.ToArray();
        }
    }


}
