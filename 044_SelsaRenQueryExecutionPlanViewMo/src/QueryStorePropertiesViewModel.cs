using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using SelsaRen.Common.Logging;
using SelsaRen.QueryExecutionPlan.Helpers;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// The Query Store settings of the document's database: read from the server on refresh,
    /// written back (or reset to the defaults) on apply, with the flush, clear and restart
    /// actions. Each action that changes the server raises <see cref="PropertiesChanged"/>.
    /// The option values are the indexes the provider maps to the server's option names.
    /// </summary>
    public class QueryStorePropertiesViewModel : ViewModelBase
    {
        public QueryStorePropertiesViewModel()
        {
            ApplyCommand = new RelayCommand(async () => await RunAsync(() => QueryStoreProvider.SetQueryStoreParametersAsync(DbConnection, this, false)));
            DefaultsCommand = new RelayCommand(async () => await RunAsync(() => QueryStoreProvider.SetQueryStoreParametersAsync(DbConnection, this, true)));
            FlushCommand = new RelayCommand(async () => await RunAsync(() => QueryStoreProvider.FlushDataAsync(DbConnection, this)));
            ClearCommand = new RelayCommand(async () => await RunAsync(() => QueryStoreProvider.ClearContentAsync(DbConnection, this)));
            RestartCommand = new RelayCommand(async () => await RunAsync(() => QueryStoreProvider.RestartQueryStoreAsync(DbConnection, this)));
        }

        public event EventHandler PropertiesChanged;

        public DbConnectionViewModel DbConnection { get; set; }

        public IQueryStoreProvider QueryStoreProvider { get; set; }

        public ICommand ApplyCommand { get; }

        public ICommand DefaultsCommand { get; }

        public ICommand FlushCommand { get; }

        public ICommand ClearCommand { get; }

        public ICommand RestartCommand { get; }

        /// <summary>
        /// Operation mode: 0 off, 1 read only, 2 read write.
        /// </summary>
        public int DesiredState { get; set; }

        public int StaleTreshold { get; set; }

        /// <summary>
        /// In minutes.
        /// </summary>
        public int DataFlushInterval { get; set; }

        /// <summary>
        /// In megabytes.
        /// </summary>
        public int MaxDiskSize { get; set; }

        public int SizeBasedMode { get; set; }

        public int MaxPlansPerQuery { get; set; }

        public int CaptureMode { get; set; }

        public int StatisticsCollectionInterval { get; set; }

        /// <summary>
        /// Reads the settings from the server.
        /// </summary>
        public async void Refresh()
        {
            if (QueryStoreProvider == null || DbConnection == null || !DbConnection.HasValidConnection)
            {
                return;
            }

            try
            {
                await QueryStoreProvider.GetQueryStoreParametersAsync(DbConnection, this);
                RaisePropertyChanged(string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                DialogInvocationHelper.Instance.ShowErrorMessage(ex.Message);
            }
        }

        private async Task RunAsync(Func<Task> action)
        {
            if (QueryStoreProvider == null || DbConnection == null)
            {
                return;
            }

            try
            {
                await action();
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
                Refresh();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                DialogInvocationHelper.Instance.ShowErrorMessage(ex.Message);
            }
        }
    }
}
