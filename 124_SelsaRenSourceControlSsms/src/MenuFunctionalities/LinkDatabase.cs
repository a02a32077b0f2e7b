/*
 * Runs the flow that links the selected database to source control from SSMS. ShowWizard first
 * works out which model the database is already in (shared, dedicated or none) through SMO and SQL
 * queries against sys.triggers and sys.extended_properties, then checks the login's permissions;
 * if either step stops the flow, a message has already been shown and null is returned. Otherwise
 * it opens SourceControlWizard, prepared with the last connection, supported types and a data
 * folder path, and on OK saves the chosen connection to application options and registers a new
 * DatabaseMappingInfo. m_sqlDataContext, m_dbInDevelopmentModel, m_permissions and m_allDatabases
 * are filled during the checks and read afterwards by the wizard and its permission callback.
 */
using System;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.SourceControl.SC.Cache;
using System.Net;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using CommonResource = SelsaRen.Common.SC.Properties.Resource;

namespace SelsaRen.SourceControl.Ssms.MenuFunctionalities
{
    /// <summary>
    /// Works for one session; each instance opens its own SMO Server from that session's connection
    /// string.
    /// </summary>
    class LinkDatabase
    {
        #region Fields
        // DATA FOLDER
        const string DATA_FOLDER = "Data";

        // TRIGGERS
        const string EXTENDED_PROP_DESC_TRIGGER = "SelsaRen Description";

        /// <summary>
        /// The database picked in SSMS; its connection string, server name, database name and login
        /// feed every query, path and message here.
        /// </summary>
        readonly IDatabaseInfo m_session;

        /// <summary>
        /// Read once at construction from the options that GetWizardValues writes, so a new wizard
        /// preselects the connection chosen last time.
        /// </summary>
        readonly ISCConnectionInfo m_scConnection;
        readonly DbTypeToFileNameMap m_map;
        readonly ComparisonOptions m_comparisonOptions;

        /// <summary>
        /// SMO server used for the edition check, database lookup, database status and the scan for
        /// the framework database.
        /// </summary>
        readonly Server m_srv;

        /// <summary>
        /// Names of online, accessible, non-system databases visited before the framework database
        /// is found; handed to the wizard.
        /// </summary>
        readonly List<string> m_allDatabases = new List<string>();
        /// <summary>
        /// Set true when the found framework database carries the shared-schema extended property;
        /// decides whether CheckPermissions receives that database name.
        /// </summary>
        bool m_containsFramework;

        #endregion
        #region Constructor

        public LinkDatabase(IDatabaseInfo session)
        {
            m_scConnection = ApplicationOptions.Instance.Internal.SourceControlInternal.LastWizardConnection;
            m_map = new DbTypeToFileNameMap();
            m_comparisonOptions = new ComparisonOptions();
            m_session = session;

            m_srv = new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(session.ConnectionString)));
        }
        #endregion
        #region Shared methods

        /// <summary>
        /// Reads the SMO edition on every access; any failure is logged as a warning and treated as
        /// not Azure.
        /// </summary>
        internal bool IsSqlAzure
        {
            get
            {
                try
                {
                    return m_srv.Edition.Contains("SQL Azure");
                }
                catch (Exception ex)
                {
                    LogHelper.LogWarning(ex.Message);
                }
                return false;
            }
        }

        internal IDatabaseMappingInfo ShowWizard(string productName, IWin32Window win, SsmsNodeContext nodeContext)
        {
            // Must be created before the model check, because CheckInWhichModelDbIs and
            // CheckIfContainsFrameworkObjects run their queries through it.
            m_sqlDataContext = new SqlDataContext(m_session.ConnectionString);

            // True means the flow must stop; the reason has already been shown to the user.
            bool isDatabaseInDevelopmentModel = GetDevelopmentModelAndCheckPermissions();

            if (isDatabaseInDevelopmentModel)
                return null;

            var parameters = new WizardParameters(productName, m_session, m_map, m_comparisonOptions);
            // Passes the database list and the detected model pair gathered by the check above.
            var sourceControlParams = new SourceControlParams(m_allDatabases, m_dbInDevelopmentModel);

            using (var dialog = new SourceControlWizard(parameters, sourceControlParams))
            {
                PrepareWizard(dialog);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                DialogResult result = dialog.ShowDialog(win);
                // Cancel or any other result falls through and returns null after the dialog is
                // disposed.
                if (DialogResult.OK == result)
                {
                    DatabaseMappingInfo databaseMappingInfo = GetWizardValues(dialog);
                    databaseMappingInfo.UpdateVisibleChildNodes(nodeContext);
                    return databaseMappingInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a pair whose key is a database name or description and whose value is the model.
        /// Azure: trigger present reads the trigger's extended property, otherwise (empty, None).
        /// Elsewhere: the first database with the shared-schema property is looked up, and if its
        /// mappings table has a row for this database's DB_ID the result is Shared with that name;
        /// else the monitor trigger means Dedicated; else None keeping any name found.
        /// </summary>
        private KeyValuePair<string, DatabaseModel> CheckInWhichModelDbIs()
        {
            string dbInDevelopmentModel = string.Empty;

            try
            {
                // Check if shared and connected 
                Microsoft.SqlServer.Management.Smo.Database smoDatabase = m_srv.Databases[m_session.DatabaseName];

                if (smoDatabase == null)
                {
                    throw new Exception(GuiStrings.DATABASE_CONNECTION_FAILED);
                }
                
                // Status is a flags value; only exactly Offline, or Offline together with
                // AutoClosed, is rejected here.
                if (smoDatabase.Status == Microsoft.SqlServer.Management.Smo.DatabaseStatus.Offline || smoDatabase.Status == (Microsoft.SqlServer.Management.Smo.DatabaseStatus.Offline | Microsoft.SqlServer.Management.Smo.DatabaseStatus.AutoClosed))
                {
                    throw new Exception(GuiStrings.DATABASE_IS_OFFLINE);
                }

                // ExecuteScalar yields null when no row matches and Convert.ToInt32(null) gives 0,
                // so isLinked is 1 only when the monitor trigger exists.
                int isLinked = Convert.ToInt32(m_sqlDataContext.ExecuteScalar(string.Format("SELECT 1 FROM sys.triggers WHERE Name = '{0}'", CommonResource.DB_MONITOR_TRIGGER)));

                if (IsSqlAzure)
                {
                    if (isLinked == 1)
                    {
                        return GetExtendedPropertyFromExistingTrigger();
                    }
                }

                // Shared
                if (IsSqlAzure)
                {
                    // Azure databases without the monitor trigger are treated as shared.
                    return new KeyValuePair<string, DatabaseModel>(string.Empty, DatabaseModel.None);
                }

                // Stays -1 when no framework database is found or its query fails, so the shared
                // branch is skipped.
                int dbContainsAreOnlyBasicObjects = -1;

                dbInDevelopmentModel = CheckIfSelsaRenDatabaseExists();

                if (!string.IsNullOrEmpty(dbInDevelopmentModel))
                {
                    // Check whether SELSAREN is used for other purposes
                    m_containsFramework = CheckIfContainsFrameworkObjects(dbInDevelopmentModel);

                    // The batch returns -1 when the mappings table is missing, 1 when a row maps
                    // this database, and no row (converted to 0) otherwise; names are
                    // quote-escaped inside literals and bracket-escaped inside the FROM
                    // identifier.
                    string availableUsersCount = String.Format("IF db_id('{0}') is not null BEGIN " +
                    "if OBJECT_ID('{0}.{1}.{2}') is not null BEGIN SELECT 1 FROM [{5}].{1}.{2} WHERE {3} = DB_ID('{4}') END " +
                    "ELSE SELECT -1 END", EscapeLiteral(dbInDevelopmentModel), CommonResource.SHARED_SCHEMA_NAME, CommonResource.SHARED_USERS_MAPPINGS_TABLE_NAME, CommonResource.COL_DATABASE_ID, EscapeLiteral(m_session.DatabaseName), EscapeIdentifier(dbInDevelopmentModel));

                    try
                    {
                        // A SqlException is only logged and leaves the value at -1.
                        dbContainsAreOnlyBasicObjects = Convert.ToInt32(m_sqlDataContext.ExecuteScalar(availableUsersCount));
                    }
                    catch (SqlException exSelsaRenMap)
                    {
                        LogHelper.LogException("Failed to connect to database for FOs: ", exSelsaRenMap);
                    }
                }

                if (dbContainsAreOnlyBasicObjects > 0)
                {
                    return new KeyValuePair<string, DatabaseModel>(dbInDevelopmentModel, DatabaseModel.SharedDatabaseModel);
                }

                // Dedicated
                if (isLinked == 1)
                {
                    return new KeyValuePair<string, DatabaseModel>(string.Empty, DatabaseModel.DedicatedDatabaseModel);
                }
            }
            catch (SqlException exLog)
            {
                // SqlExceptions are shown here and end in None; other exceptions, such as the
                // missing or offline database errors above, reach the caller.
                MetroMessageSC.Exception(exLog);
            }

            return new KeyValuePair<string, DatabaseModel>(dbInDevelopmentModel, DatabaseModel.None);
        }

        /// <summary>
        /// The first argument is passed as true; on failure a warning is shown and the original
        /// exception is rethrown to the caller.
        /// </summary>
        internal void CreateFramework(IFrameworkObjects framework, IEnumerable<IFrameworkObject> frameworkObjects, GenericObjectsCollection filteredObjectsCollection)
        {
            try
            {
                framework.CreateFrameworkObjects(true, frameworkObjects, filteredObjectsCollection);
            }
            catch (Exception)
            {   // No option to switch off SelsaRen Silent mode within CreateFrameworkObjects
                MetroMessageSC.Warning(ServiceCache.MainShellWindow, GuiStrings.FRAMEWORK_FAILED, MessageBoxButtons.OK);
                throw;
            }
        }

        /// <summary>
        /// Failures are only logged, so the caller continues without knowing whether the info was
        /// created.
        /// </summary>
        public void CreateDatabaseSettingsInfo(IDatabaseMappingInfo dmi)
        {
            try
            {
                dmi.DatabaseInfo.CreateInfo(dmi.CurrentSession);
            }
            catch (Exception exInfo)
            {
                LogHelper.LogException(string.Format("Error while creating DatabaseSettingsInfo: {0}", exInfo.Message), exInfo);
            }
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Starts the initializing progress indicator and returns with it still running.
        /// </summary>
        private DatabaseMappingInfo GetWizardValues(SourceControlWizard dlg)
        {
            SelsaRen.SourceControlTool.Options.Internal.SourceControlOptionsInternal internalOptions = ApplicationOptions.Instance.Internal.SourceControlInternal;
            Initializer.Text = GuiStrings.INITIALIZING;
            Initializer.Start();

            // Stored back into the options read by the constructor, so the next LinkDatabase
            // starts from this connection.
            internalOptions.RecentWizardConnections = dlg.RecentConnections;
            internalOptions.LastWizardConnection = dlg.SelectedConnection;

            ScConnectionInfoEx scConnection = new ScConnectionInfoEx(dlg.SelectedConnection, dlg.Map, dlg.ComparisonOptions);

            DatabaseMappingInfo dmi = new DatabaseMappingInfo(m_session.ServerName, m_session.DatabaseName, scConnection);

            // Registers the mapping before returning it, so ShowWizard's caller and the container
            // hold the same object.
            WrapperContainer.AddDatabaseMappingInfo(dmi);

            return dmi;
        }

        private void PrepareWizard(SourceControlWizard dlg)
        {
            dlg.ScriptFileFunction = this.ScriptFunction;
            dlg.SupportedTypes = ScConnectionInfoEx.SupportedObjectTypes;
            // A direct cast: a null connection passes, any other ISCConnectionInfo implementation
            // throws InvalidCastException.
            dlg.SelectedConnection = (ScConnectionInfo)m_scConnection;
            dlg.RecentConnections = ApplicationOptions.Instance.Internal.SourceControlInternal.RecentWizardConnections;

            // The wizard asks through this event which permissions are missing for the model the
            // user picks.
            dlg.NotifyPermission += NotifyPermission;

            string directory = GetServerName(m_session.ServerName);
            // Gives RepoWorkingCopy\Data\<server>\<database>; for server "HOST\SQL01" and database
            // "Sales" the sub-path is "Data\HOST_SQL01\Sales".
            var subPath = Path.Combine(DATA_FOLDER, directory + "\\" + m_session.DatabaseName);
            var fullPath = Path.Combine(ApplicationOptions.Instance.Public.SourceControlPublic.RepoWorkingCopy, subPath);
            dlg.DataDirectory = fullPath;

            // When the permission check passed, its progress indicator is still running, and it is
            // stopped here before the dialog opens.
            if (Initializer.Started)
            {
                Initializer.Stop();
            }
        }

        /// <summary>
        /// Turns a server name into a folder-safe form with the instance after an underscore, e.g.
        /// "HOST\SQL01" becomes "HOST_SQL01"; a name without a backslash is returned unchanged
        /// unless it equals the local machine name.
        /// </summary>
        private string GetServerName(string server)
        {
            if (server.Contains("\\"))
            {
                int index = server.IndexOf("\\", StringComparison.Ordinal);
                string parsedServer = server.Substring(0, index);

                // convert IP to server names
                if (Regex.IsMatch(parsedServer, "^\\d"))
                {
                    try
                    {
                        IPAddress ip;
                        if (IPAddress.TryParse(parsedServer, out ip))
                        {
                            var entry = Dns.GetHostEntry(parsedServer);
                            if (entry != null)
                                parsedServer = entry.HostName;
                        }
                    }
                    catch (Exception exResolveIp)
                    {
                        LogHelper.LogException("Error while trying to convert IP to server name " + server, exResolveIp);
                    }
                }

                // The instance is taken from the original string after the first backslash, so a
                // resolved host name keeps the same instance suffix.
                var instance = server.Substring(index + 1);
                server = parsedServer + "_" + instance;
            }
            else if (server == Environment.MachineName)
            {
                // Enumerates SQL Server instances visible on the network and keeps those whose
                // server name equals this machine's name.
                var insts = SqlDataSourceEnumerator.Instance.GetDataSources();
                var listServer = new List<string>();

                for (var i = 0; i < insts.Rows.Count; i++)
                {
                    if (server == insts.Rows[i]["ServerName"].ToString())
                    {
                        // Default instances report a non-string InstanceName, so only named
                        // instances get a backslash suffix.
                        if (insts.Rows[i]["InstanceName"] is string)
                        {
                            listServer.Add(insts.Rows[i]["ServerName"] + "\\" + insts.Rows[i]["InstanceName"]);
                        }
                        else
                        {
                            listServer.Add(insts.Rows[i]["ServerName"].ToString());
                        }
                    }
                }

                // if there is only one match
                if (listServer.Count == 1)
                {
                    var serverName = listServer[0];

                    // do not get instance name if the SQL Server instance is the Default instance
                    if (!serverName.Contains("\\")) return server;

                    var sqlIndex = serverName.IndexOf("\\", StringComparison.Ordinal);
                    var sqlServerName = serverName.Substring(0, sqlIndex);
                    var sqlInstance = serverName.Substring(sqlIndex + 1);

                    server = sqlServerName + "_" + sqlInstance;
                }
            }

            return server;
        }

        private void NotifyPermission(object sender, PermissionEventArgs e)
        {
            // The sender carries a boolean rather than an object: true selects the dedicated list,
            // false the shared list; any other sender makes the unboxing cast throw.
            if ((bool)sender)
            {
                e.Permission = m_permissions.PermissionsDedicated;
            }
            else
            {
                e.Permission = m_permissions.PermissionsShared;
            }
        }

        private LinkingPermissions m_permissions;
        private KeyValuePair<string, DatabaseModel> m_dbInDevelopmentModel;
        private ISqlDataContext m_sqlDataContext;

        /// <summary>
        /// Fills m_dbInDevelopmentModel and m_permissions for the wizard and returns true when
        /// linking must stop. Model None checks both permission sets; Shared checks only shared
        /// permissions; Dedicated always stops as already linked.
        /// </summary>
        private bool GetDevelopmentModelAndCheckPermissions()
        {
            bool toReturn = false;
            m_permissions = new LinkingPermissions();
            // Reset so a previous run's result never leaks into this one.
            m_dbInDevelopmentModel = new KeyValuePair<string, DatabaseModel>();

            try
            {
                m_dbInDevelopmentModel = CheckInWhichModelDbIs();

                // Stops any running progress indicator without showing a message.
                ShowMessageAndStopProgress(string.Empty, toShow: false);

                Initializer.Text = "Checking permissions...";
                Initializer.Start();
                // The framework database name is passed only when it holds framework objects;
                // otherwise an empty string is given.
                var checkPermissions = new CheckPermissions(m_session, IsSqlAzure, m_containsFramework ? m_dbInDevelopmentModel.Key : string.Empty);

                if (m_dbInDevelopmentModel.Value == DatabaseModel.None)
                {
                    m_permissions.PermissionsShared = checkPermissions.CheckSharedPermissions();
                    m_permissions.PermissionsDedicated = checkPermissions.CheckDedicatedPermissions();

                    // When both checks report missing permissions, only the dedicated list appears
                    // in the message.
                    if (!string.IsNullOrEmpty(m_permissions.PermissionsDedicated) && !string.IsNullOrEmpty(m_permissions.PermissionsShared))
                    {
                        ShowMessageAndStopProgress(
                            $"The user {m_session.Login}, does not have the following permissions to link the database:" +
                            Environment.NewLine + Environment.NewLine +
                            $"{m_permissions.PermissionsDedicated}");
                        return true;
                    }

                    // Missing shared permissions alone also stop the flow, while missing dedicated
                    // permissions alone let the wizard open and surface later through
                    // NotifyPermission.
                    if(!string.IsNullOrEmpty(m_permissions.PermissionsShared))
                    {
                        ShowMessageAndStopProgress(
                            $"The user {m_session.Login}, does not have following permissions to link the database as shared:" +
                            Environment.NewLine + Environment.NewLine +
                            $"{m_permissions.PermissionsShared}");
                        return true;
                    }

                    // A database that itself carries the shared-schema property is refused; Azure
                    // skips this check.
                    if (!IsSqlAzure && CheckIfContainsFrameworkObjects(m_session.DatabaseName))
                    {
                        toReturn = true;
                        ShowMessageAndStopProgress(GuiStrings.DATABASE_USED_FOR_FRAMEWORK_ONLY);
                    }
                }
                else if (m_dbInDevelopmentModel.Value == DatabaseModel.SharedDatabaseModel)
                {
                    m_permissions.PermissionsShared = checkPermissions.CheckSharedPermissions();

                    if (!string.IsNullOrEmpty(m_permissions.PermissionsShared))
                    {
                        toReturn = true;
                        ShowMessageAndStopProgress(m_permissions.PermissionsShared);
                    }
                }
                else
                {
                    toReturn = true;
                    ShowMessageAndStopProgress(GuiStrings.DATABASE_ALREADY_DEDICATED);
                }
            }
            catch (Exception exPermission)
            {
                // Any exception, including the missing or offline database errors, stops the
                // progress indicator, is shown with its inner message appended, and stops the
                // flow.
                if (Initializer.Started)
                {
                    Initializer.Stop();
                }

                string errorMsg = exPermission.Message;

                if (exPermission.InnerException != null)
                {
                    errorMsg = string.Format("{0} {1}", exPermission.Message, exPermission.InnerException.Message);
                }

                MetroMessageSC.Warning(ServiceCache.MainShellWindow, errorMsg, MessageBoxButtons.OK);

                return true;
            }

            return toReturn;
        }

        /// <summary>
        /// Stops the progress indicator if running; the message is shown only when toShow is true,
        /// which lets callers just stop progress.
        /// </summary>
        private static void ShowMessageAndStopProgress(string message, bool toShow = true)
        {
            if (Initializer.Started)
            {
                Initializer.Stop();
            }

            if (toShow)
            {
                MetroMessageSC.Info(ServiceCache.MainShellWindow, message);
            }
        }

        /// <summary>
        /// Reads the monitor trigger's extended property through its own data context. A non-empty
        /// value means Shared, and the key is the text inside its first square brackets, e.g. "a
        /// [Db1] b" gives "Db1"; empty or missing means Dedicated; a SqlException leaves (empty,
        /// None).
        /// </summary>
        private KeyValuePair<string, DatabaseModel> GetExtendedPropertyFromExistingTrigger()
        {
            // Check extended property description from trigger
            string getExtendedPropDesc = string.Format("SELECT value FROM fn_listextendedproperty('{0}', 'trigger', '{1}', default, default, default, default);", EXTENDED_PROP_DESC_TRIGGER, CommonResource.DB_MONITOR_TRIGGER);

            string description = string.Empty;
            DatabaseModel model = DatabaseModel.None;

            try
            {
                ISqlDataContext sqlContext = new SqlDataContext(m_session.ConnectionString);
                string id = (string)sqlContext.ExecuteScalar(getExtendedPropDesc);

                if (!string.IsNullOrEmpty(id))
                {
                    description = Regex.Match(id, "(?<=\\[).+?(?=\\])").Value;
                    model = DatabaseModel.SharedDatabaseModel;
                }
                else
                {
                    model = DatabaseModel.DedicatedDatabaseModel;
                }
            }
            catch (SqlException exDesc)
            {
                LogHelper.LogException("FrameworkObjects::CheckInWhichModelDbIs", exDesc);
            }

            return new KeyValuePair<string, DatabaseModel>(description, model);
        }

        /// <summary>
        /// Switches the shared context into the given database and returns true only when the
        /// shared-schema extended property exists there.
        /// </summary>
        private bool CheckIfContainsFrameworkObjects(string database)
        {
            return
                Convert.ToInt32(m_sqlDataContext.ExecuteScalar(
                    $"USE [{EscapeIdentifier(m_srv.Databases[database].Name)}]; " +
                    $"SELECT 1 FROM sys.extended_properties WHERE Name = '{CommonResource.SHARED_SCHEMA_NAME}'")) == 1;
        }

        private string CheckIfSelsaRenDatabaseExists()
        {
            var availableDb = string.Empty;

            string[] initFields = { "Status", "IsSystemObject", "IsAccessible" };
            // Preloads these three properties for every Database object so the filter below does
            // not fetch them database by database.
            m_srv.SetDefaultInitFields(typeof(Microsoft.SqlServer.Management.Smo.Database), initFields);

            foreach (Microsoft.SqlServer.Management.Smo.Database db in m_srv.Databases)
            {
                // Offline, system and inaccessible databases are skipped and never appear in
                // m_allDatabases.
                if (db.Status != Microsoft.SqlServer.Management.Smo.DatabaseStatus.Offline && !db.IsSystemObject && db.IsAccessible)
                {
                    // Check if SelsaRen object exist on the server
                    int id = Convert.ToInt32(m_sqlDataContext.ExecuteScalar(
                        $"USE [{EscapeIdentifier(db.Name)}]; " +
                        $"SELECT 1 FROM sys.extended_properties WHERE Name = '{CommonResource.SHARED_SCHEMA_NAME}'"));

                    // The scan stops at the first match; that database is not added to the list,
                    // and databases after it are never visited.
                    if (id == 1)
                    {
                        availableDb = db.Name;
                        break;
                    }

                    m_allDatabases.Add(db.Name);
                }
            }

            return availableDb;
        }

        /// <summary>
        /// Doubles single quotes for use inside a T-SQL string literal; null passes through as
        /// null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so the value can sit inside [ ] as a T-SQL identifier; null
        /// passes through as null.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value?.Replace("]", "]]");
        }

        private void ScriptFunction(ISqlObject sqlObject, StreamWriter writer)
        {
            // Turns off the existence check on the object's own formatter, so the written script
            // is a plain CREATE and the setting stays on the object afterwards.
            sqlObject.Formater.Options.CheckForExistence = false;
            sqlObject.ScriptCreate(writer);
        }
        #endregion
    }

    /// <summary>
    /// Each property holds the text listing missing permissions for one model; null or empty means
    /// nothing is missing.
    /// </summary>
    internal class LinkingPermissions
    {
        public string PermissionsShared { get; set; }
        public string PermissionsDedicated { get; set; }
    }
}
