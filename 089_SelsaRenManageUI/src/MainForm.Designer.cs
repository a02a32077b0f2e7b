using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.Shared.Error;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Forms.Options;
using SelsaRen.Common.UI.Forms.Share;
using SelsaRen.Common.UI.Forms.SnapshotForms;
using SelsaRen.Enforce.Engine;
using SelsaRen.Manage.Documentor;
using SelsaRen.Manage.Examiner.CRE.Rule;
using SelsaRen.Manage.Examiner.Enums;
using SelsaRen.Manage.Locator;
using SelsaRen.Manage.Logging;
using SelsaRen.Manage.Logging.Enums;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.UI.Activities;
using SelsaRen.Manage.UI.Agent;
using SelsaRen.Manage.UI.Components;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Forms.Add_Instance;
using SelsaRen.Manage.UI.Help;
using SelsaRen.Manage.UI.Schedules;
using DevExpress.BonusSkins;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using SelsaRen.Manage.Settings;
using SelsaRen.Common.Shared.Extensions;
using SelsaRen.Common.Documenter.Export.HTML;
using SelsaRen.Manage.Scanning;
using SelsaRen.Manage.Scanning.Tasks;
using SelsaRen.Common.Shared;
using SelsaRen.Manage.Shared.Repository;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.MsSQL.Constants;
using SelsaRen.Common.UI.HelpForm;
using SelsaRen.Common.UI.Forms.Logins;
using SelsaRen.Manage.Shared.Constants;
using SelsaRen.Common.UI.Forms.Credentials;
using SelsaRen.Manage.UI.Data;
using SelsaRen.Manage.UI.Reporting;
using SelsaRen.Manage.Settings.Models;
using SelsaRen.Common.Shared.Health;
using SelsaRen.Common.Shared.Server.Entity;
using SelsaRen.Common.Shared.Export;
using SelsaRen.Common.UI.Controls.Database;
using SelsaRen.Common.Activation;
using SelsaRen.Common.MsSQL.Common;
using SelsaRen.Common.UI.Maintenance;
using SelsaRen.Common.Shared.Maintenance;
using SelsaRen.Common.Shared.Maintenance.Schedules;
using SelsaRen.Common.UI.Forms.Linked_servers;
using SelsaRen.Common.UI.ViewModels;
using SelsaRen.Manage.CRD.Maintenance.Services;
using SelsaRen.Manage.CRD.Maintenance.DbContexts;
using SelsaRen.Manage.CRD.Maintenance.Enums;
using SelsaRen.Manage.UI.Controls.Maintenance;
using SelsaRen.Common.Discovery.Models;
using SelsaRen.Manage.UI.Utility;
using SelsaRen.Common.Maintenance.Controls;
using SelsaRen.Common.Shared.DataAccess;

namespace SelsaRen.Manage.UI
{
    /// <summary>
    /// Main form control class
    /// </summary>
    public partial class MainForm : RibbonForm
    {   
        #region Component Designer generated code   
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem45 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem49 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem65 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem68 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem72 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem76 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem80 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem84 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip59 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip61 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem131 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip65 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem135 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip67 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem137 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip69 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem139 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip71 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem141 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip73 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem143 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip75 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem147 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip79 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip81 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem149 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip83 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem151 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip85 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem153 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip87 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem155 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipItem toolTipItem163 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip97 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.SuperToolTip superToolTip99 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem167 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip103 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem171 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip107 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip109 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip111 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem175 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip113 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem177 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip115 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem179 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip117 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem181 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip119 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem185 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip123 = new DevExpress.Utils.SuperToolTip();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.icStatusBarIcons = new DevExpress.Utils.ImageCollection(this.components);
            this.bsiServerStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bsiServerOfflineStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bbiQScan = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQHealthCheck = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQCompare = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQDocument = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQExport = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuExportHome = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnHomeExportDocx = new DevExpress.XtraBars.BarButtonItem();
            this.btnHomeExportPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnHomeExportXlsx = new DevExpress.XtraBars.BarButtonItem();
            this.bciHighHome = new DevExpress.XtraBars.BarCheckItem();
            this.bciMediumHome = new DevExpress.XtraBars.BarCheckItem();
            this.bciLowHome = new DevExpress.XtraBars.BarCheckItem();
            this.bciIgnoredHome = new DevExpress.XtraBars.BarCheckItem();
            this.bbiScan = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddInstance = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuAdd = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiAddManualy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddFromLastScan = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEditInstance = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRemoveInstance = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutoDiscovery = new DevExpress.XtraBars.BarButtonItem();
            this.bbiLogins = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportInventory = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuExportInventory = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportInventoryDoc = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportInventoryPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportInvenotryXlsx = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOverview = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInstanceView = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRunHealthCheck = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportHealthChecks = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuExportHealth = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportDocHealth = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportPdfHealth = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportXlsxHealth = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFixSQL = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReassessResult = new DevExpress.XtraBars.BarButtonItem();
            this.bbiIgnoreResult = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.bciPassedResults = new DevExpress.XtraBars.BarCheckItem();
            this.bciIssuesResults = new DevExpress.XtraBars.BarCheckItem();
            this.bciIgnoredResults = new DevExpress.XtraBars.BarCheckItem();
            this.bbiCompare = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNewSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOpenSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSaveSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefreshComparison = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSelectAllComparison = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCheckUncheckComparison = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuComparisonCheckUncheck = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnComparisonCheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnComparisonCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnComparisonUncheckSelected = new DevExpress.XtraBars.BarButtonItem();
            this.btnComparisonUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportComparison = new DevExpress.XtraBars.BarButtonItem();
            this.popupExportGridData = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportGridDataDocx = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportGridDataPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportGridDataXlsx = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGenerateDocumentation = new DevExpress.XtraBars.BarButtonItem();
            this.popupDocumentation = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiDocumentCompiledHtml = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDocumentLinkedHtml = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDocumentWord97 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDocumentWord2007 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDocumentPdf = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuSchedules = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiCreateDiscoverySchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateHealthCheckSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateComparisonSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateDocumentationSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateSnapshotSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRunSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEditSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDeleteSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDetailsSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEnableSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDisableSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiRefreshSchedule = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCentralRepository = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEmail = new DevExpress.XtraBars.BarButtonItem();
            this.bbiOptions = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDefaults = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCredentials = new DevExpress.XtraBars.BarButtonItem();
            this.bbiImportFromFile = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExportToFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnDisableInstance = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMaintenance = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEnable = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDisable = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.lblStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bbiRuleManagement = new DevExpress.XtraBars.BarButtonItem();
            this.bbiQSnapshot = new DevExpress.XtraBars.BarButtonItem();
            this.bsiServerUnknownStatus = new DevExpress.XtraBars.BarStaticItem();
            this.bbiMask = new DevExpress.XtraBars.BarButtonItem();
            this.bbiJob = new DevExpress.XtraBars.BarButtonItem();
            this.bbiActivitiesDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiActivitiesExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiActivitiesRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bciActivitiesSucceeded = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesWarning = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesFailed = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesServerDiscovery = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesHealthCheck = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesSnapshot = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesComparison = new DevExpress.XtraBars.BarCheckItem();
            this.bciActivitiesDocumentation = new DevExpress.XtraBars.BarCheckItem();
            this.beiDateFrom = new DevExpress.XtraBars.BarEditItem();
            this.deActivityDateFrom = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.beiDateTo = new DevExpress.XtraBars.BarEditItem();
            this.deActivityDateTo = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.bciActivitiesFixSql = new DevExpress.XtraBars.BarCheckItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgQuickActions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFiltersHome = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpInventory = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgInstance = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgInstanceManagement = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgViewLevel = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpHealth = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgRules = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgResults = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgFiltersHealth = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpComparation = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgActionsComparation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgSnapshots = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgResultsComparation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpDocumentation = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgActionsDocumentation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpActivities = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgActData = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActFilters = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActivitiesDate = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpSchedules = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgSchedule = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpTools = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpConfiguration = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgOptions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemTimeSpanEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTimeSpanEdit();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemDateEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.lcMainForm = new DevExpress.XtraLayout.LayoutControl();
            this.scMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.lcManagingPanel = new DevExpress.XtraLayout.LayoutControl();
            this.ServerExplorer = new SelsaRen.Manage.UI.Controls.ServerExplorerControl();
            this.popupMenuHome = new DevExpress.XtraBars.PopupMenu(this.components);
            this.lcgManagingPanel = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciManagingPanel = new DevExpress.XtraLayout.LayoutControlItem();
            this.activityListControl = new SelsaRen.Manage.UI.Controls.ActivityListControl();
            this.dashboardControl = new SelsaRen.Manage.UI.Controls.DashboardControl();
            this.inventoryGridControl = new SelsaRen.Manage.UI.Controls.InventoryGridControl();
            this.instanceViewControl = new SelsaRen.Manage.UI.Controls.InstanceViewControl();
            this.compareResultsControl = new SelsaRen.Manage.UI.Controls.CompareResultsControl();
            this.documentationControl = new SelsaRen.Manage.UI.Controls.DocumentationControl();
            this.schedulesControl = new SelsaRen.Manage.UI.Controls.ScheduleListControl();
            this.healthControl = new SelsaRen.Manage.UI.Controls.HealthControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.transitionManager = new DevExpress.Utils.Animation.TransitionManager(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupServerExplorer = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupenuHome = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bsiAgentOfflineStatus = new DevExpress.XtraBars.BarStaticItem();
            this.activitiesBarPlaceholder = new DevExpress.XtraBars.BarCheckItem();
            this.btnExportComparisonDocx = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportComparisonPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportComparisonXlsx = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icStatusBarIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportInventory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportHealth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuComparisonCheckUncheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExportGridData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupDocumentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSchedules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateFrom.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateTo.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMainForm)).BeginInit();
            this.lcMainForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcManagingPanel)).BeginInit();
            this.lcManagingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuHome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgManagingPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciManagingPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupServerExplorer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupenuHome)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.AllowKeyTips = false;
            this.ribbon.AutoSizeItems = true;
            this.ribbon.Controller = this.barAndDockingController;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.Images = this.icStatusBarIcons;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.ribbon.SearchEditItem,
            this.bsiServerStatus,
            this.bsiServerOfflineStatus,
            this.bbiQScan,
            this.bbiQHealthCheck,
            this.bbiQCompare,
            this.bbiQDocument,
            this.bbiQExport,
            this.bciHighHome,
            this.bciMediumHome,
            this.bciLowHome,
            this.bciIgnoredHome,
            this.bbiScan,
            this.bbiAddInstance,
            this.bbiEditInstance,
            this.bbiRemoveInstance,
            this.bbiAutoDiscovery,
            this.bbiLogins,
            this.bbiExportInventory,
            this.bbiRefresh,
            this.bbiOverview,
            this.bbiInstanceView,
            this.bbiRunHealthCheck,
            this.bbiExportHealthChecks,
            this.bbiFixSQL,
            this.bbiReassessResult,
            this.bbiIgnoreResult,
            this.barButtonItem2,
            this.bciPassedResults,
            this.bciIssuesResults,
            this.bciIgnoredResults,
            this.bbiCompare,
            this.bbiNewSnapshot,
            this.bbiOpenSnapshot,
            this.bbiSaveSnapshot,
            this.bbiRefreshComparison,
            this.bbiSelectAllComparison,
            this.bbiCheckUncheckComparison,
            this.bbiExportComparison,
            this.bbiGenerateDocumentation,
            this.bbiCreateSchedule,
            this.bbiRunSchedule,
            this.bbiEditSchedule,
            this.bbiDeleteSchedule,
            this.bbiDetailsSchedule,
            this.bbiEnableSchedule,
            this.bbiDisableSchedule,
            this.bbiRefreshSchedule,
            this.bbiCentralRepository,
            this.bbiEmail,
            this.bbiOptions,
            this.bbiDefaults,
            this.bbiCredentials,
            this.bbiImportFromFile,
            this.bbiExportToFile,
            this.bbiCreateDiscoverySchedule,
            this.bbiCreateHealthCheckSchedule,
            this.bbiCreateDocumentationSchedule,
            this.bbiCreateSnapshotSchedule,
            this.bbiCreateComparisonSchedule,
            this.bbiDocumentCompiledHtml,
            this.bbiDocumentLinkedHtml,
            this.bbiDocumentWord97,
            this.bbiDocumentWord2007,
            this.bbiDocumentPdf,
            this.btnDisableInstance,
            this.bbiMaintenance,
            this.bbiEnable,
            this.bbiDisable,
            this.barSubItem1,
            this.lblStatus,
            this.btnExportInventoryDoc,
            this.btnExportInventoryPdf,
            this.btnExportInvenotryXlsx,
            this.bbiAddManualy,
            this.bbiAddFromLastScan,
            this.btnExportGridDataDocx,
            this.btnExportGridDataPdf,
            this.btnExportGridDataXlsx,
            this.bbiRuleManagement,
            this.btnComparisonCheckSelected,
            this.btnComparisonCheckAll,
            this.btnComparisonUncheckAll,
            this.btnComparisonUncheckSelected,
            this.btnExportDocHealth,
            this.btnExportPdfHealth,
            this.btnExportXlsxHealth,
            this.btnHomeExportDocx,
            this.btnHomeExportPdf,
            this.btnHomeExportXlsx,
            this.bbiQSnapshot,
            this.bsiServerUnknownStatus,
            this.bbiMask,
            this.bbiJob,
            this.bbiActivitiesDelete,
            this.bbiActivitiesExport,
            this.bbiActivitiesRefresh,
            this.bciActivitiesSucceeded,
            this.bciActivitiesWarning,
            this.bciActivitiesFailed,
            this.bciActivitiesServerDiscovery,
            this.bciActivitiesHealthCheck,
            this.bciActivitiesSnapshot,
            this.bciActivitiesComparison,
            this.bciActivitiesDocumentation,
            this.beiDateFrom,
            this.beiDateTo,
            this.bciActivitiesFixSql});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.Margin = new System.Windows.Forms.Padding(2);
            this.ribbon.MaxItemId = 126;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpInventory,
            this.rpHealth,
            this.rpComparation,
            this.rpDocumentation,
            this.rpSchedules,
            this.rpActivities,
            this.rpTools,
            this.rpConfiguration});
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1,
            this.repositoryItemTimeSpanEdit1,
            this.repositoryItemDateEdit2,
            this.repositoryItemDateEdit3,
            this.deActivityDateFrom,
            this.deActivityDateTo});
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(1010, 158);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbon.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.ribbon_SelectedPageChangingAsync);
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // icStatusBarIcons
            // 
            this.icStatusBarIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icStatusBarIcons.ImageStream")));
            // 
            // bsiServerStatus
            // 
            this.bsiServerStatus.Caption = "ServerStatusIcon";
            this.bsiServerStatus.Id = 1;
            this.bsiServerStatus.Name = "bsiServerStatus";
            // 
            // bsiServerOfflineStatus
            // 
            this.bsiServerOfflineStatus.Caption = "AgentStatusIcon";
            this.bsiServerOfflineStatus.Id = 2;
            this.bsiServerOfflineStatus.Name = "bsiServerOfflineStatus";
            // 
            // bbiQScan
            // 
            this.bbiQScan.Caption = "Scan";
            this.bbiQScan.Id = 6;
            this.bbiQScan.Name = "bbiQScan";
            this.bbiQScan.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem33.Text = "Run quick scan";
            superToolTip11.Items.Add(toolTipItem33);
            this.bbiQScan.SuperTip = superToolTip11;
            this.bbiQScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQScan_ItemClick);
            this.bbiQScan.ItemDoubleClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQScan_ItemDoubleClick);
            // 
            // bbiQHealthCheck
            // 
            this.bbiQHealthCheck.Caption = "Health check";
            this.bbiQHealthCheck.Id = 7;
            this.bbiQHealthCheck.Name = "bbiQHealthCheck";
            this.bbiQHealthCheck.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem37.Text = "Run quick health check";
            superToolTip15.Items.Add(toolTipItem37);
            this.bbiQHealthCheck.SuperTip = superToolTip15;
            this.bbiQHealthCheck.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQHealthCheck_ItemClick);
            // 
            // bbiQCompare
            // 
            this.bbiQCompare.Caption = "Compare";
            this.bbiQCompare.Id = 8;
            this.bbiQCompare.Name = "bbiQCompare";
            this.bbiQCompare.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem41.Text = "Run quick comparison";
            superToolTip17.Items.Add(toolTipItem41);
            this.bbiQCompare.SuperTip = superToolTip17;
            this.bbiQCompare.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQCompare_ItemClick);
            // 
            // bbiQDocument
            // 
            this.bbiQDocument.Caption = "Document";
            this.bbiQDocument.Id = 9;
            this.bbiQDocument.Name = "bbiQDocument";
            this.bbiQDocument.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem45.Text = "Create quick documentation\n";
            superToolTip19.Items.Add(toolTipItem45);
            this.bbiQDocument.SuperTip = superToolTip19;
            this.bbiQDocument.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQDocument_ItemClick);
            // 
            // bbiQExport
            // 
            this.bbiQExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiQExport.Caption = "Export";
            this.bbiQExport.DropDownControl = this.popupMenuExportHome;
            this.bbiQExport.Id = 10;
            this.bbiQExport.Name = "bbiQExport";
            this.bbiQExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem49.Text = "Export health check to file\n";
            superToolTip21.Items.Add(toolTipItem49);
            this.bbiQExport.SuperTip = superToolTip21;
            // 
            // popupMenuExportHome
            // 
            this.popupMenuExportHome.ItemLinks.Add(this.btnHomeExportDocx);
            this.popupMenuExportHome.ItemLinks.Add(this.btnHomeExportPdf);
            this.popupMenuExportHome.ItemLinks.Add(this.btnHomeExportXlsx);
            this.popupMenuExportHome.Name = "popupMenuExportHome";
            this.popupMenuExportHome.Ribbon = this.ribbon;
            // 
            // btnHomeExportDocx
            // 
            this.btnHomeExportDocx.Caption = "DOCX";
            this.btnHomeExportDocx.Id = 104;
            this.btnHomeExportDocx.Name = "btnHomeExportDocx";
            this.btnHomeExportDocx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHomeExportDocx_ItemClick);
            // 
            // btnHomeExportPdf
            // 
            this.btnHomeExportPdf.Caption = "PDF";
            this.btnHomeExportPdf.Id = 105;
            this.btnHomeExportPdf.Name = "btnHomeExportPdf";
            this.btnHomeExportPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHomeExportPdf_ItemClick);
            // 
            // btnHomeExportXlsx
            // 
            this.btnHomeExportXlsx.Caption = "XLSX";
            this.btnHomeExportXlsx.Id = 106;
            this.btnHomeExportXlsx.Name = "btnHomeExportXlsx";
            this.btnHomeExportXlsx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHomeExportXlsx_ItemClick);
            // 
            // bciHighHome
            // 
            this.bciHighHome.BindableChecked = true;
            this.bciHighHome.Caption = "High";
            this.bciHighHome.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciHighHome.Checked = true;
            this.bciHighHome.Id = 15;
            this.bciHighHome.Name = "bciHighHome";
            this.bciHighHome.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciHighHome_CheckedChanged);
            // 
            // bciMediumHome
            // 
            this.bciMediumHome.BindableChecked = true;
            this.bciMediumHome.Caption = "Medium";
            this.bciMediumHome.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciMediumHome.Checked = true;
            this.bciMediumHome.Id = 16;
            this.bciMediumHome.Name = "bciMediumHome";
            this.bciMediumHome.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciMediumHome_CheckedChanged);
            // 
            // bciLowHome
            // 
            this.bciLowHome.BindableChecked = true;
            this.bciLowHome.Caption = "Low";
            this.bciLowHome.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciLowHome.Checked = true;
            this.bciLowHome.Id = 17;
            this.bciLowHome.Name = "bciLowHome";
            this.bciLowHome.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciLowHome_CheckedChanged);
            // 
            // bciIgnoredHome
            // 
            this.bciIgnoredHome.Caption = "Ignored";
            this.bciIgnoredHome.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciIgnoredHome.Id = 18;
            this.bciIgnoredHome.Name = "bciIgnoredHome";
            this.bciIgnoredHome.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciIgnoredHome_CheckedChanged);
            // 
            // bbiScan
            // 
            this.bbiScan.Caption = "Scan";
            this.bbiScan.Id = 19;
            this.bbiScan.Name = "bbiScan";
            this.bbiScan.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem65.Text = "Scan for SQL Servers and services\n";
            superToolTip27.Items.Add(toolTipItem65);
            this.bbiScan.SuperTip = superToolTip27;
            this.bbiScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiScan_ItemClick);
            // 
            // bbiAddInstance
            // 
            this.bbiAddInstance.ActAsDropDown = true;
            this.bbiAddInstance.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiAddInstance.Caption = "Add";
            this.bbiAddInstance.DropDownControl = this.popupMenuAdd;
            this.bbiAddInstance.Id = 20;
            this.bbiAddInstance.Name = "bbiAddInstance";
            this.bbiAddInstance.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem68.Text = "Add SQL Servers and services";
            superToolTip29.Items.Add(toolTipItem68);
            this.bbiAddInstance.SuperTip = superToolTip29;
            // 
            // popupMenuAdd
            // 
            this.popupMenuAdd.ItemLinks.Add(this.bbiAddManualy);
            this.popupMenuAdd.ItemLinks.Add(this.bbiAddFromLastScan);
            this.popupMenuAdd.Name = "popupMenuAdd";
            this.popupMenuAdd.Ribbon = this.ribbon;
            // 
            // bbiAddManualy
            // 
            this.bbiAddManualy.Caption = "Add manually";
            this.bbiAddManualy.Id = 91;
            this.bbiAddManualy.Name = "bbiAddManualy";
            this.bbiAddManualy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddManualy_ItemClick);
            // 
            // bbiAddFromLastScan
            // 
            this.bbiAddFromLastScan.Caption = "Add from last scan";
            this.bbiAddFromLastScan.Id = 92;
            this.bbiAddFromLastScan.Name = "bbiAddFromLastScan";
            this.bbiAddFromLastScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAddFromLastScan_ItemClick);
            // 
            // bbiEditInstance
            // 
            this.bbiEditInstance.Caption = "Edit";
            this.bbiEditInstance.Id = 21;
            this.bbiEditInstance.Name = "bbiEditInstance";
            this.bbiEditInstance.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem72.Text = "Edit connection for selected SQL Server";
            superToolTip31.Items.Add(toolTipItem72);
            this.bbiEditInstance.SuperTip = superToolTip31;
            this.bbiEditInstance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEditInstance_ItemClick);
            // 
            // bbiRemoveInstance
            // 
            this.bbiRemoveInstance.Caption = "Remove";
            this.bbiRemoveInstance.Id = 22;
            this.bbiRemoveInstance.Name = "bbiRemoveInstance";
            this.bbiRemoveInstance.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem76.Text = "Remove selected SQL Server";
            superToolTip33.Items.Add(toolTipItem76);
            this.bbiRemoveInstance.SuperTip = superToolTip33;
            this.bbiRemoveInstance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiRemoveInstance_ItemClick);
            // 
            // bbiAutoDiscovery
            // 
            this.bbiAutoDiscovery.Caption = "Auto discovery";
            this.bbiAutoDiscovery.Id = 23;
            this.bbiAutoDiscovery.Name = "bbiAutoDiscovery";
            this.bbiAutoDiscovery.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiAutoDiscovery.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiAutoDiscovery.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAutoDiscovery_ItemClick);
            // 
            // bbiLogins
            // 
            this.bbiLogins.Caption = "Logins";
            this.bbiLogins.Id = 24;
            this.bbiLogins.Name = "bbiLogins";
            this.bbiLogins.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem80.Text = "Manage logins\n";
            superToolTip35.Items.Add(toolTipItem80);
            this.bbiLogins.SuperTip = superToolTip35;
            this.bbiLogins.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiLogins_ItemClick);
            // 
            // bbiExportInventory
            // 
            this.bbiExportInventory.ActAsDropDown = true;
            this.bbiExportInventory.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiExportInventory.Caption = "Export";
            this.bbiExportInventory.DropDownControl = this.popupMenuExportInventory;
            this.bbiExportInventory.Id = 25;
            this.bbiExportInventory.Name = "bbiExportInventory";
            this.bbiExportInventory.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem84.Text = "Export selected SQL Servers to file";
            superToolTip37.Items.Add(toolTipItem84);
            this.bbiExportInventory.SuperTip = superToolTip37;
            this.bbiExportInventory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportInventory_ItemClick);
            // 
            // popupMenuExportInventory
            // 
            this.popupMenuExportInventory.ItemLinks.Add(this.btnExportInventoryDoc);
            this.popupMenuExportInventory.ItemLinks.Add(this.btnExportInventoryPdf);
            this.popupMenuExportInventory.ItemLinks.Add(this.btnExportInvenotryXlsx);
            this.popupMenuExportInventory.Name = "popupMenuExportInventory";
            this.popupMenuExportInventory.Ribbon = this.ribbon;
            // 
            // btnExportInventoryDoc
            // 
            this.btnExportInventoryDoc.Caption = "DOCX";
            this.btnExportInventoryDoc.Id = 88;
            this.btnExportInventoryDoc.Name = "btnExportInventoryDoc";
            this.btnExportInventoryDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnExportInventoryDoc_ItemClick);
            // 
            // btnExportInventoryPdf
            // 
            this.btnExportInventoryPdf.Caption = "PDF";
            this.btnExportInventoryPdf.Id = 89;
            this.btnExportInventoryPdf.Name = "btnExportInventoryPdf";
            this.btnExportInventoryPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnExportInventoryPdf_ItemClick);
            // 
            // btnExportInvenotryXlsx
            // 
            this.btnExportInvenotryXlsx.Caption = "XLSX";
            this.btnExportInvenotryXlsx.Id = 90;
            this.btnExportInvenotryXlsx.Name = "btnExportInvenotryXlsx";
            this.btnExportInvenotryXlsx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnExportInventoryXlsx_ItemClick);
            // 
            // bbiRefresh
            // 
            this.bbiRefresh.Caption = "Refresh";
            this.bbiRefresh.Id = 26;
            this.bbiRefresh.Name = "bbiRefresh";
            this.bbiRefresh.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            toolTipItem13.Text = "Refresh scan results";
            superToolTip59.Items.Add(toolTipItem13);
            this.bbiRefresh.SuperTip = superToolTip59;
            this.bbiRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiRefresh_ItemClick);
            // 
            // bbiOverview
            // 
            this.bbiOverview.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.bbiOverview.Caption = "Overview";
            this.bbiOverview.Down = true;
            this.bbiOverview.Id = 27;
            this.bbiOverview.Name = "bbiOverview";
            this.bbiOverview.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem131.Text = "Overview of registered SQL Servers ";
            superToolTip61.Items.Add(toolTipItem131);
            this.bbiOverview.SuperTip = superToolTip61;
            this.bbiOverview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOverview_ItemClick);
            // 
            // bbiInstanceView
            // 
            this.bbiInstanceView.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.bbiInstanceView.Caption = "Instance";
            this.bbiInstanceView.Id = 28;
            this.bbiInstanceView.Name = "bbiInstanceView";
            this.bbiInstanceView.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem10.Text = "View instance details for selected SQL Server\n\n";
            superToolTip65.Items.Add(toolTipItem10);
            this.bbiInstanceView.SuperTip = superToolTip65;
            this.bbiInstanceView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInstanceView_ItemClick);
            // 
            // bbiRunHealthCheck
            // 
            this.bbiRunHealthCheck.Caption = "Run";
            this.bbiRunHealthCheck.Id = 29;
            this.bbiRunHealthCheck.Name = "bbiRunHealthCheck";
            this.bbiRunHealthCheck.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem135.Text = "Run health check \n";
            superToolTip67.Items.Add(toolTipItem135);
            this.bbiRunHealthCheck.SuperTip = superToolTip67;
            this.bbiRunHealthCheck.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRunHealthCheck_ItemClick);
            // 
            // bbiExportHealthChecks
            // 
            this.bbiExportHealthChecks.ActAsDropDown = true;
            this.bbiExportHealthChecks.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiExportHealthChecks.Caption = "Export";
            this.bbiExportHealthChecks.DropDownControl = this.popupMenuExportHealth;
            this.bbiExportHealthChecks.Id = 34;
            this.bbiExportHealthChecks.Name = "bbiExportHealthChecks";
            this.bbiExportHealthChecks.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem137.Text = "Export health check results";
            superToolTip69.Items.Add(toolTipItem137);
            this.bbiExportHealthChecks.SuperTip = superToolTip69;
            this.bbiExportHealthChecks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportHealthChecks_ItemClick);
            // 
            // popupMenuExportHealth
            // 
            this.popupMenuExportHealth.ItemLinks.Add(this.btnExportDocHealth);
            this.popupMenuExportHealth.ItemLinks.Add(this.btnExportPdfHealth);
            this.popupMenuExportHealth.ItemLinks.Add(this.btnExportXlsxHealth);
            this.popupMenuExportHealth.Name = "popupMenuExportHealth";
            this.popupMenuExportHealth.Ribbon = this.ribbon;
            // 
            // btnExportDocHealth
            // 
            this.btnExportDocHealth.Caption = "DOCX";
            this.btnExportDocHealth.Id = 101;
            this.btnExportDocHealth.Name = "btnExportDocHealth";
            this.btnExportDocHealth.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportDocHealth_ItemClick);
            // 
            // btnExportPdfHealth
            // 
            this.btnExportPdfHealth.Caption = "PDF";
            this.btnExportPdfHealth.Id = 102;
            this.btnExportPdfHealth.Name = "btnExportPdfHealth";
            this.btnExportPdfHealth.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportPdfHealth_ItemClick);
            // 
            // btnExportXlsxHealth
            // 
            this.btnExportXlsxHealth.Caption = "XLSX";
            this.btnExportXlsxHealth.Id = 103;
            this.btnExportXlsxHealth.Name = "btnExportXlsxHealth";
            this.btnExportXlsxHealth.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportXlsxHealth_ItemClick);
            // 
            // bbiFixSQL
            // 
            this.bbiFixSQL.Caption = "FixSQL";
            this.bbiFixSQL.Id = 35;
            this.bbiFixSQL.Name = "bbiFixSQL";
            this.bbiFixSQL.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem139.Text = "Run FixSQL";
            superToolTip71.Items.Add(toolTipItem139);
            this.bbiFixSQL.SuperTip = superToolTip71;
            this.bbiFixSQL.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFixSQL_ItemClick);
            // 
            // bbiReassessResult
            // 
            this.bbiReassessResult.Caption = "Un-ignore";
            this.bbiReassessResult.Id = 36;
            this.bbiReassessResult.Name = "bbiReassessResult";
            toolTipItem141.Text = "Un-ignore checked rule(s)\n";
            superToolTip73.Items.Add(toolTipItem141);
            this.bbiReassessResult.SuperTip = superToolTip73;
            this.bbiReassessResult.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReassessResult_ItemClick);
            // 
            // bbiIgnoreResult
            // 
            this.bbiIgnoreResult.Caption = "Ignore";
            this.bbiIgnoreResult.Id = 37;
            this.bbiIgnoreResult.Name = "bbiIgnoreResult";
            toolTipItem143.Text = "Ignore checked rule(s) ";
            superToolTip75.Items.Add(toolTipItem143);
            this.bbiIgnoreResult.SuperTip = superToolTip75;
            this.bbiIgnoreResult.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiIgnoreResult_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Id = 38;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // bciPassedResults
            // 
            this.bciPassedResults.BindableChecked = true;
            this.bciPassedResults.Caption = "Pass";
            this.bciPassedResults.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciPassedResults.Checked = true;
            this.bciPassedResults.Id = 39;
            this.bciPassedResults.Name = "bciPassedResults";
            this.bciPassedResults.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciPassedResults_CheckedChanged);
            // 
            // bciIssuesResults
            // 
            this.bciIssuesResults.BindableChecked = true;
            this.bciIssuesResults.Caption = "Issues";
            this.bciIssuesResults.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciIssuesResults.Checked = true;
            this.bciIssuesResults.Id = 41;
            this.bciIssuesResults.Name = "bciIssuesResults";
            this.bciIssuesResults.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciIssuesResults_CheckedChanged);
            // 
            // bciIgnoredResults
            // 
            this.bciIgnoredResults.BindableChecked = true;
            this.bciIgnoredResults.Caption = "Ignored";
            this.bciIgnoredResults.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciIgnoredResults.Checked = true;
            this.bciIgnoredResults.Id = 42;
            this.bciIgnoredResults.Name = "bciIgnoredResults";
            this.bciIgnoredResults.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.bciIgnoredResults_CheckedChanged);
            // 
            // bbiCompare
            // 
            this.bbiCompare.Caption = "Compare";
            this.bbiCompare.Id = 43;
            this.bbiCompare.Name = "bbiCompare";
            this.bbiCompare.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem147.Text = "Create comparison \n";
            superToolTip79.Items.Add(toolTipItem147);
            this.bbiCompare.SuperTip = superToolTip79;
            this.bbiCompare.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCompare_ItemClick);
            // 
            // bbiNewSnapshot
            // 
            this.bbiNewSnapshot.Caption = "New";
            this.bbiNewSnapshot.Id = 44;
            this.bbiNewSnapshot.Name = "bbiNewSnapshot";
            this.bbiNewSnapshot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem149.Text = "Create SQL Server snapshot\n";
            superToolTip81.Items.Add(toolTipItem149);
            this.bbiNewSnapshot.SuperTip = superToolTip81;
            this.bbiNewSnapshot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNewSnapshot_ItemClick);
            // 
            // bbiOpenSnapshot
            // 
            this.bbiOpenSnapshot.Caption = "Import";
            this.bbiOpenSnapshot.Id = 45;
            this.bbiOpenSnapshot.Name = "bbiOpenSnapshot";
            this.bbiOpenSnapshot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem151.Text = "Select snapshot to import\n";
            superToolTip83.Items.Add(toolTipItem151);
            this.bbiOpenSnapshot.SuperTip = superToolTip83;
            this.bbiOpenSnapshot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOpenSnapshot_ItemClick);
            // 
            // bbiSaveSnapshot
            // 
            this.bbiSaveSnapshot.Caption = "Export";
            this.bbiSaveSnapshot.Id = 46;
            this.bbiSaveSnapshot.Name = "bbiSaveSnapshot";
            this.bbiSaveSnapshot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem153.Text = "Select snapshot to export\n";
            superToolTip85.Items.Add(toolTipItem153);
            this.bbiSaveSnapshot.SuperTip = superToolTip85;
            this.bbiSaveSnapshot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSaveSnapshot_ItemClick);
            // 
            // bbiRefreshComparison
            // 
            this.bbiRefreshComparison.Caption = "Refresh";
            this.bbiRefreshComparison.Id = 47;
            this.bbiRefreshComparison.Name = "bbiRefreshComparison";
            this.bbiRefreshComparison.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem155.Text = "Refresh comparison results";
            superToolTip87.Items.Add(toolTipItem155);
            this.bbiRefreshComparison.SuperTip = superToolTip87;
            this.bbiRefreshComparison.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRefreshComparison_ItemClick);
            // 
            // bbiSelectAllComparison
            // 
            this.bbiSelectAllComparison.Caption = "Select all";
            this.bbiSelectAllComparison.Id = 49;
            this.bbiSelectAllComparison.Name = "bbiSelectAllComparison";
            this.bbiSelectAllComparison.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSelectAllComparison_ItemClick);
            // 
            // bbiCheckUncheckComparison
            // 
            this.bbiCheckUncheckComparison.ActAsDropDown = true;
            this.bbiCheckUncheckComparison.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiCheckUncheckComparison.Caption = "Check/uncheck";
            this.bbiCheckUncheckComparison.DropDownControl = this.popupMenuComparisonCheckUncheck;
            this.bbiCheckUncheckComparison.Id = 50;
            this.bbiCheckUncheckComparison.Name = "bbiCheckUncheckComparison";
            // 
            // popupMenuComparisonCheckUncheck
            // 
            this.popupMenuComparisonCheckUncheck.ItemLinks.Add(this.btnComparisonCheckSelected);
            this.popupMenuComparisonCheckUncheck.ItemLinks.Add(this.btnComparisonCheckAll);
            this.popupMenuComparisonCheckUncheck.ItemLinks.Add(this.btnComparisonUncheckSelected);
            this.popupMenuComparisonCheckUncheck.ItemLinks.Add(this.btnComparisonUncheckAll);
            this.popupMenuComparisonCheckUncheck.Name = "popupMenuComparisonCheckUncheck";
            this.popupMenuComparisonCheckUncheck.Ribbon = this.ribbon;
            // 
            // btnComparisonCheckSelected
            // 
            this.btnComparisonCheckSelected.Caption = "Check selected";
            this.btnComparisonCheckSelected.Id = 97;
            this.btnComparisonCheckSelected.Name = "btnComparisonCheckSelected";
            this.btnComparisonCheckSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnComparisonCheckSelected_ItemClick);
            // 
            // btnComparisonCheckAll
            // 
            this.btnComparisonCheckAll.Caption = "Check all";
            this.btnComparisonCheckAll.Id = 98;
            this.btnComparisonCheckAll.Name = "btnComparisonCheckAll";
            this.btnComparisonCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnComparisonCheckAll_ItemClick);
            // 
            // btnComparisonUncheckSelected
            // 
            this.btnComparisonUncheckSelected.Caption = "Uncheck selected";
            this.btnComparisonUncheckSelected.Id = 100;
            this.btnComparisonUncheckSelected.Name = "btnComparisonUncheckSelected";
            this.btnComparisonUncheckSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnComparisonUncheckSelected_ItemClick);
            // 
            // btnComparisonUncheckAll
            // 
            this.btnComparisonUncheckAll.Caption = "Uncheck all";
            this.btnComparisonUncheckAll.Id = 99;
            this.btnComparisonUncheckAll.Name = "btnComparisonUncheckAll";
            this.btnComparisonUncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnComparisonUncheckAll_ItemClick);
            // 
            // bbiExportComparison
            // 
            this.bbiExportComparison.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiExportComparison.Caption = "Export";
            this.bbiExportComparison.DropDownControl = this.popupExportGridData;
            this.bbiExportComparison.Id = 51;
            this.bbiExportComparison.Name = "bbiExportComparison";
            this.bbiExportComparison.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem163.Text = "Export comparison results";
            superToolTip97.Items.Add(toolTipItem163);
            this.bbiExportComparison.SuperTip = superToolTip97;
            // 
            // popupExportGridData
            // 
            this.popupExportGridData.ItemLinks.Add(this.btnExportGridDataDocx);
            this.popupExportGridData.ItemLinks.Add(this.btnExportGridDataPdf);
            this.popupExportGridData.ItemLinks.Add(this.btnExportGridDataXlsx);
            this.popupExportGridData.Name = "popupExportGridData";
            this.popupExportGridData.Ribbon = this.ribbon;
            // 
            // btnExportGridDataDocx
            // 
            this.btnExportGridDataDocx.Caption = "DOCX";
            this.btnExportGridDataDocx.Id = 93;
            this.btnExportGridDataDocx.Name = "btnExportGridDataDocx";
            // 
            // btnExportGridDataPdf
            // 
            this.btnExportGridDataPdf.Caption = "PDF";
            this.btnExportGridDataPdf.Id = 94;
            this.btnExportGridDataPdf.Name = "btnExportGridDataPdf";
            // 
            // btnExportGridDataXlsx
            // 
            this.btnExportGridDataXlsx.Caption = "XLSX";
            this.btnExportGridDataXlsx.Id = 95;
            this.btnExportGridDataXlsx.Name = "btnExportGridDataXlsx";
            // 
            // bbiGenerateDocumentation
            // 
            this.bbiGenerateDocumentation.ActAsDropDown = true;
            this.bbiGenerateDocumentation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiGenerateDocumentation.Caption = "Generate";
            this.bbiGenerateDocumentation.DropDownControl = this.popupDocumentation;
            this.bbiGenerateDocumentation.Id = 52;
            this.bbiGenerateDocumentation.Name = "bbiGenerateDocumentation";
            this.bbiGenerateDocumentation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem167.Text = "Create documentation";
            superToolTip99.Items.Add(toolTipItem167);
            this.bbiGenerateDocumentation.SuperTip = superToolTip99;
            this.bbiGenerateDocumentation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiGenerateDocumentation_ItemClick);
            // 
            // popupDocumentation
            // 
            this.popupDocumentation.ItemLinks.Add(this.bbiDocumentCompiledHtml);
            this.popupDocumentation.ItemLinks.Add(this.bbiDocumentLinkedHtml);
            this.popupDocumentation.ItemLinks.Add(this.bbiDocumentWord97);
            this.popupDocumentation.ItemLinks.Add(this.bbiDocumentWord2007);
            this.popupDocumentation.ItemLinks.Add(this.bbiDocumentPdf);
            this.popupDocumentation.Name = "popupDocumentation";
            this.popupDocumentation.Ribbon = this.ribbon;
            // 
            // bbiDocumentCompiledHtml
            // 
            this.bbiDocumentCompiledHtml.Caption = "Compiled HTML File format (.chm)";
            this.bbiDocumentCompiledHtml.Id = 77;
            this.bbiDocumentCompiledHtml.Name = "bbiDocumentCompiledHtml";
            this.bbiDocumentCompiledHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDocumentCompiledChm_ItemClick);
            // 
            // bbiDocumentLinkedHtml
            // 
            this.bbiDocumentLinkedHtml.Caption = "Linked HTML file format (.html)";
            this.bbiDocumentLinkedHtml.Id = 78;
            this.bbiDocumentLinkedHtml.Name = "bbiDocumentLinkedHtml";
            this.bbiDocumentLinkedHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDocumentLinkedHtml_ItemClick);
            // 
            // bbiDocumentWord97
            // 
            this.bbiDocumentWord97.Caption = "Word document 97 - 2003 (.doc)";
            this.bbiDocumentWord97.Id = 79;
            this.bbiDocumentWord97.Name = "bbiDocumentWord97";
            this.bbiDocumentWord97.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDocumentWord97_ItemClick);
            // 
            // bbiDocumentWord2007
            // 
            this.bbiDocumentWord2007.Caption = "Word document 2007+ (.docx)";
            this.bbiDocumentWord2007.Id = 80;
            this.bbiDocumentWord2007.Name = "bbiDocumentWord2007";
            this.bbiDocumentWord2007.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiDocumentWord2007_ItemClick);
            // 
            // bbiDocumentPdf
            // 
            this.bbiDocumentPdf.Caption = "Portable document format (.pdf)";
            this.bbiDocumentPdf.Id = 81;
            this.bbiDocumentPdf.Name = "bbiDocumentPdf";
            this.bbiDocumentPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDocumentPdf_ItemClick);
            // 
            // bbiCreateSchedule
            // 
            this.bbiCreateSchedule.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiCreateSchedule.Caption = "Create";
            this.bbiCreateSchedule.DropDownControl = this.popupMenuSchedules;
            this.bbiCreateSchedule.Id = 53;
            this.bbiCreateSchedule.Name = "bbiCreateSchedule";
            this.bbiCreateSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // popupMenuSchedules
            // 
            this.popupMenuSchedules.ItemLinks.Add(this.bbiCreateDiscoverySchedule);
            this.popupMenuSchedules.ItemLinks.Add(this.bbiCreateHealthCheckSchedule);
            this.popupMenuSchedules.ItemLinks.Add(this.bbiCreateComparisonSchedule);
            this.popupMenuSchedules.ItemLinks.Add(this.bbiCreateDocumentationSchedule);
            this.popupMenuSchedules.ItemLinks.Add(this.bbiCreateSnapshotSchedule);
            this.popupMenuSchedules.Name = "popupMenuSchedules";
            this.popupMenuSchedules.Ribbon = this.ribbon;
            // 
            // bbiCreateDiscoverySchedule
            // 
            this.bbiCreateDiscoverySchedule.Caption = "Server discovery";
            this.bbiCreateDiscoverySchedule.Id = 72;
            this.bbiCreateDiscoverySchedule.Name = "bbiCreateDiscoverySchedule";
            this.bbiCreateDiscoverySchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateDiscoverySchedule_ItemClick);
            // 
            // bbiCreateHealthCheckSchedule
            // 
            this.bbiCreateHealthCheckSchedule.Caption = "Health check";
            this.bbiCreateHealthCheckSchedule.Id = 73;
            this.bbiCreateHealthCheckSchedule.Name = "bbiCreateHealthCheckSchedule";
            this.bbiCreateHealthCheckSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateHealthCheckSchedule_ItemClick);
            // 
            // bbiCreateComparisonSchedule
            // 
            this.bbiCreateComparisonSchedule.Caption = "Comparison";
            this.bbiCreateComparisonSchedule.Id = 76;
            this.bbiCreateComparisonSchedule.Name = "bbiCreateComparisonSchedule";
            this.bbiCreateComparisonSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateComparisonSchedule_ItemClick);
            // 
            // bbiCreateDocumentationSchedule
            // 
            this.bbiCreateDocumentationSchedule.Caption = "Documentation";
            this.bbiCreateDocumentationSchedule.Id = 74;
            this.bbiCreateDocumentationSchedule.Name = "bbiCreateDocumentationSchedule";
            this.bbiCreateDocumentationSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateDocumentationSchedule_ItemClick);
            // 
            // bbiCreateSnapshotSchedule
            // 
            this.bbiCreateSnapshotSchedule.Caption = "SQL Server snapshot";
            this.bbiCreateSnapshotSchedule.Id = 75;
            this.bbiCreateSnapshotSchedule.Name = "bbiCreateSnapshotSchedule";
            this.bbiCreateSnapshotSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCreateSnapshotSchedule_ItemClick);
            // 
            // bbiRunSchedule
            // 
            this.bbiRunSchedule.Caption = "Run";
            this.bbiRunSchedule.Id = 54;
            this.bbiRunSchedule.Name = "bbiRunSchedule";
            this.bbiRunSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiRunSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRunSchedule_ItemClick);
            // 
            // bbiEditSchedule
            // 
            this.bbiEditSchedule.Caption = "Edit";
            this.bbiEditSchedule.Id = 55;
            this.bbiEditSchedule.Name = "bbiEditSchedule";
            this.bbiEditSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiEditSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEditSchedule_ItemClick);
            // 
            // bbiDeleteSchedule
            // 
            this.bbiDeleteSchedule.Caption = "Delete";
            this.bbiDeleteSchedule.Id = 56;
            this.bbiDeleteSchedule.Name = "bbiDeleteSchedule";
            this.bbiDeleteSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiDeleteSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDeleteSchedule_ItemClick);
            // 
            // bbiDetailsSchedule
            // 
            this.bbiDetailsSchedule.Caption = "Details";
            this.bbiDetailsSchedule.Id = 57;
            this.bbiDetailsSchedule.Name = "bbiDetailsSchedule";
            this.bbiDetailsSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiDetailsSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDetailsSchedule_ItemClick);
            // 
            // bbiEnableSchedule
            // 
            this.bbiEnableSchedule.Caption = "Enable";
            this.bbiEnableSchedule.Id = 58;
            this.bbiEnableSchedule.Name = "bbiEnableSchedule";
            this.bbiEnableSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiEnableSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEnableSchedule_ItemClick);
            // 
            // bbiDisableSchedule
            // 
            this.bbiDisableSchedule.Caption = "Disable";
            this.bbiDisableSchedule.Id = 59;
            this.bbiDisableSchedule.Name = "bbiDisableSchedule";
            this.bbiDisableSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiDisableSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDisableSchedule_ItemClick);
            // 
            // bbiRefreshSchedule
            // 
            this.bbiRefreshSchedule.Caption = "Refresh";
            this.bbiRefreshSchedule.Id = 64;
            this.bbiRefreshSchedule.Name = "bbiRefreshSchedule";
            this.bbiRefreshSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiRefreshSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRefreshSchedule_ItemClick);
            // 
            // bbiCentralRepository
            // 
            this.bbiCentralRepository.Caption = "Central repository";
            this.bbiCentralRepository.Id = 65;
            this.bbiCentralRepository.Name = "bbiCentralRepository";
            this.bbiCentralRepository.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem171.Text = "Edit central repository connection";
            superToolTip103.Items.Add(toolTipItem171);
            this.bbiCentralRepository.SuperTip = superToolTip103;
            this.bbiCentralRepository.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCentralRepository_ItemClick);
            // 
            // bbiEmail
            // 
            this.bbiEmail.Caption = "Email";
            this.bbiEmail.Id = 66;
            this.bbiEmail.Name = "bbiEmail";
            this.bbiEmail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEmail_ItemClick);
            // 
            // bbiOptions
            // 
            this.bbiOptions.Caption = "Options";
            this.bbiOptions.Id = 67;
            this.bbiOptions.Name = "bbiOptions";
            this.bbiOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem9.Text = "Edit application options";
            superToolTip109.Items.Add(toolTipItem9);
            this.bbiOptions.SuperTip = superToolTip109;
            this.bbiOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiOptions_ItemClick);
            // 
            // bbiDefaults
            // 
            this.bbiDefaults.Caption = "Quick settings";
            this.bbiDefaults.Id = 68;
            this.bbiDefaults.Name = "bbiDefaults";
            this.bbiDefaults.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem5.Text = "Edit quick settings\n";
            superToolTip111.Items.Add(toolTipItem5);
            this.bbiDefaults.SuperTip = superToolTip111;
            this.bbiDefaults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDefaults_ItemClick_1);
            // 
            // bbiCredentials
            // 
            this.bbiCredentials.Caption = "Credentials";
            this.bbiCredentials.Id = 69;
            this.bbiCredentials.Name = "bbiCredentials";
            this.bbiCredentials.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem175.Text = "Edit credentials \n";
            superToolTip113.Items.Add(toolTipItem175);
            this.bbiCredentials.SuperTip = superToolTip113;
            this.bbiCredentials.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCredentials_ItemClick);
            // 
            // bbiImportFromFile
            // 
            this.bbiImportFromFile.Caption = "Import from list";
            this.bbiImportFromFile.Id = 70;
            this.bbiImportFromFile.Name = "bbiImportFromFile";
            this.bbiImportFromFile.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            toolTipItem177.Text = "Import SQL Servers from list\n";
            superToolTip115.Items.Add(toolTipItem177);
            this.bbiImportFromFile.SuperTip = superToolTip115;
            this.bbiImportFromFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImportFromFile_ItemClick);
            // 
            // bbiExportToFile
            // 
            this.bbiExportToFile.Caption = "Export to list";
            this.bbiExportToFile.Id = 71;
            this.bbiExportToFile.Name = "bbiExportToFile";
            this.bbiExportToFile.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            toolTipItem179.Text = "Export selected SQL Servers to list";
            superToolTip117.Items.Add(toolTipItem179);
            this.bbiExportToFile.SuperTip = superToolTip117;
            this.bbiExportToFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BbiExportToFile_ItemClick);
            // 
            // btnDisableInstance
            // 
            this.btnDisableInstance.Caption = "Disable";
            this.btnDisableInstance.Id = 82;
            this.btnDisableInstance.Name = "btnDisableInstance";
            this.btnDisableInstance.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bbiMaintenance
            // 
            this.bbiMaintenance.Caption = "Maintenance";
            this.bbiMaintenance.Id = 83;
            this.bbiMaintenance.Name = "bbiMaintenance";
            this.bbiMaintenance.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.bbiMaintenance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMaintenance_ItemClick);
            // 
            // bbiEnable
            // 
            this.bbiEnable.Caption = "Enable";
            this.bbiEnable.Id = 84;
            this.bbiEnable.Name = "bbiEnable";
            this.bbiEnable.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.bbiEnable.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiDisable
            // 
            this.bbiDisable.Caption = "Disable";
            this.bbiDisable.Id = 85;
            this.bbiDisable.Name = "bbiDisable";
            this.bbiDisable.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.bbiDisable.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbiDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDisable_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "barSubItem1";
            this.barSubItem1.Id = 86;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // lblStatus
            // 
            this.lblStatus.Id = 87;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblStatus_ItemClick);
            // 
            // bbiRuleManagement
            // 
            this.bbiRuleManagement.Caption = "Manage";
            this.bbiRuleManagement.Id = 96;
            this.bbiRuleManagement.Name = "bbiRuleManagement";
            this.bbiRuleManagement.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem3.Text = "Manage and configure rules";
            superToolTip107.Items.Add(toolTipItem3);
            this.bbiRuleManagement.SuperTip = superToolTip107;
            this.bbiRuleManagement.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiRuleManagement_ItemClick);
            // 
            // bbiQSnapshot
            // 
            this.bbiQSnapshot.Caption = "Snapshot";
            this.bbiQSnapshot.Id = 107;
            this.bbiQSnapshot.Name = "bbiQSnapshot";
            this.bbiQSnapshot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            toolTipItem181.Text = "Create quick snapshot";
            superToolTip119.Items.Add(toolTipItem181);
            this.bbiQSnapshot.SuperTip = superToolTip119;
            this.bbiQSnapshot.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQSnapshot_ItemClick);
            // 
            // bsiServerUnknownStatus
            // 
            this.bsiServerUnknownStatus.Caption = "barStaticItem1";
            this.bsiServerUnknownStatus.Id = 108;
            this.bsiServerUnknownStatus.Name = "bsiServerUnknownStatus";
            // 
            // bbiMask
            // 
            this.bbiMask.Caption = "Mask";
            this.bbiMask.Id = 109;
            this.bbiMask.Name = "bbiMask";
            this.bbiMask.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiMask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMask_ItemClick);
            // 
            // bbiJob
            // 
            this.bbiJob.Caption = "Job";
            this.bbiJob.Id = 110;
            this.bbiJob.Name = "bbiJob";
            this.bbiJob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.bbiJob.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiJob_ItemClick);
            // 
            // bbiActivitiesDelete
            // 
            this.bbiActivitiesDelete.Caption = "Delete";
            this.bbiActivitiesDelete.Id = 111;
            this.bbiActivitiesDelete.Name = "bbiActivitiesDelete";
            this.bbiActivitiesDelete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.bbiActivitiesDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiActivitiesDelete_ItemClick);
            // 
            // bbiActivitiesExport
            // 
            this.bbiActivitiesExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiActivitiesExport.Caption = "Export";
            this.bbiActivitiesExport.DropDownControl = this.popupExportGridData;
            this.bbiActivitiesExport.Id = 112;
            this.bbiActivitiesExport.Name = "bbiActivitiesExport";
            this.bbiActivitiesExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            toolTipItem185.Text = "Export activities ";
            superToolTip123.Items.Add(toolTipItem185);
            this.bbiActivitiesExport.SuperTip = superToolTip123;
            // 
            // bbiActivitiesRefresh
            // 
            this.bbiActivitiesRefresh.Caption = "Refresh";
            this.bbiActivitiesRefresh.DropDownControl = this.popupExportGridData;
            this.bbiActivitiesRefresh.Id = 113;
            this.bbiActivitiesRefresh.Name = "bbiActivitiesRefresh";
            this.bbiActivitiesRefresh.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.bbiActivitiesRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiActivitiesRefresh_ItemClick);
            // 
            // bciActivitiesSucceeded
            // 
            this.bciActivitiesSucceeded.BindableChecked = true;
            this.bciActivitiesSucceeded.Caption = "Succeeded";
            this.bciActivitiesSucceeded.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesSucceeded.Checked = true;
            this.bciActivitiesSucceeded.Id = 114;
            this.bciActivitiesSucceeded.Name = "bciActivitiesSucceeded";
            // 
            // bciActivitiesWarning
            // 
            this.bciActivitiesWarning.BindableChecked = true;
            this.bciActivitiesWarning.Caption = "Warning";
            this.bciActivitiesWarning.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesWarning.Checked = true;
            this.bciActivitiesWarning.Id = 115;
            this.bciActivitiesWarning.Name = "bciActivitiesWarning";
            // 
            // bciActivitiesFailed
            // 
            this.bciActivitiesFailed.BindableChecked = true;
            this.bciActivitiesFailed.Caption = "Failed";
            this.bciActivitiesFailed.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesFailed.Checked = true;
            this.bciActivitiesFailed.Id = 116;
            this.bciActivitiesFailed.Name = "bciActivitiesFailed";
            // 
            // bciActivitiesServerDiscovery
            // 
            this.bciActivitiesServerDiscovery.BindableChecked = true;
            this.bciActivitiesServerDiscovery.Caption = "Server discovery";
            this.bciActivitiesServerDiscovery.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesServerDiscovery.Checked = true;
            this.bciActivitiesServerDiscovery.Id = 117;
            this.bciActivitiesServerDiscovery.Name = "bciActivitiesServerDiscovery";
            // 
            // bciActivitiesHealthCheck
            // 
            this.bciActivitiesHealthCheck.BindableChecked = true;
            this.bciActivitiesHealthCheck.Caption = "Health check";
            this.bciActivitiesHealthCheck.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesHealthCheck.Checked = true;
            this.bciActivitiesHealthCheck.Id = 118;
            this.bciActivitiesHealthCheck.Name = "bciActivitiesHealthCheck";
            // 
            // bciActivitiesSnapshot
            // 
            this.bciActivitiesSnapshot.BindableChecked = true;
            this.bciActivitiesSnapshot.Caption = "Snapshot";
            this.bciActivitiesSnapshot.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesSnapshot.Checked = true;
            this.bciActivitiesSnapshot.Id = 119;
            this.bciActivitiesSnapshot.Name = "bciActivitiesSnapshot";
            // 
            // bciActivitiesComparison
            // 
            this.bciActivitiesComparison.BindableChecked = true;
            this.bciActivitiesComparison.Caption = "Comparison";
            this.bciActivitiesComparison.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesComparison.Checked = true;
            this.bciActivitiesComparison.Id = 121;
            this.bciActivitiesComparison.Name = "bciActivitiesComparison";
            // 
            // bciActivitiesDocumentation
            // 
            this.bciActivitiesDocumentation.BindableChecked = true;
            this.bciActivitiesDocumentation.Caption = "Documentation";
            this.bciActivitiesDocumentation.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesDocumentation.Checked = true;
            this.bciActivitiesDocumentation.Id = 122;
            this.bciActivitiesDocumentation.Name = "bciActivitiesDocumentation";
            // 
            // beiDateFrom
            // 
            this.beiDateFrom.Caption = "From:";
            this.beiDateFrom.Edit = this.deActivityDateFrom;
            this.beiDateFrom.EditWidth = 125;
            this.beiDateFrom.Id = 123;
            this.beiDateFrom.Name = "beiDateFrom";
            // 
            // deActivityDateFrom
            // 
            this.deActivityDateFrom.AutoHeight = false;
            this.deActivityDateFrom.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deActivityDateFrom.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deActivityDateFrom.Name = "deActivityDateFrom";
            // 
            // beiDateTo
            // 
            this.beiDateTo.Caption = "To:";
            this.beiDateTo.Edit = this.deActivityDateTo;
            this.beiDateTo.EditWidth = 125;
            this.beiDateTo.Id = 124;
            this.beiDateTo.Name = "beiDateTo";
            // 
            // deActivityDateTo
            // 
            this.deActivityDateTo.AutoHeight = false;
            this.deActivityDateTo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deActivityDateTo.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deActivityDateTo.Name = "deActivityDateTo";
            // 
            // bciActivitiesFixSql
            // 
            this.bciActivitiesFixSql.AllowRightClickInMenu = false;
            this.bciActivitiesFixSql.BindableChecked = true;
            this.bciActivitiesFixSql.Caption = "FixSQL";
            this.bciActivitiesFixSql.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.bciActivitiesFixSql.Checked = true;
            this.bciActivitiesFixSql.Id = 125;
            this.bciActivitiesFixSql.Name = "bciActivitiesFixSql";
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgQuickActions,
            this.rpgFiltersHome});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpgQuickActions
            // 
            this.rpgQuickActions.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgQuickActions.ItemLinks.Add(this.bbiQScan);
            this.rpgQuickActions.ItemLinks.Add(this.bbiQHealthCheck);
            this.rpgQuickActions.ItemLinks.Add(this.bbiQCompare);
            this.rpgQuickActions.ItemLinks.Add(this.bbiQDocument);
            this.rpgQuickActions.ItemLinks.Add(this.bbiQSnapshot);
            this.rpgQuickActions.ItemLinks.Add(this.bbiQExport);
            this.rpgQuickActions.Name = "rpgQuickActions";
            this.rpgQuickActions.Text = "Quick actions";
            // 
            // rpgFiltersHome
            // 
            this.rpgFiltersHome.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgFiltersHome.ItemLinks.Add(this.bciHighHome);
            this.rpgFiltersHome.ItemLinks.Add(this.bciMediumHome);
            this.rpgFiltersHome.ItemLinks.Add(this.bciLowHome);
            this.rpgFiltersHome.ItemLinks.Add(this.bciIgnoredHome);
            this.rpgFiltersHome.Name = "rpgFiltersHome";
            this.rpgFiltersHome.Text = "Filters";
            // 
            // rpInventory
            // 
            this.rpInventory.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgInstance,
            this.rpgInstanceManagement,
            this.rpgViewLevel});
            this.rpInventory.Name = "rpInventory";
            this.rpInventory.Text = "Inventory";
            // 
            // rpgInstance
            // 
            this.rpgInstance.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgInstance.ItemLinks.Add(this.bbiScan);
            this.rpgInstance.ItemLinks.Add(this.bbiAddInstance);
            this.rpgInstance.ItemLinks.Add(this.bbiEditInstance);
            this.rpgInstance.ItemLinks.Add(this.bbiRemoveInstance);
            this.rpgInstance.ItemLinks.Add(this.bbiAutoDiscovery);
            this.rpgInstance.ItemLinks.Add(this.bbiImportFromFile);
            this.rpgInstance.ItemLinks.Add(this.bbiExportToFile);
            this.rpgInstance.Name = "rpgInstance";
            this.rpgInstance.Text = "Instance";
            // 
            // rpgInstanceManagement
            // 
            this.rpgInstanceManagement.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiExportInventory, true);
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiLogins);
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiRefresh);
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiEnable);
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiDisable);
            this.rpgInstanceManagement.ItemLinks.Add(this.bbiMaintenance);
            this.rpgInstanceManagement.Name = "rpgInstanceManagement";
            this.rpgInstanceManagement.Text = "Instance management";
            // 
            // rpgViewLevel
            // 
            this.rpgViewLevel.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgViewLevel.ItemLinks.Add(this.bbiOverview);
            this.rpgViewLevel.ItemLinks.Add(this.bbiInstanceView);
            this.rpgViewLevel.Name = "rpgViewLevel";
            this.rpgViewLevel.Text = "View level";
            // 
            // rpHealth
            // 
            this.rpHealth.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgRules,
            this.rpgResults,
            this.rpgFiltersHealth});
            this.rpHealth.Name = "rpHealth";
            this.rpHealth.Text = "Health";
            // 
            // rpgRules
            // 
            this.rpgRules.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgRules.ItemLinks.Add(this.bbiRunHealthCheck);
            this.rpgRules.ItemLinks.Add(this.bbiRuleManagement);
            this.rpgRules.Name = "rpgRules";
            this.rpgRules.Text = "Rules";
            // 
            // rpgResults
            // 
            this.rpgResults.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgResults.ItemLinks.Add(this.bbiExportHealthChecks);
            this.rpgResults.ItemLinks.Add(this.bbiFixSQL);
            this.rpgResults.ItemLinks.Add(this.bbiIgnoreResult);
            this.rpgResults.ItemLinks.Add(this.bbiReassessResult);
            this.rpgResults.Name = "rpgResults";
            this.rpgResults.Text = "Results";
            // 
            // rpgFiltersHealth
            // 
            this.rpgFiltersHealth.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgFiltersHealth.ItemLinks.Add(this.bciPassedResults);
            this.rpgFiltersHealth.ItemLinks.Add(this.bciIssuesResults);
            this.rpgFiltersHealth.ItemLinks.Add(this.bciIgnoredResults);
            this.rpgFiltersHealth.Name = "rpgFiltersHealth";
            this.rpgFiltersHealth.Text = "Filters";
            // 
            // rpComparation
            // 
            this.rpComparation.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgActionsComparation,
            this.rpgSnapshots,
            this.rpgResultsComparation});
            this.rpComparation.Name = "rpComparation";
            this.rpComparation.Text = "Comparison";
            // 
            // rpgActionsComparation
            // 
            this.rpgActionsComparation.AllowTextClipping = false;
            this.rpgActionsComparation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgActionsComparation.ItemLinks.Add(this.bbiCompare);
            this.rpgActionsComparation.Name = "rpgActionsComparation";
            this.rpgActionsComparation.Text = "Actions";
            // 
            // rpgSnapshots
            // 
            this.rpgSnapshots.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgSnapshots.ItemLinks.Add(this.bbiNewSnapshot);
            this.rpgSnapshots.ItemLinks.Add(this.bbiOpenSnapshot);
            this.rpgSnapshots.ItemLinks.Add(this.bbiSaveSnapshot);
            this.rpgSnapshots.Name = "rpgSnapshots";
            this.rpgSnapshots.Text = "Snapshots";
            // 
            // rpgResultsComparation
            // 
            this.rpgResultsComparation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgResultsComparation.ItemLinks.Add(this.bbiRefreshComparison);
            this.rpgResultsComparation.ItemLinks.Add(this.bbiSelectAllComparison);
            this.rpgResultsComparation.ItemLinks.Add(this.bbiCheckUncheckComparison);
            this.rpgResultsComparation.ItemLinks.Add(this.bbiExportComparison);
            this.rpgResultsComparation.Name = "rpgResultsComparation";
            this.rpgResultsComparation.Text = "Results";
            // 
            // rpDocumentation
            // 
            this.rpDocumentation.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgActionsDocumentation});
            this.rpDocumentation.Name = "rpDocumentation";
            this.rpDocumentation.Text = "Documentation";
            // 
            // rpgActionsDocumentation
            // 
            this.rpgActionsDocumentation.AllowTextClipping = false;
            this.rpgActionsDocumentation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgActionsDocumentation.ItemLinks.Add(this.bbiGenerateDocumentation);
            this.rpgActionsDocumentation.Name = "rpgActionsDocumentation";
            this.rpgActionsDocumentation.Text = "Actions";
            // 
            // rpActivities
            // 
            this.rpActivities.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgActData,
            this.rpgActView,
            this.rpgActFilters,
            this.rpgActivitiesDate});
            this.rpActivities.Name = "rpActivities";
            this.rpActivities.Text = "Activities";
            // 
            // rpgActData
            // 
            this.rpgActData.ItemLinks.Add(this.bbiActivitiesDelete);
            this.rpgActData.ItemLinks.Add(this.bbiActivitiesExport);
            this.rpgActData.Name = "rpgActData";
            this.rpgActData.Text = "Data";
            // 
            // rpgActView
            // 
            this.rpgActView.ItemLinks.Add(this.bbiActivitiesRefresh);
            this.rpgActView.Name = "rpgActView";
            this.rpgActView.Text = "View";
            // 
            // rpgActFilters
            // 
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesSucceeded);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesWarning);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesFailed);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesServerDiscovery);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesHealthCheck);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesSnapshot);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesComparison);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesDocumentation);
            this.rpgActFilters.ItemLinks.Add(this.bciActivitiesFixSql);
            this.rpgActFilters.Name = "rpgActFilters";
            this.rpgActFilters.Text = "Filters";
            // 
            // rpgActivitiesDate
            // 
            this.rpgActivitiesDate.ItemLinks.Add(this.beiDateFrom);
            this.rpgActivitiesDate.ItemLinks.Add(this.beiDateTo);
            this.rpgActivitiesDate.Name = "rpgActivitiesDate";
            this.rpgActivitiesDate.Text = "Date range";
            // 
            // rpSchedules
            // 
            this.rpSchedules.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgSchedule,
            this.rpgView});
            this.rpSchedules.Name = "rpSchedules";
            this.rpSchedules.Text = "Schedules";
            // 
            // rpgSchedule
            // 
            this.rpgSchedule.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgSchedule.ItemLinks.Add(this.bbiCreateSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiRunSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiEditSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiDeleteSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiDetailsSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiEnableSchedule);
            this.rpgSchedule.ItemLinks.Add(this.bbiDisableSchedule);
            this.rpgSchedule.Name = "rpgSchedule";
            this.rpgSchedule.Text = "Schedule";
            // 
            // rpgView
            // 
            this.rpgView.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgView.ItemLinks.Add(this.bbiRefreshSchedule);
            this.rpgView.Name = "rpgView";
            this.rpgView.Text = "View";
            // 
            // rpTools
            // 
            this.rpTools.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.rpTools.Name = "rpTools";
            this.rpTools.Text = "Tools";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiMask);
            this.ribbonPageGroup1.ItemLinks.Add(this.bbiJob);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Tools";
            // 
            // rpConfiguration
            // 
            this.rpConfiguration.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgOptions});
            this.rpConfiguration.Name = "rpConfiguration";
            this.rpConfiguration.Text = "Configuration";
            // 
            // rpgOptions
            // 
            this.rpgOptions.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.rpgOptions.ItemLinks.Add(this.bbiCentralRepository);
            this.rpgOptions.ItemLinks.Add(this.bbiEmail);
            this.rpgOptions.ItemLinks.Add(this.bbiOptions);
            this.rpgOptions.ItemLinks.Add(this.bbiDefaults);
            this.rpgOptions.ItemLinks.Add(this.bbiCredentials);
            this.rpgOptions.Name = "rpgOptions";
            this.rpgOptions.Text = "Options";
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "MM/dd/yyyy HH:mm";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "MM/dd/yyyy HH:mm";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // repositoryItemTimeSpanEdit1
            // 
            this.repositoryItemTimeSpanEdit1.AutoHeight = false;
            this.repositoryItemTimeSpanEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemTimeSpanEdit1.Name = "repositoryItemTimeSpanEdit1";
            // 
            // repositoryItemDateEdit2
            // 
            this.repositoryItemDateEdit2.AutoHeight = false;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            // 
            // repositoryItemDateEdit3
            // 
            this.repositoryItemDateEdit3.AutoHeight = false;
            this.repositoryItemDateEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit3.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit3.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit3.DisplayFormat.FormatString = "MM/dd/yyyy HH:mm";
            this.repositoryItemDateEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit3.EditFormat.FormatString = "MM/dd/yyyy HH:mm";
            this.repositoryItemDateEdit3.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit3.Name = "repositoryItemDateEdit3";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.bsiServerStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiServerOfflineStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.bsiServerUnknownStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.lblStatus);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 680);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1010, 24);
            // 
            // lcMainForm
            // 
            this.lcMainForm.AllowCustomization = false;
            this.lcMainForm.Controls.Add(this.scMain);
            this.lcMainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMainForm.Location = new System.Drawing.Point(0, 158);
            this.lcMainForm.Name = "lcMainForm";
            this.lcMainForm.OptionsView.UseParentAutoScaleFactor = false;
            this.lcMainForm.Root = this.Root;
            this.lcMainForm.Size = new System.Drawing.Size(1010, 522);
            this.lcMainForm.TabIndex = 2;
            this.lcMainForm.Text = "Main layout";
            // 
            // scMain
            // 
            this.scMain.Location = new System.Drawing.Point(2, 7);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.lcManagingPanel);
            this.scMain.Panel1.Text = "Panel1";
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.activityListControl);
            this.scMain.Panel2.Controls.Add(this.dashboardControl);
            this.scMain.Panel2.Controls.Add(this.inventoryGridControl);
            this.scMain.Panel2.Controls.Add(this.instanceViewControl);
            this.scMain.Panel2.Controls.Add(this.compareResultsControl);
            this.scMain.Panel2.Controls.Add(this.documentationControl);
            this.scMain.Panel2.Controls.Add(this.schedulesControl);
            this.scMain.Panel2.Controls.Add(this.healthControl);
            this.scMain.Panel2.Text = "Panel2";
            this.scMain.Size = new System.Drawing.Size(1006, 508);
            this.scMain.SplitterPosition = 209;
            this.scMain.TabIndex = 4;
            // 
            // lcManagingPanel
            // 
            this.lcManagingPanel.AllowCustomization = false;
            this.lcManagingPanel.Controls.Add(this.ServerExplorer);
            this.lcManagingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcManagingPanel.Location = new System.Drawing.Point(0, 0);
            this.lcManagingPanel.Name = "lcManagingPanel";
            this.lcManagingPanel.Root = this.lcgManagingPanel;
            this.lcManagingPanel.Size = new System.Drawing.Size(209, 508);
            this.lcManagingPanel.TabIndex = 0;
            this.lcManagingPanel.Text = "layoutControl1";
            // 
            // ServerExplorer
            // 
            this.ServerExplorer.AllowDrop = true;
            this.ServerExplorer.Location = new System.Drawing.Point(0, 0);
            this.ServerExplorer.Name = "ServerExplorer";
            this.ServerExplorer.PopupMenu = this.popupMenuHome;
            this.ServerExplorer.Size = new System.Drawing.Size(209, 508);
            this.ServerExplorer.TabIndex = 4;
            this.ServerExplorer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.serverExplorer_MouseClick);
            // 
            // popupMenuHome
            // 
            this.popupMenuHome.Name = "popupMenuHome";
            this.popupMenuHome.Ribbon = this.ribbon;
            // 
            // lcgManagingPanel
            // 
            this.lcgManagingPanel.AllowCustomizeChildren = false;
            this.lcgManagingPanel.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgManagingPanel.GroupBordersVisible = false;
            this.lcgManagingPanel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciManagingPanel});
            this.lcgManagingPanel.Name = "lcgManagingPanel";
            this.lcgManagingPanel.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgManagingPanel.Size = new System.Drawing.Size(209, 508);
            this.lcgManagingPanel.TextVisible = false;
            // 
            // lciManagingPanel
            // 
            this.lciManagingPanel.Control = this.ServerExplorer;
            this.lciManagingPanel.Location = new System.Drawing.Point(0, 0);
            this.lciManagingPanel.Name = "lciManagingPanel";
            this.lciManagingPanel.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciManagingPanel.Size = new System.Drawing.Size(209, 508);
            this.lciManagingPanel.TextSize = new System.Drawing.Size(0, 0);
            this.lciManagingPanel.TextVisible = false;
            // 
            // activityListControl
            // 
            this.activityListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.activityListControl.Location = new System.Drawing.Point(0, 0);
            this.activityListControl.Name = "activityListControl";
            this.activityListControl.Size = new System.Drawing.Size(787, 508);
            this.activityListControl.TabIndex = 7;
            // 
            // dashboardControl
            // 
            this.dashboardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dashboardControl.Location = new System.Drawing.Point(0, 0);
            this.dashboardControl.Name = "dashboardControl";
            this.dashboardControl.Size = new System.Drawing.Size(787, 508);
            this.dashboardControl.TabIndex = 0;
            // 
            // inventoryGridControl
            // 
            this.inventoryGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inventoryGridControl.Location = new System.Drawing.Point(0, 0);
            this.inventoryGridControl.Name = "inventoryGridControl";
            this.inventoryGridControl.NeedLoginServers = null;
            this.inventoryGridControl.Size = new System.Drawing.Size(787, 508);
            this.inventoryGridControl.TabIndex = 2;
            // 
            // instanceViewControl
            // 
            this.instanceViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instanceViewControl.Location = new System.Drawing.Point(0, 0);
            this.instanceViewControl.Loader = null;
            this.instanceViewControl.Name = "instanceViewControl";
            this.instanceViewControl.Size = new System.Drawing.Size(787, 508);
            this.instanceViewControl.TabIndex = 1;
            // 
            // compareResultsControl
            // 
            this.compareResultsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareResultsControl.Location = new System.Drawing.Point(0, 0);
            this.compareResultsControl.Name = "compareResultsControl";
            this.compareResultsControl.Size = new System.Drawing.Size(787, 508);
            this.compareResultsControl.TabIndex = 6;
            // 
            // documentationControl
            // 
            this.documentationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentationControl.Location = new System.Drawing.Point(0, 0);
            this.documentationControl.Name = "documentationControl";
            this.documentationControl.Size = new System.Drawing.Size(787, 508);
            this.documentationControl.TabIndex = 4;
            // 
            // schedulesControl
            // 
            this.schedulesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schedulesControl.Folders = null;
            this.schedulesControl.Location = new System.Drawing.Point(0, 0);
            this.schedulesControl.Name = "schedulesControl";
            this.schedulesControl.ServersSnapshots = null;
            this.schedulesControl.Size = new System.Drawing.Size(787, 508);
            this.schedulesControl.TabIndex = 5;
            // 
            // healthControl
            // 
            this.healthControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.healthControl.Location = new System.Drawing.Point(0, 0);
            this.healthControl.Name = "healthControl";
            this.healthControl.Size = new System.Drawing.Size(787, 508);
            this.healthControl.TabIndex = 3;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 5, 5);
            this.Root.Size = new System.Drawing.Size(1010, 522);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.scMain;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1010, 512);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 704);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(1010, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 704);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1010, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 704);
            // 
            // popupServerExplorer
            // 
            this.popupServerExplorer.ItemLinks.Add(this.barSubItem1);
            this.popupServerExplorer.Name = "popupServerExplorer";
            this.popupServerExplorer.Ribbon = this.ribbon;
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.bbiAddManualy);
            this.popupMenu1.ItemLinks.Add(this.bbiAddFromLastScan);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbon;
            // 
            // popupenuHome
            // 
            this.popupenuHome.ItemLinks.Add(this.btnHomeExportDocx);
            this.popupenuHome.ItemLinks.Add(this.btnHomeExportPdf);
            this.popupenuHome.ItemLinks.Add(this.btnHomeExportXlsx);
            this.popupenuHome.Name = "popupenuHome";
            this.popupenuHome.Ribbon = this.ribbon;
            // 
            // bsiAgentOfflineStatus
            // 
            this.bsiAgentOfflineStatus.Caption = "AgentStatusIcon";
            this.bsiAgentOfflineStatus.Id = 2;
            this.bsiAgentOfflineStatus.Name = "bsiAgentOfflineStatus";
            // 
            // activitiesBarPlaceholder
            // 
            this.activitiesBarPlaceholder.Id = 125;
            this.activitiesBarPlaceholder.Name = "activitiesBarPlaceholder";
            // 
            // btnExportComparisonDocx
            // 
            this.btnExportComparisonDocx.Caption = "DOCX";
            this.btnExportComparisonDocx.Id = 93;
            this.btnExportComparisonDocx.Name = "btnExportComparisonDocx";
            // 
            // btnExportComparisonPdf
            // 
            this.btnExportComparisonPdf.Caption = "PDF";
            this.btnExportComparisonPdf.Id = 94;
            this.btnExportComparisonPdf.Name = "btnExportComparisonPdf";
            // 
            // btnExportComparisonXlsx
            // 
            this.btnExportComparisonXlsx.Caption = "XLSX";
            this.btnExportComparisonXlsx.Id = 95;
            this.btnExportComparisonXlsx.Name = "btnExportComparisonXlsx";
            // 
            // MainForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1010, 704);
            this.Controls.Add(this.lcMainForm);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 600);
            this.Name = "MainForm";
            this.Ribbon = this.ribbon;
            this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Visible;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "SelsaRen Manage";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_ShownAsync);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icStatusBarIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportInventory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuExportHealth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuComparisonCheckUncheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExportGridData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupDocumentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuSchedules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateFrom.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateTo.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deActivityDateTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeSpanEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcMainForm)).EndInit();
            this.lcMainForm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcManagingPanel)).EndInit();
            this.lcManagingPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuHome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgManagingPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciManagingPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupServerExplorer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupenuHome)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
