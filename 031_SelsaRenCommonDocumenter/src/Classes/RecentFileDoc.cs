/*
 * Holds one recent-file entry, a file name and whether it is pinned; Clone returns an independent
 * copy with both values.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public sealed class RecentFileDoc
    {
        public RecentFileDoc(string fileName, bool pinned)
        {
            FileName = fileName;
            Pinned = pinned;
        }

        public RecentFileDoc(string fileName)
        {
            FileName = fileName;
            Pinned = false;
        }

        /// <summary>
        /// Leaves Pinned false and FileName empty rather than null.
        /// </summary>
        public RecentFileDoc()
        {
            FileName = string.Empty;
        }

        public string FileName { get; set; }

        public bool Pinned { get; set; }

        public RecentFileDoc Clone()
        {
            return new RecentFileDoc(FileName, Pinned);
        }
    }
}
