using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using EnvDTE;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data.Interop;
using Microsoft.VisualStudio.Data.Services;
using Microsoft.VisualStudio.Shell.Interop;
using MessageBox = System.Windows.Forms.MessageBox;
using TreeView = System.Windows.Forms.TreeView;
using UIHierarchy = EnvDTE.UIHierarchy;
using UIHierarchyItem = EnvDTE.UIHierarchyItem;

namespace SelsaRen.Common.Extensibility.Windows
{
    public class ObjectExplorer : Window
    {
        /// <summary>
        /// Represents a dynamic event handler for node change events in SQL Server Management Studio (SSMS).
        /// </summary>
        /// <typeparam name="T">The type of event args.</typeparam>
        protected class DynamicNodeEventHandler<T>
        {
            public DynamicNodeEventHandler(ObjectExplorer ownerExplorer)
            {
                OwnerExplorer = ownerExplorer;
            }

            /// <summary>
            /// Owner explorer is the object explorer that started the dialog
            /// </summary>
            public ObjectExplorer OwnerExplorer { get; set; }

            /// <summary>
            /// The per-node events are raised before the list event for every collection change.
            /// </summary>
            public void ItemsAdded_Event(object sender, T args)
            {
                OwnerExplorer.ItemsAddedUniversal(sender, args);
                OwnerExplorer.Nodes_ItemsAdded(sender, args);
            }

            public void ItemsChanged_Event(object sender, T args)
            {
                OwnerExplorer.ItemsChangedUniversal(sender, args);
                OwnerExplorer.Nodes_ItemsChanged(sender, args);
            }

            public void ItemsRefreshed_Event(object sender, T args)
            {
                OwnerExplorer.ItemsRefreshedUniversal(sender, args);
                OwnerExplorer.Nodes_ItemsRefreshed(sender, args);
            }

            public void ItemsRemoved_Event(object sender, T args)
            {
                OwnerExplorer.ItemsRemovedUniversal(sender, args);
                OwnerExplorer.Nodes_ItemsRemoved(sender, args);
            }

            public void OnNodeChanged(object sender, T eventArgs)
            {
                OwnerExplorer.OnNodeChangedUniversal(sender, eventArgs);
            }
        }

        /// <summary>
        /// Represents a dynamic event handler for SQLServerObject._SelectionChanged event
        /// </summary>
        /// <typeparam name="T">The type of event args.</typeparam>
        protected class DynamicSQLServerObjectEventHandler<T>
        {
            public DynamicSQLServerObjectEventHandler(ObjectExplorer ownerExplorer)
            {
                OwnerExplorer = ownerExplorer;
            }
            
            /// <summary>
            /// Owner explorer is the object explorer that started the dialog
            /// </summary>
            public ObjectExplorer OwnerExplorer { get; set; }         
            
            /// <summary>
            /// Listen for event changes
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="eventArgs"></param>
            public void OnSelectionChanged(object sender, T eventArgs)
            {
                OwnerExplorer.SQLServerObject_SelectionChanged(sender, eventArgs);
            }


        }

        /// <summary>
        /// Forwards hierarchy events of the server explorer to the owner explorer.
        /// </summary>
        private class ObjectExplorerEventListener : IVsHierarchyEvents
        {
            private ObjectExplorer m_owner;

            internal ObjectExplorerEventListener(ObjectExplorer owner)
            {
                m_owner = owner;
            }

            public int OnInvalidateIcon(IntPtr hicon)
            {
                return m_owner.OnInvalidateIcon(hicon);
            }

            public int OnInvalidateItems(uint itemidParent)
            {
                return m_owner.OnInvalidateItems(itemidParent);
            }

            public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
            {
                return m_owner.OnItemAdded(itemidParent, itemidSiblingPrev, itemidAdded);
            }

            public int OnItemDeleted(uint itemid)
            {
                return m_owner.OnItemDeleted(itemid);
            }

            public int OnItemsAppended(uint itemidParent)
            {
                return m_owner.OnItemsAppended(itemidParent);
            }

            public int OnPropertyChanged(uint itemid, int propid, uint flags)
            {
                return m_owner.OnPropertyChanged(itemid, propid, flags);
            }
        }

        /// <summary>
        /// Occurs when node is added.
        /// </summary>
        /// <param name="args">The <see cref="NodeArgs" /> instance containing the event data.</param>
        public event Action<SQLNode> NodeAdded;

        /// <summary>
        /// Occurs when node is changed.
        /// </summary>
        /// <param name="args">The <see cref="NodeArgs" /> instance containing the event data.</param>
        public event Action<SQLNode> NodeChanged;

        /// <summary>
        /// Occurs when node is clicked.
        /// </summary>
        public event Action<SQLNode, MouseEventArgs> NodeClick;

        /// <summary>
        /// Occurs when node is expanded.
        /// </summary>
        /// <param name="node">The <see cref="SQLNode" /> instance containing the event data.</param>
        public event Action<SQLNode> NodeExpand;

        /// <summary>
        /// Occurs when node is expanded
        /// </summary>
        /// <param name="node">The <see cref="SQLNode"/> instance containing the event data.</param>
        public event Action<SQLNode> NodeExpanded;

        /// <summary>
        /// Occurs then mouse is hover above the node.
        /// </summary>
        /// <param name="node">The <see cref="SQLNode"/> instance containing the event data.</param>
        /// <param name="args">The <see cref="NodeArgs"/> instance containing the event data.</param>
        public event Action<SQLNode> NodeMouseHover;

        /// <summary>
        /// Occurs when node is refreshed.
        /// </summary>
        /// <param name="node">The <see cref="SQLNode"/> instance containing the event data.</param>
        /// <param name="args">The <see cref="NodeArgs"/> instance containing the event data.</param>
        public event Action<SQLNode> NodeRefreshed;

        /// <summary>
        /// Occurs when node is removed.
        /// </summary>
        /// <param name="node">The <see cref="SQLNode"/> instance containing the event data.</param>
        /// <param name="args">The <see cref="NodeArgs"/> instance containing the event data.</param>
        public event Action<SQLNode> NodeRemoved;

        /// <summary>
        /// Occurs when node is selected.
        /// </summary>
        /// <param name="node">The <see cref="SQLNode"/> instance containing the event data.</param>
        /// <param name="args">The <see cref="NodeArgs"/> instance containing the event data.</param>
        public event Action<SQLNode> NodeSelect;

        /// <summary>
        /// Occurs when nodes are added.
        /// </summary>
        public event Action<List<SQLNode>> NodesAdded;

        /// <summary>
        /// Occurs when nodes are changed.
        /// </summary>
        public event Action<List<SQLNode>> NodesChanged;

        /// <summary>
        /// Occurs when nodes are refreshed.
        /// </summary>
        public event Action<List<SQLNode>> NodesRefreshed;

        /// <summary>
        /// Occurs when nodes are removed.
        /// </summary>
        public event Action<List<SQLNode>> NodesRemoved;

        /// <summary>
        /// Gets the selected node type.
        /// </summary>
        /// <value>
        /// The selected node type.
        /// </value>
        public ServerObjectType SelectedNodeType
        {
            get
            {
                return ObjectExplorerNodeHelper.GetSelectedNodeType(m_wrapper, m_ssmsCurrentNode);
            }
        }

        /// <summary>
        /// Gets the selected node.
        /// </summary>
        /// <value>
        /// The selected node.
        /// </value>
        public SQLNode SelectedSQLNode
        {
            get
            {
                return ObjectExplorerNodeHelper.GetSelectedNode(m_dte, m_wrapper, this, m_lastSQLServerSelectionObject,
                    m_ssmsCurrentNode, m_serviceProvider, m_serverExplorerHierarchy);
            }

            set
            {
                Select(value);
            }
        }

        /// <summary>
        /// Get main server version
        /// </summary>
        public int ServerVersion
        {
            get
            {
                return ObjectExplorerConnectionHelper.ServerVersion;
            }
        }

        /// <summary>
        /// Gets the selected native Windows form tree node.
        /// </summary>
        /// <value>
        /// The selected node.
        /// </value>
        public TreeNode SelectedTreeNodee { get => m_ssmsCurrentTreeNode; }

        /// <summary>
        /// Type 'IAutoRefreshableItem' of Microsoft.SqlServer.Management.UI.VSIntegration.dll assembly.
        /// 
        /// Available since SQL 2008 R2+, used for auto refreshing service broker items
        /// </summary>
        internal Type IAutoRefreshableItemType { get => m_IAutoRefreshableItemType; }

        /// <summary>
        /// Check for side window initialization
        /// </summary>
        internal bool ExplorerInitialized { get => m_ExplorerInitialized; }

        /// <summary>
        /// Type of 'IExplorerHierarchyNode' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_IExplorerHierarchyNodeType;

        /// <summary>
        /// Type of 'IMenuHandler' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_iMenuHandlerType;

        /// <summary>
        /// Type of 'IAutoRefreshableItem' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_IAutoRefreshableItemType;

        /// <summary>
        /// Type of 'INodeInformation' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_INodeInformationType;

        /// <summary>
        /// Type of 'IObjectExplorerService' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_IObjectExplorerServiceType;

        /// <summary>
        /// Type of 'WinformsMenuHandler' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_iWinformsMenuHandler;

        /// <summary>
        /// Managed-specific currently selected SSMS tree node
        /// </summary>
        protected object m_ssmsCurrentNode;

        /// <summary>
        /// Native windows form currently selected SSMS tree node
        /// </summary>
        protected TreeNode m_ssmsCurrentTreeNode;

        /// <summary>
        /// Type of 'ToolsMenuItemBase' of 'Microsoft.SqlServer.Management.UI.VSIntegration.dll' assembly
        /// </summary>
        protected Type m_toolsMenuItemBase;
        private bool m_connectionsListUpdated;
        private ObjectExplorerEventListener m_EventListener;
        private bool m_ExplorerInitialized;
        private bool m_isInOnSomeSrvWindowActivated;
        private IVsUIHierarchy m_Hierarchy;
        private uint m_HierarchyCookie;
        System.Collections.IList m_lastSQLServerSelection;
        object m_lastSQLServerSelectionObject;
        private readonly Dictionary<string, string[]> m_urnFormats = new Dictionary<string, string[]>();
        // used for reseting treeview icons back to normal
        private Dictionary<Tuple<int, Image>, int> m_nodeImagesIndexes = new Dictionary<Tuple<int, Image>, int>();
        private object m_seHandlerSyncObj = new object();
        // variable for detecting right mouse clicks over nodes
        bool m_rightMouseClick;

        // variable that show wrapper menu if something inside was changed at right click event
        bool m_ShowMenu;

        private UIHierarchy m_serverExplorerHierarchy;
        private object m_SQLServerExplorer;
        // URN formats for needed type of object
        string[] m_systemTableKeyUrnFormats = new string[] {@"{0}\Databases\{1}\Tables\SystemTables\{2}", @"{0}\Databases\{1}\Tables\System Tables\{2}", @"{0}\Databases\System Databases\{1}\Tables\System Tables\{2}"};

        private object m_selectionChangedSource;
        private Delegate m_selectionChangedDelegate;

        /// <summary>
        /// Delegate for set node image.
        /// </summary>
        /// <param name="node">Node that will be affected.</param>
        /// <param name="img">Image to set.</param>
        private delegate void SetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Image img);
        /// <summary>
        /// Delegate for reset node image.
        /// </summary>
        /// <param name="node">Node that will be affected.</param>
        /// <param name="img">Image to set.</param>
        private delegate void ResetNodeImage(TreeNode node, int imageIndexBase, int selectedImageIndexBase);

        internal ObjectExplorer(Wrapper wrapper, ILocalServiceProvider serviceProvider, DTE dte)
        {
            m_wrapper = wrapper;
            m_serviceProvider = serviceProvider;
            m_dte = dte;

            // These map display type names to URN formats. Several synonyms share one format; for
            // example "Procedure" and "Stored procedure" both map to StoredProcedure. A duplicate
            // key would throw at construction.
            m_urnFormats.Add("Assembly", UrnFormats.Assembly);
            m_urnFormats.Add("Asymmetric key", UrnFormats.AsymmeticKey);
            m_urnFormats.Add("Certificate", UrnFormats.Certificate);
            m_urnFormats.Add("Column", UrnFormats.Column);
            m_urnFormats.Add("Contract", UrnFormats.Contract);
            m_urnFormats.Add("Credential", UrnFormats.Credential);
            m_urnFormats.Add("DDL trigger", UrnFormats.DdlTrigger);
            m_urnFormats.Add("Default", UrnFormats.Default);
            m_urnFormats.Add("Event notification", UrnFormats.EventNotification);
            m_urnFormats.Add("Full text catalog", UrnFormats.FullTextCatalog);
            m_urnFormats.Add("Index", UrnFormats.Index);
            m_urnFormats.Add("Message type", UrnFormats.MessageType);
            m_urnFormats.Add("Parameter", UrnFormats.Parameter);
            m_urnFormats.Add("Partition function", UrnFormats.PartitionFunction);
            m_urnFormats.Add("Partition schema", UrnFormats.PartitionSchema);
            m_urnFormats.Add("Queue", UrnFormats.Queue);
            m_urnFormats.Add("Remote service binding", UrnFormats.RemoteServiceBinding);
            m_urnFormats.Add("Role", UrnFormats.Role);
            m_urnFormats.Add("Route", UrnFormats.Route);
            m_urnFormats.Add("Rule", UrnFormats.Rule);
            m_urnFormats.Add("Schema", UrnFormats.Scheme);
            m_urnFormats.Add("Service", UrnFormats.Service);
            m_urnFormats.Add("Procedure", UrnFormats.StoredProcedure);
            m_urnFormats.Add("Stored procedure", UrnFormats.StoredProcedure);
            m_urnFormats.Add("Symmetric key", UrnFormats.SymmetricKey);
            m_urnFormats.Add("Synonym", UrnFormats.Synonym);
            m_urnFormats.Add("Table", UrnFormats.Table);
            m_urnFormats.Add("User table", UrnFormats.Table);
            m_urnFormats.Add("System table", UrnFormats.Table);
            m_urnFormats.Add("Trigger", UrnFormats.Trigger);
            m_urnFormats.Add("User defined datatype", UrnFormats.UserDefinedDataType);
            m_urnFormats.Add("User function", UrnFormats.UserFunction);
            m_urnFormats.Add("User defined function", UrnFormats.UserFunction);
            m_urnFormats.Add("Table function", UrnFormats.UserFunction);
            m_urnFormats.Add("Inline table function", UrnFormats.UserFunction);
            m_urnFormats.Add("View", UrnFormats.View);
            m_urnFormats.Add("XML schema collection", UrnFormats.XmlSchemaCollection);
            m_urnFormats.Add("User", UrnFormats.User);
            m_urnFormats.Add("Full text stoplist", UrnFormats.FulltextStoplist);
            m_urnFormats.Add("Sequence", UrnFormats.Sequence);
            m_urnFormats.Add("Search property list", UrnFormats.SearchPropertyList);

            SetServerExplorerNodeEventHandler();
            // The workbench interface types are looked up only in an assembly that is already
            // loaded. If none is found, the type fields stay null until
            // SetObjectExplorerEventProvider loads it.
            Assembly uiAssembly = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetName().Name.Contains("SqlWorkbench.Interfaces")).FirstOrDefault();
            if (uiAssembly != null)
            {
                m_IExplorerHierarchyNodeType = uiAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IExplorerHierarchyNode");
                m_IObjectExplorerServiceType = uiAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService");
                m_IAutoRefreshableItemType = uiAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IAutoRefreshableItem");
                m_INodeInformationType = uiAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation");
            }

        }

        #region Public methods

        /// <summary>
        /// Gets node from specified URN.
        /// </summary>
        /// <param name="urn">The specified URN.</param>
        /// <returns>
        /// SQLNode.
        /// </returns>
        public SQLNode GetNode(string urn)
        {
            return new SQLNode(urn);
        }

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <param name="session">Database session information</param>
        /// <param name="type">Type of object</param>
        /// <param name="schema">Object schema</param>
        /// <param name="name">Object name</param>
        /// <param name="parentName">Parent name</param>
        /// <param name="treeNode">Tre view node, SSMS only</param>
        /// <param name="subUrn">Subordinate URN</param>
        /// <returns>SQLNode.</returns>
        public SQLNode GetNode(EFCurrentSession session, string type, string schema, string name, string parentName, TreeNode treeNode = null, string subUrn = null)
        {
            try
            {
                SQLNode node = new SQLNode(session, type, schema, name, parentName, this, treeNode, subUrn);
                //Failed to create the node in SSMS
                if (m_wrapper.IDE == IDE.SSMS && String.IsNullOrEmpty(node.Urn))
                {
                    return null;
                }
                return node;
            }
            catch (Exception)
            {
                ExtensibilityLogger.Instance.Error("Could not find Node for object '{0}' of type '{1}'.",
                    name, type);
                return null;
            }
        }

        /// <summary>
        /// Gets native windows form object explorer tree view.
        /// </summary>
        /// <returns>TreeView.</returns>
        public TreeView GetObjectExplorerView()
        {
            try
            {
                if (m_wrapper.IDE == IDE.SSMS)
                {
                    object oeService = m_serviceProvider.GetServiceLocal(m_IObjectExplorerServiceType);
                    // The tree field is private to the service and its name differs between hosts,
                    // so "tree" is tried first and then "objectExplorerTree". If neither exists,
                    // the null field throws and the method returns null.
                    System.Reflection.FieldInfo fi = oeService.GetType().GetField("tree", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    if (fi == null)
                        fi = oeService.GetType().GetField("objectExplorerTree", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    return (TreeView)fi.GetValue(oeService);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return null;
        }

        /// <summary>
        /// Determines whether the object of the specified node is encrypted or not.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns><c>true</c> if the object of the specified node is encrypted; otherwise, <c>false</c>.</returns>
        public bool IsObjectEncrypted(TreeNode node)
        {
            bool isEncrypted = false;
            try
            {
                object oeService = node.InvokeWithResult("GetService", m_INodeInformationType);
                var objEncrypted = oeService.GetProperty("IsEncrypted");
                // A non-boolean or missing IsEncrypted value leaves the result as false. Lookup
                // failures are logged and also give false.
                if (objEncrypted is bool)
                {
                    bool.TryParse(objEncrypted.ToString(), out isEncrypted);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            return isEncrypted;
        }

        /// <summary>
        /// Determines node object type and creates SQLNode with all required properties from it.
        /// </summary>
        /// <param name="node">Managed app related SSMS node object</param>
        /// <returns>SQLNode, node object containing all required properties</returns>
        public SQLNode NodeFromTreeNode(TreeNode node)
        {
            if (node != null)
            {
                return SQLNode.FromSSMSObject(node.InvokeWithResult("GetService", m_INodeInformationType), null, this, node);
            }
            return null;
        }

        /// <summary>
        /// Preserves the tree view expansion state.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="treeView">The tree view.</param>
        /// <param name="treeViewExpansionState">State of the tree view expansion.</param>
        public void PreserveTreeViewExpansionState(TreeNode node, TreeView treeView, List<string> treeViewExpansionState)
        {
            treeView.Nodes.SetExpansionState(treeViewExpansionState);
            IServiceProvider srvProvider = node as IServiceProvider;
            if (srvProvider != null)
            {
                object oeService = m_serviceProvider.GetServiceLocal(m_IObjectExplorerServiceType);
                object nodeInfo = srvProvider.GetService(m_INodeInformationType);
                if (nodeInfo != null)
                {
                    //if node is User node expansion will be preserved
                    string nodeUrn = nodeInfo.GetProperty("UrnPath") as string;
                    // Nodes under Server/Database/User have their expansion state applied a second
                    // time before the tree is synchronized. A null UrnPath would throw here.
                    if (nodeUrn.Contains("Server/Database/User"))
                    {
                        treeView.Nodes.SetExpansionState(treeViewExpansionState);
                    }

                    // SynchronizeTree is called through reflection because the service type is
                    // only known at run time.
                    var orginalMethod = oeService.GetType().GetMethod("SynchronizeTree");
                    orginalMethod.Invoke(oeService, new object[] { nodeInfo });
                }
            }
        }

        /// <summary>
        /// Resets node background and foreground images
        /// </summary>
        /// <param name="node">Node, SSMS tree node</param>
        /// <param name="imageIndexBase">ImageIndexBase, normal icon index</param>
        /// <param name="selectedImageIndexBase">SelectedImageIndexBase, selected icon index</param>
        public void ResetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
        {
            //Can happen if node was removed from its parent
            if (node.TreeView == null) return;
            //Get tree view
            var tree = node.TreeView;
            //Check if tree is disposed   
            if (tree == null || tree.IsDisposed)
                return;
            // If invoking is required inside thread
            if (tree.InvokeRequired)
            {
                tree.BeginInvoke(new ResetNodeImage(ResetNodeImageImpl), node, imageIndexBase, selectedImageIndexBase);
                return;
            }
            ResetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase);
        }

        /// <summary>
        /// Selects the specified node in the explorer.
        /// </summary>
        /// <param name="node">The node.</param>
        public void Select(SQLNode node)
        {
            // An IDE or active explorer other than the ones handled here does nothing.
            if (WrapperOwner.IDE == IDE.VS)
            {
                if (WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.ServerExplorer)
                {
                    SelectNodeInVisualStudioServerExplorer(node);
                    return;
                }
                else if (WrapperOwner.ActiveVsObjectExplorer == VsObjectExplorer.SQLServerObjectExplorer)
                {
                    SelectNodeInVisualStudioSQLServerObjectExplorer(node);
                    return;
                }
            }
            else if (WrapperOwner.IDE == IDE.SSMS)
            {
                SelectNodeInSSMSObjectExplorer(node);
                return;
            }
        }

        /// <summary>
        /// Sets node background and foreground images
        /// </summary>
        /// <param name="node">Node, SSMS tree node</param>
        /// <param name="imageIndexBase">ImageIndexBase, normal icon index</param>
        /// <param name="selectedImageIndexBase">SelectedImageIndexBase, selected icon index</param>
        /// <param name="img">Icon image</param>
        public void SetNodeImageIndexes(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Image img)
        {
            try
            {
                //Can happen if node was removed from its parent
                if (node.TreeView == null) return;
                //Get tree view
                var tree = node.TreeView;
                //Check if tree is disposed   
                if (tree == null || tree.IsDisposed)
                    return;
                // If invoking is required inside thread
                if (tree.InvokeRequired)
                {
                    tree.BeginInvoke(new SetNodeImage(SetNodeImageImpl), node, imageIndexBase, selectedImageIndexBase, img);
                    return;
                }
                SetNodeImageImpl(node, imageIndexBase, selectedImageIndexBase, img);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Refreshes the node context menus.
        /// </summary>
        public void NodeRefreshContextMenus()
        {
            SetupNodeContextMenu(null);
        }

        /// <summary>
        /// Find SSMS like node Urn from its Urn parts
        /// </summary>
        /// <param name="urn">Urn, containing Urn parts</param>
        internal object FindSSMSNodeByUrn(string urn)
        {
            object objectExplorer = m_serviceProvider.GetServiceLocal(m_IObjectExplorerServiceType);
            object foundNode = null;
            // On SSMS 2016 or later, URNs containing newlines go through OEHelper. Every other URN
            // uses the service's own FindNode.
            if (WrapperOwner.IDE == IDE.SSMS && WrapperOwner.Version >= 2016 && urn.Contains("\n"))
            {
                foundNode = OEHelper.OEFindNode(this, urn);
            }
            else
            {
                foundNode = objectExplorer.InvokeWithResult("FindNode", new object[] { urn });
            }
            return foundNode;
        }

        /// <summary>
        /// Each handler converts the host's args into nodes. The per-node form raises one event per
        /// node, while the Nodes_* form raises a single event with the whole list.
        /// </summary>
        internal void ItemsAddedUniversal(object sender, object args)
        {
            if (NodeAdded == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            foreach (var node in nodes)
            {
                NodeAdded(node);
            }
        }

        internal void ItemsChangedUniversal(object sender, object args)
        {
            if (NodeChanged == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            foreach (var node in nodes)
            {
                NodeChanged(node);
            }
        }

        internal void ItemsRefreshedUniversal(object sender, object args)
        {
            if (NodeRefreshed == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            foreach (var node in nodes)
            {
                NodeRefreshed(node);
            }
        }

        internal void ItemsRemovedUniversal(object sender, object args)
        {
            if (NodeRemoved == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            foreach (var node in nodes)
            {
                NodeRemoved(node);
            }
        }

        internal void Nodes_ItemsRemoved(object sender, object args)
        {
            if (NodesRemoved == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            NodesRemoved(nodes);
        }

        internal void Nodes_ItemsAdded(object sender, object args)
        {
            if (NodesAdded == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            NodesAdded(nodes);
        }

        internal void Nodes_ItemsChanged(object sender, object args)
        {
            if (NodesChanged == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            NodesChanged(nodes);
        }

        internal void Nodes_ItemsRefreshed(object sender, object args)
        {
            if (NodesRefreshed == null) return;
            var nodes = ObjectExplorerNodeHelper.getNodeFromChangedNodes(args, this);
            NodesRefreshed(nodes);
        }

        internal int OnInvalidateIcon(IntPtr hicon)
        {
            return VSConstants.S_OK;
        }

        internal int OnInvalidateItems(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Hierarchy additions and property changes trigger a resync of the connection list. The
        /// other notifications are acknowledged with S_OK and nothing more.
        /// </summary>
        internal int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            UpdateConnectionsList();
            return VSConstants.S_OK;
        }

        internal int OnItemDeleted(uint itemid)
        {
            return VSConstants.S_OK;
        }

        internal int OnItemsAppended(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        internal void OnMainWindowActivated()
        {
            try
            {
                OnSomeSrvWindowActivated();
                UpdateConnectionsList();
                updateSQLServerConnection();
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        internal void OnNodeChangedUniversal(object sender, object eventArgs)
        {
            try
            {
                //find explorer view and attach event handlers
                TreeView tree = GetObjectExplorerView();

                if (tree != null)
                {
                    // Each tree handler is removed before it is added. This method runs on every
                    // context change, so this keeps exactly one subscription per event.
                    tree.AfterSelect -= tree_AfterSelect;
                    tree.AfterSelect += tree_AfterSelect;

                    tree.ContextMenuStripChanged -= tree_ContextMenuStripChanged;
                    tree.ContextMenuStripChanged += tree_ContextMenuStripChanged;

                    tree.NodeMouseClick -= tree_NodeMouseClick;
                    tree.NodeMouseClick += tree_NodeMouseClick;

                    tree.NodeMouseHover -= tree_NodeMouseHover;
                    tree.NodeMouseHover += tree_NodeMouseHover;

                    tree.AfterExpand -= tree_AfterExpand;
                    tree.AfterExpand += tree_AfterExpand;
                }

                // The session list is reconciled against the servers connected right now. A null
                // result clears all active sessions.
                var handlers = ObjectExplorerConnectionHelper.GetConnectedServers(this);
                UpdateConnectionsList(handlers);
            }
            catch
            {
            }
        }

        internal int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            UpdateConnectionsList();
            return VSConstants.S_OK;
        }

        internal override void OnShutdown()
        {
            if (m_Hierarchy != null)
            {
                m_Hierarchy.UnadviseHierarchyEvents(m_HierarchyCookie);
            }

            // The cookie is cleared even when no hierarchy was advised.
            m_HierarchyCookie = uint.MinValue;
        }

        internal void OnSomeSrvWindowActivated()
        {
            // The lock together with the flag stops concurrent or nested activations from
            // initializing the explorer hooks twice. The flag is cleared again before the lock is
            // released.
            lock (m_seHandlerSyncObj)
            {
                if (m_isInOnSomeSrvWindowActivated)
                    return;

                m_isInOnSomeSrvWindowActivated = true;

                if (!m_ExplorerInitialized)
                {
                    SetServerExplorerNodeEventHandler();
                }

                m_isInOnSomeSrvWindowActivated = false;
            }

            // This runs outside the lock, so the reflection-heavy SQL Server Object Explorer
            // lookup does not hold up other activations.
            updateSQLServerConnection();
        }

        internal void SetServerExplorerNodeEventHandler()
        {
            if (m_wrapper.IDE == IDE.SSMS)
            {
                SetObjectExplorerEventProvider();
                return;
            }
            SetServerExplorerNodeEventHandlerVS();
        }

        internal virtual void updateSQLServerConnection()
        {
            // Every loaded SqlObjectExplorer assembly is searched for the tool window type. The
            // static Instance property gives the live explorer used for selection and connection
            // reads.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetName().Name.Contains("Microsoft.VisualStudio.Data.Tools.SqlObjectExplorer")))
            {
                var type = assembly.GetType("Microsoft.VisualStudio.Data.Tools.SqlObjectExplorer.SqlServerObjectExplorerToolWindow", false);
                if (type != null)
                {
                    // find static property
                    System.Reflection.PropertyInfo pi_public = type.GetProperty("Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
                    if (pi_public != null)
                    {
                        m_SQLServerExplorer = pi_public.GetValue(null, null);

                        //Handle global SelectionChanged event
                        var selectionChangedEvent = type.GetEvent("SelectionChanged");

                        //SelectionChanged event has 2 parameters, we get second one
                        //First one is always object, second one selection changed args type is generic type we need to create
                        var eventArgsType = selectionChangedEvent.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;
                        var genericTypes = new Type[] { eventArgsType };
                        var eventHandlerGenericType = typeof(DynamicSQLServerObjectEventHandler<>).MakeGenericType(genericTypes);

                        var method = eventHandlerGenericType.GetMethod("OnSelectionChanged", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

                        //This SQLObjectExplorer instance
                        //Create event
                        var targetEventHandler = Activator.CreateInstance(eventHandlerGenericType, this);
                        var @delegate = Delegate.CreateDelegate(selectionChangedEvent.EventHandlerType, targetEventHandler, method);

                        // Failing to subscribe is ignored on purpose. The manual call below still
                        // fills the session list once.
                        try
                        {
                            if (m_selectionChangedDelegate != null)
                            {
                                selectionChangedEvent.RemoveEventHandler(m_selectionChangedSource, m_selectionChangedDelegate);
                            }
                            //Subscribe to event
                            selectionChangedEvent.AddEventHandler(m_SQLServerExplorer, @delegate);
                            m_selectionChangedSource = m_SQLServerExplorer;
                            m_selectionChangedDelegate = @delegate;
                        }
                        catch (Exception) {}

                        // Force this procedure manually, at this point there's nothing selected so that it won't do anything 
                        // Subscription to 'SelectionChanged' is also needed to be able to update some properties
                        SQLServerObject_SelectionChanged(null, null);
                    }
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Selects the node in Visual Studio server explorer.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <exception cref="Exception">Could not find node in Server Explorer for object {0}.</exception>
        protected void SelectNodeInVisualStudioServerExplorer(SQLNode node)
        {
            // The found data node is cached on the SQLNode, so later selections skip the search.
            if (node.VsDataNode == null)
            {
                IVsDataExplorerNode foundNode = ObjectExplorerNodeHelper.FindExplorerNode(node.Name, node.ParentName, node.Schema, node.Type, node.Session, m_serviceProvider);
                if (foundNode == null)
                {
                    throw new Exception(string.Format("Could not find node in Server Explorer for object {0}.", node.Name));
                }
                else
                {
                    node.VsDataNode = foundNode;
                }
            }
            node.VsDataNode.Select();
        }

        /// <summary>
        /// Selects the node in Visual Studio SQL server object explorer.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <exception cref="Exception">Could not find node in SQL Server Object Explorer for object {0}.</exception>
        protected virtual void SelectNodeInVisualStudioSQLServerObjectExplorer(SQLNode node)
        {
            // The explorer is looked up lazily. If it still cannot be found, or no node matches,
            // an exception is thrown.
            if (m_SQLServerExplorer == null)
            {
                updateSQLServerConnection();
            }

            if (m_SQLServerExplorer != null)
            {
                object objectExplorerNode = node.GetSSOEDataNode(m_SQLServerExplorer);

                //If node is still not found an exception is thrown below
                if (objectExplorerNode != null)
                {
                    var method = m_SQLServerExplorer.GetType().GetMethod("SetSelection");

                    if (method != null)
                    {
                        method.Invoke(m_SQLServerExplorer, new object[] { objectExplorerNode, true });
                    }
                    return;
                }
            }
            throw new Exception(string.Format("Could not find node in SQL Server Object Explorer for object {0}.", node.Name));
        }

        /// <summary>
        /// Setups the node context menu.
        /// </summary>
        protected virtual void SetupNodeContextMenu(TreeViewEventArgs e)
        {
            try
            {
                if (m_ssmsCurrentNode == null)
                {
                    return;
                }

                if (m_wrapper.NodeMenu.Count == 0)
                {
                    return;
                }

                bool hasNodeConext = false;

                // RaiseOnQueryStatus runs for every item so that each item can update its Visible
                // flag. Injection goes ahead only if at least one item ends up visible.
                foreach (Item item in m_wrapper.NodeMenu)
                {
                    item.RaiseOnQueryStatus(item, null);

                    if (item.Visible)
                    {
                        hasNodeConext = true;
                    }
                }

                if (!hasNodeConext)
                {
                    return;
                }

                List<Item> NodeMenu = m_wrapper.NodeMenu;
                // This reads the connection of the current node to skip server types that are not
                // database engines. It fails, and the failure is logged, if the node has no
                // Connection.
                object oCM = m_ssmsCurrentNode.GetType().GetProperty("Connection").GetValue(m_ssmsCurrentNode);
                string serverType = oCM.GetType().GetProperty("ServerType").GetValue(oCM).ToString();
                //Disable menu for Reporting Services, OLAP and Integration Services
                if (serverType == "ReportServer" || serverType == "Olap" || serverType == "IntegrationServer")
                {
                    return;
                }

                var getSrv = m_ssmsCurrentNode.GetType().GetMethod("GetService", new Type[] { typeof(Type) });
                object oMenuHandler = null;

                // The first time through, the IMenuHandler type is discovered by asking the
                // current node for it. The type is cached only when the node returns a handler.
                // Later calls reuse the cached type, together with the tools-menu and Winforms
                // handler types found in the same assembly.
                if (m_iMenuHandlerType == null)
                {
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetName().Name.Contains("SqlWorkbench.Interfaces")))
                    {
                        var type = assembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IMenuHandler", false);
                        if (type != null)
                        {
                            oMenuHandler = getSrv.Invoke(m_ssmsCurrentNode, new object[] { type });
                            if (oMenuHandler != null)
                            {
                                m_iMenuHandlerType = type;
                                m_toolsMenuItemBase = assembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ToolsMenuItemBase", false);
                                m_iWinformsMenuHandler = assembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IWinformsMenuHandler", false);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    oMenuHandler = getSrv.Invoke(m_ssmsCurrentNode, new object[] { m_iMenuHandlerType });
                }

                // If no handler was found, oMenuHandler is null and this throws. The exception is
                // logged by the catch below.
                var items = oMenuHandler.GetType().GetMethod("GetMenuItems", new Type[] { }).Invoke(oMenuHandler, null) as ToolStripItem[];
                foreach (Item itm in NodeMenu)
                {
                    bool found = false;
                    if (items != null)
                    {
                        foreach (var i in items)
                        {
                            // The "SelsaRen " prefix is stripped from both sides before comparing,
                            // and the comparison ignores case. A menu entry already present under
                            // either spelling is therefore not added a second time.
                            var menuName = i.Text.Replace("SelsaRen ", string.Empty);
                            var search = itm.Text.Replace("SelsaRen ", string.Empty);

                            if (menuName.Equals(search, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (!found)
                    {
                        var addChild = oMenuHandler.GetType().GetMethod("AddChild");
                        Type dyn = ObjectExplorerHelper.BuildDinamicContextMenu(m_iWinformsMenuHandler);
                        var d = Activator.CreateInstance(dyn);
                        dyn.GetField("MenuItem").SetValue(d, itm);
                        dyn.GetField("tmp").SetValue(d, itm.MenuItemContext);
                        addChild.Invoke(oMenuHandler, new object[] { itm.Text, d });
                    }
                }
            }

            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Connections the state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Microsoft.VisualStudio.Data.Services.DataConnectionStateChangedEventArgs" /> instance containing the event data.</param>
        private void ConnectionStateChanged(object sender, DataConnectionStateChangedEventArgs e)
        {
            UpdateConnectionsList();
        }

        /// <summary>
        /// Retrieves data connections service.
        /// </summary>
        /// <returns>IVsDataConnectionsService.</returns>
        private IVsDataConnectionsService GetDataConnectionsService()
        {
            return (IVsDataConnectionsService)m_serviceProvider.GetServiceLocal(typeof(IVsDataConnectionsService));
        }

        /// <summary>
        /// Gets node overlay index from tree nodes image list.
        /// </summary>
        /// <param name="tree">Tree</param>
        /// <param name="baseIndex">Node default icon index</param>
        /// <param name="imgNew">Image to be added over icon at default index</param>
        /// <returns>int, image index in image list</returns>
        private int GetOverlayImageIndex(TreeView tree, int baseIndex, Image imgNew)
        {
            int indx = 0;
            try
            {
                var imageList = tree.ImageList;
                var hashKey = new Tuple<int, Image>(baseIndex, imgNew);

                // Combined icons are cached by base index and overlay image. Each pair is added to
                // the ImageList only once, which stops the list from growing every time the same
                // node is redrawn.
                if (!m_nodeImagesIndexes.TryGetValue(hashKey, out indx))
                {
                    Image newImage = (Image)ImageCombiner.Combine(imageList.Images[baseIndex], imgNew);
                    imageList.Images.Add(newImage);
                    // The new image is appended, so its index is the last one. For example, a list
                    // holding 40 images gives index 40 to the new one.
                    indx = imageList.Images.Count - 1;
                    m_nodeImagesIndexes.Add(hashKey, indx);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
            // If combining fails, 0 is returned, and the node then shows the first image in the
            // list.
            return indx;
        }

        /// <summary>
        /// Initializes the object explorer event provider r2.
        /// </summary>
        /// <param name="objectExplorer">The object explorer.</param>
        /// <exception cref="Exception">Can't find ObjectExplorer ContextService.</exception>
        private void InitializeObjectExplorerEventProviderR2(object objectExplorer)
        {
            // The explorer assembly is loaded by name. The Container of the OE service is then
            // searched for the first component whose type name contains "ContextService".
            var linkedAssembly = System.Reflection.Assembly.Load("Microsoft.SqlServer.Management.SqlStudio.Explorer");
            var objectExplorerService = linkedAssembly.GetType("Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService");

            System.Reflection.MethodInfo invokeMethod;
            int selectedNodeCount;
            object[] candidateResult;
            ObjectExplorerNodeHelper.GetSelectedNodes(objectExplorer, out selectedNodeCount, out candidateResult);
            var container = objectExplorerService.GetProperty("Container", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(objectExplorer, null);
            var collection = container.GetType().GetProperty("Components", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(container, null) as System.ComponentModel.ComponentCollection;

            object contextService = null;
            foreach (System.ComponentModel.Component item in collection)
            {
                if (item.GetType().FullName.Contains("ContextService"))
                {
                    contextService = item;
                    break;
                }
            }
            if (contextService == null)
                throw new Exception("Can't find ObjectExplorer ContextService.");
            object oeContext = contextService.GetType().GetProperty("ObjectExplorerContext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(contextService, null);
            var changeEvent = oeContext.GetType().GetEvent("CurrentContextChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            var methodSNode = changeEvent.EventHandlerType.GetMethod("Invoke");
            // The handler type is closed over the event's second parameter type, the same way the
            // SelectionChanged subscription is built.
            var argType = methodSNode.GetParameters()[1].ParameterType;
            var genericTypes = new Type[] { argType };
            var eventHandlerGenericType = typeof(DynamicNodeEventHandler<>).MakeGenericType(genericTypes);

            invokeMethod = eventHandlerGenericType.GetMethod("OnNodeChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            //This ObjectExplorer instance
            var targetEventHandler = Activator.CreateInstance(eventHandlerGenericType, this);
            var @delegate = Delegate.CreateDelegate(changeEvent.EventHandlerType, targetEventHandler, invokeMethod);

            changeEvent.AddEventHandler(oeContext, @delegate);
            // The collection events are subscribed with the same handler instance, so all of them
            // route to this explorer.
            SubscribeToEvents2(targetEventHandler);
        }

        /// <summary>
        /// Resets the node image impl.
        /// </summary>
        /// <param name="node">Node that will be affected.</param>
        /// <param name="img">Image to set.</param>
        private void ResetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase)
        {
            try
            {
                if (node.TreeView != null && node.TreeView.IsDisposed)
                {
                    return;
                }
                // A negative base index leaves that image slot unchanged, so callers can reset
                // only the normal icon or only the selected icon.
                if (imageIndexBase >= 0)
                {
                    node.ImageIndex = imageIndexBase;
                }
                if (selectedImageIndexBase >= 0)
                {
                    node.SelectedImageIndex = selectedImageIndexBase;
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Selects the node.
        /// </summary>
        /// <param name="urn">The URN.</param>
        /// <exception cref="Exception">This object is not presented in object explorer tree</exception>
        private void SelectNodeAnyLanguage(string urn)
        {
            if (urn != null)
            {
                object oeService = m_serviceProvider.GetServiceLocal(m_IObjectExplorerServiceType);
                object foundNode = null;
                // This uses the same routing as FindSSMSNodeByUrn. A URN with no matching node
                // throws, and a null URN does nothing.
                if (WrapperOwner.IDE == IDE.SSMS && WrapperOwner.Version >= 2016 && urn.Contains("\n"))
                {
                    foundNode = OEHelper.OEFindNode(this, urn);
                }
                else
                {
                    foundNode = oeService.GetType().GetMethod("FindNode").Invoke(oeService, new object[] { urn });
                }
                if (foundNode != null)
                {
                    oeService.GetType().GetMethod("SynchronizeTree").Invoke(oeService, new object[] { foundNode });
                }
                else
                {
                    throw new Exception("This object is not presented in object explorer tree");
                }
            }
        }

        /// <summary>
        /// Selects the node in object explorer.
        /// </summary>
        /// <param name="node">Node to select</param>
        private void SelectNodeInSSMSObjectExplorer(SQLNode node)
        {
            SelectNodeAnyLanguage(node.Urn);
        }

        /// <summary>
        /// Sets the node image impl.
        /// </summary>
        /// <param name="node">Node that will be affected.</param>
        /// <param name="img">Image to set.</param>
        private void SetNodeImageImpl(TreeNode node, int imageIndexBase, int selectedImageIndexBase, Image img)
        {
            try
            {
                if (node.TreeView != null && node.TreeView.IsDisposed)
                {
                    return;
                }
                if (imageIndexBase >= 0)
                {
                    node.ImageIndex = GetOverlayImageIndex(node.TreeView, imageIndexBase, img);
                }
                if (selectedImageIndexBase >= 0)
                {
                    node.SelectedImageIndex = GetOverlayImageIndex(node.TreeView, selectedImageIndexBase, img);
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Used to initialize event provider.
        /// </summary>
        /// <exception cref="System.TypeLoadException">This method can be used only in Management Studio.</exception>
        private void SetObjectExplorerEventProvider()
        {
            Assembly uiAssembly = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetName().Name.Contains("SqlWorkbench.Interfaces")).FirstOrDefault();
            
            // Load up the assembly if it was not found
            if (uiAssembly == null)
            {
                uiAssembly = Assembly.Load("SqlWorkbench.Interfaces");
                if (uiAssembly == null)
                {
                    return;
                }
            }
            var objectExplorerType = uiAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService");

            if (objectExplorerType == null)
            {
                return;
            }
            object objectExplorer = m_serviceProvider.GetServiceLocal(objectExplorerType);

            if (objectExplorer == null)
            {
                return;
            }

            //Use events provided by OE service
            ExtensibilityLogger.Instance.Info("Initializing Object Explorer event handlers.");
            // The flag is set only when the hooks attach. On failure it stays false, so
            // OnSomeSrvWindowActivated tries again.
            try
            {
                InitializeObjectExplorerEventProviderR2(objectExplorer);
                m_ExplorerInitialized = true;
            }
            catch
            {
                m_ExplorerInitialized = false;
            }
        }

        /// <summary>
        /// Sets the server explorer node event handler VS.
        /// </summary>
        private void SetServerExplorerNodeEventHandlerVS()
        {
            try
            {
                // The hierarchy behind the data connections service is reached through private
                // members. Any link that is missing leaves the explorer uninitialized, and no
                // exception is raised.
                var service = (IVsDataConnectionsService)m_serviceProvider.GetServiceLocal(typeof(IVsDataConnectionsService));
                var propInfo = service.GetType().GetProperty("DataConnectionsService", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (propInfo != null)
                {
                    var dcs = propInfo.GetValue(service, null);
                    if (dcs != null)
                    {
                        var fieldInfo = dcs.GetType().GetField("container", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                        if (fieldInfo != null)
                        {
                            dcs = fieldInfo.GetValue(dcs);
                            if (dcs != null)
                            {
                                propInfo = dcs.GetType().GetProperty("Parent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                                if (propInfo != null)
                                {
                                    dcs = propInfo.GetValue(dcs, null);
                                    if (dcs != null)
                                    {
                                        fieldInfo = dcs.GetType().GetField("vsExplorer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                                        if (fieldInfo != null)
                                        {
                                            var vsHierarchy = fieldInfo.GetValue(dcs) as IVsHierarchy;
                                            if (vsHierarchy != null)
                                            {
                                                m_EventListener = new ObjectExplorerEventListener(this);

                                                m_Hierarchy = vsHierarchy as IVsUIHierarchy;
                                                
                                                // The cookie kept here is passed to
                                                // UnadviseHierarchyEvents when the explorer shuts
                                                // down.
                                                vsHierarchy.AdviseHierarchyEvents(m_EventListener, out m_HierarchyCookie);
                                                m_ExplorerInitialized = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Called when [server explorer selection changed event].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SQLServerObject_SelectionChanged(object sender, object e)
        {
            try
            {
                if (m_SQLServerExplorer == null)
                {
                    // There is no object explorer, exit
                    return;
                }
                if (e != null)
                {
                    // Only the first added item is kept as the current selection. A selection with
                    // nothing added leaves the previous object in place.
                    m_lastSQLServerSelection = e.GetProperty("AddedItems") as System.Collections.IList;
                    if (m_lastSQLServerSelection != null && m_lastSQLServerSelection.Count > 0)
                    {
                        m_lastSQLServerSelectionObject = m_lastSQLServerSelection[0];
                    }
                }

                // The root whose EditLabel is exactly "SQL Server" is taken as the container of
                // the server connections. If it is missing, the sessions stay as they are.
                object root = ObjectExplorerHelper.getRootItems(m_SQLServerExplorer).FirstOrDefault(i => ObjectExplorerHelper.getDisplayItems(i).GetType().GetProperty("EditLabel").GetValue(ObjectExplorerHelper.getDisplayItems(i), null).ToString().CompareTo("SQL Server") == 0);
                if (root != null)
                {
                    List<object> connections = ObjectExplorerHelper.getChildren(root);
                    List<EFCurrentSession> sessions = new List<EFCurrentSession>();
                    foreach (object oSqlObject in connections)
                    {
                        SqlConnectionStringBuilder connection = ObjectExplorerConnectionHelper.getSqlConnection(oSqlObject);
                        if (connection != null)
                        {
                            string catalog = "";
                            // This uses the same modal rule as the server explorer path: false
                            // only for VS version 16 or later or SSMS version 2019 or later.
                            bool modal = (m_wrapper.IDE != IDE.VS || m_wrapper.Version < 16) && (m_wrapper.IDE != IDE.SSMS || m_wrapper.Version < 2019);

                            string connsStr = ObjectExplorerConnectionHelper.GetConnectionString(connection, out catalog);
                            if (catalog == null)
                            {
                                catalog = "";
                            }
                            var builder = new SqlConnectionStringBuilder(connsStr);
                            EFCurrentSession cs = new EFCurrentSession(connection.DataSource, catalog, connection.IntegratedSecurity, connection.IntegratedSecurity ? null : connection.UserID, connection.IntegratedSecurity ? null : connection.Password, connection.Authentication, modal);
                            sessions.Add(cs);
                        }
                    }
                    UpdateConnectionsList(sessions);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        /// <param name="eventHandlerInstance">The eventhandlerInstance.</param>
        private void SubscribeToEvents2(object eventHandlerInstance)
        {

            var linkedAssemblies = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => assembly.GetName().Name.Contains("Microsoft.SqlServer.Management.SDK.SqlStudio"));

            foreach (var assembly in linkedAssemblies)
            {
                var type = assembly.GetType("Microsoft.SqlServer.Management.IContextService", false);

                if (type != null)
                {
                    object service = m_serviceProvider.GetServiceLocal(type);
                    if (service != null)
                    {
                        var propInfo = service.GetType().GetProperty("ObjectExplorerContext");
                        if (propInfo != null)
                        {
                            object objectExplorerContext = propInfo.GetValue(service, null);

                            // Each Items* property holds an object that exposes its own "Event".
                            // The property is read again when subscribing, which assumes it
                            // returns the same object each time.
                            var eventInfo = objectExplorerContext.GetType().GetProperty("ItemsAdded").GetValue(objectExplorerContext, null).GetType().GetEvent("Event");
                            var eventInfo2 = objectExplorerContext.GetType().GetProperty("ItemsChanged").GetValue(objectExplorerContext, null).GetType().GetEvent("Event");
                            var eventInfo3 = objectExplorerContext.GetType().GetProperty("ItemsRefreshed").GetValue(objectExplorerContext, null).GetType().GetEvent("Event");
                            var eventInfo4 = objectExplorerContext.GetType().GetProperty("ItemsRemoved").GetValue(objectExplorerContext, null).GetType().GetEvent("Event");

                            Delegate d = Delegate.CreateDelegate(eventInfo.EventHandlerType, eventHandlerInstance, eventHandlerInstance.GetType().GetMethod("ItemsAdded_Event"));
                            Delegate d2 = Delegate.CreateDelegate(eventInfo2.EventHandlerType, eventHandlerInstance, eventHandlerInstance.GetType().GetMethod("ItemsChanged_Event"));
                            Delegate d3 = Delegate.CreateDelegate(eventInfo3.EventHandlerType, eventHandlerInstance, eventHandlerInstance.GetType().GetMethod("ItemsRefreshed_Event"));
                            Delegate d4 = Delegate.CreateDelegate(eventInfo4.EventHandlerType, eventHandlerInstance, eventHandlerInstance.GetType().GetMethod("ItemsRemoved_Event"));

                            eventInfo.AddEventHandler(objectExplorerContext.GetType().GetProperty("ItemsAdded").GetValue(objectExplorerContext, null), d);
                            eventInfo2.AddEventHandler(objectExplorerContext.GetType().GetProperty("ItemsChanged").GetValue(objectExplorerContext, null), d2);
                            eventInfo3.AddEventHandler(objectExplorerContext.GetType().GetProperty("ItemsRefreshed").GetValue(objectExplorerContext, null), d3);
                            eventInfo4.AddEventHandler(objectExplorerContext.GetType().GetProperty("ItemsRemoved").GetValue(objectExplorerContext, null), d4);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the AfterExpand event of the x control.
        /// </summary>
        /// <param name="sender">The <see cref="object"/> source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void tree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            //trigger the NodeExpand event
            if (NodeExpand != null)
            {
                var arg = NodeFromTreeNode(e.Node);
                if (arg != null)
                {
                    NodeExpand(arg);
                }
            }

            //trigger the NodeExpanded event
            if (NodeExpanded != null)
            {
                var node = e.Node;
                if (node != null)
                {
                    CancellationTokenSource tokenSource = new CancellationTokenSource();
                    CancellationToken token = tokenSource.Token;

                    // Expansion can finish after AfterExpand fires. This task polls the node's
                    // "Expanding" property every 300 ms off the UI thread, and children are
                    // reported only once expansion is done.
                    Task task = new Task(() =>
                    {
                        if (node != null)
                        {
                            while ((bool)node.GetProperty("Expanding"))
                            {
                                token.WaitHandle.WaitOne(300);
                            }
                        }
                    }, token);

                    // This continuation runs after the polling task completes and raises
                    // NodeExpanded once for each child node. The token is never cancelled, so the
                    // continuation always runs once polling ends.
                    task.ContinueWith(antecedent =>
                    {
                        UpdateChildNodes(node);
                    }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

                    task.Start();
                }
            }
        }

        /// <summary>
        /// Handles the AfterSelect event of the x control.
        /// </summary>
        /// <param name="sender">The <see cref="object" /> source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs" /> instance containing the event data.</param>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                m_ssmsCurrentTreeNode = e.Node;
                object objectExplorer = m_serviceProvider.GetServiceLocal(m_IObjectExplorerServiceType);
                m_ShowMenu = true;

                if (objectExplorer != null)
                {
                    int nCount;
                    object[] seleted;
                    ObjectExplorerNodeHelper.GetSelectedNodes(objectExplorer, out nCount, out seleted);
                    if (nCount > 0)
                    {
                        m_ssmsCurrentNode = seleted[0];

                        // On a right-click selection the menu is built here and m_ShowMenu is
                        // cleared. This stops tree_NodeMouseClick from building it a second time
                        // for the same click.
                        if (m_rightMouseClick)
                        {
                            SetupNodeContextMenu(e);
                            m_ShowMenu = false;
                        }
                        else
                        {
                            foreach (Item itm in m_wrapper.NodeMenu)
                            {
                                itm.RaiseOnQueryStatus(itm, null);
                            }
                        }
                    }
                    else
                    {
                        m_ssmsCurrentNode = null;
                    }
                    // SelectedSQLNode is read even when nothing is selected. Any exception it
                    // raises is caught below, and the connected servers are not refreshed in that
                    // case.
                    SQLNode node = SelectedSQLNode;
                    //Update last session
                    m_wrapper.LastSession = node.Session;
                    if (NodeSelect != null && m_ssmsCurrentNode != null)
                    {
                        NodeSelect(node);
                    }
                }

                // The return value is ignored here. The call is made for whatever effects it has
                // inside the helper.
                ObjectExplorerConnectionHelper.GetConnectedServers(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles the ContextMenuStripChanged event of the x control.
        /// </summary>
        /// <param name="sender">The <see cref="object"/> source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tree_ContextMenuStripChanged(object sender, EventArgs e)
        {
            //find explorer view and attach event handlers
            TreeView tree = GetObjectExplorerView();

            if (tree != null)
            {
                var contextMenu = tree.ContextMenuStrip;
                if (contextMenu != null)
                {
                    // The Opening handler gathers items whose text contains "selsaren" in any
                    // case, removes them, and reinserts them sorted by text as one block at the
                    // position of the first such item.
                    contextMenu.Opening += (o, e1) =>
                    {
                        var itemsToReorder = new List<ToolStripItem>();
                        var insertIndex = -1;
                        var index = 0;

                        foreach (ToolStripItem item in contextMenu.Items)
                        {
                            if (item.Text.ToLower().Contains("selsaren"))
                            {
                                index = contextMenu.Items.IndexOf(item);

                                if (insertIndex == -1) insertIndex = index;

                                itemsToReorder.Add(item);

                                // A separator is added to the reorder set only when it sits
                                // between two product items, so separators around other menu
                                // entries are left in place.
                                if (index + 2 < contextMenu.Items.Count - 1)
                                {
                                    var itemAfterSeperatorText = contextMenu.Items[index + 2].Text;

                                    if (itemAfterSeperatorText.ToLower().Contains("selsaren") && contextMenu.Items[index + 1] is ToolStripSeparator)
                                    {
                                        itemsToReorder.Add(contextMenu.Items[index + 1]);
                                    }
                                }
                            }
                        }

                        //Order our context menu items alphabetically
                        var orderedItems = itemsToReorder.OrderBy(item => item.Text);

                        // When insertIndex is -1, no product item exists and the menu stays as it
                        // is.
                        if (insertIndex > -1)
                        {
                            //remove
                            foreach (ToolStripItem item in orderedItems)
                            {
                                contextMenu.Items.Remove(item);
                            }

                            //insert
                            foreach (ToolStripItem item in orderedItems)
                            {
                                //separators are not inserted again
                                if (item is ToolStripSeparator)
                                {
                                    continue;
                                }

                                contextMenu.Items.Insert(insertIndex, item);
                                insertIndex++;
                            }
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Handles the NodeMouseClick event of the x control.
        /// </summary>
        /// <param name="sender">The <see cref="object" /> source of the event.</param>
        /// <param name="e">The <see cref="TreeNodeMouseClickEventArgs" /> instance containing the event data.</param>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (NodeClick != null)
            {
                var arg = NodeFromTreeNode(e.Node);

                if (arg != null)
                {
                    NodeClick(arg, e);
                }
            }
            // The flag is cleared on every click and set only for the right button. AfterSelect
            // reads it to decide whether to build the context menu or to just refresh item status.
            m_rightMouseClick = false;
            if (e.Button == MouseButtons.Right)
            {
                m_rightMouseClick = true;
                //populates node menu
                if (m_ShowMenu) SetupNodeContextMenu(null);
            }
        }

        /// <summary>
        /// Handles the NodeMouseHover event of the x control.
        /// </summary>
        /// <param name="sender">The <see cref="object" /> source of the event.</param>
        /// <param name="e">The <see cref="TreeNodeMouseHoverEventArgs" /> instance containing the event data.</param>
        private void tree_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            if (NodeMouseHover != null)
            {
                var arg = NodeFromTreeNode(e.Node);

                if (arg != null)
                {
                    NodeMouseHover(arg);
                }
            }
        }

        /// <summary>
        /// Updates the child nodes.
        /// </summary>
        /// <param name="node">The node.</param>
        private void UpdateChildNodes(TreeNode node)
        {
            // The subscriber may have detached while the polling task ran, so the handler is
            // checked again here.
            if (NodeExpanded == null)
            {
                return;
            }
            foreach (var tn in node.Nodes)
            {
                try
                {
                    var fNode = (TreeNode)tn;
                    SQLNode arg = NodeFromTreeNode(fNode);

                    // A child that cannot be converted to a node is logged, and the rest of the
                    // children are still reported.
                    NodeExpanded(arg);
                }
                catch (Exception ex)
                {
                    ExtensibilityLogger.Instance.Exception(ex);
                }
            }
        }

        /// <summary>
        /// This method reconciles the wrapper's active sessions with the given list. Two sessions
        /// count as the same when both ServerName and Login match.
        /// </summary>
        private void UpdateConnectionsList(List<EFCurrentSession> connections)
        {
            if (connections != null)
            {
                foreach (var cs in connections)
                {
                    var sessession = m_wrapper.ActiveSessions.FirstOrDefault(s => s.Session.ServerName == cs.Session.ServerName && s.Session.Login == cs.Session.Login);
                    //If not exists insert new
                    if (sessession == null)
                    {
                        string connectionString = null;
                        // Reading AuthenticationMethod and ConnectionString can throw. When that
                        // happens the session is skipped rather than added with unreadable
                        // settings.
                        try
                        {
                            var aType = cs.Session.AuthenticationMethod;
                            connectionString = cs.Session.ConnectionString;
                        }
                        catch (Exception)
                        {
                           //Connection is not added when its settings can not be read
                        }
                        if (connectionString != null)
                        {
                            m_wrapper.AddSession(connectionString, cs);
                            //Use the first added session as last session if there is none
                            if (m_wrapper.LastSession == null)
                            {
                                m_wrapper.LastSession = cs;
                            }
                        }
                    }
                }
            }

            //Open connections removal or forcing complete reset
            var removeConnections = new List<EFCurrentSession>();
            // When the list is null, every active session is removed, which forces a complete
            // reset. An empty list gives the same result, because no active session finds a match
            // in it.
            if (connections != null)
            {
                foreach (var session in m_wrapper.ActiveSessions)
                {
                    var sessession = connections.FirstOrDefault(cs => session.Session.ServerName == cs.Session.ServerName && session.Session.Login == cs.Session.Login);
                    if (sessession == null)
                    {
                        removeConnections.Add(session);
                    }
                }
            }
            else
            {
                removeConnections.AddRange(m_wrapper.ActiveSessions);
            }

            //Remove all sessions that do not exists
            while (removeConnections.Count > 0)
            {
                var session = removeConnections[0];
                m_wrapper.RemoveSession(session.Session.ConnectionString);
                removeConnections.RemoveAt(0);
            }
        }

        /// <summary>
        /// Updates the connections list.
        /// </summary>
        private void UpdateConnectionsList()
        {
            // This is a re-entrancy guard. Adding a session or advising StateChanged can raise
            // hierarchy or connection events that call back into this method, and those nested
            // calls return at once. Every early exit that follows the flag being set resets it, so
            // a failed lookup of the window does not block later updates.
            if (m_connectionsListUpdated)
            {
                return;
            }

            m_connectionsListUpdated = true;

            EnvDTE.Window serverExplorerWindow = null;

            try
            {
                // Windows.Item throws when the server explorer window is not available. Each of
                // the three expected exception types clears the guard and returns without touching
                // the session list.
                serverExplorerWindow = m_dte.Windows.Item(EnvDTE.Constants.vsWindowKindServerExplorer);
            }
            catch (InvalidCastException)
            {
                m_connectionsListUpdated = false;
                return;
            }
            catch (InvalidOperationException)
            {
                m_connectionsListUpdated = false;
                return;
            }
            catch (ArgumentException)
            {
                m_connectionsListUpdated = false;
                return;
            }

            var shell = (IVsUIShell)m_serviceProvider.GetServiceLocal(typeof(SVsUIShell));

            var dataExplorerGuid = new Guid(serverExplorerWindow.ObjectKind);
            IVsWindowFrame windowFrame;

            // The flag value is passed through as it stands. The frame is only looked up and kept
            // in m_windowFrame; nothing here shows it being opened or activated.
            shell.FindToolWindow(0x800000u, ref dataExplorerGuid, out windowFrame);

            m_windowFrame = windowFrame;
            m_serverExplorerHierarchy = (UIHierarchy)serverExplorerWindow.Object;

            try
            {
                var connService = GetDataConnectionsService();

                // Each data connection is mapped to a session keyed by its built connection
                // string. Open connections are added once, because ContainsKey prevents
                // duplicates. Connections in any other state are removed.
                for (int i = 0; i < connService.Count; i++)
                {
                    var con = connService.GetConnectionHierarchy(i) as IVsDataExplorerConnection;

                    connService.GetConnectionHierarchy(i);

                    string connectionCatalog = string.Empty;

                    var builder = new SqlConnectionStringBuilder(ObjectExplorerConnectionHelper.GetConnectionString(con.Connection, out connectionCatalog));

                    if (con.Connection.State == DataConnectionState.Open)
                    {
                        if (!m_wrapper.ConnectedServersSessions.ContainsKey(builder.ConnectionString))
                        {
                            // The modal flag is true except on VS version 16 or later and on SSMS
                            // version 2019 or later. For example, VS with version 15 gives true,
                            // and SSMS with version 2019 gives false.
                            bool modal = (m_wrapper.IDE != IDE.VS || m_wrapper.Version < 16) && (m_wrapper.IDE != IDE.SSMS || m_wrapper.Version < 2019);
                            EFCurrentSession cs = new EFCurrentSession(builder.DataSource, connectionCatalog, builder.IntegratedSecurity, builder.IntegratedSecurity ? null : builder.UserID, builder.IntegratedSecurity ? null : builder.Password, builder.Authentication, modal);
                            m_wrapper.AddSession(builder.ConnectionString, cs);
                        }
                    }
                    else
                    {
                        m_wrapper.RemoveSession(builder.ConnectionString);
                    }

                    // The StateChanged handler is removed and then added again. Because this loop
                    // runs on every update, this keeps exactly one ConnectionStateChanged
                    // subscription per connection instead of piling up duplicates.
                    con.Connection.StateChanged -= ConnectionStateChanged;
                    con.Connection.StateChanged += ConnectionStateChanged;
                }
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }

            m_connectionsListUpdated = false;
        }
        #endregion
    }
}
