/*
 * Groups a report entity, a background worker and a Task in one object with three settable
 * properties.
 */
using System.Threading.Tasks;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting
{
    public partial class ExportingItem
    {
        public ExportedReportEntity ExportedReport { get; set; }

        public AbortableBackgroundWorker Worker { get; set; }

        public Task Task { get; set; }
    }
}
