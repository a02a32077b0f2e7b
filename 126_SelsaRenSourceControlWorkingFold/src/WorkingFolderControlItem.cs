using System;
using System.IO;

using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Classes;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.WorkingFolder
{
	/// <summary>
	/// Represents working copy source control item.
	/// </summary>
	public class WorkingFolderControlItem : SourceControlItem
	{
		#region Constants

		const string TAGS_DIRECTORY = "tags";

		private const string LABEL_PROPERTY_PREFIX = "selsaren:label:";

		#endregion

		#region Private members

		/// <summary>
		/// Item content.
		/// </summary>
		private string m_item;

		#endregion /Private members

		#region Ctors

		internal WorkingFolderControlItem(string item, SourceControlImplementor implementor, ISourceControlFolder parent) :
			base(implementor, parent)
		{
			m_item = item;
		}
		#endregion //Ctors

		#region ISourceControlItem members

		public override void Refresh(bool isSmartUpdate)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERREFRESHCALL, RepositoryPath));
			base.Refresh(isSmartUpdate);
		}

		public override void Invalidate()
		{
			CleanState();
		}

		protected override SourceControlLabelList LoadLabels()
		{
			throw new NotImplementedException();
		}

		protected override SourceControlVersionList LoadVersions()
		{
			throw new NotImplementedException();
		}

		protected override void LoadLockInfo()
		{
			// Lock info is never loaded, so the lock status keeps whatever value the base class
			// holds.
			if (m_isLockInfoLoaded)
			{
				return;
			}

			return;
		}

		/// <summary>
		/// Retrieves the local path.
		/// </summary>
		/// <returns></returns>
		protected override string GetLocalPath()
		{
			// Converts the repository path to a local relative path. For example "$/db/x.sql"
			// becomes "\db\x.sql" once '/' becomes the local delimiter and '$' is dropped, and
			// "db\x.sql" after the first character is cut off.
			string relative = RepositoryPath.Replace('/', PathHelper.LocalDelimiter);
			// Every '$' in the path is removed, not only the leading root marker.
			relative = relative.Replace("$", string.Empty);
			// The root path "$" becomes empty once '$' is removed, so the cut is skipped and the
			// result is the working folder path itself.
			if (!string.IsNullOrEmpty(relative.Trim()))
			{
				relative = relative.Substring(1);
			}
			return PathHelper.Combine(WorkingFolderImplementor.LocalPath, relative, PathNormalizeType.LocalDelimiter);
		}

		public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
		{
			// This line reads version.VersionNumber, so a null version throws before anything else
			// runs.
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERADDLABEL, RepositoryPath, version.VersionNumber, comment));
			CheckObsoleteStatus();

			// The label is not stored; an empty response is returned.
			var response = new SourceControlResponse();

			return response;
		}

		public override ISourceControlResponse Rename(string newName, string comment)
		{
			Logger.Trace(string.Format(Properties.Resources.WFLOGGERRENAMECALL, RepositoryPath, newName, comment));

			// Nothing on disk is renamed; the call only logs and returns an empty response.
			var response = new SourceControlResponse();

			return response;
		}

		public override SourceControlLockStatus GetLockStatus(bool needRefresh)
		{
			CheckObsoleteStatus();
			if (needRefresh)
			{
				// The refresh has to run before LoadLockInfo so the lock status reads the state
				// after the refresh.
				Refresh(true);
			}
			LoadLockInfo();
			return m_lockStatus;
		}


		protected override void GetLockedBusyFreeFiles(bool recursive, StringList lockedFiles, StringList busyFiles, StringList freeFiles)
		{
			throw new NotImplementedException();
		}

		#endregion /ISourceControlItem members

		protected override void RefreshLabels(string name, DateTime dateTime, string comment)
		{
		}

		/// <summary>
		/// Conditionally refreshes the item after the AddLabel operation.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		protected override void RefreshAfterAddLabel(string name, string comment, bool isSuccessResult)
		{
			base.RefreshAfterAddLabel(name, comment, isSuccessResult);
			// The whole tree is refreshed from the root, not only this item.
			Implementor.Root.Refresh(true);
		}

		/// <summary>
		/// Conditionally refreshes the item after an item is renamed.
		/// </summary>
		/// <param name="newName"></param>
		protected override void RefreshAfterRenameItem(string newName, bool isSuccessResult)
		{
			base.RefreshAfterRenameItem(newName, isSuccessResult);

			Implementor.Root.Refresh(true);
		}

		#region Properties

		/// <summary>
		/// Retrieves the item name.
		/// </summary>
		public override string Name
		{
			get
			{
				if (SourceControlHelper.IsRoot(this))
				{
					// The root item is always named "$", whatever path it was created with.
					return "$";
				}
				return Path.GetFileName(m_item);
			}
		}

		/// <summary>
		/// Returns the working folder control item specific implemntator.
		/// </summary>
		internal WorkingFolderControlImplementor WorkingFolderImplementor
		{
			get
			{
				// This is null when the implementor is of another type, and GetLocalPath would
				// then throw.
				return Implementor as WorkingFolderControlImplementor;
			}
		}

		/// <summary>
		/// Retrieves specific working folder control item instance.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="parent"></param>
		/// <param name="implementor"></param>
		/// <returns></returns>
		internal static WorkingFolderControlItem CreateInstance(string item, WorkingFolderControlFolder parent,
			WorkingFolderControlImplementor implementor)
		{
			// A null or empty path gives null instead of an item.
			if (string.IsNullOrEmpty(item))
			{
				return null;
			}
			try
			{
				// File.GetAttributes throws for a path that does not exist or cannot be read; the
				// catch turns that into a null result.
				if ((File.GetAttributes(item) & FileAttributes.Directory) == FileAttributes.Directory)
				{
					return new WorkingFolderControlFolder(item, implementor, parent);
				}
				else
				{
					return new WorkingFolderControlFile(item, implementor, parent);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Retrieves the working folder control item.
		/// </summary>
		internal string Item
		{
			get
			{
				// A null item triggers a full refresh, which is expected to fill the field.
				if (m_item == null)
				{
					Refresh(true);
				}
				return m_item;
			}
		}

		#region Action members

		/// <summary>
		/// Implements SourceControlItem.Delete method to and deletes it on the mirrored local side only if it is under source control 
		/// </summary>
		/// <param name="parentInvalidate"></param>
		/// <param name="comment"></param>
		/// <returns></returns>
		internal protected SourceControlResponse Delete(bool parentInvalidate, string comment)
		{
			var response = new SourceControlResponse();
			try
			{
				string localPath = GetLocalPath();

				// The file check comes first; a missing path deletes nothing and is still reported
				// as success.
				if (File.Exists(localPath))
				{
					File.Delete(localPath);
				}
				else if (Directory.Exists(localPath))
				{
					// The recursive flag removes the folder together with everything under it.
					Directory.Delete(localPath, true);
				}
			}
			catch (Exception exc)
			{
				response.AddError(Properties.Resources.WFDELETEFILEFAILED, RepositoryPath, exc.GetExceptionInfo());
			}
			finally
			{
				// The refresh runs even when the delete throws, and the result of the delete is
				// passed on so the caller's tree matches the disk.
				RefreshAfterDeleteItem(parentInvalidate, !response.IsError);
			}
			return response;
		}
		
		/// <summary>
		/// Implements SourceControlItem.Delete method to delete multiple items on the mirrored local side which are under source control
		/// </summary>
		/// <param name="items"></param>
		/// <param name="comment"></param>
		internal protected void Delete<T>(System.Collections.Generic.ICollection<T> items, string comment)
		{
		}
		#endregion

		#region Service methods

		/// <summary>
		/// Returns WorkingFolderControlFolder instance that represents the parent of current item.
		/// </summary>
		protected WorkingFolderControlFolder ParentFolder
		{
			get { return Parent as WorkingFolderControlFolder; }
		}

		#endregion

		#endregion

		#region Debug methods

		/// <summary>
		/// Returns an item string representation.
		/// </summary>
		/// <returns>Item's string representation.</returns>
		public override string ToString()
		{
			return ToString(0, "this");
		}

		/// <summary>
		/// Creates and returns custom item string representation.
		/// </summary>
		/// <param name="alignPosition">Position from the left where the string is aligned.</param>
		/// <param name="paramName">Method parameter name.</param>
		/// <returns>Resulting custom string representation.</returns>
		public override string ToString(int alignPosition, string paramName)
		{
			#region Parameter check

			// Int32.MaxValue is rejected because nested output is indented with alignPosition + 1,
			// which would overflow.
			if (alignPosition == Int32.MaxValue)
			{
				throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");
			}

			#endregion /Parameter check

			string positionBeginding = StringHelper.GetMultiTabString(alignPosition);

			var objectText = new System.Text.StringBuilder();

			objectText.AppendFormat("{0}>>>>> Common item debug info\n", positionBeginding);
			objectText.AppendFormat("\t{0}Parameter name : '{1}'\n", positionBeginding, paramName);
			objectText.AppendFormat("\t{0}Name : '{1}'\n", positionBeginding, Name);
			objectText.AppendFormat("\t{0}>>>>> Repository debug info\n", positionBeginding);
			// An empty string is printed here instead of the repository path.
			objectText.AppendFormat("\t\t{0}RepositoryPath : '{1}'\n", positionBeginding, string.Empty);
			objectText.AppendFormat("\t\t{0}Revision : '{1}'\n", positionBeginding, Version);
			objectText.AppendFormat("\t{0}<<<<< Repository debug info\n", positionBeginding);

			if (m_versions == null)
			{
				objectText.AppendFormat("\t{0}Version info is NOT loaded\n", positionBeginding);
			}
			else
			{
				objectText.Append(m_versions.ToString(alignPosition + 1, "WorkingFolderControlItem.versions"));
			}

			if (m_labels == null)
			{
				objectText.AppendFormat("\t{0}Label info is NOT loaded\n", positionBeginding);
			}
			else
			{
				objectText.Append(m_labels.ToString(alignPosition + 1, "WorkingFolderControlItem.labels"));
			}

			objectText.AppendFormat("{0}<<<<< Common item debug info\n", positionBeginding);

			return objectText.ToString();
		}
		#endregion //Debug methods


	}
}
