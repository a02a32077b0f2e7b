/*
 * Builds and maintains the tree of audited SQL Server instances, kept in a lazily created
 * singleton. LoadAuditedInstances reads stored configurations and fills AuditedInstances with an
 * add-server entry, an all-servers entry, a central entry and one wrapper per server or cluster.
 * Each server wrapper is queried through RefreshInstanceData, which records its connection state
 * and appends database children. The static helpers send request messages for a wrapper's session
 * and turn failures into null or an error string. Scanner results arrive through ServiceFound,
 * which gathers unaudited hosts into m_addServers and raises SscHostScanUpdate.
 */
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.BeforeAfter;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Ssc;
using SelsaRen.Common.Logging;
using SelsaRen.Ssc.Installer.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    public class ServersTreeViewModel
    {
        #region Data Members

        /// <summary>
        /// Lazy builds the instance on the first read of Instance. The constructor is public,
        /// though, and each instance built through it subscribes to the scanner on its own.
        /// </summary>
        private static readonly Lazy<ServersTreeViewModel> s_instance =
            new Lazy<ServersTreeViewModel>(() => new ServersTreeViewModel());

        /// <summary>
        /// Servers found by the host scanner that are not yet audited. The set grows across
        /// ServiceFound calls, drops repeated names, and is cleared only by RefreshServers just
        /// before a new scan.
        /// </summary>
        private HashSet<string> m_addServers = new HashSet<string>();
        /// <summary>
        /// LoadAuditedInstances adds this event's delegate, as it stands at that moment, to each
        /// connected server's filter model. Handlers added later are not forwarded to servers that
        /// are already loaded.
        /// </summary>
        public event Action<AuditingFilterViewModel> AuditTypeChanged;
        /// <summary>
        /// The bool says whether the scan has finished. The sequence is the live m_addServers set
        /// when raised from ServiceFound, and null when raised from RefreshServers.
        /// </summary>
        public event Action<bool, IEnumerable<string>> SscHostScanUpdate;

        #endregion Data Members

        /// <summary>
        /// Constructor for ServersTreeViewModel class
        /// </summary>
        public ServersTreeViewModel()
        {
            AuditedInstances = new ServersTreeDatasource();
            // Scanner results reach ServiceFound through this subscription for as long as the
            // scanner instance lives.
            SscHostScanner.Instance.ServiceFound += new Action<bool>(ServiceFound);
        }

        #region Properties

        /// <summary>
        /// Gets Singleton instance of ServersTreeViewModel
        /// </summary>
        public static ServersTreeViewModel Instance => s_instance.Value;

        /// <summary>
        /// Only top-level entries are counted, not database children, and a cluster counts once.
        /// The central entry never sets Type, so it keeps the default Server value and is included
        /// in the count.
        /// </summary>
        public int AuditedInstancesCount
        {
            get
            {
                // Get number of ServerItemType.Server's
                return AuditedInstances.Where(i => i.Type == ServerItemType.Server).Count();
            }
        }

        /// <summary>
        /// Subclasses may replace the whole collection; everything else mutates the existing list
        /// in place.
        /// </summary>
        public ServersTreeDatasource AuditedInstances { get; protected set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Each name is passed to the server's filter model, so the wrapper must be a Server or
        /// Database item, or AuditingFilterModelView is null. Unlike UnAuditDatabase, this method
        /// does not call Apply.
        /// </summary>
        public static void AuditDatabases(ServersTreeItemWrapper server, List<string> databases)
        {
            if (databases == null)
            {
                return;
            }

            foreach (string db in databases)
            {
                server.AuditingFilterModelView.AuditDatabase(db);
            }
        }

        /// <summary>
        /// Enable Before - After for all databases in the list
        /// </summary>
        /// <param name="databases"></param>
        public static void BeforeAfterDatabases(ServersTreeItemWrapper server, List<string> databases)
        {
            if (databases == null)
            {
                return;
            }

            foreach (string db in databases)
            {
                // Children are matched by display text. A name that has no child wrapper is
                // skipped without notice.
                ServersTreeItemWrapper database = server.Children.Where(s => s.Text == db).FirstOrDefault();
                if (database == null)
                {
                    continue;
                }

                // This call passes true as the third argument, while the database-wrapper factory
                // below passes false.
                database.BeforeAfterViewModel = BeforeAfterViewModel.GetBeforeAfterViewModel(server, db, true);
            }
        }

        /// <summary>
        /// Get all the columns from the Database
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static Tuple<List<ColumnName>, List<SqlObjectName>> GetAllColumns(ServersTreeItemWrapper wrapper,
            string databaseName)
        {
            // The request uses the wrapper's session, so the wrapper needs a non-null
            // ConfigurationInfo, which only Server and Database items resolve. The timeout value
            // is 30000.
            ReplyMessage<CommGetTablesAndColumnsMessage> response =
                Communication.Instance.SendMessage(new CommGetTablesAndColumnsMessage
                {
                    Id = wrapper.ConfigurationInfo.SessionInfo,
                    DatabaseName = databaseName
                }, 30000);

            // A failed reply gives null rather than empty lists, so callers must check for null.
            if (response.Success == false)
            {
                return null;
            }

            // Item1 holds the columns and Item2 holds the tables with their first trigger, both
            // taken straight from the reply.
            return new Tuple<List<ColumnName>, List<SqlObjectName>>(response.Message.Columns,
                response.Message.TablesWithFirstTrigger);
        }

        /// <summary>
        /// Get all schemas for a given database
        /// </summary>
        /// <param name="wrapper"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static List<string> GetAllSchemas(ServersTreeItemWrapper wrapper, string databaseName)
        {
            // Same session and timeout rules as GetAllColumns.
            ReplyMessage<CommGetSchemaNamesMessage> response =
                Communication.Instance.SendMessage(new CommGetSchemaNamesMessage
                {
                    Id = wrapper.ConfigurationInfo.SessionInfo,
                    DatabaseName = databaseName
                }, 30000);

            // A failed reply gives null rather than an empty list.
            if (response.Success == false)
            {
                return null;
            }

            return response.Message.SchemaNames;
        }

        /// <summary>
        /// Get InstanceData of specified wrapper
        /// </summary>
        /// <param name="wrapper"></param>
        /// <returns></returns>
        public static InstanceData GetInstanceData(ServersTreeItemWrapper wrapper)
        {
            // This call uses a shorter timeout value (10000) than the other requests, and it runs
            // once per server while the tree loads.
            ReplyMessage<CommGetAllInstanceData> response =
                Communication.Instance.SendMessage(new CommGetAllInstanceData(wrapper.ConfigurationInfo.SessionInfo), 10000);
            
            // A transport failure and a disconnected instance both give InstanceData(false) with
            // null lists, so callers cannot tell the two apart.
            if (response.Success == false)
            {
                return new InstanceData(false);
            }

            if (response.Message.InstanceConnected == false)
            {
                return new InstanceData(false);
            }

            // Server names are not sorted properly in the tree
            List<string> Databases = response.Message.DatabaseNames.Where(d =>
                    ((DatabaseConditionWrapper.IsSystemDatabase(d) == true)))
                    .OrderBy(q => q).ToList();

            // System databases come first, each group sorted on its own. For example, if
            // IsSystemDatabase is true only for master and tempdb, the names {Sales, tempdb,
            // Archive, master} come out as master, tempdb, Archive, Sales.
            Databases.AddRange(response.Message.DatabaseNames.Where(d =>
                    ((DatabaseConditionWrapper.IsSystemDatabase(d) == false)))
                    .OrderBy(q => q).ToList());

            // Application and login names are sorted alphabetically before they are stored.
            return new InstanceData(
                instanceConnected: true,
                databases: Databases,
                applications: response.Message.ApplicationNames.OrderBy(a => a).ToList(),
                logins: response.Message.LoginNames.OrderBy(l => l).ToList());
        }

        /// <summary>
        /// Get a list of wrappers for the databases within the server
        /// that are not yet audited
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public static List<ServersTreeItemWrapper> GetNonAuditedDatabases(ServersTreeItemWrapper server)
        {
            // Null here means the wrapper is not a Server or Database item, or it has no
            // configuration. The result is null, which is distinct from an empty list.
            if (server.ConfigurationInfo == null)
            {
                return null;
            }

            try
            {
                // The instance is queried again first, so databases created since the last load
                // become children before the filter runs. A failed query gives null.
                if (RefreshInstanceData(server) == false)
                {
                    return null;
                }

                List<ServersTreeItemWrapper> nonAuditedDatabases = new List<ServersTreeItemWrapper>();
                server.Children.ForEach(db =>
                {
                    // DatabaseAdd entries and the two named product databases are left out.
                    // IsAudited checks the server's filter model for a DatabaseConditions entry
                    // with the same name.
                    if ((db.Type == ServerItemType.Database) &&
                        (db.Text != "SelsaRenAuditBeforeAfter") &&
                        (db.Text != "SelsaRenCrd") &&
                        (db.IsAudited == false))
                    {
                        nonAuditedDatabases.Add(db);
                    }
                });
                return nonAuditedDatabases;
            }
            catch (Exception exc)
            {
                // Any exception, including one thrown while a wrapper is being built during the
                // refresh, is logged and turned into a null result.
                Logger.Exception(exc);
                return null;
            }
        }

        /// <summary>
        /// Get a list of wrappers for the databases within the server
        /// that are not Before After enabled
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        public static List<ServersTreeItemWrapper> GetNonBeforeAfterDatabases(ServersTreeItemWrapper server)
        {
            // Same null and refresh rules as GetNonAuditedDatabases.
            if (server.ConfigurationInfo == null)
            {
                return null;
            }

            try
            {
                if (RefreshInstanceData(server) == false)
                {
                    return null;
                }

                List<ServersTreeItemWrapper> nonBeforeAfterDatabases = new List<ServersTreeItemWrapper>();
                server.Children.ForEach(db =>
                {
                    // A database counts as Before-After enabled when its wrapper holds a
                    // BeforeAfterViewModel.
                    if ((db.Type == ServerItemType.Database) &&
                        (db.IsBeforeAfter == false) &&
                        (db.Text != "SelsaRenAuditBeforeAfter") &&
                        (db.Text != "SelsaRenCrd"))
                    {
                        nonBeforeAfterDatabases.Add(db);
                    }
                });
                return nonBeforeAfterDatabases;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                return null;
            }
        }

        /// <summary>
        /// Builds a Database child for parent. An empty or null name, or a null parent, throws
        /// ArgumentException.
        /// </summary>
        public static ServersTreeItemWrapper GetServersTreeItemWrapper(string dbName, ServersTreeItemWrapper parent)
        {
            ServersTreeItemWrapper newWrapper = new ServersTreeItemWrapper();

            if (string.IsNullOrEmpty(dbName))
            {
                throw new ArgumentException("Database cannot be null.");
            }

            if (parent == null)
            {
                throw new ArgumentException("Database parent cannot be null.");
            }

            newWrapper.Type = ServerItemType.Database;
            newWrapper.Text = dbName;
            // Parent must be set, because a Database wrapper resolves its ConfigurationInfo and
            // AuditingFilterModelView through its parent.
            newWrapper.Parent = parent;

            // If the database is before after then we need a BeforeAfterViewModel
            newWrapper.BeforeAfterViewModel =
                BeforeAfterViewModel.GetBeforeAfterViewModel(parent, newWrapper.Text, false);
            // Text is set before GetBeforeAfterViewModel is called, because that call receives the
            // name. The BeforeAfterViewModel getter returns the stored value only because Type is
            // Database.
            return newWrapper;
        }

        public static string StartStop(ServersTreeItemWrapper server, bool start)
        {
            // The message carries !start as its stop flag. For example, start=true sends false,
            // and on success IsStopped becomes false.
            ReplyMessage<CommInstanceStartStopMessage> response =
                Communication.Instance.SendMessage(new CommInstanceStartStopMessage(server.ConfigurationInfo.SessionInfo, !start), 30000);

            if (response.Success)
            {
                // The local configuration is updated only after the instance confirms, so it
                // follows the instance's last known state.
                server.ConfigurationInfo.Config.IsStopped = !start;
                return null;
            }

            // Null means success. Otherwise the result is a start or stop error message that
            // includes the failure reason.
            return start
                ? string.Format(GuiStrings.ErrorStartingServer, response.FailureReason)
                : string.Format(GuiStrings.ErrorStoppingServer, response.FailureReason);
        }

        public static string UnAuditDatabase(ServersTreeItemWrapper server, string databaseName)
        {
            // When the model has no such database, the not-found message is returned and Apply is
            // never called.
            if (server.AuditingFilterModelView.UnAuditDatabase(databaseName) == false)
            {
                return GuiStrings.NoDatabaseWithThatName;
            }

            // The result is whatever Apply returns after the database is removed from the model.
            return server.AuditingFilterModelView.Apply();
        }

        /// <summary>
        /// Remove Before-After from specified database
        /// </summary>
        /// <param name="server"></param>
        /// <param name="database"></param>
        /// <returns></returns>
        public static string UnBeforeAfterDatabase(ServersTreeItemWrapper server, ServersTreeItemWrapper database)
        {
            // Every entry whose Name equals the database's text is removed, and the array is
            // replaced before the whole Before-After configuration is sent. Except also yields
            // distinct elements.
            server.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases =
                server.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases
                                                .Except(
                                                    server.ConfigurationInfo.Config.BeforeAfterConfiguration.BeforeAfterDatabases
                                                        .Where(
                                                            d => d.Name == database.Text
                                                        )
                                                 ).ToArray();

            ReplyMessage<CommBeforeAfterSendConfiguration> response =
                Communication.Instance.SendMessage(new CommBeforeAfterSendConfiguration(
                    server.ConfigurationInfo.Config.BeforeAfterConfiguration,
                    server.ConfigurationInfo.SessionInfo), 30000);
            if (response.Success)
            {
                // The view model is cleared only after the send succeeds, which makes
                // IsBeforeAfter false for this database.
                database.BeforeAfterViewModel = null;
                return null;
            }
            else
            {
                return string.Format(GuiStrings.FailureSavingConfig, response.FailureReason);
            }
        }

        /// <summary>
        /// Builds the placeholder entries. Only DatabaseAdd, ServerAdd and AllServers get display
        /// text; any other type is left with null Text.
        /// </summary>
        private static ServersTreeItemWrapper GetServersTreeItemWrapper(ServerItemType itemType,
            ServersTreeItemWrapper parent = null)
        {
            ServersTreeItemWrapper wrapper = new ServersTreeItemWrapper();
            wrapper.Type = itemType;
            wrapper.Parent = parent;

            #region Set wrapper Type and Text values

            if (wrapper.Type == ServerItemType.DatabaseAdd)
            {
                wrapper.Text = GuiStrings.ServerItemWrapperAddDatabase;
            }
            else if (wrapper.Type == ServerItemType.ServerAdd)
            {
                wrapper.Text = GuiStrings.ServerItemWrapperAddServer;
            }
            else if (wrapper.Type == ServerItemType.AllServers)
            {
                wrapper.Text = GuiStrings.ServerItemWrapperAllServers;
            }

            #endregion Set wrapper Type and Text values

            return wrapper;
        }

        private static ServersTreeItemWrapper GetServersTreeItemWrapper(ConfigurationInfo serverConfigInfo)
        {
            if (serverConfigInfo == null)
            {
                throw new ArgumentException("Configuration Info cannot be null.");
            }

            ServersTreeItemWrapper newWrapper = new ServersTreeItemWrapper();
            newWrapper.ConfigurationInfo = serverConfigInfo;
            newWrapper.Type = ServerItemType.Server;

            #region For cluster instance a virtual ServerItemWrapper should be created

            // All nodes of a cluster share one wrapper, shown under the cluster name. The node
            // that creates it is recorded first in ClusterNodesConfigurations, and later nodes are
            // added by LoadAuditedInstances.
            if (serverConfigInfo.SessionInfo.Name.IsCluster == true)
            {
                newWrapper.Text = serverConfigInfo.SessionInfo.Name.ClusterName;
                newWrapper.ClusterNodesConfigurations.Add(serverConfigInfo);
            }
            else
            {
                // A non-cluster server shows its full name, and its ClusterNodesConfigurations
                // list stays empty.
                newWrapper.Text = newWrapper.ConfigurationInfo.SessionInfo.Name.FullName;
            }

            #endregion For cluster instance a virtual ServerItemWrapper should be created

            // This contacts the instance. The filter model is created only when the instance is
            // connected, so a disconnected server keeps a null AuditingFilterModelView, which
            // LoadAuditedInstances relies on through IsConnected.
            if (RefreshInstanceData(newWrapper) == true)
            {
                // Get the databases in the selected server
                newWrapper.AuditingFilterModelView =
                    new AuditingFilterViewModel(newWrapper);
            }

            return newWrapper;
        }

        private static bool RefreshInstanceData(ServersTreeItemWrapper server)
        {
            InstanceData data = GetInstanceData(server);

            // IsConnected is rewritten on every call, including failed ones, so a server that
            // drops its connection shows as disconnected after the next refresh.
            server.IsConnected = data.InstanceConnected;

            if (!data.InstanceConnected)
            {
                return false;
            }

            var databasesInTreeItem = server.Children.Where(w => w.Type == ServerItemType.Database)
                .Select(s => s.Text);

            // Application and login lists are replaced, not merged, on every successful refresh.
            server.AllApplications = data.Applications;
            server.AllLogins = data.Logins;

            // diffRes holds the instance's databases that have no Database child yet. For example,
            // instance {master, Sales} with child {master} adds only Sales. Children for databases
            // that have since been dropped are never removed.
            var diffRes = data.Databases
                .Except(databasesInTreeItem);

            // The add-database entry is created once per server. On the first refresh it comes
            // before any database child, and later refreshes append new databases after the
            // existing children.
            if (server.Children
                .Select(d => d.Type)
                .Contains(ServerItemType.DatabaseAdd) == false)
            {
                ServersTreeItemWrapper databaseAddWrapper =
                    GetServersTreeItemWrapper(ServerItemType.DatabaseAdd, server);

                server.Children.Add(databaseAddWrapper);
            }

            // Add new Databases to server tree item
            if (diffRes.Any())
            {
                foreach (string dbName in diffRes)
                {
                    server.Children.Add(GetServersTreeItemWrapper(dbName, server));
                }
            }

            return true;
        }

        private void ServiceFound(bool scanFinished)
        {
            // Only non-central wrappers with a configuration are compared, using their AccessName.
            // A cluster wrapper contributes the access name of the node that created it.
            var servers = AuditedInstances.Where(p => p.IsCentral == false && p.ConfigurationInfo != null)
                                                        .Select(t => t.ConfigurationInfo.SessionInfo.Name.AccessName).ToList();

            foreach (string sqlServer in SscHostScanner.Instance.SqlServers)
            {
                if (servers.Contains(sqlServer) == false)
                {
                    // Names are compared as exact strings against the audited list. A server
                    // audited after being found stays in the set until RefreshServers clears it.
                    m_addServers.Add(sqlServer);
                }
            }

            SscHostScanUpdate?.Invoke(scanFinished, m_addServers);
        }

        public void InitializeServers()
        {
            // Replays the results gathered so far, marked as finished only when no scan is
            // running.
            ServiceFound(!SscHostScanner.Instance.ScanInProgress);
        }

        /// <summary>
        /// Load all the audited instances using stored configuration data
        /// </summary>
        public void LoadAuditedInstances()
        {
            try
            {
                List<ConfigurationInfo> infoes = Communication.Instance.GetConfigurations();

                // When no configurations come back, the current tree is left untouched and is not
                // cleared.
                if (infoes == null)
                {
                    return;
                }

                // Clear collection
                AuditedInstances.Clear();

                // Add Server Add-New item first
                AuditedInstances.Add(GetServersTreeItemWrapper(ServerItemType.ServerAdd));

                // Add All Servers item
                AuditedInstances.Add(GetServersTreeItemWrapper(ServerItemType.AllServers));                

                // Set the servers order in the treeview list
                List<ConfigurationInfo> infoServers = infoes.OrderBy(p => p.SessionInfo.Name.AccessName).ToList();

                // The central entry is always added, even when no central configuration exists, in
                // which case its ConfigurationInfo is null. It is never refreshed, so it has no
                // children.
                ConfigurationInfo config = infoServers.Where(p => p.SessionInfo.IsCentral).FirstOrDefault();

                #region Add Central item

                AuditedInstances.Add(new ServersTreeItemWrapper()
                {
                    ConfigurationInfo = config,
                    IsConnected = true,
                    Text = GuiStrings.ServerItemWrapperCentralInstance
                });

                #endregion Add Central item

                #region Add audited servers

                // Servers come in AccessName order, after the add-server, all-servers and central
                // entries.
                foreach (ConfigurationInfo config1 in infoServers.Where(c => c.SessionInfo.IsCentral == false))
                {
                    ServersTreeItemWrapper serverItem = null;

                    // The search runs over AuditedInstances, so a cluster wrapper must already be
                    // in the list before its next node arrives. The Contains check below keeps a
                    // merged wrapper from being added twice.
                    if (config1.SessionInfo.Name.IsCluster == true)
                    {
                        // find by cluster name from list
                        serverItem = AuditedInstances.Find(c => (c != null) && (c.ConfigurationInfo != null) &&
                           c.ConfigurationInfo.SessionInfo.Name.IsCluster &&
                           c.ConfigurationInfo.SessionInfo.Name.ClusterName.Equals(config1.SessionInfo.Name.ClusterName));

                        if (serverItem == null)
                        {
                            serverItem = GetServersTreeItemWrapper(config1);
                        }
                        else
                        {
                            serverItem.ClusterNodesConfigurations.Add(config1);
                        }
                    }
                    else
                    {
                        serverItem = GetServersTreeItemWrapper(config1);
                    }

                    if (AuditedInstances.Contains(serverItem) == false)
                    {
                        // Only connected servers have a filter model, so the AuditTypeChanged
                        // forwarding is skipped for the others.
                        if (serverItem.IsConnected)
                        {
                            serverItem.AuditingFilterModelView.AuditTypeChanged += AuditTypeChanged;
                        }
                        AuditedInstances.Add(serverItem);
                    }
                }

                #endregion Add audited servers
            }
            catch (Exception exc)
            {
                // An exception partway through leaves the entries added so far in the list and is
                // only logged.
                Logger.Exception(exc);
            }
        }

        public void RefreshServers()
        {
            // if SsC scan is running skip scanning
            if (SscHostScanner.Instance.ScanInProgress)
            {
                // While a scan is running, listeners are only told it is unfinished, and the
                // gathered set is kept.
                SscHostScanUpdate?.Invoke(!SscHostScanner.Instance.ScanInProgress, null);
                return;
            }

            // clear of list of servers to add
            m_addServers.Clear();

            // start Sql Server Scanner
            SscHostScanner.Instance.StartScan(false);

            // Scan results arrive later through ServiceFound. This notification carries only the
            // current running state and no server list.
            SscHostScanUpdate?.Invoke(!SscHostScanner.Instance.ScanInProgress, null);
        }

        public void RemoveServer(ServersTreeItemWrapper serverItem)
        {
            // Placeholder entries with no configuration cannot be removed.
            if (serverItem.ConfigurationInfo == null)
            {
                return;
            }

            try
            {
                // The reply is not checked, and the tree is rebuilt from stored configurations
                // either way.
                Communication.Instance.SendMessage(
                    new CommInstanceRemoveMessage(serverItem.ConfigurationInfo.SessionInfo), 30000);
                LoadAuditedInstances();
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }

        public bool ServerIsAudited(string serverName)
        {
            // The input is passed through SqlServerName, and its FullName is compared, as an exact
            // string, with the AccessName of each non-central audited server.
            SqlServerName server = new SqlServerName(serverName);

            var servers = AuditedInstances.Where(p => p.IsCentral == false && p.ConfigurationInfo != null)
                                                        .Select(t => t.ConfigurationInfo.SessionInfo.Name.AccessName).ToList();

            return servers.Contains(server.FullName) == true;
        }

        #endregion Methods
    }
}
