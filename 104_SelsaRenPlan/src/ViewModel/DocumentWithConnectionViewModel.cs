using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using SelsaRen.Plan.Helpers;
using GalaSoft.MvvmLight.Command;
using SelsaRen.Plan.DataModel;
using System.Threading;
using SelsaRen.Plan.Messages;
using SelsaRen.Common.Logging;
using SelsaRen.Common.CommonLib2;

namespace SelsaRen.Plan.ViewModel
{
    /// <summary>
    /// A documents with a specified connection, used mainly for
    /// sharing db connection between all documents.
    /// </summary>
    public class DocumentWithConnectionViewModel : DocumentViewModel
    {
        private ICommand _setConnectionCommand;

        [XmlIgnore]
        public DbConnectionViewModel DbConnectionViewModel
        {
            get
            {
                return _dbConnectionViewModel;
            }
            set
            {
                // The field is assigned before OnDbConnectionChanged so overrides read the new
                // connection.
                _dbConnectionViewModel = value;
                OnDbConnectionChanged();
                // Notification follows the hook, so anything the hook changes is already in place
                // when bindings refresh.
                RaisePropertyChanged(() => DbConnectionViewModel);
            }
        }

        public bool ShouldCopyConnection { get; set; }

        [XmlIgnore]
        public ICommand SetConnectionCommand
        {
            get
            {
                return _setConnectionCommand;
            }
            set
            {
                _setConnectionCommand = value;
                RaisePropertyChanged(() => SetConnectionCommand);
            }
        }

        /// <summary>
        /// The reason for this workaround;
        /// even though property changes were handled and 'DbConnectionViewModel' was raised, 
        /// UI wasn't updated until the value changes again
        /// </summary>
        private DbConnectionViewModel _dbConnectionViewModel = new DbConnectionViewModel();

        /// <summary>
        /// A token used to interrupt query execution
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();

        public DocumentWithConnectionViewModel()
        {
            SetConnectionCommand = new RelayCommand<DbConnectionViewModel>(SetConnection, CanSetConnection);
        }

        /// <summary>
        /// False in the base class, and the constructor does not pass it to any command; derived
        /// documents use it when they build their own commands.
        /// </summary>
        protected virtual bool CanExecuteQuery(string param)
        {
            return false;
        }
        
        /// <summary>
        /// Sets connection from connection dialog
        /// </summary>
        /// <param name="dbConnectionViewModel">
        /// A connection from a connection and in this case - the connection dialog won't be shown;
        /// or
        /// the dialog itself is about to be loaded
        /// </param>
        public virtual void SetConnection(DbConnectionViewModel dbConnectionViewModel)
        {
            // A supplied connection is applied directly and no dialog is shown.
            if (dbConnectionViewModel != null)
            {
                DbConnectionViewModel = dbConnectionViewModel;
                return;
            }

            // With no connection supplied, the dialog opens on the current connection; a null or
            // non-DbConnectionViewModel result leaves the connection unchanged.
            var connectionViewModel = DialogInvocationHelper.Instance.ShowDbConnectionDialog(DbConnectionViewModel) as DbConnectionViewModel;
            if (connectionViewModel != null)
            {
                DbConnectionViewModel = connectionViewModel;
            }
        }

        protected virtual bool CanSetConnection(DbConnectionViewModel dbConnectionViewModel)
        {
            return true;
        }

        /// <summary>
        /// Used for derived classes to perform some actions
        /// when DbConnection view model property is changed
        /// </summary>
        protected virtual void OnDbConnectionChanged()
        {            
        }
    }
}
