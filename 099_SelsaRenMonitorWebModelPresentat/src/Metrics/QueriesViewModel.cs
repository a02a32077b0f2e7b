/*
 * Holds query monitoring settings for a server and group: an enable flag, a minimum wait time,
 * alert thresholds, an alert action profile, the user, and the grid of query texts.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class QueriesViewModel
    {
        public QueriesViewModel()
        {
            // The grid starts as an empty list; it is typed as IEnumerable, so any sequence can be
            // assigned later.
            QueriesTextGridList = new List<QueryTextViewModel>();
        }
        public Guid SelectedServer { get; set; }
        public Guid SelectedGroup { get; set; }
        public bool EnableQueryMonitoring { get; set; }
        public int? MinimumQueryWaitTime { get; set; }
        public bool EnableTriggerAlerts { get; set; }
        public int? AlertThresholdValueLow { get; set; }
        public int? AlertThresholdValueMedium { get; set; }
        public int? AlertThresholdValueHigh { get; set; }
        public Guid? AlertActionProfileId { get; set; }
        public IEnumerable<QueryTextViewModel> QueriesTextGridList { get; set; }
        public Guid UserId { get; set; }
    }
}
