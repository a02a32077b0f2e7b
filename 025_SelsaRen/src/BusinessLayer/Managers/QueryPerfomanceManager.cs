/*
 * Loads query statistics for one server and database through `Invoke`, adds stored wait data with
 * `FindStoredQueryWaits`, and rebuilds the model's detail list with one display row per entry. The
 * same model instance comes back filled; any failure is logged and yields null. Time values are
 * divided by 1000 through `RoundWaitTime`, and the SQL handle is shown as hex text.
 */
using System;
using System.Linq;
using SelsaRen.BusinessLayer.IManagers;
using static SelsaRen.Monitor.Communication.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryPerfomance;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Query perfomance manager
    /// </summary>
    public class QueryPerfomanceManager : IQueryPerfomanceManager
    {
        /// <summary>
        /// Used to get query performance
        /// </summary>
        /// <param name="model">Query performance view model</param>
        /// <returns>Performance</returns>
        public QueryPerfomanceViewModel GetQueryPerfomance(QueryPerfomanceViewModel model)
        {
            try
            {
                var serverToRead = Invoke.GetServerById(model.ServerId);
                // The database is fetched before the server check, and only a missing server is
                // rejected; a null database is passed on to `GetQueryInfo`.
                var dbToRead = Invoke.GetDatabaseById(model.DatabaseId);

                if (serverToRead == null)
                {
                    throw new Exception($"Server with id = {model.ServerId} not exist.");
                }

                // `LastEntriesAmount` and `ShowAllQueries` from the request go straight through to
                // the query.
                var perfomance = Invoke.GetQueryInfo(serverToRead, dbToRead, model.LastEntriesAmount, model.ShowAllQueries).ToList();

                perfomance = Monitor.Communication.Communication.Invoke.FindStoredQueryWaits(perfomance);

                // Clearing first prevents rows from an earlier call on the same model from being
                // kept.
                model.QueryPerfomanceDetails.Clear();
                foreach (var item in perfomance)
                {
                    double? avgIO = item.AvgIO;
                    double? totalExecutionTime = item.TotalDurationMS;

                    // `BitConverter` gives dash-separated uppercase hex, so the bytes `0A FF`
                    // become "0A-FF" and then "0x0AFF"; a null or empty handle is shown as "NULL".
                    var sqlHandleString = (item.SQLHandle == null || item.SQLHandle.Length == 0)
                            ? "NULL"
                            : "0x" + BitConverter.ToString(item.SQLHandle).Replace("-", string.Empty);

                    // An empty id gets a fresh random one so that each row has its own key, and
                    // `IsLink` marks it as having no stored id. The total time is rounded to whole
                    // milliseconds, treated as 0 if null, cast to long, then divided by 1000; for
                    // example, 2346 becomes 2.346.
                    model.QueryPerfomanceDetails.Add(new QueryPerfomanceDetail
                    {
                        Id = item.Id == Guid.Empty ? Guid.NewGuid() : item.Id,
                        IsLink = item.Id != Guid.Empty,
                        LocalId = item.LocalId,
                        DataBaseName = item.DatabaseName,
                        ExecutionCount = item.ExecutionCount,
                        AvgExecutionTime = RoundWaitTime(item.AvgDuration),
                        AvgCpuTime = RoundWaitTime(item.AvgCPUTime),
                        AvgIOperSec = avgIO.RoundValue(0),
                        AvgLogicalReads = item.AvgLogicalReads,
                        AvgLogicalWrites = item.AvgLogicalWrites,
                        AvgPhysicalReads = item.AvgPhysicalReads,
                        LastExecutionTime = item.LastExecutionTime,
                        SQLTextPlain = item.QueryText,
                        SqlHandle = sqlHandleString,
                        PlanHandle = item.PlanHandle,
                        TotalExecutionTime = RoundWaitTime((long)(totalExecutionTime.RoundValue(0) ?? 0))
                    });
                }

                return model;
            }
            catch (Exception exc)
            {
                Logger.Error("Error while getting query performance: {0}", exc.Message);
                // Returns null, not the partly filled model.
                return null;
            }
        }

        /// <summary>
        /// Divides without rounding, despite the name: 1500 becomes 1.5. For millisecond inputs
        /// this gives seconds.
        /// </summary>
        private double RoundWaitTime(long waitTime)
        {
            return waitTime / 1000d;
        }
    }
}
