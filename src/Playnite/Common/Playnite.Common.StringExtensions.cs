using System.IO;

namespace Playnite.Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// The path ending in exactly one directory separator.
        /// </summary>
        public static string EndWithDirSeparator(this string source)
        {
            return source.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }
    }
}
