namespace SelsaRen.Common.SourceControl.UI.Core
{
    /// <summary>
    /// Represents a mapping action
    /// </summary>
    internal enum MappingAction
    {
        /// <summary>
        /// No action
        /// </summary>
        Ignore = 0,

        /// <summary>
        /// Action is add
        /// </summary>
        Add = 1,

        /// <summary>
        /// Action is delete
        /// </summary>
        Delete = 2,

        /// <summary>
        /// Action is update
        /// </summary>
        Update = 3
    }

    /// <summary>
    /// Represents a mapping status
    /// </summary>
    internal enum MappingStatus
    {
        /// <summary>
        /// File or object is not in database
        /// </summary>
        NotInDatabase = 0,

        /// <summary>
        /// File or object is not in repository
        /// </summary>
        NotInSourceControl,

        /// <summary>
        /// File or object is mapped
        /// </summary>
        Mapped
    }
}
