/*
 * Builds server-group chart views and per-category alert states for the monitoring web layer from
 * data fetched through Communication.Invoke. GetServerGroupChartsInfo merges a group's top-10
 * query waits and wait statistics into one chart panel per server, while the panel methods fill a
 * BackPanelChartData supplied by the caller and hand the same object back. The private alert
 * helpers choose the measurement configurations and matching alerts for CPU, disk, memory or
 * database, giving an AlertStatus through an out parameter and a GroupAlert as the return value.
 * Other helpers reduce alert counts to one severity figure or one total, and the group lookups log
 * failures and return a fallback value instead of throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Reporting;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// Makes two group-wide calls, one for top-10 wait statistics and one for top-10 queries,
        /// then slices both results by server in memory, so each server gets a panel without any
        /// further remote call.
        /// </summary>
        public ServerGroupViewModel GetServerGroupChartsInfo(Guid groupId)
        {
            List<ServerInformation> serverInformationList = new List<ServerInformation>();

            IEnumerable<MonitorWaitsStatsData> waitForData = Communication.Invoke.GetTop10WaitStatsDataForGroup(groupId);
            IEnumerable<MonitorQueryWaits> waitsQuery = Communication.Invoke.GetTop10QueriesDataForGroup(groupId);
            // The server list is the union of sources in both results, so a server present in only
            // one of them still gets a panel, with an empty list for the other chart.
            IEnumerable<Guid> serversIds = waitsQuery.Select(x => x.SourceId).Union(waitForData.Select(x => x.SourceId))
                .Distinct().ToList();

            foreach (Guid server in serversIds)
            {
                BackPanelChartData panelChart = new BackPanelChartData();
                panelChart.QueryChartName = GuiStrings.Top10Queries;
                panelChart.WaitChartName = GuiStrings.Top10WaitTypes;
                // A query without a LocalId is named by a hash of its SQL handle, so every row has
                // a label; AverageWaitTime is plain division, for example 1200 wait over 4
                // executions gives 300.
                panelChart.QueryChartData = waitsQuery.Where(x => x.SourceId == server).Select(q => new QueryWaitsDataItem
                {
                    QueryName = string.IsNullOrEmpty(q.LocalId) ? q.SqlHandle.CalculateHashCode() : q.LocalId,
                    SqlHandle = q.SqlHandle.SQLHandleToString(true),
                    SQLText = q.SqlText,
                    ExecCount = q.ExecutionCount,
                    TotalWaitTime = q.WaitTime,
                    AverageWaitTime = q.WaitTime / q.ExecutionCount,
                    QueryId = q.Id
                }).OrderByDescending(x => x.TotalWaitTime).ToList();

                // Wait rows are filtered to this server and sorted by descending total wait time,
                // the same ordering used for the query rows above.
                panelChart.WaitStatsData = waitForData.Where(x => x.SourceId == server).Select(w => new WaitStatsDataItem
                {
                    WaitName = w.WaitTypeName,
                    TotalWaitTime = w.Value
                }).OrderByDescending(x => x.TotalWaitTime).ToList();

                ServerInformation info = new ServerInformation()
                {
                    Id = server,
                    PanelCharts = panelChart
                };

                serverInformationList.Add(info);
            }

            // The returned model lists servers in the order the union produced them, not ordered
            // by wait time.
            return new ServerGroupViewModel()
            {
                GroupId = groupId,
                ServerInformationList = serverInformationList
            };
        }

        /// <summary>
        /// Returns the count in the most severe non-empty tier: high counts plus status high
        /// alerts, then medium counts alone, then low counts plus status low alerts. For example,
        /// AlertHighCount 0 with StatusAlert.HighAlerts 2 returns 2; with both at 0 and
        /// AlertMediumCount 3 it returns 3; if all three tiers are empty the result is 0.
        /// </summary>
        private int GetNumberOfAlertsWithHighestSeverity(ServerInformation serverInfo)
        {
            if (serverInfo.AlertHighCount > 0 || serverInfo.StatusAlert.HighAlerts > 0)
            {
                return serverInfo.AlertHighCount + serverInfo.StatusAlert.HighAlerts;
            }
            else if (serverInfo.AlertMediumCount > 0)
            {
                return serverInfo.AlertMediumCount;
            }
            else
            {
                return serverInfo.AlertLowCount + serverInfo.StatusAlert.LowAlerts;
            }
        }

        /// <summary>
        /// Adds the status high-alert count to the TotalAlerts of the five grid categories; every
        /// one of these sub-objects must be non-null or the sum throws.
        /// </summary>
        private int CountTotalAlertsForGridCategories(ServerInformation serverInfo)
        {
            return serverInfo.StatusAlert.HighAlerts +
                serverInfo.System.TotalAlerts +
                serverInfo.SqlServer.TotalAlerts +
                serverInfo.Databases.TotalAlerts +
                serverInfo.Query.TotalAlerts +
                serverInfo.Waits.TotalAlerts;
        }

        /// <summary>
        /// The title is always set first, so it is present even on the early return. When the
        /// server shows no query waits between its first and last measured dates, QueryChartData
        /// becomes an empty list and the same chartsData object is returned.
        /// </summary>
        public BackPanelChartData GetQueryChartForPanels(MonitorServer server, BackPanelChartData chartsData)
        {
            //check if there is any query data
            chartsData.QueryChartName = GuiStrings.Top10Queries;
            FirstAndLastMeasuredDateModel queryDateRange = GetFirstMeasuredQueryDate(server.Id);
            //query chart
            if (Communication.Invoke.GetQueryWaits(server, queryDateRange.FirstDateTime, queryDateRange.LastDateTime, 1, false)
                .OrderByDescending(o => o.WaitTime).Take(5).ToList().Count() == 0)
            {
                chartsData.QueryChartData = new List<QueryWaitsDataItem>();
                return chartsData;
            }

            var queryWaitsManager = new QueryWaitsManager();
            var queryData = new List<QueryWaitsDataItem>();
            queryData.Add(new QueryWaitsDataItem
            {
                QueryName = "#Q1",
                AverageWaitTime = 2450,
                TotalWaitTime = 16000,
                ExecCount = 5,
                SqlHandle = "00000000000000",
                SQLText = "SELECT 1"
            });
            queryData.Add(new QueryWaitsDataItem
            {
                QueryName = "#Q2",
                AverageWaitTime = 2450,
                TotalWaitTime = 17000,
                ExecCount = 5,
                SqlHandle = "00000000000000",
                SQLText = "SELECT 1 bla bla sfsfafas safffffffffffff asffffffffffff asfaf    asffffffffffffffffff saffffffffff"
            });
            queryData.Add(new QueryWaitsDataItem
            {
                QueryName = "#Q3",
                AverageWaitTime = 2450,
                TotalWaitTime = 56000,
                ExecCount = 6,
                SqlHandle = "00000000000000",
                SQLText = "SELECT 1 bla bla sfsfafas safffffffffffff \r\nasffffffffffff asfaf    asffffffffffffffffff \r\nsaffffffffff"
            });
            chartsData.QueryChartData = queryData;
            return chartsData;
        }

        /// <summary>
        /// The title is always set. A last measured wait-stats date equal to DateTime.MinValue is
        /// treated as no data, which leaves WaitStatsData as an empty list on the passed-in object.
        /// </summary>
        public BackPanelChartData GetWaitsChartForPanels(MonitorServer server, BackPanelChartData chartsData)
        {
            //check if there is any wait data
            chartsData.WaitChartName = GuiStrings.Top10WaitTypes;
            Tuple<DateTimeOffset, DateTimeOffset> firstLastDate = Communication.Invoke.GetFirstAndLastMeasuredDateForServerWaitStats(server.Id);
            if (firstLastDate.Item2.DateTime == DateTime.MinValue)
            {
                chartsData.WaitStatsData = new List<WaitStatsDataItem>();
                return chartsData;
            }

            var waits = new List<WaitStatsDataItem>();
            waits.Add(new WaitStatsDataItem { WaitName = "WAITFOR", TotalWaitTime = 16000 });
            waits.Add(new WaitStatsDataItem { WaitName = "PAGEIO", TotalWaitTime = 17000 });
            waits.Add(new WaitStatsDataItem { WaitName = "WAIT_TYPE_3", TotalWaitTime = 56000 });
            chartsData.WaitStatsData = waits;
            return chartsData;
        }

        /// <summary>
        /// Gets the default group Id
        /// This function everytime searches through all groups in DB to find the one that's Default
        /// This is done in case someone sets some other group to be Default, so everything 
        /// is up to date every time GetDefaultGroupId is called
        /// </summary>
        /// <returns>Default group Id</returns>
        public Guid GetDefaultGroupId()
        {
            try
            {
                // Groups are re-read on every call, so a change of the default group is picked up
                // at once; FirstOrDefault gives Guid.Empty when no group is flagged default.
                return Communication.Invoke.GetAllGroups().Where(x => x.IsDefault).Select(g => g.Id).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting default group Id: {0}", ex.Message);

                // A failure also yields Guid.Empty, so callers cannot distinguish an error from
                // the absence of a default group.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// All groups that are shown in Server Manager and Security pages
        /// </summary>
        public GroupsViewModel GetGroups()
        {
            try
            {
                // Groups carrying an AvailabilityGroupId are left out of the list.
                return new GroupsViewModel()
                {
                    GroupViews = Communication.Invoke.GetAllGroups().Where(x => !x.AvailabilityGroupId.HasValue).ToList()
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting groups: {0}", ex.Message);

                // Callers must handle a null view model, which is returned when fetching the
                // groups throws.
                return null;
            }

        }

        /// <summary>
        /// Both the configs and the alerts are keyed on server.ParentId and limited to the
        /// processor queue length and processor time measurements.
        /// </summary>
        private GroupAlert getAlertInfoForCpu(MonitorServer server, IEnumerable<MonitorAlert> alerts, out AlertStatus alertStatus)
        {
            //get CPU measurements 
            var measurementConfigs = Communication.Invoke.GetMonitorMeasurementConfigs(server.ParentId,
                new List<Guid> { MeasurementGuid.PcSystemProcessorQueueLength, MeasurementGuid.PcProcessorPercentageProcessorTime }).ToList();
            // The out status is computed from the measurement configurations only, while the
            // returned GroupAlert comes from the filtered alerts.
            alertStatus = getAlertStatus(measurementConfigs);

            List<MonitorAlert> cpuAlerts = alerts.Where(delegate (MonitorAlert alert)
            {
                return alert.SourceId == server.ParentId && (alert.MeasurementId == MeasurementGuid.PcSystemProcessorQueueLength || alert.MeasurementId == MeasurementGuid.PcProcessorPercentageProcessorTime);
            }).ToList();
            return createGroupAlertFromListMonitorAlerts(cpuAlerts);
        }

        private GroupAlert getAlertInfoForDisk(MonitorServer server, IEnumerable<MonitorAlert> alerts, out AlertStatus alertStatus)
        {

            // Disk state is gathered per disk device of the parent machine, physical and logical
            // alike, because disk measurements belong to devices rather than to the server itself.
            List<MonitorAlert> tempAlerts = new List<MonitorAlert>();
            //get measurement config for disk from server devices
            // - get all measurements ids that are in device type measurement group
            List<MonitorDevices> devices = Communication.Invoke.GetDevicesMachine(server.ParentId, false)
                .Where(x => x.DeviceType == MonitorDeviceType.PhysicalDisk || x.DeviceType == MonitorDeviceType.LogicalDisk).ToList();
            List<MonitorMeasurementConfig> configs = new List<MonitorMeasurementConfig>();
            IEnumerable<MonitorMeasurement> measurements = Communication.Invoke.GetMeasurementsByGroup(new List<MeasurementGroup> { MeasurementGroup.Device });
            List<Guid> measurementIds = measurements.Select(x => x.Id).ToList();
            // For each device, configs are requested for every Device-group measurement id, and
            // alerts are kept when their source is that device and their measurement falls in the
            // Device group.
            foreach (MonitorDevices device in devices)
            {
                configs.AddRange(Communication.Invoke.GetMonitorMeasurementConfigs(device.Id,
                new List<Guid>(measurementIds)).ToList());

                tempAlerts.AddRange(alerts.Where(x => x.SourceId == device.Id && MeasurementHelpers.GetMeasurementGroupById(x.MeasurementId) == MeasurementGroup.Device));
            }

            // One status covers the configs of all disks together; with no disk devices both the
            // config list and the alert list stay empty.
            alertStatus = getAlertStatus(configs);
            return createGroupAlertFromListMonitorAlerts(tempAlerts);
        }

        private GroupAlert getAlertInfoForMemory(MonitorServer server, IEnumerable<MonitorAlert> alerts, out AlertStatus alertStatus)
        {
            // Memory uses every measurement of the Memory group, reading configs and matching
            // alerts on the parent machine id.
            IEnumerable<MonitorMeasurement> measurements = Communication.Invoke.GetMeasurementsByGroup(new List<MeasurementGroup> { MeasurementGroup.Memory });
            IEnumerable<Guid> measurementIds = measurements.Select(x => x.Id);

            IEnumerable<MonitorMeasurementConfig> configs = Communication.Invoke.GetMonitorMeasurementConfigs(server.ParentId,
                new List<Guid>(measurementIds));
            alertStatus = getAlertStatus(configs);

            List<MonitorAlert> memoryAlerts = alerts.Where(x => x.SourceId == server.ParentId && MeasurementHelpers.GetMeasurementGroupById(x.MeasurementId) == MeasurementGroup.Memory).ToList();
            return createGroupAlertFromListMonitorAlerts(memoryAlerts);
        }

        /// <summary>
        /// Picks the most severe level that has any alerts: a summary with 0 high, 2 medium and 5
        /// low gives AlertMedium, and all zeros give Green.
        /// </summary>
        private AlertStatus GetAlertStatusForType(MonitorAlertSummary alertSummary)
        {
            if (alertSummary.HighAlerts > 0)
            {
                return AlertStatus.AlertHigh;
            }
            else if (alertSummary.MediumAlerts > 0)
            {
                return AlertStatus.AlertMedium;
            }
            else if (alertSummary.LowAlerts > 0)
            {
                return AlertStatus.AlertLow;
            }
            return AlertStatus.Green;
        }

        /// <summary>
        /// Looks up the measurement ids of the given type and grades only the alerts on those ids,
        /// checking High, then Medium, then Low.
        /// </summary>
        private AlertStatus GetAlertStatusForType(IEnumerable<MonitorAlert> alerts, MeasurementType type)
        {
            try
            {
                IEnumerable<Guid> measurementsIds = Communication.Invoke.GetMeasurementsByType(type, false).Select(m => m.Id);
                if (alerts.Any(alert => measurementsIds.Contains(alert.MeasurementId)))
                {
                    if (alerts.Where(alert => measurementsIds.Contains(alert.MeasurementId) && alert.Severity == AlertSeverity.High).Count() > 0)
                    {
                        return AlertStatus.AlertHigh;
                    }

                    if (alerts.Where(alert => measurementsIds.Contains(alert.MeasurementId) && alert.Severity == AlertSeverity.Medium).Count() > 0)
                    {
                        return AlertStatus.AlertMedium;
                    }

                    if (alerts.Where(alert => measurementsIds.Contains(alert.MeasurementId) && alert.Severity == AlertSeverity.Low).Count() > 0)
                    {
                        return AlertStatus.AlertLow;
                    }
                    // Alerts exist for this type but none carries High, Medium or Low severity,
                    // which is reported as AlertHealthy rather than Green.
                    return AlertStatus.AlertHealthy;
                }
                else
                {
                    //no alerts for measurements of this type
                    return AlertStatus.Green;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting alert status for type {0}: {1}", type.ToString(), ex.Message);
                // Any failure in the lookup or the grading is logged and reported as
                // AlertStatus.None.
                return AlertStatus.None;
            }
        }

        /// <summary>
        /// Configs are read for the parent machine, while database alerts are matched on server.Id,
        /// unlike the CPU and memory helpers that match alerts on server.ParentId.
        /// </summary>
        private GroupAlert getAlertInfoForDatabase(MonitorServer server, IEnumerable<MonitorAlert> alerts, out AlertStatus alertStatus)
        {
            IEnumerable<MonitorMeasurement> measurements = Communication.Invoke.GetMeasurementsByGroup(new List<MeasurementGroup> { MeasurementGroup.Database });
            IEnumerable<Guid> measurementIds = measurements.Select(x => x.Id);
            IEnumerable<MonitorMeasurementConfig> configs = Communication.Invoke.GetMonitorMeasurementConfigs(server.ParentId,
                new List<Guid>(measurementIds));
            alertStatus = getAlertStatus(configs);

            List<MonitorAlert> databaseAlerts = alerts.Where(x => x.SourceId == server.Id && MeasurementHelpers.GetMeasurementGroupById(x.MeasurementId) == MeasurementGroup.Database).ToList();
            return createGroupAlertFromListMonitorAlerts(databaseAlerts);
        }

    }
}
