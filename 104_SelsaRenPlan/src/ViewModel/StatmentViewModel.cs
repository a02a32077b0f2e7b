/*
 * Wraps one executed SQL statement for display: the constructor copies the statement's measured
 * metrics, and UpdatePlan turns showplan XML into a plan view model. UpdatePlan then has
 * QueryExecutionManager fill the operations, columns, parameters, expressions and table IO
 * collections from that model, so the plan must be set before those generators run. For live
 * queries, StartLiveQueryTimer polls the statement's frame queue once a second into
 * LiveQueryFrames. Playback later steps through those frames on a background task, and each
 * selection change goes back through DispatcherWrapper. UpdateCostPercent works down through
 * SubStatments and turns absolute costs into fractions of totals supplied by the caller.
 */
using SelsaRen.ExecutionPlan;
using SelsaRen.Plan.DataModel.QueryExecution;
using SelsaRen.Plan.Helpers;
using System;
using System.Collections.ObjectModel;
using SelsaRen.Plan.DataModel;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Threading.Tasks;
using SelsaRen.ExecutionPlanModel;
using SelsaRen.ExecutionPlanModel.ViewModel;
using System.Threading;

namespace SelsaRen.Plan.ViewModel
{
    /// <summary>
    /// Instances sort by the ordinal order of their query text, and ToString returns that same
    /// text.
    /// </summary>
    public class StatmentViewModel : ViewModelBase, IComparable
    {
        #region -= [Variables] =-
        /// <summary>
        /// Assigned only by the constructor that takes a Statement; the live query timer tick and
        /// ProcessIOData read frames and IO trace data from it.
        /// </summary>
        readonly Statement _statement;
        private bool _queryPlanUserControlVisible;
        private bool _joinDiagramControlVisible;
        private bool _tableIoStatisticsVisible;
        private bool _queryParametersVisible;
        private bool _queryExpressionsVisible;
        private bool _operationsVisible;
        private bool _queryColumnVisible;
        private bool _queryPlanXmlVisible;

        private double _statementEstimatedOpCost;
        private double _statementEstimatedCpuCost;
        private double _statementEstimatedIOCost;
        double _statementEstimatedOpCostPercent;
        double _statementEstimatedCpuCostPercent;
        double _statementEstimatedIOCostPercent;

        double _statementEstRows;

        /// <summary>
        /// Non-null only from StartLiveQueryTimer until the tick that sees the query finished;
        /// IsPlaybackEnabled checks it to block playback while frames are still arriving.
        /// </summary>
        DispatcherTimer _liveQueryTimer;

        ObservableCollection<StatmentViewModel> _subStatments;
        HistoryViewModel _historyViewModel;
        QueryPlanUserControlViewModel _queryPlanUserControlVm;
        JoinDiagramControlViewModel _joinDiagramControlVm;
        BaseStatementViewModel _queryPlanViewModel;
        ObservableCollection<SqlStatisticsIoDef> _tableIoStatistics;
        ObservableCollection<QueryParameter> _queryParameters;
        ObservableCollection<QueryExpression> _queryExpressions;
        ObservableCollection<QueryColumn> _queryColumnCollection;
        OperationsViewModel _operationsViewModel;
        string _sqlPlanXml;
        bool _isPlaying;

        private long? _statementCpuTime;
        private long? _statementDuration;

        private long? _statementWrites;

        private long? _statementReads;

        private DateTime? _statementStartTime;

        private DateTime? _statementEndTime;

        private long? _statementActualRows;

        private string _queryText;

        #endregion

        #region -= [Properties] =-

        /// <summary>
        /// The UI visibility flags, the child view models and the generated collections carry
        /// XmlIgnore, so only the statement metrics, query text, plan XML and sub-statements go
        /// into XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public bool QueryPlanUserControlVisible
        {
            get { return _queryPlanUserControlVisible; }
            set
            {
                _queryPlanUserControlVisible = value;
                RaisePropertyChanged(() => QueryPlanUserControlVisible);
            }
        }

        [XmlIgnore]
        public bool JoinDiagramControlVisible
        {
            get { return _joinDiagramControlVisible; }
            set
            {
                _joinDiagramControlVisible = value;
                RaisePropertyChanged(() => JoinDiagramControlVisible);
            }
        }

        [XmlIgnore]
        public bool TableIoStatisticsVisible
        {
            get { return _tableIoStatisticsVisible; }
            set
            {
                _tableIoStatisticsVisible = value;
                RaisePropertyChanged(() => TableIoStatisticsVisible);
            }
        }

        [XmlIgnore]
        public bool QueryParametersVisible
        {
            get { return _queryParametersVisible; }
            set
            {
                _queryParametersVisible = value;
                RaisePropertyChanged(() => QueryParametersVisible);
            }
        }

        [XmlIgnore]
        public bool QueryExpressionsVisible
        {
            get { return _queryExpressionsVisible; }
            set
            {
                _queryExpressionsVisible = value;
                RaisePropertyChanged(() => QueryExpressionsVisible);
            }
        }

        [XmlIgnore]
        public bool QueryColumnVisible
        {
            get { return _queryColumnVisible; }
            set
            {
                _queryColumnVisible = value;
                RaisePropertyChanged(() => QueryColumnVisible);
            }
        }

        [XmlIgnore]
        public bool OperationsVisible
        {
            get { return _operationsVisible; }
            set
            {
                _operationsVisible = value;
                RaisePropertyChanged(() => OperationsVisible);
            }
        }

        [XmlIgnore]
        public bool QueryPlanXmlVisible
        {
            get { return _queryPlanXmlVisible; }
            set
            {
                _queryPlanXmlVisible = value;
                RaisePropertyChanged(() => QueryPlanXmlVisible);
            }
        }

        [XmlIgnore]
        public HistoryViewModel HistoryViewModel
        {
            get
            {
                return _historyViewModel;
            }
            set
            {
                _historyViewModel = value;
                RaisePropertyChanged(() => HistoryViewModel);
            }
        }

        [XmlIgnore]
        public BaseStatementViewModel QueryPlanViewModel
        {
            get
            {
                return _queryPlanViewModel;
            }
            set
            {
                _queryPlanViewModel = value;
                // Raises a notification with an empty name rather than this property's own name.
                // StatementIndexScans and the other plan counters are computed from this object
                // and have no setter that would notify for them.
                RaisePropertiesChanged();
            }
        }

        [XmlIgnore]
        public ObservableCollection<SqlStatisticsIoDef> TableIoStatistics
        {
            get
            {
                return _tableIoStatistics;
            }
            set
            {
                _tableIoStatistics = value;
                RaisePropertyChanged(() => TableIoStatistics);
            }
        }


        [XmlIgnore]
        public ObservableCollection<QueryParameter> QueryParameters
        {
            get
            {
                return _queryParameters;
            }
            set
            {
                _queryParameters = value;
                RaisePropertyChanged(() => QueryParameters);
            }
        }

        [XmlIgnore]
        public ObservableCollection<QueryExpression> QueryExpressions
        {
            get { return _queryExpressions; }
            set
            {
                _queryExpressions = value;
                RaisePropertyChanged(() => QueryExpressions);
            }
        }

        [XmlIgnore]
        public OperationsViewModel Operations
        {
            get
            {
                return _operationsViewModel;
            }
            set
            {
                _operationsViewModel = value;
                RaisePropertyChanged(() => Operations);
            }
        }

        [XmlIgnore]
        public ObservableCollection<QueryColumn> QueryColumnCollection
        {
            get
            {
                return _queryColumnCollection;
            }
            set
            {
                _queryColumnCollection = value;
                RaisePropertyChanged(() => QueryColumnCollection);
            }
        }

        [XmlIgnore]
        public QueryPlanUserControlViewModel QueryPlanUserControlVM
        {
            get
            {
                return _queryPlanUserControlVm;
            }
            set
            {
                _queryPlanUserControlVm = value;
                RaisePropertyChanged(() => QueryPlanUserControlVM);
            }
        }

        [XmlIgnore]
        public JoinDiagramControlViewModel JoinDiagramControlVm
        {
            get
            {
                return _joinDiagramControlVm;
            }
            set
            {
                _joinDiagramControlVm = value;
                RaisePropertyChanged(() => JoinDiagramControlVm);
            }
        }

        /// <summary>
        /// Serialized, unlike most collections here; the public parameterless constructor leaves it
        /// null, while the other two constructors create an empty collection.
        /// </summary>
        public ObservableCollection<StatmentViewModel> SubStatments
        {
            get { return _subStatments; }
            set
            {
                _subStatments = value;
                RaisePropertyChanged(() => SubStatments);
            }
        }

        /// <summary>
        /// UpdatePlan(options, token) reparses this text, and UpdatePlan(xmlPlan, ...) rewrites it
        /// from the parsed object, so the stored XML matches the plan being shown.
        /// </summary>
        public string SqlPlanXml
        {
            get { return _sqlPlanXml; }
            set
            {
                _sqlPlanXml = value;
                RaisePropertyChanged(() => SqlPlanXml);
            }
        }
        
        public double StatementEstimatedOpCost
        {
            get { return _statementEstimatedOpCost; }
            set
            {
                _statementEstimatedOpCost = value;
                RaisePropertyChanged(() => StatementEstimatedOpCost);
            }
        }

        public double StatementEstimatedCpuCost
        {
            get { return _statementEstimatedCpuCost; }
            set
            {
                _statementEstimatedCpuCost = value;
                RaisePropertyChanged(() => StatementEstimatedCpuCost);
            }
        }

        public double StatementEstimatedIOCost
        {
            get { return _statementEstimatedIOCost; }
            set
            {
                _statementEstimatedIOCost = value;
                RaisePropertyChanged(() => StatementEstimatedIOCost);
            }
        }

        /// <summary>
        /// Set by UpdateCostPercent as a fraction from 0 to 1, not on a 0 to 100 scale; the CPU and
        /// IO variants below follow the same rule.
        /// </summary>
        public double StatementEstimatedOpCostPercent
        {
            get { return _statementEstimatedOpCostPercent; }
            set
            {
                _statementEstimatedOpCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedOpCostPercent);
            }
        }

        public double StatementEstimatedCpuCostPercent
        {
            get { return _statementEstimatedCpuCostPercent; }
            set
            {
                _statementEstimatedCpuCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedCpuCostPercent);
            }
        }

        public double StatementEstimatedIOCostPercent
        {
            get { return _statementEstimatedIOCostPercent; }
            set
            {
                _statementEstimatedIOCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedIOCostPercent);
            }
        }

        public long? StatementCpuTime
        {
            get
            {
                return _statementCpuTime;
            }
            set
            {
                _statementCpuTime = value;
                RaisePropertyChanged(() => StatementCpuTime);
            }
        }

        public long? StatementDuration
        {
            get
            {
                return _statementDuration;
            }
            set
            {
                _statementDuration = value;
                RaisePropertyChanged(() => StatementDuration);
            }
        }

        public long? StatementWrites
        {
            get
            {
                return _statementWrites;
            }
            set
            {
                _statementWrites = value;
                RaisePropertyChanged(() => StatementWrites);
            }
        }

        public long? StatementReads
        {
            get
            {
                return _statementReads;
            }
            set
            {
                _statementReads = value;
                RaisePropertyChanged(() => StatementReads);
            }
        }

        public DateTime? StatementStartTime
        {
            get
            {
                return _statementStartTime;
            }
            set
            {
                _statementStartTime = value;
                RaisePropertyChanged(() => StatementStartTime);
            }
        }
        
        public DateTime? StatementEndTime
        {
            get
            {
                return _statementEndTime;
            }
            set
            {
                _statementEndTime = value;
                RaisePropertyChanged(() => StatementEndTime);
            }
        }

        public double StatementEstRows
        {
            get { return _statementEstRows; }
            set
            {
                _statementEstRows = value;
                RaisePropertyChanged(() => StatementEstRows);
            }
        }

        public long? StatementActualRows
        {
            get
            {
                return _statementActualRows;
            }
            set
            {
                _statementActualRows = value;
                RaisePropertyChanged(() => StatementActualRows);
            }

        }

        public string QueryText
        {
            get
            {
                return _queryText;
            }
            set
            {
                _queryText = value;
                RaisePropertyChanged(() => QueryText);
            }
        }

        [XmlIgnore]
        public int? StatementIndexScans
        {
            // Counts plan operators whose logical operator is an index scan. It yields null when
            // there is no plan view model or no root, and it is recomputed on every read.
            get =>
                QueryPlanViewModel?.Root?
                    .AllChildren.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.IndexScan);
        }

        [XmlIgnore]
        public int? StatementTableScans
        {
            get =>
                QueryPlanViewModel?.Root?
                    .AllChildren.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.TableScan);
        }

        [XmlIgnore]
        public int? StatementSorts
        {
            get =>
                QueryPlanViewModel?.Root?
                    .AllChildren.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.Sort);
        }

        [XmlIgnore]
        public int? StatementHashMatches
        {
            // Unlike the three counters above, this one matches on the physical operator, so it
            // counts hash operators whatever logical join or aggregate they perform.
            get =>
                QueryPlanViewModel?.Root?
                    .AllChildren.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.PhysicalOp == PhysicalOpType.Hash);
        }
        #endregion

        #region Live queries

        /// <summary>
        /// The currently running query statements are exposed as a queue of frames with changing states and
        /// timestamps, for real-time visualization of a query by the user.
        /// </summary>
        public List<LiveQueryFrame> LiveQueryFrames { get; set; } = new List<LiveQueryFrame>();

        /// <summary>
        /// -1 means no frame is selected; the SelectedLiveFrameIndex setter keeps the value between
        /// -1 and the last frame index.
        /// </summary>
        private int _selectedLiveFrameIndex = -1;

        #endregion

        #region -= [Constructor] =-

        /// <summary>
        /// Creates only the playback command, giving XmlSerializer the public parameterless
        /// constructor it requires; SubStatments and the statement stay null on this path.
        /// </summary>
        public StatmentViewModel()
        {
            LiveQueryPlaybackCommand = new RelayCommand<string>(Playback);
        }

        /// <summary>
        /// Shared setup for the Statement constructor: it stores the history view model, creates an
        /// empty sub-statement collection and clears every visibility flag except
        /// OperationsVisible.
        /// </summary>
        private StatmentViewModel(HistoryViewModel historyViewModel)
            : this()
        {
            HistoryViewModel = historyViewModel;
            SubStatments = new ObservableCollection<StatmentViewModel>();

            QueryPlanUserControlVisible = false;
            JoinDiagramControlVisible = false;
            TableIoStatisticsVisible = false;
            QueryParametersVisible = false;
            QueryExpressionsVisible = false;
            QueryColumnVisible = false;
            QueryPlanXmlVisible = false;
        }

        /// <summary>
        /// The chained constructor runs before the null check, so the argument is validated only
        /// after the history view model and sub-statement collection are set. Metrics are copied
        /// through the property setters, which raise change notifications.
        /// </summary>
        public StatmentViewModel(Statement statement, HistoryViewModel historyViewModel)
            : this(historyViewModel)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            StatementCpuTime = statement.Cpu;
            StatementDuration = statement.Duration;
            StatementReads = statement.Reads;
            StatementWrites = statement.Writes;
            StatementStartTime = statement.StartTime;
            StatementEndTime = statement.EndTime;
            StatementActualRows = statement.RowsCount;
            QueryText = statement.Text;
            SqlStats = statement.SqlStats;

            _statement = statement;
        }

        #endregion

        /// <summary>
        /// Command bindings for playback of LQ frames
        /// </summary>
        [XmlIgnore]
        public ICommand LiveQueryPlaybackCommand { get; }

        /// <summary>
        /// Handles the three command strings bound in the view; any other string does nothing.
        /// Pause and Stop both clear IsPlaying, and Stop also rewinds to frame 0, which the index
        /// setter turns into -1 when there are no frames.
        /// </summary>
        private void Playback(string command)
        {
            switch (command)
            {
                case "Start":
                    StartPlayback();
                    break;
                case "Pause":
                    StopPlayback();
                    break;
                case "Stop":
                    StopPlayback();
                    SelectedLiveFrameIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Playback needs both a selected frame and at least one frame. Playing from an unselected
        /// state does nothing, so the user first picks a frame or the live timer selects the last
        /// one.
        /// </summary>
        private void StartPlayback()
        {
            if (SelectedLiveFrameIndex < 0 || LastLiveFrameIndex < 0)
                return;

            IsPlaying = true;

            // Runs the frame loop off the UI thread so the waits between frames do not block the
            // dispatcher. With frames at 0, 200 and 500 ms and frame 0 selected, it shows frame 1
            // and waits 300 ms, then shows frame 2 with no wait. A last pass asks for index 3,
            // which the setter clamps to 2.
            Task.Run(async () =>
            {
                // The loop keeps its own position, so a selection the user makes during playback
                // does not move it.
                var frameIndex = SelectedLiveFrameIndex; //do not update the index before the loop below!
                // IsPlaying is read once per iteration, so Pause or Stop ends the loop after the
                // step that is currently waiting.
                while (IsPlaying && frameIndex < LiveQueryFrames.Count)
                {
                    frameIndex++;

                    // The wait is the recorded time gap from the frame just shown to the next one,
                    // so playback keeps the spacing sqlservr reported. The final frame waits 0 ms.
                    long delay = frameIndex + 1 < LiveQueryFrames.Count
                        ? LiveQueryFrames[frameIndex + 1].ElapsedTime - LiveQueryFrames[frameIndex].ElapsedTime
                        : 0L;

                    // Gives the dispatcher callback a copy for this step, so it does not see
                    // frameIndex after a later increment.
                    int finalIndex = frameIndex;

                    // update the selection and delay must take about the same time
                    await Task.WhenAll(Task.Run(() =>
                    {
                        // The index setter updates plan view models bound to the UI, so it runs
                        // through DispatcherWrapper instead of on the pool thread. The task is
                        // awaited together with the delay, so each step lasts about as long as the
                        // longer of the two.
                        DispatcherWrapper.Invoke(new Action(() =>
                        {
                            SelectedLiveFrameIndex = finalIndex;
                        }));
                    }), Task.Delay((int) delay)); 
                }

                // Runs only when the loop ran past the end rather than being paused. It puts the
                // selection on the last frame if the final assignment left it behind.
                if (frameIndex > LastLiveFrameIndex && SelectedLiveFrameIndex < LastLiveFrameIndex)
                {
                    DispatcherWrapper.Invoke(new Action(() =>
                    {
                        SelectedLiveFrameIndex = LastLiveFrameIndex;
                    }));

                }

                // IsPlaying is cleared on the dispatcher whether the loop finished or was paused,
                // so bound playback controls update on the UI thread.
                DispatcherWrapper.Invoke(new Action(() =>
                {
                    IsPlaying = false;
                }));
            });
        }

        private void StopPlayback()
        {
            IsPlaying = false;
        }

        [XmlIgnore]
        public bool IsPlaying
        {
            get => _isPlaying;
            private set
            {
                _isPlaying = value; RaisePropertyChanged(() => IsPlaying);
            }
        }

        /// <summary>
        /// Playback is offered only when frames exist and no live timer is running. Because this is
        /// derived, StartLiveQueryTimer and the tick that stops the timer raise its change
        /// notification themselves.
        /// </summary>
        [XmlIgnore]
        public bool IsPlaybackEnabled => (_liveQueryTimer == null || !_liveQueryTimer.IsEnabled) && (LiveQueryFrames.Count > 0);

        /// <summary>
        /// -1 when there are no frames, which both StartPlayback and the index clamp rely on.
        /// </summary>
        [XmlIgnore]
        public int LastLiveFrameIndex => LiveQueryFrames.Count - 1;

        [XmlIgnore]
        public int SelectedLiveFrameIndex
        {
            get => _selectedLiveFrameIndex;
            set
            {
                // Clamps to the valid range: with 5 frames, 10 becomes 4 and -5 becomes -1; with
                // no frames any value becomes -1.
                value = Math.Max(Math.Min(value, LastLiveFrameIndex), -1);
                // Setting the same index again raises no notifications and does not reapply the
                // frame to the plan.
                if (_selectedLiveFrameIndex == value)
                    return;

                _selectedLiveFrameIndex = value;
                RaisePropertyChanged(() => SelectedLiveFrameIndex);
                RaisePropertyChanged(() => SelectedLiveFrameTime);

                if (_selectedLiveFrameIndex > -1)
                {
                    //apply settings to the viewmodel
                    var frame = LiveQueryFrames[_selectedLiveFrameIndex];
                    // The frame is applied only when the plan view model is a
                    // BaseStmtInfoViewModel, as UpdatePlan creates. The execution plan's thickness
                    // sources are then refreshed so the diagram reflects the frame's figures.
                    if (QueryPlanViewModel is BaseStmtInfoViewModel bmiVm)
                    {
                        bmiVm.SetLiveFrame(frame);
                        QueryPlanUserControlVM?.ExecutionPlan?.UpdateThicknessSources();
                    }
                }
            }
        }

        /// <summary>
        /// Reports zero when no frame is selected or the index is out of range.
        /// </summary>
        [XmlIgnore]
        public TimeSpan SelectedLiveFrameTime => 
            //convert the milliseconds that come from sqlservr
            TimeSpan.FromMilliseconds(SelectedLiveFrameIndex >= 0 && SelectedLiveFrameIndex < LiveQueryFrames.Count
                ? LiveQueryFrames[SelectedLiveFrameIndex].ElapsedTime
                : 0);

        /// <summary>
        /// Each tick moves every frame queued on the statement since the last tick into
        /// LiveQueryFrames, then selects the newest frame so the display follows the running query.
        /// </summary>
        private void LiveQueryTimerOnTick(object sender, EventArgs eventArgs)
        {
            while (_statement.LiveQueryFrames.TryDequeue(out var frame))
            {
                LiveQueryFrames.Add(frame);
            }

            RaisePropertyChanged(() => LastLiveFrameIndex);

            SelectedLiveFrameIndex = LastLiveFrameIndex;

            //stop tracking when the query node states are done
            var lastFrame = LiveQueryFrames.LastOrDefault();
            // Tracking ends when the newest frame reports every node complete or the statement's
            // worker task has finished. Unhooking the handler and nulling the field also turns
            // IsPlaybackEnabled on, provided frames were received.
            if ((lastFrame != null && lastFrame.NodesStatuses.IsCompleted) || (_statement.LiveQueryWorkerTask != null && _statement.LiveQueryWorkerTask.IsCompleted))
            {
                _liveQueryTimer.Stop();
                _liveQueryTimer.Tick -= LiveQueryTimerOnTick;
                _liveQueryTimer = null;
                RaisePropertyChanged(() => IsPlaybackEnabled);
            }
        }

        /// <summary>
        /// Requires the Statement constructor, because each tick reads the statement's frame queue.
        /// The timer is a DispatcherTimer, so its ticks run on the dispatcher thread that created
        /// it.
        /// </summary>
        public void StartLiveQueryTimer()
        {
            //configure and start the timer
            _liveQueryTimer = new DispatcherTimer { IsEnabled = false, Interval = TimeSpan.FromSeconds(1) };
            _liveQueryTimer.Tick += LiveQueryTimerOnTick;
            _liveQueryTimer.Start();

            RaisePropertyChanged(() => IsPlaybackEnabled);
        }

        /// <summary>
        /// The three sums are the totals the caller computes across its statements. Children are
        /// updated first with the same totals. Each percent here counts this statement's cost plus
        /// its direct children's, so own 2 plus children 1 and 1 over a sum of 8 gives 0.5.
        /// Math.Min caps the result at 1.
        /// </summary>
        public void UpdateCostPercent(double statementEstimatedOpCostSum, double statementEstimatedCpuCostSum,
            double statementEstimatedIOCostSum)
        {
            if (QueryPlanViewModel != null)
            {
                // Despite the name, this stores a ratio: the plan's subtree cost divided by the
                // operator cost total.
                QueryPlanViewModel.SubtreeEstimatedCost = QueryPlanViewModel.SubTreeCost / statementEstimatedOpCostSum;
            }

            if (SubStatments != null)
            {
                foreach (StatmentViewModel subStatment in SubStatments)
                {
                    subStatment.UpdateCostPercent(statementEstimatedOpCostSum, statementEstimatedCpuCostSum, statementEstimatedIOCostSum);
                }
            }

            // When SubStatments is null the whole sum is null and the ?? 0 below makes the percent
            // 0, even if this statement has its own cost. An empty collection adds 0 through
            // DefaultIfEmpty. Grandchildren are not added here.
            double? statementEstimatedOpCostSubStmntsSum =
                StatementEstimatedOpCost + SubStatments?.Select(s => s.StatementEstimatedOpCost).DefaultIfEmpty(0).Sum();

            // With a zero total, a positive cost divides to infinity, which Math.Min caps at 1,
            // while a zero cost gives NaN, which Math.Min passes through.
            StatementEstimatedOpCostPercent =
                Math.Min((statementEstimatedOpCostSubStmntsSum ?? 0) / statementEstimatedOpCostSum, 1);

            double? statementEstimatedCpuCostSubStmntsSum =
                StatementEstimatedCpuCost + SubStatments?.Select(s => s.StatementEstimatedCpuCost).DefaultIfEmpty(0).Sum();

            StatementEstimatedCpuCostPercent = 
                Math.Min(((statementEstimatedCpuCostSubStmntsSum) ?? 0) / statementEstimatedCpuCostSum, 1);

            double? statementEstimatedIOCostSubStmntsSum =
                StatementEstimatedIOCost + SubStatments?.Select(s => s.StatementEstimatedIOCost).DefaultIfEmpty(0).Sum();

            StatementEstimatedIOCostPercent =
                Math.Min((statementEstimatedIOCostSubStmntsSum ?? 0) / statementEstimatedIOCostSum, 1);
        }

        public void RaisePropertiesChanged()
        {
            RaisePropertyChanged("");
        }

        /// <summary>
        /// Updates the plan from the current XML
        /// </summary>
        public void UpdatePlan(ExecutionPlanOptions options, CancellationToken cancellationToken)
        {
            // Null or empty XML leaves the current plan and its derived collections unchanged.
            if (!String.IsNullOrEmpty(SqlPlanXml))
            {
                var xmlPlan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(SqlPlanXml);
                UpdatePlan(xmlPlan, options, cancellationToken);
            }
        }

        /// <summary>
        /// Updates the plan from precalculated xmlPlan
        /// </summary>
        /// <param name="xmlPlan"></param>
        /// <param name="options"></param>
        public void UpdatePlan(ShowPlanXML xmlPlan, ExecutionPlanOptions options, CancellationToken cancellationToken)
        {
            // Only the first item of the parsed plan becomes the statement's plan view model;
            // further items are not shown here.
            var viewModel = new BaseStmtInfoViewModel(xmlPlan.Items.FirstOrDefault(), options);
            QueryPlanViewModel = viewModel;

            SqlPlanXml = ShowPlanXmlParser.Serialize(xmlPlan);

            // Cancellation is checked once, after the new plan and XML are assigned but before the
            // generators run. A cancelled call therefore leaves the new plan in place with the old
            // derived collections.
            cancellationToken.ThrowIfCancellationRequested();

            // Needs to be called after plan update
            QueryExecutionManager.GenerateQueryPlan(this, viewModel);
            // Each generator receives both this object and the new view model, and they run after
            // GenerateQueryPlan.
            QueryExecutionManager.GenerateOperations(this, viewModel);
            QueryExecutionManager.GenerateQueryColumns(this, viewModel);
            QueryExecutionManager.GenerateQueryParameters(this, viewModel);
            QueryExecutionManager.GenerateQueryExpressions(this, viewModel);
            // Table IO statistics are built from this object alone, not from the plan view model.
            QueryExecutionManager.GenerateTableIoStats(this);
        }

        /// <summary>
        /// Parses this statement's IO trace and rebuilds its table statistics, then does the same
        /// for each sub-statement depth first. It needs SubStatments to be non-null, as the two
        /// non-public-default constructors guarantee.
        /// </summary>
        public void ProcessIOData()
        {
            QueryExecutionManager.ParseTableIOTrace(_statement);
            QueryExecutionManager.GenerateTableIoStats(this);
            foreach (StatmentViewModel statement in SubStatments)
            {
                statement.ProcessIOData();
            }
        }

        #region -= [Overrides] =-

        /// <summary>
        /// Returns null when no query text was set; CompareTo compares this same text.
        /// </summary>
        public override string ToString()
        {
            return QueryText;
        }

        #endregion

        #region -= IComparable Members =-

        /// <summary>
        /// Compares against the other object's ToString, so any object can be passed; a null
        /// argument is compared as a null string, which String.CompareOrdinal orders before any
        /// non-null text. Because the comparison is ordinal, "SELECT" sorts before "select".
        /// </summary>
        public int CompareTo(object obj)
        {
            return String.CompareOrdinal(QueryText, obj == null ? null : obj.ToString());
        }

        #endregion

        #region SQL Stats

        /// <summary>
        /// Starts as an empty list, and the Statement constructor replaces it with the statement's
        /// own list.
        /// </summary>
        public List<SqlStatisticsIoDef> SqlStats { get; set; } = new List<SqlStatisticsIoDef>();

        #endregion
    }
}
