using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using System;
using SelsaRen.SourceControl.TFS.Properties;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the source control item list for TFS
    /// </summary>
    public class TFSControlItemList : SourceControlItemList
    {
        /// <summary>
        /// Gets the TFS folder
        /// </summary>
        private TFSControlFolder TFSFolder => Folder as TFSControlFolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlItemList"/> class
        /// </summary>
        /// <param name="folder">Folder</param>
        public TFSControlItemList(TFSControlFolder folder) : base(folder)
        {
            // The constructor loads immediately, so a new list reflects the server at construction
            // time; with LoadItemsRecursive set, the whole subtree is fetched here.
            Load(folder.LoadItemsRecursive);
        }

        /// <summary>
        /// Loads items from TFS
        /// </summary>
        /// <param name="recursive">Recursive flag</param>
        protected sealed override void Load(bool recursive)
        {
            Logger.Trace(string.Format(Resources.LOGGERLOADINGITEMS, TFSFolder.RepositoryPath));

            // OneLevel returns the folder itself plus its direct children; deeper levels come only
            // from the recursive LoadItems call below.
            ItemSet itemSet = TFSFolder.TFSImplementor.VersionControl.GetItems(TFSFolder.FullRepositoryPath, RecursionType.OneLevel);
            Item[] items = itemSet.Items;
            for (int i = 0; i < items.Length; i++)
            {
                Item item = items[i];
                // The folder's own entry is skipped so it is not added as its own child, and
                // entries that IsItemDeleted flags are left out.
                if (item.ServerItem == TFSFolder.FullRepositoryPath || IsItemDeleted(item))
                {
                    continue;
                }

                switch (item.ItemType)
                {
                    case ItemType.Folder:
                        {
                            TFSControlFolder folder = new TFSControlFolder(item, TFSFolder.TFSImplementor, TFSFolder);
                            Add(folder);
                            if (recursive)
                            {
                                folder.LoadItems();
                            }

                            break;
                        }

                    case ItemType.File:
                        Add(new TFSControlFile(item, TFSFolder.TFSImplementor, TFSFolder));
                        break;
                    default:
                        // Any item type other than folder or file stops the whole load with an
                        // exception, and no partial sort follows.
                        throw new InvalidArgumentException("item.ItemType is invalid");
                }
            }

            // Sorting runs once after all adds, so the order does not depend on the order the
            // server returned items in.
            Sort();
        }

        /// <summary>
        /// Checks whether item is deleted
        /// </summary>
        /// <param name="item">Item to check</param>
        /// <returns>True if item is deleted, otherwise false</returns>
        private bool IsItemDeleted(Item item)
        {
            // TrimStart removes any leading run of the characters '$', '/' and 'D', not the
            // literal prefix; the item counts as deleted only when the rest parses as a Guid.
            return Guid.TryParse(item.ServerItem.TrimStart("$/D".ToCharArray()), out _);
        }
    }
}
