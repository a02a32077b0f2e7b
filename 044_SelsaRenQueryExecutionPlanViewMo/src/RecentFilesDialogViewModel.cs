/*
 * Shows the shared recent-files list newest first by LastUsedDate, grouped by RelativeUsedTime,
 * and reports whether that list is empty.
 */
using System.Windows.Data;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class RecentFilesDialogViewModel : DialogViewModelBase
    {
        public RecentFilesDialogViewModel()
        {
            Items = new CollectionViewSource();
            Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("LastUsedDate", System.ComponentModel.ListSortDirection.Descending));
            Items.GroupDescriptions.Add(new PropertyGroupDescription("RelativeUsedTime"));
            Items.Source = RecentFilesList.Instance.FilesList;
        }

        public CollectionViewSource Items { get; }

        public RecentFileViewModel SelectedFileViewModel { get; set; }

        /// <summary>
        /// Read from the shared list on each access, not cached when the dialog is built.
        /// </summary>
        public bool IsFilesListEmpty => RecentFilesList.Instance.FilesListEmpty;
    }
}
