/*
 * Wraps one executed SQL statement for a WPF view, together with its nested sub-statements, which
 * form a tree of the same type. UpdateValues copies the run metrics and text from a Statement
 * model. UpdatePlan parses or takes a ShowPlanXML, wraps its first statement in a
 * BaseStmtInfoViewModel and has QueryExecutionManager fill the operations, columns, parameters,
 * expressions and table IO statistics from it. During live capture, StartLiveQueryTimer polls the
 * statement's frame queue once a second into LiveQueryFrames, and selecting a frame pushes it into
 * the plan view model. Playback replays the stored frames on a background task, spacing them by
 * their recorded elapsed times, and UpdateCostPercent spreads cost fractions down the tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SelsaRen.QueryExecutionPlan.DataModel.QueryExecution;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SelsaRen.QueryExecutionPlan.DataModel;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// View model for one statement; CompareTo compares QueryText ordinally with the other object's
    /// ToString, which for this class is also QueryText.
    /// </summary>
    public class StatmentViewModel : ViewModelBase, IComparable
    {
        #region Fields

        /// <summary>
        /// Source model read by UpdateValues, ProcessIOData and the live-query tick. Only the
        /// two-argument constructor sets it, so for an instance built by the parameterless
        /// constructor UpdateValues returns at once.
        /// </summary>
        private readonly Statement _statement;

        private HistoryViewModel _historyViewModel;

        private bool _isPlaying;
        
        private bool _joinDiagramControlVisible;

        private JoinDiagramControlViewModel _joinDiagramControlVm;

        /// <summary>
        /// Set only between StartLiveQueryTimer and the tick that sees collection finished, when it
        /// is set back to null. IsPlaybackEnabled depends on it.
        /// </summary>
        private DispatcherTimer _liveQueryTimer;

        private OperationsViewModel _operationsViewModel;

        private bool _operationsVisible;

        private ObservableCollection<QueryColumn> _queryColumnCollection;

        private bool _queryColumnVisible;

        private ObservableCollection<QueryExpression> _queryExpressions;

        private bool _queryExpressionsVisible;

        private ObservableCollection<QueryParameter> _queryParameters;

        private bool _queryParametersVisible;

        private bool _queryPlanUserControlVisible;

        private QueryPlanUserControlViewModel _queryPlanUserControlVm;

        private BaseStatementViewModel _queryPlanViewModel;

        private bool _queryPlanXmlVisible;

        private string _queryText;

        /// <summary>
        /// -1 means no live frame is selected; the SelectedLiveFrameIndex setter keeps it within
        /// -1..LastLiveFrameIndex.
        /// </summary>
        private int _selectedLiveFrameIndex = -1;
        
        private string _sqlPlanXml;

        private long? _statementActualRows;

        private long? _statementCpuTime;

        private long? _statementDuration;

        private DateTime? _statementEndTime;

        private double _statementEstimatedCpuCost;

        private double _statementEstimatedCpuCostPercent;

        private double _statementEstimatedIOCost;

        private double _statementEstimatedIOCostPercent;

        private double _statementEstimatedOpCost;

        private double _statementEstimatedOpCostPercent;
        
        private double _statementEstRows;

        private long? _statementReads;

        private DateTime? _statementStartTime;

        private long? _statementWrites;

        private bool _tableIoStatisticsVisible;

        /// <summary>
        /// Starts as an empty collection; the history constructor replaces it with a fresh one
        /// through the property so the change is notified.
        /// </summary>
        private ObservableCollection<StatmentViewModel> _subStatments = new ObservableCollection<StatmentViewModel>();

        private ObservableCollection<SqlStatisticsIoDef> _tableIoStatistics = new ObservableCollection<SqlStatisticsIoDef>();

        private DataTable m_executionResult;
        #endregion

        /// <summary>
        /// Frames moved here from the statement's queue on each timer tick, in dequeue order.
        /// SelectedLiveFrameIndex, playback and SelectedLiveFrameTime all index into this list.
        /// </summary>
        public List<LiveQueryFrame> LiveQueryFrames { get; set; } = new List<LiveQueryFrame>();

        public List<SqlStatisticsIoDef> SqlStats { get; set; } = new List<SqlStatisticsIoDef>();

        /// <summary>
        /// XmlSerializer, whose XmlIgnore attributes appear throughout, needs a public
        /// parameterless constructor. This one only wires the playback command, so _statement stays
        /// null and no history is attached.
        /// </summary>
        public StatmentViewModel()
        {
            LiveQueryPlaybackCommand = new RelayCommand<string>(Playback);
        }

        /// <summary>
        /// Chains through the history constructor, which in turn calls the parameterless one, so
        /// the command and default visibility are set before the null check throws. UpdateValues
        /// then copies the statement's figures.
        /// </summary>
        public StatmentViewModel(Statement statement, HistoryViewModel historyViewModel)
            : this(historyViewModel)
        {
            if (statement == null)
            {
                throw new ArgumentNullException(nameof(statement));
            }

            _statement = statement;
            UpdateValues();
        }

        /// <summary>
        /// Hides every detail panel by default; callers turn panels on after the data behind them
        /// has been generated.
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

        #region Properties

        [XmlIgnore]
        public HistoryViewModel HistoryViewModel
        {
            get { return _historyViewModel; }
            set
            {
                _historyViewModel = value;
                RaisePropertyChanged(() => HistoryViewModel);
            }
        }

        [XmlIgnore]
        public bool IsPlaybackEnabled => (_liveQueryTimer == null || !_liveQueryTimer.IsEnabled) && LiveQueryFrames.Count > 0;

        [XmlIgnore]
        public bool IsPlaying
        {
            get { return _isPlaying; }
            private set
            {
                _isPlaying = value;
                RaisePropertyChanged(() => IsPlaying);
            }
        }

        [XmlIgnore]
        public bool JoinDiagramControlVisible
        {
            get
            {
                return _joinDiagramControlVisible;
            }
            set
            {
                _joinDiagramControlVisible = value;
                RaisePropertyChanged(() => JoinDiagramControlVisible);
            }
        }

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

        [XmlIgnore]
        public int LastLiveFrameIndex => LiveQueryFrames.Count - 1;

        [XmlIgnore]
        public ICommand LiveQueryPlaybackCommand { get; }

        public OperationsViewModel Operations
        {
            get { return _operationsViewModel; }
            set
            {
                _operationsViewModel = value;
                RaisePropertyChanged(() => Operations);
            }
        }

        public bool OperationsVisible
        {
            get
            {
                return _operationsVisible;
            }
            set
            {
                _operationsVisible = value;
                RaisePropertyChanged(() => OperationsVisible);
            }
        }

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

        public bool QueryColumnVisible
        {
            get
            {
                return _queryColumnVisible;
            }
            set
            {
                _queryColumnVisible = value;
                RaisePropertyChanged(() => QueryColumnVisible);
            }
        }

        public ObservableCollection<QueryExpression> QueryExpressions
        {
            get
            {
                return _queryExpressions;
            }
            set
            {
                _queryExpressions = value;
                RaisePropertyChanged(() => QueryExpressions);
            }
        }

        public bool QueryExpressionsVisible
        {
            get
            {
                return _queryExpressionsVisible;
            }
            set
            {
                _queryExpressionsVisible = value;
                RaisePropertyChanged(() => QueryExpressionsVisible);
            }
        }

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

        public bool QueryParametersVisible
        {
            get
            {
                return _queryParametersVisible;
            }
            set
            {
                _queryParametersVisible = value;
                RaisePropertyChanged(() => QueryParametersVisible);
            }
        }

        [XmlIgnore]
        public bool QueryPlanUserControlVisible
        {
            get
            {
                return _queryPlanUserControlVisible;
            }
            set
            {
                _queryPlanUserControlVisible = value;
                RaisePropertyChanged(() => QueryPlanUserControlVisible);
                // The missing-plan message depends only on QueryText, but it is notified here as
                // well so its binding refreshes whenever the plan panel is shown or hidden.
                RaisePropertyChanged(() => PlanMissedMessage);
            }
        }

        /// <summary>
        /// Formats the first whitespace-separated word of the query, upper-cased, into the resource
        /// text; for example "  select * from t" gives "SELECT". Null text passes null, and
        /// all-whitespace text passes an empty string.
        /// </summary>
        public string PlanMissedMessage =>
            string.Format(ViewModelStrings.QueryPlanForStatementMissed,
                QueryText?.TrimStart().Split()?.FirstOrDefault()?.ToUpper());

        [XmlIgnore]
        public QueryPlanUserControlViewModel QueryPlanUserControlVM
        {
            get { return _queryPlanUserControlVm; }
            set
            {
                _queryPlanUserControlVm = value;
                RaisePropertyChanged(() => QueryPlanUserControlVM);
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
                // Replacing the plan raises a notification for every property, because the
                // operator counts such as StatementHashMatches are computed from the plan and have
                // no field to notify from.
                RaisePropertiesChanged();
            }
        }

        [XmlIgnore]
        public bool QueryPlanXmlVisible
        {
            get
            {
                return _queryPlanXmlVisible;
            }
            set
            {
                _queryPlanXmlVisible = value;
                RaisePropertyChanged(() => QueryPlanXmlVisible);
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
                // Null or empty text is stored as is; any other text has its comments stripped
                // before storing, and UpdateValues passes the statement text through here.
                if (string.IsNullOrEmpty(value))
                {
                    _queryText = value;
                }
                else
                {
                    // With Multiline, $ matches at each line end and . does not cross a newline,
                    // so each "--" comment is removed to the end of its own line: "SELECT 1 --
                    // note" becomes "SELECT 1 ".
                    var withoutSimpleComments = Regex.Replace(value, @"--(.*?)$", "", RegexOptions.Multiline);
                    _queryText = Regex.Replace(withoutSimpleComments, @"/\*([^\>]*?)\*/", "", RegexOptions.Multiline);
                }
                RaisePropertyChanged(() => QueryText);
            }
        }

        [XmlIgnore]
        public int SelectedLiveFrameIndex
        {
            get => _selectedLiveFrameIndex;
            set
            {
                // Clamps the value into -1..LastLiveFrameIndex; with 5 frames, 9 becomes 4 and -3
                // becomes -1. An unchanged value returns before any notification, so the same
                // frame is never reapplied.
                value = Math.Max(Math.Min(value, LastLiveFrameIndex), -1);
                if (_selectedLiveFrameIndex == value)
                {
                    return;
                }

                _selectedLiveFrameIndex = value;
                RaisePropertyChanged(() => SelectedLiveFrameIndex);
                RaisePropertyChanged(() => SelectedLiveFrameTime);

                // Applies the frame only when the plan is a BaseStmtInfoViewModel, the type
                // UpdatePlan creates, and then has the diagram recompute its line thickness from
                // the new frame values.
                if (_selectedLiveFrameIndex > -1)
                {
                    var frame = LiveQueryFrames[_selectedLiveFrameIndex];
                    if (QueryPlanViewModel is BaseStmtInfoViewModel vm)
                    {
                        vm.SetLiveFrame(frame);
                        QueryPlanUserControlVM?.ExecutionPlan?.UpdateThicknessSources();
                    }
                }
            }
        }

        [XmlIgnore]
        public TimeSpan SelectedLiveFrameTime => TimeSpan.FromMilliseconds((SelectedLiveFrameIndex >= 0 && SelectedLiveFrameIndex < LiveQueryFrames.Count) ? LiveQueryFrames[SelectedLiveFrameIndex].ElapsedTime : 0);

        public string SqlPlanXml
        {
            get
            {
                return _sqlPlanXml;
            }
            set
            {
                _sqlPlanXml = value;
                RaisePropertyChanged(() => SqlPlanXml);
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
                RaisePropertyChanged(() => StatementActualRowsFormatted);
            }
        }

        /// <summary>
        /// Null counts show as "0 rows", so no rows and no data look the same; 42 shows as "42
        /// rows".
        /// </summary>
        public string StatementActualRowsFormatted
        {
            get
            {
                if (StatementActualRows == null)
                {
                    return "0 rows";
                }

                return string.Format("{0} rows",StatementActualRows);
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
                RaisePropertyChanged(() => StatementDurationFormatted);
            }
        }

        /// <summary>
        /// Duration is read as milliseconds; 3,723,000 gives 01:02:03. Hours is the component
        /// within one day, so a span of 25 hours shows as 01:00:00.
        /// </summary>
        public string StatementDurationFormatted
        {
            get
            {
                if (StatementDuration == null)
                {
                    return "00:00:00";
                }

                TimeSpan ts = TimeSpan.FromMilliseconds((double)StatementDuration);
                return string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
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

        public double StatementEstimatedCpuCost
        {
            get
            {
                return _statementEstimatedCpuCost;
            }
            set
            {
                _statementEstimatedCpuCost = value;
                RaisePropertyChanged(() => StatementEstimatedCpuCost);
            }
        }

        public double StatementEstimatedCpuCostPercent
        {
            get
            {
                return _statementEstimatedCpuCostPercent;
            }
            set
            {
                _statementEstimatedCpuCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedCpuCostPercent);
            }
        }

        public double StatementEstimatedIOCost
        {
            get
            {
                return _statementEstimatedIOCost;
            }
            set
            {
                _statementEstimatedIOCost = value;
                RaisePropertyChanged(() => StatementEstimatedIOCost);
            }
        }

        public double StatementEstimatedIOCostPercent
        {
            get
            {
                return _statementEstimatedIOCostPercent;
            }
            set
            {
                _statementEstimatedIOCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedIOCostPercent);
            }
        }

        public double StatementEstimatedOpCost
        {
            get
            {
                return _statementEstimatedOpCost;
            }
            set
            {
                _statementEstimatedOpCost = value;
                RaisePropertyChanged(() => StatementEstimatedOpCost);
            }
        }

        public double StatementEstimatedOpCostPercent
        {
            get
            {
                return _statementEstimatedOpCostPercent;
            }
            set
            {
                _statementEstimatedOpCostPercent = value;
                RaisePropertyChanged(() => StatementEstimatedOpCostPercent);
            }
        }

        public double StatementEstRows
        {
            get
            {
                return _statementEstRows;
            }
            set
            {
                _statementEstRows = value;
                RaisePropertyChanged(() => StatementEstRows);
            }
        }

        [XmlIgnore]
        public int? StatementHashMatches =>
            QueryPlanViewModel?.Root?.AllChildren?.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.PhysicalOp == PhysicalOpType.HashMatch);

        [XmlIgnore]
        public int? StatementIndexScans =>
            QueryPlanViewModel?.Root?.AllChildren?.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.IndexScan);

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

        [XmlIgnore]
        public int? StatementSorts =>
            QueryPlanViewModel?.Root?.AllChildren?.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.Sort);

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

        [XmlIgnore]
        public int? StatementTableScans =>
            QueryPlanViewModel?.Root?.AllChildren?.OfType<RelOpViewModel>().Select(x => x.RelOp).Count(x => x.LogicalOp == LogicalOpType.TableScan);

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

        public ObservableCollection<StatmentViewModel> SubStatments
        {
            get
            {
                return _subStatments;
            }
            set
            {
                _subStatments = value;
                RaisePropertyChanged(() => SubStatments);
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
        public bool TableIoStatisticsVisible
        {
            get
            {
                return _tableIoStatisticsVisible;
            }
            set
            {
                _tableIoStatisticsVisible = value;
                RaisePropertyChanged(() => TableIoStatisticsVisible);
            }
        }

        [XmlIgnore]
        public DataTable ExecutionResult
        {
            get => m_executionResult;
            set
            {
                m_executionResult = value;
                RaisePropertyChanged(() => ExecutionResult);
                RaisePropertyChanged(() => ExecutionsResultsCollected);
            }
        }
       
        [XmlIgnore]
        public bool ExecutionsResultsCollected => ExecutionResult != null && ExecutionResult.Rows.Count > 0;

        [XmlIgnore]
        public bool ExecutionsResultsTabVisible =>
            ApplicationOptions.Instance.QueryExecutionOptions.ShowExecutionResults 
            && !string.Equals(HistoryViewModel.Type, "Estimated", StringComparison.OrdinalIgnoreCase);

        #endregion

        #region Methods

        /// <summary>
        /// Null compares as a null string, which CompareOrdinal orders before any non-null text.
        /// </summary>
        public int CompareTo(object obj)
        {
            return string.CompareOrdinal(QueryText, obj?.ToString());
        }

        /// <summary>
        /// Parses the statement's IO trace on the model first, then builds this view model's table
        /// IO statistics from it, then recurses depth-first into every sub-statement.
        /// </summary>
        public void ProcessIOData()
        {
            QueryExecutionManager.ParseTableIOTrace(_statement);
            QueryExecutionManager.GenerateTableIoStats(this);

            foreach (var stat in SubStatments)
            {
                stat.ProcessIOData();
            }
        }

        public void RaisePropertiesChanged()
        {
            // An empty property name is the INotifyPropertyChanged convention for "all properties
            // changed", so every binding re-reads its value.
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Creates a new one-second DispatcherTimer on the calling thread's dispatcher, so ticks
        /// run on that thread. IsPlaybackEnabled turns false while the timer runs, which blocks
        /// playback during live collection.
        /// </summary>
        public void StartLiveQueryTimer()
        {
            _liveQueryTimer = new DispatcherTimer() {IsEnabled = false, Interval = TimeSpan.FromSeconds(1)};
            _liveQueryTimer.Tick += LiveQueryTimerOnTick;
            _liveQueryTimer.Start();
            RaisePropertyChanged(() => IsPlaybackEnabled);
        }

        public override string ToString()
        {
            return QueryText;
        }
        
        /// <summary>
        /// Takes totals supplied by the caller and stores this statement's share of each, counting
        /// its direct sub-statements' costs with its own. Sub-statements are updated first, with
        /// the same totals.
        /// </summary>
        public void UpdateCostPercent(double statementEstimatedOpCostSum,
            double statementEstimatedCpuCostSum,
            double statementEstimatedIOCostSum)
        {
            if (QueryPlanViewModel != null)
            {
                // Stores the plan's subtree cost as a fraction of the total operator cost.
                QueryPlanViewModel.SubtreeEstimatedCost = QueryPlanViewModel.SubTreeCost / statementEstimatedOpCostSum;
            }

            if (SubStatments != null)
            {
                foreach (var subStat in SubStatments)
                {
                    subStat.UpdateCostPercent(statementEstimatedOpCostSum, statementEstimatedCpuCostSum, statementEstimatedIOCostSum);
                }
            }

            // A total whose absolute value is below 1.15e-06 gives 100%. Otherwise, op cost 2 with
            // two sub-statements costing 1 each against a total of 10 gives (2 + 2) / 10 = 0.4,
            // and the result is capped at 1. An empty list sums to 0, so the ?? 0 only applies
            // when SubStatments is null.
            StatementEstimatedOpCostPercent = Math.Abs(statementEstimatedOpCostSum) < 1.15e-06
                ? 1
                : Math.Min(((StatementEstimatedOpCost + SubStatments?.Select(s => s.StatementEstimatedOpCost).DefaultIfEmpty().Sum()) ?? 0) / statementEstimatedOpCostSum, 1);
            
            StatementEstimatedCpuCostPercent = Math.Abs(statementEstimatedCpuCostSum) < 1.15e-06
                ? 1
                : Math.Min(((StatementEstimatedCpuCost + SubStatments?.Select(s => s.StatementEstimatedCpuCost).DefaultIfEmpty().Sum()) ?? 0) / statementEstimatedCpuCostSum, 1);
            
            StatementEstimatedIOCostPercent = Math.Abs(statementEstimatedIOCostSum) < 1.15e-06
                ? 1
                : Math.Min(((StatementEstimatedIOCost + SubStatments?.Select(s => s.StatementEstimatedIOCost).DefaultIfEmpty().Sum()) ?? 0) / statementEstimatedIOCostSum, 1);
        }

        /// <summary>
        /// Does nothing when no plan XML is stored; otherwise parses the XML and runs the full
        /// rebuild below.
        /// </summary>
        public void UpdatePlan(ExecutionPlanOptions options, CancellationToken cancellationToken)
        {
            if (!string.IsNullOrEmpty(SqlPlanXml))
            {
                ShowPlanXML result = ShowPlanXmlParser.LoadXML<ShowPlanXML>(SqlPlanXml);
                UpdatePlan(result, options, cancellationToken);
            }
        }

        public void UpdatePlan(ShowPlanXML xmlPlan, ExecutionPlanOptions options, CancellationToken cancellationToken)
        {
            // Uses only the first item of the plan's Items as the statement. Setting
            // QueryPlanViewModel raises the all-properties notification, and the plan is written
            // back to SqlPlanXml in serialized form.
            var qpViewModel = new BaseStmtInfoViewModel(xmlPlan.Items.FirstOrDefault(), options);
            QueryPlanViewModel = qpViewModel;
            SqlPlanXml = ShowPlanXmlParser.Serialize(xmlPlan);
            // Cancellation is checked once, after the plan is assigned. A cancel that arrives
            // after this point does not stop the generation calls, and one caught here leaves the
            // new plan in place without regenerating the derived collections.
            cancellationToken.ThrowIfCancellationRequested();
            QueryExecutionManager.GenerateQueryPlan(this, qpViewModel);
            QueryExecutionManager.GenerateOperations(this, qpViewModel);
            QueryExecutionManager.GenerateQueryColumns(this, qpViewModel);
            QueryExecutionManager.GenerateQueryParameters(this, qpViewModel);
            QueryExecutionManager.GenerateQueryExpressions(this, qpViewModel);
            QueryExecutionManager.GenerateTableIoStats(this);
        }

        /// <summary>
        /// Runs on the dispatcher thread. It drains every frame currently in the statement's queue
        /// into LiveQueryFrames, then selects the newest frame so the plan shows the latest live
        /// state.
        /// </summary>
        private void LiveQueryTimerOnTick(object sender, EventArgs eventArgs)
        {
            while (_statement.LiveQueryFrames.TryDequeue(out LiveQueryFrame frame))
            {
                LiveQueryFrames.Add(frame);
            }

            // LastLiveFrameIndex is computed from the list, so it has to be notified by hand after
            // frames are added.
            RaisePropertyChanged(() => LastLiveFrameIndex);
            // If no new frames arrived, the index is unchanged and the setter returns early
            // without reapplying the frame.
            SelectedLiveFrameIndex = LastLiveFrameIndex;

            LiveQueryFrame lastFrame = LiveQueryFrames.LastOrDefault();
            // Collection ends either when the newest frame reports all nodes completed or when the
            // statement's worker task has completed. Then the timer is stopped and unhooked, and
            // dropping it to null lets IsPlaybackEnabled turn true.
            if ((lastFrame?.NodesStatuses.IsCompleted ?? false) || 
                (_statement.LiveQueryWorkerTask != null && _statement.LiveQueryWorkerTask.IsCompleted))
            {
                // Done collecting. Stop and remove the timer.
                _liveQueryTimer.Stop();
                _liveQueryTimer.Tick -= LiveQueryTimerOnTick;
                _liveQueryTimer = null;
                RaisePropertyChanged(() => IsPlaybackEnabled);
            }
        }

        /// <summary>
        /// Handles the command parameter "Start", "Pause" or "Stop"; any other string does nothing.
        /// Stop also rewinds to frame 0, which the setter clamps to -1 when there are no frames.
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
        /// Needs a selected frame and at least one stored frame. Pause and Stop only clear
        /// IsPlaying, and the background loop checks that flag before moving to each next frame.
        /// </summary>
        private void StartPlayback()
        {
            if (SelectedLiveFrameIndex < 0 || LastLiveFrameIndex < 0)
            {
                return;
            }

            IsPlaying = true;
            Task.Run(async () =>
            {
                // play from the current frame
                int frameIndex = SelectedLiveFrameIndex;
                // The index is incremented before display, so playback starts with the frame after
                // the current selection. With frames at 0, 1000 and 2500 ms and frame 0 selected,
                // it shows frame 1 and waits 1500 ms, then shows frame 2 with no wait. It then
                // assigns index 3, which the setter clamps back to 2.
                while (IsPlaying && frameIndex < LiveQueryFrames.Count)
                {
                    // Post next frame, wait until the amount of time to the next frame passes
                    ++frameIndex;
                    long waitTime =
                        (frameIndex + 1 < LiveQueryFrames.Count)
                            ? LiveQueryFrames[frameIndex + 1].ElapsedTime - LiveQueryFrames[frameIndex].ElapsedTime
                            : 0;
                    int frameToDisplay = frameIndex;
                    // The selection is set through DispatcherWrapper rather than from this
                    // thread-pool task, in parallel with the delay, so each step lasts at least
                    // the gap to the next frame. frameToDisplay holds a copy of the index because
                    // frameIndex keeps changing while the lambda waits to run.
                    await Task.WhenAll(Task.Run(() => DispatcherWrapper.Invoke(() => SelectedLiveFrameIndex = frameToDisplay)), Task.Delay((int)waitTime));
                }

                // When the loop ran past the end of the list, this makes sure the final frame ends
                // up as the selection.
                if (frameIndex > LastLiveFrameIndex && SelectedLiveFrameIndex < LastLiveFrameIndex)
                {
                    DispatcherWrapper.Invoke(() => SelectedLiveFrameIndex = LastLiveFrameIndex);
                }

                // IsPlaying is cleared through DispatcherWrapper as well, because its change
                // notification feeds the bindings.
                DispatcherWrapper.Invoke(() => IsPlaying = false);
            });
        }

        private void StopPlayback()
        {
            IsPlaying = false;
        }

        /// <summary>
        /// Copies the run figures and text from the statement; QueryText goes through its setter,
        /// so comments are stripped. The execution result is replaced only when the statement's
        /// table has rows, so an earlier non-empty result is kept otherwise.
        /// </summary>
        public void UpdateValues()
        {
            if (_statement == null)
            {
                return;
            }

            StatementCpuTime = _statement.Cpu == null ? default(long?) : _statement.Cpu;

            StatementDuration = _statement.Duration;
            StatementReads = _statement.Reads;
            StatementWrites = _statement.Writes;
            StatementStartTime = _statement.StartTime;
            StatementEndTime = _statement.EndTime;
            StatementActualRows = _statement.RowsCount;

            QueryText = _statement.Text;

            // Assigns the statement's list itself, not a copy, so both objects refer to the same
            // list.
            SqlStats = _statement.SqlStats;

            if (_statement?.ExecutionResult.Rows.Count > 0)
            {
                ExecutionResult = _statement.ExecutionResult;
            }
        }

        #endregion
    }
}
