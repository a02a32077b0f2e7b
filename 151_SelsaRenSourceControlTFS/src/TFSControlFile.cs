namespace SelsaRen.SourceControl.TFS
{
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.SourceControl;
    using SelsaRen.Common.SourceControl.Comparers;
    using SelsaRen.Common.SourceControl.Helpers;
    using SelsaRen.Common.SourceControl.Interfaces;
    using SelsaRen.Common.SourceControl.Interfaces.Actions;
    using SelsaRen.Common.SourceControl.Interfaces.Exceptions;
    using SelsaRen.Common.SourceControl.Exceptions;
    using Microsoft.TeamFoundation.VersionControl.Client;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.SourceControl.Interfaces.Helpers;
    using File = System.IO.File;
    using SelsaRen.Common.SourceControl.Helpers.Types;
    using SelsaRen.Common.Shared;
    using SelsaRen.Common.Shared.Helpers;

    ///<summary>Class presenting SourceControl file.</summary>
    public class TFSControlFile : TFSControlItem, ISourceControlFile
    {
        #region Constructors

        ///<summary>Initializes a file.</summary>
        internal TFSControlFile(Item item, TFSControlImplementor implementor, TFSControlFolder parent):base(item, implementor, parent)
        {
        }

        ///<summary>Make a file instance</summary>
        internal TFSControlFile(string itemName, string itemUrl, SourceControlImplementor implementor, ISourceControlFolder parent):base(itemName, itemUrl, implementor, parent)
        {
        }

        #endregion Constructors

        #region Methods

        #region ISourceControlFile Members

        ///<summary> Checks out the file from the source control system.</summary>
        ///<param name="setLock">A value that indicates whether the action should perform locking to the file.</param>
        ///<param name="comment">A comment which will be applied to the file during check out.</param>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
        {
            // The same trace text is written on entry and again in the outer finally, so a log
            // reader can pair the exit with its arguments.
            String format = String.Format("RepositoryPath '{0}', SetLock '{1}', Comment '{2}', Overwrite '{3}'", RepositoryPath, setLock, comment, overwrite);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                TFSControlResponse action = new TFSControlResponse();
                bool lockTaken = false;
                try
                {
                    // ValidCheckOutFile takes setLock by reference and may clear it; everything
                    // below, including the lock release and the refresh, uses the value it leaves.
                    action.Join(ValidCheckOutFile(ref setLock, overwrite));
                    // A fresh TFSImplementor.Response collects messages raised by the workspace
                    // during this call; the finally joins it into the result and resets it to
                    // null, so it must be set before any workspace call.
                    TFSImplementor.Response = new SourceControlResponse();
                    if (setLock)
                    {
                        // The message format is set only around SetLock so that workspace messages
                        // raised by the lock are worded as lock messages; it is cleared at once so
                        // later calls do not reuse it.
                        TFSImplementor.ResponseMessageFormat = Properties.Resources.SETLOCKEXECUTED;
                        TFSImplementor.Workspace.SetLock(FullRepositoryPath, Microsoft.TeamFoundation.VersionControl.Client.LockLevel.CheckOut);
                        TFSImplementor.ResponseMessageFormat = null;
                        // lockTaken records that this call placed the lock itself, so the finally
                        // releases only a lock it took and never one held before.
                        lockTaken = true;
                    }
                    string localPath = LocalPath;
                    // With overwrite the local copy is deleted first, so the following Get writes
                    // a fresh file instead of keeping a modified one.
                    if (overwrite && File.Exists(localPath))
                    {
                        IOHelper.DeleteFile(localPath);
                    }
                    // errorOnFileExist is false here: an existing local file without overwrite is
                    // not an error during checkout, the get just returns without downloading.
                    action.Join(Get(overwrite, false));
                    // The edit is pended only when every step so far succeeded, so a failed
                    // download never leaves a pending change behind.
                    if (!action.IsError)
                    {
                        TFSImplementor.Workspace.PendEdit(FullRepositoryPath);
                    }
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    // An obsolete object is reported to the caller as an exception rather than
                    // folded into the response, so the caller can reactivate it.
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.CHECKOUTFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    action.AddError(errorMessage, exceptionInfo);
                }
                finally
                {
                    // Workspace messages are joined before the lock check, so errors they carry
                    // also count towards releasing the lock.
                    action.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;
                    // Rolls back the lock taken above when any part of the checkout failed, so a
                    // failed checkout does not leave the file locked.
                    if (lockTaken && action.IsError)
                    {
                        TFSImplementor.ResponseMessageFormat = Properties.Resources.RELEASELOCKEXECUTED;
                        action.Join(UnlockItems(new string[] { FullRepositoryPath }));
                        TFSImplementor.ResponseMessageFormat = null;
                    }
                    // Runs on success and failure alike; the last argument tells the refresh
                    // whether the checkout took effect.
                    RefreshAfterCheckOutFile(setLock, comment, !action.IsError);
                }
                Logger.Trace("Response '{0}'", new object[] { action });
                return action;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite) [TFSControlFile]" });
            }
        }

        ///<summary> Gets the file from the source control system.</summary>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse Get(bool overwrite)
        {
            ISourceControlResponse response = new SourceControlResponse();
            
            // Collects workspace messages for the inner Get; the finally merges them and always
            // clears the shared slot, even when Get throws.
            TFSImplementor.Response = new SourceControlResponse();

            try
            {
                // errorOnFileExist is true, so an existing local file without overwrite is
                // reported as an error here, unlike during checkout.
                response.Join(Get(overwrite, true));
            }
            finally
            {
                response.Join(TFSImplementor.Response);
                TFSImplementor.Response = null;
            }
            
            return response;
        }

        ///<summary> Undo checks out the file. </summary>
        ///<param name="action">An action on the object.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
        {
            String format = String.Format("RepositoryPath '{0}', Action '{1}'", RepositoryPath, action);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    // Undoing a file that is not checked out is an error, reported through the
                    // response by the catch below.
                    if (!IsCheckedOut())
                    {
                        throw new OperationException(string.Format(Properties.Resources.FILENOTCHECKOUTED, RepositoryPath));
                    }
                    ValidUndoCheckOutFile();
                    TFSImplementor.Response = new SourceControlResponse();
                    // A pending edit is added on an existing local file before the undo, so the
                    // undo below has a pending change to revert.
                    if (File.Exists(LocalPath))
                    {
                        TFSImplementor.Workspace.PendEdit(FullRepositoryPath);
                    }
                    // The second argument keeps the local file only for KeepLocalFile; for the
                    // other actions the workspace may restore the server copy.
                    TFSImplementor.Workspace.Undo(new string[] { FullRepositoryPath }, action == SourceControlUndoCheckoutAction.Leave);
                    // For MakeLocalFileReadOnly the local file is removed after the undo instead
                    // of being kept.
                    if (action == SourceControlUndoCheckoutAction.Delete && File.Exists(LocalPath))
                    {
                        IOHelper.DeleteFile(LocalPath);
                    }
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.UNDOCHECKOUTFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                finally
                {
                    // The refresh runs whatever the outcome; the argument says whether the undo
                    // succeeded.
                    RefreshAfterUndoCheckoutFile(!response.IsError);
                }

                // The slot can still be null when the exception came before it was set, so it is
                // joined only when present.
                if (TFSImplementor.Response != null)
                {
                    response.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;
                }

                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action) [TFSControlFile]" });
            }
        }

        ///<summary>Checks in the file.</summary>
        ///<param name="keepLock">A value that indicates whether the action should keep lock on the file after check-in.</param>
        ///<param name="comment">A comment which will be applied to the file during check in.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse CheckIn(bool keepLock, string comment)
        {
            String format = String.Format("RepositoryPath '{0}', KeepLock '{1}', Comment '{2}'", RepositoryPath, keepLock, comment);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse CheckIn(bool keepLock, string comment) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                SourceControlResponse response = new SourceControlResponse();
                try
                {
                    if (!IsCheckedOut())
                    {
                        throw new OperationException(string.Format(Properties.Resources.FILENOTCHECKOUTED, RepositoryPath));
                    }
                    ValidCheckInFile();
                    // With no local file there is nothing to check in, so the pending change is
                    // undone instead (line 264).
                    if (File.Exists(LocalPath))
                    {
                        TFSImplementor.Workspace.PendEdit(FullRepositoryPath);
                        // keepLock is dropped when the file is not locked, so a lock is never
                        // placed after check-in on a file that had none.
                        if (!IsLocked)
                        {
                            keepLock = false;
                        }

                        TFSImplementor.Response = new SourceControlResponse();
                        response.Join(CheckIn(FullRepositoryPath, RecursionType.None, comment));
                        if (response.IsError)
                        {
                            // On a failed check-in the method returns early; the finally still
                            // refreshes and merges workspace messages into this response.
                            return response;
                        }
                        if (keepLock)
                        {
                            // After check-in the file has no pending change, so a new edit is
                            // pended before re-applying the checkout lock.
                            TFSImplementor.Workspace.PendEdit(FullRepositoryPath);
                            TFSImplementor.Workspace.SetLock(FullRepositoryPath, Microsoft.TeamFoundation.VersionControl.Client.LockLevel.CheckOut);
                        }
                    }
                    else
                    {
                        // The result of this nested undo is not joined into the check-in response;
                        // it also uses and clears TFSImplementor.Response.
                        UndoCheckOut(SourceControlUndoCheckoutAction.Revert);
                    }
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.CHECKINFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                finally
                {
                    // Uses keepLock as possibly cleared above, so the refresh sees whether a lock
                    // really remains.
                    RefreshAfterCheckInFile(keepLock, !response.IsError);
                    if (TFSImplementor.Response != null)
                    {
                        response.Join(TFSImplementor.Response);
                        TFSImplementor.Response = null;
                    }
                }
                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse CheckIn(bool keepLock, string comment) [TFSControlFile]" });
            }
        }

        ///<summary> Gets the file by it's label.</summary>
        ///<param name="labelName">A name of the label by which the file should be got.</param>
        ///<param name="localPath">A local folder path in which the file should be located.</param>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
        {
            String format = String.Format("RepositoryPath '{0}', LabelName '{1}', LocalPath '{2}', Overwrite '{3}'", RepositoryPath, labelName, localPath, overwrite);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    ISourceControlLabel label = ValidGetByLabelFile(localPath, labelName, overwrite);
                    // The label's version number is read as a changeset number; the cast to int
                    // limits it to the Int32 range.
                    ChangesetVersionSpec changesetVersionSpec = new ChangesetVersionSpec((int)label.VersionNumber);
                    string fullRepositoryPath = FullRepositoryPath;
                    // The item is looked up at latest by its current path, then fetched again by
                    // its id at the labelled changeset, so a file renamed or moved since then is
                    // fetched from the path it had at that changeset.
                    Item item = TFSImplementor.VersionControl.GetItem(fullRepositoryPath, VersionSpec.Latest);
                    if (item != null)
                    {
                        item = TFSImplementor.VersionControl.GetItem(item.ItemId, changesetVersionSpec.ChangesetId);
                        // If either lookup finds nothing the current path is used unchanged.
                        if (item != null)
                        {
                            fullRepositoryPath = item.ServerItem;
                        }
                    }
                    
                    TFSImplementor.Response = new SourceControlResponse();
                    // The target is localPath joined with the file name using backslashes, for
                    // example "C:\out" and "a.sql" give "C:\out\a.sql".
                    response.Join(Get(fullRepositoryPath, RecursionType.None, changesetVersionSpec, SelsaRen.Common.SourceControl.Helpers.PathHelper.Combine(localPath, Name, PathNormalizeType.LocalDelimiter), overwrite));
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.GETBYLABELFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                // Merged after the catch as well, so messages raised before a failure are still
                // returned.
                if (TFSImplementor.Response != null)
                {
                    response.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;
                }

                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite) [TFSControlFile]" });
            }
        }

        ///<summary> Gets the file by it's version. </summary>
        ///<param name="version">A version of the file.</param>
        ///<param name="localPath">A local folder path in which the file should be located.</param>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
        {
            String format = String.Format("RepositoryPath '{0}', LocalPath '{1}', Overwrite '{2}', Version '{3}'", RepositoryPath, localPath, overwrite, version);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite) [TFSControlFile]");
            Logger.Trace(format);
            try
            {
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    ValidGetByVersionFile(localPath, overwrite);
                    TFSImplementor.Response = new SourceControlResponse();
                    // Same changeset mapping and path resolution as in GetByLabel; the version
                    // number is cast to int.
                    ChangesetVersionSpec changesetVersionSpec = new ChangesetVersionSpec((int)version.VersionNumber);
                    string fullRepositoryPath = FullRepositoryPath;
                    Item item = TFSImplementor.VersionControl.GetItem(fullRepositoryPath, VersionSpec.Latest);
                    if (item != null)
                    {
                        item = TFSImplementor.VersionControl.GetItem(item.ItemId, changesetVersionSpec.ChangesetId);
                        if (item != null)
                        {
                            fullRepositoryPath = item.ServerItem;
                        }
                    }
                   
                    response.Join(Get(fullRepositoryPath, RecursionType.None, changesetVersionSpec, SelsaRen.Common.SourceControl.Helpers.PathHelper.Combine(localPath, Name, PathNormalizeType.LocalDelimiter), overwrite));
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.GETBYVERSIONFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                if (TFSImplementor.Response != null)
                {
                    response.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;
                }
                
                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite) [TFSControlFile]" });
            }
        }

        ///<summary> Gets the file from it's latest version. </summary>
        ///<param name="localPath">A local folder path in which the file should be located.</param>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
        {
            String format = String.Format("RepositoryPath '{0}', LocalPath '{1}', Overwrite '{2}'", RepositoryPath, localPath, overwrite);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetLatestVersion(string localPath, bool overwrite) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    ValidGetByVersionFile(localPath, overwrite);
                    TFSImplementor.Response = new SourceControlResponse();

                    // GetAttributes throws when localPath does not exist; the catch turns that
                    // into a failed response.
                    FileAttributes fileAttributes = File.GetAttributes(localPath);
                    // The caller's path is kept as the copy target, because localPath may be
                    // replaced with the workspace path below.
                    string pathToCopy = localPath;

                    if ((fileAttributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        // When a folder is given, the server item is looked up by the workspace
                        // local path of this file.
                        localPath = LocalPath;
                    }
                    // An empty path here returns a warning, not an error, and the file is not
                    // downloaded.
                    if (string.IsNullOrEmpty(localPath))
                    {
                        response.AddWarning(Properties.Resources.FILE_DOESNT_EXIST + Name);
                        response.Join(TFSImplementor.Response);
                        return response;
                    }

                    // The latest version is always downloaded into the workspace location first,
                    // then copied to the requested folder.
                    TFSImplementor.VersionControl.GetItem(localPath, VersionSpec.Latest).DownloadFile(LocalPath);
                    
                    string filename = Path.GetFileName(LocalPath);
                    // The copy overwrites an existing target file, whatever the overwrite argument
                    // says.
                    File.Copy(LocalPath ,SelsaRen.Common.SourceControl.Helpers.PathHelper.Combine(PathNormalizeType.LocalDelimiter, pathToCopy, filename), true);

                    response.AddSuccess(Properties.Resources.FILE_DOWNLOADED_SUCCESSFULLY);
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.GETLATESTVERSIONFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                if (TFSImplementor.Response != null)
                {
                    response.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;
                }

                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse GetLatestVersion(string localPath, bool overwrite) [TFSControlFile]" });
            }
        }


        ///<summary>Deletes the file</summary>
        ///<param name="comment">A comment which will be applied during deletion of the file.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse Delete(string comment)
        {
            return Delete(comment, false);
        }

        ///<summary>Deletes the file</summary>
        ///<param name="comment">A comment which will be applied during deletion of the file.</param>
        ///<param name="commitInOneChangeset">A value that indicates whether the action should apply deleting of the file with checkin of parent folder to the same changeset</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        public ISourceControlResponse Delete(string comment, bool commitInOneChangeset)
        {
            String format = String.Format("RepositoryPath '{0}', Comment '{1}'", RepositoryPath, comment);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Delete(string comment) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                SourceControlResponse response = new SourceControlResponse();

                try
                {
                    ValidDeleteFile();
                    // A checked-out file has its pending change undone first; Undo must report
                    // exactly one item undone, otherwise deletion stops with an error.
                    if (IsCheckedOut() && TFSImplementor.Workspace.Undo(FullRepositoryPath) != 1)
                    {
                        throw new OperationException(Properties.Resources.COULDNTUNLOCK, RepositoryPath);
                    }
                    
                    // Deletion then goes to the base class; its response is returned as is and the
                    // trace of the response below is skipped.
                    return Delete(true, comment, commitInOneChangeset);
                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.DELETEFAILED2;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }

                Logger.Trace("Response '{0}'", new object[] { response });
                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse Delete(string comment) [TFSControlFile]" });
            }
        }

        #endregion ISourceControlFile Members

        #endregion Methods

        #region Properties

        #region ISourceControlFile Members

        ///<summary> Gets a value representing a local path of the file.</summary>
        ///<value>The string representing a local path of the file.</value>
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        public string LocalPath
        {
            get
            {
                string format = String.Format("RepositoryPath '{0}'", RepositoryPath);
                Logger.Trace(Properties.Resources.METHODIN, "string LocalPath [Get] [TFSControlFile]");
                Logger.Trace(format);
                
                try
                {
                    CheckObsoleteStatus();
                    string result = GetLocalPath();
                    Logger.Trace("LocalPath: '{0}'", new object[] { result });

                    return result;
                }
                finally
                {
                    Logger.Trace(format);
                    Logger.Trace(Properties.Resources.METHODOUT, new object[] { "string LocalPath [Get] [TFSControlFile]" });
                }
            }
        }

        ///<summary>Gets a value that represents a locking commnent.</summary>
        ///<value>A string representing a locking commnent. Always returns String.Empty.</value>
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        public string LockComment
        {
            get
            {
                return string.Empty;
            }
        }
        
        #endregion ISourceControlFile Members

        #endregion Properties

        #region Private Methods

        ///<summary> Gets the file from the source control system.</summary>
        ///<param name="overwrite">A value that indicates whether the action should overwrite the local file if there is such.</param>
        ///<param name="errorOnFileExist">A value that indicates whether the action should produce an error when the local file exists.</param>
        ///<returns>An object representing a response from the server.
        ///</returns>
        ///<exception cref = "InvalidOperationException">Connection to the server isn't established.</exception> 
        ///<exception cref = "ActivationException">The operation is invoked on the object that was marked as obsolete. The object have to be reactivated.</exception> 
        ///<exception cref = "ObjectNotSupportedException">An operation isn't supported.</exception> 
        ///<exception cref = "OperationException">The operation couldn't be completed.</exception> 
        private ISourceControlResponse Get(bool overwrite, bool errorOnFileExist)
        {
            String format = String.Format("RepositoryPath '{0}', Overwrite '{1}', ErrorOnFileExist '{2}'", RepositoryPath, overwrite, errorOnFileExist);
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Get(bool overwrite, bool errorOnFileExist) [TFSControlFile]");
            Logger.Trace(format);

            try
            {
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    ValidGetFile();
                    if (!overwrite)
                    {
                        // Without overwrite the workspace mapping of the server path is checked;
                        // an existing local file stops the get, as an error only when
                        // errorOnFileExist is set.
                        string localPath = TFSImplementor.LocalPathHelper.GetLocalPath(FullRepositoryPath);

                        if (File.Exists(localPath))
                        {
                            if (errorOnFileExist)
                            {
                                response.AddError(Properties.Resources.FILEEXISTS, localPath);
                            }

                            // Returns an empty response without downloading when errorOnFileExist
                            // is false, which callers read as success.
                            return response;
                        }
                    }

                    // Overwrite and GetAll make the workspace fetch the latest version even when
                    // it thinks the local copy is current.
                    GetStatus status = TFSImplementor.Workspace.Get(new string[] { FullRepositoryPath }, VersionSpec.Latest, RecursionType.None, GetOptions.Overwrite | GetOptions.GetAll);
                    response.Add(status);

                }
                catch (SelsaRen.Common.SourceControl.Interfaces.Exceptions.ActivationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    string errorMessage = Properties.Resources.GETFAILED;
                    object[] exceptionInfo = new object[] { ExceptionHelper.GetExceptionInfo(ex) };
                    response.AddError(errorMessage, exceptionInfo);
                }
                Logger.Trace("Response '{0}'", new object[] { response });

                return response;
            }
            finally
            {
                Logger.Trace(format);
                Logger.Trace(Properties.Resources.METHODOUT, new object[] { "ISourceControlResponse Get(bool overwrite, bool errorOnFileExist) [TFSControlFile]" });
            }
        }

        #endregion Private Methods

        #region Overridden Methods

        ///<summary>See <see cref="Object.ToString"></see> method.</summary>
        public override string ToString()
        {
            return ToString(0, "this");
        }

        ///<summary>See <see cref="ISourceControlObject.ToString(int)"></see> method.</summary>
        public override string ToString(int alignPosition, string paramName)
        {
            // The nested call passes alignPosition + 1, so int.MaxValue is rejected to keep that
            // sum from overflowing.
            if (alignPosition == int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");
            }
            string multiTabString = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}>>>>> File item debug info\n", multiTabString);
            builder.AppendFormat("\t{0}Parameter name : '{1}'\n", multiTabString, paramName);
            // The base details are indented one level deeper than this block's header and footer
            // lines.
            builder.Append(base.ToString(alignPosition + 1, "base"));
            builder.AppendFormat("{0}<<<<< File item debug info\n", multiTabString);

            return builder.ToString();
        }

        #endregion Overridden Methods
        public void SetPendingState(string path)
        {
            // Pends an edit on the given path directly, without the obsolete check, logging or
            // response handling used by the other operations.
            TFSImplementor.Workspace.PendEdit(path);
        }
    }
} 
