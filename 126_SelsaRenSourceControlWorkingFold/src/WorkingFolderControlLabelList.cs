/*
 * Ties a label list to one working folder item; its behaviour comes from the base list.
 */
using SelsaRen.Common.SourceControl;

namespace SelsaRen.SourceControl.WorkingFolder
{
	public class WorkingFolderControlLabelList : SourceControlLabelList
	{
		public WorkingFolderControlLabelList(WorkingFolderControlItem item) :
			base(item)
		{
		}
	}
}
