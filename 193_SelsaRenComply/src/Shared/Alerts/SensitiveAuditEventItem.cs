/*
 * Plain data holder locating one column by instance, database, object and column name, plus a
 * start date.
 */
using System;

namespace SelsaRen.Comply.Shared.Alerts
{
    public class SensitiveAuditEventItem
    {
        public InstanceName InstanceName { get; set; }
        public string DatabaseName { get; set; }
        public string ObjectName { get; set; }
        public string ColumnName { get; set; }
        public DateTimeOffset StartDate { get; set; }
    }
}
