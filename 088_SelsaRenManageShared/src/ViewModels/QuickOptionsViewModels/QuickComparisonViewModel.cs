/*
 * Quick comparison options: an optional server id and a snapshot name with its flag. The
 * constructor starts the filter nodes as an empty list, so callers can add to it without a null
 * check.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels
{
    public class QuickComparisonViewModel
    {
        public int? ServerId { get; set; }

        public string SnapshotName { get; set; }

        public bool IsSnapshot { get; set; }

        public QuickComparisonViewModel()
        {
            QuickActionFilterNodes = new List<string>();
        }

        public List<string> QuickActionFilterNodes { get; set; }
    }
}
