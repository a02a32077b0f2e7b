/*
 * Shows the stored server instances in a multi-select grid and exposes its popup-menu buttons so
 * the owner can handle clicks; this class attaches no ItemClick handlers to them.
 * RefreshDataSource reloads rows from XController.Repository into m_servers and binds a
 * name-sorted BindingList copy. RefreshServers updates each server's Status on worker tasks and
 * calls UpdateGrid, which marshals the redraw to the UI thread. Checked rows are read through
 * m_gridViewHelper, which the constructor must create before Checked, CheckedRows, SaveServerList
 * or CheckSelectedActivities are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Classes.WCFConnector;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Events;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Utilities;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Controllers;
using SelsaRen.Manage.UI.Classes.Controls;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.UI.DataServiceReference;
using SelsaRen.Manage.UI.Properties;
using DevExpress.XtraGrid.Views.Base;

namespace SelsaRen.Manage.UI.Controls
{
	public partial class InventoryGridControl : axBaseControl
	{
        /// <summary>
        /// Working list of servers: SetDatasource replaces it with the caller's list, and
        /// RefreshDataSource clears and refills it; the grid is bound to a sorted copy, so this
        /// list's order is not the grid's row order.
        /// </summary>
        private System.Collections.Generic.List<SelsaRen.Manage.Shared.Info.ServerInstance> m_servers = new System.Collections.Generic.List<SelsaRen.Manage.Shared.Info.ServerInstance>();

        /// <summary>
        /// Vertical DPI from the constructor, kept in a static field shared by every instance, so
        /// each newly built control overwrites it.
        /// </summary>
        public static float dy;

		public System.Collections.Generic.List<SelsaRen.Manage.Shared.Info.ServerInstance> Servers 
        {
            get 
            {
                return m_servers;
            }
            set 
            {
                m_servers = value;
            }
        }

		/// <summary>
		/// Row objects for the rows whose selector checkbox is ticked, as reported by the grid
		/// helper.
		/// </summary>
		public SelsaRen.Manage.Shared.Info.ServerInstance[] Checked => m_gridViewHelper.GetCheckedRowsObjects<SelsaRen.Manage.Shared.Info.ServerInstance>();

        public int[] CheckedRows => m_gridViewHelper.GetCheckedRows();

		/// <summary>
		/// Servers whose connection failed during RefreshServers(showDialog: true); reset to an
		/// empty list at the start of each such call.
		/// </summary>
		public System.Collections.Generic.List<SelsaRen.Manage.Shared.Info.ServerInstance> NeedLoginServers { get; set; }

		public DevExpress.XtraGrid.Views.Grid.GridView GridView => this.gvInventoryGrid;

		public DevExpress.XtraBars.BarButtonItem BtnExportToDoc => this.btnExportToDoc;

		public DevExpress.XtraBars.BarButtonItem BtnExportToPdf => this.btnExportToPdf;

		public DevExpress.XtraBars.BarButtonItem BtnExportToXlsx => this.btnExportToXlsx;

		public DevExpress.XtraBars.BarButtonItem BtnEditServer => this.btnEditServer;

		public DevExpress.XtraBars.BarButtonItem BtnAddManualy => this.btnAddManualy;

		public DevExpress.XtraBars.BarButtonItem BtnFromLastScan => this.btnFromLastScan;

		public DevExpress.XtraBars.BarButtonItem BtnScan => this.btnScan;

		public DevExpress.XtraBars.BarButtonItem BtnRemoveServer => this.btnRemoveServer;

		public DevExpress.XtraBars.BarButtonItem BtnExportToFile => this.btnExportToFile;

		public DevExpress.XtraBars.BarButtonItem BtnImportFromFile => this.btnImportFromFile;

		private SelsaRen.Manage.UI.Classes.GridViewHelper m_gridViewHelper;

		private object m_selectedNode = null;

		#region Constructor
		/// <summary>
		/// InitializeComponent must run first because SetIcons, the helper and the event wiring all
		/// use designer-created items.
		/// </summary>
		public InventoryGridControl()
		{
			InitializeComponent();
			SetIcons();

            using (var graphics = CreateGraphics())
            {
                dy = graphics.DpiY;
            }

			// The helper turns on checkbox multi-selection, adds its menu links to popupMenu and
			// supplies the header-draw, mouse-down and popup-showing handlers attached below.
			m_gridViewHelper = new SelsaRen.Manage.UI.Classes.GridViewHelper(gvInventoryGrid);
            m_gridViewHelper.SetupMultiSelection();
			m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu, -1);
			gvInventoryGrid.CustomDrawColumnHeader+=m_gridViewHelper.GridView_CustomDrawColumnHeader;
			this.gvInventoryGrid.MouseDown+=m_gridViewHelper.GridView_MouseDown;
			gvInventoryGrid.PopupMenuShowing+=m_gridViewHelper.GridView_PopupMenuShowing;
			// Binds the empty initial list; the later load methods replace this with a sorted
			// BindingList.
			gcInventoryGrid.DataSource = Servers;
		}

		private void SetIcons()
		{
			btnSubMenuAdd.ImageOptions.Image = Icons.Increment.Small();
			btnAddManualy.ImageOptions.Image = Icons.Gear.Small(Overlays.Add);
			btnFromLastScan.ImageOptions.Image = Icons.Lense.Small(Overlays.Add);
			btnScan.ImageOptions.Image = Icons.Lense.Small();

			btnEditServer.ImageOptions.Image = Icons.Pencil.Small();
			btnRemoveServer.ImageOptions.Image = Icons.X.Small();
			subMenuExport.ImageOptions.Image = Icons.ArrowRight.Small();
			btnExportToFile.ImageOptions.Image = Icons.Zip.Small();
			btnExportToDoc.ImageOptions.Image = Icons.Word.Small();
			btnExportToXlsx.ImageOptions.Image = Icons.Excel.Small();
			btnExportToPdf.ImageOptions.Image = Icons.Pdf.Small();
			btnExportToFile.ImageOptions.Image = Icons.Gear.Small(Overlays.Down, OverlayDock.TopRight);
			btnImportFromFile.ImageOptions.Image = Icons.Gear.Small(Overlays.Up, OverlayDock.TopLeft);
		}

        #endregion

        #region Methods

        //Deleting servers
        public void DeleteServers(List<ServerInstance> list)
        {
            // The wait dialog is hidden on both the success and the failure path, so it never
            // stays open.
            PleaseWait.Initialize(this.ParentForm);
            PleaseWait.Show("Please wait", "Server is being deleted");
              
            try
            {
                // Health checks are removed by ParameterID before the servers themselves are
                // deleted, and the grid is then reloaded from the repository.
                var target = new List<int>();
                foreach (ServerInstance target1 in list)
                {
                    target.Add((int)target1.ParameterID);
                }

                XController.Repository.RemoveHealthCheck(target);
                XController.Repository.DeleteServers(list);
                RefreshDataSource();
                PleaseWait.Hide();
            }
            catch(Exception ex)
            {
                PleaseWait.Hide();
                Logger.Exception(ex);
                MetroMessage.Exception(this.ParentForm, ex);
                Telemetry.Instance.Exception(ex);
            }

        }

        //Refresh all servers
        public async Task RefreshServers(bool showDialog = false)
        {
            // One task per server; the method awaits them all at the end, so an exception other
            // than ServerInstanceException escapes from a task and is rethrown by Task.WhenAll.
            List<Task> refreshServer = new List<Task>();

            if(showDialog){
                NeedLoginServers = new List<ServerInstance>();
            }

            foreach (var server in Servers)
            {
                server.Status = ServerStatus.Refreshing;
                // Each task runs off the UI thread, which is why it uses UpdateGrid rather than
                // touching the grid directly.
                refreshServer.Add(Task.Run(() =>
                {
                    server.Status = ServerStatus.Connecting;
                    Thread.Sleep(500);
                    UpdateGrid();

                    try
                    {
                        ConnectionHelper.Connect(server);
                        server.Status = ServerStatus.Checking;
                        server.CanConnect = true;
                    }
                    catch (ServerInstanceException ex)
                    {
                        Logger.Exception(ex);
                        Telemetry.Instance.Exception(ex);
                        
                        // With showDialog the failing server keeps its current status and is
                        // queued for login; without it, its status is derived from the exception.
                        if (showDialog)
                        {
                            // Several tasks can fail at once, so additions to the shared list are
                            // serialized on the list itself.
                            lock (NeedLoginServers)
                            {
                                NeedLoginServers.Add(server);
                            }
                        }
                        else
                        {
                            server.Status = ServerInstanceHelper.GetServerStatus(ex);
                        }
                    }

                    UpdateGrid();
                    Thread.Sleep(500);

                }));

                // NeedUpdateString returns a pair: index 0 is the text for the Latest update
                // column and index 1 is the link opened by the hyperlink click.
                string[] needUpdate = NeedUpdateClass.NeedUpdateString(server.Version);
                server.NeedUpdate = needUpdate[0];
                server.Link = needUpdate[1];

                UpdateGrid();
            }
            // The grid is reloaded here, before the connection tasks are awaited, so tasks may
            // still be updating statuses after the rebind.
            RefreshDataSource();
            await Task.WhenAll(refreshServer);
        }

        //Check if some row is selected
        public bool CheckSelectedActivities()
        {
            // Reports an info message to the user when nothing is checked and returns false;
            // callers use this as a guard before acting on checked rows.
            int[] checkedActivities = m_gridViewHelper.GetCheckedRows();

            if (checkedActivities.Length == 0)
            {
                MetroMessage.Info(this, Resources.NoSelectedRows);
                return false;
            }
            return true;
        }

        //Set inventory grid data source
        public void SetDatasource(List<ServerInstance> servers)
        {
            // Stores the caller's list itself while binding a sorted copy, so sorting does not
            // reorder the caller's list.
            this.m_servers = servers;
            List<SelsaRen.Manage.Shared.Info.ServerInstance> sortedServerList = servers.OrderBy(o => o.ServerName).ToList();

            gcInventoryGrid.BeginUpdate();
            gcInventoryGrid.DataSource = new System.ComponentModel.BindingList<SelsaRen.Manage.Shared.Info.ServerInstance>(sortedServerList);
            gcInventoryGrid.EndUpdate();
            gvInventoryGrid.RefreshData();

            // BestFitColumns runs only when there are rows to measure.
            if (servers.Count > 0)
            {
                gvInventoryGrid.BestFitColumns();
            }
        }

        //Refresh inventory datasource
        public void RefreshDataSource()
        {
            // Unbinding first means the grid does not display m_servers while it is cleared and
            // refilled below.
            gcInventoryGrid.DataSource = null;
            List<SqlServerInfo> servers = XController.Repository.GetAllServers();
            m_servers.Clear();
            
            foreach (var server in servers)
            {
                // Copies the repository Id into ParameterID, the field that SetSelecteddRow looks
                // up and DeleteServers sends to the repository.
                server.DiscoveryParams.ServerInstance.ParameterID = server.Id;
                string[] needUpdate = NeedUpdateClass.NeedUpdateString(server.DiscoveryParams.ServerInstance.Version);
                server.DiscoveryParams.ServerInstance.NeedUpdate = needUpdate[0];
                server.DiscoveryParams.ServerInstance.Link = needUpdate[1];
                // The Maintenance text is written only when maintenance info exists and is active;
                // otherwise the instance's existing value stays.
                if (server.MaintenanceInfo?.Active == true)
                {
                    server.DiscoveryParams.ServerInstance.Maintenance = $"From : {server.MaintenanceInfo.DateFrom} - to : {server.MaintenanceInfo.DateTo}";
                }            
                server.DiscoveryParams.ServerInstance.Checker = false;
                m_servers.Add(server.DiscoveryParams.ServerInstance);
            }
            var sortedServerList = m_servers.OrderBy(o => o.ServerName).ToList();
            gcInventoryGrid.DataSource = new System.ComponentModel.BindingList<ServerInstance>(sortedServerList);
            gvInventoryGrid.RefreshData();
            if (m_servers.Count > 0)
            {
                gvInventoryGrid.BestFitColumns();
                // Caps column widths through the helper after best fit, here with a limit of 350.
                m_gridViewHelper.CheckColumnWidth(350);
            }

        }
        //Refresh inventory grid
        public void UpdateGrid()
        {
            try
            {
                // Refresh and best fit run on the grid's own thread: Invoke when called from a
                // worker task, directly otherwise.
                Action invokeAction = () =>
                {
                    gvInventoryGrid.RefreshData();
                    gvInventoryGrid.BestFitColumns();
                };
                if (this.GridView.GridControl.InvokeRequired)
                {
                    this.GridView.GridControl.Invoke(invokeAction);
                }
                else
                {
                    invokeAction();
                }
            }
            catch (Exception)
            {
            }
        }
        //When server selection changes
        public void gvInventoryGrid_SelectionChanged(object node)
        {
            m_selectedNode = node;
            // Uses an exact type comparison, so a subclass of SqlServerInfo does not match;
            // snapshot nodes are ignored.
            if (m_selectedNode != null && m_selectedNode.GetType() == typeof(SqlServerInfo))
            {
                var selectedNode = m_selectedNode as SqlServerInfo;
                if (!selectedNode.IsSnapshot)
                {
                    SetSelecteddRow(selectedNode.Id);
                }
            }
        }
        //Select certain row
        public void SetSelecteddRow(int? serverId = 0)
        {
            // When the id is not found LocateByValue returns a negative handle, and the first row
            // (handle 0) is selected instead; for example an id of 7 that no row holds selects row
            // 0.
            gvInventoryGrid.ClearSelection();
            int rowHandler = (gvInventoryGrid.LocateByValue("ParameterID", serverId) < 0) ? 0 : gvInventoryGrid.LocateByValue("ParameterID", serverId);
            gvInventoryGrid.SelectRow(rowHandler);
            gvInventoryGrid.FocusedRowHandle = rowHandler;
            gvInventoryGrid.MakeRowVisible(rowHandler);
        }

        /// <summary>
        /// Forces landscape pages whenever the grid view is printed or exported through a printing
        /// system.
        /// </summary>
        private void GvInventoryGrid_PrintInitialize(object sender, PrintInitializeEventArgs e)
        {
            (e.PrintingSystem as DevExpress.XtraPrinting.PrintingSystemBase).PageSettings.Landscape = true;
        }

        /// <summary>
        /// Save the checked servers to the server list file
        /// </summary>
        public void SaveServerList(string path)
        {
            // Writes only the checked rows, read back from the grid by row handle, to the file at
            // path.
            SelsaRen.Manage.Shared.Classes.ServerList sl = new SelsaRen.Manage.Shared.Classes.ServerList();
            foreach (int row in m_gridViewHelper.GetCheckedRows())
            {
                sl.RegisteredInstances.Add((SelsaRen.Manage.Shared.Info.ServerInstance)this.gvInventoryGrid.GetRow(row));
            }
            sl.ServersFile = path;
            sl.Save();
        }

        private void gvInventoryGrid_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only the Latest update column gets the hyperlink editor, and only when its value is
            // not "N/A"; a null value also gets it because null differs from "N/A".
            if (e.Column.Name == "gcLatestUpdate")
            {
                var row = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                string item = row.GetRowCellValue(e.RowHandle, e.Column) as string;

                if (item != "N/A")
                {
                    e.RepositoryItem = repositoryItemHyperLinkEdit1;
                }
            }
        }

        private void repositoryItemHyperLinkEdit1_Click(object sender, EventArgs e)
        {
            // Opens the focused row's Link through the shell, skipping empty links and "N/A".
            SelsaRen.Manage.Shared.Info.ServerInstance item = this.gvInventoryGrid.GetFocusedRow() as SelsaRen.Manage.Shared.Info.ServerInstance;
            string link = item.Link;
            if (!String.IsNullOrEmpty(link) && link != "N/A")
            {
                System.Diagnostics.Process.Start(link);
            }
        }
        #endregion Methods
    }
}
