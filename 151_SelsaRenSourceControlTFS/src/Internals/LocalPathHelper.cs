using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace SelsaRen.SourceControl.TFS.Internals
{
    internal class LocalPathHelper
    {
        private readonly TFSControlImplementor m_implementor;

        public LocalPathHelper(TFSControlImplementor implementor)
        {
            m_implementor = implementor;
        }

        /// <summary>
        /// Gets the local path of item with given serverItem path or empty string if item not found.
        /// </summary>
        internal string GetLocalPath(string itemServerPath)
        {
            // Returns the working folder covering this server path, which may be a mapped
            // ancestor, not only an exact mapping.
            WorkingFolder workfolder = m_implementor.Workspace.GetWorkingFolderForServerItem(itemServerPath);

            if (workfolder != null)
            {
                return workfolder.LocalItem;
            }

            return string.Empty;
        }

        internal string GetLocalPath(Item item)
        {
            return GetLocalPath(item.ServerItem);
        }

        /// <summary>
        /// Sets the local path of given item.
        /// </summary>
        /// <param name="item">Has to be directory</param>
        /// <param name="newPath">Can be empty</param>
        /// <param name="recursive">If is true then existing path subfolders also changed</param>
        internal void SetLocalPath(Item item, string newPath, bool recursive)
        {
            // An empty path deletes every mapping whose server item equals this one, ignoring
            // case, and when recursive also every mapping below it.
            if (string.IsNullOrEmpty(newPath))
            {
                // Matches are collected first, so the Folders collection is not walked while
                // mappings are deleted.
                List<WorkingFolder> folders = new List<WorkingFolder>();
                foreach (WorkingFolder cur in m_implementor.Workspace.Folders)
                {
                    if (StringHelper.CompareIgnoreCase(cur.ServerItem, item.ServerItem) ||
                        (recursive && StringHelper.StartWithIgnoreCase(cur.ServerItem, item.ServerItem.TrimEnd('/') + "/")))
                    {
                        folders.Add(cur);
                    }
                }
                foreach (WorkingFolder cur in folders)
                {
                    m_implementor.Workspace.DeleteMapping(cur);
                }
            }
            else
            {
                // Remaps only this folder and drops all child mappings below it.
                if (recursive)
                {
                    // In 2015/17 version it's not possible to map to existing folder even if it point to the same location (was ok in 2013). 
                    // We have to do these "mapping changes" in previous to current order:

                    // 1. Clear all mappings recursively
                    SetLocalPath(item, string.Empty, true);

                    // 2. Add new mapping recursively
                    WorkingFolder folder = new WorkingFolder(item.ServerItem, newPath, WorkingFolderType.Map);
                    m_implementor.Workspace.CreateMapping(folder);
                }
                else
                {
                    // If the given folder already has child folders mapped, they have to be reassigned to the new location
                    List<MappingFolder> mappings = new List<MappingFolder>();

                    // Store current local path mappings of child folders
                    foreach (WorkingFolder cur in m_implementor.Workspace.Folders)
                    {
                        // Keeps explicit Map entries strictly below this item, found by
                        // case-insensitive prefix. A sibling such as "$/A/BC" also matches
                        // "$/A/B".
                        if (cur.Type == WorkingFolderType.Map &&
                            !StringHelper.CompareIgnoreCase(cur.ServerItem, item.ServerItem) &&
                            StringHelper.StartWithIgnoreCase(cur.ServerItem, item.ServerItem))
                        {
                            mappings.Add(new MappingFolder(cur.ServerItem, cur.LocalItem));
                        }
                    }

                    // Read before the unmap below, which would make it empty.
                    string oldPath = GetLocalPath(item);
                    // Make list of all current and future sub-folders on given folder
                    ItemSet itemSet = m_implementor.VersionControl.GetItems(item.ServerItem, RecursionType.OneLevel);
                    // OneLevel returns the item itself plus its direct children; the item is
                    // skipped below.
                    foreach (Item cur in itemSet.Items)
                    {
                        if (cur.ServerItem != item.ServerItem)
                        {
                            if (cur.ItemType == ItemType.Folder)
                            {
                                // If folder is not mapped yet, keep it under the current local path
                                if (mappings.Contains(new MappingFolder(cur.ServerItem, string.Empty)) == false)
                                {
                                    // An unmapped child keeps its old place, e.g. old "C:\w" plus
                                    // child "$/P/Sub" gives "C:\w/Sub" with Unix separators.
                                    mappings.Add(
                                        new MappingFolder(
                                            cur.ServerItem,
                                            PathHelper.Combine(
                                                oldPath, Path.GetFileName(cur.ServerItem), PathNormalizeType.RemoteDelimiter)));
                                }
                            }
                        }
                    }

                    // Remove parent folder since it will have to be reassigned
                    mappings.Remove(new MappingFolder(item.ServerItem, string.Empty));

                    // Add parent folder with new path
                    mappings.Add(new MappingFolder(item.ServerItem, newPath));
                    // Sorting by server path puts parents before children, so each parent mapping
                    // exists before its child mappings are created.
                    mappings.Sort();

                    // NOTE! For disk buffered workspace destination folder have to be empty but not 
                    // deleted before triggering remap
                    SetLocalPath(item, string.Empty, true);

                    // Reassign mappings
                    foreach (MappingFolder cur in mappings)
                    {
                        WorkingFolder workfolder = new WorkingFolder(
                            cur.ServerPath,
                            cur.LocalPath,
                            WorkingFolderType.Map);
                        m_implementor.Workspace.CreateMapping(workfolder);
                    }
                }
            }
        }
        /// <summary>
        /// Identity and order depend only on ServerPath, ignoring case; LocalPath plays no part in
        /// them.
        /// </summary>
        private class MappingFolder : System.IComparable<MappingFolder>
        {
            private readonly string m_serverPath;
            private readonly string m_localPath;

            internal MappingFolder(string serverPath, string localPath)
            {
                m_serverPath = serverPath;
                m_localPath = localPath;
            }

            public string ServerPath { get { return m_serverPath; } }
            public string LocalPath { get { return m_localPath; } }

            #region IComparable<MappingFolder> Members

            public int CompareTo(MappingFolder other)
            {
                return string.Compare(
                    m_serverPath,
                    other.m_serverPath,
                    System.StringComparison.OrdinalIgnoreCase);
            }

            #endregion

            public override bool Equals(object obj)
            {
                MappingFolder other = obj as MappingFolder;
                return other != null &&
                    string.Equals(m_serverPath, other.m_serverPath, System.StringComparison.OrdinalIgnoreCase);
            }

            public override int GetHashCode()
            {
                return System.StringComparer.OrdinalIgnoreCase.GetHashCode(m_serverPath);
            }

            public override string ToString()
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} -> {1}", m_serverPath, m_localPath);
            }
        }
    }
}
