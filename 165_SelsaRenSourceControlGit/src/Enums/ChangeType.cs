namespace SelsaRen.SourceControl.Git.Enums
{
    /// <summary>
    /// Specifies change type
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// Add
        /// </summary>
        Add,
        /// <summary>
        /// Modify
        /// </summary>
        Modify,
        /// <summary>
        /// Delete
        /// </summary>
        Delete,
        /// <summary>
        /// Rename
        /// </summary>
        Rename,
        /// <summary>
        /// Copy
        /// </summary>
        Copy
    }
}
