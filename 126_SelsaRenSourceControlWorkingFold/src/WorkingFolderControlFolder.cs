/*
 * Treats a plain directory as a source-control folder. Item is the source directory and LocalPath
 * is the working copy. Check-out, get and get-latest copy from source to working copy through
 * GetLatestFromPath, which mirrors files by last write time and removes stale ones. Adding files
 * or folders copies them into the working copy with CopyPath. Public actions trace their call,
 * catch exceptions into a SourceControlResponse and, except Delete, call a matching RefreshAfter
 * step in a finally block with a success flag. Children are cached in m_items, loaded on demand
 * through Items and dropped by Invalidate.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.PathAnalyze;
using Directory = System.IO.Directory;
using DirectoryInfo = System.IO.DirectoryInfo;
using File = System.IO.File;
using FileInfo = System.IO.FileInfo;
using Path = System.IO.Path;

namespace SelsaRen.SourceControl.WorkingFolder
{
	public class WorkingFolderControlFolder : WorkingFolderControlItem, ISourceControlFolder
	{

		#region Properties

		/// <summary>
		/// Working-copy path stored by SetLocalPath; while it is null or empty, LocalPath falls
		/// back to GetLocalPath.
		/// </summary>
		private string m_localPath;

		public string LocalPath
		{
			get
			{
				if (string.IsNullOrEmpty(m_localPath))
				{
					return GetLocalPath();
				}
				else
				{
					return m_localPath;
				}
			}
		}

		/// <summary>
		/// Each read calls LoadItems before returning the cache, so it may touch the disk. The
		/// setter casts to SourceControlItemList, so a value of any other ISourceControlItemList
		/// type throws InvalidCastException.
		/// </summary>
		public ISourceControlItemList Items
		{
			get
			{
				LoadItems();
				return m_items;
			}
			set { SetItems((SourceControlItemList)value); }
		}

		public bool LoadItemsRecursive
		{
			get { return m_isLoadItemsRecursive; }
			set { m_isLoadItemsRecursive = value; }
		}
		#endregion

		#region ctor

		internal WorkingFolderControlFolder(string item, SourceControlImplementor implementor,
			ISourceControlFolder parent)
			: base(item, implementor, parent) { }
		#endregion

		#region Overriden methods

		/// <summary>
		/// A non-smart refresh only runs the base refresh. A smart one reloads the children: the
		/// fresh list is kept as it is when nothing was cached, otherwise SyncronizeItems merges it
		/// into the cached list instead of replacing it.
		/// </summary>
		public override void Refresh(bool isSmartUpdate)
		{
			base.Refresh(isSmartUpdate);

			if (isSmartUpdate)
			{
				if (m_items == null)
				{
					m_items = LoadItems(true);
				}
				else
				{
					SyncronizeItems(m_items, LoadItems(true));
				}
			}
		}

		/// <summary>
		/// Every cached child is marked obsolete before the cache is dropped, so references to old
		/// children held elsewhere are flagged; the next Items read loads them again.
		/// </summary>
		public override void Invalidate()
		{
			if (m_items != null)
			{
				foreach (WorkingFolderControlItem item in m_items)
				{
					item.Obsolete();
				}

				m_items = null;
			}
			base.Invalidate();
		}

		#endregion

		#region ISourceControlFolder Members

		/// <summary>
		/// The copy runs inside try, and RefreshAfterCheckOutFolder gets setLock, recursive and
		/// comment along with a success flag that is true only when no error was added.
		/// </summary>
		public ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite, int timeout = 10)
		{
			Logger.Trace(Properties.Resources.WFLOGGERCHECKOUTCALL, RepositoryPath, comment, setLock);
			var response = new SourceControlResponse();

			try
			{
				// The whole tree is copied, because GetLatestFromPath recurses into every
				// subdirectory.
				GetLatestFromPath(Item, LocalPath);
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				RefreshAfterCheckOutFolder(setLock, recursive, comment, !response.IsError);
			}

			return response;
		}

		public ISourceControlResponse Get(bool recursive, bool overwrite)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERGETCALL, RepositoryPath, string.Empty, overwrite));
			// Get is a check-out with no lock and no comment, so it does the same copy and
			// refresh.
			return CheckOut(false, recursive, null, overwrite);
		}

		/// <summary>
		/// Validation runs first, so a failed ValidUndoCheckOutFolder skips the deletion. With the
		/// Delete action the whole working-copy directory is removed recursively; other actions
		/// leave files on disk and only refresh.
		/// </summary>
		public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERUNDOCHECKOUT, RepositoryPath));
			var response = new SourceControlResponse();

			try
			{
				ValidUndoCheckOutFolder(recursive, null);
				if (action == SourceControlUndoCheckoutAction.Delete)
				{
					if (Directory.Exists(LocalPath))
					{
						Directory.Delete(LocalPath, true);
					}
				}
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFUNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				RefreshAfterUndoCheckoutFolder(recursive, !response.IsError);
			}

			return response;
		}

		/// <summary>
		/// Only validation runs here; nothing is copied back to the source, and the outcome goes to
		/// RefreshAfterCheckInFolder.
		/// </summary>
		public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERCHECKINCALL, RepositoryPath, true, comment));
			var response = new SourceControlResponse();

			try
			{
				ValidCheckInFolder(recursive, false, false);
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFCHECKINFAILED, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				RefreshAfterCheckInFolder(keepLock, recursive, !response.IsError);
			}

			return response;
		}

		public ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite)
		{
			// Runs a recursive, overwriting check-out with no lock or comment into LocalPath, the
			// same target CheckOut uses.
			return CheckOut(false, true, string.Empty, true);
		}

		public ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite)
		{
			// The implementor reports IsLabelsSupported as false; the empty response is returned
			// only if CheckLabelsSupport returns normally.
			CheckLabelsSupport();
			return new SourceControlResponse();
		}

		/// <summary>
		/// A plain folder keeps only its current version.
		/// </summary>
		public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite)
		{
			return GetLatestVersion(localPath, recursive, overwrite);
		}

		public Dictionary<string, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath)
		{
			// Returns an empty map, so no changes are reported for any version.
			return new Dictionary<string, CommitChangeType>();
		}

		public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath, string name)
		{
			// Returns an empty list, so no history is reported for deleted files.
			return new List<Tuple<long, DateTime, string>>();
		}

		/// <summary>
		/// Copies the current copy of the item from the repository folder to the temporary folder.
		/// </summary>
		public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
		{
			CopyPath(Path.Combine(Item, itemName), temporaryFolderPath);
		}

		public string GetRootRepoPath
		{
			// Prefixes the implementor's active branch with "$/"; for example, branch "main" gives
			// "$/main".
			get { return "$/" + Implementor.Activebranch; }
		}

		public ISourceControlResponse ClearLabels()
		{
			CheckLabelsSupport();
			return new SourceControlResponse();
		}

		public ISourceControlResponse AddFolder(string localPath, string comment)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERADDFOLDERCALL, localPath, RepositoryPath, comment));
			var response = new SourceControlResponse();
			// addedPath is computed before validation. GetNameForPath returns an empty string when
			// localPath does not exist, and addedPath is then LocalPath itself.
			string addedPath = Path.Combine(LocalPath, GetNameForPath(localPath));
			try
			{
				ValidAddFolder(localPath);
				// Copies the given folder recursively into a subfolder of the same name in this
				// folder's working copy.
				CopyPath(localPath, addedPath, true);
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFADDFOLDERFAILED, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				// The refresh runs on failure too, with the copied path in the working copy
				// recorded as both source and target.
				var updated = new UpdatedFolderInfo(this);
				updated.AddItem(addedPath, addedPath);
				RefreshAfterAddItems(new[] { updated }, !response.IsError);
			}

			return response;
		}

		/// <summary>
		/// The explicit interface member forwards to the public AddFolder, so both call paths
		/// behave the same.
		/// </summary>
		ISourceControlResponse ISourceControlFolder.AddFolder(string localPath, string comment)
		{
			return AddFolder(localPath, comment);
		}

		public ISourceControlResponse AddFile(string localPath, string comment)
		{
			return InnerAddFiles(new[] { localPath }, comment);
		}

		/// <summary>
		/// Through the interface, the overload with an out file is handled by the base AddFile, not
		/// by InnerAddFiles.
		/// </summary>
		ISourceControlResponse ISourceControlFolder.AddFile(string localPath, string comment, out ISourceControlFile addedFile)
		{
			return base.AddFile(localPath, comment, out addedFile);
		}

		public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
		{
			List<string> paths;
			// CheckAddingFiles screens the paths against LocalPath first. Only the accepted paths
			// are added, and both responses are joined, so rejections appear next to the add
			// results.
			ISourceControlResponse response = SourceControlHelper.CheckAddingFiles(filesPaths, LocalPath, out paths, false);
			response.Join(InnerAddFiles(paths, comment));
			return response;
		}

		public ISourceControlResponse Delete(string comment)
		{
			// Errors from validation and from the inherited Delete(true, comment) are caught into
			// the response; unlike the other actions, no refresh step follows.
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERDELETEFOLDER, RepositoryPath));
			var response = new SourceControlResponse();
			try
			{
				ValidDeleteFolder();
				response.Join(Delete(true, comment));
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFDELETEFAILED, RepositoryPath, ExceptionHelper.GetExceptionInfo(ex));
			}
			return response;
		}

		public ISourceControlResponse Clean(string comment)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERCLEANCALL, RepositoryPath));
			var response = new SourceControlResponse();
			try
			{
				ValidCleanFolder();

				WorkingFolderControlItem[] tempItems = new WorkingFolderControlItem[Items.Count];
				Items.CopyTo(tempItems, 0);

				List<string> toRemoveStrings = new List<string>();
				List<Uri> toRemoveUris = new List<Uri>();

				if (toRemoveStrings.Count > 0)
				{
					Delete(toRemoveStrings, comment);
				}

				if (toRemoveUris.Count > 0)
				{
					Delete(toRemoveUris, comment);
				}
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFCLEANFAILED, RepositoryPath, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				// The refresh runs whether or not validation passed, with the success flag telling
				// them apart.
				RefreshAfterCleanFolder(!response.IsError);
			}

			return response;
		}

		#endregion

		#region ISourceControlItemPath Members

		public ISourceControlItem Find(string path)
		{
			// Items is read here, so the children are loaded before SourceControlHelper.Find
			// searches them against this folder's repository path.
			return SourceControlHelper.Find(path, RepositoryPath, Items);
		}

		#endregion

		#region ISourceControlFolder inner methods

		public ISourceControlResponse AddProject(string newFolderName, string comment, string projectId)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERADDFOLDERCALL, newFolderName, RepositoryPath, comment));
			var response = new SourceControlResponse();

			if (!response.IsError)
			{
				// Assigning null through the Items setter passes null on to SetItems.
				Items = null;
			}

			return response;
		}

		public void SetLocalPath(string localPath, bool recursive)
		{
			// Stored with local delimiters, so LocalPath returns the normalized form from then on.
			var normalizedPath = PathHelper.Normalize(localPath, PathNormalizeType.LocalDelimiter);
			m_localPath = normalizedPath;
		}

		/// <summary>
		/// Files from outside the working copy are copied into LocalPath; paths already containing
		/// LocalPath are kept as given. The folder info is added last, so the refresh reports
		/// success only when the try block reached its end. An empty list returns early with a
		/// warning, and the finally block still refreshes with false.
		/// </summary>
		private ISourceControlResponse InnerAddFiles(IEnumerable<string> localPaths, string comment)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERADDFILESCALL, string.Join(", ", localPaths), RepositoryPath, comment, false));
			var response = new SourceControlResponse();
			var updatedFoldersInfos = new List<UpdatedFolderInfo>();
			try
			{
				if (new List<string>(localPaths).Count <= 0)
				{
					response.AddWarning(Properties.Resources.WFADDFILESFAILED,
						Properties.Resources.WFEMPTYLOCALPATHSLIST);
					return response;
				}

				ValidActivationAndNotObsolete();
				List<string> localPathsList = new List<string>(localPaths);
				// Files that fail ValidAddFile are removed from localPathsList in place, so the
				// loop copies only the ones that passed.
				response.Join(FilterAddingFiles(localPathsList));
				List<string> paths = new List<string>();

				foreach (string item in localPathsList)
				{
					// This is a substring test. With LocalPath C:\wc, the item C:\wc\a.txt is kept
					// as it is, while D:\x\a.txt is copied and recorded as C:\wc\a.txt.
					if (!item.Contains(LocalPath))
					{
						CopyPath(item, LocalPath);
						paths.Add(Path.Combine(LocalPath, GetNameForPath(item)));
					}
					else
					{
						paths.Add(item);
					}
				}
				updatedFoldersInfos.Add(new UpdatedFolderInfo(this));
			}
			catch (Exception ex)
			{
				response.AddError(Properties.Resources.WFADDFILESFAILED, ExceptionHelper.GetExceptionInfo(ex));
			}
			finally
			{
				RefreshAfterAddItems(updatedFoldersInfos, updatedFoldersInfos.Count > 0);
			}
			return response;
		}

		/// <summary>
		/// The index advances only when validation passes, because RemoveAt shifts the next element
		/// into slot i. Only FileSystemException becomes an error here; any other exception leaves
		/// the loop and reaches the caller.
		/// </summary>
		private SourceControlResponse FilterAddingFiles(IList<string> localPaths)
		{
            var response = new SourceControlResponse();
			for (int i = 0; i < localPaths.Count;)
			{
				try
				{
					string path = localPaths[i];
					ValidAddFile(path);
					i++;
				}
				catch (SelsaRen.Common.SourceControl.Exceptions.FileSystemException ex)
				{
					localPaths.RemoveAt(i);
					response.AddError(Properties.Resources.WFADDFILEFAILED, ExceptionHelper.GetExceptionInfo(ex));
				}
            }

            return response;
		}

		/// <summary>
		/// Adds an error for each target under localPath that already exists on disk, without
		/// copying anything.
		/// </summary>
		private ISourceControlResponse GetResponseForGetFolderWithOutOverwrite(string localPath, bool recursive)
		{
			var response = new SourceControlResponse();
			GetResponseForGetFolderWithOutOverwrite(this, localPath, recursive, ref response);
			return response;
		}

		/// <summary>
		/// Subfolders are descended into only when recursive is set, and are then checked through
		/// their children rather than as paths of their own. With recursive off, each child folder
		/// is checked as a single path.
		/// </summary>
		private static void GetResponseForGetFolderWithOutOverwrite(ISourceControlFolder folder, string localPath, bool recursive, ref SourceControlResponse response)
		{
			foreach (ISourceControlItem item in folder.Items)
			{
				string itemLocalPath = PathHelper.Combine(localPath, item.Name, PathNormalizeType.LocalDelimiter);
				if (item is WorkingFolderControlFolder && recursive)
				{
					GetResponseForGetFolderWithOutOverwrite(item as WorkingFolderControlFolder, itemLocalPath, true, ref response);
				}
				else
				{
					if (File.Exists(itemLocalPath) || Directory.Exists(itemLocalPath))
					{
						response.AddError(Properties.Resources.WFFILEEXISTS, itemLocalPath);
					}
				}
			}
		}

		/// <summary>
		/// Returns at once when sourcePath contains destinationPath; for example, source C:\wc\a
		/// with destination C:\wc copies nothing. Directory files are copied without overwrite, so
		/// an existing file of the same name throws IOException. Subdirectories are copied only
		/// when recursive is true. A file source overwrites an existing file at destinationPath;
		/// otherwise destinationPath is treated as a folder and the file name is appended.
		/// </summary>
		private void CopyPath(string sourcePath, string destinationPath, bool recursive = false)
		{
			if (sourcePath.Contains(destinationPath))
			{
				return;
			}
			if (Directory.Exists(sourcePath))
			{
				if (!Directory.Exists(destinationPath))
				{
					Directory.CreateDirectory(destinationPath);
				}
				DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourcePath);
				foreach (FileInfo fileInfo in sourceDirectoryInfo.GetFiles())
				{
					fileInfo.CopyTo(Path.Combine(destinationPath, fileInfo.Name));
				}
				if (recursive)
				{
					foreach (DirectoryInfo directoryInfo in sourceDirectoryInfo.GetDirectories())
					{
						CopyPath(directoryInfo.FullName, destinationPath + "\\" + directoryInfo.Name, recursive);
					}
				}
			}
			else
			{
				if (File.Exists(sourcePath))
				{
					FileInfo sourceFileInfo = new FileInfo(sourcePath);

					string fileName;
					if (File.Exists(destinationPath))
					{
						fileName = destinationPath;
					}
					else
					{
						fileName = destinationPath + "\\" + sourceFileInfo.Name;
					}

					sourceFileInfo.CopyTo(fileName, true);
				}
			}
		}

		/// <summary>
		/// Mirrors sourcePath into destinationPath in one direction. Destination files missing from
		/// the source are deleted, except one named DatabaseSettings.xml. Subdirectories are always
		/// recursed, but extra destination subdirectories are kept. It uses the same substring
		/// guard as CopyPath.
		/// </summary>
		private void GetLatestFromPath(string sourcePath, string destinationPath)
		{
			if (sourcePath.Contains(destinationPath))
			{
				return;
			}
			if (Directory.Exists(sourcePath))
			{
				if (!Directory.Exists(destinationPath))
				{
					Directory.CreateDirectory(destinationPath);
				}
				DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(sourcePath);
				FileInfo[] sourceFilesInfo = sourceDirectoryInfo.GetFiles();
				DirectoryInfo destinationDirectoryInfo = new DirectoryInfo(destinationPath);
				FileInfo[] destinationFilesInfo = destinationDirectoryInfo.GetFiles();

				foreach (FileInfo fileInfo in destinationFilesInfo)
				{
					if (!fileInfo.Name.Equals("DatabaseSettings.xml") && !File.Exists(sourcePath + "\\" + fileInfo.Name))
					{
						fileInfo.Delete();
					}
				}

				foreach (FileInfo fileInfo in sourceFilesInfo)
				{
					string destinationFile = destinationPath + "\\" + fileInfo.Name;
					if (File.Exists(destinationFile))
					{
						FileInfo destinationFileInfo = new FileInfo(destinationFile);
						// A source written at 10:05 replaces a destination written at 10:00, while
						// a destination written at 10:10 is kept, so newer local edits survive.
						if (fileInfo.LastWriteTime > destinationFileInfo.LastWriteTime)
						{
							fileInfo.CopyTo(destinationFile, true);
						}
					}
					else
					{
						fileInfo.CopyTo(destinationFile);
					}
				}

				foreach (DirectoryInfo directoryInfo in sourceDirectoryInfo.GetDirectories())
				{
					GetLatestFromPath(directoryInfo.FullName, destinationPath + "\\" + directoryInfo.Name);
				}
			}
			else
			{
				if (File.Exists(sourcePath))
				{
					FileInfo sourceFileInfo = new FileInfo(sourcePath);
					// For a single file, destinationPath is the target file name itself, unlike
					// CopyPath, which can append the name to a folder.
					sourceFileInfo.CopyTo(destinationPath, true);
				}
			}
		}

		/// <summary>
		/// Empties a directory but keeps the directory itself; a path that does not exist is
		/// ignored.
		/// </summary>
		private void DeletePathFilesAndSubdirectories(string targetPath)
		{
			if (Directory.Exists(targetPath))
			{
				DirectoryInfo targetDirectoryInfo = new DirectoryInfo(targetPath);
				foreach (FileInfo fileInfo in targetDirectoryInfo.GetFiles())
				{
					File.Delete(fileInfo.FullName);
				}
				foreach (DirectoryInfo directoryInfo in targetDirectoryInfo.GetDirectories())
				{
					Directory.Delete(directoryInfo.FullName, true);
				}

			}
		}

		/// <summary>
		/// Returns the last path segment of an existing file or directory, and an empty string when
		/// nothing exists there, so combining it with a folder gives back that folder.
		/// </summary>
		private static string GetNameForPath(string path)
		{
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
		/// Keeps the last two '/'-separated segments; for example, "$/a/b/c.txt" becomes "b/c.txt".
		/// A path without '/' is returned unchanged.
		/// </summary>
		private string FormatItemPath(string path)
		{
			string[] splittedPath = path.Split('/');
			string result = string.Empty;

			if (splittedPath.Length > 1)
			{
				result = splittedPath[splittedPath.Length - 2] + "/" + splittedPath[splittedPath.Length - 1];
			}
			else
			{
				result = path;
			}

			return result;
		}

		public ISourceControlResponse DeleteProject()
		{
			var response = new SourceControlResponse();
			// Reports success without touching the disk.
			response.AddSuccess(Properties.Resources.TEAMPROJECT_FOLDER_DELETED);
			return response;
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// CheckObsoleteStatus runs first. With needRefresh, this folder refreshes and passes the
		/// flag to each child, so every level of the tree refreshes. An empty folder yields Free.
		/// </summary>
		public override SourceControlLockStatus GetLockStatus(bool needRefresh)
		{
			CheckObsoleteStatus();
			if (needRefresh)
			{
				Refresh(true);
			}

			SourceControlLockStatus result = SourceControlLockStatus.Free;
			// Combines child states with OR and stops once the result is exactly NotFree.
			foreach (WorkingFolderControlItem item in Items)
			{
				result |= item.GetLockStatus(needRefresh);
				if (result == SourceControlLockStatus.NotFree)
				{
					break;
				}
			}
			return result;
		}

		protected override SourceControlItemList GetListInstance()
		{
			// Children are held in a WorkingFolderControlItemList bound to this folder.
			return new WorkingFolderControlItemList(this);
		}

		#endregion

	}
}
