namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    /// <summary>
    /// enum type of change for commit
    /// </summary>
    /// <remarks>
    /// Source control systems categorize the changes included
    /// when a source control transaction is committed:
    /// * Add
    /// * Delete
    /// * Edit
    /// * Rename
    /// </remarks>
    public enum CommitChangeType
    {
        /// <summary>
        /// File added
        /// </summary>
        Add,
        /// <summary>
        /// File modified
        /// 
        /// The file name stays the same while the content changes.
        /// Such changes are alternatively known as "EDIT"
        /// </summary>
        Modify,
        /// <summary>
        /// File deleted
        /// </summary>
        Delete,
        /// <summary>
        /// File renamed
        /// </summary>
        Rename,
        None
    }
}
