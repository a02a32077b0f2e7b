namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory
{
    partial class AlertsHistory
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
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertsHistory));
            this.lcAlertHistory = new DevExpress.XtraLayout.LayoutControl();
            this.nfMain = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.npAlertHistoryGrid = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.gcAlertHistory = new DevExpress.XtraGrid.GridControl();
            this.gvAlertHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSevertyImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.npEmpty = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.lcEmpty = new DevExpress.XtraLayout.LayoutControl();
            this.lblNoAlertsInGrid = new DevExpress.XtraEditors.LabelControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciEmptyInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this.pcPager = new SelsaRen.Audit.UI.Shared.Reports.PagerControl();
            this.lblTotalAlerts = new DevExpress.XtraEditors.LabelControl();
            this.sbdcMain = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bmMainMenu = new DevExpress.XtraBars.BarManager(this.components);
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.btnGroupSeverity = new DevExpress.XtraBars.BarButtonItem();
            this.bsiOne = new DevExpress.XtraBars.BarStaticItem();
            this.btnGroupServer = new DevExpress.XtraBars.BarButtonItem();
            this.bsiTwo = new DevExpress.XtraBars.BarStaticItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.bsiThree = new DevExpress.XtraBars.BarStaticItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.bsiFour = new DevExpress.XtraBars.BarStaticItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveAllAlerts = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dmSummary = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dpSummary = new DevExpress.XtraBars.Docking.DockPanel();
            this.dpSummary_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.txtAlertHistorySummary = new SelsaRen.Audit.UI.Shared.Controls.Configure.Summary();
            this.lcgAlertHistory = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciMainMenuBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgPager = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciTotalAlerts = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciPager = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciNavigationFrame = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertHistory)).BeginInit();
            this.lcAlertHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).BeginInit();
            this.nfMain.SuspendLayout();
            this.npAlertHistoryGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcAlertHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAlertHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.npEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).BeginInit();
            this.lcEmpty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmptyInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMainMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmSummary)).BeginInit();
            this.dpSummary.SuspendLayout();
            this.dpSummary_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMainMenuBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgPager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTotalAlerts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigationFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // lcAlertHistory
            // 
            this.lcAlertHistory.AllowCustomization = false;
            this.lcAlertHistory.Controls.Add(this.nfMain);
            this.lcAlertHistory.Controls.Add(this.pcPager);
            this.lcAlertHistory.Controls.Add(this.lblTotalAlerts);
            this.lcAlertHistory.Controls.Add(this.sbdcMain);
            this.lcAlertHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcAlertHistory.Location = new System.Drawing.Point(0, 0);
            this.lcAlertHistory.Name = "lcAlertHistory";
            this.lcAlertHistory.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(679, 126, 450, 400);
            this.lcAlertHistory.Root = this.lcgAlertHistory;
            this.lcAlertHistory.Size = new System.Drawing.Size(515, 426);
            this.lcAlertHistory.TabIndex = 0;
            this.lcAlertHistory.Text = "layoutControl1";
            // 
            // nfMain
            // 
            this.nfMain.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.nfMain.Controls.Add(this.npAlertHistoryGrid);
            this.nfMain.Controls.Add(this.npEmpty);
            this.nfMain.Location = new System.Drawing.Point(4, 30);
            this.nfMain.Name = "nfMain";
            this.nfMain.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npAlertHistoryGrid,
            this.npEmpty});
            this.nfMain.SelectedPage = this.npAlertHistoryGrid;
            this.nfMain.Size = new System.Drawing.Size(507, 361);
            this.nfMain.TabIndex = 16;
            this.nfMain.Text = "navigationFrame1";
            // 
            // npAlertHistoryGrid
            // 
            this.npAlertHistoryGrid.Controls.Add(this.gcAlertHistory);
            this.npAlertHistoryGrid.Name = "npAlertHistoryGrid";
            this.npAlertHistoryGrid.Size = new System.Drawing.Size(507, 361);
            // 
            // gcAlertHistory
            // 
            this.gcAlertHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gcAlertHistory.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcAlertHistory.Location = new System.Drawing.Point(0, 0);
            this.gcAlertHistory.MainView = this.gvAlertHistory;
            this.gcAlertHistory.Name = "gcAlertHistory";
            this.gcAlertHistory.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.gcAlertHistory.Size = new System.Drawing.Size(507, 361);
            this.gcAlertHistory.TabIndex = 4;
            this.gcAlertHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAlertHistory});
            this.gcAlertHistory.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gcAlertHistory_KeyUp);
            this.gcAlertHistory.Resize += new System.EventHandler(this.gcAlertHistory_Resize);
            // 
            // gvAlertHistory
            // 
            this.gvAlertHistory.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSevertyImage,
            this.colInfo,
            this.colDate,
            this.colSeverity,
            this.colServer});
            this.gvAlertHistory.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvAlertHistory.GridControl = this.gcAlertHistory;
            this.gvAlertHistory.Name = "gvAlertHistory";
            this.gvAlertHistory.OptionsBehavior.Editable = false;
            this.gvAlertHistory.OptionsBehavior.ReadOnly = true;
            this.gvAlertHistory.OptionsFind.HighlightFindResults = false;
            this.gvAlertHistory.OptionsFind.ShowCloseButton = false;
            this.gvAlertHistory.OptionsFind.ShowFindButton = false;
            this.gvAlertHistory.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvAlertHistory.OptionsSelection.MultiSelect = true;
            this.gvAlertHistory.OptionsSelection.UseIndicatorForSelection = false;
            this.gvAlertHistory.OptionsView.ShowColumnHeaders = false;
            this.gvAlertHistory.OptionsView.ShowGroupPanel = false;
            this.gvAlertHistory.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvAlertHistory.OptionsView.ShowIndicator = false;
            this.gvAlertHistory.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvAlertHistory.RowHeight = 20;
            this.gvAlertHistory.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDate, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSeverity, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gvAlertHistory.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvAlertHistory_PopupMenuShowing);
            this.gvAlertHistory.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvAlertHistory_SelectionChanged);
            // 
            // colSevertyImage
            // 
            this.colSevertyImage.Caption = "SeverityImage";
            this.colSevertyImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.colSevertyImage.FieldName = "SeverityImage";
            this.colSevertyImage.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.colSevertyImage.Name = "colSevertyImage";
            this.colSevertyImage.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colSevertyImage.Visible = true;
            this.colSevertyImage.VisibleIndex = 0;
            this.colSevertyImage.Width = 20;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.ZoomAccelerationFactor = 1D;
            // 
            // colInfo
            // 
            this.colInfo.Caption = "Info";
            this.colInfo.FieldName = "UserSummary";
            this.colInfo.Name = "colInfo";
            this.colInfo.Visible = true;
            this.colInfo.VisibleIndex = 1;
            this.colInfo.Width = 499;
            // 
            // colDate
            // 
            this.colDate.AppearanceCell.Options.UseTextOptions = true;
            this.colDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colDate.Caption = "Date";
            this.colDate.DisplayFormat.FormatString = "MM/dd HH:mm:ss";
            this.colDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDate.FieldName = "TriggeredOn";
            this.colDate.Name = "colDate";
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 2;
            this.colDate.Width = 104;
            // 
            // colSeverity
            // 
            this.colSeverity.Caption = "Severity";
            this.colSeverity.FieldName = "Severity";
            this.colSeverity.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
            this.colSeverity.Name = "colSeverity";
            this.colSeverity.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.colSeverity.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // colServer
            // 
            this.colServer.Caption = "Server";
            this.colServer.FieldName = "ServerName";
            this.colServer.Name = "colServer";
            this.colServer.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
            // 
            // npEmpty
            // 
            this.npEmpty.Controls.Add(this.lcEmpty);
            this.npEmpty.Name = "npEmpty";
            this.npEmpty.Size = new System.Drawing.Size(507, 361);
            // 
            // lcEmpty
            // 
            this.lcEmpty.AllowCustomization = false;
            this.lcEmpty.Controls.Add(this.lblNoAlertsInGrid);
            this.lcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcEmpty.Location = new System.Drawing.Point(0, 0);
            this.lcEmpty.Name = "lcEmpty";
            this.lcEmpty.OptionsView.UseDefaultDragAndDropRendering = false;
            this.lcEmpty.Root = this.Root;
            this.lcEmpty.Size = new System.Drawing.Size(507, 361);
            this.lcEmpty.TabIndex = 18;
            this.lcEmpty.Text = "layoutControl2";
            // 
            // lblNoAlertsInGrid
            // 
            this.lblNoAlertsInGrid.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("lblNoAlertsInGrid.Appearance.Image")));
            this.lblNoAlertsInGrid.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNoAlertsInGrid.Appearance.Options.UseImage = true;
            this.lblNoAlertsInGrid.Appearance.Options.UseImageAlign = true;
            this.lblNoAlertsInGrid.Appearance.Options.UseTextOptions = true;
            this.lblNoAlertsInGrid.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblNoAlertsInGrid.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblNoAlertsInGrid.IndentBetweenImageAndText = 5;
            this.lblNoAlertsInGrid.Location = new System.Drawing.Point(144, 162);
            this.lblNoAlertsInGrid.Name = "lblNoAlertsInGrid";
            this.lblNoAlertsInGrid.Size = new System.Drawing.Size(219, 36);
            this.lblNoAlertsInGrid.StyleController = this.lcEmpty;
            this.lblNoAlertsInGrid.TabIndex = 0;
            this.lblNoAlertsInGrid.Text = "There are no active alert notifications";
            // 
            // Root
            // 
            this.Root.AllowCustomizeChildren = false;
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciEmptyInfo});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(507, 361);
            this.Root.TextVisible = false;
            // 
            // lciEmptyInfo
            // 
            this.lciEmptyInfo.Control = this.lblNoAlertsInGrid;
            this.lciEmptyInfo.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.lciEmptyInfo.Location = new System.Drawing.Point(0, 0);
            this.lciEmptyInfo.Name = "lciEmptyInfo";
            this.lciEmptyInfo.Size = new System.Drawing.Size(487, 341);
            this.lciEmptyInfo.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmptyInfo.TextVisible = false;
            this.lciEmptyInfo.TrimClientAreaToControl = false;
            // 
            // pcPager
            // 
            this.pcPager.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pcPager.Location = new System.Drawing.Point(167, 395);
            this.pcPager.Margin = new System.Windows.Forms.Padding(0);
            this.pcPager.Name = "pcPager";
            this.pcPager.Size = new System.Drawing.Size(240, 29);
            this.pcPager.TabIndex = 14;
            this.pcPager.PageChange += new System.Action<SelsaRen.Audit.UI.Shared.Reports.PagerControl.PageChangeType>(this.pcPager_PageChange);
            // 
            // lblTotalAlerts
            // 
            this.lblTotalAlerts.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTotalAlerts.Location = new System.Drawing.Point(4, 395);
            this.lblTotalAlerts.Name = "lblTotalAlerts";
            this.lblTotalAlerts.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lblTotalAlerts.Size = new System.Drawing.Size(68, 20);
            this.lblTotalAlerts.StyleController = this.lcAlertHistory;
            this.lblTotalAlerts.TabIndex = 11;
            this.lblTotalAlerts.Text = "Total Alerts: 0";
            // 
            // sbdcMain
            // 
            this.sbdcMain.CausesValidation = false;
            this.sbdcMain.Location = new System.Drawing.Point(4, 0);
            this.sbdcMain.Manager = this.bmMainMenu;
            this.sbdcMain.Name = "sbdcMain";
            this.sbdcMain.Size = new System.Drawing.Size(507, 26);
            this.sbdcMain.Text = "standaloneBarDockControl1";
            // 
            // bmMainMenu
            // 
            this.bmMainMenu.AllowCustomization = false;
            this.bmMainMenu.AllowMoveBarOnToolbar = false;
            this.bmMainMenu.AllowQuickCustomization = false;
            this.bmMainMenu.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMainMenu});
            this.bmMainMenu.DockControls.Add(this.barDockControlTop);
            this.bmMainMenu.DockControls.Add(this.barDockControlBottom);
            this.bmMainMenu.DockControls.Add(this.barDockControlLeft);
            this.bmMainMenu.DockControls.Add(this.barDockControlRight);
            this.bmMainMenu.DockControls.Add(this.sbdcMain);
            this.bmMainMenu.DockManager = this.dmSummary;
            this.bmMainMenu.Form = this;
            this.bmMainMenu.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnGroupSeverity,
            this.btnGroupServer,
            this.btnRefresh,
            this.btnRemove,
            this.btnFind,
            this.btnRemoveAllAlerts,
            this.bsiOne,
            this.bsiTwo,
            this.bsiThree,
            this.bsiFour});
            this.bmMainMenu.MaxItemId = 10;
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Tools";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnGroupSeverity, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiOne),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnGroupServer, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiTwo),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRefresh, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiThree),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRemove, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.bsiFour),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnFind, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRemoveAllAlerts, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.DisableClose = true;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawBorder = false;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            this.barMainMenu.StandaloneBarDockControl = this.sbdcMain;
            this.barMainMenu.Text = "Tools";
            // 
            // btnGroupSeverity
            // 
            this.btnGroupSeverity.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnGroupSeverity.Caption = "Group by severity";
            this.btnGroupSeverity.Id = 0;
            this.btnGroupSeverity.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Expand_all_16;
            this.btnGroupSeverity.Name = "btnGroupSeverity";
            this.btnGroupSeverity.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGroupSeverity_ItemClick);
            // 
            // bsiOne
            // 
            this.bsiOne.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsiOne.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bsiOne.Id = 6;
            this.bsiOne.Name = "bsiOne";
            this.bsiOne.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnGroupServer
            // 
            this.btnGroupServer.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnGroupServer.Caption = "Group by server";
            this.btnGroupServer.Id = 1;
            this.btnGroupServer.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Group_by_server_16;
            this.btnGroupServer.Name = "btnGroupServer";
            this.btnGroupServer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGroupServer_ItemClick);
            // 
            // bsiTwo
            // 
            this.bsiTwo.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsiTwo.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bsiTwo.Id = 7;
            this.bsiTwo.Name = "bsiTwo";
            this.bsiTwo.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 2;
            this.btnRefresh.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Refresh_16;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            // 
            // bsiThree
            // 
            this.bsiThree.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsiThree.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bsiThree.Id = 8;
            this.bsiThree.Name = "bsiThree";
            this.bsiThree.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = "Remove";
            this.btnRemove.Id = 3;
            this.btnRemove.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Delete_16;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // bsiFour
            // 
            this.bsiFour.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.bsiFour.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bsiFour.Id = 9;
            this.bsiFour.Name = "bsiFour";
            this.bsiFour.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 4;
            this.btnFind.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.btnFind.Name = "btnFind";
            this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_ItemClick);
            // 
            // btnRemoveAllAlerts
            // 
            this.btnRemoveAllAlerts.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnRemoveAllAlerts.Caption = "Remove all alerts";
            this.btnRemoveAllAlerts.Id = 5;
            this.btnRemoveAllAlerts.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Clear_all_16;
            this.btnRemoveAllAlerts.Name = "btnRemoveAllAlerts";
            this.btnRemoveAllAlerts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveAllAlerts_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmMainMenu;
            this.barDockControlTop.Size = new System.Drawing.Size(935, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 426);
            this.barDockControlBottom.Manager = this.bmMainMenu;
            this.barDockControlBottom.Size = new System.Drawing.Size(935, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmMainMenu;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 426);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(935, 0);
            this.barDockControlRight.Manager = this.bmMainMenu;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 426);
            // 
            // dmSummary
            // 
            this.dmSummary.Form = this;
            this.dmSummary.MenuManager = this.bmMainMenu;
            this.dmSummary.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dpSummary});
            this.dmSummary.TopZIndexControls.AddRange(new string[] {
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
            this.dmSummary.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(this.dmSummary_StartDocking);
            // 
            // dpSummary
            // 
            this.dpSummary.Controls.Add(this.dpSummary_Container);
            this.dpSummary.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dpSummary.ID = new System.Guid("2261135b-7f1c-4557-afa8-f23e3c3ebd93");
            this.dpSummary.Location = new System.Drawing.Point(515, 0);
            this.dpSummary.Name = "dpSummary";
            this.dpSummary.Options.AllowDockAsTabbedDocument = false;
            this.dpSummary.Options.AllowDockBottom = false;
            this.dpSummary.Options.AllowDockFill = false;
            this.dpSummary.Options.AllowDockLeft = false;
            this.dpSummary.Options.AllowDockTop = false;
            this.dpSummary.Options.AllowFloating = false;
            this.dpSummary.Options.FloatOnDblClick = false;
            this.dpSummary.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.VerticalSplitter;
            this.dpSummary.Options.ShowCloseButton = false;
            this.dpSummary.Options.ShowMaximizeButton = false;
            this.dpSummary.OriginalSize = new System.Drawing.Size(420, 200);
            this.dpSummary.Size = new System.Drawing.Size(420, 426);
            this.dpSummary.Text = "Summary";
            // 
            // dpSummary_Container
            // 
            this.dpSummary_Container.Controls.Add(this.txtAlertHistorySummary);
            this.dpSummary_Container.Location = new System.Drawing.Point(5, 23);
            this.dpSummary_Container.Name = "dpSummary_Container";
            this.dpSummary_Container.Size = new System.Drawing.Size(411, 399);
            this.dpSummary_Container.TabIndex = 0;
            // 
            // txtAlertHistorySummary
            //
            this.txtAlertHistorySummary.AutoSize = true;
            this.txtAlertHistorySummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAlertHistorySummary.FindPanelVisible = false;
            this.txtAlertHistorySummary.Location = new System.Drawing.Point(0, 0);
            this.txtAlertHistorySummary.Name = "txtAlertHistorySummary";
            this.txtAlertHistorySummary.Size = new System.Drawing.Size(411, 399);
            this.txtAlertHistorySummary.TabIndex = 14;
            this.txtAlertHistorySummary.WordWrap = true;
            // 
            // lcgAlertHistory
            // 
            this.lcgAlertHistory.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgAlertHistory.GroupBordersVisible = false;
            this.lcgAlertHistory.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciMainMenuBar,
            this.lcgPager,
            this.lciNavigationFrame});
            this.lcgAlertHistory.Location = new System.Drawing.Point(0, 0);
            this.lcgAlertHistory.Name = "Root";
            this.lcgAlertHistory.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.lcgAlertHistory.Size = new System.Drawing.Size(515, 426);
            this.lcgAlertHistory.TextVisible = false;
            // 
            // lciMainMenuBar
            // 
            this.lciMainMenuBar.Control = this.sbdcMain;
            this.lciMainMenuBar.Location = new System.Drawing.Point(0, 0);
            this.lciMainMenuBar.MaxSize = new System.Drawing.Size(0, 28);
            this.lciMainMenuBar.MinSize = new System.Drawing.Size(3, 28);
            this.lciMainMenuBar.Name = "lciMainMenuBar";
            this.lciMainMenuBar.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.lciMainMenuBar.Size = new System.Drawing.Size(511, 28);
            this.lciMainMenuBar.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciMainMenuBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciMainMenuBar.TextVisible = false;
            // 
            // lcgPager
            // 
            this.lcgPager.GroupBordersVisible = false;
            this.lcgPager.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciTotalAlerts,
            this.emptySpaceItem4,
            this.emptySpaceItem1,
            this.lciPager});
            this.lcgPager.Location = new System.Drawing.Point(0, 393);
            this.lcgPager.Name = "lcgPager";
            this.lcgPager.Size = new System.Drawing.Size(511, 33);
            // 
            // lciTotalAlerts
            // 
            this.lciTotalAlerts.Control = this.lblTotalAlerts;
            this.lciTotalAlerts.Location = new System.Drawing.Point(0, 0);
            this.lciTotalAlerts.Name = "lciTotalAlerts";
            this.lciTotalAlerts.Size = new System.Drawing.Size(72, 33);
            this.lciTotalAlerts.TextSize = new System.Drawing.Size(0, 0);
            this.lciTotalAlerts.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(72, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(91, 33);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(407, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(104, 33);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciPager
            // 
            this.lciPager.Control = this.pcPager;
            this.lciPager.Location = new System.Drawing.Point(163, 0);
            this.lciPager.MaxSize = new System.Drawing.Size(244, 33);
            this.lciPager.MinSize = new System.Drawing.Size(244, 33);
            this.lciPager.Name = "lciPager";
            this.lciPager.Size = new System.Drawing.Size(244, 33);
            this.lciPager.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPager.TextSize = new System.Drawing.Size(0, 0);
            this.lciPager.TextVisible = false;
            // 
            // lciNavigationFrame
            // 
            this.lciNavigationFrame.Control = this.nfMain;
            this.lciNavigationFrame.Location = new System.Drawing.Point(0, 28);
            this.lciNavigationFrame.Name = "lciNavigationFrame";
            this.lciNavigationFrame.Size = new System.Drawing.Size(511, 365);
            this.lciNavigationFrame.TextSize = new System.Drawing.Size(0, 0);
            this.lciNavigationFrame.TextVisible = false;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGroupSeverity),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGroupServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFind)});
            this.popupMenu.Manager = this.bmMainMenu;
            this.popupMenu.Name = "popupMenu";
            // 
            // AlertsHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcAlertHistory);
            this.Controls.Add(this.dpSummary);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AlertsHistory";
            this.Size = new System.Drawing.Size(935, 426);
            ((System.ComponentModel.ISupportInitialize)(this.lcAlertHistory)).EndInit();
            this.lcAlertHistory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nfMain)).EndInit();
            this.nfMain.ResumeLayout(false);
            this.npAlertHistoryGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcAlertHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvAlertHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.npEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcEmpty)).EndInit();
            this.lcEmpty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmptyInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmMainMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dmSummary)).EndInit();
            this.dpSummary.ResumeLayout(false);
            this.dpSummary_Container.ResumeLayout(false);
            this.dpSummary_Container.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAlertHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciMainMenuBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgPager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTotalAlerts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciNavigationFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcAlertHistory;
        private DevExpress.XtraGrid.GridControl gcAlertHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gvAlertHistory;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAlertHistory;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdcMain;
        private DevExpress.XtraLayout.LayoutControlItem lciMainMenuBar;
        private DevExpress.XtraGrid.Columns.GridColumn colSevertyImage;
        private DevExpress.XtraGrid.Columns.GridColumn colInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colSeverity;
        private DevExpress.XtraEditors.LabelControl lblTotalAlerts;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciTotalAlerts;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraLayout.LayoutControlGroup lcgPager;
        private Controls.Configure.Summary txtAlertHistorySummary;
        private DevExpress.XtraBars.Docking.DockManager dmSummary;
        private DevExpress.XtraBars.Docking.DockPanel dpSummary;
        private DevExpress.XtraBars.Docking.ControlContainer dpSummary_Container;
        private Shared.Reports.PagerControl pcPager;
        private DevExpress.XtraLayout.LayoutControlItem lciPager;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.Navigation.NavigationFrame nfMain;
        private DevExpress.XtraBars.Navigation.NavigationPage npAlertHistoryGrid;
        private DevExpress.XtraBars.Navigation.NavigationPage npEmpty;
        private DevExpress.XtraLayout.LayoutControlItem lciNavigationFrame;
        private DevExpress.XtraLayout.LayoutControl lcEmpty;
        private DevExpress.XtraEditors.LabelControl lblNoAlertsInGrid;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem lciEmptyInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colServer;
        private DevExpress.XtraBars.BarManager bmMainMenu;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnGroupSeverity;
        private DevExpress.XtraBars.BarStaticItem bsiOne;
        private DevExpress.XtraBars.BarButtonItem btnGroupServer;
        private DevExpress.XtraBars.BarStaticItem bsiTwo;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarStaticItem bsiThree;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarStaticItem bsiFour;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarButtonItem btnRemoveAllAlerts;
    }
}
