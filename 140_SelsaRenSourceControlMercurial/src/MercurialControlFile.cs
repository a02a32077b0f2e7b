using System;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.SourceControl.Mercurial.Enums;
using SelsaRen.SourceControl.Mercurial.Utils;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using System.IO;
using SelsaRen.SourceControl.Mercurial.Properties;
using System.Globalization;
using Mercurial;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// MercurialControlFile object that represents file
    /// </summary>
    public class MercurialControlFile : MercurialControlItem, ISourceControlFile
    {
        internal MercurialControlFile(string name, SourceControlImplementor implementor, ISourceControlFolder parent) : base(implementor, parent)
        {
            // Following renames lets a file's history include revisions under its earlier names.
            base.m_loadVersionsWithFollowRenames = true;
            m_name = name;
        }

        #region ISourceControlFile implementation

        /// <summary>
        /// Check out the file
        /// </summary>
        /// <param name="setLock">Determines if the lock should be set</param>
        /// <param name="comment">Not used</param>
        /// <param name="overwrite">See remarks for details</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
        {
            // Checkout always acts on the whole root folder, so checking out one file updates
            // every file.
            return MercurialImplementor.Root.CheckOut(setLock, true, comment, overwrite);
        }

        /// <summary>
        /// Retrieve the latest version of the file.
        /// </summary>
        /// <param name="overwrite">Determines if the read-only file should be overwritten, localy modified
        /// file should never be overwritten</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse Get(bool overwrite)
        {
            ISourceControlResponse response = this.CheckOut(false, "", overwrite);
            if (response.IsError)
                response.AddError(Resources.GET_FAILED);
            return response;
        }

        /// <summary>
        /// Undo checkout status for the location of the sql source control file  
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = "test_SvnRepo/MyProject1/Stored Procedures/usp_CreateCustomers.sql";
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).UndoCheckOut(SourceControlUndoCheckoutAction.Get);
        /// </code>
        /// </example>
        /// <param name="action">Determines what to do with the local file after undo check out</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
        {
            var sourceControlResponse = new SourceControlResponse();
                     
            var repo = MercurialImplementor.CreateRepository();
            // Files listed by resolve mean a merge is still in progress; that merge is aborted
            // instead of undoing the file.
            if (repo.Resolve(new ResolveCommand().WithAction(ResolveAction.List)).Any())
            {
                sourceControlResponse.Join(AbortMerge(repo));
                MercurialImplementor.Root.Refresh(true);
                return sourceControlResponse;
            }

            Changeset softRollbackChangeset;
            Changeset hardRollbackChangeset;

            try
            {
                // The soft variable is read from the hard tag and the hard variable from the soft
                // tag; AbortCompletedMerge receives them in that order.
                softRollbackChangeset = repo.Log(new LogCommand().WithAdditionalArgument(string.Format(@"-r ""{0}""", Constants.HARD_RESET_TAG)).WithDisplayRemoved()).First();
            }
            catch (Exception)
            {
                softRollbackChangeset = null;
            }

            try
            {
                hardRollbackChangeset = repo.Log(new LogCommand().WithAdditionalArgument(string.Format(@"-r ""{0}""", Constants.SOFT_RESET_TAG)).WithDisplayRemoved()).First();
            }
            catch (Exception)
            {
                hardRollbackChangeset = null;
            }

            // Any rollback tag means a finished merge is undone for the whole repository and the
            // action argument is ignored.
            if (softRollbackChangeset != null || hardRollbackChangeset != null)
            {
                sourceControlResponse.Join(AbortCompletedMerge(repo, softRollbackChangeset, hardRollbackChangeset));
                MercurialImplementor.Root.Refresh(true);
                return sourceControlResponse;
            }

            switch (action)
            {
                case SourceControlUndoCheckoutAction.Delete:
                    // Delete and Get both revert the file to its committed content; neither
                    // removes it.
                    RevertLocalChanges(repo, string.Format(@"""{0}""", LocalPath));
                    break;
                case SourceControlUndoCheckoutAction.Leave:
                    return sourceControlResponse;
                case SourceControlUndoCheckoutAction.Revert:
                    RevertLocalChanges(repo, string.Format(@"""{0}""", LocalPath));
                    break;
                default:
                    sourceControlResponse.AddError(Resources.UNDO_CHECKOUT_INVALID_ACTIONTYPE);
                    return sourceControlResponse;
            }

            return sourceControlResponse;
        }

        /// <summary>
        /// Check in the local file from the repository
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = "test_SvnRepo/MyProject1/Stored Procedures/usp_GetListOfCustomerNames.sql";
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).CheckIn(true, "Commit comment goes here.");
        /// </code>
        /// </example>
        /// <param name="keepLock">Not used</param>
        /// <param name="comment">Commit comment</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse CheckIn(bool keepLock, string comment)
        {
            return this.CheckIn(keepLock, true, comment, ActionType.Modified);
        }

        /// <summary>
        /// Get a file by its label, copies the local version to localPath
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = "test_SvnRepo/MyProject1/Stored Procedures/usp_GetListOfCustomerNames.sql";
        /// const string localPath = @"c:\temp\usp_GetListOfCustomerNames.sql";
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).GetByLabel("V_1.0", localPath, false);
        /// </code>
        /// </example>
        /// <param name="labelName">The name of the label to be used</param>
        /// <param name="localPath">Target location where to place local copy</param>
        /// <param name="overwrite">If set to false no operation will be performed if target location for local copy already exists</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
        {
            // Label lookup ignores case; an unknown label returns an error response.
            var tag = MercurialImplementor.CreateRepository().Tags().FirstOrDefault(t => t.Name.Equals(labelName, StringComparison.OrdinalIgnoreCase));
            if (tag == null)
            {
                var labelResponse = new SourceControlResponse();
                labelResponse.AddError(Resources.GET_FAILED);
                return labelResponse;
            }

            // Tags are turned into a local revision number, formatted invariantly so the digits
            // are never localized.
            return this.GetByVersion(tag.RevisionNumber.ToString(CultureInfo.InvariantCulture), localPath, true, overwrite);
        }

        /// <summary>
        /// Get a file by version, copies the local version to localPath
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = "test_SvnRepo/MyProject1/Stored Procedures/usp_GetListOfCustomerNames.sql";
        /// const string localPath = @"c:\temp\usp_GetListOfCustomerNames.sql";
        /// 
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).GetByVersion(7, localPath, true);
        /// </code>
        /// </example>
        /// <param name="version">Determines from which version to pick up local file</param>
        /// <param name="localPath">Target location where to place local copy</param>
        /// <param name="overwrite">If set to false no operation will be performed if
        /// target location for local copy already exists</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
        {
            return GetByVersion(((MercurialControlVersion)version).Hash, localPath, true, overwrite);
        }

        /// <summary>
        /// Get a file by determined tip, copies the local version to localPath
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = "test_SvnRepo/MyProject1/Stored Procedures/usp_GetListOfCustomerNames.sql";
        /// const string localPath = @"c:\temp\usp_GetListOfCustomerNames.sql";
        /// 
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).GetLatestVersion(localPath, true);
        /// </code>
        /// </example>
        /// <param name="localPath">Target location where to place local copy</param>
        /// <param name="overwrite">If set to false no operation will be performed if
        /// target location for local copy already exists</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
        {
            // The first log entry, including changesets that removed files, is taken as latest; an
            // empty repository makes First throw.
            var transitChangeset = MercurialImplementor.CreateRepository().Log(new LogCommand().WithDisplayRemoved()).First();
            
            return this.GetByVersion(transitChangeset.RevisionNumber.ToString(CultureInfo.InvariantCulture), localPath, true, overwrite);
        }

        /// <summary>
        /// Delete the file from local equivalent and from a repository
        /// </summary>
        /// <example>
        /// <code>
        /// const string pathToFile = @"test_SvnRepo/MyProject1\Stored Procedures\usp_CreateCustomers.sql";
        /// ISourceControlResponse response = sourceControl.GetObjectByRepositoryPath(pathToFile).Delete("deleting this file");
        /// </code>
        /// </example>
        /// <param name="comment">The name of the label to be used</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur.</returns>
        public ISourceControlResponse Delete(string comment)
        {
            var sourceControlResponse = new SourceControlResponse();

            if (string.IsNullOrEmpty(comment))
            {
                sourceControlResponse.AddError(Resources.EMPTY_COMMENT_ERROR);
                return sourceControlResponse;
            }

            var repo = MercurialImplementor.CreateRepository();
            // Deletion is only allowed on the default branch; otherwise its error is returned and
            // nothing is touched.
            SourceControlResponse branchCheckResponse = this.CheckDefaultBranch(repo);
            if (branchCheckResponse.IsError)
            {
                sourceControlResponse.Join(branchCheckResponse);
                return sourceControlResponse;
            }

            // The file is deleted locally before check-in, which then commits the removal with the
            // comment.
            sourceControlResponse.Join(this.DeleteFile());
            if (sourceControlResponse.IsError)
                return sourceControlResponse;

            sourceControlResponse.Join(this.CheckIn(false, true, comment, ActionType.Removed));

            return sourceControlResponse;
        }
        #endregion

        protected override string GetLocalPath()
        {
            return string.Format("{0}{1}{2}", Parent.LocalPath, Path.DirectorySeparatorChar, Name);
        }

        protected override bool CopyItems(bool recursive, bool overwrite, string localPath, string tempStorageFolder)
        {
            //source local path uses '/' as a path separator so it has to be changed to '\'
            string sourceFilePath = this.LocalPath.Replace(MercurialImplementor.LocalPath, "").Substring(1);

            return IOHelper.CopyFile(
                PathHelper.Combine(tempStorageFolder, sourceFilePath, PathNormalizeType.LocalDelimiter),
                PathHelper.Combine(localPath, Name, PathNormalizeType.LocalDelimiter)
                , true);
        }

        #region Private members

        /// <summary>
        /// Deletes the file from the local folder.
        /// </summary>
        private SourceControlResponse DeleteFile()
        {
            SourceControlResponse sourceControlResponse = new SourceControlResponse();

            Repository repo = MercurialImplementor.CreateRepository();
            SourceControlResponse pushUnresolvedResponse = this.CheckUnresolvedConflicts(repo);
            pushUnresolvedResponse.Join(this.CheckIsPushCompleted(repo));

            // Only the checks' response is returned on failure, since nothing has been changed
            // yet.
            if (pushUnresolvedResponse.IsError)
                return pushUnresolvedResponse;
            
            try
            {
                File.Delete(this.LocalPath);
            }
            catch (Exception exc)
            {
                sourceControlResponse.AddError(string.Format(Resources.CANT_DELETE_FILE, this.LocalPath, exc.Message));
                return sourceControlResponse;
            }

            // Remove runs after the physical delete, so Mercurial records it as removed, not
            // missing.
            repo.Remove(new RemoveCommand().WithPath(this.LocalPath));

            return sourceControlResponse;
        }

        #endregion

        #region ISourceControlFile members

        /// <summary>
        /// Local path of the file
        /// </summary>
        public override string LocalPath
        {
            get { return this.GetLocalPath(); }
        }

        /// <summary>
        /// Returns the LockComment.
        /// </summary>
        public string LockComment
        {
            get
            {
                // Mercurial has no locks, so there is never a lock comment.
                return string.Empty;
            }            
        }

        #endregion ISourceControlFile members
    }
}
