/*
 * Comparison defaults: a list of default filter nodes that starts empty.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    public class ComparisonSettingsViewModel
    {
        public ComparisonSettingsViewModel()
        {
            MyDefaultFilterNodes = new List<string>();
        }

        public List<string> MyDefaultFilterNodes { get; set; }
    }
}
