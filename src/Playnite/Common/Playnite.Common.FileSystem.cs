using System.IO;

namespace Playnite.Common
{
    /// <summary>
    /// Distinguishes file entries from directory entries.
    /// </summary>
    public enum FileSystemItem
    {
        File,
        Directory
    }

    public static class FileSystem
    {
        /// <summary>
        /// Makes way for a new file at path: creates its folder and removes an older file.
        /// </summary>
        public static void PrepareSaveFile(string path)
        {
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
