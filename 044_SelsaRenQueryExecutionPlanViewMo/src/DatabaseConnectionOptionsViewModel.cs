using SelsaRen.Common.Shared;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// ViewModel for database connection options page
    /// </summary>
    public class DatabaseConnectionOptionsViewModel : DialogViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Shows the defaults button for this dialog.
        /// </summary>
        public DatabaseConnectionOptionsViewModel()
        {
            IsDefaultsVisible = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="model"></param>
        public DatabaseConnectionOptionsViewModel(DatabaseConnectionOptionsViewModel model) : this()
        {
            // A null source leaves the property defaults of 15, 7200 and false in place.
            if (model != null)
            {
                ConnectionTimeout = model.ConnectionTimeout;
                ExecutionTimeout = model.ExecutionTimeout;
                EncryptConnection = model.EncryptConnection;
            }
        }

        #endregion

        #region Properties

        #region ConnectionTimeout

        /// <summary>
        /// Get/Set connection timeout
        /// <para>Default: 15</para>
        /// </summary>
        public int ConnectionTimeout { get; set; } = 15;

        #endregion ConnectionTimeout

        #region ExecutionTimeout

        /// <summary>
        /// Get/Set execution timeout
        /// <para>Default: 7200</para>
        /// </summary>
        public int ExecutionTimeout { get; set; } = 7200;// 2 hours

        #endregion ExecutionTimeout
        #region EncryptConnection

        /// <summary>
        /// Get/Set option to encrypt database connection
        /// <para>Default: false</para>
        /// </summary>
        public bool EncryptConnection { get; set; }

        #endregion EncryptConnection
        #endregion Properties

        #region Methods
        /// <summary>
        /// Set default values
        /// </summary>
        /// <param name="obj"></param>
        public override void Defaults(object obj)
        {
            // These values must match the property initializers, or a fresh instance and a reset
            // one would differ.
            ConnectionTimeout = 15;
            ExecutionTimeout = 7200;
            EncryptConnection = false;

            // The properties are auto-properties that raise nothing themselves, so the view is
            // only notified here.
            RaisePropertyChanged("ConnectionTimeout");
            RaisePropertyChanged("ExecutionTimeout");
            RaisePropertyChanged("EncryptConnection");
        }
        #endregion
    }
}
