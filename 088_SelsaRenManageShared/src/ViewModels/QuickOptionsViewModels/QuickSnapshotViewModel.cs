/*
 * Quick snapshot options: a name template, plus filter nodes that start as an empty list.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels
{
    public class QuickSnapshotViewModel
    {
        public QuickSnapshotViewModel()
        {
            QuickActionFilterNodes = new List<string>();
        }

        public List<string> QuickActionFilterNodes { get; set; }

        public string NameTemplate { get; set; }
    }
}
