/*
 * Exposes a Subversion-backed folder to the common source-control layer by translating each folder
 * operation into SharpSvn client calls. Working-copy operations (check out, check in, lock, add,
 * export, update) run against the folder's local path, while project creation and deletion act on
 * the repository URL directly. Most public operations trace the call, do their work inside try,
 * turn any exception into an error on a SourceControlResponse, and then call a base-class refresh
 * in finally, passing whether the response holds no error. Child items are loaded on demand
 * through Items and marked obsolete when the folder is invalidated. History queries read the
 * Subversion log and reduce changed paths with FormatItemPath.
 */
namespace SelsaRen.SourceControl.Subversion
{
    #region Usings

    using SelsaRen.Common.Logging;
    using SelsaRen.Common.SourceControl;
    using SelsaRen.Common.SourceControl.Classes;
    using SelsaRen.Common.SourceControl.Helpers;
    using SelsaRen.Common.SourceControl.Helpers.Types;
    using SelsaRen.Common.SourceControl.Interfaces.Types;
    using SelsaRen.Common.SourceControl.PathAnalyze;
    using SelsaRen.SourceControl.Subversion.Properties;
    using SharpSvn;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.SourceControl.Exceptions;
    using System.Collections.ObjectModel;
    using SelsaRen.SourceControl.Subversion.Internals;
    using SelsaRen.Common.SourceControl.Interfaces.Actions;
    using SelsaRen.Common.SourceControl.Interfaces;

    #endregion Usings

    /// <summary>
    /// Folder node of the Subversion tree; children come from the Items list, which holds both
    /// SubversionControlFile and SubversionControlFolder instances.
    /// </summary>
    public class SubversionControlFolder : SubversionControlItem, ISourceControlFolder
    {
        /// <summary>
        /// Local path set through SetLocalPath; while it is null or empty, LocalPath falls back to
        /// GetLocalPath.
        /// </summary>
        private string m_localPath;

        #region ctor

        /// <summary>
        /// Instances are created inside this assembly, with the Subversion target, its info and the
        /// parent folder passed on to the base item.
        /// </summary>
        internal SubversionControlFolder(SvnTarget item, SubversionItemInfo itemInfo
            , SourceControlImplementor implementor, ISourceControlFolder parent)
            : base(item, itemInfo, implementor, parent)
        {
        }

        #endregion ctor

        #region base class SourceControlFolder overrides

        public override void Refresh(bool isSmartUpdate)
        {
            // The base refresh runs first, so the item's own state is current before its children
            // are reloaded.
            base.Refresh(isSmartUpdate);
            if (isSmartUpdate)
            {
                // If children were never loaded, the fresh list is simply stored; otherwise the
                // existing list is synchronized with a freshly loaded one so that current child
                // objects can be kept.
                if (m_items == null)
                {
                    m_items = LoadItems(true);
                }
                else
                    SyncronizeItems(m_items, LoadItems(true));
            }
        }

        public override void Invalidate()
        {
            if (m_items != null)
            {
                // Each loaded child is marked obsolete before the list is dropped; the next access
                // to Items loads a new list.
                foreach (var item in m_items)
                {
                    (item as SubversionControlItem).Obsolete();
                }
                m_items = null;
            }

            base.Invalidate();
        }

        #endregion base class SourceControlFolder overrides


        #region Interface ISourceControlFolder members

        public ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment
             , bool overwrite, int timeout = 10)
        {
            // Trace runs before the try, so it happens even when validation fails.
            Logger.Trace(Resources.SVNLOGGERCHECKOUTCALL, RepositoryPath);
            var cr = new SourceControlResponse();
            try
            {
                var checkedOutFiles = new StringList();
                // Validation runs first and fills checkedOutFiles; those files do not stop the
                // checkout but are reported as a warning.
                ValidCheckOutFolder(recursive
                    , setLock
                    , checkedOutFiles);
                if (checkedOutFiles.Count > 0)
                {
                    var resultString = new StringBuilder();
                    foreach (var item in checkedOutFiles)
                    {
                        // Each file goes on its own line, so two files give "\nA\nB" as the
                        // warning argument.
                        resultString.Append("\n");
                        resultString.Append(item);
                    }
                    cr.AddWarning(Resources.SVNALREADYCHECKOUTFILES, resultString.ToString());
                }

                // Recursive checkout takes the full tree (Infinity); otherwise only the folder's
                // immediate children are fetched (Children).
                var opers = new SvnCheckOutArgs()
                {
                    Depth = recursive ? SvnDepth.Infinity : SvnDepth.Children
                };
                var result = SubversionImplementor.SvnClient.CheckOut(ItemInfo.Uri, LocalPath, opers);
                // Locking is attempted only when the checkout call returned true and a lock was
                // requested; lock errors are logged inside LockUnlockFolder and do not reach this
                // response.
                if (result && setLock)
                {
                    LockUnlockFolder(this, comment, recursive, setLock);
                }
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                // Runs whether or not checkout failed; the last argument tells the refresh whether
                // the response is free of errors.
                RefreshAfterCheckOutFolder(setLock, recursive, comment, !cr.IsError);
            }

            return cr;
        }

        public ISourceControlResponse Get(bool recursive, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETCALL, RepositoryPath));
            // A plain get is a checkout with no lock, no comment and the default timeout.
            return CheckOut(false, recursive, null, overwrite, 10);
        }

        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action
            , bool recursive)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERUNDOCHECKOUT, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                ValidUndoCheckOutFolder(recursive
                    , null);
                // Unlocking runs before any deletion so the files are still on disk;
                // LockUnlockFolder only includes files that exist locally.
                LockUnlockFolder(this, null, recursive, false);
                if (action == SourceControlUndoCheckoutAction.Delete
                    && Directory.Exists(LocalPath))
                {
                    // With the Delete action the whole local tree of this folder is removed,
                    // including subfolders.
                    Directory.Delete(LocalPath, true);
                }
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNUNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                RefreshAfterUndoCheckoutFolder(recursive, !cr.IsError);
            }
            return cr;
        }

        public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERCHECKINCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                // Commit depth mirrors checkout: Infinity for recursive, Children otherwise.
                ValidCheckInFolder(recursive, false, false);

                var opers = new SvnCommitArgs
                {
                    LogMessage = comment,
                    KeepLocks = keepLock,
                    Depth = recursive ? SvnDepth.Infinity : SvnDepth.Children
                };
                SubversionImplementor.SvnClient.Commit(LocalPath, opers);
            }
            catch (SvnIllegalTargetException illegalTargetEx)
            {
                // A target that is not a working copy is reported with the inner exception's
                // message when there is one, otherwise with this exception's own message.
                cr.AddError(Resources.SVNCHECKINFOLDERNOTWORKINGCOPY
                    , LocalPath, (illegalTargetEx.InnerException ?? illegalTargetEx).Message);
            }
            catch (SvnFileSystemOutOfDateException)
            {
                // An out-of-date commit is recorded as a warning, not an error, so cr.IsError
                // stays false and the refresh below is told the check-in succeeded.
                cr.AddWarning(Resources.SVNCHECKINCONFLICT, LocalPath);
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNCHECKINFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                RefreshAfterCheckInFolder(keepLock, recursive, !cr.IsError);
            }
            return cr;
        }

        public ISourceControlResponse GetByLabel(string labelName, string localPath
            , bool recursive, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETBYLABELCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                // The label lookup both validates the request and supplies the revision used by
                // the export below.
                var label = ValidGetByLabelFolder(localPath, labelName);
                if (overwrite)
                {
                    // With overwrite, the target is validated up front; without it, every local
                    // path that already exists is collected as an error in the response, and the
                    // export below still runs.
                    ValidOverwrite(localPath, recursive);
                }
                else
                {
                    cr.Join(GetResponseForGetFolderWithOutOverwrite(localPath, recursive));
                }

                var exportArgs = new SvnExportArgs()
                {
                    Overwrite = overwrite,
                     Revision = label.VersionNumber
                };
                // SvnExportArgs keeps its default depth for a recursive export; only the
                // non-recursive case narrows it to Children.
                if (!recursive)
                    exportArgs.Depth = SvnDepth.Children;

                SvnUpdateResult result;
                // Exports the repository item itself at the label's revision into localPath; the
                // export result is not inspected.
                SubversionImplementor.SvnClient.Export(Item, localPath, exportArgs, out result);

            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNGETBYLABELFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            return cr;
        }

        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath
            , bool recursive, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETBYLABELCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                ValidGetByVersionFolder(localPath);
                // A path that is already a working copy is updated in place to the requested
                // revision; any other path receives an unversioned export.
                if (IsWorkingCopy(localPath))
                {
                    var updateArgs = new SvnUpdateArgs()
                    {
                        Revision = version.VersionNumber
                    };
                    if (!recursive)
                        updateArgs.Depth = SvnDepth.Children;

                    // Update depth follows the same rule as export: the default for recursive,
                    // Children otherwise.
                    SubversionImplementor.SvnClient.Update(localPath, updateArgs);
                }
                else
                {
                    var exportArgs = new SvnExportArgs()
                    {
                        Overwrite = overwrite,
                        Revision = version.VersionNumber
                    };
                    if (!recursive)
                        exportArgs.Depth = SvnDepth.Children;

                    SubversionImplementor.SvnClient.Export(Item, localPath, exportArgs);
                }

            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNGETBYVERSIONFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            return cr;
        }

        public ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETLATESTVERSION, RepositoryPath));
            // "Latest" means this item's Version, so the result matches what the item knew when it
            // was last refreshed.
            return GetByVersion(Version, localPath, recursive, overwrite);
        }

        /// <summary>
        /// Returns the non-directory paths changed in one revision, keyed by FormatItemPath output
        /// normalized to local delimiters and lower case, with each value the mapped change type.
        /// </summary>
        public Dictionary<String, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath)
        {
            var result = new Dictionary<string, CommitChangeType>();

            Collection<SvnLogEventArgs> args;
            // The range runs from version down to version - 1, so for version 42 the log holds
            // revisions 42 and 41; only the entry equal to 42 is used and the loop stops after it.
            var versionArgs = new SvnLogArgs(new SvnRevisionRange(version, version - 1));

            SubversionImplementor.SvnClient.GetLog(LocalPath, versionArgs, out args);
            foreach (var evArgs in args)
            {
                if (evArgs.Revision == version)
                {
                    foreach (var changeItem in evArgs.ChangedPaths)
                    {
                        if (changeItem.NodeKind != SvnNodeKind.Directory)
                        {
                            // Add is also the result for any action not listed in the switch.
                            var charngeType = CommitChangeType.Add;

                            switch (changeItem.Action)
                            {
                                case SvnChangeAction.Add:
                                    charngeType = CommitChangeType.Add;
                                    break;
                                case SvnChangeAction.Modify:
                                    charngeType = CommitChangeType.Modify;
                                    break;
                                // Subversion reports a replaced path as Replace; this API shows it
                                // as a rename.
                                case SvnChangeAction.Replace:
                                    charngeType = CommitChangeType.Rename;
                                    break;
                                case SvnChangeAction.Delete:
                                    charngeType = CommitChangeType.Delete;
                                    break;
                            }

                            
                            var formattedPath = FormatItemPath(changeItem.Path);
                            // Keys must be unique: if two changed paths reduce to the same
                            // formatted, lower-cased key, Dictionary.Add throws and the exception
                            // leaves the method.
                            result.Add(PathHelper.Normalize(formattedPath, PathNormalizeType.LocalDelimiter | PathNormalizeType.LowerCase), charngeType);
                        }
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the log from versionNumber back to revision 0 and collects revision, time and
        /// author for each changed file path whose formatted form ends with name.
        /// </summary>
        public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath, string name)
        {
            var result = new List<Tuple<long, DateTime, string>>();

            Collection<SvnLogEventArgs> args;
            var versionArgs = new SvnLogArgs(new SvnRevisionRange(versionNumber, 0));
            SubversionImplementor.SvnClient.GetLog(LocalPath, versionArgs, out args);
            foreach (var evArgs in args)
            {
                if (evArgs.ChangedPaths != null)
                {
                    foreach (var changeItem in evArgs.ChangedPaths)
                    {
                        // A match is added once per changed path, so a revision that touches two
                        // matching paths appears twice in the result.
                        if (changeItem.NodeKind != SvnNodeKind.Directory && FormatItemPath(changeItem.Path).EndsWith(name))
                        {
                            result.Add(new Tuple<long, DateTime, string>(evArgs.Revision, evArgs.Time, evArgs.Author));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the contents of itemName as it was in versionNumber to a file under
        /// temporaryFolderPath, and for StaticData paths also writes that revision's first changed
        /// .zip file.
        /// </summary>
        public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
        {
            Collection<SvnLogEventArgs> args;
            // Same two-revision window as GetListOfChangesForVersion; only the entry for
            // versionNumber is processed.
            var versionArgs = new SvnLogArgs(new SvnRevisionRange(versionNumber, versionNumber - 1));

            SubversionImplementor.SvnClient.GetLog(LocalPath, versionArgs, out args);
            foreach (var evArgs in args)
            {
                if (evArgs.Revision == versionNumber)
                {
                    var targetRevision = evArgs.Revision;
                    var path = string.Empty;
                    bool isStaticData = false;
                    foreach (var changeItem in evArgs.ChangedPaths)
                    {
                        path = FormatItemPath(changeItem.Path);
                        // The changed path is matched against itemName ignoring case; the loop
                        // stops at the first match.
                        if (PathHelper.Equal(itemName, path, PathNormalizeType.LowerCase))
                        {
                            if (changeItem.Action == SvnChangeAction.Delete)
                            {
                                // A deleted file no longer exists in the revision that deleted it,
                                // so the content is read from the revision before it; deleting in
                                // 57 reads from 56.
                                targetRevision -= 1;
                            }
                            break;
                        }
                    }

                    var writeArgs = new SvnWriteArgs { Revision = targetRevision };

                    Uri url;
                    // StaticData paths are resolved under the repository's Tables folder.
                    if (path.Contains("StaticData"))
                    {
                        url = new Uri(FullRepositoryPath + "Tables/" + path);
                        isStaticData = true;
                    }
                    else
                    {
                        var pathSplitArray = path.Split('/');
                        // Drops the last character of FullRepositoryPath, which the code treats as
                        // a trailing slash.
                        var localPath = FullRepositoryPath.Remove(FullRepositoryPath.Length - 1);
                        var serverRelative = new Uri(path, UriKind.Relative);
                        // If the base URL already ends with the path's first segment, relative
                        // resolution replaces that last base segment: base ".../repo/Scripts" and
                        // path "Scripts/a.sql" give ".../repo/Scripts/a.sql" without repeating the
                        // folder.
                        if (localPath.EndsWith(pathSplitArray[0]))
                        {
                            Uri.TryCreate(new Uri(FullRepositoryPath.Remove(FullRepositoryPath.Length - 1)), serverRelative, out url);
                        }
                        else
                        {
                            var pathUri = new Uri(FullRepositoryPath);
                            // Otherwise the relative path is appended to the full repository URL
                            // with remote delimiters.
                            url = new Uri(PathHelper.Combine(pathUri.AbsoluteUri, serverRelative.OriginalString, PathNormalizeType.RemoteDelimiter));
                        }
                    }

                    var svnUriTarget = new SvnUriTarget(url, targetRevision);
                    // The local copy mirrors the formatted path in lower case under the temporary
                    // folder, with StaticData files placed under a Tables subfolder.
                    var temporaryPath = isStaticData
                        ? $@"{temporaryFolderPath}\Tables\{PathHelper.Normalize(path, PathNormalizeType.LowerCase)}"
                        : $@"{temporaryFolderPath}\{PathHelper.Normalize(path, PathNormalizeType.LowerCase)}";
                    PathHelper.CreateFolderForPath(temporaryPath);
                    // FileMode.CreateNew throws if the file exists, so any earlier copy is deleted
                    // first.
                    if (File.Exists(temporaryPath))
                    {
                        File.Delete(temporaryPath);
                    }
                    using (FileStream file = new FileStream(temporaryPath, FileMode.CreateNew))
                    {
                        SubversionImplementor.SvnClient.Write(svnUriTarget, file, writeArgs);
                    }

                    if (isStaticData)
                    {
                        // Only the first changed path ending in .zip is fetched; it uses the same
                        // writeArgs and therefore the same target revision, including the
                        // one-revision step back for deletions.
                        var zip = evArgs.ChangedPaths.Where(changedPath => changedPath.Path.EndsWith(".zip")).FirstOrDefault();
                        if (zip != null)
                        {
                            var zipPath = FormatItemPath(zip.Path);
                            var liveUriTarget = new SvnUriTarget(new Uri(FullRepositoryPath + "Tables/" + zipPath), targetRevision);
                            var temporaryZipPath = $@"{temporaryFolderPath}\Tables\{PathHelper.Normalize(zipPath, PathNormalizeType.LowerCase)}";
                            PathHelper.CreateFolderForPath(temporaryZipPath);
                            if (File.Exists(temporaryZipPath))
                            {
                                File.Delete(temporaryZipPath);
                            }
                            using (FileStream file = new FileStream(temporaryZipPath, FileMode.CreateNew))
                            {
                                SubversionImplementor.SvnClient.Write(liveUriTarget, file, writeArgs);
                            }
                        }
                    }

                    break;
                }
            }
        }

        public ISourceControlResponse AddFolder(string localPath, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERADDFOLDERCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            // Adding needs a working copy, so a shallow checkout without a lock is tried first; if
            // there is still no working-copy root, the method returns an error without the refresh
            // in finally.
            if (SubversionImplementor.SvnClient.GetWorkingCopyRoot(LocalPath) == null)
            {
                CheckOut(false, false, "First check out", false, 10);
            }

            if (SubversionImplementor.SvnClient.GetWorkingCopyRoot(LocalPath) == null)
            {
                cr.AddError(Resources.SVNCOULDNTADDFOLDERWORKINGCOPY, LocalPath);
                return cr;
            }

            try
            {
                ValidAddFolder(localPath);
                // copy local directory first
                CopyPath(localPath, LocalPath, true);
                // The copied folder's path inside the working copy; GetNameForPath returns an
                // empty name if localPath does not exist, which makes this LocalPath itself.
                var directoryPath = Path.Combine(LocalPath, GetNameForPath(localPath));

                try
                {
                    // GetInfo succeeds only for a path Subversion already knows, in which case
                    // nothing is added or committed; a thrown exception means the folder is
                    // unversioned and is added and committed.
                    SvnInfoEventArgs info;
                    SubversionImplementor.SvnClient.GetInfo(directoryPath, out info);
                }
                catch
                {
                    SubversionImplementor.SvnClient.Add(directoryPath);
                    var commit = new SvnCommitArgs
                    {
                        LogMessage = comment
                    };
                    SubversionImplementor.SvnClient.Commit(directoryPath, commit);
                }
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNADDFOLDERFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                // The refresh is given the added path as both arguments of AddItem and runs even
                // when adding failed, with the success flag from the response.
                var updFolderInfo = new UpdatedFolderInfo(this);
                updFolderInfo.AddItem(localPath, localPath);

                RefreshAfterAddItems(new[] { updFolderInfo }, !cr.IsError);
            }

            return cr;
        }

        ISourceControlResponse ISourceControlFolder.AddFolder(string localPath, string comment)
        {
            // The explicit interface member forwards to the public AddFolder so both call paths
            // behave the same.
            return AddFolder(localPath, comment);
        }

        public ISourceControlResponse AddFile(string localPath, string comment)
        {
            return InnerAddFiles(new string[] { localPath }, comment);
        }

        ISourceControlResponse ISourceControlFolder.AddFile(string localPath, string comment
            , out ISourceControlFile addedFile)
        {
            // The interface overload with an out file is served by the base class.
            return base.AddFile(localPath, comment, out addedFile);
        }

        public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
        {
            List<string> filteredFilesPath;
            // The shared helper reports rejected paths in its own response and returns the
            // remaining ones, which are then added here; both responses are merged.
            var cr = SourceControlHelper.CheckAddingFiles(filesPaths, LocalPath, out filteredFilesPath, false);
            cr.Join(InnerAddFiles(filteredFilesPath, comment));

            return cr;
        }

        public ISourceControlResponse Delete(string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERDELETEFOLDER, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                ValidDeleteFolder();
                // Validation runs first; the actual removal goes through the two-argument Delete
                // overload with true, and its response is merged into this one.
                cr.Join(Delete(true, comment));
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNDELETEFAILED, ExceptionHelper.GetExceptionInfo(e));
            }

            return cr;
        }

        public ISourceControlResponse Clean(string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERCLEANCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                ValidCleanFolder();

                // The children are copied into an array so the loop works on a fixed snapshot
                // rather than on the live Items list.
                var itemsToClean = new SubversionControlItem[Items.Count];
                Items.CopyTo(itemsToClean, 0);

                var localPathesToDelete = new List<string>();
                var urisToDelete = new List<Uri>();

                foreach (var subItem in itemsToClean)
                {
                    // Children known locally are deleted through their local paths; the rest are
                    // deleted through their repository URIs, each group in one call.
                    if (subItem.Info.HasLocalInfo)
                    {
                        localPathesToDelete.Add(subItem.Info.Path);
                    }
                    else urisToDelete.Add(subItem.ItemInfo.Uri);
                }

                if (localPathesToDelete.Count > 0)
                {
                    Delete(localPathesToDelete, comment);
                }
                if (urisToDelete.Count > 0)
                {
                    Delete(urisToDelete, comment);
                }

            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNCLEANFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                RefreshAfterCleanFolder(!cr.IsError);
            }
            return cr;
        }

        public ISourceControlItem Find(string path)
        {
            return SourceControlHelper.Find(path, RepositoryPath, Items);
        }

        public ISourceControlResponse AddProject(string name, string comment, string projectId)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERADDFOLDERCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            try
            {
                var args = new SvnCreateDirectoryArgs();
                args.LogMessage = "Creating directory " + name;
                // The new directory is created directly in the repository under this folder's URL,
                // with a generated log message; no working copy is involved.
                SubversionImplementor.SvnClient.RemoteCreateDirectory(new Uri(PathHelper.Combine(FullRepositoryPath, name, PathNormalizeType.RemoteDelimiter)), args);
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNADDFOLDERFAILED, ExceptionHelper.GetExceptionInfo(e));
            }

            return cr;
        }

        /// <summary>
        /// Deletes the folder from the repository
        /// </summary>
        public ISourceControlResponse DeleteProject()
        {
            var cr = new SourceControlResponse();
            try
            {
                // Removes this folder's URL from the repository in one server-side commit.
                SubversionImplementor.SvnClient.RemoteDelete(new Uri(FullRepositoryPath), new SvnDeleteArgs { LogMessage = "Deleting directory " + Name });
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNDELETEFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            return cr;
        }

        public void SetLocalPath(string localPath, bool recursive)
        {
            // The stored path is upper-cased and has no trailing backslash; InnerAddFiles and
            // CopyPath compare against it without regard to case.
            var normalizedLocalPath = PathHelper.Normalize(localPath
                , PathNormalizeType.LocalDelimiter
                | PathNormalizeType.RightTrim
                | PathNormalizeType.UpperCase);

            m_localPath = normalizedLocalPath;
        }
        #endregion Interface ISourceControlFolder members


        /// <summary>
        /// Gets the local path.
        /// </summary>
        /// <value> The local path. </value>
        public string LocalPath
        {
            get
            {
                // An empty string counts as unset, the same as null.
                if (string.IsNullOrEmpty(m_localPath))
                {
                    return GetLocalPath();
                }
                return m_localPath;
            }
        }


        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value> The items. </value>
        public ISourceControlItemList Items
        {
            get
            {
                // LoadItems runs on every read, so the first access loads the children and the
                // field is returned afterwards.
                LoadItems();
                return m_items;
            }
            set
            {
                // The value must be a SourceControlItemList; any other ISourceControlItemList
                // makes this cast throw InvalidCastException.
                SetItems((SourceControlItemList)value);
            }
        }

        #region Folder's properties

        public bool LoadItemsRecursive { get { return m_isLoadItemsRecursive; } set { m_isLoadItemsRecursive = value; } }

        public string GetRootRepoPath
        {
            get
            {
                // Root path in "$/branch" form built from the implementor's active branch.
                return @"$/" + Implementor.Activebranch;
            }
        }

        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            // An obsolete folder is rejected before any work is done.
            CheckObsoleteStatus();
            if (needRefresh)
            {
                Refresh(true);
            }

            // Children's statuses are combined with bitwise OR starting from Free, so an empty
            // folder reports Free; the loop stops as soon as the combined value equals NotFree,
            // and needRefresh is passed on to every child checked.
            SourceControlLockStatus status = SourceControlLockStatus.Free;
            foreach (var item in Items)
            {
                status |= item.GetLockStatus(needRefresh);
                if (status == SourceControlLockStatus.NotFree)
                {
                    break;
                }
            }
            return status;
        }

        #endregion Folder's properties

        protected override SourceControlItemList GetListInstance()
        {
            // Supplies the Subversion item list type, owned by this folder.
            return new SubversionControlItemList(this);
        }

        #region private members

        /// <summary>
        /// Shared by AddFile and AddFiles: checks for a working copy, filters invalid files, skips
        /// already versioned files, copies outside files into the working copy, then adds and
        /// commits everything left in one commit.
        /// </summary>
        private ISourceControlResponse InnerAddFiles(IEnumerable<string> localPaths, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERADDFILESCALL, RepositoryPath));
            var cr = new SourceControlResponse();
            List<UpdatedFolderInfo> updatedFolders = new List<UpdatedFolderInfo>();
            // Without a working-copy root there is nothing to add into, so the method returns
            // before the try and its refresh.
            if (SubversionImplementor.SvnClient.GetWorkingCopyRoot(LocalPath) == null)
            {
                cr.AddError(Resources.SVNCOULDNTADDFILESWORKINGCOPY, LocalPath);
                return cr;
            }

            try
            {
                // An empty list is only a warning; the return inside try still runs the refresh in
                // finally, with false because no folder was recorded.
                if (new List<string>(localPaths).Count <= 0)
                {
                    cr.AddWarning(Resources.SVNADDFILESFAILED, Resources.SVNEMPTYLOCALPATHSLIST);
                    return cr;
                }
                ValidActivationAndNotObsolete();

                var filteredLocalPaths = new List<string>(localPaths);

                // Invalid paths are removed from filteredLocalPaths in place and reported as
                // errors, and the rest continue.
                cr.Join(FilterAddingFiles(filteredLocalPaths));

                var filesToCommitPaths = new List<string>();
                foreach (var localPath in filteredLocalPaths)
                {
                    try
                    {
                        // If GetInfo succeeds, the file is already under version control and is
                        // skipped; only paths that make it throw reach the copy step below.
                        SvnInfoEventArgs info;
                        SubversionImplementor.SvnClient.GetInfo(localPath, out info);
                        continue;
                    }
                    catch { }
                    // copy local file first if it is not located in working copy folder.
                    if (localPath.IndexOf(LocalPath, StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        CopyPath(localPath, LocalPath, false);
                        filesToCommitPaths.Add(Path.Combine(LocalPath, GetNameForPath(localPath)));
                    }
                    else
                        filesToCommitPaths.Add(localPath);
                }

                foreach (var fileToCommitPath in filesToCommitPaths)
                {
                    SubversionImplementor.SvnClient.Add(fileToCommitPath);
                }
                if (filesToCommitPaths.Count > 0)
                {
                    var commitArgs = new SvnCommitArgs
                    {
                        LogMessage = comment
                    };
                    // All paths go out in a single commit with the given comment.
                    SubversionImplementor.SvnClient.Commit(filesToCommitPaths, commitArgs);
                }
                // The folder is recorded only when every step succeeded, so the refresh below gets
                // true only in that case.
                updatedFolders.Add(new UpdatedFolderInfo(this));
            }
            catch (Exception e)
            {
                cr.AddError(Resources.SVNADDFILESFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                RefreshAfterAddItems(updatedFolders, updatedFolders.Count > 0);
            }

            return cr;
        }

        private SourceControlResponse FilterAddingFiles(IList<string> localPaths)
        {
            var tempcr = new SourceControlResponse();
            var counter = 0;
            // The counter advances only on success; after a removal the next path moves into the
            // same index. For a, b, c with b invalid: a passes, b is removed, and c is then
            // checked at index 1.
            while (counter < localPaths.Count)
            {
                try
                {
                    var file = localPaths[counter];
                    ValidAddFile(file);
                    counter++;
                }
                catch (FileSystemException fsEx)
                {
                    localPaths.RemoveAt(counter);
                    tempcr.AddError(Resources.SVNADDFILEFAILED, ExceptionHelper.GetExceptionInfo(fsEx));
                }
            }
            return tempcr;
        }

        private ISourceControlResponse GetResponseForGetFolderWithOutOverwrite(string localPath
            , bool recursive)
        {
            var cr = new SourceControlResponse();
            GetResponseForGetFolderWithOutOverwrite(this, localPath, recursive, ref cr);
            return cr;
        }

        /// <summary>
        /// Walks the folder's children against localPath and adds an error for each target path
        /// that already exists as a file or directory; when recursive, subfolders are descended
        /// into instead of being checked themselves.
        /// </summary>
        private static void GetResponseForGetFolderWithOutOverwrite(ISourceControlFolder folder
            , string localPath, bool recursive
            , ref SourceControlResponse response)
        {
            foreach (var item in folder.Items)
            {
                var path = PathHelper.Combine(localPath, item.Name);
                if (item is SubversionControlFolder && recursive)
                {
                    GetResponseForGetFolderWithOutOverwrite(item as SubversionControlFolder
                        , path, true, ref response);
                }
                else if (File.Exists(path) || Directory.Exists(path))
                {
                    response.AddError(Resources.SVNFILEEXISTS, path);
                }
            }
        }

        private void CopyPath(string sourcePath, string destinationPath, bool recursive)
        {
            var name = GetNameForPath(sourcePath);
            var destinationDirectoryPath = PathHelper.Combine(destinationPath, name);

            // A source path that already contains the destination, ignoring case, is treated as
            // being inside it, and nothing is copied.
            if (sourcePath.IndexOf(destinationPath, StringComparison.OrdinalIgnoreCase) >= 0)
                return;

            if (Directory.Exists(sourcePath))
            {
                if (!Directory.Exists(destinationDirectoryPath))
                {
                    Directory.CreateDirectory(destinationDirectoryPath);
                }

                var directoryInfo = new DirectoryInfo(sourcePath);
                foreach (var file in directoryInfo.GetFiles())
                {
                    // Files in a folder are copied without overwrite, so an existing file of the
                    // same name makes FileInfo.CopyTo throw.
                    file.CopyTo(Path.Combine(destinationDirectoryPath, file.Name));
                }

                if (recursive)
                {
                    foreach (var directory in directoryInfo.GetDirectories())
                    {
                        // Each subfolder is copied into the new destination folder, which becomes
                        // the destination for the next level.
                        CopyPath(directory.FullName, destinationDirectoryPath, recursive);
                    }
                }
            }
            else if (File.Exists(sourcePath))
            {
                var fileInfo = new FileInfo(sourcePath);
                // A single file is copied to destination\name and replaces any existing file.
                fileInfo.CopyTo(destinationDirectoryPath, true);
            }

        }

        private static String GetNameForPath(string path)
        {
            // Works only for paths that exist; a missing path yields an empty name.
            if (Directory.Exists(path))
            {
                return new DirectoryInfo(path).Name;
            }
            else if (File.Exists(path))
            {
                return new FileInfo(path).Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Locks or unlocks the folder's files that exist on disk, one Subversion call per folder;
        /// subfolders are handled by their own recursive calls before this folder's batch.
        /// </summary>
        private void LockUnlockFolder(SubversionControlItem folderItem, string comment, bool recursive, bool setLock)
        {
            var filesToLock = new List<string>();
            foreach (var item in (folderItem as SubversionControlFolder).Items)
            {
                var properLocalPath = (folderItem as SubversionControlFolder).LocalPath;
                if (item is SubversionControlFile)
                {
                    var fileLocalPath = Path.Combine(properLocalPath, item.Name);
                    // Files known to Subversion but absent locally are left out, since locking
                    // works on working-copy paths.
                    if (File.Exists(fileLocalPath))
                    {
                        filesToLock.Add(fileLocalPath);
                    }
                }

                if (recursive && item is SubversionControlFolder)
                {
                    LockUnlockFolder((SubversionControlItem)item, comment, recursive, setLock);
                }
            }
            try
            {

                if (filesToLock.Count > 0)
                {
                    if (setLock)
                        SubversionImplementor.SvnClient.Lock(filesToLock, comment);
                    else
                        SubversionImplementor.SvnClient.Unlock(filesToLock);
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error in SVN LockUnlockFolder method : {ex.Message}");
            }
        }

        private bool IsWorkingCopy(string path)
        {
            // A path counts as a working copy when Subversion can map it to a repository URI.
            return SubversionImplementor.SvnClient.GetUriFromWorkingCopy(path) != null;
        }

        /// <summary>
        /// Reduces a repository path to the part used as a key: from "CustomScripts" onward when
        /// present, otherwise the last two segments. "/trunk/Tables/StaticData/a.xml" gives
        /// "StaticData/a.xml", and "/a" gives "/a" because its first segment is empty.
        /// </summary>
        private string FormatItemPath(string path)
        {
            var formattedPath = string.Empty;
            if (path.Contains("CustomScripts"))
            {
                formattedPath = path.Substring(path.IndexOf("CustomScripts", StringComparison.Ordinal));
            }
            else
            {
                var segments = path.Split('/');
                if (segments.Length > 1)
                {
                    formattedPath = segments[segments.Length - 2] + "/" + segments[segments.Length - 1];
                }
                else
                    formattedPath = path;
            }
            return formattedPath;
        }
        #endregion private members
    }
}
