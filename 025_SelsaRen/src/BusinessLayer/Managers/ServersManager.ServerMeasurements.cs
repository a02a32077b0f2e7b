/*
 * Builds per-server dashboard data for the partial ServersManager. It produces a pie chart of
 * today's online and offline availability samples, one measurement card for each subsystem, and a
 * release label for a version prefix. The chart and card methods fetch their data through
 * Communication.Invoke and shape it into presentation models. The version lookup uses no outside
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// Returns null rather than an empty list when today has no availability samples, so
        /// callers must check for null. Samples whose value is neither Online nor Offline are
        /// counted in neither slice.
        /// </summary>
        private List<PieChartData> GetSystemOnlineData(MonitorServer server)
        {
            // The window runs from midnight of the server's current date up to the server's
            // current time.
            var now = Communication.Invoke.GetCurrentServerDateTime();
            IEnumerable<MonitorMeasuredValue> allValues;

            // Failover clusters are queried by the server's own Id. Other servers read
            // PcAvailability measurements stored under ParentId.
            if (SharedHelpers.IsFailoverCluster(server.IsClustered))
                allValues =
                    Communication.Invoke.GetSystemAvailabilityMeasuredValuesForFailover(server.Id,
                            new DateFilter(now.Date, now))
                        .ToList();
            else
                allValues = Communication.Invoke
                    .GetMeasuredValuesByFilter(
                        server.ParentId,
                        MeasurementGuid.PcAvailability,
                        new DateFilter(now.Date, now),
                        false)
                    .ToList();

            if (!allValues.Any())
                return null;

            // Each stored value is compared with the integer form of the availability enum. For
            // example, three Online samples and one Offline sample give slices of 3 and 1.
            var online = allValues
                .Where(x => x.Value == Helper.GetIntValue(SystemAvailability.Online))
                .ToList();
            var offline = allValues
                .Where(x => x.Value == Helper.GetIntValue(SystemAvailability.Offline))
                .ToList();

            return new List<PieChartData>
            {
                new PieChartData
                {
                    Name = "Online",
                    Y = online.ToList().Count
                },
                new PieChartData
                {
                    Name = "Offline",
                    Y = (decimal)offline.ToList().Count
                }

            };
        }

        /// <summary>
        /// Yields one card per SubsystemEnum value, in the enum's declaration order. The alert
        /// summaries and deadlocks are fetched once, before the loop, and reused for every card. As
        /// a result, every card gets the same NumberOfDeadlocks, even though only ClusterManagement
        /// cards may show it.
        /// </summary>
        private List<ServerMesurement> getServerMesurements(MonitorServer server)
        {
            var serversMesurements = new List<ServerMesurement>();

            var alertSummaries = Communication.Invoke.GetAllAlertsSummaryByCategory(server);

            var deadlocks = Communication.Invoke.GetAllDeadlocks(server.Id).ToList();

            var alerts = new AlertHelpers();

            foreach (SubsystemEnum type in Enum.GetValues(typeof(SubsystemEnum)))
            {
                // ServerOverview reads AzureMachine alerts for Azure servers and Os alerts for
                // other servers. Every other subsystem is cast straight to MeasurementType, so the
                // two enums must share underlying values.
                var activeAlerts = alertSummaries.FindAlertSummary(server,
                    type == SubsystemEnum.ServerOverview
                        ? server.IsAzure
                            ? MeasurementType.AzureMachine
                            : MeasurementType.Os
                        : (MeasurementType)type);
                // ShouldShowDetails is true for the Azure overview card. For other cards it is
                // true for every subsystem except QueryActivity, and ServerOverview counts only
                // under NtAuth. For example, a non-Azure server without NtAuth gets an overview
                // card with details hidden. Its WarningLevel is forced to Info whatever the alert
                // counts are, while LevelValue still follows the alerts.
                var serverMesurement = new ServerMesurement
                {
                    Name = server.IsAzure && type == SubsystemEnum.ServerOverview
                        ? "Azure"
                        : EnumHelper.GetEnumDescription(type),
                    ServerName = SharedHelpers.GetServerFullName(server),
                    FirstBlockLevel = WarningLevel.High,
                    SecondBlockLevel = WarningLevel.Medium,
                    ThirdBlockLevel = WarningLevel.Low,
                    SubsystemType = type,
                    ShouldShowDetails =
                        type != SubsystemEnum.QueryActivity &&
                        (type != SubsystemEnum.ServerOverview ||
                         server.AuthenticationType == ServerAuthenticationType.NtAuth) ||
                        (server.IsAzure && type == SubsystemEnum.ServerOverview),
                    ShouldShowDeadlocks = type == SubsystemEnum.ClusterManagement && !server.IsAzure && !server.IsAmazonRds,
                    ShouldShowPerformance = type == SubsystemEnum.QueryActivity,
                    ShouldShowWaits = type == SubsystemEnum.QueryActivity,
                    ShouldShowDatabaseDropdown = type == SubsystemEnum.DatabaseMail,
                    ShouldShowIndexes = type == SubsystemEnum.Clustering,
                    DatabaseList = GetAllDatabasesForServer(server, type),
                    ShouldShowAlwaysOn = type == SubsystemEnum.ClusterManagement &&
                                         SharedHelpers.IsAlwaysOnClustered(server.IsClustered),
                    FirstBlockValue = activeAlerts.HighAlerts,
                    SecondBlockValue = activeAlerts.MediumAlerts,
                    ThirdBlockValue = activeAlerts.LowAlerts,
                    NumberOfDeadlocks = deadlocks.Count(),
                    HasAlerts = activeAlerts.TotalAlerts > 0,
                    WarningLevel =
                        type == SubsystemEnum.ServerOverview
                        && server.AuthenticationType != ServerAuthenticationType.NtAuth && !server.IsAzure
                            ? WarningLevel.Info
                            : activeAlerts.GetWarningLevel(),
                    LevelValue = activeAlerts.GetLevelValue(false)
                };

                serversMesurements.Add(serverMesurement);
            }

            return serversMesurements;
        }

        /// <summary>
        /// Matching is exact, so the input must be one of these four-character strings. For
        /// example, "10.5" yields "2008R2", but "10.50" or "10.50.1600" yields an empty string.
        /// </summary>
        public string GetServerVersonInfo(string version)
        {
            switch (version)
            {
                case "8.0.":
                    return "2000";
                case "9.0.":
                    return "2005";
                case "10.0":
                    return "2008";
                case "10.5":
                    return "2008R2";
                case "11.0":
                    return "2012";
                case "12.0":
                    return "2014";
                case "13.0":
                    return "2016";
                case "14.0":
                    return "2017";
            }

            // Any other value, including null, falls through the switch and gets an empty string.
            return string.Empty;
        }
    }
}
