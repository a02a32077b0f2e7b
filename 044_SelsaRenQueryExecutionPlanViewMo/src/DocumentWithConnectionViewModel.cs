/*
 * Extends the document with a database connection held in a DbConnectionViewModel.
 * SetConnectionCommand either assigns a connection given as its parameter or, when none is given,
 * opens a connection dialog and keeps any result of the right type. Each assignment calls the
 * OnDbConnectionChanged hook before raising the property change. The class also holds a
 * cancellation token source for subclasses and a child-window flag that sets one dialog argument.
 */
using SelsaRen.QueryExecutionPlan.Helpers;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DocumentWithConnectionViewModel : DocumentViewModel
    {
        /// <summary>
        /// Describes if window opened is child window 
        /// </summary>
        public bool IsChildWindow { get; set; }
        #region Fields       
       
        private ICommand _setConnectionCommand;
        private DbConnectionViewModel m_dbConnectionViewModel;
        #endregion

        #region Constructors
        /// <summary>
        /// One source is created per instance and nothing here cancels it, so subclasses own its
        /// use.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();
        public DocumentWithConnectionViewModel()
        {
            m_dbConnectionViewModel = new DbConnectionViewModel();
            // A null command parameter falls through to the dialog in SetConnectionAsync. By
            // default CanSetConnection keeps the command enabled.
            SetConnectionCommand = new RelayCommand<DbConnectionViewModel>
                ((dbConnectionViewModel) => SetConnection(dbConnectionViewModel), CanSetConnection);
            IsChildWindow = false;
        }
        #endregion

        #region Properties

        public DbConnectionViewModel DbConnectionViewModel
        {
            get => m_dbConnectionViewModel;
            set
            {
                m_dbConnectionViewModel = value;
                // There is no equality check, so even the same value runs the hook. The hook runs
                // before listeners are notified and already sees the new value.
                OnDbConnectionChanged();
                RaisePropertyChanged(() => DbConnectionViewModel);
            }
        }

        [XmlIgnore]
        public ICommand SetConnectionCommand
        {
            get => _setConnectionCommand;
            set
            {
                _setConnectionCommand = value;
                RaisePropertyChanged(() => SetConnectionCommand);
            }
        }

        [XmlIgnore]
        public bool ShouldCopyConnection { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Awaitable entry that always takes the dialog path by passing null.
        /// </summary>
        public async Task SetConnection()
        {
            await SetConnectionAsync(null);
        }

        protected internal virtual async void SetConnection(DbConnectionViewModel dbConnectionViewModel)
        {
            await SetConnectionAsync(dbConnectionViewModel);
        }

        private async Task SetConnectionAsync(DbConnectionViewModel dbConnectionViewModel)
        {
            // A given connection is assigned directly, with no dialog.
            if (dbConnectionViewModel != null)
            {
                DbConnectionViewModel = dbConnectionViewModel;
                return;
            }

            // The dialog gets the current connection and the inverse of IsChildWindow. Because of
            // the as cast, a null result or one of another type leaves the connection unchanged.
            var newDBConnectionViewModel = await DialogInvocationHelper.Instance
                .ShowDbConnectionDialog(DbConnectionViewModel, !IsChildWindow) as DbConnectionViewModel;

            if (newDBConnectionViewModel != null)
            {
                DbConnectionViewModel = newDBConnectionViewModel;
            }
        }

        protected virtual bool CanExecuteQuery(string param)
        {
            // Defaults to false, and subclasses override it to allow execution.
            return false;
        }

        protected virtual bool CanSetConnection(DbConnectionViewModel dbConnectionViewModel)
        {
            return true;
        }

        /// <summary>
        /// Empty hook that subclasses override to react to a new connection.
        /// </summary>
        protected virtual void OnDbConnectionChanged()
        {
        }
        #endregion
    }
}
