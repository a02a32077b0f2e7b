using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Communication
{
    public partial class Communication
    {
        #region METRICS
        /// <summary>
        /// Returns all  monitor baseline values defined in config
        /// </summary>
        /// <returns>monitor base line values</returns>
        public IEnumerable<MonitorBaselineValue> GetMonitorBaselineValuesByMonitorBaselineConfigId(Guid bconfigId)
        {
            try
            {
                var config = MonitorCache.Cache.BaselineConfigs.GetById(bconfigId);

                var measurement = MonitorCache.Cache.Measurments.GetById(config.MeasurementId);

                var sourceIds = new List<Guid>();

                // Where the measurement comes from decides which child objects of the server
                // supply the source ids. Machine measurements with several instances use devices,
                // database types use databases, replicas use replicas, and anything else uses the
                // server itself.
                switch (measurement.Type)
                {
                    case MeasurementType.Machine:
                        var machineId = config.ServerId;
                        if (measurement.HasMultipleInstances)
                            sourceIds.AddRange(
                                MonitorCache.Cache.Devices.GetAllByParent(machineId).Select(i => i.Id));
                        else
                            sourceIds.Add(machineId);
                        break;
                    case MeasurementType.Database:
                    case MeasurementType.SystemDatabase:
                        sourceIds.AddRange(
                            MonitorCache.Cache.Databases.GetAllByParent(config.ServerId).Select(i => i.Id));
                        break;
                    case MeasurementType.AvailabilityReplica:
                        sourceIds.AddRange(
                            MonitorCache.Cache.AvailabilityReplicas.GetAllByParent(config.ServerId).Select(i => i.Id));
                        break;
                    default:
                        sourceIds.Add(config.ServerId);
                        break;
                }

                // Where is lazy, so the filter runs when the caller enumerates the result, after
                // this try block. If sourceIds is empty, the result is empty.
                return MonitorCache.Cache.BaselineValues.Values.Where(x =>
                sourceIds.Contains(x.SourceId) &&
                x.MeasurementId == measurement.Id);
            }
            catch (Exception ex)
            {
                // On error an empty list is returned, which looks the same to the caller as having
                // no baseline values.
                Logger.Error("Problem retrieving monitor baseline values: {0}", ex.Message);
                return new List<MonitorBaselineValue>();
            }
        }

        /// <summary>
        /// Returns all  monitor baseline values defined in config
        /// </summary>
        /// <returns>monitor base line values</returns>
        public IEnumerable<MonitorBaselineValue> GetMonitorBaselineValuesByConfigAndSourceId(Guid configId, Guid sourceId)
        {
            try
            {
                var bconfig = MonitorCache.Cache.BaselineConfigs.GetById(configId);

                var measurement = MonitorCache.Cache.Measurments.GetById(bconfig.MeasurementId);

                // Here sourceId is either a device id, or a wait type id whose rows are stored
                // against the server's id.
                return MonitorCache.Cache.BaselineValues.Values.Where(x =>
                //certain measurement are for whole server and are not for specific device
                //so certain messrements go with server config id and server id
                //other goes with source id which is device
                   ((x.SourceId == sourceId || (x.SourceId == bconfig.ServerId && x.WaitTypeId == sourceId)) &&
                    x.MeasurementId == measurement.Id)
                );
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving monitor baseline values by source and config id: {0}", ex.Message);
                return new List<MonitorBaselineValue>();
            }
        }

        /// <summary>
        /// Called when baseline calculation is done
        /// </summary>
        /// <returns>monitor base line values</returns>
        public HubActionResult UpdateBaselineValues(List<MonitorBaselineValue> baselineValues)
        {
            try
            {
                var updateList = new List<MonitorBaselineValue>();
                var insertList = new List<MonitorBaselineValue>();

                //check if there is value already and add to list if there is
                foreach (var baselineValue in baselineValues)
                {
                    // Values are matched by Id. For an existing value, the cached object is
                    // changed in place and only StdDeviation and Average are taken from the
                    // incoming value.
                    var v = MonitorCache.Cache.BaselineValues.GetById(baselineValue.Id);
                    if (v != null)
                    {
                        v.StdDeviation = baselineValue.StdDeviation;
                        v.Average = baselineValue.Average;
                        updateList.Add(v);
                    }
                    else
                        insertList.Add(baselineValue);
                }

                //just delete everything for measurement and source if there is anything new
                if (!insertList.IsNullOrEmpty())
                {
                    // Only the first new value's source and measurement pair is cleared, so a
                    // batch is expected to carry a single pair.
                    var key = insertList
                        .Select(i => new { i.SourceId, i.MeasurementId })
                        .First();
                    // The delete runs before the insert so that old rows for this pair do not stay
                    // next to the new ones.
                    MonitorDataManager.DeleteBaselinesBySourceAndMeasurementId(key.SourceId, key.MeasurementId);
                    // Existing values of the cleared pair are written again together with the new ones.
                    var reinsertList = updateList
                        .Where(i => i.SourceId == key.SourceId && i.MeasurementId == key.MeasurementId)
                        .ToList();
                    updateList = updateList.Except(reinsertList).ToList();
                    MonitorCache.Cache.BaselineValues.InsertInto(insertList.Concat(reinsertList).ToList());
                }

                //update existing one by one
                if (!updateList.IsNullOrEmpty())
                    MonitorCache.Cache.BaselineValues.Update(updateList);

                // This runs on every successful call, including when the list is empty.
                this.RefreshCache(Dirty.BaselineValues);
                return new HubActionResult(HubActionResultCode.Success);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem updating monitor baseline values: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.MonitorRepositoryIssue, ex.Message);
            }
        }

        /// <summary>
        /// Called when baseline report is asking data and additional properties
        /// </summary>
        /// <returns>monitor base line values</returns>
        public IEnumerable<MeasurementBaselineValue> GetBaselineValuesByFilter(
            MonitorMeasurementConfig config,
            DateFilter filter,
            Guid? waitTypeId = null,
            bool isSpline = false
            )
        {
            //holding return value
            var measurementBaselineValueList = new List<MeasurementBaselineValue>();

            //if we are looking for status sections we will skip
            if (MeasurementGuid.StatusMetrics.Contains(config.MeasurementId))
                return measurementBaselineValueList;

            // StartDate and EndDate must both have values, or .Value throws. This method returns
            // null on failure but an empty list when nothing matches or for status metrics, so
            // callers must handle both.
            try
            {
                //find all days of week from filter
                var daysOfWeekBetween = new List<int>();
                //fix date time and iterate through dates and extract day of week
                var iterationDate = filter.StartDate.Value;
                //loop through dates
                while (iterationDate <= filter.EndDate.Value)
                {
                    // The loop stops at the first repeated weekday, so it runs at most seven
                    // times, and any range of seven or more days yields all seven. Resetting to
                    // midnight keeps the last partial day. For example, Monday 15:00 to Wednesday
                    // 09:00 gives 1, 2, 3. Without the reset, Monday 15:00 plus two days is
                    // Wednesday 15:00, which is past the end, so Wednesday would be missed.
                    var dayOfWeek = (int)iterationDate.DayOfWeek;
                    if (daysOfWeekBetween.Contains(dayOfWeek))
                        break;
                    daysOfWeekBetween.Add(dayOfWeek);
                    iterationDate = iterationDate.AddDays(1);
                    //set time to midnight and keep timezone
                    iterationDate = new DateTimeOffset(iterationDate.Year, iterationDate.Month, iterationDate.Day, 0, 0, 0, iterationDate.Offset);
                }

                //find all hours from filter
                var hoursBetween = new List<int>();
                //fix date time and iterate through dates and extract days of hours
                iterationDate = filter.StartDate.Value;
                //loop through dates
                while (iterationDate <= filter.EndDate.Value)
                {
                    // This works the same way as the weekday loop, with at most 24 passes. For
                    // 22:30 to 01:10 the result is 22, 23, 0, 1. Snapping to the start of the hour
                    // keeps hour 1, because 01:00 <= 01:10. Days and hours are collected
                    // separately, so any listed hour matches on any listed day. Baseline rows with
                    // a null day or hour match every value.
                    var hourOfDay = iterationDate.Hour;
                    if (hoursBetween.Contains(hourOfDay))
                        break;
                    hoursBetween.Add(hourOfDay);
                    iterationDate = iterationDate.AddHours(1);
                    //set time to start of the hour and keep timezone
                    iterationDate = new DateTimeOffset(iterationDate.Year, iterationDate.Month, iterationDate.Day, iterationDate.Hour, 0, 0, iterationDate.Offset);
                }

                //now find all base line data that matches config and filter let's do that
                var list = MonitorCache.Cache.BaselineValues.Values.Where(i => //filter by days
                    (i.DayOfWeek != null ? daysOfWeekBetween.Contains(i.DayOfWeek.Value) : true) &&
                    //filter by hours
                    (i.HourOfDay != null ? hoursBetween.Contains(i.HourOfDay.Value) : true) &&
                    //filter by source and measurment and wait type
                    (i.MeasurementId == config.MeasurementId && i.SourceId == config.SourceId && i.WaitTypeId == waitTypeId)).ToList();

                //exit that doesn't match any filters
                if (list.IsNullOrEmpty())
                    return measurementBaselineValueList;

                //if we are creating spline than make a little change in calculations at the end
                if (isSpline)
                    CalculateSplineBaselinesDateTime(filter, measurementBaselineValueList, list);
                else CalculateBaselinesDateTime(filter, measurementBaselineValueList, list);

                //return data to hub call on request 
                return measurementBaselineValueList;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        /// <summary>
        /// Return single monitor baseline config by id
        /// </summary>
        public MonitorBaselineConfig GetMonitorBaselineConfigById(Guid id)
        {
            try
            {
                // When no config matches, null is returned.
                var config = MonitorCache.Cache.BaselineConfigs.FirstOrDefault(x => x.Value.Id == id);
                return config.Value;
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving monitor measurement configs: {0}", ex.Message);
                return null;
            }
        }
        #endregion

        #region INVOKE
        /// <summary>
        /// static method to get instance of aggregator singleton
        /// </summary>
        public static Communication Invoke { get { return m_instance.Value; } }
        #endregion

        #region METHODS
        /// <summary>
        /// initializes communication singleton
        /// </summary>
        /// <param name="schedular">scheduler permanent object</param>
        /// <returns></returns>
        public bool Initialize(ISchedular schedular)
        {
            // A null scheduler returns false. RefreshCache needs a scheduler set here before any
            // write method is called.
            m_schedular = schedular;
            return m_schedular != null;
        }

        /// <summary>
        /// saves cache
        /// </summary>
        /// <param name="dirty"></param>
        private void RefreshCache(Dirty dirty)
        {
            m_schedular.RefreshConfig(dirty);
        }

        private void RefreshCache()
        {
            RefreshCache(Dirty.All);
        }


        /// <summary>
        /// return if the index update is in progress for the server
        /// called from statistics settings on each n seconds to check if the process is currently started
        /// if process is started this mean that progress dialog must be started
        /// </summary>
        public bool GetIndexUpdateProgressForServer(Guid serverId)
        {
            // The ContainsKey check comes first so that an unknown server reads as not in progress
            // instead of throwing.
            return m_indexUpdateProgressDictionary.ContainsKey(serverId) && m_indexUpdateProgressDictionary[serverId];
        }

        /// <summary>
        /// Add missing wait type values to monitor measured values
        /// </summary>
        /// <param name="measuredValues">measured values</param>
        /// <param name="waitTypes">wait types</param>
        /// <returns>measured values list</returns>
        private static List<MonitorMeasuredValue> AddMissingWaitTypeValues(
            IEnumerable<MonitorMeasuredValue> measuredValues, IEnumerable<MonitorWaitType> waitTypes)
        {
            // Rows without a wait type are left out of the returned list altogether.
            var measuredValueList = measuredValues.Where(i => i.WaitTypeId != null).ToList();
            //group by date to record object since wait type list won't change for
            //long period of time because it is only dictinary value from sys tables
            //with the top 50 wait types very often it could be the same in report like this
            //if wait type is missing from that list than it was not part of the top 50 and it was quite
            //insignificant so I don't need every value to return as it is
            //the reporting would go bad with that because after changing time and getting data
            //from short period of time I would get couple of values that would be a mess
            //so if there is small list from measured we need to join it with static list and
            //if there is no value add 0 to the value field
            //not adding value to valu field would destroy reporting too

            var measuredValuesDateGroup = measuredValueList
                            .GroupBy(i => i.MeasuredAt)
                            .ToList();

            // Groups are keyed on the exact MeasuredAt value, so timestamps that differ slightly
            // are filled separately.
            foreach (var dateGroup in measuredValuesDateGroup)
            {
                //find missing wait types
                var missingWaitTypes = waitTypes.Select(i => i.Id).Except(dateGroup
                    .Select(i => i.WaitTypeId.Value)).ToList();

                //add missing values
                foreach (var missingWaitType in missingWaitTypes)
                {
                    // Each timestamp gets one row per wait type. For wait types A, B and C where
                    // only A was measured, B and C are added with Value 0. The source and
                    // measurement are copied from the first row of the group.
                    measuredValueList.Add(new MonitorMeasuredValue
                    {
                        Id = Guid.NewGuid(),
                        MeasuredAt = dateGroup.Key,
                        MeasurementId = dateGroup.First().MeasurementId,
                        SourceId = dateGroup.First().SourceId,
                        WaitTypeId = missingWaitType,
                        Value = 0,
                    });
                }
            }

            return measuredValueList;
        }

        /// <summary>
        /// Add groups from client
        /// </summary>
        public HubActionResult AddGroups(IEnumerable<MonitorGroup> groups)
        {
            try
            {
                var groupList = new List<MonitorGroup>();

                #region INSERT GROUP
                // Writes that enlist in the ambient transaction commit only if Complete is
                // reached. An exception before that rolls them back and is reported as
                // UnexpectedError.
                using (var transaction = new System.Transactions.TransactionScope()) {
                    foreach (var cr in groups)
                    {
                        if (cr == null)
                            continue;

                        // The Id must be set before the missing configs are looked up, because
                        // that lookup is keyed on cr.Id. When no group is marked IsDefault, First
                        // throws and the whole batch fails.
                        if (cr.Id == Guid.Empty)
                            cr.Id = Guid.NewGuid();

                        //set to default if none set
                        if (cr.GroupId == Guid.Empty)
                            cr.GroupId = MonitorCache.Cache.Groups.First(x => x.Value.IsDefault).Key;

                        //save to db
                        groupList.Add(cr);

                        //insert missing configs for default and preset if new configs are
                        //added through monitoring after group is created, configs must
                        //be automatically created for that server
                        var missingConfigs = MonitorCache.Cache.GetMissingConfigForSource(cr.Id, MeasurementType.Any);
                        // Configs for each group are inserted before the groups themselves are
                        // inserted below.
                        MonitorCache.Cache.Configs.InsertInto(missingConfigs);
                    }
                    MonitorCache.Cache.Groups.InsertInto(groupList);
                    transaction.Complete();
                }
                #endregion
                // The refresh runs after the scope has been disposed, so the scheduler reloads the
                // committed state.
                RefreshCache(Dirty.Groups);

                //all is well!
                return new HubActionResult(HubActionResultCode.Success, null);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem when trying to add group: {0}", ex.Message);
                return new HubActionResult(HubActionResultCode.UnexpectedError, string.Format("There was an unexpected error when trying to {0}. " +
                    "Please consult application log for details.", "add group"));
            }
        }

        /// <summary>
        /// Add maintenance period
        /// </summary>
        public HubActionResult AddMaintenancePeriod(MonitorMaintenancePeriod maintenancePeriod)
        {
            try
            {
                // The log entry and the cache refresh follow the insert, so they happen only if
                // the insert succeeds.
                MonitorCache.Cache.Maintanance.InsertInto(maintenancePeriod);
                Logger.Info("Maintenance period {0} is created for server {1}. {2}",
                    maintenancePeriod.Id, maintenancePeriod.SourceId, maintenancePeriod.Description);
                RefreshCache(Dirty.MaintenancePeriods);

                //all is well!
                return new HubActionResult(HubActionResultCode.Success, null);

            }
            catch (Exception ex)
            {
                Logger.Error("Problem adding maintenance period in MaintenancePeriod hub: {0}", ex.Message);
                Logger.Exception(ex);
                return new HubActionResult(HubActionResultCode.UnexpectedError,
                    string.Format("There was an unexpected error when trying to {0}. Please consult application log for details.",
                        string.Format("add a maintenance period {0}", maintenancePeriod.MaintenancePeriodName)));
            }
        }

        /// <summary>
        /// Get maintenance period by id.
        /// </summary>
        public MonitorMaintenancePeriod GetMaintenancePeriodById(Guid id)
        {
            try
            {
                return MonitorCache.Cache.Maintanance.GetById(id);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem retrieving maintenance period {0} from MaintenancePeriod hub: {1}", id.ToString(), ex.Message);
                return null;
            }
        }


        /// <summary>
        /// From permissions hub return all missing permissions by comapring loged user and required permissions
        /// </summary>
        public IEnumerable<string> QueryUserPermissions(MonitorServer server)
        {
            var retValue = new List<string>();
            try
            {
                var requiredPermissions = new List<string>();
                foreach (ServerPermissions enumValue in Enum.GetValues(typeof(ServerPermissions)))
                {
                    // This puts spaces between words and upper-cases them, so AlterAnyDB becomes
                    // ALTER ANY DB. Except compares strings by ordinal and is case-sensitive, so
                    // names returned by MonitorDataManager must be in this same form to count as
                    // present.
                    string name = System.Text.RegularExpressions.Regex.Replace(enumValue.ToString(), "([a-z](?=[A-Z])|[A-Z](?=[A-Z][a-z]))", "$1 ").ToUpper();
                    requiredPermissions.Add(name);
                }
                var userPermissions = MonitorDataManager.QueryUserPermissions(server);

                // Except also drops duplicates, so each missing name is reported once.
                foreach (var item in requiredPermissions.Except(userPermissions))
                {
                    Logger.Info("Missing permissions: {0}", item);
                    retValue.Add(item);
                }

                return retValue;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // The result is null on failure, and an empty list when no permission is missing.
                return null;
            }
        }

        /// <summary>
        /// Returns full name of the server
        /// </summary>
        public string GetServerFullName(MonitorServer server)
        {
            return SharedHelpers.GetServerFullName(server);
        }
        #endregion
    }
}
