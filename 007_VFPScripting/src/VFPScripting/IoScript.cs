/*
 * Static file helpers: one loads an assembly from a file's raw bytes, and the other writes a
 * memory stream's contents to a file.
 */
using System.IO;
using System.Reflection;

namespace VFPScripting
{
    public static class IoScript
    {
        public static Assembly LoadAssemblyFromFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                return Assembly.Load(File.ReadAllBytes(filePath));
            }
            else
            {
               throw new FileNotFoundException("Ne postoji datoteka "+filePath+"!"); 
            }
        }

        public static void CopyStreamToFile(MemoryStream ms, string fileName)
        {
            using (FileStream outputFileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                var buffer = new byte[ms.Length];
                // Reads from the stream's current position, so callers must rewind it first; the
                // stream is then closed, though its ToArray still works.
                ms.Read(buffer, 0, (int)ms.Length);
                outputFileStream.Write(buffer, 0, buffer.Length);
                ms.Close();
            }
        }
    }
}
