/*
 * Backs one SQL query document. It holds the query text, the cursor position, the editor error
 * list and a history of plan entries, one per execution or opened plan file. ExecuteQuery
 * validates the text and connection, then adds and selects a new history entry with the chosen
 * plan mode. It runs that entry on a background task whose token source is shared with Cancel.
 * Selecting an entry copies its query text, and its connection when valid, back into the document
 * without changing the unsaved flag. OpenSqlPlanFile loads plan XML into a matching or new entry,
 * and the comparison and error collections are rebuilt for separate tabs.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.EventParameters;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.KeyboardCommand.Interface;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Properties without XmlIgnore (the query text, history, factor indices, query pane state) are
    /// the ones XmlSerializer writes. Everything marked XmlIgnore is runtime-only UI state.
    /// </summary>
    public class SqlDocumentViewModel : DocumentWithConnectionViewModel
    {
        /// <summary>
        /// True only from the start of ExecuteQuery until its finally block; Cancel reads it to
        /// decide between cancelling the token and showing an information message.
        /// </summary>
        private bool _canCancelExecution;

        /// <summary>
        /// Starts true so the first execution passes ValidateExecution. It is false while a query
        /// runs or a plan file loads.
        /// </summary>
        private bool _canExecuteQueryCommand = true;
        private string _currentDocumentText;
        /// <summary>
        /// Rows of the comparison tab; ShowCompareResults replaces the whole collection through the
        /// property rather than editing it.
        /// </summary>
        private ObservableCollection<ComparisonViewModel> m_comparsionViewModels = new ObservableCollection<ComparisonViewModel>();
        private bool m_comparsionResultsVisible;
        private bool m_comparsionTabActive;
        private int _cursorCharPosition;
        private int _cursorColumnPosition;
        private int _cursorLinePosition;
        private bool m_statementsTabVisible;
        private bool m_cancelWindowVisible;
        private bool _executionPlanIsActive;
        /// <summary>
        /// Source of history ids. It starts at 1 in the constructor, and GetHistoryId
        /// post-increments it, so ids run "1", "2", "3" and so on.
        /// </summary>
        private int _historyIdGenerator;
        private ObservableCollection<HistoryViewModel> _historyViewModel;
        private bool _isHistoryVisible;
        private bool _isTabsVisible;
        private ObservableCollection<QueryTextErrorViewModel> m_queryTextErrorViewModels = new ObservableCollection<QueryTextErrorViewModel>();
        private bool _needSave;
        private int _planConnectionThicknessFactorIndex;
        /// <summary>
        /// Default cost factor index of 2; the property setter pushes any change to the options of
        /// every history entry.
        /// </summary>
        private int _planCostFactorIndex = 2;
        private bool _queryPaneIsActive;
        private HistoryViewModel _selectedHistoryViewModel;
        
        /// <summary>
        /// The dirty flag is set through the field, so no notification is raised and the header
        /// shows no asterisk.
        /// </summary>
        public SqlDocumentViewModel()
        {
            IsTabsVisible = true;
            _needSave = false;
            _historyViewModel = new ObservableCollection<HistoryViewModel>();
            _historyIdGenerator = 1;
            // Assignments run right to left: CursorColumnPosition, then CursorCharPosition, then
            // CursorLinePosition, each raising its own notification with value 1.
            CursorLinePosition = CursorCharPosition = CursorColumnPosition = 1;
            CursorPositionVisible = false;
        }
        
        /// <summary>
        ///     Occurs when database connection is changed
        /// </summary>
        public event EventHandler DbConnectionChanged;
        /// <summary>
        ///     Occurs when history selection is changed
        /// </summary>
        public event EventHandler HistorySelectionChanged;

        /// <summary>
        /// Fixed at true; the query text button is always shown for this document type.
        /// </summary>
        [XmlIgnore]
        public override bool QueryTextButtonVisible => true;
        /// <summary>
        ///     Gets or sets value to track if query execution can be cancelled
        /// </summary>
        [XmlIgnore]
        public override bool CanCancelExecution
        {
            get => _canCancelExecution;
            // The cancel window follows this flag, so enabling cancellation shows the window and
            // the finally block in ExecuteQuery hides it again.
            set
            {
                _canCancelExecution = value;
                CancelWindowVisible = value;
                RaisePropertyChanged(() => CanCancelExecution);
            }
        }

        /// <summary>
        /// Set directly by the exception handlers of ExecuteQuery, and indirectly through
        /// CanCancelExecution.
        /// </summary>
        public override bool CancelWindowVisible
        {
            get => m_cancelWindowVisible;
            set
            {
                m_cancelWindowVisible = value;
                base.RaisePropertyChanged("CancelWindowVisible");
            }
        }
        /// <summary>
        ///     Gets or sets property value that sets if execute query command can be performed
        /// </summary>
        [XmlIgnore]
        public override bool CanExecuteQueryCommand
        {
            get => _canExecuteQueryCommand;
            // IsBusyIndicator is computed from the same field, so its notification is raised here
            // as well.
            set
            {
                _canExecuteQueryCommand = value;
                RaisePropertyChanged(() => CanExecuteQueryCommand);
                RaisePropertyChanged(() => IsBusyIndicator);
            }
        }

        [XmlIgnore]
        public bool ComparsionResultsVisible
        {
            get => m_comparsionResultsVisible;
            set
            {
                m_comparsionResultsVisible = value;
                RaisePropertyChanged(() => ComparsionResultsVisible);
            }
        }

        [XmlIgnore]
        public bool ComparsionTabActive
        {
            get => m_comparsionTabActive;
            set
            {
                m_comparsionTabActive = value;
                RaisePropertyChanged(() => ComparsionTabActive);
            }
        }

        [XmlIgnore]
        public ObservableCollection<ComparisonViewModel> ComparsionViewModels
        {
            get => m_comparsionViewModels;
            // Assigning always activates the comparison tab. Results are visible only when the new
            // collection is non-null and holds at least one row.
            set
            {
                m_comparsionViewModels = value;
                ComparsionTabActive = true;
                ComparsionResultsVisible = ComparsionViewModels != null && ComparsionViewModels.Count > 0;
                RaisePropertyChanged(() => ComparsionViewModels);
                RaisePropertyChanged(() => ComparsionResultsVisible);
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes current document text
        /// </summary>
        public string CurrentDocumentText
        {
            get => _currentDocumentText;
            // ExecuteQueryCommand is re-notified because CanExecuteQuery depends on this text. Any
            // non-null assignment marks the document dirty, including assignments made by code.
            set
            {
                _currentDocumentText = value;
                RaisePropertyChanged(() => CurrentDocumentText);
                RaisePropertyChanged(() => ExecuteQueryCommand);
                //add property to save/dont button in query pane.
                if (value != null)
                {
                    NeedSave = true;
                }
            }
        }

        [XmlIgnore]
        public ObservableCollection<QueryTextErrorViewModel> QueryTextErrorViewModels
        {
            get => m_queryTextErrorViewModels;
            set
            {
                m_queryTextErrorViewModels = value;
                RaisePropertyChanged("QueryTextErrorViewModels");
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes current cursor char position
        /// </summary>
        [XmlIgnore]
        public int CursorCharPosition
        {
            get => _cursorCharPosition;
            set
            {
                _cursorCharPosition = value;
                RaisePropertyChanged(() => CursorCharPosition);
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes current cursor column position
        /// </summary>
        [XmlIgnore]
        public int CursorColumnPosition
        {
            get => _cursorColumnPosition;
            set
            {
                _cursorColumnPosition = value;
                RaisePropertyChanged(() => CursorColumnPosition);
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes current cursor line position
        /// </summary>
        [XmlIgnore]
        public int CursorLinePosition
        {
            get => _cursorLinePosition;
            set
            {
                _cursorLinePosition = value;
                RaisePropertyChanged(() => CursorLinePosition);
            }
        }

        [XmlIgnore]
        public bool ExecutionPlanIsActive
        {
            get => _executionPlanIsActive;
            set
            {
                _executionPlanIsActive = value;
                RaisePropertyChanged(() => ExecutionPlanIsActive);
            }
        }
        
        /// <summary>
        /// Derived from NeedSave; a title "Q" with unsaved changes shows as "Q*".
        /// </summary>
        [XmlIgnore]
        public override string HeaderTitle => NeedSave ? Title + "*" : Title;

        /// <summary>
        ///     Gets or sets property value that describes collection of all available history view models
        /// </summary>
        public ObservableCollection<HistoryViewModel> HistoryViewModel
        {
            get => _historyViewModel;
            set
            {
                _historyViewModel = value;
                RaisePropertyChanged(() => HistoryViewModel);
            }
        }

        [XmlIgnore]
        public override bool IsBusyIndicator
        {
            // Busy while execution is blocked, except when the selected entry is a live plan. With
            // no selection the null-conditional yields null, which is not true, so the result
            // follows the flag alone.
            get
            {
                return !_canExecuteQueryCommand && SelectedHistoryViewModel?.Options.IsLive != true;
            }
        }
        [XmlIgnore]
        public bool IsHistoryVisible
        {
            get => _isHistoryVisible;
            set
            {
                _isHistoryVisible = value;
                RaisePropertyChanged(() => IsHistoryVisible);
            }
        }

        [XmlIgnore]
        public bool IsTabsVisible
        {
            get => _isTabsVisible;
            set
            {
                _isTabsVisible = value;
                RaisePropertyChanged(() => IsTabsVisible);
            }
        }

        [XmlIgnore]
        public bool NeedSave
        {
            get => _needSave;
            // HeaderTitle is derived from this flag, so its notification is raised together with
            // NeedSave.
            set
            {
                _needSave = value;
                RaisePropertyChanged(() => NeedSave);
                RaisePropertyChanged(() => HeaderTitle);
            }
        }

        [XmlIgnore]
        public bool StatementsTabVisible
        {
            get => m_statementsTabVisible;
            set
            {
                m_statementsTabVisible = value;
                base.RaisePropertyChanged("StatementsTabVisible");
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes currently selected plan connection thickness factor index
        /// </summary>
        public int PlanConnectionThicknessFactorIndex
        {
            get => _planConnectionThicknessFactorIndex;
            // Setting the current value returns early with no notification and no loop. A new
            // value is copied to the thickness option of every existing history entry.
            set
            {
                if (_planConnectionThicknessFactorIndex == value)
                {
                    return;
                }
                _planConnectionThicknessFactorIndex = value;
                RaisePropertyChanged(() => PlanConnectionThicknessFactorIndex);

                foreach (HistoryViewModel history in HistoryViewModel)
                {
                    history.Options.ThicknessFactorIndex = value;
                }
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes currently selected plan cost factor index
        /// </summary>
        public int PlanCostFactorIndex
        {
            get => _planCostFactorIndex;
            // Same rule as the thickness index: an unchanged value is ignored, and a new one is
            // written into the options of every existing history entry.
            set
            {
                if (_planCostFactorIndex == value)
                {
                    return;
                }
                _planCostFactorIndex = value;
                RaisePropertyChanged(() => PlanCostFactorIndex);

                foreach (HistoryViewModel history in HistoryViewModel)
                {
                    history.Options.CostFactorIndex = value;
                }
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes whether the query pane is active
        /// </summary>
        public bool QueryPaneIsActive
        {
            get => _queryPaneIsActive;
            set
            {
                _queryPaneIsActive = value;
                RaisePropertyChanged(() => QueryPaneIsActive);
            }
        }
        /// <summary>
        ///     Gets or sets property value that describes selected history view model (query pane option history dropdown is
        ///     connected to this property
        /// </summary>
        [XmlIgnore]
        public HistoryViewModel SelectedHistoryViewModel
        {
            get => _selectedHistoryViewModel;
            // Null is ignored, so once an entry is selected the selection can only move to another
            // entry. Text and connection are synchronised before the event and the notification
            // are raised.
            set
            {
                if (value is null)
                {
                    return;
                }
                _selectedHistoryViewModel = value;
                UpdateHistorySelection();
                OnHistorySelectionChanged();
                RaisePropertyChanged(() => SelectedHistoryViewModel);
            }
        }

        [XmlIgnore]
        public bool WordWrap
        {
            // Read from and written to the shared application options rather than a field. Only
            // this instance raises the change notification.
            get => ApplicationOptions.Instance.QueryExecutionOptions.WordWrap;
            set
            {
                ApplicationOptions.Instance.QueryExecutionOptions.WordWrap = value;
                RaisePropertyChanged(nameof(WordWrap));
            }
        }

        [XmlIgnore]
        public override bool ManagementTabVisible => true;
        /// <summary>
        ///     Opens SQL plan file
        /// </summary>
        public bool OpenSqlPlanFile(string sqlPlan)
        {
            var result = true;
            try
            {
                // Blocks execution while the plan loads; the finally block re-enables it on every
                // path, including the early return.
                CanExecuteQueryCommand = false;
                // Reuses an entry whose Compare matches the current text, Estimated mode and
                // current connection. Otherwise a new entry is built from a clone of the
                // connection and a fresh history id.
                var historyViewModel =
                    HistoryViewModel.FirstOrDefault(h => h.Compare(CurrentDocumentText,
                        ExecutionPlanMode.Estimated,
                        DbConnectionViewModel));

                //model not found - create new
                if (historyViewModel == null)
                {
                    historyViewModel = new HistoryViewModel((DbConnectionViewModel)DbConnectionViewModel.Clone(),
                        CurrentDocumentText, ExecutionPlanMode.Estimated, GetHistoryId());

                    // The history collection is changed through DispatcherWrapper, as in
                    // ExecuteQuery.
                    DispatcherWrapper.Invoke(() => { HistoryViewModel.Add(historyViewModel); });
                }

                // The XML is stored on the entry before LoadSqlPlan parses it without
                // cancellation. IsPlanLoaded reports success, and a newly created entry stays in
                // history even when loading fails.
                historyViewModel.SqlPlanXml = sqlPlan;
                historyViewModel.LoadSqlPlan(CancellationToken.None);
                if (!historyViewModel.IsPlanLoaded)
                {
                    DispatcherWrapper.Invoke(() =>
                    {
                        DialogInvocationHelper.Instance.ShowWarningMessage(ViewModelStrings.ErrorPlanOpening, true);
                    });

                    result = false;
                }
                else
                {
                    var statments = historyViewModel.AllStatements.ToArray();

                    // if all query texts for statements are empty return error
                    if (statments.All(q => string.IsNullOrEmpty(q.QueryText)))
                    {
                        DispatcherWrapper.Invoke(() =>
                        {
                            DialogInvocationHelper.Instance.ShowWarningMessage(ViewModelStrings.ErrorPlanOpening, true);
                        });

                        result = false;

                        return result;
                    }

                    //select preferred statement
                    historyViewModel.SelectedStatment = statments
                                                            .FirstOrDefault(s =>
                                                                    (s.QueryText?.StartsWith("Select", StringComparison.CurrentCultureIgnoreCase) ?? false) &&
                                                                    s.QueryPlanUserControlVisible) ??
                                                        statments.FirstOrDefault(s =>
                                                            s.QueryPlanUserControlVisible) ??
                                                        statments.FirstOrDefault();

                    // Setting the text marks the document dirty, so NeedSave is reset because the
                    // text comes from the file. Selecting the entry afterwards keeps it false,
                    // since UpdateHistorySelection restores the flag.
                    CurrentDocumentText = historyViewModel.QueryText;
                    NeedSave = false;
                    DispatcherWrapper.Invoke(() => { SelectedHistoryViewModel = historyViewModel; });
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught here; any other exception leaves the method after
                // the finally block has re-enabled execution.
                DispatcherWrapper.Invoke(() => { DialogInvocationHelper.Instance.ShowErrorMessage(ex.Message); });

                result = false;
            }
            finally
            {
                CanExecuteQueryCommand = true;
            }

            return result;
        }
        
        /// <summary>
        /// Builds one row per statement of each model. StatementId restarts at 1 for every model,
        /// and rows are finally ordered by Execution with a stable sort. For example, a version 2
        /// model with two statements and a version 1 model with one give (v1,1), (v2,1), (v2,2).
        /// </summary>
        public void ShowCompareResults(IEnumerable<HistoryViewModel> models)
        {
            var newComparsionViewModels = new List<ComparisonViewModel>();

            foreach (var model in models)
            {
                var counter = 1;
                foreach (var statement in model.AllStatements)
                {
                    var comparsionViewModel = new ComparisonViewModel
                    {
                        Execution = model.Version,
                        StatementId = counter,
                        IndexScans = statement.StatementIndexScans,
                        TableScans = statement.StatementTableScans,
                        ExecutionType = model.Type,
                        SortsCount = statement.StatementSorts,
                    };

                    // Without I/O statistics the time and read fields keep their default values.
                    if (statement.TableIoStatistics != null)
                    {
                        // Duration and CpuTime are summed over all entries, while each read
                        // counter is filtered on IsNull so only present values add to its total.
                        comparsionViewModel.ElapsedTime = statement.TableIoStatistics.Sum(s => s.Duration);
                        comparsionViewModel.Logical = statement.TableIoStatistics
                            .Where(d => !d.LogicalReads.IsNull).Sum(s => s.LogicalReads.Value);
                        comparsionViewModel.Physical = statement.TableIoStatistics
                            .Where(d => !d.PhysicalReads.IsNull).Sum(s => s.PhysicalReads.Value);
                        comparsionViewModel.ReadAhead = statement.TableIoStatistics
                            .Where(d => !d.ReadAheadReads.IsNull).Sum(s => s.ReadAheadReads.Value);
                        comparsionViewModel.LobPhysical = statement.TableIoStatistics
                            .Where(d => !d.LobPhysicalReads.IsNull).Sum(s => s.LobPhysicalReads.Value);
                        comparsionViewModel.LobLogical = statement.TableIoStatistics
                            .Where(d => !d.LobLogicalReads.IsNull).Sum(s => s.LobLogicalReads.Value);
                        comparsionViewModel.CpuTime = statement.TableIoStatistics.Sum(s => s.CpuTime);
                        comparsionViewModel.LobReadAhead = statement.TableIoStatistics
                            .Where(d => !d.LobReadAheadReads.IsNull).Sum(s => s.LobReadAheadReads.Value);
                    }

                    newComparsionViewModels.Add(comparsionViewModel);

                    counter++;
                }
            }

            // Assigning through the property activates the comparison tab. When no statement
            // exists the tab activates but the results stay hidden.
            ComparsionViewModels = new ObservableCollection<ComparisonViewModel>(newComparsionViewModels.OrderBy(s => s.Execution));
        }

        /// <summary>
        ///     Query pane cancel button
        /// </summary>
        protected override void Cancel()
        {
            // Cancels the token source created by the running ExecuteQuery; when nothing runs the
            // user is told so instead.
            if (CanCancelExecution)
            {
                CancellationTokenSource.Cancel();
            }
            else
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.QueryNotExecuting);
            }
        }
        /// <summary>
        ///     Determines if query pane can be executed
        /// </summary>
        protected override bool CanExecuteQuery(string param)
        {
            // Checks only that query text exists; the parameter is ignored, and connection and
            // busy state are checked later in ValidateExecution.
            return !string.IsNullOrEmpty(CurrentDocumentText);
        }
        /// <summary>
        ///     Executes query for selected type
        /// </summary>
        protected override async void ExecuteQuery(string type)
        {
            // Validation may show its own message; failing it leaves every flag untouched.
            if (!ValidateExecution(type))
            {
                return;
            }

            // "Actual" and "Live" are matched case-insensitively; any other value, including null,
            // means Estimated.
            var executionMode = ExecutionPlanMode.Estimated;
            if (string.Equals(type, "Actual", StringComparison.OrdinalIgnoreCase))
            {
                executionMode = ExecutionPlanMode.Actual;
            }
            else if (string.Equals(type, "Live", StringComparison.OrdinalIgnoreCase))
            {
                executionMode = ExecutionPlanMode.Live;
            }

            // Only Actual and Live modes ask for confirmation; declining returns before any state
            // changes.
            if (executionMode == ExecutionPlanMode.Actual || executionMode == ExecutionPlanMode.Live)
            {
                var result = DialogInvocationHelper.Instance.ShowQuestionMessage(ViewModelStrings.ExecuteQueryQuestion);
                if (!result) return;
            }

            // Shows the cancel window before the token source exists. A new source is created for
            // each run, and Cancel uses the latest one.
            CanCancelExecution = true;
            CancellationTokenSource = new CancellationTokenSource();
            ComparsionTabActive = false;
            ComparsionResultsVisible = false;
            // The work runs on the thread pool. The new entry is added and selected through the
            // dispatcher, and selecting it copies back the same text and a clone of the current
            // connection.
            await Task.Run(async () =>
            {
                //create new history item
                var historyViewModel =
                    new HistoryViewModel((DbConnectionViewModel)DbConnectionViewModel.Clone(), CurrentDocumentText,
                        executionMode, GetHistoryId());
                DispatcherWrapper.Invoke(() =>
                {
                    HistoryViewModel.Add(historyViewModel);
                });
                DispatcherWrapper.Invoke(() => { SelectedHistoryViewModel = historyViewModel; });

                // Disabled only after selection, so IsBusyIndicator is evaluated against the new
                // entry's live option.
                CanExecuteQueryCommand = false;
                ExecutionPlanIsActive = true;

                string errorMessage;
                try
                {
                    // Runs the entry with this execution's token, so Cancel ends it through
                    // OperationCanceledException.
                    await historyViewModel.ExecuteAsync(CancellationTokenSource.Token);
                }
                catch (SqlException ex)
                {
                    CancelWindowVisible = false;
                    // Messages of 500 characters or more are cut to the first 500 plus " ...". A
                    // 620-character message shows 500 characters, and the dialog flag is true only
                    // for shorter messages.
                    errorMessage = ex.Message.Length < 500
                        ? ex.Message
                        : ex.Message.Substring(0, 500) + " ...";
                    DispatcherWrapper.Invoke(() =>
                        DialogInvocationHelper.Instance.ShowWarningMessage(errorMessage, ex.Message.Length < 500));
                    // The query pane is reactivated after the failure so the user returns to the
                    // text.
                    QueryPaneIsActive = true;
                    Logger.Warning(ex.Message);
                }
                catch (OperationCanceledException ex)
                {
                    // Cancellation is reported as information rather than an error and logged as a
                    // warning.
                    CancelWindowVisible = false;
                    DispatcherWrapper.Invoke(() => DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.ExecutionCancelled));

                    Logger.Warning(ex.Message);
                    QueryPaneIsActive = true;
                }
                catch (Exception ex)
                {
                    // Any other failure uses the same 500-character cut, is shown as an error and
                    // logged with the full exception.
                    CancelWindowVisible = false;
                    errorMessage = ex.Message.Length < 500 ? ex.Message : ex.Message.Substring(0, 500) + "...";

                    DispatcherWrapper.Invoke(() =>
                        DialogInvocationHelper.Instance.ShowErrorMessage(errorMessage));
                    Logger.Exception(ex);
                    QueryPaneIsActive = true;
                }
                finally
                {
                    // Runs on every outcome; clearing CanCancelExecution also hides the cancel
                    // window. ExecutionPlanIsActive stays true.
                    CanCancelExecution = false;
                    CanExecuteQueryCommand = true;
                }
            }).ConfigureAwait(false);
        }
        
        protected override void OnDbConnectionChanged()
        {
            // Relays the base class connection notification to subscribers of DbConnectionChanged.
            DbConnectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private string GetHistoryId()
        {
            // Post-increment returns the current value before advancing, so the first call gives
            // "1".
            return (_historyIdGenerator++).ToString();
        }

        private void OnHistorySelectionChanged()
        {
            if (HistorySelectionChanged != null)
            {
                // Raised after UpdateHistorySelection, so handlers see the already synchronised
                // text and connection.
                HistorySelectionChanged(this, EventArgs.Empty);
            }
        }

        private void UpdateHistorySelection()
        {
            if (SelectedHistoryViewModel != null)
            {
                // Assigning the text sets NeedSave to true, so the flag is saved and restored and
                // browsing history does not mark the document dirty.
                var needSave = NeedSave;
                CurrentDocumentText = SelectedHistoryViewModel.QueryText;
                NeedSave = needSave;
                // The entry's connection is cloned and applied only when valid; a null or invalid
                // one keeps the document's current connection.
                var connection = (DbConnectionViewModel)SelectedHistoryViewModel.DbConnectionViewModel?.Clone();
                if (connection?.HasValidConnection == true)
                {
                    DbConnectionViewModel = connection;
                }
            }
        }

        private bool ValidateExecution(string type)
        {
            // Checks run in order: text, running state, connection, then Azure with Live; the
            // first failure returns false.
            if (string.IsNullOrEmpty(CurrentDocumentText))
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.EneterQueryText);
                return false;
            }

            if (!CanExecuteQueryCommand)
            {
                // A run is already in progress; an info message naming this pane is shown instead
                // of starting another.
                ExecutePlanInfoMessageHelper.ShowExecutionInfoMessage(PaneHeader, "", true);
                return false;
            }

            if (DbConnectionViewModel == null || !DbConnectionViewModel.HasValidConnection)
            {
                // With no valid connection, SetConnection(null) is called and the connection is
                // checked again. If it is still missing or invalid, execution stops without a
                // further message from here.
                SetConnection(null);
                if (DbConnectionViewModel == null || !DbConnectionViewModel.HasValidConnection)
                {
                    return false;
                }
            }

            // Live plans are refused on Azure servers; Estimated and Actual remain allowed there.
            if ((DbConnectionViewModel.ServerType == ServerInstanceType.Azure) &&
                string.Equals(type, "Live", StringComparison.OrdinalIgnoreCase))
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.LivePlanUnavailableAzure);
                return false;
            }
            return true;
        }

        public void FillTextErrors(IList<TextMarker> markers)
        {
            // Clearing comes first, so null or empty markers leave an empty error list.
            ClearTextErrors();

            if (markers == null || markers.Count == 0)
                return;

            var errorList = new List<QueryTextErrorViewModel>();

            foreach (TextMarker textMarker in markers)
            {
                // Duplicates are markers with the same message (trailing periods trimmed), line
                // and column. "Bad syntax." and "Bad syntax" at one position give a single entry,
                // keeping the first marker's IsError.
                if (!errorList.Any(e =>
                    string.Equals(e.Message, textMarker.ToolTip?.TrimEnd('.')) && e.Line == textMarker.Line && e.Column == textMarker.Column))
                {
                    errorList.Add(new QueryTextErrorViewModel()
                    {
                        Column = textMarker.Column,
                        Line = textMarker.Line,
                        Message = textMarker.ToolTip?.TrimEnd('.'),
                        IsError = textMarker.IsError
                    });
                }
            }

            // Replaces the collection object, unlike ClearTextErrors and AppendTextErrors, which
            // change it in place.
            QueryTextErrorViewModels = new ObservableCollection<QueryTextErrorViewModel>(errorList);

        }

        public void ClearTextErrors()
        {
            // Clears in place, so bindings keep the same collection instance.
            QueryTextErrorViewModels.Clear();
        }

        public void AppendTextErrors(IList<TextMarker> markers)
        {
            foreach (TextMarker textMarker in markers)
            {
                // Uses the same duplicate rule as FillTextErrors, but checks the existing entries
                // as well, including ones added earlier in this loop; nothing is cleared first.
                if (!QueryTextErrorViewModels.Any(e =>
                    string.Equals(e.Message, textMarker.ToolTip?.TrimEnd('.')) && e.Line == textMarker.Line && e.Column == textMarker.Column))
                {
                    QueryTextErrorViewModels.Add(
                        new QueryTextErrorViewModel()
                        {
                            Column = textMarker.Column,
                            Line = textMarker.Line,
                            Message = textMarker.ToolTip?.TrimEnd('.'),
                            IsError = textMarker.IsError
                        });
                }
            }
        }
    }
}
