using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using System.ComponentModel;
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraWizard;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Layout;

namespace SelsaRen.Defrag.UI
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip14 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem14 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip15 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem15 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip16 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem16 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip17 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip18 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip19 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip20 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem19 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip21 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem20 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip22 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem21 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip23 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem22 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip24 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem23 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip25 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem24 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip26 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem25 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip27 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem26 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip28 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem27 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip29 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem28 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip30 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem29 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip31 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem30 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip32 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem31 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip33 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem32 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip34 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem33 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip35 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip36 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem34 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip37 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem35 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip38 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem36 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip39 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem37 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip40 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem38 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip41 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem39 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip42 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem40 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip43 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem41 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip44 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem42 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip45 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem43 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip46 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem44 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip47 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem45 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip48 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem46 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip49 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem47 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip50 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem48 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip51 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem49 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip52 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem50 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip53 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem51 = new DevExpress.Utils.ToolTipItem();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.statusImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.btnAddServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshServers = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshFragmentation = new DevExpress.XtraBars.BarButtonItem();
            this.btnAnalyze = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu3 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnFastAnalyze = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeepAnalyze = new DevExpress.XtraBars.BarButtonItem();
            this.btnReorganize = new DevExpress.XtraBars.BarButtonItem();
            this.btnRebuild = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshPolicies = new DevExpress.XtraBars.BarButtonItem();
            this.btnCreatePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu2 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnCreateCustomPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.menuPolicyTemplates = new DevExpress.XtraBars.BarSubItem();
            this.btnEditPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeletePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnEnablePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnDisablePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnRunPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshActivities = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearActivities = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportToCsv = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToXml = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToHtml = new DevExpress.XtraBars.BarButtonItem();
            this.biReady = new DevExpress.XtraBars.BarStaticItem();
            this.biProgress = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemMarqueeProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.btnAgentStatus = new DevExpress.XtraBars.BarStaticItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendLogs = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupportCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnProductPage = new DevExpress.XtraBars.BarButtonItem();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnContactUs = new DevExpress.XtraBars.BarButtonItem();
            this.btnActivate = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetUpdates = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.lblTrialExpired = new DevExpress.XtraBars.BarStaticItem();
            this.lblLicenseExpired = new DevExpress.XtraBars.BarStaticItem();
            this.btnSelectLowFragmentation = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshServersHome = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteDuplicate = new DevExpress.XtraBars.BarButtonItem();
            this.spedPageNumbers = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.btnRebuildOnline = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.btnEditServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnEmailConfiguration = new DevExpress.XtraBars.BarButtonItem();
            this.btnCentralRepository = new DevExpress.XtraBars.BarButtonItem();
            this.btnRepositoryStatus = new DevExpress.XtraBars.BarStaticItem();
            this.barServerCount = new DevExpress.XtraBars.BarStaticItem();
            this.btnDeleteAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportAlert = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuAlert = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportCSVAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportTXTAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportXMLAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshAlert = new DevExpress.XtraBars.BarButtonItem();
            this.chkAlertInfo = new DevExpress.XtraBars.BarCheckItem();
            this.chkAlertWarning = new DevExpress.XtraBars.BarCheckItem();
            this.chkAlertError = new DevExpress.XtraBars.BarCheckItem();
            this.chkAlertFatal = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.barDatabaseCount = new DevExpress.XtraBars.BarStaticItem();
            this.chkScanModeLimited = new DevExpress.XtraBars.BarCheckItem();
            this.chkScanModeSampled = new DevExpress.XtraBars.BarCheckItem();
            this.chkScanModeDetailed = new DevExpress.XtraBars.BarCheckItem();
            this.btnCancelActivities = new DevExpress.XtraBars.BarButtonItem();
            this.chk_SuccessActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_WarningActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_FailedActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_AnalyzeActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_ReorganizeActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_RebuildActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_RebuildOnlineActivity = new DevExpress.XtraBars.BarCheckItem();
            this.chk_ManualActivityInit = new DevExpress.XtraBars.BarCheckItem();
            this.chk_PolicyActivityInit = new DevExpress.XtraBars.BarCheckItem();
            this.barEditItemAlertFromTime = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.barEditItemAlertToTime = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemDateEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.btnExportReport = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuReports = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportReportPDF = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportReportIMG = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportReportHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportReportCSV = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportReportXML = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshReport = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItemReportFrom = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemDateEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.barEditItemReportTo = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemDateEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.btn_PolicyTemplates = new DevExpress.XtraBars.BarButtonItem();
            this.btnServerReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnTotal = new DevExpress.XtraBars.BarButtonItem();
            this.btnStatistics = new DevExpress.XtraBars.BarButtonItem();
            this.btnTop10 = new DevExpress.XtraBars.BarButtonItem();
            this.chkServerHigh = new DevExpress.XtraBars.BarCheckItem();
            this.chkServerMedium = new DevExpress.XtraBars.BarCheckItem();
            this.chkServerLow = new DevExpress.XtraBars.BarCheckItem();
            this.chkFragLevel = new DevExpress.XtraBars.BarCheckItem();
            this.chkThreshold = new DevExpress.XtraBars.BarCheckItem();
            this.barStaticItem6 = new DevExpress.XtraBars.BarStaticItem();
            this.chkHighFrag = new DevExpress.XtraBars.BarCheckItem();
            this.chkMedFrag = new DevExpress.XtraBars.BarCheckItem();
            this.chkLowFrag = new DevExpress.XtraBars.BarCheckItem();
            this.txtThreshold1 = new DevExpress.XtraBars.BarStaticItem();
            this.nupThreshold = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.txtThreshold2 = new DevExpress.XtraBars.BarStaticItem();
            this.btnExportOptions = new DevExpress.XtraBars.BarButtonItem();
            this.chkAlertCancel = new DevExpress.XtraBars.BarCheckItem();
            this.chkAlertExpired = new DevExpress.XtraBars.BarCheckItem();
            this.btnAllRegisteredObjects = new DevExpress.XtraBars.BarButtonItem();
            this.btnFillFactor = new DevExpress.XtraBars.BarButtonItem();
            this.btnPauseActivities = new DevExpress.XtraBars.BarButtonItem();
            this.btnResumeActivities = new DevExpress.XtraBars.BarButtonItem();
            this.labelRowSelected = new DevExpress.XtraBars.BarStaticItem();
            this.labelRowChecked = new DevExpress.XtraBars.BarStaticItem();
            this.ribbonMiniToolbar1 = new DevExpress.XtraBars.Ribbon.RibbonMiniToolbar(this.components);
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpFragmentation = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup20 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup19 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup17 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup18 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbPolices = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbActivities = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup13 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rbAlerts = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup10 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup11 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpReports = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup14 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup15 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup16 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpConfiguration = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.labelRowCount = new DevExpress.XtraBars.BarStaticItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.agentLogEntriesPopup = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.agentLogEntries = new DevExpress.XtraEditors.ImageListBoxControl();
            this.logLevelImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.btnAcknowledgeAgentLogEntries = new DevExpress.XtraEditors.SimpleButton();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.objectTreeView1 = new SelsaRen.Defrag.UI.Controls.ObjectTreeView();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.pnlContent = new DevExpress.XtraEditors.PanelControl();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.defaultLookAndFeel2 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuAlert)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentLogEntriesPopup)).BeginInit();
            this.agentLogEntriesPopup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.agentLogEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectTreeView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).BeginInit();
            this.pnlContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.AllowKeyTips = false;
            this.ribbon.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ribbon.ApplicationButtonImageOptions.Image")));
            this.ribbon.AutoSizeItems = true;
            this.ribbon.Controller = this.barAndDockingController1;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.ExpandCollapseItem.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.Images = this.statusImageCollection;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.btnAddServer,
            this.btnRemoveServer,
            this.btnRefreshServers,
            this.btnRefreshFragmentation,
            this.btnAnalyze,
            this.btnReorganize,
            this.btnRebuild,
            this.btnRefreshPolicies,
            this.btnCreatePolicy,
            this.btnEditPolicy,
            this.btnDeletePolicy,
            this.btnEnablePolicy,
            this.btnDisablePolicy,
            this.btnRunPolicy,
            this.btnRefreshActivities,
            this.btnClearActivities,
            this.btnExport,
            this.biReady,
            this.biProgress,
            this.btnAgentStatus,
            this.btnExportToCsv,
            this.btnExportToXml,
            this.btnOptions,
            this.barButtonItem1,
            this.barButtonItem2,
            this.btnHelp,
            this.btnSendLogs,
            this.btnSupportCenter,
            this.btnProductPage,
            this.btnAbout,
            this.btnContactUs,
            this.btnActivate,
            this.btnGetUpdates,
            this.barButtonGroup1,
            this.lblTrialExpired,
            this.lblLicenseExpired,
            this.btnSelectLowFragmentation,
            this.btnRefreshServersHome,
            this.btnDeleteDuplicate,
            this.spedPageNumbers,
            this.barStaticItem1,
            this.barStaticItem2,
            this.btnRebuildOnline,
            this.barStaticItem3,
            this.btnEditServer,
            this.btnEmailConfiguration,
            this.btnCentralRepository,
            this.btnRepositoryStatus,
            this.barServerCount,
            this.btnDeleteAlert,
            this.btnExportAlert,
            this.btnRefreshAlert,
            this.chkAlertInfo,
            this.chkAlertWarning,
            this.chkAlertError,
            this.chkAlertFatal,
            this.barStaticItem4,
            this.barStaticItem5,
            this.barDatabaseCount,
            this.btnExportCSVAlert,
            this.btnExportXMLAlert,
            this.btnExportTXTAlert,
            this.chkScanModeLimited,
            this.chkScanModeSampled,
            this.chkScanModeDetailed,
            this.btnExportToHtml,
            this.btnCancelActivities,
            this.chk_SuccessActivity,
            this.chk_WarningActivity,
            this.chk_FailedActivity,
            this.chk_AnalyzeActivity,
            this.chk_ReorganizeActivity,
            this.chk_RebuildActivity,
            this.chk_RebuildOnlineActivity,
            this.chk_ManualActivityInit,
            this.chk_PolicyActivityInit,
            this.barEditItemAlertFromTime,
            this.barEditItemAlertToTime,
            this.btnExportReport,
            this.barButtonItem4,
            this.btnRefreshReport,
            this.barEditItemReportFrom,
            this.barEditItemReportTo,
            this.btnExportReportPDF,
            this.btnExportReportIMG,
            this.btnExportReportHTML,
            this.btn_PolicyTemplates,
            this.menuPolicyTemplates,
            this.btnServerReport,
            this.btnDeepAnalyze,
            this.btnFastAnalyze,
            this.btnTotal,
            this.btnStatistics,
            this.btnTop10,
            this.chkServerHigh,
            this.chkServerMedium,
            this.chkServerLow,
            this.chkFragLevel,
            this.chkThreshold,
            this.barStaticItem6,
            this.chkHighFrag,
            this.chkMedFrag,
            this.chkLowFrag,
            this.txtThreshold1,
            this.nupThreshold,
            this.txtThreshold2,
            this.btnExportOptions,
            this.chkAlertCancel,
            this.chkAlertExpired,
            this.btnAllRegisteredObjects,
            this.btnExportReportCSV,
            this.btnExportReportXML,
            this.btnFillFactor,
            this.btnPauseActivities,
            this.btnResumeActivities,
            this.btnCreateCustomPolicy,
            this.labelRowSelected,
            this.labelRowChecked,
            this.ribbon.SearchEditItem});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 70;
            this.ribbon.MiniToolbars.Add(this.ribbonMiniToolbar1);
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpFragmentation,
            this.rbPolices,
            this.rbActivities,
            this.rbAlerts,
            this.rpReports,
            this.rpConfiguration});
            this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMarqueeProgressBar1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemDateEdit1,
            this.repositoryItemDateEdit2,
            this.repositoryItemDateEdit3,
            this.repositoryItemDateEdit4,
            this.repositoryItemSpinEdit2});
            this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbon.ShowQatLocationSelector = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(1148, 158);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.ribbon.ToolTipController = this.toolTipController1;
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            this.ribbon.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.ribbon_SelectedPageChanging);
            this.ribbon.Click += new System.EventHandler(this.ribbon_Click);
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // statusImageCollection
            // 
            this.statusImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("statusImageCollection.ImageStream")));
            // 
            // btnAddServer
            // 
            this.btnAddServer.Caption = "Add";
            this.btnAddServer.Id = 1;
            this.btnAddServer.Name = "btnAddServer";
            this.btnAddServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem1.Text = "Add new server";
            superToolTip1.Items.Add(toolTipItem1);
            this.btnAddServer.SuperTip = superToolTip1;
            this.btnAddServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddServer_ItemClick);
            // 
            // btnRemoveServer
            // 
            this.btnRemoveServer.Caption = "Remove";
            this.btnRemoveServer.Id = 2;
            this.btnRemoveServer.Name = "btnRemoveServer";
            this.btnRemoveServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem2.Text = "Remove selected server";
            superToolTip2.Items.Add(toolTipItem2);
            this.btnRemoveServer.SuperTip = superToolTip2;
            this.btnRemoveServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveServer_ItemClick);
            // 
            // btnRefreshServers
            // 
            this.btnRefreshServers.Caption = "Refresh";
            this.btnRefreshServers.Id = 3;
            this.btnRefreshServers.Name = "btnRefreshServers";
            this.btnRefreshServers.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            this.btnRefreshServers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshServers_ItemClick);
            // 
            // btnRefreshFragmentation
            // 
            this.btnRefreshFragmentation.Caption = "Refresh";
            this.btnRefreshFragmentation.Id = 4;
            this.btnRefreshFragmentation.Name = "btnRefreshFragmentation";
            this.btnRefreshFragmentation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem3.Text = "Refresh selected item";
            superToolTip3.Items.Add(toolTipItem3);
            this.btnRefreshFragmentation.SuperTip = superToolTip3;
            this.btnRefreshFragmentation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshView_ItemClick);
            // 
            // btnAnalyze
            // 
            this.btnAnalyze.ActAsDropDown = true;
            this.btnAnalyze.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnAnalyze.Caption = "Analyze";
            this.btnAnalyze.DropDownControl = this.popupMenu3;
            this.btnAnalyze.Id = 5;
            this.btnAnalyze.Name = "btnAnalyze";
            this.btnAnalyze.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem4.Text = "Analyze selected indexes";
            superToolTip4.Items.Add(toolTipItem4);
            this.btnAnalyze.SuperTip = superToolTip4;
            // 
            // popupMenu3
            // 
            this.popupMenu3.ItemLinks.Add(this.btnFastAnalyze);
            this.popupMenu3.ItemLinks.Add(this.btnDeepAnalyze);
            this.popupMenu3.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.popupMenu3.Name = "popupMenu3";
            this.popupMenu3.Ribbon = this.ribbon;
            // 
            // btnFastAnalyze
            // 
            this.btnFastAnalyze.Caption = "Fast";
            this.btnFastAnalyze.Id = 40;
            this.btnFastAnalyze.Name = "btnFastAnalyze";
            toolTipItem5.Text = "Scan last known index fragmentation state in Central Repository Database";
            superToolTip5.Items.Add(toolTipItem5);
            this.btnFastAnalyze.SuperTip = superToolTip5;
            this.btnFastAnalyze.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FastAnalyze_Click);
            // 
            // btnDeepAnalyze
            // 
            this.btnDeepAnalyze.Caption = "Deep";
            this.btnDeepAnalyze.Id = 39;
            this.btnDeepAnalyze.Name = "btnDeepAnalyze";
            toolTipItem6.Text = "Scan for current index fragmentation state";
            superToolTip6.Items.Add(toolTipItem6);
            this.btnDeepAnalyze.SuperTip = superToolTip6;
            this.btnDeepAnalyze.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeepAnalyze_Click);
            // 
            // btnReorganize
            // 
            this.btnReorganize.Caption = "Reorganize";
            this.btnReorganize.Id = 6;
            this.btnReorganize.Name = "btnReorganize";
            this.btnReorganize.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem7.Text = "Reorganize selected indexes";
            superToolTip7.Items.Add(toolTipItem7);
            this.btnReorganize.SuperTip = superToolTip7;
            this.btnReorganize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReorganize_ItemClick);
            // 
            // btnRebuild
            // 
            this.btnRebuild.Caption = "Rebuild";
            this.btnRebuild.Id = 7;
            this.btnRebuild.Name = "btnRebuild";
            this.btnRebuild.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem8.Text = "Rebuild selected indexes";
            superToolTip8.Items.Add(toolTipItem8);
            this.btnRebuild.SuperTip = superToolTip8;
            this.btnRebuild.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRebuild_ItemClick);
            // 
            // btnRefreshPolicies
            // 
            this.btnRefreshPolicies.Caption = "Refresh";
            this.btnRefreshPolicies.Id = 8;
            this.btnRefreshPolicies.Name = "btnRefreshPolicies";
            this.btnRefreshPolicies.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem9.Text = "Refresh all policies";
            superToolTip9.Items.Add(toolTipItem9);
            this.btnRefreshPolicies.SuperTip = superToolTip9;
            this.btnRefreshPolicies.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshView_ItemClick);
            // 
            // btnCreatePolicy
            // 
            this.btnCreatePolicy.ActAsDropDown = true;
            this.btnCreatePolicy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnCreatePolicy.Caption = "Create";
            this.btnCreatePolicy.DropDownControl = this.popupMenu2;
            this.btnCreatePolicy.Id = 9;
            this.btnCreatePolicy.Name = "btnCreatePolicy";
            this.btnCreatePolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem10.Text = "Create new policy";
            superToolTip10.Items.Add(toolTipItem10);
            this.btnCreatePolicy.SuperTip = superToolTip10;
            // 
            // popupMenu2
            // 
            this.popupMenu2.ItemLinks.Add(this.btnCreateCustomPolicy);
            this.popupMenu2.ItemLinks.Add(this.menuPolicyTemplates);
            this.popupMenu2.Name = "popupMenu2";
            this.popupMenu2.Ribbon = this.ribbon;
            // 
            // btnCreateCustomPolicy
            // 
            this.btnCreateCustomPolicy.Caption = "Custom";
            this.btnCreateCustomPolicy.Id = 66;
            this.btnCreateCustomPolicy.Name = "btnCreateCustomPolicy";
            this.btnCreateCustomPolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateCustomPolicy_ItemClick);
            // 
            // menuPolicyTemplates
            // 
            this.menuPolicyTemplates.AllowRightClickInMenu = false;
            this.menuPolicyTemplates.Caption = "From template";
            this.menuPolicyTemplates.Id = 34;
            this.menuPolicyTemplates.Name = "menuPolicyTemplates";
            // 
            // btnEditPolicy
            // 
            this.btnEditPolicy.Caption = "Edit";
            this.btnEditPolicy.Id = 10;
            this.btnEditPolicy.Name = "btnEditPolicy";
            this.btnEditPolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem11.Text = "Edit checked policy";
            superToolTip11.Items.Add(toolTipItem11);
            this.btnEditPolicy.SuperTip = superToolTip11;
            this.btnEditPolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditPolicy_ItemClick);
            // 
            // btnDeletePolicy
            // 
            this.btnDeletePolicy.Caption = "Delete";
            this.btnDeletePolicy.Id = 11;
            this.btnDeletePolicy.Name = "btnDeletePolicy";
            this.btnDeletePolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem12.Text = "Delete checked policy";
            superToolTip12.Items.Add(toolTipItem12);
            this.btnDeletePolicy.SuperTip = superToolTip12;
            this.btnDeletePolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeletePolicy_ItemClick);
            // 
            // btnEnablePolicy
            // 
            this.btnEnablePolicy.Caption = "Enable";
            this.btnEnablePolicy.Id = 12;
            this.btnEnablePolicy.Name = "btnEnablePolicy";
            this.btnEnablePolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem13.Text = "Enable checked policy";
            superToolTip13.Items.Add(toolTipItem13);
            this.btnEnablePolicy.SuperTip = superToolTip13;
            this.btnEnablePolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEnablePolicy_ItemClick);
            // 
            // btnDisablePolicy
            // 
            this.btnDisablePolicy.Caption = "Disable";
            this.btnDisablePolicy.Id = 13;
            this.btnDisablePolicy.Name = "btnDisablePolicy";
            this.btnDisablePolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem14.Text = "Disable checked policy";
            superToolTip14.Items.Add(toolTipItem14);
            this.btnDisablePolicy.SuperTip = superToolTip14;
            this.btnDisablePolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDisablePolicy_ItemClick);
            // 
            // btnRunPolicy
            // 
            this.btnRunPolicy.Caption = "Run";
            this.btnRunPolicy.Hint = "Run checked policy immediately";
            this.btnRunPolicy.Id = 14;
            this.btnRunPolicy.Name = "btnRunPolicy";
            this.btnRunPolicy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem15.Text = "Run checked policy";
            superToolTip15.Items.Add(toolTipItem15);
            this.btnRunPolicy.SuperTip = superToolTip15;
            this.btnRunPolicy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRunPolicy_ItemClick);
            // 
            // btnRefreshActivities
            // 
            this.btnRefreshActivities.Caption = "Refresh";
            this.btnRefreshActivities.Id = 15;
            this.btnRefreshActivities.Name = "btnRefreshActivities";
            this.btnRefreshActivities.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem16.Text = "Refresh activities list";
            superToolTip16.Items.Add(toolTipItem16);
            this.btnRefreshActivities.SuperTip = superToolTip16;
            this.btnRefreshActivities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshView_ItemClick);
            // 
            // btnClearActivities
            // 
            this.btnClearActivities.Caption = "Delete";
            this.btnClearActivities.Id = 16;
            this.btnClearActivities.Name = "btnClearActivities";
            this.btnClearActivities.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem17.Text = "Remove selected activities";
            superToolTip17.Items.Add(toolTipItem17);
            this.btnClearActivities.SuperTip = superToolTip17;
            this.btnClearActivities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearActivities_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.ActAsDropDown = true;
            this.btnExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnExport.Caption = "Export";
            this.btnExport.DropDownControl = this.popupMenu1;
            this.btnExport.Id = 17;
            this.btnExport.Name = "btnExport";
            this.btnExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem18.Text = "Export activities list to file";
            superToolTip18.Items.Add(toolTipItem18);
            this.btnExport.SuperTip = superToolTip18;
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.btnExportToCsv);
            this.popupMenu1.ItemLinks.Add(this.btnExportToXml);
            this.popupMenu1.ItemLinks.Add(this.btnExportToHtml);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbon;
            // 
            // btnExportToCsv
            // 
            this.btnExportToCsv.Caption = "CSV";
            this.btnExportToCsv.Id = 24;
            this.btnExportToCsv.Name = "btnExportToCsv";
            this.btnExportToCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportToCsv_ItemClick);
            // 
            // btnExportToXml
            // 
            this.btnExportToXml.Caption = "XML";
            this.btnExportToXml.Id = 25;
            this.btnExportToXml.Name = "btnExportToXml";
            this.btnExportToXml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportToXml_ItemClick);
            // 
            // btnExportToHtml
            // 
            this.btnExportToHtml.Caption = "HTML";
            this.btnExportToHtml.Id = 8;
            this.btnExportToHtml.Name = "btnExportToHtml";
            this.btnExportToHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportToHtml_ItemClick);
            // 
            // biReady
            // 
            this.biReady.Caption = "Ready";
            this.biReady.Id = 19;
            this.biReady.Name = "biReady";
            // 
            // biProgress
            // 
            this.biProgress.Caption = "Refreshing...";
            this.biProgress.Edit = this.repositoryItemMarqueeProgressBar1;
            this.biProgress.EditWidth = 150;
            this.biProgress.Id = 20;
            this.biProgress.Name = "biProgress";
            this.biProgress.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemMarqueeProgressBar1
            // 
            this.repositoryItemMarqueeProgressBar1.Name = "repositoryItemMarqueeProgressBar1";
            // 
            // btnAgentStatus
            // 
            this.btnAgentStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.btnAgentStatus.Caption = "Agent";
            this.btnAgentStatus.Id = 21;
            this.btnAgentStatus.ImageOptions.ImageIndex = 13;
            this.btnAgentStatus.Name = "btnAgentStatus";
            this.btnAgentStatus.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem1.Text = "Agent service";
            superToolTip19.Items.Add(toolTipTitleItem1);
            this.btnAgentStatus.SuperTip = superToolTip19;
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Id = 1;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem19.Text = "Edit application options";
            superToolTip20.Items.Add(toolTipItem19);
            this.btnOptions.SuperTip = superToolTip20;
            this.btnOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOptions_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.ActAsDropDown = true;
            this.barButtonItem1.Id = 13;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Id = 14;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Id = 4;
            this.btnHelp.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.ImageOptions.Image")));
            this.btnHelp.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.ImageOptions.LargeImage")));
            this.btnHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem20.Text = "Show application help page";
            superToolTip21.Items.Add(toolTipItem20);
            this.btnHelp.SuperTip = superToolTip21;
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSendLogs
            // 
            this.btnSendLogs.Caption = "Send logs";
            this.btnSendLogs.Id = 5;
            this.btnSendLogs.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSendLogs.ImageOptions.Image")));
            this.btnSendLogs.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSendLogs.ImageOptions.LargeImage")));
            this.btnSendLogs.Name = "btnSendLogs";
            this.btnSendLogs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem21.Text = "Send application log files to support center";
            superToolTip22.Items.Add(toolTipItem21);
            this.btnSendLogs.SuperTip = superToolTip22;
            // 
            // btnSupportCenter
            // 
            this.btnSupportCenter.Caption = "Support center";
            this.btnSupportCenter.Id = 6;
            this.btnSupportCenter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSupportCenter.ImageOptions.Image")));
            this.btnSupportCenter.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSupportCenter.ImageOptions.LargeImage")));
            this.btnSupportCenter.Name = "btnSupportCenter";
            this.btnSupportCenter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem22.Text = "Go to support center web page";
            superToolTip23.Items.Add(toolTipItem22);
            this.btnSupportCenter.SuperTip = superToolTip23;
            // 
            // btnProductPage
            // 
            this.btnProductPage.Caption = "Product page";
            this.btnProductPage.Id = 7;
            this.btnProductPage.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnProductPage.ImageOptions.Image")));
            this.btnProductPage.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnProductPage.ImageOptions.LargeImage")));
            this.btnProductPage.Name = "btnProductPage";
            this.btnProductPage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem23.Text = "Go to application home page";
            superToolTip24.Items.Add(toolTipItem23);
            this.btnProductPage.SuperTip = superToolTip24;
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Id = 8;
            this.btnAbout.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnAbout.ImageOptions.Image")));
            this.btnAbout.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnAbout.ImageOptions.LargeImage")));
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem24.Text = "Show application details";
            superToolTip25.Items.Add(toolTipItem24);
            this.btnAbout.SuperTip = superToolTip25;
            // 
            // btnContactUs
            // 
            this.btnContactUs.Caption = "Contact us";
            this.btnContactUs.Id = 9;
            this.btnContactUs.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnContactUs.ImageOptions.Image")));
            this.btnContactUs.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnContactUs.ImageOptions.LargeImage")));
            this.btnContactUs.Name = "btnContactUs";
            this.btnContactUs.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem25.Text = "Go to contact us web page";
            superToolTip26.Items.Add(toolTipItem25);
            this.btnContactUs.SuperTip = superToolTip26;
            // 
            // btnActivate
            // 
            this.btnActivate.Caption = "Activate";
            this.btnActivate.Id = 10;
            this.btnActivate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnActivate.ImageOptions.Image")));
            this.btnActivate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnActivate.ImageOptions.LargeImage")));
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem26.Text = "Show server activation center";
            superToolTip27.Items.Add(toolTipItem26);
            this.btnActivate.SuperTip = superToolTip27;
            // 
            // btnGetUpdates
            // 
            this.btnGetUpdates.Caption = "Get updates";
            this.btnGetUpdates.Id = 11;
            this.btnGetUpdates.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnGetUpdates.ImageOptions.Image")));
            this.btnGetUpdates.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnGetUpdates.ImageOptions.LargeImage")));
            this.btnGetUpdates.Name = "btnGetUpdates";
            this.btnGetUpdates.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem27.Text = "Check for application updates";
            superToolTip28.Items.Add(toolTipItem27);
            this.btnGetUpdates.SuperTip = superToolTip28;
            // 
            // barButtonGroup1
            // 
            this.barButtonGroup1.Caption = "barButtonGroup1";
            this.barButtonGroup1.Id = 12;
            this.barButtonGroup1.Name = "barButtonGroup1";
            // 
            // lblTrialExpired
            // 
            this.lblTrialExpired.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.lblTrialExpired.Caption = "Trial period expired";
            this.lblTrialExpired.Id = 15;
            this.lblTrialExpired.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTrialExpired.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Red;
            this.lblTrialExpired.ItemAppearance.Normal.Options.UseFont = true;
            this.lblTrialExpired.ItemAppearance.Normal.Options.UseForeColor = true;
            this.lblTrialExpired.Name = "lblTrialExpired";
            this.lblTrialExpired.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lblTrialExpired.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblTrialExpired_ItemClick);
            // 
            // lblLicenseExpired
            // 
            this.lblLicenseExpired.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.lblLicenseExpired.Caption = "License expired";
            this.lblLicenseExpired.Id = 16;
            this.lblLicenseExpired.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblLicenseExpired.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Red;
            this.lblLicenseExpired.ItemAppearance.Normal.Options.UseFont = true;
            this.lblLicenseExpired.ItemAppearance.Normal.Options.UseForeColor = true;
            this.lblLicenseExpired.Name = "lblLicenseExpired";
            this.lblLicenseExpired.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.lblLicenseExpired.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.lblLicenseExpired_ItemClick);
            // 
            // btnSelectLowFragmentation
            // 
            this.btnSelectLowFragmentation.Caption = "Low";
            this.btnSelectLowFragmentation.Id = 34;
            this.btnSelectLowFragmentation.Name = "btnSelectLowFragmentation";
            // 
            // btnRefreshServersHome
            // 
            this.btnRefreshServersHome.Caption = "Refresh";
            this.btnRefreshServersHome.Id = 35;
            this.btnRefreshServersHome.Name = "btnRefreshServersHome";
            this.btnRefreshServersHome.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem28.Text = "Refresh servers";
            superToolTip29.Items.Add(toolTipItem28);
            this.btnRefreshServersHome.SuperTip = superToolTip29;
            this.btnRefreshServersHome.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshServersHome_ItemClick);
            // 
            // btnDeleteDuplicate
            // 
            this.btnDeleteDuplicate.Caption = "Duplicates";
            this.btnDeleteDuplicate.Id = 45;
            this.btnDeleteDuplicate.Name = "btnDeleteDuplicate";
            this.btnDeleteDuplicate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem29.Text = "Delete duplicate indexes";
            superToolTip30.Items.Add(toolTipItem29);
            this.btnDeleteDuplicate.SuperTip = superToolTip30;
            this.btnDeleteDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteDuplicate_ItemClick);
            // 
            // spedPageNumbers
            // 
            this.spedPageNumbers.Edit = this.repositoryItemSpinEdit1;
            this.spedPageNumbers.EditHeight = 20;
            this.spedPageNumbers.Id = 46;
            this.spedPageNumbers.Name = "spedPageNumbers";
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Id = 47;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Id = 48;
            this.barStaticItem2.Name = "barStaticItem2";
            // 
            // btnRebuildOnline
            // 
            this.btnRebuildOnline.Caption = "Rebuild online";
            this.btnRebuildOnline.Id = 1;
            this.btnRebuildOnline.Name = "btnRebuildOnline";
            this.btnRebuildOnline.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem30.Text = "Rebuild selected indexes online";
            superToolTip31.Items.Add(toolTipItem30);
            this.btnRebuildOnline.SuperTip = superToolTip31;
            this.btnRebuildOnline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRebuildOnline_ItemClick);
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Id = 2;
            this.barStaticItem3.Name = "barStaticItem3";
            // 
            // btnEditServer
            // 
            this.btnEditServer.Caption = "Edit";
            this.btnEditServer.Id = 3;
            this.btnEditServer.Name = "btnEditServer";
            this.btnEditServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem31.Text = "Edit selected server";
            superToolTip32.Items.Add(toolTipItem31);
            this.btnEditServer.SuperTip = superToolTip32;
            this.btnEditServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditServer_ItemClick);
            // 
            // btnEmailConfiguration
            // 
            this.btnEmailConfiguration.Caption = "Email";
            this.btnEmailConfiguration.Id = 4;
            this.btnEmailConfiguration.Name = "btnEmailConfiguration";
            this.btnEmailConfiguration.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem32.Text = "Edit email configuration";
            superToolTip33.Items.Add(toolTipItem32);
            this.btnEmailConfiguration.SuperTip = superToolTip33;
            this.btnEmailConfiguration.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEmailConfiguration_ItemClick);
            // 
            // btnCentralRepository
            // 
            this.btnCentralRepository.Caption = "Repository";
            this.btnCentralRepository.Id = 5;
            this.btnCentralRepository.Name = "btnCentralRepository";
            this.btnCentralRepository.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem33.Text = "Edit central repository connection";
            superToolTip34.Items.Add(toolTipItem33);
            this.btnCentralRepository.SuperTip = superToolTip34;
            this.btnCentralRepository.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCentralRepository_ItemClick);
            // 
            // btnRepositoryStatus
            // 
            this.btnRepositoryStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.btnRepositoryStatus.Caption = "Repository";
            this.btnRepositoryStatus.Id = 6;
            this.btnRepositoryStatus.ImageOptions.ImageIndex = 11;
            this.btnRepositoryStatus.Name = "btnRepositoryStatus";
            this.btnRepositoryStatus.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem2.Text = "Repository status";
            superToolTip35.Items.Add(toolTipTitleItem2);
            this.btnRepositoryStatus.SuperTip = superToolTip35;
            // 
            // barServerCount
            // 
            this.barServerCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barServerCount.Id = 7;
            this.barServerCount.ImageOptions.ImageIndex = 18;
            this.barServerCount.Name = "barServerCount";
            this.barServerCount.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem34.Text = "Number of registered servers";
            superToolTip36.Items.Add(toolTipItem34);
            this.barServerCount.SuperTip = superToolTip36;
            // 
            // btnDeleteAlert
            // 
            this.btnDeleteAlert.Caption = "Delete";
            this.btnDeleteAlert.Id = 9;
            this.btnDeleteAlert.Name = "btnDeleteAlert";
            this.btnDeleteAlert.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem35.Text = "Remove selected alerts";
            superToolTip37.Items.Add(toolTipItem35);
            this.btnDeleteAlert.SuperTip = superToolTip37;
            this.btnDeleteAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteAlert_ItemClick);
            // 
            // btnExportAlert
            // 
            this.btnExportAlert.ActAsDropDown = true;
            this.btnExportAlert.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnExportAlert.Caption = "Export";
            this.btnExportAlert.DropDownControl = this.popupMenuAlert;
            this.btnExportAlert.Id = 13;
            this.btnExportAlert.Name = "btnExportAlert";
            this.btnExportAlert.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem36.Text = "Export alerts list to file";
            superToolTip38.Items.Add(toolTipItem36);
            this.btnExportAlert.SuperTip = superToolTip38;
            // 
            // popupMenuAlert
            // 
            this.popupMenuAlert.ItemLinks.Add(this.btnExportCSVAlert);
            this.popupMenuAlert.ItemLinks.Add(this.btnExportTXTAlert);
            this.popupMenuAlert.ItemLinks.Add(this.btnExportXMLAlert);
            this.popupMenuAlert.Name = "popupMenuAlert";
            this.popupMenuAlert.Ribbon = this.ribbon;
            // 
            // btnExportCSVAlert
            // 
            this.btnExportCSVAlert.Caption = "CSV";
            this.btnExportCSVAlert.Id = 1;
            this.btnExportCSVAlert.Name = "btnExportCSVAlert";
            this.btnExportCSVAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportCSVAlert_ItemClick);
            // 
            // btnExportTXTAlert
            // 
            this.btnExportTXTAlert.Caption = "HTML";
            this.btnExportTXTAlert.Id = 3;
            this.btnExportTXTAlert.Name = "btnExportTXTAlert";
            this.btnExportTXTAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportTXTAlert_ItemClick);
            // 
            // btnExportXMLAlert
            // 
            this.btnExportXMLAlert.Caption = "XML";
            this.btnExportXMLAlert.Id = 2;
            this.btnExportXMLAlert.Name = "btnExportXMLAlert";
            this.btnExportXMLAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportXMLAlert_ItemClick);
            // 
            // btnRefreshAlert
            // 
            this.btnRefreshAlert.Caption = "Refresh";
            this.btnRefreshAlert.Id = 14;
            this.btnRefreshAlert.Name = "btnRefreshAlert";
            this.btnRefreshAlert.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem37.Text = "Refresh alerts list";
            superToolTip39.Items.Add(toolTipItem37);
            this.btnRefreshAlert.SuperTip = superToolTip39;
            this.btnRefreshAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshAlert_ItemClick);
            // 
            // chkAlertInfo
            // 
            this.chkAlertInfo.BindableChecked = true;
            this.chkAlertInfo.Caption = "Info";
            this.chkAlertInfo.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertInfo.Checked = true;
            this.chkAlertInfo.Id = 15;
            this.chkAlertInfo.Name = "chkAlertInfo";
            this.chkAlertInfo.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // chkAlertWarning
            // 
            this.chkAlertWarning.BindableChecked = true;
            this.chkAlertWarning.Caption = "Warning";
            this.chkAlertWarning.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertWarning.Checked = true;
            this.chkAlertWarning.Id = 16;
            this.chkAlertWarning.Name = "chkAlertWarning";
            this.chkAlertWarning.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // chkAlertError
            // 
            this.chkAlertError.BindableChecked = true;
            this.chkAlertError.Caption = "Error";
            this.chkAlertError.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertError.Checked = true;
            this.chkAlertError.Id = 17;
            this.chkAlertError.Name = "chkAlertError";
            this.chkAlertError.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // chkAlertFatal
            // 
            this.chkAlertFatal.BindableChecked = true;
            this.chkAlertFatal.Caption = "Fatal";
            this.chkAlertFatal.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertFatal.Checked = true;
            this.chkAlertFatal.Id = 18;
            this.chkAlertFatal.Name = "chkAlertFatal";
            this.chkAlertFatal.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Id = 19;
            this.barStaticItem4.Name = "barStaticItem4";
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Id = 20;
            this.barStaticItem5.Name = "barStaticItem5";
            // 
            // barDatabaseCount
            // 
            this.barDatabaseCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.barDatabaseCount.Id = 21;
            this.barDatabaseCount.ImageOptions.ImageIndex = 16;
            this.barDatabaseCount.Name = "barDatabaseCount";
            this.barDatabaseCount.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem38.Text = "Number of registered databases";
            superToolTip40.Items.Add(toolTipItem38);
            this.barDatabaseCount.SuperTip = superToolTip40;
            // 
            // chkScanModeLimited
            // 
            this.chkScanModeLimited.BindableChecked = true;
            this.chkScanModeLimited.Caption = "Limited";
            this.chkScanModeLimited.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkScanModeLimited.Checked = true;
            this.chkScanModeLimited.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
            this.chkScanModeLimited.GroupIndex = 1;
            this.chkScanModeLimited.Hint = "Only the pages above leaf level of an index get scanned";
            this.chkScanModeLimited.Id = 5;
            this.chkScanModeLimited.Name = "chkScanModeLimited";
            this.chkScanModeLimited.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem1_CheckedChanged_1);
            // 
            // chkScanModeSampled
            // 
            this.chkScanModeSampled.Caption = "Sampled";
            this.chkScanModeSampled.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkScanModeSampled.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
            this.chkScanModeSampled.GroupIndex = 1;
            this.chkScanModeSampled.Hint = "Only 1% of all pages in an index or a heap get scanned";
            this.chkScanModeSampled.Id = 6;
            this.chkScanModeSampled.Name = "chkScanModeSampled";
            this.chkScanModeSampled.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem2_CheckedChanged_1);
            // 
            // chkScanModeDetailed
            // 
            this.chkScanModeDetailed.Caption = "Detailed";
            this.chkScanModeDetailed.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkScanModeDetailed.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
            this.chkScanModeDetailed.GroupIndex = 1;
            this.chkScanModeDetailed.Hint = "All pages are scanned and included in statistics";
            this.chkScanModeDetailed.Id = 7;
            this.chkScanModeDetailed.Name = "chkScanModeDetailed";
            this.chkScanModeDetailed.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem3_CheckedChanged_2);
            // 
            // btnCancelActivities
            // 
            this.btnCancelActivities.Caption = "Cancel";
            this.btnCancelActivities.Id = 9;
            this.btnCancelActivities.Name = "btnCancelActivities";
            this.btnCancelActivities.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem39.Text = "Cancel pending jobs";
            superToolTip41.Items.Add(toolTipItem39);
            this.btnCancelActivities.SuperTip = superToolTip41;
            this.btnCancelActivities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCancel_ItemClick);
            // 
            // chk_SuccessActivity
            // 
            this.chk_SuccessActivity.BindableChecked = true;
            this.chk_SuccessActivity.Caption = "Succeeded";
            this.chk_SuccessActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_SuccessActivity.Checked = true;
            this.chk_SuccessActivity.Id = 10;
            this.chk_SuccessActivity.Name = "chk_SuccessActivity";
            this.chk_SuccessActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityResult.Success;
            this.chk_SuccessActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_WarningActivity
            // 
            this.chk_WarningActivity.BindableChecked = true;
            this.chk_WarningActivity.Caption = "Warning";
            this.chk_WarningActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_WarningActivity.Checked = true;
            this.chk_WarningActivity.Id = 11;
            this.chk_WarningActivity.Name = "chk_WarningActivity";
            this.chk_WarningActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityResult.Warning;
            this.chk_WarningActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_FailedActivity
            // 
            this.chk_FailedActivity.BindableChecked = true;
            this.chk_FailedActivity.Caption = "Failed";
            this.chk_FailedActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_FailedActivity.Checked = true;
            this.chk_FailedActivity.Id = 12;
            this.chk_FailedActivity.Name = "chk_FailedActivity";
            this.chk_FailedActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityResult.Failure;
            this.chk_FailedActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_AnalyzeActivity
            // 
            this.chk_AnalyzeActivity.BindableChecked = true;
            this.chk_AnalyzeActivity.Caption = "Analyze";
            this.chk_AnalyzeActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_AnalyzeActivity.Checked = true;
            this.chk_AnalyzeActivity.Id = 13;
            this.chk_AnalyzeActivity.Name = "chk_AnalyzeActivity";
            this.chk_AnalyzeActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityAction.IndexAnalyze;
            this.chk_AnalyzeActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_ReorganizeActivity
            // 
            this.chk_ReorganizeActivity.BindableChecked = true;
            this.chk_ReorganizeActivity.Caption = "Reorganize";
            this.chk_ReorganizeActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_ReorganizeActivity.Checked = true;
            this.chk_ReorganizeActivity.Id = 14;
            this.chk_ReorganizeActivity.Name = "chk_ReorganizeActivity";
            this.chk_ReorganizeActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityAction.IndexReorganize;
            this.chk_ReorganizeActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_RebuildActivity
            // 
            this.chk_RebuildActivity.BindableChecked = true;
            this.chk_RebuildActivity.Caption = "Rebuild";
            this.chk_RebuildActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_RebuildActivity.Checked = true;
            this.chk_RebuildActivity.Id = 15;
            this.chk_RebuildActivity.Name = "chk_RebuildActivity";
            this.chk_RebuildActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityAction.IndexRebuild;
            this.chk_RebuildActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_RebuildOnlineActivity
            // 
            this.chk_RebuildOnlineActivity.BindableChecked = true;
            this.chk_RebuildOnlineActivity.Caption = "Rebuild online";
            this.chk_RebuildOnlineActivity.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_RebuildOnlineActivity.Checked = true;
            this.chk_RebuildOnlineActivity.Id = 16;
            this.chk_RebuildOnlineActivity.Name = "chk_RebuildOnlineActivity";
            this.chk_RebuildOnlineActivity.Tag = SelsaRen.Defrag.Shared.Data.ActivityAction.IndexRebuildOnline;
            this.chk_RebuildOnlineActivity.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_ManualActivityInit
            // 
            this.chk_ManualActivityInit.BindableChecked = true;
            this.chk_ManualActivityInit.Caption = "Manually initialized";
            this.chk_ManualActivityInit.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_ManualActivityInit.Checked = true;
            this.chk_ManualActivityInit.Id = 17;
            this.chk_ManualActivityInit.Name = "chk_ManualActivityInit";
            this.chk_ManualActivityInit.Tag = SelsaRen.Defrag.Shared.Data.ActivityInitiator.Manual;
            this.chk_ManualActivityInit.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // chk_PolicyActivityInit
            // 
            this.chk_PolicyActivityInit.BindableChecked = true;
            this.chk_PolicyActivityInit.Caption = "Policy initialized";
            this.chk_PolicyActivityInit.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chk_PolicyActivityInit.Checked = true;
            this.chk_PolicyActivityInit.Id = 18;
            this.chk_PolicyActivityInit.Name = "chk_PolicyActivityInit";
            this.chk_PolicyActivityInit.Tag = SelsaRen.Defrag.Shared.Data.ActivityInitiator.Policy;
            this.chk_PolicyActivityInit.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.FilterActivity_CheckedChanged);
            // 
            // barEditItemAlertFromTime
            // 
            this.barEditItemAlertFromTime.Caption = "From";
            this.barEditItemAlertFromTime.Edit = this.repositoryItemDateEdit1;
            this.barEditItemAlertFromTime.EditWidth = 150;
            this.barEditItemAlertFromTime.Id = 19;
            this.barEditItemAlertFromTime.Name = "barEditItemAlertFromTime";
            this.barEditItemAlertFromTime.EditValueChanged += new System.EventHandler(this.chkAlertFilterChanged);
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "G";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "G";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit1.DrawItem += new DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler(this.repositoryItemDateEdit1_DrawItem);
            this.repositoryItemDateEdit1.TodayClick += new System.EventHandler(this.repositoryItemDateEdit1_TodayClick_1);
            this.repositoryItemDateEdit1.Popup += new System.EventHandler(this.repositoryItemDateEdit1_Popup);
            // 
            // barEditItemAlertToTime
            // 
            this.barEditItemAlertToTime.Caption = "To";
            this.barEditItemAlertToTime.Edit = this.repositoryItemDateEdit2;
            this.barEditItemAlertToTime.EditWidth = 150;
            this.barEditItemAlertToTime.Id = 20;
            this.barEditItemAlertToTime.Name = "barEditItemAlertToTime";
            this.barEditItemAlertToTime.EditValueChanged += new System.EventHandler(this.chkAlertFilterChanged);
            // 
            // repositoryItemDateEdit2
            // 
            this.repositoryItemDateEdit2.AutoHeight = false;
            this.repositoryItemDateEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit2.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit2.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.repositoryItemDateEdit2.DisplayFormat.FormatString = "G";
            this.repositoryItemDateEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit2.EditFormat.FormatString = "G";
            this.repositoryItemDateEdit2.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit2.Name = "repositoryItemDateEdit2";
            this.repositoryItemDateEdit2.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit2.DrawItem += new DevExpress.XtraEditors.Calendar.CustomDrawDayNumberCellEventHandler(this.repositoryItemDateEdit2_DrawItem);
            this.repositoryItemDateEdit2.TodayClick += new System.EventHandler(this.repositoryItemDateEdit2_TodayClick_1);
            this.repositoryItemDateEdit2.Popup += new System.EventHandler(this.repositoryItemDateEdit2_Popup);
            // 
            // btnExportReport
            // 
            this.btnExportReport.ActAsDropDown = true;
            this.btnExportReport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnExportReport.Caption = "Export";
            this.btnExportReport.DropDownControl = this.popupMenuReports;
            this.btnExportReport.Id = 24;
            this.btnExportReport.Name = "btnExportReport";
            this.btnExportReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem40.Text = "Export report to file";
            superToolTip42.Items.Add(toolTipItem40);
            this.btnExportReport.SuperTip = superToolTip42;
            // 
            // popupMenuReports
            // 
            this.popupMenuReports.ItemLinks.Add(this.btnExportReportPDF);
            this.popupMenuReports.ItemLinks.Add(this.btnExportReportIMG);
            this.popupMenuReports.ItemLinks.Add(this.btnExportReportHTML);
            this.popupMenuReports.ItemLinks.Add(this.btnExportReportCSV);
            this.popupMenuReports.ItemLinks.Add(this.btnExportReportXML);
            this.popupMenuReports.Name = "popupMenuReports";
            this.popupMenuReports.Ribbon = this.ribbon;
            // 
            // btnExportReportPDF
            // 
            this.btnExportReportPDF.Caption = "PDF";
            this.btnExportReportPDF.Id = 29;
            this.btnExportReportPDF.Name = "btnExportReportPDF";
            this.btnExportReportPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportPDF_ItemClick);
            // 
            // btnExportReportIMG
            // 
            this.btnExportReportIMG.Caption = "IMG";
            this.btnExportReportIMG.Id = 30;
            this.btnExportReportIMG.Name = "btnExportReportIMG";
            this.btnExportReportIMG.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportIMG_ItemClick);
            // 
            // btnExportReportHTML
            // 
            this.btnExportReportHTML.Caption = "HTML";
            this.btnExportReportHTML.Id = 31;
            this.btnExportReportHTML.Name = "btnExportReportHTML";
            this.btnExportReportHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportHTML_ItemClick);
            // 
            // btnExportReportCSV
            // 
            this.btnExportReportCSV.Caption = "CSV";
            this.btnExportReportCSV.Id = 61;
            this.btnExportReportCSV.Name = "btnExportReportCSV";
            this.btnExportReportCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportCSV_ItemClick);
            // 
            // btnExportReportXML
            // 
            this.btnExportReportXML.Caption = "XML";
            this.btnExportReportXML.Id = 62;
            this.btnExportReportXML.Name = "btnExportReportXML";
            this.btnExportReportXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportXML_ItemClick);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "barButtonItem4";
            this.barButtonItem4.Id = 25;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // btnRefreshReport
            // 
            this.btnRefreshReport.Caption = "Refresh";
            this.btnRefreshReport.Id = 26;
            this.btnRefreshReport.Name = "btnRefreshReport";
            this.btnRefreshReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem41.Text = "Refresh all reports";
            superToolTip43.Items.Add(toolTipItem41);
            this.btnRefreshReport.SuperTip = superToolTip43;
            this.btnRefreshReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshReport_ItemClick);
            // 
            // barEditItemReportFrom
            // 
            this.barEditItemReportFrom.Caption = "From";
            this.barEditItemReportFrom.Edit = this.repositoryItemDateEdit3;
            this.barEditItemReportFrom.EditWidth = 150;
            this.barEditItemReportFrom.Id = 27;
            this.barEditItemReportFrom.Name = "barEditItemReportFrom";
            // 
            // repositoryItemDateEdit3
            // 
            this.repositoryItemDateEdit3.AutoHeight = false;
            this.repositoryItemDateEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit3.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit3.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit3.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.repositoryItemDateEdit3.DisplayFormat.FormatString = "G";
            this.repositoryItemDateEdit3.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit3.EditFormat.FormatString = "G";
            this.repositoryItemDateEdit3.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit3.Name = "repositoryItemDateEdit3";
            this.repositoryItemDateEdit3.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit3.TodayClick += new System.EventHandler(this.repositoryItemDateEdit3_TodayClick_1);
            this.repositoryItemDateEdit3.Popup += new System.EventHandler(this.repositoryItemDateEdit3_Popup);
            // 
            // barEditItemReportTo
            // 
            this.barEditItemReportTo.Caption = "To";
            this.barEditItemReportTo.Edit = this.repositoryItemDateEdit4;
            this.barEditItemReportTo.EditWidth = 150;
            this.barEditItemReportTo.Id = 28;
            this.barEditItemReportTo.Name = "barEditItemReportTo";
            // 
            // repositoryItemDateEdit4
            // 
            this.repositoryItemDateEdit4.AutoHeight = false;
            this.repositoryItemDateEdit4.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit4.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit4.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit4.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.repositoryItemDateEdit4.DisplayFormat.FormatString = "G";
            this.repositoryItemDateEdit4.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit4.EditFormat.FormatString = "G";
            this.repositoryItemDateEdit4.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit4.Name = "repositoryItemDateEdit4";
            this.repositoryItemDateEdit4.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.repositoryItemDateEdit4.TodayClick += new System.EventHandler(this.repositoryItemDateEdit4_TodayClick_1);
            this.repositoryItemDateEdit4.Popup += new System.EventHandler(this.repositoryItemDateEdit4_Popup);
            // 
            // btn_PolicyTemplates
            // 
            this.btn_PolicyTemplates.Caption = "Templates";
            this.btn_PolicyTemplates.Id = 33;
            this.btn_PolicyTemplates.Name = "btn_PolicyTemplates";
            this.btn_PolicyTemplates.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem42.Text = "Manage policy templates";
            superToolTip44.Items.Add(toolTipItem42);
            this.btn_PolicyTemplates.SuperTip = superToolTip44;
            this.btn_PolicyTemplates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_PolicyTemplates_ItemClick_1);
            // 
            // btnServerReport
            // 
            this.btnServerReport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnServerReport.Caption = "Server";
            this.btnServerReport.Id = 37;
            this.btnServerReport.Name = "btnServerReport";
            this.btnServerReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem43.Text = "Show server report";
            superToolTip45.Items.Add(toolTipItem43);
            this.btnServerReport.SuperTip = superToolTip45;
            this.btnServerReport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnServerReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnServerReport_ItemClick);
            // 
            // btnTotal
            // 
            this.btnTotal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnTotal.Caption = "Total";
            this.btnTotal.Id = 41;
            this.btnTotal.Name = "btnTotal";
            this.btnTotal.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem44.Text = "Show total report";
            superToolTip46.Items.Add(toolTipItem44);
            this.btnTotal.SuperTip = superToolTip46;
            this.btnTotal.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTotal_ItemClick);
            // 
            // btnStatistics
            // 
            this.btnStatistics.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnStatistics.Caption = "Statistics";
            this.btnStatistics.Id = 42;
            this.btnStatistics.Name = "btnStatistics";
            this.btnStatistics.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem45.Text = "Show statistics report";
            superToolTip47.Items.Add(toolTipItem45);
            this.btnStatistics.SuperTip = superToolTip47;
            this.btnStatistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStatistics_ItemClick);
            // 
            // btnTop10
            // 
            this.btnTop10.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnTop10.Caption = "Top 10";
            this.btnTop10.Id = 43;
            this.btnTop10.Name = "btnTop10";
            this.btnTop10.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            toolTipItem46.Text = "Show top 10 report";
            superToolTip48.Items.Add(toolTipItem46);
            this.btnTop10.SuperTip = superToolTip48;
            this.btnTop10.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTop10_ItemClick);
            // 
            // chkServerHigh
            // 
            this.chkServerHigh.BindableChecked = true;
            this.chkServerHigh.Caption = "High";
            this.chkServerHigh.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkServerHigh.Checked = true;
            this.chkServerHigh.Hint = "Show indexes with fragmentation of 30% and higher";
            this.chkServerHigh.Id = 44;
            this.chkServerHigh.Name = "chkServerHigh";
            this.chkServerHigh.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkServerHigh_CheckedChanged);
            // 
            // chkServerMedium
            // 
            this.chkServerMedium.Caption = "Medium";
            this.chkServerMedium.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkServerMedium.Hint = "Show indexes with fragmentation ranging from 10% to 30%";
            this.chkServerMedium.Id = 45;
            this.chkServerMedium.Name = "chkServerMedium";
            this.chkServerMedium.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkServerMedium_CheckedChanged);
            // 
            // chkServerLow
            // 
            this.chkServerLow.Caption = "Low";
            this.chkServerLow.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkServerLow.Hint = " Show indexes with fragmentation lower then 10%";
            this.chkServerLow.Id = 46;
            this.chkServerLow.Name = "chkServerLow";
            this.chkServerLow.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkServerLow_CheckedChanged);
            // 
            // chkFragLevel
            // 
            this.chkFragLevel.BindableChecked = true;
            this.chkFragLevel.Caption = "Fragmentation level";
            this.chkFragLevel.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkFragLevel.Checked = true;
            this.chkFragLevel.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
            this.chkFragLevel.GroupIndex = 2;
            this.chkFragLevel.Hint = "Show indexes with high, medium or low fragmentation";
            this.chkFragLevel.Id = 47;
            this.chkFragLevel.Name = "chkFragLevel";
            this.chkFragLevel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkFragLevel_CheckedChanged);
            // 
            // chkThreshold
            // 
            this.chkThreshold.Caption = "Fragmentation threshold";
            this.chkThreshold.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkThreshold.CheckStyle = DevExpress.XtraBars.BarCheckStyles.Radio;
            this.chkThreshold.GroupIndex = 2;
            this.chkThreshold.Hint = "Only show indexes with fragmentation above specified value";
            this.chkThreshold.Id = 48;
            this.chkThreshold.Name = "chkThreshold";
            this.chkThreshold.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkThreshold_CheckedChanged);
            // 
            // barStaticItem6
            // 
            this.barStaticItem6.Id = 49;
            this.barStaticItem6.Name = "barStaticItem6";
            // 
            // chkHighFrag
            // 
            this.chkHighFrag.BindableChecked = true;
            this.chkHighFrag.Caption = "High";
            this.chkHighFrag.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkHighFrag.Checked = true;
            this.chkHighFrag.Hint = "Show indexes with fragmentation of 30% and higher";
            this.chkHighFrag.Id = 50;
            this.chkHighFrag.Name = "chkHighFrag";
            this.chkHighFrag.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkHighFrag_CheckedChanged);
            // 
            // chkMedFrag
            // 
            this.chkMedFrag.BindableChecked = true;
            this.chkMedFrag.Caption = "Medium";
            this.chkMedFrag.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkMedFrag.Checked = true;
            this.chkMedFrag.Hint = "Show indexes with fragmentation ranging from 10% to 30%";
            this.chkMedFrag.Id = 51;
            this.chkMedFrag.Name = "chkMedFrag";
            this.chkMedFrag.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkMedFrag_CheckedChanged);
            // 
            // chkLowFrag
            // 
            this.chkLowFrag.BindableChecked = true;
            this.chkLowFrag.Caption = "Low";
            this.chkLowFrag.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkLowFrag.Checked = true;
            this.chkLowFrag.Hint = "Show indexes with fragmentation lower then 10%";
            this.chkLowFrag.Id = 52;
            this.chkLowFrag.Name = "chkLowFrag";
            this.chkLowFrag.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkLowFrag_CheckedChanged);
            // 
            // txtThreshold1
            // 
            this.txtThreshold1.Id = 53;
            this.txtThreshold1.Name = "txtThreshold1";
            this.txtThreshold1.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // nupThreshold
            // 
            this.nupThreshold.Edit = this.repositoryItemSpinEdit2;
            this.nupThreshold.EditValue = "0";
            this.nupThreshold.Id = 54;
            this.nupThreshold.Name = "nupThreshold";
            this.nupThreshold.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemSpinEdit2
            // 
            this.repositoryItemSpinEdit2.AutoHeight = false;
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit2.EditValueChangedDelay = 500;
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit2.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            this.repositoryItemSpinEdit2.ValueChanged += new System.EventHandler(this.repositoryItemSpinEdit2_ValueChanged);
            // 
            // txtThreshold2
            // 
            this.txtThreshold2.Id = 55;
            this.txtThreshold2.Name = "txtThreshold2";
            this.txtThreshold2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnExportOptions
            // 
            this.btnExportOptions.Caption = "Options";
            this.btnExportOptions.Id = 56;
            this.btnExportOptions.Name = "btnExportOptions";
            this.btnExportOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem47.Text = "Edit export options";
            superToolTip49.Items.Add(toolTipItem47);
            this.btnExportOptions.SuperTip = superToolTip49;
            this.btnExportOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportOptions_ItemClick);
            // 
            // chkAlertCancel
            // 
            this.chkAlertCancel.BindableChecked = true;
            this.chkAlertCancel.Caption = "Cancelled";
            this.chkAlertCancel.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertCancel.Checked = true;
            this.chkAlertCancel.Id = 57;
            this.chkAlertCancel.Name = "chkAlertCancel";
            this.chkAlertCancel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // chkAlertExpired
            // 
            this.chkAlertExpired.BindableChecked = true;
            this.chkAlertExpired.Caption = "Expired";
            this.chkAlertExpired.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeCaption;
            this.chkAlertExpired.Checked = true;
            this.chkAlertExpired.Id = 59;
            this.chkAlertExpired.Name = "chkAlertExpired";
            this.chkAlertExpired.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkAlertFilterChanged);
            // 
            // btnAllRegisteredObjects
            // 
            this.btnAllRegisteredObjects.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAllRegisteredObjects.Caption = "Server objects";
            this.btnAllRegisteredObjects.Id = 60;
            this.btnAllRegisteredObjects.Name = "btnAllRegisteredObjects";
            this.btnAllRegisteredObjects.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem48.Text = "Server objects";
            superToolTip50.Items.Add(toolTipItem48);
            this.btnAllRegisteredObjects.SuperTip = superToolTip50;
            this.btnAllRegisteredObjects.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAllRegisteredObjects_ItemClick);
            // 
            // btnFillFactor
            // 
            this.btnFillFactor.Caption = "Fill factor";
            this.btnFillFactor.Id = 63;
            this.btnFillFactor.Name = "btnFillFactor";
            this.btnFillFactor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem49.Text = "Fill factor";
            superToolTip51.Items.Add(toolTipItem49);
            this.btnFillFactor.SuperTip = superToolTip51;
            this.btnFillFactor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFillFactor_ItemClick);
            // 
            // btnPauseActivities
            // 
            this.btnPauseActivities.Caption = "Pause";
            this.btnPauseActivities.Id = 64;
            this.btnPauseActivities.Name = "btnPauseActivities";
            this.btnPauseActivities.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem50.Text = "Pause";
            superToolTip52.Items.Add(toolTipItem50);
            this.btnPauseActivities.SuperTip = superToolTip52;
            this.btnPauseActivities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPauseActivities_ItemClick);
            // 
            // btnResumeActivities
            // 
            this.btnResumeActivities.Caption = "Resume";
            this.btnResumeActivities.Id = 65;
            this.btnResumeActivities.Name = "btnResumeActivities";
            this.btnResumeActivities.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            toolTipItem51.Text = "Resume";
            superToolTip53.Items.Add(toolTipItem51);
            this.btnResumeActivities.SuperTip = superToolTip53;
            this.btnResumeActivities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnResumeActivities_ItemClick);
            // 
            // labelRowSelected
            // 
            this.labelRowSelected.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.labelRowSelected.Caption = "Selected: 0";
            this.labelRowSelected.Id = 68;
            this.labelRowSelected.Name = "labelRowSelected";
            // 
            // labelRowChecked
            // 
            this.labelRowChecked.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.labelRowChecked.Caption = "Checked: 0";
            this.labelRowChecked.Id = 69;
            this.labelRowChecked.Name = "labelRowChecked";
            // 
            // ribbonMiniToolbar1
            // 
            this.ribbonMiniToolbar1.AllowToolTips = false;
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup1.ItemLinks.Add(this.btnAddServer);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnEditServer);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnRemoveServer);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnRefreshServersHome);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Servers";
            // 
            // rpFragmentation
            // 
            this.rpFragmentation.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3,
            this.ribbonPageGroup20,
            this.ribbonPageGroup2,
            this.ribbonPageGroup19,
            this.ribbonPageGroup17,
            this.ribbonPageGroup18});
            this.rpFragmentation.Name = "rpFragmentation";
            this.rpFragmentation.Text = global::SelsaRen.Defrag.UI.Properties.Resources.Fragmentation;
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup3.ItemLinks.Add(this.btnAnalyze);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnReorganize);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnRebuild);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnRebuildOnline);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnDeleteDuplicate);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnFillFactor);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup3.Text = global::SelsaRen.Defrag.UI.Properties.Resources.Index;
            // 
            // ribbonPageGroup20
            // 
            this.ribbonPageGroup20.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup20.ItemLinks.Add(this.btnResumeActivities);
            this.ribbonPageGroup20.ItemLinks.Add(this.btnPauseActivities);
            this.ribbonPageGroup20.ItemLinks.Add(this.btnCancelActivities);
            this.ribbonPageGroup20.Name = "ribbonPageGroup20";
            this.ribbonPageGroup20.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup20.Text = "Jobs";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.AllowTextClipping = false;
            this.ribbonPageGroup2.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup2.ItemLinks.Add(this.btnRefreshFragmentation);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup2.Text = "View";
            // 
            // ribbonPageGroup19
            // 
            this.ribbonPageGroup19.AllowTextClipping = false;
            this.ribbonPageGroup19.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup19.ItemLinks.Add(this.chkScanModeLimited);
            this.ribbonPageGroup19.ItemLinks.Add(this.chkScanModeSampled);
            this.ribbonPageGroup19.ItemLinks.Add(this.chkScanModeDetailed);
            this.ribbonPageGroup19.Name = "ribbonPageGroup19";
            this.ribbonPageGroup19.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup19.Text = "Scan mode";
            // 
            // ribbonPageGroup17
            // 
            this.ribbonPageGroup17.AllowTextClipping = false;
            this.ribbonPageGroup17.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup17.ItemLinks.Add(this.chkFragLevel);
            this.ribbonPageGroup17.ItemLinks.Add(this.chkThreshold);
            this.ribbonPageGroup17.ItemLinks.Add(this.barStaticItem6);
            this.ribbonPageGroup17.ItemLinks.Add(this.chkHighFrag);
            this.ribbonPageGroup17.ItemLinks.Add(this.chkMedFrag);
            this.ribbonPageGroup17.ItemLinks.Add(this.chkLowFrag);
            this.ribbonPageGroup17.ItemLinks.Add(this.txtThreshold1);
            this.ribbonPageGroup17.ItemLinks.Add(this.nupThreshold);
            this.ribbonPageGroup17.ItemLinks.Add(this.txtThreshold2);
            this.ribbonPageGroup17.Name = "ribbonPageGroup17";
            this.ribbonPageGroup17.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup17.Text = "Grid filters";
            // 
            // ribbonPageGroup18
            // 
            this.ribbonPageGroup18.AllowTextClipping = false;
            this.ribbonPageGroup18.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup18.ItemLinks.Add(this.chkServerHigh);
            this.ribbonPageGroup18.ItemLinks.Add(this.chkServerMedium);
            this.ribbonPageGroup18.ItemLinks.Add(this.chkServerLow);
            this.ribbonPageGroup18.Name = "ribbonPageGroup18";
            this.ribbonPageGroup18.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            this.ribbonPageGroup18.Text = "Treeview filter";
            // 
            // rbPolices
            // 
            this.rbPolices.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup5,
            this.ribbonPageGroup4});
            this.rbPolices.Name = "rbPolices";
            this.rbPolices.Text = "Policies";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup5.ItemLinks.Add(this.btnCreatePolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnEditPolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnDeletePolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnEnablePolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnDisablePolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btnRunPolicy);
            this.ribbonPageGroup5.ItemLinks.Add(this.btn_PolicyTemplates);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Policy";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup4.ItemLinks.Add(this.btnRefreshPolicies);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "View";
            // 
            // rbActivities
            // 
            this.rbActivities.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup6,
            this.ribbonPageGroup8,
            this.ribbonPageGroup13});
            this.rbActivities.Name = "rbActivities";
            this.rbActivities.Text = "Activities";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup6.ItemLinks.Add(this.btnClearActivities);
            this.ribbonPageGroup6.ItemLinks.Add(this.btnExport);
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "Data";
            // 
            // ribbonPageGroup8
            // 
            this.ribbonPageGroup8.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup8.ItemLinks.Add(this.btnRefreshActivities);
            this.ribbonPageGroup8.Name = "ribbonPageGroup8";
            this.ribbonPageGroup8.Text = "View";
            // 
            // ribbonPageGroup13
            // 
            this.ribbonPageGroup13.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_SuccessActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_WarningActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_FailedActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_AnalyzeActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_ReorganizeActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_RebuildActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_RebuildOnlineActivity);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_PolicyActivityInit);
            this.ribbonPageGroup13.ItemLinks.Add(this.chk_ManualActivityInit);
            this.ribbonPageGroup13.Name = "ribbonPageGroup13";
            this.ribbonPageGroup13.Text = "Filters";
            // 
            // rbAlerts
            // 
            this.rbAlerts.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup9,
            this.ribbonPageGroup10,
            this.ribbonPageGroup11});
            this.rbAlerts.Name = "rbAlerts";
            this.rbAlerts.Text = "Alerts";
            // 
            // ribbonPageGroup9
            // 
            this.ribbonPageGroup9.AllowTextClipping = false;
            this.ribbonPageGroup9.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup9.ItemLinks.Add(this.btnDeleteAlert);
            this.ribbonPageGroup9.ItemLinks.Add(this.btnExportAlert);
            this.ribbonPageGroup9.Name = "ribbonPageGroup9";
            this.ribbonPageGroup9.Text = "Data";
            // 
            // ribbonPageGroup10
            // 
            this.ribbonPageGroup10.AllowTextClipping = false;
            this.ribbonPageGroup10.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup10.ItemLinks.Add(this.btnRefreshAlert);
            this.ribbonPageGroup10.Name = "ribbonPageGroup10";
            this.ribbonPageGroup10.Text = "View";
            // 
            // ribbonPageGroup11
            // 
            this.ribbonPageGroup11.AllowTextClipping = false;
            this.ribbonPageGroup11.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertInfo);
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertWarning);
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertError);
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertFatal);
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertCancel);
            this.ribbonPageGroup11.ItemLinks.Add(this.chkAlertExpired);
            this.ribbonPageGroup11.ItemLinks.Add(this.barEditItemAlertFromTime);
            this.ribbonPageGroup11.ItemLinks.Add(this.barEditItemAlertToTime);
            this.ribbonPageGroup11.Name = "ribbonPageGroup11";
            this.ribbonPageGroup11.Text = "Filters";
            // 
            // rpReports
            // 
            this.rpReports.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup14,
            this.ribbonPageGroup15,
            this.ribbonPageGroup16});
            this.rpReports.Name = "rpReports";
            this.rpReports.Text = "Reports";
            // 
            // ribbonPageGroup14
            // 
            this.ribbonPageGroup14.AllowTextClipping = false;
            this.ribbonPageGroup14.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup14.ItemLinks.Add(this.btnExportReport);
            this.ribbonPageGroup14.ItemLinks.Add(this.btnExportOptions);
            this.ribbonPageGroup14.Name = "ribbonPageGroup14";
            this.ribbonPageGroup14.Text = "Reports";
            // 
            // ribbonPageGroup15
            // 
            this.ribbonPageGroup15.AllowTextClipping = false;
            this.ribbonPageGroup15.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup15.ItemLinks.Add(this.barEditItemReportFrom);
            this.ribbonPageGroup15.ItemLinks.Add(this.barEditItemReportTo);
            this.ribbonPageGroup15.Name = "ribbonPageGroup15";
            this.ribbonPageGroup15.Text = "Time range";
            // 
            // ribbonPageGroup16
            // 
            this.ribbonPageGroup16.AllowTextClipping = false;
            this.ribbonPageGroup16.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup16.ItemLinks.Add(this.btnRefreshReport);
            this.ribbonPageGroup16.ItemLinks.Add(this.btnTotal, true);
            this.ribbonPageGroup16.ItemLinks.Add(this.btnServerReport, true);
            this.ribbonPageGroup16.ItemLinks.Add(this.btnStatistics, true);
            this.ribbonPageGroup16.ItemLinks.Add(this.btnTop10, true);
            this.ribbonPageGroup16.ItemLinks.Add(this.btnAllRegisteredObjects, true);
            this.ribbonPageGroup16.Name = "ribbonPageGroup16";
            this.ribbonPageGroup16.Text = "View";
            // 
            // rpConfiguration
            // 
            this.rpConfiguration.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup7});
            this.rpConfiguration.Name = "rpConfiguration";
            this.rpConfiguration.Text = "Configuration";
            // 
            // ribbonPageGroup7
            // 
            this.ribbonPageGroup7.AllowTextClipping = false;
            this.ribbonPageGroup7.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup7.ItemLinks.Add(this.btnCentralRepository);
            this.ribbonPageGroup7.ItemLinks.Add(this.btnEmailConfiguration);
            this.ribbonPageGroup7.ItemLinks.Add(this.btnOptions);
            this.ribbonPageGroup7.Name = "ribbonPageGroup7";
            this.ribbonPageGroup7.Text = "Configuration";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.biReady);
            this.ribbonStatusBar.ItemLinks.Add(this.biProgress);
            this.ribbonStatusBar.ItemLinks.Add(this.lblTrialExpired);
            this.ribbonStatusBar.ItemLinks.Add(this.lblLicenseExpired);
            this.ribbonStatusBar.ItemLinks.Add(this.barServerCount);
            this.ribbonStatusBar.ItemLinks.Add(this.barDatabaseCount);
            this.ribbonStatusBar.ItemLinks.Add(this.btnRepositoryStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.btnAgentStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.labelRowCount);
            this.ribbonStatusBar.ItemLinks.Add(this.labelRowSelected);
            this.ribbonStatusBar.ItemLinks.Add(this.labelRowChecked);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 575);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1148, 24);
            this.ribbonStatusBar.ToolTipController = this.toolTipController1;
            // 
            // labelRowCount
            // 
            this.labelRowCount.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.labelRowCount.Caption = "Row count: 0";
            this.labelRowCount.Id = 66;
            this.labelRowCount.Name = "labelRowCount";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // agentLogEntriesPopup
            // 
            this.agentLogEntriesPopup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.agentLogEntriesPopup.Controls.Add(this.agentLogEntries);
            this.agentLogEntriesPopup.Controls.Add(this.btnAcknowledgeAgentLogEntries);
            this.agentLogEntriesPopup.Location = new System.Drawing.Point(156, 64);
            this.agentLogEntriesPopup.Name = "agentLogEntriesPopup";
            this.agentLogEntriesPopup.Ribbon = this.ribbon;
            this.agentLogEntriesPopup.Size = new System.Drawing.Size(378, 243);
            this.agentLogEntriesPopup.TabIndex = 6;
            this.agentLogEntriesPopup.Visible = false;
            this.agentLogEntriesPopup.CloseUp += new System.EventHandler(this.agentLogEntriesPopup_CloseUp);
            this.agentLogEntriesPopup.Popup += new System.EventHandler(this.agentLogEntriesPopup_Popup);
            // 
            // agentLogEntries
            // 
            this.agentLogEntries.Cursor = System.Windows.Forms.Cursors.Default;
            this.agentLogEntries.DisplayMember = global::SelsaRen.Defrag.UI.Properties.Resources.Message;
            this.agentLogEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.agentLogEntries.HorizontalScrollbar = true;
            this.agentLogEntries.ImageIndexMember = "ImageIndex";
            this.agentLogEntries.ImageList = this.logLevelImageCollection;
            this.agentLogEntries.Location = new System.Drawing.Point(0, 0);
            this.agentLogEntries.Name = "agentLogEntries";
            this.agentLogEntries.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.agentLogEntries.Size = new System.Drawing.Size(378, 220);
            this.agentLogEntries.TabIndex = 0;
            this.agentLogEntries.ValueMember = "Id";
            // 
            // logLevelImageCollection
            // 
            this.logLevelImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("logLevelImageCollection.ImageStream")));
            // 
            // btnAcknowledgeAgentLogEntries
            // 
            this.btnAcknowledgeAgentLogEntries.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnAcknowledgeAgentLogEntries.Location = new System.Drawing.Point(0, 220);
            this.btnAcknowledgeAgentLogEntries.Name = "btnAcknowledgeAgentLogEntries";
            this.btnAcknowledgeAgentLogEntries.Size = new System.Drawing.Size(378, 23);
            this.btnAcknowledgeAgentLogEntries.TabIndex = 1;
            this.btnAcknowledgeAgentLogEntries.Text = "Acknowledge all";
            this.btnAcknowledgeAgentLogEntries.Click += new System.EventHandler(this.btnAcknowledgeAgentLogEntries_Click);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(10, 10);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.layoutControl1);
            this.splitContainerControl1.Panel1.MinSize = 200;
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.agentLogEntriesPopup);
            this.splitContainerControl1.Panel2.MinSize = 600;
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1128, 397);
            this.splitContainerControl1.SplitterPosition = 250;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.objectTreeView1);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(250, 397);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // objectTreeView1
            // 
            this.objectTreeView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectTreeView1.Location = new System.Drawing.Point(0, 0);
            this.objectTreeView1.Name = "objectTreeView1";
            this.objectTreeView1.BeginUnboundLoad();
            this.objectTreeView1.AppendNode(new object[] {
            ((object)(-1)),
            null,
            "All instances"}, -1);
            this.objectTreeView1.EndUnboundLoad();
            this.objectTreeView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.objectTreeView1.OptionsSelection.SelectNodesOnRightClick = true;
            this.objectTreeView1.OptionsView.ShowColumns = false;
            this.objectTreeView1.OptionsView.ShowIndicator = false;
            this.objectTreeView1.RootNodeText = "All instances";
            this.objectTreeView1.ScanDensityType = SelsaRen.Defrag.Shared.Data.ScanDensity.Limited;
            this.objectTreeView1.ShowRoot = false;
            this.objectTreeView1.Size = new System.Drawing.Size(250, 397);
            this.objectTreeView1.TabIndex = 0;
            this.objectTreeView1.ToolTipController = this.toolTipController1;
            this.objectTreeView1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.objectTreeView1_FocusedNodeChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(250, 397);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.objectTreeView1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(250, 397);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // pnlContent
            // 
            this.pnlContent.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlContent.Appearance.Options.UseBackColor = true;
            this.pnlContent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlContent.Controls.Add(this.splitContainerControl1);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 158);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Padding = new System.Windows.Forms.Padding(10);
            this.pnlContent.Size = new System.Drawing.Size(1148, 417);
            this.pnlContent.TabIndex = 6;
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Add";
            this.barButtonItem3.Id = 1;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.ShowScreenTipsInMenus = true;
            this.barManager1.ToolTipController = this.toolTipController1;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1148, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 599);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1148, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 599);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1148, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 599);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1148, 599);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MinimumSize = new System.Drawing.Size(1024, 600);
            this.Name = "MainForm";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "SelsaRen Defrag";
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuAlert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentLogEntriesPopup)).EndInit();
            this.agentLogEntriesPopup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.agentLogEntries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objectTreeView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContent)).EndInit();
            this.pnlContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
