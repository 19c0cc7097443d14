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
}
