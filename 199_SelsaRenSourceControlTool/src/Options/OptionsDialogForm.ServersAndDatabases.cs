/*
 * Part of the options dialog that imports connections from another options file, links them to
 * servers that already have sessions, and fills the server and database pickers on the other tabs.
 * ImportConnections reads and filters the external file into the grid, then LinkOptions takes
 * every grid row, rewrites its folders and credentials, checks permissions and records a user
 * mapping per database. Rows are added to ApplicationOptions.Instance only when every mapping
 * insert succeeds. Server combo handlers call GetListOfDbs, which also refills m_connectionStrings
 * and m_databasesForSystemObjects, then SetDatabase to load the database combo. FormatServerName
 * turns local aliases and IP addresses into machine or host names so server text can match session
 * keys and stored connections.
 */
using System;
using System.Net;
using System.Data;
using System.Linq;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Net.Configuration;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool.Options.Controls;
using SelsaRen.SourceControlTool.Properties;
using SelsaRen.SourceControlTool.Utility;
using SelsaRen.SourceControl.SC;
using SelsaRen.Common.SC;
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.Scripting;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI;
using System.Security.Cryptography;

namespace SelsaRen.SourceControlTool.Options
{
    public partial class OptionsDialogForm : DevExpress.XtraEditors.XtraForm, IUpdaterOptions
    {
        #region [Import]
        /// <summary>
        /// Loads the file named in txtExternalOptions into m_externalOptions and shows the
        /// connections that can be linked. A path that does not exist leaves m_externalOptions null
        /// and changes nothing else. Any read or deserialization error is logged and shown rather
        /// than thrown.
        /// </summary>
        private void ImportConnections()
        {
            try
            {
                // Cleared first so a failed or skipped import never leaves the previous file's
                // options behind.
                m_externalOptions = null;
                if (File.Exists(txtExternalOptions.Text))
                {
                    var fileContent = File.ReadAllText(txtExternalOptions.Text);
                    m_externalOptions = OptionsSerializer.Deserialize<ApplicationOptions>(fileContent);
                    if (m_externalOptions != null)
                    {
                        // Linking needs a live session per server, so without any connected server
                        // the grid is not shown at all.
                        if(m_srvCurrentSessions == null || !m_srvCurrentSessions.Any())
                        {
                            MetroMessageSC.Info(Resources.NO_SERVERS_CONNECTED);
                            return;
                        }
                        // Shared-model connections are dropped, and so is any connection whose
                        // database name is already in m_listOfAllConnectedSharedDbs. The grid
                        // therefore lists only candidates that are not shared.
                        var dbs = m_externalOptions.ScConnections.Where(database => database.SCInfo.ScConnectionInfo.DatabaseModel != DatabaseModel.SharedDatabaseModel
                            && !m_listOfAllConnectedSharedDbs.Contains(database.Database)).ToList();
                        FillDatabasesDatasource(dbs);
                        pnlCredentials.Visible = true;
                    }
                    else
                    {
                        // A file that deserializes to null is treated as invalid, so the path box
                        // is emptied.
                        txtExternalOptions.Text = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error importing options file", ex);
                MetroMessageSC.Exception(ex);
            }
        }
        /// <summary>
        /// Binds the list to the grid and resizes it; an empty list still shows the grid, just with
        /// no rows selected.
        /// </summary>
        private void FillDatabasesDatasource(List<ScInfoWrapper> databases)
        {
            gridDatabases.DataSource = databases;
            gridDatabases.Visible = true;
            gridDatabases.RefreshDataSource();
            // Assumes the grid view has at least one visible column; the first one is the narrow
            // selection column.
            gridViewDatabases.VisibleColumns[0].Width = 40;
            if(gridViewDatabases.RowCount > 0)
            {
                gridViewDatabases.MoveFirst();
            }
            ChangeGridHeight();
        }
        /// <summary>
        /// Trades height between the grid and pnlLinkDatabases, so their total stays the same. Up
        /// to 6 rows uses the grid minimum, and each row from 7 to 10 adds 20 pixels. For example,
        /// 9 rows gives minimum + 60 for the grid and maximum - 60 for the panel. From 11 rows up
        /// the change is capped at 100.
        /// </summary>
        private void ChangeGridHeight()
        {
            int numberOfRows = gridViewDatabases.RowCount;

            if(numberOfRows <= 6)
            {
                gridDatabases.Height = gridDatabases.MinimumSize.Height;
                pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height;
                return;
            }
            if(numberOfRows >= 11)
            {
                gridDatabases.Height = gridDatabases.MinimumSize.Height + 100;
                pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height - 100;
                return;
            }
            switch (numberOfRows)
            {
                case 7:
                    gridDatabases.Height = gridDatabases.MinimumSize.Height + 20;
                    pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height - 20;
                    break;
                case 8:
                    gridDatabases.Height = gridDatabases.MinimumSize.Height + 40;
                    pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height - 40;
                    break;
                case 9:
                    gridDatabases.Height = gridDatabases.MinimumSize.Height + 60;
                    pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height - 60;
                    break;
                case 10:
                    gridDatabases.Height = gridDatabases.MinimumSize.Height + 80;
                    pnlLinkDatabases.Height = pnlLinkDatabases.MaximumSize.Height - 80;
                    break;
            }
        }
        /// <summary>
        /// Links every grid row that is not already configured, using the typed credentials. Rows
        /// that fail the session or permission check are skipped with a message, and the rest go
        /// on. Nothing reaches ApplicationOptions.Instance unless UpdateUserMappings reports no
        /// failure. An exception anywhere ends the whole run before anything is added, because the
        /// additions happen only at the end.
        /// </summary>
        private void LinkOptions(string userName, string password)
        {
            try
            {
                // Credentials are only required when the username box is enabled; otherwise empty
                // values are accepted and stored as given.
                if(txtUsername.Enabled && (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)))
                {
                    MetroMessageSC.Info(this, Resources.ENTER_USERNAME_PASSWORD);
                    return;
                }

                var externalConnections = new List<ScInfoWrapper>();
                var connectionStringToMap = new List<KeyValuePair<string, string>>();
                var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                // Walks all rows in the grid view, not only highlighted ones.
                for (int i=0; i<gridViewDatabases.RowCount; i++)
                {
                    var selectedRow = gridViewDatabases.GetRow(i) as ScInfoWrapper;
                    // CheckIfConnectionExists compares raw server and database text, so an entry
                    // that differs only in server alias still counts as new.
                    if(selectedRow != null && !CheckIfConnectionExists(selectedRow)) //if connection doesn't exist
                    {
                        //cut the source control and working path so it could match the local app data path
                        string temp;
                        var connectionInfo = selectedRow.SCInfo.ScConnectionInfo;
                        // The folder must contain "SelsaRen". Otherwise IndexOf gives -1, Substring
                        // throws, and the catch below ends the whole run. Example:
                        // "D:\Old\SelsaRen\SC\db" becomes "<LocalAppData>\SelsaRen\SC\db".
                        temp = connectionInfo.SourceControlFolder.Substring(connectionInfo.SourceControlFolder.IndexOf("SelsaRen", StringComparison.Ordinal));
                        // These edits are made on the row's own ScConnectionInfo before the
                        // session and permission checks, so they remain on the object even when
                        // the row is skipped below.
                        connectionInfo.SourceControlFolder = appDataPath + "\\" + temp;
                        temp = connectionInfo.WorkingFolder.Substring(connectionInfo.WorkingFolder.IndexOf("SelsaRen", StringComparison.Ordinal));
                        connectionInfo.WorkingFolder = appDataPath + "\\" + temp;
                        connectionInfo.UserName = userName;
                        connectionInfo.Password = password;
                        connectionInfo.StoreEncryptedPassword = true;


                        //remove bracelets from database name
                        var databaseForILM = RemoveBraceletsFromDatabaseName(connectionInfo.DatabaseForSysObjects);

                        CurrentSession currentSession;
                        // The row's server text is normalized inside IsServerInCurrentSession, so
                        // "." or "localhost" can still find the session keyed by machine name.
                        if (!IsServerInCurrentSession(selectedRow.Server, out currentSession))
                        {
                            MetroMessageSC.Info(Resources.SESSION_FOR_SRV_NOT_FOUND_WARNING);
                            continue;
                        }
                        // The session object is shared with the rest of the form, so the database
                        // set here stays on it after this method returns.
                        currentSession.DatabaseName = selectedRow.Database; //set the database for the session

                        // Null login or password values are replaced with empty strings before
                        // CheckPermissions receives the session.
                        if (currentSession.Login == null)
                        {
                            currentSession.Login = string.Empty;
                        }
                        if (currentSession.Password == null)
                        {
                            currentSession.Password = string.Empty;
                        }
                        
                        //check required permissions to make sure the connection is alright
                        var databaseModelChecker = new CheckPermissions(currentSession, connectionInfo.IsAzure, databaseForILM);
                        // A non-empty string means some required permission is missing; that row
                        // is skipped, not the whole import.
                        var errorMessage = databaseModelChecker.CheckSharedPermissions();
                        if(!string.IsNullOrEmpty(errorMessage))
                        {
                            MetroMessageSC.Warning(this, errorMessage, MessageBoxButtons.OK);
                            continue;
                        }
                         
                        //set correct db name from ILM
                        currentSession.DatabaseName = databaseForILM;

                        // Stores the server name as the session knows it, so later lookups through
                        // FormatServerName and the combos match.
                        selectedRow.Server = currentSession.ServerName;
                        //after the connection has passed the required tests we save it
                        selectedRow.FrameworkVersion = 1.4m;
                        externalConnections.Add(selectedRow);
                        // Each linked row gets its own entry, so the same database name on two
                        // servers is mapped on both.
                        connectionStringToMap.Add(new KeyValuePair<string, string>(selectedRow.Database, currentSession.ConnectionString));
                    }
                }

                //update user mappings table
                if (connectionStringToMap.Any() && UpdateUserMappings(connectionStringToMap))
                {
                    //cancel linking if user mappings fails
                    return;
                }
                // Reached only when every mapping insert succeeded; adding is deferred so a
                // mapping failure leaves the options untouched.
                foreach (var connection in externalConnections)
                {
                    ApplicationOptions.Instance.ScConnections.Add(connection);
                }
            }
            catch(Exception ex)
            {
                MetroMessageSC.Warning(Resources.ERROR_LOCALIZE_OPT + ex.Message, MessageBoxButtons.OK);
                LogHelper.LogException("Error in LinkOptions", ex);
            }
        }
        /// <summary>
        /// Looks up the session for a server after normalizing its name. Keys are compared with
        /// case-sensitive string equality. On a miss, session is null and the result is false.
        /// </summary>
        private bool IsServerInCurrentSession(string connectionServer, out CurrentSession session)
        {
            session = null;

            connectionServer = FormatServerName(connectionServer);
            //search for server in the currentSessions 
            foreach(var pair in m_srvCurrentSessions)
            {
                if(pair.Key.Equals(connectionServer))
                {
                    session = pair.Value;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Records the current Windows account for each database in the shared users mappings
        /// table. Each target opens its own connection, so one failure does not stop the others.
        /// Returns true when at least one insert failed, which is why the caller cancels linking on
        /// true.
        /// </summary>
        private bool UpdateUserMappings(List<KeyValuePair<string,string>> userMappingsTargets )
        {
            var insertFailed = false;
            var statementErrorList = new List<string>();
            foreach (var pair in userMappingsTargets)
            {
                // The user is stored as machine name, a backslash and the user name, e.g.
                // "PC01\jdoe".
                var user = Environment.MachineName + "\\" + Environment.UserName;
                // IF NOT EXISTS makes the statement repeatable: running it twice for the same user
                // and database inserts one row. DB_ID turns the key's database name into its id on
                // the server of the connection string.
                var insertMapping = $@"IF NOT EXISTS(SELECT 1 FROM {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_USERS_MAPPINGS_TABLE_NAME} WHERE {Resource.COL_DATABASE_USER} = @user and {Resource.COL_DATABASE_ID} = DB_ID(@database))
                                        INSERT INTO {Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_USERS_MAPPINGS_TABLE_NAME}({Resource.COL_DATABASE_USER}, {Resource.COL_DATABASE_ID}) VALUES (@user,DB_ID(@database))";

                try
                {
                    using (SqlConnection connection = new SqlConnection(pair.Value))
                    {
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }
                        using (SqlCommand insertUserMappingsCmd = new SqlCommand(insertMapping, connection))
                        {
                            insertUserMappingsCmd.Parameters.AddWithValue("@user", user);
                            insertUserMappingsCmd.Parameters.AddWithValue("@database", pair.Key);
                            insertUserMappingsCmd.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Insert into SelsaRen_SC_UsersMappings failed for database " + pair.Key + ". Necessary ",
                        ex);
                    insertFailed = true;
                    statementErrorList.Add(pair.Key);
                }
            }
            if (insertFailed)
            {
                // The format arguments fill in plural or singular wording. For a single failure on
                // "Db1" they are "", " '", "Db1'", "it is" and "it". For two or more failures no
                // database name is shown.
                var message = statementErrorList.Count > 1 ?
                    string.Format(Resources.WARN_UPDATE_USER_MAP_FAILED, "multiple ", "s", string.Empty, "they are", "them") :
                    string.Format(Resources.WARN_UPDATE_USER_MAP_FAILED, string.Empty, " '", statementErrorList[0] + "'", "it is", "it");

                // Answering Yes opens the help topic on fixing user mappings; either answer still
                // returns true.
                if(MetroMessageSC.Question(this, message, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Help.ShowHelp(this, HelpStrings.UPDATE_USER_MAPPING);
                }
            }
            else
            {
                // The success message only appears when all inserts worked.
                MetroMessageSC.Info(Resources.OPTIONS_UPDATE_SUCCESS);
            }
            return insertFailed;
        }
        
        #endregion

        /// <summary>
        /// Returns the database names visible on the session's server. A connect or query failure
        /// is logged and gives an empty list instead of an exception. The connection is closed in
        /// finally only if it was actually opened.
        /// </summary>
        private List<string> GetDatabasesFromServer(CurrentSession currentSession)
        {
            var list = new List<string>();
            Database database = new Common.Db.Database(currentSession);

            try
            {
                database.Connect();

                var dbLists = database.GetDatabasesList(false);
                list.AddRange(dbLists);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ODF::GetDatabasesFromServer", ex);
            }
            finally
            {
                if (database.Connected)
                    database.CloseConnection();
            }
            return list;
        }

        #region Shared Db Stuff

        /// <summary>
        /// Asks to save pending admin-tab changes for m_dbName, and only when m_updateDatabase is
        /// set. Answering No writes nothing; the caller clears the flag either way.
        /// </summary>
        private void ShouldUpdateDatabase()
        {
            if (m_updateDatabase && MetroMessageSC.Question(this, string.Format(Resources.SAVE_CHANGES_MADE_AGAINST_DB, m_dbName), MessageBoxButtons.YesNo) == DialogResult.Yes)
                WriteDownPoliciesValues();
        }
        /// <summary>
        /// Removes bracelets from database name if they exist
        /// </summary>
        private string RemoveBraceletsFromDatabaseName(string database)
        {
            if(database.StartsWith("[") && database.EndsWith("]"))
            {
                var braceletsPattern = @"[\[\]]";
                database = Regex.Replace(database, braceletsPattern, "");
            }
            return database;
        }
        #endregion 

        #region Combo Boxes

        /// <summary>
        /// Handles database lists in Updater, custom import, annotated scripts and custom script format configuration
        /// </summary>
        private void SetDatabase(List<string> databaseNameList, ComboBoxEdit comboBoxDb)
        {
            if (databaseNameList.Count != 0)
            {
                // sort the db names 
                databaseNameList.Sort();

                AddCombosDatasource(comboBoxDb, databaseNameList);

                //if there is only one database, set it as selected
                if (databaseNameList.Count == 1)
                {
                    // Assigning an empty item first makes the next assignment a real change even
                    // when that name was already selected.
                    comboBoxDb.SelectedItem = string.Empty;
                    comboBoxDb.SelectedItem = databaseNameList.FirstOrDefault();
                    comboBoxDb.Enabled = true;


                    if (comboBoxDb.Equals(connectionLocal.DatabseComboBox))
                    {
                        // With a database selected, schema and type exclusion are enabled on the
                        // matching object filter.
                        objectFilterOptions.SetSchemaExclusionState(true);
                        objectFilterOptions.SetTypeExclusionState(true);
                    }
                    else if (comboBoxDb.Equals(connectionGlobal.DatabseComboBox))
                    {
                        globalObjectFilterOptions.SetSchemaExclusionState(true);
                        globalObjectFilterOptions.SetTypeExclusionState(true);
                    }

                }
                else if (databaseNameList.Count > 1)
                {
                    // Several databases: the selection is cleared and the prompt text shown, and
                    // the filter's schemas and types are emptied until one is chosen.
                    comboBoxDb.Properties.NullText = Resources.CHOOSE_DATABASE;
                    comboBoxDb.SelectedItem = null;
                    comboBoxDb.Enabled = true;

                    if (comboBoxDb.Equals(connectionLocal.DatabseComboBox))
                    {
                        objectFilterOptions.SetSchemaExclusionState(true);
                        objectFilterOptions.SetTypeExclusionState(true);
                        objectFilterOptions.ManageObjectControls();
                        objectFilterOptions.ClearSchemasAndTypes();
                    }
                    else if (comboBoxDb.Equals(connectionGlobal.DatabseComboBox))
                    {
                        globalObjectFilterOptions.SetSchemaExclusionState(true);
                        globalObjectFilterOptions.SetTypeExclusionState(true);
                        globalObjectFilterOptions.ManageObjectControls();
                        globalObjectFilterOptions.ClearSchemasAndTypes();
                        globalObjectFilterOptions.SetDatabaseName(string.Empty);
                    }
                    else if (comboBoxDb.Equals(cmbDatabaseScriptOptionsTab))
                        comparisonOptions.ClearOptions();
                }
            }
            else
            {
                // No databases: the combo is emptied and disabled, and exclusion controls are
                // turned off because there is nothing to filter.
                comboBoxDb.Properties.Items.Clear();
                comboBoxDb.SelectedItem = string.Empty;
                comboBoxDb.Enabled = false;

                if (comboBoxDb.Equals(connectionLocal.DatabseComboBox))
                {
                    objectFilterOptions.SetSchemaExclusionState(false);
                    objectFilterOptions.SetTypeExclusionState(false);
                }
                else if (comboBoxDb.Equals(connectionGlobal.DatabseComboBox))
                {
                    globalObjectFilterOptions.SetSchemaExclusionState(false);
                    globalObjectFilterOptions.SetTypeExclusionState(false);
                }
                else if (comboBoxDb.Equals(cmbDatabaseScriptOptionsTab))
                    comparisonOptions.ClearOptions();
            }
        }

        /// <summary>
        /// Builds the database list for a server combo from configured connections that also exist
        /// on that server. It also refills m_connectionStrings and m_databasesForSystemObjects
        /// keyed by database name, so callers must run it before reading them. With no server
        /// selected it returns an empty list and leaves both dictionaries as they were.
        /// </summary>
        private List<string> GetListOfDbs(ComboBoxEdit comboBox)
        {
            if (comboBox.SelectedItem == null)
                return new List<string>();
            var result = new List<string>();
            List<string> comboDataSource = new List<string>();
            m_connectionStrings.Clear();
            m_databasesForSystemObjects.Clear();

            CurrentSession currentSession;
            // The combo's selected text must equal a session key. Without a session,
            // currentSession stays null and no connection passes the check below, so the result is
            // empty.
            if (m_srvCurrentSessions.TryGetValue(comboBox.SelectedItem.ToString(), out currentSession))
            {
                currentSession.DatabaseName = string.Empty; //we only want to get the database, not to connect to it so leave it empty here
                comboDataSource = GetDatabasesFromServer(currentSession);
            }
            foreach (var database in ApplicationOptions.Instance.ScConnections)
            {
                //shared connections are only listed in the admin and global filter tabs
                if (!comboBox.Parent.Parent.Name.Equals(cmbServersAdminTab.Name) && !comboBox.Parent.Parent.Name.Equals(connectionGlobal.Name)
                    && database.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel)
                {
                    continue;
                }
                //only if the combo datasource contains the database we add it to the combobox
                if (currentSession != null && comboDataSource.Contains(database.Database) && comboBox.SelectedItem.ToString() == FormatServerName(database.Server))
                {
                    // The session's database is switched per match so ConnectionString is read for
                    // that database; it is left holding the last match.
                    currentSession.DatabaseName = database.Database;
                    // The same database name on several matching connections keeps only the first
                    // entry.
                    if (!m_connectionStrings.ContainsKey(database.Database))
                    {
                        m_connectionStrings.Add(database.Database, currentSession.ConnectionString);
                        m_databasesForSystemObjects.Add(database.Database, database.SCInfo.ScConnectionInfo.DatabaseForSysObjects);
                        result.Add(database.Database);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Format server name if it contains characters which would 
        /// only work on local server
        /// </summary>
        /// <param name="server">Datasource</param>
        /// <returns></returns>
        private string FormatServerName(string server)
        {
            try
            {
                //replace dot with machine name
                if (server.StartsWith("."))
                {
                    // Example: ".\SQLEXPRESS" on machine PC01 becomes "PC01\SQLEXPRESS";
                    // everything after the alias is kept.
                    var cut = server.Remove(0, 1);
                    server = $"{Environment.MachineName}{cut}";
                }
                //replace localhost with machine name
                else if (server.StartsWith("localhost"))
                {
                    var cut = server.Remove(0, "localhost".Length);
                    server = $"{Environment.MachineName}{cut}";
                }
                //replace (local) with machine name
                else if (server.StartsWith("(local)"))
                {
                    var cut = server.Remove(0, "(local)".Length);
                    server = $"{Environment.MachineName}{cut}";
                }
                //convert ip address (including port if it exists) to instance name
                else if (Regex.IsMatch(server, @"^\d"))
                {
                    var serverNameFull = server;
                    if (server.Contains(@"\"))
                    {
                        var backslashPosition = serverNameFull.IndexOf(@"\", StringComparison.Ordinal);
                        if (IPAddress.TryParse(serverNameFull.Substring(0, backslashPosition), out IPAddress ipAddress))
                        {
                            var cut = serverNameFull.Remove(0, ipAddress.ToString().Length);
                            var instanceName = GetServerNameFromIpAddress(ipAddress);
                            server = $"{instanceName}{cut}";

                        }
                    }
                    else if (IPAddress.TryParse(serverNameFull, out IPAddress ipAddress))
                    {
                        var instanceName = GetServerNameFromIpAddress(ipAddress);
                        // A bare IP address is replaced by its host name, or by the address text
                        // when the lookup fails.
                        server = instanceName;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException($"Error while trying to format the server name from: {server}", e);
            }
            return server;
        }

        /// <summary>
        /// Try to get instance name from ip address
        /// </summary>
        /// <param name="ip"></param>
        /// <returns>Server instance name</returns>
        private string GetServerNameFromIpAddress(IPAddress ip)
        {
            string serverName;
            if (m_knownIpAddresses.ContainsKey(ip))
            {
                m_knownIpAddresses.TryGetValue(ip, out serverName);
            }
            else
            {
                try
                {
                    serverName = Dns.GetHostEntry(ip).HostName;
                }
                catch (Exception)
                {
                    serverName = ip.ToString(); //in case Dns.GetHostEntry fails return user input
                }
                //add known ip address
                if (!m_knownIpAddresses.ContainsKey(ip))
                {
                    m_knownIpAddresses.Add(ip, serverName);
                }
            }
            return serverName;
        }
        #endregion

        /// <summary>
        /// Checks if a connection with the same server and database exists
        /// </summary>
        /// <returns>True if one or more equivalent connections found</returns>
        private bool CheckIfConnectionExists(ScInfoWrapper externalConnection)
        {
            bool result = false;
            try
            {
                foreach (var ExsistingConnection in ApplicationOptions.Instance.ScConnections)
                {
                    if (externalConnection.Server == ExsistingConnection.Server && externalConnection.Database == ExsistingConnection.Database)
                    {
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogException("Error loading previous connections: ", e);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Assign/Remove RefreshAcNeeded method to the objects that might change autocomplete
        /// </summary>
        /// <param name="assign">If true the objects will assign the method,otherwise the method will be removed from the objects</param>
        private void ManageRefreshAcEvents(bool assign)
        {
            if (assign)
            {
                cbDifferences.CheckedChanged += RefreshAcNeeded;
                cbCommentBlock.CheckedChanged += RefreshAcNeeded;

            }
            else
            {
                cbDifferences.CheckedChanged -= RefreshAcNeeded;
                cbCommentBlock.CheckedChanged -= RefreshAcNeeded;
            }
        }

        #region Custom Scripts
        /// <summary>
        /// Sets custom scripts folder location
        /// </summary>
        private void SetCustomScriptsFolderLocation()
        {
            foreach (var sCInfoWrapper in ApplicationOptions.Instance.ScConnections)
            {
                if (FormatServerName(sCInfoWrapper.Server).Equals(cmbServersCustomScripts.SelectedItem) && sCInfoWrapper.Database.Equals(cbDatabasesCustomScripts.SelectedItem))
                {
                    if (sCInfoWrapper.SCInfo.ScConnectionInfo.CustomScriptsFolderLocation != txtFolderLocation.Text)
                    {
                        m_refreshAc = true;
                        Helper.ActiveDatabase = sCInfoWrapper.Database;
                    }
                    sCInfoWrapper.SCInfo.ScConnectionInfo.CustomScriptsFolderLocation = txtFolderLocation.Text;
                }
            }
        }
        /// <summary>
        /// Get list of file paths with leading \ after the source control folder path
        /// </summary>
        /// <param name="files">All the files and folders in directory</param>
        /// <param name="sourceControlFolderLenght">End of the path for the source control folder</param>
        /// <returns>List of file paths</returns>
        private List<string> GetRelativeFromFullPaths(IEnumerable<string> files, int sourceControlFolderLenght, List<string> migrationScripts)
        {
            var result = new List<string>();

            var objectList = new List<string>();
            //list of objects that are currently in the object filter
            foreach (var item in objectFilterOptions.Map.FilteredObjectsCollection)
            {
                // Tables with an insert script are also listed as "Owner.Name [Data]", so their
                // data files count as kept.
                if (item.Type == SqlObjClass.Table && item.HasInsertScript)
                {
                    objectList.Add(item.Owner + "." + item.Name + " [Data]");
                }
                if (string.IsNullOrEmpty(item.Owner))
                {
                    objectList.Add(item.Name);
                }
                else
                {
                    objectList.Add(item.Owner + "." + item.Name);
                }
            }

            var schemaList = objectFilterOptions.Map.FilteredSchemaCollection.Select(item => item.Owner).ToList();
            
            foreach (var file in files)
            {
                // Example: with folder "C:\SC" (length 5), "C:\SC\Tables\dbo.Orders.sql" gives
                // "\Tables\dbo.Orders.sql", base name "\Tables\dbo.Orders" and file name
                // "dbo.Orders". Every path must contain a dot after the prefix, or Remove(-1)
                // throws.
                var temp = file.Substring(sourceControlFolderLenght);
                var pos = temp.LastIndexOf(".", StringComparison.Ordinal);
                var baseName = temp.Remove(pos);
                //check if the file would be deleted on save - not checked or non-existing in object explorer
                if (!objectList.Contains(Path.GetFileName(baseName)) && !schemaList.Contains(Path.GetFileName(baseName)) && !migrationScripts.Contains(file.Replace(@"\SourceControl", string.Empty)))
                {
                    result.Add(temp);
                }
            }
            return result;
        }
        public static List<string> GetMigScriptsFolderFiles(string path)
        {
            // Recursive list of every .sql file under the path; entries with a null path are
            // dropped.
            return FastDirectoryEnumerator.EnumerateFiles(path, "*.sql", SearchOption.AllDirectories).Select(f => f.Path).Where(f => f != null).ToList();
        }
        #endregion

        #region Filters
        /// <summary>
        /// Get byte state (0/1) depending on checkbox
        /// </summary>
        private byte GetBitFromCmb(CheckEdit cb)
        {
            // Checked gives 1, unchecked gives 0.
            if (cb.Checked)
            {
                return 1;
            }

            return 0;
        }
        #endregion

        /// <summary>
        /// Gets the list of databases available on the server after the server is selected
        /// </summary>
        private void CmbServersCustomScripts()
        {
            // Re-reading the list also refills m_connectionStrings for the custom scripts server.
            List<string> targetDatabases = GetListOfDbs(cmbServersCustomScripts);
            SetDatabase(targetDatabases, cbDatabasesCustomScripts);
        }
        /// <summary>
        /// Gets the list of databases available on the server after the server is selected
        /// </summary>
        private void CmbServersGlobalFilter()
        {
            List<string> listDbGlobal = GetListOfDbs(connectionGlobal.ServerComboBox);
            SetDatabase(listDbGlobal, connectionGlobal.DatabseComboBox);

            globalObjectFilterOptions.ModifiedChanged += GlobalObjectFilterOptionsModifiedChanged;
        }
        /// <summary>
        /// Gets the list of databases available on the server after the server is selected
        /// </summary>
        private void CmbServersLocalFilter()
        {
            List<string> listDbLocal = GetListOfDbs(connectionLocal.ServerComboBox);
            SetDatabase(listDbLocal, connectionLocal.DatabseComboBox);
        }
        /// <summary>
        /// Gets the list of databases available on the server after the server is selected
        /// </summary>
        private void CmbServersIgnoreOptions()
        {
            List<string> lisOfDatabases = GetListOfDbs(cmbServersIgnoreTab);
            SetDatabase(lisOfDatabases, cmbDatabaseScriptOptionsTab);
        }

        /// <summary>
        /// Depending on the server selected gets list of databases available
        /// </summary>
        private void CmbServersAdmin()
        {
            try
            {
                // Pending admin changes are offered for saving before the database list is
                // replaced. The flag is then cleared whatever the answer, so changes declined here
                // are dropped.
                ShouldUpdateDatabase();
                m_updateDatabase = false;
                var list = GetListOfDbs(cmbServersAdminTab);
                SetDatabase(list, cmbDatabaseAdminTab);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the admin combos keep whatever state they reached.
                LogHelper.LogException("Error in OptionsDialogForm::CmbServersSelectedIndexChanged {0}", ex);
            }
        }
        /// <summary>
        /// Updates global object filter (global shared settings)
        /// </summary>
        /// <param name="targetDatabase">Targeted database</param>
        /// <param name="scripts">Scripts to be executed</param>
        private void GlobalTypesModified(string targetDatabase, List<string> scripts)
        {
            // include objects
            foreach (var item in globalObjectFilterOptions.Map.Items)
            {
                var type = item;
                // A type already in m_typesGloballyExcluded gets no new statement, so an existing
                // exclusion is not inserted twice.
                var dbTypeToFileNameMapItem = m_typesGloballyExcluded.Where(t => t.Type == type.Type).FirstOrDefault();
                if (!item.IsIncluded && dbTypeToFileNameMapItem == null)
                {
                    // A type that is not included gets an 'ins' row with empty name and schema, so
                    // it applies to the whole type. Example tail: "@action = N'ins', ... @type =
                    // N'VIEW',@user = N'...'".
                    var includeStatement = string.Format("USE " + targetDatabase +
                                                         string.Format(" EXEC {0}.{1} ", Resource.SHARED_SCHEMA_NAME, Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME) + "@action = N'ins', @name = '',@schema = N''," +
                                                         string.Format("@database = N'{0}',", m_selectedDatabaseName?.Replace("'", "''")) +
                                                         string.Format("@type = N'{0}',", type.Type.ToString().ToUpper()) +
                                                         string.Format("@user = N'{0}'", m_currentUser?.Replace("'", "''")));
                    scripts.Add(includeStatement);
                }
            }

            // exclude objects
            foreach (var ip in globalObjectFilterOptions.IncludedGlobalTypes)
            {
                // Each type in IncludedGlobalTypes gets a 'del' statement, removing its type-wide
                // exclusion row.
                var excludeStatement = string.Format("USE " + targetDatabase +
                                                     string.Format(" EXEC {0}.{1} ", Resource.SHARED_SCHEMA_NAME, Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME) + "@action = N'del', @name = '',@schema = N''," +
                                                     string.Format("@database = N'{0}',", m_selectedDatabaseName?.Replace("'", "''")) +
                                                     string.Format("@type = N'{0}',", ip.Type.ToUpper()) +
                                                     string.Format("@user = N'{0}'", m_currentUser?.Replace("'", "''")));

                scripts.Add(excludeStatement);
            }


        }
    }
}
