/*
 * Quick documentation options: a name template, a folder name and a selected index. The
 * constructor starts the filter nodes as an empty list.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels
{
    public class QuickDocumentationViewModel
    {
        public string NameTemplate { get; set; }

        public string FolderName { get; set; }

        public int SelectedItem { get; set; }

        public QuickDocumentationViewModel()
        {
            QuickActionFilterNodes = new List<string>();
        }
        public List<string> QuickActionFilterNodes { get; set; }
    }
}
