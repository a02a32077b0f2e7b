/*
 * Declares folder-level operations that mirror ISourceControlFile, most of them with a recursive
 * flag so one call can cover the subtree below the folder. Besides check-out, check-in and
 * retrieval, a folder adds files and subfolders, deletes, cleans and clears labels, resolves paths
 * through Find, and adds or deletes projects. Items exposes the loaded children alongside the
 * LoadItemsRecursive setting.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Represents an abstract declaration of object that encapsulates
    /// working with source controll version folder
    /// </summary>
    public interface ISourceControlFolder : ISourceControlItem
    {
        string LocalPath { get; }
        ISourceControlItemList Items { get; set; }
        bool LoadItemsRecursive { get; set; }
        /// <summary>
        /// The timeout defaults to 0 here, unlike the ten-second default of CommitChanges.
        /// </summary>
        ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite, int timeout = 0);

        ISourceControlResponse Get(bool recursive, bool overwrite);
        ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive);

        ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment);

        ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite);
        ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite);
        ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite);

        Dictionary<string, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath);

        /// <summary>
        /// Each tuple holds a version number, a date and a string, in that order.
        /// </summary>
        IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath,
            string name);

        ISourceControlResponse AddFolder(string localPath, string comment);

        ISourceControlResponse AddFile(string localPath, string comment);
        /// <summary>
        /// Same as the overload above, but it also returns the added file through the out
        /// parameter.
        /// </summary>
        ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile);
        ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment);

        ISourceControlResponse Delete(string comment);

        ISourceControlResponse Clean(string comment);

        ISourceControlResponse ClearLabels();

        /// <summary>
        /// The result is typed as ISourceControlItem, so callers cast it to a file or a folder.
        /// </summary>
        ISourceControlItem Find(string path);

        ISourceControlResponse AddProject(string newFolderName, string comment, string projectId);
        ISourceControlResponse DeleteProject();

        void SetLocalPath(string localPath, bool recursive);

        void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath);

        string GetRootRepoPath { get; }
    }
}
