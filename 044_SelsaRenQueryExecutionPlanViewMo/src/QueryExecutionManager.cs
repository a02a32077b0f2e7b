/*
 * Runs SQL batches against a server to collect estimated, actual or live execution plans, and
 * turns a parsed plan into the grids and lists that a statement view shows. For actual and live
 * runs, GenerateActualExecutionPlanAsync executes the batches on one connection with statistics
 * directives on. The nested TraceAnalyzer runs a server trace whose events build the Statement
 * tree in the context. Plans read from result sets and statements completed by the trace go to
 * PlanMatchManager, which pairs them by query plan hash on a background task. In live mode,
 * StartLiveQueryTrace also polls per-node progress on another connection. The Generate* methods
 * then read a BaseStatementViewModel's plan tree and fill collections and visibility flags on a
 * StatmentViewModel, and the private helpers map plan nodes to PlanTree and QueryColumn objects.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.EventArgs;
using SelsaRen.QueryExecutionPlan.DataModel.QueryExecution;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.ExecutionResult;
using SelsaRen.QueryExecutionPlan.ViewModel.Join;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using DM = SelsaRen.QueryExecutionPlan.DataModel;
using EM = SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using EM_Statistics = SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props.PropertiesCollection;
using M = SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using ExecutionContext = SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.ExecutionContext;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Documents;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Holds no state of its own: every public method is static and works through the
    /// ExecutionContext or view model passed in, plus the global ApplicationOptions instance, so
    /// calls from different executions share only those objects.
    /// </summary>
    public class QueryExecutionManager
    {
            /// <summary>
            /// Rebuilds runnable script text from a statement and, recursively, the statements of a
            /// conditional's Then and Else blocks. Each text is appended to queryBuilder followed
            /// either by nothing or by a GO separator line. For example, a statement "SELECT 1" of
            /// type "SELECT" is appended as-is, while a statement of another type whose text does
            /// not end in GO or ';' is appended as "text\r\nGO\r\n".
            /// </summary>
            public static void AppendStatment(StringBuilder queryBuilder, M.BaseStmtInfoType statmentInfo)
            {
                // An empty text ends the call before the conditional branches are visited, so the
                // nested Then/Else statements of a conditional with no text are not appended
                // either.
                if (string.IsNullOrEmpty(statmentInfo.StatementText))
                    return;

                // No separator is added when the text already ends the batch or statement itself
                // (trailing GO or ';'), when it is a conditional whose branches follow, or when it
                // has one of the listed statement types; every other statement gets a trailing
                // "\r\nGO\r\n".
                var goOrEmpty = statmentInfo.StatementText.TrimEnd().EndsWith("GO", StringComparison.OrdinalIgnoreCase)
                               || statmentInfo.StatementText.TrimEnd().EndsWith(";")
                               || statmentInfo is M.IConditional
                               || string.Equals(statmentInfo.StatementType, "COND WITH QUERY", StringComparison.OrdinalIgnoreCase)
                               || string.Equals(statmentInfo.StatementType, "SELECT WITHOUT QUERY", StringComparison.OrdinalIgnoreCase)
                               || string.Equals(statmentInfo.StatementType, "SELECT", StringComparison.OrdinalIgnoreCase)
                               || string.Equals(statmentInfo.StatementType, "SET ON/OFF", StringComparison.OrdinalIgnoreCase) ?
                               string.Empty :
                               "\r\nGO\r\n";

                // A statement that begins with ';' must join the previous one. If the builder
                // currently ends with the separator, the separator is removed first, so
                // "A\r\nGO\r\n" followed by ";B" becomes "A;B" instead of a new batch starting
                // with a semicolon.
                if (queryBuilder.ToString().EndsWith("\r\nGO\r\n")
                    && statmentInfo.StatementText.TrimStart().StartsWith(";"))
                {
                    queryBuilder.Remove(queryBuilder.Length - ("\r\nGO\r\n").Length, ("\r\nGO\r\n").Length);
                }

                queryBuilder.Append(statmentInfo.StatementText + goOrEmpty);

                // Branches are walked depth-first, Then before Else. Every nested statement goes
                // through the same separator rules, so a nested conditional's own branches are
                // expanded in turn.
                if (statmentInfo is M.IConditional)
                {
                    var cond = statmentInfo as M.IConditional;

                    if (cond.Then != null && cond.Then.Statements != null)
                    {
                        var thenStatements = cond.Then.Statements.Items;

                        if (thenStatements != null)
                        {
                            foreach (var stmt in thenStatements)
                            {
                                AppendStatment(queryBuilder, stmt);
                            }
                        }
                    }

                    if (cond.Else != null && cond.Else.Statements != null)
                    {
                        var elseStatements = cond.Else.Statements.Items;

                        if (elseStatements != null)
                        {
                            foreach (var stmt in elseStatements)
                            {
                                AppendStatment(queryBuilder, stmt);
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Executes queryText batch by batch on a fresh connection with STATISTICS IO, TIME and XML
        /// on, and fills context with statements, plans, messages, results, timing and wait stats.
        /// With the server trace running, statements come from trace events and are paired with
        /// result-set plans by PlanMatchManager. Without the trace, each batch's plans are merged
        /// and split into statements directly. Cancellation is checked between steps, and the
        /// finally block stops matching, the wait-stats session and the directives even on failure.
        /// </summary>
        public static async Task<ExecutionContext> GenerateActualExecutionPlanAsync(ExecutionContext context, string queryText, int serverVersion, CancellationToken cancellationToken)
        {
            var ctx = context;
            var trqceEventsStatements = new List<EM.Model.ShowPlanXML>();
            var resultDataSet = new DataSet();
            // Decides the reading strategy for every batch: when true, each result set is loaded
            // into a DataTable and sorted into user data or plan; when false, rows are only
            // scanned for plan XML and user rows are discarded.
            var showResultsChecked = EM.Model.ApplicationOptions.Instance.QueryExecutionOptions.ShowExecutionResults;
            var traceStatementId = 0;
            // An empty batch list skips all server work and returns the context unchanged, with no
            // connection opened.
            var batches = QueryBatchParserHelper.SplitToBatches(queryText);

            if (batches.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // This connection runs the user's batches, so everything session-scoped must be
                // done on it: the SPID lookup, the SET directives, and the trace and live-query
                // filters that use that SPID.
                using (var connection = ctx.GetNewConnction())
                {
                    connection.Open();
                    var messages = string.Empty;

                    // Stores the session id in ctx.Spid before TraceAnalyzer.SetTraceEvents and
                    // StartLiveQueryTrace format it into their SQL; both read it from the context.
                    GetSpid(ctx, connection);
                    // These SET options are session-level, so they affect only batches sent on
                    // this connection. With STATISTICS XML on, the server returns an extra
                    // single-column result set carrying plan XML after each statement, which
                    // ReadPlan recognizes.
                    SetDirective(connection, "STATISTICS IO", true);
                    SetDirective(connection, "STATISTICS TIME", true);
                    SetDirective(connection, "STATISTICS XML", true);

                    cancellationToken.ThrowIfCancellationRequested();

                    using (var livePlanConnection = ctx.GetNewConnction())
                    {
                        // The wait-stats event session starts before any batch runs so that waits
                        // during execution are captured. It is read by GetWaitStatsAsync after the
                        // batches and stopped in the finally block.
                        var waitStatsConnection = new WaitStatsMonitor(livePlanConnection, ctx);
                        waitStatsConnection.StartEventSession();
                        // Created before the trace handlers are attached, because the
                        // StatementCompleted handler and the result loops feed it with
                        // AddStatement and AddPlan.
                        var planMatch = new PlanMatchManager(ctx);

                        try
                        {
                            // StartAsync launches the matching loop on the thread pool and hands
                            // back an already finished task, so this await does not wait for any
                            // matching.
                            await planMatch.StartAsync(cancellationToken);

                            // Disposing the analyzer at the end of this block stops the trace and
                            // waits for its reader task. This happens before context.XmlPlan is
                            // merged from the statements.
                            using (var analyzer = new TraceAnalyzer(ctx, queryText))
                            {
                                // Runs when the trace delivers a plan for the current statement.
                                // Only in Live mode and only when a trace plan exists, it adopts
                                // that plan as the statement's XmlPlan and seeds a first frame at
                                // elapsed time 0 holding every operator's estimated rows. It then
                                // starts the polling task that adds later frames.
                                void OnShowPlanXml(object sender, SelsaRen.QueryExecutionPlan.DataModel.EventArgs.EventArgs<Statement> args)
                                {
                                    if (ctx.Mode == ExecutionPlanMode.Live
                                        && args.Arg.TraceXmlPlan != null)
                                    {
                                        args.Arg.XmlPlan = args.Arg.TraceXmlPlan;
                                        var nodesStatuses = new List<NodeExecutionStatus>();
                                        foreach (var relOp in args.Arg.XmlPlan.Items.SelectMany(x => x.GetRelOps()))
                                        {
                                            // Gives operators without runtime information a single
                                            // empty per-thread counter entry, so every operator in
                                            // the adopted plan carries at least one counter object
                                            // before live frames arrive.
                                            relOp.RunTimeInformation = relOp.RunTimeInformation ?? new RunTimeInformationTypeRunTimeCountersPerThread[] { new RunTimeInformationTypeRunTimeCountersPerThread() };
                                            nodesStatuses.Add(new NodeExecutionStatus()
                                            {
                                                NodeId = relOp.NodeId,
                                                EstimatedRows = relOp.EstimateRows
                                            });
                                        }
                                        args.Arg.LiveQueryFrames.Enqueue(new LiveQueryFrame()
                                        {
                                            ElapsedTime = 0,
                                            NodesStatuses = new NodeExecutionStatusList(nodesStatuses)
                                        });
                                        // The polling task is kept on the statement. It stops on
                                        // the main token or on the statement's own
                                        // LiveQueryTraceCts, and also ends by itself once a frame
                                        // reports 100 percent.
                                        args.Arg.LiveQueryWorkerTask = StartLiveQueryTrace(ctx, args.Arg, cancellationToken);
                                    }
                                }
                                // Set between a starting and a completed trace event, so
                                // ErrorMessage text is collected only while a statement is
                                // running. That text is what ends up in TableIoMessage.
                                bool newSatementStarted = false;

                                analyzer.ShowPlanXml += OnShowPlanXml;
                                analyzer.StatementStarting += (sender, args) =>
                                {
                                    newSatementStarted = true;
                                    traceStatementId++;
                                };
                                // Hands the messages gathered during the statement to
                                // TableIoMessage, where ParseTableIOTrace later reads them, and
                                // resets the buffer for the next statement. When results are not
                                // shown, only statements that received a trace plan are queued for
                                // matching; otherwise every completed statement is.
                                analyzer.StatementCompleted += (sender, args) =>
                                {
                                    newSatementStarted = false;
                                    args.Arg.TableIoMessage = messages;
                                    messages = string.Empty;

                                    if (!showResultsChecked)
                                    {
                                        if (args.Arg.TraceXmlPlan != null)
                                        {
                                            planMatch.AddStatement(args.Arg);
                                        }
                                    }
                                    else
                                    {
                                        planMatch.AddStatement(args.Arg);
                                    }
                                };
                                // Messages from the trace are kept only while a statement is open;
                                // messages arriving between statements are dropped.
                                analyzer.ErrorMessage += (sender, args) =>
                                {
                                    if (newSatementStarted)
                                    {
                                        messages += args.Arg + "\n";
                                    }
                                };

                                // When the trace is not started, AnalyzerStarted stays false and
                                // every plan below goes to trqceEventsStatements, which is merged
                                // and split into statements after each batch.
                                if (serverVersion > 10) //Query trace does not work on SQL Server 2008.
                                    await analyzer.StartAsync(cancellationToken);
                                // The measured time spans all batches, including reading and
                                // loading their result sets, and is taken with DateTime.Now, so it
                                // is wall-clock time.
                                var now = DateTime.Now;

                                foreach (var batch in batches)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    // When the query-trace option is enabled, UpdateBatch appends
                                    // the option text to each top-level DML statement of the
                                    // batch; otherwise the batch is sent unchanged.
                                    var sqlString = UpdateBatch(batch);

                                    using (var command = new SqlCommand(sqlString, connection))
                                    {
                                        // A CommandTimeout of 0 means no time limit, so Live runs
                                        // wait as long as the query takes while its progress is
                                        // polled. Other modes use the context's timeout.
                                        command.CommandTimeout = ctx.Mode == ExecutionPlanMode.Live ? 0 : ctx.CommandTimeout;

                                        // SequentialAccess makes the reader stream columns in
                                        // order; every consumer below reads each result set front
                                        // to back.
                                        using (var reader = await command.ExecuteReaderAsync(System.Data.CommandBehavior.SequentialAccess,
                                                                                             cancellationToken))
                                        {
                                            try
                                            {
                                                if (showResultsChecked)
                                                {
                                                    // DataTable.Load consumes the current result set,
                                                    // moves the reader to the next one, and closes the
                                                    // reader when none is left. That is why the loop
                                                    // ends on reader.IsClosed rather than on NextResult.
                                                    do
                                                    {
                                                        var resultTable = new DataTable();
                                                        try
                                                        {
                                                            // On cancellation, this callback advances and closes
                                                            // the reader in a loop until an exception ends it,
                                                            // which unblocks the Load running on another thread.
                                                            // The callback is registered again for each result
                                                            // set.
                                                            cancellationToken.Register(() =>
                                                            {
                                                                try
                                                                {
                                                                    while (true)
                                                                    {
                                                                        reader.NextResult();
                                                                        reader.Close();
                                                                    }
                                                                }
                                                                catch
                                                                { }
                                                            });

                                                            // Load is synchronous, so it runs as a separate task
                                                            // and the await keeps this method asynchronous while
                                                            // the result set is read.
                                                            await
                                                                Task.Factory.StartNew(() =>
                                                                {
                                                                    try
                                                                    {
                                                                        // Load errors are swallowed here only after
                                                                        // cancellation, which is then detected by checking
                                                                        // the token after the await.
                                                                        resultTable.Load(reader);
                                                                    }
                                                                    catch (Exception)
                                                                    {
                                                                        if (!cancellationToken.IsCancellationRequested)
                                                                            throw;
                                                                    }
                                                                    finally
                                                                    {
                                                                        // A table that was only partly filled when
                                                                        // cancellation arrived is disposed here and is never
                                                                        // used below.
                                                                        if (cancellationToken.IsCancellationRequested)
                                                                            resultTable.Dispose();
                                                                    }
                                                                }, cancellationToken);

                                                        }
                                                        catch (Exception)
                                                        {
                                                            // Any failure while loading turns into
                                                            // OperationCanceledException when cancellation was
                                                            // requested; otherwise the original exception is
                                                            // rethrown.
                                                            cancellationToken.ThrowIfCancellationRequested();
                                                            throw;
                                                        }
                                                        if (cancellationToken.IsCancellationRequested)
                                                        {
                                                            resultTable.Clear();
                                                            resultTable.Dispose();
                                                            cancellationToken.ThrowIfCancellationRequested();
                                                        }

                                                        // ReadPlan returns a plan only for a one-column,
                                                        // one-row table with the showplan column; any other
                                                        // table counts as user results and yields null.
                                                        var plan = ReadPlan(resultTable);

                                                        if (plan == null)
                                                        {
                                                            // With the trace running, user result tables are
                                                            // queued in the analyzer, which attaches the first
                                                            // queued table to a completed statement whose
                                                            // RowsCount equals its row count. Without the trace
                                                            // they are collected into resultDataSet.
                                                            if (analyzer.AnalyzerStarted)
                                                            {
                                                                analyzer.AddResults(resultTable);
                                                            }
                                                            else
                                                            {
                                                                resultDataSet.Tables.Add(resultTable);
                                                            }
                                                        }
                                                        else if (plan.Items.Length != 0)
                                                        {
                                                            // Plans with no statement items are dropped. The
                                                            // rest go to the matcher when the trace is running,
                                                            // or else wait in trqceEventsStatements until the
                                                            // batch ends.
                                                            if (analyzer.AnalyzerStarted)
                                                            {
                                                                planMatch.AddPlan(plan);
                                                            }
                                                            else
                                                            {
                                                                trqceEventsStatements.Add(plan);
                                                            }
                                                        }

                                                    } while (!reader.IsClosed);
                                                }
                                                else
                                                {
                                                    do
                                                    {
                                                        while (await reader.ReadAsync(cancellationToken))
                                                        {
                                                            // Each row of every result set is tried as a plan.
                                                            // ReadPlan checks for exactly one field named like
                                                            // the showplan column, so rows of user result sets
                                                            // give null and are skipped.
                                                            var plan = ReadPlan(reader);

                                                            if (plan != null && plan.Items.Length != 0)
                                                            {
                                                                if (analyzer.AnalyzerStarted)
                                                                {
                                                                    planMatch.AddPlan(plan);
                                                                }
                                                                else
                                                                {
                                                                    trqceEventsStatements.Add(plan);
                                                                }
                                                            }
                                                        }
                                                    } while (await reader.NextResultAsync(cancellationToken));
                                                }
                                            }
                                            catch (OperationCanceledException)
                                            {
                                                // Asks the server to stop the running command before
                                                // the cancellation propagates out of the reader
                                                // block.
                                                command.Cancel();
                                                throw;
                                            }
                                        }

                                    }

                                    // Without the trace, this batch's plans are merged into one
                                    // plan, split into one Statement per statement and appended to
                                    // the context. The list is then cleared so the next batch
                                    // starts empty.
                                    if (!analyzer.AnalyzerStarted
                                        && trqceEventsStatements.Count > 0)
                                    {
                                        var executionPlan = ShowPlanXML.MergeStatements(trqceEventsStatements);
                                        context.Statements.AddRange(executionPlan.SplitByStatements().Select(plan => new Statement(plan)));

                                        trqceEventsStatements.Clear();
                                    }
                                }

                                var newTime = DateTime.Now;
                                ctx.ExecutionTime = (newTime - now);

                                // With the trace running, result tables are handed to statements
                                // rather than to resultDataSet. The set is therefore assigned only
                                // when the trace was not running or when the set received tables
                                // anyway.
                                if (showResultsChecked)
                                {
                                    if (!analyzer.AnalyzerStarted || resultDataSet.Tables.Count > 0)
                                    {
                                        ctx.ExecutionResults = resultDataSet;
                                    }
                                }
                            }

                            // Merges the plans of all statements that have one into the context's
                            // single plan. Statements without an XmlPlan, for example those never
                            // matched, are left out.
                            context.XmlPlan = ShowPlanXML.MergeBatches(context.Statements.Select(s => s.XmlPlan).Where(x => x != null).ToList());

                            // Wait stats are read here, before the finally block stops and drops
                            // the event session.
                            await waitStatsConnection.GetWaitStatsAsync(cancellationToken);
                        }
                        finally
                        {
                            // Complete is async void, so matching may still be running on the
                            // background task when this method returns.
                            planMatch.Complete();

                            waitStatsConnection.StopAndDropEventTrase();

                            // The directives are turned off only if the connection is still open.
                            // After a connection failure they are not reset, and the connection is
                            // closed here otherwise.
                            if (connection.State == ConnectionState.Open)
                            {
                                SetDirective(connection, "STATISTICS IO", false);
                                SetDirective(connection, "STATISTICS TIME", false);
                                SetDirective(connection, "STATISTICS XML", false);
                                connection.Close();
                            }
                        }
                    }
                }
            }

            return ctx;
        }

        /// <summary>
        /// Asks the server for estimated plans with SHOWPLAN_XML on, which makes it return plan XML
        /// for each batch instead of executing it. Each batch's plans are merged, split into
        /// statements and appended to the target list. In Live mode the target is EstStatements, so
        /// the Statements list that the live run fills stays separate.
        /// </summary>
        public static async Task<ExecutionContext> GenerateEstimatedExecutionPlanAsync(ExecutionContext context, string queryText, CancellationToken cancellationToken)
        {
            var ctx = context;
            // Statements produced here are appended, not replacing what the chosen list already
            // holds.
            var statements = ctx.Mode == ExecutionPlanMode.Live ? 
                             ctx.EstStatements : 
                             ctx.Statements;
            var batches = QueryBatchParserHelper.SplitToBatches(queryText);

            if (batches.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();

                using (var connection = ctx.GetNewConnction())
                {
                    connection.Open();

                    SetDirective(connection, "SHOWPLAN_XML", true);

                    try
                    {
                        var partialPlans = new List<EM.Model.ShowPlanXML>();
                        var startDate = DateTime.Now;

                        foreach (var batch in batches)
                        {
                            var sqlString = UpdateBatch(batch);

                            cancellationToken.ThrowIfCancellationRequested();

                            using (var command = new SqlCommand(sqlString, connection))
                            {
                                command.CommandTimeout = ctx.CommandTimeout;

                                using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                                {
                                    // Each row's first column is read as plan XML; rows that do
                                    // not parse to a plan are skipped. Cancellation is checked per
                                    // row.
                                    while (reader.Read())
                                    {
                                        cancellationToken.ThrowIfCancellationRequested();

                                        var s = reader.GetString(0);
                                        var plan = EM.DataReader.ShowPlanXmlParser.LoadXML<M.ShowPlanXML>(s);

                                        if (plan != null)
                                        {
                                            partialPlans.Add(plan);
                                        }
                                    }
                                }
                            }

                            // Splitting happens per batch so that statements keep batch order.
                            // Statements whose Text is empty after the split are dropped.
                            if (partialPlans.Count > 0)
                            {
                                var executionPlan = ShowPlanXML.MergeStatements(partialPlans);

                                statements.AddRange(executionPlan.SplitByStatements().Select(plan => new Statement(plan)).Where(s => !string.IsNullOrEmpty(s.Text)));

                                partialPlans.Clear();
                            }
                        }

                        var endDate = DateTime.Now;

                        context.ExecutionTime = endDate - startDate;
                        // The merged plan is built from every statement in the target list,
                        // including any it held before this call.
                        context.XmlPlan = ShowPlanXML.MergeBatches(statements.Select(s => s.XmlPlan).ToList());
                    }
                    finally
                    {
                        // SHOWPLAN_XML is switched off before closing, even after a failure or
                        // cancellation.
                        SetDirective(connection, "SHOWPLAN_XML", false);
                        connection.Close();
                    }
                }
            }

            return ctx;
        }

        #region Another View Models
        /// <summary>
        /// Loads join conditions for the statement and shows the join diagram only when at least
        /// one condition was found; the list is returned as-is.
        /// </summary>
        public static List<EM.Join.JoinCondition> GenerateJoinDiagrams(StatmentViewModel statementVeiewModel)
        {
            var joinConditions = JoinRelationAnalyzer.LoadJoinConditions(statementVeiewModel);

            statementVeiewModel.JoinDiagramControlVisible = joinConditions.Count > 0;

            return joinConditions;
        }

        /// <summary>
        /// Builds the operations view for one statement. A PlanTree is made for the root's first
        /// child from its tooltip properties, with the operator hierarchy as its children. A flat
        /// list of every RelOp node is also made and placed after it in TopOperationsCollection.
        /// Costs are summed over both, and every node gets its operator and subtree cost as a
        /// fraction of that total.
        /// </summary>
        public static void GenerateOperations(StatmentViewModel statementViewModel, EM.ViewModel.BaseStatementViewModel statement)
        {
            // Operations is always replaced, so a null statement leaves an empty view and
            // OperationsVisible false.
            statementViewModel.Operations = new OperationsViewModel();

            if (statement != null)
            {
                var root = statement.Root;

                var plan = new DM.PlanTree();

                foreach (var info in root.FirstChild.ToolTipViewModel.PropertiesFromModel)
                {
                    try
                    {
                        if (info.Name == "EstimateDataSize")
                        {
                            plan.EstimateDataSize = (Convert.ToDouble(info.Value));
                        }
                        if (info.Name == "StatementEstRows")
                        {
                            plan.EstimateRows =(Convert.ToDouble(info.Value));
                        }
                        if (info.Name == "EstimatedTotalSubtreeCost")
                        {
                            plan.EstimatedTotalSubtreeCost =(Convert.ToDouble(info.Value));
                        }
                        if (info.Name == "StatementType")
                        {
                            // The PhysicalOp taken from StatementType here is replaced below by
                            // the first child's Name.
                            plan.PhysicalOp = (info.Value)?.ToString();
                        }
                        if (info.Name == "ActualDataSize")
                            plan.ActualDataSize = (Convert.ToDouble(info.Value));
                    }
                    catch { }
                }

                plan.EstimatedOpCost = root.FirstChild.Cost;

                plan.PhysicalOp = root.FirstChild.Name;

                // The first descendant of the first child, cast to RelOpViewModel; a non-RelOp
                // first descendant gives null and the index-scan details are skipped.
                var node = (from c in root.FirstChild.AllChildren select c as EM.ViewModel.RelOpViewModel).FirstOrDefault();

                // Parallel, Partitioned and Ordered are copied to the statement node only when the
                // first operator is an index scan (exact type match).
                if (node != null && node.RelOp.Item.GetType() == typeof(M.IndexScanType))
                {
                    plan.Parallel = (from c in root.FirstChild.AllChildren select c as EM.ViewModel.RelOpViewModel).FirstOrDefault().RelOp.Parallel;
                    plan.Partitioned = (from c in root.FirstChild.AllChildren select c as EM.ViewModel.RelOpViewModel).FirstOrDefault().RelOp.Partitioned;
                    var scanType = (from c in root.FirstChild.AllChildren select c as EM.ViewModel.RelOpViewModel).FirstOrDefault().RelOp.Item as M.IndexScanType;
                    plan.Ordered = scanType.Ordered;
                }

                plan.Children = MapToHierarchicalListOfPlanTree(root.FirstChild.NextItems);

                statementViewModel.Operations.PlanTreeCollection.Add(plan);

                // Exact type comparison selects only RelOpViewModel instances themselves; every
                // such node anywhere under the root becomes one flat entry without children.
                var operations = MapToFlatListOfPlanTree(root.AllChildren.Where(a => a.GetType() == typeof(EM.ViewModel.RelOpViewModel)).ToList());

                var sumEstimatedOpCost = 0.0;
                var sumEstCpu = 0.0;
                var sumEstIO = 0.0;

                foreach (var operation in operations)
                {
                    sumEstimatedOpCost += operation.EstimatedOpCost;

                    sumEstCpu += operation.EstimateCPU;
                    sumEstIO += operation.EstimateIO;

                    statementViewModel.Operations.TopOperationsCollection.Add(operation);
                }

                // The statement node goes to the top of the list after the operators, and its
                // costs are added to the sums as well, so the total includes it.
                statementViewModel.Operations.TopOperationsCollection.Insert(0, plan);

                sumEstimatedOpCost += plan.EstimatedOpCost;

                sumEstCpu += plan.EstimateCPU;
                sumEstIO += plan.EstimateIO;

                statementViewModel.StatementEstimatedOpCost = sumEstimatedOpCost;

                statementViewModel.StatementEstimatedCpuCost = sumEstCpu;
                statementViewModel.StatementEstimatedIOCost = sumEstIO;

                // Returns a fraction, not a percent. A cost equal to the total maps to 1, which
                // also covers a zero total with zero cost; any other cost is divided by the total.
                // For example, total 2.0 and cost 0.5 give 0.25.
                Func<double, double> calcEstimatedOpCostPercent = (double cost) => { return (Math.Abs(cost-sumEstimatedOpCost) < double.Epsilon) ? 1 : cost / sumEstimatedOpCost; };

                foreach (var op in statementViewModel.Operations.TopOperationsCollection)
                {
                    op.EstimatedOpCostPercent = calcEstimatedOpCostPercent(op.EstimatedOpCost);
                    op.EstimatedTotalSubtreeCostPercent = calcEstimatedOpCostPercent(op.EstimatedTotalSubtreeCost);
                }

                foreach (var p in statementViewModel.Operations.PlanTreeCollection)
                {
                    p.EstimatedOpCostPercent = calcEstimatedOpCostPercent(p.EstimatedOpCost);
                    p.EstimatedTotalSubtreeCostPercent = calcEstimatedOpCostPercent(p.EstimatedTotalSubtreeCost);

                    // Nested children go through UpdateSuptreeNodes, which divides by the same
                    // total directly, without the equality case.
                    if (p.Children != null)
                        UpdateSuptreeNodes(p.Children, sumEstimatedOpCost);

                }
            }

            // Visible only when the plan tree got an entry, which happens exactly when a statement
            // was passed.
            statementViewModel.OperationsVisible = statementViewModel.Operations != null
                                                && statementViewModel.Operations.PlanTreeCollection.Count != 0;
        }

        /// <summary>
        /// Types whose columns GenerateQueryColumns skips, compared with the exact runtime type of
        /// each node's RelOp object.
        /// </summary>
        static readonly Type[] IgnoreRelOpTypesForColumns = new[] { typeof(M.StreamAggregateType),
                                                                            typeof(M.NestedLoopsType)};
        /// <summary>
        /// Lists the columns touched by each operator of the plan, labelled with the operator's
        /// tooltip display name and de-duplicated. It runs only when QueryPlanUserControlVM is set,
        /// so GenerateQueryPlan must be called first; otherwise QueryColumnCollection keeps its
        /// previous value.
        /// </summary>
        public static void GenerateQueryColumns(StatmentViewModel statementViewModel, EM.ViewModel.BaseStatementViewModel statment)
        {
            if (statementViewModel.QueryPlanUserControlVM != null)
            {
                statementViewModel.QueryColumnCollection = new System.Collections.ObjectModel.ObservableCollection<DM.QueryColumn>();

                var root = statment.Root;

                // Columns are collected only when the first descendant of the root's first child
                // is an operator node.
                if (root.FirstChild.AllChildren.FirstOrDefault() is EM.ViewModel.RelOpViewModel)
                {
                    foreach (var item in root.AllChildren)
                    {
                        if (item is EM.ViewModel.RelOpViewModel relOp)
                        {
                            if (IgnoreRelOpTypesForColumns.Contains(relOp.RelOp.GetType()))
                            {
                                continue;
                            }

                            // The operator's display label comes from the global tooltip property
                            // list, matched case-insensitively on the physical operator name. An
                            // operator with no matching entry contributes no columns.
                            var info = SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props.PropertiesCollection.Instance.AllToolTipProperties.FirstOrDefault(a => a.Name.ToUpper() == relOp.RelOp.PhysicalOp.ToString().ToUpper());

                            if (info != null)
                            {
                                var columns = GetColumns(relOp);

                                foreach (var c in columns)
                                {
                                    // This overwrites any Operation that ConvertColumn set, so
                                    // every listed column shows the tooltip display name.
                                    c.Operation = info.DisplayName;

                                    // Columns without a table are dropped. Duplicates are filtered
                                    // with Contains, which uses QueryColumn's own equality.
                                    if (!string.IsNullOrEmpty(c.Table) && !statementViewModel.QueryColumnCollection.Contains(c))
                                    {
                                        statementViewModel.QueryColumnCollection.Add(c);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            statementViewModel.QueryColumnVisible = statementViewModel.QueryColumnCollection != null
                                                 && statementViewModel.QueryColumnCollection.Count != 0;
        }

        /// <summary>
        /// Walks the operator tree depth-first from relOp and adds one QueryExpression for each
        /// defined value that pairs a column reference with a scalar expression. Children are
        /// reached through IOperatable (one child) and IOperatableArray (many), so expressions
        /// appear parent first.
        /// </summary>
        private static void AddExpression(StatmentViewModel statementVeiewModel, EM.Model.RelOpType relOp)
        {
            if (relOp != null)
            {
                EM.Model.RelOpBaseType relOpBase = relOp.Item;

                if (relOpBase != null)
                {
                    Type type = relOp.PhysicalOp.GetType();
                   
                    
                    // The operator label is the enum member's XmlEnum name when the member carries
                    // that attribute, otherwise the member name itself.
                    var enumAttribute = type.GetField(relOp.PhysicalOp.ToString()).GetCustomAttribute(typeof(XmlEnumAttribute)) as XmlEnumAttribute;

                    string operatorType = enumAttribute != null ?
                                          enumAttribute.Name :
                                          relOp.PhysicalOp.ToString();

                    if (relOpBase.DefinedValues != null)
                    {
                        foreach (var definedValue in relOpBase.DefinedValues)
                        {
                            var column = definedValue.Item as EM.Model.ColumnReferenceType;
                            // A defined value with a null or empty Items array has no scalar and
                            // is skipped, as is one whose Item is not a column reference.
                            var scalar = definedValue.Items?.Length > 0 ? (definedValue.Items[0] as M.ScalarType) : null;

                            if (column != null && scalar != null)
                            {
                                statementVeiewModel.QueryExpressions.Add(new DM.QueryExpression()
                                {
                                    OperatorType = operatorType,
                                    ExpressionName = column.Column,
                                    Expression = scalar.ScalarString,
                                    ExpandedExpression = scalar.ScalarString
                                });
                            }
                        }
                    }

                    if (relOpBase is M.IOperatable op)
                    {
                        AddExpression(statementVeiewModel, op.RelOp);
                    }

                    if (relOpBase is M.IOperatableArray opArr)
                    {
                        foreach (var childOp in opArr.RelOp)
                            AddExpression(statementVeiewModel, childOp);
                    }
                }
            }
        }

        #region Expressions
        /// <summary>
        /// Collects the computed expressions of a statement's plan and links them. The plan is
        /// found either on the statement itself or on its BaseStmtInfo. Each expression name is
        /// substituted into the others' ExpandedExpression, and UsedBy/UsesBy are filled wherever
        /// one expression's text contains another's name.
        /// </summary>
        public static void GenerateQueryExpressions(StatmentViewModel statementVeiewModel, EM.ViewModel.BaseStatementViewModel statement)
        {
            statementVeiewModel.QueryExpressions = new System.Collections.ObjectModel.ObservableCollection<DM.QueryExpression>();
            
            var planaable = statement as EM.Model.IQueryPlanaable;
            
            if (planaable == null)
            {
                if (statement is EM.ViewModel.BaseStmtInfoViewModel)
                {
                    planaable = (statement as EM.ViewModel.BaseStmtInfoViewModel).BaseStmtInfo as EM.Model.IQueryPlanaable;
                }
            }

            // A statement with no plan leaves QueryExpressions empty, so QueryExpressionsVisible
            // is false.
            if (planaable != null && planaable.QueryPlan != null)
            {
                var rootRelOp = planaable.QueryPlan.RelOp;
                    
                AddExpression(statementVeiewModel, rootRelOp);

                // Substitution is a single pass in collection order. For example, with Expr1000 =
                // "[a]+1" and Expr1001 = "Expr1000 * 2", Expr1001 expands to "[a]+1 * 2", because
                // the raw Expression of the outer item is inserted and not its expanded form.
                foreach (var expression in statementVeiewModel.QueryExpressions)
                {
                    foreach (var exp in statementVeiewModel.QueryExpressions)
                    {
                        if (expression != exp)
                        {
                            exp.ExpandedExpression = exp.ExpandedExpression.Replace(expression.ExpressionName, expression.Expression);
                        }
                    }

                    // Names are matched by substring, using the unexpanded Expression. In the same
                    // example, Expr1000.UsedBy gets Expr1001 and Expr1001.UsesBy gets Expr1000.
                    var usedExpressions = statementVeiewModel.QueryExpressions.Where(e => e.Expression.Contains(expression.ExpressionName) && !string.Equals(e.ExpressionName, expression.ExpressionName)).ToArray();

                    if (usedExpressions.Count() != 0)
                    {
                        expression.UsedBy.AddRange(usedExpressions.Select(e => e.ExpressionName));
                        foreach (var exp in usedExpressions)
                        {
                            exp.UsesBy.Add(expression.ExpressionName);
                        }
                    }
                }
            }

            statementVeiewModel.QueryExpressionsVisible = statementVeiewModel.QueryExpressions != null
                                                       && statementVeiewModel.QueryExpressions.Count != 0;
        }

        /// <summary>
        /// Lists the plan's parameters with compiled and runtime values. It runs only when the
        /// statement has text, and then expects statement to be a BaseStmtInfoViewModel. Otherwise
        /// QueryParameters keeps its previous value and visibility follows that value.
        /// </summary>
        public static void GenerateQueryParameters(StatmentViewModel statementVeiewModel, EM.ViewModel.BaseStatementViewModel statement)
        {
            if (!string.IsNullOrEmpty(statement.StatementText))
            {
                statementVeiewModel.QueryParameters = new System.Collections.ObjectModel.ObservableCollection<DM.QueryParameter>();

                var baseStmtInfo = (statement as EM.ViewModel.BaseStmtInfoViewModel).BaseStmtInfo;

                if (baseStmtInfo is EM.Model.IQueryPlanaable
                    && (baseStmtInfo as EM.Model.IQueryPlanaable).QueryPlan != null)
                {
                    var planaable = (baseStmtInfo as EM.Model.IQueryPlanaable);
                    var parameterListColumns = planaable.QueryPlan.ParameterList;

                    // All leading '(' and trailing ')' are trimmed from both values, so "((5))"
                    // becomes "5"; null or empty values are kept as they are.
                    if (parameterListColumns != null)
                        foreach (var paramCol in parameterListColumns)
                            statementVeiewModel.QueryParameters.Add(new DM.QueryParameter()
                            {
                                Parameter = paramCol.Column,
                                CompiledValue = !string.IsNullOrEmpty(paramCol.ParameterCompiledValue) ? paramCol.ParameterCompiledValue.TrimStart('(').TrimEnd(')') : paramCol.ParameterCompiledValue,
                                RuntimeValue = !string.IsNullOrEmpty(paramCol.ParameterRuntimeValue) ? paramCol.ParameterRuntimeValue.TrimStart('(').TrimEnd(')') : paramCol.ParameterRuntimeValue
                            });
                            
                }
            }

            statementVeiewModel.QueryParametersVisible = statementVeiewModel.QueryParameters != null
                                                      && statementVeiewModel.QueryParameters.Count != 0;
        }

        /// <summary>
        /// Must run before GenerateQueryColumns, which does nothing until QueryPlanUserControlVM
        /// exists. The control view model uses the root's options, and both visibility flags end up
        /// true.
        /// </summary>
        public static void GenerateQueryPlan(StatmentViewModel statementVeiewModel, EM.ViewModel.BaseStatementViewModel statement)
        {
            statementVeiewModel.QueryPlanUserControlVM = new QueryPlanUserControlViewModel(statementVeiewModel, statement, statement.Root.Options);
            statementVeiewModel.QueryPlanUserControlVisible = statementVeiewModel.QueryPlanUserControlVM != null;
            statementVeiewModel.QueryPlanXmlVisible = true;
        }
        #endregion
        /// <summary>
        /// Copies the statement's SqlStats, which ParseTableIOTrace fills, into an observable
        /// collection. SqlStats must not be null, since the ObservableCollection constructor
        /// rejects a null source.
        /// </summary>
        public static void GenerateTableIoStats(StatmentViewModel statementVeiewModel)
        {
            statementVeiewModel.TableIoStatistics = new System.Collections.ObjectModel.ObservableCollection<DM.SqlStatisticsIoDef>(statementVeiewModel.SqlStats);
            
            statementVeiewModel.TableIoStatisticsVisible = statementVeiewModel.TableIoStatistics != null
                                                        && statementVeiewModel.TableIoStatistics.Count > 0;
        }

        #region History Tab View Model
        /// <summary>
        /// Copies the wait stats gathered for the context by the event session; the grid is visible
        /// only when at least one entry exists.
        /// </summary>
        public static void GenerateWaitStats(HistoryViewModel historyViewModel, ExecutionContext context)
        {
            historyViewModel.WaitStats = new System.Collections.ObjectModel.ObservableCollection<DM.WaitStats>(new List<WaitStats>(context.EventsData));
            historyViewModel.WaitStatsVisible = historyViewModel.WaitStats != null && historyViewModel.WaitStats.Count != 0;
        }

        #endregion
        #endregion

        /// <summary>
        /// Checks the syntax of each batch with PARSEONLY on, so batches are parsed but not
        /// executed. Each SqlException is recorded with its zero-based batch index, and the index
        /// increments in finally so it matches the batch's position even after successful batches.
        /// Other exception types leave the method.
        /// </summary>
        public static IEnumerable<BatchSqlExceptionHelper> ParseQueryText(string query, DbConnectionViewModel connectionViewModel)
        {
            var errors = new List<BatchSqlExceptionHelper>();

            using (var connection = new SqlConnection(connectionViewModel.ConnectionString()))
            {
                connection.Open();

                var batches = QueryBatchParserHelper.SplitToBatches(query);

                SetDirective(connection, "PARSEONLY", true);

                int batchId = 0;

                foreach (var batch in batches)
                {
                    try
                    {
                        using (var command = new SqlCommand(batch, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException ex)
                    {
                        errors.Add(new BatchSqlExceptionHelper()
                        {
                            Exception = ex,
                            BatchId = batchId
                        });
                    }
                    finally
                    {
                        batchId++;
                    }
                }

                SetDirective(connection, "PARSEONLY", false);
            }

            return errors;
        }

        /// <summary>
        /// Parses the statement's collected IO messages into SqlStatisticsIoDef rows. A line of the
        /// form "Table 'T'. Scan count 1, logical reads 2, physical reads 0, read-ahead reads 0,
        /// lob logical reads 0, lob physical reads 0, lob read-ahead reads 0." gives TableName "T",
        /// ScanCount 1, LogicalReads 2 and zeros elsewhere.
        /// </summary>
        public static void ParseTableIOTrace(Statement statement)
        {
            var message = statement.TableIoMessage;

            if (string.IsNullOrEmpty(message))
                return;

            var reader = new StringReader(message);
            string line;
            var ioStats = new DM.SqlStatisticsIoDef();

            while ((line = reader.ReadLine()) != null)
            {
                // The ordinal comparison admits any line that sorts at or after "Table '", so the
                // checks on the dot split and the seven counters below do most of the filtering.
                if (string.CompareOrdinal(line, "Table '") >= 0)
                {
                    var parts = line.Split('.');

                    if (parts.Length >= 2)
                    {
                        // The first five characters are removed, then quotes and spaces, so "Table
                        // 'T'" becomes "T". Only the text before the first dot is used.
                        var tableName = parts[0].Substring(5, parts[0].Length - 5).Replace("'", "").Trim();

                        if (!string.IsNullOrEmpty(tableName))
                        {
                            ioStats.TableName = tableName;

                            var counters = parts[1].Split(',');

                            // Lines whose counter part does not split into exactly seven
                            // comma-separated fields are skipped.
                            if (counters.Length == 7)
                            {
                                // Each counter is the last space-separated token of its field. A
                                // token that does not parse leaves 0, because TryParse sets its
                                // out value to 0 on failure.
                                int value = 0;

                                int.TryParse(counters[0].Split(' ').LastOrDefault(), out value);
                                ioStats.ScanCount = value;

                                int.TryParse(counters[1].Split(' ').LastOrDefault(), out value);
                                ioStats.LogicalReads = value;

                                int.TryParse(counters[2].Split(' ').LastOrDefault(), out value);
                                ioStats.PhysicalReads = value;

                                int.TryParse(counters[3].Split(' ').LastOrDefault(), out value);
                                ioStats.ReadAheadReads = value;

                                int.TryParse(counters[4].Split(' ').LastOrDefault(), out value);
                                ioStats.LobLogicalReads = value;

                                int.TryParse(counters[5].Split(' ').LastOrDefault(), out value);
                                ioStats.LobPhysicalReads = value;

                                int.TryParse(counters[6].Split(' ').LastOrDefault(), out value);
                                ioStats.LobReadAheadReads = value;

                                statement.SqlStats.Add(ioStats);

                                // A fresh object is started after each added line so that entries
                                // are not shared between tables.
                                ioStats = new DM.SqlStatisticsIoDef();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits a script on lines that hold only GO (any case, optional surrounding whitespace).
        /// For example "SELECT 1\r\nGO\r\nSELECT 2" gives "SELECT 1" and "SELECT 2". Null or empty
        /// input gives an empty list.
        /// </summary>
        public static List<string> SplitToBatches(string query)
        {
            var batches = new List<string>();

            if (string.IsNullOrEmpty(query))
            {
                return batches;
            }

            // The padding gives a GO on the first or last line a line start and end to match under
            // Multiline mode.
            query = "\r\n" + query + "\r\n";

            // Whitespace-only pieces are dropped, the rest are trimmed of spaces, CR and LF only,
            // and a piece that is still just "GO" is removed.
            batches.AddRange(Regex.Split(query, @"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace)
                                  .Where(x => !string.IsNullOrWhiteSpace(x))
                                  .Select(x => x.Trim(' ', '\r', '\n'))
                                  .Where(b => !string.Equals(b, "GO", StringComparison.OrdinalIgnoreCase)));

            return batches;
        }

        #region private methods

        /// <summary>
        /// Polls sys.dm_exec_query_profiles for the executing session about every 500 ms on its own
        /// connection. Each poll becomes a LiveQueryFrame of per-node counters appended to the
        /// statement's queue. Polling ends when a frame reports 100 percent or either token is
        /// cancelled. The returned task is what the caller stores on the statement.
        /// </summary>
        internal static Task StartLiveQueryTrace(ExecutionContext context, Statement statement, CancellationToken mainCancellationToken)
        {
            // Cancelling the main execution also cancels the statement's own source, so one token,
            // liveQueryCancellationToken, controls the whole loop.
            mainCancellationToken.Register(() =>
                {
                    statement.LiveQueryTraceCts.Cancel();
                });

            var liveQueryCancellationToken = statement.LiveQueryTraceCts.Token;

            return Task.Run(async () =>
                {
                    var spid = context.Spid;
                    var sw = new System.Diagnostics.Stopwatch();

                    sw.Start();

                    LiveQueryFrame lastActualCancelledFrame = null;

                    // The session id is formatted into the literal parameter value of
                    // sp_executesql; it comes from context.Spid, a short read from @@SPID.
                    const string queryTemplate =
                    @"exec sp_executesql N'SELECT
 node_id, thread_id,  qp.row_count, rewind_count, estimate_row_count, scan_count, logical_read_count, physical_read_count,
 qp.sql_handle, open_time, close_time
FROM sys.dm_exec_query_profiles qp
INNER JOIN sys.dm_exec_requests
ON qp.session_id = sys.dm_exec_requests.session_id AND qp.request_id = sys.dm_exec_requests.request_id
WHERE qp.session_id = @session_id',N'@session_id smallint'" + ",@session_id={0}";
                    var query = string.Format(queryTemplate, spid);

                    try
                    {
                        using (var connection = context.GetNewConnction())
                        {
                            await connection.OpenAsync(liveQueryCancellationToken);

                            // Each poll opens a fresh command and reader on the same connection;
                            // the previous reader is disposed before the next poll starts.
                            while (!liveQueryCancellationToken.IsCancellationRequested)
                            {
                                var start = sw.ElapsedMilliseconds;

                                using (var command = new SqlCommand(query, connection))
                                using (var reader = await command.ExecuteReaderAsync(liveQueryCancellationToken))
                                {
                                    LiveQueryFrame newFrame = new LiveQueryFrame();

                                    while (reader.Read())
                                    {
                                        // Columns are read by position in the SELECT list: 0
                                        // node_id, 2 row_count, 4 estimate_row_count, 6
                                        // logical_read_count, 7 physical_read_count, 8 sql_handle,
                                        // 9 open_time, 10 close_time. NULL counters become 0, and
                                        // a node counts as completed when either time is NULL,
                                        // open_time is 0 or close_time is nonzero.
                                        var nodeStatus = new NodeExecutionStatus()
                                        {
                                            NodeId = !reader.IsDBNull(0) ? reader.GetInt32(0) : 0,
                                            EstimatedRows = !reader.IsDBNull(4) ? reader.GetInt64(4) : 0,
                                            ExecutedRows = !reader.IsDBNull(2) ? reader.GetInt64(2) : 0,
                                            LogicalReads = !reader.IsDBNull(6) ? reader.GetInt64(6) : 0,
                                            PhysicalReads = !reader.IsDBNull(7) ? reader.GetInt64(7) : 0,
                                            IsCompleted = reader.IsDBNull(9) || reader.IsDBNull(10) || reader.GetInt64(9) == 0 || reader.GetInt64(10) != 0
                                        };

                                        // Only nodes still running get an ExecutionTime, which is
                                        // the stopwatch value at this poll rather than a per-node
                                        // duration.
                                        if (!nodeStatus.IsCompleted)
                                        {
                                            nodeStatus.ExecutionTime = sw.ElapsedMilliseconds;
                                        }

                                        // The handle comes from the first row of the poll that has
                                        // one.
                                        if (newFrame.SqlHandle == null)
                                        {
                                            newFrame.SqlHandle = !reader.IsDBNull(8) ? (byte[])reader.GetValue(8) : null;
                                        }

                                        newFrame.NodesStatuses.Add(nodeStatus);
                                    }

                                    newFrame.ElapsedTime = sw.ElapsedMilliseconds;

                                    // A poll returning no rows, before the query starts or after
                                    // it ends, adds no frame. The cancelled frame prepared from
                                    // the newest non-empty frame is kept for the cancellation
                                    // path.
                                    if (newFrame.NodesStatuses.Count > 0)
                                    {
                                        lastActualCancelledFrame = newFrame.CreateCancelledFrame();
                                        statement.LiveQueryFrames.Enqueue(newFrame);
                                    }

                                    if (newFrame.NodesStatuses.PercentComplete >= 100)
                                        break;

                                    // Polls are paced to about 500 ms: a poll that took 120 ms
                                    // waits 380 ms more, and one that took 500 ms or longer does
                                    // not wait.
                                    var duration = (int)(sw.ElapsedMilliseconds - start);

                                    if (duration < 500)
                                    {
                                        await Task.Delay(500 - duration, liveQueryCancellationToken);
                                    }
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // The cancelled frame is added only when the main execution was cancelled,
                        // not when only the statement's own source was cancelled.
                        if (lastActualCancelledFrame != null && mainCancellationToken.IsCancellationRequested)
                        {
                            statement.LiveQueryFrames.Enqueue(lastActualCancelledFrame);
                        }
                    }
                    catch { }
                    finally
                    {
                        sw.Stop();
                    }
                }, liveQueryCancellationToken);
        }

        /// <summary>
        /// Creates a PlanTree for one operator node. Tooltip properties are copied onto writable
        /// PlanTree properties whose names match case-insensitively, using Convert for Int32,
        /// Double, Boolean and String types and ignoring other types. A conversion failure is not
        /// caught and leaves the method.
        /// </summary>
        private static PlanTree CreatePlanTreeNode(EM.ViewModel.RelOpViewModel child)
        {
            var type = typeof(PlanTree);

            // The name-to-property map is rebuilt on every call from PlanTree's public properties,
            // keyed by upper-case name.
            var hashtable = new Hashtable();

            var properties = type.GetProperties();

            foreach (var property in properties)
            {
                hashtable[property.Name.ToUpper()] = property;
            }

            var result = new PlanTree();

            result.LogicalOp = child.RelOp.LogicalOp;
            result.NodeId = child.RelOp.NodeId;

            // Sort operators are marked Ordered before the tooltip copy, which can still overwrite
            // Ordered if a property by that name is present.
            if (child.RelOp.Item.GetType() == typeof(M.SortType))
            {
                result.Ordered = true;
            }


            foreach (var info in child.ToolTipViewModel.PropertiesFromModel)
            {
                var property = (PropertyInfo)hashtable[info.Name.ToUpper()];

                if (property != null && property.CanWrite)
                {
                    if (property.PropertyType.Name.ToUpper() == "INT32")
                        property.SetValue(result, (Convert.ToInt32(info.Value)), null);

                    if (property.PropertyType.Name.ToUpper() == "DOUBLE")
                    {
                        property.SetValue(result, (Convert.ToDouble(info.Value)), null);

                    }
                    if (property.PropertyType.Name.ToUpper() == "BOOLEAN")
                        property.SetValue(result, (Convert.ToBoolean(info.Value)), null);

                    if (property.PropertyType.Name.ToUpper() == "STRING")
                        property.SetValue(result, (Convert.ToString(info.Value)), null);
                }
            }

            // Parallelism operators also record their partitioning type and a comma-joined list of
            // partition column names.
            if (child.RelOp.Item is M.ParallelismType op)
            {
                result.PartitioningType = op.PartitioningType.ToString();
                if (op.PartitionColumns != null)
                    result.PartitionColumns = string.Join(",", op.PartitionColumns.Select(c => c.Column));
            }

            // Actual rows per thread are ordered by thread number. The result is null when the
            // operator has no runtime information.
            result.ActualRowsByThread = child.RelOp.RunTimeInformation?.OrderBy(i => i.Thread).Select(i => i.ActualRows).ToArray();

            return result;

        }

        /// <summary>
        /// Deferred: ConvertColumn runs for each output column only when the caller enumerates the
        /// result.
        /// </summary>
        private static IEnumerable<DM.QueryColumn> GetColumns(EM.ViewModel.RelOpViewModel relOp)
        {
            return from column in relOp.RelOp.Columns
                   select ConvertColumn(column, relOp);
        }

        /// <summary>
        /// Reads the session id of connection and stores it in context.Spid, which the trace filter
        /// and live polling use to watch only this session.
        /// </summary>
        private static void GetSpid(ExecutionContext context, SqlConnection connection)
        {
            using (SqlCommand command = new SqlCommand("SELECT @@SPID", connection))
            {
                command.CommandTimeout = context.CommandTimeout;
                var result = command.ExecuteScalar();
                // @@SPID is a smallint, so the boxed result unboxes directly as short.
                context.Spid = (short)result;
            }
        }

        /// <summary>
        /// Maps each RelOpViewModel in list to one childless PlanTree, skipping other item types.
        /// Dots are removed from Object, so "[db].[dbo].[T]" becomes "[db][dbo][T]".
        /// </summary>
        private static List<PlanTree> MapToFlatListOfPlanTree(List<EM.ViewModel.QueryPlanItemViewModel> list)
        {
            var result = new List<PlanTree>();

            foreach (var item in list)
            {
                if (item is EM.ViewModel.RelOpViewModel)
                {
                    var child = item as EM.ViewModel.RelOpViewModel;

                    var plan = CreatePlanTreeNode(child);

                    if (!string.IsNullOrEmpty(plan.Object))
                    {
                        plan.Object = plan.Object.Replace(".", "");
                    }

                    plan.PhysicalOp = child.Name;

                    // The label gets the logical name in parentheses unless Name equals or
                    // contains it, so a Name "Hash Match" with logical name "Inner Join" gives
                    // "Hash Match (Inner Join)".
                    if (child.Name != child.LogicalOperationName && !(child.Name.Contains(child.LogicalOperationName)))
                    {
                        plan.PhysicalOp = child.Name + " (" + child.LogicalOperationName + ")";
                    }

                    result.Add(plan);

                }
            }

            return result;
        }

        /// <summary>
        /// Recursively maps operator nodes and their NextItems into a PlanTree hierarchy, copying
        /// Parallel, Partitioned and, for index scans, Ordered from the operator.
        /// </summary>
        private static List<PlanTree> MapToHierarchicalListOfPlanTree(List<EM.ViewModel.QueryPlanItemViewModel> list)
        {
            var result = new List<PlanTree>();

            foreach (var item in list)
            {
                if (item is EM.ViewModel.RelOpViewModel)
                {
                    var child = item as EM.ViewModel.RelOpViewModel;

                    var node = CreatePlanTreeNode(child);

                    node.PhysicalOp = child.Name;

                    node.Parallel = child.RelOp.Parallel;

                    node.Partitioned = child.RelOp.Partitioned;

                    var ix = child.RelOp.Item as M.IndexScanType;
                    if (ix != null)
                    {
                        node.Ordered = ix.Ordered;
                    }

                    // Among siblings of one list, only the first node with a given NodeId is kept;
                    // later ones with the same id are dropped together with their subtrees.
                    if (result.Count((a) => a.NodeId == node.NodeId) == 0)
                    {
                        if (child.Name != child.LogicalOperationName && !(child.Name.Contains(child.LogicalOperationName)))
                        {
                            node.PhysicalOp = child.Name + " (" + child.LogicalOperationName + ")";
                        }

                        if (child.HasChildren)
                            node.Children = MapToHierarchicalListOfPlanTree(child.NextItems);

                        result.Add(node);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the plan in the reader's current row when the result set has exactly one field
        /// and that field is the showplan column STATISTICS XML produces. Any exception, such as
        /// the column being missing or XML failing to parse, yields null.
        /// </summary>
        private static M.ShowPlanXML ReadPlan(SqlDataReader reader)
        {
            M.ShowPlanXML result = null;

            try
            {
                if (reader.FieldCount == 1)
                {
                    string xmlPlan = reader["Microsoft SQL Server 2005 XML Showplan"] as string;

                    if (!string.IsNullOrEmpty(xmlPlan))
                    {
                        result = EM.DataReader.ShowPlanXmlParser.LoadXML<M.ShowPlanXML>(xmlPlan);
                    }
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// Same as the reader overload, but requires the table to have exactly one column and
        /// exactly one row.
        /// </summary>
        private static M.ShowPlanXML ReadPlan(DataTable table)
        {
            M.ShowPlanXML result = null;

            try
            {
                if (table.Columns.Count == 1 && table.Rows.Count == 1)
                {
                    string xml = table.Rows[0]["Microsoft SQL Server 2005 XML Showplan"] as string;

                    if (!string.IsNullOrEmpty(xml))
                    {
                        result = EM.DataReader.ShowPlanXmlParser.LoadXML<M.ShowPlanXML>(xml);
                    }
                }
            }
            catch
            { }
            return result;
        }

        /// <summary>
        /// Sends "SET &lt;directive&gt; ON" or "OFF" on connection. The directive text is inserted
        /// verbatim, and the setting lasts for that session only.
        /// </summary>
        public static void SetDirective(SqlConnection connection, string directive, bool showPlanOn)
        {
            using (var command = new SqlCommand($"SET {directive} {(showPlanOn ? "ON" : "OFF")}", connection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sets each node's costs as fractions of sumEstimatedOpCost, recursing into children.
        /// Unlike the calculation in GenerateOperations, there is no equality case, so values come
        /// straight from the division.
        /// </summary>
        private static void UpdateSuptreeNodes(List<PlanTree> list, double sumEstimatedOpCost)
        {
            foreach (var item in list)
            {
                item.EstimatedOpCostPercent = item.EstimatedOpCost / sumEstimatedOpCost;

                item.EstimatedTotalSubtreeCostPercent = item.EstimatedTotalSubtreeCost / sumEstimatedOpCost;

                if (item.Children != null)
                    UpdateSuptreeNodes(item.Children, sumEstimatedOpCost);
            }
        }

        /// <summary>
        /// Builds a QueryColumn for one column of an operator. It carries the operator's estimates
        /// and actuals and an output flag. Filters come from the operator's predicate, hash probe
        /// residual, seek ranges or merge condition, with sort direction and index name added where
        /// the operator has them.
        /// </summary>
        private static DM.QueryColumn ConvertColumn(M.ColumnReferenceType columnRef, EM.ViewModel.RelOpViewModel source)
        {
            var column = new DM.QueryColumn();

            column.NodeID = source.RelOp.NodeId;

            // Estimated rows are rounded to a whole number and estimated data size to three
            // decimals.
            var EstimateRows = System.Math.Round(source.EstimatedNumberOfRows);
            var EstimateDataSize = System.Math.Round(source.RelOp.EstimateDataSize, 3);

            column.Column = columnRef.Column;
            // Brackets are trimmed and the schema is prefixed only when a table exists, so "[dbo]"
            // and "[T]" give "dbo.T". A column without a table gets an empty Table.
            column.Table = !string.IsNullOrEmpty(columnRef.Table) ? (columnRef.Table.TrimStart('[').TrimEnd(']')) : string.Empty;
            
			if (!string.IsNullOrEmpty(column.Table) && !string.IsNullOrEmpty(columnRef.Schema))
            {
                column.Table = string.Join(".", columnRef.Schema.TrimStart('[').TrimEnd(']'), column.Table);
            }

            column.Database = !string.IsNullOrEmpty(columnRef.Database) ? (columnRef.Database.TrimStart('[').TrimEnd(']')) : string.Empty;

            column.EstimateRows = EstimateRows;
            column.EstimateDataSize = EstimateDataSize;
            column.ActualDataSize = source.RelOp.ActualDataSize;
            column.ActualRows = Convert.ToDouble(source.RelOp.ActualRows);

            // The output flag depends on ColumnReferenceType's own Equals against the operator's
            // output list.
            if (source.RelOp.OutputList.Count((a) => a.Equals(columnRef)) > 0)
            {
                column.Output = true;
            }

            // The predicate text is taken only when the predicate references a column of the same
            // name. A hash probe residual or merge condition below replaces it, and seek ranges
            // are appended to it.
            var filter = source.RelOp.Item as M.IFilter;

            if (filter != null && filter.Predicate != null && filter.Predicate.ScalarOperator != null && filter.Predicate.ScalarOperator.Columns.Any(c => c.Column == column.Column))
            {
                column.Filters = filter.Predicate.ScalarOperator.ScalarString;
            }

            if (source.RelOp.Item is M.HashType typeHash)
            {
                if (typeHash.ProbeResidual != null)
                {
                    column.Filters = typeHash.ProbeResidual.ScalarOperator.ScalarString;
                }

                // The label follows the same rule as the plan tree mapping, but
                // GenerateQueryColumns overwrites Operation afterwards with the tooltip display
                // name.
                column.Operation = source.Name != source.LogicalOperationName && !(source.Name.Contains(source.LogicalOperationName)) ? source.Name + " (" + source.LogicalOperationName + ")" : source.Name;
            }

            var sortType = source.RelOp.Item as M.SortType;

            // Direction comes from the sort's first ORDER BY entry and SortOrder is always "1";
            // this applies to every column of a Sort, whichever column that entry names.
            if (sortType != null)
            {
                var order = sortType.OrderBy.FirstOrDefault();

                if (order != null)
                {
                    if (order.Ascending)
                        column.SortType = "ASC";
                    else
                        column.SortType = "DESC";

                    column.SortOrder = "1";
                }
            }

            var idx = source.RelOp.Item as M.IndexScanType;

            if (idx != null)
            {
                if (idx.Object.FirstOrDefault() != null)
                {
                    var obj = idx.Object.FirstOrDefault();
                    column.Index = !string.IsNullOrEmpty(obj?.Index) ? (obj.Index.TrimStart('[').TrimEnd(']')) : string.Empty;
                }

                if (idx.SeekPredicates != null)
                {
                    // Only seek prefixes with both range columns and expressions are used. The
                    // column's position in RangeColumns, found with Equals, selects the matching
                    // expression. For example, columns [a, b] with expressions [@p1, @p2] give b
                    // its second expression, joined with the operator text for the scan type.
                    var prefixes = idx.SeekPredicates.Prefixes.Where(x => x.RangeColumns != null && x.RangeExpressions != null);

                    foreach (var prefix in prefixes)
                    {
                        int i = Array.IndexOf(prefix.RangeColumns, columnRef);

                        if (i > -1 && i < prefix.RangeExpressions.Length)
                        {
                            column.Filters += string.Join(" ",
                                prefix.RangeColumns[i],
                                M.TypeConverters.CompareOpTypeToString(prefix.ScanType),
                                prefix.RangeExpressions[i]);
                        }

                    }

                }
            }

            var merge = source.RelOp.Item as M.MergeType;

            if (merge != null)
            {
                // All parentheses are removed from the merge condition, and a null condition
                // leaves Filters null.
                column.Filters = merge.Where?.Replace("(", "").Replace(")", "");
            }

            var update = source.RelOp.Item as M.UpdateType;

            if (update != null)
            {
                var obj = update.Object.FirstOrDefault();
                column.Index = !string.IsNullOrEmpty(obj?.Index) ? (obj.Index.TrimStart('[').TrimEnd(']')) : string.Empty;
            }

            return column;
        }


        /// <summary>
        /// Removes the first occurrence of " option (querytraceon 9130)" text, matched
        /// case-insensitively, that UpdateBatch adds, but only while the option is enabled. "SELECT
        /// 1 option (querytraceon 9130)" becomes "SELECT 1 " with the space kept.
        /// </summary>
        public static string UpdateResultStatement(string statement)
        {
            if(!EM.Model.ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn || string.IsNullOrEmpty(statement))
            {
                return statement;
            }

            int index = statement.IndexOf("option (querytraceon 9130)", StringComparison.OrdinalIgnoreCase);

            if (index > -1)
            {
                return statement.Remove(index, "option (querytraceon 9130)".Length);
            }

            return statement;
        }

        /// <summary>
        /// When the query-trace option is enabled, parses the batch and inserts the option text
        /// into every top-level SELECT, INSERT, UPDATE, MERGE and DELETE statement of the first
        /// parsed batch. Statements of other types, and statements inside them, are left as
        /// written.
        /// </summary>
        private static string UpdateBatch(string batch)
        {
            if(!SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model.ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn)
            {
                return batch;
            }
            TSql140Parser parser = new TSql140Parser(false);

            IList<ParseError> errors;
            TSqlScript script = parser.Parse(new StringReader(batch), out errors) as TSqlScript;

            // A batch that parses to no batches is returned unchanged. Parse errors themselves are
            // not checked.
            if(script.Batches.Count == 0)
            {
                return batch;
            }

            // Statements are handled last to first, so inserting text at a later offset never
            // shifts the offsets of statements still to be edited.
            foreach(var statement in script.Batches.First().Statements.Reverse())
            {
                if(statement is SelectStatement || 
                    statement is InsertStatement || 
                    statement is UpdateStatement || 
                    statement is MergeStatement || 
                    statement is DeleteStatement)
                {
                    // If the statement's fragment ends with ';' the text goes before it, otherwise
                    // it is appended with a new ';'. For example, "SELECT 1" at offset 0 with
                    // length 8 becomes "SELECT 1 option (querytraceon 9130);".
                    batch = batch[statement.StartOffset + statement.FragmentLength - 1].Equals(';') ?
                            batch.Insert(statement.StartOffset + statement.FragmentLength - 1, " option (querytraceon 9130)") :
                            batch.Insert(statement.StartOffset + statement.FragmentLength, " option (querytraceon 9130);");
                }
            }


            return batch;
        }
        #endregion

        #region private classes

        /// <summary>
        /// Runs a server-side trace filtered to the executing session and turns its events into a
        /// Statement tree in the context. A reader task streams sp_trace_getdata rows into
        /// _traceData, whose events call the handlers below. The handlers keep a stack of open
        /// statements by nesting level and raise StatementStarting, StatementCompleted, ShowPlanXml
        /// and ErrorMessage for the caller.
        /// </summary>
        internal sealed class TraceAnalyzer : IDisposable
        {
            /// <summary>
            /// Open statements by nesting; the top is the innermost statement still running and
            /// receives incoming trace data and plans.
            /// </summary>
            private readonly Stack<Statement> _stmtTree = new Stack<Statement>(3);
            /// <summary>
            /// User result tables waiting to be attached, in arrival order, to the next completed
            /// statement with a matching row count.
            /// </summary>
            private readonly Queue<DataTable> _resultsTree = new Queue<DataTable>();
            private readonly TraceDataList _traceData = new TraceDataList();
            private readonly ExecutionContext _context;
            private readonly SqlConnection _traceConnection;
            private readonly string m_query;
            private Task _getTraceDataTask;
            /// <summary>
            /// -1 until SetTraceEvents stores the id that the server returns.
            /// </summary>
            private int _traceId = -1;

            public TraceAnalyzer(ExecutionContext context, string queryText)
            {
                m_query = queryText ?? throw new ArgumentNullException("queryText");
                _context = context ?? throw new ArgumentNullException("context");

                // The connection is created here but opened only in StartAsync, and it is disposed
                // with the analyzer.
                _traceConnection = _context.GetNewConnction();

                _traceData.NewItem += NewItemHandler;
                _traceData.EventCompleted += EventCompletedHandler;
                _traceData.EventTextDataReady += EventTextDataReadyHandler;
            }

            public event EventHandler<EventArgs<string>> ErrorMessage;
            public event EventHandler<EventArgs<Statement>> ShowPlanXml;
            public event EventHandler<EventArgs<Statement>> StatementCompleted;
            public event EventHandler<EventArgs<Statement>> StatementStarting;

            /// <summary>
            /// True only after the trace was created and its reader task started;
            /// GenerateActualExecutionPlanAsync routes plans and result tables differently
            /// depending on it.
            /// </summary>
            public bool AnalyzerStarted { get; set; }

            /// <summary>
            /// Stops and closes the trace first, then waits for the reader task, then closes the
            /// connection; any exception along the way is swallowed.
            /// </summary>
            public void Close()
            {
                try
                {
                    StopAndCloseTrace();

                    _getTraceDataTask?.Wait();

                    _traceConnection.Close();
                }
                catch (Exception) { }
            }

            public void Dispose()
            {
                Close();
                _traceConnection.Dispose();

                _traceData.EventCompleted -= EventCompletedHandler;
                _traceData.EventTextDataReady -= EventTextDataReadyHandler;
                _traceData.NewItem -= NewItemHandler;
            }

            /// <summary>
            /// For Azure SQL Database, and after any failure while opening or creating the trace,
            /// the trace connection is closed and AnalyzerStarted stays false. The caller then
            /// falls back to collecting plans per batch.
            /// </summary>
            public async Task StartAsync(CancellationToken cancellationToken)
            {
                if (_context.ServerType == ServerInstanceType.AzureSQLDatabase)
                {
                    _traceConnection.Close();
                    return;
                }

                try
                {
                    await _traceConnection.OpenAsync(cancellationToken);

                    SetTraceEvents();

                    // The trace must exist before the reader starts, because the reader's command
                    // uses _traceId.
                    _getTraceDataTask = GetTraceDataAsync(cancellationToken);

                    AnalyzerStarted = true;
                }
                catch (Exception)
                {
                    _traceConnection.Close();
                }
            }

            public void AddResults(DataTable dt)
            {
                _resultsTree.Enqueue(dt);
            }

            /// <summary>
            /// Handles trace events once complete. Starting events push a new Statement; completed
            /// events unwind the stack to the event's nesting level, raise StatementCompleted and
            /// pop; event type 162 forwards its text as an error message.
            /// </summary>
            private void EventCompletedHandler(object s, EventArgs<TraceEvent> e)
            {
                Statement stmtCurrent = GetCurrentStmt();

                switch (e.Arg.Type)
                {
                    case 40: //SQLStmtStartingEventClass
                    case 44: //SPStmtStartingEventClass
                        {
                            string text = e.Arg.Text;


                            // The appended option text is removed so the traced text can be found
                            // in the user's original query.
                            if (SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model.ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn && e.Arg.Text.EndsWith("option (querytraceon 9130)"))
                            {
                                int? index = e.Arg.Text?.IndexOf("option (querytraceon 9130)");

                                if (index > -1)
                                {
                                    text = text.Remove(index.Value, "option (querytraceon 9130)".Length).TrimEnd();
                                }
                            }

                            // Only statements whose text occurs in the submitted query are
                            // tracked, so statements run inside called code that does not appear
                            // in that text are ignored.
                            if (!string.IsNullOrEmpty(text) && m_query.Contains(text))
                            {
                                Statement stmt = new Statement()
                                {
                                    Text = text,
                                    NestLevel = e.Arg.NestLevel,
                                    Parent = stmtCurrent
                                };

                                OnStatementStarting(stmt);

                                // Nested statements go under the current statement's
                                // SubStatements, and top-level ones into the context's list,
                                // before becoming the new top of the stack.
                                var statements = stmt.Parent?.SubStatements ?? _context.Statements;

                                statements.Add(stmt);
                                _stmtTree.Push(stmt);
                            }
                        }
                        break;

                    case 41: //SQLStmtCompletedEventClass
                    case 45: //SPStmtCompletedEventClass
                        {
                            // A completion with no open statement, or one nested deeper than the
                            // current statement, is ignored.
                            if (stmtCurrent == null || stmtCurrent.NestLevel < e.Arg.NestLevel)
                                return;

                            // Deeper statements whose completions were not seen are popped. For
                            // example, with the top at nest level 3 and a completion at level 2,
                            // the level-3 statement is discarded and the level-2 one completes.
                            while (stmtCurrent.NestLevel > e.Arg.NestLevel)
                            {
                                _stmtTree.Pop();
                                stmtCurrent = _stmtTree.Peek();
                            }

                            OnStatementCompleted(stmtCurrent);

                            // Only the oldest queued result table is checked, and it is attached
                            // only when its row count equals the statement's RowsCount.
                            if (_resultsTree.Any() && (_resultsTree.Peek().Rows.Count == stmtCurrent.RowsCount))
                            {
                                stmtCurrent.ExecutionResult = _resultsTree.Dequeue();
                            }

                            _stmtTree.Pop();
                        }
                        break;

                    case 162:
                        {
                            if (!string.IsNullOrEmpty(e.Arg.Text))
                            {
                                OnErrorMessage(new EventArgs<string>(e.Arg.Text));
                            }
                        }
                        break;
                }
            }

            /// <summary>
            /// Handles event type 122 text by parsing it as showplan XML and attaching it to the
            /// current statement as TraceXmlPlan. A missing StatementType or StatementText on the
            /// first plan item is filled in before ShowPlanXml is raised.
            /// </summary>
            private void EventTextDataReadyHandler(object s, EventArgs<TraceEvent> e)
            {
                if (e.Arg.Type != 122 || string.IsNullOrEmpty(e.Arg.Text))
                {
                    return;
                }

                Statement stmt = GetCurrentStmt();

                if (stmt != null)
                {
                    var plan = EM.DataReader.ShowPlanXmlParser.LoadXML<M.ShowPlanXML>(e.Arg.Text);

                    if (plan != null)
                    {
                        var item = plan.Items.FirstOrDefault();

                        if (item != null)
                        {
                            // Missing statement types are guessed from the text. A simple
                            // statement starting with "insert" or whose first operator is an
                            // inserted scan becomes INSERT; one starting with "if" becomes COND
                            // WITH QUERY; any other becomes SELECT; a conditional statement
                            // becomes COND WITH QUERY.
                            if (string.IsNullOrEmpty(item.StatementType) && !string.IsNullOrEmpty(stmt.Text))
                            {
                                if (item is M.StmtSimpleType)
                                {
                                    if (stmt.Text.StartsWith("insert", StringComparison.OrdinalIgnoreCase)
                                        || item.GetRelOps().FirstOrDefault()?.LogicalOp == M.LogicalOpType.InsertedScan)
                                    {
                                        item.StatementType = "INSERT";
                                    }
                                    else
                                    {
                                        if (stmt.Text.StartsWith("if", StringComparison.OrdinalIgnoreCase))
                                            item.StatementType = "COND WITH QUERY";
                                        else
                                            item.StatementType = "SELECT";
                                    }
                                }
                                else if (item is M.StmtCondType)
                                {
                                    item.StatementType = "COND WITH QUERY";
                                }
                            }

                            if (string.IsNullOrEmpty(item.StatementText))
                            {
                                item.StatementText = stmt.Text;
                            }
                        }

                        // TraceXmlPlan is what PlanMatchManager compares by query plan hash and
                        // what the live handler adopts as the statement's plan.
                        stmt.TraceXmlPlan = plan;
                        OnShowPlanXml(stmt);
                    }
                }
            }

            private Statement GetCurrentStmt() => _stmtTree.Count > 0 ? _stmtTree.Peek() : null;

            /// <summary>
            /// Reads trace rows from sp_trace_getdata on the trace connection until the reader ends
            /// or the token is cancelled. Each row's column id, length and raw data go into
            /// _traceData, which raises the events handled above.
            /// </summary>
            private Task GetTraceDataAsync(CancellationToken cancellationToken)
            {
                return Task.Run(async () =>
                {
                    using (var command = new SqlCommand(string.Format("sp_trace_getdata {0}, 0", _traceId), _traceConnection))
                    {
                        // A CommandTimeout of 0 means no limit, since this reader stays open for
                        // the whole execution.
                        command.CommandTimeout = 0;

                        using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            while (await reader.ReadAsync(cancellationToken))
                            {
                                cancellationToken.ThrowIfCancellationRequested();

                                var traceData = new TraceData();

                                if (!reader.IsDBNull(0))
                                {
                                    traceData.columnid = (int?)reader.GetValue(0);
                                }

                                if (!reader.IsDBNull(1))
                                {
                                    traceData.length = (int?)reader.GetValue(1);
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
            /// Raw trace rows are attached to whichever statement is on top of the stack at that
            /// moment; rows arriving with no open statement are dropped.
            /// </summary>
            private void NewItemHandler(object s, EventArgs<TraceData> e)
            {
                Statement stmt = GetCurrentStmt();

                stmt?.TraceData.Add(e.Arg);
               stmt?.OnChanged();
            }

            private void OnErrorMessage(EventArgs<string> e)
            {
                ErrorMessage?.Invoke(this, e);
            }

            private void OnShowPlanXml(Statement statement)
            {
                ShowPlanXml?.Invoke(this, new EventArgs<Statement>(statement));
            }

            private void OnStatementCompleted(Statement statement)
            {
                StatementCompleted?.Invoke(this, new EventArgs<Statement>(statement));
            }

            private void OnStatementStarting(Statement statement)
            {
                StatementStarting?.Invoke(this, new EventArgs<Statement>(statement));
            }

            /// <summary>
            /// Creates and starts a trace on the trace connection and stores the id that its final
            /// SELECT returns. The script enables a fixed set of event and column pairs, including
            /// the starting and completed events handled above. One filter is set to this session's
            /// id from context.Spid, so only the executing connection is traced.
            /// </summary>
            private void SetTraceEvents()
            {
                const string template =
@"-- Create a Queue
declare @rc int
declare @TraceID int
exec @rc = sp_trace_create @TraceID output, 1, NULL, NULL, NULL
-- Set the events

declare @on bit
set @on = 1
exec sp_trace_setevent @TraceID,122,  1, @on
exec sp_trace_setevent @TraceID,122, 27, @on

exec sp_trace_setevent @TraceID, 44,  1, @on
exec sp_trace_setevent @TraceID, 162, 1, @on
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

set @intfilter = {0}
exec sp_trace_setfilter @TraceID, 12, 0, 0, @intfilter
exec sp_trace_setfilter @TraceID, 30, 0, 0, 0

exec sp_trace_setstatus @TraceID, 1
select TraceID=@TraceID
";
                string trace = string.Format(template, _context.Spid);
                using (var command = new SqlCommand(trace, _traceConnection))
                {
                    command.CommandTimeout = _context.CommandTimeout;
                    // The script's last statement selects the trace id, which ExecuteScalar
                    // returns as an int.
                    _traceId = (int)command.ExecuteScalar();
                }
            }

            /// <summary>
            /// Stops the trace and then closes it. A separate connection is used, because
            /// _traceConnection is occupied by the sp_trace_getdata reader. Azure SQL Database is
            /// skipped because no trace was created there.
            /// </summary>
            private void StopAndCloseTrace()
            {
                if (_context.ServerType == ServerInstanceType.AzureSQLDatabase)
                {
                    return;
                }

                const string template =
@"declare @TraceID int
set @TraceID={0}
exec sp_trace_setstatus @TraceID, 0
exec sp_trace_setstatus @TraceID, 2
";
                using (var connection = _context.GetNewConnction())
                {
                    string trace = string.Format(template, _traceId);
                    using (var command = new SqlCommand(trace, connection))
                    {
                        connection.Open();
                        command.CommandTimeout = _context.CommandTimeout;
                        command.ExecuteNonQuery();
                    }
                }

                // Cleared even though the reader task may still be finishing; Close waits for it
                // afterwards.
                AnalyzerStarted = false;
            }
        }

        /// <summary>
        /// Pairs plans read from result sets with statements completed by the trace, on one
        /// background task. For each plan, statements are taken in order until one whose trace plan
        /// has the same query plan hash appears. Plans and statements must therefore arrive in the
        /// same relative order, since statements passed over are not revisited.
        /// </summary>
        private class PlanMatchManager
        {
            private readonly ExecutionContext _context;
            private readonly BlockingCollection<M.ShowPlanXML> _plans = new BlockingCollection<M.ShowPlanXML>(new ConcurrentQueue<M.ShowPlanXML>());
            private readonly BlockingCollection<Statement> _statements = new BlockingCollection<Statement>(new ConcurrentQueue<Statement>());
            /// <summary>
            /// Starts as a finished task so that Complete can await it even if StartAsync was never
            /// called.
            /// </summary>
            private Task _task = Task.FromResult(0);

            public PlanMatchManager(ExecutionContext context)
            {
                if (context == null)
                    throw new ArgumentNullException("context");

                _context = context;
            }

            /// <summary>
            /// Both queues are thread-safe: plans are added from the result-reading loop and
            /// statements from trace event handlers on the reader task.
            /// </summary>
            public void AddPlan(M.ShowPlanXML plan)
            {
                _plans.Add(plan);
            }

            public void AddStatement(Statement statement)
            {
                _statements.Add(statement);
            }

            /// <summary>
            /// This is async void, so callers cannot await it. Both queues are marked complete here.
            /// </summary>
            public async void Complete()
            {
                _plans.CompleteAdding();
                _statements.CompleteAdding();
                try
                {
                    await _task;
                }
                catch { }
            }

            /// <summary>
            /// Starts the matching loop on the thread pool and returns an already finished task,
            /// not the loop's task. The loop ends when Complete has closed the plan queue and it is
            /// empty, because Take then throws InvalidOperationException, or when the token is
            /// cancelled.
            /// </summary>
            public Task StartAsync(CancellationToken cancellationToken)
            {
                _task = Task.Run(async () =>
                    {
                        do
                        {
                            M.ShowPlanXML plan;

                            try
                            {
                                plan = _plans.Take(cancellationToken);
                            }
                            catch (InvalidOperationException)
                            {
                                break;
                            }

                            do
                            {
                                // This blocks until a statement is added. If plans outnumber the
                                // statements that were added, the loop ends when Complete closes
                                // the statement queue.
                                var stmt = _statements.Take(cancellationToken);

                                // Only the first item of each plan is compared. A statement
                                // without a trace plan never matches.
                                if (stmt.TraceXmlPlan?.Items[0].QueryPlanHash == plan.Items[0].QueryPlanHash)
                                {
                                    if (_context.Mode == ExecutionPlanMode.Actual)
                                    {
                                        stmt.XmlPlan = plan;
                                    }
                                    else if (_context.Mode == ExecutionPlanMode.Live)
                                    {
                                        await stmt.AddLastLiveQueryFrameAsync(plan);
                                    }

                                    break;
                                }

                                // In Live mode a statement that is passed over still gets a final
                                // frame, built from its own trace plan.
                                if (_context.Mode == ExecutionPlanMode.Live)
                                {
                                    await stmt.AddLastLiveQueryFrameAsync(stmt.TraceXmlPlan);
                                }
                            }
                            while (!cancellationToken.IsCancellationRequested);
                        }
                        while (!cancellationToken.IsCancellationRequested);
                    }, cancellationToken);

                return Task.FromResult(0);
            }

        }
        #endregion
    }
}
