/*
 * Connects the SSMS Object Explorer to the source-control add-in. It hooks the Object Explorer
 * tree once; after that, each selection marks linked nodes, rebuilds the add-in's context menus
 * from an embedded XML description, and passes selections and menu clicks to subscribers through
 * static events. Each selection also looks at the configured source-control connections on that
 * server and runs the shared-model and dedicated-model framework upgrades for databases below
 * version 1.4, with the changes listener paused while they run. All state is static and shared,
 * including the hooked tree view, the current node, the current menu list, the initial connection
 * string and the databases that have the add-in disabled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI.UI.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using CommonResource = SelsaRen.Common.SC.Properties.Resource;
using Database = SelsaRen.Common.Db.Database;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    /// <summary>
    /// This class handles the communication between the SSMS add-in and the SourceControl add-in.
    /// </summary>
    static class SsmsManager
    {
        private delegate void OnUpdateChildNodes(TreeNode node);

        #region Fields

        /// <summary>
        /// Lock taken only by SetEnabledStatus, OpenDocument and OpenQuery, so those calls run one
        /// at a time across threads; the rebuild of s_menuList in LoadContextMenus does not take
        /// it.
        /// </summary>
        static object s_padlock = new object();

        /// <summary>
        /// Menus built by LoadContextMenus for the last selected node, keyed by the menu name from
        /// the XML. The list is cleared at the start of each rebuild, and UpdateShortcuts reads
        /// only its first entry.
        /// </summary>
        static List<KeyValuePair<string, SsmsMenu>> s_menuList = new List<KeyValuePair<string, SsmsMenu>>();
        /// <summary>
        /// Object Explorer's internal tree control, read by reflection in NodeSelected. It stays
        /// null until that succeeds, and ObjectExplorerTreeView_ContextMenuStripChanged checks for
        /// that.
        /// </summary>
        static TreeView s_objectExplorerTreeView;

        /// <summary>
        /// Set once the tree handlers are attached, so repeated NodeSelected calls return at once.
        /// Nothing in this class resets it.
        /// </summary>
        static bool s_synchronousEventAdded;

        static INodeInformation s_selectedNodeInfo;

        static readonly Dictionary<decimal, string> s_updateScripts;

        /// <summary>
        /// Connection string of the most recently selected node, written only by
        /// SetInitialConnection.
        /// </summary>
        static string s_initialConnection;
        /// <summary>
        /// Gate for the upgrade path in SetInitialConnection. It starts true and is cleared after
        /// UpgradeFramework reports databases with the add-in disabled; after that, later
        /// selections only re-enable the changes listener and skip the upgrade.
        /// </summary>
        private static bool s_toUpgrade = true;

        #endregion

        #region Constructors

        static SsmsManager()
        {
            s_updateScripts = new Dictionary<decimal, string>
            {
                {(decimal) 1.4, string.Empty}
            };
        }

        #endregion

        #region Events

        public static event EventHandler<SsmsMenuClickEventArgs> OnMenuItemClicked;
        public static event EventHandler<SsmsNodeSelectedEventArgs> OnNodeSelected;

        #endregion

        #region Properties


        /// <summary>
        /// Set and read only from outside this class.
        /// </summary>
        public static bool CanCommitOtherChanges { get; set; }

        /// <summary>
        /// Reset to false at the start of each AfterSelect; nothing in this class sets it to true.
        /// </summary>
        public static bool IsSystemObject { get; set; }

        public static List<KeyValuePair<string, SsmsMenu>> SsmsMenus
        {
            get
            {
                return s_menuList;
            }
        }

        internal static INodeInformation CurrentNodeInfo
        {
            get { return s_selectedNodeInfo; }
            set { s_selectedNodeInfo = value; }
        }

        public static string InitialConnection
        {
            get { return s_initialConnection; }
            set { s_initialConnection = value; }
        }

        /// <summary>
        /// Set true by LoadContextMenus when the node gets no add-in menus: folders, nodes of type
        /// All, system objects, and objects that are not linked or not in the filtered lists.
        /// AfterSelect resets it to false just before, so the value describes only the current
        /// node.
        /// </summary>
        public static bool IsObjectIsInUnlinkedDb { set; get; }


        /// <summary>
        /// Created on first read through IsAddinDisable. UpgradeFramework replaces it with the
        /// shared-model upgrader's map of databases that have the add-in disabled.
        /// </summary>
        private static Dictionary<string, bool> s_disableAddin;

        internal static Dictionary<string, bool> IsAddinDisable => s_disableAddin ?? (s_disableAddin = new Dictionary<string, bool>());

        /// <summary>
        /// Set true when the tree gets a non-null context menu strip, and reset to false at the
        /// start of each LoadContextMenus.
        /// </summary>
        public static bool LoadObjectStatus { set; get; }

        #endregion



        #region Method

        /// <summary>
        /// Raises OnMenuItemClicked with the caller's sender and arguments; does nothing when there
        /// are no subscribers.
        /// </summary>
        public static void MenuItemClicked(object sender, SsmsMenuClickEventArgs e)
        {
            if (OnMenuItemClicked != null)
            {
                OnMenuItemClicked(sender, e);
            }
        }

        public static MenuItem[] GetMenuItems()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Reaches the tree control behind the Object Explorer service by reading a private
        /// instance field, trying the name "tree" first and then "objectExplorerTree". If neither
        /// field exists, field.GetValue throws, the exception is logged and the guard flag stays
        /// false, so a later call tries again. After hooking, the first root node seeds the initial
        /// connection.
        /// </summary>
        public static void NodeSelected(object sender, NodesChangedEventArgs e)
        {
            #region Event handlers      

            // Event fires more than once; guard against that
            if (s_synchronousEventAdded)
            {
                return;
            }

            try
            {
                IObjectExplorerService objectExplorerService = SsmsCommandTarget.GetObjectExplorerService();
                FieldInfo field = objectExplorerService.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);

                if (field == null)
                {
                    field = objectExplorerService.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
                }

                s_objectExplorerTreeView = (TreeView)field.GetValue(objectExplorerService);

                s_objectExplorerTreeView.AfterSelect += tree_AfterSelect;
                s_objectExplorerTreeView.AfterExpand += treeView_AfterExpand;
                s_objectExplorerTreeView.ContextMenuStripChanged += ObjectExplorerTreeView_ContextMenuStripChanged;
                s_objectExplorerTreeView.ShowNodeToolTips = true;
                // The flag is set before SetInitialConnection runs. If that call throws, for
                // example because the tree has no root node, the handlers already attached are not
                // added a second time on the next call.
                s_synchronousEventAdded = true;

                SetInitialConnection(Utility.FormatSrvName(Utility.GetService<INodeInformation>(s_objectExplorerTreeView.Nodes[0])).ConnectionString);
            }

            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling NodeSelected single call", ex);
            }

            #endregion
        }

        /// <summary>
        /// Changes the root item's Enabled flag under the shared lock.
        /// </summary>
        public static void SetEnabledStatus(SsmsMenu menu, bool enabled)
        {
            lock (s_padlock)
            {
                menu.RootMenuItem.Value.Enabled = enabled;
            }
        }

        public static void SetEnabledStatus(SsmsMenuItem menuItem, bool enabled)
        {
            lock (s_padlock)
            {
                menuItem.Enabled = enabled;
            }
        }

        /// <summary>
        /// Opens the file through the shell's ItemOperations. The DTE is cast with as, so a DTE
        /// that is not a DTE2 leaves dte null and the call throws.
        /// </summary>
        public static void OpenDocument(string path)
        {
            lock (s_padlock)
            {
                DTE2 dte = ServiceCache.ExtensibilityModel.DTE as DTE2;
                // ReSharper disable once ConvertToConstant.Local
                // ReSharper disable once RedundantAssignment
                string view = "{00000000-0000-0000-0000-000000000000}";

                dte.ItemOperations.OpenFile(path, view);
            }
        }

        /// <summary>
        /// Inserts the SQL at the start of the current selection in the active document. When
        /// useExistingWindow is false, or no document is active, a new blank SQL script is created
        /// first, and the code relies on it becoming the active document.
        /// </summary>
        public static void OpenQuery(string sql, bool useExistingWindow)
        {
            lock (s_padlock)
            {
                DTE2 dte = ServiceCache.ExtensibilityModel.DTE as DTE2;

                Document doc = dte.ActiveDocument;

                if (useExistingWindow == false || doc == null)
                {
                    ServiceCache.ScriptFactory.CreateNewBlankScript(ScriptType.Sql);
                    doc = dte.ActiveDocument;
                }

                ((TextSelection)doc.Selection).Insert(sql, (int)vsInsertFlags.vsInsertFlagsInsertAtStart);
            }
        }

        /// <summary>
        /// Refreshes the shortcut of each submenu item of the first built menu from the current
        /// options; other menus are left as they are. An empty list does nothing.
        /// </summary>
        public static void UpdateShortcuts()
        {
            if (s_menuList == null)
            {
                return;
            }
            if (s_menuList.Count > 0)
            {
                for (int i = 0; i < s_menuList[0].Value.SubmenuItems.Count; ++i)
                {
                    s_menuList[0].Value.SubmenuItems[i].Value.Shortcut = GetShortcutForContextCommand(s_menuList[0].Value.SubmenuItems[i].Key);
                }
            }
        }

        internal static string GetNodeSchema(string contextInfo)
        {
            return NodeInformationParser.ExtractNodeSchema(contextInfo);
        }

        static void treeView_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            TreeNode currentNode = e.Node;
            if (currentNode != null)
            {
                currentNode.ToolTipText = "Test";
            }
        }

        /// <summary>
        /// Only lazily loading nodes are handled. A background task polls Expanding every 300 ms;
        /// the token is never cancelled here, so WaitOne acts as a 300 ms pause. When the loop
        /// ends, the continuation marks the loaded children.
        /// </summary>
        static void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            ILazyLoadingNode lln = e.Node as ILazyLoadingNode;
            if (lln != null)
            {
                // Wait until all nodes get happens
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                CancellationToken token = cancellationTokenSource.Token;
                Task tsk = new Task(() =>
                {
                    // A lazy node that is not a TreeNode skips the loop; the continuation then
                    // runs at once and passes null, which UpdateChildNodes ignores.
                    if (lln is TreeNode)
                    {
                        while (lln.Expanding)
                        {
                            token.WaitHandle.WaitOne(300);
                        }
                    }
                }, token);

                // The continuation runs only after the polling loop ends, and it runs on the UI
                // thread that raised AfterExpand, which owns the tree view.
                tsk.ContinueWith(antecedent => UpdateChildNodes(lln as TreeNode), token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                tsk.Start();
            }
        }

        private static void UpdateChildNodes(TreeNode node)
        {
            // True only for a non-null node, so the null passed for lazy nodes that are not
            // TreeNodes does nothing.
            if (node as ILazyLoadingNode is TreeNode)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    // A failure on one child is logged and the remaining children are still
                    // processed.
                    try
                    {
                        INodeInformation childInfo = Utility.GetService<INodeInformation>(childNode);
                        if (childInfo != null)
                        {
                            HandleTreeNodeContext(new SsmsNodeContext(childInfo), childNode);
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.LogException("Update ChildNodes on ssms2005sp1+", e);
                    }
                }
            }
        }


        /// <summary>
        /// Main selection handler. It records the first selected node, pauses the changes listener
        /// for mapped shared-model databases, refreshes the initial connection (which may run the
        /// upgrade dialogs), marks the tree node, rebuilds the context menus, and then raises
        /// OnNodeSelected. Any exception is logged and not rethrown.
        /// </summary>
        static void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ChangesListener objChangesListener = new ChangesListener();
            bool isDatabaseSharemodel = false;
            try
            {
                IObjectExplorerService objectExplorerService = SsmsCommandTarget.GetObjectExplorerService();
                int selectedNodeCount;
                INodeInformation[] selectedNodes;
                INodeInformation selectedNode = null;

                IsSystemObject = false;
                // With several nodes selected, only the first is used.
                objectExplorerService.GetSelectedNodes(out selectedNodeCount, out selectedNodes);

                if (selectedNodeCount > 0)
                {
                    selectedNode = selectedNodes[0];
                    CurrentNodeInfo = selectedNode;
                }
                // CurrentNodeInfo keeps its previous value when nothing is selected.
                if (selectedNode == null)
                {
                    LogHelper.LogWarning("(SsmsManager) Nothing selected in Object Explorer but AfterSelect was triggered");
                    return;
                }

                SsmsNodeContext context = new SsmsNodeContext(selectedNode);

                // disable CacheChangesListener
                if (SsmsHelper.IsDatabaseMapped(context))
                {
                    isDatabaseSharemodel = SsmsHelper.IsDatabaseModelShared(context);
                    // The listener is paused only for mapped shared-model databases; the finally
                    // block re-enables it only in that case, so other databases never toggle it
                    // here.
                    if (isDatabaseSharemodel)
                    {
                        objChangesListener.SetChangesListenerState(false);
                    }
                }
                SetInitialConnection(Utility.FormatSrvName(selectedNode).ConnectionString);
                HandleTreeNodeContext(context, e.Node);
                // Cleared before LoadContextMenus, which may set it again for the current node.
                IsObjectIsInUnlinkedDb = false;
                LoadContextMenus(context, selectedNode);

                if (OnNodeSelected != null)
                {
                    List<KeyValuePair<string, SsmsMenu>> menus = SsmsMenus;
                    // Subscribers get the node information as the sender, and the same list
                    // instance as s_menuList, which LoadContextMenus has just rebuilt.
                    SsmsNodeSelectedEventArgs args = new SsmsNodeSelectedEventArgs(context, menus);
                    OnNodeSelected(selectedNode, args);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("(SsmsManager) Error handling Object Explorer tree AfterSelect", ex);
            }
            finally
            {
                if (isDatabaseSharemodel)
                {
                    objChangesListener.SetChangesListenerState(true);
                }
            }
        }

        private static void ObjectExplorerTreeView_ContextMenuStripChanged(object sender, EventArgs e)
        {
            if (s_objectExplorerTreeView == null)
            {
                return;
            }

            // An Opening handler is attached to the strip that is current when this event fires.
            ContextMenuStrip cms = s_objectExplorerTreeView.ContextMenuStrip;
            if (cms != null)
            {
                LoadObjectStatus = true;

                // Every time the menu opens, items whose text contains "selsaren" are moved into
                // one alphabetically ordered block, starting where the first such item stood.
                cms.Opening += (o, e1) =>
                {
                    List<ToolStripItem> scToolStripItems = new List<ToolStripItem>();
                    int firstMenuItem = -1;

                    foreach (ToolStripItem item in cms.Items)
                    {
                        if (item.Text.ToLower().Contains("selsaren"))
                        {
                            int itemIndex = cms.Items.IndexOf(item);

                            if (firstMenuItem == -1)
                            {
                                firstMenuItem = itemIndex;
                            }

                            scToolStripItems.Add(item);


                            // The separator after an add-in item is collected only when the item
                            // two places on is also an add-in item. With 10 items and itemIndex 7,
                            // 9 < 9 is false, so the separator at 8 is not checked even if item 9
                            // matches.
                            if (itemIndex + 2 < cms.Items.Count - 1)
                            {
                                // if the separator between m-l belongs to "SelsaRen Complete" add it
                                if (cms.Items[itemIndex + 2].Text.ToLower().Contains("selsaren") && cms.Items[itemIndex + 1] is ToolStripSeparator)
                                {
                                    scToolStripItems.Add(cms.Items[itemIndex + 1]);
                                }
                            }
                        }
                    }

                    // OrderBy is deferred, so both loops below enumerate a fresh sort of the same
                    // unchanged list and see the same order; the sort uses the default string
                    // comparer on Text.
                    var ordered = scToolStripItems.OrderBy(item => item.Text);

                    if (firstMenuItem > -1)
                    {
                        foreach (var item in ordered)
                        {
                            // Separators are removed along with the items but are skipped on
                            // reinsertion, so the collected separators disappear. Example: A at 2,
                            // a separator at 3, B at 4 gives firstMenuItem 2; all three are
                            // removed, then A is inserted at 2 and B at 3. Items before index 2
                            // are not moved.
                            cms.Items.Remove(item);
                        }

                        foreach (var item in ordered)
                        {
                            if (item is ToolStripSeparator)
                            {
                                continue;
                            }

                            cms.Items.Insert(firstMenuItem, item);
                            firstMenuItem++;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Stores the connection string, then returns at once, without touching the listener, when
        /// no configured source-control connection is on the same server (both names pass through
        /// FormatServerName). Otherwise it collects every configured connection on that server with
        /// a framework version below 1.4, whatever database is selected. If there are none, or
        /// upgrading has been turned off, it only re-enables the changes listener.
        /// </summary>
        private static void SetInitialConnection(string connectionString)
        {
            s_initialConnection = connectionString;

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);

            if (ApplicationOptions.Instance.ScConnections.FirstOrDefault(wrapper => Utility.FormatServerName(wrapper.Server, true).Equals(Utility.FormatServerName(builder.DataSource, true))) == null)
            {
                return;
            }

            var linkedDatabases = ApplicationOptions.Instance.ScConnections.FindAll(wrapper => Utility.FormatServerName(wrapper.Server, true).Equals(Utility.FormatServerName(builder.DataSource, true)) && wrapper.FrameworkVersion < 1.4M).Cast<IScInfoWrapper>().ToList();

            var changesListener = new ChangesListener();

            if (!linkedDatabases.Any() || !s_toUpgrade)
            {
                changesListener.SetChangesListenerState(true);
                return;
            }

            // The upgrade session is built from the same server and credentials with the initial
            // catalog cleared, so it is not tied to the selected database.
            SqlConnectionStringBuilder builder1 = new SqlConnectionStringBuilder(connectionString) { InitialCatalog = string.Empty };
            CurrentSession session = new CurrentSession(builder1.DataSource, string.Empty, builder1.IntegratedSecurity, builder1.UserID, builder1.Password);

            changesListener.SetChangesListenerState(false);
            try
            {
                UpgradeFramework(connectionString, session, linkedDatabases);
            }
            finally
            {
                // Re-enabled even when the upgrade throws. In that case the exception passes to
                // the caller and Save below is skipped.
                changesListener.SetChangesListenerState(true);
            }

            ApplicationOptions.Instance.Save();
        }

        /// <summary>
        /// Upgrades the shared-model databases first and the dedicated-model databases second, each
        /// through its own upgrader, with both using one data context on the selected connection.
        /// At the end, if either upgrader reports databases with the add-in disabled, they are
        /// listed in a dialog and further upgrades are turned off for the session.
        /// </summary>
        private static void UpgradeFramework(string connectionString, CurrentSession session, List<IScInfoWrapper> linkedDatabases)
        {
            var sqlDataContext = new SqlDataContext(connectionString);

            var sharedDatabasesPresent = linkedDatabases.Any(i => i.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel);
            var dedicatedDatabasesPresent = linkedDatabases.Any(i => i.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel);

            var upgradeSharedDatabases = new UpgradeSharedDatabases(linkedDatabases, sqlDataContext);
            var upgradeDedicatedDatabases = new UpgradeDedicatedDatabases(linkedDatabases, sqlDataContext);

            bool infoForUpgrade = true;

            if (sharedDatabasesPresent)
            {
                string fdFromServer;

                List<IScInfoWrapper> linkeDatabases = upgradeSharedDatabases.GetDatabasesForUpgrade();

                // When the shared upgrader reports no database to upgrade, AllDatabases is used
                // only to find which database on the server holds the shared framework, and the
                // upgrader records it.
                if (linkeDatabases.Count == 0)
                {
                    AllDatabases(connectionString, out fdFromServer);
                    upgradeSharedDatabases.SetFrVersionAndDbForLinkedSharedDatabases(fdFromServer);
                }
                else
                {
                    List<IFrameworkObject> frameworkObjects;
                    FrameworkObjects sharedFramework = CreateFramework(session, DatabaseModel.SharedDatabaseModel, sqlDataContext, out frameworkObjects);

                    upgradeSharedDatabases.SharedFramework = sharedFramework;
                    upgradeSharedDatabases.SharedFrameworkObjects = frameworkObjects;
                    // The first listed database's version decides the path for every shared
                    // database. Below 1.3 the user picks the target database in a dialog;
                    // cancelling leaves TargetDatabase unchanged. That path also suppresses the
                    // upgrade notice in the dedicated step below.
                    if (linkeDatabases[0].FrameworkVersion < 1.3M)
                    {
                        List<string> databases = AllDatabases(connectionString, out fdFromServer);

                        using (DatabaseForFrameworkForm form = new DatabaseForFrameworkForm())
                        {
                            form.SetCurrentDatabases(upgradeSharedDatabases.LinkedDatabaseNames);
                            form.SetDatabaseSource(databases);

                            if (DialogResult.OK == form.ShowDialog(ServiceCache.MainShellWindow))
                            {
                                sharedFramework.FrameworkStorageInfo.TargetDatabase = form.GetDatabaseName;
                            }
                        }

                        infoForUpgrade = false;
                    }
                    else
                    {
                        sharedFramework.FrameworkStorageInfo.TargetDatabase = CommonResource.SHARED_SCHEMA_NAME;
                    }

                    upgradeSharedDatabases.Show(ServiceCache.MainShellWindow);
                }
            }

            if (dedicatedDatabasesPresent)
            {
                List<IFrameworkObject> frameworkObjects;
                FrameworkObjects dedicatedFramework = CreateFramework(session, DatabaseModel.DedicatedDatabaseModel, sqlDataContext, out frameworkObjects);

                // The dedicated-model list drops the object whose ToString contains that name. If
                // none matches, FirstOrDefault gives null and Remove(null) changes nothing.
                IFrameworkObject logObject = frameworkObjects.Where(fo => fo.ToString().Contains("CreateDatabaseLogFrameworkObject")).FirstOrDefault();

                frameworkObjects.Remove(logObject);

                upgradeDedicatedDatabases.DedicatedFramework = dedicatedFramework;
                upgradeDedicatedDatabases.DedicatedFrameworkObjects = frameworkObjects;

                if (infoForUpgrade)
                {
                    MetroMessageSC.Info(ServiceCache.MainShellWindow, GuiStrings.AXSC_UPGRADE);
                }

                upgradeDedicatedDatabases.Show(ServiceCache.MainShellWindow);
            }

            if (upgradeSharedDatabases.AddinDisabledForDatabase.Any() || upgradeDedicatedDatabases.AddinDisabledForDatabase.Any())
            {
                FailedDatabases form = new FailedDatabases();

                List<string> databases = new List<string>();

                databases.AddRange(upgradeSharedDatabases.AddinDisabledForDatabase.Select(pair => pair.Key).ToList());
                databases.AddRange(upgradeDedicatedDatabases.AddinDisabledForDatabase.Select(pair => pair.Key).ToList());

                form.FillDatabasesList(databases);
                form.ShowDialog(ServiceCache.MainShellWindow);

                s_toUpgrade = false;
            }

            s_disableAddin = upgradeSharedDatabases.AddinDisabledForDatabase;
        }

        /// <summary>
        /// Lists the user databases on the server up to the one that holds the shared framework. It
        /// returns null for editions containing "SQL Azure". The three listed properties are
        /// preloaded through SetDefaultInitFields, so the filter below does not fetch each database
        /// separately.
        /// </summary>
        private static List<string> AllDatabases(string connectionString, out string foDatabase)
        {
            foDatabase = string.Empty;

            Server objServer = new Server(new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(connectionString)));

            if (objServer.Edition.Contains("SQL Azure"))
            {
                return null;
            }

            var databases = new List<string>();

            var columns = new[] { "Status", "IsSystemObject", "IsAccessible" };

            objServer.SetDefaultInitFields(typeof(Database), columns);

            foreach (Microsoft.SqlServer.Management.Smo.Database db in objServer.Databases)
            {
                if (db.Status != DatabaseStatus.Offline && !db.IsSystemObject && db.IsAccessible)
                {
                    SqlDataContext dataContext = new SqlDataContext(connectionString);
                    // The database name has ] doubled for the bracketed identifier and the
                    // property name has ' doubled for the string literal. A non-null scalar means
                    // the database has an extended property named after the shared schema.
                    var executeScalar = dataContext.ExecuteScalar(string.Format("USE [{0}]; SELECT 1 FROM sys.extended_properties WHERE Name = '{1}'", db.Name.Replace("]", "]]"), CommonResource.SHARED_SCHEMA_NAME.Replace("'", "''")));
                    if (executeScalar != null)
                    {
                        // The first marked database goes to foDatabase, is not added to the list,
                        // and ends the scan. With A, B (marked) and C in order, the result is [A]
                        // and foDatabase is B.
                        foDatabase = db.Name;
                        break;
                    }

                    databases.Add(db.Name);
                }
            }

            return databases;
        }

        /// <summary>
        /// Builds one storage description for the session and database model. Both the returned
        /// FrameworkObjects collection and the factory that creates the individual objects
        /// (returned through frameworkObjects) are built from that storage description and the
        /// given data context.
        /// </summary>
        private static FrameworkObjects CreateFramework(IDatabaseInfo session, DatabaseModel databaseModel, ISqlDataContext sqlDataContext, out List<IFrameworkObject> frameworkObjects)
        {
            FrameworkStorageInfo storageInfo = new FrameworkStorageInfo(session, databaseModel, new Database(session));

            FrameworkObjects frameworkObjectCollection = new FrameworkObjects(storageInfo, sqlDataContext);

            FrameworkObjectsFactory frameworkObjectsFactory = new FrameworkObjectsFactory(storageInfo, sqlDataContext);

            frameworkObjects = frameworkObjectsFactory.CreateInstance().ToList();
            return frameworkObjectCollection;
        }

        /// <summary>
        /// Marks a tree node from the source-control mapping. Nodes without a server or database,
        /// and databases without a mapping, are left alone. Database nodes are updated by the
        /// database mapping. Other nodes are updated by their object mapping, except nodes whose
        /// object type is All or that have no object mapping.
        /// </summary>
        private static void HandleTreeNodeContext(SsmsNodeContext nodeContext, TreeNode node)
        {
            if (string.IsNullOrEmpty(nodeContext.Server) || string.IsNullOrEmpty(nodeContext.Database))
            {
                return;
            }

            DatabaseMappingInfo mappingInfo = WrapperContainer.GetDatabaseMapping(nodeContext.Server, nodeContext.Database);

            if (mappingInfo == null)
            {
                return;
            }

            switch (nodeContext.NodeType)
            {
                case "Database":
                    mappingInfo.UpdateTreeNode(nodeContext, node);
                    break;
                default:
                    if (nodeContext.ObjectType != SqlObjClass.All)
                    {
                        IObjectMappingInfo objectMappingInfo = WrapperContainer.GetObject(nodeContext);
                        if (objectMappingInfo == null)
                        {
                            return;
                        }
                        objectMappingInfo.UpdateTreeNode(nodeContext, node);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds s_menuList for the selected node. The list is cleared first, so the previous
        /// node's menus are gone even when the method returns early. Database nodes get the
        /// "Database" menus and folders get none. Any other node gets the "Object" menus only if it
        /// passes the filter checks below; a failure while building is logged.
        /// </summary>
        private static void LoadContextMenus(SsmsNodeContext context, INodeInformation nodeInfo)
        {
            string menuType;

            DatabaseMappingInfo databaseInfo = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
            s_menuList.Clear();
            LoadObjectStatus = false;

            switch (context.NodeType)
            {
                case "Database":
                    menuType = context.NodeType;
                    break;
                case "Folder":
                    IsObjectIsInUnlinkedDb = true;
                    return;
                default:
                    bool isDatabaseObjectIsInFilteredList = false;
                    if (databaseInfo != null)
                    {
                        var filteredObjects = databaseInfo.Map.FilteredObjectsCollection.Select(item => item.Owner + "." + item.Name).ToList();
                        var filteredSchemas = databaseInfo.Map.FilteredSchemaCollection.Select(item => item.Owner).ToList();

                        foreach (DbTypeToFileNameMapItem mapItem in databaseInfo.Map.Items)
                        {
                            // A map item counts only when the node is not the monitor trigger or a
                            // framework table or procedure, and the map item's type matches the
                            // node's type and is included.
                            if ((context.Name != CommonResource.DB_MONITOR_TRIGGER) && IgnoreFrameworkObjInShared(context) && mapItem.Type == context.ObjectType && mapItem.IsIncluded)
                            {
                                // A node matches when its "Schema.Name" is a filtered object, or
                                // when its own name equals the owner of a filtered schema.
                                if (filteredObjects.Contains(context.Schema + "." + context.Name) || filteredSchemas.Contains(context.Name))
                                {
                                    // For users the names dbo and guest are skipped and
                                    // never count as filtered.
                                    if (context.ObjectType == SqlObjClass.User && (context.Name == "dbo" || context.Name == "guest"))
                                    {
                                        continue;
                                    }

                                    isDatabaseObjectIsInFilteredList = true;
                                }
                            }
                        }
                    }

                    // No menus for type All or system objects. With no database mapping, menus are
                    // built only when WrapperContainer.GetObject finds the object. With a mapping,
                    // the object must also match the filtered lists. Example: an object in a
                    // linked database that is not in either filtered list is treated as unlinked.
                    if (context.ObjectType == SqlObjClass.All || context.IsSystemObject || (WrapperContainer.GetObject(context) == null && databaseInfo == null) || (databaseInfo != null && !isDatabaseObjectIsInFilteredList))
                    {
                        IsObjectIsInUnlinkedDb = true;
                        return;
                    }
                    menuType = "Object";
                    break;
            }

            try
            {
                List<SsmsMenuDescription> menus = new List<SsmsMenuDescription>();

                ParsingMenu(context, menuType, menus);

                // The node's menu handler must be a HierarchyObject; if it is not, the cast throws
                // and the exception is logged by the catch below.
                HierarchyObject hierarchyObject = (HierarchyObject)context.ServiceProvider.GetService(typeof(IMenuHandler));

                var toolStripItems = ((IWinformsMenuHandler)hierarchyObject).GetMenuItems();

                foreach (SsmsMenuDescription description in menus)
                {
                    foreach (var toolStripItem in toolStripItems)
                    {
                        // When a native menu item already has this description's name, that item
                        // is hidden and the whole method returns. The remaining descriptions are
                        // then neither built nor attached.
                        if (toolStripItem.Name == description.Name)
                        {
                            toolStripItem.Visible = false;
                            return;
                        }
                    }

                    // Each sub-item below is built with the parent description's IsEnabled, not a
                    // value of its own.
                    SsmsMenu menu = new SsmsMenu(description.Name, description.Text, description.NodeType, description.BreakBefore, description.Image, description.Shortcut, description.IsEnabled)
                    {
                        Parent = nodeInfo
                    };

                    foreach (SsmsMenuItemDescription item in description.MenuItemDescriptions)
                    {
                        menu.AddNewMenuItem(item.Name, item.Text, item.BreakBefore, item.Image, item.Shortcut, item.IsPopup, item.Children, description.IsEnabled);
                    }

                    s_menuList.Add(new KeyValuePair<string, SsmsMenu>(description.Name, menu));

                    // The same SsmsMenu instance is both stored in s_menuList and attached to the
                    // hierarchy object, so SetEnabledStatus and UpdateShortcuts act on the
                    // attached menu.
                    hierarchyObject.AddChild(description.Name, menu);
                }
            }

            catch (Exception ex)
            {
                LogHelper.LogException("Error loading SSMS Object Explorer context menus.", ex);
            }
        }

        /// <summary>
        /// True when the node's name is none of the framework table and procedure names, so those
        /// framework objects never count as filtered objects.
        /// </summary>
        private static bool IgnoreFrameworkObjInShared(SsmsNodeContext context)
        {
            return context.Name != CommonResource.DEDICATED_MONITOR_TABLE_NAME &&
                   context.Name != CommonResource.SHARED_LOG_TABLE_NAME &&
                   context.Name != CommonResource.SHARED_OBJECTS_TABLE_NAME &&
                   context.Name != CommonResource.SHARED_POLICIES_TABLE_NAME &&
                   context.Name != CommonResource.SHARED_USERS_MAPPINGS_TABLE_NAME &&
                   context.Name != CommonResource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME &&
                   context.Name != CommonResource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME;
        }

        /// <summary>
        /// Reads the embedded XML and builds one description for each menu element whose nodetype
        /// child equals nodetype ("Database" or "Object" here). A menu without a name or text
        /// element makes InnerText throw, which LoadContextMenus catches. A missing breakbefore
        /// element is caught here and gives false.
        /// </summary>
        private static void ParsingMenu(SsmsNodeContext context, string nodetype, List<SsmsMenuDescription> menus)
        {
            using (Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelsaRen.SourceControl.Ssms.SsmsMenuConfig.xml"))
            using (XmlTextReader reader = new XmlTextReader(xmlStream))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);

                XmlNodeList menuNodeList = doc.SelectNodes(StringUtility.Format("//menu[nodetype = '{0}']", nodetype));

                foreach (XmlNode menuNode in menuNodeList)
                {
                    SsmsMenuDescription description = new SsmsMenuDescription();

                    string menuName = menuNode.SelectSingleNode("name").InnerText;
                    string menuText = menuNode.SelectSingleNode("text").InnerText;

                    bool breakBefore;
                    try
                    {
                        breakBefore = (StringUtility.Compare(menuNode.SelectSingleNode("breakbefore").InnerText, "true", true) == 0);
                    }
                    catch
                    {
                        breakBefore = false;
                    }

                    XmlNode menuItems = menuNode.SelectSingleNode("menuitems");

                    description.Name = menuName;
                    description.Text = menuText;
                    description.NodeType = context.NodeType;
                    description.BreakBefore = breakBefore;
                    description.Image = GetImageForContextCommand(description.Name);
                    description.MenuItemDescriptions = GetMenuItemDescriptions(menuItems);
                    description.Shortcut = GetShortcutForContextCommand(description.Name);

                    menus.Add(description);
                }
            }
        }

        /// <summary>
        /// Image by command name. Several commands share an image, and unknown names give null.
        /// </summary>
        private static Image GetImageForContextCommand(string commandName)
        {
            switch (commandName)
            {
                case "menuEditDatabaseToSourceControl": return Resource.EDIT_SC_LINK;
                case "menuCheckIn":
                case "menuCommit": return Resource.CHECK_IN;
                case "menuCheckOut": return Resource.CHECK_OUT;
                case "menuLock": return Resource.LOCK;
                case "menuActionCenter": return Resource.ACTION_CENTER;
                case "menuApplyAllFromSc": return Resource.GetContext;
                case "menuLabel": return Resource.LABEL;
                case "menuShowLabels": return Resource.VIEW_LABEL;
                case "menuViewHistory":
                case "menuViewAllHistory": return Resource.VIEW_HISTORY;
                case "menuGetLatestVersion": return Resource.GET_LATEST;
                case "menuStaticData":
                case "menuStaticDataSingle": return Resource.staticData;
                case "menuMigrationScripts": return Resource.MigrationScripts;
                case "menuViewLogging": return Resource.Track_Changes;
                case "menuStatus": return Resource.Tick;
                case "menuLinkDatabaseToSourceControl": return Resource.Link;
                case "menuRemoveLinkToSourceControl": return Resource.Unlink;
                case "menuLinkObject": return Resource.Link;
                case "menuUnlinkObject": return Resource.Unlink;
                case "menuBranch": return Resource.BRANCH;
                case "menuMerge": return Resource.MERGE;
            }

            return null;
        }

        /// <summary>
        /// Builds item descriptions from the menuitem children. A null node gives an empty list.
        /// Popup items recurse into the item's own element to read their children. A missing popup
        /// element gives false without an exception, and a missing breakbefore element is caught
        /// and gives false.
        /// </summary>
        private static List<SsmsMenuItemDescription> GetMenuItemDescriptions(XmlNode menuItemsNode)
        {
            List<SsmsMenuItemDescription> itemDescriptions = new List<SsmsMenuItemDescription>();

            if (menuItemsNode != null)
            {
                XmlNodeList menuItemNodeList = menuItemsNode.SelectNodes("menuitem");
                foreach (XmlNode menuItemNode in menuItemNodeList)
                {
                    SsmsMenuItemDescription description = new SsmsMenuItemDescription();

                    string menuItemName = menuItemNode.SelectSingleNode("name").InnerText;
                    string menuItemText = menuItemNode.SelectSingleNode("text").InnerText;

                    bool breakBefore;
                    try
                    {
                        breakBefore = (StringUtility.Compare(menuItemNode.SelectSingleNode("breakbefore").InnerText, "true", true) == 0);
                    }
                    catch
                    {
                        breakBefore = false;
                    }

                    bool popup;
                    try
                    {
                        var popupNode = menuItemNode.SelectSingleNode("popup");

                        popup = popupNode != null && (StringUtility.Compare(popupNode.InnerText, "true", true) == 0);
                    }
                    catch
                    {
                        popup = false;
                    }

                    description.Name = menuItemName;
                    description.Text = menuItemText;
                    description.BreakBefore = breakBefore;
                    description.IsPopup = popup;
                    description.Image = GetImageForContextCommand(description.Name);
                    description.Shortcut = GetShortcutForContextCommand(description.Name);

                    if (popup)
                    {
                        description.Children = GetMenuItemDescriptions(menuItemNode);
                    }

                    itemDescriptions.Add(description);
                }
            }

            return itemDescriptions;
        }

        /// <summary>
        /// Returns the shortcut from the options for the four configurable commands, or an empty
        /// string when that shortcut is turned off. Any other command name gives null.
        /// </summary>
        private static string GetShortcutForContextCommand(string commandName)
        {
            switch (commandName)
            {
                case "menuActionCenter":
                    if (ApplicationOptions.Instance.Public.SourceControlPublic.EnabledActionCenterShort)
                    {
                        return ApplicationOptions.Instance.Public.SourceControlPublic.ActionCenterShortcut;
                    }
                    return string.Empty;
                case "menuViewAllHistory":
                    if (ApplicationOptions.Instance.Public.SourceControlPublic.EnabledHistroyShort)
                    {
                        return ApplicationOptions.Instance.Public.SourceControlPublic.HistoryShortcut;
                    }
                    return string.Empty;
                case "menuStatus":
                    if (ApplicationOptions.Instance.Public.SourceControlPublic.EnabledObjectStatusShort)
                    {
                        return ApplicationOptions.Instance.Public.SourceControlPublic.ObjectStatusShortcut;
                    }
                    return string.Empty;
                case "menuStaticData":
                    if (ApplicationOptions.Instance.Public.SourceControlPublic.EnabledStaticDataShort)
                    {
                        return ApplicationOptions.Instance.Public.SourceControlPublic.StaticDataShortcut;
                    }
                    return string.Empty;
            }

            return null;
        }
    }
}
