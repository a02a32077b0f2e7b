using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Converters;
using SelsaRen.SourceControlTool.Options;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.UI.Forms;
using ScResource = SelsaRen.Common.SC.Properties.Resource;


namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// Provides a class with static methods as interface between the add-in and SSMS.
    /// </summary>
    static class SsmsManager
    {
        #region Private fields
        private static readonly object s_padlock = new object();
        // Decimal equivalent is 1,1 but this value will be used to calculate difference
        private const decimal NEW_FRAMEWORK_VERSION = 1.1M;

        private static readonly List<KeyValuePair<string, SsmsMenu>> s_menuList =
            new List<KeyValuePair<string, SsmsMenu>>();

        private static bool s_synchronousEventAdded;
        private static INodeInformation s_selectedNodeInfo;

        private static readonly Dictionary<HierarchyObject, ToolStripItem[]> s_hierarchyObjectMenuItems =
            new Dictionary<HierarchyObject, ToolStripItem[]>();

        private static string s_initialConnection;
        private static bool s_disableAddin = false;

        private static readonly Dictionary<decimal, string> s_updateScripts =
            new Dictionary<decimal, string>() {/* To avoid empty dictionary, used for upgrade 1.0 to 1.1*/
                {NEW_FRAMEWORK_VERSION, string.Empty}// Empty script
                };
        #endregion
        #region Public fields
        /// <summary>
        /// A property to check if the selected object is a system object
        /// </summary>
        public static bool IsSystemObject
        {
            get;
            set;
        }
        /// <summary>
        /// Gets the ssms menus.
        /// </summary>
        /// <value>The ssms menus.</value>
        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get { return s_menuList; }
        }


        internal static INodeInformation CurrentNodeInfo
        {
            get
            {
                return s_selectedNodeInfo;
            }
            set
            {
                s_selectedNodeInfo = value;
            }
        }

        /// <summary>
        /// Gets the initial connection.
        /// </summary>
        /// <value>The connection.</value>
        public static string InitialConnection
        {
            get { return s_initialConnection; }
            set { s_initialConnection = value; }
        }

        public static bool IsObjectIsInUnlinkedDb
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates that is situation that requires addin disabling
        /// </summary>
        internal static bool IsAddinDisable
        {
            get { return s_disableAddin; }
        }

        #endregion

        #region Events

        /// <summary>
        /// The event will be fired when a menu item is selected.
        /// </summary>
        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked;

        /// <summary>
        /// The event will be fired when the selected node in Object 
        /// Explorer changes.
        /// </summary>
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;

        /// <summary>
        /// Triggered when connect to server.
        /// </summary>
        public static event EventHandler<DataSourceEventArgs> OnConnectToServer;

        #endregion

        #region Event trigger

        /// <summary>
        /// Calls the OnClickMenuItemHandler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">MenuClickEventArgs</param>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            if (OnMenuItemClicked != null)
            {
                OnMenuItemClicked(sender, e);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the menu items.
        /// </summary>
        public static MenuItem[] GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Observes when a different node is selected in Object 
        /// Explorer registers the event OnNodeSelected. The 
        /// event registration are added only once.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.NodesChangedEventArgs"/> instance containing the event data.</param>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            // If the event procedure is already added return
            if (s_synchronousEventAdded == true)
            {
                return;
            }

            try
            {
                IObjectExplorerService oe =
                    (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));

                // The tree view is read from a non-public field by reflection; the field name is
                // tried as "tree" first and then as "objectExplorerTree", so both names the Object
                // Explorer service may use are covered. If neither exists, the cast below throws
                // and the catch logs it without setting the added flag.
                FieldInfo field = oe.GetType().GetField("tree",
                    BindingFlags.Instance | BindingFlags.NonPublic);

                if (field == null)
                {
                    field = oe.GetType().GetField("objectExplorerTree",
                        BindingFlags.Instance | BindingFlags.NonPublic);
                }

                // AfterSelect and AfterExpand are attached once per session because the flag at
                // the top returns early on later calls; attaching them again would make every
                // selection run the context-menu and tooltip logic twice.
                TreeView tv = (TreeView)field.GetValue(oe);
                tv.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
                tv.AfterExpand += new TreeViewEventHandler(treeView_AfterExpand);
                tv.ShowNodeToolTips = true;

                // Get session connection
                var rootNode = Utility.GetService<INodeInformation>(tv.Nodes[0]);

                SetInitialConnection(rootNode.Connection.ConnectionString);
                // The flag is set only after every handler is attached and the initial connection
                // is handled, so a failure anywhere above leaves it false and the hookup is
                // attempted again on the next NodesChanged call.
                s_synchronousEventAdded = true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", ex);
            }
        }

        /// <summary>
        /// Sets the enabled status.
        /// </summary>
        /// <param name="menu">Type menu</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            lock (s_padlock)
            {
                var rootNode = menu.RootMenuItem.Value;
                rootNode.Enabled = enabled;
            }
        }

        /// <summary>
        /// Sets the enabled status.
        /// </summary>
        /// <param name="menuItem">Type menu</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (s_padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Opens a file and adds it to the Solution explorer tree..
        /// </summary>
        /// <param name="path">The path to the file that will be opened.</param>
        public static void OpenDocument(string path)
        {
            lock (s_padlock)
            {
                DTE2 dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
                dte.ItemOperations.OpenFile(path);
            }
        }

        /// <summary>
        /// Opens a new SQL window in SSMS and populates it based on
        /// the sql parameter value.
        /// </summary>
        /// <param name="sql">The SQL script that will populate the SQL window.</param>
        /// <param name="useExistingWindow">If the parameter has the value 
        /// true a new SQL window will not be created (if one already is opened) 
        /// instead the existing SQL window will be populated. If the
        /// parameter has the value false a new SQL will always be created.</param>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock (s_padlock)
            {
                DTE2 dte = ServiceCache.ExtensibilityModel.DTE as DTE2;

                // Try to find an open query
                Document doc = dte.ActiveDocument;

                // If neccessary create a new query window
                if (!useExistingWindow || doc == null)
                {
                    IScriptFactory scriptFactory = ServiceCache.ScriptFactory;
                    scriptFactory.CreateNewBlankScript(ScriptType.Sql);
                    doc = dte.ActiveDocument;
                }

                TextSelection sel = doc.Selection as TextSelection;

                // Insert the SQL script into the SQL Editor
                sel.Insert(sql, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Gets the node schema.
        /// </summary>
        /// <param name="contextInfo">Context info</param>
        /// <returns>Node schema</returns>
        internal static string GetNodeSchema(string contextInfo)
        {
            return NodeInformationParser.ExtractNodeSchema(contextInfo);
        }

        #endregion

        #region Private methods

        // Called when the user hover over a node
        private static void treeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            TreeNode n = e.Node;

            if (n != null)
            {
                // Every hovered node gets the same fixed tooltip text.
                n.ToolTipText = "Test";
            }
        }

        /// <summary>
        /// Event handler delegate declaration for UpdateChildNodes method
        /// </summary>
        /// <param name="node">TreeNode parameter</param>
        private delegate void OnUpdateChildNodes(TreeNode node);

        /// <summary>
        /// Called when user expands a node
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">TreeViewEventArgs parameter</param>
        private static void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            ILazyLoadingNode lln = e.Node as ILazyLoadingNode;

            if (lln != null)
            {
                //If we are here, the loading has already started. This also means
                //that the nodes of this parent node have already been added (they will not
                //ever appear in the UI unless the parent node is expanded). Also, the parent node
                //is no longer selected. So, iterate through the child nodes of the parent node checking
                //for the plugin config context menu.
                //Look at UpdateChildNodes result in the comments.

                CancellationTokenSource cts = new CancellationTokenSource();
                CancellationToken token = cts.Token;

                // The task polls every 300 ms until the lazy-loading node reports it has finished
                // expanding, and only then walks the children; walking them earlier would miss
                // children that are still being added. The token is never cancelled, so the wait
                // ends only when Expanding turns false.
                Task t = new Task(() =>
                {
                    if (lln is TreeNode)
                    {
                        while (lln.Expanding)
                        {
                            token.WaitHandle.WaitOne(300);
                        }
                    }

                }, token);

                // The continuation runs on the UI thread that raised AfterExpand, so
                // UpdateChildNodes touches tree nodes from the thread that owns the tree view.
                t.ContinueWith(
                    (antecedent) =>
                    {
                        UpdateChildNodes(lln as TreeNode);
                    },
                    token,
                    TaskContinuationOptions.None,
                    TaskScheduler.FromCurrentSynchronizationContext());

                t.Start();
            }
        }

        /// <summary>
        /// If a node is expanded after the SSMS loading has stopped, the tooltip text
        /// wont be set for the child nodes. This method fixes that.
        /// </summary>
        /// <param name="node">The node for which its child nodes will be updated.</param>
        private static void UpdateChildNodes(TreeNode node)
        {
            ILazyLoadingNode lln = node as ILazyLoadingNode;

            // Only nodes that are both lazy-loading and tree nodes have their children visited;
            // any other node is left as it is.
            if (lln is TreeNode)
            {
                INodeInformation nodeInformationForChild;
                SsmsNodeContext context;

                foreach (TreeNode child in node.Nodes)
                {
                    // Each child is handled in its own try block, so one node that fails to
                    // resolve its information does not stop tooltip updates for its siblings.
                    try
                    {
                        nodeInformationForChild = Utility.GetService<INodeInformation>(child);
                        if (nodeInformationForChild != null)
                        {
                            context = new SsmsNodeContext(nodeInformationForChild);
                            HandleTreeNodeContext(context, child);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Update ChildNodes on ssms2005sp1+", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the Object Explorer selection is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">TreeViewEventArgs event arg.</param>
        private static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                var oeService = ((IObjectExplorerService)ServiceCache.ServiceProvider.GetService(
                    typeof(IObjectExplorerService))) as IObjectExplorerService;

                int nodesCount;
                INodeInformation[] nodesInformationCollection;
                INodeInformation nodeInformation = null;

                // This is reset before the selection is read, so a failed lookup below never
                // leaves the flag from the previous node in place.
                IsSystemObject = false;

                oeService.GetSelectedNodes(out nodesCount, out nodesInformationCollection);
                // Only the first selected node is used when several are selected. CurrentNodeInfo
                // keeps its old value when nothing is selected.
                if (nodesCount > 0)
                {
                    nodeInformation = nodesInformationCollection[0];
                    CurrentNodeInfo = nodeInformation;
                }
                if (nodeInformation == null)
                {
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                SsmsNodeContext context = new SsmsNodeContext(nodeInformation);

                // This runs on every selection, so the upgrade check inside SetInitialConnection
                // also runs on every selection, even when the connection has not changed.
                SetInitialConnection(context.ConnectionString);

                HandleTreeNodeContext(context, e.Node);

                // This prevent to update monitoring link for unlinked object
                IsObjectIsInUnlinkedDb = false;
                LoadContextMenus(context, nodeInformation);

                if (OnNodeSelected != null)
                {
                    List<KeyValuePair<string, SsmsMenu>> allMenus = SsmsMenus;

                    SsmsNodeSelectedEventArgs nodeChangeEventArgs =
                        new SsmsNodeSelectedEventArgs(context, allMenus);

                    OnNodeSelected(nodeInformation, nodeChangeEventArgs);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", ex);
            }
        }

        /// <summary>
        /// Sets initial connection and then configure it to handle the shared object table
        /// and the dedicated monitor table.
        /// </summary>
        /// <param name="connectionString">The new initial connection.</param>
        private static void SetInitialConnection(string connectionString)
        {
            // The upgrade check runs before the dedicated-model count and before the
            // same-connection early return, so it is never skipped by either of them.
            List<ScInfoWrapper> linkedDatabases = ApplicationOptions.Instance.ScConnections;
            int dedicatedDatabaseCounter = 0;

            // Perform upgrade when disconnect Server Source Control Provider it's expensive
            // but "by design" we can't avoid it. We can't make any check before we have target database!
            CheckAndUpgradeDatabases(linkedDatabases, connectionString);

            // Get number of databases with dedicated model
            foreach (ScInfoWrapper linkedDatabase in linkedDatabases)
            {
                if (linkedDatabase.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                {
                    dedicatedDatabaseCounter++;
                }
            }

            // Return if there is no database with dedicated model
            if (dedicatedDatabaseCounter == 0)
                return;

            // Return if initial connection exist
            if (s_initialConnection != null && s_initialConnection.Equals(connectionString))
                return;

            s_initialConnection = connectionString;

            // create monitoring table
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            {
                using (
                    StreamReader sReader =
                        new StreamReader(myAssembly.GetManifestResourceStream(@"SelsaRen.SourceControl.Ssms.Scripts.CreateDatabaseLogTable.sql")))
                {
                    // The embedded script is a format string whose numbered placeholders are
                    // filled in the argument order below. Reordering these resources changes which
                    // name lands in which slot of the script.
                    string sql =
                        String.Format(sReader.ReadToEnd(), ScResource.INIT_CATALOG_FOR_MONITORED_TABLE,
                                      ScResource.DEDICATED_MONITOR_TABLE_NAME, ScResource.DEDICATED_MONITOR_TABLE_FULL_NAME, ScResource.COL_ID,
                                      ScResource.COL_OBJECTID, ScResource.COL_POSTTIME, ScResource.COL_DATABASE_USER,
                                      ScResource.COL_EVENT, ScResource.COL_SCHEMANAME, ScResource.COL_DATABASENAME,
                                      ScResource.COL_OBJNAME, ScResource.COL_OBJTYPE, ScResource.COL_NEWOBJNAME,
                                      ScResource.COL_PARENTOBJNAME, ScResource.COL_PARENTOBJTYPE, ScResource.COL_TSQL,
                                      ScResource.COL_XMLEVENT);

                    using (SqlConnection cn = new SqlConnection(s_initialConnection))
                    {
                        using (SqlCommand cmd = new SqlCommand(sql, cn))
                        {
                            try
                            {
                                cn.Open();
                                cmd.ExecuteNonQuery();

                                // OnConnectToServer is raised only after the creation script
                                // succeeds; a SqlException skips the event and is only logged.
                                if (OnConnectToServer != null)
                                {
                                    string ds;

                                    // A data source that starts with "." is rewritten using the
                                    // workstation id. For example, ".\SQLEXPRESS" on workstation
                                    // WS1 becomes "WS1\SQLEXPRESS". Every "." in the name is
                                    // removed, not just the leading one.
                                    if (cn.DataSource.StartsWith("."))
                                    {
                                        ds = cn.DataSource.Replace(".", string.Empty);
                                        ds = string.Format("{0}{1}", cn.WorkstationId, ds);
                                    }
                                    else
                                    {
                                        ds = cn.DataSource;
                                    }

                                    LogHelper.LogInformation("Connection instantiated.");
                                    OnConnectToServer(null, new DataSourceEventArgs(ds));
                                }
                            }
                            catch (SqlException sqlException)
                            {
                                LogHelper.LogException("SsmsManager::SetInitialConnection: ", sqlException);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds shared-model linked databases on the current server whose stored version is below
        /// NEW_FRAMEWORK_VERSION, then runs the upgrade scripts against each database that stores
        /// their data. A failed upgrade turns the add-in off for the session.
        /// </summary>
        private static void CheckAndUpgradeDatabases(IEnumerable<ScInfoWrapper> linkedDatabases, string connectionString)
        {
            Dictionary<string, string> databasesForUpgrade =
                new Dictionary<string, string>();
            string commandString;

            // A single currentFrameworkVersion is shared across all databases, so the last value
            // read decides which scripts are chosen for every database in the upgrade loop.
            decimal currentFrameworkVersion = 0M;
            string script;
            // While the registered script for NEW_FRAMEWORK_VERSION is empty, this returns at once
            // and nothing below runs.
            s_updateScripts.TryGetValue(NEW_FRAMEWORK_VERSION, out script);
            if (string.IsNullOrEmpty(script))
            {
                // Empty script
                return;
            }

            //Key is old db(for which user make map), value is actual database for data storage(defined on server)
            //e.g. If user select db1 for link and db1 is created on different server that does not have permission
            //     to read from and write to defined database(admin db), then this will be admin db
            //    In this case this db1 will not be added in dictionary fore sure.
            using (SqlConnection cn = new SqlConnection(s_initialConnection))
            {
                #region Query version
                foreach (ScInfoWrapper linkedDatabase in linkedDatabases)
                {
                    // Matching is a plain substring test of the server name inside the connection
                    // string, so a server name contained in a longer name also matches.
                    if (connectionString.Contains(linkedDatabase.Server)
                        && linkedDatabase.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.Shared)
                    {
                        // Closing brackets are doubled so the database name stays inside one
                        // bracketed identifier. A null name becomes "[]".
                        commandString =
                            "USE [" + (linkedDatabase.SCInfo.ScConnectionInfo.DatabaseForSysObjects ?? string.Empty).Replace("]", "]]") + "]";
                        commandString +=
                            string.Format(
                                " select value from sys.extended_properties p where name = 'version' and major_id = object_id('{0}')",
                                ScResource.SHARED_OBJECTS_TABLE_NAME);
                        using (SqlCommand cmd = new SqlCommand(commandString, cn))
                        {
                            try
                            {
                                // The same connection is opened once per matching database, so a
                                // second match throws because it is already open; that exception
                                // is not a SqlException and is not caught here.
                                cn.Open();
                                // The version is read as a string from the extended property named
                                // 'version' on the shared objects table. A missing property yields
                                // null and leaves the version at 0, which counts as needing an
                                // upgrade.
                                var result = (string)cmd.ExecuteScalar();
                                if (result != null)
                                {
                                    currentFrameworkVersion = Convert.ToDecimal(result);
                                }
                                // Version is not define with extended property or fine
                                if (NEW_FRAMEWORK_VERSION > currentFrameworkVersion)
                                {
                                    // The key is the linked database and the value is the database
                                    // that holds the shared data. A duplicate linked database name
                                    // makes Add throw.
                                    databasesForUpgrade.Add(linkedDatabase.Database,
                                                            linkedDatabase.SCInfo.ScConnectionInfo.DatabaseForSysObjects);
                                }
                            }
                            catch (SqlException sqlException)
                            {
                                LogHelper.LogException("SsmsManager::CheckAndUpgradeDatabases: ", sqlException);
                            }
                        }
                    }
                }
                #endregion
                #region Upgrade version
                // One builder is shared across databases and never cleared, so each later
                // database's command also contains the earlier databases' scripts and USE
                // prefixes.
                StringBuilder command = new StringBuilder();
                // Version is used only as custom flag that creation is successfully finished
                string addVersion = string.Format(@"GO EXEC sp_updateextendedproperty 
                    @name = N'version', 
                    @value = '{0}', 
                    @level0type ='schema', 
                    @level0name ='dbo',  --give the schema name here. if it is dbo give 'dbo'
                    @level1type = 'table', 
                    @level1name = '{1}'  --give the table name which you want to hide.", NEW_FRAMEWORK_VERSION, ScResource.SHARED_OBJECTS_TABLE_NAME);
                IEnumerable<KeyValuePair<string, string>> pairs = databasesForUpgrade;
                //script with different database-case
                foreach (KeyValuePair<string, string> pairofDatabase in pairs)
                {
                    foreach (KeyValuePair<decimal, string> versionScript in s_updateScripts)
                    {
                        if (versionScript.Key > currentFrameworkVersion)
                        {
                            command.Append(versionScript.Value);
                            command.Append(" ");
                        }
                    }
                    // The USE statement is put in front after the scripts are appended, so it is
                    // always the first statement of the batch.
                    command.Insert(0, string.Format("USE [{0}] ", (pairofDatabase.Value ?? string.Empty).Replace("]", "]]")));
                    // Add extended version attribute no matter what upgrade is done
                    command.Append(addVersion);
                    // The transaction begins before the Open call below, which requires the
                    // connection to be open already.
                    using (SqlTransaction scriptTransaction = cn.BeginTransaction(
                        IsolationLevel.Serializable))
                    using (SqlCommand cmd = new SqlCommand(command.ToString(), cn, scriptTransaction))
                    {
                        try
                        {
                            cn.Open();
                            cmd.ExecuteNonQuery();
                            scriptTransaction.Commit();
                            // Don't disable addin
                            s_disableAddin = false;
                        }
                        catch (SqlException sqlException)
                        {
                            scriptTransaction.Rollback();
                            // Show modal dialog if source control provider addin can't upgrade framework
                            // with explaining message where behind user clicking OK addin will be disable
                            Messages.ShowMessage(ServiceCache.MainShellWindow,
                                "Failed to update the framework. You won't be able to use SourceControl addin",
                                GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                            // After a failed upgrade the flag stays set until a later upgrade
                            // succeeds, and the user is told with a modal message before it takes
                            // effect.
                            s_disableAddin = true;
                            LogHelper.LogException("SsmsManager::CheckAndUpgradeDatabases: ", sqlException);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Set the active node - needed to perform monitoring on unlinked databases.
        /// </summary>
        /// <param name="nodeContext">The object contect for the selected node.</param>
        /// <param name="node">The selected node in Object Explorer.</param>
        private static void HandleTreeNodeContext(SsmsNodeContext nodeContext, TreeNode node)
        {
            // Allow setting the tooltip in the tree node
            if (string.IsNullOrEmpty(nodeContext.Server) || string.IsNullOrEmpty(nodeContext.Database))
                return;

            DatabaseMappingInfo mapping = WrapperContainer.GetDatabaseMapping(nodeContext.Server,
                                                                              nodeContext.Database);
            if (mapping == null)
                return;

            ObjectMappingInfo objectMapping;

            switch (nodeContext.NodeType)
            {
                case "Database":
                    mapping.UpdateTreeNode(nodeContext, node);
                    break;

                default:
                    // A node whose object type is the default SqlObjClass value is not a
                    // scriptable object and keeps its tooltip as it is.
                    if (default(SqlObjClass) == nodeContext.ObjectType)
                        break;

                    objectMapping = WrapperContainer.GetObject(nodeContext);

                    if (objectMapping == null)
                        return;
                    objectMapping.UpdateTreeNode(nodeContext, node);
                    break;
            }
        }

        /// <summary>
        /// Loads the SSMS context menus.
        /// </summary>
        /// <param name="context">The node context.</param>
        /// <param name="nodeInfo">The node info.</param>
        private static void LoadContextMenus(SsmsNodeContext context, INodeInformation nodeInfo)
        {
            string nodeType;
            // Database nodes get the database menus and mapped, non-system objects get the object
            // menus. Folders and every other node are marked as unlinked and get no menus.
            switch (context.NodeType)
            {
                case "Database":
                    nodeType = context.NodeType;
                    break;
                case "Folder":
                    IsObjectIsInUnlinkedDb = true;
                    return;
                default:
                    if (default(SqlObjClass) == context.ObjectType
                        || context.IsSystemObject
                        || WrapperContainer.GetObject(context) == null)
                    {
                        IsObjectIsInUnlinkedDb = true;
                        return;
                    }
                    nodeType = "Object";
                    break;
            }
            //Get all menu possibilities from the xml file
            try
            {
                List<SsmsMenuDescription> menus = new List<SsmsMenuDescription>();

                ParsingMenu(context, nodeType, menus);
                
                HierarchyObject objectExplorerHierarchy =
                    context.ServiceProvider.GetService(typeof(IMenuHandler))
                        as HierarchyObject;

                foreach (SsmsMenuDescription menu in menus)
                {
                    // Menus are added only the first time a hierarchy object is seen, so later
                    // selections of the same node reuse the items it already has. Only the first
                    // menu description for that hierarchy is processed.
                    if (!s_hierarchyObjectMenuItems.ContainsKey(objectExplorerHierarchy))
                    {
                        //If we are not seing to add another custom menu item - this function also registers the context menu event handler.
                        s_hierarchyObjectMenuItems.Add(objectExplorerHierarchy,
                                                        ((IWinformsMenuHandler)objectExplorerHierarchy).
                                                            GetMenuItems());
                        foreach (ToolStripItem item in
                            s_hierarchyObjectMenuItems[objectExplorerHierarchy])
                        {
                            // Hide an existing item that has the same name as the menu
                            if (item.Name == menu.Name)
                            {
                                item.Visible = false;
                                return;
                            }
                        }
                        SsmsMenu rootMenuItem = new SsmsMenu(menu.Name, menu.Text,
                                                              menu.NodeType, menu.BreakBefore,
                                                              menu.Image, menu.Shortcut, menu.IsEnabled)
                                                          {
                                                              Parent = nodeInfo
                                                          };

                        //Add the menu item descriptions to the new menu.
                        foreach (SsmsMenuItemDescription child in menu.MenuItemDescriptions)
                        {
                            rootMenuItem.AddNewMenuItem(child.Name, child.Text,
                                                         child.BreakBefore, child.Image,
                                                         child.Shortcut, child.IsPopup, child.Children,
                                                         menu.IsEnabled);
                        }

                        // Add the newly build menu to the list used to create the menus
                        // when user open the context menu in Object Explorer.
                        s_menuList.Add(new KeyValuePair<string, SsmsMenu>(menu.Name, rootMenuItem));

                        // Add menu
                        objectExplorerHierarchy.AddChild(menu.Name, rootMenuItem);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error loading SSMS Object Explorer context menus.", ex);
            }
        }

        /// <summary>
        /// Analyzes a node, checks if there is any context menu avaliable for it, and returns them as SsmsMenuDescription objects.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="nodetype">Type of node</param>
        /// <param name="menus">The list of valid menus</param>
        private static void ParsingMenu(SsmsNodeContext context, string nodetype, List<SsmsMenuDescription> menus)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.SourceControl.Ssms.SsmsMenuConfig.xml"))
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    XmlDocument configurationDoc = new XmlDocument();
                    configurationDoc.Load(reader);

                    // The node type is placed inside quotes in the XPath query, so it must not
                    // contain a single quote. It is always "Database" or "Object" here.
                    XmlNodeList menuList = configurationDoc.SelectNodes(
                        StringUtility.Format("//menu[nodetype = '{0}']", nodetype));
                    SsmsMenuDescription ssmsMenu;
                    string name;
                    string text;
                    bool breakBefore;
                    XmlNode menuitems;
                    foreach (XmlNode menu in menuList)
                    {
                        ssmsMenu = new SsmsMenuDescription();
                        name = menu.SelectSingleNode("name").InnerText;
                        text = menu.SelectSingleNode("text").InnerText;
                        // A missing breakbefore element makes InnerText throw on null, and the
                        // catch turns that into false. Name and text have no such guard and must
                        // be present.
                        try
                        {
                            breakBefore = (StringUtility.Compare(menu.SelectSingleNode("breakbefore").InnerText, "true", true) == 0);
                        }
                        catch
                        {
                            breakBefore = false;
                        }
                        menuitems = menu.SelectSingleNode("menuitems");
                        ssmsMenu.Name = name;
                        ssmsMenu.Text = text;
                        ssmsMenu.NodeType = context.NodeType;
                        ssmsMenu.BreakBefore = breakBefore;
                        ssmsMenu.Image = Resource.Context_Menu_Icon;
                        ssmsMenu.MenuItemDescriptions = GetMenuItemDescriptions(menuitems);
                        menus.Add(ssmsMenu);
                    }
                    reader.Close();
                    stream.Close();
                }
            }
        }
        #region Iconography

        /// <summary>
        /// Maps a menu item name from the XML to its icon. Unknown names get no icon.
        /// </summary>
        private static Image GetImageForContextCommand(string commandName)
        {
            switch (commandName)
            {
                case "menuSourceControlDatabase":
                    return Resource.Context_Menu_Icon;
                case "menuEditDatabaseToSourceControl":
                    return Resource.EDIT_SC_LINK;
                case "menuCheckIn":
                    return Resource.CHECK_IN;
                case "menuCheckOut":
                    return Resource.CHECK_OUT;
                case "menuLock":
                    return Resource.LOCK;
                case "menuActionCenter":
                    return Resource.ACTION_CENTER;
                case "menuApplyAllFromSc":
                    return Resource.ARROW_TO_DB;
                case "menuLabel":
                    return Resource.LABEL;
                case "menuShowLabels":
                    return Resource.VIEW_LABEL;
                case "menuViewHistory":
                    return Resource.VIEW_HISTORY;
                case "menuDatabaseVsSourceControlDifferences":
                    return Resource.SCRIPT_DIFFERENCES;
                case "menuRefresh":
                    return Resource.REFRESH;
                case "menuView":
                    return Resource.VIEW;
                case "menuGetLatestVersion":
                    return Resource.GET_LATEST;
                case "menuToLatestVersionInSourceControl":
                    return Resource.UPDATE_OBJECT_LATEST_VERSION;
                default:
                    return null;
            }
        }

        #endregion
        /// <summary>
        /// Gets the menu item descriptions.
        /// </summary>
        /// <param name="menuItemsNode">The menu items node.</param>
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            List<SsmsMenuItemDescription> itemDescriptions = new List<SsmsMenuItemDescription>();

            if (menuItemsNode != null)
            {
                SsmsMenuItemDescription ssmsMenuItem;
                string name;
                string text;
                bool breakBefore;
                bool isPopup;
                XmlNode popup;

                foreach (XmlNode menuitem in menuItemsNode.SelectNodes("menuitem"))
                {
                    ssmsMenuItem = new SsmsMenuItemDescription();
                    name = menuitem.SelectSingleNode("name").InnerText;
                    text = menuitem.SelectSingleNode("text").InnerText;
                    try
                    {
                        breakBefore = (StringUtility.Compare(menuitem.SelectSingleNode("breakbefore").InnerText, "true", true) == 0);
                    }
                    catch
                    {
                        breakBefore = false;
                    }
                    try
                    {
                        popup = menuitem.SelectSingleNode("popup");
                        if (popup == null)
                        {
                            isPopup = false;
                        }
                        else
                        {
                            isPopup = (StringUtility.Compare(popup.InnerText, "true",
                                                             true) == 0);
                        }
                    }
                    catch
                    {
                        isPopup = false;
                    }

                    ssmsMenuItem.Name = name;
                    ssmsMenuItem.Text = text;
                    ssmsMenuItem.BreakBefore = breakBefore;
                    ssmsMenuItem.IsPopup = isPopup;
                    ssmsMenuItem.Image = GetImageForContextCommand(ssmsMenuItem.Name);
                    ssmsMenuItem.Shortcut = GetShortcutForContextCommand(ssmsMenuItem.Name);

                    // Popup items read their children from nested menuitem elements, so submenus
                    // can nest to any depth.
                    if (isPopup)
                    {
                        ssmsMenuItem.Children = GetMenuItemDescriptions(menuitem);
                    }
                    itemDescriptions.Add(ssmsMenuItem);
                }
            }
            return itemDescriptions;
        }

        /// <summary>
        /// Get shortcut binding to a menu item.
        /// </summary>
        /// <param name="commandName">The name of the menu item.</param>
        /// <returns>The string that represent the shortcut.</returns>
        private static string GetShortcutForContextCommand(string commandName)
        {
            // not used
            return null;
        }

        #endregion

        /// <summary>
        /// Used to pass data source data with OnConnectToServer event
        /// </summary>
        internal class DataSourceEventArgs : EventArgs
        {
            private readonly string m_dataSource;

            /// <summary>
            /// Constructor
            /// </summary>
            public DataSourceEventArgs(string dataSource)
            {
                m_dataSource = dataSource;
            }

            public string DataSource
            {
                get { return m_dataSource; }
            }
        }
    }
}
