namespace SelsaRen.Audit.UI.Shared.Reports
{
    partial class Reports
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barBtnNewReport = new DevExpress.XtraBars.BarButtonItem();
            this.pccNewReport = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.tlTemplates = new SelsaRen.Audit.UI.Shared.Reports.ReportsTree();
            this.barBtnImportReport = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnExport = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.standaloneBarDockControl2 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.standaloneBarDockControl3 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpSummary = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.tlReportSummary = new SelsaRen.Audit.UI.Shared.Controls.Configure.Summary();
            this.dpReports = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.lcDockPanel = new DevExpress.XtraLayout.LayoutControl();
            this.tlReports = new SelsaRen.Audit.UI.Shared.Reports.ReportsTree();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.bbiColumns = new DevExpress.XtraBars.BarButtonItem();
            this.barManager2 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bbiPreview = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGenerate = new DevExpress.XtraBars.BarButtonItem();
            this.pmPreview = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiPdf = new DevExpress.XtraBars.BarButtonItem();
            this.bbiWord = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExcel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCsv = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.bbiDateTimeFrom = new DevExpress.XtraBars.BarButtonItem();
            this.bsiDatesDelimiter = new DevExpress.XtraBars.BarStaticItem();
            this.bbiDateTimeTo = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.lcPreview = new DevExpress.XtraLayout.LayoutControl();
            this.pgPreview = new SelsaRen.Audit.UI.Shared.Reports.PreviewGrid();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgDateFromTo = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcRightSide = new DevExpress.XtraLayout.LayoutControl();
            this.reportEditBase = new SelsaRen.Audit.UI.Shared.Reports.ReportEditBase();
            this.reportEditSimpleControl = new SelsaRen.Audit.UI.Shared.Reports.ReportEditSimpleControl();
            this.sccAdvancedPreview = new DevExpress.XtraEditors.SplitContainerControl();
            this.lcAdvancedFilter = new DevExpress.XtraLayout.LayoutControl();
            this.reportEditAdvancedControl = new SelsaRen.Audit.UI.Shared.Reports.Controls.ReportEditControl.ReportEditAdvancedControl();
            this.lcgAdvancedFilter = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgMiddle = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcgReportAdvancedPreview = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgEditSimple = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgEditBase = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dePreviewTo = new DevExpress.XtraEditors.DateEdit();
            this.dePreviewFrom = new DevExpress.XtraEditors.DateEdit();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDateTimePreviewFrom = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciDateTimePreviewTo = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.nfReports = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npReports = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.npNoReports = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcNoReports = new DevExpress.XtraLayout.LayoutControl();
            this.lblInfoMessage = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNewReport)).BeginInit();
            this.pccNewReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dpSummary.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.dpReports.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDockPanel)).BeginInit();
            this.lcDockPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPreview)).BeginInit();
            this.lcPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDateFromTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcRightSide)).BeginInit();
            this.lcRightSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sccAdvancedPreview)).BeginInit();
            this.sccAdvancedPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvancedFilter)).BeginInit();
            this.lcAdvancedFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvancedFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMiddle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReportAdvancedPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEditSimple)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEditBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimePreviewFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimePreviewTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfReports)).BeginInit();
            this.nfReports.SuspendLayout();
            this.npReports.SuspendLayout();
            this.npNoReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcNoReports)).BeginInit();
            this.lcNoReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl2);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl3);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnNewReport,
            this.barBtnImportReport,
            this.barBtnExport,
            this.bbiColumns});
            this.barManager1.MainMenu = this.bar2;
            this.barManager1.MaxItemId = 16;
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar2.FloatLocation = new System.Drawing.Point(709, 132);
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnNewReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnImportReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnExport)});
            this.bar2.Offset = 1;
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar2.Text = "Main menu";
            // 
            // barBtnNewReport
            // 
            this.barBtnNewReport.ActAsDropDown = true;
            this.barBtnNewReport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barBtnNewReport.Caption = "New";
            this.barBtnNewReport.DropDownControl = this.pccNewReport;
            this.barBtnNewReport.Id = 0;
            this.barBtnNewReport.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_new_16;
            this.barBtnNewReport.Name = "barBtnNewReport";
            this.barBtnNewReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // pccNewReport
            // 
            this.pccNewReport.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pccNewReport.Controls.Add(this.tlTemplates);
            this.pccNewReport.Location = new System.Drawing.Point(35, 104);
            this.pccNewReport.Manager = this.barManager1;
            this.pccNewReport.Name = "pccNewReport";
            this.pccNewReport.Size = new System.Drawing.Size(264, 534);
            this.pccNewReport.TabIndex = 8;
            this.pccNewReport.Visible = false;
            // 
            // tlTemplates
            // 
            this.tlTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlTemplates.Location = new System.Drawing.Point(0, 0);
            this.tlTemplates.Name = "tlTemplates";
            this.tlTemplates.ShowDeleteButton = false;
            this.tlTemplates.Size = new System.Drawing.Size(264, 534);
            this.tlTemplates.TabIndex = 0;
            // 
            // barBtnImportReport
            // 
            this.barBtnImportReport.Caption = "Import";
            this.barBtnImportReport.Id = 1;
            this.barBtnImportReport.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_import_16;
            this.barBtnImportReport.Name = "barBtnImportReport";
            this.barBtnImportReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnImportReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnImportReport_ItemClick);
            // 
            // barBtnExport
            // 
            this.barBtnExport.Caption = "Export";
            this.barBtnExport.Id = 2;
            this.barBtnExport.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_export_16;
            this.barBtnExport.Name = "barBtnExport";
            this.barBtnExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barBtnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnExport_ItemClick);
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(2, 2);
            this.standaloneBarDockControl1.Manager = this.barManager1;
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(210, 24);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1308, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 694);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1308, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 694);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1308, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 694);
            // 
            // standaloneBarDockControl2
            // 
            this.standaloneBarDockControl2.CausesValidation = false;
            this.standaloneBarDockControl2.Location = new System.Drawing.Point(366, 2);
            this.standaloneBarDockControl2.Manager = this.barManager1;
            this.standaloneBarDockControl2.Name = "standaloneBarDockControl2";
            this.standaloneBarDockControl2.Size = new System.Drawing.Size(200, 31);
            this.standaloneBarDockControl2.Text = "standaloneBarDockControl2";
            // 
            // standaloneBarDockControl3
            // 
            this.standaloneBarDockControl3.CausesValidation = false;
            this.standaloneBarDockControl3.Location = new System.Drawing.Point(2, 2);
            this.standaloneBarDockControl3.Manager = this.barManager1;
            this.standaloneBarDockControl3.Name = "standaloneBarDockControl3";
            this.standaloneBarDockControl3.Size = new System.Drawing.Size(163, 31);
            this.standaloneBarDockControl3.Text = "standaloneBarDockControl3";
            // 
            // dockManager1
            // 
            this.dockManager1.DockMode = DevExpress.XtraBars.Docking.Helpers.DockMode.Standard;
            this.dockManager1.Form = this;
            this.dockManager1.MenuManager = this.barManager2;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpSummary,
            this.dpReports});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
            "DevExpress.XtraBars.Navigation.TileNavPane",
            "DevExpress.XtraBars.TabFormControl"});
            // 
            // dpSummary
            // 
            this.dpSummary.Controls.Add(this.controlContainer1);
            this.dpSummary.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpSummary.ID = new System.Guid("f17425c4-bd41-4d10-a1b0-61d9139d848d");
            this.dpSummary.Location = new System.Drawing.Point(1054, 0);
            this.dpSummary.Margin = new System.Windows.Forms.Padding(2);
            this.dpSummary.Name = "dpSummary";
            this.dpSummary.Options.AllowDockAsTabbedDocument = false;
            this.dpSummary.Options.AllowDockBottom = false;
            this.dpSummary.Options.AllowDockFill = false;
            this.dpSummary.Options.AllowDockLeft = false;
            this.dpSummary.Options.AllowDockTop = false;
            this.dpSummary.Options.AllowFloating = false;
            this.dpSummary.Options.FloatOnDblClick = false;
            this.dpSummary.Options.ShowCloseButton = false;
            this.dpSummary.Options.ShowMaximizeButton = false;
            this.dpSummary.OriginalSize = new System.Drawing.Size(254, 200);
            this.dpSummary.Size = new System.Drawing.Size(254, 694);
            this.dpSummary.Text = "Report summary";
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.tlReportSummary);
            this.controlContainer1.Location = new System.Drawing.Point(5, 23);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(245, 667);
            this.controlContainer1.TabIndex = 0;
            // 
            // tlReportSummary
            // 
            this.tlReportSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlReportSummary.FindPanelVisible = true;
            this.tlReportSummary.Location = new System.Drawing.Point(0, 0);
            this.tlReportSummary.Name = "tlReportSummary";
            this.tlReportSummary.Size = new System.Drawing.Size(245, 667);
            this.tlReportSummary.TabIndex = 0;
            this.tlReportSummary.WordWrap = false;
            // 
            // dpReports
            // 
            this.dpReports.Controls.Add(this.dockPanel1_Container);
            this.dpReports.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dpReports.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.dpReports.ID = new System.Guid("3cf9c1b7-2c33-40d3-9b52-e227ca93a1ec");
            this.dpReports.Location = new System.Drawing.Point(0, 0);
            this.dpReports.Margin = new System.Windows.Forms.Padding(0);
            this.dpReports.Name = "dpReports";
            this.dpReports.Options.AllowDockAsTabbedDocument = false;
            this.dpReports.Options.AllowDockBottom = false;
            this.dpReports.Options.AllowDockFill = false;
            this.dpReports.Options.AllowDockTop = false;
            this.dpReports.Options.AllowFloating = false;
            this.dpReports.Options.FloatOnDblClick = false;
            this.dpReports.Options.ShowCloseButton = false;
            this.dpReports.OriginalSize = new System.Drawing.Size(223, 200);
            this.dpReports.Size = new System.Drawing.Size(223, 694);
            this.dpReports.Text = "Reports";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.lcDockPanel);
            this.dockPanel1_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1_Container.Location = new System.Drawing.Point(4, 23);
            this.dockPanel1_Container.Margin = new System.Windows.Forms.Padding(0);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(214, 667);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // lcDockPanel
            // 
            this.lcDockPanel.AllowCustomization = false;
            this.lcDockPanel.Controls.Add(this.pccNewReport);
            this.lcDockPanel.Controls.Add(this.tlReports);
            this.lcDockPanel.Controls.Add(this.standaloneBarDockControl1);
            this.lcDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDockPanel.Location = new System.Drawing.Point(0, 0);
            this.lcDockPanel.Margin = new System.Windows.Forms.Padding(0);
            this.lcDockPanel.Name = "lcDockPanel";
            this.lcDockPanel.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(0, 319, 714, 639);
            this.lcDockPanel.Root = this.layoutControlGroup1;
            this.lcDockPanel.Size = new System.Drawing.Size(214, 667);
            this.lcDockPanel.TabIndex = 0;
            this.lcDockPanel.Text = "layoutControl1";
            // 
            // tlReports
            // 
            this.tlReports.Location = new System.Drawing.Point(0, 28);
            this.tlReports.Name = "tlReports";
            this.tlReports.ShowDeleteButton = true;
            this.tlReports.Size = new System.Drawing.Size(214, 639);
            this.tlReports.TabIndex = 7;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem5});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(214, 667);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.standaloneBarDockControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(214, 28);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.tlReports;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem5.Size = new System.Drawing.Size(214, 639);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // bbiColumns
            // 
            this.bbiColumns.ActAsDropDown = true;
            this.bbiColumns.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiColumns.Caption = "Columns";
            this.bbiColumns.Id = 15;
            this.bbiColumns.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Columns_16;
            this.bbiColumns.Name = "bbiColumns";
            this.bbiColumns.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barManager2
            // 
            this.barManager2.AllowCustomization = false;
            this.barManager2.AllowShowToolbarsPopup = false;
            this.barManager2.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager2.DockControls.Add(this.barDockControl1);
            this.barManager2.DockControls.Add(this.barDockControl2);
            this.barManager2.DockControls.Add(this.barDockControl3);
            this.barManager2.DockControls.Add(this.barDockControl4);
            this.barManager2.DockManager = this.dockManager1;
            this.barManager2.Form = this;
            this.barManager2.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiPreview,
            this.bbiGenerate,
            this.bbiPdf,
            this.bbiWord,
            this.bbiExcel,
            this.bbiCsv,
            this.barCheckItem1,
            this.bbiDateTimeFrom,
            this.bsiDatesDelimiter,
            this.bbiDateTimeTo});
            this.barManager2.MaxItemId = 15;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiGenerate)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawBorder = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl3;
            this.bar1.Text = "Custom 2";
            // 
            // bbiPreview
            // 
            this.bbiPreview.Caption = "Preview";
            this.bbiPreview.Id = 3;
            this.bbiPreview.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_preview_16;
            this.bbiPreview.Name = "bbiPreview";
            this.bbiPreview.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPreview_ItemClick);
            // 
            // bbiGenerate
            // 
            this.bbiGenerate.ActAsDropDown = true;
            this.bbiGenerate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiGenerate.Caption = "Generate";
            this.bbiGenerate.DropDownControl = this.pmPreview;
            this.bbiGenerate.Id = 4;
            this.bbiGenerate.Name = "bbiGenerate";
            this.bbiGenerate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // pmPreview
            // 
            this.pmPreview.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPdf),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiWord),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCsv)});
            this.pmPreview.Manager = this.barManager2;
            this.pmPreview.Name = "pmPreview";
            // 
            // bbiPdf
            // 
            this.bbiPdf.Caption = "PDF";
            this.bbiPdf.Id = 5;
            this.bbiPdf.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_generate_PDF_16;
            this.bbiPdf.Name = "bbiPdf";
            this.bbiPdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GenerateDocument_MenuItemClick);
            // 
            // bbiWord
            // 
            this.bbiWord.Caption = "Word";
            this.bbiWord.Id = 6;
            this.bbiWord.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_generate_WORD_16;
            this.bbiWord.Name = "bbiWord";
            this.bbiWord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GenerateDocument_MenuItemClick);
            // 
            // bbiExcel
            // 
            this.bbiExcel.Caption = "Excel";
            this.bbiExcel.Id = 7;
            this.bbiExcel.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_generate_EXCEL_16;
            this.bbiExcel.Name = "bbiExcel";
            this.bbiExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GenerateDocument_MenuItemClick);
            // 
            // bbiCsv
            // 
            this.bbiCsv.Caption = "CSV";
            this.bbiCsv.Id = 8;
            this.bbiCsv.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_generate_CSV_16;
            this.bbiCsv.Name = "bbiCsv";
            this.bbiCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GenerateDocument_MenuItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Custom 3";
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDateTimeFrom),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiDatesDelimiter),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDateTimeTo),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiColumns)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawBorder = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.StandaloneBarDockControl = this.standaloneBarDockControl2;
            this.bar3.Text = "Custom 3";
            // 
            // bbiDateTimeFrom
            // 
            this.bbiDateTimeFrom.ActAsDropDown = true;
            this.bbiDateTimeFrom.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiDateTimeFrom.Id = 11;
            this.bbiDateTimeFrom.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Date_time_16;
            this.bbiDateTimeFrom.Name = "bbiDateTimeFrom";
            this.bbiDateTimeFrom.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // bsiDatesDelimiter
            // 
            this.bsiDatesDelimiter.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bsiDatesDelimiter.Caption = "-";
            this.bsiDatesDelimiter.Id = 12;
            this.bsiDatesDelimiter.Name = "bsiDatesDelimiter";
            this.bsiDatesDelimiter.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // bbiDateTimeTo
            // 
            this.bbiDateTimeTo.ActAsDropDown = true;
            this.bbiDateTimeTo.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.bbiDateTimeTo.Id = 13;
            this.bbiDateTimeTo.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Date_time_16;
            this.bbiDateTimeTo.Name = "bbiDateTimeTo";
            this.bbiDateTimeTo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.barManager2;
            this.barDockControl1.Size = new System.Drawing.Size(1308, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 694);
            this.barDockControl2.Manager = this.barManager2;
            this.barDockControl2.Size = new System.Drawing.Size(1308, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.barManager2;
            this.barDockControl3.Size = new System.Drawing.Size(0, 694);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1308, 0);
            this.barDockControl4.Manager = this.barManager2;
            this.barDockControl4.Size = new System.Drawing.Size(0, 694);
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            this.barCheckItem1.Id = 9;
            this.barCheckItem1.Name = "barCheckItem1";
            // 
            // lcPreview
            // 
            this.lcPreview.AllowCustomization = false;
            this.lcPreview.Controls.Add(this.standaloneBarDockControl3);
            this.lcPreview.Controls.Add(this.standaloneBarDockControl2);
            this.lcPreview.Controls.Add(this.pgPreview);
            this.lcPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcPreview.Location = new System.Drawing.Point(0, 0);
            this.lcPreview.Margin = new System.Windows.Forms.Padding(0);
            this.lcPreview.Name = "lcPreview";
            this.lcPreview.Root = this.layoutControlGroup4;
            this.lcPreview.Size = new System.Drawing.Size(568, 478);
            this.lcPreview.TabIndex = 0;
            this.lcPreview.Text = "layoutControl1";
            // 
            // pgPreview
            // 
            this.pgPreview.Location = new System.Drawing.Point(2, 37);
            this.pgPreview.Margin = new System.Windows.Forms.Padding(0);
            this.pgPreview.Name = "pgPreview";
            this.pgPreview.Size = new System.Drawing.Size(564, 441);
            this.pgPreview.TabIndex = 8;
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem3,
            this.layoutControlItem4,
            this.lcgDateFromTo,
            this.layoutControlItem10});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(568, 478);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(167, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(197, 35);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.pgPreview;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 35);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(568, 443);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // lcgDateFromTo
            // 
            this.lcgDateFromTo.GroupBordersVisible = false;
            this.lcgDateFromTo.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.lcgDateFromTo.Location = new System.Drawing.Point(0, 0);
            this.lcgDateFromTo.Name = "lcgDateFromTo";
            this.lcgDateFromTo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDateFromTo.Size = new System.Drawing.Size(167, 35);
            this.lcgDateFromTo.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDateFromTo.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.standaloneBarDockControl3;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(167, 35);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.standaloneBarDockControl2;
            this.layoutControlItem10.Location = new System.Drawing.Point(364, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(204, 35);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // lcRightSide
            // 
            this.lcRightSide.AllowCustomization = false;
            this.lcRightSide.Controls.Add(this.reportEditBase);
            this.lcRightSide.Controls.Add(this.reportEditSimpleControl);
            this.lcRightSide.Controls.Add(this.sccAdvancedPreview);
            this.lcRightSide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRightSide.Location = new System.Drawing.Point(0, 0);
            this.lcRightSide.Margin = new System.Windows.Forms.Padding(0);
            this.lcRightSide.Name = "lcRightSide";
            this.lcRightSide.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(686, 362, 636, 540);
            this.lcRightSide.Root = this.lcgMiddle;
            this.lcRightSide.Size = new System.Drawing.Size(831, 694);
            this.lcRightSide.TabIndex = 5;
            this.lcRightSide.Text = "layoutControl2";
            // 
            // reportEditBase
            // 
            this.reportEditBase.Location = new System.Drawing.Point(0, 1);
            this.reportEditBase.Name = "reportEditBase";
            this.reportEditBase.Size = new System.Drawing.Size(831, 35);
            this.reportEditBase.TabIndex = 66;
            // 
            // reportEditSimpleControl
            // 
            this.reportEditSimpleControl.Location = new System.Drawing.Point(2, 38);
            this.reportEditSimpleControl.Name = "reportEditSimpleControl";
            this.reportEditSimpleControl.ReportModel = null;
            this.reportEditSimpleControl.Size = new System.Drawing.Size(259, 654);
            this.reportEditSimpleControl.TabIndex = 65;
            // 
            // sccAdvancedPreview
            // 
            this.sccAdvancedPreview.Horizontal = false;
            this.sccAdvancedPreview.Location = new System.Drawing.Point(263, 36);
            this.sccAdvancedPreview.Margin = new System.Windows.Forms.Padding(0);
            this.sccAdvancedPreview.Name = "sccAdvancedPreview";
            this.sccAdvancedPreview.Panel1.Controls.Add(this.lcAdvancedFilter);
            this.sccAdvancedPreview.Panel2.Controls.Add(this.lcPreview);
            this.sccAdvancedPreview.Size = new System.Drawing.Size(568, 658);
            this.sccAdvancedPreview.SplitterPosition = 175;
            this.sccAdvancedPreview.TabIndex = 1;
            // 
            // lcAdvancedFilter
            // 
            this.lcAdvancedFilter.AllowCustomization = false;
            this.lcAdvancedFilter.Controls.Add(this.reportEditAdvancedControl);
            this.lcAdvancedFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAdvancedFilter.Location = new System.Drawing.Point(0, 0);
            this.lcAdvancedFilter.Margin = new System.Windows.Forms.Padding(0);
            this.lcAdvancedFilter.Name = "lcAdvancedFilter";
            this.lcAdvancedFilter.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1176, 28, 250, 350);
            this.lcAdvancedFilter.Root = this.lcgAdvancedFilter;
            this.lcAdvancedFilter.Size = new System.Drawing.Size(568, 175);
            this.lcAdvancedFilter.TabIndex = 0;
            this.lcAdvancedFilter.Text = "layoutControl1";
            // 
            // reportEditAdvancedControl
            // 
            this.reportEditAdvancedControl.Location = new System.Drawing.Point(0, 0);
            this.reportEditAdvancedControl.Name = "reportEditAdvancedControl";
            this.reportEditAdvancedControl.ReportModel = null;
            this.reportEditAdvancedControl.Size = new System.Drawing.Size(568, 175);
            this.reportEditAdvancedControl.TabIndex = 4;
            // 
            // lcgAdvancedFilter
            // 
            this.lcgAdvancedFilter.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAdvancedFilter.GroupBordersVisible = false;
            this.lcgAdvancedFilter.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8});
            this.lcgAdvancedFilter.Location = new System.Drawing.Point(0, 0);
            this.lcgAdvancedFilter.Name = "lcgAdvancedFilter";
            this.lcgAdvancedFilter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAdvancedFilter.Size = new System.Drawing.Size(568, 175);
            this.lcgAdvancedFilter.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.reportEditAdvancedControl;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.MinSize = new System.Drawing.Size(208, 28);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem8.Size = new System.Drawing.Size(568, 175);
            this.layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // lcgMiddle
            // 
            this.lcgMiddle.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMiddle.GroupBordersVisible = false;
            this.lcgMiddle.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcgReportAdvancedPreview,
            this.lcgEditSimple,
            this.lcgEditBase});
            this.lcgMiddle.Location = new System.Drawing.Point(0, 0);
            this.lcgMiddle.Name = "Root";
            this.lcgMiddle.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMiddle.Size = new System.Drawing.Size(831, 694);
            this.lcgMiddle.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 1, 0);
            this.lcgMiddle.TextVisible = false;
            // 
            // lcgReportAdvancedPreview
            // 
            this.lcgReportAdvancedPreview.GroupBordersVisible = false;
            this.lcgReportAdvancedPreview.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.lcgReportAdvancedPreview.Location = new System.Drawing.Point(263, 35);
            this.lcgReportAdvancedPreview.Name = "lcgReportAdvancedPreview";
            this.lcgReportAdvancedPreview.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgReportAdvancedPreview.Size = new System.Drawing.Size(568, 658);
            this.lcgReportAdvancedPreview.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgReportAdvancedPreview.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.sccAdvancedPreview;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(568, 658);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lcgEditSimple
            // 
            this.lcgEditSimple.GroupBordersVisible = false;
            this.lcgEditSimple.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7});
            this.lcgEditSimple.Location = new System.Drawing.Point(0, 35);
            this.lcgEditSimple.Name = "lcgEditSimple";
            this.lcgEditSimple.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEditSimple.Size = new System.Drawing.Size(263, 658);
            this.lcgEditSimple.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEditSimple.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.reportEditSimpleControl;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(263, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(263, 285);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(263, 658);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // lcgEditBase
            // 
            this.lcgEditBase.GroupBordersVisible = false;
            this.lcgEditBase.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9});
            this.lcgEditBase.Location = new System.Drawing.Point(0, 0);
            this.lcgEditBase.Name = "lcgEditBase";
            this.lcgEditBase.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEditBase.Size = new System.Drawing.Size(831, 35);
            this.lcgEditBase.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEditBase.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.reportEditBase;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 35);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(1, 35);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem9.Size = new System.Drawing.Size(831, 35);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // dePreviewTo
            // 
            this.dePreviewTo.EditValue = null;
            this.dePreviewTo.Location = new System.Drawing.Point(219, 12);
            this.dePreviewTo.MenuManager = this.barManager1;
            this.dePreviewTo.Name = "dePreviewTo";
            this.dePreviewTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dePreviewTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dePreviewTo.Size = new System.Drawing.Size(112, 20);
            this.dePreviewTo.TabIndex = 5;
            // 
            // dePreviewFrom
            // 
            this.dePreviewFrom.EditValue = null;
            this.dePreviewFrom.Location = new System.Drawing.Point(70, 12);
            this.dePreviewFrom.MenuManager = this.barManager1;
            this.dePreviewFrom.Name = "dePreviewFrom";
            this.dePreviewFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dePreviewFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dePreviewFrom.Size = new System.Drawing.Size(117, 20);
            this.dePreviewFrom.TabIndex = 4;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDateTimePreviewFrom,
            this.lciDateTimePreviewTo,
            this.emptySpaceItem1,
            this.emptySpaceItem2});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(551, 477);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // lciDateTimePreviewFrom
            // 
            this.lciDateTimePreviewFrom.Control = this.dePreviewFrom;
            this.lciDateTimePreviewFrom.Location = new System.Drawing.Point(0, 0);
            this.lciDateTimePreviewFrom.MaxSize = new System.Drawing.Size(179, 26);
            this.lciDateTimePreviewFrom.MinSize = new System.Drawing.Size(179, 26);
            this.lciDateTimePreviewFrom.Name = "lciDateTimePreviewFrom";
            this.lciDateTimePreviewFrom.Size = new System.Drawing.Size(179, 26);
            this.lciDateTimePreviewFrom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDateTimePreviewFrom.Text = "Date from: ";
            this.lciDateTimePreviewFrom.TextSize = new System.Drawing.Size(55, 13);
            // 
            // lciDateTimePreviewTo
            // 
            this.lciDateTimePreviewTo.Control = this.dePreviewTo;
            this.lciDateTimePreviewTo.Location = new System.Drawing.Point(179, 0);
            this.lciDateTimePreviewTo.MaxSize = new System.Drawing.Size(144, 26);
            this.lciDateTimePreviewTo.MinSize = new System.Drawing.Size(144, 26);
            this.lciDateTimePreviewTo.Name = "lciDateTimePreviewTo";
            this.lciDateTimePreviewTo.Size = new System.Drawing.Size(144, 26);
            this.lciDateTimePreviewTo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDateTimePreviewTo.Text = "   to:";
            this.lciDateTimePreviewTo.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciDateTimePreviewTo.TextSize = new System.Drawing.Size(23, 13);
            this.lciDateTimePreviewTo.TextToControlDistance = 5;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 26);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(551, 451);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(323, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(228, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new System.Drawing.Point(193, 92);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup3;
            this.tabbedControlGroup1.SelectedTabPageIndex = 0;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(110, 72);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3});
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(86, 26);
            // 
            // nfReports
            // 
            this.nfReports.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.nfReports.Controls.Add(this.npReports);
            this.nfReports.Controls.Add(this.npNoReports);
            this.nfReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nfReports.Location = new System.Drawing.Point(223, 0);
            this.nfReports.Name = "nfReports";
            this.nfReports.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npReports,
            this.npNoReports});
            this.nfReports.SelectedPage = this.npReports;
            this.nfReports.Size = new System.Drawing.Size(831, 694);
            this.nfReports.TabIndex = 16;
            this.nfReports.Text = "navigationFrame1";
            // 
            // npReports
            // 
            this.npReports.Controls.Add(this.lcRightSide);
            this.npReports.Name = "npReports";
            this.npReports.Size = new System.Drawing.Size(831, 694);
            // 
            // npNoReports
            // 
            this.npNoReports.Controls.Add(this.lcNoReports);
            this.npNoReports.Name = "npNoReports";
            this.npNoReports.Size = new System.Drawing.Size(831, 694);
            // 
            // lcNoReports
            // 
            this.lcNoReports.AllowCustomization = false;
            this.lcNoReports.Controls.Add(this.lblInfoMessage);
            this.lcNoReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcNoReports.Location = new System.Drawing.Point(0, 0);
            this.lcNoReports.Name = "lcNoReports";
            this.lcNoReports.Root = this.layoutControlGroup5;
            this.lcNoReports.Size = new System.Drawing.Size(831, 694);
            this.lcNoReports.TabIndex = 0;
            this.lcNoReports.Text = "layoutControl1";
            // 
            // lblInfoMessage
            // 
            this.lblInfoMessage.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Information_32;
            this.lblInfoMessage.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInfoMessage.Appearance.Options.UseImage = true;
            this.lblInfoMessage.Appearance.Options.UseImageAlign = true;
            this.lblInfoMessage.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblInfoMessage.IndentBetweenImageAndText = 5;
            this.lblInfoMessage.Location = new System.Drawing.Point(364, 329);
            this.lblInfoMessage.Name = "lblInfoMessage";
            this.lblInfoMessage.Size = new System.Drawing.Size(102, 36);
            this.lblInfoMessage.StyleController = this.lcNoReports;
            this.lblInfoMessage.TabIndex = 4;
            this.lblInfoMessage.Text = "labelControl1";
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(831, 694);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblInfoMessage;
            this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem3.FillControlToClientArea = false;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(67, 17);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(811, 674);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // Reports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nfReports);
            this.Controls.Add(this.dpReports);
            this.Controls.Add(this.dpSummary);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "Reports";
            this.Size = new System.Drawing.Size(1308, 694);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pccNewReport)).EndInit();
            this.pccNewReport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dpSummary.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.dpReports.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDockPanel)).EndInit();
            this.lcDockPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcPreview)).EndInit();
            this.lcPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDateFromTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcRightSide)).EndInit();
            this.lcRightSide.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sccAdvancedPreview)).EndInit();
            this.sccAdvancedPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvancedFilter)).EndInit();
            this.lcAdvancedFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvancedFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgReportAdvancedPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEditSimple)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEditBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dePreviewFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimePreviewFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDateTimePreviewTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfReports)).EndInit();
            this.nfReports.ResumeLayout(false);
            this.npReports.ResumeLayout(false);
            this.npNoReports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcNoReports)).EndInit();
            this.lcNoReports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarButtonItem barBtnNewReport;
        private DevExpress.XtraBars.BarButtonItem barBtnImportReport;
        private DevExpress.XtraBars.BarButtonItem barBtnExport;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dpReports;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraLayout.LayoutControl lcDockPanel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControl lcRightSide;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMiddle;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.PopupControlContainer pccNewReport;
        private ReportsTree tlReports;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private ReportsTree tlTemplates;
        private DevExpress.XtraBars.Docking.DockPanel dpSummary;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraLayout.LayoutControlGroup lcgReportAdvancedPreview;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEditSimple;
        private DevExpress.XtraEditors.SplitContainerControl sccAdvancedPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControl lcAdvancedFilter;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAdvancedFilter;
        private DevExpress.XtraEditors.DateEdit dePreviewTo;
        private DevExpress.XtraEditors.DateEdit dePreviewFrom;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem lciDateTimePreviewFrom;
        private DevExpress.XtraLayout.LayoutControlItem lciDateTimePreviewTo;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControl lcPreview;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private PreviewGrid pgPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private SelsaRen.Audit.UI.Shared.Controls.Configure.Summary tlReportSummary;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDateFromTo;
        private ReportEditSimpleControl reportEditSimpleControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private SelsaRen.Audit.UI.Shared.Reports.Controls.ReportEditControl.ReportEditAdvancedControl reportEditAdvancedControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private ReportEditBase reportEditBase;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEditBase;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarManager barManager2;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem bbiPreview;
        private DevExpress.XtraBars.BarButtonItem bbiGenerate;
        private DevExpress.XtraBars.BarButtonItem bbiPdf;
        private DevExpress.XtraBars.BarButtonItem bbiWord;
        private DevExpress.XtraBars.BarButtonItem bbiExcel;
        private DevExpress.XtraBars.BarButtonItem bbiCsv;
        private DevExpress.XtraBars.PopupMenu pmPreview;
        private DevExpress.XtraBars.BarButtonItem bbiColumns;
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfReports;
        private DevExpress.XtraBars.Navigation.NavigationPage npReports;
        private DevExpress.XtraBars.Navigation.NavigationPage npNoReports;
        private DevExpress.XtraLayout.LayoutControl lcNoReports;
        private DevExpress.XtraEditors.LabelControl lblInfoMessage;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarButtonItem bbiDateTimeFrom;
        private DevExpress.XtraBars.BarStaticItem bsiDatesDelimiter;
        private DevExpress.XtraBars.BarButtonItem bbiDateTimeTo;
    }
}
