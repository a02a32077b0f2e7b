/*
 * Backs a query-performance document. The user picks a sort category and a row count, and a
 * refresh loads statistics through QueryHistoryProvider.ExecQueryStatus into an observable
 * collection. A refresh runs automatically when the database connection changes, and again on the
 * Refresh command. CanRefresh gates both kinds, but only non-automatic refreshes tell the user why
 * nothing loaded. IsLoading is set around each load, and query errors appear as warning messages
 * instead of propagating.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// ViewModel to hold Query History data
    /// </summary>
    public class QueryHistoryViewModel : DocumentWithConnectionViewModel
    {

        #region Private fields

        /// <summary>
        /// Created without a can-execute predicate, so the command stays enabled; its
        /// RaiseCanExecuteChanged calls only notify, and RefreshAsync applies CanRefresh itself.
        /// </summary>
        private readonly RelayCommand _refreshCommand;
        private ObservableCollection<QueryHistoryCategory> _filterCategories;
        private ImpObservableCollection<QueryHistory> _queryHisoryRecords;
        private QueryHistoryCategory _selectedCategory;
        private int _topRecords;

        /// <summary>
        /// Stays false until the first RefreshAsync finishes; OnDbConnectionChanged sets it back to
        /// false.
        /// </summary>
        private bool m_manualRefresh = false; //show warning only for manual refreshes, not for initial loading

        private bool m_isLoading;

        #endregion

        #region Constructors

        /// <summary>
        /// The order matters: _refreshCommand must exist before SelectedCategory is assigned,
        /// because that setter calls RaiseCanExecuteChanged on it.
        /// </summary>
        public QueryHistoryViewModel() : base()
        {
            _refreshCommand = new RelayCommand(Refresh);
            this.QueryHisoryRecords = new ImpObservableCollection<QueryHistory>();
            // Only CanFilter categories are offered, and the first, ExecutionCount in the
            // provider's list, becomes the default.
            this.FilterCategories = new ObservableCollection<QueryHistoryCategory>(QueryHistoryProvider.CATEGORIES.Where(c => c.CanFilter));
            this.SelectedCategory = this._filterCategories.FirstOrDefault();
            this.TopRecords = 50;
            this.ShouldCopyConnection = true;
            this.Title = ViewModelStrings.QueryPerformance;
            this.PaneHeader = ViewModelStrings.QueryPerformance;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Available categories to filter Query History
        /// </summary>
        public ObservableCollection<QueryHistoryCategory> FilterCategories
        {
            get { return _filterCategories; }
            set
            {
                _filterCategories = value;
                base.RaisePropertyChanged(() => FilterCategories);
            }
        }

        /// <summary>
        /// Query history records retrieved from the database.
        /// </summary>
        public ImpObservableCollection<QueryHistory> QueryHisoryRecords
        {
            get { return _queryHisoryRecords; }
            set
            {
                _queryHisoryRecords = value;
                base.RaisePropertyChanged(() => QueryHisoryRecords);
            }
        }

        /// <summary>
        /// Command that has to be performed on Refresh button click.
        /// </summary>
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                return this._refreshCommand;
            }
        }


        /// <summary>
        /// Selected Category to filter data by.
        /// </summary>
        public QueryHistoryCategory SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }
            set
            {
                // Changing the category does not reload; the new sort applies on the next refresh.
                _selectedCategory = value;
                _refreshCommand.RaiseCanExecuteChanged();
                base.RaisePropertyChanged(() => SelectedCategory);
            }
        }


        /// <summary>
        /// Gets and sets number of first top Queryes that will be retireved from data base.
        /// </summary>
        public int TopRecords
        {
            get
            {
                return _topRecords;
            }
            set
            {
                // No check here; a value below 1 makes CanRefresh fail.
                _topRecords = value;
                base.RaisePropertyChanged(() => TopRecords);
            }
        }

        /// <summary>
        /// Indicates whether any background work is currently being done. 
        /// </summary>
        public bool IsLoading
        {
            get { return m_isLoading; }
            set
            {
                m_isLoading = value;
                RaisePropertyChanged(nameof(IsLoading));
            }
        }

        #endregion


        #region Private methods and event handlers

        //synchronous method needed as command target for _refereshCommand
        private async void Refresh()
        {
            await RefreshAsync();
        }


        /// <summary>
        /// When the current connection is not valid, runs the inherited SetConnectionCommand with a
        /// null parameter.
        /// </summary>
        public void CheckConection()
        {
            if (!this.DbConnectionViewModel.HasValidConnection)
            {
                this.SetConnectionCommand.Execute(null);
            }
        }

        /// <summary>
        /// Resetting m_manualRefresh first keeps this refresh silent if CanRefresh fails, e.g.
        /// while the new connection is still invalid.
        /// </summary>
        protected override async void OnDbConnectionChanged()
        {
            this._refreshCommand.RaiseCanExecuteChanged();
            m_manualRefresh = false; //first auto-refresh is not manual
            await RefreshAsync();
        }

        private bool CanRefresh()
        {
            // All four conditions must hold. Because TopRecords must be at least 1, the provider's
            // "100 PERCENT" branch is never reached from here.
            return (this.DbConnectionViewModel != null && SelectedCategory != null &&
                this.DbConnectionViewModel.HasValidConnection && TopRecords > 0);
        }

        private async Task RefreshAsync()
        {
            if (CanRefresh())
            {
                try
                {
                    IsLoading = true;
                    // Together with the second delay, IsLoading stays true for at least one second
                    // plus the query time.
                    await Task.Delay(500); //defined artificial delay and wait for results to be shown

                    List<QueryHistory> queryHistories = await QueryHistoryProvider.ExecQueryStatus(
                        DbConnectionViewModel,
                        this.SelectedCategory,
                        this.TopRecords);
                    // The old rows are cleared only after the query has succeeded, so a failed
                    // query leaves the previous results on screen.
                    QueryHisoryRecords.Clear();
                    QueryHisoryRecords.AddRange(queryHistories);
                    await Task.Delay(500);
                }
                catch (Exception ex)
                {
                    // Any exception, connection or SQL, is shown by its message; the finally block
                    // still clears IsLoading.
                    DialogInvocationHelper.Instance.ShowWarningMessage(ex.Message, true);
                }
                finally
                {
                    IsLoading = false;
                }
            }
            else if (m_manualRefresh) //show warning only for manual refreshes
            {
                // The checks follow CanRefresh's order, so only the first failing condition is
                // reported.
                if (this.DbConnectionViewModel == null || !DbConnectionViewModel.HasValidConnection)
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.ConnectDatabaseWarning);
                }
                else if (SelectedCategory == null)
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.SelectCategoryWarning);
                }
                else if (TopRecords < 1)
                {
                    DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.RecordCountWarning);
                }
            }

            // Set after either branch, so after the first call, even an automatic one, later
            // refreshes count as manual until the connection changes again.
            m_manualRefresh = true; //every next refresh is manual
        }

        #endregion

    }
}
