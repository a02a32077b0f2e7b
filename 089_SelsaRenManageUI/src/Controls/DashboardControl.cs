/*
 * Shows the health-check state of whatever node is selected: a grid of checks, a pie chart of
 * their results and severities, and a property grid for one server. RefreshUI is the central path.
 * It clears old data, turns m_selectedNode into m_selectedServers, loads checks from
 * XController.Repository and filters them by severity and ignored flags, then derives chart counts
 * and server info and binds all three views. SetFilters, ServerManager_SelectionChanged and the
 * ignore action first change this shared state and then rerun RefreshUI. Right-clicks store the
 * clicked server and rule and fill one shared popup menu, whose buttons raise DetailsClick or
 * CommonInfoClick or toggle a rule's ignored state.
 */
using SelsaRen.Common.UI;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.Shared.ViewModels.DashboardViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Enums;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    ///     Generates dashboard control
    /// </summary>
    public partial class DashboardControl : axBaseControl
    {
        /// <summary>
        /// Vertical DPI read in the constructor. It is static, so each new DashboardControl
        /// overwrites the value seen by every instance.
        /// </summary>
        public static float dy;

        /// <summary>
        /// Current loaded servers
        /// </summary>
        public List<SqlServerInfo> LoadedServers;

        /// <summary>
        ///     Dashboard chart models
        /// </summary>
        private DashboardChartResultsViewModel m_chartChartResults = new DashboardChartResultsViewModel();

        /// <summary>
        ///     Dashboard common information models
        /// </summary>
        private List<DashboardCommonInfoViewModel> m_commonInfo =
            new List<DashboardCommonInfoViewModel>();

        /// <summary>
        ///     Clicked health check rule
        /// </summary>
        private int m_clickedRuleId;

        /// <summary>
        ///     Clicked server identifier
        /// </summary>
        private int? m_clickedServerId;

        /// <summary>
        ///     High filter
        /// </summary>
        private bool m_filterHigh;

        /// <summary>
        ///     Ignored filter
        /// </summary>
        private bool m_filterIgnored;

        /// <summary>
        ///     Low filter
        /// </summary>
        private bool m_filterLow;

        /// <summary>
        ///     Medium Filter
        /// </summary>
        private bool m_filterMedium;

        /// <summary>
        ///     Grid view helper
        /// </summary>
        private GridViewHelper m_gridViewHelper;

        /// <summary>
        ///     Dashboard view models
        /// </summary>
        private List<DashboardHealthCheckListViewModel> m_healthCheckList =
            new List<DashboardHealthCheckListViewModel>();

        /// <summary>
        ///     Selected node to display dashboard result
        /// </summary>
        private object m_selectedNode;

        /// <summary>
        ///     Current How many servers will be checked
        /// </summary>
        private List<SqlServerInfo> m_selectedServers = new List<SqlServerInfo>();

        /// <summary>
        /// Order matters here: InitializeComponent must create the bar buttons before SetIcons sets
        /// their images. The grid helper is attached after the first RefreshUI, which does nothing
        /// visible at that point.
        /// </summary>
        public DashboardControl()
        {
            InitializeComponent();
            SetIcons();
            // The Graphics object is disposed by the using block as soon as the DPI has been read.
            using (var graphics = CreateGraphics())
            {
                dy = graphics.DpiY;
            }
            // m_selectedNode is still null here, so RefreshUI only clears and returns. It contains
            // no await, so it runs to completion synchronously even though its task is not
            // awaited.
            RefreshUI();
            m_gridViewHelper = new GridViewHelper(gvHealthCheckList);
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();
            // Together with the designer's own MouseDown handler, this line makes two handlers run
            // for every mouse press on the health-check grid.
            gvHealthCheckList.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            gvHealthCheckList.MouseDown += m_gridViewHelper.GridView_MouseDown;
        }

        /// <summary>
        /// Remove previous dashboard data
        /// </summary>
        public void Clear()
        {
            // The health-check list is emptied in place, but the common-info list and chart model
            // are replaced by new objects. All three views are then unbound so nothing stale stays
            // on screen.
            m_healthCheckList.Clear();
            m_commonInfo =
                new List<DashboardCommonInfoViewModel>();

            m_chartChartResults = new DashboardChartResultsViewModel();
            chartResults.DataSource = null;
            gcHealthCheck.DataSource = null;
            gcCommonInfo.DataSource = null;
        }

        /// <summary>
        /// Raised with the selected server's Id when "show details" is chosen in the common-info
        /// grid's menu.
        /// </summary>
        public event Action<int?> CommonInfoClick;

        /// <summary>
        /// Raised with the right-clicked row's server Id and rule Id when the details menu item is
        /// chosen.
        /// </summary>
        public event Action<int?, int> DetailsClick;

        /// <summary>
        /// Returns every row index the grid currently shows, from 0 to RowCount-1. For example,
        /// RowCount 3 gives [0,1,2], and an empty grid gives an empty array.
        /// </summary>
        public int[] GetAllRows()
        {
            var indexRowsLst = new List<int>();
            for (var i = 0; i < gvHealthCheckList.RowCount; i++)
            {
                indexRowsLst.Add(i);
            }

            return indexRowsLst.ToArray();
        }

        /// <summary>
        /// The set of checked rows is kept by the GridViewHelper set up for multi-selection in the
        /// constructor.
        /// </summary>
        public int[] GetCheckedRows()
        {
            var indexRows = m_gridViewHelper.GetCheckedRows();
            return indexRows;
        }

        public GridView GetGridView()
        {
            return gvHealthCheckList;
        }

        /// <summary>
        /// Draws a placeholder pie that shows only the message text, with no data. The Server
        /// variant builds two such pies, titled Results and Severity, to fill the places of the two
        /// real pies. The Snapshot variant builds one pie and hides the legend.
        /// </summary>
        public void PieChartLook(ChartControl control, string message, DashboardChartEnums series)
        {
            if (series == DashboardChartEnums.Server)
            {
                var series1 = new Series("Results", ViewType.Pie);
                control.DataSource = null;
                control.Series.Clear();
                // A single point of value 100 fills the whole circle, so the pie reads as one ring
                // around the message.
                series1.Points.Add(new SeriesPoint(message, new double[] { 100 }));
                series1.CrosshairLabelVisibility = DefaultBoolean.False;
                ((PieSeriesLabel)series1.Label).Position = PieSeriesLabelPosition.Inside;
                ((PieSeriesLabel)series1.Label).Border.Visibility = DefaultBoolean.False;
                ((PieSeriesLabel)series1.Label).Font = new Font("Tahoma", 12, FontStyle.Bold);
                ((PieSeriesView)series1.View).Border.Color = Color.DeepSkyBlue;
                ((PieSeriesLabel)series1.Label).TextColor = Color.DeepSkyBlue;
                // The "{A}" pattern prints only the argument, which is the message, and hides the
                // value 100.
                series1.Label.TextPattern = "{A}";
                // The transparent fill plus the DeepSkyBlue border and label colour leave only an
                // outlined circle with the message inside.
                series1.Points[0].Color = Color.Transparent;
                var pieSeriesTitle1 = new SeriesTitle();
                pieSeriesTitle1.Text = "Results";
                ((PieSeriesView)series1.View).Titles.Add(pieSeriesTitle1);
                var chartTitle1 = new ChartTitle();
                chartTitle1.Text = "Results";
                chartTitle1.Alignment = StringAlignment.Center;
                chartTitle1.Dock = ChartTitleDockStyle.Top;
                chartTitle1.Font = new Font("Tahoma", 10, FontStyle.Bold);
                chartTitle1.Indent = 10;
                chartTitle1.TextColor = Color.DeepSkyBlue;
                var series2 = new Series("Severity", ViewType.Pie);
                control.DataSource = null;
                // Series are cleared a second time before either placeholder series is added, so
                // only series1 and series2 end up on the control.
                control.Series.Clear();
                series2.Points.Add(new SeriesPoint(message, new double[] { 100 }));
                series2.CrosshairLabelVisibility = DefaultBoolean.False;
                ((PieSeriesLabel)series2.Label).Position = PieSeriesLabelPosition.Inside;
                ((PieSeriesLabel)series2.Label).Border.Visibility = DefaultBoolean.False;
                ((PieSeriesLabel)series2.Label).Font = new Font("Tahoma", 12, FontStyle.Bold);
                ((PieSeriesView)series2.View).Border.Color = Color.DeepSkyBlue;
                ((PieSeriesLabel)series2.Label).TextColor = Color.DeepSkyBlue;
                series2.Label.TextPattern = "{A}";
                series2.Points[0].Color = Color.Transparent;
                var pieSeriesTitle2 = new SeriesTitle();
                pieSeriesTitle2.Text = "Severity";
                ((PieSeriesView)series2.View).Titles.Add(pieSeriesTitle2);
                var chartTitle2 = new ChartTitle();
                chartTitle2.Text = "Severity";
                chartTitle2.Alignment = StringAlignment.Center;
                chartTitle2.Dock = ChartTitleDockStyle.Top;
                chartTitle2.Font = new Font("Tahoma", 10, FontStyle.Bold);
                chartTitle2.Indent = 10;
                chartTitle2.TextColor = Color.DeepSkyBlue;
                control.Series.Add(series1);
                control.Series.Add(series2);
            }
            else if (series == DashboardChartEnums.Snapshot)
            {
                var series1 = new Series("Ratio", ViewType.Pie);
                control.DataSource = null;
                control.Series.Clear();

                // In this branch the series is added to the control before its point and styling
                // are set. The control holds the same Series object, so the later changes still
                // show.
                control.Series.Add(series1);
                series1.Points.Add(new SeriesPoint(message, new double[] { 100 }));
                series1.CrosshairLabelVisibility = DefaultBoolean.False;
                ((PieSeriesLabel)series1.Label).Position = PieSeriesLabelPosition.Inside;
                ((PieSeriesLabel)series1.Label).Border.Visibility = DefaultBoolean.False;
                ((PieSeriesLabel)series1.Label).Font = new Font("Tahoma", 12, FontStyle.Bold);
                ((PieSeriesView)series1.View).Border.Color = Color.DeepSkyBlue;
                ((PieSeriesLabel)series1.Label).TextColor = Color.DeepSkyBlue;
                series1.Label.TextPattern = "{A}";
                series1.Points[0].Color = Color.Transparent;
                control.Legend.Visibility = DefaultBoolean.False;
            }

            // Forces the chart to redraw with the series built above.
            control.RefreshData();
        }

        /// <summary>
        /// Passing null keeps the previous selection, which is how SetFilters and the ignore action
        /// redraw the same node. Snapshots and empty results end in a placeholder pie, and the
        /// grids stay unbound because Clear already nulled them.
        /// </summary>
        public async Task RefreshUI(object node = null)
        {
            Clear();

            // Stores the new node, so that later calls with no argument reuse it.
            if (node != null)
            {
                m_selectedNode = node;
            }

            if (m_selectedNode == null)
            {
                return;
            }

            if (m_selectedNode is SqlServerInfo selectedServer)
            {
                // Snapshot servers get the "not measured" placeholder and never reach the
                // repository.
                if (selectedServer.IsSnapshot)
                {
                    PieChartLook(chartResults, Properties.Resources.SnapshotsNotMesured, DashboardChartEnums.Snapshot);
                    return;
                }

                // A single server shows both split panels, so the common-info grid sits beside the
                // chart.
                ToggleCommonServerInfoDisplay();
                m_selectedServers = new List<SqlServerInfo>
                {
                    selectedServer
                };
            }

            // A folder is checked separately from a server, and a node that is neither type keeps
            // the m_selectedServers list from an earlier selection.
            if (m_selectedNode is FolderInfo selectedFolder)
            {
                if (selectedFolder.IsSnapShot)
                {
                    PieChartLook(chartResults, Properties.Resources.SnapshotsNotMesured, DashboardChartEnums.Snapshot);
                    return;
                }

                // For a folder only Panel2, the chart, stays visible. The server property grid is
                // hidden because it describes a single server.
                ToggleCommonServerInfoDisplay(false);

                if (LoadedServers != null)
                {
                    // Picks every loaded server whose Folder equals the selected folder. If
                    // LoadedServers is null, m_selectedServers keeps its previous contents.
                    m_selectedServers = LoadedServers.Select(x => x).Where(x => x.Folder.Equals(selectedFolder)).ToList();
                }
            }

            if (m_selectedServers != null)
            {
                // The list returned here is already filtered, so everything that follows,
                // including the chart counts, sees only the rows that pass the current filters.
                m_healthCheckList = getHealthCheckList();

                // An empty result also happens when no severity filter is on, because the filter
                // then matches nothing.
                if (m_healthCheckList.Count == 0)
                {
                    PieChartLook(chartResults, Properties.Resources.NoDataAvailable, DashboardChartEnums.Server);
                    return;
                }

                // The steps run in this order because SetupCharts reads m_chartChartResults, and
                // the two grid setups read m_healthCheckList and m_commonInfo, all of which are
                // assigned first.
                m_commonInfo = getCommonInfo();
                m_chartChartResults = getChartResults();
                SetupCharts();
                SetupAlertGrid();
                SetupCommonServerInfoGrid();
            }
            else
            {
                PieChartLook(chartResults, Properties.Resources.NoDataAvailable, DashboardChartEnums.Server);
            }
        }

        /// <summary>
        /// async void, so it can be wired as a plain callback. It stores the node first, then calls
        /// RefreshUI with no argument so that stored node is used.
        /// </summary>
        public async void ServerManager_SelectionChanged(object node)
        {
            m_selectedNode = node;
            await RefreshUI();
        }

        /// <summary>
        ///     Set filters for health check grid
        /// </summary>
        /// <param name="high"></param>
        /// <param name="medium"></param>
        /// <param name="low"></param>
        /// <param name="ignored"></param>
        public void SetFilters(bool high, bool medium, bool low, bool ignored)
        {
            // All four flags are replaced together. For example, high=true with the rest false
            // keeps only High rows that are not ignored.
            m_filterHigh = high;
            m_filterMedium = medium;
            m_filterLow = low;
            m_filterIgnored = ignored;
            // Redraws the current node with the new filters. The returned task is not awaited.
            RefreshUI(m_selectedNode);
        }

        public void SetupAlertGrid()
        {
            // Binds the filtered list directly. Severity icons are filled in on demand by
            // gvHealthChecks_CustomUnboundColumnData.
            gcHealthCheck.DataSource = m_healthCheckList;
            gcHealthCheck.RefreshDataSource();
        }

        /// <summary>
        ///     Set up charts
        /// </summary>
        public void SetupCharts()
        {
            //We need to clear chartControl elements
            if (m_chartChartResults == null)
            {
                // With no model, series and titles are cleared so the chart shows nothing.
                chartResults.DataSource = null;
                chartResults.Series.Clear();
                chartResults.Titles.Clear();
            }
            else
            {
                chartResults.DataSource = null;
                chartResults.Series.Clear();
                // The view model is set as DataSource, but the pies shown come from the points
                // built by hand below.
                chartResults.DataSource = m_chartChartResults;
                // These ten colours match, in the same order, the designer's AxChartPalette. The
                // code below picks colours by index into this array.
                var palette = new[]
                {
                    new PaletteEntry(Color.FromArgb(43, 87, 154), Color.FromArgb(43, 87, 154)),
                    new PaletteEntry(Color.FromArgb(155, 187, 89), Color.FromArgb(155, 187, 89)),
                    new PaletteEntry(Color.FromArgb(247, 150, 70), Color.FromArgb(247, 150, 70)),
                    new PaletteEntry(Color.FromArgb(192, 80, 77), Color.FromArgb(192, 80, 77)),
                    new PaletteEntry(Color.FromArgb(75, 172, 198), Color.FromArgb(75, 172, 198)),
                    new PaletteEntry(Color.FromArgb(195, 214, 155), Color.FromArgb(195, 214, 155)),
                    new PaletteEntry(Color.FromArgb(128, 100, 162), Color.FromArgb(128, 100, 162)),
                    new PaletteEntry(Color.FromArgb(250, 192, 143), Color.FromArgb(250, 192, 143)),
                    new PaletteEntry(Color.FromArgb(127, 127, 127), Color.FromArgb(127, 127, 127)),
                    new PaletteEntry(Color.FromArgb(217, 150, 148), Color.FromArgb(217, 150, 148))
                };


                var series1 = new Series("Results", ViewType.Pie);
                // Each check has exactly one of the four results, because unknown strings throw
                // during loading, so these four values always add up to the row count. For
                // example, 3 Pass and 1 Fail give "Pass: 3", "Fail: 1", "Error: 0" and "Ignored:
                // 0".
                series1.Points.Add(new SeriesPoint("Pass", new double[] { m_chartChartResults.Pass }));
                series1.Points.Add(new SeriesPoint("Fail", new double[] { m_chartChartResults.Fail }));
                series1.Points.Add(new SeriesPoint("Error", new double[] { m_chartChartResults.Error }));
                series1.Points.Add(new SeriesPoint("Ignored", new double[] { m_chartChartResults.Ignored }));
                // Colour choices: Pass uses palette[1], Fail palette[9], Error palette[7] and
                // Ignored palette[8].
                series1.Points[0].Color = palette[1].Color;
                series1.Points[1].Color = palette[9].Color;
                series1.Points[2].Color = palette[7].Color;
                series1.Points[3].Color = palette[8].Color;
                chartResults.Series.Add(series1);
                ((PieSeriesLabel)series1.Label).Position = PieSeriesLabelPosition.Outside;
                ((PieSeriesLabel)series1.Label).TextPattern = "{A}: {V:#,##0.##}";
                var pieSeriesTitle1 = new SeriesTitle();
                pieSeriesTitle1.Text = "Results";
                ((PieSeriesView)series1.View).Titles.Add(pieSeriesTitle1);
                var chartTitle1 = new ChartTitle();
                chartTitle1.Text = "Results";
                chartTitle1.Alignment = StringAlignment.Center;
                chartTitle1.Dock = ChartTitleDockStyle.Top;
                chartTitle1.Font = new Font("Tahoma", 10, FontStyle.Bold);
                chartTitle1.Indent = 10;
                var series2 = new Series("Severity", ViewType.Pie);
                // Severity likewise has exactly one of three values per row, so High, Medium and
                // Low also add up to the row count.
                series2.Points.Add(new SeriesPoint("High", new double[] { m_chartChartResults.High }));
                series2.Points.Add(new SeriesPoint("Medium", new double[] { m_chartChartResults.Medium }));
                series2.Points.Add(new SeriesPoint("Low", new double[] { m_chartChartResults.Low }));
                // Colour choices: High uses palette[3], Medium palette[2] and Low palette[4].
                series2.Points[0].Color = palette[3].Color;
                series2.Points[1].Color = palette[2].Color;
                series2.Points[2].Color = palette[4].Color;
                chartResults.Series.Add(series2);
                ((PieSeriesLabel)series2.Label).Position = PieSeriesLabelPosition.Outside;
                ((PieSeriesLabel)series2.Label).TextPattern = "{A}: {V:#,##0.##}";
                var pieSeriesTitle2 = new SeriesTitle();
                pieSeriesTitle2.Text = "Severity";
                ((PieSeriesView)series2.View).Titles.Add(pieSeriesTitle2);
                var chartTitle2 = new ChartTitle();
                chartTitle2.Text = "Severity";
                chartTitle2.Alignment = StringAlignment.Center;
                chartTitle2.Dock = ChartTitleDockStyle.Top;
                chartTitle2.Font = new Font("Tahoma", 10, FontStyle.Bold);
                chartTitle2.Indent = 10;
            }

            // Redraws the chart after the series have been replaced.
            chartResults.RefreshData();
        }

        public void SetupCommonServerInfoGrid()
        {
            // m_commonInfo may be null when no server is selected, which leaves the grid with no
            // rows.
            gcCommonInfo.DataSource = m_commonInfo;
            gcCommonInfo.RefreshDataSource();
            // These view options are set again on every refresh and give the same result each
            // time.
            gvCommonServerInfo.FocusRectStyle = DrawFocusRectStyle.None;
            gvCommonServerInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvCommonServerInfo.OptionsView.ColumnAutoWidth = true;
            gvCommonServerInfo.OptionsView.ShowGroupPanel = false;
            gvCommonServerInfo.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gvCommonServerInfo.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            gvCommonServerInfo.OptionsView.ShowIndicator = false;
        }

        private void gcAlerts_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     handle right-click event in common server info grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcCommonServerInfo_MouseDown(object sender, MouseEventArgs e)
        {
            // Removing the handler before adding it keeps exactly one subscription, however many
            // mouse presses have happened.
            btnCommonInfoShowDetails.ItemClick -= new ItemClickEventHandler(gvCommonInfo_Click);
            btnCommonInfoShowDetails.ItemClick += new ItemClickEventHandler(gvCommonInfo_Click);
            if (e.Button == MouseButtons.Right)
            {
                // The popup is shared with the health-check grid, so its links are rebuilt to hold
                // only the show-details item. It opens at the screen cursor position.
                popupMenu.BeginUpdate();
                popupMenu.ItemLinks.Clear();
                btnCommonInfoShowDetails.Caption = Resources.DashboardViewAllProperties;
                popupMenu.ItemLinks.Add(btnCommonInfoShowDetails, false);
                popupMenu.EndUpdate();
                popupMenu.ShowPopup(MousePosition);
            }
        }

        /// <summary>
        ///     Get health check results
        /// </summary>
        /// <returns>Health check results</returns>
        private DashboardChartResultsViewModel getChartResults()
        {
            // Severity counts come from Severity and result counts from Result. The Ignored count
            // uses Result == Ignored, not the IsIgnored flag.
            var chartResult = new DashboardChartResultsViewModel
            {
                High = m_healthCheckList.Count(x => x.Severity == HealthCheckSeverityEnum.High),
                Medium = m_healthCheckList.Count(x => x.Severity == HealthCheckSeverityEnum.Medium),
                Low = m_healthCheckList.Count(x => x.Severity == HealthCheckSeverityEnum.Low),
                Error = m_healthCheckList.Count(x => x.Result == HealthCheckResultEnum.Error),
                Fail = m_healthCheckList.Count(x => x.Result == HealthCheckResultEnum.Fail),
                Pass = m_healthCheckList.Count(x => x.Result == HealthCheckResultEnum.Pass),
                Ignored = m_healthCheckList.Count(x => x.Result == HealthCheckResultEnum.Ignored)
            };
            return chartResult;
        }

        /// <summary>
        ///     Get common information
        /// </summary>
        /// <returns>Common informations</returns>
        private List<DashboardCommonInfoViewModel> getCommonInfo()
        {
            // Only the first selected server is described. For a folder this is the first matching
            // server, and it is still computed even though its panel is hidden.
            SqlServerInfo _firstSelectedServer = m_selectedServers.FirstOrDefault();
            if (_firstSelectedServer != null)
            {
                List<DashboardCommonInfoViewModel> commonInfo =
                    new List<DashboardCommonInfoViewModel>
                    {
                        new DashboardCommonInfoViewModel
                        {
                            // Each row is one Property/Value pair taken from the server's
                            // discovery data. "Running since" comes from XController.
                            Property = "Version", Value = _firstSelectedServer.DiscoveryParams.ServerInstance.Version
                        },
                        new DashboardCommonInfoViewModel
                        {
                            Property = "Edition",
                            Value = _firstSelectedServer.DiscoveryParams.ServerInstance.ProductEdition
                        },
                        new DashboardCommonInfoViewModel
                        {
                            Property = "Status",
                            Value = _firstSelectedServer.DiscoveryParams.ServerInstance.Status.ToString()
                        },
                        new DashboardCommonInfoViewModel
                        {
                            Property = "Running since",
                            Value = XController.Instance.GetWhenSqlServerStarted(_firstSelectedServer).ToString()
                        },
                        new DashboardCommonInfoViewModel
                        {
                            Property = "Number of issues",
                            Value = _firstSelectedServer.NumberOfIssues.ToString()
                        },
                    };
                return commonInfo;
            }

            // No selected server gives null rather than an empty list.
            return null;
        }

        /// <summary>
        ///     Get list of health checks for list of servers
        /// </summary>
        /// <returns>List of health checks</returns>
        private List<DashboardHealthCheckListViewModel> getHealthCheckList()
        {
            // Builds one row per result item for every selected server and tags each row with its
            // server Id, so context-menu actions know which server a rule belongs to.
            var healthCheckList = new List<DashboardHealthCheckListViewModel>();
            foreach (var selectedServer in m_selectedServers)
            {
                // Id.Value requires a non-null server Id and throws InvalidOperationException
                // otherwise. A null return from the repository just adds no rows for that server.
                var _healthCheckViewModel = XController.Repository.GetHealthChecks(selectedServer.Id.Value);

                if (_healthCheckViewModel != null)
                {
                    // Result and severity strings are converted eagerly, so an unknown value
                    // throws ArgumentException out of this method and out of RefreshUI.
                    healthCheckList.AddRange(_healthCheckViewModel.ResultSet.Select(resultSetItemViewModel =>
                        new DashboardHealthCheckListViewModel
                        {
                            ServerId = selectedServer.Id,
                            RuleId = resultSetItemViewModel.RuleIDView,
                            Name = resultSetItemViewModel.RuleName,
                            Result = GetHealthCheckResultEnum(resultSetItemViewModel.Result),
                            Description = resultSetItemViewModel.Description,
                            IsIgnored = resultSetItemViewModel.IsIgnored,
                            Severity = GetHealthCheckSeverityEnum(resultSetItemViewModel.Severity)
                        }));
                }
            }

            //Filter
            var checkedFilters = new List<string>();

            if (m_filterHigh)
            {
                checkedFilters.Add(Severity.High.ToString());
            }

            if (m_filterMedium)
            {
                checkedFilters.Add(Severity.Medium.ToString());
            }

            if (m_filterLow)
            {
                checkedFilters.Add(Severity.Low.ToString());
            }

            // Matching is by enum name: the HealthCheckSeverityEnum value's name is compared with
            // Severity.High/Medium/Low names. With no filter flag set, checkedFilters is empty and
            // nothing passes.
            var _returnData = healthCheckList.Where(x => checkedFilters.Contains(x.Severity.ToString()))
                .Select(x => x).ToList();

            if (!m_filterIgnored)
            {
                // Drops rows whose IsIgnored flag is set. Except uses set semantics, so the result
                // is also distinct under the view model's equality.
                _returnData = _returnData.Except(_returnData.Where(x => x.IsIgnored)).ToList();
            }

            return _returnData;
        }

        /// <summary>
        /// Get health Get health check result enum
        /// </summary>
        /// <param name="result">Result from health check columns</param>
        /// <returns>Health check result enum</returns>
        private HealthCheckResultEnum GetHealthCheckResultEnum(string result)
        {
            // The match is exact and case-sensitive. Any other string, including null, reaches
            // default and throws.
            switch (result)
            {
                case "Pass":
                    return HealthCheckResultEnum.Pass;

                case "Fail":
                    return HealthCheckResultEnum.Fail;

                case "Error":
                    return HealthCheckResultEnum.Error;

                case "Ignored":
                    return HealthCheckResultEnum.Ignored;

                default:
                    throw new ArgumentException(Properties.Resources.NotValidResult);
            }
        }

        /// <summary>
        /// Get health check severity enum
        /// </summary>
        /// <param name="result">Severity from health check property</param>
        /// <returns>Health check severity enum</returns>
        private HealthCheckSeverityEnum GetHealthCheckSeverityEnum(string result)
        {
            // Only "High", "Medium" and "Low" map. Anything else throws, which stops the whole
            // load.
            switch (result)
            {
                case "High":
                    return HealthCheckSeverityEnum.High;

                case "Medium":
                    return HealthCheckSeverityEnum.Medium;

                case "Low":
                    return HealthCheckSeverityEnum.Low;

                default:
                    throw new ArgumentException(Properties.Resources.NotValidSeverity);
            }
        }

        private void gvCommonInfo_Click(object sender, ItemClickEventArgs e)
        {
            // Fires only when a single server is selected. With a folder selected nothing is
            // raised.
            if (m_selectedNode is SqlServerInfo _selectedServer)
            {
                CommonInfoClick?.Invoke(_selectedServer.Id);
            }
        }

        /// <summary>
        /// On click on link in health check grid grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvHealthCheck_Click(object sender, ItemClickEventArgs e)
        {
            // m_clickedServerId is set only by right-clicking a row, so it is null until then and
            // afterwards keeps the last row clicked.
            if (m_clickedServerId != null)
            {
                DetailsClick?.Invoke(m_clickedServerId, m_clickedRuleId);
            }
        }

        /// <summary>
        /// On click on link in health check grid grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvHealthCheckIgnore_Click(object sender, ItemClickEventArgs e)
        {
            if (m_clickedServerId != null)
            {
                // Flips the rule's ignored state, then reloads the same node. With the ignored
                // filter off, the row disappears from the grid.
                XController.Instance.ToggleHealthCheckIgnoredState(m_clickedServerId.Value, m_clickedRuleId);
                RefreshUI(m_selectedNode);
            }
        }

        /// <summary>
        /// handle right-click event in health check grid grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvHealthCheckList_MouseDown(object sender, MouseEventArgs e)
        {
            // Same remove-then-add idiom as the common-info grid, so each button holds exactly one
            // handler.
            btnHealthCheckDetails.ItemClick -= new ItemClickEventHandler(gvHealthCheck_Click);
            btnHealthCheckDetails.ItemClick += new ItemClickEventHandler(gvHealthCheck_Click);
            btnIgnoreAlert.ItemClick -= new ItemClickEventHandler(gvHealthCheckIgnore_Click);
            btnIgnoreAlert.ItemClick += new ItemClickEventHandler(gvHealthCheckIgnore_Click);
            if (e.Button == MouseButtons.Right)
            {
                // The hit test uses the view under the cursor, and a click outside any GridView is
                // ignored.
                var _view = gcHealthCheck.GetViewAt(e.Location) as GridView;
                if (_view == null)
                {
                    return;
                }

                var hi = _view.CalcHitInfo(e.Location);
                // Only data cells open the menu. Headers and empty space do not, and they leave
                // the stored ids unchanged.
                if (hi.HitTest == GridHitTest.RowCell)
                {
                    if (_view.GetRow(hi.RowHandle) is
                        DashboardHealthCheckListViewModel _dashboardHealthCheckListViewModel)
                    {
                        m_clickedServerId = _dashboardHealthCheckListViewModel.ServerId;
                        m_clickedRuleId = _dashboardHealthCheckListViewModel.RuleId;
                        popupMenu.BeginUpdate();
                        popupMenu.ItemLinks.Clear();
                        // The ignore button's caption reflects the row's current state, so the
                        // same button both ignores and un-ignores.
                        btnIgnoreAlert.Caption = _dashboardHealthCheckListViewModel.IsIgnored ? Resources.DashboardUnIgnore :
                           Resources.DashboardIgnore;
                        btnHealthCheckDetails.Caption = Resources.DashboardViewDetails;
                        popupMenu.ItemLinks.Add(btnIgnoreAlert, false);
                        popupMenu.ItemLinks.Add(btnHealthCheckDetails, false);
                        popupMenu.EndUpdate();
                        popupMenu.ShowPopup(MousePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Supplies values for the unbound Severity column, which the designer marks as an Object
        /// column shown through a picture editor. Each severity maps to its own small icon.
        /// </summary>
        private void gvHealthChecks_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Row is DashboardHealthCheckListViewModel _dashboardHealthCheckListViewModel)
            {
                if (_dashboardHealthCheckListViewModel.Severity == HealthCheckSeverityEnum.Low)
                {
                    e.Value = Icons.Warning_exclamation.Small();
                }
                else if (_dashboardHealthCheckListViewModel.Severity == HealthCheckSeverityEnum.Medium)
                {
                    e.Value = Icons.Warning_information.Small();
                }
                else if (_dashboardHealthCheckListViewModel.Severity == HealthCheckSeverityEnum.High)
                {
                    e.Value = Icons.Warning_error.Small();
                }
            }
        }

        /// <summary>
        ///     Set icons
        /// </summary>
        private void SetIcons()
        {
            // Images for the two health-check menu buttons. The show-details button gets no image
            // here.
            btnIgnoreAlert.ImageOptions.Image = Icons.Disable.Small();
            btnHealthCheckDetails.ImageOptions.Image = Icons.InformationIconBlue.Small();
        }

        private void ToggleCommonServerInfoDisplay(bool active = true)
        {
            // Panel2-only visibility hides Panel1, the common-info grid, and leaves the chart. The
            // default true shows both panels.
            splitContainerControl2.PanelVisibility =
                active ? SplitPanelVisibility.Both : SplitPanelVisibility.Panel2;
        }

        private void tooltipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Tooltips come only from the health-check grid. Any other control under the
            // controller gets none.
            if (e.SelectedControl != gcHealthCheck) return;

            ToolTipControlInfo info = null;
            var _view = gcHealthCheck.GetViewAt(e.ControlMousePosition) as GridView;
            if (_view == null)
            {
                return;
            }

            GridHitInfo hi = _view.CalcHitInfo(e.ControlMousePosition);
            if (hi.HitTest == GridHitTest.RowCell)
            {
                // The id joins the hit-test name and the row handle, for example "RowCell5", so
                // each row counts as a different tooltip object.
                var id = hi.HitTest + hi.RowHandle.ToString();
                if (_view.GetRow(hi.RowHandle) is
                    DashboardHealthCheckListViewModel _dashboardHealthCheckListViewModel)
                {
                    // The tooltip shows the rule's Description for the hovered row.
                    string text = _dashboardHealthCheckListViewModel.Description;
                    info = new ToolTipControlInfo(id, text);
                }
            }

            // When no row cell was hit, e.Info is left untouched and no tooltip appears.
            if (info != null)
                e.Info = info;
        }

       
    }
}
