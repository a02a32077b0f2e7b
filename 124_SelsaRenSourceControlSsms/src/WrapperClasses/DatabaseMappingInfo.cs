/*
 * Connects one SQL Server database shown in the SSMS Object Explorer to its source control
 * mapping. Per-database settings live in a shared cache keyed by server and database name, which
 * the constructor and most properties reach through ScConnectionInfo. The source control system
 * and the repository item are opened lazily and cached, then rebuilt when credentials or the
 * repository no longer match. The SQL connection and the login session are also built lazily and
 * rebuilt when the connection string or the login changes. The node methods refresh the tree: they
 * update this database node, clear every cached object mapping and then walk the visible child
 * nodes to redraw them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Defines Database with extended properties with added connection to SourceControl
    /// </summary>
    internal class DatabaseMappingInfo : MappedObjectInfoBase, IDatabaseMappingInfo, ISqlDatabaseMappingConnectionInfo
    {
        #region Fields

        /// <summary>
        /// Built lazily by the ServerConnection property and replaced whenever
        /// DatabaseInfo.ConnectionString changes.
        /// </summary>
        private ServerConnection m_serverConnection;
        /// <summary>
        /// Cached source control system. The SourceControlSystemForDB getter rebuilds it when the
        /// credential or repository checks fail, and its setter closes it when null is assigned.
        /// </summary>
        private ISourceControlSystem m_sourceControlSystemForDb;
        /// <summary>
        /// Cached repository item for this database, filled by the SourceControlItem getter and
        /// cleared when the password check fails or a fetch throws.
        /// </summary>
        private ISCItem m_sourceControlItem;
        private DateTime m_lastRefreshedDateTime = DateTime.MinValue;
        /// <summary>
        /// Created on the first LoadDatabaseSettingsInfo call and reused afterwards.
        /// </summary>
        private ILoadDatabaseSettingsInfo m_loadSettingsInfo;
        /// <summary>
        /// Non-null only after CurrentSession has built a session, so it also marks that m_session
        /// is set.
        /// </summary>
        private SqlConnectionStringBuilder m_connectionStringBuilder;
        /// <summary>
        /// Session returned by CurrentSession, reused while its login matches the server
        /// connection's true login.
        /// </summary>
        private SelsaRen.Common.Db.IDatabaseInfo m_session;
        #endregion

        #region Properties

        /// <summary>
        /// A list with objects to show in commit page
        /// </summary>
        public IList<ICommitPageObject> CommitPageDatasource { get; set; } = new List<ICommitPageObject>();

        /// <summary>
        /// Used to check if the repository's database connection is available
        /// </summary>
        public IRepositoryConnectionChecker RepoConnectionChecker { get; set; } = new RepositoryConnectionChecker();

        /// <summary>
        /// The assignment order matters. NamedObject must exist before ScConnectionInfo is stored,
        /// because the cache is keyed by its server and database. ScConnectionInfo must be stored
        /// before DatabaseInfo is built, because SourceControlPath reads it. InvalidateDatabase
        /// must exist before it is handed to MappedObjects.
        /// </summary>
        public DatabaseMappingInfo(string serverName, string databaseName, SelsaRen.SourceControl.SC.Cache.ScConnectionInfoEx connection)
        {
            NamedObject = new SelsaRen.SourceControl.SC.Cache.NamedObject(serverName, databaseName);
            ScConnectionInfo = connection;
            DatabaseInfo = new global::SelsaRen.SourceControl.Ssms.SqlMetadata.DatabaseInfo(SourceControlPath, serverName, databaseName);
            InvalidateDatabase = new InvalidateDatabaseMetadata(this);
            MappedObjects = new MappedObjects(InvalidateDatabase);
        }

        /// <summary>
        /// The connection string for System databases
        /// </summary>
        public string ConnectionStringForSystemObjects
        {
            // Returns null when the database has no connection string yet. Otherwise it copies
            // that string with the catalog switched to the system-objects database and the connect
            // timeout set to 180 seconds.
            get
            {
                if (string.IsNullOrEmpty(DatabaseInfo.ConnectionString))
                    return null;

                var mappingConnection = new SqlConnectionStringBuilder(DatabaseInfo.ConnectionString);
                mappingConnection.InitialCatalog = DatabaseForSystemObjectsWithoutSquareBrackets;
                mappingConnection.ConnectTimeout = 180;
                return mappingConnection.ConnectionString;
            }
        }

        public string DatabaseForSystemObjectsWithoutSquareBrackets
        {
            get
            {
                // Removes every square bracket, so a configured value of "[master]" becomes
                // "master", which is the form InitialCatalog needs.
                return Regex.Replace(ScConnectionInfo.ScConnectionInfo.DatabaseForSysObjects, @"[\[\]]", "");
            }
        }

        public SelsaRen.Common.SC.ISCConnectionInfo DatabaseSCConnectionInfo
        {
            get
            {
                // Null when no mapping is cached for this server and database, so callers of the
                // other path properties must expect that too.
                return ScConnectionInfo == null ? null : ScConnectionInfo.ScConnectionInfo;
            }
        }

        public IInvalidateDatabaseMetadata InvalidateDatabase { get; }

        #region IDatabaseMappingInfo Members

        /// <summary>
        /// Used to store type mapping info for current Database
        /// The data is stored upon commit phase
        /// </summary>
        public SelsaRen.Common.SC.DbTypeToFileNameMap Map
        {
            // Reads and writes go straight to the shared cached connection info, so a change is
            // seen by every object mapped to the same database.
            get { return ScConnectionInfo.DbTypeToFileNameMap; }
            set { ScConnectionInfo.DbTypeToFileNameMap = value; }
        }

        public SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.ComparisonOptions ComparisonOptions
        {
            get { return ScConnectionInfo.ComparisonOptions; }
            set { ScConnectionInfo.ComparisonOptions = value; }
        }

        public int GetMaxCommentLength
        {
            get
            {
                // Builds a new, unopened native control for the configured source control type on
                // every read, only to ask its implementor for the maximum comment length.
                return new SelsaRen.SourceControl.SC.Interfaces.NativeSCControl(DatabaseSCConnectionInfo.SourceControlType).SCSystem.Implementor.CommentMaxLength;
            }
        }

        public SelsaRen.SourceControl.SC.Interfaces.ISourceControlSystem SCSystemForDBWithoutConnection
        {
            get
            {
                // Returns a fresh instance on every read, without setting host, user or password
                // and without calling Open.
                return new SelsaRen.SourceControl.SC.Interfaces.NativeSCControl(DatabaseSCConnectionInfo.SourceControlType);
            }
        }

        public SelsaRen.SourceControl.SC.Interfaces.ISourceControlSystem SourceControlSystemForDB
        {
            // Returns null when nothing is mapped. Otherwise the cached system is dropped if the
            // password check fails, or if the database uses the dedicated model and the repository
            // check returns false. A new native system is then built and opened when none is
            // cached.
            get
            {
                if (DatabaseSCConnectionInfo == null)
                    return null;

                if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlSystemForDb))
                {
                    m_sourceControlSystemForDb = null;
                    LogHelper.LogInformation("We have different user/pass for NativeSCSystem and for SCImplementator.");
                }
                else if (DatabaseSCConnectionInfo.DatabaseModel == global::SelsaRen.Common.SC.DatabaseModel.DedicatedDatabaseModel && !SourceControlExtHelper.SCSystemIsRepositoryChanged(m_sourceControlSystemForDb, DatabaseSCConnectionInfo.SourceControlFolder))
                {
                    m_sourceControlSystemForDb = null;
                    LogHelper.LogInformation("We have different local repositories maping remote with same user.");
                }

                // An empty local path passes the Contains test below, so a cached system that is
                // not a NativeSCControl is rebuilt only when it is null.
                var localRepositoryPath = string.Empty;
                var scSystem = m_sourceControlSystemForDb as SelsaRen.SourceControl.SC.Interfaces.NativeSCControl;
                if (scSystem != null)
                    localRepositoryPath = scSystem.GetRepositoryRootFolderLocalPath();

                // A native system whose local repository root is not part of the configured source
                // control folder is also rebuilt. For example, a root of C:\RepoA with a folder of
                // C:\RepoB\Db is replaced.
                if (m_sourceControlSystemForDb == null || !DatabaseSCConnectionInfo.SourceControlFolder.Contains(localRepositoryPath))
                {
                    var natSCSystem = new SelsaRen.SourceControl.SC.Interfaces.NativeSCControl(DatabaseSCConnectionInfo.SourceControlType);
                    natSCSystem.OnLoginFailedEventHandler += Utility.OnLoginFailedEventHandler;

                    natSCSystem.Properties["Host"] = DatabaseSCConnectionInfo.Server;
                    natSCSystem.UserName = DatabaseSCConnectionInfo.UserName;
                    // When no password is stored, a saved one is looked up and written back into
                    // the shared connection info, so later reads can find it.
                    if (string.IsNullOrEmpty(DatabaseSCConnectionInfo.Password))
                    {
                        var password = SourceControlExtHelper.GetPasswordForSccInfo(DatabaseSCConnectionInfo);
                        if (!string.IsNullOrEmpty(password))
                            DatabaseSCConnectionInfo.Password = password;
                    }
                    natSCSystem.Password = DatabaseSCConnectionInfo.Password;
                    natSCSystem.Properties["Repository"] = DatabaseSCConnectionInfo.Repository;

                    natSCSystem.IsRemoteAvailable = RepoConnectionChecker.RepositoryConnectionAvailable;

                    try
                    {
                        // Only a successful Open publishes the system to the per-database cache in
                        // Utility and to this field.
                        natSCSystem.Open(DatabaseSCConnectionInfo);
                        Utility.SCConnectionsCache[NamedObject] = natSCSystem;
                        m_sourceControlSystemForDb = natSCSystem;
                        return m_sourceControlSystemForDb;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error getting Database Native ISourceControlSystem; ", ex);
                        // Bad credentials surface as a cancellation rather than a source control
                        // error.
                        if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
                        {
                            throw new OperationCanceledException();
                        }
                        if (SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
                        {
                            // The failed system is still cached before RepoAvailabilityException
                            // is thrown, so the next read reuses it instead of reopening.
                            m_sourceControlSystemForDb = natSCSystem;
                            throw new SelsaRen.Common.SourceControl.Exceptions.RepoAvailabilityException(ex.Message);
                        }
                        // The connection warning is shown at most once, because the shared flag is
                        // cleared when the warning appears. Other errors are only logged and the
                        // getter returns null.
                        if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
                        {
                            if (ex.Message.Contains("Unable to connect to the remote server") ||
                                ex.Message.Contains("Could not open a connection to SQL Server") ||
                                ex.Message.Contains("HTTP code 404: Not Found") ||
                                SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
                            {
                                SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
                                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
                            }
                        }
                    }
                    return null;
                }
                return m_sourceControlSystemForDb;
            }
            set
            {
                // Assigning null closes the current system before dropping it. Assigning a new
                // instance does not close the old one.
                if (value == null)
                {
                    m_sourceControlSystemForDb?.Close();
                }
                m_sourceControlSystemForDb = value;
            }
        }

        public override SelsaRen.SourceControl.SC.Cache.NamedObject NamedObject { get; }

        public SelsaRen.SourceControl.SC.Cache.ScConnectionInfoEx ScConnectionInfo
        {
            get
            {
                // Reads the shared cache entry for this server and database, which may be null
                // when the database is not mapped.
                return SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database];
            }
            set
            {
                // Writes only when the cached entry is missing or differs by Equals, so storing
                // the same value again changes nothing. Assigning null always leaves the entry
                // null.
                if (SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database] == null ||
                    !SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database].Equals(value))
                {
                    SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database] = value;
                }
            }
        }

        #region Path

        public string RepositoryPath
        {
            // Throws if no connection info is mapped, as do LastChangesPath and SourceControlPath
            // below.
            get { return DatabaseSCConnectionInfo.ProjectPath; }
        }

        public string LastChangesPath
        {
            get
            {
                return ScConnectionInfo.ScConnectionInfo.LastChangesFolder;
            }
        }

        public string SourceControlPath
        {
            get
            {
                return ScConnectionInfo.ScConnectionInfo.SourceControlFolder;
            }
        }

        #endregion

        public IDatabase DatabaseInfo { get; }

        public SelsaRen.Common.Db.IDatabaseInfo CurrentSession
        {
            // Reuses the session only after one has been built and while its login equals
            // ServerConnection.TrueLogin, ignoring case. Reading the login opens the server
            // connection if it is closed.
            get
            {
                if (m_connectionStringBuilder != null && string.Equals(m_session.Login, ServerConnection.TrueLogin,
                        StringComparison.CurrentCultureIgnoreCase))
                    return m_session;

                // The rebuilt session takes integrated security from the current connection string
                // and uses a 45-second timeout. TrueLogin is read before CurrentUserPassword in
                // the argument list, so m_serverConnection is already set when the password is
                // read.
                m_connectionStringBuilder = new SqlConnectionStringBuilder(DatabaseInfo.ConnectionString);
                m_session = new SelsaRen.Common.Db.CurrentSession(DatabaseInfo.ServerName, DatabaseInfo.DatabaseName, m_connectionStringBuilder.IntegratedSecurity,
                    ServerConnection.TrueLogin, CurrentUserPassword) { Timeout = 45 };
                return m_session;
            }
        }

        public ILoadDatabaseSettingsInfo LoadDatabaseSettingsInfo()
        {
            // The settings object is created once, but the remote settings are fetched again on
            // every call.
            if (m_loadSettingsInfo == null)
            {
                m_loadSettingsInfo = new LoadDatabaseSettingsInfo(this);
            }
            m_loadSettingsInfo.GetRemoteDatabaseSettingInfo();
            return m_loadSettingsInfo;
        }

        public string MigrationScriptsPath
        {
            get
            {
                // Cuts the working folder at its last "SourceControl" and appends
                // "MigrationScripts". For example, C:\Repo\SourceControl\Db becomes
                // C:\Repo\MigrationScripts. The working folder must contain that word. Each read
                // also creates the folder if it is missing.
                var sourceControlPosition = ScConnectionInfo.ScConnectionInfo.WorkingFolder.LastIndexOf("SourceControl", StringComparison.Ordinal);
                var migrationScriptsPath = ScConnectionInfo.ScConnectionInfo.WorkingFolder.Remove(sourceControlPosition);

                migrationScriptsPath += "MigrationScripts";
                if (!Directory.Exists(migrationScriptsPath))
                    Directory.CreateDirectory(migrationScriptsPath);

                return migrationScriptsPath;
            }
        }

        public string CustomScriptsPath
        {
            get
            {
                return ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation;
            }
        }

        public IMappedObjects MappedObjects { get; }

        /// <summary>
        ///   Gets the tree node's corresponding source control item.
        /// </summary>
        /// <value>The database's corresponding SCItem.</value>
        public SelsaRen.SourceControl.SC.Interfaces.ISCItem SourceControlItem
        {
            get
            {
                // Drops the cached item when the password check fails, as SourceControlSystemForDB
                // does for the system.
                if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlItem))
                {
                    m_sourceControlItem = null;
                    LogHelper.LogInformation("We have differenet user/pass for NativeSCSystem and for SCImplementator.");
                }

                var totalSeconds = (DateTime.Now - m_lastRefreshedDateTime).Seconds;
                if (m_sourceControlItem != null && totalSeconds < 60)
                {
                    m_lastRefreshedDateTime = DateTime.Now;
                    m_sourceControlItem = null;
                }

                // A surviving cached item gets its Location set to the source control folder
                // again. If that fails, the item is discarded and fetched anew below.
                if (m_sourceControlItem != null)
                {
                    try
                    {
                        var natSystem = m_sourceControlItem as SelsaRen.SourceControl.SC.Interfaces.NativeSCItem;
                        if (natSystem != null && natSystem.Item == null)
                            LogHelper.LogWarning("A native SC item is a null reference");

                        m_sourceControlItem.Location = SourceControlPath;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(SelsaRen.SourceControl.SC.Utility.StringUtility.Format("Error fetching corresponding SCItem for {0}",
                   DatabaseInfo.DatabaseName), ex);
                        m_sourceControlItem = null;
                    }
                }

                // The fetch goes through SourceControlSystemForDB, which may open a connection or
                // return null. A null system throws here and falls into the generic handler.
                if (m_sourceControlItem == null)
                {
                    try
                    {
                        m_sourceControlItem = SourceControlSystemForDB.GetItem(RepositoryPath);
                        if (m_sourceControlItem != null && DatabaseSCConnectionInfo.IsNative)
                        {
                            if (string.IsNullOrEmpty(m_sourceControlItem.Location)) // if is a repo on remote, use temp local
                                m_sourceControlItem.Location = SourceControlPath;
                        }
                        return m_sourceControlItem;
                    }
                    catch (global::SelsaRen.Common.SourceControl.Exceptions.RepoAvailabilityException)
                    {
                        // Repository availability errors go to the caller unchanged, so it can
                        // tell an unreachable repository apart from other failures.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error getting SQLTreeNode ISourceControlItem; ", ex);
                        // Errors recognised as a bad password are rethrown after being logged.
                        if (SourceControlExtHelper.SCErrorIsCausedByBadPassword(ex.Message))
                        {
                            throw;
                        }
                        // For a native repository, an invalid-password or authorization error
                        // disconnects, reopens and fetches the item once more.
                        if (ex.Message.ToLower(CultureInfo.InvariantCulture) == "invalid password" ||
                            ex.Message.ToLowerInvariant().Contains("authorization failed"))
                        {
                            // The retry disconnects and reopens the same cached native control,
                            // then fetches the item once. A failure in this retry is only logged
                            // and falls through to the warning check.
                            if (DatabaseSCConnectionInfo != null && DatabaseSCConnectionInfo.IsNative)
                            {
                                try
                                {
                                    var nativeSCControl = SourceControlSystemForDB as SelsaRen.SourceControl.SC.Interfaces.NativeSCControl;
                                    nativeSCControl.Disconnect(DatabaseSCConnectionInfo);
                                    nativeSCControl.Open(DatabaseSCConnectionInfo);
                                    m_sourceControlItem = nativeSCControl.GetItem(RepositoryPath); // retry
                                    if (m_sourceControlItem != null && string.IsNullOrEmpty(m_sourceControlItem.Location))
                                        m_sourceControlItem.Location = SourceControlPath;
                                    return m_sourceControlItem;
                                }
                                catch (Exception exInter)
                                {
                                    LogHelper.LogException("TreeNodes.cs, SourceControlItem inter", exInter);
                                }
                            }
                        }
                        // Like SourceControlSystemForDB, this warns once per session for
                        // unreachable servers or a missing repository. Any other error returns
                        // null.
                        if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
                        {
                            if (ex.Message.Contains("Unable to connect to the remote server") ||
                                ex.Message.Contains("Could not open a connection to SQL Server") ||
                                ex.Message.Contains("HTTP code 404: Not Found")) // this happens when repo name is wrong or does not exist anymore
                            {
                                MetroMessageSC.Warning(ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
                                SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
                            }
                        }
                    }
                    return null;
                }
                return m_sourceControlItem;
            }
        }

        internal ServerConnection ServerConnection
        {
            // The connection is rebuilt when DatabaseInfo's connection string no longer equals the
            // one in use, and it is always opened before being returned. Each read may therefore
            // reach the server.
            get
            {
                if (m_serverConnection == null)
                {
                    var sqlConnection = new Microsoft.Data.SqlClient.SqlConnection(DatabaseInfo.ConnectionString);
                    m_serverConnection = new ServerConnection(sqlConnection);
                }
                if (DatabaseInfo.ConnectionString.CompareTo(m_serverConnection.ConnectionString) != 0)
                {
                    var sqlConnection = new Microsoft.Data.SqlClient.SqlConnection(DatabaseInfo.ConnectionString);
                    m_serverConnection = new ServerConnection(sqlConnection);
                }

                if (!m_serverConnection.IsOpen)
                    m_serverConnection.Connect();

                return m_serverConnection;
            }
        }
        /// <summary>
        /// Gets the current user in upper case (JOHN)
        /// </summary>
        public string CurrentUser
        {
            // Reading this opens the server connection if it is closed.
            get { return ServerConnection.TrueLogin.ToUpper(); }
        }
        /// <summary>
        /// Gets the password for the logged in the current user.
        /// </summary>
        /// <value>The current user password.</value>
        internal string CurrentUserPassword
        {
            get
            {
                // Reads the password straight from the field's connection string, without going
                // through the ServerConnection property.
                var builder = new SqlConnectionStringBuilder(m_serverConnection.ConnectionString);
                return builder.Password;
            }
        }

        /// <summary>
        /// Inserts item to DatabaseVersions
        /// </summary>
        /// <param name="databaseSettingsInfo">Collection of properties to be inserted in Database Versions</param>
        /// <param name="actionType">Commit action</param>
        public void RaiseDatabaseVersion(IDatabaseSettingsInfo databaseSettingsInfo, ActionType actionType)
        {
            // Forwards to the metadata object, which records the version row for the commit
            // action.
            DatabaseInfo.RaiseDatabaseVersion(databaseSettingsInfo, actionType);
        }

        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the corresponding folder item for an object's type.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <returns>The corresponding <see cref="ISCItem"/> for a specific object type.</returns>
        public SelsaRen.SourceControl.SC.Interfaces.ISCItem GetScFolder(SqlObjClass type)
        {
            // Walks the repository tree along the folder mapped for the object type. For example,
            // with a mapped folder of Programmability\Procedures, it finds the child
            // Programmability and then its child Procedures.
            var sourceControlItem = SourceControlItem;
            // Returns null when the database item cannot be fetched, when the type has no mapping,
            // or when any folder on the path is missing.
            if (sourceControlItem == null)
                return null;

            var typeToFileNameMapItem = Map[type];
            if (typeToFileNameMapItem == null)
                return null;

            // Folder paths in the map use backslashes, so each segment is one level of the
            // repository tree.
            var paths = typeToFileNameMapItem.Folder.Split('\\');

            SelsaRen.SourceControl.SC.Interfaces.ISCItem parent = sourceControlItem;
            foreach (var path in paths)
            {
                parent = FindScFolder(parent, path);
                if (parent == null)
                    break;
            }
            return parent;
        }

        #region Node(s)

        public void UpdateTreeNode(SsmsNodeContext nodeContext, TreeNode node)
        {
            // Calls the base overload, which takes its arguments in the other order. If it returns
            // false, the image, the connection string and the metadata are left untouched.
            if (!UpdateTreeNode(node, nodeContext))
            {
                return;
            }

            UpdateNodeImage(SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedIn);

            // The node's connection string is reused with the catalog forced to this database,
            // because the node context may point to another catalog.
            var connection = new SqlConnectionStringBuilder(nodeContext.ConnectionString) { InitialCatalog = DatabaseInfo.DatabaseName };
            DatabaseInfo.ConnectionString = connection.ToString();

            // Runs only after the connection string has been replaced.
            InvalidateDatabase.StartNewOrUseExisting();
        }

        public void UpdateVisibleChildNodes(SsmsNodeContext context)
        {
            // Returns without changes when the context has no tree node.
            var treeNode = context.GetTreeNode();
            if (treeNode == null)
                return; // this should not happen


            // Every cached object mapping is unmapped before the tree is walked, so the walk below
            // redraws the visible nodes from fresh mappings.
            if (InvalidateDatabase.Objects != null)
            {
                foreach (var omi in InvalidateDatabase.Objects.Values)
                {
                    ((ObjectMappingInfo)omi).UnmapObject();
                }
            }

            UpdateTreeNode(context, treeNode); // we are updating child nodes, make sure to update our parent node (server,db,folder)
            UpdateVisibleChildNodes(treeNode.Nodes);
        }

        public override void UnmapObject()
        {
            // Unmaps the database itself, then each cached object mapping. It finally clears this
            // database's entry in the shared connection cache, so ScConnectionInfo reads null
            // afterwards.
            base.UnmapObject();

            if (InvalidateDatabase.Objects != null)
            {
                foreach (var omi in InvalidateDatabase.Objects.Values)
                {
                    ((ObjectMappingInfo)omi).UnmapObject();
                }
            }

            ScConnectionInfo = null;
        }

        /// <summary>
        /// NOTE: This is the special version of overload used for SQL Nodes
        /// </summary>
        public void UpdateNodeImage()
        {
            // Uses the same checked-in status that UpdateTreeNode applies to the database node.
            UpdateNodeImage(SelsaRen.SourceControl.SC.Interfaces.MappedStatus.CheckedIn);
        }

        public IObjectMappingInfo NewName(IObjectMappingInfo omi, SqlObjClass type, string schema, string name)
        {
            // Runs only when the first lookup found nothing and the name contains '@'. Every '@'
            // becomes a backslash and the lookup is repeated, so "a@b" is looked up as "a\b".
            // Otherwise omi is returned unchanged.
            if (omi == null && !string.IsNullOrEmpty(name) && name.Contains(@"@"))
            {
                name = name.Replace("@", @"\");
                omi = MappedObjects.GetObjectMapping(type, schema, name);
            }
            return omi;
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Finds one of the child folders in a source control item.
        /// </summary>
        /// <param name="parent">The parent item.</param>
        /// <param name="folderName">The folder name.</param>
        /// <returns>Returns the <see cref="ISCItem"/> corresponding to the folder or null if it is not found.</returns>
        private static SelsaRen.SourceControl.SC.Interfaces.ISCItem FindScFolder(SelsaRen.SourceControl.SC.Interfaces.ISCItem parent, string folderName)
        {
            // Matches only items of the Project type whose name equals the folder name, ignoring
            // case. The first match wins, and null means no such child exists.
            foreach (SelsaRen.SourceControl.SC.Interfaces.ISCItem item in parent.Items)
            {
                if (item.Type == SelsaRen.SourceControl.SC.Interfaces.SourceControlItemType.Project &&
                    string.Compare(item.Name, folderName, StringComparison.OrdinalIgnoreCase) == 0)
                    return item;
            }
            return null;
        }

        private void UpdateVisibleChildNodes(TreeNodeCollection nodes)
        {
            // A node that maps to an object is updated and redrawn, and its children are not
            // visited. An unmapped node is descended into only when it is expanded, so collapsed
            // subtrees are skipped. Nodes that expose no INodeInformation are ignored.
            foreach (TreeNode node in nodes)
            {
                var nodeInformation = (node as IServiceProvider)?.GetService(typeof(INodeInformation)) as INodeInformation;
                if (nodeInformation != null)
                {
                    var ctx = new SsmsNodeContext(nodeInformation);
                    var omi = MappedObjects.GetObjectMapping(ctx);
                    if (omi != null)
                    {
                        omi.UpdateTreeNode(ctx, node);
                        omi.UpdateNodeImage();
                    }
                    else if (node.IsExpanded)
                    {
                        UpdateVisibleChildNodes(node.Nodes);
                    }
                }
            }
        }
        #endregion
    }
}
