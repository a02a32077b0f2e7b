namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    partial class AuditingFilter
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
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.bmMain = new DevExpress.XtraBars.BarManager(this.components);
            this.tbMain = new DevExpress.XtraBars.Bar();
            this.lblFilter = new DevExpress.XtraBars.BarStaticItem();
            this.btnCompliance = new DevExpress.XtraBars.BarButtonItem();
            this.pmImportFilter = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnImportFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnAdvancedFilter = new DevExpress.XtraBars.BarButtonItem();
            this.sbdToolbar = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.dmMain = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpSummary = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcSummery = new DevExpress.XtraBars.Docking.ControlContainer();
            this.tlSummary = new SelsaRen.Audit.UI.Shared.Controls.Configure.Summary();
            this.miGlba = new DevExpress.XtraBars.BarButtonItem();
            this.miHippa = new DevExpress.XtraBars.BarButtonItem();
            this.miPCI = new DevExpress.XtraBars.BarButtonItem();
            this.miSarbox = new DevExpress.XtraBars.BarButtonItem();
            this.miFromFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnApply = new DevExpress.XtraBars.BarButtonItem();
            this.btnCancel = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npEmpty = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcEmpty = new DevExpress.XtraLayout.LayoutControl();
            this.lblPleaseSelectServer = new DevExpress.XtraEditors.LabelControl();
            this.lcgEmpty = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciEmpty = new DevExpress.XtraLayout.LayoutControlItem();
            this.npServer = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcServer = new DevExpress.XtraLayout.LayoutControl();
            this.spcServer = new DevExpress.XtraEditors.SplitContainerControl();
            this.lcServerApplications = new DevExpress.XtraLayout.LayoutControl();
            this.clApplications = new SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList();
            this.lcgServerApplications = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcServerLogins = new DevExpress.XtraLayout.LayoutControl();
            this.clLogins = new SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList();
            this.lcgServerLogins = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciLogins = new DevExpress.XtraLayout.LayoutControlItem();
            this.tlServerOperations = new SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree();
            this.lcgServers = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciApplicationsAndLogins = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.npDatabase = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcDatabase = new DevExpress.XtraLayout.LayoutControl();
            this.grdDatabaseObjects = new SelsaRen.Audit.UI.Shared.Controls.Configure.Objects();
            this.tlDatabaseOperations = new SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree();
            this.lcgDatabase = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.npAdvancedFilter = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcAdvanced = new DevExpress.XtraLayout.LayoutControl();
            this.advancedFilter = new SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter();
            this.lcgAdvanced = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.npNotConnectable = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.fixServer = new SelsaRen.Audit.UI.Shared.Controls.FixServer();
            this.accordionControlElement4 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.barApplyCancel = new SelsaRen.Audit.UI.Shared.Controls.Configure.ApplyCancelBar();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciCenter = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciToolbar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciApplyCancelBar = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmImportFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
            this.dpSummary.SuspendLayout();
            this.dpcSummery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).BeginInit();
            this.lcEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmpty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).BeginInit();
            this.npServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcServer)).BeginInit();
            this.lcServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spcServer)).BeginInit();
            this.spcServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerApplications)).BeginInit();
            this.lcServerApplications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServerApplications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerLogins)).BeginInit();
            this.lcServerLogins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServerLogins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationsAndLogins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.npDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabase)).BeginInit();
            this.lcDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.npAdvancedFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvanced)).BeginInit();
            this.lcAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvanced)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.npNotConnectable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciToolbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplyCancelBar)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.repositoryItemPictureEdit1.ZoomAccelerationFactor = 1D;
            // 
            // bmMain
            // 
            this.bmMain.AllowCustomization = false;
            this.bmMain.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.tbMain});
            this.bmMain.DockControls.Add(this.barDockControlTop);
            this.bmMain.DockControls.Add(this.barDockControlLeft);
            this.bmMain.DockControls.Add(this.barDockControlRight);
            this.bmMain.DockControls.Add(this.barDockControl1);
            this.bmMain.DockControls.Add(this.sbdToolbar);
            this.bmMain.DockManager = this.dmMain;
            this.bmMain.Form = this;
            this.bmMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnCompliance,
            this.btnExportFilter,
            this.miGlba,
            this.miHippa,
            this.miPCI,
            this.miSarbox,
            this.miFromFile,
            this.btnAdvancedFilter,
            this.lblFilter,
            this.btnApply,
            this.btnCancel,
            this.barStaticItem1,
            this.btnImportFilter});
            this.bmMain.MaxItemId = 17;
            // 
            // tbMain
            // 
            this.tbMain.BarName = "Custom 2";
            this.tbMain.DockCol = 0;
            this.tbMain.DockRow = 0;
            this.tbMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.tbMain.FloatLocation = new System.Drawing.Point(500, 161);
            this.tbMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblFilter),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnCompliance, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportFilter),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportFilter, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAdvancedFilter, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.tbMain.OptionsBar.AllowQuickCustomization = false;
            this.tbMain.OptionsBar.AutoPopupMode = DevExpress.XtraBars.BarAutoPopupMode.OnlyMenu;
            this.tbMain.OptionsBar.DisableClose = true;
            this.tbMain.OptionsBar.DisableCustomization = true;
            this.tbMain.OptionsBar.DrawDragBorder = false;
            this.tbMain.OptionsBar.UseWholeRow = true;
            this.tbMain.StandaloneBarDockControl = this.sbdToolbar;
            this.tbMain.Text = "Custom 2";
            this.tbMain.Visible = false;
            // 
            // lblFilter
            // 
            this.lblFilter.Caption = "Filter:";
            this.lblFilter.Id = 12;
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnCompliance
            // 
            this.btnCompliance.ActAsDropDown = true;
            this.btnCompliance.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnCompliance.Caption = "Compliance";
            this.btnCompliance.DropDownControl = this.pmImportFilter;
            this.btnCompliance.Id = 0;
            this.btnCompliance.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Compliance_16;
            this.btnCompliance.Name = "btnCompliance";
            this.btnCompliance.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFilter_ItemClick);
            // 
            // pmImportFilter
            // 
            this.pmImportFilter.Manager = this.bmMain;
            this.pmImportFilter.Name = "pmImportFilter";
            // 
            // btnImportFilter
            // 
            this.btnImportFilter.Caption = "Import";
            this.btnImportFilter.Id = 16;
            this.btnImportFilter.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Import_16;
            this.btnImportFilter.Name = "btnImportFilter";
            this.btnImportFilter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnImportFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFilter_ItemClick);
            // 
            // btnExportFilter
            // 
            this.btnExportFilter.Caption = "Export";
            this.btnExportFilter.Id = 1;
            this.btnExportFilter.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Export_16;
            this.btnExportFilter.Name = "btnExportFilter";
            this.btnExportFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportFilter_ItemClick);
            // 
            // btnAdvancedFilter
            // 
            this.btnAdvancedFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAdvancedFilter.Caption = "Advanced";
            this.btnAdvancedFilter.Id = 10;
            this.btnAdvancedFilter.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Filter_16;
            this.btnAdvancedFilter.Name = "btnAdvancedFilter";
            this.btnAdvancedFilter.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdvancedFilter_DownChanged);
            // 
            // sbdToolbar
            // 
            this.sbdToolbar.CausesValidation = false;
            this.sbdToolbar.Location = new System.Drawing.Point(2, 38);
            this.sbdToolbar.Manager = this.bmMain;
            this.sbdToolbar.Name = "sbdToolbar";
            this.sbdToolbar.Size = new System.Drawing.Size(848, 28);
            this.sbdToolbar.Text = "standaloneBarDockControl1";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMain;
            this.barDockControlTop.Size = new System.Drawing.Size(1075, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 599);
            this.barDockControlLeft.Manager = this.bmMain;
            this.barDockControlLeft.Size = new System.Drawing.Size(1075, 0);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlRight.Location = new System.Drawing.Point(0, 0);
            this.barDockControlRight.Manager = this.bmMain;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 599);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl1.Location = new System.Drawing.Point(1075, 0);
            this.barDockControl1.Manager = this.bmMain;
            this.barDockControl1.Size = new System.Drawing.Size(0, 599);
            // 
            // dmMain
            // 
            this.dmMain.Form = this;
            this.dmMain.MenuManager = this.bmMain;
            this.dmMain.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpSummary});
            this.dmMain.TopZIndexControls.AddRange(new string[] {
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
            this.dmMain.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dmMain_StartDocking);
            // 
            // dpSummary
            // 
            this.dpSummary.Controls.Add(this.dpcSummery);
            this.dpSummary.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpSummary.ID = new System.Guid("d79c4f16-41d3-4fa2-b111-5d73970f52a7");
            this.dpSummary.Location = new System.Drawing.Point(852, 0);
            this.dpSummary.Name = "dpSummary";
            this.dpSummary.Options.AllowDockBottom = false;
            this.dpSummary.Options.AllowDockFill = false;
            this.dpSummary.Options.AllowDockLeft = false;
            this.dpSummary.Options.AllowDockTop = false;
            this.dpSummary.Options.AllowFloating = false;
            this.dpSummary.Options.FloatOnDblClick = false;
            this.dpSummary.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.Left;
            this.dpSummary.Options.ShowCloseButton = false;
            this.dpSummary.Options.ShowMaximizeButton = false;
            this.dpSummary.OriginalSize = new System.Drawing.Size(223, 200);
            this.dpSummary.Size = new System.Drawing.Size(223, 599);
            this.dpSummary.Text = "Summary";
            // 
            // dpcSummery
            // 
            this.dpcSummery.Controls.Add(this.tlSummary);
            this.dpcSummery.Location = new System.Drawing.Point(5, 38);
            this.dpcSummery.Name = "dpcSummery";
            this.dpcSummery.Size = new System.Drawing.Size(214, 557);
            this.dpcSummery.TabIndex = 0;
            // 
            // tlSummary
            // 
            this.tlSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlSummary.FindPanelVisible = true;
            this.tlSummary.Location = new System.Drawing.Point(0, 0);
            this.tlSummary.Name = "tlSummary";
            this.tlSummary.Size = new System.Drawing.Size(214, 557);
            this.tlSummary.TabIndex = 0;
            // 
            // miGlba
            // 
            this.miGlba.Caption = "GLBA";
            this.miGlba.Id = 3;
            this.miGlba.Name = "miGlba";
            // 
            // miHippa
            // 
            this.miHippa.Caption = "HIPAA";
            this.miHippa.Id = 4;
            this.miHippa.Name = "miHippa";
            // 
            // miPCI
            // 
            this.miPCI.Caption = "PCI";
            this.miPCI.Id = 5;
            this.miPCI.Name = "miPCI";
            // 
            // miSarbox
            // 
            this.miSarbox.Caption = "SARBOX";
            this.miSarbox.Id = 6;
            this.miSarbox.Name = "miSarbox";
            // 
            // miFromFile
            // 
            this.miFromFile.Caption = "From file";
            this.miFromFile.Id = 7;
            this.miFromFile.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Folder_Open_16;
            this.miFromFile.Name = "miFromFile";
            this.miFromFile.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFilter_ItemClick);
            // 
            // btnApply
            // 
            this.btnApply.Caption = "Apply";
            this.btnApply.Id = 13;
            this.btnApply.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Check_16;
            this.btnApply.Name = "btnApply";
            // 
            // btnCancel
            // 
            this.btnCancel.Caption = "Cancel";
            this.btnCancel.Id = 14;
            this.btnCancel.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Delete_16;
            this.btnCancel.Name = "btnCancel";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "Filter settings changed";
            this.barStaticItem1.Id = 15;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.OptionsBar.DrawBorder = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // nfMain
            // 
            this.nfMain.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.nfMain.Controls.Add(this.npEmpty);
            this.nfMain.Controls.Add(this.npServer);
            this.nfMain.Controls.Add(this.npDatabase);
            this.nfMain.Controls.Add(this.npAdvancedFilter);
            this.nfMain.Controls.Add(this.npNotConnectable);
            this.nfMain.Location = new System.Drawing.Point(0, 68);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npEmpty,
            this.npServer,
            this.npDatabase,
            this.npAdvancedFilter,
            this.npNotConnectable});
            this.nfMain.SelectedPage = this.npEmpty;
            this.nfMain.Size = new System.Drawing.Size(852, 531);
            this.nfMain.TabIndex = 5;
            this.nfMain.Text = "Main";
            this.nfMain.TransitionAnimationProperties.FrameCount = 0;
            this.nfMain.TransitionType = DevExpress.Utils.Animation.Transitions.SlideFade;
            // 
            // npEmpty
            // 
            this.npEmpty.Controls.Add(this.lcEmpty);
            this.npEmpty.Name = "npEmpty";
            this.npEmpty.Size = new System.Drawing.Size(852, 531);
            // 
            // lcEmpty
            // 
            this.lcEmpty.AllowCustomization = false;
            this.lcEmpty.Appearance.Control.BorderColor = System.Drawing.Color.Transparent;
            this.lcEmpty.Appearance.Control.Options.UseBorderColor = true;
            this.lcEmpty.Controls.Add(this.lblPleaseSelectServer);
            this.lcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcEmpty.Location = new System.Drawing.Point(0, 0);
            this.lcEmpty.Name = "lcEmpty";
            this.lcEmpty.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(699, 79, 511, 597);
            this.lcEmpty.Root = this.lcgEmpty;
            this.lcEmpty.Size = new System.Drawing.Size(852, 531);
            this.lcEmpty.TabIndex = 0;
            this.lcEmpty.Text = "layoutControl1";
            // 
            // lblPleaseSelectServer
            // 
            this.lblPleaseSelectServer.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Information_32;
            this.lblPleaseSelectServer.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPleaseSelectServer.Appearance.Options.UseImage = true;
            this.lblPleaseSelectServer.Appearance.Options.UseImageAlign = true;
            this.lblPleaseSelectServer.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblPleaseSelectServer.IndentBetweenImageAndText = 5;
            this.lblPleaseSelectServer.Location = new System.Drawing.Point(263, 247);
            this.lblPleaseSelectServer.Name = "lblPleaseSelectServer";
            this.lblPleaseSelectServer.Size = new System.Drawing.Size(326, 36);
            this.lblPleaseSelectServer.StyleController = this.lcEmpty;
            this.lblPleaseSelectServer.TabIndex = 0;
            this.lblPleaseSelectServer.Text = "Please select a server or a database to set up auditing filter";
            // 
            // lcgEmpty
            // 
            this.lcgEmpty.AllowCustomizeChildren = false;
            this.lcgEmpty.AppearanceGroup.BorderColor = System.Drawing.Color.Transparent;
            this.lcgEmpty.AppearanceGroup.Options.UseBorderColor = true;
            this.lcgEmpty.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciEmpty});
            this.lcgEmpty.Location = new System.Drawing.Point(0, 0);
            this.lcgEmpty.Name = "Root";
            this.lcgEmpty.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgEmpty.Size = new System.Drawing.Size(852, 531);
            this.lcgEmpty.TextVisible = false;
            // 
            // lciEmpty
            // 
            this.lciEmpty.AppearanceItemCaption.BorderColor = System.Drawing.Color.Transparent;
            this.lciEmpty.AppearanceItemCaption.Options.UseBorderColor = true;
            this.lciEmpty.Control = this.lblPleaseSelectServer;
            this.lciEmpty.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciEmpty.Location = new System.Drawing.Point(0, 0);
            this.lciEmpty.Name = "lciEmpty";
            this.lciEmpty.Size = new System.Drawing.Size(850, 529);
            this.lciEmpty.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty.TextVisible = false;
            this.lciEmpty.TrimClientAreaToControl = false;
            // 
            // npServer
            // 
            this.npServer.Controls.Add(this.lcServer);
            this.npServer.Name = "npServer";
            this.npServer.Size = new System.Drawing.Size(852, 531);
            // 
            // lcServer
            // 
            this.lcServer.AllowCustomization = false;
            this.lcServer.Controls.Add(this.spcServer);
            this.lcServer.Controls.Add(this.tlServerOperations);
            this.lcServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcServer.Location = new System.Drawing.Point(0, 0);
            this.lcServer.Name = "lcServer";
            this.lcServer.Root = this.lcgServers;
            this.lcServer.Size = new System.Drawing.Size(852, 531);
            this.lcServer.TabIndex = 2;
            this.lcServer.Text = "layoutControl1";
            // 
            // spcServer
            // 
            this.spcServer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.spcServer.Location = new System.Drawing.Point(243, 0);
            this.spcServer.Name = "spcServer";
            // 
            // spcServer.Panel1
            // 
            this.spcServer.Panel1.Controls.Add(this.lcServerApplications);
            this.spcServer.Panel1.MinSize = 230;
            this.spcServer.Panel1.Text = "Panel1";
            // 
            // spcServer.Panel2
            // 
            this.spcServer.Panel2.Controls.Add(this.lcServerLogins);
            this.spcServer.Panel2.MinSize = 230;
            this.spcServer.Panel2.Text = "Panel2";
            this.spcServer.Size = new System.Drawing.Size(609, 531);
            this.spcServer.SplitterPosition = 331;
            this.spcServer.TabIndex = 1;
            this.spcServer.Text = "splitContainerControl1";
            // 
            // lcServerApplications
            // 
            this.lcServerApplications.AllowCustomization = false;
            this.lcServerApplications.Controls.Add(this.clApplications);
            this.lcServerApplications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcServerApplications.Location = new System.Drawing.Point(0, 0);
            this.lcServerApplications.Name = "lcServerApplications";
            this.lcServerApplications.Root = this.lcgServerApplications;
            this.lcServerApplications.Size = new System.Drawing.Size(331, 531);
            this.lcServerApplications.TabIndex = 0;
            this.lcServerApplications.Text = "layoutControl1";
            // 
            // clApplications
            // 
            this.clApplications.IsDatabasesInList = false;
            this.clApplications.ItemsImage = null;
            this.clApplications.Location = new System.Drawing.Point(2, 2);
            this.clApplications.Name = "clApplications";
            this.clApplications.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clApplications.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clApplications.ShowSelectionColumn = true;
            this.clApplications.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clApplications.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clApplications.Size = new System.Drawing.Size(327, 527);
            this.clApplications.TabIndex = 4;
            this.clApplications.Title = "Applications";
            this.clApplications.TitleImage = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Window_16;
            this.clApplications.Exception += new System.Action<System.Exception,string>(this.Exception);
            // 
            // lcgServerApplications
            // 
            this.lcgServerApplications.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgServerApplications.GroupBordersVisible = false;
            this.lcgServerApplications.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8});
            this.lcgServerApplications.Location = new System.Drawing.Point(0, 0);
            this.lcgServerApplications.Name = "Root";
            this.lcgServerApplications.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgServerApplications.Size = new System.Drawing.Size(331, 531);
            this.lcgServerApplications.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.clApplications;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(331, 531);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // lcServerLogins
            // 
            this.lcServerLogins.AllowCustomization = false;
            this.lcServerLogins.Controls.Add(this.clLogins);
            this.lcServerLogins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcServerLogins.Location = new System.Drawing.Point(0, 0);
            this.lcServerLogins.Name = "lcServerLogins";
            this.lcServerLogins.Root = this.lcgServerLogins;
            this.lcServerLogins.Size = new System.Drawing.Size(266, 531);
            this.lcServerLogins.TabIndex = 1;
            this.lcServerLogins.Text = "layoutControl1";
            // 
            // clLogins
            // 
            this.clLogins.IsDatabasesInList = false;
            this.clLogins.ItemsImage = null;
            this.clLogins.Location = new System.Drawing.Point(2, 2);
            this.clLogins.Name = "clLogins";
            this.clLogins.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clLogins.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clLogins.ShowSelectionColumn = true;
            this.clLogins.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clLogins.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.clLogins.Size = new System.Drawing.Size(262, 527);
            this.clLogins.TabIndex = 4;
            this.clLogins.Title = "Logins";
            this.clLogins.TitleImage = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Login_16;
            this.clLogins.Exception += new System.Action<System.Exception,string>(this.Exception);
            // 
            // lcgServerLogins
            // 
            this.lcgServerLogins.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgServerLogins.GroupBordersVisible = false;
            this.lcgServerLogins.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciLogins});
            this.lcgServerLogins.Location = new System.Drawing.Point(0, 0);
            this.lcgServerLogins.Name = "lcgServerLogins";
            this.lcgServerLogins.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgServerLogins.Size = new System.Drawing.Size(266, 531);
            this.lcgServerLogins.TextVisible = false;
            // 
            // lciLogins
            // 
            this.lciLogins.Control = this.clLogins;
            this.lciLogins.Location = new System.Drawing.Point(0, 0);
            this.lciLogins.Name = "lciLogins";
            this.lciLogins.Size = new System.Drawing.Size(266, 531);
            this.lciLogins.TextSize = new System.Drawing.Size(0, 0);
            this.lciLogins.TextVisible = false;
            // 
            // tlServerOperations
            // 
            this.tlServerOperations.Location = new System.Drawing.Point(2, 2);
            this.tlServerOperations.Name = "tlServerOperations";
            this.tlServerOperations.OperationsToShow = SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree.ShowOperations.Server;
            this.tlServerOperations.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.tlServerOperations.Size = new System.Drawing.Size(239, 527);
            this.tlServerOperations.TabIndex = 0;
            this.tlServerOperations.Exception += new System.Action<System.Exception,string>(this.Exception);
            // 
            // lcgServers
            // 
            this.lcgServers.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgServers.GroupBordersVisible = false;
            this.lcgServers.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciApplicationsAndLogins,
            this.layoutControlItem7});
            this.lcgServers.Location = new System.Drawing.Point(0, 0);
            this.lcgServers.Name = "lcgServers";
            this.lcgServers.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgServers.Size = new System.Drawing.Size(852, 531);
            this.lcgServers.TextVisible = false;
            // 
            // lciApplicationsAndLogins
            // 
            this.lciApplicationsAndLogins.Control = this.spcServer;
            this.lciApplicationsAndLogins.Location = new System.Drawing.Point(243, 0);
            this.lciApplicationsAndLogins.Name = "lciApplicationsAndLogins";
            this.lciApplicationsAndLogins.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciApplicationsAndLogins.Size = new System.Drawing.Size(609, 531);
            this.lciApplicationsAndLogins.TextSize = new System.Drawing.Size(0, 0);
            this.lciApplicationsAndLogins.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.tlServerOperations;
            this.layoutControlItem7.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(243, 0);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(243, 5);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(243, 531);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // npDatabase
            // 
            this.npDatabase.Controls.Add(this.lcDatabase);
            this.npDatabase.Name = "npDatabase";
            this.npDatabase.Size = new System.Drawing.Size(852, 531);
            // 
            // lcDatabase
            // 
            this.lcDatabase.AllowCustomization = false;
            this.lcDatabase.Controls.Add(this.grdDatabaseObjects);
            this.lcDatabase.Controls.Add(this.tlDatabaseOperations);
            this.lcDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDatabase.Location = new System.Drawing.Point(0, 0);
            this.lcDatabase.Name = "lcDatabase";
            this.lcDatabase.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1116, 449, 557, 476);
            this.lcDatabase.Root = this.lcgDatabase;
            this.lcDatabase.Size = new System.Drawing.Size(852, 531);
            this.lcDatabase.TabIndex = 1;
            this.lcDatabase.Text = "layoutControl1";
            // 
            // grdDatabaseObjects
            // 
            this.grdDatabaseObjects.Location = new System.Drawing.Point(252, 2);
            this.grdDatabaseObjects.Name = "grdDatabaseObjects";
            this.grdDatabaseObjects.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.grdDatabaseObjects.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.grdDatabaseObjects.Size = new System.Drawing.Size(598, 527);
            this.grdDatabaseObjects.TabIndex = 17;
            this.grdDatabaseObjects.Exception += new System.Action<System.Exception,string>(this.Exception);
            // 
            // tlDatabaseOperations
            // 
            this.tlDatabaseOperations.Location = new System.Drawing.Point(2, 2);
            this.tlDatabaseOperations.Name = "tlDatabaseOperations";
            this.tlDatabaseOperations.OperationsToShow = SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree.ShowOperations.Database;
            this.tlDatabaseOperations.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.tlDatabaseOperations.Size = new System.Drawing.Size(246, 527);
            this.tlDatabaseOperations.TabIndex = 15;
            this.tlDatabaseOperations.Exception += new System.Action<System.Exception,string>(this.Exception);
            // 
            // lcgDatabase
            // 
            this.lcgDatabase.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDatabase.GroupBordersVisible = false;
            this.lcgDatabase.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup3,
            this.layoutControlGroup2});
            this.lcgDatabase.Location = new System.Drawing.Point(0, 0);
            this.lcgDatabase.Name = "Root";
            this.lcgDatabase.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgDatabase.Size = new System.Drawing.Size(852, 531);
            this.lcgDatabase.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup3.Location = new System.Drawing.Point(250, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Size = new System.Drawing.Size(602, 531);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.grdDatabaseObjects;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(602, 531);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(250, 531);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.tlDatabaseOperations;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(250, 0);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(250, 5);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(250, 531);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // npAdvancedFilter
            // 
            this.npAdvancedFilter.Controls.Add(this.lcAdvanced);
            this.npAdvancedFilter.Name = "npAdvancedFilter";
            this.npAdvancedFilter.Size = new System.Drawing.Size(852, 531);
            // 
            // lcAdvanced
            // 
            this.lcAdvanced.AllowCustomization = false;
            this.lcAdvanced.Controls.Add(this.advancedFilter);
            this.lcAdvanced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAdvanced.Location = new System.Drawing.Point(0, 0);
            this.lcAdvanced.Name = "lcAdvanced";
            this.lcAdvanced.Root = this.lcgAdvanced;
            this.lcAdvanced.Size = new System.Drawing.Size(852, 531);
            this.lcAdvanced.TabIndex = 1;
            this.lcAdvanced.Text = "layoutControl2";
            // 
            // advancedFilter
            // 
            this.advancedFilter.CustomApplications = null;
            this.advancedFilter.CustomDatabases = null;
            this.advancedFilter.CustomLogins = null;
            this.advancedFilter.CustomObjects = null;
            this.advancedFilter.CustomSchemas = null;
            this.advancedFilter.CustomServers = null;
            this.advancedFilter.Location = new System.Drawing.Point(2, 2);
            this.advancedFilter.Mode = SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilterMode.Filter;
            this.advancedFilter.Name = "advancedFilter";
            this.advancedFilter.Size = new System.Drawing.Size(848, 527);
            this.advancedFilter.TabIndex = 0;
            this.advancedFilter.Exception += new System.Action<System.Exception,string>(this.Exception);
            this.advancedFilter.SettingsChanged += new System.Action(this.advancedFilter_SettingsChanged);
            // 
            // lcgAdvanced
            // 
            this.lcgAdvanced.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAdvanced.GroupBordersVisible = false;
            this.lcgAdvanced.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.lcgAdvanced.Location = new System.Drawing.Point(0, 0);
            this.lcgAdvanced.Name = "lcgAdvanced";
            this.lcgAdvanced.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAdvanced.Size = new System.Drawing.Size(852, 531);
            this.lcgAdvanced.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.advancedFilter;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(852, 531);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // npNotConnectable
            // 
            this.npNotConnectable.Controls.Add(this.fixServer);
            this.npNotConnectable.Name = "npNotConnectable";
            this.npNotConnectable.Size = new System.Drawing.Size(852, 531);
            // 
            // fixServer
            // 
            this.fixServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixServer.Location = new System.Drawing.Point(0, 0);
            this.fixServer.Name = "fixServer";
            this.fixServer.Size = new System.Drawing.Size(852, 531);
            this.fixServer.TabIndex = 0;
            // 
            // accordionControlElement4
            // 
            this.accordionControlElement4.Name = "accordionControlElement4";
            this.accordionControlElement4.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.accordionControlElement4.Text = "Element4";
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.barApplyCancel);
            this.lcMain.Controls.Add(this.sbdToolbar);
            this.lcMain.Controls.Add(this.nfMain);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lcMain.Root = this.lcgMain;
            this.lcMain.Size = new System.Drawing.Size(852, 599);
            this.lcMain.TabIndex = 11;
            this.lcMain.Text = "layoutControl2";
            // 
            // barApplyCancel
            // 
            this.barApplyCancel.Caption = "Filter settings changed";
            this.barApplyCancel.Location = new System.Drawing.Point(2, 2);
            this.barApplyCancel.MaximumSize = new System.Drawing.Size(0, 32);
            this.barApplyCancel.MinimumSize = new System.Drawing.Size(154, 32);
            this.barApplyCancel.Name = "barApplyCancel";
            this.barApplyCancel.Size = new System.Drawing.Size(848, 32);
            this.barApplyCancel.TabIndex = 12;
            this.barApplyCancel.ApplyClick += new System.Action(this.barApplyCancel_ApplyClick);
            this.barApplyCancel.CancelClick += new System.Action(this.barApplyCancel_CancelClick);
            // 
            // lcgMain
            // 
            this.lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciCenter,
            this.lciToolbar,
            this.lciApplyCancelBar});
            this.lcgMain.Location = new System.Drawing.Point(0, 0);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgMain.Size = new System.Drawing.Size(852, 599);
            this.lcgMain.TextVisible = false;
            // 
            // lciCenter
            // 
            this.lciCenter.Control = this.nfMain;
            this.lciCenter.Location = new System.Drawing.Point(0, 68);
            this.lciCenter.Name = "lciCenter";
            this.lciCenter.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciCenter.Size = new System.Drawing.Size(852, 531);
            this.lciCenter.TextSize = new System.Drawing.Size(0, 0);
            this.lciCenter.TextVisible = false;
            // 
            // lciToolbar
            // 
            this.lciToolbar.Control = this.sbdToolbar;
            this.lciToolbar.Location = new System.Drawing.Point(0, 36);
            this.lciToolbar.Name = "lciToolbar";
            this.lciToolbar.Size = new System.Drawing.Size(852, 32);
            this.lciToolbar.TextSize = new System.Drawing.Size(0, 0);
            this.lciToolbar.TextVisible = false;
            // 
            // lciApplyCancelBar
            // 
            this.lciApplyCancelBar.Control = this.barApplyCancel;
            this.lciApplyCancelBar.Location = new System.Drawing.Point(0, 0);
            this.lciApplyCancelBar.Name = "lciApplyCancelBar";
            this.lciApplyCancelBar.Size = new System.Drawing.Size(852, 36);
            this.lciApplyCancelBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciApplyCancelBar.TextVisible = false;
            this.lciApplyCancelBar.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // AuditingFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.lcMain);
            this.Controls.Add(this.dpSummary);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AuditingFilter";
            this.Size = new System.Drawing.Size(1075, 599);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmImportFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
            this.dpSummary.ResumeLayout(false);
            this.dpcSummery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).EndInit();
            this.lcEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgEmpty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).EndInit();
            this.npServer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcServer)).EndInit();
            this.lcServer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcServer)).EndInit();
            this.spcServer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcServerApplications)).EndInit();
            this.lcServerApplications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgServerApplications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcServerLogins)).EndInit();
            this.lcServerLogins.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgServerLogins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLogins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplicationsAndLogins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.npDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDatabase)).EndInit();
            this.lcDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.npAdvancedFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcAdvanced)).EndInit();
            this.lcAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdvanced)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.npNotConnectable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciToolbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciApplyCancelBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.BarManager bmMain;
        private DevExpress.XtraBars.Bar tbMain;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npEmpty;
        private DevExpress.XtraBars.Navigation.NavigationPage npServer;
        private DevExpress.XtraBars.Navigation.NavigationPage npDatabase;        
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement4;
        private DevExpress.XtraEditors.LabelControl lblPleaseSelectServer;
        private DevExpress.XtraLayout.LayoutControl lcEmpty;
        private DevExpress.XtraLayout.LayoutControlGroup lcgEmpty;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty;
        private DevExpress.XtraBars.Navigation.NavigationPage npAdvancedFilter;        
        
        private DevExpress.XtraLayout.LayoutControl lcServerApplications;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServerApplications;
        private DevExpress.XtraLayout.LayoutControl lcServerLogins;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServerLogins;
        private DevExpress.XtraLayout.LayoutControl lcDatabase;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDatabase;
        private DevExpress.XtraBars.PopupMenu pmImportFilter;
        private DevExpress.XtraBars.BarButtonItem miGlba;
        private DevExpress.XtraBars.BarButtonItem miHippa;
        private DevExpress.XtraBars.BarButtonItem miPCI;
        private DevExpress.XtraBars.BarButtonItem miSarbox;
        private DevExpress.XtraBars.BarButtonItem miFromFile;
        
        private OperationsTree tlServerOperations;
        private DevExpress.XtraEditors.SplitContainerControl spcServer;
        private DevExpress.XtraLayout.LayoutControl lcServer;
        private DevExpress.XtraLayout.LayoutControlGroup lcgServers;
        private DevExpress.XtraLayout.LayoutControlItem lciApplicationsAndLogins;
        
        private CheckList clLogins;
        private DevExpress.XtraLayout.LayoutControlItem lciLogins;

        private OperationsTree tlDatabaseOperations;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraBars.BarButtonItem btnAdvancedFilter;
        
        private CheckList clApplications;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        private DevExpress.XtraBars.Docking.DockPanel dpSummary;
        private DevExpress.XtraBars.Docking.ControlContainer dpcSummery;
        private DevExpress.XtraBars.BarStaticItem lblFilter;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarButtonItem btnApply;
        private DevExpress.XtraBars.BarButtonItem btnCancel;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        
        private Objects grdDatabaseObjects;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private Summary tlSummary;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdToolbar;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private ApplyCancelBar barApplyCancel;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciCenter;
        private DevExpress.XtraLayout.LayoutControlItem lciToolbar;
        private DevExpress.XtraLayout.LayoutControlItem lciApplyCancelBar;
        private AdvancedFilter advancedFilter;
        private DevExpress.XtraLayout.LayoutControl lcAdvanced;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAdvanced;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraBars.BarButtonItem btnImportFilter;
        private DevExpress.XtraBars.BarButtonItem btnCompliance;
        private DevExpress.XtraBars.BarButtonItem btnExportFilter;
        private DevExpress.XtraBars.Navigation.NavigationPage npNotConnectable;
        private FixServer fixServer;
    }
}
