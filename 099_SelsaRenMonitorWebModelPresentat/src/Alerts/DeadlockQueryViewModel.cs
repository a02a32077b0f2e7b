using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    /// <summary>
    /// Which deadlocks to list: a server or group, optionally one database, and a date range.
    /// </summary>
    public class DeadlockQueryViewModel
    {
        public string SourceId { get; set; }
        public string GroupId { get; set; }
        public Guid SelectedDatabase { get; set; }
        public int LastDate { get; set; }
        public bool CustomDates { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
