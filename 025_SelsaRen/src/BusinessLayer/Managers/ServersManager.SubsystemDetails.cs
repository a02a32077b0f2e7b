/*
 * Builds the data behind the subsystem detail view of a server monitor.
 * GetConfigsIdsForSubSystemDetails picks the enabled measurement configs for a server or database
 * by subsystem type and groups their ids by measurement. GetSubsystemDetail takes one such group
 * and builds a chart model for it. The model holds alert counts by severity, one chart line per
 * source with its measured values, and high and medium baseline bands for each line. Both public
 * methods log failures and return an empty or null result instead of throwing.
 */
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Communication;

namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {
        /// <summary>
        /// High alerts go to LeftValue and medium alerts to RightValue; low alerts are not counted.
        /// For example, severities High, High, Medium and Low give 2 and 1.
        /// </summary>
        private GroupAlert createGroupAlertFromListMonitorAlerts(List<MonitorAlert> alerts)
        {
            return new GroupAlert
            {
                LeftValue = alerts.Count(x => x.Severity == SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity.High),
                RightValue = alerts.Count(x => x.Severity == SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity.Medium)
            };
        }

        /// <summary>
        /// Any disabled config gives Failed. An empty sequence, or one where every config is
        /// enabled, gives None.
        /// </summary>
        private AlertStatus getAlertStatus(IEnumerable<MonitorMeasurementConfig> configs)
        {
            if (configs.Any(x => x.Enabled == false))
            {
                return AlertStatus.Failed;
            }

            return AlertStatus.None;
        }

        /// <summary>
        /// Each inner list holds the ids of configs that share one MeasurementId, in order of first
        /// appearance. For example, configs A and B on measurement m1 and C on m2 give [[A, B],
        /// [C]]. An unsupported subsystem type or a failed call returns an empty outer list.
        /// </summary>
        public List<List<Guid>> GetConfigsIdsForSubSystemDetails(SubsystemDetailsConfigsRequest request)
        {
            var result = new List<List<Guid>>();
            try
            {
                IEnumerable<MonitorMeasurementConfig> configs = new List<MonitorMeasurementConfig>();

                switch (request.SubsystemType)
                {
                    case SubsystemEnum.Windows:
                        configs = Communication.Invoke.GetSystemMonitorMeasurementConfigs(request.ServerId)
                            .Where(i => i.Enabled).ToList();
                        break;
                    case SubsystemEnum.SQLServer:
                        // For SQL Server, the AlwaysOn flag chooses which set of configs is read
                        // for the server.
                        if (request.IsAlwaysOn)
                        {
                            configs = Communication.Invoke.GetAlwaysOnMonitorMeasurementConfigs(request.ServerId)
                                .Where(i => i.Enabled).ToList();
                        }
                        else
                        {
                            configs = Communication.Invoke.GetSQLServerMonitorMeasurementConfigs(request.ServerId)
                                .Where(i => i.Enabled).ToList();
                        }

                        break;
                    case SubsystemEnum.DatabaseUsage:
                        // Database usage configs are keyed by DatabaseId rather than ServerId.
                        configs = Communication.Invoke.GetDatabaseMonitorMeasurementConfigs(request.DatabaseId)
                            .Where(i => i.Enabled).ToList();
                        break;
                    default:
                        // This is caught below, so the caller gets an empty list, not an
                        // exception.
                        throw new Exception("SubsystemEnum value not allowed");
                }

                foreach (var g in configs.GroupBy(x => x.MeasurementId))
                {
                    result.Add(new List<Guid>(g.Select(x => x.Id)));
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting config ids for subsystem details: {0}", e.Message);
                return result;
            }
        }

        /// <summary>
        /// Returns null when no ids are given, when none of the configs is enabled, or when any
        /// step throws.
        /// </summary>
        public SubsystemDetail GetSubsystemDetail(SingleSubsytemDetailRequest request)
        {
            try
            {
                if (!request.ConfigIds.Any())
                {
                    return null;
                }

                // The ids arrive as strings. A malformed one makes the Guid constructor throw, and
                // the catch turns that into a null result.
                var configs = Communication.Invoke
                    .GetMonitorMeasurementConfigsByIds(request.ConfigIds.Select(x => new Guid(x)).ToList())
                    .Where(i => i.Enabled).ToList();

                if (!configs.Any())
                {
                    return null;
                }

                var alertsForConfigs =
                    Communication.Invoke.GetAlertsForConfigs(configs);

                // The measurement is read from the first config only. The group is assumed to
                // share one measurement, as the grouping method above produces.
                var measurement = Communication.Invoke.GetMeasurmentById(configs.First().MeasurementId);

                var result = new SubsystemDetail
                {
                    Id = measurement.Id,
                    Name = MeasurementHelpers.GetMeasurementName(measurement),
                    ValueConverter =
                        ChartHelpers.GetMetricValueConverter(measurement.Id, configs.First().SourceId),
                    ConfigIds = configs.Select(i => i.Id).ToList(),
                    AlertsCount = new AlertsCount
                    {
                        HighAlertCount = alertsForConfigs.Where(i => i.Severity == SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity.High)
                            .ToList().Count,
                        MediumAlertCount = alertsForConfigs.Where(i => i.Severity == SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity.Medium)
                            .ToList().Count,
                        LowAlertCount = alertsForConfigs.Where(i => i.Severity == SelsaRen.Monitor.Shared.CRD.Types.AlertSeverity.Low)
                            .ToList().Count
                    },
                    ChartType = measurement.IsStatusMetric ? "line" : "spline"
                };
                var devices = new List<MonitorDevices>();

                // Device names are needed only for multi-instance measurements. Otherwise the list
                // stays empty and every device lookup below returns null.
                if (measurement.HasMultipleInstances)
                {
                    devices = Communication.Invoke.GetAllDevices().ToList();
                }

                var dateFrom = request.DateFrom.ToServiceDateTimeOffset();
                var dateTo = request.DateTo.ToServiceDateTimeOffset();

                // Values for all configs are fetched in one call and then split per config by
                // MeasurementId and SourceId.
                var measuredValues = Communication.Invoke.GetMultipleMeasuredValuesByFilter(configs,
                    new DateFilter(dateFrom, dateTo), false).ToList();

                foreach (var line in configs)
                {
                    var values = measuredValues.Where(i =>
                        i.MeasurementId == line.MeasurementId && i.SourceId == line.SourceId).ToList();

                    var baselineValues = Communication.Invoke.GetBaselineValuesByFilter(line,
                        new DateFilter(dateFrom, dateTo), null, true).ToList();

                    // SingleOrDefault throws if two devices share an id, and the whole request
                    // then returns null.
                    var device = devices.SingleOrDefault(i => i.Id == line.SourceId);

                    // The result is passed as the upper cap when the baseline Max values are
                    // computed below.
                    double maxValue = ChartHelpers.CalculateBaselineMaxValueForLessOperator(measurement,
                        values.Select(i => i.Value).ToList(),
                        baselineValues.Cast<MonitorBaselineValue>().ToList());

                    var chartElement = new ChartElement
                    {
                        Name = ChartHelpers.GetLegendTitle(measurement, line.SourceId, device),
                        SourceId = line.SourceId,
                        IsLogarithmicAxis = measurement.AlertOperator == '<' &&
                            !MeasurementGuid.StatusMetrics.Contains(measurement.Id),
                        UsePercentScale = measurement.UsePercentScale,
                        HighThresholdValue = measurement.IsStatusMetric || !line.AlertEnabled ? null : line.AlertThresholdValueHigh,
                        BaselineValues = baselineValues.Select(x => new BaselineValue
                        {
                            Date = x.DateHour.LocalDateTime,
                            Min = ChartHelpers.GetBaselineThreshold(measurement, x, 3, true, 0.0),
                            Max = ChartHelpers.GetBaselineThreshold(measurement, x, 3, false, maxValue)
                        }).ToList(),
                        BaselineValuesMedium = baselineValues.Select(x => new BaselineValue
                        {
                            Date = x.DateHour.LocalDateTime,
                            Min = ChartHelpers.GetBaselineThreshold(measurement, x, 2, true, 0.0),
                            Max = ChartHelpers.GetBaselineThreshold(measurement, x, 2, false, maxValue)
                        }).ToList()
                    };

                    foreach (var mval in values)
                    {
                        var actualVal = mval.Value.RoundValue(0);

                        var chartValue = new ChartValue
                        {
                            Value = chartElement.IsLogarithmicAxis && actualVal == 0 ?
                                PublicConsts.LogAxisMinValue :
                                actualVal,
                            Date = mval.MeasuredAt.LocalDateTime
                        };
                        chartElement.ChartValues.Add(chartValue);
                    }

                    result.ChartElements.Add(chartElement);
                }

                // For these two measurements, only the first chart element's values are divided by
                // 1024 twice and rounded to two decimals. For example, 3145728 becomes 3 and
                // 1572864 becomes 1.5.
                if (result.Id == new Guid("18bb1ccd-22d5-4200-9054-391786e192ee")
                    || result.Id == new Guid("65827201-8CC5-4093-8F6B-CF4A825E4C8E"))
                {
                    // Indexing element 0 assumes at least one chart element, which holds because
                    // configs was checked as non-empty.
                    foreach (var point in result.ChartElements[0].ChartValues)
                    {
                        var value = point.Value / 1024 / 1024;
                        point.Value = Math.Round(value.Value, 2);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // Only the message is logged, not the stack trace, and the caller receives null.
                Logger.Error("Error while getting subsystem details: {0}", e.Message);
                return null;
            }
        }
    }
}
