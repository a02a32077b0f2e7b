/*
 * Holds one deadlock-list row: Guids for the deadlock and its source, an instance label, separate
 * DateTimeOffset date, time and end values, and a database name.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class DeadlockView
    {
        public Guid DeadlockId { get; set; }

        public Guid SourceId { get; set; }

        public string DeadlockInstance { get; set; }

        public DateTimeOffset DeadlockDate { get; set; }

        public DateTimeOffset DeadlockTime { get; set; }

        public DateTimeOffset ToDate { get; set; }

        public string DatabaseName { get; set; }
    }
}
