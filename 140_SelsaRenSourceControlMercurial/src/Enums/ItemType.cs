/*
 * Internal two-value enum for telling file items from folder items.
 */
namespace SelsaRen.SourceControl.Mercurial.Enums
{
    internal enum ItemType
    {
        /// <summary>
        /// Implicitly zero, so an unassigned ItemType defaults to File.
        /// </summary>
        File,
        Folder
    }
}
