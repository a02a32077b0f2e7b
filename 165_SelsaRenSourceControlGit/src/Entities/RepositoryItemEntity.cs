using System.IO;
using SelsaRen.SourceControl.Git.Enums;

namespace SelsaRen.SourceControl.Git.Entities
{
    /// <summary>
    /// Repository item entity
    /// </summary>
    internal class RepositoryItemEntity
    {
        /// <summary>
        /// The constructor accept path to file and type of the file
        /// </summary>
        /// <param name="path"></param>
        /// <param name="type"></param>
        internal RepositoryItemEntity(string path, ItemType type)
        {
            // Name is set once and is not updated if Path changes. For example,
            // "db/tables/orders.sql" gives "orders.sql", and a path ending in a separator gives
            // "".
            this.Name = System.IO.Path.GetFileName(path);
            this.Path = path;
            this.Type = type;
        }
        /// <summary>
        /// Name of item
        /// </summary>
        internal string Name { get; set; }
        /// <summary>
        /// Path to the file
        /// </summary>
        internal string Path { get; set; }
        /// <summary>
        /// Item type. Possible values: File, Folder
        /// </summary>
        internal ItemType Type { get; set; }
    }
}
