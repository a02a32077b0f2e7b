namespace SelsaRen.Discover.UI.Controls
{
    using System;
	using System.ComponentModel;
	using System.Drawing;
    using System.Windows.Forms;
	using System.Data.SqlClient;
    using System.Threading.Tasks;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Grid;
    using System.Collections.Generic;
    using SelsaRen.Discover.UI.Classes;
    using SelsaRen.Discover.UI.Enums;
    using SelsaRen.Discover.UI.Reports.Models;
    using SelsaRen.Discover.UI.Reports.Controllers;
    using SelsaRen.Common.UI;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Common.Discovery.Enums;
    using DevExpress.XtraGrid.Columns;
    using SelsaRen.Discover.UI.Helpers;
    using SelsaRen.Discover.UI.Properties;
    using System.Linq;

    public class Statistics : XtraUserControl
    {
        #region Private members
        private System.Windows.Threading.DispatcherTimer m_cpuTimer = new System.Windows.Threading.DispatcherTimer();
        private ServerInstance m_selectedServer;
        private List<ServerInstance> m_servers = new List<ServerInstance>();
        private ServerUsageReportModel m_ServerUsageStats;
        private Top10ReportModel m_Top10Databases;
        #endregion
        #region Public properties

        public int Servers { get; set; }

        #endregion
        #region Public members

        public Statistics()
        {
            InitializeComponent();
            SetIcons();
            InitColumns(treeListServers);
            ReportController.ExportType = ExportType.ServerUsage;
            ReportController.OwnerWin32Window = this;
            startCpuTimer();
        }

        public static void ClearAllForm(Control ctrl)
        {
            ctrl.Controls.Clear();
        }

        /// <summary>
        /// reset the chart
        /// </summary>
        public Task ClearChart()
        {
            CreateNodes(treeListServers);
            chtCpuUsage.Series.Clear();
            chtCpuUsage.DataSource = null;

            chtRamUsage.DataSource = null;

            chtHdUsage.Series.Clear();

            chtRamUsage.Series.Clear();

            chtTop10Databases.DataSource = null;
            grdTop10Databases.DataSource = null;

            return Task.FromResult(0);
        }

        /// <summary>
        /// Export to CSV
        /// </summary>
        public void ExportToCsv()
        {
            ReportController.ExportFormat = ExportFormat.Csv;
            ReportController.Export(m_ServerUsageStats, m_Top10Databases);
        }

        /// <summary>
        /// Export to HTML
        /// </summary>
        public void ExportToHtml()
        {
            ReportController.ExportFormat = ExportFormat.Html;
            ReportController.Export(m_ServerUsageStats, m_Top10Databases);
        }

        /// <summary>
        /// Export to image
        /// </summary>
        public void ExportToImg()
        {
            ReportController.ExportFormat = ExportFormat.Image;
            ReportController.Export(m_ServerUsageStats, m_Top10Databases);
        }

        /// <summary>
        /// Export to PDF
        /// </summary>
        public void ExportToPdf()
        {
            ReportController.ExportFormat = ExportFormat.Pdf;
            ReportController.Export(m_ServerUsageStats, m_Top10Databases);
        }

        /// <summary>
        /// Export to XLS
        /// </summary>
        public void ExportToXls()
        {
            ReportController.ExportFormat = ExportFormat.Xls;
            ReportController.Export(m_ServerUsageStats, m_Top10Databases);
        }

        /// <summary>
        /// Loads the registered server instances
        /// </summary>
        public void InitServers()
        {
            m_servers = ServerList.Instance.RegisteredInstances;
        }

        public Task RefreshChart()
        {
            if (!m_cpuTimer.IsEnabled)
            {
                m_cpuTimer.IsEnabled = true;
            }
            CreateNodes(treeListServers);
            UpdateGraph();

            return Task.FromResult(0);
        }

        public void StopTimerWork()
        {
            m_cpuTimer.Tick -= CpuMCpuTimerEventMCpuTimerTick;
            m_cpuTimer.IsEnabled = false;
        }

        #endregion
        #region Private and internal members
        private void CpuMCpuTimerEventMCpuTimerTick(object sender, EventArgs e)
        {
            if (m_ServerUsageStats != null && m_selectedServer != null)
            {
                var cpuResult = m_ServerUsageStats.CpuStatistics.ToList();

                using (SqlDataReader sqlDataReader = ConnectionHelper.ExecuteReader(m_selectedServer, SelsaRen.Discover.UI.Classes.TSQL.SqlQueries.GetCpuUsageQuery))
                {
                    if (sqlDataReader != null)
                    {
                        sqlDataReader.Read();
                        cpuResult.Add(new StatisticsEntryModel
                        {
                            DateTime = DateTime.Now,
                            Value = sqlDataReader.IsDBNull(0) ? 0 : (int)sqlDataReader.GetDouble(0)
                        });

                        m_ServerUsageStats.CpuStatistics = cpuResult.ToArray();
                    }
                    else
                    {
                        MetroMessage.Info(this, string.Format(Resources.ServerUnavailable, m_selectedServer.ServerName));
                        m_selectedServer.Status = ServerStatus.Unknown;
                        this.m_selectedServer = null;
                        this.m_cpuTimer.IsEnabled = false;
                    }

                    UpdateGraph();
                }

            }
        }
        private void CreateNodes(TreeList tl)
        {
            try
            {
                tl.Nodes.Clear();
                if (m_servers.Count(x => x.Type == InstanceType.SqlServer && x.Status == ServerStatus.Online) == 0)
                {
                    chtCpuUsage.Series.Clear();
                    chtCpuUsage.DataSource = null;

                    chtRamUsage.DataSource = null;

                    chtHdUsage.Series.Clear();

                    chtRamUsage.Series.Clear();

                    chtTop10Databases.DataSource = null;
                    grdTop10Databases.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }

            tl.BeginUnboundLoad();
            foreach (var server in m_servers)
            {
                try
                {
                    if (server.Type == InstanceType.SqlServer && server.Status == ServerStatus.Online)
                    {
                        var n = tl.AppendNode(new object[] { server.Computer, server.Instance, server.ServerName }, null);
                        n.Tag = server;
                        n.HasChildren = false;
                        n.ImageIndex = n.SelectImageIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    SelsaRen.Common.Logging.Logger.Warning("Server " + server.ServerName + " skipped because it's offline or not a SQL Server type", ex);
                }
            }
            tl.EndUnboundLoad();

            Servers = tl.Nodes.Count;
        }
        private void InitColumns(TreeList tl)
        {
            TreeListColumn tcServerName2 = treeListServers.Columns.Add();
            TreeListColumn tcServerName3 = treeListServers.Columns.Add();
            tcServerName2.VisibleIndex = -1;
            tcServerName3.VisibleIndex = -1;
            TreeListColumn tcServerName = treeListServers.Columns.Add();
            tcServerName.VisibleIndex = 0;
            tcServerName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            tcServerName.SortOrder = System.Windows.Forms.SortOrder.Ascending;
           
            
        }
        private void SetIcons()
        {
            imageCollection1.Clear();
            imageCollection1.ImageSize = SelsaRen.Common.UI.Icons.ServerSmall.Small().Size;
            imageCollection1.AddImage(SelsaRen.Common.UI.Icons.ServerSmall.Small()); // normal server
            imageCollection1.AddImage(SelsaRen.Common.UI.Icons.ServerSmall.Small(Overlays.Online)); // online server
            imageCollection1.AddImage(SelsaRen.Common.UI.Icons.ServerSmall.Small(Overlays.Offline)); // offline server
        }

        private bool isSupportingVolumeStats()
        {
            if (m_selectedServer.VersionName.Contains("Microsoft SQL Server 2005"))
            {
                return false;
            }

            if (m_selectedServer.Version.Contains("10.0."))
            {
                return false;
            }

            if (m_selectedServer.Version.Contains("10.50.1"))
            {
                return false;
            }

            return true;
        }

        private void SetServerUsageStats()
        {
            if (treeListServers.FocusedNode == null)
            {
                return;
            }
            this.m_selectedServer = treeListServers.FocusedNode.Tag as ServerInstance ?? this.m_servers.FirstOrDefault(x => x.Type == InstanceType.SqlServer && x.Status == ServerStatus.Online);
            try
            {
                var exe = string.Empty;
                var volumeStats = isSupportingVolumeStats();
                if (!volumeStats)
                {
                    exe = SelsaRen.Discover.UI.Classes.TSQL.SqlQueries.GetEnviromentResourcesQuery2005;
                    PleaseWait.Initialize(ParentForm);
                    PleaseWait.Show("Please wait", "Retrieving SQL Server usage statistics");
                    ConnectionHelper.EnableAutomationShell(m_selectedServer);
                }
                else
                {
                    exe = SelsaRen.Discover.UI.Classes.TSQL.SqlQueries.GetEnviromentResourcesQuery;
                }

                using (SqlDataReader reader = ConnectionHelper.ExecuteReader(m_selectedServer, exe))
                {
                    reader.Read();
                    this.m_ServerUsageStats = new ServerUsageReportModel
                    {
                        ServerName = m_selectedServer?.ServerName,
                        MemoryUsageUnit = "MB",
                        CpuStatistics = new[]
                        {
                            new StatisticsEntryModel
                            {
                                DateTime = DateTime.Now,
                                Value = 0
                            }
                        },
                        RamUsagePie = new[]
                        {
                            new StatisticsEntryPieModel
                            {
                                Caption = "Available",
                                Value = reader.IsDBNull(1) ? 0 : (int)reader.GetDouble(1)
                            },
                            new StatisticsEntryPieModel
                            {
                                Caption = "Total",
                                Value = reader.IsDBNull(2) ? 0 : (int)reader.GetDouble(2)
                            }
                        },
                        DiskUsagePie = new[]
                        {
                            new StatisticsEntryPieModel
                            {
                                Caption = "Available",
                                Value = reader.IsDBNull(3) ? 0 : (int)reader.GetDouble(3) / 1024
                            },
                            new StatisticsEntryPieModel
                            {
                                Caption = "Total",
                                Value = reader.IsDBNull(4) ? 0 : (int)reader.GetDouble(4) / 1024
                            }
                        }
                    };
                }

                if (!volumeStats)
                {
                    m_ServerUsageStats.RamUsagePie[1].Caption = "Virtual";
                    m_ServerUsageStats.RamUsagePie[0].Caption = "Physical";
                    ConnectionHelper.DisableAutomationShell(m_selectedServer);
                    PleaseWait.Hide();
                }

                using (SqlDataReader databaseReader = ConnectionHelper.ExecuteReader(m_selectedServer, SelsaRen.Discover.UI.Classes.TSQL.SqlQueries.GetTop10Databases))
                {
                    List<Top10StatisticEntry> resultList = new List<Top10StatisticEntry>();
                    while (databaseReader.Read())
                    {
                        resultList.Add(
                            new Top10StatisticEntry
                            {
                                DatabaseName = databaseReader.GetString(0),
                                DatabaseSize = (int)databaseReader.GetDouble(1) / 1024
                            });
                    }

                    this.m_Top10Databases = new Top10ReportModel
                    {
                        ServerName = m_selectedServer?.ServerName,
                        Databases = resultList.ToArray()
                    };
                }
            }
            catch (Exception ex)
            {
                //Aggregated exception from the server being off
                Console.WriteLine(ex);
            }

        }

        private void SetTop10Chart()
        {
            chtTop10Databases.DataSource = this.m_Top10Databases.Databases;
            grdTop10Databases.DataSource = this.m_Top10Databases.Databases;
            chtTop10Databases.Titles[0].Text = this.m_Top10Databases.ServerName;

            if (chtTop10Databases.Diagram is XYDiagram d)
            {
                d.AxisX.Label.Visible = true;
                d.AxisX.Tickmarks.Visible = true;
                d.AxisX.Tickmarks.MinorVisible = true;
            }
        }

        /// <summary>
        /// Inits the timer (interval = 1minute)
        /// </summary>
        private void startCpuTimer()
        {
            //Set timer interval for checking stats
            this.m_cpuTimer.Interval = TimeSpan.FromMilliseconds(60 * 1000);
            this.m_cpuTimer.Tick += CpuMCpuTimerEventMCpuTimerTick;
            this.m_cpuTimer.IsEnabled = true;
        }

        private void tpStatistics_SelectedPageChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs e)
        {
            if (tpStatistics.SelectedPage == this.tnpUsageStatistics)
            {
                Reports.Controllers.ReportController.ExportType = Enums.ExportType.ServerUsage;
            }

            if (tpStatistics.SelectedPage == this.tnpTop10Databases)
            {
                Reports.Controllers.ReportController.ExportType = Enums.ExportType.Top10DatabasesBySize;
            }
        }

        private void treeListServers_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            SetServerUsageStats();
            UpdateGraph();
        }
        private void UpdateGraph()
        {
            if (m_selectedServer == null)
            {
                ClearChart();
                return;
            }

            try
            {
                SetCpuChart();
                SetPieChart();
                SetTop10Chart();
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
            }
        }

        public void SetCpuChart()
        {
            chtCpuUsage.Series.Clear();
            chtCpuUsage.DataSource = null;
            if (m_ServerUsageStats.CpuStatistics != null)
            {
                chtCpuUsage.DataSource = m_ServerUsageStats.CpuStatistics;
            }

            var series = new Series("Server", ViewType.Line);

            series.ArgumentDataMember = "DateTime";
            var valueDataMembers = series.ValueDataMembers;
            valueDataMembers.AddRange(new[] { "Value" });
            chtCpuUsage.Series.Add(series);
            chtCpuUsage.Legend.AlignmentVertical = LegendAlignmentVertical.Top;
            chtCpuUsage.Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            chtCpuUsage.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;

            if (chtCpuUsage.Diagram is XYDiagram d)
            {
                d.AxisX.Label.Visible = true;
                d.AxisX.Tickmarks.Visible = true;
                d.AxisX.Tickmarks.MinorVisible = true;
                d.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Second;

                d.AxisY.VisualRange.Auto = false;
                d.AxisY.VisualRange.MinValue = 0;
                d.AxisY.VisualRange.MaxValue = 100;
                d.AxisY.VisualRange.SideMarginsValue = 0;

                d.AxisY.WholeRange.AlwaysShowZeroLevel = true;
                d.AxisY.WholeRange.MinValue = 0;
                d.AxisY.WholeRange.MaxValue = 100;
                d.AxisY.WholeRange.SideMarginsValue = 0;
            }
        }

        public void SetPieChart()
        {
            chtHdUsage.Series.Clear();
            chtRamUsage.Series.Clear();

            Series seriesHd = new Series("Ratio", ViewType.Pie);
            chtHdUsage.Series.Add(seriesHd);

            Series seriesRam = new Series("Ratio", ViewType.Pie);
            chtRamUsage.Series.Add(seriesRam);

            seriesHd.Points.Add(new SeriesPoint(m_ServerUsageStats.DiskUsagePie[0].Caption, new[] { m_ServerUsageStats.DiskUsagePie[0].Value }));
            seriesHd.Points.Add(new SeriesPoint(m_ServerUsageStats.DiskUsagePie[1].Caption, new[] { m_ServerUsageStats.DiskUsagePie[1].Value }));

            seriesRam.Points.Add(new SeriesPoint(m_ServerUsageStats.RamUsagePie[0].Caption, new[] { m_ServerUsageStats.RamUsagePie[0].Value }));
            seriesRam.Points.Add(new SeriesPoint(m_ServerUsageStats.RamUsagePie[1].Caption, new[] { m_ServerUsageStats.RamUsagePie[1].Value }));

            seriesHd.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            ((PieSeriesLabel)seriesHd.Label).Position = PieSeriesLabelPosition.Inside;
            ((PieSeriesLabel)seriesHd.Label).TextPattern = "{V:#,0.###}";
            seriesHd.LegendTextPattern = "{A}";


            seriesRam.CrosshairLabelVisibility = DevExpress.Utils.DefaultBoolean.False;
            ((PieSeriesLabel)seriesRam.Label).Position = PieSeriesLabelPosition.Inside;
            ((PieSeriesLabel)seriesRam.Label).TextPattern = "{V:#,0.###}";
            seriesRam.LegendTextPattern = "{A}";

        }
        #endregion
        #region Visual appearance

        private void usageCPU_CustomDrawSeries(object sender, CustomDrawSeriesEventArgs e)
        {
            if (e.Series.Name == "Server")
            {
                e.SeriesDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
                e.LegendDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
            }
        }

        private void usageHD_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            if (e.SeriesPoint.Argument == "Available")
            {
                e.SeriesDrawOptions.Color = System.Drawing.Color.FromArgb(155, 187, 89);
                e.LegendDrawOptions.Color = System.Drawing.Color.FromArgb(155, 187, 89);
            }
            else if (e.SeriesPoint.Argument == "Total")
            {
                e.SeriesDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
                e.LegendDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
            }
            else if (e.SeriesPoint.Argument == "Physical")
            {
                e.SeriesDrawOptions.Color = System.Drawing.Color.FromArgb(155, 187, 89);
                e.LegendDrawOptions.Color = System.Drawing.Color.FromArgb(155, 187, 89);
            }
            else if (e.SeriesPoint.Argument == "Virtual")
            {
                e.SeriesDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
                e.LegendDrawOptions.Color = System.Drawing.Color.FromArgb(43, 87, 154);
            }
        }

        #endregion
        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerMaster;
        private DevExpress.XtraCharts.ChartControl chtCpuUsage;
        private DevExpress.XtraCharts.ChartControl chtRamUsage;
        private DevExpress.XtraCharts.ChartControl chtHdUsage;
        private DevExpress.XtraTreeList.TreeList treeListServers;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.Utils.DPIAwareImageCollection dpiAwareImageCollection1;
        private DevExpress.XtraBars.Navigation.TabPane tpStatistics;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tnpUsageStatistics;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tnpTop10Databases;
        private DevExpress.XtraLayout.LayoutControl lcUsageStatistics;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.SplitContainerControl sccTop10Databases;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraCharts.ChartControl chtTop10Databases;
        private DevExpress.XtraGrid.GridControl grdTop10Databases;
        private DevExpress.XtraGrid.Views.Grid.GridView gridviewTop10;
        private DevExpress.XtraGrid.Columns.GridColumn gcDatabaseName;
        private DevExpress.XtraGrid.Columns.GridColumn gcDatabaseSize;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerCharts;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControl layoutControl3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statistics));
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel2 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView2 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle3 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition1 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.ColumnDefinition columnDefinition2 = new DevExpress.XtraLayout.ColumnDefinition();
            DevExpress.XtraLayout.RowDefinition rowDefinition1 = new DevExpress.XtraLayout.RowDefinition();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.KeyColorColorizer keyColorColorizer1 = new DevExpress.XtraCharts.KeyColorColorizer();
            DevExpress.XtraCharts.SideBySideStackedBarSeriesView sideBySideStackedBarSeriesView1 = new DevExpress.XtraCharts.SideBySideStackedBarSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle4 = new DevExpress.XtraCharts.ChartTitle();
            this.splitContainerMaster = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeListServers = new DevExpress.XtraTreeList.TreeList();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.tpStatistics = new DevExpress.XtraBars.Navigation.TabPane();
            this.tnpUsageStatistics = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.lcUsageStatistics = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainerCharts = new DevExpress.XtraEditors.SplitContainerControl();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.chtCpuUsage = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.chtHdUsage = new DevExpress.XtraCharts.ChartControl();
            this.chtRamUsage = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tnpTop10Databases = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.sccTop10Databases = new DevExpress.XtraEditors.SplitContainerControl();
            this.chtTop10Databases = new DevExpress.XtraCharts.ChartControl();
            this.grdTop10Databases = new DevExpress.XtraGrid.GridControl();
            this.gridviewTop10 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDatabaseName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDatabaseSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dpiAwareImageCollection1 = new DevExpress.Utils.DPIAwareImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMaster)).BeginInit();
            this.splitContainerMaster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpStatistics)).BeginInit();
            this.tpStatistics.SuspendLayout();
            this.tnpUsageStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcUsageStatistics)).BeginInit();
            this.lcUsageStatistics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerCharts)).BeginInit();
            this.splitContainerCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtCpuUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtHdUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtRamUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.tnpTop10Databases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sccTop10Databases)).BeginInit();
            this.sccTop10Databases.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtTop10Databases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTop10Databases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTop10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dpiAwareImageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerMaster
            // 
            this.splitContainerMaster.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMaster.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMaster.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.splitContainerMaster.Name = "splitContainerMaster";
            this.splitContainerMaster.Panel1.Controls.Add(this.treeListServers);
            this.splitContainerMaster.Panel1.Text = "Panel1";
            this.splitContainerMaster.Panel2.Controls.Add(this.tpStatistics);
            this.splitContainerMaster.Panel2.Text = "Panel2";
            this.splitContainerMaster.Size = new System.Drawing.Size(1000, 585);
            this.splitContainerMaster.SplitterPosition = 227;
            this.splitContainerMaster.TabIndex = 0;
            this.splitContainerMaster.Text = "splitContainerControl1";
            // 
            // treeListServers
            // 
            this.treeListServers.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeListServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListServers.Location = new System.Drawing.Point(0, 0);
            this.treeListServers.Name = "treeListServers";
            this.treeListServers.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.treeListServers.OptionsBehavior.Editable = false;
            this.treeListServers.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.treeListServers.OptionsClipboard.CopyNodeHierarchy = DevExpress.Utils.DefaultBoolean.True;
            this.treeListServers.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListServers.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.treeListServers.OptionsView.ShowColumns = false;
            this.treeListServers.OptionsView.ShowHorzLines = false;
            this.treeListServers.OptionsView.ShowIndicator = false;
            this.treeListServers.OptionsView.ShowVertLines = false;
            this.treeListServers.SelectImageList = this.imageCollection1;
            this.treeListServers.Size = new System.Drawing.Size(227, 585);
            this.treeListServers.TabIndex = 0;
            this.treeListServers.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListServers_FocusedNodeChanged);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // tpStatistics
            // 
            this.tpStatistics.Controls.Add(this.tnpUsageStatistics);
            this.tpStatistics.Controls.Add(this.tnpTop10Databases);
            this.tpStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpStatistics.Location = new System.Drawing.Point(0, 0);
            this.tpStatistics.Name = "tpStatistics";
            this.tpStatistics.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tnpUsageStatistics,
            this.tnpTop10Databases});
            this.tpStatistics.RegularSize = new System.Drawing.Size(761, 585);
            this.tpStatistics.SelectedPage = this.tnpUsageStatistics;
            this.tpStatistics.Size = new System.Drawing.Size(761, 585);
            this.tpStatistics.TabIndex = 1;
            this.tpStatistics.Text = "tabPane1";
            this.tpStatistics.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.tpStatistics_SelectedPageChanged);
            // 
            // tnpUsageStatistics
            // 
            this.tnpUsageStatistics.BackgroundPadding = new System.Windows.Forms.Padding(8, 8, 0, 8);
            this.tnpUsageStatistics.Caption = "Usage statistics";
            this.tnpUsageStatistics.Controls.Add(this.lcUsageStatistics);
            this.tnpUsageStatistics.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tnpUsageStatistics.Name = "tnpUsageStatistics";
            this.tnpUsageStatistics.Size = new System.Drawing.Size(761, 558);
            // 
            // lcUsageStatistics
            // 
            this.lcUsageStatistics.AllowCustomization = false;
            this.lcUsageStatistics.Controls.Add(this.splitContainerCharts);
            this.lcUsageStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcUsageStatistics.Location = new System.Drawing.Point(0, 0);
            this.lcUsageStatistics.Margin = new System.Windows.Forms.Padding(0);
            this.lcUsageStatistics.Name = "lcUsageStatistics";
            this.lcUsageStatistics.Root = this.layoutControlGroup1;
            this.lcUsageStatistics.Size = new System.Drawing.Size(761, 558);
            this.lcUsageStatistics.TabIndex = 0;
            this.lcUsageStatistics.Text = "layoutControl1";
            // 
            // splitContainerCharts
            // 
            this.splitContainerCharts.Horizontal = false;
            this.splitContainerCharts.Location = new System.Drawing.Point(0, 0);
            this.splitContainerCharts.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerCharts.Name = "splitContainerCharts";
            this.splitContainerCharts.Panel1.Controls.Add(this.layoutControl3);
            this.splitContainerCharts.Panel1.MinSize = 185;
            this.splitContainerCharts.Panel1.Text = "Panel1";
            this.splitContainerCharts.Panel2.Controls.Add(this.layoutControl2);
            this.splitContainerCharts.Panel2.MinSize = 120;
            this.splitContainerCharts.Panel2.Text = "Panel2";
            this.splitContainerCharts.Size = new System.Drawing.Size(761, 558);
            this.splitContainerCharts.SplitterPosition = 160;
            this.splitContainerCharts.TabIndex = 4;
            this.splitContainerCharts.Text = "splitContainerControl1";
            // 
            // layoutControl3
            // 
            this.layoutControl3.Controls.Add(this.chtCpuUsage);
            this.layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl3.Location = new System.Drawing.Point(0, 0);
            this.layoutControl3.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.Root = this.layoutControlGroup4;
            this.layoutControl3.Size = new System.Drawing.Size(761, 185);
            this.layoutControl3.TabIndex = 1;
            this.layoutControl3.Text = "layoutControl3";
            // 
            // chtCpuUsage
            // 
            this.chtCpuUsage.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtCpuUsage.CrosshairOptions.ShowArgumentLine = false;
            this.chtCpuUsage.EmptyChartText.Text = "Server not available";
            this.chtCpuUsage.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Right;
            this.chtCpuUsage.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtCpuUsage.Legend.Name = "Default Legend";
            this.chtCpuUsage.Location = new System.Drawing.Point(0, 0);
            this.chtCpuUsage.Name = "chtCpuUsage";
            this.chtCpuUsage.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
            this.chtCpuUsage.Size = new System.Drawing.Size(761, 185);
            this.chtCpuUsage.TabIndex = 0;
            chartTitle1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartTitle1.Text = "CPU usage (%)";
            chartTitle1.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chtCpuUsage.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chtCpuUsage.CustomDrawSeries += new DevExpress.XtraCharts.CustomDrawSeriesEventHandler(this.usageCPU_CustomDrawSeries);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(761, 185);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chtCpuUsage;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(761, 185);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.chtHdUsage);
            this.layoutControl2.Controls.Add(this.chtRamUsage);
            this.layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl2.Location = new System.Drawing.Point(0, 0);
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(716, 76, 650, 400);
            this.layoutControl2.Root = this.layoutControlGroup3;
            this.layoutControl2.Size = new System.Drawing.Size(761, 361);
            this.layoutControl2.TabIndex = 2;
            this.layoutControl2.Text = "layoutControl2";
            // 
            // chtHdUsage
            // 
            this.chtHdUsage.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtHdUsage.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            this.chtHdUsage.EmptyChartText.Text = "Server not available";
            this.chtHdUsage.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtHdUsage.Legend.Name = "Default Legend";
            this.chtHdUsage.Location = new System.Drawing.Point(0, 0);
            this.chtHdUsage.Name = "chtHdUsage";
            this.chtHdUsage.PaletteName = "SelsaRen";
            this.chtHdUsage.PaletteRepository.Add("SelsaRen", new DevExpress.XtraCharts.Palette("SelsaRen", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(43, 87, 154), System.Drawing.Color.FromArgb(43, 87, 154)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(155, 187, 89), System.Drawing.Color.FromArgb(155, 187, 89)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(247, 150, 70), System.Drawing.Color.FromArgb(247, 150, 70))}));
            pieSeriesLabel1.TextPattern = "{V:#}";
            series1.Label = pieSeriesLabel1;
            series1.Name = "Series 1";
            pieSeriesView1.Rotation = 270;
            series1.View = pieSeriesView1;
            this.chtHdUsage.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            this.chtHdUsage.Size = new System.Drawing.Size(380, 361);
            this.chtHdUsage.TabIndex = 0;
            chartTitle2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartTitle2.Text = "Disk usage (GB)";
            chartTitle2.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chtHdUsage.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle2});
            this.chtHdUsage.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.usageHD_CustomDrawSeriesPoint);
            // 
            // chtRamUsage
            // 
            this.chtRamUsage.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtRamUsage.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.False;
            this.chtRamUsage.EmptyChartText.Text = "Server not available";
            this.chtRamUsage.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtRamUsage.Legend.Name = "Default Legend";
            this.chtRamUsage.Location = new System.Drawing.Point(380, 0);
            this.chtRamUsage.Name = "chtRamUsage";
            this.chtRamUsage.PaletteName = "SelsaRen";
            this.chtRamUsage.PaletteRepository.Add("SelsaRen", new DevExpress.XtraCharts.Palette("SelsaRen", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(43, 87, 154), System.Drawing.Color.FromArgb(43, 87, 154)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(155, 187, 89), System.Drawing.Color.FromArgb(155, 187, 89)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(247, 150, 70), System.Drawing.Color.FromArgb(247, 150, 70))}));
            pieSeriesLabel2.TextPattern = "{V:#}";
            series2.Label = pieSeriesLabel2;
            series2.Name = "Series 1";
            series2.View = pieSeriesView2;
            this.chtRamUsage.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series2};
            this.chtRamUsage.Size = new System.Drawing.Size(381, 361);
            this.chtRamUsage.TabIndex = 1;
            chartTitle3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartTitle3.Text = "Memory usage (MB)";
            chartTitle3.Visibility = DevExpress.Utils.DefaultBoolean.True;
            this.chtRamUsage.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle3});
            this.chtRamUsage.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(this.usageHD_CustomDrawSeriesPoint);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup3.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
            this.layoutControlGroup3.Name = "Root";
            columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition1.Width = 50D;
            columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
            columnDefinition2.Width = 50D;
            this.layoutControlGroup3.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new DevExpress.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2});
            rowDefinition1.Height = 100D;
            rowDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
            this.layoutControlGroup3.OptionsTableLayoutGroup.RowDefinitions.AddRange(new DevExpress.XtraLayout.RowDefinition[] {
            rowDefinition1});
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(761, 361);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chtRamUsage;
            this.layoutControlItem1.Location = new System.Drawing.Point(380, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 1;
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(381, 361);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chtHdUsage;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(380, 361);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(761, 558);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.splitContainerCharts;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem5.Size = new System.Drawing.Size(761, 558);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // tnpTop10Databases
            // 
            this.tnpTop10Databases.Caption = "Top 10 databases";
            this.tnpTop10Databases.Controls.Add(this.layoutControl1);
            this.tnpTop10Databases.Margin = new System.Windows.Forms.Padding(0);
            this.tnpTop10Databases.Name = "tnpTop10Databases";
            this.tnpTop10Databases.Size = new System.Drawing.Size(761, 558);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.sccTop10Databases);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup2;
            this.layoutControl1.Size = new System.Drawing.Size(761, 558);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // sccTop10Databases
            // 
            this.sccTop10Databases.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.sccTop10Databases.Horizontal = false;
            this.sccTop10Databases.Location = new System.Drawing.Point(0, 0);
            this.sccTop10Databases.Name = "sccTop10Databases";
            this.sccTop10Databases.Panel1.Controls.Add(this.chtTop10Databases);
            this.sccTop10Databases.Panel1.MinSize = 200;
            this.sccTop10Databases.Panel1.Text = "Panel1";
            this.sccTop10Databases.Panel2.Controls.Add(this.grdTop10Databases);
            this.sccTop10Databases.Panel2.MinSize = 185;
            this.sccTop10Databases.Panel2.Text = "Panel2";
            this.sccTop10Databases.Size = new System.Drawing.Size(761, 558);
            this.sccTop10Databases.SplitterPosition = 252;
            this.sccTop10Databases.TabIndex = 4;
            this.sccTop10Databases.Text = "splitContainerControl1";
            // 
            // chtTop10Databases
            // 
            this.chtTop10Databases.BorderOptions.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtTop10Databases.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.Empty;
            xyDiagram1.AxisX.Label.Visible = false;
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.Tickmarks.Visible = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.AutoScaleBreaks.Enabled = true;
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Label.TextPattern = "{V:#}";
            xyDiagram1.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisY.Tickmarks.Visible = false;
            xyDiagram1.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisY.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisY.WholeRange.SideMarginsValue = 0D;
            this.chtTop10Databases.Diagram = xyDiagram1;
            this.chtTop10Databases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chtTop10Databases.Legend.Name = "Default Legend";
            this.chtTop10Databases.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtTop10Databases.Location = new System.Drawing.Point(0, 0);
            this.chtTop10Databases.Margin = new System.Windows.Forms.Padding(0);
            this.chtTop10Databases.Name = "chtTop10Databases";
            this.chtTop10Databases.PaletteName = "Palette 1";
            this.chtTop10Databases.PaletteRepository.Add("Palette 1", new DevExpress.XtraCharts.Palette("Palette 1", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(43, 87, 154), System.Drawing.Color.FromArgb(43, 87, 154))}));
            series3.ArgumentDataMember = "DatabaseName";
            series3.Colorizer = keyColorColorizer1;
            series3.CrosshairLabelPattern = "{S}\n{A} - {V:#,0.###} MB";
            series3.Name = "Top 10 databases";
            series3.ValueDataMembersSerializable = "DatabaseSize";
            series3.View = sideBySideStackedBarSeriesView1;
            this.chtTop10Databases.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series3};
            this.chtTop10Databases.Size = new System.Drawing.Size(761, 252);
            this.chtTop10Databases.TabIndex = 5;
            chartTitle4.Font = new System.Drawing.Font("Tahoma", 14F);
            chartTitle4.Text = "Server name";
            this.chtTop10Databases.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle4});
            // 
            // grdTop10Databases
            // 
            this.grdTop10Databases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTop10Databases.Location = new System.Drawing.Point(0, 0);
            this.grdTop10Databases.MainView = this.gridviewTop10;
            this.grdTop10Databases.Name = "grdTop10Databases";
            this.grdTop10Databases.Size = new System.Drawing.Size(761, 294);
            this.grdTop10Databases.TabIndex = 7;
            this.grdTop10Databases.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridviewTop10});
            // 
            // gridviewTop10
            // 
            this.gridviewTop10.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridviewTop10.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDatabaseName,
            this.gcDatabaseSize});
            this.gridviewTop10.DetailHeight = 341;
            this.gridviewTop10.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridviewTop10.GridControl = this.grdTop10Databases;
            this.gridviewTop10.Name = "gridviewTop10";
            this.gridviewTop10.OptionsBehavior.Editable = false;
            this.gridviewTop10.OptionsCustomization.AllowColumnMoving = false;
            this.gridviewTop10.OptionsCustomization.AllowFilter = false;
            this.gridviewTop10.OptionsCustomization.AllowGroup = false;
            this.gridviewTop10.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridviewTop10.OptionsView.ShowGroupPanel = false;
            this.gridviewTop10.OptionsView.ShowIndicator = false;
            // 
            // gcDatabaseName
            // 
            this.gcDatabaseName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gcDatabaseName.AppearanceHeader.Options.UseFont = true;
            this.gcDatabaseName.Caption = "Database";
            this.gcDatabaseName.FieldName = "DatabaseName";
            this.gcDatabaseName.MinWidth = 300;
            this.gcDatabaseName.Name = "gcDatabaseName";
            this.gcDatabaseName.OptionsColumn.AllowMove = false;
            this.gcDatabaseName.OptionsColumn.AllowShowHide = false;
            this.gcDatabaseName.OptionsColumn.ReadOnly = true;
            this.gcDatabaseName.OptionsFilter.AllowAutoFilter = false;
            this.gcDatabaseName.OptionsFilter.AllowFilter = false;
            this.gcDatabaseName.Visible = true;
            this.gcDatabaseName.VisibleIndex = 0;
            this.gcDatabaseName.Width = 300;
            // 
            // gcDatabaseSize
            // 
            this.gcDatabaseSize.AppearanceCell.Options.UseTextOptions = true;
            this.gcDatabaseSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcDatabaseSize.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gcDatabaseSize.AppearanceHeader.Options.UseFont = true;
            this.gcDatabaseSize.AppearanceHeader.Options.UseTextOptions = true;
            this.gcDatabaseSize.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcDatabaseSize.Caption = "Size (MB)";
            this.gcDatabaseSize.DisplayFormat.FormatString = "#,0.###";
            this.gcDatabaseSize.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDatabaseSize.FieldName = "DatabaseSize";
            this.gcDatabaseSize.MinWidth = 60;
            this.gcDatabaseSize.Name = "gcDatabaseSize";
            this.gcDatabaseSize.OptionsColumn.AllowMove = false;
            this.gcDatabaseSize.OptionsColumn.AllowShowHide = false;
            this.gcDatabaseSize.OptionsColumn.ReadOnly = true;
            this.gcDatabaseSize.OptionsFilter.AllowAutoFilter = false;
            this.gcDatabaseSize.OptionsFilter.AllowFilter = false;
            this.gcDatabaseSize.Visible = true;
            this.gcDatabaseSize.VisibleIndex = 1;
            this.gcDatabaseSize.Width = 60;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(761, 558);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.sccTop10Databases;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem3.Size = new System.Drawing.Size(761, 558);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // dpiAwareImageCollection1
            // 
            this.dpiAwareImageCollection1.Stream = ((DevExpress.Utils.DPIAwareImageCollectionStreamer)(resources.GetObject("dpiAwareImageCollection1.Stream")));
            // 
            // Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainerMaster);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Statistics";
            this.Size = new System.Drawing.Size(1000, 585);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMaster)).EndInit();
            this.splitContainerMaster.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpStatistics)).EndInit();
            this.tpStatistics.ResumeLayout(false);
            this.tnpUsageStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcUsageStatistics)).EndInit();
            this.lcUsageStatistics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerCharts)).EndInit();
            this.splitContainerCharts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chtCpuUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtHdUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtRamUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.tnpTop10Databases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sccTop10Databases)).EndInit();
            this.sccTop10Databases.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideStackedBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtTop10Databases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTop10Databases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridviewTop10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dpiAwareImageCollection1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
