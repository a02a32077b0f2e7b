/*
 * Binds one mapped database (server plus database name) to its source control connection, its SQL
 * Server connection and its Object Explorer tree node. Connection settings live in the shared
 * SourceControlExtHelper.MappingAllUsedConnectionsInfo table, keyed by the server and database in
 * NamedObject, so every instance for the same pair reads and writes the same entry. The source
 * control system and repository item are cached in fields and rebuilt when credentials, repository
 * folder or connection checks say the cache is stale. Tree binding goes through the base class:
 * UpdateTreeNode binds the database node, and UpdateVisibleChildNodes walks expanded children to
 * bind mapped objects found through MappedObjects. UnmapObject restores icons and clears the
 * shared connection entry.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Diff;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.SqlMetadata;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.UI;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	/// <summary>
	/// Provides the means for handling database mapping.
	/// </summary>
	///  Wraper class for: SelsaRen.SourceControlTool.IDatabaseMappingInfo
	internal class DatabaseMappingInfo : MappedObjectInfoBase, IDatabaseMappingInfo, ISqlDatabaseMappingConnectionInfo
	{
		/// <summary>
		/// Cached SQL Server connection, created lazily by the ServerConnection property and
		/// replaced whenever DatabaseInfo.ConnectionString no longer matches it.
		/// </summary>
		ServerConnection m_serverConnection;
		/// <summary>
		/// Control for source control system for database.
		/// </summary>
		ISourceControlSystem m_sourceControlSystemForDb;
		/// <summary>
		/// Control for source control item.
		/// </summary>
		ISCItem m_sourceControlItem;

        /// <summary>
        /// Created on the first LoadDatabaseSettingsInfo call and reused after that.
        /// </summary>
        private ILoadDatabaseSettingsInfo m_loadSettingsInfo;

        private DateTime m_lastRefreshedDateTime = DateTime.MinValue;

        /// <summary>
        /// Objects shown on the commit page.
        /// </summary>
        public IList<ICommitPageObject> CommitPageDatasource { get; set; } = new List<ICommitPageObject>();

        /// <summary>
        /// Checks whether the remote repository is reachable.
        /// </summary>
        public IRepositoryConnectionChecker RepoConnectionChecker { get; set; } = new RepositoryConnectionChecker();

        public DatabaseMappingInfo(string serverName, string databaseName, ScConnectionInfoEx connection)
        {
            // NamedObject must be set first, because the ScConnectionInfo setter uses its server
            // and database as the key into the shared table.
            NamedObject = new NamedObject(serverName, databaseName);
            ScConnectionInfo = connection;
            // Runs after ScConnectionInfo is stored, because SourceControlPath reads the folder
            // back from that shared entry.
            DatabaseInfo = new DatabaseInfo(SourceControlPath, serverName, databaseName);
            InvalidateDatabase = new InvalidateDatabaseMetadata(this);
            // MappedObjects is handed the invalidation object built on the line above, so the two
            // statements must stay in this order.
            MappedObjects = new global::SelsaRen.SourceControlTool.MappedObjects(InvalidateDatabase);

        }

        /// <summary>
        /// Connection string for system database
        /// </summary>
        public string ConnectionStringForSystemObjects
        {
            get
            {
                // With no database connection string yet, there is nothing to derive, so callers
                // get null.
                if (string.IsNullOrEmpty(DatabaseInfo.ConnectionString))
                {
                    return null;
                }
                // The database's connection string is copied with only the catalog switched to the
                // system-objects database and a 180-second connect timeout.
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(DatabaseInfo.ConnectionString)
                {
                    InitialCatalog = DatabaseForSystemObjectsWithoutSquareBrackets,
                    ConnectTimeout = 180
                };
                return sqlConnectionStringBuilder.ConnectionString;
            }
        }

        /// <summary>
        /// Name of system database without square bracket
        /// </summary>
        public string DatabaseForSystemObjectsWithoutSquareBrackets
        {
            get
            {
                // Strips every '[' and ']' so the name can be used as InitialCatalog, e.g.
                // "[MyDb]" becomes "MyDb".
                return System.Text.RegularExpressions.Regex.Replace(
                    ScConnectionInfo.ScConnectionInfo.DatabaseForSysObjects, @"[\[\]]", "");
            }
        }

        /// <summary>
        /// Connection info of interface ISCConnectionInfo.
        /// </summary>
        public ISCConnectionInfo DatabaseSCConnectionInfo
        {
            // Null when the shared table has no entry for this server and database, for example
            // after UnmapObject.
            get { return ScConnectionInfo?.ScConnectionInfo; }
        }

        /// <summary>
        /// Invalidate database.
        /// </summary>
        public IInvalidateDatabaseMetadata InvalidateDatabase { get; }

        /// <summary>
        /// Gets or sets the DbTypeToFileNameMap for DB mapping.
        /// </summary>
        public DbTypeToFileNameMap Map
        {
            // Map and ComparisonOptions read and write through the shared ScConnectionInfoEx, so a
            // change here is seen by every instance for the same server and database.
            get { return ScConnectionInfo.DbTypeToFileNameMap; }
            set { ScConnectionInfo.DbTypeToFileNameMap = value; }
        }

        /// <summary>
        /// Gets or Sets the ComparisonOptions for DB mapping.
        /// </summary>
        public SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.ComparisonOptions ComparisonOptions
        {
            get { return ScConnectionInfo.ComparisonOptions; }
            set { ScConnectionInfo.ComparisonOptions = value; }
        }

        /// <summary>
        /// Gets maximun length of comments per object for DB mapping.
        /// </summary>
        public int GetMaxCommentLength
        {
            get
            {
                // Builds a fresh, unopened control from the source control type only to read the
                // implementor's comment length limit.
                NativeSCControl nativeSCControl = new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType);
                return nativeSCControl.SCSystem.Implementor.CommentMaxLength;
            }
        }

        /// <summary>
        /// Source control system without connection for DB mapping.
        /// </summary>
        public ISourceControlSystem SCSystemForDBWithoutConnection
        {
            // Each read returns a new NativeSCControl that is never opened.
            get { return new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType); }
        }

		/// <summary>
		/// Source control system for database.
		/// </summary>
		public ISourceControlSystem SourceControlSystemForDB
		{
			get
			{
                // Without connection info there is no source control system to build, so null is
                // returned and the cache is left as it is.
                if (DatabaseSCConnectionInfo == null)
				{
					return null;
				}

                // A cached system whose password check fails is dropped, which forces the rebuild
                // below.
                if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlSystemForDb))
				{
                   m_sourceControlSystemForDb = null; // if we have different user/pass for NativeSCSystem and for SCImplementator
                   LogHelper.LogInformation("We have different user/pass for NativeSCSystem and for SCImplementator.");
                }
                else if(DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Databasespecific
                    && !SourceControlExtHelper.SCSystemIsRepositoryChanged(m_sourceControlSystemForDb, DatabaseSCConnectionInfo.SourceControlFolder))
                {
                    m_sourceControlSystemForDb = null;
                    LogHelper.LogInformation("We have different local repositories maping remote with same user.");
                }
                string sRootMappedFolder = string.Empty;
                NativeSCControl nativeSCControl = m_sourceControlSystemForDb as NativeSCControl;
                if (nativeSCControl != null)
                {
                    sRootMappedFolder = nativeSCControl.GetRepositoryRootFolderLocalPath();
                }

                // The cached system is reused only when it exists and the configured source
                // control folder contains the root local path of the cached native control;
                // otherwise a new one is built and opened.
                if (m_sourceControlSystemForDb == null || !DatabaseSCConnectionInfo.SourceControlFolder.Contains(sRootMappedFolder))
                {
                    NativeSCControl nativeSCControl1 = new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType);
                    nativeSCControl1.OnLoginFailedEventHandler += Utility.OnLoginFailedEventHandler;
                    nativeSCControl1.Properties["Host"] = DatabaseSCConnectionInfo.Server;
                    nativeSCControl1.UserName = DatabaseSCConnectionInfo.UserName;
                    // When no password is stored, one is looked up through the helper and written
                    // back into the connection info, so later reads find it.
                    if (string.IsNullOrEmpty(DatabaseSCConnectionInfo.Password))
                    {
                        string password = SourceControlExtHelper.GetPasswordForSccInfo(DatabaseSCConnectionInfo);
                        if (!string.IsNullOrEmpty(password))
                            DatabaseSCConnectionInfo.Password = password;
                    }
                    nativeSCControl1.Password = DatabaseSCConnectionInfo.Password;
                    nativeSCControl1.Properties["Repository"] = DatabaseSCConnectionInfo.Repository;
                    nativeSCControl1.IsRemoteAvailable = RepoConnectionChecker.RepositoryConnectionAvailable;
                    try
                    {
                        // Only after Open succeeds is the control put into the shared connections
                        // cache and this instance's cache, and then returned.
                        nativeSCControl1.Open(DatabaseSCConnectionInfo);
                        Utility.SCConnectionsCache[NamedObject] = nativeSCControl1;
                        m_sourceControlSystemForDb = nativeSCControl1;
                        return m_sourceControlSystemForDb;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error getting Database Native ISourceControlSystem; ", ex);
                        // Credential failures become OperationCanceledException, so callers see a
                        // cancelled operation rather than a source control error.
                        if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
                        {
                            throw new OperationCanceledException();
                        }

                        if (SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
                        {
                             // For errors attributed to source control, the unopened control is
                             // still cached before RepoAvailabilityException is raised, so the
                             // next read goes through the reuse checks above.
                             m_sourceControlSystemForDb = nativeSCControl1;
                            throw new RepoAvailabilityException(ex.Message);
                        }

                        // The warning is shown once: the shared flag is cleared before the message
                        // box appears, and later connection failures only get logged.
                        if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer &&
                            ( ex.Message.Contains("Unable to connect to the remote server") 
                            || ex.Message.Contains("Could not open a connection to SQL Server") 
                            || ex.Message.Contains("HTTP code 404: Not Found")
                            || SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message)))
                        {
                            SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;

                            MetroMessageSC.Warning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, ex.Message,
                                MessageBoxButtons.OK);
                        }
                    }
                    // Any failure that was not rethrown ends here with null and leaves the
                    // previous cache value in place.
                    return null;
                }
                else
                {
                    return m_sourceControlSystemForDb;
                }
            }
            set
            {
                // Assigning null closes the current system before the reference is cleared; any
                // other value simply replaces the cache without closing the old one.
                if (value == null)
                {
                    //disble sc - close system
                    if (m_sourceControlSystemForDb != null)
                        m_sourceControlSystemForDb.Close();
                }
                m_sourceControlSystemForDb = value;
            }
        }

        /// <summary>
        /// Set only in the constructor; its server and database are the key for all shared lookups
        /// in this class.
        /// </summary>
        public override NamedObject NamedObject { get; }

        public ScConnectionInfoEx ScConnectionInfo {
            get
            {
                // No instance state: the value always comes from the shared table, so two
                // instances for the same server and database see the same object.
                return SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database];
            }
            set
            {
                // Writes only when there is no entry yet or the new value is not Equal to the
                // stored one.
                if (SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database] == null) 
                {
                    SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database] = value;
                }
                else if (!SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database]
                    .Equals(value))
                {
                    SourceControlExtHelper.MappingAllUsedConnectionsInfo[NamedObject.Server, NamedObject.Database] = value;
                }
            }
        }




        /// <summary>
        /// Repository path 
        /// </summary>
        public string RepositoryPath
        {
            // Reads through DatabaseSCConnectionInfo without a null check, so this needs
            // connection info to be present.
            get { return DatabaseSCConnectionInfo.ProjectPath; }
        }
        
        /// <summary>
        /// Local path of the last changes folder
        /// </summary>
        public string LastChangesPath
        {
            get { return ScConnectionInfo.ScConnectionInfo.LastChangesFolder; }
        }

        /// <summary>
        /// Local path of the source control folder
        /// </summary>
        public string SourceControlPath
        {
            get { return ScConnectionInfo.ScConnectionInfo.SourceControlFolder; }
        }

        /// <summary>
        /// Information about mapped database in the tree node.
        /// </summary>
        public IDatabase DatabaseInfo { get; }

        /// <summary>
        /// Current database session.
        /// </summary>
        public IDatabaseInfo CurrentSession
        {
            get
            {
                // The session is rebuilt on first use, or when the server connection's login
                // differs from the cached session's login, ignoring case.
                if (m_connectionStringBuilder == null ||
                    !string.Equals(m_session.Login, ServerConnection.TrueLogin, StringComparison.CurrentCultureIgnoreCase))
                {
                    m_connectionStringBuilder = new SqlConnectionStringBuilder(DatabaseInfo.ConnectionString);
                    // ServerConnection.TrueLogin is evaluated before CurrentUserPassword in this
                    // argument list, so m_serverConnection has been created and opened by the time
                    // the password is read from it.
                    m_session = new CurrentSession(DatabaseInfo.ServerName, DatabaseInfo.DatabaseName,
                        m_connectionStringBuilder.IntegratedSecurity, ServerConnection.TrueLogin, CurrentUserPassword)
                    {
                        Timeout = 45U
                    };
                }
                return m_session;
            }
        }

        /// <summary>
        /// Database settings for loading.
        /// </summary>
        public ILoadDatabaseSettingsInfo LoadDatabaseSettingsInfo()
        {
            // The settings object is created once, but GetRemoteDatabaseSettingInfo runs on every
            // call, so each call refreshes the remote settings.
            if (m_loadSettingsInfo == null)
            {
                m_loadSettingsInfo = new LoadDatabaseSettingsInfo(this);
            }

            m_loadSettingsInfo.GetRemoteDatabaseSettingInfo();
            return m_loadSettingsInfo;
        }

        /// <summary>
        /// Local path of the migration scripts folder
        /// </summary>
        public string MigrationScriptsPath
        {
            get
            {
                // WorkingFolder must contain "SourceControl"; if it does not, LastIndexOf returns
                // -1 and Remove throws.
                int lastIndex = ScConnectionInfo.ScConnectionInfo.WorkingFolder.LastIndexOf("SourceControl", StringComparison.Ordinal);
                // Cuts at the last "SourceControl" and appends "MigrationScripts", e.g.
                // "C:\Work\SourceControl\Db" becomes "C:\Work\MigrationScripts".
                string sMigrationScriptsPath = ScConnectionInfo.ScConnectionInfo.WorkingFolder.Remove(lastIndex);
                sMigrationScriptsPath += "MigrationScripts";
                if (!Directory.Exists(sMigrationScriptsPath))
                {
                    // The folder is created on read, so callers can write into the returned path
                    // right away.
                    Directory.CreateDirectory(sMigrationScriptsPath);
                }
                return sMigrationScriptsPath;
            }
        }

        /// <summary>
        /// Local path of the custom scripts folder.
        /// </summary>
        public string CustomScriptsPath
        { get { return ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation; } }


        /// <summary>
        /// Mapped objects for this database.
        /// </summary>
        public IMappedObjects MappedObjects { get; }

        

        /// <summary>
        /// Source control item in this database
        /// </summary>
        public ISCItem SourceControlItem
        {
            get
            {
                // A cached item whose password check fails is discarded so that it is fetched
                // again.
                if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlItem))
                {
                    m_sourceControlItem = null; // if we have differenet user/pass for NativeSCSystem and for SCImplementator
                    LogHelper.LogInformation("We have differenet user/pass for NativeSCSystem and for SCImplementator.");
                }

                int iSecondsAfterLastRefresh = (DateTime.Now - m_lastRefreshedDateTime).Seconds;
                if (m_sourceControlItem != null && iSecondsAfterLastRefresh < 60)
                      {
                    m_lastRefreshedDateTime = DateTime.Now;
                    m_sourceControlItem = null;
                }

                if (m_sourceControlItem != null)
                {
                    try
                    {
                        NativeSCItem sCItem = m_sourceControlItem as NativeSCItem;
                        if (sCItem!=null && sCItem.Item == null)
                        {
                            LogHelper.LogWarning("A native SC item is a null reference");
                        }
                        m_sourceControlItem.Location = SourceControlPath;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(StringUtility.Format("Error fetching corresponding SCItem for {0}",DatabaseInfo.DatabaseName), ex);
                        m_sourceControlItem = null;
                    }
                }

                if (m_sourceControlItem == null)
                {
                    try
                    {
                        // Fetches the repository item at ProjectPath through the source control
                        // system, which may itself be rebuilt or reopened during this read.
                        m_sourceControlItem = SourceControlSystemForDB.GetItem(RepositoryPath);
                        // Only native connections get their empty Location filled with the local
                        // source control folder.
                        if (m_sourceControlItem != null && DatabaseSCConnectionInfo.IsNative && string.IsNullOrEmpty(m_sourceControlItem.Location))
                        {
                            m_sourceControlItem.Location = SourceControlPath;
                        }

                        return m_sourceControlItem;
                    }
                    catch (RepoAvailabilityException)
                    {


                        // Repository availability errors pass through unchanged, so callers can
                        // tell an unreachable repository apart from other failures.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error getting SQLTreeNode ISourceControlItem; ", ex);

                        // Bad-password errors are rethrown after logging instead of triggering the
                        // reconnect below.
                        if (SourceControlExtHelper.SCErrorIsCausedByBadPassword(ex.Message))
                        {
                            throw;
                        }

                        // On an auth failure the native connection is reopened and the item is
                        // fetched once more.
                        if (ex.Message.ToLower(CultureInfo.InvariantCulture) == "invalid password" ||
                            ex.Message.ToLowerInvariant().Contains("authorization failed"))
                        {
                            // Only native connections are reconnected; the system is disconnected
                            // and reopened, then the item is fetched once more with the same
                            // Location fill.
                            if (DatabaseSCConnectionInfo != null && DatabaseSCConnectionInfo.IsNative)
                            {
                                try
                                {
                                    NativeSCControl nativeSCControl = SourceControlSystemForDB as NativeSCControl;
                                    nativeSCControl.Disconnect(DatabaseSCConnectionInfo);
                                    nativeSCControl.Open(DatabaseSCConnectionInfo);
                                    m_sourceControlItem = nativeSCControl.GetItem(RepositoryPath);
                                    if (m_sourceControlItem != null && string.IsNullOrEmpty(m_sourceControlItem.Location))
                                        m_sourceControlItem.Location = SourceControlPath;
                                    return m_sourceControlItem;

                                }
                                catch (Exception e)
                                {
                                    // A failed retry is only logged; control falls through to the
                                    // warning check and then to the null return.
                                    LogHelper.LogException("TreeNodes.cs, SourceControlItem inter", e);
                                }
                            }
                        }

                        // Shows the connection warning at most once through the shared flag;
                        // unlike the system getter, this check does not include errors attributed
                        // to source control.
                        if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer && 
                            (ex.Message.Contains("Unable to connect to the remote server") 
                            || ex.Message.Contains("Could not open a connection to SQL Server")
                            || ex.Message.Contains("HTTP code 404: Not Found")))
                        {
                            MetroMessageSC.Warning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);

                            SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
                        }
                    }

                    // Every non-rethrown failure ends with null, and m_sourceControlItem keeps
                    // whatever value it had at that point.
                    return null;
                }

                return m_sourceControlItem;
            }
        }

        /// <summary>
        /// Indicates the current user in the tree node.
        /// </summary>
        public string CurrentUser
        {
            // Reading this opens the SQL Server connection if it is not open yet.
            get { return ServerConnection.TrueLogin.ToUpper(); }
        }

		/// <summary>
		/// Current database session
		/// </summary>
		SqlConnectionStringBuilder m_connectionStringBuilder;
		/// <summary>
		/// Cached session, rebuilt together with m_connectionStringBuilder when the login changes.
		/// </summary>
		IDatabaseInfo m_session;

        /// <summary>
        /// Gets the SQL Server connection for the mapped database.
        /// </summary>
        internal Microsoft.SqlServer.Management.Common.ServerConnection ServerConnection
        {
            get
            {
                // The connection is created lazily and recreated when the connection string
                // differs by ordinal comparison, so a change made by UpdateTreeNode takes effect
                // on the next read.
                if (m_serverConnection == null)
                {
                    var connection = new SqlConnection(DatabaseInfo.ConnectionString);
                    m_serverConnection = new ServerConnection(connection);
                }

                if (DatabaseInfo.ConnectionString.CompareTo(m_serverConnection.ConnectionString) != 0)
                {
                    var connection = new SqlConnection(DatabaseInfo.ConnectionString);
                    m_serverConnection = new ServerConnection(connection);
                }

                if (!m_serverConnection.IsOpen)
                {
                    // Every read returns an open connection, which means this getter can block on
                    // or fail with a connect error.
                    m_serverConnection.Connect();
                }

                return m_serverConnection;
            }
        }

        /// <summary>
        /// Reads m_serverConnection directly, so ServerConnection must have been read at least once
        /// before this property.
        /// </summary>
        internal string CurrentUserPassword
        {
            get
            {
                SqlConnectionStringBuilder connectionStringBuilder =
                    new SqlConnectionStringBuilder(m_serverConnection.ConnectionString);
                return connectionStringBuilder.Password;
            }
        }

        /// <summary>
        /// Raise database version.
        /// </summary>
        /// <param name="databaseSettingsInfo">Model: IDatabaseSettingsInfo</param>
        /// <param name="actionType">Model: ActionType</param>
        public void RaiseDatabaseVersion(IDatabaseSettingsInfo databaseSettingsInfo, ActionType actionType)
        {
            DatabaseInfo.RaiseDatabaseVersion(databaseSettingsInfo, actionType);
        }
		/// <summary>
		/// Walks the repository folder tree along the mapped folder for the object type; e.g. a map
		/// folder "Schema\Tables" finds "Schema" under the database item and then "Tables" under
		/// that.
		/// </summary>
		public ISCItem GetScFolder(SqlObjClass type)
		{
			ISCItem dbItem = SourceControlItem;
			// Returns null when there is no database item, no map entry for the type, or any path
			// segment is missing.
			if (dbItem == null)
			{
				return null;
			}

			DbTypeToFileNameMapItem mapItem = Map[type];

			if (mapItem == null)
			{
				return null;
			}

			string[] dirNodes = mapItem.Folder.Split('\\');

			ISCItem tempItem = dbItem;
			foreach (string directory in dirNodes)
			{
				tempItem = FindScFolder(tempItem, directory);
				if (tempItem == null)
				{
					break;
				}
			}
			return tempItem;
		}

		/// <summary>
		/// Returns the first direct child that is a folder and whose name matches ignoring case, or
		/// null if none matches; only one level is searched.
		/// </summary>
		private static ISCItem FindScFolder(ISCItem parent, string folderName)
		{
			foreach (ISCItem child in parent.Items)
			{
				if (child.Type == SourceControlItemType.Folder && string.Compare(child.Name, folderName, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return child;
				}
			}

			return null;
		}

        /// <summary>
        /// When base.UpdateTreeNode reports that this node is already bound, nothing is updated,
        /// including the connection string.
        /// </summary>
        public void UpdateTreeNode(SsmsNodeContext nodeContext, TreeNode node)
        {
            if (!base.UpdateTreeNode(node, nodeContext))
            {
                return;
            }
            UpdateNodeImage(MappedStatus.UpToDate);
            // The node's server connection string is copied with its catalog set to this database,
            // so ServerConnection and CurrentSession connect to the mapped database.
            SqlConnectionStringBuilder databaseConnectionStringBuilder =
                new SqlConnectionStringBuilder(nodeContext.ConnectionString) { InitialCatalog = DatabaseInfo.DatabaseName };
            DatabaseInfo.ConnectionString = databaseConnectionStringBuilder.ToString();
            // Starts metadata invalidation only after the connection string has been updated.
            InvalidateDatabase.StartNewOrUseExisting();
        }

        /// <summary>
        /// Recursively binds mapped objects among the given nodes; the children of a node that has
        /// its own mapping are not visited, and unexpanded nodes are skipped.
        /// </summary>
        private void UpdateVisibleChildNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                IServiceProvider serviceProvider = n as IServiceProvider;
                // Nodes that do not provide INodeInformation are ignored.
                INodeInformation info = serviceProvider != null
                    ? serviceProvider.GetService(typeof(INodeInformation)) as INodeInformation
                    : null;
                if (info != null)
                {
                    SsmsNodeContext context = new SsmsNodeContext(info);
                    IObjectMappingInfo omi;
                    if ((omi = MappedObjects.GetObjectMapping(context)) != null)
                    {
                        omi.UpdateTreeNode(context, n);
                        omi.UpdateNodeImage();
                    }
                    else if (n.IsExpanded)
                    {
                        UpdateVisibleChildNodes(n.Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Unmaps all invalidated objects to restore their icons, then rebinds the database node
        /// and walks its visible children again.
        /// </summary>
        public void UpdateVisibleChildNodes(SsmsNodeContext context)
        {
            TreeNode n = context.GetTreeNode();
            if (n == null)
            {
                return;
            }
            // Objects can be null here, so the unmap loop runs only when invalidation has produced
            // a collection.
            if (InvalidateDatabase.Objects != null)
            {
                foreach (IObjectMappingInfo mo in InvalidateDatabase.Objects.Values)
                {
                    ((ObjectMappingInfo) mo).UnmapObject();
                }
            }
            UpdateTreeNode(context, n);
            UpdateVisibleChildNodes(n.Nodes);
        }

        /// <summary>
        /// Restores this node's icon, restores the icons of all invalidated objects, and then
        /// clears the shared connection entry for this server and database.
        /// </summary>
        public override void UnmapObject()
        {
            base.UnmapObject();
            if (InvalidateDatabase.Objects != null)
            {
                foreach (IObjectMappingInfo mo in InvalidateDatabase.Objects.Values)
                {
                    ((ObjectMappingInfo) mo).UnmapObject();
                }
            }
            // The setter writes null into the shared table, so every instance for this server and
            // database loses its connection info.
            ScConnectionInfo = null;
        }

        public void UpdateNodeImage()
        {
            UpdateNodeImage(MappedStatus.UpToDate);
        }

        /// <summary>
        /// When no mapping is given and the name contains '@', every '@' becomes '\' and the lookup
        /// is retried, e.g. "a@b" is looked up as "a\b"; otherwise omi is returned unchanged.
        /// </summary>
        public IObjectMappingInfo NewName(IObjectMappingInfo omi, SqlObjClass type, string schema, string name)
        {
            if (omi == null && !string.IsNullOrEmpty(name) && name.Contains("@"))
            {
                name = name.Replace("@", "\\");
                omi = MappedObjects.GetObjectMapping(type, schema, name);
            }

            return omi;
        }

	}
}
