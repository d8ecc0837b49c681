/*
 * Describes one entry of a directory listing: name, full path, size, last write date and time
 * split into DateOnly and TimeOnly, and attribute letters. Equality and the hash code use only
 * FullName, so a HashSet keeps one entry per path.
 */
using System;

namespace VfpLibrary.Utils
{
    public class Adirniz: IEquatable<Adirniz>
    {
        /// <summary>
        /// Starts as "A" and keeps that value unless a caller assigns the letters.
        /// </summary>
        private string fileAttribute = "A";
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public DateOnly LastAccessDate { get; set; }
        public TimeOnly LastAccessTime { get; set; }
        public string FileAttribute { get => fileAttribute; set => fileAttribute = value; }
        public string FullName { get; set; } = "";

        public bool Equals(Adirniz? other)
        {
            if (other == null) return false;
            
            return this.FullName == other.FullName;
        }
        public override bool Equals(Object obj)
        {
            return Equals(obj as Adirniz);
        }
        public override int GetHashCode()
        {
            return FullName.GetHashCode();
        }


    }
}
