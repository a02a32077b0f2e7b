using System;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.Logging;
using System.IO;
using SelsaRen.SourceControl.Subversion.Internals;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Represents a concrete Subversion control file
    /// </summary>
    public class SubversionControlFile :
        SubversionControlItem,
        ISourceControlFile
    {
        #region Constructors

        internal SubversionControlFile(SvnTarget item, SubversionItemInfo itemInfo, SourceControlImplementor implementor, ISourceControlFolder parent)
            : base(item, itemInfo, implementor, parent)
        { }

        #endregion

        #region ISourceControlFile methods implementation

        /// <summary>
        /// Performs a check out of file from subversion control
        /// </summary>
        /// <param name="setLock">Determine if an exclusive lock is set</param>
        /// <param name="comment">Comment is associated with the lock, leave empty if no lock</param>
        /// <param name="overwrite">Indicates whether automatically prevent overwrite of local modified files.</param>
        /// <returns>Subversion operation result</returns>
        public ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERCHECKOUTCALL, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // Validation may change setLock, so the lock decision below uses the adjusted
                // value.
                response.Join(ValidCheckOutFile(ref setLock, overwrite));

                // Any existing lock token on the item blocks checkout, whoever owns it.
                if (ItemInfo.Lock != null &&
                    ItemInfo.Lock.Token != null)
                {
                    throw new OperationException(Resources.SVNCOULDNTCHECKOUTLOCKEDFILE, RepositoryPath);
                }

                //If destination doesn't exists, and doesn't even working copy checkout file
                if (!IsWorkingCopy(Parent.LocalPath))
                {
                    // An empty-depth checkout makes the parent a working copy without pulling
                    // sibling files; the Update then fetches just this file.
                    SvnCheckOutArgs checkApparms = new SvnCheckOutArgs
                    {
                        Depth = SvnDepth.Empty
                    };

                    SubversionImplementor.SvnClient.CheckOut(
                        ParentFolder.ItemInfo.Uri,
                        ParentFolder.LocalPath,
                        checkApparms);
                }

                SubversionImplementor.SvnClient.Update(LocalPath, out _);

                if (setLock)
                {
                    SubversionImplementor.SvnClient.Lock(LocalPath, comment);
                }
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                // Runs even on failure so cached state always reflects the attempt; success is
                // passed as a flag.
                RefreshAfterCheckOutFile(setLock, comment, !response.IsError);
            }

            return response;
        }

        /// <summary>
        /// Performs an update by to the latest version of file from subversion control
        /// </summary>
        /// <param name="overwrite">If true, will override the local file</param>
        /// <returns>The result of the source control get operation</returns>
        public ISourceControlResponse Get(bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETCALL, RepositoryPath));
            // Get is a checkout with no lock and no comment.
            return CheckOut(false, null, overwrite);
        }

        /// <summary>
        /// Unlocks local file and if it's requested removes it from local control 
        /// </summary>
        /// <param name="action">Action on successfull undo checkout</param>
        /// <returns>The result of the undo check out operation</returns>
        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERUNDOCHECKOUT, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // Only a lock held by the current login is released; another user's lock is left
                // in place.
                if (IsLocked &&
                    LockedBy == SubversionImplementor.LoginName)
                {
                    SubversionImplementor.SvnClient.Unlock(LocalPath);
                }

                // The local file is deleted only for this action and only if it exists.
                if (action == SourceControlUndoCheckoutAction.Delete && File.Exists(LocalPath))
                {
                    File.Delete(LocalPath);
                }
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNUNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                RefreshAfterUndoCheckoutFile(!response.IsError);
            }

            return response;
        }

        /// <summary>
        /// Performs a check in to the subversion control if there are changes
        /// </summary>
        /// <param name="keepLock">Determine if the lock should remain</param>
        /// <param name="comment">Comment on the checkin</param>
        /// <returns>The result of the source control check in operation</returns>
        public ISourceControlResponse CheckIn(bool keepLock, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERCHECKINCALL, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // Nothing is committed when the file is already checked in, yet the response still
                // holds no error.
                if (ValidCheckInFile() != SourceControlLockStatus.Free)
                {
                    SvnCommitArgs parameters = new SvnCommitArgs
                    {
                        LogMessage = comment,
                        KeepLocks = keepLock
                    };

                    SubversionImplementor.SvnClient.Commit(LocalPath, parameters);
                }
            }
            catch (SvnIllegalTargetException ex)
            {
                response.AddError(Resources.SVNCHECKINFILENOTWORKINGCOPY, LocalPath, (ex.InnerException ?? ex).Message);
            }
            catch (SvnFileSystemOutOfDateException)
            {
                // An out-of-date file is a warning, so the refresh below still treats the check-in
                // as successful.
                response.AddWarning(Resources.SVNCHECKINCONFLICT, LocalPath);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNCHECKINFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                // keepLock is passed so the cached lock state matches what the commit kept.
                RefreshAfterCheckInFile(keepLock, !response.IsError);
            }

            return response;
        }

        /// <summary>
        /// Gets the file from the repository wich lebel is passed
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="localPath">Destination path where the file should be exported</param>
        /// <param name="overwrite">Indicates whether automatically prevent overwrite of local modified files</param>
        /// <returns>The result of source control get by label operation</returns>
        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETBYLABELCALL, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // The export goes to the file's name under localPath, not to its working copy
                // path.
                var destinationPath = PathHelper.Combine(localPath, this.Name);
                // The label's version number selects which revision is exported.
                var label = ValidGetByLabelFile(localPath, labelName, overwrite);

                SvnExportArgs parameters = new SvnExportArgs
                {
                    Overwrite = overwrite,
                    Revision = label.VersionNumber
                };

                SubversionImplementor.SvnClient.Export(Item, destinationPath, parameters);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNGETBYLABELFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }

            return response;
        }

        /// <summary>
        /// Gets the file from the repository wich version is passed
        /// </summary>
        /// <param name="version">File's version</param>
        /// <param name="localPath">Destination path where the file should be exported</param>
        /// <param name="overwrite">Indicates whether automatically prevent overwrite of local modified files</param>
        /// <returns>The result of source control get by version operation</returns>
        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETBYVERSIONCALL, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                var destinationPath = PathHelper.Combine(localPath, this.Name);

                ValidGetByVersionFile(localPath, overwrite);

                SvnExportArgs parameters = new SvnExportArgs
                {
                    Overwrite = overwrite,
                    Revision = version.VersionNumber
                };

                SubversionImplementor.SvnClient.Export(Item, destinationPath, parameters);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNGETBYVERSIONFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }

            return response;
        }

        /// <summary>
        /// Performs an update by to the latest version of file from subversion control
        /// </summary>
        /// <param name="localPath">Destination path where the file should be exported</param>
        /// <param name="overwrite">Indicates whether automatically prevent overwrite of local modified files</param>
        /// <returns>The result of the source control get latest version operation</returns>
        public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERGETLATESTVERSION, RepositoryPath));
            // Uses this item's current Version, so "latest" is as fresh as the item's cached info.
            return GetByVersion(Version, localPath, overwrite);
        }

        /// <summary>
        /// Removes a file from source control repository
        /// </summary>
        /// <param name="comment">Comment</param>
        /// <returns>Subversion operation result</returns>
        public ISourceControlResponse Delete(string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERDELETEFILE, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                ValidDeleteFile();
                // Validation runs first; any exception it throws becomes an error response and
                // nothing is deleted.
                response.Join(Delete(true, comment));
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNDELETEFILEFAILED, RepositoryPath, ExceptionHelper.GetExceptionInfo(ex));
            }

            return response;
        }

        #endregion

        #region ISourceControlObjectState properties implementation

        /// <summary>
        /// Gets the surce control lock status of the item
        /// </summary>
        /// <param name="needRefresh">Determine if the status should be updated</param>
        /// <returns>Lock status</returns>
        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            //subversion purpose check
            CheckObsoleteStatus();

            if (needRefresh)
            {
                Refresh(true);
            }

            LoadLockInfo();

            return m_lockStatus;
        }

        #endregion

        #region ISourceControlFile properties implementation

        /// <summary>
        /// Gets local path pointing to actual item location
        /// </summary>
        public string LocalPath => GetLocalPath();

        /// <summary>
        /// Gets a comment associated with the item lock
        /// </summary>
        public string LockComment
        {
            get
            {
                CheckObsoleteStatus();
                LoadLockInfo();
                return m_lockComment;
            }
        }

        /// <summary>
        /// Determine if the file has a working copy
        /// </summary>
        /// <param name="path">File path</param>
        public bool IsWorkingCopy(string path)
        {
            // A path counts as a working copy when SharpSvn can map it back to a repository URI.
            return SubversionImplementor.SvnClient.GetUriFromWorkingCopy(path) != null;
        }

        #endregion
    }
}   
