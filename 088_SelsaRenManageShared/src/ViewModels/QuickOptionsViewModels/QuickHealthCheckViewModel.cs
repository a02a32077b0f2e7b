/*
 * Holds only a list of filter nodes, created empty so callers can add to it at once.
 */
using System.Collections.Generic;

namespace SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels
{
    public class QuickHealthCheckViewModel
    {
        public QuickHealthCheckViewModel()
        {
            QuickActionFilterNodes = new List<string>();
        }
        public List<string> QuickActionFilterNodes { get; set; }
    }
}
