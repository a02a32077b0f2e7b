using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    /// <summary>
    /// The alerts a user checked to resolve, with the severities, the new state and the comment.
    /// </summary>
    public class AlertsResolveModel
    {
        public bool High { get; set; }
        public bool Medium { get; set; }
        public bool Low { get; set; }
        public List<GroupedAlertView> GroupedAlerts { get; set; } = new List<GroupedAlertView>();
        public List<AlertView> SingleAlerts { get; set; } = new List<AlertView>();
        public List<int> ReadStates { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string Comment { get; set; }
        public string State { get; set; }
        public string UserResolved { get; set; }
        public string SourceId { get; set; }
        public bool FromServer { get; set; }
    }
}
