namespace SelsaRen.SourceControl.Perforce.Enums
{
    /// <summary>
    /// Type of source control item
    /// </summary>
    internal enum ItemType
    {
        /// <summary>
        /// Distinguishes single files from folders when handling source-control items.
        /// </summary>
        File,
        Folder
    }
}
