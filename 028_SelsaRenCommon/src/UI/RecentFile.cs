/*
 * Holds one recent-file entry: a path plus a pinned flag, with Clone producing a separate entry
 * carrying both values.
 */
using System.IO;

namespace SelsaRen.Common.UI
{
    public sealed class RecentFile
    {
        private string m_fullPath;
        private bool m_pinned;

        internal RecentFile(string filePath)
        {
            m_fullPath = filePath;
            m_pinned = false;
        }

        /// <summary>
        /// FileInfo resolves a relative name against the current directory, so "a.prj" run from
        /// C:\work gives C:\work\a.prj.
        /// </summary>
        internal static string GetFullPath(string fileName)
        {
            var infos = new FileInfo(fileName);
            return infos.FullName;
        }

        private RecentFile(RecentFile another)
            : this(another.FilePath)
        {
            Pinned = another.Pinned;
        }

        public string FilePath
        {
            get { return m_fullPath; }
        }

        /// <summary>
        /// Stores the name as given, without resolving it through GetFullPath.
        /// </summary>
        internal void UpdateFilePath(string fileName)
        {
            m_fullPath = fileName;
        }

        public bool Pinned
        {
            get { return m_pinned; }
            set { m_pinned = value; }
        }

        public RecentFile Clone()
        {
            return new RecentFile(this);
        }

    }
}
