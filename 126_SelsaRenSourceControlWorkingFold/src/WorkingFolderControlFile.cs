/*
 * Provides file operations for a working-folder source-control item, built on
 * WorkingFolderControlItem. Most operations log a trace, run a validation or file action inside
 * try, and turn exceptions into errors on a SourceControlResponse. CheckOut, UndoCheckOut and
 * CheckIn then call their matching Refresh helper in finally, passing whether the response is free
 * of errors. Get is a check-out without a lock or comment, and GetByVersion falls back to copying
 * the current file. Lock status and comment are read from base fields after CheckObsoleteStatus
 * and LoadLockInfo.
 */
using System;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.WorkingFolder
{
    public class WorkingFolderControlFile : WorkingFolderControlItem, ISourceControlFile
    {
        internal WorkingFolderControlFile(string item, SourceControlImplementor implementor, ISourceControlFolder parent):base(item, implementor, parent)
        {
            
        }
        
        public ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
        {
            Logger.Trace(string.Format(Properties.Resources.WFLOGGERCHECKOUTCALL, RepositoryPath, comment, setLock));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // setLock is passed by ref, so validation may change it, and the changed value is
                // the one the finally block passes to the refresh.
                response.Join(ValidCheckOutFile(ref setLock, overwrite));
            }
            catch (Exception exc)
            {
                response.AddError(Properties.Resources.WFCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(exc));
            }
            finally
            {
                // This runs even when validation threw, with the last argument false in that case.
                RefreshAfterCheckOutFile(setLock, comment, !response.IsError);
            }

            return response;
        }

        public ISourceControlResponse Get(bool overwrite)
        {
            Logger.Trace(string.Format(Properties.Resources.WFLOGGERGETCALL, RepositoryPath, string.Empty, overwrite));
            // Get is the same as a check-out without a lock or comment.
            return CheckOut(false, null, overwrite);
        }

        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
        {
            Logger.Trace(string.Format(Properties.Resources.WFLOGGERUNDOCHECKOUT, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();
           
            try
            {
                // Only Revert removes the local copy; any other action leaves the file and just
                // refreshes.
                if (action == SourceControlUndoCheckoutAction.Revert && File.Exists(LocalPath))
                {
                    File.Delete(LocalPath);
                }
            }
            catch (Exception exc)
            {
                response.AddError(Properties.Resources.WFUNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(exc));
            }
            finally
            {
                RefreshAfterUndoCheckoutFile(!response.IsError);
            }

            return response;
        }

        public ISourceControlResponse CheckIn(bool keepLock, string comment)
        {
            Logger.Trace(string.Format(Properties.Resources.WFLOGGERCHECKINCALL, RepositoryPath, false, comment));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // Only an exception from ValidCheckInFile marks this check-in as failed.
                ValidCheckInFile();
            }
            catch (Exception exc)
            {
                response.AddError(Properties.Resources.WFCHECKINFAILED, ExceptionHelper.GetExceptionInfo(exc));
            }
            finally
            {
                // keepLock is passed to the refresh together with the success flag.
                RefreshAfterCheckInFile(keepLock, !response.IsError);
            }

            return response;
        }

        public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
        {
            // Example: localPath "C:\out" and Name "a.txt" give the copy target "C:\out\a.txt".
            // Exceptions from the copy are not caught here, and the returned response carries no
            // messages.
            string targetPath = Path.Combine(localPath, Name);
            IOHelper.CopyFile(LocalPath, targetPath, overwrite);
            return new SourceControlResponse();
        }

        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
        {
            // If CheckLabelsSupport returns normally, an empty response is returned and no file is
            // fetched.
            CheckLabelsSupport();
            return new SourceControlResponse();
        }

        /// <summary>
        /// A plain folder keeps only its current version.
        /// </summary>
        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
        {
            return GetLatestVersion(localPath, overwrite);
        }

        public ISourceControlResponse Delete(string comment)
        {
            Logger.Trace(string.Format(Properties.Resources.WFLOGGERDELETEFILE, RepositoryPath));
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // Validation must pass before the base two-argument Delete runs, and that call's
                // response is merged into this one.
                ValidDeleteFile();

                response.Join(Delete(true, comment));
            }
            catch (Exception exc)
            {
                response.AddError(Properties.Resources.WFDELETEFILEFAILED, RepositoryPath, ExceptionHelper.GetExceptionInfo(exc));
            }

            return response;
        }

        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            // The order is fixed: obsolete check, then an optional Refresh(true), then
            // LoadLockInfo to fill m_lockStatus.
            CheckObsoleteStatus();

            if (needRefresh)
            {
                Refresh(true);
            }

            LoadLockInfo();
            return m_lockStatus;
        }

        /// <summary>
        /// Recomputed through GetLocalPath on every read.
        /// </summary>
        public string LocalPath => GetLocalPath();

        public string LockComment
        {
            get
            {
                // Same order as GetLockStatus, except that no refresh is done before the lock info
                // is loaded.
                CheckObsoleteStatus();
                LoadLockInfo();
                return m_lockComment;
            }
        }
    }
}
