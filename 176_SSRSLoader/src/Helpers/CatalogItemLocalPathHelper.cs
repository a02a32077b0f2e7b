/*
 * Provides path tests for catalog items stored on the local file system, which use a backslash
 * separator.
 */
using System.IO;

namespace SSRSLoader.Helpers
{
    internal static class CatalogItemLocalPathHelper
    {
        public const char SEPARATOR = '\\';

        public static bool AreDirectParentAndChild(
            string parentPath, string childPath)
        {
            // The parent path is normalised with GetFullPath before the comparison, and the
            // comparison is exact. So a parent written with a trailing backslash, for example
            // C:\a\ against the child C:\a\b, does not match.
            return Directory.GetParent(childPath).FullName == Path.GetFullPath(parentPath);
        }

        public static bool DirectoryExists(string path)
        {
            if (!Directory.Exists(path))
                return false;

            if (IsFile(path))
                return false;

            return true;
        }

        public static bool IsDirectory(string path)
        {
            // File.GetAttributes throws when the path does not exist, and so do IsFile and the
            // factory checks that call it.
            return (File.GetAttributes(path) & FileAttributes.Directory)
                == FileAttributes.Directory;
        }

        public static bool IsFile(string path)
        {
            return !IsDirectory(path);
        }
    }
}
