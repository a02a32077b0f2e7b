namespace SelsaRen.SourceControl.Interfaces.Types
{
    /// <summary>
    /// Commit type
    /// </summary>
    public enum CommitChangeType
    {
        /// <summary>
        /// Add new version
        /// </summary>
        Add,
        /// <summary>
        /// Modify exist version
        /// </summary>
        Modify,
        /// <summary>
        /// Delete version
        /// </summary>
        Delete
    }
}
