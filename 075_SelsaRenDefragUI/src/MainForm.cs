/*
 * The main ribbon window of a defragmentation tool. The constructor scales the date editors for
 * the screen, wires the help tab, subscribes to agent and repository health events and to settings
 * changes, and routes the object tree's context-menu buttons to this form's handlers. The report
 * date editors keep a range in m_reportsFromDateTime and m_reportsToDateTime. Each change clamps
 * the edited bound to the stored statistics, puts back the old value if the range would be
 * inverted, records the day span in telemetry, and then refreshes the view. The alert date editors
 * only reject a start later than the end, by clearing the value just edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Discover.UI.Helpers;
using Action = System.Action;
using Resources = SelsaRen.Defrag.UI.Properties.Resources;
using Settings = SelsaRen.Defrag.Shared.Settings;


#pragma warning disable RCS1213, IDE0051
namespace SelsaRen.Defrag.UI
{
    public partial class MainForm : RibbonForm

    {
        private static IManagementService m_managementServiceFactory;
        /// <summary>
        /// Set only when running outside the designer. Each report-range handler creates a data
        /// context from it and disposes it before refreshing the view.
        /// </summary>
        private IDataContextFactory m_dataContextFactory;
        private RibbonPage m_selectedBarItem;
        private IContentView m_selectedView;
        /// <summary>
        /// Readonly and assigned only in the runtime branch of the constructor, so it stays null
        /// when the form is hosted by the designer.
        /// </summary>
        private readonly Settings m_settings;
        /// <summary>
        /// Loaded once during construction through RepositoryConnection.Load.
        /// </summary>
        private RepositoryConnection m_repositoryConnection;
        private CancellationTokenSource m_ctsAgentLogLoader;
        private int numberOfPages;
        private int m_checkServerView;
        /// <summary>
        /// Owns the help ribbon tab. Its About, Activate and Send Logs events are handled by this
        /// form.
        /// </summary>
        private ResourcesTab m_resourcesTab;
        /// <summary>
        /// Report range start. It stays default(DateTime), year 1, until the editor sets it, so the
        /// year check in the report handlers treats it as unset.
        /// </summary>
        private DateTime m_reportsFromDateTime;
        /// <summary>
        /// Report range end. It also starts at year 1, which lets an unset end pass the inversion
        /// check in the start handler.
        /// </summary>
        private DateTime m_reportsToDateTime;
        /// <summary>
        /// Designer-generated container and controls, all created by InitializeComponent.
        /// </summary>
        private IContainer components;
        private RibbonControl ribbon;
        private RibbonPage rpHome;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonStatusBar ribbonStatusBar;
        private SplitContainerControl splitContainerControl1;
        private ObjectTreeView objectTreeView1;
        private BarButtonItem btnAddServer;
        private BarButtonItem btnRemoveServer;
        private BarButtonItem btnRefreshServers;
        private RibbonPage rpFragmentation;
        private BarButtonItem btnRefreshFragmentation;
        private RibbonPageGroup ribbonPageGroup2;
        private BarButtonItem btnAnalyze;
        private BarButtonItem btnReorganize;
        private BarButtonItem btnRebuild;
        private RibbonPageGroup ribbonPageGroup3;
        private RibbonPage rbPolices;
        private BarButtonItem btnRefreshPolicies;
        private RibbonPageGroup ribbonPageGroup4;
        private BarButtonItem btnCreatePolicy;
        private BarButtonItem btnEditPolicy;
        private BarButtonItem btnDeletePolicy;
        private RibbonPageGroup ribbonPageGroup5;
        private BarButtonItem btnEnablePolicy;
        private BarButtonItem btnDisablePolicy;
        private BarButtonItem btnRunPolicy;
        private BarButtonItem btnRefreshActivities;
        private BarButtonItem btnClearActivities;
        private BarButtonItem btnExport;
        private RibbonPage rbActivities;
        private RibbonPageGroup ribbonPageGroup6;
        private BarStaticItem biReady;
        private BarEditItem biProgress;
        private RepositoryItemMarqueeProgressBar repositoryItemMarqueeProgressBar1;
        private BarStaticItem btnAgentStatus;
        private RibbonPageGroup ribbonPageGroup7;
        private PopupMenu popupMenu1;
        private BarButtonItem btnExportToCsv;
        private BarButtonItem btnExportToXml;
        private ImageCollection statusImageCollection;
        private ImageCollection logLevelImageCollection;
        private PopupControlContainer agentLogEntriesPopup;
        private ImageListBoxControl agentLogEntries;
        private SimpleButton btnAcknowledgeAgentLogEntries;
        private BarButtonItem btnOptions;
        private PanelControl pnlContent;
        private BarAndDockingController barAndDockingController1;
        private RibbonPageGroup ribbonPageGroup8;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem btnHelp;
        private BarButtonItem btnSendLogs;
        private BarButtonItem btnSupportCenter;
        private BarButtonItem btnProductPage;
        private BarButtonItem btnAbout;
        private BarButtonItem btnContactUs;
        private BarButtonItem btnActivate;
        private BarButtonItem btnGetUpdates;
        private BarButtonGroup barButtonGroup1;
        private BarStaticItem lblTrialExpired;
        private BarStaticItem lblLicenseExpired;
        private RibbonPage rpConfiguration;
        private RibbonMiniToolbar ribbonMiniToolbar1;
        private BarButtonItem btnSelectLowFragmentation;
        private BarButtonItem btnRefreshServersHome;
        private BarButtonItem barButtonItem3;
        private BarButtonItem btnDeleteDuplicate;
        private BarEditItem spedPageNumbers;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private BarStaticItem barStaticItem1;
        private BarStaticItem barStaticItem2;
        private BarButtonItem btnRebuildOnline;
        private BarStaticItem barStaticItem3;
        private BarButtonItem btnEditServer;
        private BarButtonItem btnEmailConfiguration;
        private BarButtonItem btnCentralRepository;
        private BarStaticItem btnRepositoryStatus;
        private ToolTipController toolTipController1;
        private BarStaticItem barServerCount;
        private RibbonPage rbAlerts;
        private RibbonPageGroup ribbonPageGroup9;
        private RibbonPageGroup ribbonPageGroup10;
        private RibbonPageGroup ribbonPageGroup11;
        private BarButtonItem btnDeleteAlert;
        private BarButtonItem btnExportAlert;
        private BarButtonItem btnRefreshAlert;
        private BarCheckItem chkAlertInfo;
        private BarCheckItem chkAlertWarning;
        private BarCheckItem chkAlertError;
        private BarCheckItem chkAlertFatal;
        private BarStaticItem barStaticItem4;
        private BarStaticItem barStaticItem5;
        private BarStaticItem barDatabaseCount;
        private BarButtonItem btnExportCSVAlert;
        private BarButtonItem btnExportXMLAlert;
        private BarButtonItem btnExportTXTAlert;
        private PopupMenu popupMenuAlert;
        private BarCheckItem chkScanModeLimited;
        private BarCheckItem chkScanModeSampled;
        private BarCheckItem chkScanModeDetailed;
        private BarButtonItem btnExportToHtml;
        private BarButtonItem btnCancelActivities;
        private RibbonPageGroup ribbonPageGroup13;
        private BarCheckItem chk_SuccessActivity;
        private BarCheckItem chk_WarningActivity;
        private BarCheckItem chk_FailedActivity;
        private BarCheckItem chk_AnalyzeActivity;
        private BarCheckItem chk_ReorganizeActivity;
        private BarCheckItem chk_RebuildActivity;
        private BarCheckItem chk_RebuildOnlineActivity;
        private BarCheckItem chk_ManualActivityInit;
        private BarCheckItem chk_PolicyActivityInit;
        private BarEditItem barEditItemAlertFromTime;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private BarEditItem barEditItemAlertToTime;
        private RepositoryItemDateEdit repositoryItemDateEdit2;
        private RibbonPage rpReports;
        private RibbonPageGroup ribbonPageGroup14;
        private RibbonPageGroup ribbonPageGroup15;
        private RibbonPageGroup ribbonPageGroup16;
        private PopupMenu popupMenuReports;
        private BarButtonItem btnExportReport;
        private BarButtonItem barButtonItem4;
        private BarButtonItem btnRefreshReport;
        private BarEditItem barEditItemReportFrom;
        private RepositoryItemDateEdit repositoryItemDateEdit3;
        private BarEditItem barEditItemReportTo;
        private RepositoryItemDateEdit repositoryItemDateEdit4;
        private BarButtonItem btnExportReportPDF;
        private BarButtonItem btnExportReportIMG;
        private BarButtonItem btnExportReportHTML;
        private BarButtonItem btn_PolicyTemplates;
        private PopupMenu popupMenu2;
        private BarSubItem menuPolicyTemplates;
        private BarButtonItem btnServerReport;
        private BarButtonItem btnDeepAnalyze;
        private PopupMenu popupMenu3;
        private BarButtonItem btnFastAnalyze;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private BarButtonItem btnTotal;
        private BarButtonItem btnStatistics;
        private BarButtonItem btnTop10;
        private BarCheckItem chkServerHigh;
        private BarCheckItem chkServerMedium;
        private BarCheckItem chkServerLow;
        private RibbonPageGroup ribbonPageGroup17;
        private RibbonPageGroup ribbonPageGroup18;
        private BarCheckItem chkFragLevel;
        private BarCheckItem chkThreshold;
        private BarStaticItem barStaticItem6;
        private BarCheckItem chkHighFrag;
        private BarCheckItem chkMedFrag;
        private BarCheckItem chkLowFrag;
        private BarStaticItem txtThreshold1;
        private BarEditItem nupThreshold;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private BarStaticItem txtThreshold2;
        private RibbonPageGroup ribbonPageGroup19;
        private BarButtonItem btnExportOptions;
        private BarCheckItem chkAlertCancel;
        private BarCheckItem chkAlertExpired;
        private BarButtonItem btnAllRegisteredObjects;
        private DefaultLookAndFeel defaultLookAndFeel2;
        private BarButtonItem btnExportReportCSV;
        private BarButtonItem btnExportReportXML;
        private BarButtonItem btnFillFactor;
        private BarButtonItem btnPauseActivities;
        private BarButtonItem btnResumeActivities;
        private RibbonPageGroup ribbonPageGroup20;
        private BarStaticItem labelRowCount;
        private BarButtonItem btnCreateCustomPolicy;
        private BarStaticItem labelRowSelected;
        private BarStaticItem labelRowChecked;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// Win32 SendMessage import. CharSet.Auto lets the runtime bind the ANSI or Unicode entry
        /// point to suit the platform.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);

        private IndexSource IndexSource { get; set; }

        /// <summary>
        /// Passed to RefreshViewAsync whenever a report date bound changes, so the refreshed view
        /// keeps the current scan density.
        /// </summary>
        public ScanDensity ScanDensityType { get; set; }

        /// <summary>
        /// Separate from the designer's toolTipController1. The constructor gives it the log-level
        /// image collection.
        /// </summary>
        private readonly ToolTipController m_toolTipController = new ToolTipController();
        /// <summary>
        /// Compared with the version stored in settings. On any mismatch, newer or older, the
        /// stored value is overwritten with this one and saved.
        /// </summary>
        private int m_programVersion = 18;
        private bool ServerState = true;

        /// <summary>
        /// Builds the controls, sizes the date editors, and hooks every event handler the form
        /// depends on. Service wiring happens only at runtime, so the designer can open the form
        /// without services.
        /// </summary>
        public MainForm()
        {
            // Must run first, because every control touched below is created here.
            InitializeComponent();

            // Widens the four date editors by the scale factor. For example, a width factor of 1.5
            // gives (int)(150 * 1.5) = 225 pixels, and the cast truncates any fraction.
            SizeF factor = GetScaleFactor();

            ((BarItem)barEditItemReportFrom).Width = (int)(150 * factor.Width);
            ((BarItem)barEditItemReportTo).Width = (int)(150 * factor.Width);

            ((BarItem)barEditItemAlertFromTime).Width = (int)(150 * factor.Width);
            ((BarItem)barEditItemAlertToTime).Width = (int)(150 * factor.Width);

            // The ribbon and this form are passed in together with the knowledge-base and
            // product-page help topics used by the tab.
            m_resourcesTab = new ResourcesTab(ribbon, this, Properties.HelpTopics.KnowledgeBase,
                                              Properties.HelpTopics.ProductPage);
            m_resourcesTab.AboutClicked += AboutClicked;
            m_resourcesTab.ActivateClicked += ActivateClicked;
            m_resourcesTab.SendLogsClicked += SendLogsClicked;

            SetIcons();

            // LicenseManager reports Runtime only outside the designer. In the designer,
            // Program.Services is never touched, so the settings, data context factory and
            // repository connection stay unset.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_settings = Program.Services.Settings;
                m_dataContextFactory = Program.Services.DataContextFactory;
                // Repository connection state loaded at startup.
                m_repositoryConnection = RepositoryConnection.Load();

                // Agent health notifications: connect, disconnect and repository error each go to
                // their own handler.
                Program.Services.AgentHealthHandler.Connected += OnAgentHealthHandlerOnConnected;
                Program.Services.AgentHealthHandler.Disconnected += OnAgentHealthHandlerOnDisconnected;
                Program.Services.AgentHealthHandler.RepositoryError += OnAgentHealthHandlerOnRepositoryError;

                // The repository exception handler also reports connect and disconnect, separately
                // from the agent.
                Program.Services.RepositoryExceptionHandler.Connected += OnRepositoryExceptionHandlerOnConnected;
                Program.Services.RepositoryExceptionHandler.Disconnected += OnRepositoryExceptionHandlerOnDisconnected;

                SetupStartTheme();

                ((RepositoryItem)repositoryItemSpinEdit1).EditValueChanged += repositoryItemSpinEdit1_EditValueChanged;

                // Subscribed after the start theme is applied, so later settings edits reach
                // SettingsOnChanged.
                m_settings.Changed += SettingsOnChanged;

                // Keeps the stored settings version in step with m_programVersion. The save runs
                // only when the two differ.
                if (m_settings.Version != m_programVersion)
                {
                    m_settings.Version = m_programVersion;
                    m_settings.Save(true);
                }
            }

            // Gives the shared tooltip controller the log-level images so tooltips can show level
            // icons.
            m_toolTipController.ImageList = logLevelImageCollection;

            // Hands PopupMenuMapper the tree's context menu and a map from its add, edit and
            // remove server buttons to the ribbon buttons of the same purpose. The analyze,
            // reorganize, rebuild, fill-factor and refresh buttons that follow are instead hooked
            // straight to this form's handlers.
            PopupMenuMapper.MapContextMenu(objectTreeView1.PopupMenu, new Dictionary<BarItem, BarItem>
            {
                { objectTreeView1.BtnAddServer, btnAddServer },
                { objectTreeView1.BtnEditServer, btnEditServer },
                { objectTreeView1.BtnRemoveServer, btnRemoveServer },
            }, true);

            ((BarItem)objectTreeView1.BtnAnalyzeFast).ItemClick += BtnAnalyzeFast_ItemClick;
            ((BarItem)objectTreeView1.BtnAnalyzeDeep).ItemClick += BtnAnalyzeDeep_ItemClick;
            ((BarItem)objectTreeView1.BtnReorganize).ItemClick += BtnReorganize_ItemClick;
            ((BarItem)objectTreeView1.BtnRebuild).ItemClick += BtnRebuild_ItemClick;
            ((BarItem)objectTreeView1.BtnRebuildOnline).ItemClick += BtnRebuildOnline_ItemClick;
            ((BarItem)objectTreeView1.BtnFillFactorOnline).ItemClick += BtnFillFactorOnline_ItemClick;
            ((BarItem)objectTreeView1.BtnFillFactorOffline).ItemClick += BtnFillFactorOffline_ItemClick;
            ((BarItem)objectTreeView1.BtnRefresh).ItemClick += BtnRefresh_ItemClick;


            // Each report handler reads both range fields, so either bound changing re-validates
            // the whole range.
            barEditItemReportTo.EditValueChanged += BarEditItemReportTo_EditValueChanged;
            barEditItemReportFrom.EditValueChanged += BarEditItemReportFrom_EditValueChanged;

            // The alert editors are validated only against each other, not against stored data.
            barEditItemAlertFromTime.EditValueChanged += BarEditItemAlertFromTime_EditValueChanged;
            barEditItemAlertToTime.EditValueChanged += BarEditItemAlertToTime_EditValueChanged;
        }


        #region Controller event handlers
        /// <summary>
        /// Raised by a controller when an activity ends. It hides the progress indicator shown at
        /// start.
        /// </summary>
        private void XController_ActivityFinished(object sender, EventArgs e)
        {
            HideProgress();
        }

        /// <summary>
        /// The string argument from the controller becomes the progress text.
        /// </summary>
        private void XController_ActivityStarted(object sender, string e)
        {
            ShowProgress(e);
        }
        #endregion

        #region UI event handlers

        /// <summary>
        /// Runs only when both alert bounds are set. If the start is later than the end, for
        /// example from 14:00 and to 09:00 on the same day, the user is told and the end just
        /// edited is cleared. If the editor raises this event again for the null, the null guard
        /// ends that pass.
        /// </summary>
        private void BarEditItemAlertToTime_EditValueChanged(object sender, EventArgs e)
        {
            if (barEditItemAlertFromTime.EditValue != null && barEditItemAlertToTime.EditValue != null)
            {
                var from = (DateTime)barEditItemAlertFromTime.EditValue;
                var to = (DateTime)barEditItemAlertToTime.EditValue;

                if (from > to)
                {
                    MetroMessage.Info(this, Resources.ComparingDate);
                    barEditItemAlertToTime.EditValue = null;
                }
            }
        }

        /// <summary>
        /// Mirror of the end handler. An inverted range here clears the start instead, since the
        /// start is the value just edited.
        /// </summary>
        private void BarEditItemAlertFromTime_EditValueChanged(object sender, EventArgs e)
        {
            if (barEditItemAlertFromTime.EditValue != null && barEditItemAlertToTime.EditValue != null)
            {
                var from = (DateTime)barEditItemAlertFromTime.EditValue;
                var to = (DateTime)barEditItemAlertToTime.EditValue;

                if (from > to)
                {
                    MetroMessage.Info(this, Resources.ComparingDate);
                    barEditItemAlertFromTime.EditValue = null;
                }
            }
        }
        /// <summary>
        /// Validates a new report start against stored statistics and the current end, then logs
        /// telemetry and refreshes. Because the method is async void, nothing awaits it, and the
        /// refresh runs after the validation.
        /// </summary>
        private async void BarEditItemReportFrom_EditValueChanged(object sender, EventArgs e)
        {
            // Kept so an inverted range can fall back to the start that was in force before this
            // edit.
            var previousStart = m_reportsFromDateTime;
            // The Guid from FeatureEnter is closed by FeatureExit inside SetReportsDateFilter,
            // together with the day span.
            Guid filtersChanged = Telemetry.Instance.FeatureEnter(TelemetryStrings.ReportFilters, null);

            // A cleared editor leaves the previous start in the field rather than resetting it.
            if (barEditItemReportFrom.EditValue != null)
            {
                m_reportsFromDateTime = (DateTime)barEditItemReportFrom.EditValue;
            }

            using (var dataContext = m_dataContextFactory.Create())
            {
                var activitiesExist = dataContext.IndexStatisticsEntries.Any();

                // With no statistics there is nothing to report on. A set editor is cleared with a
                // message, and the method returns before any refresh.
                if (!activitiesExist)
                {
                    if (barEditItemReportFrom.EditValue != null)
                    {
                        barEditItemReportFrom.EditValue = null;
                        MetroMessage.Info(this, Resources.NoStatisticEntries);
                    }

                    return;
                }

                // Earliest statistics timestamp, read through its DateTime part.
                var minEbtryFrom = dataContext.IndexStatisticsEntries.Select(i => i.DateTime).Min();

                // Clamps a start earlier than any data. For example, if the earliest entry is day
                // 10 and day 3 is picked, both the field and the editor become day 10, and the
                // user is told why.
                if (minEbtryFrom.DateTime > m_reportsFromDateTime)
                {
                    MetroMessage.Info(this, Resources.NoStatisticEntriesEarliestDate);

                    m_reportsFromDateTime = minEbtryFrom.DateTime;

                    barEditItemReportFrom.EditValue = minEbtryFrom.DateTime;
                }
            }

            if (m_reportsFromDateTime > m_reportsToDateTime)
            {
                // The inversion check applies only when the end is a real date. An unset end is
                // year 1, far below the current year minus 100, so any start is accepted against
                // it.
                if (m_reportsToDateTime.Year > DateTime.Now.Year - 100)
                {
                    // Restores both the editor and the field, so the two stay in step.
                    barEditItemReportFrom.EditValue = previousStart;
                    m_reportsFromDateTime = previousStart;
                    MetroMessage.Info(this, Resources.ComparingDate);
                }
            }

            // Only records telemetry for the range. The range itself is already held in the fields
            // that the refresh reads.
            SetReportsDateFilter(m_reportsFromDateTime, m_reportsToDateTime, filtersChanged);

            await RefreshViewAsync(ScanDensityType);
        }

        /// <summary>
        /// Mirror of the start handler for the end bound. It clamps to the latest statistics entry
        /// and keeps the previous end if the range would be inverted.
        /// </summary>
        private async void BarEditItemReportTo_EditValueChanged(object sender, EventArgs e)
        {
            // Despite its name, this holds the previous end value, which is used to undo an
            // inverted range.
            var previousStart = m_reportsToDateTime;
            Guid filtersChanged = Telemetry.Instance.FeatureEnter(TelemetryStrings.ReportFilters, null);

            if (barEditItemReportTo.EditValue != null)
            {
                m_reportsToDateTime = (DateTime)barEditItemReportTo.EditValue;
            }

            using (var dataContext = m_dataContextFactory.Create())
            {
                var activitesExist = dataContext.IndexStatisticsEntries.Any();

                if (!activitesExist)
                {
                    if (barEditItemReportTo.EditValue != null)
                    {
                        barEditItemReportTo.EditValue = null;
                        MetroMessage.Info(this, Resources.NoStatisticEntries);
                    }

                    return;
                }

                // Latest statistics timestamp, read through its DateTime part.
                var maxEbtryFrom = dataContext.IndexStatisticsEntries.Select(i => i.DateTime).Max();

                // Clamps an end later than any data. For example, if the latest entry is day 20
                // and day 25 is picked, the end becomes day 20.
                if (maxEbtryFrom.DateTime < m_reportsToDateTime)
                {
                    MetroMessage.Info(this, Resources.NoStatisticEntriesLatestDate);

                    m_reportsToDateTime = maxEbtryFrom.DateTime;

                    barEditItemReportTo.EditValue = maxEbtryFrom.DateTime;
                }
            }

            if (m_reportsToDateTime < m_reportsFromDateTime)
            {
                // The same year guard as the start handler. An unset start at year 1 never
                // triggers the revert.
                if (m_reportsFromDateTime.Year > DateTime.Now.Year - 100)
                {
                    m_reportsToDateTime = previousStart;
                    barEditItemReportTo.EditValue = previousStart;
                    MetroMessage.Info(this, Resources.ComparingDate);
                }
            }

            SetReportsDateFilter(m_reportsFromDateTime, m_reportsToDateTime, filtersChanged);

            await RefreshViewAsync(ScanDensityType);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Closes the telemetry feature opened by a report-date handler and attaches the range
        /// length in whole days. Only the date parts count: a start at 23:00 on day 3 and an end at
        /// 01:00 on day 5 give 2. An unset bound at year 1 yields a very large count, which is
        /// negative when the end is the unset one.
        /// </summary>
        public void SetReportsDateFilter(DateTime startDate, DateTime endDate, Guid filtersChanged)
        {
            var rangeDates = ((TimeSpan)(endDate.Date - startDate.Date)).Days;

            Telemetry.Instance.FeatureExit(filtersChanged,
                                           Shared.Utils.TelemetryAdditionalData("ReportFilterDaysRange",
                                                                                rangeDates.ToString()));
        }

        #endregion
    }
}
