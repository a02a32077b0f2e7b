/*
 * Shows registered server instances in a DevExpress grid with checkbox multi-selection, sorted by
 * server name, and exposes the popup menu buttons so the host can wire them up. InitGrid takes the
 * registered instances, passes the same list to the discovery controller and binds it.
 * RefreshServers then probes every server on worker tasks, changing each one's status and update
 * fields and calling UpdateGrid, which moves the repaint onto the UI thread. Cell events swap raw
 * values for readable text, draw a per-type icon in the server column, and turn the latest-update
 * cell into a hyperlink when it has a link.
 */
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Extensions;
using SelsaRen.Discover.UI.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Defrag.UI.Helpers;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Discover.UI.Controls
{
    public partial class ServersGrid : XtraUserControl
    {
        #region Fields

        /// <summary>
        /// RefreshServers walks this list, but the grid binds a sorted copy. Rows are the same
        /// objects, so status changes show up, while items added here stay hidden until
        /// SetDatasource runs again.
        /// </summary>
        private List<ServerInstance> m_servers = new List<ServerInstance>();
        private GridViewHelper m_gridViewHelper;
        /// <summary>
        /// This is static, so each new grid overwrites it with its own vertical DPI, for example 96
        /// at standard scaling.
        /// </summary>
        public static float dy;

        #endregion

        #region Properties

        public BarButtonItem BtnAddServers => btnAddServers;

        public BarButtonItem BtnEditServers => btnEditServers;

        public BarButtonItem BtnRefreshServers => btnRefreshServers;

        public BarButtonItem BtnRemoveServers => btnRemoveServers;

        public BarButtonItem BtnScan => btnScan;

        /// <summary>
        /// Returns the ServerInstance objects behind the checked rows, in whatever order the helper
        /// returns them.
        /// </summary>
        public ServerInstance[] Checked => m_gridViewHelper.GetCheckedRowsObjects<ServerInstance>();

        public GridView GridView => gridViewServers;

        /// <summary>
        /// Stays null until RefreshServers runs with showDialog set to true. From then on it holds
        /// the servers whose connection threw ServerInstanceException.
        /// </summary>
        public List<ServerInstance> NeedLoginServers{ get; set; }

        public PopupMenu PopupMenu => popupMenu1;

        /// <summary>
        /// Returns grid row handles, not indexes into Servers. The two can differ because the grid
        /// is sorted by name.
        /// </summary>
        public int[] Selection => m_gridViewHelper.GetCheckedRows();

        public List<ServerInstance> Servers { get => m_servers; }

        #endregion

        #region Constructor

        public ServersGrid()
        {
            InitializeComponent();

            // Has to come after InitializeComponent, which creates the buttons and the image
            // collection. The seven images added there line up by position with indexes 0 to 6 of
            // the status image combo items.
            SetIcons();

            #region Get DPI ratio

            //Get the DPI, see if it is standard (96 DPI) or large (120 DPI)
            using (var graphics = this.CreateGraphics())
            {
                dy = graphics.DpiY;
            }

            #endregion

            // The helper is bound to the grid view before its mouse, header-draw and popup
            // handlers are hooked up below.
            m_gridViewHelper = new GridViewHelper(GridView);
            m_gridViewHelper.SetupMultiSelection();

            this.GridView.MouseDown += m_gridViewHelper.GridView_MouseDown;
            this.GridView.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu1, -1);

            GridView.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
        }

        #endregion

        #region Methods
        public void InitGrid()
        {
            // The registry's list is used directly, not copied, so the discovery controller and
            // this control share the same object.
            m_servers = ServerList.Instance.RegisteredInstances;
            DiscoveryController.Instance.AddRegisteredServers(m_servers);
            SetDatasource(m_servers);
        }

        /// <summary>
        /// Refreshes all servers to determine if an instance is online or offline
        /// </summary>
        public async Task RefreshServers(bool showDialog = false)
        {
            List<Task> tasks = new List<Task>();
            // A fresh list is made only in dialog mode. Otherwise the list from the last
            // dialog-mode call is kept as it was.
            if (showDialog)
                NeedLoginServers = new List<ServerInstance>();
            foreach (ServerInstance server in Servers)
            {
                // Set on the calling thread, so every row reads Refreshing before its task changes
                // it to Connecting.
                server.Status = ServerStatus.Refreshing;
                tasks.Add(
                    Task.Run(() =>
                    {
                        // Each task sleeps about one second in total, in two 500 ms pauses around
                        // the connect, and repaints twice.
                        server.Status = ServerStatus.Connecting;
                        Thread.Sleep(500);
                        UpdateGrid();
                        try
                        {
                            ConnectionHelper.Connect(server);
                            server.Status = ServerStatus.Online;
                            server.CanConnect = true;
                        }
                        catch (ServerInstanceException e)
                        {
                            Logger.Exception(e);
                            // In dialog mode a failed server keeps Connecting as its status and
                            // goes into the list under a lock, because many tasks add to it at
                            // once. Otherwise its status is worked out from the exception. Any
                            // other exception type faults the task.
                            if (showDialog)
                                lock (NeedLoginServers)
                                    NeedLoginServers.Add(server);
                            else
                                server.Status = ServerInstanceHelper.GetServerStatus(e);
                        }
                        UpdateGrid();
                        Thread.Sleep(500);
                    })
                );
                // Runs on the calling thread while the tasks are running. Element 0 is the text
                // shown in the Latest update column and element 1 is the link opened when it is
                // clicked.
                var versionResult = NeedUpdateClass.NeedUpdateString(server.Version);
                server.NeedUpdate = versionResult[0];
                server.Link = versionResult[1];
                UpdateGrid();
            }
            UpdateGrid();
            // If any task faulted, this await throws that task's exception to the caller.
            await Task.WhenAll(tasks);
        }

        public void SetDatasource(List<ServerInstance> servers)
        {
            // The caller's unsorted list is kept. The grid gets a new BindingList built from a
            // name-sorted copy.
            m_servers = servers;
            var sortedServers = servers.OrderBy(o => o.ServerName).ToList();
            gridControlServers.DataSource = new BindingList<ServerInstance>(sortedServers);
            GridView.RefreshData();
            // Column best-fit is skipped when the list is empty.
            if(servers.Count > 0)
            {
                GridView.BestFitColumns();
            }
        }

        /// <summary>
        /// Can be called from any thread. From a worker it uses Invoke, which blocks until the UI
        /// thread has refreshed the grid. All exceptions are swallowed, so a failed repaint leaves
        /// the grid as it was.
        /// </summary>
        public void UpdateGrid()
        {
            try
            {
                Action action = delegate ()
                {
                    this.GridView.RefreshData();
                    this.GridView.BestFitColumns();
                };

                if (this.GridView.GridControl.InvokeRequired)
                {
                    this.GridView.GridControl.Invoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (Exception)
            {
            }
        }



        #endregion

        #region Events
        private void gridViewServers_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // The column is bound to NeedUpdate. Any value other than "N/A" turns the cell into a
            // hyperlink.
            if (e.Column.Name.Equals("LatestUpdate"))
            {
                if ((sender as GridView).GetRowCellValue(e.RowHandle, e.Column) as string != "N/A")
                    e.RepositoryItem = repositoryItemHyperLinkEdit1;
            }
        }

        private void SetImageAndText(RepositoryItemTextEdit info, int rowHandle)
        {
            // The column's single text editor is shared by all rows. Its ContextImage is reset
            // just before each cell is drawn, so each row shows the icon for its own type. Rows
            // that are not a ServerInstance keep the last image.
            ServerInstance server = GridView.GetRow(rowHandle) as ServerInstance;
            if (server != null)
            {
                info.ContextImage = GetImageByRowHandle(server.Type, rowHandle);
            }
        }

        #endregion

        private void repositoryItemHyperLinkEdit1_Click(object sender, EventArgs e)
        {
            // Opens the link of the focused row, which the mouse-down editor mode focuses before
            // the click arrives.
            var serverRow = gridViewServers.GetFocusedRow() as ServerInstance;

            var link = serverRow.Link;

            // An empty link or "N/A" does nothing. Any other value is handed to the shell to open.
            if (!String.IsNullOrEmpty(link) && link != "N/A")
                Process.Start(link);
        }

        private Image GetImageByRowHandle(InstanceType type, int rowHandle)
        {
            // SqlServer, SSAS, SSIS and SSRS each get their own icon. Every other instance type
            // gets a generic one.
            if (type == InstanceType.SqlServer)
            {
                return IconsExtensions.Small(Icons.MicrosoftSqlLogo, BackColorType.None);
            }
            if(type == InstanceType.SSAS)
            {
                return IconsExtensions.Small(Icons.SsasInstance, BackColorType.None);
            }
            if(type == InstanceType.SSIS)
            {
                return IconsExtensions.Small(Icons.IntegrationServices, BackColorType.None);
            }
            if (type == InstanceType.SSRS)
            {
                return IconsExtensions.Small(Icons.WebPortal, BackColorType.None);
            }
            else
            {
                return IconsExtensions.Small(Icons.CurrentInstance, BackColorType.None);
            }
        }

        private void SetIcons()
        {
            btnScan.ImageOptions.Image = IconsExtensions.Small(Icons.ScanResults, BackColorType.None);
            btnAddServers.ImageOptions.Image = IconsExtensions.Small(Icons.Add1, BackColorType.None);
            btnEditServers.ImageOptions.Image = IconsExtensions.Small(Icons.Edit1, BackColorType.None);
            btnRemoveServers.ImageOptions.Image = IconsExtensions.Small(Icons.Remove1, BackColorType.None);
            btnRefreshServers.ImageOptions.Image = IconsExtensions.Small(Icons.Refresh1, BackColorType.None);

            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.Unknown, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.ConnectionQueued, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.Unknown1, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.Retrieving, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.Finished1, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.Canceled1, BackColorType.None));
            imageCollectionServerGrid.AddImage(IconsExtensions.Small(Icons.SourceProvider, BackColorType.None));

        }
        private void gridViewServers_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Only the displayed text changes, while the bound values stay the same. LoginError
            // becomes "Login error", SqlServer becomes "SQL Server", and an empty IP shows as
            // "Unknown".
            if(e.Column.ToString()== "Status" && e.DisplayText.Equals("LoginError"))
            {
                e.DisplayText = "Login error";
            }
            if (e.Column.ToString() == "Type" && e.DisplayText.Equals("SqlServer"))
            {
                e.DisplayText = "SQL Server";
            }
            if(e.Column.FieldName == "IP" && string.IsNullOrEmpty(e.DisplayText))
            {
                e.DisplayText = "Unknown";
            }
        }

        private void gridViewServers_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The server-name cell refreshes its type icon before it is painted.
            if (e.Column.FieldName == "ServerName")
            {
                RepositoryItemTextEdit info = e.Column.ColumnEdit as RepositoryItemTextEdit;
                if (info != null)
                {
                    SetImageAndText(info, e.RowHandle);
                }
            }
            else if (e.Column.Name == "Checker")
            {
                // Setting Handled stops the default painting of any column named Checker.
                e.Handled = true;
            }
        }
    }
}
