/*
 * Serves the manager's server-facing queries. Each method calls Communication.Invoke and reshapes
 * the result into a presentation model. On an exception, most methods log the message and return a
 * fallback instead of rethrowing: an empty list, an empty string, null, default dates or an
 * Exception result. GetQueryPlanText is the one without a try/catch. GetMetricsModel builds a
 * flat, two-level metric list of group headers followed by their members. GetActivityData fills
 * the caller's model with a server's active processes, expensive queries and category-grouped
 * resource waits, and can narrow them to one database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Web.Model.PresentationModel.Activity;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Server;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Web.Model.PresentationModel.Values;
using System.Data;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPlan;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;

namespace SelsaRen.BusinessLayer.Managers
{
    public partial class ServersManager : IServersManager
    {

        #region Public methods

        public FirstAndLastMeasuredDateModel GetFirstAndLastMeasuredWaitStatsDate(Guid sourceId)
        {
            try
            {
                Tuple<DateTimeOffset, DateTimeOffset> MeasuredTimeFrame = Communication.Invoke.GetFirstAndLastMeasuredDateForServerWaitStats(sourceId);

                // DateTimeOffset.DateTime drops the offset and keeps the clock time as stored in
                // each value.
                return new FirstAndLastMeasuredDateModel()
                {
                    FirstDateTime = MeasuredTimeFrame.Item1.DateTime,
                    LastDateTime = MeasuredTimeFrame.Item2.DateTime
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting first and last wait stats date: {0}", ex.Message);
                // The fallback range runs from DateTime.MinValue to the current local time, so a
                // caller that uses it as a window covers everything up to now.
                return new FirstAndLastMeasuredDateModel()
                {
                    FirstDateTime = DateTime.MinValue,
                    LastDateTime = DateTime.Now
                };
            }
        }

        public List<MonitorObject> GetAllMetrics()
        {
            try
            {
                // Each supported measurement becomes an id/caption pair; on error an empty list
                // comes back, which looks the same as having no measurements.
                return Communication.Invoke.GetAllSupportedMeasurements()
                .Select(i => new MonitorObject(i.Id, i.Caption))
                .ToList();
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all metrics: {0}", ex.Message);
                return new List<MonitorObject>();
            }
        }

        /// <summary>
        /// Output is ordered by measurement type. Most types get a header row with SortOrder 0, a
        /// fresh Guid and the enum description as its name, followed by one SortOrder 1 row per
        /// measurement. Replication and Agent get no header. AlwaysOn and MirroringAndRecovery are
        /// skipped unless IsAlwaysOn is true.
        /// </summary>
        public List<MetricModel> GetMetricsModel(bool IsAlwaysOn)
        {
            var result = new List<MetricModel>();

            try
            {
                var suportedTypes = new List<MeasurementType>()
                {
                    MeasurementType.ResourceDistribution,
                    MeasurementType.WaitsPerRMP,
                    MeasurementType.ResponseTimeMsPerRMP,
                    MeasurementType.Database,
                    MeasurementType.Agent,
                    MeasurementType.Replication,
                    MeasurementType.AlwaysOn,
                    MeasurementType.MirroringAndRecovery,
                    MeasurementType.LogShipping,
                    MeasurementType.GroupingSetStates
                };

                var metrics = Communication.Invoke.GetAllSupportedMeasurements()
                .Where(i => suportedTypes.Contains(i.Type))
                .ToList();

                // First throws when no GroupingSetStates measurement is returned, which sends the
                // method to the catch with result still empty. Otherwise that entry is removed and
                // the JsonClone copy, retyped as WaitsPerRMP, takes its place, so it is listed
                // under the waits group.
                var waits = metrics.First(m => m.Type == MeasurementType.GroupingSetStates);
                metrics.Remove(waits);
                waits = waits.JsonClone();
                waits.Type = MeasurementType.WaitsPerRMP;
                metrics.Add(waits);

                // Sorting by the enum's integer value and then by caption before grouping fixes
                // both the group order and the member order, because GroupBy keeps groups in order
                // of first appearance.
                var modelGroups = metrics
                .OrderBy(i => (int)i.Type)
                .ThenBy(i => i.Caption)
                .GroupBy(i => i.Type);

                foreach (var grp in modelGroups)
                {
                    if (!IsAlwaysOn && (grp.Key == MeasurementType.AlwaysOn || grp.Key == MeasurementType.MirroringAndRecovery))
                        continue;

                    if (grp.Key != MeasurementType.Replication && grp.Key != MeasurementType.Agent)
                    {
                        result.Add(new MetricModel()
                        {
                            Id = Guid.NewGuid(),
                            SortOrder = 0,
                            Name = grp.Key.GetEnumDescription(),
                            MeasurementTypeId = (int)grp.Key
                        });
                    }

                    // Member rows keep their measurement Id, so only header rows get a new Guid on
                    // each call.
                    result.AddRange(grp.Select(x => new MetricModel()
                    {
                        Id = x.Id,
                        SortOrder = 1,
                        Name = x.Caption,
                        MeasurementTypeId = (int)x.Type
                    }).ToList());
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting metric model: {0}", ex.Message);
                // result may already hold the groups added before the failure, so a partial list
                // can be returned here.
                return result;
            }
        }

        /// <summary>
        /// A stored plan looked up by QueryPlanId is preferred. Otherwise the selected server is
        /// asked for the plan by PlanHandle. With a null model, or with neither id set, it logs and
        /// returns an empty string. Exceptions from the service calls are not caught here.
        /// </summary>
        public string GetQueryPlanText(QueryPlanViewModel queryPlanVm)
        {
            if (queryPlanVm != null && (queryPlanVm.QueryPlanId != Guid.Empty))
            {
                return Communication.Invoke.GetQueryPlanXML(queryPlanVm.QueryPlanId);
            }
            else if (queryPlanVm != null && queryPlanVm.SelectedServer != Guid.Empty)
            {
                return Communication.Invoke.GetQueryPlanXMLFromServer(queryPlanVm.SelectedServer, queryPlanVm.PlanHandle);
            }

            Logger.Error("Error while getting query text. Query plan view model is null");

            return string.Empty;
        }

        public string GetDeadlocksPlanText(Guid deadlockId)
        {
            try
            {
                return Communication.Invoke.GetDeadlockPlanXML(deadlockId);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting deadlock plan text: " + ex.Message);

                return string.Empty;
            }
        }

        public HubActionResult GetCurrentServiceUser()
        {
            try
            {
                // Reports the Windows account name of the identity this process runs under.
                string user = WindowsIdentity.GetCurrent().Name;
                return new HubActionResult(HubActionResultCode.Success, user);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return new HubActionResult(HubActionResultCode.Exception, ex.Message);
            }
        }

        public HubActionResult IsServerOnline(Guid serverId)
        {
            try
            {
                // The server is resolved first and that object is passed on; the service's
                // HubActionResult is returned unchanged.
                var server = Communication.Invoke.GetServerById(serverId);
                return Communication.Invoke.IsServerOnline(server);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return new HubActionResult(HubActionResultCode.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Fills and returns the same model instance that was passed in. On any error, an unknown
        /// server included, it logs and returns null instead of the model.
        /// </summary>
        public ActivityViewModel GetActivityData(ActivityViewModel model)
        {

            try
            {
                var server = Communication.Invoke.GetServerById(model.ServerId);

                if (server == null)
                {
                    throw new Exception($"Server with id = {model.ServerId} not exist.");
                }

                // A non-null Result from the online check is treated as offline: the model returns
                // with isOnline false and its detail lists left as they were.
                if (Communication.Invoke.IsServerOnline(server).Result != null)
                {
                    model.isOnline = false;
                    Logger.Error("Server " + server.MachineName + "/" + server.Name + " is offline");
                    return model;
                }

                var processes = Communication.Invoke.GetActiveProcesses(server);
                var queries = Communication.Invoke.GetActiveExpensiveQueries(server);
                // Each wait row gets its category name before grouping: the wait type maps to a
                // category id, and the id maps to the name that the grouping below keys on.
                var waits = Communication.Invoke.GetResourceWaits(server).Foreach((v) =>
                {
                    int cat = Communication.Invoke.GetWaitTypeCategory(v.WaitType);
                    v.WaitCategory = Communication.Invoke.GetWaitTypeCategoryById(cat);
                });

                var grouped = from r in waits
                    group r by r.WaitCategory
                    into g
                    select new
                    {
                        // Aggregate folds the group's wait types into one comma-separated string,
                        // so types A, B and C become "A, B, C". The running object carries only
                        // WaitType, while counts and times are summed separately.
                        WaitCategory = g.Key,
                        WaitType = g.Aggregate((i, j) => new SelsaRen.Monitor.Shared.CRD.PocoObjects.MonitorResourceWaits {WaitType = i.WaitType + ", " + j.WaitType}).WaitType,
                        WaiterCount = g.Sum(m => m.WaiterCount),
                        WaitTime = g.Sum(m => m.WaitTime),
                        CumulativeWaitTime = g.Sum(m => m.CumulativeWaitTime)
                    };

                // Groups whose category is null or empty are dropped and the rest are sorted by
                // category name; this query runs when the loop below enumerates it.
                var groupedOrdered = from c in grouped
                    where !c.WaitCategory.IsNullOrEmpty()
                    orderby c.WaitCategory
                    select c;

                // The lists are cleared before refilling so that rows from an earlier call with
                // the same model do not pile up.
                model.ActiveProcessesDetails.Clear();
                model.ActiveExpensiveQueriesDetails.Clear();
                model.ResourceWaitsDetails.Clear();

                foreach (var process in processes)
                {
                    model.ActiveProcessesDetails.Add(new ActiveProcessesDetail()
                    {
                        Query = process.Query,
                        SessionID = process.SessionID,
                        UserProcess = process.UserProcess,
                        Login = process.Login,
                        Database = process.Database,
                        TaskState = process.TaskState,
                        Command = process.Command,
                        Application = process.Application,
                        WaitTime = process.WaitTime,
                        WaitType = process.WaitType,
                        WaitResource = process.WaitResource,
                        BlockedBy = process.BlockedBy,
                        HeadBlocker = process.HeadBlocker,
                        TotalCPU = process.TotalCPU,
                        TotalPhysical = process.TotalPhysical,
                        MemoryUse = process.MemoryUse,
                        OpenTransactions = process.OpenTransactions,
                        LoginTime = process.LoginTime,
                        LastRequestStartTime = process.LastRequestStartTime,
                        HostName = process.HostName,
                        NetAddress = process.NetAddress,
                        ExecutionContextID = process.ExecutionContextID,
                        RequestID = process.RequestID,
                        WorkloadGroup = process.WorkloadGroup
                    });
                }

                foreach (var query in queries)
                {
                    // One service lookup per query maps its SQL handle to a stored query id;
                    // IsLink is true only when a non-empty Guid comes back.
                    var qId = Communication.Invoke.GetQueryIdByHandle(query.SqlHandle);

                    model.ActiveExpensiveQueriesDetails.Add(new ActiveExpensiveQueriesDetails()
                    {
                        Id = qId,
                        IsLink = qId != Guid.Empty,
                        LocalId = query.LocalId,
                        Query = query.Query,
                        SessionID = query.SPID,
                        Cpu = query.CPUTime,
                        Database = query.Database,
                        ElapsedTime = query.ElapsedTime,
                        PhysicalReads = query.PhysicalReads,
                        LogicalReads = query.LogicalReads,
                        Writes = query.LogicalWrites,
                        RowCount = query.RowCount
                    });
                }

                foreach (var group in groupedOrdered)
                {
                    model.ResourceWaitsDetails.Add(new ResourceWaitsDetails()
                    {
                        WaitsCategory = group.WaitCategory,
                        WaitType = group.WaitType,
                        WaitTime = group.WaitTime,
                        WaiterCount = group.WaiterCount,
                        CumulativeWaitTime = group.CumulativeWaitTime
                    });
                }

                // With a database selected, processes and expensive queries are narrowed to rows
                // whose Database equals that database's name, and resource waits stay server-wide.
                if (model.DatabaseId != Guid.Empty)
                {
                    var database = Communication.Invoke.GetDatabaseById(model.DatabaseId).DatabaseName;
                    model.ActiveProcessesDetails = model.ActiveProcessesDetails.Where(x => x.Database == database).ToList();
                    model.ActiveExpensiveQueriesDetails = model.ActiveExpensiveQueriesDetails.Where(x => x.Database == database).ToList();
                    return model;
                }

                return model;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting query performance: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Resolves the server, fetches one value, wraps it in a ChartValue, and returns null on
        /// any error; the two methods below follow the same steps.
        /// </summary>
        public ChartValue GetWaitingTasksData(Guid serverId)
        {
            try
            {
                var server = Communication.Invoke.GetServerById(serverId);
                var waitingData = Communication.Invoke.GetWaitingTasks(server);

                return new ChartValue()
                {
                    Value = waitingData.Value
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting waiting tasks data: " + ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Same steps as GetWaitingTasksData, applied to the server's database I/O value.
        /// </summary>
        public ChartValue GetDatabaseIOData(Guid serverId)
        {
            try
            {
                var server = Communication.Invoke.GetServerById(serverId);
                var ioData = Communication.Invoke.GetDatabaseIOData(server);

                return new ChartValue()
                {
                    Value = ioData.Value
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting database I/O data: " + ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Same steps as GetWaitingTasksData, applied to the server's batch request value.
        /// </summary>
        public ChartValue GetBatchRequestsData(Guid serverId)
        {
            try
            {
                var server = Communication.Invoke.GetServerById(serverId);
                var batchData = Communication.Invoke.GetBatchRequests(server);

                return new ChartValue()
                {
                    Value = batchData.Value
                };
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting batch requests data: " + ex.Message);

                return null;
            }
        }

        #endregion
    }
}
