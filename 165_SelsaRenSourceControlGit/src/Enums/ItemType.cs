namespace SelsaRen.SourceControl.Git.Enums
{
    /// <summary>
    /// Item type
    /// </summary>
    internal enum ItemType
    {
        /// <summary>
        /// File
        /// </summary>
        File,
        /// <summary>
        /// Folder
        /// </summary>
        Folder
    }
}
