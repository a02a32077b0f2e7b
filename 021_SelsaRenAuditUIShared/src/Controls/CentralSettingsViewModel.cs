/*
 * Runs a progress dialog that either loads the existing central instance settings or installs a
 * central instance together with its repository database. The constructor sets retrieval mode and
 * shows ProgressForm. Through IProgressInfo, the form calls InitializeSteps and then StartWork,
 * which branches on m_progressMode to GetConfigurationData or to the parameterless SetupCentral.
 * The SetupCentral overload that takes arguments stores server, location, port and agent settings
 * in fields, switches the mode and shows the dialog again. The repository database credentials
 * come only from a successful sysadmin check, so CheckCCrdConnection has to succeed before setup
 * for them to be set.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Installer;
using SelsaRen.Audit.Crd.Api;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Ssc;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    public class CentralSettingsViewModel : IProgressInfo
    {
        public const string DEFAULT_LOCATION = "<default>";
        /// <summary>
        /// When settings are loaded from an existing instance, Password is set to this value, and
        /// ExtractPassword turns it back into null, so the agent never receives the literal
        /// asterisks.
        /// </summary>
        private const string UNCHANGED_PASSWORD = "********";

        /// <summary>
        /// Created by the SetupCentral overload with arguments and shared by every ExecuteInstaller
        /// call, which rewrites its ServiceArgs for each mode.
        /// </summary>
        private RemoteAgent m_agent;
        /// <summary>
        /// Four quoted values: server, temp folder, extracted central server name and port; test
        /// mode prefixes them with "--test ".
        /// </summary>
        private string m_centralArgs;
        /// <summary>
        /// This field and the two below hold the credentials from the last successful sysadmin
        /// check, and GetCrdConnectionString and InstallCrd read them.
        /// </summary>
        private string m_crdInstallPassword;
        private string m_crdInstallUsername;
        private bool m_crdInstallWindowsAuthentication;
        private string m_crdLocation;
        private bool m_forceArchive;
        private IWin32Window m_owner;
        private int m_port;
        /// <summary>
        /// Decides which work StartWork runs and which step list InitializeSteps returns.
        /// </summary>
        private ProgressMode m_progressMode;
        private string m_sqlServerName;

        public CentralSettingsViewModel(IWin32Window owner)
        {
            m_owner = owner;

            // The mode is set before the dialog is shown so that StartWork branches to
            // GetConfigurationData, which fills the public properties.
            m_progressMode = ProgressMode.RetrieveCentralConfig;
            ProgressForm.ShowProgress(m_owner, this);
        }

        /// <summary>
        /// Either the user's entry or UNCHANGED_PASSWORD after an existing configuration has been
        /// loaded.
        /// </summary>
        public string Password { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Used by SetupCentral to advance steps and handed to each PermanentAgentInstaller.
        /// </summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        public string SqlServer { get; set; }

        public string TempFolder { get; set; }

        public string Username { get; set; }

        public void CancelWork()
        {
        }

        /// <summary>
        /// Check the specified user has access to the specified SQL Server.
        /// We only consider sysadmin as enough for having access.
        /// </summary>
        /// <param name="sqlServerName">Name of the SQL server.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>Empty string if the user has access, error message if not.</returns>
        public string CheckCCrdConnection(string sqlServerName, string username, string password)
        {
            // reset credentials
            m_crdInstallUsername = string.Empty;
            m_crdInstallPassword = string.Empty;

            string result = string.Empty;
            // first try with current user, then with specified
            if (string.IsNullOrEmpty(CheckUserIsSysAdmin(sqlServerName)))
                return string.Empty;

            // The first attempt above used the current identity with no username, so its error is
            // dropped. This attempt passes the given account, which CheckUserIsSysAdmin
            // impersonates because the username is not empty, and only this attempt's message is
            // returned.
            if (string.IsNullOrEmpty(result = CheckUserIsSysAdmin(sqlServerName, windowsAuthentication: true, username: username, password: password)))
                return string.Empty;
            return result;
        }

        /// <summary>
        /// Check the specified user has access to the specified SQL Server.
        /// We only consider sysadmin as enough for having access.
        /// Supports accounts running on other machines with Windows authentication.
        /// </summary>
        /// <param name="sqlServerName">Name of the SQL server.</param>
        /// <param name="windowsAuthentication">if set to <c>true</c> windows authentication is used.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>Empty string if the user has access, error message if not.</returns>
        public string CheckUserIsSysAdmin(string sqlServerName, bool windowsAuthentication = true, string username = null, string password = null)
        {
            // impersonate Windows accounts running on other machines only
            if (windowsAuthentication && !string.IsNullOrEmpty(username))
            {
                // Item1 is the user name and Item2 the domain, the same split that SetupCentral
                // uses for the agent account.
                var fullUsername = Credentials.SplitUsername(username);
                using (var impersonator = new SelsaRen.Audit.UI.Shared.Classes.Impersonator(fullUsername.Item1, fullUsername.Item2, password))
                {
                    // If impersonation failed, its message is returned and no SQL check runs.
                    if(String.IsNullOrEmpty(impersonator.ErrorMessage))
                        return CheckUserIsSysAdminInternal(sqlServerName, windowsAuthentication, username, password);

                    return impersonator.ErrorMessage;
                }
            }
            
            // Without a Windows username there is no impersonation, so the check uses the current
            // identity or, with SQL authentication, the given login.
            return CheckUserIsSysAdminInternal(sqlServerName, windowsAuthentication, username, password);
        }

        /// <summary>
        /// Actual check of the specified user for sysadm rights.
        /// </summary>
        public string CheckUserIsSysAdminInternal(string sqlServerName, bool windowsAuthentication, string username, string password)
        {
            try
            {
                // test the connection
                var builder = new SqlConnectionStringBuilder();
                builder.DataSource = sqlServerName;
                // With integrated security the username and password stay out of the connection
                // string, and the connection runs as the current, possibly impersonated, thread
                // identity.
                builder.IntegratedSecurity = windowsAuthentication;
                if (!windowsAuthentication)
                {
                    builder.UserID = username;
                    builder.Password = password;
                }

                builder.InitialCatalog = "master";
                builder.ApplicationName = "SelsaRen Audit";

                using (var connection = new SqlConnection(builder.ToString()))
                {
                    connection.Open();

                    // only sysadmin can install CRD
                    string query = "SELECT IS_SRVROLEMEMBER('sysadmin') AS Result";
                    // Only the exact text "1" counts as sysadmin; any other result falls through
                    // to the error message. On success, the credentials that worked are stored for
                    // the later database install.
                    if (new SqlCommand(query) { Connection = connection }.ExecuteScalar().ToString().Equals("1"))
                    {
                        m_crdInstallWindowsAuthentication = windowsAuthentication;
                        m_crdInstallUsername = username;
                        m_crdInstallPassword = password;
                        return string.Empty;
                    }
                }
            }
            catch
            {
            }

            // A failed connection, a failed query and a missing sysadmin role all produce this
            // same message, formatted with the server name.
            return string.Format(GuiStrings.CredentialsInsuficiantRightsForSqlServer, string.Format("{0}", sqlServerName));
        }

        /// <summary>
        /// Picks the ready fixed drive with the most free space and returns a fixed subfolder on
        /// it, but only when that drive is not the one holding CommonApplicationData. For example,
        /// with C: (system, 50 GB free) and D: (200 GB free) it returns a folder on D:, while if C:
        /// has the most space the default folder is used.
        /// </summary>
        public string GetBestTempPath()
        {
            try
            {
                string drive = "";
                // Starting at zero means a drive with no free space is never picked, and on equal
                // free space the earlier drive is kept.
                long freeSpace = 0;
                foreach (DriveInfo di in DriveInfo.GetDrives())
                {
                    // Errors are caught per drive, so one unreadable drive is skipped without
                    // abandoning the search.
                    try
                    {
                        if (!di.IsReady || di.DriveType != DriveType.Fixed)
                            continue;

                        if (freeSpace < di.TotalFreeSpace)
                        {
                            drive = di.Name;
                            freeSpace = di.TotalFreeSpace;
                        }
                    }
                    catch
                    {
                    }
                }

                if (!string.IsNullOrWhiteSpace(drive))
                {
                    var sysDrive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                    // Both values are drive roots in the same form, compared without regard to
                    // case.
                    if (string.Compare(drive, sysDrive, true) != 0)
                        return Path.Combine(drive, @"SelsaRen\SelsaRenAudit");
                }
            }
            catch
            {
            }

            return SelsaRen.Audit.AuditFileSystem.DefaultFolder;
        }

        /// <summary>
        /// Combines the server stored by SetupCentral with the credentials from the last successful
        /// sysadmin check, on the fixed repository database.
        /// </summary>
        public string GetCrdConnectionString()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = m_sqlServerName;
            builder.InitialCatalog = "SelsaRenCrd";
            builder.IntegratedSecurity = m_crdInstallWindowsAuthentication;
            if (!m_crdInstallWindowsAuthentication)
            {
                builder.UserID = m_crdInstallUsername;
                builder.Password = m_crdInstallPassword;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// The five setup entries follow the order of the stages in the parameterless SetupCentral.
        /// </summary>
        public List<string> InitializeSteps()
        {
            return (m_progressMode == ProgressMode.RetrieveCentralConfig)
                    ? new List<string> { "Retrieving central data" }
                    : new List<string> { "Copying files", "Testing settings",
                                         "Installing central repository database", "Installing central instance", "Saving configuration" };
        }

        public bool SetupCentral(string sqlServer, string port, string username, string password, string tempFolder,
                                 string crdLocation, bool forecArchive)
        {
            m_progressMode = ProgressMode.SetupCentral;
            m_sqlServerName = sqlServer;
            m_crdLocation = crdLocation;
            m_forceArchive = forecArchive;
            // A port that does not parse leaves m_port at 0.
            int.TryParse(port, out m_port);

            m_agent = AuditingInstanceInstaller.GetCentralAgentForCopyOnly();
            string centralServer = Misc.ExtractServerName(sqlServer);
            m_centralArgs = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\"", sqlServer, tempFolder, centralServer, m_port);
            // Every ExecuteInstaller call overwrites this value again before it runs.
            m_agent.Configuration.ServiceArgs = m_centralArgs;
            var fullUsername = Credentials.SplitUsername(username);
            m_agent.Configuration.Username = fullUsername.Item1;
            m_agent.Configuration.Domain = fullUsername.Item2;
            // The account is split into user and domain. The placeholder password becomes null.
            m_agent.Configuration.Password = ExtractPassword(password);

            return ProgressForm.ShowProgress(m_owner, this) == DialogResult.OK;
        }

        /// <summary>
        /// Runs the stages in order and returns false at the first failed installer stage, skipping
        /// the rest.
        /// </summary>
        public bool SetupCentral()
        {
            if (!ExecuteInstaller(PermanentAgentInstaller.InstallerMode.CopyFiles))
                return false;
            ProgressUpdate.StartStep(0);

            if (!ExecuteInstaller(PermanentAgentInstaller.InstallerMode.TestCentral))
                return false;
            ProgressUpdate.StartStep(0);

            // InstallCrd rethrows exceptions, so a database failure leaves this method as an
            // exception rather than as false.
            if (!InstallCrd())
                return false;
            ProgressUpdate.StartStep(0);

            if (!ExecuteInstaller(PermanentAgentInstaller.InstallerMode.SetupCentral))
                return false;
            ProgressUpdate.StartStep(0);

            // The central server and port are saved only after all four stages have succeeded.
            CentralConfig.Instance.SetCentralConfig(Misc.ExtractServerName(m_sqlServerName), m_port);
            
            return true;
        }

        public bool StartWork()
        {
            switch (m_progressMode)
            {
                case ProgressMode.RetrieveCentralConfig:
                    return GetConfigurationData();
                case ProgressMode.SetupCentral:
                    return SetupCentral();
                default:
                    return false;
            }
        }

        private bool ExecuteInstaller(PermanentAgentInstaller.InstallerMode mode)
        {
            // A new installer is made for each mode, and all of them share m_agent.
            var installer = new PermanentAgentInstaller(m_sqlServerName, m_agent, mode);
            installer.ProgressUpdate = ProgressUpdate;

            string extra = "";
            if (mode == PermanentAgentInstaller.InstallerMode.TestCentral)
            {
                extra = string.Format("{0} ", "--test");
                installer.ErrorCodeToMessage += InstallHelpers.ErrorCodeToMessage;

                // Converts seconds to milliseconds, so 30 becomes 30000.
                installer.TestTimeout = ApplicationOptions.Instance.InstanceResponseTimeout * 1000;
                // 0 wait time equals no timeout
                if (installer.TestTimeout == 0)
                    installer.TestTimeout = Int32.MaxValue;
            }
            // Rewritten on every call so that the test flag is present only in test mode.
            m_agent.Configuration.ServiceArgs = extra + m_centralArgs;
            return installer.StartWork();
        }

        /// <summary>
        /// An ordinal comparison: only the exact placeholder maps to null, and anything else,
        /// including an empty string, is passed through.
        /// </summary>
        private string ExtractPassword(string password)
        {
            if (string.Compare(password, UNCHANGED_PASSWORD) != 0)
                return password;
            return null;
        }

        /// <summary>
        /// Reads the central instance's service configuration from the local machine and parses
        /// temp folder, server and port from its service arguments. A null result or any exception
        /// falls back to defaults: current user, empty password and server, the best temp path and
        /// port 64561. Both paths return true.
        /// </summary>
        private bool GetConfigurationData()
        {
            try
            {
                var ctrl = new SscController(Environment.MachineName);
                var info = ctrl.GetServiceConfiguration(AuditingInstanceInstaller.GetSscCentralInstanceId());
                if (info != null)
                {
                    Username = info.Username;
                    if (!string.IsNullOrWhiteSpace(info.Domain))
                        Username = info.Domain + @"\" + Username;
                    Password = UNCHANGED_PASSWORD;
                    TempFolder = AuditingInstanceInstaller.ExtractTempFolderFromArgs(info.ServiceArgs);
                    SqlServer = AuditingInstanceInstaller.ExtractSqlServerFromArgs(info.ServiceArgs);
                    Port = AuditingInstanceInstaller.ExtractPortFromArgs(info.ServiceArgs);

                    return true;
                }
            }
            catch
            {
            }
            Username = Environment.UserName;
            Password = "";

            SqlServer = "";
            TempFolder = GetBestTempPath();
            Port = 64561;

            return true;
        }

        private bool InstallCrd()
        {
            // Impersonates only for a Windows account with an explicit username; otherwise the
            // install runs as the current identity or uses the SQL login in the connection string.
            if (m_crdInstallWindowsAuthentication &&  !string.IsNullOrEmpty(m_crdInstallUsername))
            {
                var fullUsername = Credentials.SplitUsername(m_crdInstallUsername);
                using (new Impersonator(fullUsername.Item1, fullUsername.Item2, m_crdInstallPassword))
                {
                    return InstallCrdInternal();
                }
            }

            return InstallCrdInternal();
        }

        private bool InstallCrdInternal()
        {
            try
            {
                var connString = GetCrdConnectionString();

                string archiveFile = null;
                // The DEFAULT_LOCATION text means no archive file, so null is passed.
                if (string.Compare(m_crdLocation, DEFAULT_LOCATION) != 0)
                    archiveFile = m_crdLocation;

                CrdInstaller.DeployNewCrdOrUpgrade(connString, archiveFile, m_forceArchive);
                return true;
            }
            catch(Exception ex)
            {
                // The exception is logged and then rethrown to the caller.
                Logger.Exception(ex);
                throw;
            }
        }

        private enum ProgressMode
        {
            RetrieveCentralConfig,
            SetupCentral
        }
    }
}
