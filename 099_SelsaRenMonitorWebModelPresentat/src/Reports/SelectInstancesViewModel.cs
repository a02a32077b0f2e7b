/*
 * Wraps the list of report items offered for selection; the list starts null.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class SelectInstancesViewModel
    {
        public List<ReportViewItem> Items { get; set; }
    }
}
