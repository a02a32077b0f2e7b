using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    /// <summary>
    /// Alerts of one page with the counts per severity.
    /// </summary>
    public class AlertViewModel
    {
        public int HighSeverityCount { get; set; }
        public int MediumSeverityCount { get; set; }
        public int LowSeverityCount { get; set; }
        public List<AlertView> AlertViews { get; set; } = new List<AlertView>();
    }
}
