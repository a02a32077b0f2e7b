namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsManagement
{
    partial class AlertsManagement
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
            this.lciAlertsManagement = new DevExpress.XtraLayout.LayoutControl();
            this.standaloneMainBar = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bmCommands = new DevExpress.XtraBars.BarManager(this.components);
            this.mainBar = new DevExpress.XtraBars.Bar();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.btnEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.btnDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.btnDisable = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnImport = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem7 = new DevExpress.XtraBars.BarStaticItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem8 = new DevExpress.XtraBars.BarStaticItem();
            this.btnResetSystemAlerts = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dmMain = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpSummary = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpcSummery = new DevExpress.XtraBars.Docking.ControlContainer();
            this.txtAlertSummary = new SelsaRen.Audit.UI.Shared.Controls.Configure.Summary();
            this.barStaticItem5 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem6 = new DevExpress.XtraBars.BarStaticItem();
            this.lcgAlertsManagement = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciStanaloneMainBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciMain = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.toolTip = new DevExpress.Utils.ToolTipController(this.components);
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npAlertsManagement = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.gridAlertsManagement = new DevExpress.XtraGrid.GridControl();
            this.gridViewAlertsManagement = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBandAlertSeverity = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colAlertSeverityImage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colAlertStatus = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandAlertsManagement = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colAlertName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colAffectedServers = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBandFixedWidth = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colAlertCategoryImage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colAlertCategory = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colAlertSeverityLevel = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.npNoAlertRules = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcNoAlertRules = new DevExpress.XtraLayout.LayoutControl();
            this.lblNoAlertsInGrid = new DevExpress.XtraEditors.LabelControl();
            this.lcgNoAlertRules = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciNoAlertRules = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertsManagement)).BeginInit();
            this.lciAlertsManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bmCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).BeginInit();
            this.dpSummary.SuspendLayout();
            this.dpcSummery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertsManagement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStanaloneMainBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npAlertsManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAlertsManagement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAlertsManagement)).BeginInit();
            this.npNoAlertRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcNoAlertRules)).BeginInit();
            this.lcNoAlertRules.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNoAlertRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNoAlertRules)).BeginInit();
            this.SuspendLayout();
            // 
            // lciAlertsManagement
            // 
            this.lciAlertsManagement.AllowCustomization = false;
            this.lciAlertsManagement.Controls.Add(this.nfMain);
            this.lciAlertsManagement.Controls.Add(this.standaloneMainBar);
            this.lciAlertsManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lciAlertsManagement.Location = new System.Drawing.Point(0, 0);
            this.lciAlertsManagement.Name = "lciAlertsManagement";
            this.lciAlertsManagement.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(914, 277, 250, 350);
            this.lciAlertsManagement.Root = this.lcgAlertsManagement;
            this.lciAlertsManagement.Size = new System.Drawing.Size(655, 513);
            this.lciAlertsManagement.TabIndex = 0;
            this.lciAlertsManagement.Text = "layoutControl1";
            // 
            // standaloneMainBar
            // 
            this.standaloneMainBar.CausesValidation = false;
            this.standaloneMainBar.Location = new System.Drawing.Point(0, 0);
            this.standaloneMainBar.Manager = this.bmCommands;
            this.standaloneMainBar.Name = "standaloneMainBar";
            this.standaloneMainBar.Size = new System.Drawing.Size(655, 31);
            this.standaloneMainBar.Text = "standaloneBarDockControl1";
            // 
            // bmCommands
            // 
            this.bmCommands.AllowShowToolbarsPopup = false;
            this.bmCommands.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
            this.bmCommands.DockControls.Add(this.barDockControlTop);
            this.bmCommands.DockControls.Add(this.barDockControlBottom);
            this.bmCommands.DockControls.Add(this.barDockControlLeft);
            this.bmCommands.DockControls.Add(this.barDockControlRight);
            this.bmCommands.DockControls.Add(this.standaloneMainBar);
            this.bmCommands.DockManager = this.dmMain;
            this.bmCommands.Form = this;
            this.bmCommands.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAdd,
            this.btnResetSystemAlerts,
            this.btnEdit,
            this.btnDelete,
            this.btnDisable,
            this.btnFind,
            this.btnImport,
            this.btnExport,
            this.barStaticItem1,
            this.barStaticItem2,
            this.barStaticItem3,
            this.barStaticItem4,
            this.barStaticItem5,
            this.barStaticItem6,
            this.barStaticItem7,
            this.barStaticItem8});
            this.bmCommands.MaxItemId = 57;
            this.bmCommands.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.bmCommands_HighlightedLinkChanged);
            // 
            // mainBar
            // 
            this.mainBar.BarName = "mainTools";
            this.mainBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.mainBar.DockCol = 0;
            this.mainBar.DockRow = 0;
            this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.mainBar.FloatLocation = new System.Drawing.Point(246, 165);
            this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(((DevExpress.XtraBars.BarLinkUserDefines)((DevExpress.XtraBars.BarLinkUserDefines.PaintStyle | DevExpress.XtraBars.BarLinkUserDefines.KeyTip))), this.btnAdd, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem1, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnEdit, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem2, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDelete, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem3, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDisable, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem4, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnFind, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnImport, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem7, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExport, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem8, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnResetSystemAlerts, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu)});
            this.mainBar.OptionsBar.DrawBorder = false;
            this.mainBar.OptionsBar.DrawDragBorder = false;
            this.mainBar.OptionsBar.UseWholeRow = true;
            this.mainBar.StandaloneBarDockControl = this.standaloneMainBar;
            this.mainBar.Text = "Main tools";
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = "New";
            this.btnAdd.Id = 1;
            this.btnAdd.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Add_16;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem1.Id = 49;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnEdit
            // 
            this.btnEdit.Caption = "Edit";
            this.btnEdit.Id = 38;
            this.btnEdit.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Edit_16;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEdit_ItemClick);
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem2.Id = 50;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = "Delete";
            this.btnDelete.Id = 39;
            this.btnDelete.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Alert_Delete_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem3.Id = 51;
            this.barStaticItem3.Name = "barStaticItem3";
            this.barStaticItem3.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnDisable
            // 
            this.btnDisable.Caption = "Disable";
            this.btnDisable.Id = 40;
            this.btnDisable.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Disable_16;
            this.btnDisable.Name = "btnDisable";
            this.btnDisable.Tag = false;
            this.btnDisable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDisable_ItemClick);
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem4.Id = 52;
            this.barStaticItem4.Name = "barStaticItem4";
            this.barStaticItem4.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 46;
            this.btnFind.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.btnFind.Name = "btnFind";
            this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_ItemClick);
            // 
            // btnImport
            // 
            this.btnImport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnImport.Caption = "Import";
            this.btnImport.Id = 47;
            this.btnImport.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Import_16;
            this.btnImport.Name = "btnImport";
            this.btnImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImport_ItemClick);
            // 
            // barStaticItem7
            // 
            this.barStaticItem7.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem7.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem7.Id = 55;
            this.barStaticItem7.Name = "barStaticItem7";
            this.barStaticItem7.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnExport
            // 
            this.btnExport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnExport.Caption = "Export";
            this.btnExport.Id = 48;
            this.btnExport.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Export_16;
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_ItemClick);
            // 
            // barStaticItem8
            // 
            this.barStaticItem8.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem8.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem8.Id = 56;
            this.barStaticItem8.Name = "barStaticItem8";
            this.barStaticItem8.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnResetSystemAlerts
            // 
            this.btnResetSystemAlerts.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnResetSystemAlerts.Caption = "Reset system alerts";
            this.btnResetSystemAlerts.Id = 25;
            this.btnResetSystemAlerts.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Reset_16;
            this.btnResetSystemAlerts.Name = "btnResetSystemAlerts";
            this.btnResetSystemAlerts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnResetSystemAlerts_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmCommands;
            this.barDockControlTop.Size = new System.Drawing.Size(1136, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 513);
            this.barDockControlBottom.Manager = this.bmCommands;
            this.barDockControlBottom.Size = new System.Drawing.Size(1136, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmCommands;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 513);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1136, 0);
            this.barDockControlRight.Manager = this.bmCommands;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 513);
            // 
            // dmMain
            // 
            this.dmMain.Form = this;
            this.dmMain.MenuManager = this.bmCommands;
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
            this.dpSummary.ID = new System.Guid("5394cd7b-bf98-431f-96e5-dfd2f4ead581");
            this.dpSummary.Location = new System.Drawing.Point(655, 0);
            this.dpSummary.Name = "dpSummary";
            this.dpSummary.Options.AllowDockAsTabbedDocument = false;
            this.dpSummary.Options.AllowDockBottom = false;
            this.dpSummary.Options.AllowDockFill = false;
            this.dpSummary.Options.AllowDockLeft = false;
            this.dpSummary.Options.AllowDockTop = false;
            this.dpSummary.Options.AllowFloating = false;
            this.dpSummary.Options.FloatOnDblClick = false;
            this.dpSummary.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.EastWest;
            this.dpSummary.Options.ShowCloseButton = false;
            this.dpSummary.Options.ShowMaximizeButton = false;
            this.dpSummary.OriginalSize = new System.Drawing.Size(481, 200);
            this.dpSummary.Size = new System.Drawing.Size(481, 513);
            this.dpSummary.Text = "Summary";
            // 
            // dpcSummery
            // 
            this.dpcSummery.Controls.Add(this.txtAlertSummary);
            this.dpcSummery.Location = new System.Drawing.Point(5, 23);
            this.dpcSummery.Name = "dpcSummery";
            this.dpcSummery.Size = new System.Drawing.Size(472, 486);
            this.dpcSummery.TabIndex = 0;
            // 
            // txtAlertSummary
            // 
            this.txtAlertSummary.AutoSize = true;
            this.txtAlertSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAlertSummary.FindPanelVisible = false;
            this.txtAlertSummary.Location = new System.Drawing.Point(0, 0);
            this.txtAlertSummary.Name = "txtAlertSummary";
            this.txtAlertSummary.Size = new System.Drawing.Size(472, 486);
            this.txtAlertSummary.TabIndex = 2;
            this.txtAlertSummary.WordWrap = true;
            // 
            // barStaticItem5
            // 
            this.barStaticItem5.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem5.Id = 53;
            this.barStaticItem5.Name = "barStaticItem5";
            this.barStaticItem5.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem6
            // 
            this.barStaticItem6.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem6.Id = 54;
            this.barStaticItem6.Name = "barStaticItem6";
            this.barStaticItem6.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // lcgAlertsManagement
            // 
            this.lcgAlertsManagement.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertsManagement.GroupBordersVisible = false;
            this.lcgAlertsManagement.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStanaloneMainBar,
            this.lciMain});
            this.lcgAlertsManagement.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertsManagement.Name = "lcgAlertsManagement";
            this.lcgAlertsManagement.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgAlertsManagement.Size = new System.Drawing.Size(655, 513);
            this.lcgAlertsManagement.TextVisible = false;
            // 
            // lciStanaloneMainBar
            // 
            this.lciStanaloneMainBar.Control = this.standaloneMainBar;
            this.lciStanaloneMainBar.Location = new System.Drawing.Point(0, 0);
            this.lciStanaloneMainBar.Name = "lciStanaloneMainBar";
            this.lciStanaloneMainBar.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciStanaloneMainBar.Size = new System.Drawing.Size(655, 31);
            this.lciStanaloneMainBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciStanaloneMainBar.TextVisible = false;
            // 
            // lciMain
            // 
            this.lciMain.Control = this.nfMain;
            this.lciMain.Location = new System.Drawing.Point(0, 31);
            this.lciMain.Name = "lciMain";
            this.lciMain.Size = new System.Drawing.Size(655, 482);
            this.lciMain.TextSize = new System.Drawing.Size(0, 0);
            this.lciMain.TextVisible = false;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAdd, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnEdit, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDelete, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDisable, DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExport, true)});
            this.popupMenu.Manager = this.bmCommands;
            this.popupMenu.Name = "popupMenu";
            // 
            // toolTip
            // 
            this.toolTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // nfMain
            // 
            this.nfMain.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.nfMain.Controls.Add(this.npAlertsManagement);
            this.nfMain.Controls.Add(this.npNoAlertRules);
            this.nfMain.Location = new System.Drawing.Point(2, 33);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npAlertsManagement,
            this.npNoAlertRules});
            this.nfMain.SelectedPage = this.npAlertsManagement;
            this.nfMain.Size = new System.Drawing.Size(651, 478);
            this.nfMain.TabIndex = 5;
            // 
            // npAlertsManagement
            // 
            this.npAlertsManagement.Controls.Add(this.gridAlertsManagement);
            this.npAlertsManagement.Name = "npAlertsManagement";
            this.npAlertsManagement.Size = new System.Drawing.Size(651, 478);
            // 
            // gridAlertsManagement
            // 
            this.gridAlertsManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAlertsManagement.Location = new System.Drawing.Point(0, 0);
            this.gridAlertsManagement.MainView = this.gridViewAlertsManagement;
            this.gridAlertsManagement.Name = "gridAlertsManagement";
            this.gridAlertsManagement.Size = new System.Drawing.Size(651, 478);
            this.gridAlertsManagement.TabIndex = 0;
            this.gridAlertsManagement.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAlertsManagement});
            // 
            // gridViewAlertsManagement
            // 
            this.gridViewAlertsManagement.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand,
            this.gridBandAlertSeverity,
            this.gridBandAlertsManagement,
            this.gridBandFixedWidth});
            this.gridViewAlertsManagement.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.gridViewAlertsManagement.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colAlertName,
            this.colAffectedServers,
            this.colAlertSeverityImage,
            this.colAlertCategoryImage,
            this.colAlertCategory,
            this.colAlertStatus,
            this.colAlertSeverityLevel});
            this.gridViewAlertsManagement.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewAlertsManagement.GridControl = this.gridAlertsManagement;
            this.gridViewAlertsManagement.GroupCount = 2;
            this.gridViewAlertsManagement.GroupFormat = "[#image]{1}{2} ";
            this.gridViewAlertsManagement.LevelIndent = 0;
            this.gridViewAlertsManagement.Name = "gridViewAlertsManagement";
            this.gridViewAlertsManagement.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewAlertsManagement.OptionsBehavior.ImmediateUpdateRowPosition = false;
            this.gridViewAlertsManagement.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewAlertsManagement.OptionsFind.FindDelay = 200;
            this.gridViewAlertsManagement.OptionsFind.ShowCloseButton = false;
            this.gridViewAlertsManagement.OptionsFind.ShowFindButton = false;
            this.gridViewAlertsManagement.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewAlertsManagement.OptionsSelection.MultiSelect = true;
            this.gridViewAlertsManagement.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewAlertsManagement.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.gridViewAlertsManagement.OptionsView.ColumnAutoWidth = true;
            this.gridViewAlertsManagement.OptionsView.ShowBands = false;
            this.gridViewAlertsManagement.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.gridViewAlertsManagement.OptionsView.ShowChildrenInGroupPanel = true;
            this.gridViewAlertsManagement.OptionsView.ShowColumnHeaders = false;
            this.gridViewAlertsManagement.OptionsView.ShowGroupPanel = false;
            this.gridViewAlertsManagement.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAlertsManagement.OptionsView.ShowIndicator = false;
            this.gridViewAlertsManagement.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAlertsManagement.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAlertsManagement.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAlertStatus, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAlertCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAlertSeverityLevel, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colAlertName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewAlertsManagement.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridViewAlertsManagement_CustomDrawGroupRow);
            this.gridViewAlertsManagement.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gridViewAlertsManagement_PopupMenuShowing);
            this.gridViewAlertsManagement.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewManageAlerting_SelectionChanged);
            this.gridViewAlertsManagement.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridViewManageAlerting_KeyUp);
            this.gridViewAlertsManagement.DoubleClick += new System.EventHandler(this.gridViewManageAlerting_DoubleClick);
            // 
            // gridBand
            // 
            this.gridBand.Caption = "gridBand";
            this.gridBand.Name = "gridBand";
            this.gridBand.OptionsBand.AllowSize = false;
            this.gridBand.OptionsBand.FixedWidth = true;
            this.gridBand.OptionsBand.ShowCaption = false;
            this.gridBand.VisibleIndex = 0;
            this.gridBand.Width = 10;
            // 
            // gridBandAlertSeverity
            // 
            this.gridBandAlertSeverity.Columns.Add(this.colAlertSeverityImage);
            this.gridBandAlertSeverity.Columns.Add(this.colAlertStatus);
            this.gridBandAlertSeverity.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.gridBandAlertSeverity.Name = "gridBandAlertSeverity";
            this.gridBandAlertSeverity.OptionsBand.AllowSize = false;
            this.gridBandAlertSeverity.OptionsBand.FixedWidth = true;
            this.gridBandAlertSeverity.OptionsBand.ShowCaption = false;
            this.gridBandAlertSeverity.VisibleIndex = 1;
            this.gridBandAlertSeverity.Width = 38;
            // 
            // colAlertSeverityImage
            // 
            this.colAlertSeverityImage.Caption = "colAlertSeverityImage";
            this.colAlertSeverityImage.FieldName = "AlertSeverityImage";
            this.colAlertSeverityImage.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.colAlertSeverityImage.Name = "colAlertSeverityImage";
            this.colAlertSeverityImage.OptionsColumn.AllowEdit = false;
            this.colAlertSeverityImage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colAlertSeverityImage.RowCount = 2;
            this.colAlertSeverityImage.Visible = true;
            this.colAlertSeverityImage.Width = 38;
            // 
            // colAlertStatus
            // 
            this.colAlertStatus.Caption = "colAlertStatus";
            this.colAlertStatus.FieldName = "AlertStatus";
            this.colAlertStatus.MinWidth = 10;
            this.colAlertStatus.Name = "colAlertStatus";
            this.colAlertStatus.OptionsColumn.AllowEdit = false;
            this.colAlertStatus.RowIndex = 2;
            // 
            // gridBandAlertsManagement
            // 
            this.gridBandAlertsManagement.Caption = "Alerts management";
            this.gridBandAlertsManagement.Columns.Add(this.colAlertName);
            this.gridBandAlertsManagement.Columns.Add(this.colAffectedServers);
            this.gridBandAlertsManagement.Name = "gridBandAlertsManagement";
            this.gridBandAlertsManagement.VisibleIndex = 2;
            this.gridBandAlertsManagement.Width = 638;
            // 
            // colAlertName
            // 
            this.colAlertName.Caption = "colAlertName";
            this.colAlertName.FieldName = "AlertName";
            this.colAlertName.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Alphabetical;
            this.colAlertName.Name = "colAlertName";
            this.colAlertName.OptionsColumn.AllowEdit = false;
            this.colAlertName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colAlertName.OptionsColumn.ShowCaption = false;
            this.colAlertName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colAlertName.Visible = true;
            this.colAlertName.Width = 638;
            // 
            // colAffectedServers
            // 
            this.colAffectedServers.Caption = "colAffectedServers";
            this.colAffectedServers.FieldName = "AffectedServers";
            this.colAffectedServers.Name = "colAffectedServers";
            this.colAffectedServers.OptionsColumn.AllowEdit = false;
            this.colAffectedServers.OptionsColumn.AllowFocus = false;
            this.colAffectedServers.RowIndex = 1;
            this.colAffectedServers.Visible = true;
            this.colAffectedServers.Width = 638;
            // 
            // gridBandFixedWidth
            // 
            this.gridBandFixedWidth.Caption = "gridBand4";
            this.gridBandFixedWidth.Name = "gridBandFixedWidth";
            this.gridBandFixedWidth.OptionsBand.AllowSize = false;
            this.gridBandFixedWidth.OptionsBand.FixedWidth = true;
            this.gridBandFixedWidth.OptionsBand.ShowCaption = false;
            this.gridBandFixedWidth.VisibleIndex = 3;
            this.gridBandFixedWidth.Width = 20;
            // 
            // colAlertCategoryImage
            // 
            this.colAlertCategoryImage.Caption = "colAlertCategoryImage";
            this.colAlertCategoryImage.FieldName = "AlertCategoryImage";
            this.colAlertCategoryImage.Name = "colAlertCategoryImage";
            this.colAlertCategoryImage.OptionsColumn.AllowEdit = false;
            this.colAlertCategoryImage.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colAlertCategoryImage.RowCount = 2;
            this.colAlertCategoryImage.Width = 83;
            // 
            // colAlertCategory
            // 
            this.colAlertCategory.Caption = "colAlertCategory";
            this.colAlertCategory.FieldName = "AlertCategory";
            this.colAlertCategory.Name = "colAlertCategory";
            this.colAlertCategory.OptionsColumn.AllowEdit = false;
            this.colAlertCategory.Visible = true;
            // 
            // colAlertSeverityLevel
            // 
            this.colAlertSeverityLevel.Caption = "colAlertSeverityLevel";
            this.colAlertSeverityLevel.FieldName = "AlertSeverityLevel";
            this.colAlertSeverityLevel.GroupFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colAlertSeverityLevel.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
            this.colAlertSeverityLevel.Name = "colAlertSeverityLevel";
            this.colAlertSeverityLevel.OptionsColumn.AllowEdit = false;
            this.colAlertSeverityLevel.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colAlertSeverityLevel.OptionsColumn.ShowCaption = false;
            this.colAlertSeverityLevel.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.colAlertSeverityLevel.Visible = true;
            // 
            // npNoAlertRules
            // 
            this.npNoAlertRules.Controls.Add(this.lcNoAlertRules);
            this.npNoAlertRules.Name = "npNoAlertRules";
            this.npNoAlertRules.Size = new System.Drawing.Size(651, 478);
            // 
            // lcNoAlertRules
            // 
            this.lcNoAlertRules.AllowCustomization = false;
            this.lcNoAlertRules.Controls.Add(this.lblNoAlertsInGrid);
            this.lcNoAlertRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcNoAlertRules.Location = new System.Drawing.Point(0, 0);
            this.lcNoAlertRules.Name = "lcNoAlertRules";
            this.lcNoAlertRules.Root = this.lcgNoAlertRules;
            this.lcNoAlertRules.Size = new System.Drawing.Size(651, 478);
            this.lcNoAlertRules.TabIndex = 2;
            // 
            // lblNoAlertsInGrid
            // 
            this.lblNoAlertsInGrid.Appearance.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Information_32;
            this.lblNoAlertsInGrid.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNoAlertsInGrid.Appearance.Options.UseImage = true;
            this.lblNoAlertsInGrid.Appearance.Options.UseImageAlign = true;
            this.lblNoAlertsInGrid.Appearance.Options.UseTextOptions = true;
            this.lblNoAlertsInGrid.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNoAlertsInGrid.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblNoAlertsInGrid.IndentBetweenImageAndText = 5;
            this.lblNoAlertsInGrid.Location = new System.Drawing.Point(220, 221);
            this.lblNoAlertsInGrid.Name = "lblNoAlertsInGrid";
            this.lblNoAlertsInGrid.Size = new System.Drawing.Size(210, 36);
            this.lblNoAlertsInGrid.StyleController = this.lcNoAlertRules;
            this.lblNoAlertsInGrid.TabIndex = 1;
            this.lblNoAlertsInGrid.Text = "There are no alert rules to manage.";
            // 
            // lcgNoAlertRules
            // 
            this.lcgNoAlertRules.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgNoAlertRules.GroupBordersVisible = false;
            this.lcgNoAlertRules.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciNoAlertRules});
            this.lcgNoAlertRules.Location = new System.Drawing.Point(0, 0);
            this.lcgNoAlertRules.Name = "lcgNoAlertRules";
            this.lcgNoAlertRules.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgNoAlertRules.Size = new System.Drawing.Size(651, 478);
            this.lcgNoAlertRules.TextVisible = false;
            // 
            // lciNoAlertRules
            // 
            this.lciNoAlertRules.Control = this.lblNoAlertsInGrid;
            this.lciNoAlertRules.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciNoAlertRules.Location = new System.Drawing.Point(0, 0);
            this.lciNoAlertRules.Name = "lciNoAlertRules";
            this.lciNoAlertRules.Size = new System.Drawing.Size(651, 478);
            this.lciNoAlertRules.TextSize = new System.Drawing.Size(0, 0);
            this.lciNoAlertRules.TextVisible = false;
            this.lciNoAlertRules.TrimClientAreaToControl = false;
            // 
            // AlertsManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lciAlertsManagement);
            this.Controls.Add(this.dpSummary);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AlertsManagement";
            this.Size = new System.Drawing.Size(1136, 513);
            ((System.ComponentModel.ISupportInitialize)(this.lciAlertsManagement)).EndInit();
            this.lciAlertsManagement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bmCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmMain)).EndInit();
            this.dpSummary.ResumeLayout(false);
            this.dpcSummery.ResumeLayout(false);
            this.dpcSummery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertsManagement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStanaloneMainBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npAlertsManagement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAlertsManagement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAlertsManagement)).EndInit();
            this.npNoAlertRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcNoAlertRules)).EndInit();
            this.lcNoAlertRules.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcgNoAlertRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNoAlertRules)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl lciAlertsManagement;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertsManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gridViewAlertsManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertName;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertStatus;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertCategory;
        private DevExpress.XtraBars.Bar mainBar;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager bmCommands;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraGrid.GridControl gridAlertsManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAffectedServers;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertSeverityImage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertCategoryImage;
        private DevExpress.XtraBars.BarButtonItem btnResetSystemAlerts;
        private DevExpress.XtraBars.BarButtonItem btnEdit;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        private DevExpress.XtraBars.BarButtonItem btnDisable;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.Utils.ToolTipController toolTip;

        private DevExpress.XtraBars.StandaloneBarDockControl standaloneMainBar;
        private DevExpress.XtraLayout.LayoutControlItem lciStanaloneMainBar;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAlertSeverityLevel;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private Controls.Configure.Summary txtAlertSummary;
        private DevExpress.XtraBars.BarButtonItem btnImport;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.Docking.DockManager dmMain;
        private DevExpress.XtraBars.Docking.DockPanel dpSummary;
        private DevExpress.XtraBars.Docking.ControlContainer dpcSummery;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandAlertSeverity;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandAlertsManagement;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandFixedWidth;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npAlertsManagement;
        private DevExpress.XtraBars.Navigation.NavigationPage npNoAlertRules;
        private DevExpress.XtraLayout.LayoutControlItem lciMain;
        private DevExpress.XtraEditors.LabelControl lblNoAlertsInGrid;
        private DevExpress.XtraLayout.LayoutControl lcNoAlertRules;
        private DevExpress.XtraLayout.LayoutControlGroup lcgNoAlertRules;
        private DevExpress.XtraLayout.LayoutControlItem lciNoAlertRules;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticItem7;
        private DevExpress.XtraBars.BarStaticItem barStaticItem8;
        private DevExpress.XtraBars.BarStaticItem barStaticItem5;
        private DevExpress.XtraBars.BarStaticItem barStaticItem6;
    }
}
