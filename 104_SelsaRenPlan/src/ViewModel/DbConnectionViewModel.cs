/*
 * Backs the database connection dialog: the user picks a server, an authentication mode, a login
 * and a database, and the view model turns them into SqlClient connection strings. Choosing a
 * server, whether typed or picked from history, runs through SetInstanceName, which cascades
 * through the authentication, username and password setters to restore remembered values and clear
 * the database list. Database names are loaded from the server's master database on a background
 * task. OK validates the fields, reads the password from the view's PasswordBox and test-opens the
 * connection before closing the dialog. SaveHistory merges the current connection into the shared
 * history and writes it as XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using SelsaRen.ExecutionPlanModel.Model;
using SelsaRen.Plan.Helpers;
using SelsaRen.Common.Logging;
using GalaSoft.MvvmLight.Command;

namespace SelsaRen.Plan.ViewModel
{
    public class DbConnectionViewModel : DialogViewModelBase, ICloneable
    {
        #region consts

        /// <summary>
        /// Template for Windows authentication; its placeholders are server, database, connection
        /// timeout and encrypt flag, filled by ConnectionString(string).
        /// </summary>
        private const string CONNECTION_STRING_DATABASE_FORMAT = "Server={0};Database={1};" +
            "Application Name=SelsaRen_Explore;Trusted_Connection=True;Connection Timeout={2};Encrypt={3}";

        /// <summary>
        /// Template for SQL logins; its placeholders are server, database, user, password,
        /// connection timeout and encrypt flag.
        /// </summary>
        private const string CONNECTION_STRING_SQL_AUTHENTICATION_DATABASE_FORMAT = "Server={0};Database={1};" +
             "Trusted_Connection=False;Application Name=SelsaRen_Explore;" +
             "User ID={2};Password={3};Connection Timeout={4};Encrypt={5}";

        private const string HISTORY_FILE_NAME = "DbConnection.xml";

        #endregion

        #region private fields

        private string m_password;
        private string m_username;
        private string m_instanceName;
        private string m_databaseName;
        private string m_authenticationName;
        private bool m_isBusy;
        private bool m_isDatabasesLoaded;


        private ObservableCollection<string> m_AvailableServers;
        private ObservableCollection<string> m_availableDatabases;
        private List<SqlDatabaseInfo> m_databases;
        private static string[] m_uthenticationList = new string[] { "Windows", "SQL Server" };

        private RelayCommand m_cmdLoadAvailableServers;
        private RelayCommand m_cmdLoadAvailableDatabases;
        private DbConnectionHistoryItem m_selectedHistoryItem;
        private bool m_rememberPassword;

        /// <summary>
        /// Created on the first read of History; LoadHistory starts from an empty history, which
        /// SaveHistory then fills and writes out.
        /// </summary>
        private readonly Lazy<DbConnectionHistory> m_history = new Lazy<DbConnectionHistory>(LoadHistory);
        #endregion

        public DbConnectionViewModel() : base()
        {
            // Starts with no server or database, Windows authentication and RememberPassword set;
            // IsDatabasesLoaded is true because no load is running.
            m_instanceName = string.Empty;
            m_databaseName = String.Empty;
            m_authenticationName = "Windows";
            RememberPassword = true;
            m_isDatabasesLoaded = true;

            DatabaseConnectionOptions = new DatabaseConnectionOptionsViewModel();
            m_AvailableServers = new ObservableCollection<string>();
            m_availableDatabases = new ObservableCollection<string>();
            CmdBrowseServer = new RelayCommand(OpenServersBrowser);
            CmdDatabaseOptions = new RelayCommand(OpenDatabaseOptions);
        }

        [XmlIgnore]
        public DbConnectionHistory History
        {
            get
            {
                // Reading the history auto-selects its first entry when the user has neither
                // picked an entry nor typed a server. SetInstanceName stores the selection before
                // it reads History again, so this branch does not run a second time. With an empty
                // history FirstOrDefault gives null, and the setter returns at once because the
                // selection is already null.
                var history = m_history.Value;
                if (SelectedHistoryItem == null && string.IsNullOrEmpty(InstanceName))
                {
                    SelectedHistoryItem = history.Items.FirstOrDefault();
                }

                return history;
            }
        }
        [XmlIgnore]
        public DbConnectionHistoryItem SelectedHistoryItem
        {
            get
            {
                return m_selectedHistoryItem;
            }
            set
            {
                // Only a different object starts the cascade; choosing the same entry again leaves
                // the edited fields alone.
                if (ReferenceEquals(m_selectedHistoryItem, value))
                {
                    return;
                }

                SetInstanceName(value?.Server, value);
            }
        }

        private void SetInstanceName(string value, DbConnectionHistoryItem historyItem)
        {
            // The server and the selection are stored before anything reads History, which keeps
            // the History getter from auto-selecting again.
            m_instanceName = value;
            m_selectedHistoryItem = historyItem;
            RaisePropertyChanged("InstanceName");
            RaisePropertyChanged("SelectedHistoryItem");
            RaisePropertyChanged("AvailableUsernames");

            // Changing the server resets RememberPassword to true before the remembered login is
            // restored.
            RememberPassword = true;
            if (historyItem != null)
            {
                DatabaseName = historyItem.Database;
                // Setting IsSQLAuthSelected runs the AuthenticationName setter, which for SQL
                // logins prefills Username from history and for Windows clears Username and
                // Password. An entry with no User therefore switches to Windows authentication.
                IsSQLAuthSelected = !string.IsNullOrEmpty(historyItem.User);
                Username = historyItem.User;
                // The password is looked up again for this server and user, so it becomes null
                // when no credential matches, replacing any password kept by the Username setter.
                Password = History.Credentials
                    .Where(c => c.Matches(InstanceName, Username))
                    .Select(c => c.Password).FirstOrDefault();
            }
            else
            {
                // A server with no history entry clears the database and falls back to Windows
                // authentication.
                DatabaseName = "";
                IsSQLAuthSelected = false;
            }
            // Emptying the list makes the next LoadDatabasesAsync(false) query the new server
            // instead of showing the previous server's databases.
            AvailableDatabases.Clear();

            RaisePropertyChanged("ConnectionString");
            RaisePropertyChanged("CmdOK");
        }

        public string InstanceName
        {
            get { return m_instanceName; }
            set
            {
                // A typed server that matches a history entry, ignoring case, restores that
                // entry's database and login; otherwise the selection is cleared.
                SetInstanceName(value, History.Items.FirstOrDefault(
                	h => string.Equals(h.Server, value, StringComparison.OrdinalIgnoreCase)));
            }
        }

        [XmlIgnore]
        public bool IsBusy
        {
            get { return m_isBusy; }
            set
            {
                m_isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        [XmlIgnore]
        public bool IsDatabasesLoaded
        {
            get { return m_isDatabasesLoaded; }
            set
            {
                m_isDatabasesLoaded = value;
                RaisePropertyChanged("IsDatabasesLoaded");
            }
        }

        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                RaisePropertyChanged("DatabaseName");
                RaisePropertyChanged("ConnectionString");
                RaisePropertyChanged("CmdOK");
            }
        }

        public string ConnectionString()
        {
            return ConnectionString(DatabaseName);
        }

        public string MasterConnectionString()
        {
            // Points at master so that OpenNewServerConnection can list databases whichever
            // database is chosen.
            var databaseName = "master";
            return ConnectionString(databaseName);
        }

        /// <summary>
        /// Gets connection string using supplied database name
        /// </summary>
        public string ConnectionString(string databaseName)
        {
            // Returns an empty string when no database is given, or when SQL authentication has
            // neither user nor password. Example: Windows authentication, server srv, database
            // Sales, timeout 15 and no encryption give Server=srv;Database=Sales;Application
            // Name=SelsaRen_Explore;Trusted_Connection=True;Connection Timeout=15;Encrypt=False.
            if (!string.IsNullOrEmpty(databaseName))
            {
                if (!IsSQLAuthSelected)
                {

                    return string.Format(
                            CONNECTION_STRING_DATABASE_FORMAT,
                            QuoteConnectionStringValue(InstanceName),
                            QuoteConnectionStringValue(databaseName),
                            DatabaseConnectionOptions.ConnectionTimeout,
                            DatabaseConnectionOptions.EncryptConnection);
                }
                else if (string.IsNullOrEmpty(Username) && string.IsNullOrEmpty(Password))
                {

                    return "";
                }
                else
                {
                    // When only one of user and password is set the string is still built, and the
                    // missing value is formatted as empty.
                    return string.Format(
                        CONNECTION_STRING_SQL_AUTHENTICATION_DATABASE_FORMAT,
                        QuoteConnectionStringValue(InstanceName),
                        QuoteConnectionStringValue(databaseName),
                        QuoteConnectionStringValue(Username),
                        QuoteConnectionStringValue(Password),
                        DatabaseConnectionOptions.ConnectionTimeout,
                        DatabaseConnectionOptions.EncryptConnection);
                }
            }

            else
            {

                return "";
            }
        }

        private static string QuoteConnectionStringValue(string value)
        {
            // Values with no ';', '=', quote or surrounding spaces go in unchanged; others are wrapped
            // in double quotes with inner double quotes doubled, e.g. a"b;c becomes "a""b;c".
            if (string.IsNullOrEmpty(value) || (value.IndexOfAny(new[] { ';', '=', '\'', '"' }) < 0 && value.Trim() == value))
            {
                return value;
            }

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }


        [XmlIgnore]
        public string SqlServerVersion { get; private set; }
        [XmlIgnore]
        public int SqlServerMainVersion
        {
            get
            {
                // Takes the major part of the version reported by the last opened connection, e.g.
                // 13.0.4001 gives 13; the result is -1 when no connection has been opened yet.
                if (!string.IsNullOrEmpty(SqlServerVersion))
                {
                    string[] splittedVersion = SqlServerVersion.Split(new char[] { '.' });
                    if (splittedVersion.Count() > 0)
                    {
                        return Convert.ToInt32(splittedVersion[0]);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
        }

        [XmlIgnore]
        public ObservableCollection<string> AvailableServers
        {
            set
            {
                m_AvailableServers = value;
                RaisePropertyChanged("AvailableServers");
            }
            get
            {
                return m_AvailableServers;
            }
        }
        [XmlIgnore]
        public ObservableCollection<string> AvailableDatabases
        {
            set
            {
                m_availableDatabases = value;
                RaisePropertyChanged("AvailableDatabases");
            }
            get
            {
                return m_availableDatabases;
            }
        }

        [XmlIgnore]
        public List<SqlDatabaseInfo> Databases
        {
            set
            {
                m_databases = value;
                RaisePropertyChanged("Databases");
            }
            get
            {
                return m_databases;
            }
        }

        public DatabaseConnectionOptionsViewModel DatabaseConnectionOptions { get; set; }

        public string AuthenticationName
        {
            get { return m_authenticationName; }
            set
            {
                // The field is set first so that IsSQLAuthSelected below already reflects the new
                // choice.
                m_authenticationName = value;
                if (IsSQLAuthSelected)
                {
                    // For SQL logins the first history entry for this server supplies the user,
                    // which in turn lets the Username setter fill in a stored password. Windows
                    // authentication clears both and resets RememberPassword.
                    Username = History.Items
                        .Where(h => string.Equals(h.Server, InstanceName, StringComparison.OrdinalIgnoreCase))
                        .Select(c => c.User)
                        .FirstOrDefault();
                }
                else
                {
                    Username = "";
                    Password = "";
                    RememberPassword = true;
                }

                RaisePropertyChanged("AuthenticationName");
                RaisePropertyChanged("IsSQLAuthSelected");
                RaisePropertyChanged("ConnectionString");
                RaisePropertyChanged("CmdOK");
            }
        }


        [XmlIgnore]
        public List<string> AuthenticationList
        {
            // Returns a fresh list on each read, so callers cannot alter the shared static array.
            get { return new List<string>(m_uthenticationList); }
        }

        [XmlIgnore]
        public bool IsSQLAuthSelected
        {
            // Derived from AuthenticationName; setting it goes through the AuthenticationName
            // setter and all of its side effects.
            get { return AuthenticationName == "SQL Server"; }
            set { AuthenticationName = value ? "SQL Server" : "Windows"; }
        }
        [XmlIgnore]
        public bool HasValidConnection
        {
            get
            {
                // Checks the same fields in the same order as ValidateData, but silently and
                // without messages.
                if (string.IsNullOrEmpty(InstanceName)) return false;
                if (string.IsNullOrEmpty(DatabaseName)) return false;
                if (IsSQLAuthSelected)
                {
                    if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password)) return false;
                }
                return true;
            }
        }

        public IEnumerable<string> AvailableUsernames
        {
            get
            {
                // Users with stored credentials for the current server, compared ignoring case.
                // The query is deferred, so it reflects the credentials at the time the view
                // enumerates it.
                return History.Credentials
                    .Where(c => string.Equals(c.Server, InstanceName, StringComparison.OrdinalIgnoreCase))
                    .Select(c => c.User);
            }
        }

        public string Username
        {
            get { return m_username; }
            set
            {
                m_username = value;
                // A stored credential for this server and user fills in the password; with no
                // match the current password is left as it is.
                var credentials = History.Credentials.FirstOrDefault(h => h.Matches(InstanceName, value));
                if (credentials != null)
                {
                    Password = credentials.Password;
                }

                RaisePropertyChanged("Username");
                RaisePropertyChanged("ConnectionString");
                RaisePropertyChanged("CmdOK");
            }
        }

        public string Password
        {
            get { return m_password; }
            set
            {
                m_password = value;
                RaisePropertyChanged("Password");
                RaisePropertyChanged("ConnectionString");
                RaisePropertyChanged("CmdOK");
            }
        }

        public bool RememberPassword
        {
            get { return m_rememberPassword; }
            set
            {
                m_rememberPassword = value;
                RaisePropertyChanged("RememberPassword");
            }
        }

        [XmlIgnore]
        public RelayCommand CmdLoadAvailableServers
        {
            get
            {
                // Created on first access and then reused, so the view always binds to the same
                // command instance.
                return m_cmdLoadAvailableServers = m_cmdLoadAvailableServers ?? new RelayCommand(async () =>
                {
                    await LoadServersAsync();
                });
            }
        }

        [XmlIgnore]
        public RelayCommand CmdLoadAvailableDatabases
        {
            get
            {
                return m_cmdLoadAvailableDatabases = m_cmdLoadAvailableDatabases ?? new RelayCommand(async () =>
                {
                    // Passes false so that databases are fetched only when the list is empty.
                    await LoadDatabasesAsync(false);
                });
            }
        }

        public ICommand CmdBrowseServer { get; }
        public ICommand CmdDatabaseOptions { get; }

        private async Task LoadServersAsync()
        {
            var server = await SqlServerInstanceEnumerator.EnumerateLocalAsync();
            // Replacing the whole collection raises a single AvailableServers notification instead
            // of one per item.
            AvailableServers = new ObservableCollection<string>(server);
        }

        /// <summary>
        /// Loads all Server databases
        /// </summary>
        /// <param name="isManualRun">Initiate load databases manually</param>
        public async Task LoadDatabasesAsync(bool isManualRun)
        {
            // Without a server there is nothing to query.
            if (string.IsNullOrEmpty(InstanceName))
            {
                return;
            }

            // A manual run always reloads; otherwise the list is loaded only when it is empty,
            // which SetInstanceName ensures after a server change.
            if (isManualRun || AvailableDatabases.Count == 0)
            {
                // A single placeholder entry is shown while IsDatabasesLoaded is false.
                AvailableDatabases.Clear();
                AvailableDatabases.Add("Loading...");
                IsDatabasesLoaded = false;
                await Task.Run(async () =>
                {
                    await Task.Delay(500);
                    List<string> statuses = new List<string>();
                    // The refresh entry always comes first. Because the list is assigned in
                    // finally, it is shown even when the connection fails.
                    statuses.Add("<Refresh databases>");
                    Databases = new List<SqlDatabaseInfo>();
                    try
                    {
                        using (SqlConnection sqlConnection = OpenNewServerConnection())
                        {
                            if (sqlConnection == null)
                            {
                                throw new Exception();
                            }
                            // Databases with an id below 5 sort first, then the rest; each group
                            // is ordered by name.
                            string query = @"SELECT d.database_id, d.name FROM sys.databases as d order by case when d.database_id<5 then 1 else 2 end, name";
                            SqlCommand sql = new SqlCommand(query, sqlConnection);

                            var sqlReader = sql.ExecuteReader();
                            while (sqlReader.Read())
                            {
                                // Rows with a null id or a null name are skipped; the int id is
                                // narrowed to short for SqlDatabaseInfo.
                                short dbId = sqlReader.IsDBNull(0) ? (short)-1 : (short)sqlReader.GetFieldValue<int>(0);
                                string dbName = sqlReader.IsDBNull(1) ? string.Empty : sqlReader.GetFieldValue<string>(1);

                                if (dbId != -1 && !string.IsNullOrEmpty(dbName))
                                {
                                    statuses.Add(sqlReader[1] as string);
                                    Databases.Add(new SqlDatabaseInfo { DbID = dbId, Name = dbName });
                                }
                            }
                            sqlConnection.Close();
                        }
                    }

                    catch (SqlException ex)
                    {
                        // OpenNewServerConnection logs and rethrows, so its failures land in these
                        // handlers: SQL errors show the server's message,
                        // InvalidOperationException gives a generic input warning, and any other
                        // exception an error dialog.
                        DialogInvocationHelper.Instance.ShowWarningMessage("Connection to the server " + InstanceName + " could not be established. \r\n" + ex.Message, true);
                    }
                    catch (InvalidOperationException)
                    {
                        DialogInvocationHelper.Instance.ShowWarningMessage("Connection failed. Check input data", true);
                    }
                    catch (Exception)
                    {
                        DialogInvocationHelper.Instance.ShowErrorMessage("Connection to the server " + InstanceName + " could not be established. \n The server does not exist or is not accessible");

                    }
                    finally
                    {
                        // Assigning a new collection, instead of filling the old one, raises the
                        // AvailableDatabases notification and removes the Loading placeholder.
                        AvailableDatabases = new ObservableCollection<string>(statuses);
                        IsDatabasesLoaded = true;
                    }
                });
            }
        }

        private void OpenDatabaseOptions()
        {
            // The dialog receives the current options; a null result keeps them unchanged.
            var data = DialogInvocationHelper.Instance.ShowDatabaseConnectionOptionsDialog(DatabaseConnectionOptions);
            if (data != null)
            {
                DatabaseConnectionOptions = data as DatabaseConnectionOptionsViewModel;
            }
        }

        /// <summary>
        /// Try to open connection on master database
        /// </summary>
        private SqlConnection OpenNewServerConnection()
        {
            // Opens against master with the current settings and records the server version for
            // SqlServerMainVersion; on failure the error is logged and rethrown so the caller can
            // report it.
            var server = InstanceName;

            try
            {
               SqlConnection sqlConnection = new SqlConnection(MasterConnectionString());
                sqlConnection.Open();
                SqlServerVersion = sqlConnection.ServerVersion;
                return sqlConnection;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception thrown when trying to open connection on server {0}: {1}", server, ex.Message);
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns null when the connection opens and an error message otherwise; IsBusy is true
        /// while the attempt runs.
        /// </summary>
        private async Task<string> CheckConnection(string password)
        {
            // The password from the view is stored first so that ConnectionString() includes it.
            Password = password;
            using (SqlConnection sqlConnection = new SqlConnection(ConnectionString()))
            {
                IsBusy = true;
                try
                {
                    // With no database ConnectionString() is empty, so a message is returned
                    // without trying to open.
                    if (string.IsNullOrEmpty(DatabaseName))
                    {
                        return "An error ocurred while trying to connect to the specified database.\r\n";
                    }
                    await sqlConnection.OpenAsync();
                    SqlServerVersion = sqlConnection.ServerVersion;
                    sqlConnection.Close();
                    IsBusy = false;
                    return null;
                }
                catch (Exception exception)
                {
                    return string.Format("Cannot connect to '{0}'\n\n{1}", InstanceName, exception.Message);
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        private static DbConnectionHistory LoadHistory()
        {
            return new DbConnectionHistory();
        }

        private void SaveHistory()
        {
            // Entries match on server and database ignoring case, per
            // DbConnectionHistoryItem.Equals, so an existing pair is updated rather than added
            // twice.
            DbConnectionHistoryItem connection = new DbConnectionHistoryItem
            {
                Server = InstanceName,
                Database = DatabaseName,
                UsedTimes = 1,
            };

            if (IsSQLAuthSelected)
            {
                connection.User = Username;
                // The password is stored only when RememberPassword is set; otherwise the
                // credential keeps the user with a null password.
                DbConnectionCredential credentials = new DbConnectionCredential
                {
                    Server = InstanceName,
                    User = Username,
                    Password = RememberPassword ? Password : null
                };

                // An equal credential is replaced in place, otherwise the new one is appended.
                var credIndex = History.Credentials.IndexOf(credentials);
                if (credIndex < 0)
                {
                    History.Credentials.Add(credentials);
                }
                else
                {
                    History.Credentials[credIndex] = credentials;
                }
            }

            var endpointIndex = History.Items.IndexOf(connection);
            if (endpointIndex < 0)
            {
                History.Items.Add(connection);
            }
            else
            {
                // The new entry takes the old count plus one, capped at int.MaxValue: a count of 4
                // becomes 5, and int.MaxValue stays int.MaxValue. Replacing the entry also updates
                // its stored user.
                connection.UsedTimes = Math.Min(History.Items[endpointIndex].UsedTimes, int.MaxValue - 1) + 1;
                History.Items[endpointIndex] = connection;
            }

            try
            {
                // File.Create overwrites any existing file. An exception while writing is caught
                // and ignored, so the in-memory history stays updated even if the file does not.
                using (var stream = File.Create(Path.Combine(ApplicationOptions.OptionsFilePath, HISTORY_FILE_NAME)))
                {
                    var xsz = new XmlSerializer(typeof(DbConnectionHistory));
                    xsz.Serialize(stream, History);
                }
            }
            catch (Exception)
            {
            }
        }

        private bool ValidateData()
        {
            // Stops at the first missing field, in the order server, database, then username and
            // password for SQL logins, and shows one warning for it.
            bool data = true;

            if (string.IsNullOrEmpty(InstanceName))
            {
                DialogInvocationHelper.Instance.ShowWarningMessage("Enter server name", true);
                data = false;
            }
            else if (string.IsNullOrEmpty(DatabaseName))
            {
                DialogInvocationHelper.Instance.ShowWarningMessage("Enter database name", true);
                data = false;
            }
            else if (IsSQLAuthSelected)
            {
                if (string.IsNullOrEmpty(Username))
                {
                    DialogInvocationHelper.Instance.ShowWarningMessage("Enter username", true);
                    data = false;
                }
                else if (string.IsNullOrEmpty(Password))
                {
                    DialogInvocationHelper.Instance.ShowWarningMessage("Enter password", true);
                    data = false;
                }
            }

            return data;
        }

        public override async void OK(object obj)
        {
            // obj must be a FrameworkElement whose name scope holds a PasswordBox called
            // passwordField; the password is read from that control rather than bound.
            PasswordBox passwordBox = (obj as FrameworkElement).FindName("passwordField") as PasswordBox;
            Password = passwordBox.Password;

            if (!ValidateData())
            {
                return;
            }

            // The dialog closes through base.OK only after the test connection succeeds; otherwise
            // the error is shown and the dialog stays open.
            string errorMessage = await CheckConnection(passwordBox.Password);
            if (string.IsNullOrEmpty(errorMessage))
            {
                base.OK(obj);
            }
            else
            {
                DialogInvocationHelper.Instance.ShowErrorMessage(errorMessage);
            }

        }

        public override void Cancel(object obj)
        {
            base.Cancel(obj);
        }

        public string GetCurrentUser()
        {
            if (IsSQLAuthSelected)
            {
                return Username;
            }
            else
            {
                // With Windows authentication the account of the running process is reported.
                return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            }
        }

        public object Clone()
        {
            // Copies the backing fields directly, bypassing the setters, so no history lookup or
            // change notification runs. RememberPassword is always true in the copy, the options
            // are copied through their copy constructor, and the server and database lists are
            // copied item by item. The history selection, Databases and IsBusy are not copied.
            DbConnectionViewModel dbConModel = new DbConnectionViewModel();
            dbConModel.m_password = m_password;
            dbConModel.m_username = m_username;
            dbConModel.m_instanceName = m_instanceName;
            dbConModel.m_databaseName = m_databaseName;
            dbConModel.m_authenticationName = m_authenticationName;
            dbConModel.m_rememberPassword = true;
            dbConModel.SqlServerVersion = SqlServerVersion;
            dbConModel.DatabaseConnectionOptions = new DatabaseConnectionOptionsViewModel(DatabaseConnectionOptions);
            dbConModel.m_availableDatabases.Clear();

            foreach (string availableDatabase in m_availableDatabases)
            {
                dbConModel.m_availableDatabases.Add(availableDatabase);
            }

            dbConModel.m_AvailableServers.Clear();
            foreach (string avaliableServer in m_AvailableServers)
            {
                dbConModel.m_AvailableServers.Add(avaliableServer);
            }


            return dbConModel;
        }

        public override bool Equals(object obj)
        {
            bool result = true;
            DbConnectionViewModel compareModel = obj as DbConnectionViewModel;
            if (compareModel != null)
            {
                // Compares server, database, login, password and authentication mode with ordinal
                // string equality; the connection options and RememberPassword are not compared.
                if (InstanceName != compareModel.InstanceName ||
                    Password != compareModel.Password ||
                    Username != compareModel.Username ||
                    DatabaseName != compareModel.DatabaseName ||
                    AuthenticationName != compareModel.AuthenticationName)
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool CanExecuteCmdOK(object obj)
        {
            // OK is always enabled; missing fields are reported by ValidateData when it is
            // pressed.
            return true;
        }

        public void OpenServersBrowser()
        {
            string server = DialogInvocationHelper.Instance.ShowServerBrowserDialog();
            // An empty or null result leaves the server unchanged.
            if (!string.IsNullOrEmpty(server))
            {
                InstanceName = server;
            }
        }

        /// <summary>
        /// One row from sys.databases, as read by LoadDatabasesAsync.
        /// </summary>
        public class SqlDatabaseInfo
        {
            public short DbID { get; set; }
            public string Name { get; set; }
        }
    }
}
