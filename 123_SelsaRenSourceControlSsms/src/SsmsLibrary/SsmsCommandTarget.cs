/*
 * Keeps Object Explorer icons in SQL Server Management Studio in step with source-control state
 * after tree nodes are refreshed, and holds a table of numeric command IDs. When nodes are
 * refreshed, NodeTrackerBase clears a shared signal, reloads options, and reconciles the held
 * database mappings with the configured connections. It then invalidates metadata once per mapped
 * database and refreshes object status for each node. Last, it redraws database nodes, or object
 * nodes of a known type, and sets the signal again in a finally block. SsmsCommandIDs is a flat
 * set of constants with no behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.Ssms.MonitorObjects;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
    internal abstract class NodeTrackerBase
    {
        /// <summary>
        /// Static, so every tracker instance shares one signal. It starts unsignaled, so a caller
        /// waiting on ResetEvent blocks until the first refresh completes.
        /// </summary>
        private static readonly System.Threading.ManualResetEventSlim s_resetEvent =
            new System.Threading.ManualResetEventSlim(false);

        /// <summary>
        /// Holds the options object that last received the handlers. It is compared by reference,
        /// so a reload that yields a new options object gets its handlers attached exactly once.
        /// </summary>
        private static object s_handlersAttachedTo;

        /// <summary>
        /// Derived trackers hook their own events here; the protected refresh methods below are
        /// available to them.
        /// </summary>
        public abstract void AttachEvents(object dte);

        /// <summary>
        /// Signal to know if any call is still updating icons in SSMS
        /// </summary>
        internal System.Threading.ManualResetEventSlim ResetEvent
        {
            get { return s_resetEvent; }
        }

        /// <summary>
        /// Collects distinct mappings first, so metadata is invalidated once per database. For
        /// example, two nodes in the same database yield one entry, keyed to the first node's
        /// context. Nodes with no mapping are skipped, and every element must be an
        /// INodeInformation or the foreach cast throws.
        /// </summary>
        protected void OnNeedUpdateMetadata(System.Collections.IEnumerable nodes)
        {
            var updatedDmi = new Dictionary<DatabaseMappingInfo, SsmsNodeContext>();
            foreach (INodeInformation node in nodes)
            {
                SsmsNodeContext context = new SsmsNodeContext(node);
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

                if ((dmi == null) || updatedDmi.ContainsKey(dmi))
                    continue;

                updatedDmi.Add(dmi, context);
            }
            foreach (DatabaseMappingInfo dmi in updatedDmi.Keys)
            {
                dmi.InvalidateDatabase.InvalidateMetadata();
            }
        }

        protected void OnNodesRefreshed(IEnumerable nodes)
        {
            // Reset comes before any work, and Set is in finally, so waiters are released even if
            // reconciliation or an image update throws.
            s_resetEvent.Reset();
            try
            {
                // Reconciliation runs first so that mappings added from the reloaded options are
                // found by GetDatabaseMapping in the loop below.
                CheckForNewLinkedOrUnlinkedDatabases();
                OnNeedUpdateMetadata(nodes);

                foreach (INodeInformation node in nodes)
                {
                    SsmsNodeContext context = new SsmsNodeContext(node);
                    var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
                    if (dmi == null) continue;

                    // Called once per node rather than once per database. In the dedicated model,
                    // several refreshed nodes of one database each re-query its modified objects.
                    RefreshObjStatus(dmi);

                    switch (context.NodeType)
                    {
                        // A database node redraws through its mapping; any other node is redrawn
                        // only when its object type is recognised.
                        case "Database":
                            dmi.UpdateNodeImage();
                            break;
                        default:
                            if (context.ObjectType != SqlObjClass.Unknown)
                                UpdateObjectImage(context);
                            break;
                    }
                }
            }
            finally
            {
                s_resetEvent.Set();
            }
        }

        /// <summary>
        /// Reloads the options and checks if databases were linked or unlinked
        /// </summary>
        protected void CheckForNewLinkedOrUnlinkedDatabases()
        {
            // Create an empty list for the current databases
            var currentDatabases = new List<Tuple<string, string, string>>();
            // Iterate through all current database mappings
            foreach (var dbInfo in SourceControlExtHelper.ScConnections)
            {
                // Passwords are captured before Load replaces ScConnections, because every
                // reloaded connection has its password overwritten from this snapshot further
                // down.
                var item = new Tuple<string, string, string>(dbInfo.Server, dbInfo.Database, dbInfo.SCInfo.ScConnectionInfo.Password);
                // Save the server, database, password for each current database mapping
                currentDatabases.Add(item);
            }
            // Load the options from disk so ScConnections reflect the current mappings
            ApplicationOptions.Instance.Load();
            SourceControlExtHelper.ScConnections = ApplicationOptions.Instance.ScConnections;

            // These handlers are attached once to each options instance.
            var scInternal = ApplicationOptions.Instance.Internal.SourceControlInternal;
            // Skips re-subscribing when Load returned the same internal options object, which
            // keeps a second handler from being added.
            if (!ReferenceEquals(s_handlersAttachedTo, scInternal))
            {
                s_handlersAttachedTo = scInternal;
                scInternal.GetServersEventHandler += (sender, args) =>
                    {
                        ServersWrapper servers = new ServersWrapper();
                        servers.GetListOfServers();
                    };

                scInternal.OnExcludedSupportedTypesChanged += (sender, args) =>
                    {
                        Utility.SetDbMapItemWithNewValues(args, sender);
                    };
                scInternal.OnNeedsReloadMetadata += (sender, args) =>
                    {
                        // Runs on a pool thread so the options event returns without waiting for
                        // icon updates.
                        Task.Factory.StartNew(() => SsmsCommandTarget.MonitorObjects.UpdateIconsOnFilteringChanged(sender));
                    };
            }

            List<DatabaseMappingInfo> updatedDatabases = new List<DatabaseMappingInfo>();
            foreach (var scInfo in SourceControlExtHelper.ScConnections.ToList())
            {
                string password = string.Empty;
                // Get the current password from whichever mapping exists
                foreach (var entry in currentDatabases)
                {
                    // The match is case-sensitive. If several snapshot entries match, the last one
                    // wins, and a connection absent from the snapshot keeps the empty password.
                    if (entry.Item1.Equals(scInfo.Server) && entry.Item2.Equals(scInfo.Database))
                    {
                        password = entry.Item3;
                    }
                }

                // Assigned unconditionally, so a connection newly added on disk ends up with an
                // empty password.
                scInfo.SCInfo.ScConnectionInfo.Password = password;

                // Create a new ScConnectionInfoEx to be used for the DatabaseMappingInfo
                ScConnectionInfoEx scConnectionInfoEx = new ScConnectionInfoEx(scInfo.SCInfo.ScConnectionInfo, scInfo.SCInfo.DbTypeToFileNameMap, scInfo.SCInfo.ComparisonOptions);
                // An already held mapping is reused with its existing state; scConnectionInfoEx is
                // used only when no mapping exists yet.
                DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(scInfo.Server, scInfo.Database);
                if (dmi == null)
                {
                    dmi = new DatabaseMappingInfo(scInfo.Server, scInfo.Database, scConnectionInfoEx);
                }
                updatedDatabases.Add(dmi);
            }

            // Configured mappings not yet held are added, then held mappings that are no longer
            // configured are removed.
            foreach (var dmi in updatedDatabases)
            {
                if (!WrapperContainer.MappedDatabases.ContainsValue(dmi))
                {
                    WrapperContainer.AddDatabaseMappingInfo(dmi);
                }
            }
            // Copied with ToList so that removing entries does not alter the collection being
            // enumerated.
            foreach (var dmi in WrapperContainer.MappedDatabases.Values.ToList())
            {
                // Reused instances from the loop above match here; a held mapping is dropped only
                // when its server and database are no longer configured.
                if (!updatedDatabases.Contains(dmi))
                {
                    WrapperContainer.RemoveDatabaseMappingInfo(dmi.DatabaseInfo.ServerName, dmi.DatabaseInfo.DatabaseName);
                }
            }
        }

        private void RefreshObjStatus(DatabaseMappingInfo dmi)
        {
            // An interval of 0 means status is refreshed synchronously on each call and the cache
            // thread is suspended. Any other value leaves the refresh to the cache thread.
            int interval = ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval;
            if (interval == 0)
            {
                if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
                {
                    // Update the cache database objects (Get all objects from database)
                    var conStrBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(dmi.DatabaseInfo.ConnectionString);
                    // Only the dedicated model pulls modified objects straight from the database.
                    // UpdateObjectsWithImages receives the list before the null check, while
                    // marking objects on the mapping happens only for a non-null list.
                    var objList = SsmsCommandTarget.MonitorObjects.GetListOfModifiedObjects(conStrBuilder);
                    SsmsCommandTarget.MonitorObjects.UpdateObjectsWithImages(conStrBuilder, objList);
                    if (objList != null)
                    {
                        foreach (NamedObject obj in objList)
                        {
                            SsmsCommandTarget.MonitorObjects.SetObjectAsModifiedInDatabaseMappingInfo(conStrBuilder, obj);
                        }
                    }
                }
                Utility.CacheCore.UpdateObjectsState();

                Utility.CacheCore.SuspendCacheThread();
                Utility.CacheCore.SetUpdateInterval(0);
            }
            else
            {
                // A stopped thread is started and the method returns without comparing intervals,
                // so a changed interval is applied on the next call.
                if (Utility.CacheCore.IsAlive == false)
                {
                    Utility.CacheCore.StartCacheThread();
                    return;
                }

                // The interval is written only when it differs, so repeated refreshes leave a
                // running thread's setting untouched.
                if (Utility.CacheCore.GetUpdateInterval() != interval)
                {
                    Utility.CacheCore.SetUpdateInterval(interval);
                }
            }
        }

        private void UpdateObjectImage(SsmsNodeContext context)
        {
            IObjectMappingInfo omi = WrapperContainer.GetObject(context);
            if (omi == null)
            {
                return;
            }

            IObjectExplorerService oeService = SsmsCommandTarget.GetObjectExplorerService();
            FieldInfo fieldInfo;
            // Reads a private TreeView field of the Object Explorer service by reflection, trying
            // the name "tree" first and "objectExplorerTree" second.
            fieldInfo = oeService.GetType().GetField("tree", BindingFlags.NonPublic | BindingFlags.Instance);

            if (fieldInfo == null)
            {
                fieldInfo = oeService.GetType().GetField("objectExplorerTree", BindingFlags.NonPublic | BindingFlags.Instance);
            }

            // Nodes are matched by their text against "Schema.Name", for example "dbo.Orders" for
            // schema dbo and object Orders. The first match anywhere in the flattened tree is
            // updated, whatever server or database it sits under.
            var node = ((TreeView)fieldInfo.GetValue(oeService)).FlattenTree().Where(n => n.Text == String.Format("{0}.{1}", omi.NamedObject.Schema, omi.NamedObject.Name)).ToList();
            if (node.Count > 0)
            {
                omi.UpdateTreeNode(context, node[0]);
            }
        }
    }

    /// <summary>
    /// Plain numeric command identifiers grouped by purpose; nothing in this class acts on them.
    /// </summary>
    internal static class SsmsCommandIDs
    {
        // Command IDs
        public static readonly int ConnectOeInFileMenu = 526;
        public static readonly int ConnectOeToRegSvr = 529;
        public static readonly int ConnectQueryToRegSvr = 528;
        public static readonly int ConnectToAs = 531;
        public static readonly int ConnectToDts = 534;
        public static readonly int ConnectToReport = 533;
        public static readonly int ConnectToSql = 530;
        public static readonly int ConnectToSqlCe = 532;
        /// <summary>
        /// Copy and Cut come from the standard Visual Studio command set rather than from literals.
        /// </summary>
        public static readonly int Copy = (int)VSConstants.VSStd97CmdID.Copy;
        public static readonly int Cut = (int)VSConstants.VSStd97CmdID.Cut;
        public static readonly int Disconnect = 516;
        public static readonly int DisconnectOeInFileMenu = 527;
        public static readonly int Filter = 524;
        public static readonly int MyDelete = 517;
        public static readonly int NewConnection = 513;
        public static readonly int Properties = 525;
        public static readonly int Refresh = 189;
        public static readonly int Rename = 150;
        public static readonly int Search = 523;
        public static readonly int ShowRegisteredServers = 768;
        public static readonly int Stop = 514;
        public static readonly int ShowExplorer = 512;

        // Registered servers IDs
        public static readonly int DtsRegisteredServers = 549;
        public static readonly int DtsRegisteredServersInView = 560;
        public static readonly int OlapRegisteredServers = 546;
        public static readonly int OlapRegisteredServersInView = 551;
        public static readonly int ReportRegisteredServers = 548;
        public static readonly int ReportRegisteredServersInView = 553;
        public static readonly int SqlCeRegisteredServers = 547;
        public static readonly int SqlCeRegisteredServersInView = 552;
        public static readonly int SqlRegisteredServers = 545;
        public static readonly int SqlRegisteredServersInView = 550;
    }
}
