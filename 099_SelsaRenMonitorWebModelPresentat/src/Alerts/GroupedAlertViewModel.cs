using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    /// <summary>
    /// Alerts grouped by metric and source, with the counts per severity.
    /// </summary>
    public class GroupedAlertViewModel
    {
        public int HighSeverityCount { get; set; }
        public int MediumSeverityCount { get; set; }
        public int LowSeverityCount { get; set; }
        public List<GroupedAlertView> GroupedAlertViews { get; set; } = new List<GroupedAlertView>();
    }
}
