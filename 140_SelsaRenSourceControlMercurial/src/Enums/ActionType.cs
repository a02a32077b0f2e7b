namespace SelsaRen.SourceControl.Mercurial.Enums
{
    /// <summary>
    /// Describes a Mercurial changeset's action type.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Unknown action.
        /// </summary>
        Unknown,
        /// <summary>
        /// File contents has been modified.
        /// </summary>
        Modified,
        /// <summary>
        /// File has been added.
        /// </summary>
        Added,
        /// <summary>
        /// File has been removed.
        /// </summary>
        Removed,
        /// <summary>
        /// File has no modifications.
        /// </summary>
        Clean,
        /// <summary>
        /// File is missing.
        /// </summary>
        Missing,
        /// <summary>
        /// File is ignored.
        /// </summary>
        Ignored,
        /// <summary>
        /// Pending add/removes.
        /// </summary>
        AddRemove,
        /// <summary>
        /// None.
        /// </summary>
        None
    }
}
