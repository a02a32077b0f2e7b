/*
 * Holds the connection timeout, execution timeout and encryption flag shown in the database
 * options dialog; the copy constructor gives the dialog its own instance and Defaults restores the
 * starting values.
 */
using System.Windows;

namespace SelsaRen.Plan.ViewModel
{
    public class DatabaseConnectionOptionsViewModel : DialogViewModelBase
    {
        private const int CONNECTION_TIMEOUT_DEFAULT = 15;
        public int ExecutionTimeout { get; set; }
        public bool EncryptConnection { get; set; }
        public int ConnectionTimeout { get; set; } = CONNECTION_TIMEOUT_DEFAULT;

        public DatabaseConnectionOptionsViewModel()
        {
            IsDefaultsVisible = Visibility.Visible;
        }

        /// <summary>
        /// A null source keeps the starting values: connection timeout 15, execution timeout 0 and
        /// no encryption.
        /// </summary>
        public DatabaseConnectionOptionsViewModel(DatabaseConnectionOptionsViewModel model) : this()
        {
            if (model != null)
            {
                ConnectionTimeout = model.ConnectionTimeout;
                ExecutionTimeout = model.ExecutionTimeout;
                EncryptConnection = model.EncryptConnection;
            }
        }

        public override void Defaults(object obj)
        {
            ConnectionTimeout = CONNECTION_TIMEOUT_DEFAULT;
            ExecutionTimeout = 0;
            EncryptConnection = false;

            // The auto-properties raise no change events themselves, so the reset announces each
            // one for bound controls.
            RaisePropertyChanged("ConnectionTimeout");
            RaisePropertyChanged("ExecutionTimeout");
            RaisePropertyChanged("EncryptConnection");
        }
    }
}
