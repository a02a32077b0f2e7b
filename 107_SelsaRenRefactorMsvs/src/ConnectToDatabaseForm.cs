/*
 * A modal dialog gathers SQL Server connection settings through the embedded connection control
 * and checks them against the server before it closes with OK. The constructor fills the control
 * from the settings it is given. The Connect click copies the control's values back into
 * m_settings, runs the control's own check, then calls ValidateConnection, which calls
 * CheckDatabase, which first calls CheckDatabaseName. Any exception along that path becomes a
 * warning message, and the dialog stays open. The checks may rewrite m_settings.Database, and
 * callers read the result through Settings once the dialog has returned.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Msvs.Properties;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SelsaRen.Refactor.Msvs
{
    public partial class ConnectToDatabaseForm : Form
    {
        /// <summary>
        /// The form edits a new ConnectionSettings built from the argument, not the argument
        /// itself. With a null argument it starts from a default one, so m_settings is never null
        /// for the Connect click or for Settings.
        /// </summary>
        public ConnectToDatabaseForm(ConnectionSettings connectionSettings)
        {
            this.InitializeComponent();

            if (connectionSettings != null)
            {
                this.m_settings = new ConnectionSettings(connectionSettings);

                this.connectToDatabase.ServerName = this.m_settings.ServerName;
                this.connectToDatabase.DatabaseName = this.m_settings.Database;
                this.connectToDatabase.Login = this.m_settings.Login;
                this.connectToDatabase.StoreEncryptedPassword = this.m_settings.StorePassword;
                // Only Windows authentication turns on a trusted connection in the control. Every
                // other authentication type shows as a SQL login.
                this.connectToDatabase.TrustedConnection = connectionSettings.AuthenticationType == AuthenticationType.Windows;

                // The password is passed to the control only when the settings say it is stored.
                if (this.m_settings.StorePassword == true)
                {
                    this.connectToDatabase.Password = this.m_settings.Password;
                }

                this.connectToDatabase.Pooling = connectionSettings.Pooling;
                this.connectToDatabase.Encrypt = connectionSettings.Encrypt;
                this.connectToDatabase.Timeout = connectionSettings.ConnectionTimeout;
                this.connectToDatabase.ExecutionTimeout = connectionSettings.ExecutionTimeout;                                
            }
            else
                this.m_settings = new ConnectionSettings();
        }

        private void ConnectButtonClick(object sender, EventArgs e)
        {
            // Setting None first keeps a modal form open on every early return below. Only the
            // last step sets OK.
            DialogResult = DialogResult.None;

            // Every value is written to m_settings before validation because the checks read
            // m_settings, not the control. So m_settings holds the attempted values even when
            // validation fails or the user later cancels.
            this.m_settings.ServerName = connectToDatabase.ServerName;            
            this.m_settings.Database = connectToDatabase.DatabaseName;
            this.m_settings.AuthenticationType = connectToDatabase.TrustedConnection ? AuthenticationType.Windows : AuthenticationType.SqlAuthentication;
            this.m_settings.Login = connectToDatabase.Login;
            this.m_settings.Password = connectToDatabase.Password;
            this.m_settings.StorePassword = connectToDatabase.StoreEncryptedPassword;
            this.m_settings.Pooling = connectToDatabase.Pooling;
            this.m_settings.Encrypt = connectToDatabase.Encrypt;            
            this.m_settings.ConnectionTimeout = connectToDatabase.Timeout;
            this.m_settings.ExecutionTimeout = connectToDatabase.ExecutionTimeout;                        

            // If the control rejects its own input, the method returns and the dialog stays open
            // without any server round trip.
            if (!this.connectToDatabase.CheckCorrectness(false))
                return;

            string validationString;
            // The WaitingOperation is held only while the server checks run, and the using block
            // disposes it on both the warning return and the normal exit.
            using (WaitingOperation operation = new WaitingOperation(this))
            {
                // A null or empty string means the checks passed. Otherwise the string is the
                // message of the exception raised by CheckDatabase.
                validationString = ValidateConnection();
                if (!string.IsNullOrEmpty(validationString))
                {
                    Messages.ShowWarning(validationString);
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Events

        private void ConnectToDatabaseForm_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.Icon;
        }

        /// <summary>
        /// Cancelling does not undo values already copied into m_settings by an earlier Connect
        /// click.
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion      

        #region Methods

        /// <summary>
        /// When only a server name is given, populates the database name with the server's current database.
        /// </summary>
        private void CheckDatabaseName()
        {
            // The lookup runs only when a server is given and no database is. Example: server
            // "srv" with database "" queries the server, while "srv" with "Sales" returns at once.
            if (!string.IsNullOrEmpty(this.m_settings.Database) || string.IsNullOrEmpty(this.m_settings.ServerName))
                return;
            
            SqlConnection connection = null;
            SqlCommand command = null;
            object val;
            string result = string.Empty;
            try
            {               
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = this.m_settings.ServerName;
                // Database is null or empty here, so no catalog is named and db_name() reports the
                // login's default database.
                builder.InitialCatalog = this.m_settings.Database ?? string.Empty;
                if (this.m_settings.AuthenticationType == AuthenticationType.Windows)
                {
                    builder.IntegratedSecurity = true;
                }
                else
                {
                    builder.UserID = this.m_settings.Login ?? string.Empty;
                    builder.Password = this.m_settings.Password ?? string.Empty;
                }
                string connectionString = builder.ConnectionString;

                // Timeout is added only when it is positive. Otherwise the SqlClient default
                // applies. Example: server "srv", Windows login, 15 gives Data
                // Source=srv;Initial Catalog=;Integrated Security=True;Timeout=15.
                if (this.m_settings.ConnectionTimeout > 0)
                {
                    connectionString += StringUtility.Format(";Timeout={0}", this.m_settings.ConnectionTimeout.ToString(CultureInfo.InvariantCulture));
                }

                connection = new SqlConnection(connectionString);

#pragma warning disable 618
                command = new SqlCommand("SELECT db_name()", connection);
#pragma warning restore 618
     
                connection.Open();
                val = command.ExecuteScalar();
                // When the scalar is null or not a string, result stays empty and Database is set
                // to an empty string.
                if (val == null)
                {
                    LogHelper.LogInformation("Execute Scalar to get db_name() returned null.");
                }
                else if (val is string)
                {
                    LogHelper.LogInformation(StringUtility.Format("Scalar db_name() for {0}", val.ToString()));
                    result = val.ToString();                    
                }
                else
                {
                    LogHelper.LogInformation("Execute scalar returned other than string: " + val.ToString() + " " + val.GetType().Name);
                }

                this.m_settings.Database = result;
            }
            catch (Exception ex)
            {
                // Failures are only logged. Database then stays empty, and CheckDatabase ends with
                // its "not found" exception, because "" never matches a row and differs from the
                // server name.
                LogHelper.LogException("Getting current database name", ex);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                }

                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Connects to master with the same credentials and scans sysdatabases for the requested
        /// name. On a match it stores the server's spelling of the name and runs USE on it, so a
        /// login that cannot open the database fails here. It returns without a message on success
        /// and throws on every failure.
        /// </summary>
        private void CheckDatabase()
        {
            CheckDatabaseName();

            string connectionString = "";
            SqlConnection connection = null;
            SqlCommand command = null;
            SqlDataReader reader = null;
            SqlCommand cmd;

            if (string.IsNullOrEmpty(this.m_settings.ServerName))
                return;

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = this.m_settings.ServerName;
            builder.InitialCatalog = "master";

            if (this.m_settings.AuthenticationType == AuthenticationType.Windows)
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = this.m_settings.Login ?? string.Empty;
                builder.Password = this.m_settings.Password ?? string.Empty;
            }

            connectionString = builder.ConnectionString;

            if (this.m_settings.ConnectionTimeout > 0)
            {
                connectionString += StringUtility.Format(";Timeout={0}", this.m_settings.ConnectionTimeout.ToString(CultureInfo.InvariantCulture));
            }

            try
            {
                connection = new SqlConnection(connectionString);

#pragma warning disable 618
                command = new SqlCommand("select name from master..sysdatabases", connection);
#pragma warning restore 618

                connection.Open();

                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // A row matches when the name compares equal as typed. It also matches when
                    // the name is longer than two characters, starts with a quote or "[", and the
                    // text between its first and last characters compares equal. Example:
                    // "[Sales]" gives Substring(1, 5) = "Sales".
                    if (StringUtility.Compare(this.m_settings.Database, reader["name"].ToString(), true) == 0
                        || ((this.m_settings.Database.Length > 2
                            && StringUtility.Compare(this.m_settings.Database.Substring(1, this.m_settings.Database.Length - 2), reader["name"].ToString(), true) == 0)
                            && (this.m_settings.Database[0] == '\'' || this.m_settings.Database[0] == '[')))
                    {
                        // The stored name becomes the catalog's own spelling, with no brackets or
                        // quotes, so later connection strings use the bare name.
                        this.m_settings.Database = reader["name"].ToString();                        

                        try
                        {
                            // The reader must be closed before the same connection runs another
                            // command, since a SqlConnection allows one open reader unless
                            // multiple active result sets are enabled.
                            if (reader != null)
                                reader.Close();

                            string dbName = GetReservedToken(this.m_settings.Database);

                            // Names with brackets or double quotes, or a leading digit, are quoted
                            // by the server's QUOTENAME, which doubles any closing bracket.
                            // Example: "a]b" becomes "[a]]b]". If that call fails, the
                            // GetReservedToken result is kept.
                            if (this.m_settings.Database.Contains("[") || this.m_settings.Database.Contains("]") || this.m_settings.Database.Contains("\"") ||
                                Regex.IsMatch(this.m_settings.Database.Substring(0,1), "^\\d+$"))
                            {
                                try
                                {
                                    cmd = new SqlCommand("Select QUOTENAME(@name)", connection);
                                    cmd.Parameters.AddWithValue("@name", this.m_settings.Database);
                                    dbName = cmd.ExecuteScalar().ToString();
                                }
                                catch { }
                            }

#pragma warning disable 618
                            cmd = new SqlCommand(StringUtility.Format("USE {0}", dbName), connection);
#pragma warning restore 618
                            
                            cmd.ExecuteNonQuery();

                            if (connection != null)
                            {
                                connection.Close();
                                connection.Dispose();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only the message is carried on. The outer catch logs it and rethrows
                            // it, and ValidateConnection shows it to the user.
                            throw new Exception(ex.Message);
                        }


                        // Returning after the first match still runs the finally block, which
                        // closes the reader and connection again.
                        return;
                    }
                }

                // With no matching row, the method throws unless the database name equals the
                // server name. Example: server "srv" with Database "" throws.
                if (this.m_settings.Database != this.m_settings.ServerName)
                {
                    throw new Exception("Database could not be checked because database was not found in master sysdatabases table.");
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Checking database", ex);
                // The rethrow is needed because ValidateConnection turns exceptions into the
                // warning text. Without it, a failed check would count as success.
                throw;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (command != null)
                {
                    command.Dispose();
                }

                if (connection != null)
                {
                    connection.Close();
                    connection.Dispose();
                }
            }           
        }

        /// <summary>
        /// Any of these characters in a database name makes GetReservedToken wrap the name in
        /// brackets.
        /// </summary>
        private static char[] m_specialChars = new char[]
            { 
                ' ', '%', '^', '!', '~', '&', '*', '(',
                ')', '[', ']', '+', '-', '|', '\\', '/', 
                '=', '<', '>', ',', '.', '?', '\'', ':', 
                ';', '`', '\"', '{', '}'
            };        

        /// <summary>
        /// Returns the name unchanged when it is already bracketed or needs no quoting. It wraps
        /// the name in brackets when it starts with "@" or "$", contains a special character, or
        /// starts with a digit. Examples: "Sales" stays "Sales", "My DB" becomes "[My DB]", and
        /// "2020db" becomes "[2020db]". Inner brackets are not doubled here, which is why
        /// CheckDatabase turns to QUOTENAME for names containing brackets.
        /// </summary>
        private string GetReservedToken(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            if (name.StartsWith("[") && name.EndsWith("]"))
                return name;

            if (name.StartsWith("@") || name.StartsWith("$"))
            {
                return StringUtility.Format("[{0}]", name);
            }

            foreach (char c in m_specialChars)
            {
                if (name.IndexOf(c) >= 0)
                {
                    return StringUtility.Format("[{0}]", name);
                }
            }

            int parsedInt;
            if (int.TryParse(name.Substring(0, 1), out parsedInt))
            {
                return StringUtility.Format("[{0}]", name);
            }

            return name;
        }

        /// <summary>
        /// Any exception from the checks becomes its message, and null means the connection passed.
        /// </summary>
        private string ValidateConnection()
        {          
            try
            {
                this.CheckDatabase();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return null;
        }
      
        #endregion

        #region Properties

        /// <summary>
        /// This is the object the form edited, so after an OK result it holds the validated values
        /// and any database name the checks rewrote.
        /// </summary>
        public ConnectionSettings Settings
        {
            get { return this.m_settings; }
        }

        #endregion

        #region Private fields
        private readonly ConnectionSettings m_settings;
        private string m_helpLink;

        #endregion

        /// <summary>
        /// The title-bar help button and a help request such as F1 both open the same help link.
        /// </summary>
        private void ConnectToDatabaseForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Helper.ShowHelp(m_helpLink);
        }

        private void ConnectToDatabaseForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Helper.ShowHelp(m_helpLink);
        }
    }
}
