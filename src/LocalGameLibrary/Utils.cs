/*
 * Path and JSON file helpers used by the probes and GetGames.
 */
using Playnite.Common;
using Playnite.SDK;
using Playnite.SDK.Data;
using System;
using System.IO;

namespace LocalGameLibrary
{
    public static class Utils
    {

        public static string GetLastFolderName(string path)
        {
            // Strips the parent directory and its separator, so C:\r\Foo gives Foo.
            return path.Replace(Path.GetDirectoryName(path).EndWithDirSeparator(), "");
        }

        public static void WriteJsonFile(string filePath, object obj)
        {
            FileSystem.PrepareSaveFile(filePath);
            File.WriteAllText(filePath, Serialization.ToJson(obj));
        }
    }
}
