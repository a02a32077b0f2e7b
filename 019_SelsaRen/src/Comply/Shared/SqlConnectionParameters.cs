/*
 * Holds editable SQL Server connection settings that stay in step with an inner
 * SqlConnectionStringBuilder and raise change notifications for binding. Each setter goes through
 * OnConnectionParameterChanged, which clears the previous test result, copies the changed value
 * into the builder and announces a new ConnectionString. Check runs a test query on a separate
 * task and records whether the target database holds at least one row in the queried table.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Shared
{
    public class SqlConnectionParameters : NotifyPropertyChanged<SqlConnectionParameters>
    {
        private string m_server;
        private string m_database;
        private bool m_windowsAuthentication;
        private string m_username;
        private string m_password;
        private bool m_isTestSuccess;
        private string m_testStatus;

        /// <summary>
        /// Assigning the properties from the parsed builder writes each value back into the same
        /// builder; if the string uses integrated security, setting WindowsAuthentication also
        /// strips any User ID and Password keys.
        /// </summary>
        public SqlConnectionParameters(string connectionString)
        {
            SqlBuilder = new SqlConnectionStringBuilder(connectionString);

            Server = SqlBuilder.DataSource;
            Database = SqlBuilder.InitialCatalog;
            WindowsAuthentication = SqlBuilder.IntegratedSecurity;
            if (!WindowsAuthentication)
            {
                Username = SqlBuilder.UserID;
                Password = SqlBuilder.Password;
            }

            OnPropertyChanged(p=>p.ConnectionString);
        }

        private void ResetTestStatus()
        {
            TestStatus = "";
            IsTestSuccess = false;
        }

        public string Server 
        {
            get
            {
                return m_server;
            }

            set
            {
                m_server = value;
                OnConnectionParameterChanged(p => p.Server);
            }
        }

        public string Database
        {
            get
            {
                return m_database;
            }

            set
            {
                m_database = value;
                OnConnectionParameterChanged(p => p.Database);
            }
        }

        public bool WindowsAuthentication 
        {
            get
            {
                return m_windowsAuthentication;
            }

            set
            {
                m_windowsAuthentication = value;
                OnConnectionParameterChanged(p => p.WindowsAuthentication);
            }
        }

        public string Username
        {
            get
            {
                return m_username;
            }

            set
            {
                m_username = value;
                OnConnectionParameterChanged(p => p.Username);
            }
        }

        public string Password
        {
            get
            {
                return m_password;
            }

            set
            {
                m_password = value;
                OnConnectionParameterChanged(p => p.Password);
            }
        }
        
        private void OnConnectionParameterChanged(System.Linq.Expressions.Expression<Func<SqlConnectionParameters, object>> expression) {
            // Any parameter change invalidates an earlier successful test.
            ResetTestStatus();

            OnPropertyChanged(expression);
            // Username and password reach the builder only under SQL authentication; with Windows
            // authentication they change the properties but not the connection string.
            if (WindowsAuthentication == false)
            {
                if (Meta.GetName(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Password))
                {
                    SqlBuilder.Password = Password;
                }

                if (Meta.GetName(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Username))
                {
                    SqlBuilder.UserID = Username;
                }
            }

            // Switching to Windows authentication clears both credentials; those nested setter
            // calls re-enter this method, skip the builder because WindowsAuthentication is
            // already true, and the keys are then removed explicitly.
            if (Meta.GetName(expression) == Meta.GetName<SqlConnectionParameters>(p => p.WindowsAuthentication))
            {
                SqlBuilder.IntegratedSecurity = WindowsAuthentication;
                if (WindowsAuthentication)
                {
                    Username = String.Empty;
                    Password = String.Empty;

                    SqlBuilder.Remove("User ID");
                    SqlBuilder.Remove("Password");
                }
            }

            if (Meta.GetName(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Server))
            {
                SqlBuilder.DataSource = Server;
            }

            if (Meta.GetName(expression) == Meta.GetName<SqlConnectionParameters>(p => p.Database))
            {
                SqlBuilder.InitialCatalog = Database;
            }

            // Raised after every setter call, including the nested credential clears, so bound
            // views refresh the connection string.
            OnPropertyChanged(p=>p.ConnectionString);
        }

        /// <summary>
        /// Replacing or editing the builder directly bypasses the setters, so the properties and
        /// notifications are not updated.
        /// </summary>
        public SqlConnectionStringBuilder SqlBuilder { get; set; }

        public string ConnectionString 
        { 
            get
            {
                return SqlBuilder.ConnectionString; 
            }
        }

        public bool IsTestSuccess
        {
            get { return m_isTestSuccess; }
            set
            {
                m_isTestSuccess = value;
                OnPropertyChanged(p=>p.IsTestSuccess);
            }
        }

        public string TestStatus
        {
            get { return m_testStatus;}
            set
            {
                m_testStatus = value;
                OnPropertyChanged(p=>p.TestStatus);
            }
        }

        /// <summary>
        /// Clears IsTestSuccess first, then runs ConnectToCrd on a separate task; any exception
        /// becomes a false result carrying the exception message instead of propagating to the
        /// caller.
        /// </summary>
        public async Task<Tuple<bool, string>> Check() 
        {
            IsTestSuccess = false;
            var task = Task.Factory.StartNew(() => {
                try {
                    return ConnectToCrd();
                } catch (Exception e) {
                    return new Tuple<bool, string>(false, "Failed to open a connection to the data source: " + e.Message);
                }
            });
            var result = await task;
            return result;
        }

        /// <summary>
        /// The database counts as valid only when the count is positive; an empty table yields
        /// "Database is invalid". Only success sets IsTestSuccess, so a failure leaves the false
        /// value set by Check.
        /// </summary>
        private Tuple<bool, string> ConnectToCrd()
        {
            const string sql = "SELECT COUNT(*) FROM SelsaRen.CentralRepository#Var";
            var n = SqlHelper.GetInt(this.ConnectionString, sql);

            if (n > 0)
            {
                IsTestSuccess = true;
                return new Tuple<bool, string>(true, "Connection parameters are valid");
            }
            else
            {
                return new Tuple<bool, string>(false, "Database is invalid");
            }
        }
    }
}
