using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace SelsaRen.Monitor.Communication
{
    /// <summary>
    /// API communication class
    /// Provide all API endpoints and custom API methods
    /// </summary>
    public partial class Communication
    {
        #region Alert methods

        /// <summary>
        /// Gets all alerts for server source tree
        /// </summary>
        /// <param name="server">Server for which to return alerts</param>
        /// <returns>List of alert view objects</returns>
        public IEnumerable<MonitorAlertView> GetAllServerAlerts(MonitorServer server)
        {
            try
            {
                List<Guid> sourceIds = GetAllServerSourceIds(server).ToList();

                // Source ids are passed as one string in the form ('id1', 'id2'), which the data
                // manager receives as a ready-made list.
                return MonitorDataManager.GetAllAlertsForSources("('" + string.Join("', '", sourceIds.ToArray()) + "')");
            }
            catch (Exception e)
            {
                // Any failure is logged and turned into an empty list, so callers cannot tell an
                // error apart from having no alerts. The other alert methods follow the same
                // pattern.
                Logger.Exception(e);
                return new List<MonitorAlertView>();
            }
        }

        /// <summary>
        /// Get all alerts summary based on passed in server for use primarily for alert state pagination.
        /// </summary>
        /// <param name="server">Server optionally instances and databases, with its corresponding alerts are to be calculated and returned</param>
        /// <returns>All alerts summary based on passed in server</returns>
        public IEnumerable<MonitorAlertSummary> GetAllAlertsSummary(MonitorServer server = null)
        {
            try
            {
                return MonitorDataManager.GetAllAlertsSummary(server);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlertSummary>();
            }
        }

        /// <summary>
        /// Get all alerts summary with category grouping based on passed in server.
        /// </summary>
        /// <param name="server">Server optionally instances and databases, with its corresponding alerts are to be calculated and returned</param>
        /// <returns>All alerts with grouping summary based on passed in server</returns>
        public IEnumerable<MonitorAlertSummary> GetAllAlertsSummaryByCategory(MonitorServer server = null)
        {
            try
            {
                return MonitorDataManager.GetAllAlertsSummaryByCategory(server);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlertSummary>();
            }
        }

        /// <summary>
        /// Get all status alert summary. 
        /// </summary>
        /// <returns>Summary of aggregated alerts based on state type and severity</returns>
        public IEnumerable<MonitorAlertSummary> GetStatusAlertSummary()
        {
            try
            {
                return MonitorDataManager.GetStatusAlertsSummary();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlertSummary>();
            }
        }

        /// <summary>
        /// Gets all alerts for database
        /// </summary>
        /// <param name="sourceId">Master source Id</param>
        /// <returns>List of alerts for all selected objects attached to provided parent instance</returns>
        public IEnumerable<MonitorAlertView> GetDatabaseAlerts(Guid sourceId)
        {
            try
            {
                List<Guid> sourceIds = new List<Guid>();
                // The database's own id comes first, and the ids of its cached indexes are added
                // after it.
                sourceIds.Add(sourceId);

                //Adding ids of Indexes on this database to the alerts query if any
                var indexIdsForDb = MonitorCache.Cache.Indexes.Values.Where(i => i.ParentId == sourceId).ToList();
                sourceIds.AddRange(indexIdsForDb.Select(i => i.Id));

                return MonitorDataManager.GetAllAlertsForSources("('" + string.Join("', '", sourceIds.ToArray()) + "')");
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlertView>();
            }
        }

        /// <summary>
        /// Gets server alerts from grouped function
        /// </summary>
        public IEnumerable<MonitorAlert> GetAllServerAlertsSingle(MonitorServer server)
        {
            try
            {
                List<Guid> sourceIds = GetAllServerSourceIds(server).ToList();

                return MonitorDataManager.GetAllServerAlertsSingle("('" + string.Join("', '", sourceIds.ToArray()) + "')");
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlert>();
            }
        }

        /// <summary>
        /// Retrieved all alerts that are not checked
        /// </summary>
        public IEnumerable<MonitorAlert> GetAllUncheckedAlerts()
        {
            try
            {
                return MonitorDataManager.GetAllUncheckedAlerts();
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlert>();
            }
        }

        public IEnumerable<MonitorGroupedAlert> GetGroupedAlerts(
            Guid? groupId = null,
            Guid? serverId = null,
            List<Guid> measurements = null,
            List<int> states = null,
            List<int> read = null,
            DateTimeOffset? startDate = null,
            DateTimeOffset? endDate = null)
        {
            try
            {
                return MonitorDataManager.GetGroupedAlerts(groupId, serverId, measurements, states, read, startDate, endDate);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorGroupedAlert>();
            }
        }

        public IEnumerable<MonitorAlert> GetAllSingleAlertsForGroupedAlert(
            Guid measurementId,
            Guid sourceId,
            DateTimeOffset? dateRaised = null,
            List<int> severities = null,
            List<int> states = null,
            List<int> read = null,
            DateTimeOffset? dateFrom = null,
            DateTimeOffset? dateTo = null)
        {
            try
            {
                return MonitorDataManager.GetAllSingleAlertsForGroupedAlert(measurementId,
                    sourceId,
                    dateRaised,
                    severities,
                    states,
                    read,
                    dateFrom,
                    dateTo);
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return new List<MonitorAlert>();
            }
        }
        #endregion

        #region Baseline methods

        public bool GetBaselinesUpdateProgressForServer(Guid serverId)
        {
            // ContainsKey guards the lookup, so a server that has never been calculated reports
            // false instead of throwing.
            return m_baselineUpdateProgressDictionary.ContainsKey(serverId) && m_baselineUpdateProgressDictionary[serverId];
        }

        /// <summary>
        /// Purges and adds new baseline values for targeted server
        /// </summary>
        /// <param name="server">MonitorServer for which that calculated values are calculated</param>
        /// <param name="metricIds">Measurement Ids for which baseline is calculated</param>
        /// <param name="baselineValues">Newly calculated baseline values</param>
        private void AddBaselineValues(MonitorServer server, IEnumerable<Guid> metricIds, List<MonitorBaselineValue> baselineValues)
        {
            // When nothing was calculated, the existing values stay in place instead of being
            // deleted, but the caller still saves the configs.
            if (baselineValues.IsNullOrEmpty())
            {
                Logger.Info("No baseline values are calculated for server {0}", SharedHelpers.GetServerFullName(server));
                return;
            }
            // Old values for these measurements are removed before the bulk insert, so each server
            // and measurement keeps a single set of baselines.
            MonitorDataManager.DeleteBaselinesByServerAndMeasurements(server, metricIds);

            MonitorCache.Cache.BaselineValues.BulkInsert(baselineValues);

            Logger.Info("New baseline values are calculated for server {0}", SharedHelpers.GetServerFullName(server));
        }

        /// <summary>
        /// Updates baseline configs
        /// </summary>
        /// <param name="baselineConfigs">Baseline configs to be updated</param>
        private void UpdateBaselineConfigs(IEnumerable<MonitorBaselineConfig> baselineConfigs)
        {
            foreach (var baselineConfig in baselineConfigs)
            {
                // SingleOrDefault throws if two configs share a server and measurement, so there
                // must be at most one config for each pair.
                var config =
                    MonitorCache.Cache.BaselineConfigs.Values.SingleOrDefault(
                        i => i.ServerId == baselineConfig.ServerId && i.MeasurementId == baselineConfig.MeasurementId);
                if (config == null)
                    MonitorCache.Cache.BaselineConfigs.InsertInto(baselineConfig);
                else
                {
                    // Reusing the stored Id makes Update overwrite the existing config instead of
                    // using the new Guid set by the caller.
                    baselineConfig.Id = config.Id;
                    MonitorCache.Cache.BaselineConfigs.Update(baselineConfig);
                }
            }
        }

        /// <summary>
        /// Calculates baseline values for all different baseline time-frames for targeted server instance
        /// </summary>
        /// <param name="serverId">Target server Id for which baselines are calculated</param>
        /// <param name="metricsForCalculation">Metrics for calculation</param>
        /// <param name="filter">Filter describing setting after which was chosen for custom date range. Baseline will then be calculated on this as a source of info</param>
        /// <returns>Returns hub action result for baseline calculation</returns>
        public HubActionResult CalculateBaselineForServer(Guid serverId, IEnumerable<MonitorMeasurement> metricsForCalculation, DateFilter filter)
        {
            List<MonitorBaselineValue> baselineValues = new List<MonitorBaselineValue>();
            List<MonitorMeasuredValue> monitorMeasuredValues = new List<MonitorMeasuredValue>();
            List<MonitorBaselineConfig> baselineConfigs = new List<MonitorBaselineConfig>();
            try
            {
                // The flag is set before any work and cleared in finally.
                // GetBaselinesUpdateProgressForServer therefore reports true only while a
                // calculation is running, and the flag is cleared even when the calculation fails.
                UpdateProgressDictionary(m_baselineUpdateProgressDictionary, serverId, true);

                MonitorServer server = MonitorCache.Cache.Servers.GetById(serverId);

                foreach (var metric in metricsForCalculation)
                {
                    MonitorBaselineConfig baselineConfig = new MonitorBaselineConfig
                    {
                        Id = Guid.NewGuid(),
                        ServerId = metric.Type == MeasurementType.Host ? server.ParentId : server.Id,
                        MeasurementId = metric.Id,
                        FromDate = filter.StartDate,
                        ToDate = filter.EndDate,
                        AutomaticCalculation = false
                    };

                    baselineConfigs.Add(baselineConfig);
                }

                // The method depends on how many minutes the server was actually monitored within
                // the filter's range, not on the length of the range.
                BaselineCalculationType baselineCalculationType = GetBaselineCalculationMethodType(serverId, filter);

                IEnumerable<Guid> metricIds = metricsForCalculation.Select(i => i.Id);

                baselineValues = MonitorDataManager
                    .CalculateBaselineValuesForConfigsByFilter(
                        server,
                        metricIds,
                        filter,
                        baselineCalculationType);

                PopulateMissingValues(baselineValues, baselineCalculationType);

                // Deleting old values, inserting new ones and saving configs commit together or
                // not at all. The scope aborts and rolls back if it is not completed within 15
                // minutes.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, new TimeSpan(0, 15, 0)))
                {
                    AddBaselineValues(server, metricIds, baselineValues);
                    UpdateBaselineConfigs(baselineConfigs);
                    scope.Complete();
                }

                // The cache is refreshed only after the transaction has committed, so it reloads
                // the stored values and configs.
                RefreshCache(Dirty.BaselineValues | Dirty.BaselineConfigs);

                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception e)
            {
                Logger.Error("Problem calculating baseline values in Service hub: {0}", e.Message);
                Logger.Exception(e);
                return new HubActionResult(HubActionResultCode.UnhandledExceptionOccurred,
                    Message: $"There was an unexpected error when trying to {$"add baseline values"}. " +
                            "Please consult application log for details.");
            }
            finally
            {
                UpdateProgressDictionary(m_baselineUpdateProgressDictionary, serverId, false);
            }
        }

        /// <summary>
        /// Get baseline calculation methodology type
        /// </summary>
        /// <returns>Returns resulting baseline calculation methodology type</returns>
        private BaselineCalculationType GetBaselineCalculationMethodType(Guid serverId, DateFilter filter)
        {
            int minutesMonitored = MonitorDataManager.QueryMonitoredNumberOfMinutesDuringPeriodForServer(serverId, filter);

            // 7 * 24 * 60 = 10080 minutes (one week) selects the spline method and 1440 minutes
            // (one day) selects the daily method. Anything shorter falls back to Basic.
            if (minutesMonitored >= 7 * 24 * 60) // At least n amount of weeks
                return BaselineCalculationType.Spline;
            else if (minutesMonitored >= 1 * 24 * 60) // At least n amount of days
                return BaselineCalculationType.Daily;
            else
                return BaselineCalculationType.Basic;
        }
        /// <summary>
        /// Calculates non-existent data based on two calculated ones
        /// </summary>
        /// <param name="baselineValues">Baseline values from which missing ones will be calculated</param>
        /// <param name="baselineCalculationType">Baseline calculation methodology type</param>
        private void PopulateMissingValues(List<MonitorBaselineValue> baselineValues, BaselineCalculationType baselineCalculationType)
        {
            // Basic results are stored exactly as returned, with no gaps filled.
            if (baselineCalculationType == BaselineCalculationType.Basic)
                return;

            IEnumerable<int> hours = Enumerable.Range(0, 24);
            List<int> existingHoursOfTheDay = new List<int>();
            IEnumerable<int> myDaysOfTheWeek = Enumerable.Range(0, 7);

            // The groups are copied to a list before the loop because new values are added to
            // baselineValues inside it. Groups holding exactly 24 values are treated as complete
            // and skipped.
            foreach (var group in baselineValues
                                  .GroupBy(b => new { b.SourceId, b.MeasurementId, b.WaitTypeId })
                                  .Where(i => i.Count() != 24)
                                  .ToList())
            {
                if (baselineCalculationType == BaselineCalculationType.Daily)
                {
                    myDaysOfTheWeek = Enumerable.Range(0, 1);
                    // Daily calculation makes a single pass with no weekday. The hours to fill are
                    // the hours from 0 to 23 that are not present, and a null HourOfDay counts as
                    // hour 0.
                    existingHoursOfTheDay = hours.Except(group.Select(b => b.HourOfDay ?? 0)).ToList();
                }

                foreach (int weekDay in myDaysOfTheWeek)
                {
                    if (baselineCalculationType == BaselineCalculationType.Spline)
                        existingHoursOfTheDay = hours.Except(group.Where(i => i.DayOfWeek == weekDay).Select(b => b.HourOfDay ?? 0)).ToList();

                    foreach (int hour in existingHoursOfTheDay)
                    {
                        var newBaseline = new MonitorBaselineValue()
                        {
                            Id = Guid.NewGuid(),
                            SourceId = group.Key.SourceId,
                            MeasurementId = group.Key.MeasurementId,
                            WaitTypeId = group.Key.WaitTypeId,
                            DayOfWeek = baselineCalculationType == BaselineCalculationType.Spline ? weekDay : (int?)null,
                            HourOfDay = hour
                        };

                        CalculateNonExistentValues(group.ToList(), newBaseline);
                        baselineValues.Add(newBaseline);
                    }
                }
            }
        }

        /// <summary>
        /// Builds baseline values for each hourly point in the filter's date range
        /// </summary>
        /// <param name="baselineValues">Baseline values coming in for processing</param>
        /// <param name="filter">Filter for calculating the baselines</param>
        /// <param name="result">List that receives the baseline values for each date/time</param>
        private void CalculateBaselinesDateTime(DateFilter filter, List<MeasurementBaselineValue> result, List<MonitorBaselineValue> baselineValues)
        {
            // The increment clause leaves the value unchanged, and each branch of the body
            // advances currentDateTime itself. StartDate must have a value. A null EndDate makes
            // the lifted comparison false, so no points are produced.
            for (DateTimeOffset currentDateTime = filter.StartDate.Value;
                 currentDateTime <= filter.EndDate;
                 currentDateTime = currentDateTime)
            {
                // SingleOrDefault throws when more than one value matches, so baselineValues must
                // hold at most one value per hour and weekday, as it does for a single
                // measurement.
                MonitorBaselineValue existingBaseline
                    = baselineValues.SingleOrDefault(
                        j => ((j.HourOfDay == null) || ((j.HourOfDay == currentDateTime.Hour)))
                             && ((j.DayOfWeek == null) || (j.DayOfWeek == (int)currentDateTime.DayOfWeek)));

                if (existingBaseline != null)
                {
                    //Data found for this alarm at this date/time
                    MeasurementBaselineValue measurementBaselineValue = new MeasurementBaselineValue(existingBaseline, currentDateTime);

                    result.Add(measurementBaselineValue);

                    //stop conditions
                    if (currentDateTime == filter.EndDate)
                        break;
                    if (!existingBaseline.HourOfDay.HasValue
                        || (filter.EndDate.Value.Date == currentDateTime.Date
                            && filter.EndDate.Value.Hour == currentDateTime.Hour))
                    {
                        // A baseline without an hour covers the whole range, and the last hour
                        // needs no further hourly points. In both cases the loop jumps to EndDate
                        // to emit one final point and stop.
                        currentDateTime = filter.EndDate.Value;
                        continue;
                    }
                }

                if (existingBaseline != null)
                {
                    // Each matched hour gives two points, its start and minute 59. A start at
                    // 10:15 gives 10:15, 10:59, 11:00, 11:59 and so on.
                    if (existingBaseline.HourOfDay != null)
                    {
                        //flow for hourly baselines
                        if (currentDateTime.Minute != 59)
                            currentDateTime = new DateTimeOffset(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day,
                                currentDateTime.Hour, 59, 0,
                                currentDateTime.Offset);
                        else
                        {
                            //could be last hour interval that NEEDS to be added to list of datetimes
                            currentDateTime = currentDateTime.AddHours(1);
                            currentDateTime = new DateTimeOffset(currentDateTime.Year, currentDateTime.Month,
                                currentDateTime.Day, currentDateTime.Hour, 0, 0, currentDateTime.Offset);
                        }
                    }
                }
                else
                {
                    // When no baseline matches, no point is emitted and the loop moves to the
                    // start of the next hour.
                    currentDateTime = currentDateTime.AddHours(1);
                    currentDateTime = new DateTimeOffset(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day,
                        currentDateTime.Hour, 0, 0, currentDateTime.Offset);
                }
            }
        }

        /// <summary>
        /// Calculates non existing values on the category we're trying to currently calculate.
        /// </summary>
        /// <param name="measurementBaselineValues">Baseline values persisted that we'll be modifying with the new value.</param>
        /// <param name="newBaseline">New Baseline value we need to "calculate".</param>
        private void CalculateNonExistentValues(List<MonitorBaselineValue> measurementBaselineValues,
            MonitorBaselineValue newBaseline)
        {
            // The list passed in is a fresh copy of the group, so only the original calculated
            // values and this one new value are used as neighbours. Values filled for earlier gaps
            // are never used. Example: hour 3 averages 10, hours 4 and 5 are missing and hour 6
            // averages 20, so hours 4 and 5 both get an average of 15.
            measurementBaselineValues.Add(newBaseline);
            // Sorting by day and then by hour makes neighbours cross day boundaries in weekly
            // data, so hour 0 of day 2 comes right after hour 23 of day 1. In daily data DayOfWeek
            // is null and only the hour decides the order.
            measurementBaselineValues = measurementBaselineValues.OrderBy(b => b.DayOfWeek).ThenBy(b => b.HourOfDay).ToList();

            int index = measurementBaselineValues.IndexOf(newBaseline);
            MonitorBaselineValue prevBaseline = index == 0 ? null : measurementBaselineValues.ElementAtOrDefault(index - 1);
            // ElementAtOrDefault returns null past the last element, so a new value sorted last
            // has no next neighbour.
            MonitorBaselineValue nextBaseline = index == measurementBaselineValues.Count ? null : measurementBaselineValues.ElementAtOrDefault(index + 1);

            // At either end of the sequence only one neighbour exists, so the sum is just that
            // neighbour's value. A missing hour 0 next to an hour 1 averaging 8 gets 8. With no
            // neighbour at all, both Average and StdDeviation become 0.
            if (prevBaseline == null || nextBaseline == null)
            {
                newBaseline.Average = (prevBaseline == null ? 0 : prevBaseline.Average) + (nextBaseline == null ? 0 : nextBaseline.Average);
                newBaseline.StdDeviation = (prevBaseline == null ? 0 : prevBaseline.StdDeviation) + (nextBaseline == null ? 0 : nextBaseline.StdDeviation);
                return;
            }
            newBaseline.Average = (prevBaseline.Average + nextBaseline.Average) / 2;
            newBaseline.StdDeviation = (prevBaseline.StdDeviation + nextBaseline.StdDeviation) / 2;
        }

        /// <summary>
        /// Builds baseline values for each half-hourly point in the filter's date range
        /// </summary>
        /// <param name="baselineValues">Baseline values coming in for processing</param>
        /// <param name="filter">Filter for calculating the baselines</param>
        /// <param name="result">List that receives the baseline values for each date/time</param>
        private void CalculateSplineBaselinesDateTime(DateFilter filter, List<MeasurementBaselineValue> result, List<MonitorBaselineValue> baselineValues)
        {
            for (DateTimeOffset currentDateTime = filter.StartDate.Value;
                 currentDateTime <= filter.EndDate;
                 currentDateTime = currentDateTime)
            {
                MonitorBaselineValue existingBaseline
                    = baselineValues.SingleOrDefault(
                        j => ((j.HourOfDay == null) || ((j.HourOfDay == currentDateTime.Hour)))
                             && ((j.DayOfWeek == null) || (j.DayOfWeek == (int)currentDateTime.DayOfWeek)));

                if (existingBaseline != null)
                {
                    //Data found for this alarm at this date/time
                    MeasurementBaselineValue measurementBaselineValue = new MeasurementBaselineValue(existingBaseline, currentDateTime);

                    result.Add(measurementBaselineValue);

                    //stop conditions
                    if (currentDateTime == filter.EndDate)
                        break;
                    if (!existingBaseline.HourOfDay.HasValue
                        || (filter.EndDate.Value.Date == currentDateTime.Date
                            && filter.EndDate.Value.Hour == currentDateTime.Hour))
                    {
                        currentDateTime = filter.EndDate.Value;
                        continue;
                    }
                }

                if (existingBaseline != null)
                {
                    // After the first point, each matched hour adds one point at minute 30. A
                    // start at 10:15 gives 10:15, 10:30, 11:30, 12:30, while a start at 10:45 goes
                    // straight to 11:30.
                    if (existingBaseline.HourOfDay != null)
                    {
                        //flow for half hourly baselines
                        if (currentDateTime.Minute < 30)
                            currentDateTime = new DateTimeOffset(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day,
                                currentDateTime.Hour, 30, 0,
                                currentDateTime.Offset);
                        else
                        {
                            //could be last hour interval that NEEDS to be added to list of datetimes
                            currentDateTime = currentDateTime.AddHours(1);
                            // A step past EndDate is clamped to EndDate, so the final point falls
                            // exactly on it.
                            currentDateTime = currentDateTime > filter.EndDate.Value
                                ? filter.EndDate.Value
                                : new DateTimeOffset(currentDateTime.Year, currentDateTime.Month,
                                    currentDateTime.Day, currentDateTime.Hour, 30, 0, currentDateTime.Offset);
                        }
                    }
                }
                else
                {
                    currentDateTime = currentDateTime.AddHours(1);
                    currentDateTime = new DateTimeOffset(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day,
                        currentDateTime.Hour, 0, 0, currentDateTime.Offset);
                }
            }
        } 
        #endregion
    }
}
