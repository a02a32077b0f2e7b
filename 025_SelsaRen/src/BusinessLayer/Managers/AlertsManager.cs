/*
 * Serves the alert, deadlock and alert-chart screens. It fetches alerts, measured values,
 * baselines, groups and servers through the static Communication.Invoke, shapes them into view
 * models, and resolves alerts or saves comments on them. Alert lists are collected by server, by
 * group subtree or from the root group, mapped to AlertView, and then passed through
 * GenerateAlertViewModel, which filters by date, counts severities and then filters by severity.
 * The chart methods read a ten-minute window around the moment an alert was raised. The
 * related-chart path keeps only metrics whose trend and local shape match the alerted metric. A
 * successful resolve can end in AlertResolveSuccess, which may email an alert status report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Extensions;
using MonitorHelpers = SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Shared.Scheduler;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Monitor.Web.Model.PresentationModel.Reports;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Declares no fields, so no state carries over between calls. Each method reads and writes
    /// only through Communication.Invoke and the helpers it calls.
    /// </summary>
    public class AlertsManager : IAlertsManager
    {
        /// <summary>
        /// Builds the details view for one alert, or returns null if any step throws. Every branch
        /// gets the source name. Query alerts also get text, plan, lookup names, waits and
        /// statistics from the stored query. Other alerts get their description and a formatted
        /// measured value.
        /// </summary>
        public AlertDetailsViewModel GetAlertById(Guid alertId)
        {
            try
            {
                // Throwing here leads into the catch below, so an empty id gives null to the
                // caller rather than an exception.
                if (alertId == Guid.Empty)
                {
                    throw new Exception("Alert ID is empty");
                }

                MonitorAlert alert = Communication.Invoke.GetAlertById(alertId);

                // The null-conditional means a missing alert leaves alertModel null, and the check
                // below turns that into the same null result.
                var alertModel = alert?.MapAlertDetailsViewFromMonitorAlert();

                if (alertModel == null)
                {
                    throw new Exception("Alert model is NULL");
                }

                // The name lookup takes a one-item list of ids, so the first entry of the result
                // is the name of this alert's source.
                var sources = Communication.Invoke.GetSourcesNames(new List<Guid> { alert.SourceId }, true, true);
                var alertInfo = new AlertDetailsInfoModel();
                alertInfo.SourceName = sources.FirstOrDefault().Value;

                // For query alerts, MeasuredValueId holds the id of the stored query, which is why
                // it is passed to GetQueryById.
                if (alertModel.IsQueryAlert)
                {
                    var monitorQuery = Communication.Invoke.GetQueryById(alert.MeasuredValueId);
                    // Each optional part is fetched only when its id is set. Guid.Empty or null
                    // marks an absent part, and the matching alertInfo field then stays unset.
                    if (!monitorQuery.QueryTextId.Equals(Guid.Empty))
                    {
                        // When no text object comes back, the null-conditional leaves QueryText
                        // null instead of throwing.
                        alertInfo.QueryText = Communication.Invoke.GetQueryText(monitorQuery.QueryTextId, 0, -1)?.SqlText;
                    }
                    if (!monitorQuery.QueryPlanId.Equals(Guid.Empty))
                    {
                        alertInfo.QueryPlan = Communication.Invoke.GetQueryPlanXML(monitorQuery.QueryPlanId);
                    }
                    if (monitorQuery.LoginNameId != null)
                    {
                        alertInfo.LoginName = Communication.Invoke.GetMonitorQueryLookupInfo(monitorQuery.LoginNameId.Value)?.Name;
                    }
                    if (monitorQuery.HostNameId != null)
                    {
                        alertInfo.HostName = Communication.Invoke.GetMonitorQueryLookupInfo(monitorQuery.HostNameId.Value)?.Name;
                    }
                    if (monitorQuery.ApplicationNameId != null)
                    {
                        alertInfo.ApplicationName = Communication.Invoke.GetMonitorQueryLookupInfo(monitorQuery.ApplicationNameId.Value)?.Name;
                    }
                    // DatabaseNameId is a nullable Guid, so it must be neither Guid.Empty nor null
                    // before the database record is read.
                    if (!monitorQuery.DatabaseNameId.Equals(Guid.Empty))
                    {
                        if (monitorQuery.DatabaseNameId != null)
                        {
                            alertInfo.DatabaseName =
                                Communication.Invoke.GetMonitorDatabaseById(monitorQuery.DatabaseNameId.Value).DatabaseName;
                        }
                    }

                    // Blocking details are built only when the SPIDs, the wait resource and the
                    // blockers are all present.
                    alertInfo.SingleWaits = SingleWait.ExtractSingleQueries(monitorQuery.SingleWaits);
                    if (!monitorQuery.WaitSPIDS.IsNullOrEmpty() && !monitorQuery.WaitResource.IsNullOrEmpty() && !string.IsNullOrEmpty(monitorQuery.Blockers))
                    {
                        var wait = WaitResource.ExtractWaitResources(monitorQuery.WaitSPIDS, monitorQuery.WaitResource,
                            monitorQuery.Blockers);
                        // The server is fetched once, outside the loop, and reused to resolve
                        // every wait resource.
                        var server = Communication.Invoke.GetServerById(monitorQuery.SourceId);
                        wait.ForEach(r =>
                        {
                            // Puts the resolved description in front of the raw resource string
                            // and keeps the raw value after a space. For example, a resolved text
                            // "X" and a raw "R" become "X R".
                            r.Resource =
                                $"{Communication.Invoke.ResolveWaitResource(server, r.Resource)} {r.Resource}";
                        });
                        alertInfo.WaitResources = wait;
                    }

                    alertInfo.QueryId = monitorQuery.Id.ToString();
                    alertInfo.Pid = monitorQuery.SPID;
                    alertInfo.Handle = MonitorHelpers.Helper.SQLHandleToString(monitorQuery.SqlHandle, true);
                    alertInfo.TotalWaitTime = monitorQuery.WaitTime;
                    // For query alerts the raise time comes from the query's MeasuredAt. The other
                    // branch uses the alert's own TimeRaised.
                    alertInfo.TimeRaised = monitorQuery.MeasuredAt;
                    alertInfo.PhysicalReads = monitorQuery.PhysicalReads;
                    alertInfo.LogicalWrites = monitorQuery.LogicalWrites;
                    alertInfo.LogicalReads = monitorQuery.LogicalReads;
                    alertInfo.Io = monitorQuery.IO;
                    alertInfo.ElapsedTime = monitorQuery.ElapsedTime;
                    alertInfo.CpuTime = monitorQuery.CPUTime;
                    alertInfo.RowCount = monitorQuery.RowCount;
                }
                else
                {
                    // The sample is located by raise time, source, measurement and value id, which
                    // together identify the value that triggered the alert.
                    MonitorMeasuredValue measuredValue = Communication.Invoke.GetMeasuredValueById(alert.TimeRaised, alert.SourceId,
                        alert.MeasurementId, alert.MeasuredValueId);
                    alertInfo.Description = alert.Description;
                    // The raw value is converted to display form per measurement and source.
                    alertInfo.Value = SharedHelpers.GetDisplayedValue(
                        alert.MeasurementId, measuredValue.Value, alert.SourceId);
                    alertInfo.TimeRaised = alert.TimeRaised;
                }

                alertModel.AlertInfo = alertInfo;

                return alertModel;
            }
            catch (Exception exception)
            {
                // Logs the message and then the full exception. The caller only sees a null model.
                Logger.Error("Error while getting alert by ID: " + exception.Message);
                Logger.Exception(exception);
                return null;
            }
        }

        /// <summary>
        /// Reloads the alert from the store and copies the requested state, comment and resolving
        /// user onto it before the service resolves it. The comment is assigned first so that the
        /// forced-comment check below tests the newly submitted text.
        /// </summary>
        public HubActionResult ResolveAlert(AlertDetailsViewModel alertDetailsViewModel)
        {
            try
            {
                ServiceOptions serviceOptions = Communication.Invoke.GetServiceOptions();
                MonitorAlert alert = Communication.Invoke.GetAlertById(alertDetailsViewModel.AlertId);
                alert.State = MonitorHelpers.AlertHelpers.GetAlertStateByString(alertDetailsViewModel.State);
                alert.Comment = alertDetailsViewModel.Comment;
                alert.UserResolved = alertDetailsViewModel.UserResolved;
                // When the service requires comments and none was given, an error is returned and
                // nothing is sent to the service.
                if (serviceOptions.ForceCommentsOnResolve && alert.Comment.IsNullOrEmpty())
                {
                    return MonitorHelpers.HubActionResultHelper.ErrorAction(GuiStrings.ErrorForceCommentsIsOn);
                }

                if (Communication.Invoke.ResolveSelectedAlerts(alert))
                {
                    // Passing true for fromServer means any report built on success covers only
                    // this alert's source.
                    return AlertResolveSuccess(serviceOptions, alertDetailsViewModel.SourceId, true);
                }

                // A false result from the service gives a bare Error code with no message.
                return new HubActionResult(HubActionResultCode.Error);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while resolving alert: {0}", exception.Message);
                return MonitorHelpers.HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// Only the comment is copied onto the reloaded alert. State and resolving user keep their
        /// stored values.
        /// </summary>
        public HubActionResult SaveComment(AlertDetailsViewModel alertDetailsViewModel)
        {
            try
            {
                Communication.Invoke.GetServiceOptions();
                MonitorAlert alert = Communication.Invoke.GetAlertById(alertDetailsViewModel.AlertId);
                alert.Comment = alertDetailsViewModel.Comment;
                // The boolean from the service maps straight onto a Success or Error code.
                if (Communication.Invoke.SaveComment(alert))
                {
                    return new HubActionResult(HubActionResultCode.Success);
                }
                return new HubActionResult(HubActionResultCode.Error);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while resolving alert: {0}", exception.Message);
                return MonitorHelpers.HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// Collects every alert behind the checked grouped rows and the checked single rows, then
        /// resolves them in one batch call. Options and server time are read before the try block,
        /// so failures there reach the caller as exceptions rather than as an error result.
        /// </summary>
        public HubActionResult ResolveCheckedAlerts(AlertsResolveModel alertsResolveModel)
        {
            ServiceOptions serviceOptions = Communication.Invoke.GetServiceOptions();
            DateTime currentServerDate = Communication.Invoke.GetCurrentServerDateTime();
            List<MonitorAlert> alerts = new List<MonitorAlert>();
            // Only alerts whose state code is 0 are pulled when grouped rows are expanded.
            List<int> alertStates = new List<int> { 0 };
            List<int> severities = new List<int>();
            // The severity flags map to the codes 3, 2 and 1 for High, Medium and Low. If no flag
            // is set, the list stays empty. GetAllAlertsForGroupedAlert uses the same mapping.
            if (alertsResolveModel.High)
            {
                severities.Add(3);
            }
            if (alertsResolveModel.Medium)
            {
                severities.Add(2);
            }
            if (alertsResolveModel.Low)
            {
                severities.Add(1);
            }

            foreach (var groupedAlert in alertsResolveModel.GroupedAlerts)
            {                     
                // Each grouped row is expanded into its single alerts, using its measurement,
                // source and raise date together with the severity, state, read-state and date
                // filters.
                var singleAlerts = Communication.Invoke.GetAllSingleAlertsForGroupedAlert(
                    groupedAlert.MeasurementId, groupedAlert.SourceId, groupedAlert.DateRaised, severities, alertStates, alertsResolveModel.ReadStates, alertsResolveModel.FromDate, alertsResolveModel.ToDate).ToList();
                alerts.AddRange(singleAlerts);
            }

            foreach (var singleAlert in alertsResolveModel.SingleAlerts)
            {
                // Single rows become MonitorAlert objects that carry only the Id. No comment or
                // other field is filled.
                alerts.Add(new MonitorAlert { Id = singleAlert.AlertId });
            }

            try
            {
                // The count is taken before the checks because it is returned inside the Forced
                // result.
                var checkedCount = alerts.Count();
                //if there are no alerts, return statement
                if (alerts.IsNullOrEmpty())
                {
                    return MonitorHelpers.HubActionResultHelper.ErrorAction(GuiStrings.NoAlertsSelected);
                }

                // Blocks the resolve only when comments are required, at least one collected alert
                // has no comment of its own, and no batch comment was supplied.
                if (serviceOptions.ForceCommentsOnResolve && alerts.Any(a => a.Comment.IsNullOrEmpty()) && alertsResolveModel.Comment.IsNullOrEmpty())
                {
                    var result = MonitorHelpers.HubActionResultHelper.ErrorAction(GuiStrings.ErrorForceCommentsIsOn);
                    // Result becomes an array holding the original message and the alert count.
                    // For example, two grouped rows expanding to 5 alerts plus 1 single row give a
                    // count of 6. The code is then changed to Forced.
                    result.Result = new object[] { result.Result, checkedCount };
                    result.ResultCode = HubActionResultCode.Forced;
                    return result;
                }

                // The batch comment, the server time read at the start and the state code are
                // applied to all collected alerts in one service call.
                if (Communication.Invoke.ResolveSelectedAlerts(
                    alerts,
                    alertsResolveModel.Comment,
                    currentServerDate,
                    (int) MonitorHelpers.AlertHelpers.GetAlertStateByString(alertsResolveModel.State),
                    alertsResolveModel.UserResolved, 
                    false))
                {
                    // SourceId arrives as a string and is parsed here. FromServer decides whether
                    // the report covers one server or a group.
                    return AlertResolveSuccess(serviceOptions, new Guid(alertsResolveModel.SourceId), alertsResolveModel.FromServer);
                }

                return new HubActionResult(HubActionResultCode.Error);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while resolving alert: {0}", exception.Message);
                return MonitorHelpers.HubActionResultHelper.ErrorAction(exception.Message);
            }
        }

        /// <summary>
        /// If reports on resolve are turned off, this returns a plain success. Otherwise it tries
        /// to generate and email the report.
        /// </summary>
        private HubActionResult AlertResolveSuccess(ServiceOptions serviceOptions, Guid sourceId, bool fromServer = false)
        {
            if (!serviceOptions.GenerateReportOnResolve)
            {
                return HubActionResult.Success("Success");
            }

            var path = GenerateReportOnResolve(sourceId, fromServer);

            // An empty path from GenerateReportOnResolve (no email profile, or a failure) turns
            // the result into an error with the email message.
            return HubActionResult.SuccessOrError(!path.IsNullOrEmpty(), "Failed to send report to email");
        }

        /// <summary>
        /// Maps six subsystem values to their measurement types. Any other value, including ones
        /// not listed, falls through to AlwaysOnStatistics.
        /// </summary>
        public MeasurementType ResolveSubsystemTypeToMeasurementType(SubsystemEnum subsystemType)
        {
            if (subsystemType.Equals(SubsystemEnum.Resources))
            {
                return MeasurementType.OSWindowsResources;
            }
            if (subsystemType.Equals(SubsystemEnum.Processes))
            {
                return MeasurementType.OSWindowsProcesses;
            }
            if (subsystemType.Equals(SubsystemEnum.Volumes))
            {
                return MeasurementType.OSWindowsVolumes;
            }
            if (subsystemType.Equals(SubsystemEnum.SqlServerStatus))
            {
                return MeasurementType.SQLServerStatus;
            }
            if (subsystemType.Equals(SubsystemEnum.Instrumentation))
            {
                return MeasurementType.SQLServerInstrumentation;
            }
            if (subsystemType.Equals(SubsystemEnum.WmiPerfCounters))
            {
                return MeasurementType.PerformanceCounter;
            }

            return MeasurementType.AlwaysOnStatistics;
        }

        /// <summary>
        /// Chooses one alert source in priority order: selected metrics, then config ids, then all
        /// single alerts of the server. Any failure, including a SourceId that is not a valid Guid,
        /// is logged and returns null.
        /// </summary>
        public AlertViewModel GetAlertsByServer(AlertQueryViewModel query)
        {
            try
            {
                var serverId = new Guid(query.SourceId);
                if (serverId.Equals(Guid.Empty))
                {
                    throw new Exception("Server id is empty");
                }
                MonitorServer server = Communication.Invoke.GetServerById(serverId);
                if (server == null)
                {
                    throw new Exception($"Server with id {serverId} is null");
                }

                List<MonitorAlert> alerts;

                // Selected metrics take precedence, so ConfigIds are ignored whenever any metric
                // is selected.
                if (!query.SelectedMetrics.IsNullOrEmpty())
                {
                    var metricIds = new List<MetricModel>();
                    query.SelectedMetrics.ForEach(m => { metricIds.Add(new MetricModel { Id = m }); });

                    alerts = GetAlertsForGroupOrServerMeasurements(null, server, metricIds).ToList();
                }
                else if (query.ConfigIds != null)
                {
                    var configs = Communication.Invoke.GetMonitorMeasurementConfigsByIds(query.ConfigIds).ToList();
                    alerts =  Communication.Invoke.GetAlertsForConfigs(configs).ToList();
                }
                else
                {
                    alerts = Communication.Invoke.GetAllServerAlertsSingle(server).ToList();
                }

                // Mapping happens before filtering. Date and severity filtering are left to
                // GenerateAlertViewModel.
                var dataset = alerts.MapAlertViewFromMonitorAlert();
                return GenerateAlertViewModel(query, dataset);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting alerts by server: {0}", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Covers three cases. With no database and no source, it reads deadlocks from every
        /// server. With no database and a source, it reads that server. With a database selected,
        /// it reads that server and keeps only deadlocks in that database. There is no catch, so
        /// service errors and an invalid SourceId reach the caller.
        /// </summary>
        public DeadlockViewModel GetAllDeadlocks(DeadlockQueryViewModel query)
        {
            var deadlocks = new List<MonitorDeadlock>();
            if(query.SelectedDatabase == Guid.Empty)
            {
                if (query.SourceId.IsNullOrEmpty())
                {
                    // Makes one service call per server id.
                    foreach (var server in Communication.Invoke.GetAllServers().Select(x => x.Id))
                    {
                        deadlocks.AddRange(Communication.Invoke.GetAllDeadlocks(server).ToList());
                    }
                }
                else
                {
                    deadlocks.AddRange(Communication.Invoke.GetAllDeadlocks(new Guid(query.SourceId)).ToList());
                }

            }
            else
            {
                deadlocks.AddRange(Communication.Invoke.GetAllDeadlocks(new Guid(query.SourceId)).Where(x => x.DatabaseNameId == query.SelectedDatabase).ToList());
            }

            var dataset = deadlocks.MapDeadlockViewFromMonitorDeadlocks();
            return GenerateDeadlockViewModel(query, dataset);
        }

        /// <summary>
        /// Gathers the deadlocks of every server in the group and in all of its descendant groups.
        /// First throws when no group has the id, and nothing here catches it.
        /// </summary>
        public DeadlockViewModel GetDeadlocksByGroup(DeadlockQueryViewModel query)
        {
            var deadlock = new List<MonitorDeadlock>();
            if (new Guid(query.GroupId) == Guid.Empty)
            {
                throw new Exception("Group id is empty");
            }

            var groups = Communication.Invoke.GetAllGroups().ToList();
            var group = groups.First(x => x.Id == new Guid(query.GroupId));
            var groupList = new List<MonitorGroup> { group };
            groupList.AddRange(GetAlertGroupsByCurrentGroup(group, groups.ToList()));

            var servers = new List<MonitorServer>();

            foreach (var g in groupList)
            {
                // GetAllServers is called once per group, and only servers whose GroupId equals
                // that group are kept.
                servers.AddRange(Communication.Invoke.GetAllServers().Where(x => x.GroupId == g.Id).ToList());
            }

            foreach (var s in servers)
            {
                deadlock.AddRange(Communication.Invoke.GetAllDeadlocks(s.Id).ToList());
            }

            var dataset = deadlock.MapDeadlockViewFromMonitorDeadlocks();
            return GenerateDeadlockViewModel(query, dataset);
        }

        /// <summary>
        /// The order of the steps matters. Severity counts are taken after the date filter but
        /// before the severity filter, so hidden severities are still counted. For example, two
        /// High and one Low alert in range with Low unchecked give LowSeverityCount 1, while
        /// AlertViews holds only the two High alerts.
        /// </summary>
        private AlertViewModel GenerateAlertViewModel(AlertQueryViewModel query, IEnumerable<AlertView> dataSet)
        {
            // Reuses the sequence when it is already a list, so the mapped data is not enumerated
            // twice.
            IList<AlertView> filterData = dataSet as IList<AlertView> ?? dataSet.ToList();
            var timeFilteredData = FilterAlertsByDate(query, filterData).ToList();
            var calculatedSeverities = CalculateSeverityTypes(timeFilteredData);
            timeFilteredData = FilterAlertsBySeverity(query, timeFilteredData);

            AlertViewModel model = new AlertViewModel
            {
                HighSeverityCount = calculatedSeverities.Item1,
                MediumSeverityCount = calculatedSeverities.Item2,
                LowSeverityCount = calculatedSeverities.Item3,
                AlertViews = timeFilteredData,
            };

            return model;
        }

        /// <summary>
        /// Deadlocks are filtered only by date, and the count is the size of the filtered list.
        /// </summary>
        private DeadlockViewModel GenerateDeadlockViewModel(DeadlockQueryViewModel query, IEnumerable<DeadlockView> dataSet)
        {
            IList<DeadlockView> filterData = dataSet as IList<DeadlockView> ?? dataSet.ToList();
            var timeFilteredData = FilterDeadlocksByDate(query, filterData).ToList();

            DeadlockViewModel model = new DeadlockViewModel
            {
                DeadlockCount = timeFilteredData.Count(),
                DeadlockViews = timeFilteredData,
            };

            return model;
        }

        /// <summary>
        /// Builds one chart for the alert's own measurement over a window from five minutes before
        /// to five minutes after the raise time, with two baseline bands. Query alerts get an empty
        /// SubsystemDetail. Any failure is logged and returns null.
        /// </summary>
        public SubsystemDetail GetAlertMetricChart(Guid alertId)
        {
            try
            {
                MonitorAlert alert = Communication.Invoke.GetAlertById(alertId);
                if (alert == null)
                {
                    throw new Exception($"Alert with id = {alertId} not exist.");
                }

                if (alert.MeasurementId == PublicConsts.QueryAlertMeasurementId)
                {
                    return new SubsystemDetail();
                }

                var measurement = Communication.Invoke.GetMeasurmentById(alert.MeasurementId);
                var devices = new List<MonitorDevices>();
                // The device list is loaded only for multi-instance measurements, where it
                // supplies the instance name for the legend.
                if (measurement.HasMultipleInstances)
                {
                    devices = Communication.Invoke.GetAllDevices().ToList();
                }

                // For an alert raised at 10:00, the window runs from 09:55 to 10:05.
                DateTimeOffset dateFrom = alert.TimeRaised.AddMinutes(-5);
                DateTimeOffset dateTo = alert.TimeRaised.AddMinutes(5);

                // Keeps only samples with Value >= 0. Negative values and nulls fail the
                // comparison and are dropped.
                var values = Communication.Invoke.GetMeasuredValuesByFilter(alert.SourceId, alert.MeasurementId,
                    new DateFilter(dateFrom, dateTo), true).Where(x => x.Value >= 0).ToList();
                var lineConfig = Communication.Invoke.GetMonitorMeasurementConfig(alert.SourceId, alert.MeasurementId);
                var baselineValues = Communication.Invoke.GetBaselineValuesByFilter(lineConfig, new DateFilter(dateFrom, dateTo), null, true).ToList();

                // The instance is matched by the config's SourceId. If several devices share that
                // id, SingleOrDefault throws, and the method returns null through the catch.
                var instance = devices.SingleOrDefault(i => i.Id == lineConfig.SourceId);

                // This maximum is passed as the upper argument when the baseline Max thresholds
                // are computed below.
                double maxValue = MonitorHelpers.ChartHelpers.CalculateBaselineMaxValueForLessOperator(
                    measurement, values.Select(i => i.Value).ToList(), baselineValues.Cast<MonitorBaselineValue>().ToList());

                // A logarithmic axis is used only for measurements with the '<' alert operator
                // that are not status metrics.
                var isLogarithmicAxis = measurement.AlertOperator == '<'
                                        && !MeasurementGuid.StatusMetrics.Contains(measurement.Id);

                var mainChart = new ChartElement()
                {
                    SourceId = lineConfig.SourceId,
                    Name = MonitorHelpers.ChartHelpers.GetLegendTitle(measurement, alert.SourceId, instance),
                    IsLogarithmicAxis = isLogarithmicAxis,
                    UsePercentScale = measurement.UsePercentScale,
                    HighThresholdValue = measurement.IsStatusMetric || !lineConfig.AlertEnabled
                        ? null
                        : lineConfig.AlertThresholdValueHigh,
                    ChartValues = new List<ChartValue>(values.Select(x =>
                    {
                        // Zero has no position on a logarithmic axis, so on such an axis a zero is
                        // replaced with PublicConsts.LogAxisMinValue.
                        var value = x.Value.RoundValue(0);

                        var chartValue = new ChartValue
                        {
                            Date = x.MeasuredAt.LocalDateTime,
                            TrueTime = x.MeasuredAt,
                            Value = isLogarithmicAxis && value == 0 ? PublicConsts.LogAxisMinValue : value,
                            AlertSeverity = x.MeasuredAt.TruncateMilliseconds() == alert.TimeRaised.TruncateMilliseconds() ? alert.Severity : AlertSeverity.None
                        };
                        return chartValue;
                    })),
                    BaselineValues = new List<BaselineValue>(baselineValues.Select(x =>
                    {
                        return new BaselineValue
                        {
                            Date = x.DateHour.LocalDateTime,
                            Min = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 3, true, 0),
                            Max = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 3, false, maxValue)
                        };
                    })),
                    BaselineValuesMedium = new List<BaselineValue>(baselineValues.Select(x =>
                    {
                        return new BaselineValue
                        {
                            Date = x.DateHour.LocalDateTime,
                            Min = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 2, true, 0),
                            Max = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 2, false, maxValue)
                        };
                    }))
                };

                // When no sample lines up with the raise time, an extra point is added at the
                // raise time so the alert marker still appears. It uses the latest value at or
                // before that moment.
                if (!mainChart.ChartValues.Any(val => val.AlertSeverity != AlertSeverity.None))
                {
                    var prevValue = mainChart.ChartValues
                    .Where(v => v.TrueTime.TruncateMilliseconds() <=
                        alert.TimeRaised.TruncateMilliseconds())
                    .OrderByDescending(v => v.TrueTime)
                    .FirstOrDefault().Value.RoundValue(0);

                    // The added point has no TrueTime. It is appended after the real samples
                    // rather than inserted in time order.
                    mainChart.ChartValues.Add(new ChartValue()
                    {
                        Date = alert.TimeRaised.LocalDateTime,
                        Value = isLogarithmicAxis && prevValue == 0 ? PublicConsts.LogAxisMinValue : prevValue,
                        AlertSeverity = alert.Severity
                    });
                }


                // Status metrics are drawn as "line" and all others as "spline".
                return new SubsystemDetail
                {
                    Id = measurement.Id,
                    Name = MonitorHelpers.MeasurementHelpers.GetMeasurementName(measurement),
                    ValueConverter = MonitorHelpers.ChartHelpers.GetMetricValueConverter(measurement.Id, lineConfig.SourceId),
                    ConfigIds = new List<Guid> { lineConfig.Id },
                    ChartElements = new List<ChartElement> { mainChart },
                    ChartType = measurement.IsStatusMetric ? "line" : "spline"
                };
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting alert metric chart: {0}", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Finds other metrics grouped with the alert's measurement whose movement over the same
        /// ten-minute window resembles the alerted metric, and builds one chart for each. Status
        /// and query alerts, and windows with no primary data, return an empty list. Any failure
        /// returns null.
        /// </summary>
        public List<SubsystemDetail> GetAlertRelatedMetricCharts(Guid alertId)
        {
            try
            {
                MonitorAlert alert = Communication.Invoke.GetAlertById(alertId);
                if (alert == null)
                {
                    throw new Exception($"Alert with id = {alertId} not exist.");
                }

                if (MeasurementGuid.StatusMetrics.Contains(alert.MeasurementId) || alert.MeasurementId == PublicConsts.QueryAlertMeasurementId)
                {
                    return new List<SubsystemDetail>();
                }

                DateTimeOffset dateFrom = alert.TimeRaised.AddMinutes(-5);
                DateTimeOffset dateTo = alert.TimeRaised.AddMinutes(5);

                List<double?> primaryChartData = Communication.Invoke.GetMeasuredValuesByFilter(alert.SourceId, alert.MeasurementId,
                    new DateFilter(dateFrom, dateTo), true).Where(x => x.Value >= 0).Select(s => s.Value).ToList();

                if (primaryChartData.Count == 0)
                {
                    return new List<SubsystemDetail>();
                }

                // The first and last samples are dropped before taking the maximum, so the peak
                // found normally has a neighbour on each side. For example, [5,9,7,3,8] trims to
                // [9,7,3], the max is 9, indexPrimary is 1 and primaryDataList is [5,9,7].
                var dataForMax = primaryChartData.Skip(1).ToList();
                dataForMax = dataForMax.Take(dataForMax.Count - 1).ToList();
                var maxValue = dataForMax.Max();
                // FindIndex returns the first occurrence of the maximum. With fewer than three
                // samples, the trimmed list is empty and Max returns null. No sample equals null,
                // so indexPrimary is -1 and primaryDataList gets only the first sample.
                int indexPrimary = primaryChartData.FindIndex(s => maxValue == s);
                List<double?> primaryDataList = new List<double?>();
                if ((indexPrimary - 1) > -1)
                { primaryDataList.Add(primaryChartData[indexPrimary - 1]); }
                if (indexPrimary > -1)
                { primaryDataList.Add(primaryChartData[indexPrimary]); }
                if ((indexPrimary + 1) < primaryChartData.Count)
                { primaryDataList.Add(primaryChartData[indexPrimary + 1]); }

                // Is true when any sample differs from the first one, meaning the primary series
                // is not flat.
                bool primaryDataDifferent = primaryChartData.Skip(1).Any(p => p != primaryChartData.First());
                bool primaryDataIncreasing = IsIncreasing(primaryChartData);
                bool primaryDataDecreasing = IsDecreasing(primaryChartData);

                // Gets the measurements in the same group as the alert's measurement, with the
                // alerted measurement itself removed.
                List<MonitorMeasurement> measurements = Communication.Invoke.GetMeasurementsByGroupByMeasurementId(alert.SourceId, alert.MeasurementId)
                    .Where(x => x.Id != alert.MeasurementId).ToList();

                var devices = new List<MonitorDevices>();
                if (measurements.Any(i => i.HasMultipleInstances))
                {
                    devices = Communication.Invoke.GetAllDevices().ToList();
                }

                var model = new List<SubsystemDetail>();
                measurements.ForEach(measurement =>
                {
                    // Each related measurement is read over the same window and with the same
                    // non-negative filter as the primary series.
                    var relatedValues = Communication.Invoke.GetMeasuredValuesByFilter(alert.SourceId, measurement.Id,
                        new DateFilter(dateFrom, dateTo), true).Where(x => x.Value >= 0).ToList();

                    bool showChart = false;
                    if (relatedValues.Any())
                    {
                        List<double?> relatedChartData = relatedValues.Select(x => x.Value).ToList();
                        // A chart must pass two filters: the overall trend check first, then the
                        // local shape check at the primary peak index.
                        showChart = AreValuesEqualIncreasingOrDecreasing(measurement, primaryDataDifferent,
                            primaryDataIncreasing, primaryDataDecreasing, relatedChartData);

                        if (showChart)
                        {
                            showChart = ShowOrHideChart(relatedChartData, indexPrimary, primaryDataList);
                        }
                    }

                    if (!showChart)
                    {
                        // Returning from the ForEach lambda skips only this measurement and moves
                        // on to the next.
                        return;
                    }

                    var isLogarithmicAxis = measurement.AlertOperator == '<'
                                            && !MeasurementGuid.StatusMetrics.Contains(measurement.Id);
                    var chartValues = new List<ChartValue>();

                    relatedValues.ForEach(item =>
                    {
                        if (item.Value != null)
                        {
                            var value = item.Value.RoundValue(0);
                            chartValues.Add(new ChartValue
                            {
                                Date = item.MeasuredAt.LocalDateTime,
                                Value = isLogarithmicAxis && value == 0 ? PublicConsts.LogAxisMinValue : value
                            });
                        }
                    });

                    var lineConfig = Communication.Invoke.GetMonitorMeasurementConfig(alert.SourceId, measurement.Id);
                    var baselineValues = Communication.Invoke.GetBaselineValuesByFilter(lineConfig, new DateFilter(dateFrom, dateTo), null, true).ToList();

                    var instance = devices.SingleOrDefault(i => i.Id == lineConfig.SourceId);

                    // The maximum is computed from this metric's own values and baselines, not
                    // from the primary series.
                    double maxYAxisValue = MonitorHelpers.ChartHelpers.CalculateBaselineMaxValueForLessOperator(
                        measurement, relatedValues.Select(i => i.Value).ToList(), baselineValues.Cast<MonitorBaselineValue>().ToList());

                    var detail = new SubsystemDetail
                    {
                        Id = measurement.Id,
                        Name = MonitorHelpers.MeasurementHelpers.GetMeasurementName(measurement),
                        ValueConverter = MonitorHelpers.ChartHelpers.GetMetricValueConverter(measurement.Id, lineConfig.SourceId),
                        ConfigIds = new List<Guid> { lineConfig.Id },
                        ChartType = measurement.IsStatusMetric ? "line" : "spline",
                        ChartElements = new List<ChartElement>
                        {
                            new ChartElement
                            {
                                SourceId = lineConfig.SourceId,
                                Name = MonitorHelpers.ChartHelpers.GetLegendTitle(measurement, alert.SourceId, instance),
                                IsLogarithmicAxis = isLogarithmicAxis,
                                UsePercentScale = measurement.UsePercentScale,
                                HighThresholdValue = measurement.IsStatusMetric || !lineConfig.AlertEnabled
                                    ? null
                                    : lineConfig.AlertThresholdValueHigh,
                                ChartValues = chartValues,
                                BaselineValues = new List<BaselineValue>(baselineValues.Select(x =>
                                {
                                    return new BaselineValue
                                    {
                                        Date = x.DateHour.LocalDateTime,
                                        Min = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 3, true, 0),
                                        Max = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 3, false, maxYAxisValue)
                                    };
                                })),
                                BaselineValuesMedium = new List<BaselineValue>(baselineValues.Select(x =>
                                {
                                    return new BaselineValue
                                    {
                                        Date = x.DateHour.LocalDateTime,
                                        Min = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 2, true, 0),
                                        Max = MonitorHelpers.ChartHelpers.GetBaselineThreshold(measurement, x, 2, false, maxYAxisValue)
                                    };
                                }))
                            }
                        }
                    };

                    // The detail is added only when at least one point was charted.
                    if (chartValues.Count > 0)
                    {
                        model.Add(detail);
                    }
                });

                return model;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting alert related metric charts: {0}", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns grouped alert rows for a source or a group, limited to the sources the user may
        /// see. Severity totals and the Sort order are filled in. Any failure gives an empty
        /// GroupedAlertViewModel instead of null.
        /// </summary>
        public GroupedAlertViewModel GetGroupedAlerts(AlertQueryViewModel query, Guid userId)
        {
            try
            {
                // When IsNullOrEmpty reports the user's permission list empty, userPermissions is
                // set to null, and null later means no source filtering at all.
                var userPermissions = Communication.Invoke.GetUserById(userId).Permissions<List<Guid>>().IsNullOrEmpty()
                    ? null
                    : Communication.Invoke.GetUserById(userId).Permissions<List<Guid>>();

                // A LastDate of 0 means there is no lower date bound, which matches the "all" case
                // in GetAlertsDateByFilter.
                DateTimeOffset? fromDate = query.LastDate == 0
                    ? (DateTimeOffset?)null
                    : query.FromDate;

                IEnumerable<MonitorGroupedAlert> alerts;

                var alertStates = query.States.Select(s => (int)MonitorHelpers.AlertHelpers.GetAlertStateByString(s)).ToList();

                // A non-empty SourceId queries one server. Otherwise the query runs over the group
                // in GroupId.
                if (!query.SourceId.IsNullOrEmpty())
                {
                    alerts = Communication.Invoke.GetGroupedAlerts(null, new Guid(query.SourceId), query.ConfigIds, alertStates,
                        query.ReadStates, fromDate, query.ToDate);
                }
                else
                {
                    alerts = Communication.Invoke.GetGroupedAlerts(new Guid(query.GroupId), null, query.ConfigIds, alertStates,
                        query.ReadStates, fromDate, query.ToDate);
                }

                // OSWindowsResources alerts are kept whatever the user's permissions are.
                var permissionFiltered = userPermissions == null
                    ? alerts.ToList()
                    : alerts.Where(alert =>
                            userPermissions.Contains(alert.SourceId) || alert.MeasurementType == (int)MeasurementType.OSWindowsResources)
                        .ToList();

                // Totals are summed before the High, Medium and Low flags are applied to the rows,
                // so they include severities the rows hide.
                var groupedAlertViewModel = new GroupedAlertViewModel
                {
                    GroupedAlertViews = new List<GroupedAlertView>(),
                    HighSeverityCount = permissionFiltered.Sum(g => g.HighAlerts),
                    MediumSeverityCount = permissionFiltered.Sum(g => g.MediumAlerts),
                    LowSeverityCount = permissionFiltered.Sum(g => g.LowAlerts),
                };

                foreach (var alert in permissionFiltered)
                {
                    var model = new GroupedAlertView
                    {
                        Id = Guid.NewGuid(),
                        Name = alert.Name,
                        SourceId = alert.SourceId,
                        SourceName = alert.SourceName,
                        HighAlerts = query.High ? alert.HighAlerts : 0,
                        MediumAlerts = query.Medium ? alert.MediumAlerts : 0,
                        LowAlerts = query.Low ? alert.LowAlerts : 0,
                        MeasurementId = alert.MeasurementId,
                        Description = alert.Description,
                        Comment = alert.Comment,
                        DateRaised = alert.DateRaised,
                        MeasurementGroup = EnumHelper.GetEnumDescription((MeasurementGroup)alert.MeasurementGroup),
                        MeasurementType = EnumHelper.GetEnumDescription((MeasurementType)alert.MeasurementType),
                        GroupedAlertId = $"{alert.DateRaised.Ticks}-{alert.Name}-{alert.SourceName}",
                        Checked = alert.Checked
                    };

                    // Rows left with no visible alerts after the flags are applied are dropped.
                    if(model.HighAlerts > 0 || model.MediumAlerts > 0 || model.LowAlerts > 0)
                    {
                        groupedAlertViewModel.GroupedAlertViews.Add(model);
                    }
                }

                // Rows sharing DateRaised and Name get the same Sort value. The groups are ranked
                // by summed High, then Medium, then Low counts, all descending, and then by name.
                // For example, group A (2 high) and group B (2 high, 1 medium) give B sort 0 and A
                // sort 1.
                int sort = 0;
                groupedAlertViewModel.GroupedAlertViews.OrderByDescending(g => g.DateRaised)
                    .GroupBy(g => new { g.DateRaised, g.Name })
                    .OrderByDescending(g => g.Sum(a => a.HighAlerts))
                    .ThenByDescending(g => g.Sum(a => a.MediumAlerts))
                    .ThenByDescending(g => g.Sum(a => a.LowAlerts))
                    .ThenBy(g => g.First().Name)
                    .Foreach(g =>
                    {
                        g.Foreach(a => a.Sort = sort);
                        sort++;
                    });

                return groupedAlertViewModel;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while retrieving alerts: {0}", exception.Message);
                return new GroupedAlertViewModel();
            }
        }

        /// <summary>
        /// Lists the single alerts behind one grouped row, using the row's measurement, source and
        /// raise date together with the query's severity, state, read-state and date filters.
        /// Failure returns an empty list.
        /// </summary>
        public List<AlertView> GetAllAlertsForGroupedAlert(AlertQueryViewModel query)
        {
            try
            {
                var groupStates = query.States.Select(s => (int)MonitorHelpers.AlertHelpers.GetAlertStateByString(s)).ToList();
                var severities = new List<int>();
                if (query.High)
                {
                    severities.Add(3);
                }
                if (query.Medium)
                {
                    severities.Add(2);
                }
                if (query.Low)
                {
                    severities.Add(1);
                }

                var alerts = Communication.Invoke.GetAllSingleAlertsForGroupedAlert(
                    new Guid(query.MeasurementId), new Guid(query.SourceId), query.DateRaised, severities, groupStates, query.ReadStates, query.FromDate, query.ToDate);
                return alerts.MapAlertViewFromMonitorAlert();
            }
            catch (Exception exception)
            {
                Logger.Error("Error while retrieving alerts: {0}", exception.Message);
                return new List<AlertView>();
            }
        }

        /// <summary>
        /// Compares the trend of the primary series with a related series. If the primary varies,
        /// the chart is shown when both rise, when both fall, or when neither is monotonic. It is
        /// hidden when only one of them is monotonic or when their directions differ. If the
        /// primary is flat, the chart is shown only if the related series varies. For example,
        /// primary [1,2,3] with related [4,4,5] shows, but with related [5,4,6] it is hidden.
        /// </summary>
        private bool AreValuesEqualIncreasingOrDecreasing(
            MonitorMeasurement m, 
            bool primaryDataDifferent, 
            bool primaryDataIncreasing, 
            bool primaryDataDecreasing, 
            List<double?> relatedChartData)
        {
            bool showChart = false;

            bool relatedDataDifferent = relatedChartData.Skip(1).Any(r => r != relatedChartData.First());
            bool relatedDataIncreasing = IsIncreasing(relatedChartData);
            bool relatedDataDecreasing = IsDecreasing(relatedChartData);

            if (primaryDataDifferent)
            {
                if (primaryDataIncreasing && relatedDataIncreasing)
                {
                    showChart = true;
                }
                else if (primaryDataDecreasing && relatedDataDecreasing)
                {
                    showChart = true;
                }
                else if (!primaryDataDecreasing && !primaryDataIncreasing && (relatedDataIncreasing || relatedDataDecreasing))
                {
                    showChart = false;
                }
                else if ((primaryDataIncreasing && !relatedDataIncreasing) || (primaryDataDecreasing && !relatedDataDecreasing))
                {
                    showChart = false;
                }
                else
                {
                    showChart = true;
                }
            }
            else if (relatedDataDifferent)
            {
                showChart = true;
            }

            return showChart;
        }

        /// <summary>
        /// Takes the related samples at the primary peak index and its two neighbours. When both
        /// triples have three entries, the chart is kept only if each triple is a strict peak or a
        /// strict trough, in any combination. Otherwise it returns true. For example, primary
        /// [5,9,7] with related [2,1,3] is kept, but with related [1,2,3] it is hidden.
        /// </summary>
        private bool ShowOrHideChart(List<double?> relatedChartData, int primaryIndex, List<double?> primaryDataList)
        {
            bool showChart = true;
            var relatedDataList = new List<double?>();
            // An index of 0 or one beyond the related data builds no triple, and the chart then
            // passes this check.
            if (relatedChartData.Count() > 0 && primaryIndex > 0 && primaryIndex < relatedChartData.Count)
            {
                int relatedDataIndex = primaryIndex;
                var relatedData = relatedChartData[relatedDataIndex];
                if ((relatedDataIndex - 1) > -1)
                {
                    relatedDataList.Add(relatedChartData[relatedDataIndex - 1]);
                }
                relatedDataList.Add(relatedData);
                if ((relatedDataIndex + 1) < relatedChartData.Count)
                {
                    relatedDataList.Add(relatedChartData[relatedDataIndex + 1]);
                }
            }
            if (primaryDataList.Count() == 3 && relatedDataList.Count() == 3)
            {
                // Both lists come from samples filtered by Value >= 0, so no entry is null here.
                IEnumerable<double> primaryValues = primaryDataList.Select(x => x.Value);
                IEnumerable<double> relatedValues = relatedDataList.Select(x => x.Value);
                if (primaryValues.ElementAt(0) > primaryValues.ElementAt(1) && primaryValues.ElementAt(1) < primaryValues.ElementAt(2) &&
                    relatedValues.ElementAt(0) > relatedValues.ElementAt(1) && relatedValues.ElementAt(1) < relatedValues.ElementAt(2))
                {
                    showChart = true;
                }
                else if (primaryValues.ElementAt(0) < primaryValues.ElementAt(1) && primaryValues.ElementAt(1) > primaryValues.ElementAt(2) &&
                    relatedValues.ElementAt(0) < relatedValues.ElementAt(1) && relatedValues.ElementAt(1) > relatedValues.ElementAt(2))
                {
                    showChart = true;
                }
                else if (primaryValues.ElementAt(0) < primaryValues.ElementAt(1) && primaryValues.ElementAt(1) > primaryValues.ElementAt(2) &&
                    relatedValues.ElementAt(0) > relatedValues.ElementAt(1) && relatedValues.ElementAt(1) < relatedValues.ElementAt(2))
                {
                    showChart = true;
                }
                else if (primaryValues.ElementAt(0) > primaryValues.ElementAt(1) && primaryValues.ElementAt(1) < primaryValues.ElementAt(2) &&
                    relatedValues.ElementAt(0) < relatedValues.ElementAt(1) && relatedValues.ElementAt(1) > relatedValues.ElementAt(2))
                {
                    showChart = true;
                }
                else
                {
                    showChart = false;
                }
            }
            return showChart;
        }

        /// <summary>
        /// Checks for a non-strictly rising sequence, so equal neighbours pass. An empty or
        /// single-value sequence returns true. A comparison involving a null is false in C#, so
        /// nulls never cause a failure.
        /// </summary>
        private bool IsIncreasing(IEnumerable<double?> values)
        {
            var first = true;
            double? prevValue = double.MinValue;
            foreach (double? value in values)
            {
                if (!first && value < prevValue)
                {
                    return false;
                }

                first = false;
                prevValue = value;
            }

            return true;
        }

        /// <summary>
        /// The falling counterpart of IsIncreasing, with the same rules for equal neighbours, empty
        /// input and nulls.
        /// </summary>
        private bool IsDecreasing(IEnumerable<double?> values)
        {
            bool first = true;
            double? prevValue = double.MaxValue;
            foreach (double? value in values)
            {
                if (!first && value > prevValue)
                {
                    return false;
                }

                first = false;
                prevValue = value;
            }

            return true;
        }

        /// <summary>
        /// Keeps alerts whose time lies within the range, with both ends included. A null range
        /// returns the input unchanged.
        /// </summary>
        private IEnumerable<AlertView> FilterAlertsByDate(AlertQueryViewModel query, IEnumerable<AlertView> dataSet)
        {
            var dateRange = GetAlertsDateByFilter(query.LastDate, query.CustomDates, query.FromDate, query.ToDate);

            if (dateRange == null)
            {
                return dataSet;
            }

            return dataSet.Where(x => x.AlertTime >= dateRange.Item1 && x.AlertTime <= dateRange.Item2).ToList();
        }

        private IEnumerable<DeadlockView> FilterDeadlocksByDate(DeadlockQueryViewModel query, IEnumerable<DeadlockView> dataSet)
        {
            var dateRange = GetAlertsDateByFilter(query.LastDate, query.CustomDates, query.FromDate, query.ToDate);

            if (dateRange == null)
            {
                return dataSet;
            }

            return dataSet.Where(x => x.DeadlockTime >= dateRange.Item1 && x.DeadlockTime <= dateRange.Item2).ToList();
        }

        /// <summary>
        /// Custom dates take precedence over lastDate. A lastDate of 1 or 7 gives a window of that
        /// many days ending at the current server time. A value of 0, or any value other than 1 or
        /// 7, gives null, which means no date filter.
        /// </summary>
        private Tuple<DateTimeOffset, DateTimeOffset> GetAlertsDateByFilter(
            int lastDate,
            bool customDates,
            DateTime fromDate,
            DateTime toDate)
        {
            if (customDates)
            {
                // Both bounds are converted with ToServiceDateTimeOffset before the range is
                // built.
                DateTimeOffset from = fromDate.ToServiceDateTimeOffset();
                DateTimeOffset to = toDate.ToServiceDateTimeOffset();
                return new Tuple<DateTimeOffset, DateTimeOffset>(from, to);
            }

            switch (lastDate)
            {
                case 0: //all
                    return null;
                case 1: //last day
                    var serverDateTime = Communication.Invoke.GetCurrentServerDateTime();
                    return new Tuple<DateTimeOffset, DateTimeOffset>(serverDateTime.AddDays(-1), serverDateTime);
                case 7: //last week
                    var serverDateTimeOffset = Communication.Invoke.GetCurrentServerDateTime();
                    return new Tuple<DateTimeOffset, DateTimeOffset>(serverDateTimeOffset.AddDays(-7),
                        serverDateTimeOffset);
            }

            return null;
        }

        /// <summary>
        /// Builds the output one severity at a time, so all High alerts come first, then Medium,
        /// then Low, rather than in the input order. No checked flag gives an empty list.
        /// </summary>
        private static List<AlertView> FilterAlertsBySeverity(AlertQueryViewModel query,
            List<AlertView> dateFilterList)
        {
            var severityFilteredData = new List<AlertView>();

            if (query.High)
            {
                severityFilteredData.AddRange(dateFilterList.Where(x => x.AlertSeverity == (int)AlertSeverity.High));
            }
            if (query.Medium)
            {
                severityFilteredData.AddRange(dateFilterList.Where(x => x.AlertSeverity == (int)AlertSeverity.Medium));
            }
            if (query.Low)
            {
                severityFilteredData.AddRange(dateFilterList.Where(x => x.AlertSeverity == (int)AlertSeverity.Low));
            }

            return severityFilteredData;
        }

        /// <summary>
        /// Returns the High, Medium and Low counts in Item1, Item2 and Item3, which
        /// GenerateAlertViewModel reads by position.
        /// </summary>
        private static Tuple<int, int, int> CalculateSeverityTypes(List<AlertView> filteredByDateData)
        {
            var data = filteredByDateData;

            return new Tuple<int, int, int>(
                data.Count(x => x.AlertSeverity == (int)AlertSeverity.High),
                data.Count(x => x.AlertSeverity == (int)AlertSeverity.Medium),
                data.Count(x => x.AlertSeverity == (int)AlertSeverity.Low));
        }

        /// <summary>
        /// Returns every descendant of the group, but not the group itself. A child is any group
        /// whose GroupId equals the parent's Id. Direct children are listed first, followed by each
        /// child's own descendants.
        /// </summary>
        private List<MonitorGroup> GetAlertGroupsByCurrentGroup(MonitorGroup monitorGroup, List<MonitorGroup> monitorGroups)
        {
            var alertGroups = new List<MonitorGroup>();
            var childGroup = monitorGroups.Where(x => x.GroupId == monitorGroup.Id).ToList();
            alertGroups.AddRange(childGroup);
            childGroup.ForEach(item =>
            {
                alertGroups.AddRange(GetAlertGroupsByCurrentGroup(item, monitorGroups));
            });

            return alertGroups;
        }

        /// <summary>
        /// Collects alerts for a group and its descendant groups. If no group has the id, First
        /// throws and the method returns null through the catch, as it does for an empty id.
        /// </summary>
        public AlertViewModel GetAlertsByGroup(AlertQueryViewModel query)
        {
            try
            {
                var groupId = new Guid(query.GroupId);
                if (groupId == Guid.Empty)
                {
                    throw new Exception("Group id is empty");
                }

                var groups = Communication.Invoke.GetAllGroups().ToList();
                var group = groups.First(x => x.Id == groupId);
                var groupList = new List<MonitorGroup> { group };
                groupList.AddRange(GetAlertGroupsByCurrentGroup(group, groups.ToList()));

                if (groupList.Count == 0)
                {
                    return null;
                }

                var alerts = new List<MonitorAlert>();

                if (!query.SelectedMetrics.IsNullOrEmpty())
                {
                    var metricIds = new List<MetricModel>();
                    query.SelectedMetrics.ForEach(m => { metricIds.Add(new MetricModel { Id = m }); });

                    // With selected metrics, only the starting group is passed to the service, not
                    // the descendant list.
                    alerts = GetAlertsForGroupOrServerMeasurements(group, null, metricIds).ToList();
                }
                else
                {
                    groupList.ForEach(groupItem => { alerts.AddRange(Communication.Invoke.GetAllGroupAlertsSingle(groupItem).ToList()); });
                }

                var dataset = alerts.MapAlertViewFromMonitorAlert();
                return GenerateAlertViewModel(query, dataset);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting alerts by group: {0}", exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Turns metric selections into measurement ids and fetches their alerts for a group or a
        /// server. Entries with SortOrder 0 stand for a measurement type and expand to every
        /// measurement of that type. All other entries supply their own measurement Id. Duplicate
        /// ids are removed before the call.
        /// </summary>
        private IEnumerable<MonitorAlert> GetAlertsForGroupOrServerMeasurements(MonitorGroup @group, MonitorServer server, List<MetricModel> selectedMetricModel )
        {
            List<Guid> measurements = new List<Guid>();

            var groupAndServerMetricModel = selectedMetricModel.Where(i => i.SortOrder == 0).ToList();
            // For an Azure SQL database whose first selection is the OSWindowsResources type, the
            // Azure measurement type is added as well.
            if (server != null && server.IsAzureSqlDatabase &&
                selectedMetricModel.FirstOrDefault().MeasurementTypeId == (int) MeasurementType.OSWindowsResources)
            {
                groupAndServerMetricModel.Add(new MetricModel
                {
                    Id = Guid.NewGuid(),
                    MeasurementTypeId = (int) MeasurementType.Azure,
                    Name = "Azure",
                    SortOrder = 0
                });
            }

            if (!groupAndServerMetricModel.IsNullOrEmpty())
            {
                foreach (var metric in groupAndServerMetricModel)
                {
                    measurements.AddRange(Communication.Invoke
                        .GetMeasurementsByType((MeasurementType) metric.MeasurementTypeId, true)
                        .Select(i => i.Id).ToList());
                }
            }

            var metricModel = selectedMetricModel.Where(i => i.SortOrder != 0).ToList();

            measurements.AddRange(metricModel.Select(i => i.Id.Value).ToList());

            // When no measurement ids are left, an empty list is returned without calling the
            // service.
            if (!measurements.IsNullOrEmpty())
            {
                return Communication.Invoke.GetAlertsForGroupOrServerMeasurements(group, server, measurements.Distinct().ToList()).ToList();
            }
            return new List<MonitorAlert>();
        }

        /// <summary>
        /// Uses the first group returned for parent Guid.Empty as the root, then collects single
        /// alerts from it and every descendant group. If there is no such group or any call fails,
        /// it returns null.
        /// </summary>
        public AlertViewModel GetAllAlerts(AlertQueryViewModel query)
        {
            try
            {
                var group = Communication.Invoke.GetGroupsByGroupId(Guid.Empty).FirstOrDefault();
                if (group == null)
                {
                    return null;
                }

                var groups = Communication.Invoke.GetAllGroups().ToList();
                var groupList = new List<MonitorGroup> { group };
                groupList.AddRange(GetAlertGroupsByCurrentGroup(group, groups.ToList()));

                if (groupList.Count == 0)
                {
                    return null;
                }

                var alerts = new List<MonitorAlert>();
                groupList.ForEach(groupItem => { alerts.AddRange(Communication.Invoke.GetAllGroupAlertsSingle(groupItem).ToList()); });

                var dataset = alerts.MapAlertViewFromMonitorAlert();

                return GenerateAlertViewModel(query, dataset);
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting all alerts: {0}", exception.Message);
                return null;
            }
        }

        public AlertActionViewModel GetAllAlertActionProfiles()
        {
            try
            {
                // Profiles are sorted by name and turned into dropdown items holding the Id as a
                // string and the Name.
                List<MonitorAlertActionProfile> alertProfiles =
                    Communication.Invoke.GetAllActionProfiles().OrderBy(i => i.Name).ToList();
                AlertActionViewModel alertActionViewModel = new AlertActionViewModel
                {
                    ActionList = alertProfiles.Select(x => new BaseDropdownModel
                    {
                        Id = x.Id.ToString(), Name = x.Name
                    }).ToList()
                };
                return alertActionViewModel;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting all alert action profile: {0}", exception.Message);
                return null;
            }
        }

        public int GetAlertCountBySourceId(Guid sourceId)
        {
            try
            {
                // Fetches every unchecked alert and counts those for this source. A failure also
                // returns 0, so the caller cannot tell an error from zero alerts.
                var total = Communication.Invoke.GetAllUncheckedAlerts().Count(x => x.SourceId == sourceId);

                return total;
            }
            catch (Exception exception)
            {
                Logger.Error("Error while getting alert count by source id: {0}", exception.Message);
                return 0;
            }
        }

        public bool MarkAlertAsRead(Guid alertId)
        {
           // No try block here, so any service exception reaches the caller.
           return Communication.Invoke.MarkAlertAsRead(alertId);
        }

        /// <summary>
        /// Returns servers directly in the group plus servers in its direct child groups. Deeper
        /// descendants are not included.
        /// </summary>
        private List<MonitorServer> GetAllServersInGroup(Guid groupId)
        {
            List<MonitorServer> list = Communication.Invoke.GetServersByGroupId(groupId, false).ToList();
            foreach (MonitorGroup monitorGroup in Communication.Invoke.GetAllGroups().Where(g => g.GroupId == groupId).ToList())
            {
                list.AddRange(Communication.Invoke.GetServersByGroupId(monitorGroup.Id, false));
            }

            return list;
        }

        /// <summary>
        /// Emails an AlertStatus report covering the last seven days and returns the report's path
        /// under MonitorHtmlReportsFolder. When fromServer is true, the report covers the server
        /// with sourceId. Otherwise sourceId is treated as a group id. An empty string means no
        /// email profile is set or something failed.
        /// </summary>
        private string GenerateReportOnResolve(Guid sourceId, bool fromServer = false)
        {
            try
            {
                var report = Communication.Invoke.GetReportById(ReportGuids.AlertStatus);
                var allServers = Communication.Invoke.GetAllServers()
                    .Where(s => s.Id == sourceId)
                    .Select(s => new ReportViewItem
                        { Id = s.Id, Name = SharedHelpers.GetServerFullName(s), ParentId = s.ParentId }).ToList();
                if (!fromServer)
                {
                    allServers = GetAllServersInGroup(sourceId)
                        .Select(s => new ReportViewItem
                            { Id = s.Id, Name = SharedHelpers.GetServerFullName(s), ParentId = s.ParentId }).ToList();
                }

                var model = new SendReportModel
                {
                    ReportParams = new ReportOptionsModel
                    {
                        ReportId = report.Id,
                        StartDates = new List<DateTimeOffset>() { new DateTimeOffset(DateTime.Now - TimeSpan.FromDays(7)) },
                        EndDates = new List<DateTimeOffset>() { new DateTimeOffset(DateTime.Now) },
                        ReportItems = new ViewForSelectElement
                        {
                            SelectedServers = allServers,
                            SelectedAlertState = new AdditionalOptionsItemViewModel()
                            {
                                Id = 2,
                                Name = "Fixed"
                            },
                            SelectedAlertSeverity = new AdditionalOptionsItemViewModel()
                            {
                                Id = 4,
                                Name = "All"
                            }
                        }
                    },
                    EmailProfileId = Communication.Invoke.GetServiceOptions().EmailProfileId,
                };

                var manager = new ReportsManager();
                try
                {
                    // Without an email profile, an empty string is returned before any email is
                    // attempted. AlertResolveSuccess reports that empty string as an error.
                    if (model.EmailProfileId == Guid.Empty)
                    {
                        return string.Empty;
                    }

                    manager.EmailReport(model);
                }
                catch (ApplicationException exception)
                {
                    Logger.Exception(exception);
                }
                return Path.Combine(SelsaRen.Monitor.Shared.FileSystem.MonitorHtmlReportsFolder, report.Name);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                return string.Empty;
            }
        }
    }
}
