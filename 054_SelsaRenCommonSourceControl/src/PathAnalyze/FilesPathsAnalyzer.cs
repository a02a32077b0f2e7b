/*
 * Turns a set of local file paths into FileSystemObject trees rooted in SystemObjects, and into
 * one UpdatedFolderInfo for each repository folder that receives new items. Analyze either
 * attaches each file straight under the target folder or, when subfolders are analyzed, places it
 * under a chain of folder nodes built from its path relative to the folder's local path. Along
 * each chain, the first folder missing on the server whose parent can be found is recorded in that
 * parent's UpdatedFolderInfo. Files are recorded under their own folder only when that folder is
 * found. State accumulates across Analyze calls on one instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SourceControl.PathAnalyze
{
    /// <summary>
    /// Pairs a local path with an item object that can be replaced later through Item.
    /// </summary>
    public class UpdatedItemInfo
    {
        private readonly string localPath;
        private object item;

        public UpdatedItemInfo(string localPath, object item)
        {
            this.localPath = localPath;
            this.item = item;
        }

        public string LocalPath
        {
            get { return localPath; }
        }

        public object Item
        {
            get { return item; }
            set { item = value; }
        }
    }

    public class FilesPathsAnalyzer
    {
        /// <summary>
        /// Top-level nodes; folder nodes are looked up by remote path and reused, so a parent
        /// folder shared by several files appears once.
        /// </summary>
        private readonly Collection<FileSystemObject> m_systemObjects = new Collection<FileSystemObject>();
        /// <summary>
        /// Keyed by RepositoryPath with case ignored, so repeated requests for one folder share a
        /// single UpdatedFolderInfo.
        /// </summary>
        private readonly SortedDictionary<string, UpdatedFolderInfo> m_updatedFolders = new SortedDictionary<string, UpdatedFolderInfo>(StringHelper.IgnoreCaseComparer);

        public Collection<FileSystemObject> SystemObjects
        {
            get
            {
                return m_systemObjects;
            }
        }       

        public ICollection<UpdatedFolderInfo> UpdatedFolders
        {
            get
            {
                return m_updatedFolders.Values;
            }
        }

        #region Analyzing

        public void Analyze(ICollection<string> localPaths, bool needAnalyzeSubfolders, ISourceControlFolder folder)
        {
            // An empty list changes nothing; a null list throws.
            if (localPaths.Count <= 0)
            {
                return;
            }

            if (needAnalyzeSubfolders)
            {
                AnalyzedPathsWithSubfolders(localPaths, folder);
                return;
            }

            AnalyzePaths(localPaths, folder);
        }

        /// <summary>
        /// Flat mode: every path is taken as a file directly inside folder, with a remote path made
        /// of folder's repository path plus the file name, and is marked as not on the server.
        /// </summary>
        private void AnalyzePaths(IEnumerable<string> localPaths, ISourceControlFolder folder)
        {
            UpdatedFolderInfo updatedFolderInfo = GetUpdatedFolder(folder);
            foreach (string path in localPaths)
            {
                string remotePath = PathHelper.Combine(folder.RepositoryPath, Path.GetFileName(path), PathNormalizeType.RemoteDelimiter);
                m_systemObjects.Add(new FileSystemObject(path, remotePath, true, false));
                updatedFolderInfo.AddItem(path, null);
            }
        }

        private void AnalyzedPathsWithSubfolders(IEnumerable<string> localPaths, ISourceControlFolder folder)
        {
            foreach (string path in localPaths)
            {
                AnalyzedPathWithSubfolders(path, folder);
            }
        }

        private void AnalyzedPathWithSubfolders(string localPath, ISourceControlFolder folder)
        {
            // Paths outside folder's local tree are flattened and go directly into folder under
            // their file name.
            if (!PathHelper.StartWith(localPath, folder.LocalPath, PathNormalizeType.LocalDelimiter | PathNormalizeType.AllTrim))
            {
                string remotePath = PathHelper.Combine(folder.RepositoryPath, Path.GetFileName(localPath), PathNormalizeType.RemoteDelimiter);
                AddSystemFile(localPath, remotePath, folder);
                return;
            }
            // Example: with folder local path "C:\ws\proj" and repository path "$/proj", the file
            // "C:\ws\proj\tables\t1.sql" gives the relative path "tables\t1.sql", the remote path
            // "$/proj/tables/t1.sql" and the folderPath "tables".
            string tempPath = localPath.Replace(folder.LocalPath, string.Empty);
            tempPath = PathHelper.Normalize(tempPath, PathNormalizeType.LocalDelimiter | PathNormalizeType.AllTrim);

            string remoteTrustPath = PathHelper.Combine(folder.RepositoryPath, tempPath, PathNormalizeType.RemoteDelimiter);

            string folderPath = Path.GetDirectoryName(tempPath);
            // A file directly inside folder needs no folder nodes.
            if (string.IsNullOrEmpty(folderPath))
            {
                AddSystemFile(localPath, remoteTrustPath, folder);
                return;
            }

            FileSystemObject systemFolder = null;
            // AnalyzeSubFolders builds or reuses one node per folder segment, leaves systemFolder
            // at the deepest node and returns that node's remote path, which is then looked up.
            // folderPath is not empty here, so at least one segment runs and systemFolder is set
            // before it is used below.
            ISourceControlItem item = SourceControlHelper.Find(AnalyzeSubFolders(
                    folder,
                    folderPath.Split(PathHelper.LocalDelimiter),
                    ref systemFolder), folder, true, true);

            ISourceControlFolder finalFolder = item as ISourceControlFolder;

            // When the lookup finds no folder, the file is not added to any UpdatedFolderInfo,
            // though it still gets a tree node.
            if (finalFolder != null)
            {
                GetUpdatedFolder(finalFolder).AddItem(localPath, null);
            }
            systemFolder.SubObjects.Add(new FileSystemObject(localPath, remoteTrustPath, true, false));
        }

        private void AddSystemFile(string localPath, string remotePath, ISourceControlFolder folder)
        {
            GetUpdatedFolder(folder).AddItem(localPath, null);
            m_systemObjects.Add(new FileSystemObject(localPath, remotePath, true, false));
        }

        private UpdatedFolderInfo GetUpdatedFolder(ISourceControlFolder folder)
        {
            if (m_updatedFolders.ContainsKey(folder.RepositoryPath))
            {
                return m_updatedFolders[folder.RepositoryPath];
            }

            UpdatedFolderInfo updatedFolder = new UpdatedFolderInfo(folder);
            m_updatedFolders.Add(folder.RepositoryPath, updatedFolder);

            return updatedFolder;
        }

        /// <summary>
        /// A segment counts as existing if Find locates it or if its parent's UpdatedFolderInfo
        /// already holds its local path. Example with folder "$/proj" and segments "a" and "b": if
        /// "a" exists and "b" does not, the local path of "b" goes into the info for "$/proj/a". If
        /// neither exists, only "a" is added, to the info for "$/proj".
        /// </summary>
        private string AnalyzeSubFolders(ISourceControlFolder folder, IEnumerable<string> foldersNames, ref FileSystemObject systemFolder)
        {
            string localPath = folder.LocalPath;
            string remotePath = folder.RepositoryPath;
            bool firstTimeFlag = true;

            foreach (string name in foldersNames)
            {
                string oldRemotePath = remotePath;
                remotePath = PathHelper.Combine(remotePath, name, PathNormalizeType.RemoteDelimiter);
                localPath = PathHelper.Combine(localPath, name, PathNormalizeType.LocalDelimiter);

                bool queuedForAdding = m_updatedFolders.ContainsKey(oldRemotePath) && m_updatedFolders[oldRemotePath].ContainsItem(localPath);
                bool isExistOnServer = (SourceControlHelper.Find(remotePath, folder, true, true) != null) || queuedForAdding;

                // Moves systemFolder one level down, creating the node if needed; a reused node
                // keeps the isExistOnServer value it was created with.
                CreateFolder(localPath, remotePath, isExistOnServer, ref systemFolder);

                if (!isExistOnServer)
                {
                    // Only the first missing segment whose parent resolves is queued; if the
                    // parent lookup fails, the flag stays set and the next missing segment is
                    // tried.
                    if (firstTimeFlag)
                    {
                        ISourceControlFolder finalFolder;

                        // When the parent is the starting folder, it is used as is, without a
                        // lookup.
                        if (PathHelper.Equal(folder.RepositoryPath, oldRemotePath, true))
                        {
                            finalFolder = folder;
                        }
                        else
                        {
                            finalFolder = SourceControlHelper.Find(oldRemotePath, folder, true, true) as ISourceControlFolder;
                        }

                        if (finalFolder != null)
                        {
                            GetUpdatedFolder(finalFolder).AddItem(localPath, null);
                            firstTimeFlag = false;
                        }
                    }
                }
            }

            return remotePath;
        }

        /// <summary>
        /// With systemFolder null the search covers the top-level nodes, otherwise its children; a
        /// node is created only when no remote path matches.
        /// </summary>
        private void CreateFolder(string currentLocalPath, string currentRemotePath, bool isExistOnServer, ref FileSystemObject systemFolder)
        {
            if (systemFolder == null)
            {
                systemFolder = FindObjectByRemotePath(m_systemObjects, currentRemotePath);

                if (systemFolder == null)
                {
                    systemFolder = new FileSystemObject(currentLocalPath, currentRemotePath, false, isExistOnServer);
                    m_systemObjects.Add(systemFolder);
                }
            }
            else
            {
                FileSystemObject tmpSystemFolder = FindObjectByRemotePath(systemFolder.SubObjects, currentRemotePath);
                if (tmpSystemFolder == null)
                {
                    tmpSystemFolder = new FileSystemObject(currentLocalPath, currentRemotePath, false, isExistOnServer);
                    systemFolder.SubObjects.Add(tmpSystemFolder);
                }

                systemFolder = tmpSystemFolder;
            }
        }

        /// <summary>
        /// Linear search that compares remote paths ignoring case and trailing delimiters.
        /// </summary>
        private static FileSystemObject FindObjectByRemotePath(IEnumerable<FileSystemObject> systemObjects, string remotePath)
        {
            foreach (FileSystemObject item in systemObjects)
            {
                if (PathHelper.Equal(item.RemotePath, remotePath, true))
                {
                    return item;
                }
            }
            return null;
        }
        #endregion
    }
}
