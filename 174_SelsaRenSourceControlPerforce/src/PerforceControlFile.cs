/*
 * Represents a single file in a Perforce workspace behind the ISourceControlFile interface. Most
 * operations forward to helpers inherited from PerforceControlItem and pass false as their second
 * flag. The file's local path is recomputed from the parent folder on every read. Refreshing is
 * handed to the parent folder. Rename runs in its own changelist: the file is opened for edit,
 * moved and submitted, and if the edit or move throws, the changelist is reverted and deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using File = System.IO.File;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Perforce.P4;
using SelsaRen.SourceControl.Perforce.Enums;

namespace SelsaRen.SourceControl.Perforce
{
	public class PerforceControlFile : PerforceControlItem, ISourceControlFile
	{
		#region .ctor

		internal PerforceControlFile(string name, SourceControlImplementor implementor,
			ISourceControlFolder parent)
			: base(implementor, parent)
		{
			m_name = name;
		}

		#endregion

		#region public methods

        /// <summary>
        /// Opens the local file for edit through the workspace with no command options and returns
        /// an empty response. Exceptions from the Perforce call are not caught here, so they reach
        /// the caller.
        /// </summary>
        public ISourceControlResponse AllowEdit()
        {
            var depotPath = new LocalPath(LocalPath);
            PerforceImplementor.Workspace.EditFiles(new List<FileSpec>() { depotPath }, null);
            return new SourceControlResponse();
        }

		/// <summary>
		/// Checks out at the head revision, using the inherited checkout helper.
		/// </summary>
		public ISourceControlResponse CheckOut(bool setLock, string comment, bool overwrite)
		{
			return CheckOutItem(setLock, false, overwrite, new HeadRevision(), true);
		}

		/// <summary>
		/// A plain get uses the same path as an unlocked checkout.
		/// </summary>
		public ISourceControlResponse Get(bool overwrite)
		{
			return CheckOut(false, "get file", overwrite);
		}

		public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action)
		{
			return UndoCheckOutItem(action, false);
		}

		public ISourceControlResponse CheckIn(bool keepLock, string comment)
		{
			return CheckInItem(keepLock, false, comment);
		}

		public ISourceControlResponse GetByLabel(string labelName, string localPath, bool overwrite)
		{
			return GetByVersionItem(new LabelNameVersion(labelName), localPath, false, overwrite);
		}

		public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool overwrite)
		{
			// The long version number is cast to int and used as a changelist id.
			return GetByVersionItem(new ChangelistIdVersion((int)version.VersionNumber), localPath, false, overwrite);
		}

        public ISourceControlResponse GetLatestVersion(string localPath, bool overwrite)
        {
            // Treats the first entry of Versions as the latest. First() throws
            // InvalidOperationException if the file has no versions.
            return GetByVersionItem(new ChangelistIdVersion((int) Versions.First().VersionNumber), localPath, false,
                overwrite);
        }

		public ISourceControlResponse Delete(string comment)
		{
			return Delete(comment, false);
		}

		/// <summary>
		/// When needRefresh is set, the parent folder is refreshed before LoadLockInfo fills
		/// m_lockStatus.
		/// </summary>
		public override SourceControlLockStatus GetLockStatus(bool needRefresh)
		{
			if (needRefresh)
			{
				Refresh(true);
			}

			LoadLockInfo();
			return m_lockStatus;
		}

		public override void Refresh(bool isSmartUpdate)
		{
			Parent.Refresh(isSmartUpdate);
		}

		/// <summary>
		/// The checks run in this order: unresolved conflicts, then a name clash in the same
		/// folder. Both fail before any changelist is created.
		/// </summary>
		public override ISourceControlResponse Rename(string newName, string comment)
		{
			var response = new SourceControlResponse();
			var conflicts = GetConflicts();

			if (conflicts.Any())
			{
				var conflictFiles = new System.Text.StringBuilder(string.Empty);
				foreach (var file in conflicts)
				{
					conflictFiles.Append(string.Format("{0}\n", file.LocalFilePath.Path));
				}
				response.AddError(Properties.Resources.UNRESOLVED_CONFLICTS_FAILED, conflictFiles.ToString());

				return response;
			}

			// Builds the target path with a backslash, so a parent "C:\ws\src" and newName "b.txt"
			// give "C:\ws\src\b.txt". The match against registered files is an exact,
			// case-sensitive Equals.
			var newPath = string.Format(@"{0}\{1}", Parent.LocalPath, newName);
			if (PerforceImplementor.RegisteredFiles.Any(f => f.LocalPath.Path.Equals(newPath)))
			{
				response.AddError(Properties.Resources.ITEM_WITH_SAME_NAME_IS_ALREADY_EXISTS);
				return response;
			}

			// A dedicated changelist keeps the edit and the move together, so the submit covers
			// only this rename and a failure can be reverted and discarded as one unit.
			var moveChangelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist {Description = comment});
			try
			{

				PerforceImplementor.Workspace.EditFiles(new EditCmdOptions(EditFilesCmdFlags.None, moveChangelist.Id, null),
														new FileSpec[] {new LocalPath(LocalPath)});
				PerforceImplementor.Workspace.MoveFiles(new LocalPath(LocalPath),
														new LocalPath(newPath),
														new MoveCmdOptions(MoveFileCmdFlags.UseWorkspaceView,
																		   moveChangelist.Id, null));
			}
			catch (Exception ex)
			{
				PerforceImplementor.Workspace.RevertFiles(new RevertCmdOptions(RevertFilesCmdFlags.None, moveChangelist.Id),
														new FileSpec[] {new LocalPath(LocalPath)});
				PerforceImplementor.ServerRepository.DeleteChangelist(moveChangelist, new ChangeCmdOptions(ChangeCmdFlags.Unknown));
				response.AddError(string.Format(Properties.Resources.RENAME_ERROR, Name, newName) + " " + ex.Message);
				return response;
			}

            // If the submit reports an error, the response is returned without refreshing.
            response.Join(SubmitWithRevertOnError(moveChangelist));
			if (response.IsError)
			{
                return response;
            }

			// Refreshes the parent so its listing picks up the renamed file.
			Refresh(true);

			return response;
		}

		#endregion

		#region private methods

		internal override string GetContentPath(bool recursive)
		{
			return LocalPath;
		}

		/// <summary>
		/// Copies the file into destinationPath under its own name and then clears the read-only
		/// attribute on the copy. Any exception is logged and reported as false.
		/// </summary>
		protected override bool CopyItems(bool recursive, bool overwrite, string sourcePath, string destinationPath)
		{
			try
			{
				var file = PathHelper.Combine(destinationPath, Name);
				File.Copy(sourcePath, file, overwrite);
				var info = new FileInfo(file) {IsReadOnly = false};
				return true;
			}
			catch (Exception ex)
			{
                Logger.Exception(ex);
            }
			return false;
		}

		protected override string GetLocalPath()
		{
			return string.Format(@"{0}\{1}", Parent.LocalPath, Name);
		}

		/// <summary>
		/// Requests at most one file-history record and wraps the first one. This throws if the
		/// file has no history on the server.
		/// </summary>
		protected override PerforceControlVersion GetLatestVersion()
		{
            return new PerforceControlVersion(PerforceImplementor.ServerRepository.GetFileHistory(new GetFileHistoryCmdOptions(GetFileHistoryCmdFlags.None, 0, 1),
                                                                    new LocalPath(LocalPath)).First());
        }


		#endregion

		#region properties

		/// <summary>
		/// Recomputed on each access, so it follows any change to the parent's path.
		/// </summary>
		public override string LocalPath
		{
			get { return GetLocalPath(); }
		}

		public string LockComment { get; private set; }
		internal override ItemType ItemType
		{
			get { return ItemType.File; }
		}

		#endregion
	}
}
