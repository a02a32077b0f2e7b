using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight.Command;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <inheritdoc />
    /// <summary>
    /// Query store view model
    /// </summary>
    /// <seealso cref="T:SelsaRen.QueryExecutionPlan.ViewModel.DocumentWithConnectionViewModel" />
    public class QueryStoreViewModel : DocumentWithConnectionViewModel
    {
        #region FIELDS

        /// <summary>
        /// Backs RefreshCommand; kept as RelayCommand so SelectedCategory and OnDbConnectionChanged
        /// can call RaiseCanExecuteChanged on it.
        /// </summary>
        private readonly RelayCommand m_refreshCommand;

        /// <summary>
        /// Fires every 60000 ms (one minute) on a thread-pool thread; Start, Stop and Enabled
        /// changes are done under m_lock.
        /// </summary>
        private readonly System.Timers.Timer m_refreshTimer;

        /// <summary>
        /// The CATEGOR y_ FO r_ TIMER
        /// </summary>
        private QueryStoreCategory m_categoryForTimer = null;

        /// <summary>
        /// The m_filter categories
        /// </summary>
        private ObservableCollection<QueryStoreCategory> m_filterCategories;

        /// <summary>
        /// The m_install query store command
        /// </summary>
        private ICommand m_installQueryStoreCommand;

        /// <summary>
        /// The LOC k_
        /// </summary>
        private readonly object m_lock = new object();

        /// <summary>
        /// The m_in loading
        /// </summary>
        private bool m_isLoading;

        /// <summary>
        /// The m_is query store installed
        /// </summary>
        private bool m_isQueryStoreInstalled;

        /// <summary>
        /// Tells if we are currently uninstalling OQS
        /// </summary>
        private bool m_isUninstalling;

        /// <summary>
        /// The m_query hisory records
        /// </summary>
        private ObservableCollection<QueryStore> m_queryHisoryRecords;

        /// <summary>
        /// The provider
        /// </summary>
        private IQueryStoreProvider m_queryStoreProvider;

        /// <summary>
        /// The m_query store started
        /// </summary>
        private bool m_queryStoreStarted;

        /// <summary>
        /// Command for refreshing dashboard
        /// </summary>
        private ICommand m_refreshDashboardCommand;

        /// <summary>
        /// The m_selected category
        /// </summary>
        private QueryStoreCategory m_selectedCategory;

        /// <summary>
        /// The m_start query store command
        /// </summary>
        private ICommand m_startQueryStoreCommand;

        /// <summary>
        /// The m_stop query store command
        /// </summary>
        private ICommand m_stopQueryStoreCommand;

        /// <summary>
        /// The m_top records
        /// </summary>
        private int m_topRecords;

        /// <summary>
        /// The m_top records for timer
        /// </summary>
        private int m_topRecordsForTimer;

        /// <summary>
        /// The m_uninstall query store command
        /// </summary>
        private ICommand m_uninstallQueryStoreCommand;

        /// <summary>
        /// The is full screen
        /// </summary>
        private bool m_isFullScreen = false;

        /// <summary>
        /// Capture version this code installs; an older capture whose version text differs from
        /// this string is upgraded in place by UpdateOqsVersion.
        /// </summary>
        private const string CURRENT_OQS_VERSION = "2.4.2";
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SelsaRen.QueryExecutionPlan.ViewModel.QueryStoreViewModel" /> class.
        /// </summary>
        public QueryStoreViewModel()
            : base()
        {
            m_refreshCommand = new RelayCommand(Refresh, CanRefresh);
            m_installQueryStoreCommand = new RelayCommand(InstallQueryStore);
            m_uninstallQueryStoreCommand = new RelayCommand(UninstallQueryStore);
            m_refreshDashboardCommand = new RelayCommand(RefreshDashboard);
            m_queryHisoryRecords = new ObservableCollection<QueryStore>();
            StartQueryStoreCommand = new RelayCommand(StartQueryStore);
            StopQueryStoreCommand = new RelayCommand(StopQueryStore);
            FilterCategories = new ObservableCollection<QueryStoreCategory>(
                QueryStoreProvider.CATEGORIES.Where(c => c.CanFilter));
            SelectedCategory = FilterCategories.FirstOrDefault();
            ShouldCopyConnection = true;
            TopRecords = 50;
            Title = ViewModelStrings.QueryStore;
            PaneHeader = ViewModelStrings.QueryStore;

            // The timer begins disabled because QueryStoreStarted is still false here; it runs
            // only once QueryStoreStarted is set to true.
            m_refreshTimer = new Timer(60000) {Enabled = QueryStoreStarted};
            m_refreshTimer.Elapsed += RefreshTimerOnElapsed;
            // Properties is created after the timer, and Dashboard after Properties, so the
            // QueryStoreStarted setter checks Dashboard for null.
            Properties = new QueryStorePropertiesViewModel();
            Properties.PropertiesChanged += OnPropertiesChanged;
            Dashboard = new QueryStoreDashboardViewModel();
        }
       

        #endregion

        #region EVENT HANDLERS

        /// <summary>
        /// Plain view flag with no effect on loading or refresh.
        /// </summary>
        public bool IsFullScreen
        {
            get => m_isFullScreen;
            set
            {
                m_isFullScreen = value;
                RaisePropertyChanged(nameof(IsFullScreen));
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets a value indicating whether [automatic refresh].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic refresh]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoRefresh
        {
            // Auto refresh has no field of its own: the timer's Enabled state is the value.
            get => m_refreshTimer.Enabled;
            set
            {
                // Turning auto refresh on or off is only honoured while capture is started;
                // otherwise the value is dropped and a message is shown, so the timer never runs
                // for a stopped capture through this setter.
                if (QueryStoreStarted)
                {
                    lock(m_lock)
                    {
                        m_refreshTimer.Enabled = value;
                    }
                }
                else
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage("Query store needs to be started");
                }
            }
        }

        /// <summary>
        /// Gets the dashboard
        /// </summary>
        /// <value>The dashboard</value>
        public QueryStoreDashboardViewModel Dashboard { get; private set; }

        /// <summary>
        /// Gets or sets the filter categories.
        /// </summary>
        /// <value>
        /// The filter categories.
        /// </value>
        public ObservableCollection<QueryStoreCategory> FilterCategories
        {
            get => m_filterCategories;
            set
            {
                m_filterCategories = value;
                RaisePropertyChanged(() => FilterCategories);
            }
        }

        /// <summary>
        /// Gets or sets the install query store command.
        /// </summary>
        /// <value>
        /// The install query store command.
        /// </value>
        public ICommand InstallQueryStoreCommand
        {
            get => m_installQueryStoreCommand;
            set
            {
                m_installQueryStoreCommand = value;
                RaisePropertyChanged(() => InstallQueryStoreCommand);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default query store.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is default query store; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefaultQueryStore => DbConnectionViewModel.SqlServerMainVersion >= 13 ||
                                           DbConnectionViewModel.ServerType == ServerInstanceType.AzureSql;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoading
        {
            get => m_isLoading;
            set
            {
                m_isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is query store installed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is query store installed; otherwise, <c>false</c>.
        /// </value>
        public bool IsQueryStoreInstalled
        {
            get => m_isQueryStoreInstalled;
            set
            {
                m_isQueryStoreInstalled = value;
                RaisePropertyChanged(nameof(IsQueryStoreInstalled));
            }
        }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public QueryStorePropertiesViewModel Properties { get; private set; }

        /// <summary>
        /// Gets or sets the query hisory records.
        /// </summary>
        /// <value>
        /// The query hisory records.
        /// </value>
        public ObservableCollection<QueryStore> QueryHisoryRecords
        {
            get => m_queryHisoryRecords;
            set
            {
                m_queryHisoryRecords = value;
                RaisePropertyChanged(() => QueryHisoryRecords);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is query store enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is query store enabled; otherwise, <c>false</c>.
        /// </value>
        public bool QueryStoreEnabled => DbConnectionViewModel?.HasValidConnection ?? false;

        /// <summary>
        /// Gets or sets a value indicating whether [query store started].
        /// </summary>
        /// <value>
        /// <c>true</c> if [query store started]; otherwise, <c>false</c>.
        /// </value>
        public bool QueryStoreStarted
        {
            get => m_queryStoreStarted;
            set
            {
                // Starting capture also starts the one-minute timer and stopping it stops the
                // timer, so AutoRefresh is raised here as well.
                m_queryStoreStarted = value;
                if (Dashboard != null) Dashboard.QueryStoreStarted = value;
                lock (m_lock)
                {
                    if (value)
                    {
                        m_refreshTimer.Start();
                    }
                    else
                    {
                        m_refreshTimer.Stop();
                    }
                    RaisePropertyChanged(() => AutoRefresh);
                }
                RaisePropertyChanged(() => QueryStoreStarted);
            }
        }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>
        /// The refresh command.
        /// </value>
        public ICommand RefreshCommand => m_refreshCommand;

        /// <summary>
        /// Gets or sets the refresh dashboard command
        /// </summary>
        /// <value>The refresh dashboard command</value>
        public ICommand RefreshDashboardCommand
        {
            get => m_refreshDashboardCommand;
            set
            {
                m_refreshDashboardCommand = value;
                RaisePropertyChanged(() => RefreshDashboardCommand);
            }
        }

        /// <summary>
        /// Gets or sets the selected category.
        /// </summary>
        /// <value>
        /// The selected category.
        /// </value>
        public QueryStoreCategory SelectedCategory
        {
            get => m_selectedCategory;
            set
            {
                m_selectedCategory = value;
                m_refreshCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => SelectedCategory);
            }
        }

        /// <summary>
        /// Gets or sets the start query store command.
        /// </summary>
        /// <value>
        /// The start query store command.
        /// </value>
        public ICommand StartQueryStoreCommand
        {
            get => m_startQueryStoreCommand;
            set
            {
                m_startQueryStoreCommand = value;
                RaisePropertyChanged(() => StartQueryStoreCommand);
            }
        }

        /// <summary>
        /// Gets or sets the stop query store command.
        /// </summary>
        /// <value>
        /// The stop query store command.
        /// </value>
        public ICommand StopQueryStoreCommand
        {
            get => m_stopQueryStoreCommand;
            set
            {
                m_stopQueryStoreCommand = value;
                RaisePropertyChanged(() => StopQueryStoreCommand);
            }
        }

        /// <summary>
        /// Gets or sets the top records.
        /// </summary>
        /// <value>
        /// The top records.
        /// </value>
        public int TopRecords
        {
            get => m_topRecords;
            set
            {
                m_topRecords = value;
                RaisePropertyChanged(() => TopRecords);
            }
        }

        /// <summary>
        /// Gets or sets the uninstall query store command.
        /// </summary>
        /// <value>
        /// The uninstall query store command.
        /// </value>
        public ICommand UninstallQueryStoreCommand
        {
            get => m_uninstallQueryStoreCommand;
            set
            {
                m_uninstallQueryStoreCommand = value;
                RaisePropertyChanged(() => UninstallQueryStoreCommand);
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Async check for database connection OQS version
        /// </summary>
        /// <param name="dbConnection">Database connection</param>
        public async Task<bool> CheckDbConnectionOqsVersionAsync(DbConnectionViewModel dbConnection)
        {
            // Only SQL Server below major version 13 uses the add-on capture; Azure SQL and
            // version 13 or later return true at once.
            if (dbConnection != null &&
                (dbConnection.ServerType == ServerInstanceType.SqlServer && dbConnection.SqlServerMainVersion < 13))
            {
                // Runs once at most: every path ends in break or return, so the loop only gives a
                // single exit point for the checks.
                while (true)
                {
                    // A supported but out-of-date version is updated first; the unsupported check
                    // below is reached only when none is found.
                    if (await IsOldSupportedInstalled(dbConnection.ConnectionString()))
                    {
                        await UpdateOqsVersion(dbConnection);
                        break;
                    }

                    if (await IsOldOqsInstalled(dbConnection.ConnectionString()))
                    {
                        // The user decides whether to remove an unsupported old version; declining
                        // returns false, so the caller can stop using this database.
                        if (DialogInvocationHelper.Instance.ShowWarningQuestionMessage(ViewModelStrings.OldOqsDetected))
                        {
                            await RemoveOldOqs(dbConnection.ConnectionString(), dbConnection.DatabaseName);
                            return true;
                        }

                        return false;
                    }

                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles the <see cref="E:DbConnectionChanged" /> event.
        /// </summary>
        protected override async void OnDbConnectionChanged()
        {
            // Properties and Dashboard receive the new connection before the validity check, so
            // they also follow a connection that is not valid.
            Properties.DbConnection = DbConnectionViewModel;
            Dashboard.DbConnection = DbConnectionViewModel;

            if (!DbConnectionViewModel.HasValidConnection)
                return;

            // Azure SQL and version 13 or later use the server's built-in store; older SQL Server
            // uses the add-on provider that installs its own objects.
            if (DbConnectionViewModel.ServerType == ServerInstanceType.AzureSql ||
                DbConnectionViewModel.SqlServerMainVersion >= 13)
            {
                // Handle 2016 and above functionality
                m_queryStoreProvider = new QueryStoreProvider();
            }
            else
            {
                // Handle 2014 and lower functionality
                m_queryStoreProvider = new OpenQueryStoreProvider();
            }

            IsQueryStoreInstalled = await GetQueryStoreInstalledAsync();
            // For the add-on provider, capture is installed silently as soon as a connection is
            // set, then the installed state is read again.
            if (!IsDefaultQueryStore && !IsQueryStoreInstalled)
            {
                await m_queryStoreProvider.InstallQueryStoreAsync(DbConnectionViewModel);
                IsQueryStoreInstalled = await GetQueryStoreInstalledAsync();
            }
            
            Properties.QueryStoreProvider = m_queryStoreProvider;
            
            Properties.Refresh();

            
            // Setting QueryStoreStarted here also starts or stops the one-minute timer to match
            // the server state.
            QueryStoreStarted = await m_queryStoreProvider.IsQueryStoreEnabledAsync(DbConnectionViewModel, DbConnectionViewModel.DatabaseName);

            // An empty property name tells WPF bindings that every property changed, so computed
            // values such as QueryStoreEnabled are read again.
            RaisePropertyChanged("");
            RaisePropertyChanged("IsDefaultQueryStore");
            m_refreshCommand.RaiseCanExecuteChanged();
            
            if (IsQueryStoreInstalled)
                Refresh();
        }

        /// <summary>
        /// Determines whether this instance [can refresh].
        /// </summary>
        /// <returns></returns>
        private bool CanRefresh()
        {
            return DbConnectionViewModel != null &&
                   DbConnectionViewModel.HasValidConnection &&
                   SelectedCategory != null;
        }

        /// <summary>
        /// Async get query store installed
        /// </summary>
        /// <returns>Query Store installed</returns>
        private async Task<bool> GetQueryStoreInstalledAsync()
        {
            return DbConnectionViewModel != null && m_queryStoreProvider != null &&
                   await m_queryStoreProvider.IsQueryStoreInstalledAsync(DbConnectionViewModel);
        }

        /// <summary>
        /// Installs the query store.
        /// </summary>
        private async void InstallQueryStore()
        {
            await m_queryStoreProvider.InstallQueryStoreAsync(DbConnectionViewModel);
            IsQueryStoreInstalled = await GetQueryStoreInstalledAsync();
        }

        /// <summary>
        /// True only when the check query returns the integer 1; a null result, a different type or
        /// a connection error gives false, because the cast throws and the catch swallows it.
        /// </summary>
        private async Task<bool> IsOldOqsInstalled(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    await connection.OpenAsync();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = OpenQueryStoreInstallationQueries.CheckUnsupportedVersion;
                        var result = await command.ExecuteScalarAsync();

                        return (int)result == 1;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when some version text is returned that is not exactly CURRENT_OQS_VERSION (ordinal
        /// comparison); null, empty or a failed query give false.
        /// </summary>
        private async Task<bool> IsOldSupportedInstalled(string connectionString)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    await connection.OpenAsync();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = OpenQueryStoreInstallationQueries.CheckOldSupportedVersion;
                        var result = (await command.ExecuteScalarAsync())?.ToString();

                        return !string.IsNullOrEmpty(result) && !string.Equals(result, CURRENT_OQS_VERSION);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Upgrade order: main objects first, then the cleanup procedure, then statistics
        /// gathering. Any error is swallowed, so a partial upgrade returns without notice.
        /// </summary>
        private async Task UpdateOqsVersion(DbConnectionViewModel dbConnection)
        {
            try
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    var queryHelper = new QueryExecutionHelper(connection);
                    await queryHelper.ExecuteCommands(OpenQueryStoreUpdateQueries.UpdateOqsMain);
                    await queryHelper.ExecuteCommands(OpenQueryStoreInstallationQueries.CreateCleanupProcedure);
                    await queryHelper.ExecuteCommands(OpenQueryStoreInstallationQueries.InstallGatherStatistics);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Called when [properties changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private async void OnPropertiesChanged(object sender, EventArgs eventArgs)
        {
            // Raised after the properties pane changes settings; reading the state again from the
            // server keeps the start state and the timer in step.
            QueryStoreStarted = await m_queryStoreProvider.IsQueryStoreEnabledAsync(DbConnectionViewModel, DbConnectionViewModel.DatabaseName);
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        private async void Refresh()
        {
            if (CanRefresh())
            {
                // A count of zero or less is refused with a message instead of being sent to the
                // provider.
                if (TopRecords > 0)
                {
                    try
                    {
                        await UpdateDataAsync(false);
                        // The category and count are copied only after a successful manual load,
                        // so timer refreshes repeat the last query that worked, not unsaved edits.
                        m_categoryForTimer = SelectedCategory;
                        m_topRecordsForTimer = TopRecords;
                    }
                    catch (Exception ex)
                    {
                        DialogInvocationHelper.Instance.ShowWarningMessage(ex.Message, true);
                    }
                }
                else
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.RecordCountWarning);

                }

            }
        }

        /// <summary>
        /// Refresh by timer
        /// </summary>
        private async void RefreshByTimer()
        {
            // Skips until a manual refresh has succeeded, because m_topRecordsForTimer stays 0
            // until then.
            if (CanRefresh() && m_topRecordsForTimer > 0)
            {
                try
                {
                    lock (m_lock)
                    {
                        // The timer is stopped while loading so a slow query cannot overlap the
                        // next tick. If the load throws, the catch skips the restart and the timer
                        // stays stopped.
                        m_refreshTimer.Stop();
                    }
                    
                    await UpdateDataAsync(true);
                    lock (m_lock)
                    {
                        m_refreshTimer.Start();
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
                
            }
        }

        /// <summary>
        /// Refresh dashboard
        /// </summary>
        private async void RefreshDashboard()
        {
            if (IsQueryStoreInstalled)
            {
                await Dashboard.RefreshDataAsync();
            }
            else
            {
                DialogInvocationHelper.Instance.ShowWarningMessage(ViewModelStrings.InstallOqsWarning, true);                
            }
        }

        /// <summary>
        /// Handles the refresh timer's Elapsed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="elapsedEventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void RefreshTimerOnElapsed(
            object sender,
            ElapsedEventArgs elapsedEventArgs)
        {
            // Runs on a timer thread; RefreshByTimer is started on the UI thread, so the bound
            // collection is changed there.
            DispatcherWrapper.Invoke(RefreshByTimer);
        }

        /// <summary>
        /// Runs the old-version uninstall script first, then drops the old objects from master for
        /// dbName, on the same connection. Errors are swallowed.
        /// </summary>
        private async Task RemoveOldOqs(string connectionString, string dbName)
        {
            try
            {
                using (var connection = new SqlConnection(connectionString))
                {
                    await connection.OpenAsync();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = OpenQueryStoreInstallationQueries.UninstallOldVersionQuery;
                        await command.ExecuteNonQueryAsync();
                    }

                    using (var command = connection.CreateCommand())
                    {
                        // dbName is put into the SQL text with string.Format, not passed as a
                        // parameter.
                        command.CommandText = string.Format(OpenQueryStoreInstallationQueries.DropOldFromMaster, dbName);
                        await command.ExecuteNonQueryAsync();
                    }

                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Starts the query store asynchronously.
        /// </summary>
        private async void StartQueryStore()
        {
            if (!await m_queryStoreProvider.IsQueryStoreInstalledAsync(DbConnectionViewModel))
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.InstallOqsWarning);
            }
            else
            {
                // Starting needs an installed capture and an OK from the user;
                // InvalidOperationException is shown as information and other errors as a warning.
                if (DialogInvocationHelper.Instance.ShowOKCancelInformationMessage((ViewModelStrings.StartQueryStoreQuestion)))
                {
                    try
                    {
                        IsLoading = true;
                        await m_queryStoreProvider.SetQueryStoreEnabledAsync(DbConnectionViewModel, DbConnectionViewModel.DatabaseName, true);

                        QueryStoreStarted = true;
                    }
                    catch (InvalidOperationException ex)
                    {
                        DialogInvocationHelper.Instance.ShowInformationMessage(ex.Message);
                    }
                    catch (Exception ex)
                    {
                        DialogInvocationHelper.Instance.ShowWarningMessage(ex.Message, true);
                    }
                    finally
                    {
                        IsLoading = false;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the query store asynchronously.
        /// </summary>
        private async void StopQueryStore()
        {
            try
            {
                IsLoading = true;
                await m_queryStoreProvider.SetQueryStoreEnabledAsync(DbConnectionViewModel, DbConnectionViewModel.DatabaseName, false);

                QueryStoreStarted = false;
            }
            catch (Exception ex)
            {
                DialogInvocationHelper.Instance.ShowErrorMessage(ex.Message);

            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Uninstall query store
        /// </summary>
        private async void UninstallQueryStore()
        {
            // Guards against a second uninstall while one is running. The flag is set only after
            // the wait below, so two calls made during that wait can both go on.
            if (m_isUninstalling)
            {
                return;
            }

            // Waits in 300 ms steps for any load in progress to end before removing objects the
            // load may be reading.
            while (IsLoading)
            {
                await Task.Delay(300);
            }

            try
            {
                m_isUninstalling = true;
                await m_queryStoreProvider.UninstallQueryStoreAsync(DbConnectionViewModel);
                IsQueryStoreInstalled = await GetQueryStoreInstalledAsync();
                QueryStoreStarted = false;
            }
            finally
            {
                m_isUninstalling = false;
            }

        }

        /// <summary>
        /// Updates the data asynchronously
        /// </summary>
        /// <param name="onTimer">if set to true [on timer].</param>
        private async Task UpdateDataAsync(bool onTimer)
        {
            try
            {
                IsLoading = true;

                // The fixed one-second delays before and after the query add about two seconds to
                // each refresh while IsLoading is true.
                await Task.Delay(1000);
                var records = await m_queryStoreProvider.GetStoredQueriesAsync(DbConnectionViewModel,
                    onTimer
                        ? m_categoryForTimer
                        : SelectedCategory, onTimer ? m_topRecordsForTimer : TopRecords);

                // The list is cleared and filled again in place, so bindings keep the same
                // collection instance.
                QueryHisoryRecords.Clear();
                foreach (QueryStore t in records)
                    QueryHisoryRecords.Add(t);
                await Task.Delay(1000);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion
    }
}
