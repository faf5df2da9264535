/*
 * Reads and writes whole files, creating the target folder before a write, and lists every file
 * under a folder and its subfolders, giving an empty array when the folder does not exist.
 */
using System.Collections.Generic;
using System.IO;

namespace TalriTec.Utils
{
    /// <summary>
    /// File helpers that create the folders they write into.
    /// </summary>
    public static class IOUtils
    {
        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            string folder = Path.GetDirectoryName(path);
            // A bare file name has no folder part, so nothing is created and the file is written
            // relative to the working directory.
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(path, bytes);
        }

        public static string[] GetAllFiles(string folder)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : new string[0];
        }

        public static IEnumerable<FileInfo> RecursiveFileSearch(string folder)
        {
            return Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories) : new FileInfo[0];
        }
    }
}
