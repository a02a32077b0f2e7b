using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.DataModel.QueryExecution;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ViewModel.Join;
using ExecutionContext = SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.ExecutionContext;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// One run of a document's query (or one plan file opened): its statements with their plans,
    /// the wait stats of the run and the layout the plan diagrams are drawn with.
    /// </summary>
    public class HistoryViewModel : ViewModelBase
    {
        private ObservableCollection<StatmentViewModel> _statmentsViewModel = new ObservableCollection<StatmentViewModel>();
        private StatmentViewModel _selectedStatment;
        private ObservableCollection<WaitStats> _waitStats;
        private bool _waitStatsVisible;
        private bool _isPlanLoaded;
        private ModeEnum _selectedMode = ModeEnum.Normal;
        private double _rotateDegree;

        public HistoryViewModel()
        {
            Options = new ExecutionPlanOptions();
            MediumCostEnabled = true;
            MediumThresholdMin = 30;
            MediumThresholdMax = 70;
            HighCostEnabled = true;
            HighThresholdMin = 70;
            HighThresholdMax = 100;
        }

        public HistoryViewModel(DbConnectionViewModel dbConnectionViewModel, string queryText, ExecutionPlanMode mode, string version)
            : this()
        {
            DbConnectionViewModel = dbConnectionViewModel;
            QueryText = queryText;
            Options.Mode = mode;
            Version = version;
        }

        /// <summary>
        /// The entry's number within its document, as text.
        /// </summary>
        public string Version { get; set; }

        public DbConnectionViewModel DbConnectionViewModel { get; set; }

        public string QueryText { get; set; }

        public string SqlPlanXml { get; set; }

        public ExecutionPlanOptions Options { get; set; }

        /// <summary>
        /// "Estimated" or "Actual", as the plan was made.
        /// </summary>
        [XmlIgnore]
        public string Type => Options.Mode == ExecutionPlanMode.Estimated ? "Estimated" : "Actual";

        [XmlIgnore]
        public bool IsPlanLoaded
        {
            get => _isPlanLoaded;
            private set
            {
                _isPlanLoaded = value;
                RaisePropertyChanged(() => IsPlanLoaded);
            }
        }

        public ObservableCollection<StatmentViewModel> StatmentsViewModel
        {
            get => _statmentsViewModel;
            set
            {
                _statmentsViewModel = value;
                RaisePropertyChanged(() => StatmentsViewModel);
            }
        }

        /// <summary>
        /// The statements with their sub-statements, depth first.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<StatmentViewModel> AllStatements => StatmentsViewModel.SelectMany(Flatten);

        [XmlIgnore]
        public StatmentViewModel SelectedStatment
        {
            get => _selectedStatment;
            set
            {
                _selectedStatment = value;
                RaisePropertyChanged(() => SelectedStatment);
            }
        }

        public ObservableCollection<WaitStats> WaitStats
        {
            get => _waitStats;
            set
            {
                _waitStats = value;
                RaisePropertyChanged(() => WaitStats);
            }
        }

        public bool WaitStatsVisible
        {
            get => _waitStatsVisible;
            set
            {
                _waitStatsVisible = value;
                RaisePropertyChanged(() => WaitStatsVisible);
            }
        }

        public ModeEnum SelectedMode
        {
            get => _selectedMode;
            set
            {
                _selectedMode = value;
                RaisePropertyChanged(() => SelectedMode);
            }
        }

        public double RotateDegree
        {
            get => _rotateDegree;
            set
            {
                _rotateDegree = value;
                RaisePropertyChanged(() => RotateDegree);
            }
        }

        public bool MediumCostEnabled { get; set; }

        public int MediumThresholdMin { get; set; }

        public int MediumThresholdMax { get; set; }

        public bool HighCostEnabled { get; set; }

        public int HighThresholdMin { get; set; }

        public int HighThresholdMax { get; set; }

        /// <summary>
        /// Whether this entry is the run of the given text, mode and connection.
        /// </summary>
        public bool Compare(string queryText, ExecutionPlanMode mode, DbConnectionViewModel connection)
        {
            return string.Equals(QueryText, queryText, StringComparison.Ordinal)
                && Options.Mode == mode
                && string.Equals(DbConnectionViewModel?.ConnectionString(), connection?.ConnectionString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads <see cref="SqlPlanXml"/> into statements, each with its plan. A plan that does not
        /// read leaves <see cref="IsPlanLoaded"/> false.
        /// </summary>
        public void LoadSqlPlan(CancellationToken cancellationToken)
        {
            IsPlanLoaded = false;
            ShowPlanXML plan;
            try
            {
                plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(SqlPlanXml);
            }
            catch (InvalidOperationException)
            {
                return;
            }

            if (plan == null)
            {
                return;
            }

            var context = new ExecutionContext(Options.Mode, null, 0);
            context.FillStatementsFromPlan(plan);
            FillStatements(context.Statements, cancellationToken);
            if (string.IsNullOrEmpty(QueryText))
            {
                QueryText = string.Join(Environment.NewLine, AllStatements.Select(s => s.QueryText).Where(t => !string.IsNullOrEmpty(t)));
            }

            IsPlanLoaded = StatmentsViewModel.Count > 0;
            SetUpSelectedStatement();
        }

        /// <summary>
        /// Runs the query on the entry's connection for the entry's plan mode and reads the
        /// statements and wait stats of the run.
        /// </summary>
        public async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            var context = new ExecutionContext(Options.Mode, DbConnectionViewModel.ConnectionString(), 0, DbConnectionViewModel.ServerType);
            if (Options.Mode == ExecutionPlanMode.Estimated)
            {
                context = await QueryExecutionManager.GenerateEstimatedExecutionPlanAsync(context, QueryText, cancellationToken);
            }
            else
            {
                context = await QueryExecutionManager.GenerateActualExecutionPlanAsync(context, QueryText, DbConnectionViewModel.SqlServerMainVersion, cancellationToken);
            }

            FillStatements(context.Statements, cancellationToken);
            if (context.EventsData != null)
            {
                QueryExecutionManager.GenerateWaitStats(this, context);
            }

            IsPlanLoaded = StatmentsViewModel.Count > 0;
            SetUpSelectedStatement();
        }

        /// <summary>
        /// Builds the join diagram of a statement and its sub-statements from their plans.
        /// </summary>
        public void GenerateJoinDigramControl(StatmentViewModel statmentViewModel)
        {
            var conditions = JoinRelationAnalyzer.LoadJoinConditions(statmentViewModel);
            statmentViewModel.JoinDiagramControlVm = new JoinDiagramControlViewModel(conditions);
            statmentViewModel.JoinDiagramControlVisible = conditions.Count > 0;
            foreach (var sub in statmentViewModel.SubStatments)
            {
                GenerateJoinDigramControl(sub);
            }
        }

        /// <summary>
        /// Selects the first statement that has a plan, else the first statement.
        /// </summary>
        public void SetUpSelectedStatement()
        {
            SelectedStatment = AllStatements.FirstOrDefault(s => s.QueryPlanUserControlVisible) ?? StatmentsViewModel.FirstOrDefault();
        }

        private void FillStatements(IEnumerable<Statement> statements, CancellationToken cancellationToken)
        {
            foreach (var statement in statements)
            {
                StatmentsViewModel.Add(CreateStatment(statement, cancellationToken));
            }

            foreach (var statment in StatmentsViewModel)
            {
                GenerateJoinDigramControl(statment);
            }
        }

        private StatmentViewModel CreateStatment(Statement statement, CancellationToken cancellationToken)
        {
            var result = new StatmentViewModel(statement, this);
            ShowPlanXML plan = statement.XmlPlan;
            if (plan != null && plan.Items != null && plan.Items.Length > 0)
            {
                result.UpdatePlan(plan, Options, cancellationToken);
            }

            foreach (var sub in statement.SubStatements)
            {
                result.SubStatments.Add(CreateStatment(sub, cancellationToken));
            }

            return result;
        }

        private static IEnumerable<StatmentViewModel> Flatten(StatmentViewModel statment)
        {
            yield return statment;
            foreach (var sub in statment.SubStatments.SelectMany(Flatten))
            {
                yield return sub;
            }
        }
    }
}
