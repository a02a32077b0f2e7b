/*
 * Turns stored query-wait measurements, fetched from the monitoring service through
 * Communication.Invoke, into grid rows, time-series charts, pie-chart wait breakdowns and
 * per-query statistics for the web layer. Each public method makes its remote calls inside a try
 * block, logs any exception, and returns an empty or partly filled model or an error
 * HubActionResult instead of throwing. GetQueryWaitsData builds the overview chart first and the
 * grid second from the same list, and the chart pass writes LocalId values into those shared
 * records. The single-query methods pair up: GetQueryWaitsSingleModel builds the whole-range
 * statistics, and UpdateQueryWaitsSingleModel adds values for one selected measurement in the same
 * metric order. Wait times are scaled and rounded by RoundWaitTime wherever they reach the user.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.Extensions;
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Stateless manager: it keeps no fields, so every call reads fresh data from the service and
    /// nothing is cached between calls.
    /// </summary>
    public class QueryWaitsManager : IQueryWaitsManager
    {
        /// <summary>
        /// Excludes the query text behind a measurement, not the single measurement itself. It
        /// looks up the record only to read its QueryTextId, and then the service's own result is
        /// returned. Any failure, such as an unknown id, is logged with its stack and returned as
        /// an error result.
        /// </summary>
        public HubActionResult ExcludeQuery(Guid waitsId)
        {
            try
            {
                HubActionResult r = new HubActionResult(HubActionResultCode.Success);
                r.Result = PublicConsts.Success;
                MonitorQueryWaits monitorQueryWaits = Communication.Invoke.GetQueryById(waitsId);
                MonitorQueryText q = new MonitorQueryText { Id = monitorQueryWaits.QueryTextId };
                var resultExclude = Communication.Invoke.ExcludeQuery(q);

                return resultExclude;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error("Error when excluding query: {0}", ex.Message);
                Common.Logging.Logger.Exception(ex);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        public string GetSqlTextById(Guid waitsId)
        {
            try
            {
                // An empty id returns right away without any remote call.
                if(waitsId == Guid.Empty)
                {
                    return string.Empty;
                }

                MonitorQueryWaits monitorQueryWaits = Communication.Invoke.GetQueryById(waitsId);
                // A record with no text id has no SQL to show, so the text lookup is skipped.
                if(monitorQueryWaits.QueryTextId == Guid.Empty)
                {
                    return string.Empty;
                }

                // The statement offsets narrow the stored batch text to the statement this
                // measurement belongs to.
                var sqlText = Communication.Invoke.GetQueryText(monitorQueryWaits.QueryTextId, monitorQueryWaits.StmOffsetStart, monitorQueryWaits.StmOffsetEnd);
                return string.IsNullOrEmpty(sqlText.SqlText) ? string.Empty : sqlText.SqlText;
            }
            catch (Exception ex)
            {
                // This also covers a null record or a null text result. Both throw on member
                // access and end here as an empty string.
                Common.Logging.Logger.Error($"Error while getting SQL text: {ex.Message}");
                return string.Empty;
            }
        }

        public IEnumerable<WaitResource> ResolveWaitResources(Guid queryId)
        {
            try
            {
                // Uses the lookup variant that also fills LocalId. A missing record gives an empty
                // list rather than an error.
                var monitorQueryWaits = Communication.Invoke.GetQueryByIdWithLocalId(queryId);

                if(monitorQueryWaits == null)
                {
                    return new List<WaitResource>();
                }

                // The SPID list, raw wait resource and blockers are split into separate
                // WaitResource entries. The server is then fetched once and reused for every
                // entry.
                var res = WaitResource.ExtractWaitResources(monitorQueryWaits.WaitSPIDS, monitorQueryWaits.WaitResource, monitorQueryWaits.Blockers);
                var server = Communication.Invoke.GetServerById(monitorQueryWaits.SourceId);
                // Each resource gets a readable description from the service in front of its raw
                // text. For example, a raw value R that resolves to D becomes "D R". This makes
                // one remote call per resource.
                res.ForEach(r => r.Resource = $"{Communication.Invoke.ResolveWaitResource(server, r.Resource)} {r.Resource}");

                return res;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while resolving wait resources: {ex.Message}");
                return new List<WaitResource>();
            }
        }

        /// <summary>
        /// Builds the chart and grid for one server and time range. The grid's shape depends on
        /// QueryOption. An option not handled below leaves the grid unset and returns only the
        /// chart.
        /// </summary>
        public QueryWaitGridDataViewModel GetQueryWaitsData(QueryWaitDataRequest request)
        {
            var result = new QueryWaitGridDataViewModel();

            try
            {
                var server = Communication.Invoke.GetServerById(request.ServerId);
                if (server == null)
                {
                    // A missing server becomes an exception so that the shared catch below logs it
                    // and returns the still-empty model.
                    throw new Exception($"Server with ID {request.ServerId} does not exist");
                }

                var fromDate = request.DateFrom.ToServiceDateTimeOffset();
                var toDate = request.DateTo.ToServiceDateTimeOffset();

                // The extra true argument selects the variant used for the chart, and for the
                // Summary grid as well. Statistics and Live fetch a second list below for their
                // grid.
                var monitorQueryWaits = Communication.Invoke.GetQueryWaits(server, fromDate, toDate,
                     request.QueryOption, true).ToList();

                // This must run before GetTableDataCumulative. The chart pass fills missing
                // LocalId values on these same objects, and the Summary grid reads them
                // afterwards.
                result.ChartElements = GetQueryWaitChart(monitorQueryWaits);

                if (request.QueryOption == QueryOption.Summary)
                {
                    result.QueryWaitGridDataItems = GetTableDataCumulative(monitorQueryWaits);
                }
                else if(request.QueryOption == QueryOption.Statistics || request.QueryOption == QueryOption.Live)
                {
                    // This fresh list has not been through the chart pass, so its LocalId values
                    // are whatever the service returned.
                    var monitorQueryWaitsNonCumulative = Communication.Invoke.GetQueryWaits(server, fromDate, toDate, request.QueryOption).ToList();
                    result.QueryWaitGridDataItems = GetTableDataSingle(monitorQueryWaitsNonCumulative);
                }
                else if(request.QueryOption == QueryOption.BlockingChains)
                {
                    var chains = Communication.Invoke.GetBlockingChains(server, fromDate, toDate).ToList();

                    // Blocking chains use the one-row-per-record layout. Head blockers whose chain
                    // members wait on each other are then flagged as deadlocks.
                    result.QueryWaitGridDataItems = CheckBlockingChainsDeadlocks(GetTableDataSingle(chains));
                }

                return result;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits data: {ex.Message}");
                return result;
            }
        }

        private List<QueryWaitGridData> GetTableDataCumulative(List<MonitorQueryWaits> monitorQueryWaits)
        {
            // Records are grouped by statement identity: handles, text and plan ids, statement
            // offsets and database. Byte-array handles become hex strings through
            // BitConverter.ToString, because arrays used in a key would compare by reference and
            // never group. Groups are ordered by total wait time, largest first. The query is
            // deferred, so grouping errors surface inside the try below.
            var grouped = monitorQueryWaits.GroupBy(
                q => new { SqlHandle = BitConverter.ToString(q.SqlHandle), PlanHandle = BitConverter.ToString(q.PlanHandle), TextId = q.QueryTextId, PlanId = q.QueryPlanId, StmOffsetStart = q.StmOffsetStart, StmOffsetEnd = q.StmOffsetEnd, DatabaseNameId = q.DatabaseNameId })
                .OrderByDescending(g => g.Sum(v => v.WaitTime));

            List<QueryWaitGridData> gridData = new List<QueryWaitGridData>();

            try
            {
                foreach (var grp in grouped)
                {
                    var first = grp.First();
                    var strSQLHandle = Helper.SQLHandleToString(first.SqlHandle, true);
                    List<SingleWait> singleWaits = new List<SingleWait>();
                    // All measurements in the group add their per-wait-type entries to one list.
                    // The pie chart and the ContaingWaits text therefore cover the whole group.
                    grp.Foreach(q => singleWaits.AddRange(SingleWait.ExtractSingleQueries(q.SingleWaits)));
                    // The help-text check uses only the first wait name. Its result is copied into
                    // every pie slice.
                    var waitHasHelpContent = ToolTipHelpers.GetHelpText(singleWaits.Select(x => x.Name).FirstOrDefault());
                    // One slice per wait name. Each raw value is parsed as a long, rounded by
                    // RoundWaitTime and summed. For example, values "1600" and "2400" give 2 + 2 =
                    // 4.
                    var pieChartData = singleWaits.GroupBy(x => x.Name).Select(i => new PieChartData { Name = i.Key, Y = (decimal)i.Sum(r => Convert.ToInt32(RoundWaitTime(long.Parse(r.Value)))), HasHelpContent = !string.IsNullOrEmpty(waitHasHelpContent) }).ToList();

                    QueryWaitGridDataDetails details = new QueryWaitGridDataDetails
                    {
                        WaitResources = null,
                        WaitTypes = pieChartData,
                        CpuTime = grp.Sum(x => x.CPUTime),
                        ElapsedTime = Convert.ToInt32(RoundWaitTime(grp.Sum(x => x.ElapsedTime))),
                        Io = grp.Sum(x => x.IO),
                        RowCount = grp.Sum(x => x.RowCount),
                        PhysicalReads = grp.Sum(x => x.PhysicalReads),
                        LogicalWrites = grp.Sum(x => x.LogicalWrites),
                        LogicalReads = grp.Sum(x => x.LogicalReads)
                    };

                    var execPlanId = first.QueryPlanId.ToString();
                    gridData.Add(new QueryWaitGridData
                    {
                        Id = first.Id,
                        LocalId = first.LocalId,
                        DataBaseName = first.DatabaseName,
                        ExecutionCount = grp.Sum(x => x.ExecutionCount),
                        LastExecutionTime = grp.Max(x => x.MeasuredAt).LocalDateTime,
                        TotalWaits = Convert.ToInt32(RoundWaitTime(grp.Sum(x => x.WaitTime))),
                        AverageExecTime = Convert.ToInt32(RoundWaitTime(grp.Sum(x => x.WaitTime))) / grp.Sum(x => x.ExecutionCount),
                        SqlQueryText = Communication.Invoke.GetQueryText(first.QueryTextId, first.StmOffsetStart, first.StmOffsetEnd)?.SqlText,
                        FromSql = Communication.Invoke.GetQueryText(first.QueryTextId, -1, -1)?.SqlText,
                        ElapsedTime = Convert.ToInt32(RoundWaitTime(grp.Sum(x => x.ElapsedTime))),
                        SqlHandle = strSQLHandle,
                        GridDataDetails = details,
                        ExecPlan = execPlanId,
                        ContaingWaits = string.Join(",", singleWaits.Select(x => x.Name).ToArray()),
                        HasWaitResources = false,
                        HasExecPlan = Guid.Parse(execPlanId) != Guid.Empty
                    });
                }

                return gridData;

            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits grid: {ex.Message}");
                return new List<QueryWaitGridData>();
            }
        }

        /// <summary>
        /// Makes one grid row per record with no grouping. ExecutionCount is fixed at 1 and the
        /// session, blocking and wait-resource fields are filled in. This shape is used for
        /// Statistics, Live and blocking chains.
        /// </summary>
        private List<QueryWaitGridData> GetTableDataSingle(List<MonitorQueryWaits> monitorQueryWaits)
        {

            List<QueryWaitGridData> gridData = new List<QueryWaitGridData>();

            try
            {
                foreach (var q in monitorQueryWaits)
                {
                    var strSQLHandle = Helper.SQLHandleToString(q.SqlHandle, true);
                    List<SingleWait> singleWaits = new List<SingleWait>(SingleWait.ExtractSingleQueries(q.SingleWaits));
                    var waitHasHelpContent = ToolTipHelpers.GetHelpText(singleWaits.Select(x => x.Name).FirstOrDefault());
                    var pieChartData = singleWaits.GroupBy(x => x.Name).Select(i => new PieChartData { Name = i.Key, Y = (decimal)i.Sum(r => Convert.ToInt32(RoundWaitTime(long.Parse(r.Value)))), HasHelpContent = !string.IsNullOrEmpty(waitHasHelpContent) }).ToList();

                    QueryWaitGridDataDetails details = new QueryWaitGridDataDetails
                    {
                        WaitResources = WaitResource.ExtractWaitResources(q.WaitSPIDS, q.WaitResource, q.Blockers),
                        WaitTypes = pieChartData,
                        CpuTime = q.CPUTime,
                        ElapsedTime = Convert.ToInt32(RoundWaitTime(q.ElapsedTime)),
                        Io = q.IO,
                        RowCount = q.RowCount,
                        PhysicalReads = q.PhysicalReads,
                        LogicalWrites = q.LogicalWrites,
                        LogicalReads = q.LogicalReads
                    };

                    var execPlanId = q.QueryPlanId.ToString();
                    gridData.Add(new QueryWaitGridData
                    {
                        Id = q.Id,
                        LocalId = q.LocalId,
                        DataBaseName = q.DatabaseName,
                        ExecutionCount = 1,
                        LastExecutionTime = q.MeasuredAt.LocalDateTime,
                        TotalWaits = Convert.ToInt32(RoundWaitTime(q.WaitTime)),
                        SqlQueryText = Communication.Invoke.GetQueryText(q.QueryTextId, q.StmOffsetStart, q.StmOffsetEnd)?.SqlText,
                        FromSql = Communication.Invoke.GetQueryText(q.QueryTextId, -1, -1)?.SqlText,
                        ElapsedTime = Convert.ToInt32(RoundWaitTime(q.ElapsedTime)),
                        SqlHandle = strSQLHandle,
                        GridDataDetails = details,
                        ExecPlan = execPlanId,
                        ContaingWaits = string.Join(",", singleWaits.Select(x => x.Name).ToArray()),
                        LoginName = q.LoginName,
                        HostName = q.HostName,
                        ApplicationName = q.ApplicationName,
                        SPID = q.SPID.ToString(),
                        WaitSPIDS = q.WaitSPIDS,
                        HasWaitResources = details.WaitResources.Count > 0,
                        HasExecPlan = Guid.Parse(execPlanId) != Guid.Empty,
                        HeadBlocker = q.HeadBlocker,
                        BlockerId = q.BlockerId,
                        HeadBlockerId = q.HeadBlockerId,
                        Items = new List<QueryWaitGridData>() { new QueryWaitGridData() }
                    });
                }

                return gridData;

            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits grid: {ex.Message}");
                return new List<QueryWaitGridData>();
            }
        }

        /// <summary>
        /// Builds chart series using the same grouping and ordering as GetTableDataCumulative. Only
        /// the 20 groups with the most total wait time get a series.
        /// </summary>
        private List<ChartElement> GetQueryWaitChart(List<MonitorQueryWaits> monitorQueryWaits)
        {
            try
            {
                var grouped = monitorQueryWaits.GroupBy(
                q => new { SqlHandle = BitConverter.ToString(q.SqlHandle), PlanHandle = BitConverter.ToString(q.PlanHandle), TextId = q.QueryTextId, PlanId = q.QueryPlanId, StmOffsetStart = q.StmOffsetStart, StmOffsetEnd = q.StmOffsetEnd, DatabaseNameId = q.DatabaseNameId })
                .OrderByDescending(g => g.Sum(v => v.WaitTime));

                string localIdhash = string.Empty;
                var chartElements = new List<ChartElement>();
                int count = 0;

                foreach (var grp in grouped)
                {
                    var first = grp.First();
                    var strSQLHandle = Helper.SQLHandleToString(first.SqlHandle, true);
                    // Groups without a LocalId are named with a hash of their SQL handle text. The
                    // value is written back into every record of the group, including groups
                    // beyond the first 20. This mutates the caller's list.
                    localIdhash = Helper.CalculateHashCode(strSQLHandle);
                    grp.Foreach(q => q.LocalId = q.LocalId ?? localIdhash);

                    List<SingleWait> singleWaits = new List<SingleWait>();

                    foreach (var single in grp)
                    {
                        singleWaits.AddRange(SingleWait.ExtractSingleQueries(single.SingleWaits));
                    }

                    // count only rises when a series is added. The cap therefore keeps the first
                    // 20 groups in descending wait-time order.
                    if (count < 20)
                    {
                        chartElements.Add(new ChartElement
                        {
                            Name = first.LocalId,
                            SourceId = first.Id,
                            ChartValues = grp.Select(p => new ChartValue
                            {
                                Value = p.WaitTime,
                                Date = p.MeasuredAt.LocalDateTime,
                            }).OrderBy(x => x.Date).ToList(),
                        });

                        count++;
                    }
                }

                return chartElements.OrderBy(x => x.ChartValues.First().Date).ToList();
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits chart data: {ex.Message}");
                return new List<ChartElement>();
            }
        }

        /// <summary>
        /// Fetches the blocking chain around one measurement and runs it through the same row
        /// building and deadlock check as the BlockingChains grid option.
        /// </summary>
        public List<QueryWaitGridData> BlockingChainsByQuery(Guid serverId, Guid queryWaitsId)
        {
            try
            {
                return CheckBlockingChainsDeadlocks(GetTableDataSingle(Communication.Invoke.GetBlockingChainsByQuery(serverId, queryWaitsId)));
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query blocking chain: {ex.Message}");

                return new List<QueryWaitGridData>();
            }
        }

        /// <summary>
        /// Marks a head blocker as deadlocked when two rows in its chain each list the other's SPID
        /// in WaitSPIDS. For example, SPID 51 waiting on "52" and SPID 52 waiting on "51" sets
        /// Deadlock. Chain members are rows whose HeadBlockerId equals the head blocker's Id. The
        /// flag is set on the passed rows, which are returned as the same list.
        /// </summary>
        private List<QueryWaitGridData> CheckBlockingChainsDeadlocks(List<QueryWaitGridData> queries)
        {
            foreach(var headBlocker in queries.Where(q => q.HeadBlocker))
            {
                var chainQueries = queries.Where(q => q.HeadBlockerId == headBlocker.Id).ToList();

                for (var i = 0; i < chainQueries.Count - 1; i++)
                {
                    for (var k = i + 1; k < chainQueries.Count; k++)
                    {
                        // Rows with empty WaitSPIDS are skipped. Contains is a substring test on
                        // the text, not a match on a parsed list.
                        if (!string.IsNullOrEmpty(chainQueries[i].WaitSPIDS) &&
                        !string.IsNullOrEmpty(chainQueries[k].WaitSPIDS) &&
                        chainQueries[k].WaitSPIDS.Contains(chainQueries[i].SPID) &&
                        chainQueries[i].WaitSPIDS.Contains(chainQueries[k].SPID))
                        {
                            headBlocker.Deadlock = true;

                            // The inner break only leaves the k loop. The check below also stops
                            // the i loop once this chain is known to deadlock.
                            break;
                        }
                    }

                    if (headBlocker.Deadlock)
                    {
                        break;
                    }
                }
            }

            return queries;
        }

        /// <summary>
        /// Builds the detail view for one measurement's statement. It combines the statement's
        /// history, per-wait-type series and per-metric totals and averages over the range.
        /// </summary>
        public QueryWaitsSingleViewModel GetQueryWaitsSingleModel(QueryWaitsSingleDataRequest request)
        {
            var result = new QueryWaitsSingleViewModel();

            try
            {
                if (request.QueryWaitsId == Guid.Empty)
                {
                    return result;
                }

                MonitorQueryWaits monitorQueryWaits = Communication.Invoke.GetQueryByIdWithLocalId(request.QueryWaitsId);

                var fromDate = request.DateFrom.ToServiceDateTimeOffset();
                var toDate = request.DateTo.ToServiceDateTimeOffset();

                // An empty range is widened using the date extensions. toDate is derived from
                // fromDate after fromDate has already been replaced.
                if (fromDate == toDate)
                {
                    fromDate = fromDate.MinDateValue();
                    toDate = fromDate.MaxDateValue();
                }

                // History is filtered again by content equality of SqlHandle, so only this
                // statement's snapshots feed the wait-type and metric series.
                var waitsHistory = Communication.Invoke.GetQueryWaitsSingleHistory(monitorQueryWaits, fromDate, toDate).Where(i => i.SqlHandle.IsEqual(monitorQueryWaits.SqlHandle)).ToList();
                // Looked up by SQL handle alone. These snapshots feed the totalWaits series, which
                // include IO and row count and carry snapshot Ids.
                var allWaits = Communication.Invoke.GetQueryWaits(monitorQueryWaits.SqlHandle, fromDate, toDate);
                Dictionary<string, ChartElement> statDict = new Dictionary<string, ChartElement>();

                // queryWaitsInfo holds the history series. Its key order matters: after "exec" is
                // removed, the remaining six line up with the Selected entries added in
                // UpdateQueryWaitsSingleModel.
                var queryWaitsInfo = new Dictionary<string, ChartElement>
                {
                    { "preads", new ChartElement { Name = "Physical reads" } },
                    { "lreads", new ChartElement { Name = "Logical reads" } },
                    { "lwrites", new ChartElement { Name = "Logical writes" } },
                    { "etime", new ChartElement { Name = "Elapsed time" } },
                    { "cpu", new ChartElement { Name = "CPU time" } },
                    { "exec", new ChartElement { Name = "Executions" } },
                    { "wtime", new ChartElement { Name = "Wait time" } },
                };

                var totalWaits = new Dictionary<string, ChartElement>
                {
                    { "wTime", new ChartElement { Name = "Wait time" } },
                    { "pReads", new ChartElement { Name = "Physical reads" } },
                    { "lWrites", new ChartElement { Name = "Logical writes" } },
                    { "lReads", new ChartElement { Name = "Logical reads" } },
                    { "io", new ChartElement { Name = "IO" } },
                    { "eTime", new ChartElement { Name = "Elapsed time" } },
                    { "cpu", new ChartElement { Name = "CPU time" } },
                    { "rCount", new ChartElement { Name = "Row count" } }
                };

                foreach (var snapshot in allWaits)
                {
                    totalWaits["wTime"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = RoundWaitTime(snapshot.WaitTime) });
                    totalWaits["pReads"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.PhysicalReads });
                    totalWaits["lWrites"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.LogicalWrites });
                    totalWaits["lReads"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.LogicalReads });
                    totalWaits["io"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.IO });
                    totalWaits["eTime"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = RoundWaitTime(snapshot.ElapsedTime) });
                    totalWaits["cpu"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.CPUTime });
                    totalWaits["rCount"].ChartValues.Add(new ChartValue { Id = snapshot.Id, Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.RowCount });
                }

                foreach (var snapshot in waitsHistory)
                {
                    // statDict is shared across snapshots, so each wait name builds up one series
                    // with one point per snapshot in which it appears.
                    ComputeWaitsStatistic(statDict, snapshot, SingleWait.ExtractSingleQueries(snapshot.SingleWaits));

                    queryWaitsInfo["preads"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.PhysicalReads });
                    queryWaitsInfo["lreads"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.LogicalReads });
                    queryWaitsInfo["lwrites"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.LogicalWrites });
                    queryWaitsInfo["etime"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = RoundWaitTime(snapshot.ElapsedTime) });
                    queryWaitsInfo["cpu"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.CPUTime });
                    queryWaitsInfo["exec"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = snapshot.ExecutionCount });
                    queryWaitsInfo["wtime"].ChartValues.Add(new ChartValue { Date = snapshot.MeasuredAt.LocalDateTime, Value = RoundWaitTime(snapshot.WaitTime) });
                }
                    
                // Wait-type series can arrive out of date order, so each one is sorted before
                // being returned.
                List<ChartElement> totalWaitsChartElements = statDict.Values.ToList();

                totalWaitsChartElements.ForEach(x => x.ChartValues = x.ChartValues.OrderBy(i => i.Date).ToList());

                result.TotalWaitsChartElements = totalWaitsChartElements;
                // The history series go to RowProcessedChartElements and the handle-based series
                // go to QueryWaitsInfoChartElements.
                result.RowProcessedChartElements = queryWaitsInfo.Values.ToList();
                result.QueryWaitsInfoChartElements = totalWaits.Values.ToList();
                var execPlanId = monitorQueryWaits.QueryPlanId.ToString();

                result.SingleQueryDetails = new QuerySingleDetails
                {
                    Id = monitorQueryWaits.Id.ToString(),
                    QueryTextId = monitorQueryWaits.QueryTextId.ToString(),
                    LocalId = monitorQueryWaits.LocalId,
                    SqlHandle = Helper.SQLHandleToString(monitorQueryWaits.SqlHandle, true),
                    ExecutionPlanId = execPlanId,
                    DatabaseName = Communication.Invoke.GetDatabaseById(monitorQueryWaits.DatabaseNameId.Value).DatabaseName,
                    HasExecPlan = Guid.Parse(execPlanId) != Guid.Empty
                };

                result.WaitStats = ConstructWaitsStatistic(statDict);

                // Total executions are summed before "exec" is removed, so executions become the
                // divisor of each average rather than a statistic of their own.
                var totalExec = queryWaitsInfo["exec"].ChartValues.Sum(x => x.Value);

                queryWaitsInfo.Remove("exec");

                result.SingleQueryDetails.Statistics = queryWaitsInfo.Select(x => new QueryWaitsStatistics
                {
                    Name = x.Value.Name,
                    Average = ((long)(x.Value.ChartValues.Sum(v => v.Value) / totalExec)).ToString(),
                    Total = ((long)x.Value.ChartValues.Sum(v => v.Value)).ToString()
                }).ToList();

                return result;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits single model: {ex.Message}");
                return result;
            }
        }

        /// <summary>
        /// Fills the values for one selected measurement: its wait-type pie, six Selected figures
        /// and its statement text. It leaves the range-wide parts of the model empty.
        /// </summary>
        public QueryWaitsSingleViewModel UpdateQueryWaitsSingleModel(QueryWaitsSingleDataRequest request)
        {
            var result = new QueryWaitsSingleViewModel();

            try
            {
                MonitorQueryWaits monitorQueryWaits = Communication.Invoke.GetQueryById(request.QueryWaitsId);
                Dictionary<string, ChartElement> statDict = new Dictionary<string, ChartElement>();

                ComputeWaitsStatistic(statDict, monitorQueryWaits, SingleWait.ExtractSingleQueries(monitorQueryWaits.SingleWaits));

                result.SelectedWaitStats = ConstructWaitsStatistic(statDict);
                // These six entries follow the metric order that GetQueryWaitsSingleModel produces
                // after it removes "exec": physical reads, logical reads, logical writes, elapsed
                // time, CPU time and wait time.
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = monitorQueryWaits.PhysicalReads.ToString() });
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = monitorQueryWaits.LogicalReads.ToString() });
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = monitorQueryWaits.LogicalWrites.ToString() });
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = RoundWaitTime(monitorQueryWaits.ElapsedTime).ToString() });
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = monitorQueryWaits.CPUTime.ToString() });
                result.SingleQueryDetails.Statistics.Add(new QueryWaitsStatistics { Selected = RoundWaitTime(monitorQueryWaits.WaitTime).ToString() });

                result.QueryText = ConstructQueryWaitsText(monitorQueryWaits);

                return result;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error($"Error while getting query waits: {ex.Message}");
                return result;
            }
        }

        /// <summary>
        /// Appends one point per wait entry, dated at the measurement, to the series for that wait
        /// name. A series is created on first sight of a name.
        /// </summary>
        private void ComputeWaitsStatistic(Dictionary<string, ChartElement> waitDic, MonitorQueryWaits queryWaits, List<SingleWait> waitsStat)
        {
            foreach (var wait in waitsStat)
            {
                if (!waitDic.TryGetValue(wait.Name, out var data))
                {
                    data = new ChartElement { Name = wait.Name, SourceId = queryWaits.SourceId };
                    waitDic[wait.Name] = data;
                }

                // Values are parsed as double and cut to long before rounding. For example,
                // "2750.9" becomes 2750 and then 3.
                var value = double.Parse(wait.Value);

                data.ChartValues.Add(new ChartValue { Date = queryWaits.MeasuredAt.LocalDateTime, Value = RoundWaitTime((long)value) });
            }
        }

        /// <summary>
        /// Turns each wait series into a pie slice whose Y is the sum of its points. Each label
        /// shows the slice's share and total. For example, sums of 30 and 10 give "A - 75% (30sec)"
        /// and "B - 25% (10sec)".
        /// </summary>
        private List<PieChartData> ConstructWaitsStatistic(Dictionary<string, ChartElement> waitDic)
        {
            var res = waitDic.Select(x => new PieChartData
            {
                Name = x.Value.Name,
                Y = (decimal)x.Value.ChartValues.Sum(v => v.Value),
                HasHelpContent = !string.IsNullOrEmpty(ToolTipHelpers.GetHelpText(waitDic.Select(i => i.Key).FirstOrDefault()))
            });

            // An empty dictionary gives no slices and no division. If there are slices but they
            // all sum to zero, decimal division throws and reaches the caller's catch.
            var total = res.Sum(x => x.Y);

            res = res.Foreach(x => x.Name = string.Format($"{x.Name} - {(long)(x.Y / total * 100)}% ({x.Y}sec)"));

            return res.ToList();
        }

        private string ConstructQueryWaitsText(MonitorQueryWaits monitorQueryWaits)
        {
            // A missing text gives "N/A". A found record returns its SqlText as stored, which may
            // be null.
            var queryText = Communication.Invoke.GetQueryText(monitorQueryWaits.QueryTextId, monitorQueryWaits.StmOffsetStart, monitorQueryWaits.StmOffsetEnd);

            if(queryText != null)
            {
                return queryText.SqlText;
            }
            else
            {
                return $"N/A";
            }
        }

        /// <summary>
        /// Renames the query text through the service and returns the service's result. Failures
        /// are logged with their stack and returned as an error result.
        /// </summary>
        public HubActionResult RenameQuery(Guid queryTextId, string localId)
        {
            try
            {
                HubActionResult r = new HubActionResult(HubActionResultCode.Success);
                r.Result = PublicConsts.Success;

                var resultRename = Communication.Invoke.UpdateQueryName(queryTextId, localId);

                return resultRename;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error("Error when renaming query: {0}", ex.Message);
                Common.Logging.Logger.Exception(ex);
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Divides by 1000 and rounds half down. The remainder must exceed 500 to round up. For
        /// example, 2501 becomes 3 and 2500 becomes 2. For negative input the remainder is never
        /// above 500, so the result is just the truncated quotient: -1501 becomes -1.
        /// </summary>
        private double RoundWaitTime(long waitTime)
        {
            return waitTime % 1000 > 500 ? (waitTime / 1000) + 1 : waitTime / 1000;
        }
    }
}
