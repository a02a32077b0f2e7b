/*
 * Summarises one server instance for a group view. It holds the server's identity, status and
 * version, database count and alert summaries for each area. It also holds the alert severity and
 * counts, the online percentages, the platform flags, the charts, the group placement, the panel
 * warning level and the server properties.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class ServerInformation
    {
        public Guid Id { get; set; }
        public string Instance { get; set; }
        public int ServerStatus { get; set; }
        public string ServerVersion { get; set; }
        public int DatabasesCount { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// There is one MonitorAlertSummary each for status, system, SQL Server, databases, queries
        /// and waits.
        /// </summary>
        public MonitorAlertSummary StatusAlert { get; set; }
        public MonitorAlertSummary System { get; set; }
        public MonitorAlertSummary SqlServer { get; set; }
        public MonitorAlertSummary Databases { get; set; }
        public MonitorAlertSummary Query { get; set; }
        public MonitorAlertSummary Waits { get; set; }
        public int AlertSeverity { get; set; }
        public int AlertHighCount { get; set; }
        public int AlertMediumCount { get; set; }
        public int AlertLowCount { get; set; }
        /// <summary>
        /// Nullable, so a server without an online figure keeps null rather than 0.
        /// </summary>
        public double? ServerOnlinePercentage { get; set; }
        public double? SystemOnlinePercentage { get; set; }
        public bool IsAlwaysOn { get; set; }
        public bool IsFailover { get; set; }
        public bool IsAzureSqlDatabase { get; set; }
        public bool IsAzureManagedInstance { get; set; }
        public bool IsAmazonRds { get; set; }
        public List<Chart> Charts { get; set; }
        public BackPanelChartData PanelCharts { get; set; }
        public string ParentGroupName { get; set; }
        public string GroupName { get; set; }
        public ServerGroupHierarchyModel Group { get; set; }
        public WarningLevel PanelWarningLevel { get; set; }
        public int PanelLevelValue { get; set; }
        public int NumberOfAlertsWithHighestSeverity { get; set; }
        /// <summary>
        /// Property names are string keys paired with untyped values.
        /// </summary>
        public List<KeyValuePair<string, object>> ServerProperties { get; set; }
    }
}
