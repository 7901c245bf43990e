using System.IO;

namespace Fenlalio.CommonLibrary.Interop
{
    /// <summary>
    /// Symbolic link helpers for the link tasks, on .NET's own file system calls.
    /// </summary>
    public static class Junctions
    {
        // Whether the entry at path carries the reparse point attribute, as a symbolic link does.
        public static bool IsReparsePoint(string path)
        {
            return (File.GetAttributes(path) & FileAttributes.ReparsePoint) != 0;
        }

        // False only when linkPath already is a symbolic link to targetPath.
        public static bool ShouldCreateSymbolicLink(string linkPath, string targetPath, bool isDirectory)
        {
            return new FileInfo(linkPath).LinkTarget != targetPath;
        }

        // Makes the link and returns whether a link now stands at linkPath. A failure throws.
        public static bool CreateSymbolicLink(string linkPath, string targetPath, bool isDirectory)
        {
            if (isDirectory)
            {
                Directory.CreateSymbolicLink(linkPath, targetPath);
            }
            else
            {
                File.CreateSymbolicLink(linkPath, targetPath);
            }
            return new FileInfo(linkPath).LinkTarget != null;
        }
    }
}
