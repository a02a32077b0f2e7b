/*
 * Maps a Perforce depot folder to a local workspace directory and implements the common
 * source-control folder contract. It works through the shared PerforceImplementor's Workspace and
 * ServerRepository objects. Local paths are built upward: only the root stores its own path, and
 * each child appends its name to its parent's path. Adding files, adding a folder and renaming all
 * follow the same order: validate the input, copy into the workspace if needed, create a numbered
 * changelist, open the files in it, submit with revert on error, and then call Refresh to rebuild
 * items, versions and labels. If a step fails before submit, the changelist is deleted and any
 * copied files are removed.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Perforce.Enums;
using SelsaRen.SourceControl.Perforce.Properties;
using Perforce.P4;
using System;
using System.Collections.Generic;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Text;
using static SelsaRen.Common.SourceControl.Helpers.IOHelper;
using CommonSourceControlHelper = SelsaRen.Common.SourceControl.Helpers.SourceControlHelper;

namespace SelsaRen.SourceControl.Perforce
{
    public class PerforceControlFolder : PerforceControlItem, ISourceControlFolder
    {
        /// <summary>
        /// Holds the workspace directory for the root folder only. SetLocalPath stores an empty
        /// string for any non-root folder, and GetLocalPath never reads this field for one.
        /// </summary>
        private string m_rootlocalPath;

        /// <summary>
        /// Builds a child folder that knows only its name. Its local path is derived later from the
        /// parent's LocalPath.
        /// </summary>
        internal PerforceControlFolder(string name,
            SourceControlImplementor implementor, ISourceControlFolder parent) :
            base(implementor, parent)
        {
            m_name = name;
        }

        /// <summary>
        /// Builds a folder with no parent from a workspace directory, and records that directory as
        /// the root path.
        /// </summary>
        internal PerforceControlFolder(string localpath,
                SourceControlImplementor implementor) :
            base(implementor, null)
        {
            SetLocalPath(localpath, false);
        }

        #region ISourceControlFolder Implementation

        public ISourceControlResponse AllowEdit()
        {
            // The recursive "..." content path opens every file below this folder for edit. No
            // options are passed. The response is always empty; exceptions from the Perforce call
            // are not caught here.
            LocalPath lp = new LocalPath(GetContentPath(true));
            PerforceImplementor.Workspace.EditFiles(new List<FileSpec> { lp }, null);
            return new SourceControlResponse();
        }

        public ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite, int timeout = 10)
        {
            // Always fetches the head revision for the folder content.
            return CheckOutItem(setLock, recursive, overwrite, new HeadRevision());
        }

        public ISourceControlResponse Get(bool recursive, bool overwrite)
        {
            // Same as a checkout without a lock, using a fixed comment.
            return CheckOut(false, recursive, "get folder", overwrite);
        }

        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive)
        {
            return UndoCheckOutItem(action, recursive);
        }

        public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
        {
            return CheckInItem(keepLock, recursive, comment);
        }

        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite)
        {
            return GetByVersionItem(new LabelNameVersion(labelName), localPath, recursive, overwrite);
        }

        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite)
        {
            // The version number is narrowed to an int, because Perforce changelist ids are used
            // as the version.
            return this.GetByVersionItem(new ChangelistIdVersion((int)version.VersionNumber), localPath, recursive, overwrite);
        }

        public ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite)
        {
            // Uses the first entry of Versions. When Versions is null or empty, the method does
            // nothing and returns an empty response.
            if (Versions != null && Versions.Count > 0)
            {
                return this.GetByVersionItem(new ChangelistIdVersion((int)Versions.First().VersionNumber), localPath, recursive, overwrite);
            }
            else
            {
                return new SourceControlResponse();
            }
        }

        /// <summary>
        /// Returns the files changed in the given changelist with their change type
        /// </summary>
        public Dictionary<string, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath)
        {
            Dictionary<string, CommitChangeType> result = new Dictionary<string, CommitChangeType>();
            // The changelist is fetched by id, and each file in it is read along with the action
            // recorded in that change.
            var changelistDetails = PerforceImplementor.ServerRepository.GetChangelist((int)version);

            foreach (var file in changelistDetails.Files)
            {
                // Only Add, Edit and Delete are mapped. Any other action keeps the enum's default
                // value.
                CommitChangeType operation = new CommitChangeType();

                switch (file.Action)
                {
                    case FileAction.Add:
                        operation = CommitChangeType.Add;
                        break;
                    case FileAction.Edit:
                        operation = CommitChangeType.Modify;
                        break;
                    case FileAction.Delete:
                        operation = CommitChangeType.Delete;
                        break;
                }
                string filePath = file.DepotPath.Path;

                // Strips the depot name and then the first three characters to get a
                // depot-relative path. For example, with depot name "Depot", "//Depot/a/b.txt"
                // becomes "///a/b.txt" and then "a/b.txt".
                filePath = filePath.Replace(PerforceImplementor.DepotName, string.Empty);
                filePath = filePath.Substring(3);

                // Dictionary.Add throws if two files in the changelist normalize to the same path.
                result.Add(PathHelper.Normalize(filePath, PathNormalizeType.LocalDelimiter), operation);
            }

            return result;
        }

        public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath, string name)
        {
            List<Tuple<long, DateTime, string>> result = new List<Tuple<long, DateTime, string>>();
            var changelistDetails = PerforceImplementor.ServerRepository.GetChangelist((int)versionNumber);
            foreach (var file in changelistDetails.Files)
            {
                // Only the first file in the changelist whose name matches exactly
                // (case-sensitive) is used. The loop stops after it.
                if (file.DepotPath.GetFileName().Equals(name))
                {
                    // Long output is requested for the revisions of that depot file, starting from
                    // this changelist id. Each revision adds one tuple of changelist id, date and
                    // user. If nothing matches, the list is empty.
                    var opt = new GetFileHistoryCmdOptions(GetFileHistoryCmdFlags.LongOutput, changelistDetails.Id, 0);
                    var filedepot = new FileSpec(new DepotPath(file.DepotPath.Path), null);
                    var histories = PerforceImplementor.ServerRepository.GetFileHistory(opt, filedepot);
                    foreach (var history in histories)
                    {
                        result.Add(new Tuple<long, DateTime, string>(history.ChangelistId, history.Date, history.UserName));
                    }
                    break;
                }
            }
            return result;
        }

        public ISourceControlResponse AddFolder(string localPath, string comment)
        {
            return AddDirectory(localPath, comment);
        }

        public ISourceControlResponse AddFile(string localPath, string comment)
        {
            return AddFiles(new[] { localPath }, comment);
        }

        public ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile)
        {
            var result = AddFiles(new[] { localPath }, comment);
            addedFile = null;

            if (!result.IsError)
            {
                // Only the file name is passed, so Find resolves it as a direct child of this
                // folder.
                addedFile = (ISourceControlFile)Find(Path.GetFileName(localPath));
            }

            return result;
        }

        public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
        {
            return AddFiles(filesPaths.ToArray(), comment);
        }

        public ISourceControlResponse Delete(string comment)
        {
            return Delete(comment, true);
        }

        public ISourceControlResponse Clean(string comment)
        {
            // Deletes the folder and then recreates the local directory, so on success the folder
            // still exists on disk but is empty.
            ISourceControlResponse response = Delete(comment);
            if (!response.IsError)
            {
                Directory.CreateDirectory(LocalPath);
            }
            return response;
        }

        public ISourceControlResponse ClearLabels()
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // Asks for labels that cover any file under this folder, using the recursive "..."
                // spec.
                LocalPath lp = new LocalPath(GetContentPath(true));
                var labels = PerforceImplementor.ServerRepository.GetLabels(null,
                    new FileSpec[] { lp });

                if (labels != null)
                {
                    foreach (var label in labels)
                    {
                        PerforceImplementor.ServerRepository.DeleteLabel(label, null);
                    }
                }

                // Reloads labels after deletion so the cached list matches the server.
                RefreshLabels(string.Empty, DateTime.UtcNow, string.Empty);
            }
            catch (Exception ex)
            {
                // Any failure, whether in the lookup, a delete or the refresh, returns at once
                // with the exception message, and the success message is not added.
                response.AddError(ex.Message);
                return response;
            }
            response.AddSuccess(Resources.LABELS_DELETED);
            return response;
        }

        public ISourceControlItem Find(string path)
        {
            // A path that normalizes to "/" or to an empty string refers to this folder itself.
            path = PathHelper.Normalize(path, PathNormalizeType.RemoteDelimiter);

            if (path.Equals("/") ||
                string.IsNullOrEmpty(path))
            {
                return this;
            }

            string[] folders = path.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            if (folders.Any())
            {
                string folderName = string.Empty;
                // With one segment, the name is looked up among direct children. With several, the
                // first segment is taken to name the folder being searched, so the second is
                // matched. For example, from the root, "Root/A/B" matches child A, which is not
                // the last segment, so A.Find("A/B") runs and there "B" is matched and returned.
                if (folders.Count() == 1)
                {
                    folderName = folders[0];
                }
                else if (folders.Count() > 1)
                {
                    folderName = folders[1];
                }

                foreach (PerforceControlItem item in Items)
                {
                    // Child names are matched ignoring case, but the last-segment test below uses
                    // an exact comparison.
                    if (item.Name.Equals(folderName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (item.ItemType.Equals(ItemType.Folder))
                        {
                            if (item.Name.Equals(folders[folders.Length - 1]))
                            {
                                return item;
                            }
                            else
                            {
                                return ((PerforceControlFolder)item).Find(string.Join("/", folders.Skip(1).ToArray()));
                            }
                        }
                        else if (item.ItemType.Equals(ItemType.File))
                        {
                            // A matching file is returned at once, whatever segments follow it.
                            return item;
                        }
                    }
                }
            }

            // Null means no child matched the path.
            return null;

        }

        #region ProjectAware

        public ISourceControlResponse AddProject(string newFolderName, string comment, string projectId)
        {
            throw new NotImplementedException();
        }

        public ISourceControlResponse DeleteProject()
        {
            throw new NotImplementedException();
        }

        #endregion

        #endregion

        #region PerforceControlItem Override

        public override void Refresh(bool isSmartUpdate)
        {
            var isRoot = CommonSourceControlHelper.IsRoot(this);
            if (isRoot)
            {
                // Only the root turns on recursive item loading. The item list is rebuilt next, so
                // the setting takes effect right away.
                LoadItemsRecursive = true;
            }
            // Drops the cached file names before the item list is rebuilt, so the new list is not
            // built from stale data.
            PerforceImplementor.InvalidateFilenames();
            SetItems(new PerforceControlItemList(this));

            // Versions and labels are reloaded after the items are rebuilt. Labels are sorted so
            // readers see a stable order.
            m_versions = LoadVersions();
            m_labels = LoadLabels();
            m_labels.Sort();

            RefreshCurrentVersion();

            // A change under this folder is also newer history for the parent, so the parent's
            // current version is recomputed as well.
            if (!isRoot && Parent != null)
            {
                (Parent as PerforceControlFolder).RefreshCurrentVersion();
            }

            base.Refresh(isSmartUpdate);
        }

        public override ISourceControlResponse Rename(string newName, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();

            // A rename is refused while conflicts are unresolved. Each conflicting local file is
            // listed on its own line in the error.
            var unresolvedConflicts = GetConflicts();

            if (unresolvedConflicts.Any())
            {
                StringBuilder message = new StringBuilder(string.Empty);

                foreach (var conflict in unresolvedConflicts)
                {
                    message.Append($"{conflict.LocalFilePath.Path}\n");
                }
                response.AddError(Resources.UNRESOLVED_CONFLICTS_FAILED, message.ToString());
                return response;
            }

            // The new name is a sibling under the parent's local directory. An existing directory
            // there stops the rename before anything is opened in Perforce.
            string newPath = $"{Parent.LocalPath}\\{newName}";

            if (Directory.Exists(newPath))
            {
                response.AddError(SelsaRen.SourceControl.Perforce.Properties.Resources.ITEM_WITH_SAME_NAME_IS_ALREADY_EXISTS);
                return response;
            }

            var changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist { Description = comment });

            try
            {
                // Every file is opened for edit in the new changelist and then moved from
                // "old\..." to "new\...". The KeepWorkspaceFiles flag is passed to the move.
                PerforceImplementor.Workspace.EditFiles(
                   new EditCmdOptions(EditFilesCmdFlags.None, changelist.Id, null), new LocalPath(GetContentPath(true)));

                PerforceImplementor.Workspace.MoveFiles(new LocalPath(GetContentPath(true)),
                new LocalPath($"{newPath}\\..."), new MoveCmdOptions(MoveFileCmdFlags.KeepWorkspaceFiles, changelist.Id, null));
            }
            catch (Exception exception)
            {
                // On failure, the opened files are reverted and the changelist is deleted, so
                // nothing stays pending.
                PerforceImplementor.Workspace.RevertFiles(
                   new RevertCmdOptions(RevertFilesCmdFlags.None, changelist.Id), new LocalPath(GetContentPath(true)));
                PerforceImplementor.ServerRepository.DeleteChangelist(changelist, new ChangeCmdOptions(ChangeCmdFlags.Delete));
                response.AddError(string.Format(Resources.RENAME_ERROR, Name, newName) + " " + exception.Message);
                return response;
            }

            // The submit result is merged into this response. On error the method returns without
            // refreshing.
            response.Join(SubmitWithRevertOnError(changelist));

            if (response.IsError)
            {
                return response;
            }

            Refresh(true);

            return response;
        }

        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            if (needRefresh)
            {
                Refresh(true);
            }

            // Passes needRefresh down, so each child refreshes too. The folder counts as
            // LockedByMe only when every child does. Because All is true for an empty sequence, an
            // empty folder also reports LockedByMe.
            if (Items.All(item => item.GetLockStatus(needRefresh) == SourceControlLockStatus.LockedByMe))
            {
                return SourceControlLockStatus.LockedByMe;
            }

            return SourceControlLockStatus.Free;
        }

        public override void Invalidate()
        {
        }

        internal override string GetContentPath(bool recursive)
        {
            // Returns Perforce wildcard syntax: "..." matches all files below, and "*" matches
            // only direct files. For example, C:\ws\Proj gives "C:\ws\Proj\..." or "C:\ws\Proj\*".
            return $"{LocalPath}\\{(recursive ? "..." : "*")}";
        }

        protected override string GetLocalPath()
        {
            // A non-root path is built by walking up through each parent's LocalPath until the
            // root's stored path is reached.
            if (!CommonSourceControlHelper.IsRoot(this))
            {
                return $"{Parent.LocalPath}\\{Name}";
            }

            return m_rootlocalPath;
        }
        protected override SourceControlItemList GetListInstance()
        {
            return new PerforceControlItemList(this);
        }

        protected override PerforceControlVersion GetLatestVersion()
        {
            // Requests at most one changelist that touches any file under this folder. The newest
            // one returned becomes the latest version. Null means the folder has no history.
            IList<Changelist> result = PerforceImplementor.ServerRepository.GetChangelists(
               new ChangesCmdOptions(ChangesCmdFlags.None, string.Empty, 1,
               ChangeListStatus.None, string.Empty), new LocalPath($"{LocalPath}\\..."));

            if (result != null && result.Count > 0)
            {
                return new PerforceControlVersion(result.First());
            }

            return null;
        }

        #endregion

        #region Private Methods

        private ISourceControlResponse AddDirectory(string localpath, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();

            // A non-empty comment is required, because it becomes the changelist description.
            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            if (!Directory.Exists(localpath))
            {
                response.AddError(Resources.FOLDER_DOES_NOT_EXIST_ERROR, localpath);
                return response;
            }

            // The destination is this folder's directory plus the source directory's name. For
            // example, adding D:\src\Lib under C:\ws\Proj targets C:\ws\Proj\Lib.
            string newFolderPath = Path.Combine(LocalPath, new DirectoryInfo(localpath).Name);

            // Lists the depot directories directly under this folder. Any of them ending in "/Lib"
            // (the source's name) rejects the add.
            var foundDirs = PerforceImplementor.ServerRepository.GetDepotDirs(new GetDepotDirsCmdOptions(GetDepotDirsCmdFlags.None, null), GetContentPath(false));
            if (foundDirs.Any(d => d.EndsWith($"/{new DirectoryInfo(localpath).Name}")))
            {
                response.AddError(Resources.FOLDER_IS_ALREADY_EXISTS_IN_DEPOT, newFolderPath);
                return response;
            }

            // The source is copied only when it is not already at the destination. The copy does
            // not overwrite existing files.
            if (!newFolderPath.Equals(localpath) && !CopyDirectory(localpath, newFolderPath, false))
            {
                response.AddError(Resources.COPY_FOLDER_ERROR, localpath, newFolderPath);
                return response;
            }

            var changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist { Description = comment });

            try
            {
                // Every file in the destination tree, including subfolders, is added to the
                // changelist.
                var files = Directory.GetFiles(newFolderPath, "*", SearchOption.AllDirectories);
                PerforceImplementor.Workspace.AddFiles(
                   new AddFilesCmdOptions(AddFilesCmdFlags.None, changelist.Id, null), files.Select(f => new FileSpec(new LocalPath(f))).ToArray());
            }
            catch (Exception exception)
            {
                PerforceImplementor.ServerRepository.DeleteChangelist(changelist, new ChangeCmdOptions(ChangeCmdFlags.Delete));
                // The copied folder is deleted when adding fails. A folder that was already in
                // place is kept.
                if (!newFolderPath.Equals(localpath))
                {
                    Directory.Delete(newFolderPath, true);
                }
                response.AddError(Resources.ADD_FILES_ERROR, exception.Message);
                return response;
            }

            response.Join(SubmitWithRevertOnError(changelist));

            // If the submit fails, the copied folder is removed. A folder that was already in
            // place stays.
            if (response.IsError)
            {
                if (!newFolderPath.Equals(localpath))
                {
                    Directory.Delete(newFolderPath, true);
                }
                return response;
            }

            Refresh(true);

            return response;
        }

        private ISourceControlResponse AddFiles(string[] paths, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();

            // A non-empty comment is required, because it becomes the changelist description.
            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            List<string> addedFilesPaths = new List<string>();
            List<string> copiedFilesPaths = new List<string>();

            // The files currently in the depot directly under this folder are read once. Each new
            // file name is then checked against them by its trailing "/name".
            IList<FileSpec> serverFiles =
                PerforceImplementor.ServerRepository.GetDepotFiles(new List<FileSpec>
                    { new FileSpec(new LocalPath(GetContentPath(false))) },
                        new GetDepotFilesCmdOptions(GetDepotFilesCmdFlags.Uptodate, 0));

            // Processing stops at the first bad path. Files copied before that point are removed
            // after the loop.
            foreach (var path in paths)
            {
                if (!File.Exists(path))
                {
                    response.AddError(Resources.FILE_DOES_NOT_EXIST_ERROR, path);
                    break;
                }

                string newFilePath = Path.Combine(LocalPath, new FileInfo(path).Name);

                if (serverFiles != null &&
                    serverFiles.Any(f => f.DepotPath.Path.EndsWith($"/{new FileInfo(path).Name}")))
                {
                    response.AddError(Resources.FILE_IS_ALREADY_EXISTS_IN_DEPOT, newFilePath);
                    break;
                }
                // A file already at its destination is added where it is. Otherwise it is copied
                // without overwrite, and the copy is recorded so it can be removed on failure.
                if (newFilePath.Equals(path))
                {
                    addedFilesPaths.Add(newFilePath);
                }
                else
                {
                    if (File.Exists(newFilePath))
                    {
                        response.AddError(Resources.FILE_IS_ALREADY_EXISTS_ERROR, newFilePath);
                        break;
                    }

                    if (!CopyFile(path, newFilePath, false))
                    {
                        response.AddError(Resources.COPY_FILE_ERROR, path, newFilePath);
                        break;
                    }
                    addedFilesPaths.Add(newFilePath);
                    copiedFilesPaths.Add(newFilePath);
                }
            }

            // Any error from validation or copying means no changelist is created.
            if (response.IsError)
            {
                RemoveUntrackedFiles(copiedFilesPaths);
                return response;
            }

            var changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist { Description = comment });

            try
            {
                PerforceImplementor.Workspace.AddFiles(new AddFilesCmdOptions(AddFilesCmdFlags.None, changelist.Id, null), addedFilesPaths.Select(p => new FileSpec(new LocalPath(p))).ToArray());
            }
            catch (Exception ex)
            {

                // The changelist is deleted and the copies are removed before the failure is
                // reported.
                PerforceImplementor.ServerRepository.DeleteChangelist(changelist, new ChangeCmdOptions(ChangeCmdFlags.Delete));
                RemoveUntrackedFiles(copiedFilesPaths);

                // When nothing was collected, for example with an empty paths array, the failure
                // is reported as a warning instead of an error.
                if (addedFilesPaths.Count == 0)
                {
                    response.AddWarning(Resources.NO_FILES_IN_FOLDER, ex.Message);
                }
                else
                {
                    response.AddError(Resources.ADD_FILES_ERROR, ex.Message);
                }
                return response;
            }

            response.Join(SubmitWithRevertOnError(changelist));

            // If the submit fails, the copies made here are removed and no refresh happens.
            if (response.IsError)
            {
                RemoveUntrackedFiles(copiedFilesPaths);
                return response;
            }

            Refresh(true);

            return response;
        }

        private void RemoveUntrackedFiles(IEnumerable<string> files)
        {
            foreach (var file in files)
            {
                // A file is deleted only if the implementor does not list it among its registered
                // files. Files that are already tracked stay on disk.
                if (!PerforceImplementor.RegisteredFiles.Any(f => f.LocalPath.Path.Equals(file)))
                {
                    File.Delete(file);
                }
            }
        }

        protected override bool CopyItems(bool recursive, bool overwrite, string sourcePath,
            string destinationPath)
        {
            // Removes the Perforce wildcard suffix ("\..." or "\*") to get a plain directory path.
            sourcePath = sourcePath.Replace("\\...", "").Replace("\\*", "");

            bool result = true;

            // The root is copied under its workspace directory's name, and any other folder under
            // its own Name. For example, Docs copied to D:\tmp ends up in D:\tmp\Docs.
            string folderName = CommonSourceControlHelper.IsRoot(this) ?
                new DirectoryInfo(PerforceImplementor.LocalPath).Name : Name;

            string newPath = PathHelper.Combine(destinationPath, folderName,
                PathNormalizeType.LocalDelimiter);

            if (recursive)
            {
                result = CopyDirectory(sourcePath, newPath, overwrite);
            }
            else
            {
                IOHelper.CreateDirectory(
                    PathHelper.Combine(destinationPath, folderName,
                    PathNormalizeType.LocalDelimiter));

                // Without recursion, only direct files are copied. The loop stops at the first
                // failed copy and returns false.
                foreach (string file in Directory.GetFiles(sourcePath))
                {
                    result = CopyFile(file, PathHelper.Combine(
                        PathNormalizeType.LocalDelimiter,
                            destinationPath, folderName, Path.GetFileName(file)), overwrite);

                    if (!result)
                    {
                        break;
                    }
                }
            }
            if (result)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(newPath);

                // After a successful copy, the read-only attribute is cleared on every copied file
                // so the copies can be edited outside the workspace.
                foreach (FileInfo file in dirInfo.GetFiles("*", SearchOption.AllDirectories))
                {
                    file.Attributes &= ~FileAttributes.ReadOnly;
                }
            }

            return result;
        }

        #endregion

        public void SetLocalPath(string localPath, bool recursive)
        {
            // Only the root keeps the given path. Every other folder stores an empty string and
            // derives its path from its parent.
            m_rootlocalPath = CommonSourceControlHelper.IsRoot(this) ? localPath : string.Empty;
        }

        /// <summary>
        /// For revision diff the selected items are given
        /// </summary>
        public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
        {
            // Each content fetch writes the file at the given changelist into the temporary folder
            // under the same relative name.
            string tempItemPath = temporaryFolderPath + "\\" + itemName;
            var fileOptions = new GetFileContentsCmdOptions(GetFileContentsCmdFlags.None, tempItemPath);
            // Items under "Tables\StaticData" also have a companion file whose name has every
            // "sql" replaced with "zip". That companion is fetched at the same changelist.
            bool staticData = itemName.StartsWith("Tables\\StaticData");
            FileSpec[] filespecs = {
                            new FileSpec(
                                                new DepotPath(LocalPath + "\\" + itemName),
                                                new ClientPath(itemName),
                                                new LocalPath(itemName),
                                                new ChangelistIdVersion(((int)versionNumber))
                                            )
                                        };
            if (staticData)
            {
                string staticDataItemName = itemName.Replace("sql", "zip");
                // For these items, tempItemPath now points at the companion file. The existence
                // check below therefore tests the companion, not the item itself.
                tempItemPath = temporaryFolderPath + "\\" + staticDataItemName;
                var staticDataOptions = new GetFileContentsCmdOptions(GetFileContentsCmdFlags.None, tempItemPath);
                FileSpec[] staticDatafileSpecs = {
                            new FileSpec(
                                                new DepotPath(LocalPath + "\\" + staticDataItemName),
                                                new ClientPath(staticDataItemName),
                                                new LocalPath(staticDataItemName),
                                                new ChangelistIdVersion(((int)versionNumber))
                                            )
                                        };
                PerforceImplementor.ServerRepository.GetFileContents(staticDataOptions, staticDatafileSpecs);
            }
            PerforceImplementor.ServerRepository.GetFileContents(fileOptions, filespecs);
            // If nothing was written and an earlier changelist exists, the fetch is retried one
            // changelist back. For example, version 42 becomes 41 for both the item and its
            // companion.
            if (versionNumber > 1 && !System.IO.File.Exists(tempItemPath))
            {
                filespecs[0] = new FileSpec(
                            new DepotPath(LocalPath + "\\" + itemName),
                            new ClientPath(itemName),
                            new LocalPath(itemName),
                            new ChangelistIdVersion((int)versionNumber - 1)
                        );
                if (staticData)
                {
                    string staticDataItemName = itemName.Replace("sql", "zip");
                    var staticDataOptions = new GetFileContentsCmdOptions(GetFileContentsCmdFlags.None,
                        temporaryFolderPath + "\\" + staticDataItemName);
                    FileSpec[] staticDatafileSpecs = {
                            new FileSpec(
                                                new DepotPath(LocalPath + "\\" + staticDataItemName),
                                                new ClientPath(staticDataItemName),
                                                new LocalPath(staticDataItemName),
                                                new ChangelistIdVersion(((int)versionNumber - 1))
                                            )
                                        };
                    PerforceImplementor.ServerRepository.GetFileContents(staticDataOptions, staticDatafileSpecs);
                }
                PerforceImplementor.ServerRepository.GetFileContents(fileOptions, filespecs);
            }
        }
        #region Properties

        public override string LocalPath
        {
            // Recomputed on every read, so a rename of any ancestor is reflected at once.
            get { return GetLocalPath(); }
        }

        /// <summary>
        /// The Items in this Folder
        /// </summary>
        public ISourceControlItemList Items
        {
            get
            {
                // Each read rebuilds the item list, so repeated reads, such as in Find or
                // GetLockStatus, each construct a new list.
                SetItems(new PerforceControlItemList(this));
                return m_items;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Set to true by Refresh when this folder is the root.
        /// </summary>
        public bool LoadItemsRecursive { get; set; }

        public string GetRootRepoPath
        {
            get
            {
                // Builds a path from "$" and the depot name. If anything throws, for example when
                // Implementor is not a PerforceControlImplementor and the as-cast gives null, the
                // result stays "$".
                string result = "$";
                try
                {
                    var implementor = Implementor as PerforceControlImplementor;
                    result = PathHelper.Combine("$", implementor.DepotName,
                        PathNormalizeType.RemoteDelimiter);
                }
                catch
                {

                }

                return result;

            }
        }

        #endregion

        #region Internal Properties

        internal override ItemType ItemType
        {
            get
            {
                return ItemType.Folder;
            }
        }

        #endregion
    }
}
