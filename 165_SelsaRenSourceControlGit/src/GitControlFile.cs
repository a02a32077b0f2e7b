using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Git.Entities;
using SelsaRen.SourceControl.Git.Exceptions;
using SelsaRen.SourceControl.Git.Utils;
using NGit.Api;
using NGit;
using NGit.Revwalk;

namespace SelsaRen.SourceControl.Git
{
	public class GitControlFile : GitControlItem, ISourceControlFile, ISourceControlItem, ISourceControlObjectState
	{
		internal GitControlFile(RepositoryItemEntity entity, SourceControlImplementor implementor, ISourceControlFolder parent) : base(entity, implementor, parent)
		{}

		#region Properties

		/// <summary>
		/// Not used. 
		/// </summary>
		public string LockComment { get { return String.Empty; } }

		public override string LocalPath { get { return GetLocalPath(); } }

		#endregion

		#region Method overrides

		/// <summary>
		/// Refreshes the file
		/// </summary>
		/// <param name="isSmartUpdate">True if smart update needed</param>
		public override void Refresh(bool isSmartUpdate)
		{
			// A file has no children, so its item list is reset to an empty list before versions
			// and labels are reloaded.
			SetItems(new SourceControlItemList(Parent));
			m_versions = LoadVersions();
			m_labels = LoadLabels();
			m_labels.Sort();
			
			base.Refresh(isSmartUpdate);
		}

		/// <summary>
		/// Not used 
		/// </summary>
		/// <param name="needRefresh">Not used</param>
		/// <returns>Always the not locked status</returns>
		public override SourceControlLockStatus GetLockStatus(bool needRefresh)
		{
			return SourceControlLockStatus.Free;
		}

		/// <summary>
		/// Delete file from the repository
		/// </summary>
		/// <param name="comment">The commit message</param>
		/// <returns>The responce for the delete operation</returns>
		public ISourceControlResponse Delete(string comment)
		{
		    ISourceControlResponse response = CheckMergeStatus();
		    
			if(response.IsError)
			{
				return response;
			}

		    // Changes are only committed while the checked-out branch equals the active branch, so
		    // a commit never lands on a different branch or a detached HEAD.
		    if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
		    {
		        response.AddError(Properties.Resources.DETACHED_HEAD_ERROR);
		        return response;
		    }

			try
			{
				// The file is removed from disk before the Git remove, so the index entry is the
				// only thing left for Rm to drop; if the disk delete fails, the repository is left
				// untouched.
				File.Delete(LocalPath);
			}
			catch (Exception)
			{
				response.AddError(string.Format(Properties.Resources.CANT_DELETE_FILE, LocalPath));
				return response;
			}

			try
			{
				GitImplementor.Client.Rm().AddFilepattern(PathToPattern(LocalPath)).Call();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				response.AddError(string.Format(Properties.Resources.CANT_DELETE_FILE_FROM_REPO, LocalPath));
				return response;
			}

		    // SafeCommit writes any failure into the response instead of throwing, so the item is
		    // dropped from the parent list even when the commit fails.
		    SafeCommit(comment, response);
		    Parent.Items.Remove(this);

			try
			{
				// A failed refresh is only a warning, because the delete has already been
				// committed by this point.
				GitImplementor.Root.Refresh(true);
			}
			catch (Exception ex)
			{
				response.AddWarning(Properties.Resources.REFRESH_AFTER_DELETE_FAILED, ExceptionHelper.GetExceptionInfo(ex));
				return response;
			}

			return response;
		}

		/// <summary>
		/// Renames the file
		/// </summary>
		/// <param name="newName">New name</param>
		/// <param name="comment">The commit message</param>
		/// <returns>The responce for the rename operation</returns>
		public override ISourceControlResponse Rename(string newName, string comment)
		{
		    ISourceControlResponse response = CheckMergeStatus();

			if (response.IsError)
			{
				return response;
			}

            // The same branch check as in Delete, so the rename commit goes to the active branch.
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                response.AddError(Properties.Resources.DETACHED_HEAD_ERROR);
                return response;
            }

			string newPath = Path.Combine(Path.GetDirectoryName(LocalPath), newName);

			// An existing target is refused before anything is moved, so an existing file is never
			// overwritten.
			if (File.Exists(newPath))
			{
				response.AddError(string.Format(Properties.Resources.CANT_RENAME_EXISTS, "file", newName));
				return response;
			}

			try
			{
				File.Move(LocalPath, newPath);
			}
			catch (Exception ex)
			{
				response.AddError(string.Format(Properties.Resources.CANT_RENAME_FILE, LocalPath, ex.Message));
				return response;
			}

			try
			{
				// Removing the old path and adding the new one stages the rename; if either call
				// fails, the file has already been moved on disk.
				GitImplementor.Client.Rm().AddFilepattern(PathToPattern(LocalPath)).Call();
				GitImplementor.Client.Add().AddFilepattern(PathToPattern(newPath)).Call();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				response.AddError(string.Format(Properties.Resources.CANT_RENAME_IN_LOCAL_REPO, "file", LocalPath));
				return response;
			}

		    // The new item is built before the commit, but it only takes this item's place in the
		    // parent list when the commit succeeded.
		    GitControlFile file = new GitControlFile(new RepositoryItemEntity(newPath, SelsaRen.SourceControl.Git.Enums.ItemType.File), GitImplementor, Parent);

			SafeCommit(comment, response);

		    if (!response.IsError)
		    {
		        Parent.Items.Remove(this);
		        Parent.Items.Add(file);
		    }

			try
			{
				GitImplementor.Root.Refresh(true);
			}
			catch (Exception ex)
			{
				response.AddWarning(Properties.Resources.REFRESH_AFTER_RENAME_FAILED, ExceptionHelper.GetExceptionInfo(ex));
				return response;
			}

		    return response;
		}

		/// <summary>
		/// Uploads the local file to repository
		/// </summary>
		/// <param name="keepLock">True if lock should be kept</param>
		/// <param name="comment">Commit comment</param>
		/// <returns>The response for the checkin operation</returns>
		public ISourceControlResponse CheckIn(bool keepLock, string comment)
		{
			return CheckIn(keepLock, true, comment);
		}

		/// <summary>
		/// Downloads the item from the latest repository version to the local disk
		/// </summary>
		/// <param name="setLock">Not used</param>
		/// <param name="comment">Not used</param>
		/// <param name="overwrite">True to overwrite read-only files, false otherwise</param>
		/// <returns>The response for the operation</returns>
		public virtual ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
		{
			return GitImplementor.Root.CheckOut(setLock, true, comment, overwrite, 0);
		}
		
		/// <summary>
		/// Rolls back an unfinished merge or rebase, or otherwise reverts or keeps
        /// the local changes of the file
		/// </summary>
        /// <param name="action">Should changes be kept in local folder or not</param>
		/// <returns>The status of the operation</returns>
		public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
		{
			RepositoryState repositoryState = GitImplementor.Client.GetRepository().GetRepositoryState();

			// Any of these states counts as an unfinished merge or rebase; MERGING_RESOLVED is
			// left out on purpose and is refused further down instead of being rolled back.
			bool isRebasing = repositoryState == RepositoryState.MERGING ||
							  repositoryState == RepositoryState.REBASING ||
							  repositoryState == RepositoryState.REBASING_MERGE || 
							  repositoryState == RepositoryState.REBASING_REBASING ||
							  repositoryState == RepositoryState.REBASING_INTERACTIVE;

			if(isRebasing)
			{
                // A roll-back branch means a snapshot was taken before the merge or rebase began,
                // so the work tree is reset hard to that snapshot first.
                if (GitImplementor.Client.BranchList().Call().FirstOrDefault(b => b.GetName()
                    .Equals(string.Format("refs/heads/{0}", Utils.Constants.ROLL_BACK_BRANCH_NAME))) != null)
                {
                    GitImplementor.Client.Reset()
                        .SetRef(
                            Utils.Constants.ROLL_BACK_BRANCH_NAME)
                        .SetMode(
                            NGit.Api.ResetCommand.ResetType.HARD).Call();

                    // The snapshot branch is force-deleted once it has been used, so a later undo
                    // falls through to the plain hard reset below.
                    GitImplementor.Client.BranchDelete().SetBranchNames(new [] {Utils.Constants.ROLL_BACK_BRANCH_NAME})
                        .SetForce(true).Call();

                    // The mixed reset to HEAD~1 moves the branch back one commit but keeps the
                    // working files, leaving the changes of that commit unstaged.
                    GitImplementor.Client.Reset()
                        .SetRef(
                            string.Format("{0}~{1}", NGit.Constants.HEAD, 1))
                        .SetMode(
                            NGit.Api.ResetCommand.ResetType.MIXED).Call();

                    return new SourceControlResponse();
			    }
			}
            
            // With no roll-back branch, HEAD~0 is simply HEAD, so the hard reset only throws away
            // the conflicted index and work tree changes.
            if (isRebasing)
            {
                if (GitImplementor.Client.BranchList().Call().FirstOrDefault(b => b.GetName()
                    .Equals(string.Format("refs/heads/{0}", Utils.Constants.ROLL_BACK_BRANCH_NAME))) == null)
                {
                    GitImplementor.Client.Reset()
                        .SetRef(string.Format("{0}~{1}", NGit.Constants.HEAD, 0))
                        .SetMode(
                            NGit.Api.ResetCommand.ResetType.HARD).Call();

                    return new SourceControlResponse();
                }    
            }
            
            // Once conflicts have been marked resolved, the undo is refused rather than reset, so
            // the resolution is not silently lost.
            if (repositoryState == RepositoryState.MERGING_RESOLVED)
            {
                ISourceControlResponse undoResponse = new SourceControlResponse();
                undoResponse.AddError(Properties.Resources.UNDO_ERROR_AFTER_RESOLVING);
                return undoResponse;
            }

			ISourceControlResponse localRevertresponse = new SourceControlResponse();

			// Revert and Discard behave the same: both clean untracked files and restore the file
			// from the index. Keep leaves the disk untouched and only reports success.
			switch (action)
			{
				case SourceControlUndoCheckoutAction.Revert:
					localRevertresponse = Revert();
					break;
				case SourceControlUndoCheckoutAction.Leave:
					localRevertresponse.AddSuccess(Properties.Resources.OPERATION_COMPLETED);
					break;
				case SourceControlUndoCheckoutAction.Delete:
					localRevertresponse = Revert();
					break;
				default:
                    localRevertresponse.AddError(Properties.Resources.UNDO_CHECKOUT_INVALID_ACTION_TYPE);
					return localRevertresponse;
			}

			return localRevertresponse;
		}

		/// <summary>
		/// Downloads the item from the repository to the local disk
		/// </summary>
		/// <param name="overwrite">True to overwrite read-only files, false otherwise</param>
		/// <returns>The response for the operation</returns>
		public ISourceControlResponse Get(bool overwrite)
		{
			ISourceControlResponse response = CheckOut(false, "", overwrite);

			if(response.IsError)
			{
				response.AddError(Properties.Resources.GET_FAILED);
			}

			return response;
		}

		/// <summary>
		/// Downloads the item from the repository to the local disk 
		/// </summary>
		/// <param name="labelName">The label name</param>
		/// <param name="localPath">The local path</param>
		/// <param name="overwrite">True to overwrite read-only files, false otherwise</param>
		/// <returns>The response for the operation</returns>
		public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
		{
			ISourceControlResponse response = CheckMergeStatus();
			
			if (response.IsError)
			{
				return response;
			}

			// Label names are matched by exact, case-sensitive string equality.
			ISourceControlLabel label = Labels.FirstOrDefault(l => l.Name.Equals(labelName));

			if (label == null)
			{
				response.AddError(Properties.Resources.GET_BY_LABEL_LABEL_DOESNT_EXIST, labelName);
				return response;
			}

			GitControlLabel gitControlLabel = label as GitControlLabel;

			if (gitControlLabel == null)
			{
				response.AddError(Properties.Resources.GET_BY_LABEL_FAILED);
				return response;
			}

			// The label's commit id is passed as the version, so getting by label is the same as
			// getting that commit.
			response = GetByVersion(gitControlLabel.Commit.Name, localPath, true, overwrite);

			if (response.IsError)
			{
				response.AddError(Properties.Resources.GET_BY_LABEL_FAILED);
			}

			try
			{
				GitImplementor.Root.Refresh(true);
			}
			catch (Exception ex)
			{
				response.AddWarning(Properties.Resources.REFRESH_AFTER_GET_FAILED, ExceptionHelper.GetExceptionInfo(ex));
				return response;
			}
			
			return response;
		}



		/// <summary>
		/// Downloads the item version from the repository to the local disk
		/// </summary>
		/// <param name="version">The specified version</param>
		/// <param name="localPath">The local path</param>
		/// <param name="overwrite">True to overwrite read-only files, false otherwise</param>
		/// <returns>The response for the operation</returns>
		public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
		{
			ISourceControlResponse response = CheckMergeStatus();
			
			if (response.IsError)
			{
				return response;
			}

			GitControlVersion gitControlVersion = version as GitControlVersion;

			if (gitControlVersion != null)
			{
				return GetByVersion(gitControlVersion.Commit.Name, localPath, true, overwrite);
			}

			response.AddError(Properties.Resources.GET_BY_VERSION_FAILED);
			return response;
		}

		/// <summary>
		/// Downloads the file from the latest repository version to the local disk
		/// </summary>
		/// <param name="localPath">The local path</param>
		/// <param name="overwrite">True to overwrite read-only files, false otherwise</param>
		/// <returns>The response for the operation</returns>
		public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
		{
			ISourceControlResponse response = CheckMergeStatus();
			
			if (response.IsError)
			{
				return response;
			}

			// The latest version is the commit the active branch ref points to, not necessarily
			// the one HEAD points to.
			response =  GetByVersion(
				GitImplementor.Client.GetRepository().GetRef(GitImplementor.Activebranch).GetObjectId().Name,
				localPath, true, overwrite);
		    
			if (response.IsError)
			{
				response.AddError(Properties.Resources.GET_LATEST_VERSION_FAILED);
			}
			
			return response;
		}

		/// <summary>
		/// Collects all debug info into string
		/// </summary>
		/// <param name="alignPosition">Align position</param>
		/// <param name="paramName">Object name</param>
		/// <returns>All debug info collected into string</returns>
		public override string ToString(int alignPosition, string paramName)
		{
		    // int.MaxValue is refused because alignPosition + 1 is passed to the nested lists and
		    // would overflow.
		    if (alignPosition == int.MaxValue)
		    {
		        throw new ArgumentOutOfRangeException("alignPosition", Properties.Resources.TOSTRING_OUTOFRANGE_ERROR);
		    }

            string tab = StringHelper.GetMultiTabString(alignPosition);
		    StringBuilder strOut = new StringBuilder();

		    strOut.AppendFormat("{0}>>>>> Common item debug info\n", tab);
		    strOut.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
		    strOut.AppendFormat("\t{0}Name : '{1}'\n", tab, Name);

		    strOut.AppendFormat("\t{0}>>>>> Repository debug info\n", tab);
		    strOut.AppendFormat("\t\t{0}LocalPath : '{1}'\n", tab, GetLocalPath());
		    strOut.AppendFormat("\t{0}<<<<< Repository debug info\n", tab);

		    if (m_versions == null)
		    {
		        strOut.AppendFormat("\t{0}Version info is NOT loaded\n", tab);
		    }
		    else
		    {
		        // Versions and labels are loaded in Refresh, so before the first refresh they are
		        // reported as not loaded.
		        strOut.Append(m_versions.ToString(alignPosition + 1, "SourceSafeControlItem.versions"));
		    }

		    if (m_labels == null)
		    {
		        strOut.AppendFormat("\t{0}Label info is NOT loaded\n", tab);
		    }
		    else
		    {
		        strOut.Append(m_labels.ToString(alignPosition + 1, "SourceSafeControlItem.labels"));
		    }

		    strOut.AppendFormat("{0}<<<<< Common item debug info\n", tab);

		    return strOut.ToString();
		}

        #endregion

        #region Method overrides

        /// <summary>
        /// Loads all versions of the file
        /// </summary>
        /// <returns>All versions of the file</returns>
        protected override SourceControlVersionList LoadVersions()
        {
            SourceControlVersionList versions = new SourceControlVersionList(this);
            
            // An empty git path means this item is the repository root itself, so the whole log is
            // read without a path filter.
            string localPathString = GitPathHelper.ToGitFriendlyPathString(LocalPath, GitImplementor.Root.LocalPath);

            IList<RevCommit> logs;

            try
            {
                // Commits are sorted newest first by commit time, whatever order the log walk
                // returned them in.
                logs = (string.IsNullOrEmpty(localPathString) 
                    ? GitImplementor.Client.Log().Call()
                    : GitImplementor.Client.Log().AddPath(localPathString).Call()).OrderByDescending(c => c.CommitTime).ToList();

                foreach (var log in logs)
                {
                    versions.Add(new GitControlVersion(log));
                }
            }
            catch (NGit.Api.Errors.NoHeadException ex)
            {
                Logger.Exception(ex);
                return versions;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Any other failure is logged and rethrown as an OperationException, so Refresh
                // fails with it.
                throw new OperationException(Properties.Resources.LOADVERSIONS_ERROR, ex.Message);
            }

            return versions;
        }


		/// <summary>
		/// Gets the file local path
		/// </summary>
		/// <returns>The file local path</returns>
		protected override string GetLocalPath()
		{
			// The path is always built with a backslash separator, whatever the parent path looks
			// like.
			return string.Format("{0}\\{1}", Parent.LocalPath, Name);
		}

        /// <summary>
        /// Copies file from temporary repository to local repository
        /// </summary>
        /// <param name="recursive">Is recursive</param>
        /// <param name="overwrite">Is overwrite</param>
        /// <param name="localPath">Local path</param>
        /// <param name="tempRepository">The path for the temporary repository with the specified version of the item</param>
        /// <returns>True if operation was successful, false otherwise</returns>
        protected override bool CopyItems(bool recursive, bool overwrite, string localPath, string tempRepository)
        {
            // The source is the file's path relative to the repository inside the temporary
            // checkout, and the target is localPath plus the file name; recursive has no effect
            // for a single file.
            return IOHelper.CopyFile(
                PathHelper.Combine(
                    tempRepository,
                    GitPathHelper.ToGitFriendlyPathString(LocalPath, GitImplementor.LocalPath),
                    PathNormalizeType.LocalDelimiter),
                PathHelper.Combine(localPath, Name, PathNormalizeType.LocalDelimiter),
                overwrite);
        }

        /// <summary>
        /// Cleans untracked files and checks the file out from the index
        /// </summary>
        /// <returns>The response for the revert operation</returns>
        private ISourceControlResponse Revert()
        {
            SourceControlResponse revertResponse = new SourceControlResponse();

            try
            {
                // Clean runs over the whole repository, not only this file, so untracked files
                // elsewhere in the work tree are deleted too.
                GitImplementor.Client.Clean().Call();
				GitImplementor.Client.Checkout().AddPath(
					GitPathHelper.ToGitFriendlyPathString(
						LocalPath, GitImplementor.Root.LocalPath)).Call();
            }
            catch (Exception ex)
            {
				Logger.Exception(ex);
                revertResponse.AddError(Properties.Resources.UNDO_CKECKOUT_REVERT_ERROR, ex.Message);
                return revertResponse;
            }

            revertResponse.AddSuccess(Properties.Resources.OPERATION_COMPLETED);
            return revertResponse;
        }

        #endregion
    }

}
