using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers;

namespace SelsaRen.Common.SourceControl.PathAnalyze
{
	/// <summary>
	/// Contains informations about updated folders on source control repository
	/// </summary>
	public class UpdatedFolderInfo
	{
		#region Fields

		private readonly ISourceControlFolder m_folder;
		/// <summary>
		/// Items are kept in insertion order and duplicates are allowed; AddItem never checks
		/// ContainsItem first.
		/// </summary>
		private readonly List<UpdatedItemInfo> m_items = new List<UpdatedItemInfo>();

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new instance of UpdatedFolderInfo class
		/// </summary>
		/// <param name="folder">Folder</param>
		public UpdatedFolderInfo(ISourceControlFolder folder)
		{
			m_folder = folder;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The folder
		/// </summary>
		public ISourceControlFolder Folder
		{
			get { return m_folder; }
		}

		/// <summary>
		/// Collection of updated items (files, objects ...)
		/// </summary>
		public ICollection<UpdatedItemInfo> Items
		{
			// Returns the live list, so callers adding or removing through this collection change
			// the folder's own items.
			get { return m_items; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Add updated item to collection
		/// </summary>
		/// <param name="localPath">Local path</param>
		/// <param name="item">Item</param>
		public void AddItem(string localPath, object item)
		{
			m_items.Add(new UpdatedItemInfo(localPath, item));
		}

		/// <summary>
		/// Is local path of updated item located in collection?
		/// </summary>
		/// <param name="localPath">Local path</param>
		/// <returns>Return TRUE if path is located in collection</returns>
		public bool ContainsItem(string localPath)
		{
			foreach (UpdatedItemInfo itemInfo in m_items)
			{
				// Case-insensitive match, so paths differing only in letter case count as the same
				// item.
				if (StringHelper.CompareIgnoreCase(itemInfo.LocalPath, localPath))
					return true;
			}

			// Also returned when no items have been added.
			return false;
		}

		#endregion
	}
}
