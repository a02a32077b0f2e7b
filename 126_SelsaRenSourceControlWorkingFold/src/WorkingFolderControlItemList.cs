/*
 * Builds a folder's item list from the local file system. From the folder itself it takes at most
 * one file, one whose path contains DatabaseSettings.xml. Every subdirectory below it is then
 * added at all depths, together with its files.
 */
using System;
using System.IO;

using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.WorkingFolder
{
	/// <summary>
	/// Represents a strongly typed list of WorkingFolderControlItem.
	/// </summary>
	public class WorkingFolderControlItemList : SourceControlItemList
	{
		#region Constructor

		public WorkingFolderControlItemList(WorkingFolderControlFolder folder) :
			base(folder)
		{
			Load(folder.LoadItemsRecursive);
		}

		#endregion //Constructor

		#region Protected methods

		protected sealed override void Load(bool recursive)
		{
			// Item holds the folder's path, and the getter refreshes the folder first when that
			// path is still null.
			var directoryCheck = ((WorkingFolderControlItem)Folder).Item;
			var filesinfolder = Directory.GetFiles(directoryCheck);
			foreach (var file in filesinfolder)
			{
				// Contains matches the name anywhere in the path, and the break stops the search
				// at the first match.
				if (file.Contains(@"DatabaseSettings.xml"))
				{
					Add(new WorkingFolderControlFile(Path.GetFileName(file), WorkingControlFolder.Implementor, WorkingControlFolder));
					break;
				}
			}

			DirSearch(((WorkingFolderControlItem)Folder).Item, WorkingControlFolder);
		}

		private void DirSearch(string path, WorkingFolderControlFolder parent)
		{
			// An error here is logged and ends only this directory's listing; entries already
			// added stay in the list.
			try
			{
				foreach (string directory in Directory.GetDirectories(path))
				{
					// Every item is added under the same list folder, each with the subfolder it sits in as parent.
					var folder = new WorkingFolderControlFolder(directory, WorkingControlFolder.Implementor, parent);
					Add(folder);
					foreach (string file in Directory.GetFiles(directory))
					{
						Add(new WorkingFolderControlFile(Path.GetFileName(file), WorkingControlFolder.Implementor, folder));
					}
					DirSearch(directory, folder);
				}
			}
			catch (Exception exc)
			{
				Logger.Exception(exc);
			}
		}

		#endregion

		#region Properties

		private WorkingFolderControlFolder WorkingControlFolder
		{
			get { return Folder as WorkingFolderControlFolder; }
		}
		#endregion
	}
}
