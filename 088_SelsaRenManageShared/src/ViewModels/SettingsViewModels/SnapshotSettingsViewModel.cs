/*
 * Snapshot defaults: filter nodes that start as an empty list, plus two flags for system objects
 * and script inclusion, both starting false.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class SnapshotSettingsViewModel
    {
        public SnapshotSettingsViewModel()
        {
            MyDefaultFilterNodes = new List<string>();
        }

        public List<string> MyDefaultFilterNodes { get; set; }

        public bool IgnoreSystemObjects { get; set; }

        public bool IncludeScript { get; set; }
    }
}
