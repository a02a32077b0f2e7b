/*
 * Shows SQL Server objects as a lazily loaded tree of an optional root, servers, databases, tables
 * and indexes, with each node's Tag holding the SqlObjectInfo it was built from. Each parent type
 * has a strategy object that can ask the management service to rescan and can read the stored
 * children from a data context. LoadNodesAsync wraps every load with a refreshing icon, error
 * capture and a final icon, and SyncNodes merges the fetched objects into the existing child nodes
 * by Id. Node icons and visibility come from fragmentation compared with thresholds. A cache of
 * checked paths keeps check state for nodes that are not loaded yet, and the context menus are
 * rebuilt before each display from the kind of node last right-clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Common.Shared.Helpers;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Designer-created parts such as the image list, bar manager, menus and buttons come from
    /// InitializeComponent. Services and refresh strategies exist only at runtime, so no loading
    /// path may run while the control is hosted in the designer.
    /// </summary>
    [ToolboxItem(true)]
    public class ObjectTreeView : TreeList
    {
        /// <summary>
        /// Kind of node hit by the last right-click, written by ObjectTreeView_MouseDown and read
        /// by popupMenu1_BeforePopup to pick menu items. Empty covers both blank space and nodes
        /// whose SqlObjectInfo has some other type.
        /// </summary>
        private enum MouseClickPosition
        {
            Root,
            Server,
            Database,
            Table,
            Index,
            Empty
        }

        /// <summary>
        /// Each value is a position in imageCollection1 as filled by SetIcons, so the order here
        /// must match the order of the AddImage calls there. Values 0 to 25 run in groups of three
        /// per object kind: plain, Settings overlay (Medium) and Warning overlay (High). The
        /// Columnstore group (20–22) picks the images added from Icons.XmlSchemaCollection.
        /// Synchronize (1) is also REFRESHING_IMAGE_INDEX.
        /// </summary>
        private enum ObjectTreeViewIconKeys
        {
            Workgroup,
            Synchronize,
            Server,
            ServerMedium,
            ServerHigh,
            Database,
            DatabaseMedium,
            DatabaseHigh,
            Table,
            TableMedium,
            TableHigh,
            PrimaryKey,
            PrimaryKeyMedium,
            PrimaryKeyHigh,
            Index,
            IndexMedium,
            IndexHigh,
            IndexClustered,
            IndexClusteredMedium,
            IndexClusteredHigh,
            Columnstore,
            ColumnstoreMedium,
            ColumnstoreHigh,
            ColumnstoreClustered,
            ColumnstoreClusteredMedium,
            ColumnstoreClusteredHigh,
            /// <summary>
            /// Jumps to 45 because images 26 to 44 are menu button images. 45 is the
            /// offline-database image, which SetIcons adds last.
            /// </summary>
            DatabaseOffline = 45
        }

        /// <summary>
        /// Scan density used by the expand paths: node expansion, the Expand all button and
        /// InitializeAsync.
        /// </summary>
        public ScanDensity ScanDensityType { get; set; }

        /// <summary>
        /// Band switches and thresholds set only by ChangeThreshold and read by
        /// IsVisibleByThreshold. Before ChangeThreshold runs, m_high is true and both thresholds
        /// are 0, so every node with fragmentation of 0 or more passes the filter.
        /// </summary>
        private bool m_med;
        private bool m_low;
        private bool m_high = true;
        private int m_settingsHigh;
        private int m_settingsMedium;
        /// <summary>
        /// Written on right mouse down, read when popupMenu1 is about to open.
        /// </summary>
        private MouseClickPosition m_clickPosition;

        public ToolTipController ObjectViewTooltipController => GetToolTipController();

        private readonly IDataContextFactory m_dataContextFactory;
        private readonly IFactory<IManagementService> m_managementServiceFactory;
        /// <summary>
        /// Tasks keyed by the node being refreshed, or by this control when the node has no usable
        /// tag. RefreshNodeAsync reads it to avoid starting a second refresh for a key whose stored
        /// task reports Running.
        /// </summary>
        private readonly Dictionary<object, Task> m_refreshTasks = new Dictionary<object, Task>();
        /// <summary>
        /// Taken from the synchronization context of the thread that constructs the control.
        /// TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException when
        /// that thread has none.
        /// </summary>
        private readonly TaskScheduler m_uiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        /// <summary>
        /// Shows the Synchronize image on a parent while LoadNodesAsync is loading its children.
        /// </summary>
        private const int REFRESHING_IMAGE_INDEX = 1;
        /// <summary>
        /// Keyed by the type of the node whose children are loaded. Filled only at runtime, so it
        /// stays null in the designer.
        /// </summary>
        private readonly Dictionary<SqlObjectType, RefreshStrategyBase> m_refreshStrategies;
        /// <summary>
        /// Paths given through the CheckedObjectPaths setter. AddNode uses them to restore check
        /// state on nodes created later, and the getter merges back the ones not covered by loaded
        /// nodes.
        /// </summary>
        private readonly List<SqlObjectPath> m_checkedObjects;
        /// <summary>
        /// Display text for the Root SqlObjectInfo built in LoadTreeView and in the RootNodeText
        /// setter.
        /// </summary>
        private string m_rootNodeText;
        /// <summary>
        /// When false, popupMenu1_BeforePopup clears every item from the server menu.
        /// </summary>
        public bool crdState;

        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ToolTipController ObjectTreeViewToolTipController;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnAddServer;
        private DevExpress.XtraBars.BarButtonItem btnEditServer;
        private DevExpress.XtraBars.BarButtonItem btnRemoveServer;
        private DevExpress.XtraBars.BarButtonItem btnAnalyzeFast;
        private DevExpress.XtraBars.BarButtonItem btnAnalyzeDeep;
        private DevExpress.XtraBars.BarButtonItem btnReorganize;
        private DevExpress.XtraBars.BarButtonItem btnRebuild;
        private DevExpress.XtraBars.BarButtonItem btnRebuildOnline;
        private DevExpress.XtraBars.BarButtonItem btnFillFactorOnline;
        private DevExpress.XtraBars.BarButtonItem btnFillFactorOffline;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarButtonItem btnExpand;
        private DevExpress.XtraBars.BarButtonItem btnExpandAll;
        private DevExpress.XtraBars.BarButtonItem btnCollapse;
        private DevExpress.XtraBars.BarButtonItem btnCollapseAll;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.PopupMenu popupMenuPolicyTargets;
        private DevExpress.XtraBars.BarButtonItem btnSelectAll;
        private DevExpress.XtraBars.BarButtonItem btnCheckSelected;
        private DevExpress.XtraBars.BarButtonItem btnUncheckSelected;
        private DevExpress.XtraBars.BarButtonItem btnCheckAll;
        private DevExpress.XtraBars.BarButtonItem btnUncheckAll;

        /// <summary>
        /// InitializeComponent must run before SetIcons and before the menu and button wiring,
        /// because it creates imageCollection1, barManager1, the menus and every button these steps
        /// use.
        /// </summary>
        public ObjectTreeView()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;
                m_managementServiceFactory = Program.Services.ManagementServiceFactory;
                
                m_refreshStrategies = new Dictionary<SqlObjectType, RefreshStrategyBase>
                {
                    { SqlObjectType.Root, new RefreshRootStrategy() },
                    { SqlObjectType.Server, new RefreshServerStrategy() },
                    { SqlObjectType.Database, new RefreshDatabaseStrategy() },
                    { SqlObjectType.Table, new RefreshTableStrategy() },
                    { SqlObjectType.Index, new RefreshIndexStrategy() }
                };
            }

            // Created in every mode, so CheckedObjectPaths can be read and set even in the
            // designer.
            m_checkedObjects = new List<SqlObjectPath>();

            InitializeComponent();

            // Replaces the images from the designer resource stream with the fixed order that
            // ObjectTreeViewIconKeys and the button ImageIndex values depend on.
            SetIcons();

            //configuring the tree appearance
            OptionsBehavior.Editable = false;
            OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            OptionsView.ShowIndicator = false;
            OptionsView.ShowColumns = false;
            OptionsView.ShowRoot = true;

            // A chained assignment: both horizontal and vertical lines are turned off.
            OptionsView.ShowHorzLines =
            OptionsView.ShowVertLines = false;

            InitColumns();
            // Menu buttons and tree nodes share one image list, so the button indexes set in
            // SetIcons count in the same list as node icons.
            barManager1.Images = imageCollection1;

            // popupMenu1 is the default context menu. SetPolicyTargetsPopup and SetServersPopup
            // switch between the two menus later.
            barManager1.SetPopupContextMenu(this, popupMenu1);
            // Stores the kind of node under a right-click and focuses that node, so the rebuilt
            // menu and the host's command handlers act on it.
            MouseDown += ObjectTreeView_MouseDown;
            // Gives popupMenu1 a full item list up front. popupMenu1_BeforePopup replaces this
            // list before each display.
            InitPopup();

            // Only the expand and collapse buttons are wired here. The select and check buttons
            // are wired in InitializeComponent, and the other buttons are left for the host
            // through the public properties.
            btnExpand.ItemClick += BtnExpand_ItemClick;
            btnExpandAll.ItemClick += BtnExpandAll_ItemClick;
            btnCollapse.ItemClick += BtnCollapse_ItemClick;
            btnCollapseAll.ItemClick += BtnCollapseAll_ItemClick;
        }

        /// <summary>
        /// Collapses the whole tree whatever node has focus.
        /// </summary>
        private void BtnCollapseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            CollapseAll();
        }

        /// <summary>
        /// Acts only on the focused node and does nothing when no node has focus.
        /// </summary>
        private void BtnCollapse_ItemClick(object sender, ItemClickEventArgs e)
        {
            FocusedNode?.Collapse();
        }

        /// <summary>
        /// Loads and expands the focused node and every node below it, using ScanDensityType for
        /// any refresh this needs.
        /// </summary>
        private async void BtnExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (FocusedNode != null)
            {
                await FullExpandNodeAsync(FocusedNode, ScanDensityType);
            }
        }
        
        /// <summary>
        /// Expanding a node that has no loaded children triggers OnAfterChangeExpanded, which loads
        /// them.
        /// </summary>
        private void BtnExpand_ItemClick(object sender, ItemClickEventArgs e)
        {
            FocusedNode?.Expand();
        }

        /// <summary>
        /// These properties let the host form attach its own ItemClick handlers for server and
        /// maintenance commands. This control handles only expand, collapse, select and check
        /// clicks itself.
        /// </summary>
        public BarButtonItem BtnAddServer => btnAddServer;

        public BarButtonItem BtnEditServer => btnEditServer;

        public BarButtonItem BtnRemoveServer => btnRemoveServer;

        public BarButtonItem BtnAnalyzeFast => btnAnalyzeFast;

        public BarButtonItem BtnAnalyzeDeep => btnAnalyzeDeep;

        public BarButtonItem BtnReorganize => btnReorganize;

        public BarButtonItem BtnRebuild => btnRebuild;

        public BarButtonItem BtnRebuildOnline => btnRebuildOnline;

        public BarButtonItem BtnFillFactorOnline => btnFillFactorOnline;

        public BarButtonItem BtnFillFactorOffline => btnFillFactorOffline;

        public BarButtonItem BtnRefresh => btnRefresh;

        public PopupMenu PopupMenu => popupMenu1;

        /// <summary>
        /// Fills the shared image list in a fixed order. Indexes 0 to 25 are node icons, 26 to 44
        /// are button images and 45 is the offline database icon. Any insertion here shifts every
        /// later index, which then breaks ObjectTreeViewIconKeys and the ImageIndex values set
        /// below.
        /// </summary>
        private void SetIcons()
        {
            // Removes the images loaded from the designer resource stream, so counting starts at
            // 0.
            imageCollection1.Clear();
            // The image size is taken from the small server icon before any image is added.
            imageCollection1.ImageSize = Icons.Instance.Small().Size;
            imageCollection1.AddImage(Icons.Workgroup.Small());
            imageCollection1.AddImage(Icons.Synchronize.Small());
            imageCollection1.AddImage(Icons.Instance.Small());
            imageCollection1.AddImage(Icons.Instance.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Instance.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Database.Small());
            imageCollection1.AddImage(Icons.Database.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Database.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Table.Small());
            imageCollection1.AddImage(Icons.Table.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Table.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.PrimaryKey.Small());
            imageCollection1.AddImage(Icons.PrimaryKey.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.PrimaryKey.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.NonclusteredIndex.Small());
            imageCollection1.AddImage(Icons.NonclusteredIndex.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.NonclusteredIndex.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.ClusteredIndex.Small());
            imageCollection1.AddImage(Icons.ClusteredIndex.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.ClusteredIndex.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.XmlSchemaCollection.Small());
            imageCollection1.AddImage(Icons.XmlSchemaCollection.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.XmlSchemaCollection.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.ClusteredColumnStoreIndex.Small());
            imageCollection1.AddImage(Icons.ClusteredColumnStoreIndex.Small(Overlays.Settings, 
                OverlayDock.Center, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.ClusteredColumnStoreIndex.Small(Overlays.Warning, 
                OverlayDock.Center, OverlaySize.Overlay050));
            // Button images start here at index 26 with InstanceAdd and run to CollapseAll at 38.
            imageCollection1.AddImage(Icons.InstanceAdd.Small());
            imageCollection1.AddImage(Icons.InstanceEdit.Small());
            imageCollection1.AddImage(Icons.InstanceRemove.Small());
            imageCollection1.AddImage(Icons.Analyze.Small());
            imageCollection1.AddImage(Icons.AnalyzeDeep.Small());
            imageCollection1.AddImage(Icons.Reorganize.Small());
            imageCollection1.AddImage(Icons.Build.Small());
            imageCollection1.AddImage(Icons.Build.Small(Overlays.Online, 
                OverlayDock.TopLeft, OverlaySize.Overlay050));
            imageCollection1.AddImage(Icons.Refresh.Small());
            imageCollection1.AddImage(Icons.Expand.Small());
            imageCollection1.AddImage(Icons.ExpandAll.Small());
            imageCollection1.AddImage(Icons.Collapse.Small());
            imageCollection1.AddImage(Icons.CollapseAll.Small());
            // Images.Add appends in the same way as AddImage, so counting goes on: SelectAll is
            // 39, CheckAll 40, UncheckAll 41, CheckSelected 42, UncheckSelected 43 and FillFactor
            // 44.
            imageCollection1.Images.Add(Icons.SelectAll.Small());
            imageCollection1.Images.Add(Icons.CheckAll.Small());
            imageCollection1.Images.Add(Icons.UncheckAll.Small());
            imageCollection1.Images.Add(Icons.CheckSelected.Small());
            imageCollection1.Images.Add(Icons.UncheckSelected.Small());
            imageCollection1.Images.Add(Icons.FillFactor.Small());
            // Index 45, which ObjectTreeViewIconKeys.DatabaseOffline refers to.
            imageCollection1.Images.Add(Icons.Database.Small(Overlays.Offline, 
                OverlayDock.BottomLeft, OverlaySize.Overlay050));

            // Positions in the list built above: 26 is the InstanceAdd image, 34 Refresh and 38
            // CollapseAll.
            btnAddServer.ImageIndex = 26;
            btnEditServer.ImageIndex = 27;
            btnRemoveServer.ImageIndex = 28;
            btnAnalyzeFast.ImageIndex = 29;
            btnAnalyzeDeep.ImageIndex = 30;
            btnReorganize.ImageIndex = 31;
            btnRebuild.ImageIndex = 32;
            btnRebuildOnline.ImageIndex = 33;
            btnRefresh.ImageIndex = 34;
            btnExpand.ImageIndex = 35;
            btnExpandAll.ImageIndex = 36;
            btnCollapse.ImageIndex = 37;
            btnCollapseAll.ImageIndex = 38;
            btnSelectAll.ImageIndex = 39;
            btnCheckAll.ImageIndex = 40;
            btnUncheckAll.ImageIndex = 41;
            btnCheckSelected.ImageIndex = 42;
            btnUncheckSelected.ImageIndex = 43;
            // Both fill factor buttons share the FillFactor image at 44.
            btnFillFactorOnline.ImageIndex = 44;
            btnFillFactorOffline.ImageIndex = 44;
        }

        /// <summary>
        /// Meant for a ToolTipController's GetActiveObjectInfo event. Over any cell of this tree it
        /// offers the node's LastError as the tooltip text. LastError is cleared at the start of
        /// each load of that node's children and set when that load fails.
        /// </summary>
        public void ToolTipControllerOnGetActiveObjectInfo(object sender,
            ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == this)
            {
                TreeListHitInfo hitInfo = CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.HitInfoType == HitInfoType.Cell)
                {
                    // The tooltip object pairs node and column, so each cell counts as a separate
                    // tooltip target.
                    object tooltipObject = new TreeListCellToolTipInfo(hitInfo.Node, hitInfo.Column, null);
                    string message = (hitInfo.Node.Tag as SqlObjectInfo)?.LastError;

                    e.Info = new ToolTipControlInfo(tooltipObject, message);
                }
            }
        }

        /// <summary>
        /// At runtime, focuses the root node. If the root is shown, expanding it loads the servers;
        /// if it is hidden and the tree is empty, the top level is refreshed directly. When the
        /// root is hidden, RootNode is null, so focus is cleared.
        /// </summary>
        public async Task InitializeAsync(bool hideRoot = false)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                FocusedNode = RootNode;
                if (ShowRoot)
                {
                    // The root has no loaded children at this point, so expanding it goes through
                    // OnAfterChangeExpanded, which loads the servers.
                    ExpandToLevel(0);
                }
                else if (Nodes.Count == 0)
                {
                    // With no root, RootNode is null. RefreshNodeAsync then keys the refresh on
                    // the control itself, and the root strategy fills the top-level nodes.
                    await RefreshAsync(ScanDensityType);
                }
            }
        }

        /// <summary>
        /// Node values are the SqlObjectInfo enumerated as an object array, so value i goes to
        /// column i. Only the third column is visible; it is sorted ascending by display text, and
        /// that sort orders sibling nodes.
        /// </summary>
        private void InitColumns()
        {
            Columns.Add().VisibleIndex = -1;
            Columns.Add().VisibleIndex = -1;
            var col = Columns.Add();
            col.VisibleIndex = 0;
            col.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            col.SortOrder = System.Windows.Forms.SortOrder.Ascending;
        }
        /// <summary>
        /// When the root is hidden, RootNode is null and RefreshNodeAsync treats null as the top
        /// level.
        /// </summary>
        public async Task RefreshAsync(ScanDensity scanDensity)
        {
            await RefreshNodeAsync(RootNode, scanDensity);
        }
        /// <summary>
        /// Only expands the root. OnAfterChangeExpanded loads children only for a node that has
        /// none, so a root that already has servers is not reloaded.
        /// </summary>
        public async void ReFresh()
        {
            RootNode.Expand();
        }

        /// <summary>
        /// Appends a server node under RootNode, or at the top level when the root is hidden, then
        /// runs the server refresh that fills its databases.
        /// </summary>
        public async void AddServer(Server server, ScanDensity scanDensity)
        {
            if (RootNode == null)
            {
                //Show object 
                this.ShowRoot = true;
            }
            
            // The node is marked as able to have children and starts with fragmentation 0. Servers
            // are always visible whatever the threshold filter is.
            var newNode =
                this.AddNode(RootNode, new SqlObjectInfo(SqlObjectType.Server, server.Id, server.Name, server.Name, 0), true);
            await RefreshNodeAsync(newNode, scanDensity);
        }

        /// <summary>
        /// Matches by Id only among the servers in RootNodes. Refresh() repaints the control. The
        /// data reload that follows uses ScanDensity.Limited rather than ScanDensityType.
        /// </summary>
        public async void EditServer(SqlObjectInfo info)
        {
            var node = RootNodes.FirstOrDefault(n =>
            {
                var tag = n.Tag as SqlObjectInfo;
                return tag != null && info.Id == tag.Id;
            });
            if (node != null)
            {
                Refresh();
                await RefreshNodeAsync(node, ScanDensity.Limited);

            }
        }

        /// <summary>
        /// Removes only the tree node whose tag Id matches. Nothing else in the tree or in
        /// m_checkedObjects is touched.
        /// </summary>
        public void RemoveServer(SqlObjectInfo info)
        {
            var node = RootNodes.FirstOrDefault(n =>
            {
                var tag = n.Tag as SqlObjectInfo;
                return tag != null && info.Id == tag.Id;
            });
            if (node != null)
            {
                RootNodes.Remove(node);
            }
        }

        /// <summary>
        /// Null when nothing has focus or when the focused node's tag is not a SqlObjectInfo.
        /// </summary>
        [Browsable(false)]
        public SqlObjectInfo FocusedObjectInfo
        {
            get { return FocusedNode?.Tag as SqlObjectInfo; }
        }

        /// <summary>
        /// A new path is built from the focused node on each read.
        /// </summary>
        [Browsable(false)]
        public SqlObjectPath FocusedObjectPath => new SqlObjectPath(FocusedNode);

        /// <summary>
        /// Walks up from the focused node to the first Server or Root ancestor, the focused node
        /// included. For example, an index goes to its table, then its database, then its server,
        /// and that server's info is returned. Returns null when nothing has focus.
        /// </summary>
        [Browsable(false)]
        public SqlObjectInfo FocusedServerInfo
        {
            get
            {
                var node = FocusedNode;
                while (node != null)
                {
                    var info = node.Tag as SqlObjectInfo;
                    if (info != null &&
                        (info.Type == SqlObjectType.Server || info.Type == SqlObjectType.Root))
                    {
                        return info;
                    }
                    node = node.ParentNode;
                }
                return null;
            }
        }

        /// <summary>
        /// Searches only under RootNode, so the root must be shown. The first server whose Name
        /// equals name by ordinal string equality wins; null if none matches.
        /// </summary>
        public SqlObjectInfo GetServerInfo(string name)
        {
            foreach (TreeListNode serverNode in RootNode.Nodes)
            {
                var serverInfo = serverNode.Tag as SqlObjectInfo;
                if (serverInfo.Name == name)
                {
                    return serverInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// When the root is shown, the setter replaces the root node's tag with a new Root info.
        /// The cell values already on the node are not changed here.
        /// </summary>
        public string RootNodeText
        {
            get { return m_rootNodeText; }
            set
            {
                m_rootNodeText = value;
                if (ShowRoot)
                {
                    Nodes[0].Tag = new SqlObjectInfo( SqlObjectType.Root , 0, null, m_rootNodeText, 0);
                }
            }
        }

        /// <summary>
        /// The value is computed from the nodes: true only when there is exactly one top-level node
        /// and its tag has type Root, which LoadTreeView creates. The setter stores nothing.
        /// </summary>
        public bool ShowRoot
        {
            get
            {
                if (Nodes.Count != 1)
                    return false;

                var info = Nodes[0].Tag as SqlObjectInfo;
                return info != null && info.Type == SqlObjectType.Root;
            }
            set
            {
            }
        }

        /// <summary>
        /// Null when the root is hidden. Several callers pass this on, and RefreshNodeAsync treats
        /// null as the top level.
        /// </summary>
        [Browsable(false)]
        public TreeListNode RootNode => ShowRoot ? Nodes[0] : null;

        /// <summary>
        /// Where server nodes live: the root's children when the root is shown, otherwise the
        /// top-level nodes.
        /// </summary>
        [Browsable(false)]
        public TreeListNodes RootNodes => ShowRoot ? Nodes[0].Nodes : Nodes;

        /// <summary>
        /// Loads children only for a node that has just been expanded and has none. The base
        /// handler runs after the load completes.
        /// </summary>
        protected override async void OnAfterChangeExpanded(TreeListNode node)
        {
            if (node.Expanded && node.Nodes.Count == 0)
            {
                await ExpandNodeAsync(node, false, ScanDensityType);
            }
            base.OnAfterChangeExpanded(node);
        }

        public async Task FullExpandNodeAsync(TreeListNode node, ScanDensity scanDensity)
        {
            await ExpandNodeAsync(node, true, scanDensity);
        }

        /// <summary>
        /// First syncs the node's children from the data store alone. If none are stored and the
        /// node is flagged HasChildren, it asks the management service to refresh, using the
        /// ScanDensityType property. Setting Expanded afterwards does not reload, because the node
        /// now has children. In recursive mode each child is handled the same way, one after
        /// another.
        /// </summary>
        private async Task ExpandNodeAsync(TreeListNode node,bool recursive, ScanDensity scanDensity)
        {
            // Runs the list-only load even when children are already loaded, so a full expand also
            // re-syncs nodes that were loaded before.
            await ExpandNodeAsync(node, CancellationToken.None);
            if (node.Nodes.Count == 0 && node.HasChildren)
            {
                await RefreshNodeAsync(node, ScanDensityType);
            }
            if (node.Nodes.Count > 0 && !node.Expanded)
            {
                node.Expanded = true;
            }
            if (recursive)
            {
                // Works on a snapshot, because the awaited loads rewrite node collections while
                // the loop is running.
                foreach (TreeListNode child in node.Nodes.ToArray())
                {
                    await ExpandNodeAsync(child, true, scanDensity);
                }
            }
        }
        /// <summary>
        /// Picks the strategy by the node's tag type and falls back to the root strategy when the
        /// node is null, untagged or of a type with no strategy. It only reads stored data and does
        /// not ask the management service to rescan.
        /// </summary>
        private Task ExpandNodeAsync(TreeListNode node, CancellationToken cancellationToken)
        {
            SqlObjectInfo info = node?.Tag as SqlObjectInfo;
            SqlObjectType type;
            if (info != null && m_refreshStrategies.ContainsKey(info.Type))
                type = info.Type;
            else
                type = SqlObjectType.Root;

            var refreshStrategy = m_refreshStrategies[type];
            return ExpandNodesAsync(node, refreshStrategy, cancellationToken);
        }

        /// <summary>
        /// A null node means RootNode, which is itself null when the root is hidden. The refresh
        /// key is the node when its tag type has a strategy, otherwise the control. If the task
        /// stored for that key reports Running, the method returns at once without waiting.
        /// Otherwise it starts a new refresh, stores it and awaits it.
        /// </summary>
        public async Task RefreshNodeAsync(TreeListNode node, ScanDensity scanDensity)
        {
            if (node == null)
                node = RootNode;
            object refreshingNode;
            SqlObjectInfo info = node?.Tag as SqlObjectInfo;
            SqlObjectType type;
            if (info != null && m_refreshStrategies.ContainsKey(info.Type))
            {
                type = info.Type;
                refreshingNode = node;
            }
            else
            {
                type = SqlObjectType.Root;
                refreshingNode = this;
            }

            var refershStrategy = m_refreshStrategies[type];
            Task refreshTask;
            if (!m_refreshTasks.TryGetValue(refreshingNode, out refreshTask) || refreshTask.Status != TaskStatus.Running)
            {
                Task task = RefreshNodesAsync(node, refershStrategy, CancellationToken.None, scanDensity);
                m_refreshTasks[refreshingNode] = task;
                await task;
            }
        }

        /// <summary>
        /// Shared wrapper for both load kinds. It clears the parent's LastError, shows the
        /// refreshing icon and runs loadTaskFunc with the parent Id, or -1 for the top level. On
        /// success the parent icon is computed after SyncNodes has updated its Fragmentation.
        /// Exceptions are caught and not rethrown: their message goes to LastError and the parent
        /// gets its fault icon, so callers cannot tell that a load failed.
        /// </summary>
        private async Task LoadNodesAsync(TreeListNode parentNode,
            RefreshStrategyBase strategy, CancellationToken cancellationToken,
            Func<int, Task> loadTaskFunc)
        {
            int imageIndex = -1;
            SqlObjectInfo parentInfo;
            int parentId;
            if (parentNode != null)
            {
                // The cast requires a non-null parent's Tag to be a SqlObjectInfo. It happens
                // before the try block, so a wrong tag throws to the caller.
                parentInfo = (SqlObjectInfo) parentNode.Tag;
                parentInfo.LastError = null;
                parentId = parentInfo.Id;
                parentNode.ImageIndex = parentNode.SelectImageIndex = REFRESHING_IMAGE_INDEX;
            }
            else
            {
                parentInfo = null;
                parentId = -1;
            }
            try
            {
                await loadTaskFunc(parentId);
                if (parentInfo != null)
                {
                    imageIndex = GetImageIndexByObject(parentInfo);
                }
            }
            catch (Exception exc)
            {
                // The message of the wrapped exception is what the cell tooltip later shows.
                Exception wrappedException = exc.WrapFrameworkException();
                if (parentInfo != null)
                {
                    parentInfo.LastError = wrappedException.Message;
                    imageIndex = GetFaultImageIndexByObject(parentInfo);
                }
            }
            finally
            {
                if (parentNode != null)
                {
                    // Runs on success and on failure, so the refreshing icon never stays.
                    // imageIndex stays -1 only when the icon lookup returns -1 for an unmapped
                    // type.
                    parentNode.ImageIndex = parentNode.SelectImageIndex = imageIndex;
                }
            }
        }
        /// <summary>
        /// Chooses plain, Medium or High by comparing fragmentation with the settings thresholds;
        /// the inner test repeats the outer one. With MediumFragmentationStart 30 and
        /// HighFragmentationStart 70, a table at 10 gets Table (8), at 50 TableMedium (9) and at 80
        /// TableHigh (10). A value equal to a threshold goes to the higher band.
        /// </summary>
        private int GetImageIndexByObject(SqlObjectInfo info)
        {
            Settings settings = Program.Services.Settings;
            switch (info.Type)
            {
                case SqlObjectType.Root:
                    return (int) ObjectTreeViewIconKeys.Workgroup;
                case SqlObjectType.Server:
                    if (info.Fragmentation >= settings.MediumFragmentationStart)
                    {
                        if (info.Fragmentation >=
                            settings.MediumFragmentationStart && info.Fragmentation < settings.HighFragmentationStart)
                        {
                            return (int) ObjectTreeViewIconKeys.ServerMedium;
                        }
                        return (int) ObjectTreeViewIconKeys.ServerHigh;
                    }
                    return (int) ObjectTreeViewIconKeys.Server;
                case SqlObjectType.Database:
                    // An offline database takes the offline icon before fragmentation is looked
                    // at.
                    if (info.DatabaseState == DatabaseState.Offline)
                        return (int)ObjectTreeViewIconKeys.DatabaseOffline;
                    if (info.Fragmentation >= settings.MediumFragmentationStart)
                    {
                        if (info.Fragmentation >=
                            settings.MediumFragmentationStart && info.Fragmentation < settings.HighFragmentationStart)
                        {
                            return (int) ObjectTreeViewIconKeys.DatabaseMedium;
                        }
                        return (int) ObjectTreeViewIconKeys.DatabaseHigh;
                    }
                    return (int) ObjectTreeViewIconKeys.Database;
                case SqlObjectType.Table:
                    if (info.Fragmentation >= settings.MediumFragmentationStart)
                    {
                        if (info.Fragmentation >=
                            settings.MediumFragmentationStart && info.Fragmentation < settings.HighFragmentationStart)
                        {
                            return (int) ObjectTreeViewIconKeys.TableMedium;
                        }
                        return (int) ObjectTreeViewIconKeys.TableHigh;
                    }
                    return (int) ObjectTreeViewIconKeys.Table;
                case SqlObjectType.Index:
                    // Names starting with "PK" (case-sensitive) take the primary key icons
                    // whatever their IndexType. Other indexes go by type below, and types not
                    // listed there fall through to the plain index icons.
                    if (info.Name.StartsWith("PK"))
                    {
                        if (info.Fragmentation >= settings.MediumFragmentationStart)
                        {
                            if (info.Fragmentation >=
                                settings.MediumFragmentationStart &&
                                info.Fragmentation < settings.HighFragmentationStart)
                            {
                                return (int) ObjectTreeViewIconKeys.PrimaryKeyMedium;
                            }
                            return (int) ObjectTreeViewIconKeys.PrimaryKeyHigh;
                        }
                        return (int) ObjectTreeViewIconKeys.PrimaryKey;
                    }
                    switch (info.IndexType)
                    {
                        case IndexType.Clustered:
                            if (info.Fragmentation >= settings.MediumFragmentationStart)
                            {
                                if (info.Fragmentation >=
                                    settings.MediumFragmentationStart &&
                                    info.Fragmentation < settings.HighFragmentationStart)
                                {
                                    return (int) ObjectTreeViewIconKeys.IndexClusteredMedium;
                                }
                                return (int) ObjectTreeViewIconKeys.IndexClusteredHigh;
                            }
                            return (int) ObjectTreeViewIconKeys.IndexClustered;
                        case IndexType.ClusteredColumnstoreIndex:
                            if (info.Fragmentation >= settings.MediumFragmentationStart)
                            {
                                if (info.Fragmentation >=
                                    settings.MediumFragmentationStart &&
                                    info.Fragmentation < settings.HighFragmentationStart)
                                {
                                    return (int) ObjectTreeViewIconKeys.ColumnstoreClusteredMedium;
                                }
                                return (int) ObjectTreeViewIconKeys.ColumnstoreClusteredHigh;
                            }
                            return (int) ObjectTreeViewIconKeys.ColumnstoreClustered;
                        case IndexType.NonclusteredColumnstoreIndex:
                            if (info.Fragmentation >= settings.MediumFragmentationStart)
                            {
                                if (info.Fragmentation >=
                                    settings.MediumFragmentationStart &&
                                    info.Fragmentation < settings.HighFragmentationStart)
                                {
                                    return (int) ObjectTreeViewIconKeys.ColumnstoreMedium;
                                }
                                return (int) ObjectTreeViewIconKeys.ColumnstoreHigh;
                            }
                            return (int) ObjectTreeViewIconKeys.Columnstore;
                    }

                    if (info.Fragmentation >= settings.MediumFragmentationStart)
                    {
                        if (info.Fragmentation >=
                            settings.MediumFragmentationStart && info.Fragmentation < settings.HighFragmentationStart)
                        {
                            return (int) ObjectTreeViewIconKeys.IndexMedium;
                        }
                        return (int) ObjectTreeViewIconKeys.IndexHigh;
                    }
                    return (int) ObjectTreeViewIconKeys.Index;
                // -1 means no image.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Icon shown after a failed load. Root keeps its normal icon and a database shows the
        /// offline image. A clustered index gets IndexHigh, and any other index gets
        /// PrimaryKeyHigh.
        /// </summary>
        private int GetFaultImageIndexByObject(SqlObjectInfo info)
        {
            switch (info.Type)
            {
                case SqlObjectType.Root:
                    return (int)ObjectTreeViewIconKeys.Workgroup;
                case SqlObjectType.Server:
                    return (int) ObjectTreeViewIconKeys.ServerHigh;
                case SqlObjectType.Database:
                    return (int) ObjectTreeViewIconKeys.DatabaseOffline;
                case SqlObjectType.Table:
                    return (int) ObjectTreeViewIconKeys.TableHigh;
                case SqlObjectType.Index:
                    if (info.IndexType == IndexType.Clustered)
                    {
                        return (int) ObjectTreeViewIconKeys.IndexHigh;
                    }
                    return (int) ObjectTreeViewIconKeys.PrimaryKeyHigh;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The node's Tag must be a SqlObjectInfo. Nothing changes unless the new value differs
        /// exactly from the stored double. Visibility is not recomputed here, so the threshold
        /// filter applies only on the next sync.
        /// </summary>
        public void UpdateNodeIcon(TreeListNode node, double fragmentation)
        {
            var info = node.Tag as SqlObjectInfo;
            if (info.Fragmentation != fragmentation)
            {
                BeginUpdate();
                info.Fragmentation = fragmentation;
                node.ImageIndex = node.SelectImageIndex = GetImageIndexByObject(info);
                EndUpdate();
            }
        }
        /// <summary>
        /// A list-only load: children are read from the data store and synced, with no
        /// management-service rescan. The context is disposed before SyncNodes runs.
        /// </summary>
        private async Task ExpandNodesAsync(TreeListNode parentNode,
            RefreshStrategyBase strategy, CancellationToken cancellationToken)
        {
            await LoadNodesAsync(parentNode, strategy, cancellationToken, async parentId =>
            {
                //refresh current node
                IEnumerable<SqlObjectInfo> objectsResult;
                using (var db = m_dataContextFactory.Create())
                {
                    //populate children
                    objectsResult = await strategy.ListObjectsAsync(db, parentId, cancellationToken);

                }
                
                //sync nodes
                SyncNodes(parentNode, objectsResult,
                    strategy.NodeMayHaveChildren);
            });
        }

        /// <summary>
        /// Asks the management service to refresh the level below parentId, then reads the stored
        /// children and syncs them. A failure in either step ends inside LoadNodesAsync before
        /// SyncNodes runs, so the existing children are left as they were.
        /// </summary>
        private async Task RefreshNodesAsync(TreeListNode parentNode,
          RefreshStrategyBase strategy, CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            await LoadNodesAsync(parentNode, strategy, cancellationToken, async parentId =>
            {
                //refresh at management service
                using (var ms = m_managementServiceFactory.Create())
                {
                    await strategy.RefreshAtManagementServiceAsync(ms, parentId, scanDensity);
                }

                IEnumerable<SqlObjectInfo> objectsResult;
                //refresh current node
                using (var db = m_dataContextFactory.Create())
                {
                    //populate children
                    objectsResult = await strategy.ListObjectsAsync(db, parentId, cancellationToken);

                }

                //sync nodes
                SyncNodes(parentNode, objectsResult,
                    strategy.NodeMayHaveChildren);
            });
        }

        /// <summary>
        /// With a null parent it syncs the top level through RootNodes. Besides matching by Id, it
        /// sets the parent's Fragmentation to the largest child value and removes the old children
        /// whose Ids were not returned. Each existing child must have a SqlObjectInfo tag, and
        /// their Ids must be distinct, or ToDictionary throws. If the fetched objects repeat an Id,
        /// the second one is added as a new node because the first already took the match.
        /// </summary>
        private void SyncNodes(TreeListNode parentNode,
            IEnumerable<SqlObjectInfo> objects, bool mayHaveChildren)
        {
            TreeListNodes nodes = parentNode?.Nodes ?? RootNodes;
            lock (nodes.SyncRoot)
            {
                // Existing children are matched to fresh objects by Id. Matched nodes are kept and
                // get the new tag, values, icon and visibility, so their expansion and check state
                // survive a refresh.
                var oldNodes = nodes.ToDictionary(n => ((SqlObjectInfo)n.Tag).Id, n => n);
                BeginUpdate();
                foreach (var info in objects)
                {
                    TreeListNode node;
                    if (oldNodes.TryGetValue(info.Id, out node))
                    {
                        node.Tag = info;
                        // Only the first three values are used, because InitColumns creates three
                        // columns.
                        var values = ((IEnumerable<object>)info).ToArray();
                        for (int i = 0; i < values.Length && i < Columns.Count; i++)
                        {
                            node.SetValue(i, values[i]);
                        }
                        node.ImageIndex = node.SelectImageIndex = GetImageIndexByObject(info);
                        // Recomputed with the current thresholds, so a refresh is what applies a
                        // threshold change to existing nodes.
                        node.Visible = IsVisibleByThreshold(info);
                        oldNodes.Remove(info.Id);
                    }
                    else
                    {
                        if (parentNode != null)
                        {
                            // Under a parent flagged without children, new objects are dropped,
                            // but matched nodes are still updated. At the top level new objects
                            // are always added.
                            if (parentNode.HasChildren)
                            {
                                AddNode(parentNode, info, mayHaveChildren);
                            }
                        }
                        else
                        {
                            AddNode(parentNode, info, mayHaveChildren);
                        }

                    }
                }

                // For example, children at 12.5, 40 and 3 give the parent 40. No children give 0,
                // because Max on an empty sequence would throw.
                double max = 0;
                //change fragmentation values for parent
                if (objects.Count() != 0)
                {
                    max = objects.Max(i => i.Fragmentation);
                }
                if (parentNode != null)
                {
                    var info = parentNode.Tag as SqlObjectInfo;
                    // Only the value changes here. LoadNodesAsync picks the parent's icon from it
                    // after this method returns.
                    if (info != null && info.Fragmentation != max)
                    {
                        info.Fragmentation = max;
                    }
                }
                // Removed after the loop, so only Ids missing from the fetched objects are
                // dropped.
                foreach (var node in oldNodes)
                {
                    nodes.Remove(node.Value);
                }
                EndUpdate();
            }
        }

        /// <summary>
        /// Only stores the switches and thresholds. Nodes that already exist keep their Visible
        /// state until SyncNodes or AddNode runs for them.
        /// </summary>
        public void ChangeThreshold(bool high, bool med, bool low, int settingsHigh, int settingMedium)
        {
            m_high = high;
            m_med = med;
            m_low = low;
            m_settingsHigh = settingsHigh;
            m_settingsMedium = settingMedium;
        }

        // Root and server nodes are always visible; any other node is shown if any enabled band
        // contains it. Bands: high is >= m_settingsHigh, medium is [m_settingsMedium,
        // m_settingsHigh), low is < m_settingsMedium. For example, with thresholds 30 and 70, a
        // value of 50 is visible only when m_med is set.
        private bool IsVisibleByThreshold(SqlObjectInfo info)
        {
            if (info.Type == SqlObjectType.Root || info.Type == SqlObjectType.Server) return true;
            return (m_high && info.Fragmentation >= m_settingsHigh)
                || (m_med && info.Fragmentation < m_settingsHigh && info.Fragmentation >= m_settingsMedium)
                || (m_low && info.Fragmentation < m_settingsMedium);
        }

        /// <summary>
        /// Creates the node with its values, tag, HasChildren flag and icon. The check state comes
        /// from a checked parent or else from the cached paths, and the threshold filter is applied
        /// last.
        /// </summary>
        private TreeListNode AddNode(TreeListNode parentNode, SqlObjectInfo sqlObject, bool nodeHasChildren)
        {
            var node = AppendNode(((IEnumerable<object>)sqlObject).ToArray(), parentNode);
            node.Tag = sqlObject;
            node.HasChildren = nodeHasChildren;
            node.ImageIndex = node.SelectImageIndex = GetImageIndexByObject(sqlObject);

            // Prevent specific logic of OnAfterCheckNode and OnBeforeCheckNode events
            // like node checking validation, showing the confirmation dialog
            if (OptionsView.ShowCheckBoxes)
            {
                // A node created under a checked parent starts checked. For example, loading the
                // tables of a checked database checks every table.
                if (parentNode != null && parentNode.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    node.CheckState = System.Windows.Forms.CheckState.Checked;
                }
                else if (m_checkedObjects.Count > 0)
                {
                    // Cached paths are tried in list order and the first hit decides. An exact
                    // match gives Checked, and a node that is an ancestor of a cached path gives
                    // Indeterminate.
                    var nodePath = new SqlObjectPath(node);
                    foreach (var checkedObject in m_checkedObjects)
                    {
                        if (nodePath.Equals(checkedObject))
                        {
                            node.CheckState = System.Windows.Forms.CheckState.Checked;
                            break;
                        }
                        
                        if (nodePath.IsParentOf(checkedObject))
                        {
                            node.CheckState = System.Windows.Forms.CheckState.Indeterminate;
                            break;
                        }
                    }
                }
            }
            
            node.Visible = IsVisibleByThreshold(sqlObject);
            return node;
        }

        /// <summary>
        /// Gets and sets checked objects
        /// </summary>
        /// <remarks>
        /// Removes objects that are children of the items in the setter
        /// collection from the getter collection.
        /// Retrieves checked objects that are currently not visible
        /// and adds them to the getter collection.
        /// If any of the objects in the setter collection doesn't exist,
        /// it'll get checkbox disappeared because of the current visible server filter.
        /// Which would be a lost of state, and that's the reason for the use of the local cache.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<SqlObjectPath> CheckedObjectPaths
        {
            // Sorting by Level puts ancestors before descendants. A checked node is kept only when
            // none of its ancestors is already kept, so a checked database with checked tables
            // gives just the database path. Next, each cached path is added unless a kept path is
            // its parent or the nearest loaded node on it is unchecked.
            get
            {
                List<TreeListNode> allCheckedNodes = GetAllCheckedNodes();
                var leafNodes = new List<TreeListNode>(allCheckedNodes.Count);
                //the leaf node is an isolated vertex at its lowest level in the checked nodes tree
                //by traversing down the bottom closest nodes we can build the proper leaf nodes tree collection 
                foreach (var node in allCheckedNodes.OrderBy(n => n.Level))
                {
                    var parentNode = node.ParentNode;
                    bool areAllParentsChecked = false;
                    while (parentNode != null)
                    {
                        if (leafNodes.Contains(parentNode))
                        {
                            areAllParentsChecked = true;
                            break;
                        }
                        parentNode = parentNode.ParentNode;
                    }

                    if (!areAllParentsChecked)
                    {
                        leafNodes.Add(node);
                    }
                }
                List<SqlObjectPath> newCheckedObjects =
                    leafNodes.Select(n => new SqlObjectPath(n) { Info = n.Tag as SqlObjectInfo }).ToList();
                foreach (var inputObject in m_checkedObjects)
                {
                    if (newCheckedObjects.Any(p => p.IsParentOf(inputObject))) continue;
                    // Returns the node for the path or its deepest loaded ancestor. Null means not
                    // even the server is loaded, so the cached path is kept.
                    TreeListNode node = FindNodeOrClosestParentNodeByPath(inputObject);
                    // An Unchecked node here means the user cleared that object or an ancestor of
                    // it, so the cached entry is dropped. Checked and Indeterminate nodes keep it.
                    if (node != null && node.CheckState == System.Windows.Forms.CheckState.Unchecked) {
                        continue;
                    }

                    //If the node is not found, it'll get checkbox disappeared because of
                    //the current visible server filter. Which would be a lost of state.
                    //So, that's why we need the local cache, to hold items invisible to the user.
                    newCheckedObjects.Add(inputObject);
                }

                return newCheckedObjects;
            }
            // Allowed only while no nodes are loaded, because AddNode applies the cache only as
            // nodes are created. Otherwise it logs and throws InvalidOperationException. The new
            // paths replace the previous cache.
            set
            {
                if (RootNodes.Count > 0)
                {
                    string message = Resources.CantAssignCheckedObjects;
                    Logger.Error(message);
                    throw new InvalidOperationException(message);
                }
                m_checkedObjects.Clear();
                m_checkedObjects.AddRange(value);
            }
        }

        /// <summary>
        /// Walks the path's ids from RootNodes downward, comparing each with the nodes' SqlId
        /// through object.Equals, and stops at the first miss. For a server, database and table
        /// path whose table is not loaded, it returns the database node. Server nodes carry the
        /// server name as SqlId.
        /// </summary>
        private TreeListNode FindNodeOrClosestParentNodeByPath(SqlObjectPath path)
        {
            TreeListNode foundNode = null;
            TreeListNodes nodes = RootNodes;
            foreach (object id in path)
            {
                TreeListNode currentNode = nodes.FirstOrDefault(
                    n => n.Tag is SqlObjectInfo info && object.Equals(info.SqlId, id));
                if (currentNode == null)
                {
                    break;
                }

                foundNode = currentNode;
                nodes = foundNode.Nodes;
            }

            return foundNode;
        }

        /// <summary>
        /// Clears every node and adds a single Root node with Id -1, flagged as having children.
        /// ShowRoot then becomes true, and servers load when the root is expanded. The checked-path
        /// cache is kept.
        /// </summary>
        public void LoadTreeView()
        {
            BeginUpdate();
            Nodes.Clear();
            AddNode(null, new SqlObjectInfo(SqlObjectType.Root, -1, null, m_rootNodeText, 0), true);
            EndUpdate();
        }

        private void ObjectTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right-button branch below uses hitInfo.Node after checking the hit type.
            // Any other button focuses the node when something other than blank space was hit.
            TreeListHitInfo hitInfo = ((TreeList)sender).CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                // A right-click on blank space clears focus, so the menu offers only the general
                // commands.
                if (hitInfo.HitInfoType == HitInfoType.Empty)
                {
                    m_clickPosition = MouseClickPosition.Empty;
                    FocusedNode = null;
                    return;
                }
                // A right-click on a node whose tag is not a SqlObjectInfo leaves both
                // m_clickPosition and focus as they were.
                if (hitInfo.Node.Tag != null && hitInfo.Node.Tag is SqlObjectInfo objInfo)
                {
                    if (objInfo.Type == SqlObjectType.Root)
                    {
                        m_clickPosition = MouseClickPosition.Root;
                        FocusedNode = hitInfo.Node;
                        return;
                    }
                    if (objInfo.Type == SqlObjectType.Server)
                    {
                        m_clickPosition = MouseClickPosition.Server;
                        FocusedNode = hitInfo.Node;
                        return;
                    }
                    if (objInfo.Type == SqlObjectType.Database)
                    {
                        m_clickPosition = MouseClickPosition.Database;
                        FocusedNode = hitInfo.Node;
                        return;
                    }
                    if (objInfo.Type == SqlObjectType.Table)
                    {
                        m_clickPosition = MouseClickPosition.Table;
                        FocusedNode = hitInfo.Node;
                        return;
                    }
                    if (objInfo.Type == SqlObjectType.Index)
                    {
                        m_clickPosition = MouseClickPosition.Index;
                        FocusedNode = hitInfo.Node;
                        return;
                    }

                    // Types outside the five handled ones are treated like blank space.
                    m_clickPosition = MouseClickPosition.Empty;
                    FocusedNode = null;
                    return;
                }
            }
            else
            {
                if(hitInfo.HitInfoType != HitInfoType.Empty)
                    FocusedNode = hitInfo.Node;
            }
        }

        /// <summary>
        /// Rebuilds the server menu before each display from the stored click kind. The second
        /// argument true starts a new item group. Blank space gets Add server and Refresh. Root and
        /// server nodes get the full command set, with Add replaced by Edit on a server. Databases
        /// and tables drop the server commands. Indexes, the last branch, also drop the expand and
        /// collapse group, because index nodes are created without children.
        /// </summary>
        private void popupMenu1_BeforePopup(object sender, CancelEventArgs e)
        {
            if(!crdState)
            {
                popupMenu1.BeginUpdate();
                popupMenu1.ItemLinks.Clear();
                popupMenu1.EndUpdate();
                return;
            }

            popupMenu1.BeginUpdate();
            popupMenu1.ItemLinks.Clear();


            if (m_clickPosition == MouseClickPosition.Empty)
            {
                popupMenu1.ItemLinks.Add(btnAddServer);
                popupMenu1.ItemLinks.Add(btnRefresh, true);
            }
            else if (m_clickPosition == MouseClickPosition.Root)
            {
                popupMenu1.ItemLinks.Add(btnAddServer);
                popupMenu1.ItemLinks.Add(btnRemoveServer);
                popupMenu1.ItemLinks.Add(btnAnalyzeFast, true);
                popupMenu1.ItemLinks.Add(btnAnalyzeDeep);
                popupMenu1.ItemLinks.Add(btnReorganize);
                popupMenu1.ItemLinks.Add(btnRebuild);
                popupMenu1.ItemLinks.Add(btnRebuildOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOffline);
                popupMenu1.ItemLinks.Add(btnRefresh, true);
                popupMenu1.ItemLinks.Add(btnExpand,true);
                popupMenu1.ItemLinks.Add(btnExpandAll);
                popupMenu1.ItemLinks.Add(btnCollapse);
                popupMenu1.ItemLinks.Add(btnCollapseAll);
            }
            else if (m_clickPosition == MouseClickPosition.Server)
            {
                popupMenu1.ItemLinks.Add(btnEditServer);
                popupMenu1.ItemLinks.Add(btnRemoveServer);
                popupMenu1.ItemLinks.Add(btnAnalyzeFast, true);
                popupMenu1.ItemLinks.Add(btnAnalyzeDeep);
                popupMenu1.ItemLinks.Add(btnReorganize);
                popupMenu1.ItemLinks.Add(btnRebuild);
                popupMenu1.ItemLinks.Add(btnRebuildOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOffline);
                popupMenu1.ItemLinks.Add(btnRefresh, true);
                popupMenu1.ItemLinks.Add(btnExpand, true);
                popupMenu1.ItemLinks.Add(btnExpandAll);
                popupMenu1.ItemLinks.Add(btnCollapse);
                popupMenu1.ItemLinks.Add(btnCollapseAll);
            }
            else if (m_clickPosition == MouseClickPosition.Database || m_clickPosition == MouseClickPosition.Table)
            {
                popupMenu1.ItemLinks.Add(btnAnalyzeFast);
                popupMenu1.ItemLinks.Add(btnAnalyzeDeep);
                popupMenu1.ItemLinks.Add(btnReorganize);
                popupMenu1.ItemLinks.Add(btnRebuild);
                popupMenu1.ItemLinks.Add(btnRebuildOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOffline);
                popupMenu1.ItemLinks.Add(btnRefresh, true);
                popupMenu1.ItemLinks.Add(btnExpand, true);
                popupMenu1.ItemLinks.Add(btnExpandAll);
                popupMenu1.ItemLinks.Add(btnCollapse);
                popupMenu1.ItemLinks.Add(btnCollapseAll);
            }
            else
            {
                popupMenu1.ItemLinks.Add(btnAnalyzeFast);
                popupMenu1.ItemLinks.Add(btnAnalyzeDeep);
                popupMenu1.ItemLinks.Add(btnReorganize);
                popupMenu1.ItemLinks.Add(btnRebuild);
                popupMenu1.ItemLinks.Add(btnRebuildOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOnline);
                popupMenu1.ItemLinks.Add(btnFillFactorOffline);
                popupMenu1.ItemLinks.Add(btnRefresh, true);
            }
            popupMenu1.EndUpdate();
        }

        /// <summary>
        /// Starting list of every server-menu item. popupMenu1_BeforePopup replaces it before the
        /// menu is first shown.
        /// </summary>
        private void InitPopup()
        {
            popupMenu1.ItemLinks.Add(btnAddServer);
            popupMenu1.ItemLinks.Add(btnEditServer);
            popupMenu1.ItemLinks.Add(btnRemoveServer);
            popupMenu1.ItemLinks.Add(btnAnalyzeFast, true);
            popupMenu1.ItemLinks.Add(btnAnalyzeDeep);
            popupMenu1.ItemLinks.Add(btnReorganize);
            popupMenu1.ItemLinks.Add(btnRebuild);
            popupMenu1.ItemLinks.Add(btnRebuildOnline);
            popupMenu1.ItemLinks.Add(btnFillFactorOnline);
            popupMenu1.ItemLinks.Add(btnFillFactorOffline);
            popupMenu1.ItemLinks.Add(btnRefresh, true);
            popupMenu1.ItemLinks.Add(btnExpand, true);
            popupMenu1.ItemLinks.Add(btnExpandAll);
            popupMenu1.ItemLinks.Add(btnCollapse);
            popupMenu1.ItemLinks.Add(btnCollapseAll);
        }

        private void btnSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Changes only the selected nodes. Nodes that are not selected keep their check state.
        /// </summary>
        private void btnCheckSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (TreeListNode node in Selection)
            {
                SetNodeCheckState(node, System.Windows.Forms.CheckState.Checked);
            }
        }

        private void btnUncheckSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            foreach (TreeListNode node in Selection)
            {
                SetNodeCheckState(node, System.Windows.Forms.CheckState.Unchecked);
            }
        }

        private void btnCheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckAll();
        }

        private void btnUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            UncheckAll();
        }

        /// <summary>
        /// Switches the right-click menu to the check-oriented menu. ForceInitialize makes the bar
        /// manager apply the change now. SetServersPopup switches back.
        /// </summary>
        public void SetPolicyTargetsPopup()
        {
            barManager1.SetPopupContextMenu(this, popupMenuPolicyTargets);
            barManager1.ForceInitialize();
        }

        public void SetServersPopup()
        {
            barManager1.SetPopupContextMenu(this, popupMenu1);
            barManager1.ForceInitialize();
        }
        /// <summary>
        /// The check-selected and uncheck-selected items appear only while some nodes are selected.
        /// The expand and collapse items are always added.
        /// </summary>
        private void popupMenuPolicyTargets_BeforePopup(object sender, CancelEventArgs e)
        {
            popupMenuPolicyTargets.BeginUpdate();
            popupMenuPolicyTargets.ItemLinks.Clear();
            popupMenuPolicyTargets.ItemLinks.Add(btnSelectAll);
            if (Selection.Count != 0)
            {
                popupMenuPolicyTargets.ItemLinks.Add(btnCheckSelected, true);
                popupMenuPolicyTargets.ItemLinks.Add(btnUncheckSelected);
            }
            popupMenuPolicyTargets.ItemLinks.Add(btnCheckAll, true);
            popupMenuPolicyTargets.ItemLinks.Add(btnUncheckAll);
            popupMenuPolicyTargets.ItemLinks.Add(btnExpand, true);
            popupMenuPolicyTargets.ItemLinks.Add(btnExpandAll);
            popupMenuPolicyTargets.ItemLinks.Add(btnCollapse);
            popupMenuPolicyTargets.ItemLinks.Add(btnCollapseAll);
            popupMenuPolicyTargets.EndUpdate();
        }

        /// <summary>
        /// Creates the components and wires the select and check buttons and both menus'
        /// BeforePopup handlers. The images it loads from the resource stream are replaced by
        /// SetIcons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectTreeView));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.ObjectTreeViewToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnAddServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnAnalyzeFast = new DevExpress.XtraBars.BarButtonItem();
            this.btnAnalyzeDeep = new DevExpress.XtraBars.BarButtonItem();
            this.btnReorganize = new DevExpress.XtraBars.BarButtonItem();
            this.btnRebuild = new DevExpress.XtraBars.BarButtonItem();
            this.btnRebuildOnline = new DevExpress.XtraBars.BarButtonItem();
            this.btnFillFactorOnline = new DevExpress.XtraBars.BarButtonItem();
            this.btnFillFactorOffline = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpand = new DevExpress.XtraBars.BarButtonItem();
            this.btnExpandAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnCollapse = new DevExpress.XtraBars.BarButtonItem();
            this.btnCollapseAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnCheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnUncheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuPolicyTargets = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolicyTargets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddServer,
            this.btnEditServer,
            this.btnRemoveServer,
            this.btnAnalyzeFast,
            this.btnAnalyzeDeep,
            this.btnReorganize,
            this.btnRebuild,
            this.btnRebuildOnline,
            this.btnFillFactorOnline,
            this.btnFillFactorOffline,
            this.btnRefresh,
            this.btnExpand,
            this.btnExpandAll,
            this.btnCollapse,
            this.btnCollapseAll,
            this.btnSelectAll,
            this.btnCheckSelected,
            this.btnUncheckSelected,
            this.btnCheckAll,
            this.btnUncheckAll});
            this.barManager1.MaxItemId = 20;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(400, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 200);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(400, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 200);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(400, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 200);
            // 
            // btnAddServer
            // 
            this.btnAddServer.Caption = "Add server";
            this.btnAddServer.Id = 0;
            this.btnAddServer.Name = "btnAddServer";
            // 
            // btnEditServer
            // 
            this.btnEditServer.Caption = "Edit connection";
            this.btnEditServer.Id = 1;
            this.btnEditServer.Name = "btnEditServer";
            // 
            // btnRemoveServer
            // 
            this.btnRemoveServer.Caption = "Remove server";
            this.btnRemoveServer.Id = 2;
            this.btnRemoveServer.Name = "btnRemoveServer";
            // 
            // btnAnalyzeFast
            // 
            this.btnAnalyzeFast.Caption = "Analyze (fast)";
            this.btnAnalyzeFast.Id = 3;
            this.btnAnalyzeFast.Name = "btnAnalyzeFast";
            // 
            // btnAnalyzeDeep
            // 
            this.btnAnalyzeDeep.Caption = "Analyze (deep)";
            this.btnAnalyzeDeep.Id = 4;
            this.btnAnalyzeDeep.Name = "btnAnalyzeDeep";
            // 
            // btnReorganize
            // 
            this.btnReorganize.Caption = "Reorganize";
            this.btnReorganize.Id = 5;
            this.btnReorganize.Name = "btnReorganize";
            // 
            // btnRebuild
            // 
            this.btnRebuild.Caption = "Rebuild";
            this.btnRebuild.Id = 6;
            this.btnRebuild.Name = "btnRebuild";
            // 
            // btnRebuildOnline
            // 
            this.btnRebuildOnline.Caption = "Rebuild online";
            this.btnRebuildOnline.Id = 7;
            this.btnRebuildOnline.Name = "btnRebuildOnline";
            // 
            // btnFillFactorOnline
            // 
            this.btnFillFactorOnline.Caption = "Rebuild online with fill factor";
            this.btnFillFactorOnline.Id = 20;
            this.btnFillFactorOnline.Name = "btnFillFactorOnline";
            // 
            // btnFillFactorOffline
            // 
            this.btnFillFactorOffline.Caption = "Rebuild offline with fill factor";
            this.btnFillFactorOffline.Id = 21;
            this.btnFillFactorOffline.Name = "btnFillFactorOnline";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 8;
            this.btnRefresh.Name = "btnRefresh";
            // 
            // btnExpand
            // 
            this.btnExpand.Caption = "Expand";
            this.btnExpand.Id = 10;
            this.btnExpand.Name = "btnExpand";
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Caption = "Expand all";
            this.btnExpandAll.Id = 11;
            this.btnExpandAll.Name = "btnExpandAll";
            // 
            // btnCollapse
            // 
            this.btnCollapse.Caption = "Collapse";
            this.btnCollapse.Id = 12;
            this.btnCollapse.Name = "btnCollapse";
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Caption = "Collapse all";
            this.btnCollapseAll.Id = 13;
            this.btnCollapseAll.Name = "btnCollapseAll";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Caption = "Select all";
            this.btnSelectAll.Id = 14;
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectAll_ItemClick);
            // 
            // btnCheckSelected
            // 
            this.btnCheckSelected.Caption = "Check selected";
            this.btnCheckSelected.Id = 15;
            this.btnCheckSelected.Name = "btnCheckSelected";
            this.btnCheckSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCheckSelected_ItemClick);
            // 
            // btnUncheckSelected
            // 
            this.btnUncheckSelected.Caption = "Uncheck selected";
            this.btnUncheckSelected.Id = 17;
            this.btnUncheckSelected.Name = "btnUncheckSelected";
            this.btnUncheckSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUncheckSelected_ItemClick);
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Caption = "Check all";
            this.btnCheckAll.Id = 18;
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCheckAll_ItemClick);
            // 
            // btnUncheckAll
            // 
            this.btnUncheckAll.Caption = "Uncheck all";
            this.btnUncheckAll.Id = 19;
            this.btnUncheckAll.Name = "btnUncheckAll";
            this.btnUncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUncheckAll_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu1_BeforePopup);
            // 
            // popupMenuPolicyTargets
            // 
            this.popupMenuPolicyTargets.Manager = this.barManager1;
            this.popupMenuPolicyTargets.Name = "popupMenuPolicyTargets";
            this.popupMenuPolicyTargets.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenuPolicyTargets_BeforePopup);
            // 
            // ObjectTreeView
            // 
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.SelectImageList = this.imageCollection1;
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuPolicyTargets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One instance per parent type. RefreshAtManagementServiceAsync asks the management
        /// service to refresh the level under parentId. ListObjectsAsync reads that level from a
        /// data context. NodeMayHaveChildren sets HasChildren on the nodes created from the list.
        /// </summary>
        private abstract class RefreshStrategyBase
        {
            public abstract Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity);

            public abstract Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken);

            public abstract bool NodeMayHaveChildren { get; }
            
        }

        /// <summary>
        /// Used when an index node itself is refreshed. The list holds only the index whose Id
        /// equals parentId. Index nodes are created without children, so SyncNodes adds nothing
        /// under the node but still sets its Fragmentation from that index.
        /// </summary>
        private class RefreshIndexStrategy : RefreshStrategyBase
        {
            public override Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity)
            {
                return managementService.RefreshIndexAsync(parentId, scanDensity);
            }

            public override async Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken)
            {
                return (await db.Indices
                    .Where(i => i.Id == parentId)
                    .ToArrayAsync()).Select(s => new SqlObjectInfo(SqlObjectType.Index, s.Id, s.SqlId, s.Name, s.Fragmentation, s.IndexType));
            }

            public override bool NodeMayHaveChildren => false;
        }

        /// <summary>
        /// Lists the table's indexes by TableId in name order, fetching only the needed columns
        /// before building SqlObjectInfo objects.
        /// </summary>
        private class RefreshTableStrategy : RefreshStrategyBase
        {
            public override Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity)
            {
                return managementService.RefreshIndicesAsync(parentId, scanDensity);
            }

            public override async Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken)
            {
                return (await db.Indices
                    .Where(d => d.TableId == parentId).Select(x => new
                        {x.Id, x.SqlId, x.Name, x.Fragmentation, x.IndexType})
                    .OrderBy(x => x.Name)
                    .ToArrayAsync(cancellationToken)).Select(s => new SqlObjectInfo(SqlObjectType.Index, s.Id, s.SqlId, s.Name, s.Fragmentation, s.IndexType));
            }

            public override bool NodeMayHaveChildren => false;
        }

        /// <summary>
        /// A table's fragmentation is the largest among its indexes. The cast to double? makes a
        /// table with no indexes give null, turned into 0, instead of throwing. For example,
        /// indexes at 5 and 62 give 62.
        /// </summary>
        private class RefreshDatabaseStrategy : RefreshStrategyBase
        {
            public override Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity)
            {
                return managementService.RefreshTablesAsync(scanDensity, parentId, false);
            }

            public override async Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken)
            {
                return (await db.Tables.Where(d => d.DatabaseId == parentId).
                    Select(x => new
                    {
                        x.Id, x.SqlId, x.Name,x.Indices
                    }).OrderBy(x => x.Name).ToArrayAsync(cancellationToken)).
                    Select(s => new SqlObjectInfo(SqlObjectType.Table, s.Id, s.SqlId, s.Name, (s.Indices.Max(c => (double?)c.Fragmentation) ?? 0)));
            }

            public override bool NodeMayHaveChildren => true;
        }

        /// <summary>
        /// Refreshes the server first, then its databases, one after the other.
        /// </summary>
        private class RefreshServerStrategy : RefreshStrategyBase
        {
            public override async Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity)
            {
                await managementService.RefreshServerAsync(parentId, false, scanDensity);
                await managementService.RefreshDatabasesAsync(parentId, false, scanDensity);
            }

            public override async Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken)
            {
                // Read from stored settings with bool.TryParse and defaulting to false. When
                // false, system databases are filtered out after all of the server's databases
                // have been fetched.
                bool showSystemDatabases =
                    await db.Settings.TryGetValueAsync("ShowSystemDatabases",
                        bool.TryParse, false, cancellationToken);

                // Each database's fragmentation is the largest over indexes of its tables, or 0 if
                // it has none. It is queried per database while ToList runs, so before the context
                // is disposed.
                var databases = (from d in (await db.Databases
                                .Where(d => d.ServerId == parentId)
                                .OrderBy(x => x.Name).ToArrayAsync(cancellationToken))
                             where showSystemDatabases || !d.IsSystem
                             select new SqlObjectInfo(SqlObjectType.Database, d.Id, d.SqlId, d.Name,
                                (db.Indices.Where(c => c.Table.DatabaseId == d.Id).Max(c => (double?)c.Fragmentation) ?? 0), state: d.DatabaseState)).ToList();
                return databases;
            }

            public override bool NodeMayHaveChildren => true;
        }

        /// <summary>
        /// Nothing is refreshed at the management service for the root, and parentId is ignored.
        /// Every stored server is listed in name order, with its name as SqlId and the largest
        /// fragmentation over indexes in its databases, or 0 if it has none.
        /// </summary>
        private class RefreshRootStrategy : RefreshStrategyBase
        {
            public override Task RefreshAtManagementServiceAsync(IManagementService managementService, int parentId, ScanDensity scanDensity)
            {
                return Task.FromResult(0);
            }

            public override async Task<IEnumerable<SqlObjectInfo>> ListObjectsAsync(
                IDataContext db, int parentId,
                CancellationToken cancellationToken)
            {
                return (await db.Servers.Select(s => new { s.Id, s.Name }).OrderBy(x => x.Name).ToArrayAsync(cancellationToken)).Select(s =>
                    new SqlObjectInfo(SqlObjectType.Server, s.Id, s.Name, s.Name, (db.Indices
                        .Where(c => c.Table.Database.ServerId == s.Id).Max(c => (double?)c.Fragmentation) ?? 0))).ToList();
            }

            public override bool NodeMayHaveChildren => true;
        }
    }
}
