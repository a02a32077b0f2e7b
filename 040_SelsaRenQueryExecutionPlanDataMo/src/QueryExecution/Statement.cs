/*
 * Represents one executed SQL statement by combining its execution plan with trace data. Most
 * numbers are read first from TraceData rows by column id. If no row exists, a value is taken from
 * the runtime counters of the plan's root operator, NodeId 0. The constructor walks a plan's
 * conditional branches, stored procedure body and UDFs to build child Statement objects, each
 * wrapping one inner statement. During execution, LiveQueryFrames collects live progress.
 * AddLastLiveQueryFrameAsync stops the worker and appends a final frame with every operator marked
 * complete.
 */
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
    /// <summary>
    /// A statement built from a plan gets its tree of SubStatements once, at construction. Later
    /// changes to XmlPlan do not rebuild that tree.
    /// </summary>
    public class Statement
    {
        #region Fields

        private ShowPlanXML m_xmlPlan;
        /// <summary>
        /// The initializer covers the parameterless constructor; the plan constructor assigns a new
        /// table again.
        /// </summary>
        private DataTable m_executionResult = new DataTable();
        #endregion

        #region Constructors
        public Statement()
        {
        }

        public Statement(ShowPlanXML plan)
        {
            // Get-only properties can be reassigned here, so these lines replace the instances
            // made by the property initializers.
            m_executionResult = new DataTable();
            LiveQueryFrames = new ConcurrentQueue<LiveQueryFrame>();
            LiveQueryTraceCts = new CancellationTokenSource();

            SqlStats = new List<SqlStatisticsIoDef>();
            SubStatements = new StatementList();
            TraceData = new List<TraceData>(25);

            // Assigning through the property raises PlanChanged, but no handler can be attached
            // yet during construction.
            XmlPlan = plan;

            // Only the first item of the plan is inspected; a null plan or an empty item list
            // leaves Text null and SubStatements empty.
            var stmt = plan?.Items?.FirstOrDefault();

            if (stmt != null)
            {
                Text = stmt.StatementText;

                //If statement is a CONDITION statement, we create the statement structure of all internal
                //statements in order to display them as separated in the plan area
                if (stmt is IConditional condition)
                {
                    // Each inner statement gets its own ShowPlanXML built from the parent plan and
                    // that item, and is recursively wrapped, so nested IF blocks produce nested
                    // SubStatements.
                    var then = condition.Then.Statements.Items?.Select(i => new Statement(new ShowPlanXML(plan, i)))
                        ?? new Statement[0];

                    //If there is only one IF statement, so we don't have something to display for 'else'
                    var @else = (condition.Else?.Statements.Items?.Select(i => new Statement(new ShowPlanXML(plan, i)))
                        ?? new Statement[0]);
                    // Union removes duplicates by equality, but every element is a new Statement
                    // instance, so in practice it just concatenates the THEN and ELSE lists.
                    var all = then.Union(@else);

                    if (all != null)
                        SubStatements.AddRange(all);
                }

                var storedProc = stmt as StmtSimpleType;

                if (storedProc?.StoredProc?.Statements?.Items != null)
                    SubStatements.AddRange(storedProc.StoredProc.Statements.Items.Select(i => new Statement(new ShowPlanXML(plan, i))));

                // A UDF whose Statements or Items is null contributes nothing instead of failing
                // the SelectMany.
                if (storedProc?.UDF?.Length > 0)
                    SubStatements.AddRange(storedProc.UDF.SelectMany(f => f.Statements?.Items?.Select(i => new Statement(new ShowPlanXML(plan, i))) ?? Enumerable.Empty<Statement>()));
            }
        }
        #endregion

        #region Public methods
        public ConcurrentQueue<LiveQueryFrame> LiveQueryFrames { get; } = new ConcurrentQueue<LiveQueryFrame>();
        public CancellationTokenSource LiveQueryTraceCts { get; } = new CancellationTokenSource();

        public List<SqlStatisticsIoDef> SqlStats { get; } = new List<SqlStatisticsIoDef>();

        public int? Cpu
        {
            get
            {
                // If several trace rows share column 18, the largest value wins (see GetInt32).
                var cpu = GetInt32(18);

                if (!cpu.HasValue)
                {
                    // The fallback sums ActualCPUms over every RunTimeInformation entry of the
                    // root operator, NodeId 0; each entry is cast to int before summing.
                    return XmlPlan?
                            .Items
                            .FirstOrDefault()?
                            .GetRelOps()?
                            .FirstOrDefault(n => n?.NodeId == 0)?
                            .RunTimeInformation?
                            .Sum(s => (int)s.ActualCPUms);
                }
                return cpu;
            }
        }

        public long? Duration
        {
            get
            {
                // Integer division truncates: a trace value of 2,500,000 gives 2500, and 1999
                // gives 1. A missing column stays null through the division.
                var duration = GetInt64(13) / 1000; //Earlier in code I was using this "LogMetaDataRowInfo.Duration / 1000;" so duration should be in milliseconds

                if (!duration.HasValue)
                {
                    // Same root-operator fallback as Cpu, summing ActualElapsedms instead.
                    var elapsed = XmlPlan?
                            .Items
                            .FirstOrDefault()?
                            .GetRelOps()?
                            .FirstOrDefault(n => n?.NodeId == 0)?
                            .RunTimeInformation?
                            .Sum(s => (int)s.ActualElapsedms);

                    if (!elapsed.HasValue)
                        return null;

                    return elapsed.Value;
                }

                return duration;
            }
        }

        public DateTime? EndTime
        {
            get
            {
                var endTime = GetDateTime(15);

                // The trace column takes priority; EndTimeInternal is used only when no column 15
                // row exists.
                if (!endTime.HasValue)
                    return EndTimeInternal;

                return endTime;
            }
        }

        public DateTime? EndTimeInternal { get; set; }

        public double? EstRowsCount { get; set; }

        public Task LiveQueryWorkerTask { get; set; }

        public int NestLevel { get; set; }

        public Statement Parent { get; set; }

        public long? Reads => GetInt64(16);

        public long? RowsCount
        {
            get
            {
                var rowsCount = GetInt64(48);

                if (!rowsCount.HasValue)
                {
                    // The fallback sums ActualRows of the root operator's runtime entries; each is
                    // cast to int.
                    var rowsReceived = XmlPlan?
                        .Items
                        .FirstOrDefault()?
                        .GetRelOps()?
                        .FirstOrDefault(n => n?.NodeId == 0)?
                        .RunTimeInformation?
                        .Sum(s => (int)s.ActualRows);

                    if (!rowsReceived.HasValue)
                        return null;

                    return rowsReceived.Value;
                }

                return rowsCount;
            }
        }

        public DateTime? StartTime
        {
            get
            {
                var start = GetDateTime(14);

                if (!start.HasValue)
                {
                    // Without a traced start, the start is derived backwards. For example,
                    // EndTimeInternal 10:00:05.000 and Duration 2500 give 10:00:02.500. It stays
                    // null if either value is missing.
                    if (!Duration.HasValue)
                        return null;

                    if (EndTimeInternal is DateTime endTime)
                        return endTime.AddMilliseconds(-Duration.Value);

                    return null;
                }

                return start;
            }
        }

        /// <summary>
        /// Stores all messages that appear in Results after statement is executed
        /// </summary>
        public string TableIoMessage { get; set; }

        public string Text { get; set; }

        public ShowPlanXML TraceXmlPlan { get; set; }

        public long? Writes => GetInt64(17);

        /// <summary>
        /// Read through ToArray snapshots in the Get helpers below.
        /// </summary>
        public List<TraceData> TraceData { get; } = new List<TraceData>(25);

        public DataTable ExecutionResult
        {
            get => m_executionResult;
            set
            {
                m_executionResult = value;
                // Raised on every assignment, even when the same table is assigned again.
                OnResultsChanged();
            }
        }

        public StatementList SubStatements { get; } = new StatementList();

        public ShowPlanXML XmlPlan
        {
            get => m_xmlPlan;
            set
            {
                m_xmlPlan = value;
                OnPlanChanged();
            }
        }

        public async Task AddLastLiveQueryFrameAsync(ShowPlanXML plan)
        {
            // Nothing happens unless a live-query worker was started.
            if (LiveQueryTraceCts == null || LiveQueryWorkerTask == null)
                return;

            LiveQueryTraceCts.Cancel();
            if (LiveQueryWorkerTask != null)
            {
                try
                {
                    // Any exception from the worker, including one caused by the cancellation
                    // above, is swallowed so the final frame is still added.
                    await LiveQueryWorkerTask;
                }
                catch
                {
                }
            }

            // Built only after the worker task has finished. Every operator in every plan item is
            // marked completed, and a null ActualRows becomes 0 executed rows.
            var frame = new LiveQueryFrame
            {
                ElapsedTime = Duration ?? 0,
                NodesStatuses = NodeExecutionStatusList.CreateLastFrameStatuses(
                    plan.Items
                        .SelectMany(item =>
                            item.GetRelOps())
                        .Select(o => new NodeExecutionStatus { NodeId = o.NodeId, IsCompleted = true, EstimatedRows = o.EstimateRows, ExecutedRows = (long?)o.ActualRows ?? 0 }))
            };

            LiveQueryFrames.Enqueue(frame);
        }
        #endregion

        #region Events
        public event EventHandler Changed;
        public event EventHandler PlanChanged;
        public event EventHandler ResultsChanged;

        public void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPlanChanged()
        {
            PlanChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnResultsChanged()
        {
            ResultsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Private methods

        private DateTime? GetDateTime(int column)
        {
            // Uses the first matching row. Seven 16-bit values at byte offsets 0, 2, 6, 8, 10, 12
            // and 14 are passed in the DateTime constructor's order: year, month, day, hour,
            // minute, second, millisecond. Bytes 4 and 5 are not read.
            var data = this.TraceData.ToArray().FirstOrDefault(d => d.columnid == column)?.data;

            if (data == null)
                return null;

            return new DateTime(BitConverter.ToInt16(data, 0),
                BitConverter.ToInt16(data, 2),
                BitConverter.ToInt16(data, 6),
                BitConverter.ToInt16(data, 8),
                BitConverter.ToInt16(data, 10),
                BitConverter.ToInt16(data, 12),
                BitConverter.ToInt16(data, 14));
        }

        private int? GetInt32(int column)
        {
            // Copying TraceData to an array first means the query runs over a snapshot of the
            // list.
            var items = this.TraceData.ToArray().Where(d => d.columnid == column).ToArray();

            if (items.Length == 0)
                return null;

            // Duplicate rows for one column collapse to their maximum. For example, rows holding
            // 10 and 40 yield 40.
            return items.Max(row => row.AsInt32());
        }

        private long? GetInt64(int column)
        {
            var items = this.TraceData.ToArray().Where(d => d.columnid == column).ToArray();

            if (items.Length == 0)
                return null;

            // Same snapshot-and-maximum rule as GetInt32, using 64-bit values.
            return items.Max(row => row.AsInt64());
        }
        #endregion
    }
}
