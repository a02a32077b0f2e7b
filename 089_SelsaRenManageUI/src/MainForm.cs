/*
 * Builds and runs the application's main ribbon window. The constructor creates the designer
 * controls, adds a resources tab to the ribbon, and routes buttons from the inventory grid and
 * server explorer to the same handlers the ribbon uses. It then applies the theme and stores the
 * finished form for the static Instance accessor. CheckLicenses compares the count of SQL Server
 * instances in the repository with the licence count and makes the user remove servers or closes
 * the application. A double-click on an inventory row switches to the instance view.
 * MainAuditStart supports a command-line start: it refreshes the version list, connects, and runs
 * a discovery schedule when external options were supplied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Compare;
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.ProductSpecific;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Enforce.Engine;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.AgentUpdater;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.ComparationResultControl;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Discovery;
using SelsaRen.Manage.Discovery.Enums;
using SelsaRen.Manage.HealthCheck;
using SelsaRen.Manage.HealthCheck.Enums;
using SelsaRen.Manage.HealthCheck.Info;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Manage.UI.UserControls;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.CRD.Helpers;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using SchedulerAuditEngine;
using Resources = SelsaRen.Manage.UI.Properties.Resources;
using TelemetryStrings = SelsaRen.Manage.Shared.Properties.TelemetryStrings;

namespace SelsaRen.Manage.UI
{
    /// <summary>
    /// Main form.
    /// </summary>
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Help address passed to the resources tab in the constructor, together with
        /// m_productPage.
        /// </summary>
        private readonly string m_helpUrl = "http://knowledgebase.sqltools.example/category/manage/";
        private readonly string m_productPage = "https://www.sqltools.example/sql-tools-manage.aspx";
        public const int CURRENT_CRD_VERSION = 4;
        
        /// <summary>
        /// Name of the link containing information about supported SQL Server versions.
        /// </summary>
        private const string VERSIONS_LINK = "https://www.sqltools.example/supported-software.aspx";
        /// <summary>
        /// Assigned as the last step of the constructor and returned by Instance, so it refers to
        /// the most recently built form.
        /// </summary>
        private static MainForm s_instance;
        /// <summary>
        /// Shared options object; MainAuditStart reads and saves its startup version-list flag, and
        /// the constructor also uses it as the theme options source.
        /// </summary>
        private readonly ManageOptions m_settings = ManageOptions.Instance;

        /// <summary>
        /// When this is non-null at the time MainAuditStart runs, a discovery schedule is built
        /// from it and started; when null, only the connection step happens.
        /// </summary>
        public SelsaRenManageExternalOptions AuditExternalOptions { get; set; }

        private string m_selectedPage = string.Empty;

        /// <summary>
        /// Built in the constructor; its About, Activate and additional-log events are handled by
        /// AboutClicked, ActivateClicked and OnLogsCollect in this form.
        /// </summary>
        private readonly ResourcesTab m_resourcesTab;

        private const int MIN_SUPPORTED_SQL_SERVER_VERSION = 90;

        private bool m_addSQLFolder;
        private string m_SQLFolder;
        private int objectLocker;
        private string productLevel;
        private string result;

        private IContainer components = null;
        private RibbonControl ribbon;
        private RibbonStatusBar ribbonStatusBar;
        private RibbonPage rpInventory;
        private RibbonPageGroup rpgInstance;
        private RibbonPage rpHealth;
        private RibbonPageGroup rpgRules;
        private RibbonPage rpComparation;
        private RibbonPageGroup rpgActionsComparation;
        private RibbonPage rpDocumentation;
        private RibbonPageGroup rpgActionsDocumentation;
        private RibbonPage rpSchedules;
        private RibbonPageGroup rpgSchedule;
        private RibbonPage rpConfiguration;
        private RibbonPageGroup rpgOptions;
        private BarStaticItem bsiServerStatus;
        private BarStaticItem bsiServerOfflineStatus;
        private RibbonPageGroup rpgInstanceManagement;
        private RibbonPageGroup rpgViewLevel;
        private RibbonPageGroup rpgResults;
        private RibbonPageGroup rpgFiltersHealth;
        private RibbonPageGroup rpgSnapshots;
        private RibbonPageGroup rpgResultsComparation;
        private RibbonPageGroup rpgView;
        private BarButtonItem bbiQScan;
        private BarButtonItem bbiQHealthCheck;
        private BarButtonItem bbiQCompare;
        private BarButtonItem bbiQDocument;
        private BarButtonItem bbiQExport;
        private RibbonPage rpHome;
        private RibbonPageGroup rpgQuickActions;
        private RibbonPageGroup rpgFiltersHome;
        private BarCheckItem bciHighHome;
        private BarCheckItem bciMediumHome;
        private BarCheckItem bciLowHome;
        private BarCheckItem bciIgnoredHome;
        private BarButtonItem bbiScan;
        private BarButtonItem bbiAddInstance;
        private BarButtonItem bbiEditInstance;
        private BarButtonItem bbiRemoveInstance;
        private BarButtonItem bbiAutoDiscovery;
        private BarButtonItem bbiLogins;
        private BarButtonItem bbiExportInventory;
        private BarButtonItem bbiRefresh;
        private BarButtonItem bbiOverview;
        private BarButtonItem bbiInstanceView;
        private BarButtonItem bbiRunHealthCheck;
        private BarButtonItem bbiExportHealthChecks;
        private BarButtonItem bbiFixSQL;
        private BarButtonItem bbiReassessResult;
        private BarButtonItem bbiIgnoreResult;
        private BarButtonItem barButtonItem2;
        private BarCheckItem bciPassedResults;
        private BarCheckItem bciIssuesResults;
        private BarCheckItem bciIgnoredResults;
        private BarButtonItem bbiCompare;
        private BarButtonItem bbiNewSnapshot;
        private BarButtonItem bbiOpenSnapshot;
        private BarButtonItem bbiSaveSnapshot;
        private BarButtonItem bbiRefreshComparison;
        private BarButtonItem bbiSelectAllComparison;
        private BarButtonItem bbiCheckUncheckComparison;
        private BarButtonItem bbiExportComparison;
        private BarButtonItem bbiGenerateDocumentation;
        private BarButtonItem bbiCreateSchedule;
        private BarButtonItem bbiRunSchedule;
        private BarButtonItem bbiEditSchedule;
        private BarButtonItem bbiDeleteSchedule;
        private BarButtonItem bbiDetailsSchedule;
        private BarButtonItem bbiEnableSchedule;
        private BarButtonItem bbiDisableSchedule;
        private RepositoryItemDateEdit repositoryItemDateEdit1;
        private RepositoryItemTimeSpanEdit repositoryItemTimeSpanEdit1;
        private RepositoryItemDateEdit repositoryItemDateEdit3;
        private RepositoryItemDateEdit repositoryItemDateEdit2;
        private BarButtonItem bbiRefreshSchedule;
        private BarButtonItem bbiCentralRepository;
        private BarButtonItem bbiEmail;
        private BarButtonItem bbiOptions;
        private BarButtonItem bbiDefaults;
        private BarButtonItem bbiCredentials;
        private DevExpress.XtraLayout.LayoutControl lcMainForm;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private SplitContainerControl scMain;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControl lcManagingPanel;
        private DevExpress.XtraLayout.LayoutControlGroup lcgManagingPanel;
        private ServerExplorerControl ServerExplorer;
        private DevExpress.XtraLayout.LayoutControlItem lciManagingPanel;
        private PopupMenu popupMenu;
        private DevExpress.Utils.Animation.TransitionManager transitionManager;
        private DashboardControl dashboardControl;
        private InstanceViewControl instanceViewControl;
        private InventoryGridControl inventoryGridControl;
        private HealthControl healthControl;
        private DocumentationControl documentationControl;
        private ScheduleListControl schedulesControl;
        private CompareResultsControl compareResultsControl;
        private BarButtonItem bbiImportFromFile;
        private BarButtonItem bbiExportToFile;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private ImageCollection icStatusBarIcons;
        private BarAndDockingController barAndDockingController;
        private PopupMenu popupServerExplorer;
        private PopupMenu popupMenuSchedules;
        private BarButtonItem bbiCreateDiscoverySchedule;
        private BarButtonItem bbiCreateHealthCheckSchedule;
        private BarButtonItem bbiCreateDocumentationSchedule;
        private BarButtonItem bbiCreateSnapshotSchedule;
        private BarButtonItem bbiCreateComparisonSchedule;
        private PopupMenu popupDocumentation;
        private BarButtonItem bbiDocumentCompiledHtml;
        private BarButtonItem bbiDocumentLinkedHtml;
        private BarButtonItem bbiDocumentWord97;
        private BarButtonItem bbiDocumentWord2007;
        private BarButtonItem bbiDocumentPdf;
        private BarButtonItem btnDisableInstance;
        private BarButtonItem bbiMaintenance;
        private BarButtonItem bbiEnable;
        private BarButtonItem bbiDisable;
        private BarSubItem barSubItem1;
        private BarStaticItem lblStatus;
        private PopupMenu popupMenuExportInventory;
        private BarButtonItem btnExportInventoryDoc;
        private BarButtonItem btnExportInventoryPdf;
        private BarButtonItem btnExportInvenotryXlsx;
        private PopupMenu popupMenuAdd;
        private BarButtonItem bbiAddManualy;
        private BarButtonItem bbiAddFromLastScan;
        private PopupMenu popupMenu1;
        private BarButtonItem btnExportGridDataDocx;
        private BarButtonItem btnExportGridDataPdf;
        private BarButtonItem btnExportGridDataXlsx;
        private PopupMenu popupExportGridData;
        private BarButtonItem bbiRuleManagement;
        private PopupMenu popupMenuComparisonCheckUncheck;
        private BarButtonItem btnComparisonCheckSelected;
        private BarButtonItem btnComparisonCheckAll;
        private BarButtonItem btnComparisonUncheckAll;
        private BarButtonItem btnComparisonUncheckSelected;
        private BarButtonItem btnExportDocHealth;
        private BarButtonItem btnExportPdfHealth;
        private BarButtonItem btnExportXlsxHealth;
        private PopupMenu popupMenuExportHealth;
        private BarButtonItem btnHomeExportDocx;
        private BarButtonItem btnHomeExportPdf;
        private BarButtonItem btnHomeExportXlsx;
        private PopupMenu popupMenuExportHome;
        private PopupMenu popupMenuHome;
        private PopupMenu popupenuHome;
        private BarButtonItem bbiQSnapshot;
        private BarStaticItem bsiServerUnknownStatus;
        private BarStaticItem bsiAgentOfflineStatus;
        private BarButtonItem bbiMask;
        private RibbonPage rpTools;
        private RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem bbiJob;
        private BarButtonItem bbiActivitiesDelete;
        private BarButtonItem bbiActivitiesExport;
        private BarButtonItem bbiActivitiesRefresh;
        private BarCheckItem bciActivitiesSucceeded;
        private BarCheckItem bciActivitiesWarning;
        private BarCheckItem bciActivitiesFailed;
        private BarCheckItem bciActivitiesServerDiscovery;
        private BarCheckItem bciActivitiesHealthCheck;
        private BarCheckItem bciActivitiesSnapshot;
        private BarCheckItem bciActivitiesComparison;
        private BarCheckItem bciActivitiesDocumentation;
        private BarEditItem beiDateFrom;
        private RepositoryItemDateEdit deActivityDateFrom;
        private BarEditItem beiDateTo;
        private RepositoryItemDateEdit deActivityDateTo;
        private RibbonPage rpActivities;
        private RibbonPageGroup rpgActData;
        private RibbonPageGroup rpgActView;
        private RibbonPageGroup rpgActFilters;
        private RibbonPageGroup rpgActivitiesDate;
        private ActivityListControl activityListControl;
        private BarCheckItem bciActivitiesFixSql;
        private BarCheckItem activitiesBarPlaceholder;
        private BarButtonItem btnExportComparisonDocx;
        private BarButtonItem btnExportComparisonPdf;
        private BarButtonItem btnExportComparisonXlsx;

        internal static MainForm Instance
        {
            get
            {
                // If no form has been built yet, a new one is constructed; that constructor stores
                // itself in s_instance, so later reads return the same object. The form is not
                // shown here.
                return s_instance ?? (new MainForm());
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Runs right after the designer controls exist and before the resources tab is built,
            // with no extra argument beyond the product identifier.
            ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, null);

            // The resources tab is added to the existing ribbon and gets this form as its owner
            // plus the help and product page addresses; GenerateResourcesTab is called with false.
            m_resourcesTab = new ResourcesTab(ribbon, this, m_helpUrl, m_productPage);
            m_resourcesTab.GenerateResourcesTab(false);
            // Handlers are attached after the tab is generated, so they are in place before the
            // form can be shown.
            m_resourcesTab.AboutClicked += AboutClicked;
            m_resourcesTab.ActivateClicked += ActivateClicked;
            m_resourcesTab.OnCollectAdditionalLogs += OnLogsCollect;

            ///Subscribe to the grid double click event
            inventoryGridControl.GridView.DoubleClick += InventoryGridControl_DoubleClick;
            inventoryGridControl.BtnExportToDoc.ItemClick += BtnExportInventoryDoc_ItemClick;
            inventoryGridControl.BtnExportToPdf.ItemClick += BtnExportInventoryPdf_ItemClick;
            inventoryGridControl.BtnExportToXlsx.ItemClick += BtnExportInventoryXlsx_ItemClick;
            inventoryGridControl.BtnEditServer.ItemClick += bbiEditInstance_ItemClick;
            inventoryGridControl.BtnAddManualy.ItemClick += bbiAddManualy_ItemClick;
            inventoryGridControl.BtnFromLastScan.ItemClick += bbiAddFromLastScan_ItemClick;
            inventoryGridControl.BtnScan.ItemClick += bbiScan_ItemClick;
            inventoryGridControl.BtnRemoveServer.ItemClick += BbiRemoveInstance_ItemClick;
            inventoryGridControl.BtnExportToFile.ItemClick += BbiExportToFile_ItemClick;
            inventoryGridControl.BtnImportFromFile.ItemClick += bbiImportFromFile_ItemClick;

            //ServerExplorer item buttons
            ServerExplorer.BtnEditServer.ItemClick += bbiEditInstance_ItemClick;
            ServerExplorer.BtnRemoveServer.ItemClick += BbiRemoveInstance_ItemClick;
            // Reacts when the explorer's tree gets a new data source, for example after
            // RefreshObjects.
            ServerExplorer.TreeList.DataSourceChanged += TreeList_DataSourceChanged;
            ServerExplorer.BtnImportSnapshot.ItemClick += bbiOpenSnapshot_ItemClick;
            ServerExplorer.BtnNewSnapshot.ItemClick += bbiNewSnapshot_ItemClick;
            ServerExplorer.BtnExportSnapShot.ItemClick += bbiSaveSnapshot_ItemClick;

            // Lets the schedule list ask the form to add servers to a schedule.
            schedulesControl.AddServersSchedule += SchedulesControl_AddServersSchedule;

            // Icons and event subscriptions are set up before the theme is applied, so the theme
            // covers every control already created.
            SetIcons();            

            SetEvents();
            SelsaRen.Common.UI.IThemeOptions themeOptions = ManageOptions.Instance;
            Theming.ApplyThemes(themeOptions);

            // The Alt key does not open ribbon menus, so Alt shortcuts remain available to the
            // controls.
            ribbon.Manager.UseAltKeyForMenu = false;
            // Initial window size of 960 by 540 pixels, set after theming.
            Size = new Size(960, 540);

            // Set last, so Instance never returns a form whose constructor has not finished.
            s_instance = this;
        }

        /// <summary>
        /// Returns a delegate rather than a file list; the log collector calls it later and passes
        /// a progress object that this local function does not use.
        /// </summary>
        private SelsaRen.Common.UI.Classes.LogFilesCollector.CollectAdditionalLogs OnLogsCollect()
        {
            return CollectLogsFromAgent;
            List<string> CollectLogsFromAgent(IProgressInfo arg)
            {
                List<string> fileList = new List<string>();

                // Picks a new folder name under the temp path, drawing a new GUID until no folder
                // with that name exists, so the archive can never land in an existing folder.
                string dir;
                do
                {
                    dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                } while (Directory.Exists(dir));

                Directory.CreateDirectory(dir);

                // The application's log folder is created if it is missing; if creating it fails,
                // the user only gets a warning and collection goes on.
                if (!Directory.Exists(Logger.LogFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(Logger.LogFolder);
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Warning(this, "Could not create log folder", MessageBoxButtons.OK);
                    }
                }

                // The whole agent log folder is packed into one archive inside the new temp
                // folder. CreateFromDirectory throws if the source folder does not exist, and it
                // throws if the target file already exists, which the fresh folder prevents.
                ZipFile.CreateFromDirectory(SelsaRen.Manage.Shared.Classes.Utils.AgentLogFolder, Path.Combine(dir, "SelsaRenManageAgentLogs.zip"));

                // The temp folder was empty before the zip was written, so the returned list
                // normally holds one full path: the agent log archive.
                string[] files = Directory.GetFiles(dir);
                foreach (string file in files)
                {
                    fileList.Add(new FileInfo(file).FullName);
                }

                return fileList;
            }
        }

        /// <summary>
        /// Subscribes to events
        /// </summary>
        private void SetEvents()
        {
            // Every activity filter item, including both date editors, shares
            // ActivitiesCheckedChanged, so any change to a status, type or date filter goes
            // through one handler.
            bciActivitiesSucceeded.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesWarning.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesFailed.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesServerDiscovery.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesHealthCheck.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesSnapshot.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesComparison.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesDocumentation.CheckedChanged += ActivitiesCheckedChanged;
            bciActivitiesComparison.CheckedChanged += ActivitiesCheckedChanged;
            beiDateFrom.EditValueChanged += ActivitiesCheckedChanged;
            beiDateTo.EditValueChanged += ActivitiesCheckedChanged;

            // The three activity export formats (DOCX, PDF, XLSX) share one click handler.
            btnExportGridDataDocx.ItemClick += exportActivities_click;
            btnExportGridDataPdf.ItemClick += exportActivities_click;
            btnExportGridDataXlsx.ItemClick += exportActivities_click;
        }

        /// <summary>
        /// Exports the inventory to a DOC file.
        /// </summary>
        public void BtnExportInventoryDoc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The DOC file-type resource picks the export format; the telemetry click is recorded
            // after ExportInventoryInstance returns.
            ExportInventoryInstance(Resources.DOCFiles);
            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.ServerListExported);
        }

        #region Licence pasted from ManageLicence class
        /// <summary>
        /// Makes sure the number of SQL Server instances in the repository does not exceed the
        /// licence count. Otherwise the user must remove servers or the application exits.
        /// </summary>
        public void CheckLicenses()
        {
            // With no repository connected, no check takes place and the method returns at once.
            if (XController.Repository != null)
            {
                // Only instances whose discovery type is SqlServer count toward the licence; other
                // instance types are ignored.
                int instances = XController.Repository.GetAllServers().Where(x => x.DiscoveryParams.ServerInstance.Type == InstanceType.SqlServer).Count();
                int numberOfLicensec = SelsaRen.Activation.ActivationManager.Instance(null).NumberOfLicenses;

                // In evaluation the limit becomes int.MaxValue, so the comparison below can never
                // be true.
                if (SelsaRen.Activation.ActivationManager.Instance(null).State == SelsaRen.Activation.ActivationState.Evaluation)
                {
                    numberOfLicensec = int.MaxValue;
                }

                // Example: 7 SQL Server instances with 5 licences gives 7 > 5, so the message is
                // formatted with 2, the number of instances over the limit.
                if (instances > numberOfLicensec)
                {
                    var message = string.Format(TelemetryStrings.MaximumInstancesForLicence, (instances - numberOfLicensec));
                    var res = MetroMessage.Show(this,
                        message, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

                    // OK opens the server removal dialog; Cancel ends the application through
                    // Application.Exit.
                    if (res == DialogResult.OK)
                    {
                        RemoveServers removeServers = new RemoveServers();
                        // After a confirmed removal, the explorer is refreshed and the check runs
                        // again by recursion. This repeats until the count fits or the user
                        // cancels, and a cancel in either dialog exits the application.
                        if (removeServers.ShowDialog() == DialogResult.OK)
                        {
                            removeServers.Close();
                            //refresh object explorer
                            ServerExplorer.RefreshObjects();
                            //repeat licence check
                            CheckLicenses();
                        }
                        else { System.Windows.Forms.Application.Exit(); }
                    }
                    else { System.Windows.Forms.Application.Exit(); }
                }
            }
        }

        #endregion

        #region Double click methods

        /// <summary>
        /// Implement grid double click
        /// </summary>
        public void InventoryGridControl_DoubleClick(object sender, EventArgs e)
        {
            //Get mouse position info                 
            DXMouseEventArgs dxMouseEventArgs = e as DXMouseEventArgs;
            // The handler expects sender to be a GridView and e to be a DXMouseEventArgs; the hit
            // test uses the click location to tell data rows from headers or empty space.
            GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(dxMouseEventArgs.Location);

            //if double-clicked on datarow
            if (hitInfo.InDataRow)
            {                
                // The view toggle buttons are switched to the instance view before the row type is
                // checked; the non-SQL branch below switches them back.
                bbiOverview.Down = false;
                bbiInstanceView.Down = true;

                // The instance is taken from the first entry of the grid's selected-row list.
                List<int> selectedRows = inventoryGridControl.GridView.GetSelectedRows().ToList();

                //Get necessery information of selected instance
                ServerInstance instance = (ServerInstance)inventoryGridControl.GridView.GetRow(selectedRows[0]);

                // Instances that are not SQL Server cannot be opened in the instance view: an info
                // message is shown and the overview button is selected again.
                if (instance.Type != InstanceType.SqlServer)
                {
                    MetroMessage.Info(this, Resources.NoSQLServer);
                    bbiOverview.Down = true;
                    bbiInstanceView.Down = false;
                    return;
                }

                //Obtain server data in order to create connectionstring
                string connectionStr = new SqlConnection(ConnectionHelper.GetSqlConnectionString(instance)).ConnectionString;
                string instanceName = instance.ServerName;
                
                //Show and refresh instance view
                InstanceViewShow(connectionStr);
            }
            else
            {
                // A double-click outside a data row, such as on a header or empty area, keeps the
                // overview selected.
                bbiOverview.Down = true;
                bbiInstanceView.Down = false;
            }
        }
        #endregion

        #region Discovery

        /// <summary>
        /// Starting discovery kby command line
        /// </summary>
        public void MainAuditStart()
        {
            // The result of the version check becomes the new value of the flag and is saved right
            // away, so the check itself decides whether it runs at the next startup.
            if (m_settings.CheckAtStartupSQLVersionList)
            {
                m_settings.CheckAtStartupSQLVersionList = UpdateXmlFile.CheckXmlVersion(true);
                m_settings.Save();
            }

            // Connect runs before any discovery schedule is created, whether or not external
            // options were supplied.
            Connect();

            if (AuditExternalOptions != null)
            {
                // The schedule form is built from the command-line options and runs its audit
                // directly through SchedulerAudit.
                NewDiscoveryScheduleForm disc = new NewDiscoveryScheduleForm(AuditExternalOptions);
                disc.SchedulerAudit();
            }            
        }

        #endregion

        /// <summary>
        /// Replaces the default form border painter with a ribbon painter built from this form and
        /// its LookAndFeel.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter() => new EmptyIconHelper.RibbonFormPainterEx(this, LookAndFeel);

        /// <summary>
        /// Handles help relates actions for this section
        /// </summary>
        private void AboutClicked()
        {
            // The count of servers in the server explorer is passed to the About dialog together
            // with the activation manager.
            int manageServers = 0;

            //try back-end service
            manageServers = ServerExplorer.GetAllServers().Count;

            var activationManager = SelsaRen.Activation.ActivationManager.Instance(null);
            ActivationUI.ShowAbout(this, activationManager, manageServers);
        }

        /// <summary>
        /// Handles help relates actions for this section
        /// </summary>
        private void ActivateClicked()
        {
            // CheckLicenses runs right after ShowActivation returns, so a changed licence count is
            // enforced at once: the user removes servers or the application exits.
            ActivationUI.ShowActivation(this, SelsaRen.Activation.ActivationManager.Instance(null), false);
            CheckLicenses();
        }
    }
}
