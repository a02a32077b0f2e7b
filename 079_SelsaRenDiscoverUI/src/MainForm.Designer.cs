namespace SelsaRen.Discover.UI
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.btnScan = new DevExpress.XtraBars.BarButtonItem();
			this.btnAddServer = new DevExpress.XtraBars.BarButtonItem();
			this.btnEditServer = new DevExpress.XtraBars.BarButtonItem();
			this.btnRemoveServer = new DevExpress.XtraBars.BarButtonItem();
			this.btnRefreshServers = new DevExpress.XtraBars.BarButtonItem();
			this.btnNewSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnRunSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnEditSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnDeleteSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnDetailsSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnEnableSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnDisableSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnRefreshSchedule = new DevExpress.XtraBars.BarButtonItem();
			this.btnRefreshStatistics = new DevExpress.XtraBars.BarButtonItem();
			this.btnExportStatistics = new DevExpress.XtraBars.BarButtonItem();
			this.popupMenuExportReports = new DevExpress.XtraBars.PopupMenu(this.components);
			this.btnExportReportPDF = new DevExpress.XtraBars.BarButtonItem();
			this.btnExportReportIMG = new DevExpress.XtraBars.BarButtonItem();
			this.btnExportReportHTML = new DevExpress.XtraBars.BarButtonItem();
			this.btnExportReportXML = new DevExpress.XtraBars.BarButtonItem();
			this.btnOptionsApp = new DevExpress.XtraBars.BarButtonItem();
			this.statusInstances = new DevExpress.XtraBars.BarStaticItem();
			this.statusDomains = new DevExpress.XtraBars.BarStaticItem();
			this.btnExportReportCSV = new DevExpress.XtraBars.BarButtonItem();
			this.btnEmail = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticSSRS = new DevExpress.XtraBars.BarStaticItem();
			this.barStaticSSIS = new DevExpress.XtraBars.BarStaticItem();
			this.barStaticSSAS = new DevExpress.XtraBars.BarStaticItem();
			this.barStaticUnknown = new DevExpress.XtraBars.BarStaticItem();
			this.home = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.schedules = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.statistics = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.serversGrid1 = new SelsaRen.Discover.UI.Controls.ServersGrid();
			this.schedulerGrid1 = new SelsaRen.Discover.UI.Controls.SchedulerGrid();
			this.statisticsControl = new SelsaRen.Discover.UI.Controls.Statistics();
			this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			this.statusImageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.defaultBarAndDockingController1 = new DevExpress.XtraBars.DefaultBarAndDockingController(this.components);
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::SelsaRen.Discover.UI.WaitForm3), true, true);
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExportReports)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).BeginInit();
			this.SuspendLayout();
			this.ribbon.AllowKeyTips = false;
			this.ribbon.AutoSizeItems = true;
			this.ribbon.ExpandCollapseItem.Id = 0;
			this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.ribbon.ExpandCollapseItem,
			this.btnScan,
			this.btnAddServer,
			this.btnEditServer,
			this.btnRemoveServer,
			this.btnRefreshServers,
			this.btnNewSchedule,
			this.btnRunSchedule,
			this.btnEditSchedule,
			this.btnDeleteSchedule,
			this.btnDetailsSchedule,
			this.btnEnableSchedule,
			this.btnDisableSchedule,
			this.btnRefreshSchedule,
			this.btnRefreshStatistics,
			this.btnExportStatistics,
			this.btnOptionsApp,
			this.statusInstances,
			this.statusDomains,
			this.btnExportReportPDF,
			this.btnExportReportIMG,
			this.btnExportReportHTML,
			this.btnExportReportCSV,
			this.btnExportReportXML,
			this.btnEmail,
			this.barStaticSSRS,
			this.barStaticSSIS,
			this.barStaticSSAS,
			this.barStaticUnknown,
			this.ribbon.SearchEditItem});
			this.ribbon.Location = new System.Drawing.Point(0, 0);
			this.ribbon.MaxItemId = 29;
			this.ribbon.Name = "ribbon";
			this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
			this.home,
			this.schedules,
			this.statistics});
			this.ribbon.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
			this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
			this.ribbon.ShowQatLocationSelector = false;
			this.ribbon.ShowToolbarCustomizeItem = false;
			this.ribbon.Size = new System.Drawing.Size(990, 147);
			this.ribbon.StatusBar = this.ribbonStatusBar1;
			this.ribbon.Toolbar.ShowCustomizeItem = false;
			this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
			this.ribbon.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.Ribbon_SelectedPageChangingAsync);
			this.btnScan.Caption = "Scan";
			this.btnScan.Id = 1;
			this.btnScan.Name = "btnScan";
			this.btnScan.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem1.Text = "Scan";
			superToolTip1.Items.Add(toolTipItem1);
			this.btnScan.SuperTip = superToolTip1;
			this.btnScan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnScan_ItemClick);
			this.btnAddServer.Caption = "Add";
			this.btnAddServer.Id = 2;
			this.btnAddServer.Name = "btnAddServer";
			this.btnAddServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem2.Text = "Select services to register";
			superToolTip2.Items.Add(toolTipItem2);
			this.btnAddServer.SuperTip = superToolTip2;
			this.btnAddServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddServer_ItemClick);
			this.btnEditServer.Caption = "Edit";
			this.btnEditServer.Id = 3;
			this.btnEditServer.Name = "btnEditServer";
			this.btnEditServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem3.Text = "Edit";
			superToolTip3.Items.Add(toolTipItem3);
			this.btnEditServer.SuperTip = superToolTip3;
			this.btnEditServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditServer_ItemClick);
			this.btnRemoveServer.Caption = "Remove";
			this.btnRemoveServer.Id = 4;
			this.btnRemoveServer.Name = "btnRemoveServer";
			this.btnRemoveServer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem4.Text = "Remove connection";
			superToolTip4.Items.Add(toolTipItem4);
			this.btnRemoveServer.SuperTip = superToolTip4;
			this.btnRemoveServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveServer_ItemClick);
			this.btnRefreshServers.Caption = "Refresh";
			this.btnRefreshServers.Id = 5;
			this.btnRefreshServers.Name = "btnRefreshServers";
			this.btnRefreshServers.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem5.Text = "Refresh service list";
			superToolTip5.Items.Add(toolTipItem5);
			this.btnRefreshServers.SuperTip = superToolTip5;
			this.btnRefreshServers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshServers_ItemClick);
			this.btnNewSchedule.Caption = "New";
			this.btnNewSchedule.Id = 6;
			this.btnNewSchedule.Name = "btnNewSchedule";
			this.btnNewSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem6.Text = "Create new schedule";
			superToolTip6.Items.Add(toolTipItem6);
			this.btnNewSchedule.SuperTip = superToolTip6;
			this.btnNewSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnNewSchedule_ItemClick);
			this.btnRunSchedule.Caption = "Run";
			this.btnRunSchedule.Id = 7;
			this.btnRunSchedule.Name = "btnRunSchedule";
			this.btnRunSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem7.Text = "Run checked schedules";
			superToolTip7.Items.Add(toolTipItem7);
			this.btnRunSchedule.SuperTip = superToolTip7;
			this.btnRunSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRunSchedule_ItemClick);
			this.btnEditSchedule.Caption = "Edit";
			this.btnEditSchedule.Id = 8;
			this.btnEditSchedule.Name = "btnEditSchedule";
			this.btnEditSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem8.Text = "Edit checked schedule";
			superToolTip8.Items.Add(toolTipItem8);
			this.btnEditSchedule.SuperTip = superToolTip8;
			this.btnEditSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEditSchedule_ItemClick);
			this.btnDeleteSchedule.Caption = "Delete";
			this.btnDeleteSchedule.Id = 9;
			this.btnDeleteSchedule.Name = "btnDeleteSchedule";
			this.btnDeleteSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem9.Text = "Delete checked schedules";
			superToolTip9.Items.Add(toolTipItem9);
			this.btnDeleteSchedule.SuperTip = superToolTip9;
			this.btnDeleteSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteSchedule_ItemClick);
			this.btnDetailsSchedule.Caption = "Details";
			this.btnDetailsSchedule.Id = 10;
			this.btnDetailsSchedule.Name = "btnDetailsSchedule";
			this.btnDetailsSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem10.Text = "Details";
			superToolTip10.Items.Add(toolTipItem10);
			this.btnDetailsSchedule.SuperTip = superToolTip10;
			this.btnDetailsSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDetailsSchedule_ItemClick);
			this.btnEnableSchedule.Caption = "Enable";
			this.btnEnableSchedule.Id = 11;
			this.btnEnableSchedule.Name = "btnEnableSchedule";
			this.btnEnableSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem11.Text = "Enable";
			superToolTip11.Items.Add(toolTipItem11);
			this.btnEnableSchedule.SuperTip = superToolTip11;
			this.btnEnableSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEnableSchedule_ItemClick);
			this.btnDisableSchedule.Caption = "Disable";
			this.btnDisableSchedule.Id = 12;
			this.btnDisableSchedule.Name = "btnDisableSchedule";
			this.btnDisableSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem12.Text = "Disable";
			superToolTip12.Items.Add(toolTipItem12);
			this.btnDisableSchedule.SuperTip = superToolTip12;
			this.btnDisableSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDisableSchedule_ItemClick);
			this.btnRefreshSchedule.Caption = "Refresh";
			this.btnRefreshSchedule.Id = 13;
			this.btnRefreshSchedule.Name = "btnRefreshSchedule";
			this.btnRefreshSchedule.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem13.Text = "Refresh schedules list";
			superToolTip13.Items.Add(toolTipItem13);
			this.btnRefreshSchedule.SuperTip = superToolTip13;
			this.btnRefreshSchedule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshSchedule_ItemClick);
			this.btnRefreshStatistics.Caption = "Refresh";
			this.btnRefreshStatistics.Id = 14;
			this.btnRefreshStatistics.Name = "btnRefreshStatistics";
			this.btnRefreshStatistics.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem14.Text = "Refresh statistics report";
			superToolTip14.Items.Add(toolTipItem14);
			this.btnRefreshStatistics.SuperTip = superToolTip14;
			this.btnRefreshStatistics.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshStatistics_ItemClick);
			this.btnExportStatistics.ActAsDropDown = true;
			this.btnExportStatistics.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.btnExportStatistics.Caption = "Export";
			this.btnExportStatistics.DropDownControl = this.popupMenuExportReports;
			this.btnExportStatistics.Id = 15;
			this.btnExportStatistics.Name = "btnExportStatistics";
			this.btnExportStatistics.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
			toolTipItem15.Text = "Export statistics report";
			superToolTip15.Items.Add(toolTipItem15);
			this.btnExportStatistics.SuperTip = superToolTip15;
			this.popupMenuExportReports.ItemLinks.Add(this.btnExportReportPDF);
			this.popupMenuExportReports.ItemLinks.Add(this.btnExportReportIMG);
			this.popupMenuExportReports.ItemLinks.Add(this.btnExportReportHTML);
			this.popupMenuExportReports.ItemLinks.Add(this.btnExportReportXML);
			this.popupMenuExportReports.Name = "popupMenuExportReports";
			this.popupMenuExportReports.Ribbon = this.ribbon;
			this.btnExportReportPDF.Caption = "PDF";
			this.btnExportReportPDF.Id = 19;
			this.btnExportReportPDF.Name = "btnExportReportPDF";
			this.btnExportReportPDF.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportPDF_ItemClick);
			this.btnExportReportIMG.Caption = "IMG";
			this.btnExportReportIMG.Id = 20;
			this.btnExportReportIMG.Name = "btnExportReportIMG";
			this.btnExportReportIMG.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportIMG_ItemClick);
			this.btnExportReportHTML.Caption = "HTML";
			this.btnExportReportHTML.Id = 21;
			this.btnExportReportHTML.Name = "btnExportReportHTML";
			this.btnExportReportHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportHTML_ItemClick);
			this.btnExportReportXML.Caption = "XLS";
			this.btnExportReportXML.Id = 23;
			this.btnExportReportXML.Name = "btnExportReportXML";
			this.btnExportReportXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportXML_ItemClick);
			this.btnOptionsApp.Caption = "Options";
			this.btnOptionsApp.Id = 16;
			this.btnOptionsApp.Name = "btnOptionsApp";
			this.btnOptionsApp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem16.Text = "Edit application options";
			superToolTip16.Items.Add(toolTipItem16);
			this.btnOptionsApp.SuperTip = superToolTip16;
			this.btnOptionsApp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOptionsApp_ItemClick);
			this.statusInstances.Caption = "SQL server : 0";
			this.statusInstances.Id = 17;
			this.statusInstances.Name = "statusInstances";
			this.statusDomains.Caption = "SSRS : 0";
			this.statusDomains.Id = 18;
			this.statusDomains.Name = "statusDomains";
			this.btnExportReportCSV.Caption = "CSV";
			this.btnExportReportCSV.Id = 22;
			this.btnExportReportCSV.Name = "btnExportReportCSV";
			this.btnExportReportCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportReportCSV_ItemClick);
			this.btnEmail.Caption = "Email";
			this.btnEmail.Id = 24;
			this.btnEmail.Name = "btnEmail";
			this.btnEmail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			toolTipItem17.Text = "Set email configuration";
			superToolTip17.Items.Add(toolTipItem17);
			this.btnEmail.SuperTip = superToolTip17;
			this.btnEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEmail_ItemClick);
			this.barStaticSSRS.Caption = "SSRS : 0";
			this.barStaticSSRS.Id = 25;
			this.barStaticSSRS.Name = "barStaticSSRS";
			this.barStaticSSIS.Caption = "SSIS : 0";
			this.barStaticSSIS.Id = 26;
			this.barStaticSSIS.Name = "barStaticSSIS";
			this.barStaticSSAS.Caption = "SSAS : 0";
			this.barStaticSSAS.Id = 27;
			this.barStaticSSAS.Name = "barStaticSSAS";
			this.barStaticUnknown.Caption = "Unknown : 0";
			this.barStaticUnknown.Id = 28;
			this.barStaticUnknown.Name = "barStaticUnknown";
			this.home.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup1,
			this.ribbonPageGroup6});
			this.home.Name = "home";
			this.home.Text = "Home";
			this.ribbonPageGroup1.AllowTextClipping = false;
			this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup1.ItemLinks.Add(this.btnScan);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnAddServer);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnEditServer);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnRemoveServer);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnRefreshServers);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.Text = "Servers";
			this.ribbonPageGroup6.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup6.ItemLinks.Add(this.btnOptionsApp);
			this.ribbonPageGroup6.ItemLinks.Add(this.btnEmail);
			this.ribbonPageGroup6.Name = "ribbonPageGroup6";
			this.ribbonPageGroup6.Text = "Tools";
			this.schedules.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup2,
			this.ribbonPageGroup3});
			this.schedules.Name = "schedules";
			this.schedules.Text = "Schedules";
			this.ribbonPageGroup2.AllowTextClipping = false;
			this.ribbonPageGroup2.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup2.ItemLinks.Add(this.btnNewSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnRunSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnEditSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDeleteSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDetailsSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnEnableSchedule);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDisableSchedule);
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			this.ribbonPageGroup2.Text = "Schedule";
			this.ribbonPageGroup3.AllowTextClipping = false;
			this.ribbonPageGroup3.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup3.ItemLinks.Add(this.btnRefreshSchedule);
			this.ribbonPageGroup3.Name = "ribbonPageGroup3";
			this.ribbonPageGroup3.Text = "View";
			this.statistics.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup4});
			this.statistics.Name = "statistics";
			this.statistics.Text = "Statistics";
			this.ribbonPageGroup4.AllowTextClipping = false;
			this.ribbonPageGroup4.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonPageGroup4.ItemLinks.Add(this.btnExportStatistics);
			this.ribbonPageGroup4.ItemLinks.Add(this.btnRefreshStatistics);
			this.ribbonPageGroup4.Name = "ribbonPageGroup4";
			this.ribbonPageGroup4.Text = "Statistics";
			this.ribbonStatusBar1.ItemLinks.Add(this.statusInstances);
			this.ribbonStatusBar1.ItemLinks.Add(this.barStaticSSRS);
			this.ribbonStatusBar1.ItemLinks.Add(this.barStaticSSIS);
			this.ribbonStatusBar1.ItemLinks.Add(this.barStaticSSAS);
			this.ribbonStatusBar1.ItemLinks.Add(this.barStaticUnknown);
			this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 576);
			this.ribbonStatusBar1.Name = "ribbonStatusBar1";
			this.ribbonStatusBar1.Ribbon = this.ribbon;
			this.ribbonStatusBar1.Size = new System.Drawing.Size(990, 23);
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.serversGrid1);
			this.panelControl1.Controls.Add(this.schedulerGrid1);
			this.panelControl1.Controls.Add(this.statisticsControl);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 147);
			this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Padding = new System.Windows.Forms.Padding(4, 10, 4, 10);
			this.panelControl1.Size = new System.Drawing.Size(990, 429);
			this.panelControl1.TabIndex = 5;
			this.serversGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.serversGrid1.Location = new System.Drawing.Point(4, 10);
			this.serversGrid1.Margin = new System.Windows.Forms.Padding(0);
			this.serversGrid1.Name = "serversGrid1";
			this.serversGrid1.NeedLoginServers = null;
			this.serversGrid1.Size = new System.Drawing.Size(982, 409);
			this.serversGrid1.TabIndex = 2;
			this.schedulerGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.schedulerGrid1.Location = new System.Drawing.Point(4, 10);
			this.schedulerGrid1.Margin = new System.Windows.Forms.Padding(0);
			this.schedulerGrid1.Name = "schedulerGrid1";
			this.schedulerGrid1.Size = new System.Drawing.Size(982, 409);
			this.schedulerGrid1.TabIndex = 1;
			this.statisticsControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statisticsControl.Location = new System.Drawing.Point(4, 10);
			this.statisticsControl.Margin = new System.Windows.Forms.Padding(0);
			this.statisticsControl.Name = "statisticsControl";
			this.statisticsControl.Servers = 0;
			this.statisticsControl.Size = new System.Drawing.Size(982, 409);
			this.statisticsControl.TabIndex = 0;
			this.defaultLookAndFeel1.LookAndFeel.SkinName = "Visual Studio 2013 Blue";
			this.statusImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("statusImageCollection.ImageStream")));
			this.defaultBarAndDockingController1.Controller.PropertiesBar.ScaleIcons = false;
			this.splashScreenManager1.ClosingDelay = 500;
			this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(990, 599);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.ribbonStatusBar1);
			this.Controls.Add(this.ribbon);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
			this.MinimumSize = new System.Drawing.Size(784, 438);
			this.Name = "MainForm";
			this.Ribbon = this.ribbon;
			this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Visible;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StatusBar = this.ribbonStatusBar1;
			this.Text = "SelsaRen Discover";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuExportReports)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultBarAndDockingController1.Controller)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
		private DevExpress.XtraBars.Ribbon.RibbonPage home;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraBars.BarButtonItem btnScan;
		private DevExpress.XtraBars.BarButtonItem btnAddServer;
		private DevExpress.XtraBars.BarButtonItem btnEditServer;
		private DevExpress.XtraBars.BarButtonItem btnRemoveServer;
		private DevExpress.XtraBars.BarButtonItem btnRefreshServers;
		private DevExpress.XtraBars.BarButtonItem btnNewSchedule;
		private DevExpress.XtraBars.BarButtonItem btnRunSchedule;
		private DevExpress.XtraBars.BarButtonItem btnEditSchedule;
		private DevExpress.XtraBars.BarButtonItem btnDeleteSchedule;
		private DevExpress.XtraBars.BarButtonItem btnDetailsSchedule;
		private DevExpress.XtraBars.BarButtonItem btnEnableSchedule;
		private DevExpress.XtraBars.BarButtonItem btnDisableSchedule;
		private DevExpress.XtraBars.Ribbon.RibbonPage schedules;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
		private DevExpress.XtraBars.BarButtonItem btnRefreshSchedule;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
		private DevExpress.XtraBars.BarButtonItem btnRefreshStatistics;
		private DevExpress.XtraBars.BarButtonItem btnExportStatistics;
		private DevExpress.XtraBars.Ribbon.RibbonPage statistics;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
		private DevExpress.XtraBars.BarButtonItem btnOptionsApp;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private SelsaRen.Discover.UI.Controls.SchedulerGrid schedulerGrid1;
		private SelsaRen.Discover.UI.Controls.Statistics statisticsControl;
		private SelsaRen.Discover.UI.Controls.ServersGrid serversGrid1;
		private DevExpress.XtraBars.BarStaticItem statusInstances;
		private DevExpress.XtraBars.BarStaticItem statusDomains;
		private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
		private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
		private DevExpress.XtraBars.BarButtonItem btnExportReportPDF;
		private DevExpress.XtraBars.BarButtonItem btnExportReportIMG;
		private DevExpress.XtraBars.BarButtonItem btnExportReportHTML;
		private DevExpress.XtraBars.BarButtonItem btnExportReportCSV;
		private DevExpress.XtraBars.BarButtonItem btnExportReportXML;
		private DevExpress.XtraBars.PopupMenu popupMenuExportReports;
		private DevExpress.Utils.ImageCollection statusImageCollection;
		private DevExpress.XtraBars.BarButtonItem btnEmail;
		private DevExpress.XtraBars.BarStaticItem barStaticSSRS;
		private DevExpress.XtraBars.BarStaticItem barStaticSSIS;
		private DevExpress.XtraBars.BarStaticItem barStaticSSAS;
		private DevExpress.XtraBars.BarStaticItem barStaticUnknown;
		private DevExpress.XtraBars.DefaultBarAndDockingController defaultBarAndDockingController1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
		private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
	}
}
