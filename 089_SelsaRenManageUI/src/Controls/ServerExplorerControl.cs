/*
 * Builds and drives a DevExpress tree of folders that hold registered server instances and
 * snapshots, with a right-click menu for folder, snapshot and service actions. RefreshObjects does
 * most of the work. It rebuilds m_folders from the saved folder names plus a snapshots folder,
 * loads snapshots and registered servers from the repository, and scores each SQL Server
 * instance's failed health checks. It then queries service states and rebinds the tree. The folder
 * add, rename and remove handlers write the folder-name list to ManageOptions and then call
 * RefreshObjects, and so do drag-drop moves and the service start, stop and restart handlers.
 * CustomColumnDisplayText chooses each node's text and icon from the state that the refresh stored
 * on each server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Forms;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Tree control whose data source is the m_folders list. Each FolderInfo record is a level-0
    /// node and its Servers are level-1 nodes. Selection, checking, drag-drop and the context menu
    /// all read records back through GetDataRecordByNode.
    /// </summary>
    public class ServerExplorerControl : axBaseControl
    {
        /// <summary>
        /// Copied from HealthSettingsViewModel at the start of every RefreshObjects call. When it
        /// is false, IsImpactScoreFailed always returns false and the per-severity counts stay
        /// zero.
        /// </summary>
        bool m_isImpactScore;
        /// <summary>
        /// Threshold for IsImpactScoreFailed. A count must be strictly greater than this value to
        /// fail.
        /// </summary>
        int m_isImpactScoreValue;
        /// <summary>
        /// Chooses which single severity count IsImpactScoreFailed compares against
        /// m_isImpactScoreValue.
        /// </summary>
        SeverityRulesEnum m_severityRulesEnum;
        /// <summary>
        /// Upper bound for a server's summed ImpactScore. A score above it marks the server as
        /// failed, whatever the per-severity rule says.
        /// </summary>
        int m_tolerance;

        private DevExpress.XtraTreeList.TreeList ServerTreeListControl;
        private DevExpress.Utils.ImageCollection icObjectIcons;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.Utils.ToolTipController ttcObjectsToolTips;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Server;
        private DevExpress.XtraBars.BarButtonItem btnAddServer;
        private DevExpress.XtraBars.BarButtonItem btnAddFolder;
        private DevExpress.XtraBars.BarButtonItem btnStartServer;
        private DevExpress.XtraBars.BarButtonItem btnStopServer;
        private DevExpress.XtraBars.BarButtonItem btnRestartServer;
        private DevExpress.XtraBars.BarButtonItem btnStartAgent;
        private DevExpress.XtraBars.BarButtonItem btnStopAgent;
        private DevExpress.XtraBars.BarButtonItem btnRestartAgent;
        private DevExpress.XtraBars.BarButtonItem btnEditFolder;
        private DevExpress.XtraBars.BarButtonItem btnRemoveFolder;
        private DevExpress.XtraBars.BarSubItem subMenuServer;
        private DevExpress.XtraBars.BarSubItem subMenuAgent;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;

        /// <summary>
        /// Last list passed to the public CheckServers. It is replaced on each call, not merged.
        /// </summary>
        private List<SqlServerInfo> m_checkedServers = new List<SqlServerInfo>();
        /// <summary>
        /// List of folders
        /// </summary>
        public FolderDatasource m_folders = new FolderDatasource();
        /// <summary>
        /// List of servers
        /// </summary>
        public List<SqlServerInfo> m_servers = new List<SqlServerInfo>();

        /// <summary>
        /// List of servers that are unable to be connected to
        /// </summary>
        public List<SqlInstanceAddressInfo> DownServers { get; } = new List<SqlInstanceAddressInfo>();

        /// <summary>
        /// Owns the image collection, tooltip controller, popup menu and bar components created in
        /// InitializeComponent, and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run before SetIcons, because SetIcons assigns images to the bar
        /// items and the image collection that InitializeComponent creates. The tree is bound to
        /// the still-empty m_folders list until RefreshObjects fills it.
        /// </summary>
        public ServerExplorerControl()
        {
            ImagesComparer.CryptoServiceProvider = CryptoServiceProvider.Managed;
            InitializeComponent();
            SetIcons();
            // The tree stays bound to this same list instance. RefreshObjects clears and refills
            // it in place and then forces a rebind.
            ServerTreeListControl.DataSource = m_folders;
            ServerTreeListControl.ExpandAll();
        }

        #region Custom events

        public event Action<List<FolderInfo>> FoldersChanged;
        /// <summary>
        /// Raised from tlServers_FocusedNodeChanged with the focused node's record. The record can
        /// be a FolderInfo, a SqlServerInfo or null.
        /// </summary>
        public event Action<object> SelectionChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Created in InitializeComponent and shown in the context menu only for snapshot nodes.
        /// Its ItemClick handler deletes the snapshot's file.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnDeleteSnapShot { get; private set; }

        /// <summary>
        /// Within this class, this item only gets an icon and a place in the context menu for
        /// non-snapshot servers. No ItemClick handler is attached here.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnEditServer { get; private set; }

        /// <summary>
        /// Shown in the context menu for snapshot nodes. No ItemClick handler is attached in this
        /// class.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnExportSnapShot { get; private set; }

        /// <summary>
        /// Shown in the context menu when the snapshots folder is right-clicked. No ItemClick
        /// handler is attached in this class.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnImportSnapshot { get; private set; }

        /// <summary>
        /// Shown in the context menu when the snapshots folder is right-clicked. No ItemClick
        /// handler is attached in this class.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnNewSnapshot { get; private set; }

        /// <summary>
        /// Shown in the context menu for non-snapshot servers. No ItemClick handler is attached in
        /// this class.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnRemoveServer { get; private set; }

        /// <summary>
        /// Servers loaded by the last refresh
        /// </summary>
        public List<SqlServerInfo> LoadedServers { get; private set; }

        /// <summary>
        /// tlServers_MouseDown fills and shows whatever menu this field holds. A replacement menu
        /// gets the same item links on the next right-click.
        /// </summary>
        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get => popupMenu;
            set => popupMenu = value;
        }

        /// <summary>
        /// Focused folder, or the folder of the focused server
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FolderInfo SelectedFolder
        {
            // Tries the focused record as a folder first, then as a server, and returns that
            // server's Folder. The result is null when nothing is focused or when the focused
            // server has no Folder.
            get
            {
                FolderInfo folder = ServerTreeListControl.GetDataRecordByNode(ServerTreeListControl.FocusedNode) as FolderInfo;

                if (folder == null)
                {
                    SqlServerInfo server = ServerTreeListControl.GetDataRecordByNode(ServerTreeListControl.FocusedNode) as SqlServerInfo;
                    folder = server?.Folder;
                }

                return folder;
            }
        }

        /// <summary>
        /// Focused server
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SqlServerInfo SelectedServer
        {
            // Null when a folder node or no node is focused. The service and snapshot handlers
            // dereference it without a check, so they rely on the context menu offering them only
            // for server nodes.
            get => ServerTreeListControl.GetDataRecordByNode(ServerTreeListControl.FocusedNode) as SqlServerInfo;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowCheckboxes
        {
            // Only toggles whether check boxes are shown. EnableCheckboxDisplay switches their
            // style.
            get => ServerTreeListControl.OptionsView.ShowCheckBoxes;
            set => ServerTreeListControl.OptionsView.ShowCheckBoxes = value;
        }

        #endregion

        #region Control

        /// <summary>
        /// Registered Server Explorer tree list
        /// </summary>
        public new DevExpress.XtraTreeList.TreeList TreeList
        {
            // Always returns the inner tree. Assignments are accepted but ignored.
            get => ServerTreeListControl;
            set { }
        }

        /// <summary>
        /// Add new folder
        /// </summary>
        /// <param name="newFolder">Folder name to be added</param>
        /// <param name="folders">Folder list</param>
        public void AddFolder(string newFolder, List<string> folders)
        {
            // Compares against a copy of the list, ignoring case. For example, adding "prod" when
            // "Prod" exists is rejected with the FolderAlreadyExists message and nothing is saved.
            string[] foldersLowerCase = folders.ToArray();

            if (!foldersLowerCase.Any(x => x.Equals(newFolder, StringComparison.OrdinalIgnoreCase)))
            {
                // Adds to the caller's list in place. When the caller passes
                // ManageOptions.Instance.Folders, as BtnAddFolder_ItemClick does, the live options
                // list changes before it is assigned back and saved.
                folders.Add(newFolder);

                ManageOptions.Instance.Folders = folders;
                ManageOptions.Instance.Save();
            }
            else
            {
                MetroMessage.Info(this, Shared.Properties.Resources.FolderAlreadyExists);
            }
        }

        public async void AddServer()
        {
        }

        /// <summary>
        /// Checks servers
        /// </summary>
        /// <param name="checkedServers">Checked servers</param>
        public void CheckServers(List<SqlServerInfo> checkedServers)
        {
            // Starts the recursive walk at the root folder nodes. Matching is done in the private
            // overload by equality for servers and by SnapshotName for snapshots.
            var nodes = ServerTreeListControl.Nodes;

            m_checkedServers = checkedServers;

            CheckServers(nodes, m_checkedServers);
        }

        /// <summary>
        /// Deletes a selected folder
        /// </summary>
        /// <param name="folder">Folder name</param>
        /// <param name="folders">Folder list</param>
        /// <param name="generalSettings">General user settings</param>
        public void DeleteFolder(string folder, List<string> folders, GeneralSettingsViewModel generalSettings)
        {
            // If the removed folder was the default folder for new servers, the default is
            // switched off and cleared. The comparison is exact and case-sensitive.
            if (generalSettings.serverFolder != null && generalSettings.serverFolder.Equals(folder))
            {
                generalSettings.addSQLServerFolders = false;
                generalSettings.serverFolder = null;
            }

            // List.Remove drops only the first exact match. A name that is not present leaves the
            // list unchanged, but the list is still saved.
            folders.Remove(folder);

            ManageOptions.Instance.Folders = folders;
            ManageOptions.Instance.Save();
        }

        public async void EditServerConnection()
        {
        }

        public void EnableCheckboxDisplay(bool check)
        {
            // true gives each node a standard check box. false restores the tree's default check
            // box style.
            if (check)
            {
                ServerTreeListControl.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            }
            else
            {
                ServerTreeListControl.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Default;
            }
        }

        /// <summary>
        /// Gets all servers
        /// </summary>
        /// <returns>All servers</returns>
        public List<SqlServerInfo> GetAllServers()
        {
            // Reads the tree rather than m_servers, so the result reflects the last successful
            // rebind. Folder nodes and snapshot records are skipped.
            List<SqlServerInfo> servers = new List<SqlServerInfo>();

            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in ServerTreeListControl.GetNodeList())
            {
                if (ServerTreeListControl.GetDataRecordByNode(node) is SqlServerInfo server)
                {
                    if (!server.IsSnapshot)
                    {
                        servers.Add(server);
                    }
                }
            }

            return servers;
        }

        /// <summary>
        /// Gets the folders that hold servers, leaving out folders that hold snapshots
        /// </summary>
        /// <returns>Server list with folders</returns>
        public FolderDatasource GetAllServerWithFolders()
        {
            // Shallow copy that holds the same FolderInfo objects as m_folders. The removals below
            // change only the copy, never m_folders or the tree.
            FolderDatasource serversWithFolders = new FolderDatasource();

            foreach (FolderInfo folder in m_folders)
            {
                serversWithFolders.Add(folder);
            }

            // Any folder that holds at least one snapshot is dropped from the copy entirely, even
            // if it also holds servers.
            foreach (FolderInfo folder in m_folders)
            {
                foreach (SqlServerInfo server in folder.Servers)
                {
                    if (server.IsSnapshot)
                    {
                        serversWithFolders.RemoveAll(x => x.Servers.Contains(server));
                    }
                }
            }

            // Folders left with no servers are dropped too. For example, folders A with two
            // servers, B with none, and the snapshots folder with one snapshot give a result of
            // just [A].
            serversWithFolders.RemoveAll(x => x.Servers.Count == 0);

            return serversWithFolders;
        }

        /// <summary>
        /// Gets checked servers
        /// </summary>
        /// <returns>Checked servers</returns>
        public List<SqlServerInfo> GetCheckedServers()
        {
            List<SqlServerInfo> checkedServers = new List<SqlServerInfo>();

            // GetAllCheckedNodes returns checked nodes at every level. Folder records are skipped,
            // and snapshots are included here, unlike in GetAllServers.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in ServerTreeListControl.GetAllCheckedNodes())
            {
                if (ServerTreeListControl.GetDataRecordByNode(node) is SqlServerInfo server)
                {
                    checkedServers.Add(server);
                }
            }

            return checkedServers;
        }

        /// <summary>
        /// Refreshes the objects
        /// </summary>
        public async Task RefreshObjects()
        {
            try
            {
                // The wait dialog is tied to the parent form. Every exit path below hides it
                // again: the Crd failure return, the normal end and the catch.
                PleaseWait.Initialize(ParentForm);
                PleaseWait.Show(Shared.Properties.Resources.PleaseWait,Shared.Properties.Resources.Refreshing);
                // The health settings are captured once per refresh, so IsImpactScoreFailed and
                // the tolerance check in the loop use the same values for every server.
                m_tolerance = ManageOptions.Instance.HealthSettingsViewModel.ImpactScore;
                m_isImpactScore = ManageOptions.Instance.HealthSettingsViewModel.IsImpactScoreMore;
                m_isImpactScoreValue = ManageOptions.Instance.HealthSettingsViewModel.IsImpactScoreMoreValue;
                m_severityRulesEnum = ManageOptions.Instance.HealthSettingsViewModel.isImpactScoreMoreSeverityType;

                // Clear lists, in case of a refresh  
                m_servers.Clear();
                
                // Both lists are cleared in place. The tree is still bound to m_folders, and
                // LoadedServers may still reference m_servers.
                m_folders.Clear();
                
                // Add static folders 
                foreach (string folderName in ManageOptions.Instance.Folders)
                {
                    // One folder for each saved name, in saved order, before sorting.
                    m_folders.Add(new FolderInfo("General") { Name = folderName });
                }
                
                // The snapshots folder is always added. Its IsSnapShot flag makes
                // CustomColumnDisplayText use the SnapshotsFolder icon for it.
                m_folders.Add(new FolderInfo("General") { Name = Shared.Properties.Resources.SnapshotsFolderName, IsSnapShot = true });

                // The repository read runs on the thread pool. Any exception yields an empty list,
                // so the tree then shows only folders and snapshots, with no message.
                List<SqlServerInfo> registeredServers = await Task.Run(() =>
                {
                    try
                    {
                        return XController.Repository.GetAllServers();
                    }
                    catch
                    {
                        return new List<SqlServerInfo>();
                    }
                });

                // Snapshots are added to m_servers before the registered servers. They skip the
                // type filter and the health scoring below.
                LoadSnapshots();
                
                foreach (SqlServerInfo server in registeredServers)
                {
                    // Reset on each refresh. Server and agent states are queried again further
                    // down.
                    server.ConnectionStateEnum = AgentConnectionStateEnum.Unknown;

                    // Only instances of the SqlServer discovery type are scored, queried and added
                    // to m_servers. Registered servers of any other type do not appear in the tree
                    // at all.
                    if (server.DiscoveryParams.ServerInstance.Type == SelsaRen.Common.Discovery.Enums.InstanceType.SqlServer)
                    {
                        // Uses the first health-check record whose ServerId equals this server's
                        // Id. Id must hold a value here. Servers with no record skip both blocks
                        // below, so their ImpactScore and failure flag stay as the repository
                        // returned them.
                        HealthCheckViewModel serverHealthChecks = XController.Repository.GetHealthChecks().FirstOrDefault(x => x.ServerId == server.Id.Value);

                        if (serverHealthChecks != null)
                        {
                            // NumberOfIssues counts every failed rule, whatever its severity.
                            server.NumberOfIssues = serverHealthChecks.ResultSet.Count(x => x.Result == HealthCheckResultEnum.Fail.ToString());
                        }

                        if (serverHealthChecks != null)
                        {
                            int impact = 0;

                            // Adds the configured weight for each failed rule by its severity
                            // text, compared with the localized Low, Medium and High resources.
                            // For example, two failed Low rules with LowSeverity 1 and one failed
                            // High rule with HighSeverity 5 give an impact of 7. A severity that
                            // matches none of the three texts adds nothing.
                            foreach (ResultSetItemViewModel rule in serverHealthChecks.ResultSet)
                            {
                                if (rule.Result.Equals(HealthCheckResultEnum.Fail.ToString()))
                                {
                                    if (rule.Severity.Equals(Shared.Properties.Resources.Low))
                                    {
                                        impact = impact + ManageOptions.Instance.HealthSettingsViewModel.LowSeverity;
                                    }
                                    if (rule.Severity.Equals(Shared.Properties.Resources.Medium))
                                    {
                                        impact = impact + ManageOptions.Instance.HealthSettingsViewModel.MediumSeverity;
                                    }
                                    if (rule.Severity.Equals(Shared.Properties.Resources.High))
                                    {
                                        impact = impact + ManageOptions.Instance.HealthSettingsViewModel.HighSeverity;
                                    }
                                }
                                
                            }
                            
                            server.ImpactScore = impact;
                            
                            int numberOfLow = 0;
                            int numberOfMedium = 0;
                            int numberOfHigh = 0;
                            // The per-severity counts are computed only when the per-severity rule
                            // is enabled. Otherwise all three stay 0, and IsImpactScoreFailed
                            // returns false anyway.
                            if (m_isImpactScore)
                            {
                                numberOfLow = serverHealthChecks.ResultSet.Count(x => x.Result == HealthCheckResultEnum.Fail.ToString() && x.Severity == Shared.Properties.Resources.Low);
                                numberOfMedium = serverHealthChecks.ResultSet.Count(x => x.Result == HealthCheckResultEnum.Fail.ToString() && x.Severity == Shared.Properties.Resources.Medium);
                                numberOfHigh = serverHealthChecks.ResultSet.Count(x => x.Result == HealthCheckResultEnum.Fail.ToString() && x.Severity == Shared.Properties.Resources.High);
                            }
                            // A server fails if the per-severity rule trips or its summed score
                            // exceeds the tolerance. With a tolerance of 5, the score of 7 from
                            // the example above fails even when the per-severity rule passes.
                            server.IsImpactScorFailed = IsImpactScoreFailed(numberOfLow, numberOfMedium, numberOfHigh) || server.ImpactScore > m_tolerance;
                        }

                        // Set to Online before the service queries, whatever they report.
                        server.DiscoveryParams.ServerInstance.Status = ServerStatus.Online;
                        server.DiscoveryParams.ServerInstance.ParameterID = server.Id;
                        // The server and agent states are awaited one after the other, server by
                        // server. A slow or unreachable host delays the whole refresh.
                        ServiceManagement sm = new ServiceManagement(server.Address.MachineAddress, server.Address.InstanceName, server.Address.SqlAddress);
                        server.ServerStatus = await sm.GetServerState();
                        server.AgentStatus = await sm.GetAgentState();

                        // A server whose Folder is not already in m_folders gets that folder name
                        // appended to the saved options and the folder added to the tree. For
                        // example, a server registered under "Lab" makes "Lab" a saved folder.
                        // Whether a folder counts as present depends on FolderInfo equality.
                        if (!m_folders.Contains(server.Folder))
                        {
                            CreateNewFolder(server.Folder.Name);
                            m_folders.Add(server.Folder);
                        }

                        m_servers.Add(server);
                    }
                }

                // Processes pending window messages so the UI can repaint during the long loop.
                Application.DoEvents();

                foreach (FolderInfo folder in m_folders)
                {
                    // Each folder's Servers list is replaced by the servers whose Folder.Name
                    // equals its Name exactly. A server whose folder name matches no entry appears
                    // under no folder.
                    folder.Servers = m_servers.FindAll(x => x.Folder.Name == folder.Name).ToList();
                }

                // Both branches use FolderInfo.CompareTo. The descending branch swaps the
                // arguments to reverse the order.
                if (ManageOptions.Instance.FolderNameAscending)
                {
                    m_folders.Sort(new Comparison<FolderInfo>((FolderInfo a, FolderInfo b) => a.CompareTo(b)));
                }
                else
                {
                    m_folders.Sort(new Comparison<FolderInfo>((FolderInfo a, FolderInfo b) => b.CompareTo(a)));
                }

                // Tests the Crd connection on the thread pool. Any exception counts as a failed
                // test.
                bool agentConnectionCRD = await Task.Run(() =>
                {
                    try
                    {
                        return XController.Instance.TestConnection(XController.Instance.CrdConnection);
                    }
                    catch
                    {
                        return false;
                    }
                });

                // On failure the method returns before the rebind and RefreshDataSource. The tree
                // is then not told of the rebuilt lists, and LoadedServers keeps its previous
                // value.
                if (!agentConnectionCRD)
                {
                    PleaseWait.Hide();
                    MetroMessage.Info(this, Shared.Properties.Resources.AgentCannotConnectToCrd);
                    return;
                }

                // Setting the source to null first forces a full rebind. Assigning the same list
                // instance again would not.
                ServerTreeListControl.DataSource = null;
                ServerTreeListControl.DataSource = m_folders;

                // Shares the m_servers instance rather than copying it, so the next refresh clears
                // and refills what callers hold here.
                LoadedServers = m_servers;

                ServerTreeListControl.RefreshDataSource();
                // Expands every folder so all servers are visible after each refresh.
                ServerTreeListControl.ExpandAll();

                var test =  ParentForm;
                
                PleaseWait.Hide();
            }
            catch (Exception ex)
            {
                PleaseWait.Hide();

                Telemetry.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Focuses the node of the given server
        /// </summary>
        /// <param name="nodes">Nodes to search</param>
        /// <param name="selectedServer">Server to focus</param>
        public void SelectServer(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, SqlServerInfo selectedServer)
        {
            // Depth-first walk over the whole subtree by server Id. The walk does not stop at a
            // match, so if several nodes share the Id, the last one visited ends up focused.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode child in nodes)
            {
                if (ServerTreeListControl.GetDataRecordByNode(child) is SqlServerInfo server)
                {
                    if (selectedServer.Id == server.Id)
                    {
                        ServerTreeListControl.FocusedNode = child;
                    }
                }

                SelectServer(child.Nodes, selectedServer);
            }
        }

        #endregion

        #region Local methods

        private void BtnAddFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            // Cancelling the dialog exits before any options change or refresh.
            string folderName = "";
            using (EditFolderNameForm editFolderNameForm = new EditFolderNameForm(Shared.Properties.Resources.CreateNewFolder))
            {
                if (editFolderNameForm.ShowDialog() == DialogResult.OK)
                {
                    folderName = editFolderNameForm.FolderName;
                }
                else
                {
                    return;
                }
            }
            // The live options list is passed in, so AddFolder edits it directly before saving.
            List<string> folders = ManageOptions.Instance.Folders;

            AddFolder(folderName, folders);

            // Not awaited. The handler returns while the refresh continues on the UI thread.
            RefreshObjects();
        }

        private void BtnAddServer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The tree is refreshed after the dialog closes, whatever result the dialog returns.
            AddServerForm addServerForm = new AddServerForm();
            addServerForm.ShowDialog();
            RefreshObjects();
        }

        private void BtnDeleteSnapShot_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The file path is the snapshot name under Utils.SnapshotsFolder, plus the FileTypeXml
            // resource as its extension. If no such file exists, nothing is asked or deleted and
            // the tree is only refreshed.
            var snapshotname = SelectedServer.SnapshotName;
            FileInfo fileInfo = new FileInfo(Path.Combine(Utils.SnapshotsFolder, snapshotname) + Shared.Properties.Resources.FileTypeXml);
            if (File.Exists(fileInfo.ToString()))
            {
                var result = MetroMessage.Question(null, string.Format(Shared.Properties.Resources.DeleteSnapshot_, snapshotname), MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return;
                }
                try
                {
                    // A failed delete is logged, shown and sent to telemetry, and the method
                    // returns without refreshing.
                    File.Delete(fileInfo.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    MetroMessage.Info(null, ex.Message);
                    Telemetry.Instance.Exception(ex);
                    return;
                }
            }
            RefreshObjects();
        }

        private void BtnEditFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string newFolder;
            var folder = SelectedFolder;
            var name = folder.Name;
            // The general and snapshots folders cannot be renamed. The names are compared exactly,
            // against the resource strings.
            if (name.Equals(Shared.Properties.Resources.GeneralFolderName)
                || name.Equals(Shared.Properties.Resources.SnapshotsFolderName))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.DefaultFolderCannotBeRenamed);
            }
            else
            {
                newFolder = string.Empty;
                // Copy of the saved names taken before the dialog. It is used for the duplicate
                // check and to rebuild the list in the same order.
                string[] foldersLowerCase = ManageOptions.Instance.Folders.ToArray();

                using (EditFolderNameForm editFolderNameForm = new EditFolderNameForm(Shared.Properties.Resources.RenameFolder, name))
                {
                    if (editFolderNameForm.ShowDialog() == DialogResult.OK)
                    {
                        newFolder = editFolderNameForm.FolderName;
                        // An identical name ends the edit with no changes. A change in case only
                        // is treated as a rename.
                        if (name.Equals(newFolder))
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // Another folder with the same name, ignoring case, blocks the rename. The
                // folder's own name is exempt, so renaming "prod" to "Prod" passes while "prod" to
                // "Test" fails if "test" exists.
                if (foldersLowerCase.Any(x => x.Equals(newFolder, StringComparison.OrdinalIgnoreCase)) 
                    && !newFolder.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    MetroMessage.Info(this, Shared.Properties.Resources.FolderAlreadyExists);
                    return;
                }

                List<string> folders = new List<string>();

                // Rebuilds the list in the original order, replacing only the exact old name with
                // the new one.
                foreach (var folderName in foldersLowerCase)
                {
                    if (folderName.Equals(folder.Name))
                    {
                        folders.Add(newFolder);
                    }
                    else
                    {
                        folders.Add(folderName);
                    }
                }

                // Only non-snapshot servers currently in the tree are considered. Servers in the
                // renamed folder get the new name on their Folder, and every server is then
                // written back through the repository.
                List<SqlServerInfo> servers = GetAllServers();

                foreach (var server in servers)
                {
                    if (server.Folder.Equals(folder))
                    {
                        server.Folder.Name = newFolder;
                    }

                    // On the first write failure the method returns before the options are saved.
                    // Servers written earlier keep the new folder name while the saved folder list
                    // keeps the old one.
                    try
                    {
                        XController.Repository.AddOrUpdateInstance(server);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Info(this, @"Problem");
                        Telemetry.Instance.Exception(ex);
                        return;
                    }
                }

                // When new servers go to a default folder and that folder was renamed, the default
                // follows the new name. The comparison is case-sensitive.
                if (ManageOptions.Instance.GeneralSettings.addSQLServerFolders)
                {
                    if (ManageOptions.Instance.GeneralSettings.serverFolder.Equals(name))
                    {
                        ManageOptions.Instance.GeneralSettings.serverFolder = newFolder;
                    }
                }

                ManageOptions.Instance.Folders = folders;
                ManageOptions.Instance.Save();
                RefreshObjects();
            }
        }

        private void BtnRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshObjects();
        }

        private void BtnRemoveFolder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FolderInfo folder = SelectedFolder;

            // The same exact-name guard as renaming. The general and snapshots folders cannot be
            // removed.
            if (folder.Name.Equals(Shared.Properties.Resources.GeneralFolderName)
                || folder.Name.Equals(Shared.Properties.Resources.SnapshotsFolderName))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.DefaultFolderCannotBeRemoved);
                return;
            }

            // A folder that still holds non-snapshot servers cannot be removed, so servers never
            // lose their folder this way.
            FolderDatasource serverWithFolders = GetAllServerWithFolders();

            if (serverWithFolders.Any(x => x.Name.Equals(folder.Name)))
            {
                MetroMessage.Info(this, Shared.Properties.Resources.FolderWithServersCannotBeRemoved);
                return;
            }

            DialogResult result = MetroMessage.Question(this, Shared.Properties.Resources.DeleteSelectedFolder_, MessageBoxButtons.YesNo);

            if (result != DialogResult.Yes)
            {
                return;
            }


            // The live options list is passed in, so DeleteFolder removes the name from it
            // directly before saving.
            List<string> folders = ManageOptions.Instance.Folders;

            DeleteFolder(folder.Name, folders, ManageOptions.Instance.GeneralSettings);

            RefreshObjects();
        }

        private async void btnRestartAgent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Builds a service manager from the focused server's address parts. The refresh is
                // awaited after the action, so icons reflect the new agent state. Any failure is
                // shown as its message and sent to telemetry.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.RestartAgentJobServerAsync();
                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private async void btnRestartServer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The repository connection's own instance address cannot be restarted. A matching
            // FullAddress is refused with a message before any service call.
            string crdAddress = XController.Repository.ConnectionInfo.InstanceAddress.FullAddress;

            if (SelectedServer.Address.FullAddress == crdAddress)
            {
                MetroMessage.Info(this, Shared.Properties.Resources.UnableToRestartServerWithCrd);
                return;
            }

            try
            {
                // The server service is restarted, and then the awaited refresh updates its icon
                // and state. Failures are shown and sent to telemetry.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.RestartServerAsync();
                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private async void btnStartAgent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Starts the agent service, then refreshes. This handler has no Crd address check.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.StartAgentJobServerAsync();
                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private async void btnStartServer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Starts the server service, then refreshes. Unlike stop and restart, starting is
                // not blocked for the repository connection's instance.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.StartServerAsync();

                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private async void btnStopAgent_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Stops the agent service, then refreshes so the node shows the warning icon for a
                // running server with a stopped agent.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.StopAgentJobServerAsync();
                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private async void btnStopServer_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The same guard as restarting: the instance whose FullAddress matches the repository
            // connection cannot be stopped from here.
            string crdAddress = XController.Repository.ConnectionInfo.InstanceAddress.FullAddress;

            if (SelectedServer.Address.FullAddress == crdAddress)
            {
                MetroMessage.Info(this, Shared.Properties.Resources.UnableToStopServerWithCrd);
                return;
            }

            try
            {
                // Stops the server service, then refreshes. Failures are shown as their message
                // and sent to telemetry.
                ServiceManagement sm = new ServiceManagement(SelectedServer.Address.MachineAddress, SelectedServer.Address.InstanceName, SelectedServer.Address.SqlAddress);

                await sm.StopServerAsync();

                await RefreshObjects();
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);

                Telemetry.Instance.Exception(ex);
            }
        }

        private void CheckServers(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, List<SqlServerInfo> checkedServers)
        {
            // Recursive walk over every node. Each node's work, including the recursion into its
            // children, is inside its own try, so an exception silently skips that node and its
            // whole subtree.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode child in nodes)
            {
                try
                {
                    if (ServerTreeListControl.GetDataRecordByNode(child) is SqlServerInfo server)
                    {
                        if (!server.IsSnapshot)
                        {
                            // Non-snapshot servers are matched by SqlServerInfo equality against
                            // the checked list.
                            if (checkedServers.Find(c => c.Equals(server)) != null)
                            {
                                ServerTreeListControl.SetNodeCheckState(child, CheckState.Checked, true);
                            }
                        }
                        else
                        {
                            // Snapshots are matched by SnapshotName. Checked entries with a null
                            // or empty name are ignored, so unnamed entries never check a snapshot
                            // node.
                            foreach (SqlServerInfo info in checkedServers)
                            {
                                if (!string.IsNullOrEmpty(info.SnapshotName))
                                {
                                    if (info.SnapshotName.Equals(server.SnapshotName))
                                    {
                                        ServerTreeListControl.SetNodeCheckState(child, CheckState.Checked, true);
                                    }
                                }
                            }
                        }
                               
                    }

                    CheckServers(child.Nodes, checkedServers);
                }
                catch (Exception)
                {
                }
            }
        }

        private void CreateNewFolder(string newFolder)
        {
            // Unlike AddFolder, this does no duplicate check. RefreshObjects calls it only when
            // the server's folder is missing from m_folders.
            List<string> folders = ManageOptions.Instance.Folders;

            folders.Add(newFolder);

            ManageOptions.Instance.Folders = folders;
            ManageOptions.Instance.Save();
        }

        private DragDropEffects GetDragDropEffect(DevExpress.XtraTreeList.TreeList tl, DevExpress.XtraTreeList.Nodes.TreeListNode dragNode)
        {
            // Uses the current mouse position, not drag event coordinates. A move is allowed only
            // from a level-1 node, a server, onto a different level-0 node, a folder. Dropping a
            // server on another server, or a folder anywhere, gives None.
            Point pt = tl.PointToClient(Control.MousePosition);
            DevExpress.XtraTreeList.Nodes.TreeListNode dropNode = tl.CalcHitInfo(pt).Node;
            if (dragNode != null && dropNode != null && dragNode != dropNode && dragNode.Level == 1 && dropNode.Level == 0)
            {
                return DragDropEffects.Move;
            }
            else
                return DragDropEffects.None;
        }

        bool IsImpactScoreFailed(int low, int medium, int high)
        {
            // Compares only the count for the configured severity, and requires it to be strictly
            // greater. With rule High and value 2, three failed High rules give true and two give
            // false. Any other severity setting, or the rule switched off, gives false.
            if (m_isImpactScore)
            {
                switch (m_severityRulesEnum)
                {
                    case SeverityRulesEnum.Low:
                        if (low > m_isImpactScoreValue)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    case SeverityRulesEnum.Medium:
                        if (medium > m_isImpactScoreValue)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    case SeverityRulesEnum.High:
                        if (high > m_isImpactScoreValue)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    default:
                        return false;
                }
            }
            return false;
        }

        private void LoadSnapshots()
        {
            // DirectoryInfo.GetFiles throws if the snapshots folder does not exist.
            // RefreshObjects' catch then ends the refresh without rebinding.
            DirectoryInfo snapshotsDirectory = new DirectoryInfo(Utils.SnapshotsFolder);
            FileInfo[] snapshotFiles = snapshotsDirectory.GetFiles(Shared.Properties.Resources.FileTypeXml);

            // Snapshots come from the repository and are appended to m_servers without a type
            // check or health scoring.
            m_servers.AddRange(XController.Repository.GetAllSnapshots());
        }

        private void ServerExplorerControl_DragDrop(object sender, DragEventArgs e)
        {

        }


        /// <summary>
        /// Runs after InitializeComponent has created every bar item and the image collection.
        /// </summary>
        private void SetIcons()
        {
            btnAddServer.ImageOptions.Image = Icons.Add_New_Server.Small();
            BtnEditServer.ImageOptions.Image = Icons.SQL_Cursor.Small();
            BtnRemoveServer.ImageOptions.Image = Icons.Delete_Server.Small();

            btnStartServer.ImageOptions.Image = Icons.Server_Play.Small();
            btnStopServer.ImageOptions.Image = Icons.Server_Stop.Small();
            btnRestartServer.ImageOptions.Image = Icons.Restart.Small();

            btnStartAgent.ImageOptions.Image = Icons.Product_Start.Small();
            btnStopAgent.ImageOptions.Image = Icons.Product_Stop.Small();
            btnRestartAgent.ImageOptions.Image = Icons.Product_Restart.Small();

            btnAddFolder.ImageOptions.Image = Icons.Folder_Add.Small();
            btnEditFolder.ImageOptions.Image = Icons.Folder.Small(Overlays.Edit);
            btnRemoveFolder.ImageOptions.Image = Icons.Folder.Small(Overlays.Remove);
            btnRefresh.ImageOptions.Image = Icons.Restart.Small();


            BtnImportSnapshot.ImageOptions.Image = Icons.Snapshot.Small(Overlays.Import, OverlayDock.BottomLeft);
            BtnNewSnapshot.ImageOptions.Image = Icons.Snapshot.Small(Overlays.New);
            BtnExportSnapShot.ImageOptions.Image = Icons.Snapshot.Small(Overlays.Export);
            BtnDeleteSnapShot.ImageOptions.Image = Icons.Snapshot.Small(Overlays.Delete);


            // Replaces the images loaded from resources. The first icon's size becomes the
            // collection size, and the add order must match TreeviewIconKeys: thirteen images for
            // thirteen keys, indexes 0 through 12.
            icObjectIcons.Clear();

            Bitmap firstImage = Icons.Server_Connected.Small();
            icObjectIcons.ImageSize = new Size(firstImage.Width, firstImage.Height);
            icObjectIcons.AddImage(firstImage);           
            icObjectIcons.AddImage(Icons.SQL_Cursor_Error.Small(Overlays.Warning));
            icObjectIcons.AddImage(Icons.Server_Stopped.Small()); 
            icObjectIcons.AddImage(Icons.Snapshot.Small());
            icObjectIcons.AddImage(Icons.Folder.Small());            
            icObjectIcons.AddImage(Icons.Folder.Small(Overlays.Redo));
            icObjectIcons.AddImage(Icons.SQL_Cursor_Error.Small(Overlays.Remove, OverlayDock.TopLeft));
            icObjectIcons.AddImage(Icons.Server_Stopped.Small(Overlays.Remove, OverlayDock.TopLeft));
            icObjectIcons.AddImage(Icons.Server_Executing.Small());
            icObjectIcons.AddImage(Icons.SQL_Cursor_Error.Small());
            icObjectIcons.AddImage(Icons.Server_Executing.Small(Overlays.Remove, OverlayDock.TopLeft));
            icObjectIcons.AddImage(Icons.SQL_Cursor_Error.Small(Overlays.Remove, OverlayDock.TopLeft));
            icObjectIcons.AddImage(Icons.Server_Connected.Small(Overlays.Remove, OverlayDock.TopLeft));
        }

        /// <summary>
        /// Each value is an index into icObjectIcons as SetIcons fills it. Reordering either one
        /// without the other shows wrong icons.
        /// </summary>
        enum TreeviewIconKeys : int
        {
            Server,
            ServerAlertHigh,
            ServerStopped,
            Snapshot,
            Folder,
            SnapshotsFolder,
            HighNumberOfIssues,
            ServerStoppedAndHighIssues,
            ServerWarning,
            ServerUnknown,
            ServerWarningAndHighIssues,
            ServerUnknownAndHighIssues,
            ServerRunningAndHighIssues
        }

        /// <summary>
        /// The dragged node is taken to be the focused node. Image index -1 is used when
        /// GetDragDropEffect gives None, and 1 otherwise.
        /// </summary>
        private void tlServers_CalcNodeDragImageIndex(object sender, DevExpress.XtraTreeList.CalcNodeDragImageIndexEventArgs e)
        {
            DevExpress.XtraTreeList.TreeList treeList = sender as DevExpress.XtraTreeList.TreeList;
            if (GetDragDropEffect(treeList, treeList.FocusedNode) == DragDropEffects.None)
                e.ImageIndex = -1;
            else
                e.ImageIndex = 1;
        }

        /// <summary>
        /// Besides the text, this sets each node's normal and selected icon whenever the cell text
        /// is computed. The icon therefore tracks the state left by the last refresh.
        /// </summary>
        private void tlServers_CustomColumnDisplayText(object sender, DevExpress.XtraTreeList.CustomColumnDisplayTextEventArgs e)
        {
            object item = ServerTreeListControl.GetDataRecordByNode(e.Node);

            switch (item)
            {
                case SqlServerInfo server:
                    if (server.IsSnapshot)
                    {
                        e.DisplayText = server.SnapshotName;
                        e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.Snapshot;
                    }
                    else
                    {
                        // Icon choice for servers. A null ServerStatus means unknown. A running
                        // server is shown as normal when it is an Express edition or its agent is
                        // running, and as a warning otherwise. Any other status is shown as
                        // stopped. Each case has an AndHighIssues variant when the impact score
                        // failed. For example, a running non-Express server with a stopped agent
                        // and a failed score gets ServerWarningAndHighIssues, index 10.
                        e.DisplayText = server.DiscoveryParams.ServerInstance.ServerName;

                        if (server.ServerStatus == null)
                        {
                            if (server.IsImpactScorFailed)
                            {
                                e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerUnknownAndHighIssues;
                            }
                            else
                            {
                                e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerUnknown;
                            }
                        }
                        else
                        {
                            if (server.ServerStatus == ServiceControllerStatus.Running)
                            {
                                // Editions whose name contains "Express" skip the agent check, so
                                // the agent's state never changes their icon. ProductEdition must
                                // not be null here.
                                if (server.DiscoveryParams.ServerInstance.ProductEdition.Contains("Express"))
                                {
                                    if (server.IsImpactScorFailed)
                                    {
                                        e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerRunningAndHighIssues;
                                    }
                                    else
                                    {
                                        e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.Server;
                                    }
                                    
                                }
                                else
                                {
                                    if (server.AgentStatus == ServiceControllerStatus.Running)
                                    {
                                        if (server.IsImpactScorFailed)
                                        {
                                            e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerRunningAndHighIssues;
                                        }
                                        else
                                        {
                                            e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.Server;
                                        }
                                    }
                                    else
                                    {
                                        if (server.IsImpactScorFailed)
                                        {
                                            e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerWarningAndHighIssues;
                                        }
                                        else
                                        {
                                            e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerWarning;
                                        }
                                    }
                                }
                            }
                            else if(server.ServerStatus != ServiceControllerStatus.Running)
                            {
                                if (server.IsImpactScorFailed)
                                {
                                    e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerStoppedAndHighIssues;
                                }
                                else
                                {
                                    e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.ServerStopped;
                                }
                            }
                        }
                    }
                    break;

                case FolderInfo folder:
                    e.DisplayText = folder.Name;

                    // Only the folder marked IsSnapShot, which RefreshObjects adds, gets the
                    // snapshots-folder icon. Every other folder gets the plain folder icon.
                    if (folder.IsSnapShot)
                    {
                        e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.SnapshotsFolder;
                    }
                    else
                    {
                        e.Node.SelectImageIndex = e.Node.ImageIndex = (int)TreeviewIconKeys.Folder;
                    }
                    break;
            }
        }

        private void tlServers_DragDrop(object sender, DragEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode dragNode, dropNode;
            DevExpress.XtraTreeList.TreeList tree = sender as DevExpress.XtraTreeList.TreeList;
            // Uses the drop point from the event and the dragged node from the drag data. Only a
            // level-1 node dropped on a level-0 node is handled. Anything else sets no effect and
            // only refreshes.
            Point p = tree.PointToClient(new Point(e.X, e.Y));
            dragNode = e.Data.GetData(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)) as DevExpress.XtraTreeList.Nodes.TreeListNode;
            dropNode = tree.CalcHitInfo(p).Node;
            var drlvl = dragNode.Level;
            var drlvlTo = dropNode.Level;
            if (drlvl == 1 && drlvlTo == 0)
            {
                var dragvalue = ServerTreeListControl.GetDataRecordByNode(dragNode);
                var dropvalue = ServerTreeListControl.GetDataRecordByNode(dropNode);
                FolderInfo folder = dropvalue as FolderInfo;
                // The target is recognized by its displayed text, "Snapshots". Dropping a
                // non-snapshot server there asks whether to take a quick snapshot, which runs
                // synchronously behind the wait dialog.
                if (dropNode.GetDisplayText(0) == "Snapshots" && dragvalue is SqlServerInfo sql && !sql.IsSnapshot)
                {
                    if (MetroMessage.Question(this, Shared.Properties.Resources.CreateSnapshotQuestion, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        PleaseWait.Initialize(null);
                        PleaseWait.Show(UI.Properties.Resources.PleaseWait,Shared.Properties.Resources.PerformingQuickSnapshot);
                        QuickActionsController.Instance.PerformQuickSnapshot((SqlServerInfo)dragvalue, false);
                        PleaseWait.Hide();
                    }
                }
                // Nothing moves into the snapshots folder, and snapshot nodes never move into
                // other folders.
                if (dropNode.GetDisplayText(0) == "Snapshots" || (dragvalue is SqlServerInfo sqlServerInfo && sqlServerInfo.IsSnapshot))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                    try
                    {
                        if (dragvalue is SqlServerInfo info)
                        {
                            // Folders are compared by their ToString text. Only a real change
                            // updates the server's Folder and writes it through the repository. A
                            // write failure goes only to telemetry.
                            if (!info.Folder.ToString().Equals(folder.ToString()))
                            {
                                info.Folder = folder;
                                XController.Repository.AddOrUpdateInstance(info);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Telemetry.Instance.Exception(ex);
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            // Runs for every drop, handled or not, and is not awaited.
            RefreshObjects();
        }

        private void tlServers_DragOver(object sender, DragEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hi = ServerTreeListControl.CalcHitInfo(ServerTreeListControl.PointToClient(new Point(e.X, e.Y)));
            DevExpress.XtraTreeList.Nodes.TreeListNode dropNode = hi.Node;
            DevExpress.XtraTreeList.Nodes.TreeListNode dragNode = e.Data.GetData(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)) as DevExpress.XtraTreeList.Nodes.TreeListNode;
            // The effect comes from GetDragDropEffect, which works from the current mouse
            // position.
            e.Effect = GetDragDropEffect(sender as DevExpress.XtraTreeList.TreeList, dragNode);
        }

        private void tlServers_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // Passes the new focused record, or null, to SelectionChanged subscribers.
            SelectionChanged?.Invoke(ServerTreeListControl.GetDataRecordByNode(ServerTreeListControl.FocusedNode));
        }

        private void tlServers_MouseDown(object sender, MouseEventArgs e)
        {
            // With no nodes at all, right-click shows no menu. This includes the add-server and
            // add-folder entries.
            if (TreeList.Nodes.Count == 0)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                Point pt = ServerTreeListControl.PointToClient(Control.MousePosition);
                DevExpress.XtraTreeList.TreeListHitInfo hi = ServerTreeListControl.CalcHitInfo(pt);

                // Focusing the clicked node first makes SelectedServer and SelectedFolder, which
                // the menu handlers read, refer to it. Clicking empty space clears focus, so the
                // record is null.
                ServerTreeListControl.FocusedNode = hi.Node;

                popupMenu.BeginUpdate();

                // The same bar items are linked again on every right-click, so all old links are
                // removed first.
                popupMenu.ItemLinks.Clear();
                subMenuServer.ItemLinks.Clear();
                subMenuAgent.ItemLinks.Clear();

                object item = ServerTreeListControl.GetDataRecordByNode(ServerTreeListControl.FocusedNode);

                switch (item)
                {
                    case SqlServerInfo server:

                        if (server.IsSnapshot)
                        {
                            popupMenu.ItemLinks.Add(BtnExportSnapShot);
                            popupMenu.ItemLinks.Add(BtnDeleteSnapShot);
                        }
                        else
                        {
                            popupMenu.ItemLinks.Add(BtnEditServer);
                            popupMenu.ItemLinks.Add(BtnRemoveServer);
                            popupMenu.ItemLinks.Add(btnRefresh);
                            popupMenu.ItemLinks.Add(subMenuServer);

                            subMenuServer.ItemLinks.Add(btnStartServer);
                            subMenuServer.ItemLinks.Add(btnStopServer);
                            subMenuServer.ItemLinks.Add(btnRestartServer);

                            // Editions whose name contains "Express" get no agent submenu.
                            if (!SelectedServer.DiscoveryParams.ServerInstance.ProductEdition.Contains("Express"))
                            {
                                popupMenu.ItemLinks.Add(subMenuAgent);

                                subMenuAgent.ItemLinks.Add(btnStartAgent);
                                subMenuAgent.ItemLinks.Add(btnStopAgent);
                                subMenuAgent.ItemLinks.Add(btnRestartAgent);
                            }
                        }

                        break;

                    case FolderInfo folder:

                        // The general folder adds no items, so its menu is left empty.
                        if (folder.Name.Equals(Shared.Properties.Resources.GeneralFolderName))
                        {
                            break;
                        }
                        else if (folder.Name.Equals(Shared.Properties.Resources.SnapshotsFolderName))
                        {
                            popupMenu.ItemLinks.Add(BtnNewSnapshot);
                            popupMenu.ItemLinks.Add(BtnImportSnapshot);
                            break;
                        }

                        popupMenu.ItemLinks.Add(btnEditFolder);
                        popupMenu.ItemLinks.Add(btnRemoveFolder);

                        break;

                    case null:

                        popupMenu.ItemLinks.Clear();
                        // The true argument starts a new link group before each entry.
                        popupMenu.ItemLinks.Add(btnAddServer, true);
                        popupMenu.ItemLinks.Add(btnAddFolder, true);

                        break;
                }

                popupMenu.EndUpdate();

                popupMenu.ShowPopup(Control.MousePosition);
            }
        }

        private void ttcObjectsToolTips_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is DevExpress.XtraTreeList.TreeList)
            {
                DevExpress.XtraTreeList.TreeList tl = (DevExpress.XtraTreeList.TreeList)e.SelectedControl;
                DevExpress.XtraTreeList.TreeListHitInfo hi = tl.CalcHitInfo(e.ControlMousePosition);

                if (ServerTreeListControl.GetDataRecordByNode(hi.Node) is SqlServerInfo server)
                {
                    // Servers without discovery parameters get no tooltip at all.
                    if (server.DiscoveryParams == null)
                    {
                        return;
                    }

                    StringBuilder tooltip = new StringBuilder();

                    // The first line is always the address. The lines after it are added only for
                    // their conditions.
                    tooltip.AppendLine(server.Address.ToString());

                    object cellInfo = new DevExpress.XtraTreeList.TreeListCellToolTipInfo(hi.Node, hi.Column, null);

                    // Any status other than Running, including null, adds the not-available line,
                    // with the status formatted into the resource text.
                    if (server.DiscoveryParams != null && server.ServerStatus != ServiceControllerStatus.Running)
                    {
                        string tip = string.Format(Shared.Properties.Resources.Tooltip_IsNotAvailable, server.ServerStatus);
                        tooltip.AppendLine(tip);
                    }

                    if (server.IsImpactScorFailed)
                    {
                        string tip2 = Shared.Properties.Resources.Tooltip_HealthCheckFailed;
                        tooltip.AppendLine(tip2);
                    }

                    // The agent warning appears only when the server itself is running, so a
                    // stopped server shows only the not-available line.
                    if (server.DiscoveryParams != null && server.AgentStatus != ServiceControllerStatus.Running && server.ServerStatus == ServiceControllerStatus.Running)
                    {
                        string tip3 = Shared.Properties.Resources.Tooltip_SqlServerAgentNotRunning;
                        tooltip.AppendLine(tip3);
                    }

                    e.Info = new DevExpress.Utils.ToolTipControlInfo(cellInfo, tooltip.ToString());
                }
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer-owned components, such as the image collection, tooltips, popup
        /// menu and bar manager, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree, the image collection, the tooltip controller, the popup menu and every
        /// bar item, then wires the tree, tooltip and bar-item event handlers that the rest of the
        /// class relies on. SetIcons must run after it. Item Ids run from 0 to 18, so MaxItemId is
        /// set to 19.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerExplorerControl));
            this.ServerTreeListControl = new DevExpress.XtraTreeList.TreeList();
            this.Server = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.icObjectIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.ttcObjectsToolTips = new DevExpress.Utils.ToolTipController(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnAddServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddFolder = new DevExpress.XtraBars.BarButtonItem();
            this.BtnEditServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnStartServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnStopServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnRestartServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnStartAgent = new DevExpress.XtraBars.BarButtonItem();
            this.btnStopAgent = new DevExpress.XtraBars.BarButtonItem();
            this.btnRestartAgent = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditFolder = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveFolder = new DevExpress.XtraBars.BarButtonItem();
            this.BtnRemoveServer = new DevExpress.XtraBars.BarButtonItem();
            this.subMenuServer = new DevExpress.XtraBars.BarSubItem();
            this.subMenuAgent = new DevExpress.XtraBars.BarSubItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.BtnImportSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.BtnNewSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.BtnExportSnapShot = new DevExpress.XtraBars.BarButtonItem();
            this.BtnDeleteSnapShot = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ServerTreeListControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icObjectIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // tlServers
            // 
            this.ServerTreeListControl.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Server});
            this.ServerTreeListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ServerTreeListControl.Location = new System.Drawing.Point(0, 0);
            this.ServerTreeListControl.Name = "tlServers";
            this.ServerTreeListControl.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.ServerTreeListControl.OptionsBehavior.Editable = false;
            this.ServerTreeListControl.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.ServerTreeListControl.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.ServerTreeListControl.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.ServerTreeListControl.OptionsMenu.ShowExpandCollapseItems = false;
            this.ServerTreeListControl.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.ServerTreeListControl.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.ServerTreeListControl.OptionsView.ShowColumns = false;
            this.ServerTreeListControl.OptionsView.ShowHorzLines = false;
            this.ServerTreeListControl.OptionsView.ShowIndicator = false;
            this.ServerTreeListControl.OptionsView.ShowVertLines = false;
            this.ServerTreeListControl.SelectImageList = this.icObjectIcons;
            this.ServerTreeListControl.Size = new System.Drawing.Size(152, 226);
            this.ServerTreeListControl.TabIndex = 0;
            this.ServerTreeListControl.ToolTipController = this.ttcObjectsToolTips;
            this.ServerTreeListControl.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tlServers_FocusedNodeChanged);
            this.ServerTreeListControl.CustomColumnDisplayText += new DevExpress.XtraTreeList.CustomColumnDisplayTextEventHandler(this.tlServers_CustomColumnDisplayText);
            this.ServerTreeListControl.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.tlServers_CalcNodeDragImageIndex);
            this.ServerTreeListControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.tlServers_DragDrop);
            this.ServerTreeListControl.DragOver += new System.Windows.Forms.DragEventHandler(this.tlServers_DragOver);
            this.ServerTreeListControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlServers_MouseDown);
            // 
            // Server
            // 
            this.Server.Caption = "Server";
            this.Server.FieldName = "Server";
            this.Server.Name = "Server";
            this.Server.Visible = true;
            this.Server.VisibleIndex = 0;
            // 
            // icObjectIcons
            // 
            this.icObjectIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icObjectIcons.ImageStream")));
            // 
            // ttcObjectsToolTips
            // 
            this.ttcObjectsToolTips.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcObjectsToolTips_GetActiveObjectInfo);
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.icObjectIcons;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddServer,
            this.btnAddFolder,
            this.BtnEditServer,
            this.btnStartServer,
            this.btnStopServer,
            this.btnRestartServer,
            this.btnStartAgent,
            this.btnStopAgent,
            this.btnRestartAgent,
            this.btnEditFolder,
            this.btnRemoveFolder,
            this.BtnRemoveServer,
            this.subMenuServer,
            this.subMenuAgent,
            this.btnRefresh,
            this.BtnImportSnapshot,
            this.BtnNewSnapshot});
            this.barManager.MaxItemId = 19;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(152, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 226);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(152, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 226);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(152, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 226);
            // 
            // btnAddServer
            // 
            this.btnAddServer.Caption = "Add server";
            this.btnAddServer.Id = 0;
            this.btnAddServer.Name = "btnAddServer";
            this.btnAddServer.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAddServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnAddServer_ItemClick);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Caption = "Add folder";
            this.btnAddFolder.Id = 1;
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnAddFolder_ItemClick);
            // 
            // BtnEditServer
            // 
            this.BtnEditServer.Caption = "Edit connection";
            this.BtnEditServer.Id = 2;
            this.BtnEditServer.Name = "BtnEditServer";
            // 
            // btnStartServer
            // 
            this.btnStartServer.Caption = "Start";
            this.btnStartServer.Id = 3;
            this.btnStartServer.Name = "btnStartServer";
            this.btnStartServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStartServer_ItemClick);
            // 
            // btnStopServer
            // 
            this.btnStopServer.Caption = "Stop";
            this.btnStopServer.Id = 4;
            this.btnStopServer.Name = "btnStopServer";
            this.btnStopServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStopServer_ItemClick);
            // 
            // btnRestartServer
            // 
            this.btnRestartServer.Caption = "Restart";
            this.btnRestartServer.Id = 5;
            this.btnRestartServer.Name = "btnRestartServer";
            this.btnRestartServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRestartServer_ItemClick);
            // 
            // btnStartAgent
            // 
            this.btnStartAgent.Caption = "Start";
            this.btnStartAgent.Id = 6;
            this.btnStartAgent.Name = "btnStartAgent";
            this.btnStartAgent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStartAgent_ItemClick);
            // 
            // btnStopAgent
            // 
            this.btnStopAgent.Caption = "Stop";
            this.btnStopAgent.Id = 7;
            this.btnStopAgent.Name = "btnStopAgent";
            this.btnStopAgent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStopAgent_ItemClick);
            // 
            // btnRestartAgent
            // 
            this.btnRestartAgent.Caption = "Restart";
            this.btnRestartAgent.Id = 8;
            this.btnRestartAgent.Name = "btnRestartAgent";
            this.btnRestartAgent.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRestartAgent_ItemClick);
            // 
            // btnEditFolder
            // 
            this.btnEditFolder.Caption = "Edit folder";
            this.btnEditFolder.Id = 9;
            this.btnEditFolder.Name = "btnEditFolder";
            this.btnEditFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnEditFolder_ItemClick);
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.Caption = "Remove folder";
            this.btnRemoveFolder.Id = 10;
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnRemoveFolder_ItemClick);
            // 
            // BtnRemoveServer
            // 
            this.BtnRemoveServer.Caption = "Remove";
            this.BtnRemoveServer.Id = 11;
            this.BtnRemoveServer.Name = "BtnRemoveServer";
            // 
            // subMenuServer
            // 
            this.subMenuServer.AllowRightClickInMenu = false;
            this.subMenuServer.Caption = "Server";
            this.subMenuServer.Id = 12;
            this.subMenuServer.Name = "subMenuServer";
            // 
            // subMenuAgent
            // 
            this.subMenuAgent.Caption = "Agent";
            this.subMenuAgent.Id = 13;
            this.subMenuAgent.Name = "subMenuAgent";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 14;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnRefresh_ItemClick);
            // 
            // BtnImportSnapshot
            // 
            this.BtnImportSnapshot.Caption = "Import snaphot";
            this.BtnImportSnapshot.Id = 15;
            this.BtnImportSnapshot.Name = "BtnImportSnapshot";
            // 
            // BtnNewSnapshot
            // 
            this.BtnNewSnapshot.Caption = "New snaphot";
            this.BtnNewSnapshot.Id = 16;
            this.BtnNewSnapshot.Name = "BtnNewSnapshot";
            // 
            // BtnExportSnapShot
            // 
            this.BtnExportSnapShot.Caption = "Export snaphot";
            this.BtnExportSnapShot.Id = 17;
            this.BtnExportSnapShot.Name = "BtnExportSnapShot";
            // 
            // BtnDeleteSnapShot
            // 
            this.BtnDeleteSnapShot.Caption = "Delete snaphot";
            this.BtnDeleteSnapShot.Id = 18;
            this.BtnDeleteSnapShot.Name = "BtnDeleteSnapShot";
            this.BtnDeleteSnapShot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnDeleteSnapShot_ItemClick);
            // 
            // ServerExplorerControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ServerTreeListControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ServerExplorerControl";
            this.Size = new System.Drawing.Size(152, 226);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ServerExplorerControl_DragDrop);
            ((System.ComponentModel.ISupportInitialize)(this.ServerTreeListControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icObjectIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
