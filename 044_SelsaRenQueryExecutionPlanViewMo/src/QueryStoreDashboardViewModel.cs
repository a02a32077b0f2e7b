/*
 * Loads query-performance statistics from the database into chart-bound collections for a
 * dashboard with four groups: hourly, resources, waits, and all three combined. RefreshDataAsync
 * opens one SqlConnection and picks a query provider from the server type and major version. It
 * then dispatches on SelectedDashboardGroup to per-group loaders that run their queries in turn
 * over that connection, skip rows with nulls, bucket time series by minute of day and replace the
 * chart collections. Two flags record whether the resources and wait groups have loaded, so the
 * SelectedDashboardGroup setter reloads only when needed. While QueryStoreStarted is false, the
 * loaders clear their collections instead of querying.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryStoreDashboardViewModel: ViewModelBase 
    {            
        /// <summary>
        /// The connection whose settings RefreshDataAsync reads: server type, major version,
        /// execution timeout and connection string.
        /// </summary>
        DbConnectionViewModel m_dbConnection;
        bool m_isDashboardLoading;
        /// <summary>
        /// Set true once the resources loader finishes all of its queries, and read by the group
        /// setter to skip reloading groups 1 and 3; this class never sets it back to false.
        /// </summary>
        bool m_resourcesDashboardRefreshed;
        /// <summary>
        /// Index of the visible group: 0 hourly, 1 resources, 2 waits, 3 all. Values outside 0 to 3
        /// match no case in the setter or in RefreshDataAsync, so nothing loads and every
        /// visibility property is false.
        /// </summary>
        int m_selectedDashboardGroup;
        /// <summary>
        /// Starts as an empty collection, so bindings and the Clear call in the hourly loader have
        /// a target before the first load; each load replaces it with a new instance.
        /// </summary>
        ObservableCollection<AverageDurationViewModel> m_durations = new ObservableCollection<AverageDurationViewModel>();
        /// <summary>
        /// Counterpart of the resources flag for the wait group, set by the wait loader and by the
        /// combined refresh.
        /// </summary>
        bool m_waitDashboardRefreshed;
        /// <summary>
        /// Stays null until the first wait load, so the clearing path uses a null-conditional call.
        /// </summary>
        ObservableCollection<WaitTypesViewModel> m_waitTypes;

        /// <summary>
        /// When this is null, RefreshDataAsync returns at once, and the version tests in the
        /// visibility properties go through the null-conditional path.
        /// </summary>
        public DbConnectionViewModel DbConnection
        {
            get { return m_dbConnection; }
            set
            {
                m_dbConnection = value;
                RaisePropertyChanged("DbConnection");
            }
        }

        public ObservableCollection<AverageDurationViewModel> Durations
        {
            get
            {
                return m_durations;
            }
            private set
            {
                // Only the hourly loader assigns this, always with a new instance; raising the
                // change makes bindings move to that instance instead of keeping the old one.
                m_durations = value;
                RaisePropertyChanged("Durations");
            }
        }

        /// <summary>
        /// Hourly charts show for group 0 on its own and in the combined group 3.
        /// </summary>
        public bool HourlyChartVisible => SelectedDashboardGroup == 0 || SelectedDashboardGroup == 3;

        public bool IsDashboardLoading
        {
            get { return m_isDashboardLoading; }
            set
            {
                m_isDashboardLoading = value;
                RaisePropertyChanged("IsDashboardLoading");
            }
        }

        /// <summary>
        /// Resource charts show for group 1 and in the combined group 3.
        /// </summary>
        public bool ResourcesChartVisible => SelectedDashboardGroup == 1 || SelectedDashboardGroup == 3;

        public int SelectedDashboardGroup
        {
            get { return m_selectedDashboardGroup; }
            set 
            {
                // Stored before the switch because RefreshData reads SelectedDashboardGroup to
                // choose which loaders to run.
                m_selectedDashboardGroup = value;

                // Group 0 has no case, so selecting it never triggers a load; groups 1 to 3 load
                // only while their flags are false. For group 3, either flag being false reruns
                // all three sections, e.g. resources already loaded but waits not still repeats
                // the resource queries.
                switch (value)
                {
                    case 1:
                        // RefreshData is not awaited, so the notifications below can be raised
                        // while the load is still running, and the charts fill in when it
                        // completes.
                        if (!m_resourcesDashboardRefreshed)
                            RefreshData();
                        break;
                    case 2:
                        if (!m_waitDashboardRefreshed)
                            RefreshData();
                        break;
                    case 3:
                        if (!m_waitDashboardRefreshed || !m_resourcesDashboardRefreshed)
                            RefreshData();
                        break;
                }

                RaisePropertyChanged("SelectedDashboardGroup");
                // The visibility properties are computed from the group, so each needs its own
                // notification for bindings to read them again.
                RaisePropertyChanged("HourlyChartVisible");
                RaisePropertyChanged("ResourcesChartVisible");
                RaisePropertyChanged("WaitChartVisible");
            }
        }

        /// <summary>
        /// Gates every loader: while it is false, each loader empties its collections instead of
        /// querying, and neither loaded flag is set, so a later group switch tries again.
        /// </summary>
        public bool QueryStoreStarted { get; set; }

        public bool ServerConnected => DbConnection != null && DbConnection.HasValidConnection;

        /// <summary>
        /// With major version 13 the wait chart is hidden in every group. With a null DbConnection,
        /// the comparison null != 13 is true, so visibility then depends on the group alone.
        /// </summary>
        public bool WaitChartVisible => DbConnection?.SqlServerMainVersion != 13 && (SelectedDashboardGroup == 2 || SelectedDashboardGroup == 3);
        /// <summary>
        /// Same version test, used for the wait entry in the group selector, so that choice is not
        /// offered on version 13.
        /// </summary>
        public bool WaitComboItemVisible => DbConnection?.SqlServerMainVersion != 13;

        public ObservableCollection<WaitTypesViewModel> WaitTypes
        {
            get
            {
                return m_waitTypes;
            }
            set
            {
                m_waitTypes = value;
                RaisePropertyChanged("WaitTypes");
            }
        }

        /// <summary>
        /// Runs the loaders for the current group in sequence over a single opened connection and
        /// shows a warning if any step throws. RefreshData calls it when the group changes, and
        /// other callers can await it directly.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            // With no connection nothing happens: IsDashboardLoading is not touched and no message
            // is shown.
            if (DbConnection == null)
                return;
            // Servers that are not Azure SQL Database and report a major version below 13 get the
            // OpenQueryStore query set; every other case, including Azure at any version, gets the
            // Query Store set. For example, a non-Azure version 12 server uses
            // OpenQueryStoreDashboardQueries and a version 14 server uses
            // QueryStoreDashboardQueries.
            var queriesProvider = DbConnection.ServerType != ServerInstanceType.AzureSQLDatabase && DbConnection.SqlServerMainVersion < 13 ? 
                                                      new OpenQueryStoreDashboardQueries() as IDashboardQueriesProvider
                                                    : new QueryStoreDashboardQueries();

            // One timeout, read once here, applies to every command run during this refresh.
            var executionTimeout = DbConnection.DatabaseConnectionOptions.ExecutionTimeout;
            try
            {
                // Set inside the try, so the finally block resets it even when opening the
                // connection or any query throws.
                IsDashboardLoading = true;
                // The connection is disposed when this block ends, after the chosen loaders have
                // awaited all of their commands one after another on it.
                using (var connection = new SqlConnection(DbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    switch (SelectedDashboardGroup)
                    {
                        case 0:
                            await RefreshHourlyDashboardData(connection, queriesProvider, executionTimeout);
                            break;
                        case 1:
                            await RefreshResourcesDashboardData(connection, queriesProvider, executionTimeout);
                            break;
                        case 2:
                            // On major version 13, the user gets an information message instead of
                            // wait data.
                            if (DbConnection.SqlServerMainVersion == 13)
                                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.WaitDashboardUnavailable);
                            else
                                await RefreshWaitDashboardData(connection, queriesProvider, executionTimeout);
                            break;
                        case 3:
                            // The last argument skips the wait queries on version 13 but still
                            // loads the hourly and resource sections.
                            await RefreshAllDashboardData(connection, queriesProvider, executionTimeout, DbConnection.SqlServerMainVersion != 13);
                            break;
                    }

                }
                
            }
            catch (Exception e)
            {
                // Any exception stops the remaining queries. Collections that earlier queries
                // already replaced keep their new contents, and the exception message is formatted
                // into the warning text.
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(ViewModelStrings.RefreshdiagramsError, e.Message), true);
            }
            finally
            {
                IsDashboardLoading = false;
            }
        }

        /// <summary>
        /// Runs the three loaders in a fixed order on the shared connection, so a failure in the
        /// hourly queries means no resource or wait queries run.
        /// </summary>
        async Task RefreshAllDashboardData(SqlConnection connection, IDashboardQueriesProvider queriesProvider,  int executionTimeout, bool refreshWaits)
        {
            await RefreshHourlyDashboardData(connection, queriesProvider, executionTimeout);
            await RefreshResourcesDashboardData(connection, queriesProvider, executionTimeout);
            if(refreshWaits)
                await RefreshWaitDashboardData(connection, queriesProvider, executionTimeout);
            // The resources and wait loaders set their own flags when they finish. This also marks
            // the wait group as loaded when refreshWaits was false, so later group switches do not
            // retry it.
            if (QueryStoreStarted)
            {
                m_resourcesDashboardRefreshed = true;
                m_waitDashboardRefreshed = true;
            }
        }

        /// <summary>
        /// The property setter cannot await, so it calls this to start a refresh without waiting
        /// for it to finish.
        /// </summary>
        async void RefreshData()
        {
            await RefreshDataAsync();
        }

        async Task RefreshHourlyDashboardData(SqlConnection connection, IDashboardQueriesProvider queriesProvider, int executionTimeout)
        {
            // Empties the hourly charts and returns without querying; the hourly group has no
            // loaded flag to leave unset.
            if (!QueryStoreStarted)
            {
                Durations?.Clear();
                Executions.AverageExecutionViewModels?.Clear();
                UniqueQueries.UniqueQueriesViewModels?.Clear();
                QeuryExecutionRows.QueryExecutionRowsModels?.Clear();
                return;
            } 
            
            using (var command = connection.CreateCommand())
            {
                // The provider's query text goes through string.Format with the interval chosen in
                // IntervalsViewModel before it is sent as the command text.
                command.CommandText = string.Format(queriesProvider.TopAvgDurationQuery, IntervalsViewModel.HourlyIntervalsDurationInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<AverageDurationViewModel>();
                    while (await reader.ReadAsync())
                    {
                        // A row is kept only when the duration, query id and query text columns
                        // are all non-null; rows with any null are dropped silently.
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2))
                            resultList.Add(new AverageDurationViewModel
                            {
                                Duration = Convert.ToInt32(reader[0]),
                                QueryId = Convert.ToInt32(reader[1]),
                                QueryText = reader[2].ToString()
                            });
                    }

                    // Builds the list first and assigns once, so bindings see one collection
                    // replacement instead of one change per row.
                    Durations = new ObservableCollection<AverageDurationViewModel>(resultList);
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.TopExecutionsQuery, IntervalsViewModel.HourlyExecutionCountInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<AverageExecutionViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) &&
                                      !await reader.IsDBNullAsync(2))
                            resultList.Add(new AverageExecutionViewModel
                            {
                                ExecutionsCount = Convert.ToInt32(reader[0]),
                                QueryId = Convert.ToInt32(reader[1]),
                                QueryText = reader[2].ToString()
                            });
                    }

                    // The new collection goes into the child chart view model, which owns the
                    // collection its chart binds to.
                    Executions.AverageExecutionViewModels = new ObservableCollection<AverageExecutionViewModel>(resultList);
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.UniqueQueries, IntervalsViewModel.HourlyUniqueQueriesInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<UniqueQueriesViewModel>();

                    while (await reader.ReadAsync())
                    {
                        // This query has only two columns, a timestamp and a count, and both must
                        // be non-null.
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) )
                            resultList.Add(new UniqueQueriesViewModel
                            {
                                ExecutionTime = (DateTimeOffset) reader[0],
                                QueriesCount = Convert.ToInt32(reader[1])
                            });
                    }
                    // Rows are bucketed by minute of day, ignoring the date and the seconds:
                    // 10:15:20 and 10:15:50 both give key 615, and so does 10:15 on another day.
                    // Each bucket keeps its first row's timestamp and the largest count, and the
                    // buckets are sorted by that timestamp.
                    UniqueQueries.UniqueQueriesViewModels =
                        new ObservableCollection<UniqueQueriesViewModel>(resultList.GroupBy(e => (int)e.ExecutionTime.TimeOfDay.TotalMinutes)
                                                                                   .Select(e => new UniqueQueriesViewModel
                                                                                   {
                                                                                       ExecutionTime = e.First().ExecutionTime,
                                                                                       QueriesCount = e.Max(p => p.QueriesCount)
                                                                                   }).OrderBy(e => e.ExecutionTime));
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.QueryRowsQuery, IntervalsViewModel.HourlyExecutedRowsInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<QueryExecutionRowsViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2))
                            resultList.Add(new QueryExecutionRowsViewModel
                            {
                                AvgRows = Convert.ToInt32(reader[0]),
                                MaxRows = Convert.ToInt32(reader[1]),
                                QueryId = Convert.ToInt32(reader[2])
                            });
                    }
                    // Rows here have no timestamp, so they keep the order the query returns.
                    QeuryExecutionRows.QueryExecutionRowsModels = new ObservableCollection<QueryExecutionRowsViewModel>(resultList);
                   

                }
            }
            // The axis labels depend on the chosen intervals, so they are refreshed only after all
            // four hourly queries finish.
            IntervalsViewModel.RaiseHourlyLabelsChanged();
        }

        async Task RefreshResourcesDashboardData(SqlConnection connection, IDashboardQueriesProvider queriesProvider, int executionTimeout)
        {

            // Unlike the hourly loader, this returns before the resources flag is set, so a later
            // selection of group 1 or 3 tries again.
            if (!QueryStoreStarted)
            {
                TimeConsumptions.ConsumptionViewModels?.Clear();
                ReadsWrites.ReadsWritesViewModels?.Clear();
                QueryTimes.QueryTimeViewModels?.Clear();
                QueryMultiplePlans.QueryMultiplePlansViewModels?.Clear();
                
                return;
            }
            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.WorkerTimeQuery, IntervalsViewModel.ResourcesConsumptionInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultViewModel = new List<TimeConsumptionViewModel>();

                    while (await reader.ReadAsync())
                    {
                        if (! await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && ! await reader.IsDBNullAsync(2))
                            resultViewModel.Add(new TimeConsumptionViewModel
                            {
                                ExecutionTime = (DateTimeOffset) reader[0],
                                AvgWorkerTime = Convert.ToDouble(reader[1]),
                                MaxWorkerTime = Convert.ToDouble(reader[2])
                            });
                    }
                    // Buckets average both worker-time columns instead of taking a maximum; e.g.
                    // two rows in one minute with averages 4.0 and 6.0 give 5.0.
                    TimeConsumptions.ConsumptionViewModels = 
                        new ObservableCollection<TimeConsumptionViewModel>(resultViewModel.GroupBy(e => (int)e.ExecutionTime.TimeOfDay.TotalMinutes)
                                                                                          .Select(e => new TimeConsumptionViewModel
                                                                                          {
                                                                                              ExecutionTime = e.First().ExecutionTime,
                                                                                              MaxWorkerTime = e.Average(p => p.MaxWorkerTime),
                                                                                              AvgWorkerTime = e.Average(p => p.AvgWorkerTime)
                                                                                              
                                                                                          }).OrderBy(e => e.ExecutionTime));
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.LogicalIOQuery, IntervalsViewModel.ResourcesReadsWritesInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultViewModel = new List<ReadsWritesViewModel>();

                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2) && !await reader.IsDBNullAsync(3) && !await reader.IsDBNullAsync(4))
                            resultViewModel.Add(new ReadsWritesViewModel
                            {
                                ExecutionTime = (DateTimeOffset) reader[0],
                                AvgLogicalReads = Convert.ToInt32(reader[1]),
                                AvgLogicalWrites = Convert.ToInt32(reader[2]),
                                MaxLogicalReads = Convert.ToInt32(reader[3]),
                                MaxLogicalWrites = Convert.ToInt32(reader[4])
                            });
                    }

                    // Averages are cast to int, which truncates: reads of 10 and 11 average 10.5
                    // and are stored as 10.
                    ReadsWrites.ReadsWritesViewModels = new ObservableCollection<ReadsWritesViewModel>(resultViewModel.GroupBy(e => (int)e.ExecutionTime.TimeOfDay.TotalMinutes)
                                                                                                                      .Select(e => new ReadsWritesViewModel
                                                                                                                      {
                                                                                                                          ExecutionTime = e.First().ExecutionTime,
                                                                                                                          AvgLogicalReads = (int)e.Average(p => p.AvgLogicalReads),
                                                                                                                          AvgLogicalWrites = (int)e.Average(p => p.AvgLogicalWrites),
                                                                                                                          MaxLogicalReads = (int)e.Average(p => p.MaxLogicalReads),
                                                                                                                          MaxLogicalWrites = (int)e.Average(p => p.MaxLogicalWrites),

                                                                                                                      }).OrderBy(e => e.ExecutionTime));
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.ElapsedQueryTimes, IntervalsViewModel.ResourcesElapsedTimeInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<QueryTimeViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2))
                            resultList.Add(new QueryTimeViewModel
                            {
                                ExecutionTime = (DateTimeOffset) reader[0],
                                AvgElapsedTime = Convert.ToInt32(reader[1]),
                                MaxElapsedTime = Convert.ToInt32(reader[2])
                            });
                    }

                    // The elapsed times are bucketed the same way, with both averages truncated to
                    // int.
                    QueryTimes.QueryTimeViewModels = new ObservableCollection<QueryTimeViewModel>(resultList.GroupBy(e => (int)e.ExecutionTime.TimeOfDay.TotalMinutes)
                                                                                                            .Select(e => new QueryTimeViewModel
                                                                                                            {
                                                                                                                ExecutionTime = e.First().ExecutionTime,
                                                                                                                AvgElapsedTime = (int)e.Average(p => p.AvgElapsedTime),
                                                                                                                MaxElapsedTime = (int)e.Average(p => p.MaxElapsedTime)
                                                                                                            }).OrderBy(e => e.ExecutionTime));
                }
            }

            using (var command = connection.CreateCommand())
            {
                // This query is used as it stands, with no interval formatted in.
                command.CommandText = queriesProvider.MultiplePlansQueries;
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<QueryMultiplePlansViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2))
                            resultList.Add(new QueryMultiplePlansViewModel
                            {
                                QueryId = Convert.ToInt32(reader[0]),
                                PlansCount = Convert.ToInt32(reader[1]),
                                QueryText = reader[2].ToString()
                            });

                    }

                    QueryMultiplePlans.QueryMultiplePlansViewModels = new ObservableCollection<QueryMultiplePlansViewModel>(resultList);

                }
            }

            // Reached only when every resource query succeeded; an exception leaves the flag
            // false, so the next switch to group 1 or 3 retries.
            m_resourcesDashboardRefreshed = true;
            // Labels are raised once after all four resource queries complete.
            IntervalsViewModel.RaiseResourcesLabelsChanged();
        }

        async Task RefreshWaitDashboardData(SqlConnection connection, IDashboardQueriesProvider queriesProvider, int executionTimeout)
        {

            // Returns before the wait flag is set, so a later selection of group 2 or 3 loads
            // again.
            if (!QueryStoreStarted)
            {
                WaitTypes?.Clear();
                WaitTypesInterval.WaitTypes?.Clear();
                WaitTimeInterval.WaitTimeIntervals?.Clear();
                TotalTask.TotalWaitTasks?.Clear();
                return;
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.TopWaitTypesQuery, IntervalsViewModel.WaitStatsTypesInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<WaitTypesViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1))
                            resultList.Add(new WaitTypesViewModel
                            {
                                Duration = Convert.ToInt32(reader[0]),
                                Name = reader[1].ToString()
                            });
                    }

                    // The summed duration is the base for each wait type's share below.
                    var totalDuration = resultList.Sum(s => s.Duration);

                    // Each share is a percentage rounded to two places: durations 30 and 10 sum to
                    // 40 and give 75 and 25.
                    resultList.ForEach(i => i.Percent = Math.Round((double)i.Duration / totalDuration * 100, 2));

                    WaitTypes = new ObservableCollection<WaitTypesViewModel>(resultList);
                }
            }

            // The provider may supply no longest-wait query; in that case the chart's collection
            // keeps its previous contents.
            if (!string.IsNullOrEmpty(queriesProvider.TopWaitTimeQuery))
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = string.Format(queriesProvider.TopWaitTimeQuery, IntervalsViewModel.WaitStatsLongestTimeInterval);
                    command.CommandTimeout = executionTimeout;
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        var resultList = new List<WaitTypesIntervalViewModel>();
                        while (await reader.ReadAsync())
                        {
                            if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2) && !await reader.IsDBNullAsync(3))
                                resultList.Add(new WaitTypesIntervalViewModel
                                {
                                    QueryId = Convert.ToInt32(reader[0]),
                                    AvgWaitTime = Convert.ToInt32(reader[1]),
                                    MaxWaitTime = Convert.ToInt32(reader[2]),
                                    QueryText = reader[3].ToString()
                                });
                        }
                        WaitTypesInterval.WaitTypes = new ObservableCollection<WaitTypesIntervalViewModel>(resultList);
                    }
                }
            }

            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format(queriesProvider.TotalWaitTimeIntervalQuery, IntervalsViewModel.WaitStatsIntervalTimeInterval);
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<WaitTimeIntervalViewModel>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1))
                            resultList.Add(new WaitTimeIntervalViewModel
                            {
                                ExecutionTime = (DateTimeOffset) reader[0],
                                TotalWaitTime = Convert.ToInt32(reader[1].ToString())
                                
                            });
                    }

                    // For entry i, MovingAverage is the integer mean of its own total and the next
                    // entry's, e.g. totals 30 and 45 give 37. This runs before the minute
                    // bucketing below, so the pairs come from raw rows in the order the query
                    // returns them.
                    for (var i = 0; i < resultList.Count - 2; i++)                    
                        resultList[i].MovingAverage = (resultList[i].TotalWaitTime + resultList[i + 1].TotalWaitTime) / 2;



                    // Buckets average both the moving average and the total, truncated to int, and
                    // are sorted by each bucket's first timestamp.
                    WaitTimeInterval.WaitTimeIntervals = new ObservableCollection<WaitTimeIntervalViewModel>(
                        resultList.GroupBy(e => (int)e.ExecutionTime.TimeOfDay.TotalMinutes)
                                  .Select(e => new WaitTimeIntervalViewModel
                                  {
                                      ExecutionTime = e.First().ExecutionTime,
                                      MovingAverage = (int)e.Average(p => p.MovingAverage),
                                      TotalWaitTime =  (int)e.Average(p => p.TotalWaitTime)
                                  }).OrderBy(e => e.ExecutionTime));

                }
            }

            using (var command = connection.CreateCommand())
            {
                // Like the multiple-plans query, this one is sent without any interval.
                command.CommandText = queriesProvider.TotalWaitTasksIntervalQuery;
                command.CommandTimeout = executionTimeout;
                using (var reader = await command.ExecuteReaderAsync())
                {
                    var resultList = new List<TotalWaitTasks>();
                    while (await reader.ReadAsync())
                    {
                        if (!await reader.IsDBNullAsync(0) && !await reader.IsDBNullAsync(1) && !await reader.IsDBNullAsync(2))
                            resultList.Add(new TotalWaitTasks
                            {
                                Name = reader[0].ToString(),
                                TotalWaitTime = Convert.ToInt64(reader[1]),
                                MaxWaitTime = Convert.ToInt64(reader[2])
                            });
                    }
                    TotalTask.TotalWaitTasks = new ObservableCollection<TotalWaitTasks>(resultList);
                    
                }
            }
            // Reached only when every wait query succeeded.
            m_waitDashboardRefreshed = true;
            IntervalsViewModel.RaiseWaitStatsLabelsChanged();
        }
        
        /// <summary>
        /// The chart child view models are created once and never swapped by this class; the
        /// loaders replace only the collections inside them.
        /// </summary>
        public AverageExecutionChartViewModel Executions { get; private set; } = new AverageExecutionChartViewModel();
        public QeuryExecutionRowsChartViewModel QeuryExecutionRows { get; private set; } = new QeuryExecutionRowsChartViewModel();       
        public QueryMultiplePlansChartViewModel QueryMultiplePlans { get; private set; } = new QueryMultiplePlansChartViewModel();
        public QueryTimeChartViewModel QueryTimes { get; private set; } = new QueryTimeChartViewModel();
        public ReadsWritesChartViewModel ReadsWrites { get; private set; } = new ReadsWritesChartViewModel();
        /// <summary>
        /// Get-only. Its interval values are formatted into the queries, and its label-changed
        /// methods are called after each section loads.
        /// </summary>
        public DashboardIntervalsViewModel IntervalsViewModel { get; } = new DashboardIntervalsViewModel();
        public TimeConsumptionChartViewModel TimeConsumptions { get; private set; } = new TimeConsumptionChartViewModel();
        public TotalTasksChartViewModel TotalTask { get; private set; } = new TotalTasksChartViewModel();
        public UniqueQueriesChartViewModel UniqueQueries { get; private set; } = new UniqueQueriesChartViewModel();
        public WaitTimeIntervalChartViewModel WaitTimeInterval { get; private set; } = new WaitTimeIntervalChartViewModel();
        public WaitTypesIntervalChartViewModel WaitTypesInterval { get; private set; } = new WaitTypesIntervalChartViewModel();
    }
}
