/*
 * Runs user SQL against a SQL Server connection to capture estimated or actual execution plans,
 * then turns plan objects into view-model collections for the UI. The estimated path compiles each
 * GO-separated batch under SHOWPLAN_XML and merges the plan XML it returns. The actual path
 * executes the batches with STATISTICS IO, TIME and XML on, alongside three helpers: a server
 * trace (TraceAnalyzer) builds the statement tree, an event session gathers waits, and
 * PlanMatchManager pairs each returned plan with its traced statement by query plan hash. In
 * live-data mode a polling task per statement samples sys.dm_exec_query_profiles into frames. The
 * Generate* methods then read a statement's plan view model and fill statement and history view
 * models, each setting a matching visibility flag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SelsaRen.Plan.DataModel;
using SelsaRen.Plan.DataModel.EventArgs;
using SelsaRen.Plan.DataModel.QueryExecution;
using SelsaRen.Plan.ViewModel;
using SelsaRen.Plan.ViewModel.Join;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.Join;
using SelsaRen.ExecutionPlanModel.Model;
using SelsaRen.ExecutionPlanModel.Props;
using SelsaRen.ExecutionPlanModel.Utils;
using SelsaRen.ExecutionPlanModel.ViewModel;
using SelsaRen.Common.Logging;
using ExecutionContext = SelsaRen.Plan.DataModel.QueryExecution.ExecutionContext;
using RelOpType = SelsaRen.ExecutionPlanModel.RelOpType;
using ScanRangeType = SelsaRen.ExecutionPlanModel.ScanRangeType;
using TypeConverters = SelsaRen.ExecutionPlanModel.TypeConverters;

namespace SelsaRen.Plan.Helpers
{
    /// <summary>
    /// Holds only static members and two nested helper classes. The only shared state is the
    /// read-only ignore list below, so methods can be called independently apart from the call
    /// orders noted on them.
    /// </summary>
    public class QueryExecutionManager
    {
        /// <summary>
        /// GenerateQueryColumns checks these types against the runtime type of each
        /// RelOpViewModel.RelOp; a match excludes that operator's columns.
        /// </summary>
        private static readonly Type[] IgnoreRelOpTypesForColumns =
        new Type[] { typeof(StreamAggregateType), typeof(NestedLoopsType) };

        /// <summary>
        /// Compiles each batch without executing it, appends the resulting statements to the target
        /// list, and sets context.XmlPlan and context.ExecutionTime. An empty or whitespace-only
        /// query yields no batches, so no connection is opened and the context comes back
        /// unchanged. Cancellation is checked before opening, for each batch and for each result
        /// row; a cancel throws OperationCanceledException after the finally block has reset
        /// SHOWPLAN_XML.
        /// </summary>
        public static async Task<ExecutionContext> GenerateEstimatedExecutionPlanAsync(ExecutionContext context, string queryText, CancellationToken cancellationToken)
        {

            // In live-data mode the estimated plans go to EstStatements, so they stay apart from
            // Statements, which the actual-plan trace fills.
            var statements = context.Mode == ExecutionPlanMode.ActualWithLiveData
                ? context.EstStatements
                : context.Statements;

            var batches = SplitToBatches(queryText);
            if (batches.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
                using (var connection = context.GetNewConnction())
                {
                    connection.Open();
                    // With SHOWPLAN_XML on, batches are compiled but not run, and each one returns
                    // rows whose first column is plan XML.
                    SetDirective(connection, "SHOWPLAN_XML", true);
                    try
                    {
                        // Collects the plan documents of one batch and is cleared after each
                        // batch.
                        var partialPlans = new List<ShowPlanXML>();
                        var startDate = DateTime.Now;
                        foreach (var batch in batches)
                        {
                            // Every batch gets the optional trace hint from UpdateBatch before it
                            // is sent.
                            var batch_ = UpdateBatch(batch);
                            cancellationToken.ThrowIfCancellationRequested();
                            using (var command = new SqlCommand(batch_, connection))
                            {
                                command.CommandTimeout = context.CommandTimeout;
                                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                                {
                                    while (reader.Read())
                                    {
                                        cancellationToken.ThrowIfCancellationRequested();
                                        // Null parse results are skipped, so only real plans reach
                                        // the merge.
                                        var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(reader.GetString(0));
                                        if (plan != null)
                                        {
                                            partialPlans.Add(plan);
                                        }
                                    }
                                }
                            }
                            if (partialPlans.Count > 0)
                            {
                                // Merges the batch's plan documents, then splits the result into
                                // one Statement per statement so each keeps its own plan and batch
                                // order is preserved.
                                var planXml = ShowPlanXML.MergeStatements(partialPlans);
                                statements.AddRange(planXml.SplitByStatements().Select(plan => new Statement(plan)));
                                partialPlans.Clear();
                            }
                        }

                        // ExecutionTime covers only the compile loop, measured with wall-clock
                        // time.
                        var estimateTime = DateTime.Now;
                        context.ExecutionTime = estimateTime - startDate;

                        // XmlPlan is rebuilt from every statement in the target list, including
                        // any it held before this call.
                        context.XmlPlan = ShowPlanXML.MergeBatches(statements
                            .Select(s => s.XmlPlan).ToList());
                    }
                    finally
                    {
                        // Turned off in finally so the setting is cleared even when a batch throws
                        // or is cancelled.
                        SetDirective(connection, "SHOWPLAN_XML", false);
                        connection.Close();
                    }
                }
            }

            return context;
        }

        /// <summary>
        /// Executes every batch and collects, for each statement, its actual plan, table IO text
        /// and waits, plus live progress frames in ActualWithLiveData mode. Three server-side
        /// channels run alongside the main connection: a wait-info event session on xeConnection, a
        /// trace read by TraceAnalyzer on its own connection, and a PlanMatchManager task that
        /// pairs STATISTICS XML result sets with traced statements. The finally block completes
        /// matching, stops and drops the event session and switches the statistics settings off, so
        /// cleanup also runs on cancel or error.
        /// </summary>
        public static async Task<ExecutionContext> GenerateActualExecutionPlanAsync(ExecutionContext context, string queryText, CancellationToken cancellationToken)
        {
            var batches = SplitToBatches(queryText);
            if (batches.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
                using (var connection = context.GetNewConnction())
                {
                    connection.Open();

                    // The InfoMessage handler keeps STATISTICS IO/TIME text only while
                    // tableIOtrace is true, from after the matcher starts until the finally block.
                    // The text builds up in messages until a StatementCompleted event hands it to
                    // that statement.
                    var tableIOtrace = false;
                    var messages = string.Empty;
                    connection.InfoMessage += (sender, e) =>
                    {
                        if (tableIOtrace)
                        {
                            messages += e.Message + "\n";
                        }
                    };

                    // The session id must be known before the event session, the trace filter and
                    // the live-query DMV query are built, since each embeds context.Spid.
                    GetSpid(context, connection);
                    SetDirective(connection, "STATISTICS IO", true);
                    SetDirective(connection, "STATISTICS TIME", true);
                    // STATISTICS XML makes the server return an extra single-column result set
                    // with each statement's actual plan; ReadPlan picks these out of the reader
                    // below.
                    SetDirective(connection, "STATISTICS XML", true);

                    cancellationToken.ThrowIfCancellationRequested();
                    // xeConnection is opened inside ClearEventSessions, so that call must come
                    // first; CreateEventSession, GetWaitStatsAsync and StopEventTrace then reuse
                    // the open connection.
                    using (var xeConnection = context.GetNewConnction())
                    {
                        // Leftover sessions that match the cleanup pattern are dropped before this
                        // run's session is created.
                        ClearEventSessions(xeConnection, context);
                        CreateEventSession(xeConnection, context);

                        var planMatch = new PlanMatchManager(context);
                        try
                        {
                            // Starts the background matcher; the returned task is already
                            // complete, and matching keeps running until Complete is called.
                            await planMatch.StartAsync(cancellationToken);
                            // From here on, info messages are buffered for statements.
                            tableIOtrace = true;
                            using (var traceAnalyzer = new TraceAnalyzer(context))
                            {
                                // Fires when the trace delivers a statement's showplan text. In
                                // live-data mode the traced plan becomes the statement's XmlPlan
                                // at once. An initial frame with ElapsedTime 0 lists each
                                // operator's estimated rows, and a polling task starts sampling
                                // that statement's actual progress.
                                traceAnalyzer.ShowPlanXml += (sender, args) =>
                                {
                                    if (context.Mode == ExecutionPlanMode.ActualWithLiveData && args.Arg.TraceXmlPlan != null)
                                    {
                                        args.Arg.XmlPlan = args.Arg.TraceXmlPlan;
                                        var relOps = new List<NodeExecutionStatus>();
                                        foreach (
                                            var relOp in args.Arg.XmlPlan.Items.SelectMany(x => x.GetRelOps()))
                                        {
                                            // Operators with no runtime information get a single
                                            // empty per-thread counters entry, so every operator
                                            // has at least one entry from here on.
                                            relOp.RunTimeInformation = relOp.RunTimeInformation ?? new[] { new SelsaRen.ExecutionPlanModel.RunTimeInformationTypeRunTimeCountersPerThread() };
                                            relOps.Add(new NodeExecutionStatus { NodeId = relOp.NodeId, EstimatedRows = relOp.EstimateRows });
                                        }
                                        args.Arg.LiveQueryFrames.Enqueue(new LiveQueryFrame { ElapsedTime = 0, NodesStatuses = new NodeExecutionStatusList(relOps) });
                                        // Polling uses the run's token, and the resulting task is
                                        // stored on the statement.
                                        args.Arg.LiveQueryWorkerTask = StartLiveQueryTrace(context, args.Arg, cancellationToken);
                                    }
                                };
                                // Hands this statement the IO messages gathered since the previous
                                // completion and clears the buffer. Only statements that received
                                // a traced plan are queued for matching, which PlanMatchManager
                                // depends on because it reads stmt.TraceXmlPlan.
                                traceAnalyzer.StatementCompleted += (sender, args) =>
                                {
                                    args.Arg.TableIoMessage = messages;
                                    messages = string.Empty;
                                    if (args.Arg.TraceXmlPlan != null)
                                    {
                                        planMatch.AddStatement(args.Arg);
                                    }
                                };
                                // The trace must be running before the first batch is sent, or
                                // that batch's statement events would not be captured.
                                await traceAnalyzer.StartAsync(cancellationToken);

                                var startDate = DateTime.Now;
                                foreach (var batch in batches)
                                {
                                    // Each batch gets the same optional trace hint as in the
                                    // estimated path.
                                    var batch_ = UpdateBatch(batch);
                                    cancellationToken.ThrowIfCancellationRequested();
                                    using (var command = new SqlCommand(batch_, connection))
                                    {
                                        command.CommandTimeout = context.Mode == ExecutionPlanMode.ActualWithLiveData ? 0 : context.CommandTimeout; // Turn off timeout for live execution
                                        // SequentialAccess streams columns in order; ReadPlan
                                        // reads the single plan column once per row.
                                        using (var reader = await command.ExecuteReaderAsync(CommandBehavior.SequentialAccess, cancellationToken))
                                        {
                                            try
                                            {
                                                // Walks every result set of the batch, including the
                                                // user's query results; ReadPlan returns null for
                                                // those, so only plans with at least one item reach
                                                // the matcher.
                                                do
                                                {
                                                    while (await reader.ReadAsync(cancellationToken))
                                                    {
                                                        var plan = ReadPlan(reader);
                                                        if (plan != null && plan.Items.Length > 0)
                                                        {
                                                            planMatch.AddPlan(plan);
                                                        }
                                                    }
                                                } while (await reader.NextResultAsync(cancellationToken));
                                            }
                                            catch (OperationCanceledException)
                                            {
                                                // Cancel asks the server to stop the running batch
                                                // before the cancellation is rethrown to the caller.
                                                command.Cancel();
                                                throw;
                                            }
                                        }
                                    }
                                }

                                // ExecutionTime covers only the batch loop, not trace or session
                                // setup.
                                var estimateTime = DateTime.Now;
                                context.ExecutionTime = estimateTime - startDate;
                            }

                            // Statements that never received a plan keep a null XmlPlan and are
                            // left out of the merged plan.
                            context.XmlPlan = ShowPlanXML.MergeBatches(context.Statements.Select(s => s.XmlPlan).Where(x => x != null).ToList());

                            // Wait stats are read while the event session is still running, before
                            // the finally block stops and drops it.
                            await GetWaitStatsAsync(xeConnection, context, cancellationToken);
                        }
                        finally
                        {
                            // Complete closes both matcher queues and waits for the matcher to
                            // finish before the rest of the cleanup runs.
                            planMatch.Complete();
                            tableIOtrace = false;

                            // Stop runs on xeConnection; the drop opens a new connection of its
                            // own.
                            StopEventTrace(xeConnection, context);
                            DropEventTrace(context);

                            SetDirective(connection, "STATISTICS IO", false);
                            SetDirective(connection, "STATISTICS TIME", false);
                            SetDirective(connection, "STATISTICS XML", false);
                            connection.Close();
                        }
                    }
                }
            }

            return context;
        }

        /// <summary>
        /// Returns the parsed plan when the current row belongs to a single-column result set whose
        /// column has the showplan name below, and null otherwise. For a single-column set with a
        /// different column name the indexer throws, and the empty catch turns that, like any parse
        /// failure, into null.
        /// </summary>
        private static ShowPlanXML ReadPlan(SqlDataReader reader)
        {
            ShowPlanXML plan = null;

            try
            {
                if (reader.FieldCount == 1)
                {
                    var colName = "Microsoft SQL Server 2005 XML Showplan"; //"Microsoft" is to ensure that column is XML showplan column;

                    var showPlan = reader[colName] as string;

                    if (!string.IsNullOrEmpty(showPlan))
                    {
                        plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(showPlan);
                    }
                }
            }
            catch { /* ignored */ }

            return plan;
        }

        /// <summary>
        /// Polls sys.dm_exec_query_profiles for context.Spid about twice a second on a separate
        /// connection, and enqueues one LiveQueryFrame for each sample that has rows into
        /// statement.LiveQueryFrames. The loop ends when a frame reports 100 percent complete or
        /// the statement's own token is cancelled. Any other error also ends it and is swallowed.
        /// </summary>
        internal static Task StartLiveQueryTrace(ExecutionContext context, Statement statement, CancellationToken mainCancellationToken)
        {
            // Cancelling the whole run also cancels this statement's poller; cancelling only the
            // statement leaves the run's token untouched.
            mainCancellationToken.Register(() =>
            {
                statement.LiveQueryTraceCts.Cancel();
            });
            var cancellationToken = statement.LiveQueryTraceCts.Token;
            // Because the statement token is passed to Task.Run, a cancel before the task starts
            // skips the body entirely, and no cancelled frame is enqueued then.
            return Task.Run(async () =>
            {
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // Holds the cancelled-frame form of the newest sample that had rows.
                LiveQueryFrame lastActualCancelledFrame = null;
                try
                {
                    // The session id is interpolated as the smallint @session_id argument of
                    // sp_executesql, and the inner join keeps only profile rows whose request is
                    // still listed in sys.dm_exec_requests.
                    var query = $@"exec sp_executesql N'SELECT 
 node_id, thread_id,  qp.row_count, rewind_count, estimate_row_count, scan_count, logical_read_count, physical_read_count, 
 qp.sql_handle, open_time, close_time
FROM sys.dm_exec_query_profiles qp
INNER JOIN sys.dm_exec_requests
ON qp.session_id = sys.dm_exec_requests.session_id AND qp.request_id = sys.dm_exec_requests.request_id
WHERE qp.session_id = @session_id',N'@session_id smallint',@session_id={context.Spid}";
                    // A separate connection is needed because the profiled session is busy running
                    // the user's batch.
                    using (var connection = context.GetNewConnction())
                    {
                        await connection.OpenAsync(cancellationToken);

                        while (!cancellationToken.IsCancellationRequested)
                        {
                            var totalMs = stopWatch.ElapsedMilliseconds;
                            using (var command = new SqlCommand(query, connection))
                            {
                                using (var liveResult = await command.ExecuteReaderAsync(cancellationToken))
                                {
                                    var liveFrame = new LiveQueryFrame();
                                    while (liveResult.Read())
                                    {
                                        // Ordinals follow the SELECT list: 0 node_id, 2 row_count,
                                        // 4 estimate_row_count, 6 logical_read_count, 7
                                        // physical_read_count, 8 sql_handle, 9 open_time, 10
                                        // close_time; NULL counters become 0. A node counts as
                                        // completed when open_time or close_time is NULL,
                                        // open_time is 0, or close_time is non-zero. For example,
                                        // open 1200 with close 0 means the node is still running.
                                        var nodeStatus = new NodeExecutionStatus
                                        {
                                            NodeId = !liveResult.IsDBNull(0) ? liveResult.GetInt32(0) : 0,
                                            EstimatedRows = !liveResult.IsDBNull(4) ? liveResult.GetInt64(4) : 0,
                                            ExecutedRows = !liveResult.IsDBNull(2) ? liveResult.GetInt64(2) : 0,
                                            LogicalReads = !liveResult.IsDBNull(6) ? liveResult.GetInt64(6) : 0,
                                            PhysicalReads = !liveResult.IsDBNull(7) ? liveResult.GetInt64(7) : 0,
                                            IsCompleted = liveResult.IsDBNull(9) || liveResult.IsDBNull(10) ||
                                                          liveResult.GetInt64(9) == 0 || liveResult.GetInt64(10) != 0
                                        };
                                        // Only running nodes get ExecutionTime, set to the
                                        // milliseconds since polling began.
                                        if (!nodeStatus.IsCompleted)
                                        {
                                            // add time to work relOps
                                            nodeStatus.ExecutionTime = stopWatch.ElapsedMilliseconds;
                                        }
                                        // The frame takes sql_handle from the first row that has
                                        // one, and later rows do not overwrite it.
                                        if (liveFrame.SqlHandle == null)
                                        {
                                            liveFrame.SqlHandle = !liveResult.IsDBNull(8) ? (byte[])liveResult.GetValue(8) : null;
                                        }
                                        liveFrame.NodesStatuses.Add(nodeStatus);
                                    }
                                    // ElapsedTime is read after all rows are consumed, so it
                                    // includes the query's own time.
                                    liveFrame.ElapsedTime = stopWatch.ElapsedMilliseconds;
                                    // Samples with no rows are neither enqueued nor allowed to
                                    // replace the saved cancelled frame.
                                    if (liveFrame.NodesStatuses.Count > 0)
                                    {
                                        //preserve last frame with all noes completed with cancelled completed
                                        lastActualCancelledFrame = liveFrame.CreateCancelledFrame();
                                        statement.LiveQueryFrames.Enqueue(liveFrame);
                                    }
                                    // Polling stops on its own once a sample reports completion.
                                    if (liveFrame.NodesStatuses.PercentComplete >= 100d)
                                    {
                                        return;
                                    }
                                }
                            }
                            // Keeps roughly 500 ms between samples. If a sample took 120 ms the
                            // loop waits 380 ms, and a sample that took 500 ms or more is followed
                            // by the next one at once. The delay observes the statement token, so
                            // a cancel ends the wait with OperationCanceledException.
                            var spendTime = (int)(stopWatch.ElapsedMilliseconds - totalMs);
                            if (spendTime < 500)
                            {
                                await Task.Delay(500 - spendTime, cancellationToken);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    //enqueue last live frame with all relOps completed and set as cancelled
                    if (lastActualCancelledFrame != null && mainCancellationToken.IsCancellationRequested)
                    {
                        // The saved frame is added only when the whole run was cancelled;
                        // cancelling just this statement's token ends polling without a final
                        // frame.
                        statement.LiveQueryFrames.Enqueue(lastActualCancelledFrame);
                    }
                }
                catch
                {
                    // ignored
                }
                finally
                {
                    stopWatch.Stop();
                }
            }, cancellationToken);
        }

        /// <summary>
        /// When the QueryTraceOn option is enabled, appends the OPTION hint text to the end of the
        /// batch, after its last statement; otherwise the batch is returned as is. Both plan paths
        /// pass every batch through here, but ParseQueryText does not.
        /// </summary>
        private static string UpdateBatch(string batch)
        {
            if (ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn)
            {
                batch += " option (querytraceon 9130)";
            }
            return batch;
        }


        /// <summary>
        /// Appends the statement's text, then walks depth-first into its Then branch and then its
        /// Else branch, with no separator between pieces. Branches that are null or have no
        /// Statements block are skipped. For example, IF text T with Then [A] and Else [B] yields T
        /// followed by A and then B.
        /// </summary>
        public static void AppendStatment(StringBuilder queryBuilder, BaseStmtInfoType statmentInfo)
        {
            queryBuilder.Append(statmentInfo.StatementText);

            if (statmentInfo is IConditional)
            {
                var conditional = (IConditional)statmentInfo;

                if (conditional.Then != null && conditional.Then.Statements != null)
                {
                    foreach (var then in conditional.Then.Statements.Items)
                    {
                        AppendStatment(queryBuilder, then);
                    }
                }

                if (conditional.Else != null && conditional.Else.Statements != null)
                {
                    foreach (var @else in conditional.Else.Statements.Items)
                    {
                        AppendStatment(queryBuilder, @else);
                    }
                }
            }
        }

        /// <summary>
        /// Copies context.EventsData into a new list, so later changes to EventsData do not appear
        /// here, and shows the wait panel only when at least one wait type was recorded.
        /// </summary>
        public static void GenerateWaitStats(HistoryViewModel historyViewModel, ExecutionContext context)
        {
            historyViewModel.WaitStats = new System.Collections.ObjectModel.ObservableCollection<WaitStats>(new List<WaitStats>(context.EventsData));
            historyViewModel.WaitStatsVisible = historyViewModel.WaitStats != null && historyViewModel.WaitStats.Count != 0;
        }

        /// <summary>
        /// Builds the plan control's view model from the statement and the Options of its root. The
        /// root must be a QueryPlanItemViewModel, or the cast throws. GenerateQueryColumns checks
        /// for this view model, so it must run after this method.
        /// </summary>
        public static void GenerateQueryPlan(StatmentViewModel statementVeiewModel, BaseStatementViewModel statement)
        {
            statementVeiewModel.QueryPlanUserControlVM = new ExecutionPlan.QueryPlanUserControlViewModel(statementVeiewModel, statement, ((QueryPlanItemViewModel)statement.Root).Options);
            statementVeiewModel.QueryPlanUserControlVisible = true;
            statementVeiewModel.QueryPlanXmlVisible = true;
        }

        /// <summary>
        /// Builds a tree and a flat list of PlanTree rows for the statement. The root row comes
        /// from the statement node (root.FirstChild), with its operator subtree below it; every
        /// operator also appears as a flat TopOperations row, with the root row inserted first.
        /// Costs are summed over these rows, and each row's cost and subtree cost become fractions
        /// of the total. A null statement leaves an empty OperationsViewModel and hides the panel.
        /// </summary>
        public static void GenerateOperations(StatmentViewModel statementViewModel, BaseStatementViewModel statement)
        {
            statementViewModel.Operations = new OperationsViewModel();
            if (statement != null)
            {
                var root = statement.Root;
                var planTree = new DataModel.PlanTree();

                // Only five tooltip properties of the statement node are read. A value that fails
                // to convert is skipped by the empty catch, and that field keeps its default.
                foreach (var property in root.FirstChild.ToolTipViewModel.PropertiesFromModel)
                {
                    try
                    {
                        if (property.Name == "EstimateDataSize")
                        {
                            planTree.EstimateDataSize = Convert.ToDouble(property.Value);
                        }
                        if (property.Name == "StatementEstRows")
                        {
                            planTree.EstimateRows = Convert.ToDouble(property.Value);
                        }
                        if (property.Name == "EstimatedTotalSubtreeCost")
                        {
                            planTree.EstimatedTotalSubtreeCost = Convert.ToDouble(property.Value);
                        }
                        if (property.Name == "StatementType")
                        {
                            planTree.PhysicalOp = property.Value.ToString();
                        }
                        if (property.Name == "ActualDataSize")
                        {
                            planTree.ActualDataSize = Convert.ToDouble(property.Value);
                        }
                    }
                    catch { /* ignored */ }
                }
                planTree.EstimatedOpCost = root.FirstChild.Cost;
                // The statement node's Name replaces any PhysicalOp taken from StatementType
                // above.
                planTree.PhysicalOp = root.FirstChild.Name;
                // Parallel, Partitioned and Ordered are copied to the root row only when the first
                // child of the statement node is an index scan operator.
                var mainFirstChild = root.FirstChild.AllChildren.FirstOrDefault() as SelsaRen.ExecutionPlanModel.ViewModel.RelOpViewModel;
                if (mainFirstChild != null && mainFirstChild.RelOp.Item.GetType() ==
                    typeof(IndexScanType))
                {
                    planTree.Parallel = mainFirstChild.RelOp.Parallel;
                    planTree.Partitioned = mainFirstChild.RelOp.Partitioned;
                    var scanType = mainFirstChild.RelOp.Item as IndexScanType;
                    planTree.Ordered = scanType.Ordered;
                }
                // Children are built recursively from the statement node's direct successors;
                // duplicate handling is in MapToHierarchicalListOfPlanTree.
                planTree.Children = MapToHierarchicalListOfPlanTree(root.FirstChild.NextItems);
                statementViewModel.Operations.PlanTreeCollection.Add(planTree);

                double sumEstimatedOpCost = 0;
                double sumEstimatedCpuCost = 0;
                double sumEstimatedIoCost = 0;
                // Only items whose exact runtime type is RelOpViewModel are flattened, which also
                // satisfies the cast inside MapToFlatListOfPlanTree; the GetType comparison
                // excludes subclasses.
                foreach (var item in MapToFlatListOfPlanTree(((QueryPlanItemViewModel)root).AllChildren.Where(a => a.GetType() == typeof(SelsaRen.ExecutionPlanModel.ViewModel.RelOpViewModel)).ToList()))
                {
                    sumEstimatedOpCost += item.EstimatedOpCost;
                    sumEstimatedCpuCost += item.EstimateCPU;
                    sumEstimatedIoCost += item.EstimateIO;
                    statementViewModel.Operations.TopOperationsCollection.Add(item);
                }

                // The root row goes first in TopOperations and its own costs join the sums, so the
                // total covers the statement node plus every operator.
                statementViewModel.Operations.TopOperationsCollection.Insert(0, planTree);
                sumEstimatedOpCost += planTree.EstimatedOpCost;
                sumEstimatedCpuCost += planTree.EstimateCPU;
                sumEstimatedIoCost += planTree.EstimateIO;

                //calculate (AVG) costs for each node
                statementViewModel.StatementEstimatedOpCost = sumEstimatedOpCost;
                statementViewModel.StatementEstimatedCpuCost = sumEstimatedCpuCost;
                statementViewModel.StatementEstimatedIOCost = sumEstimatedIoCost;
                // Maps a cost to a fraction of sumEstimatedOpCost. A cost equal to the sum gives
                // exactly 1, which also covers a zero sum with a zero cost. Example: a sum of 2.0
                // with a cost of 0.5 gives 0.25, and a subtree cost of 2.0 gives 1.
                Func<double, double> calculateAvgCost = cost =>
                    {
                        return Math.Abs(cost - sumEstimatedOpCost) < double.Epsilon ? 1 :
                                    cost / sumEstimatedOpCost;
                    };
                foreach (var item in statementViewModel.Operations.TopOperationsCollection)
                {
                    item.EstimatedOpCostPercent = calculateAvgCost(item.EstimatedOpCost);
                    item.EstimatedTotalSubtreeCostPercent = calculateAvgCost(item.EstimatedTotalSubtreeCost);
                }
                foreach (var item in statementViewModel.Operations.PlanTreeCollection)
                {
                    item.EstimatedOpCostPercent = calculateAvgCost(item.EstimatedOpCost);
                    item.EstimatedTotalSubtreeCostPercent = calculateAvgCost(item.EstimatedTotalSubtreeCost);
                    //Update children percentage
                    if (item.Children != null)
                    {
                        // Nested rows use UpdateSuptreeNodes, which divides directly, without the
                        // equality case above.
                        UpdateSuptreeNodes(item.Children, sumEstimatedOpCost);
                    }
                }
            }

            // Visibility follows whether a root row was added to PlanTreeCollection.
            statementViewModel.OperationsVisible = statementViewModel.Operations != null && statementViewModel.Operations.PlanTreeCollection.Count != 0;
        }

        /// <summary>
        /// Recursively sets both percentages on every nested row as a plain division by the
        /// statement total. With a total of 4, a row with cost 1 and subtree cost 3 gets 0.25 and
        /// 0.75.
        /// </summary>
        private static void UpdateSuptreeNodes(List<DataModel.PlanTree> list, double sumEstimatedOpCost)
        {
            foreach (var item in list)
            {
                item.EstimatedOpCostPercent = item.EstimatedOpCost / sumEstimatedOpCost;
                item.EstimatedTotalSubtreeCostPercent = item.EstimatedTotalSubtreeCost / sumEstimatedOpCost;
                if (item.Children != null)
                {
                    UpdateSuptreeNodes(item.Children, sumEstimatedOpCost);
                }
            }
        }

        /// <summary>
        /// Copies the statement view model's SqlStats into a new collection and shows the panel
        /// only when it holds at least one row.
        /// </summary>
        public static void GenerateTableIoStats(StatmentViewModel statementVeiewModel)
        {
            statementVeiewModel.TableIoStatistics = new System.Collections.ObjectModel.ObservableCollection<DataModel.SqlStatisticsIoDef>(statementVeiewModel.SqlStats);
            statementVeiewModel.TableIoStatisticsVisible = statementVeiewModel.TableIoStatistics != null && statementVeiewModel.TableIoStatistics.Count > 0;
        }

        /// <summary>
        /// Builds one QueryColumn describing a column reference as seen by the operator source. It
        /// records bracket-stripped names, the operator's rounded estimates and its actuals, and
        /// whether the plan's first operator outputs the column. Filter, sort, index and operation
        /// details come from the operator's item type. Later checks can overwrite Filters set by
        /// earlier ones, so the order of the blocks decides which text wins.
        /// </summary>
        private static QueryColumn ConvertColumn(SelsaRen.ExecutionPlanModel.ColumnReferenceType columnRef, RelOpViewModel source)
        {
            var result = new QueryColumn();
            result.NodeID = source.RelOp.NodeId;
            // Rows round to a whole number and the average row size to three decimals; for
            // example, 12.6 rows become 13 and 45.12345 bytes become 45.123.
            var rowCount = Math.Round(source.EstimatedNumberOfRows);
            var averageRowSize = Math.Round(source.RelOp.EstimateDataSize, 3);
            result.Column = columnRef.Column;
            // Only leading '[' and trailing ']' characters are removed. Schema and table are
            // joined with a dot, so [dbo] and [Orders] give dbo.Orders, and the schema is added
            // only when a table name exists.
            result.Table = !string.IsNullOrEmpty(columnRef.Table) ? columnRef.Table.TrimStart(new[] { '[' }).TrimEnd(new[] { ']' }) : string.Empty;
            if (!string.IsNullOrEmpty(result.Table) && !string.IsNullOrEmpty(columnRef.Schema))
            {
                result.Table = string.Join(".", columnRef.Schema.TrimStart(new[] { '[' }).TrimEnd(new[] { ']' }), result.Table);
            }
            result.Database = !string.IsNullOrEmpty(columnRef.Database) ? columnRef.Database.TrimStart(new[] { '[' }).TrimEnd(new[] { ']' }) : string.Empty;
            result.EstimateRows = rowCount;
            result.EstimateDataSize = averageRowSize;
            result.ActualDataSize = source.RelOp.ActualDataSize;
            result.ActualRows = Convert.ToDouble(source.RelOp.ActualRows);

            //Check output list for column
            var root = ((QueryPlanItemViewModel)source.Root).AllChildren.OfType<RelOpViewModel>().FirstOrDefault();
            // Output is set when the first RelOpViewModel among the plan's items has an output
            // column equal to columnRef under ColumnReferenceType's Equals.
            if (root != null && root.RelOp.OutputList.Count(a => a.Equals(columnRef)) > 0)
            {
                result.Output = true;
            }

            //apply filter contains to column 
            var filter = source.RelOp.Item as IFilter;
            // The operator's predicate text is used only when that predicate references a column
            // with the same column name, whatever its table.
            if (filter != null && filter.Predicate != null && filter.Predicate.ScalarOperator != null &&
                filter.Predicate.ScalarOperator.Columns.Any(c => c.Column == result.Column))
            {
                result.Filters = filter.Predicate.ScalarOperator.ScalarString;
            }

            //apply join

            var hash = source.RelOp.Item as HashType;
            //Inner join will eithter have Hash Match or Nested Loop
            if (hash != null)
            {
                // A probe residual replaces any predicate text set above.
                if (hash.ProbeResidual != null)
                {
                    result.Filters = hash.ProbeResidual.ScalarOperator.ScalarString;
                }
                // Operation combines the physical and logical names unless the physical name
                // already contains the logical one. Name X with logical Y gives X (Y), while X Y
                // with logical Y stays X Y. GenerateQueryColumns later overwrites Operation for
                // every column it keeps.
                result.Operation = source.Name != source.LogicalOperationName && !source.Name.Contains(source.LogicalOperationName)
                    ? source.Name + " (" + source.LogicalOperationName + ")"
                    : source.Name;
            }

            var sort = source.RelOp.Item as SortType;
            if (sort != null)
            {
                // Only the first ORDER BY column sets the direction, and SortOrder is 1 whenever
                // any ORDER BY column exists, whichever column this QueryColumn describes.
                var sortByColumn = sort.OrderBy.FirstOrDefault();
                if (sortByColumn != null)
                {
                    if (sortByColumn.Ascending)
                    {
                        result.SortType = "ASC";
                    }
                    else
                    {
                        result.SortType = "DESC";
                    }
                    result.SortOrder = "1";
                }
            }

            var index = source.RelOp.Item as IndexScanType;
            if (index != null)
            {
                // The index name comes from the scan's first object with its brackets stripped; a
                // missing name gives an empty string.
                if (index.Object.FirstOrDefault() != null)
                {
                    var realIndex = index.Object.FirstOrDefault();
                    result.Index = !string.IsNullOrEmpty(realIndex?.Index) ? realIndex.Index.TrimStart(new[] { '[' }).TrimEnd(new[] { ']' }) : string.Empty;
                }
                if (index.SeekPredicates != null)
                {
                    // Only seek prefixes with both range columns and range expressions are used.
                    // For each prefix whose column list holds columnRef at a position i that lies
                    // within the expression array, the text 'column op expression' is appended to
                    // Filters, with no separator between prefixes. Example: columns [A,B] and
                    // expressions [x,y] append, for B, the string forms of B, the compare operator
                    // and y.
                    var predicate =
                        index.SeekPredicates.Prefixes.Where(x => x.RangeColumns != null && x.RangeExpressions != null);
                    foreach (var seek in predicate)
                    {
                        var columnIndex = Array.IndexOf(seek.RangeColumns, columnRef);
                        if (columnIndex > -1 && columnIndex < seek.RangeExpressions.Length)
                        {
                            result.Filters += string.Join(" ", seek.RangeColumns[columnIndex], TypeConverters.CompareOpTypeToString(seek.ScanType), seek.RangeExpressions[columnIndex]);
                        }
                    }
                }
            }

            var merge = source.RelOp.Item as MergeType;
            if (merge != null)
            {
                // Merge operators replace Filters with their Where text with every parenthesis
                // removed; a null Where sets Filters to null.
                result.Filters = merge.Where?.Replace("(", "").Replace(")", "");
            }

            var update = source.RelOp.Item as UpdateType;
            if (update != null)
            {
                // Update operators take the index name from their first target object, or an empty
                // string when it has none.
                var realIndex = update.Object.FirstOrDefault();
                result.Index = !string.IsNullOrEmpty(realIndex?.Index) ? realIndex.Index.TrimStart(new[] { '[' }).TrimEnd(new[] { ']' }) : string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Deferred: ConvertColumn runs for each column only when the sequence is enumerated, and
        /// again on every new enumeration.
        /// </summary>
        private static IEnumerable<QueryColumn> GetColumns(RelOpViewModel relOp)
        {
            return relOp.RelOp.Columns.Select(column => ConvertColumn(column, relOp));
        }

        /// <summary>
        /// Collects the distinct table-bound columns of every operator in the statement's plan and
        /// tags each with the tooltip display name of its physical operator. If
        /// QueryPlanUserControlVM is null, QueryColumnCollection is left as it was and visibility
        /// is computed from that. If the statement node's first child is not an operator, the
        /// collection stays empty.
        /// </summary>
        public static void GenerateQueryColumns(StatmentViewModel statementViewModel, BaseStatementViewModel statment)
        {
            if (statementViewModel.QueryPlanUserControlVM != null)
            {
                statementViewModel.QueryColumnCollection = new System.Collections.ObjectModel.ObservableCollection<QueryColumn>();
                var root = statment.Root;

                if (root.FirstChild.AllChildren.FirstOrDefault() is RelOpViewModel)
                {
                    foreach (var child in ((QueryPlanItemViewModel)root).AllChildren)
                    {
                        var relOp = child as RelOpViewModel;
                        // Operators whose RelOp runtime type appears in IgnoreRelOpTypesForColumns
                        // are skipped.
                        if (relOp != null && !IgnoreRelOpTypesForColumns.Contains(relOp.RelOp.GetType()))
                        {

                            // The tooltip property set is matched on the operator's PhysicalOp
                            // name, ignoring case; operators without a match add no columns.
                            var propCollection =
                                PropertiesCollection.Instance.AllToolTipProperties.FirstOrDefault(
                                    a => a.Name.ToUpper() == relOp.RelOp.PhysicalOp.ToString().ToUpper());
                            if (propCollection != null)
                            {
                                foreach (var item in GetColumns(relOp))
                                {
                                    item.Operation = propCollection.DisplayName;
                                    // Columns without a table are dropped, and Contains relies on
                                    // QueryColumn's equality to keep out duplicates across
                                    // operators.
                                    if (!string.IsNullOrEmpty(item.Table) && !statementViewModel.QueryColumnCollection.Contains(item))
                                    {
                                        statementViewModel.QueryColumnCollection.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            statementViewModel.QueryColumnVisible = statementViewModel.QueryColumnCollection != null && statementViewModel.QueryColumnCollection.Count != 0;
        }

        /// <summary>
        /// Loads join conditions through JoinRelationAnalyzer and returns them to the caller; the
        /// diagram is shown only when at least one condition was found.
        /// </summary>
        public static List<JoinCondition> GenerateJoinDiagrams(StatmentViewModel statementVeiewModel)
        {
            List<JoinCondition> joinConditions = JoinRelationAnalyzer.LoadJoinConditions(statementVeiewModel);
            statementVeiewModel.JoinDiagramControlVisible = joinConditions.Count > 0;
            return joinConditions;
        }

        /// <summary>
        /// Lists the plan's parameters with their compiled and runtime values. When the statement
        /// text is empty, QueryParameters is not replaced and visibility follows whatever it
        /// already holds. Otherwise statement must be a BaseStmtInfoViewModel, or the cast throws.
        /// </summary>
        public static void GenerateQueryParameters(StatmentViewModel statementVeiewModel, BaseStatementViewModel statement)
        {
            if (!string.IsNullOrEmpty(statement.StatementText))
            {
                statementVeiewModel.QueryParameters = new System.Collections.ObjectModel.ObservableCollection<QueryParameter>();
                var statementInfo = ((BaseStmtInfoViewModel)statement).BaseStmtInfo;
                if (statementInfo is IQueryPlanaable && ((IQueryPlanaable)statementInfo).QueryPlan != null)
                {
                    var queryPlanParameters = ((IQueryPlanaable)statementInfo).QueryPlan.ParameterList;
                    if (queryPlanParameters != null)
                    {
                        foreach (var item in queryPlanParameters)
                        {
                            // Leading '(' and trailing ')' characters are stripped, so (42)
                            // becomes 42; null or empty values are kept as they are.
                            statementVeiewModel.QueryParameters.Add(new QueryParameter
                            {
                                Parameter = item.Column,
                                CompiledValue = !string.IsNullOrEmpty(item.ParameterCompiledValue) ? item.ParameterCompiledValue.TrimStart(new[] { '(' }).TrimEnd(new[] { ')' }) : item.ParameterCompiledValue,
                                RuntimeValue = !string.IsNullOrEmpty(item.ParameterRuntimeValue) ? item.ParameterRuntimeValue.TrimStart(new[] { '(' }).TrimEnd(new[] { ')' }) : item.ParameterRuntimeValue
                            });
                        }
                    }
                }
            }

            statementVeiewModel.QueryParametersVisible = statementVeiewModel.QueryParameters != null && statementVeiewModel.QueryParameters.Count != 0;
        }



        /// <summary>
        /// Gathers every defined-value expression in the statement's operator tree and expands
        /// expression names inside other expressions. It then links each expression to the
        /// expressions that reference it (UsedBy), and each of those back to it (UsesBy).
        /// </summary>
        public static void GenerateQueryExpressions(StatmentViewModel statementVeiewModel, BaseStatementViewModel statement)
        {
            statementVeiewModel.QueryExpressions = new System.Collections.ObjectModel.ObservableCollection<QueryExpression>();

            IQueryPlanaable queryPlanStatement = null;

            // The plan comes from the statement itself when it implements IQueryPlanaable, and
            // otherwise from the wrapped BaseStmtInfo; with neither, the list stays empty.
            queryPlanStatement = statement as IQueryPlanaable;

            if (queryPlanStatement == null && statement is BaseStmtInfoViewModel)
            {
                queryPlanStatement = ((BaseStmtInfoViewModel)statement).BaseStmtInfo as IQueryPlanaable;
            }
            if (queryPlanStatement != null && queryPlanStatement.QueryPlan != null)
            {
                var relOp = queryPlanStatement.QueryPlan.RelOp;
                AddExpression(statementVeiewModel, relOp);
            }

            // For each expression, its name is replaced by its raw Expression text in every other
            // expression's ExpandedExpression. With Expr1 = a+1 and Expr2 = Expr1*2, Expr2 expands
            // to a+1*2, because text is replaced literally without parentheses. Since raw text is
            // inserted, a name inside it is expanded only if its own pass comes later in the list.
            foreach (var expression in statementVeiewModel.QueryExpressions)
            {
                foreach (var exp in statementVeiewModel.QueryExpressions)
                {
                    if (expression != exp)
                    {
                        exp.ExpandedExpression = exp.ExpandedExpression.Replace(expression.ExpressionName,
                            expression.Expression);
                    }
                }
                // Other expressions whose raw text contains this name use it. In the example
                // above, Expr1.UsedBy gets Expr2 and Expr2.UsesBy gets Expr1; matching is a plain
                // substring test.
                var filterUsedByExpressions = statementVeiewModel.QueryExpressions
                .Where(e => e.Expression.Contains(expression.ExpressionName) && !(string.Equals(e.ExpressionName, expression.ExpressionName)))
                .ToArray();
                if (filterUsedByExpressions.Count() != 0)
                {
                    //one filter expression could be used in multiple conditions
                    expression.UsedBy.AddRange(filterUsedByExpressions
                        .Select(e => e.ExpressionName)
                        );
                    foreach (var fBe in filterUsedByExpressions)
                    {
                        fBe.UsesBy.Add(expression.ExpressionName);
                    }
                }
            }
            statementVeiewModel.QueryExpressionsVisible = statementVeiewModel.QueryExpressions != null && statementVeiewModel.QueryExpressions.Count != 0;
        }

        /// <summary>
        /// Turns the STATISTICS IO message text collected for a statement into SqlStatisticsIoDef
        /// rows appended to statement.SqlStats. Lines that do not start with Table ' or do not have
        /// the expected shape are skipped, and null or empty text adds nothing.
        /// </summary>
        public static void ParseTableIOTrace(Statement statement)
        {
            string inputMessages = statement.TableIoMessage;

            if (string.IsNullOrEmpty(inputMessages))
            {
                return;
            }

            StringReader lineReader = new StringReader(inputMessages);
            string currentLine;
            SqlStatisticsIoDef tableIoStats = new SqlStatisticsIoDef();

            while ((currentLine = lineReader.ReadLine()) != null)
            {
                if (currentLine.StartsWith("Table '", StringComparison.Ordinal))
                {
                    // The line is split at periods: the first piece holds the quoted table name
                    // and the second the counters. For Table 'Orders'. Scan count 1, logical reads
                    // 2, and so on, the name piece is Table 'Orders'; dropping its first five
                    // characters and removing quotes and spaces leaves Orders.
                    var tokens = currentLine.Split('.');

                    if (tokens.Count() >= 2)
                    {
                        var tableName = tokens[0].Substring(5, tokens[0].Length - 5);
                        tableName = tableName.Replace("'", "").Trim();

                        if (!string.IsNullOrEmpty(tableName))
                        {
                            tableIoStats.TableName = (SqlString)tableName;

                            currentLine = tokens[1];

                            tokens = currentLine.Split(',');
                            // Exactly seven comma-separated counters are required, taken in order
                            // as scan count, logical, physical and read-ahead reads, then the
                            // three LOB reads; any other count skips the line.
                            if (tokens.Length == 7)
                            {
                                int numericValue = 0;
                                // Each counter is the last space-separated word of its piece, so
                                // logical reads 2 yields 2. A value that fails to parse is stored
                                // as 0, because TryParse sets its output to 0 on failure.
                                int.TryParse(tokens[0].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.ScanCount = (SqlInt32)numericValue;

                                int.TryParse(tokens[1].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.LogicalReads = (SqlInt32)numericValue;

                                int.TryParse(tokens[2].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.PhysicalReads = (SqlInt32)numericValue;

                                int.TryParse(tokens[3].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.ReadAheadReads = (SqlInt32)numericValue;

                                int.TryParse(tokens[4].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.LobLogicalReads = (SqlInt32)numericValue;

                                int.TryParse(tokens[5].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.LobPhysicalReads = (SqlInt32)numericValue;

                                int.TryParse(tokens[6].Split(' ').LastOrDefault(), out numericValue);
                                tableIoStats.LobReadAheadReads = (SqlInt32)numericValue;

                                statement.SqlStats.Add(tableIoStats);
                                // A new object is started after each stored row, so rows added to
                                // SqlStats do not share an instance.
                                tableIoStats = new SqlStatisticsIoDef();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks syntax only: with PARSEONLY on, each batch is sent but not executed, and every
        /// SqlException is recorded with the zero-based index of its batch. Exceptions of other
        /// types are not caught and leave the method. Batches are sent exactly as split, without
        /// UpdateBatch.
        /// </summary>
        public static IEnumerable<BatchSqlExceptionHelper> ParseQueryText(string query, ViewModel.DbConnectionViewModel connectionViewModel)
        {
            var parseExceptions = new List<BatchSqlExceptionHelper>();
            using (SqlConnection c = new SqlConnection(connectionViewModel.ConnectionString()))
            {
                c.Open();
                var batches = SplitToBatches(query);
                SetDirective(c, "PARSEONLY", true);
                int batchId = 0;
                foreach (var batch in batches)
                {
                    try
                    {
                        using (SqlCommand exec = new SqlCommand(batch, c))
                        {
                            exec.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException exception)
                    {
                        parseExceptions.Add(new BatchSqlExceptionHelper
                        {
                            Exception = exception,
                            BatchId = batchId
                        });
                    }
                    finally
                    {
                        // Incrementing in finally keeps batchId equal to the batch's position
                        // whether or not it failed.
                        batchId++;
                    }
                }
                SetDirective(c, "PARSEONLY", false);
            }
            return parseExceptions;
        }

        /// <summary>
        /// Sends SET followed by the directive and ON or OFF as a separate command; the setting
        /// applies to that connection's session.
        /// </summary>
        private static void SetDirective(SqlConnection connection, string directive, bool showPlanOn)
        {
            using (var showPlanOnCommand = new SqlCommand(string.Format("SET {0} {1}", directive, showPlanOn ? "ON" : "OFF"), connection))
            {
                showPlanOnCommand.ExecuteNonQuery();
            }
        }

        private static void GetSpid(ExecutionContext context, SqlConnection connection)
        {
            using (SqlCommand spidCommand = new SqlCommand("SELECT @@SPID", connection))
            {
                spidCommand.CommandTimeout = context.CommandTimeout;
                var spid = spidCommand.ExecuteScalar();
                context.Spid = (short)spid;
            }
        }

        /// <summary>
        /// Doubles every ] so a name can sit inside square brackets in generated T-SQL; for
        /// example, a]b becomes a]]b. Null stays null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Opens the given connection, which the caller keeps using afterwards. It then drops every
        /// running event session whose name matches the LIKE pattern and that is still defined on
        /// the server. The context argument is not used.
        /// </summary>
        private static void ClearEventSessions(SqlConnection connection, ExecutionContext context)
        {
            connection.Open();
            using (SqlCommand clearCommand = new SqlCommand(
            @"DECLARE ApexWaitsCursor CURSOR FAST_FORWARD
FOR
SELECT name FROM sys.dm_xe_sessions
WHERE name LIKE 'ApexWaitTracker_%'

OPEN ApexWaitsCursor

DECLARE @name NVARCHAR(256)
FETCH NEXT FROM ApexWaitsCursor INTO @name
WHILE @@FETCH_STATUS = 0
BEGIN
IF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name=@name)
BEGIN
EXEC ('DROP EVENT SESSION ' + QUOTENAME(@name) + ' ON SERVER')
END
FETCH NEXT FROM ApexWaitsCursor INTO @name
END

CLOSE ApexWaitsCursor
DEALLOCATE ApexWaitsCursor", connection))
            {
                clearCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates and starts a server event session named by context.SessionUid(). It records
        /// wait_info events with duration greater than 5 for session context.Spid into an in-memory
        /// ring buffer. GetWaitStatsAsync reads that buffer, and StopEventTrace and DropEventTrace
        /// remove the session.
        /// </summary>
        private static void CreateEventSession(SqlConnection connection, ExecutionContext context)
        {
            using (SqlCommand eventCommand = new SqlCommand(
            $@"CREATE EVENT SESSION [{EscapeIdentifier(context.SessionUid())}] ON SERVER 
ADD EVENT sqlos.wait_info(
    ACTION(sqlserver.database_id,  sqlserver.is_system, sqlserver.session_id, sqlserver.sql_text)
WHERE (duration > 5 and sqlserver.session_id = {context.Spid})) 
ADD TARGET package0.ring_buffer
WITH (STARTUP_STATE=OFF, EVENT_RETENTION_MODE=ALLOW_SINGLE_EVENT_LOSS,
      MAX_DISPATCH_LATENCY=1 SECONDS); 
ALTER EVENT SESSION [{EscapeIdentifier(context.SessionUid())}] ON SERVER STATE=START", connection))
            {
                eventCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Copies the session's ring buffer into a temporary table as XML, shreds each event, and
        /// aggregates by wait type in descending order of total duration; each row becomes a
        /// WaitStats in context.EventsData. Column 2 is the summed duration and column 3 the summed
        /// signal duration; the count column is not read. NULL values become an empty string or 0.
        /// </summary>
        private static async Task GetWaitStatsAsync(SqlConnection connection, ExecutionContext context, CancellationToken cancellationToken)
        {
            using (var waitSelectCommand = new SqlCommand(
                @"
SELECT CAST(target_data as xml) AS targetdata
INTO #SelsaRenTempTableForWaitStats
FROM sys.dm_xe_session_targets xet
JOIN sys.dm_xe_sessions xes
    ON xes.address = xet.event_session_address
WHERE xes.name = @sessionName
  AND xet.target_name = 'ring_buffer';

SELECT xei.wait_type, 
  COUNT(xei.wait_type) AS count_wait_type, 
  SUM(xei.wait_type_duration_ms) AS sum_wait_type_duration_ms, 
  SUM(xei.wait_type_signal_duration_ms) AS sum_wait_type_signal_duration_ms 
FROM 
  (SELECT xed.event_data.value('(@timestamp)[1]', 'datetime2') AS [timestamp],
    xed.event_data.value('(data[@name=""wait_type""]/text)[1]', 'varchar(25)') AS wait_type, 
    xed.event_data.value('(data[@name=""duration""]/value)[1]', 'int') AS wait_type_duration_ms,
    xed.event_data.value('(data[@name=""signal_duration""]/value)[1]', 'int') AS wait_type_signal_duration_ms
  FROM #SelsaRenTempTableForWaitStats
    CROSS APPLY targetdata.nodes('//RingBufferTarget/event') AS xed(event_data)) AS xei
GROUP BY xei.wait_type
ORDER BY SUM(xei.wait_type_duration_ms) DESC;

Drop Table #SelsaRenTempTableForWaitStats;", connection))
            {
                // The name is passed as a parameter here because it is compared as a value, not
                // used as an identifier.
                waitSelectCommand.Parameters.AddWithValue("@sessionName", context.SessionUid());
                waitSelectCommand.CommandTimeout = context.CommandTimeout;
                using (var reader = await waitSelectCommand.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        var stats = new WaitStats
                        {
                            WaitType = !reader.IsDBNull(0) ? reader.GetString(0) : string.Empty,
                            SignalTime = !reader.IsDBNull(3) ? reader.GetInt32(3) : 0,
                            WaitTime = !reader.IsDBNull(2) ? reader.GetInt32(2) : 0
                        };
                        context.EventsData.Add(stats);
                    }
                }
            }

        }

        /// <summary>
        /// Stops the event session only if it is still defined. The existence check uses the
        /// parameter, while ALTER needs the escaped name as an identifier.
        /// </summary>
        private static void StopEventTrace(SqlConnection connection, ExecutionContext context)
        {
            using (SqlCommand stopCommand = new SqlCommand($@"IF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name=@sessionName)
BEGIN
ALTER EVENT SESSION [{EscapeIdentifier(context.SessionUid())}] ON SERVER STATE=STOP
END", connection))
            {
                stopCommand.Parameters.AddWithValue("@sessionName", context.SessionUid());
                stopCommand.CommandTimeout = context.CommandTimeout;
                stopCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Drops the event session on a new connection, behind the same existence check, so a
        /// session that is already gone raises no error.
        /// </summary>
        private static void DropEventTrace(ExecutionContext context)
        {
            using (SqlConnection connection = context.GetNewConnction())
            {
                connection.Open();
                using (SqlCommand dropCommand = new SqlCommand($@"IF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name=@sessionName)
BEGIN
DROP EVENT SESSION [{EscapeIdentifier(context.SessionUid())}] ON SERVER
END", connection))
                {
                    dropCommand.Parameters.AddWithValue("@sessionName", context.SessionUid());
                    dropCommand.CommandTimeout = context.CommandTimeout;
                    dropCommand.ExecuteNonQuery();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Splits the query to batches
        /// </summary>
        /// <param name="query">Query</param>
        /// <returns>Batches</returns>
        public static List<string> SplitToBatches(string query)
        {
            var batches = new List<string>();

            if (!string.IsNullOrEmpty(query))
            {
                // Wrapping the query in line breaks puts a GO on the first or last line on a full
                // line of its own, so the separator pattern can match it.
                query = string.Format("\r\n{0}\r\n", query);
                // Splits on lines that hold only GO, in any case and with optional whitespace
                // around it. Example: SELECT 1, newline, go, newline, SELECT 2 yields SELECT 1 and
                // SELECT 2. Blank pieces and any piece that is just GO are dropped, each piece is
                // trimmed of spaces and line breaks, and null or empty input gives an empty list.
                batches.AddRange(
                    Regex.Split(
                        query,
                        string.Format(@"^\s*{0}\s*$", "GO"),
                        RegexOptions.Multiline |
                        RegexOptions.IgnoreCase |
                        RegexOptions.IgnorePatternWhitespace)
                        .Where(x => !string.IsNullOrWhiteSpace(x))
                        .Select(x => x.Trim(new[] { ' ', '\r', '\n' }))
                        .Where(b => !string.Equals(b, "GO", StringComparison.OrdinalIgnoreCase))
                );
            }

            return batches;
        }

        /// <summary>
        /// Walks the operator tree depth-first and adds one QueryExpression for each defined value
        /// whose target is a column reference and whose first value item is a scalar expression.
        /// OperatorType uses the XmlEnum name of the PhysicalOp value when it has one, and its enum
        /// name otherwise. Children come from IOperatable (one child) and IOperatableArray
        /// (several); a null operator or item ends the walk on that branch.
        /// </summary>
        private static void AddExpression(StatmentViewModel statementVeiewModel, RelOpType relOp)
        {
            if (relOp != null)
            {
                var i = relOp.Item;
                if (i != null)
                {
                    var type = relOp.PhysicalOp.GetType();
                    var physicalOpName = ((XmlEnumAttribute)Attribute.GetCustomAttribute(type.GetField(relOp.PhysicalOp.ToString()), typeof(XmlEnumAttribute)))?.Name ?? relOp.PhysicalOp.ToString();

                    if (i.DefinedValues != null)
                    {
                        foreach (var dv in i.DefinedValues)
                        {
                            var definedValuesList = dv.Item as ColumnReferenceType;
                            ScalarType definedValuesScalar = null;
                            if (dv.Items != null && dv.Items.Count() > 0)
                            {
                                definedValuesScalar = dv.Items[0] as ScalarType;
                            }

                            if (definedValuesList != null && definedValuesScalar != null)
                            {
                                statementVeiewModel.QueryExpressions.Add(new QueryExpression()
                                {
                                    OperatorType = physicalOpName,
                                    ExpressionName = definedValuesList.Column,
                                    Expression = definedValuesScalar.ScalarString,
                                    ExpandedExpression = definedValuesScalar.ScalarString,
                                });
                            }
                        }
                    }

                    var oneChild = i as IOperatable;
                    if (oneChild != null)
                    {
                        AddExpression(statementVeiewModel, oneChild.RelOp);
                    }

                    var multipleChildren = i as IOperatableArray;
                    if (multipleChildren != null)
                    {
                        foreach (var item in multipleChildren.RelOp)
                        {
                            AddExpression(statementVeiewModel, item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts view-model children into a PlanTree hierarchy by recursing through NextItems.
        /// Non-operator items are skipped together with their subtrees. An operator whose NodeId
        /// already appears in this level's list is dropped along with its children, so the first
        /// occurrence wins.
        /// </summary>
        private static List<DataModel.PlanTree> MapToHierarchicalListOfPlanTree(List<SelsaRen.ExecutionPlanModel.ViewModel.QueryPlanItemViewModel> list)
        {
            var returnList = new List<DataModel.PlanTree>();

            foreach (var child in list)
            {
                var relOpViewModel = child as SelsaRen.ExecutionPlanModel.ViewModel.RelOpViewModel;
                if (relOpViewModel != null)
                {
                    var node = CreatePlanTreeNode(relOpViewModel);
                    node.PhysicalOp = child.Name;
                    node.Parallel = relOpViewModel.RelOp.Parallel;
                    node.Partitioned = relOpViewModel.RelOp.Partitioned;
                    var scanType = relOpViewModel.RelOp.Item as IndexScanType;
                    if (scanType != null)
                    {
                        node.Ordered = scanType.Ordered;
                    }

                    if (returnList.Count(a => a.NodeId == node.NodeId) == 0)
                    {
                        // Same naming rule as in ConvertColumn: X with logical Y becomes X (Y)
                        // unless X already contains Y.
                        if (relOpViewModel.Name != relOpViewModel.LogicalOperationName && !relOpViewModel.Name.Contains(relOpViewModel.LogicalOperationName))
                        {
                            node.PhysicalOp = relOpViewModel.Name + " (" + relOpViewModel.LogicalOperationName + ")";
                        }

                        // Children are built only for operators that are kept.
                        if (child.HasChildren)
                        {
                            node.Children = MapToHierarchicalListOfPlanTree(child.NextItems);
                        }

                        returnList.Add(node);
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Builds a PlanTree for one operator. It copies every tooltip property whose upper-cased
        /// name matches a writable PlanTree property of type int, double, bool or string,
        /// converting with Convert; a value that cannot be converted throws, since nothing here
        /// catches it. Sort operators get Ordered set before this copy, so a tooltip Ordered value
        /// overrides it. ActualRowsByThread lists actual rows by ascending thread, or is null
        /// without runtime information.
        /// </summary>
        private static DataModel.PlanTree CreatePlanTreeNode(SelsaRen.ExecutionPlanModel.ViewModel.RelOpViewModel child)
        {
            var properties = typeof(DataModel.PlanTree);
            // Maps each upper-cased property name to its PropertyInfo and is rebuilt on every
            // call; names that differ only in case collapse into the last one read.
            var props = new System.Collections.Hashtable();
            foreach (var prop in properties.GetProperties())
            {
                props[prop.Name.ToUpper()] = prop;
            }

            var planTree = new DataModel.PlanTree();
            planTree.LogicalOp = child.RelOp.LogicalOp;
            planTree.NodeId = child.RelOp.NodeId;
            if (child.RelOp.Item.GetType() == typeof(SortType))
            {
                planTree.Ordered = true;
            }
            foreach (var property in child.ToolTipViewModel.PropertiesFromModel)
            {
                var reflectionProp = (PropertyInfo)props[property.Name.ToUpper()];
                if (reflectionProp != null && reflectionProp.CanWrite)
                {
                    if (reflectionProp.PropertyType.Name.ToUpper() == "INT32")
                    {
                        reflectionProp.SetValue(planTree, Convert.ToInt32(property.Value), null);
                    }
                    if (reflectionProp.PropertyType.Name.ToUpper() == "DOUBLE")
                    {
                        reflectionProp.SetValue(planTree, Convert.ToDouble(property.Value), null);
                    }
                    if (reflectionProp.PropertyType.Name.ToUpper() == "BOOLEAN")
                    {
                        reflectionProp.SetValue(planTree, Convert.ToBoolean(property.Value), null);
                    }
                    if (reflectionProp.PropertyType.Name.ToUpper() == "STRING")
                    {
                        reflectionProp.SetValue(planTree, Convert.ToString(property.Value), null);
                    }
                }
            }

            // Parallelism operators also record their partitioning type and a comma-separated list
            // of partition column names.
            if (child.RelOp.Item is SelsaRen.ExecutionPlanModel.ParallelismType)
            {
                planTree.PartitioningType = ((SelsaRen.ExecutionPlanModel.ParallelismType)child.RelOp.Item).PartitioningType.ToString();
                if (((SelsaRen.ExecutionPlanModel.ParallelismType)child.RelOp.Item).PartitionColumns != null)
                {
                    planTree.PartitionColumns = string.Join(",", ((SelsaRen.ExecutionPlanModel.ParallelismType)child.RelOp.Item).PartitionColumns.Select(c => c.Column));
                }
            }

            planTree.ActualRowsByThread = child.RelOp.RunTimeInformation?.OrderBy(i => i.Thread).Select(i => i.ActualRows).ToArray();
            return planTree;
        }

        /// <summary>
        /// Flattens a list of operators into PlanTree rows without children. Every element must be
        /// a RelOpViewModel, because the foreach casts each one and throws otherwise. Dots are
        /// removed from the object name, so [db].[dbo].[T] becomes [db][dbo][T]. PhysicalOp follows
        /// the same naming rule as the hierarchical list.
        /// </summary>
        private static List<DataModel.PlanTree> MapToFlatListOfPlanTree(List<SelsaRen.ExecutionPlanModel.ViewModel.QueryPlanItemViewModel> list)
        {
            var returnList = new List<DataModel.PlanTree>();

            foreach (SelsaRen.ExecutionPlanModel.ViewModel.RelOpViewModel item in list)
            {
                var node = CreatePlanTreeNode(item);
                if (!string.IsNullOrEmpty(node.Object))
                {
                    node.Object = node.Object.Replace(".", "");
                }
                node.PhysicalOp = item.Name;
                if (item.Name != (item.LogicalOperationName) && !item.Name.Contains(item.LogicalOperationName))
                {
                    node.PhysicalOp = item.Name + " (" + item.LogicalOperationName + ")";
                }

                returnList.Add(node);
            }

            return returnList;
        }


        /// <summary>
        /// Runs a server-side trace filtered to this session and turns its raw rows into a
        /// statement tree. Rows read by GetTraceDataAsync go into TraceDataList, whose NewItem,
        /// EventCompleted and EventTextDataReady events drive the handlers below. A stack tracks
        /// the statement open at each nesting level, and StatementCompleted and ShowPlanXml hand
        /// statements to QueryExecutionManager. Dispose stops the trace and waits for the reading
        /// task.
        /// </summary>
        private sealed class TraceAnalyzer : IDisposable
        {
            private readonly ExecutionContext _context;
            private readonly SqlConnection _traceConnection;
            /// <summary>
            /// Stack of open statements with the innermost on top; incoming rows and showplans
            /// attach to the top statement.
            /// </summary>
            private readonly Stack<Statement> _stmtTree = new Stack<Statement>(3);
            private readonly TraceDataList _traceData = new TraceDataList();
            /// <summary>
            /// Server trace id, which stays -1 until SetTraceEvents has created the trace.
            /// </summary>
            private int _traceId = -1;
            private Task _getTraceDataTask;

            /// <summary>
            /// Creates the trace connection but does not open it; StartAsync opens it.
            /// </summary>
            public TraceAnalyzer(ExecutionContext context)
            {
                if (context == null)
                {
                    throw new ArgumentNullException(nameof(context));
                }
                _context = context;
                _traceConnection = _context.GetNewConnction();
                _traceData.NewItem += NewItemHandler;
                _traceData.EventCompleted += EventCompletedHandler;
                _traceData.EventTextDataReady += EventTextDataReadyHandler;
            }

            /// <summary>
            /// Order matters: the connection must be open before the trace is created on it, and
            /// the trace id must exist before the reading task builds its sp_trace_getdata command.
            /// </summary>
            public async Task StartAsync(CancellationToken cancellationToken)
            {
                await _traceConnection.OpenAsync(cancellationToken);
                SetTraceEvents();
                _getTraceDataTask = GetTraceDataAsync(cancellationToken);
            }

            private void SetTraceEvents()
            {
                // Creates the trace, enables the listed event and column pairs, sets the integer
                // filter to this session's id from _context.Spid, starts the trace, and returns
                // the new trace id as the single scalar result.
                using (var command = new SqlCommand($@"-- Create a Queue
declare @rc int
declare @TraceID int
exec @rc = sp_trace_create @TraceID output, 1, NULL, NULL, NULL
-- Set the events
declare @on bit
set @on = 1
exec sp_trace_setevent @TraceID,122,  1, @on
exec sp_trace_setevent @TraceID,122, 27, @on
exec sp_trace_setevent @TraceID, 44,  1, @on
exec sp_trace_setevent @TraceID, 44, 27, @on
exec sp_trace_setevent @TraceID, 44, 29, @on
exec sp_trace_setevent @TraceID, 44, 30, @on
exec sp_trace_setevent @TraceID, 45, 10, @on
exec sp_trace_setevent @TraceID, 45, 27, @on
exec sp_trace_setevent @TraceID, 45,  9, @on
exec sp_trace_setevent @TraceID, 45, 18, @on
exec sp_trace_setevent @TraceID, 45, 21, @on
exec sp_trace_setevent @TraceID, 45,  3, @on
exec sp_trace_setevent @TraceID, 45, 13, @on
exec sp_trace_setevent @TraceID, 45, 15, @on
exec sp_trace_setevent @TraceID, 45,  8, @on
exec sp_trace_setevent @TraceID, 45, 55, @on
exec sp_trace_setevent @TraceID, 45,  5, @on
exec sp_trace_setevent @TraceID, 45, 11, @on
exec sp_trace_setevent @TraceID, 45, 29, @on
exec sp_trace_setevent @TraceID, 45,  6, @on
exec sp_trace_setevent @TraceID, 45, 22, @on
exec sp_trace_setevent @TraceID, 45, 34, @on
exec sp_trace_setevent @TraceID, 45, 61, @on
exec sp_trace_setevent @TraceID, 45, 16, @on
exec sp_trace_setevent @TraceID, 45, 12, @on
exec sp_trace_setevent @TraceID, 45, 14, @on
exec sp_trace_setevent @TraceID, 45,  1, @on
exec sp_trace_setevent @TraceID, 45,  4, @on
exec sp_trace_setevent @TraceID, 45, 17, @on
exec sp_trace_setevent @TraceID, 45, 48, @on
exec sp_trace_setevent @TraceID, 40,  1, @on
exec sp_trace_setevent @TraceID, 40, 27, @on
exec sp_trace_setevent @TraceID, 40, 29, @on
exec sp_trace_setevent @TraceID, 40, 30, @on
exec sp_trace_setevent @TraceID, 41, 10, @on
exec sp_trace_setevent @TraceID, 41, 27, @on
exec sp_trace_setevent @TraceID, 41,  9, @on
exec sp_trace_setevent @TraceID, 41, 18, @on
exec sp_trace_setevent @TraceID, 41, 21, @on
exec sp_trace_setevent @TraceID, 41,  3, @on
exec sp_trace_setevent @TraceID, 41, 13, @on
exec sp_trace_setevent @TraceID, 41, 15, @on
exec sp_trace_setevent @TraceID, 41,  8, @on
exec sp_trace_setevent @TraceID, 41, 55, @on
exec sp_trace_setevent @TraceID, 41,  5, @on
exec sp_trace_setevent @TraceID, 41, 11, @on
exec sp_trace_setevent @TraceID, 41, 29, @on
exec sp_trace_setevent @TraceID, 41,  6, @on
exec sp_trace_setevent @TraceID, 41, 22, @on
exec sp_trace_setevent @TraceID, 41, 34, @on
exec sp_trace_setevent @TraceID, 41, 61, @on
exec sp_trace_setevent @TraceID, 41, 16, @on
exec sp_trace_setevent @TraceID, 41, 12, @on
exec sp_trace_setevent @TraceID, 41, 14, @on
exec sp_trace_setevent @TraceID, 41,  1, @on
exec sp_trace_setevent @TraceID, 41,  4, @on
exec sp_trace_setevent @TraceID, 41, 17, @on
exec sp_trace_setevent @TraceID, 41, 48, @on
-- Set the Filters
declare @intfilter int
declare @bigintfilter bigint
set @intfilter = {_context.Spid}
exec sp_trace_setfilter @TraceID, 12, 0, 0, @intfilter
exec sp_trace_setfilter @TraceID, 30, 0, 0, 0
exec sp_trace_setstatus @TraceID, 1
select TraceID=@TraceID", _traceConnection))
                {
                    command.CommandTimeout = _context.CommandTimeout;
                    _traceId = (int)command.ExecuteScalar();
                }
            }

            /// <summary>
            /// Streams trace rows on a thread-pool task over _traceConnection, which stays busy
            /// with this reader until the trace is closed. Each row's column id, length and raw
            /// bytes become a TraceData added to _traceData, and NULL columns keep their defaults.
            /// </summary>
            private Task GetTraceDataAsync(CancellationToken cancellationToken)
            {
                return Task.Run(async () =>
                    {
                        using (var command = new SqlCommand($"sp_trace_getdata {_traceId}, 0", _traceConnection))
                        {
                            // No timeout, so the read lasts as long as the trace stays open.
                            command.CommandTimeout = 0;
                            using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                            {
                                while (await reader.ReadAsync(cancellationToken))
                                {
                                    cancellationToken.ThrowIfCancellationRequested();
                                    var traceData = new TraceData();
                                    if (!reader.IsDBNull(0))
                                    {
                                        // The (int) unboxing requires the server to return these
                                        // two columns as int values.
                                        traceData.columnid = (int)reader.GetValue(0);
                                    }
                                    if (!reader.IsDBNull(1))
                                    {
                                        traceData.length = (int)reader.GetValue(1);
                                    }
                                    if (!reader.IsDBNull(2))
                                    {
                                        traceData.data = reader.GetValue(2) as byte[];
                                    }
                                    _traceData.Add(traceData);
                                }
                            }
                        }

                    }, cancellationToken);
            }

            /// <summary>
            /// Stops and then closes the trace on a new connection, because _traceConnection is
            /// taken by the open getdata reader.
            /// </summary>
            private void StopAndCloseTrace()
            {
                using (var connection = _context.GetNewConnction())
                {
                    using (var command = new SqlCommand(
                        $@"declare @TraceID int
set @TraceID={_traceId}
exec sp_trace_setstatus @TraceID, 0
exec sp_trace_setstatus @TraceID, 2",
                   connection))
                    {
                        connection.Open();
                        command.CommandTimeout = _context.CommandTimeout;
                        command.ExecuteNonQuery();
                    }
                }
            }

            /// <summary>
            /// Stops the trace, waits for the reading task and closes the connection. Any failure,
            /// including a faulted or cancelled reading task, is swallowed so that Dispose can
            /// continue.
            /// </summary>
            public void Close()
            {
                try
                {
                    StopAndCloseTrace();
                    // Waits for the reading task to end before the connection is closed.
                    _getTraceDataTask?.Wait();
                    _traceConnection.Close();
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            /// <summary>
            /// Close runs first, so the reading task has ended before the connection is disposed
            /// and the handlers are detached.
            /// </summary>
            public void Dispose()
            {
                Close();
                _traceConnection.Dispose();
                _traceData.EventCompleted -= EventCompletedHandler;
                _traceData.EventTextDataReady -= EventTextDataReadyHandler;
                _traceData.NewItem -= NewItemHandler;
            }


            /// <summary>
            /// Parses event class 122 text as a showplan and attaches it to the statement on top of
            /// the stack. If the plan's first statement has no type, one is inferred from the
            /// traced text: INSERT for text starting with insert or a first operator with logical
            /// op Insert, COND WITH QUERY for text starting with if or a conditional statement, and
            /// SELECT otherwise. Missing statement text is filled in from the trace, then
            /// ShowPlanXml is raised.
            /// </summary>
            private void EventTextDataReadyHandler(object s, EventArgs<TraceEvent> e)
            {
                // Other event types and empty text are ignored, as is text that arrives with no
                // open statement.
                if (e.Arg.Type != 122 || string.IsNullOrEmpty(e.Arg.Text)) // TextData
                {
                    return;
                }
                var stmt = GetCurrentStmt();
                if (stmt == null)
                {
                    return;
                }
                var planXml = ShowPlanXmlParser.LoadXML<ShowPlanXML>(e.Arg.Text);
                if (planXml != null)
                {
                    var statement = planXml.Items.FirstOrDefault();
                    if (statement != null)
                    {
                        if (string.IsNullOrEmpty(statement.StatementType) && !string.IsNullOrEmpty(stmt.Text))
                        {
                            if (statement is StmtSimpleType)
                            {
                                if (stmt.Text.StartsWith("insert", StringComparison.OrdinalIgnoreCase) || statement.GetRelOps().FirstOrDefault()?.LogicalOp == LogicalOpType.Insert)
                                {
                                    statement.StatementType = "INSERT";
                                }
                                else if (stmt.Text.StartsWith("if", StringComparison.OrdinalIgnoreCase))
                                {
                                    statement.StatementType = "COND WITH QUERY";
                                }
                                else
                                {
                                    statement.StatementType = "SELECT";
                                }
                            }
                            else if (statement is StmtCondType)
                            {
                                statement.StatementType = "COND WITH QUERY";
                            }
                        }

                        if (string.IsNullOrEmpty(statement.StatementText))
                        {
                            statement.StatementText = stmt.Text;
                        }
                    }
                    stmt.TraceXmlPlan = planXml;
                    OnShowPlanXml(stmt);
                }
            }

            /// <summary>
            /// Maintains the statement stack. A starting event with text creates a statement whose
            /// parent is the current top, adds it to the parent's SubStatements or, at top level,
            /// to _context.Statements, and pushes it. A completed event closes the statement at its
            /// level: with a stack of A(1), B(2), C(3), a completion at level 2 pops C, raises
            /// StatementCompleted for B and pops it, which leaves A on top.
            /// </summary>
            private void EventCompletedHandler(object s, EventArgs<TraceEvent> e)
            {
                var stmt = GetCurrentStmt();
                switch (e.Arg.Type)
                {
                    case 40: // SQL:StmtStarting
                    case 44: // SP:StmtStarting
                        if (string.IsNullOrEmpty(e.Arg.Text))
                        {
                            return;
                        }
                        var newStmt = new Statement
                        {
                            Text = e.Arg.Text,
                            NestLevel = e.Arg.NestLevel,
                            Parent = stmt
                        };
                        // StatementStarting is raised before the new statement is attached to its
                        // parent or to _context.Statements.
                        OnStatementStarting(newStmt);
                        (newStmt.Parent?.SubStatements ?? _context.Statements).Add(newStmt);
                        _stmtTree.Push(newStmt);
                        break;
                    case 41: // SQL:StmtCompleted
                    case 45: // SP:StmtCompleted
                        // A completion for a level deeper than the current top, or with no open
                        // statement, is ignored.
                        if (stmt == null || (stmt.NestLevel < e.Arg.NestLevel))
                        {
                            return;
                        }
                        // Statements deeper than the completing level are popped without a
                        // completed event, and Peek expects a statement at the event's level to
                        // remain beneath them.
                        while (stmt.NestLevel > e.Arg.NestLevel)
                        {
                            _stmtTree.Pop();
                            stmt = _stmtTree.Peek();
                        }
                        // The handler runs before the pop, while the statement is still on top.
                        OnStatementCompleted(stmt);
                        _stmtTree.Pop();
                        break;
                }
            }

            /// <summary>
            /// Appends each raw trace row to the current statement's TraceData and calls its
            /// OnChanged; rows that arrive with no open statement are dropped.
            /// </summary>
            private void NewItemHandler(object s, EventArgs<TraceData> e)
            {
                var stmt = GetCurrentStmt();
                stmt?.TraceData.Add(e.Arg);
                if (stmt == null)
                {
                    return;
                }
                stmt.OnChanged();
            }

            /// <summary>
            /// Returns null when no statement is open.
            /// </summary>
            private Statement GetCurrentStmt()
            {
                return _stmtTree.Count > 0 ? _stmtTree.Peek() : null;
            }

            private void OnStatementCompleted(Statement statement)
            {
                StatementCompleted?.Invoke(this, new EventArgs<Statement>(statement));
            }

            private void OnStatementStarting(Statement statement)
            {
                StatementStarting?.Invoke(this, new EventArgs<Statement>(statement));
            }

            public event EventHandler<EventArgs<Statement>> StatementStarting;

            public event EventHandler<EventArgs<Statement>> StatementCompleted;

            private void OnShowPlanXml(Statement statement)
            {
                ShowPlanXml?.Invoke(this, new EventArgs<Statement>(statement));
            }

            public event EventHandler<EventArgs<Statement>> ShowPlanXml;
        }

        /// <summary>
        /// Pairs plans read from the main connection's result sets with statements completed by the
        /// trace, on a background task fed by two blocking queues. For each plan it takes
        /// statements in order until one's traced plan has the same QueryPlanHash on its first
        /// item. In ActualWithStatements mode that statement's XmlPlan becomes the plan; in
        /// ActualWithLiveData mode the plan becomes the statement's last live frame. Complete ends
        /// the queues and waits for the task.
        /// </summary>
        private class PlanMatchManager
        {
            private readonly ExecutionContext _context;
            /// <summary>
            /// Both queues are first-in first-out, so plans and statements are matched in arrival
            /// order.
            /// </summary>
            private readonly BlockingCollection<ShowPlanXML> _plans = new BlockingCollection<ShowPlanXML>(new ConcurrentQueue<ShowPlanXML>());
            private readonly BlockingCollection<Statement> _statements = new BlockingCollection<Statement>(new ConcurrentQueue<Statement>());
            /// <summary>
            /// Starts as a completed task, so Complete can wait on it even if StartAsync never ran.
            /// </summary>
            private Task _task = Task.FromResult(0);

            public PlanMatchManager(ExecutionContext context)
            {
                if (context == null)
                {
                    throw new ArgumentNullException(nameof(context));
                }
                _context = context;
            }

            /// <summary>
            /// Starts the matcher and returns a completed task at once. The loop runs until the
            /// plan queue is completed and drained, the token is cancelled, or an exception ends
            /// it. Example: plan P with hash h1 and queued statements S1 (h0) then S2 (h1): S1 is
            /// consumed without a match, and in live mode gets its own traced plan as its last
            /// frame, then S2 takes P.
            /// </summary>
            public Task StartAsync(CancellationToken cancellationToken)
            {
                _task = Task.Run(async () =>
                {
                    do
                    {
                        ShowPlanXML plan;
                        try
                        {
                            // Blocks until a plan arrives; once the queue is completed and empty,
                            // Take throws InvalidOperationException.
                            plan = _plans.Take(cancellationToken);
                        }
                        catch (InvalidOperationException)
                        {
                            break; // Stop matching if queue is complete
                        }

                        do
                        {
                            // Blocks until the trace delivers a statement; this wait ends on a
                            // matched hash, on cancellation, or when the statement queue is
                            // completed and empty.
                            var stmt = _statements.Take(cancellationToken);
                            // Only the first item of each plan is compared. Every queued plan has
                            // at least one item, because the reader loop queues only non-empty
                            // plans.
                            if (plan.Items[0].QueryPlanHash == stmt.TraceXmlPlan.Items[0].QueryPlanHash)
                            {
                                if (_context.Mode == ExecutionPlanMode.ActualWithStatements)
                                {
                                    stmt.XmlPlan = plan;
                                    break;
                                }
                                else if (_context.Mode == ExecutionPlanMode.ActualWithLiveData)
                                {
                                    //Add complete plan as last frame

                                    await stmt.AddLastLiveQueryFrameAsync(plan);
                                    break;
                                }
                                // In any other mode the matched statement is consumed without
                                // being changed.
                                break;
                            }
                            else if (_context.Mode == ExecutionPlanMode.ActualWithLiveData)
                            {
                                //Add complete plan as last frame (for statments with no detected plan)
                                await stmt.AddLastLiveQueryFrameAsync(stmt.TraceXmlPlan);
                            }
                        } while (!cancellationToken.IsCancellationRequested);
                    } while (!cancellationToken.IsCancellationRequested);
                }, cancellationToken);
                // Returns at once; the matching work lives in _task.
                return Task.FromResult(0);
            }

            public void AddPlan(ShowPlanXML plan)
            {
                _plans.Add(plan);
            }

            /// <summary>
            /// Completing both queues lets blocked Take calls end once the queues are drained, so
            /// the matcher can exit. Any exception the matcher ends with, such as Take on a
            /// completed statement queue, is swallowed by the wait.
            /// </summary>
            public void Complete()
            {
                _plans.CompleteAdding();
                _statements.CompleteAdding();
                try
                {
                    _task.Wait();
                }
                catch
                {
                    // ignored
                }
            }

            /// <summary>
            /// Called only for statements that carry a traced plan, which the matcher reads without
            /// a null check.
            /// </summary>
            public void AddStatement(Statement statement)
            {
                _statements.Add(statement);
            }
        }
    }
}
