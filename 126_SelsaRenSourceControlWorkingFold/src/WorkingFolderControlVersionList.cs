using SelsaRen.Common.SourceControl;

namespace SelsaRen.SourceControl.WorkingFolder
{
	/// <summary>
	/// Represents a list of working folder items versions.
	/// </summary>
	public class WorkingFolderControlVersionList : SourceControlVersionList
	{
		#region Constructor

		/// <summary>
		/// This adds no behaviour beyond the base list, which is tied to the given item.
		/// </summary>
		internal WorkingFolderControlVersionList(WorkingFolderControlItem item) : base(item)
		{
		}

		#endregion
	}
}
