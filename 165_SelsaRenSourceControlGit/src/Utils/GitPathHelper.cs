namespace SelsaRen.SourceControl.Git.Utils
{
    internal static class GitPathHelper
    {
        /// <summary>
        /// Path of the item relative to the work tree root, with '/' separators, as git names it;
        /// the root itself gives an empty string.
        /// </summary>
        internal static string ToGitFriendlyPathString(this string path, string rootPath)
        {
            string item = path.Replace('\\', '/').TrimEnd('/');
            string root = rootPath.Replace('\\', '/').TrimEnd('/');
            if (item.StartsWith(root, System.StringComparison.OrdinalIgnoreCase))
            {
                item = item.Substring(root.Length);
            }
            return item.TrimStart('/');
        }
    }
}
