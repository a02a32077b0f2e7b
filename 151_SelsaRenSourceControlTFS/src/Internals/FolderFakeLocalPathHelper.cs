using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers.Types;

namespace SelsaRen.SourceControl.TFS.Internals
{
    /// <summary>
    /// Helps when need to temporarily set value of ISourceControlFolder.LocalPath to secure folder and subfolders before performing
    /// some operation on them, then restore the initial value.
    /// </summary>
    internal class FolderFakeLocalPathHelper
    {
        /// <summary>
        /// Holds the scratch path from the last SetLocalPath, so RevertLocalPath can delete it.
        /// </summary>
        private string m_fakeLocalPath;

        /// <summary>
        /// True between SetLocalPath and RevertLocalPath; callers read it through IsLocalPathSet.
        /// </summary>
        private bool m_isLocalPathSet;

        /// <summary>
        /// Dictionary with subfolders local paths. Key is repository path of the subfolder.
        /// </summary>
        private readonly Dictionary<string, string> m_subFoldersLocalPaths =
            new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Sets random local path to the folder
        /// </summary>
        /// <param name="folder">Root folder to set LocalPath to</param>
        /// <param name="simple">If true subfolders local paths are not stored</param>
        public void SetLocalPath(ISourceControlFolder folder, bool simple)
        {
            // A fresh path is drawn on every call, so calling twice without a revert loses track
            // of the first folder.
            m_fakeLocalPath = GetRandomFolderPath();

            // Store local paths of current subfolders
            if (!simple)
            {
                // Saved before the root is remapped, because the recursive SetLocalPath below
                // changes the subfolders' LocalPath values.
                m_subFoldersLocalPaths.Clear();
                GetSubFoldersLocalPaths(folder);
            }

            folder.SetLocalPath(m_fakeLocalPath, true);

            m_isLocalPathSet = true;
        }

        public void RevertLocalPath(ISourceControlFolder folder, bool simple)
        {
            // Delete folder since we probably created it
            IOHelper.DeleteDirectory(m_fakeLocalPath);

            // Clears the root mapping recursively, which also wipes the subfolders' paths; the
            // saved values are restored after this.
            folder.SetLocalPath(string.Empty, true);

            // The same simple flag as in SetLocalPath must be passed, or no saved paths exist to
            // restore.
            if (!simple)
            {
                // Revert to saved values
                SetSubFoldersLocalPaths(folder);
            }

            m_isLocalPathSet = false;
        }

        /// <summary>
        /// Saves local paths of all subfolders of given rootFolder into m_subFoldersLocalPaths dictionary
        /// </summary>
        /// <param name="rootFolder">Not null</param>
        private void GetSubFoldersLocalPaths(ISourceControlFolder rootFolder)
        {
            foreach (var childItem in rootFolder.Items)
            {
                ISourceControlFolder subFolder = childItem as ISourceControlFolder;

                if (subFolder != null)
                {
                    // Add throws on a repeated RepositoryPath; the dictionary is cleared at the
                    // start of each non-simple SetLocalPath.
                    m_subFoldersLocalPaths.Add(subFolder.RepositoryPath, subFolder.LocalPath);
                    GetSubFoldersLocalPaths(subFolder);
                }
            }
        }

        /// <summary>
        /// Restores LocalPath of all subfolders of the root folder.
        /// </summary>
        /// <param name="rootFolder">Not null</param>
        /// <seealso cref="GetSubFoldersLocalPaths(ISourceControlFolder)"/>
        private void SetSubFoldersLocalPaths(ISourceControlFolder rootFolder)
        {
            foreach (var childItem in rootFolder.Items)
            {
                ISourceControlFolder subFolder = childItem as ISourceControlFolder;

                if (subFolder != null)
                {
                    // Subfolders that appeared after saving are skipped, along with their
                    // children.
                    if (m_subFoldersLocalPaths.ContainsKey(subFolder.RepositoryPath))
                    {
                        subFolder.SetLocalPath(m_subFoldersLocalPaths[subFolder.RepositoryPath], true);
                        SetSubFoldersLocalPaths(subFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Performs check for uniqueness of generated folder name. 
        /// </summary>
        /// <returns>Unique random folder path</returns>
        private static string GetRandomFolderPath()
        {
            // Tries random names under the temp folder until one does not exist yet, e.g. temp
            // plus "abcd1234.xyz".
            var systemTemporaryFolder = Path.GetTempPath();
            string folderPath;
            do
            {
                var folderName = Path.GetRandomFileName();
                folderPath = PathHelper.Combine(PathNormalizeType.LocalDelimiter, systemTemporaryFolder, folderName);
            } while (Directory.Exists(folderPath));

            return folderPath;
        }

        public bool IsLocalPathSet
        {
            get { return m_isLocalPathSet; }
        }
    }
}
