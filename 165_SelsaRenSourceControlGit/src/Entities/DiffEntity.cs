using SelsaRen.SourceControl.Git.Utils;
using System;
using NGit.Diff;
using ChangeType = SelsaRen.SourceControl.Git.Enums.ChangeType;

namespace SelsaRen.SourceControl.Git.Entities
{
    /// <summary>
    /// Represents difference between two versions of one file
    /// </summary>
    public class DiffEntity
    {
        /// <summary>
        /// Type of changes. Possible values: Add, Modify, Delete, Rename, Copy
        /// </summary>
        private readonly DiffEntry.ChangeType m_changeType;
        /// <summary>
        /// Path of file in the destination version
        /// </summary>
        private readonly String m_oldPath;
        /// <summary>
        /// Path of file in the source version
        /// </summary>
        private readonly String m_newPath;
        /// <summary>
        /// Difference between files
        /// </summary>
        private readonly string m_diffText;

        /// <summary>
        /// Initializes a new instance of the DiffEntity class with defined values.
        /// </summary>
        /// <param name="diff">Diff entry.</param>
        /// <param name="formatter">Diff formatter.</param>
        /// <param name="diffStream">Diff output stream.</param>
        public DiffEntity(
            DiffEntry diff,
            DiffFormatter formatter,
            DiffOutputStream diffStream)
        {
            // ChangeType casts this by numeric value, so the local enum must keep NGit's order:
            // Add, Modify, Delete, Rename, Copy.
            m_changeType = diff.GetChangeType();
            // NGit reports "/dev/null" as the old path of an added file and as the new path of a
            // deleted one.
            m_oldPath = diff.GetOldPath();
            m_newPath = diff.GetNewPath();

            // Format writes the patch to the formatter's output, and diffStream is read right
            // after. The formatter must therefore write into this same stream, and it must run
            // before ToString.
            formatter.Format(diff);
            m_diffText = diffStream.ToString();
        }

        /// <summary>
        /// Type of changes. Possible values: Add, Modify, Delete, Rename, Copy
        /// </summary>
        public ChangeType ChangeType => (ChangeType)m_changeType;
        /// <summary>
        /// Path of file in the destination version
        /// </summary>
        public string OldPath => m_oldPath;
        /// <summary>
        /// Path of file in the source version
        /// </summary>
        public string NewPath => m_newPath;
        /// <summary>
        /// Difference between files
        /// </summary>
        public string Diff => m_diffText;
    }
}
