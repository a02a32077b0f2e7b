using System.IO;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// This class represents a recently used file or folder.
    /// </summary>
    public sealed class RecentFile
    {
        internal RecentFile(string filePath)
        {
            FilePath = filePath;
            Pinned = false;
        }

        /// <summary>
        /// Copy constructor used by Clone; it keeps the pinned state, which the public constructor
        /// always resets to false.
        /// </summary>
        private RecentFile(RecentFile another) : this(another.FilePath)
        {
            Pinned = another.Pinned;
        }

        /// <summary>
        /// Gets file name of recent file or folder.
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this file is pinned (fixed). True to pin; false otherwise.
        /// </summary>
        public bool Pinned { get; set; }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns><see cref="RecentFile"/> object.</returns>
        public RecentFile Clone()
        {
            return new RecentFile(this);
        }

        /// <summary>
        /// Resolves relative names against the current directory; throws on invalid paths.
        /// </summary>
        internal static string GetFullPath(string fileName)
        {
            return new FileInfo(fileName).FullName;
        }

        internal void UpdateFilePath(string fileName)
        {
            FilePath = fileName;
        }
    }
}
