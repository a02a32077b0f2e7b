/*
 * Serializable description of a custom report type. It holds a name, display type, data source,
 * FilterOptions report type, and category, line and Y axis codes. Flags state whether the report
 * carries wait type, alert severity, alert state, fragmentation or metrics data. TABLE_NAME gives
 * the bracket-quoted name it is stored under.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public class MonitorCustomReportsTypes : MonitorPoco<MonitorCustomReportsTypes>
    {
        [DataMember] public override Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string ShowAsType { get; set; }
        [DataMember] public string Datasource { get; set; }
        [DataMember] public FilterOptions ReportType { get; set; }
        [DataMember] public int CategoryId { get; set; }
        [DataMember] public int LineType { get; set; }
        [DataMember] public int YAxisType { get; set; }
        [DataMember] public bool Categorical { get; set; }
        [DataMember] public bool HasWaitType { get; set; }
        [DataMember] public bool HasAlertSeverity { get; set; }
        [DataMember] public bool HasAlertState { get; set; }
        [DataMember] public bool HasFragmentation { get; set; }
        [DataMember] public bool HasMetrics { get; set; }

        public static string TABLE_NAME = "[SelsaRen].[vMonitorCustomReports]";
    }
}
