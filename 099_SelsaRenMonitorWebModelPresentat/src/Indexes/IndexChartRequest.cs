/*
 * Request for one index's chart data between a start and an end date.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Indexes
{
    public class IndexChartRequest
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public Guid IndexId { get; set; }
    }
}
