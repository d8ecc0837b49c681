/*
 * Wraps System.IO file and directory operations behind VFP-named static methods such as JustPath,
 * ForceExt and FileSize. Most methods take an isUtf8 flag that re-decodes each string argument
 * before the call: the text is encoded with Encoding.Default and the resulting bytes are decoded
 * as UTF-8. Some helpers treat only the backslash as a path separator, while others rely on Path
 * and FileInfo parsing, so results can differ for forward-slash paths. Relative paths resolve
 * against the process current directory, which SetDefault changes for all later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using VfpLibrary.Extensions.Strings;


namespace VfpLibrary.Utils
{
    public static class FileUtils
    {

        public static string SanitizeFilename(string filename)
        {
            // The greedy .* runs to the last / or \, so "a/b\c.txt" gives "c.txt"; input without a
            // separator is returned unchanged.
            var match = Regex.Match(filename, ".*[/\\\\](.*)$");
            return match.Success ? match.Groups[1].Value : filename;
        }
        /// <summary>
        /// StrToFile and FileToStr only forward their arguments to StringUtil; FileToStr can also
        /// be called as an extension on the file name string.
        /// </summary>
        public static void StrToFile(string cText, string cFileName, bool append = false) => StringUtil.StrToFile
            (cText, cFileName, append);

        public static string FileToStr(this string cFileName, string encoding) => 
            StringUtil.FileToStr(cFileName, encoding);
        //=============================================================================================
        public static string AddBS(string cPath)
        {
            return cPath.AddBS();
        }
        //=============================================================================================
        public static string CurDir() => System.IO.Directory.GetCurrentDirectory();
        //=============================================================================================
        public static bool Directory(string cPath) => System.IO.Directory.Exists(cPath);
        //=============================================================================================
        public static void SetDefault(string cPath, bool isUtf8 = false)
        {
            // Every isUtf8 branch in this class uses this same re-decode. It changes the string
            // only where its default-encoding bytes decode differently as UTF-8.
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
            }
            // Changes the process-wide current directory on all threads, which affects CurDir,
            // FullPath and every relative path used afterwards.
            System.IO.Directory.SetCurrentDirectory(cPath);
        }
        //=============================================================================================
        public static bool File(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
              
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            return System.IO.File.Exists(cFileName);
        }
        //=============================================================================================
        public static String ForceExt(string cFileName, string cExtension)
        {
            // Only '\' counts as a separator: a dot after the last backslash marks an extension to
            // replace, while an earlier dot belongs to a folder. "report.old" with "txt" gives
            // "report.txt", and "C:\a.b\file" gives "C:\a.b\file.txt". The extension is appended
            // after a dot exactly as given, so ".txt" yields two dots. With two arguments C# picks
            // this overload over the isUtf8 one, because it prefers the candidate that needs no
            // default argument.
            int nameStart, lastDot;

            cFileName = cFileName.Trim();

            // lastDot holds the dot's index plus one, so 0 means there is no dot and lastDot - 1
            // is the dot's index.
            lastDot = cFileName.LastIndexOf('.') + 1;
            if (lastDot < 1) return cFileName + "." + cExtension;

            nameStart = cFileName.LastIndexOf('\\') + 1;
            if (lastDot > nameStart)
            {
                return (cFileName.Substring(0, (lastDot - 1)) + "." + cExtension);
            }
            else
            {
                return (cFileName + "." + cExtension);
            }


        }
        //=============================================================================================
        public static string FullPath(string cFileName, bool isUtf8 = false)
        {
            // Relative names are joined to the current directory, then GetFullPath collapses "."
            // and ".." segments; "..\x.txt" from C:\work\app gives C:\work\x.txt.
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            if (!System.IO.Path.IsPathRooted(cFileName))
            {
                cFileName = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), cFileName);
            }

            return System.IO.Path.GetFullPath(cFileName);
        }
        //=============================================================================================
        public static string JustDrive(string cPath, bool isUtf8 = false)
        {
            // Blank input returns "" without touching the file system. GetDirectoryRoot yields the
            // root, such as "C:\" for "C:\data\x", and StrTran is then called with a backslash and
            // an empty string.
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
            }
            if (cPath.Trim().Length == 0) return cPath.Trim();

            string vols = System.IO.Directory.GetDirectoryRoot(cPath);
            vols = vols.StrTran("\\", "");
            return vols;
        }
        //=============================================================================================
        public static string JustExt(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            // Extension includes the leading dot, as in ".txt", and is empty when the name has
            // none; the file need not exist.
            FileInfo fileInfo = new FileInfo(cFileName);
            return fileInfo.Extension;
            
        }
        //=============================================================================================
        public static string JustFName(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            // Name is the text after the last directory separator.
            FileInfo fileInfo = new FileInfo(cFileName);
            return fileInfo.Name;
           
        }
        //=============================================================================================
        public static string JustPath(string cPath, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
            }
            string cDir = cPath.Trim();

            // Only backslashes count: "C:\a\b.txt" gives "C:\a", "C:\b.txt" gives "C:", and a name
            // with no backslash gives "".
            if (cDir.IndexOf('\\') == -1) return "";

            return cDir.Substring(0, cDir.LastIndexOf('\\'));
        }
        //=============================================================================================
        public static string JustStem(string cPath, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
            }
            // The conversion has already been applied, so passing false stops JustFName from
            // converting again. Only the last dot is cut, so "archive.tar.gz" gives "archive.tar".
            string cDir = JustFName(cPath.Trim(),false);

            if (cDir.IndexOf(".") == -1) return cDir;

            return cDir.Substring(0, cDir.LastIndexOf('.'));
        }
        //=============================================================================================
        public static void CopyFile(string cSource, string cDestination, bool lOverwrite = false, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cSource = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cSource));
                cDestination = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cDestination));
            }
            // Copy receives the already converted names with its isUtf8 left false, so the
            // conversion is not repeated.
            Copy(cSource, cDestination, lOverwrite);
        }
        //=============================================================================================
        public static void Copy(string cSource, string cDestination,bool overwrite = false, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cSource = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cSource));
                cDestination = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cDestination));
            }
            // Throws when the destination exists and overwrite is false.
            System.IO.File.Copy(cSource, cDestination, overwrite);
        }
        //=============================================================================================
        public static void RenameFile(string cOldName, string cNewName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cOldName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cOldName));
                cNewName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cNewName));
            }
            // File.Move without an overwrite argument throws if cNewName already exists; it can
            // also move the file into another directory.
            System.IO.File.Move(cOldName, cNewName);
        }
        //=============================================================================================
        public static void DeleteFile(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            System.IO.File.Delete(cFileName);
        }
        //=============================================================================================
        public static long FileSize(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            var info = new System.IO.FileInfo(cFileName);
            // Length throws FileNotFoundException when the file does not exist.
            return info.Length;
        }

        //=============================================================================================
        public static DateTime LastAccessDate(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            var info = new System.IO.FileInfo(cFileName);
            // The date part is not separated here, so the result equals that of LastAccessTime.
            return info.LastAccessTime;
        }

        
        //=============================================================================================
        public static DateTime LastAccessTime(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            var info = new FileInfo(cFileName);
            return info.LastAccessTime;
        }
        //=============================================================================================
        public static string FileAttribute(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            var attr = new FileInfo(cFileName);
            // Flags enum ToString lists every set attribute by name in ascending value order, e.g.
            // "ReadOnly, Archive".
            return attr.Attributes.ToString();
        }
        //=============================================================================================
        public static List<string> GetFiles(string cPath, string cPattern = "*.*", bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
                cPattern = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPattern));
            }
            List<string> lstFiles = new List<string>();
            // Returns full paths built from cPath and searches only the top directory, not
            // subfolders.
            lstFiles.AddRange(System.IO.Directory.GetFiles(cPath, cPattern));
            return lstFiles;
        }
        //=============================================================================================
        public static List<string> GetDirectories(string cPath, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cPath));
            }
            List<string> lstFolders = new List<string>();
            // Only immediate subdirectories are returned, as paths built from cPath.
            lstFolders.AddRange(System.IO.Directory.GetDirectories(cPath));
            return lstFolders;
        }
        //=============================================================================================
        public static void MoveFile(string cSource, string cDestination, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cSource = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cSource));
                cDestination = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cDestination));
            }
            System.IO.File.Move(cSource, cDestination);
        }
        //=============================================================================================
        public static void AppendAllText(string cFileName, string content, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
                // The content is re-decoded as well as the file name.
                content = Encoding.UTF8.GetString(Encoding.Default.GetBytes(content));
            }
            System.IO.File.AppendAllText(cFileName, content);
        }
        //=============================================================================================
        public static void WriteAllLines(string cFileName, string[] lines, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
                // Replaces the strings inside the caller's array, so the caller sees the converted
                // lines after the call.
                for(var i = 0; i < lines.Length; i++)
                {
                    lines[i] = Encoding.UTF8.GetString(Encoding.Default.GetBytes(lines[i]));
                }
                
            }
            System.IO.File.WriteAllLines(cFileName, lines);
        }
        //=============================================================================================
        public static void WriteAllText(string cFileName, string content, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
                content = Encoding.UTF8.GetString(Encoding.Default.GetBytes(content));
            }
            System.IO.File.WriteAllText(cFileName, content);
        }
        //=============================================================================================
        public static string[] ReadAllLines(string cFileName, bool isUtf8 = false)
        {
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
            }
            return System.IO.File.ReadAllLines(cFileName);
        }
        //=============================================================================================
        public static string ReadAllText(string cFileName)
        {
            // Takes no isUtf8 option, unlike ReadAllLines.
            return System.IO.File.ReadAllText(cFileName);
        }
        //=============================================================================================
        public static DateTime GetCreationTime(string cFileName)
        {
            // For a missing file System.IO.File.GetCreationTime returns a fixed early placeholder
            // time instead of throwing.
            return System.IO.File.GetCreationTime(cFileName);
        }
        //=============================================================================================
        public static void SetAttributes(string cFileName, string attributes)
        {
            // Builds a fresh attribute set from the letters A, S, H and R (case-sensitive) and
            // applies it in place of the current one, so "RH" leaves a file read-only and hidden
            // with Archive cleared.
            System.IO.FileAttributes attr = 0;
            if (attributes.Contains("A")) attr |= System.IO.FileAttributes.Archive;
            if (attributes.Contains("S")) attr |= System.IO.FileAttributes.System;
            if (attributes.Contains("H")) attr |= System.IO.FileAttributes.Hidden;
            if (attributes.Contains("R")) attr |= System.IO.FileAttributes.ReadOnly;

            System.IO.File.SetAttributes(cFileName, attr);

        }
        //=============================================================================================
        public static FileStream OpenWrite(string cFileName)
        {
            // The caller owns the returned stream and must dispose it. OpenWrite does not
            // truncate, so writing shorter content leaves the old tail in place.
            return System.IO.File.OpenWrite(cFileName);
        }
        //=============================================================================================
        public static FileStream OpenRead(string cFileName)
        {
            // The caller owns and disposes the returned read-only stream.
            return System.IO.File.OpenRead(cFileName);
        }
        //=============================================================================================
        public static void CreatePath(string cPath, bool isUtf8 = false)
        {
            // Unlike the other methods, this one encodes and decodes with UTF-8 on both sides.
            if(isUtf8)
            {
                cPath = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(cPath));
            }   
             // Directory here is this class's Exists wrapper, which shadows System.IO.Directory,
             // hence the fully qualified calls elsewhere. CreateDirectory also builds any missing
             // parent folders.
             if (!Directory(cPath))
            {
                System.IO.Directory.CreateDirectory(cPath);
            }
            
        }
        //=============================================================================================
        public static String ForceExt(string cFileName, string newExtension, bool isUtf8 = false)
        {
            // Reached only when isUtf8 is passed explicitly. A leading dot on newExtension is
            // dropped, so ".log" and "log" act alike.
            if (isUtf8)
            {
                cFileName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(cFileName));
                newExtension = Encoding.UTF8.GetString(Encoding.Default.GetBytes(newExtension));
            }

            if (newExtension.StartsWith("."))
            {
                newExtension = newExtension.Substring(1);
            }
            // Provjeri da li su oba parametra prazna
            if (string.IsNullOrEmpty(Path.GetExtension(cFileName)) && string.IsNullOrEmpty(newExtension))
            {
                return cFileName;
            }

            string newFileName;

            // Ako je nova ekstenzija prazna, ukloni trenutnu ekstenziju
            if (string.IsNullOrEmpty(newExtension))
            {
                // GetDirectoryName gives "" for a bare name, so "file.txt" becomes "file", while
                // "a\b.txt" becomes "a\b".
                newFileName = Path.Combine(Path.GetDirectoryName(cFileName)!, Path.GetFileNameWithoutExtension(cFileName));
            }
            else
            {
                // Promijeni ekstenziju
                newFileName = Path.ChangeExtension(cFileName, newExtension);
            }

            // ChangeExtension replaces the text after the last dot of the name, or appends one, so
            // "a\b.txt" with "log" gives "a\b.log".
            return newFileName;
        }
    }
}
