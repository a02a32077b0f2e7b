/*
 * Splits and compares server catalog paths that use forward slashes, where a single slash is the
 * root.
 */
using System.Text;

namespace SSRSLoader.Helpers
{
    internal static class CatalogItemSoapPathHelper
    {
        public const char SEPARATOR = '/';

        public static string RootPath
        {
            get { return SEPARATOR.ToString(); }
        }

        /// <summary>
        /// This gets the child path relative to the parent and accepts it only if no separator is
        /// left. With parent /A, the child /A/B leaves B and gives true, while /A/B/C leaves B/C
        /// and gives false.
        /// </summary>
        public static bool AreDirectParentAndChild(
            string parentPath, string childPath)
        {
            string relativePath = IsRootPath(parentPath)
                ? childPath.Substring(1)
                : childPath.Replace(parentPath + SEPARATOR, string.Empty);

            if (relativePath.Contains(SEPARATOR.ToString()))
                return false;

            return true;
        }

        /// <summary>
        /// It returns null for the root and / for a top-level item. Otherwise it joins every
        /// segment except the last, so /A/B/C splits into the segments empty, A, B and C, and
        /// rebuilds as /A/B.
        /// </summary>
        public static string GetParentPath(string path)
        {
            if (IsRootPath(path))
                return null;

            if (IsRootItemPath(path))
                return RootPath;

            var pathParts = path.Split(SEPARATOR);

            var parentPathBuilder = new StringBuilder();

            for (var i = 1; i <= pathParts.Length - 2; i++)
                parentPathBuilder.Append(SEPARATOR + pathParts[i]);

            return parentPathBuilder.ToString();
        }

        public static bool IsRootItemPath(string path)
        {
            // The leading slash is skipped, so /A counts as a root item while /A/B does not.
            return !path.Substring(1).Contains(SEPARATOR.ToString());
        }

        public static bool IsRootPath(string path)
        {
            return path == RootPath;
        }
    }
}
