namespace SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity
{
    partial class verifyIntegrity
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
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.sbdcInlineProgress = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bmPopUp = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.sbdcStart = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.sbdcSuspectedTampering = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.lcgVerifyIntegrity = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.inlineProgress = new SelsaRen.Common.UI.Controls.InlineProgress();
            this.lciSuspectedTampering = new DevExpress.XtraLayout.LayoutControlItem();
            this.gcSuspectedTampering = new DevExpress.XtraGrid.GridControl();
            this.gvSuspectedTampering = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowDetail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDatabaseName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciDatabaseGridView = new DevExpress.XtraLayout.LayoutControlItem();
            this.gcVerifyIntegrityDatabaseSelect = new DevExpress.XtraGrid.GridControl();
            this.gvVerifyIntegrityDatabaseSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDatabase = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.lciStartBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSuspectedTamperingBar = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcVerifyIntegrity = new DevExpress.XtraLayout.LayoutControl();
            this.lciInlineProgress = new DevExpress.XtraLayout.LayoutControlItem();
            this.popUpMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.Databases = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Table = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RowTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RowID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.RowDetail = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Database = new DevExpress.XtraGrid.Columns.GridColumn();
            this.bsiExport = new DevExpress.XtraBars.BarSubItem();
            this.bmStart = new DevExpress.XtraBars.BarManager(this.components);
            this.barStart = new DevExpress.XtraBars.Bar();
            this.btnStart = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.bmSuspectedTampering = new DevExpress.XtraBars.BarManager(this.components);
            this.barSuspectedTampering = new DevExpress.XtraBars.Bar();
            this.lblSuspectedTampering = new DevExpress.XtraBars.BarStaticItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl5 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl6 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl7 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl8 = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.bmPopUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgVerifyIntegrity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuspectedTampering)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSuspectedTampering)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSuspectedTampering)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabaseGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVerifyIntegrityDatabaseSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerifyIntegrityDatabaseSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuspectedTamperingBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcVerifyIntegrity)).BeginInit();
            this.lcVerifyIntegrity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciInlineProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popUpMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmSuspectedTampering)).BeginInit();
            this.SuspendLayout();
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Refresh";
            this.barButtonItem3.Id = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // sbdcInlineProgress
            // 
            this.sbdcInlineProgress.CausesValidation = false;
            this.sbdcInlineProgress.IsVertical = true;
            this.sbdcInlineProgress.Location = new System.Drawing.Point(407, 125);
            this.sbdcInlineProgress.Manager = this.bmPopUp;
            this.sbdcInlineProgress.Name = "sbdcInlineProgress";
            this.sbdcInlineProgress.Size = new System.Drawing.Size(0, 20);
            this.sbdcInlineProgress.Text = "standaloneBarDockControl1";
            // 
            // bmPopUp
            // 
            this.bmPopUp.AllowCustomization = false;
            this.bmPopUp.DockControls.Add(this.barDockControlTop);
            this.bmPopUp.DockControls.Add(this.barDockControlBottom);
            this.bmPopUp.DockControls.Add(this.barDockControlLeft);
            this.bmPopUp.DockControls.Add(this.barDockControlRight);
            this.bmPopUp.DockControls.Add(this.sbdcInlineProgress);
            this.bmPopUp.DockControls.Add(this.sbdcStart);
            this.bmPopUp.DockControls.Add(this.sbdcSuspectedTampering);
            this.bmPopUp.Form = this;
            this.bmPopUp.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiCopy});
            this.bmPopUp.MaxItemId = 25;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.bmPopUp;
            this.barDockControlTop.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 625);
            this.barDockControlBottom.Manager = this.bmPopUp;
            this.barDockControlBottom.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.bmPopUp;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 625);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(799, 0);
            this.barDockControlRight.Manager = this.bmPopUp;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 625);
            // 
            // sbdcStart
            // 
            this.sbdcStart.CausesValidation = false;
            this.sbdcStart.IsVertical = true;
            this.sbdcStart.Location = new System.Drawing.Point(402, 105);
            this.sbdcStart.Manager = this.bmPopUp;
            this.sbdcStart.MinimumSize = new System.Drawing.Size(10, 10);
            this.sbdcStart.Name = "sbdcStart";
            this.sbdcStart.Size = new System.Drawing.Size(385, 112);
            this.sbdcStart.Text = "standaloneBarDockControl1";
            // 
            // sbdcSuspectedTampering
            // 
            this.sbdcSuspectedTampering.CausesValidation = false;
            this.sbdcSuspectedTampering.Location = new System.Drawing.Point(8, 221);
            this.sbdcSuspectedTampering.Manager = this.bmPopUp;
            this.sbdcSuspectedTampering.Name = "sbdcSuspectedTampering";
            this.sbdcSuspectedTampering.Size = new System.Drawing.Size(781, 31);
            this.sbdcSuspectedTampering.Text = "standaloneBarDockControl2";
            // 
            // bbiCopy
            // 
            this.bbiCopy.Caption = "Copy";
            this.bbiCopy.Id = 4;
            this.bbiCopy.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Copy_16;
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopy_ItemClick);
            // 
            // lcgVerifyIntegrity
            // 
            this.lcgVerifyIntegrity.AllowCustomizeChildren = false;
            this.lcgVerifyIntegrity.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgVerifyIntegrity.GroupBordersVisible = false;
            this.lcgVerifyIntegrity.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciProgress,
            this.lciSuspectedTampering,
            this.lcgMain});
            this.lcgVerifyIntegrity.Location = new System.Drawing.Point(0, 0);
            this.lcgVerifyIntegrity.Name = "lcgVerifyIntegrity";
            this.lcgVerifyIntegrity.ShowInCustomizationForm = false;
            this.lcgVerifyIntegrity.Size = new System.Drawing.Size(799, 625);
            this.lcgVerifyIntegrity.TextVisible = false;
            // 
            // lciProgress
            // 
            this.lciProgress.Control = this.inlineProgress;
            this.lciProgress.Location = new System.Drawing.Point(0, 0);
            this.lciProgress.MinSize = new System.Drawing.Size(120, 64);
            this.lciProgress.Name = "lciProgress";
            this.lciProgress.Size = new System.Drawing.Size(779, 95);
            this.lciProgress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProgress.TextSize = new System.Drawing.Size(0, 0);
            this.lciProgress.TextVisible = false;
            this.lciProgress.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // inlineProgress
            // 
            this.inlineProgress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.inlineProgress.Location = new System.Drawing.Point(12, 12);
            this.inlineProgress.Name = "inlineProgress";
            this.inlineProgress.Size = new System.Drawing.Size(775, 91);
            this.inlineProgress.TabIndex = 10;
            // 
            // lciSuspectedTampering
            // 
            this.lciSuspectedTampering.Control = this.gcSuspectedTampering;
            this.lciSuspectedTampering.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.lciSuspectedTampering.Location = new System.Drawing.Point(0, 242);
            this.lciSuspectedTampering.MinSize = new System.Drawing.Size(109, 32);
            this.lciSuspectedTampering.Name = "lciSuspectedTampering";
            this.lciSuspectedTampering.Size = new System.Drawing.Size(779, 363);
            this.lciSuspectedTampering.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSuspectedTampering.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, -8);
            this.lciSuspectedTampering.Text = "Suspected tampering:";
            this.lciSuspectedTampering.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSuspectedTampering.TextSize = new System.Drawing.Size(0, 0);
            this.lciSuspectedTampering.TextVisible = false;
            // 
            // gcSuspectedTampering
            // 
            this.gcSuspectedTampering.Location = new System.Drawing.Point(12, 254);
            this.gcSuspectedTampering.MainView = this.gvSuspectedTampering;
            this.gcSuspectedTampering.Name = "gcSuspectedTampering";
            this.gcSuspectedTampering.Size = new System.Drawing.Size(775, 367);
            this.gcSuspectedTampering.TabIndex = 3;
            this.gcSuspectedTampering.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSuspectedTampering});
            // 
            // gvSuspectedTampering
            // 
            this.gvSuspectedTampering.Appearance.Row.Options.UseTextOptions = true;
            this.gvSuspectedTampering.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.gvSuspectedTampering.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTable,
            this.colRowTime,
            this.colRowId,
            this.colRowDetail,
            this.colDatabaseName});
            this.gvSuspectedTampering.GridControl = this.gcSuspectedTampering;
            this.gvSuspectedTampering.GroupCount = 1;
            this.gvSuspectedTampering.Name = "gvSuspectedTampering";
            this.gvSuspectedTampering.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gvSuspectedTampering.OptionsBehavior.Editable = false;
            this.gvSuspectedTampering.OptionsFind.HighlightFindResults = false;
            this.gvSuspectedTampering.OptionsFind.ShowCloseButton = false;
            this.gvSuspectedTampering.OptionsFind.ShowFindButton = false;
            this.gvSuspectedTampering.OptionsMenu.EnableColumnMenu = false;
            this.gvSuspectedTampering.OptionsView.RowAutoHeight = true;
            this.gvSuspectedTampering.OptionsView.ShowGroupPanel = false;
            this.gvSuspectedTampering.OptionsView.ShowIndicator = false;
            this.gvSuspectedTampering.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDatabaseName, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvSuspectedTampering.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gvSuspectedTampering_PopupMenuShowing);
            this.gvSuspectedTampering.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvSuspectedTampering_KeyDown);
            this.gvSuspectedTampering.DataSourceChanged += new System.EventHandler(this.gvSuspectedTampering_DataSourceChanged);
            // 
            // colTable
            // 
            this.colTable.Caption = "Table";
            this.colTable.FieldName = "Table";
            this.colTable.Name = "colTable";
            this.colTable.OptionsColumn.AllowEdit = false;
            this.colTable.OptionsColumn.AllowMove = false;
            this.colTable.OptionsColumn.AllowShowHide = false;
            this.colTable.OptionsColumn.ReadOnly = true;
            this.colTable.OptionsFilter.AllowAutoFilter = false;
            this.colTable.OptionsFilter.AllowFilter = false;
            this.colTable.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colTable.Visible = true;
            this.colTable.VisibleIndex = 0;
            this.colTable.Width = 164;
            // 
            // colRowTime
            // 
            this.colRowTime.Caption = "Changed";
            this.colRowTime.FieldName = "RowTime";
            this.colRowTime.Name = "colRowTime";
            this.colRowTime.OptionsColumn.AllowEdit = false;
            this.colRowTime.OptionsColumn.AllowMove = false;
            this.colRowTime.OptionsColumn.AllowShowHide = false;
            this.colRowTime.OptionsColumn.ReadOnly = true;
            this.colRowTime.OptionsFilter.AllowAutoFilter = false;
            this.colRowTime.OptionsFilter.AllowFilter = false;
            this.colRowTime.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colRowTime.Visible = true;
            this.colRowTime.VisibleIndex = 1;
            this.colRowTime.Width = 168;
            // 
            // colRowId
            // 
            this.colRowId.Caption = "Row id";
            this.colRowId.FieldName = "RowId";
            this.colRowId.Name = "colRowId";
            this.colRowId.OptionsColumn.AllowEdit = false;
            this.colRowId.OptionsColumn.AllowMove = false;
            this.colRowId.OptionsColumn.AllowShowHide = false;
            this.colRowId.OptionsColumn.ReadOnly = true;
            this.colRowId.OptionsFilter.AllowAutoFilter = false;
            this.colRowId.OptionsFilter.AllowFilter = false;
            this.colRowId.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colRowId.Visible = true;
            this.colRowId.VisibleIndex = 2;
            this.colRowId.Width = 228;
            // 
            // colRowDetail
            // 
            this.colRowDetail.Caption = "Detail";
            this.colRowDetail.FieldName = "RowDetail";
            this.colRowDetail.Name = "colRowDetail";
            this.colRowDetail.OptionsColumn.AllowEdit = false;
            this.colRowDetail.OptionsColumn.AllowMove = false;
            this.colRowDetail.OptionsColumn.AllowShowHide = false;
            this.colRowDetail.OptionsColumn.ReadOnly = true;
            this.colRowDetail.OptionsFilter.AllowAutoFilter = false;
            this.colRowDetail.OptionsFilter.AllowFilter = false;
            this.colRowDetail.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colRowDetail.Visible = true;
            this.colRowDetail.VisibleIndex = 3;
            this.colRowDetail.Width = 213;
            // 
            // colDatabaseName
            // 
            this.colDatabaseName.Caption = "Database";
            this.colDatabaseName.FieldName = "DatabaseName";
            this.colDatabaseName.Name = "colDatabaseName";
            this.colDatabaseName.OptionsColumn.AllowEdit = false;
            this.colDatabaseName.OptionsColumn.AllowMove = false;
            this.colDatabaseName.OptionsColumn.AllowShowHide = false;
            this.colDatabaseName.OptionsColumn.ReadOnly = true;
            this.colDatabaseName.OptionsFilter.AllowAutoFilter = false;
            this.colDatabaseName.OptionsFilter.AllowFilter = false;
            this.colDatabaseName.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colDatabaseName.Visible = true;
            this.colDatabaseName.VisibleIndex = 4;
            // 
            // lcgMain
            // 
            this.lcgMain.GroupBordersVisible = false;
            this.lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciDatabaseGridView,
            this.lciStartBar,
            this.lciSuspectedTamperingBar});
            this.lcgMain.Location = new System.Drawing.Point(0, 95);
            this.lcgMain.Name = "lcgMain";
            this.lcgMain.Size = new System.Drawing.Size(779, 147);
            // 
            // lciDatabaseGridView
            // 
            this.lciDatabaseGridView.Control = this.gcVerifyIntegrityDatabaseSelect;
            this.lciDatabaseGridView.Location = new System.Drawing.Point(0, 0);
            this.lciDatabaseGridView.MinSize = new System.Drawing.Size(104, 24);
            this.lciDatabaseGridView.Name = "lciDatabaseGridView";
            this.lciDatabaseGridView.Size = new System.Drawing.Size(390, 114);
            this.lciDatabaseGridView.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciDatabaseGridView.Text = "Select database to check";
            this.lciDatabaseGridView.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciDatabaseGridView.TextSize = new System.Drawing.Size(0, 0);
            this.lciDatabaseGridView.TextVisible = false;
            // 
            // gcVerifyIntegrityDatabaseSelect
            // 
            this.gcVerifyIntegrityDatabaseSelect.Location = new System.Drawing.Point(12, 107);
            this.gcVerifyIntegrityDatabaseSelect.MainView = this.gvVerifyIntegrityDatabaseSelect;
            this.gcVerifyIntegrityDatabaseSelect.Name = "gcVerifyIntegrityDatabaseSelect";
            this.gcVerifyIntegrityDatabaseSelect.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
            this.gcVerifyIntegrityDatabaseSelect.Size = new System.Drawing.Size(386, 110);
            this.gcVerifyIntegrityDatabaseSelect.TabIndex = 0;
            this.gcVerifyIntegrityDatabaseSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvVerifyIntegrityDatabaseSelect});
            // 
            // gvVerifyIntegrityDatabaseSelect
            // 
            this.gvVerifyIntegrityDatabaseSelect.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDatabase});
            this.gvVerifyIntegrityDatabaseSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvVerifyIntegrityDatabaseSelect.GridControl = this.gcVerifyIntegrityDatabaseSelect;
            this.gvVerifyIntegrityDatabaseSelect.Name = "gvVerifyIntegrityDatabaseSelect";
            this.gvVerifyIntegrityDatabaseSelect.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gvVerifyIntegrityDatabaseSelect.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvVerifyIntegrityDatabaseSelect.OptionsBehavior.Editable = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsCustomization.AllowColumnMoving = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsCustomization.AllowColumnResizing = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsMenu.EnableColumnMenu = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsMenu.EnableFooterMenu = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.CheckBoxSelectorColumnWidth = 25;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.MultiSelect = true;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this.gvVerifyIntegrityDatabaseSelect.OptionsSelection.UseIndicatorForSelection = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsView.ShowGroupPanel = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsView.ShowIndicator = false;
            this.gvVerifyIntegrityDatabaseSelect.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colDatabase
            // 
            this.colDatabase.Caption = "Database";
            this.colDatabase.FieldName = "Name";
            this.colDatabase.Name = "colDatabase";
            this.colDatabase.OptionsColumn.AllowEdit = false;
            this.colDatabase.OptionsColumn.AllowMove = false;
            this.colDatabase.OptionsColumn.AllowShowHide = false;
            this.colDatabase.OptionsColumn.AllowSize = false;
            this.colDatabase.OptionsColumn.ReadOnly = true;
            this.colDatabase.OptionsFilter.AllowAutoFilter = false;
            this.colDatabase.OptionsFilter.AllowFilter = false;
            this.colDatabase.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.colDatabase.Visible = true;
            this.colDatabase.VisibleIndex = 1;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // lciStartBar
            // 
            this.lciStartBar.Control = this.sbdcStart;
            this.lciStartBar.Location = new System.Drawing.Point(390, 0);
            this.lciStartBar.MinSize = new System.Drawing.Size(14, 72);
            this.lciStartBar.Name = "lciStartBar";
            this.lciStartBar.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.lciStartBar.Size = new System.Drawing.Size(389, 114);
            this.lciStartBar.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciStartBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciStartBar.TextVisible = false;
            // 
            // lciSuspectedTamperingBar
            // 
            this.lciSuspectedTamperingBar.Control = this.sbdcSuspectedTampering;
            this.lciSuspectedTamperingBar.Location = new System.Drawing.Point(0, 114);
            this.lciSuspectedTamperingBar.Name = "lciSuspectedTamperingBar";
            this.lciSuspectedTamperingBar.Padding = new DevExpress.XtraLayout.Utils.Padding(-2, 0, 2, 0);
            this.lciSuspectedTamperingBar.Size = new System.Drawing.Size(779, 33);
            this.lciSuspectedTamperingBar.TextSize = new System.Drawing.Size(0, 0);
            this.lciSuspectedTamperingBar.TextVisible = false;
            // 
            // lcVerifyIntegrity
            // 
            this.lcVerifyIntegrity.AllowCustomization = false;
            this.lcVerifyIntegrity.Controls.Add(this.sbdcSuspectedTampering);
            this.lcVerifyIntegrity.Controls.Add(this.sbdcStart);
            this.lcVerifyIntegrity.Controls.Add(this.inlineProgress);
            this.lcVerifyIntegrity.Controls.Add(this.gcSuspectedTampering);
            this.lcVerifyIntegrity.Controls.Add(this.gcVerifyIntegrityDatabaseSelect);
            this.lcVerifyIntegrity.Controls.Add(this.sbdcInlineProgress);
            this.lcVerifyIntegrity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcVerifyIntegrity.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciInlineProgress});
            this.lcVerifyIntegrity.Location = new System.Drawing.Point(0, 0);
            this.lcVerifyIntegrity.Name = "lcVerifyIntegrity";
            this.lcVerifyIntegrity.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(382, 163, 636, 350);
            this.lcVerifyIntegrity.Root = this.lcgVerifyIntegrity;
            this.lcVerifyIntegrity.Size = new System.Drawing.Size(799, 625);
            this.lcVerifyIntegrity.TabIndex = 0;
            this.lcVerifyIntegrity.Text = "layoutControl1";
            // 
            // lciInlineProgress
            // 
            this.lciInlineProgress.Control = this.sbdcInlineProgress;
            this.lciInlineProgress.Location = new System.Drawing.Point(395, 113);
            this.lciInlineProgress.Name = "lciInlineProgress";
            this.lciInlineProgress.Size = new System.Drawing.Size(170, 24);
            this.lciInlineProgress.TextSize = new System.Drawing.Size(0, 0);
            this.lciInlineProgress.TextVisible = false;
            // 
            // popUpMenu
            // 
            this.popUpMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.bbiCopy, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.popUpMenu.Manager = this.bmPopUp;
            this.popUpMenu.Name = "popUpMenu";
            // 
            // Databases
            // 
            this.Databases.Caption = " Database";
            this.Databases.FieldName = "Name";
            this.Databases.Name = "Databases";
            this.Databases.OptionsColumn.AllowEdit = false;
            this.Databases.OptionsColumn.AllowFocus = false;
            this.Databases.OptionsColumn.AllowIncrementalSearch = false;
            this.Databases.OptionsColumn.AllowMove = false;
            this.Databases.OptionsColumn.AllowShowHide = false;
            this.Databases.OptionsColumn.AllowSize = false;
            this.Databases.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.Databases.OptionsFilter.AllowAutoFilter = false;
            this.Databases.OptionsFilter.AllowFilter = false;
            this.Databases.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.Databases.OptionsFilter.FilterBySortField = DevExpress.Utils.DefaultBoolean.False;
            this.Databases.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.Databases.Visible = true;
            this.Databases.VisibleIndex = 1;
            // 
            // Table
            // 
            this.Table.Caption = "Table";
            this.Table.FieldName = "Table";
            this.Table.MinWidth = 10;
            this.Table.Name = "Table";
            this.Table.OptionsColumn.AllowEdit = false;
            this.Table.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.Table.OptionsColumn.AllowMove = false;
            this.Table.OptionsColumn.AllowShowHide = false;
            this.Table.OptionsColumn.AllowSize = false;
            this.Table.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.Table.OptionsFilter.AllowAutoFilter = false;
            this.Table.OptionsFilter.AllowFilter = false;
            this.Table.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.Table.Visible = true;
            this.Table.VisibleIndex = 0;
            this.Table.Width = 140;
            // 
            // RowTime
            // 
            this.RowTime.Caption = "Row time";
            this.RowTime.FieldName = "RowTime";
            this.RowTime.MinWidth = 10;
            this.RowTime.Name = "RowTime";
            this.RowTime.OptionsColumn.AllowEdit = false;
            this.RowTime.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.RowTime.OptionsColumn.AllowMove = false;
            this.RowTime.OptionsColumn.AllowShowHide = false;
            this.RowTime.OptionsColumn.AllowSize = false;
            this.RowTime.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.RowTime.OptionsFilter.AllowAutoFilter = false;
            this.RowTime.OptionsFilter.AllowFilter = false;
            this.RowTime.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.RowTime.Visible = true;
            this.RowTime.VisibleIndex = 1;
            this.RowTime.Width = 180;
            // 
            // RowID
            // 
            this.RowID.Caption = "Row ID";
            this.RowID.FieldName = "RowId";
            this.RowID.MinWidth = 10;
            this.RowID.Name = "RowID";
            this.RowID.OptionsColumn.AllowEdit = false;
            this.RowID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.RowID.OptionsColumn.AllowMove = false;
            this.RowID.OptionsColumn.AllowShowHide = false;
            this.RowID.OptionsColumn.AllowSize = false;
            this.RowID.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.RowID.OptionsFilter.AllowAutoFilter = false;
            this.RowID.OptionsFilter.AllowFilter = false;
            this.RowID.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.RowID.Visible = true;
            this.RowID.VisibleIndex = 2;
            this.RowID.Width = 235;
            // 
            // RowDetail
            // 
            this.RowDetail.Caption = "Row Detail";
            this.RowDetail.FieldName = "RowDetail";
            this.RowDetail.MinWidth = 10;
            this.RowDetail.Name = "RowDetail";
            this.RowDetail.OptionsColumn.AllowEdit = false;
            this.RowDetail.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.RowDetail.OptionsColumn.AllowMove = false;
            this.RowDetail.OptionsColumn.AllowShowHide = false;
            this.RowDetail.OptionsColumn.AllowSize = false;
            this.RowDetail.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.RowDetail.OptionsFilter.AllowAutoFilter = false;
            this.RowDetail.OptionsFilter.AllowFilter = false;
            this.RowDetail.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.RowDetail.Visible = true;
            this.RowDetail.VisibleIndex = 3;
            this.RowDetail.Width = 219;
            // 
            // Database
            // 
            this.Database.Caption = "Database";
            this.Database.FieldName = "DatabaseName";
            this.Database.Name = "Database";
            this.Database.OptionsColumn.AllowEdit = false;
            this.Database.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.Database.OptionsColumn.AllowMove = false;
            this.Database.OptionsColumn.AllowShowHide = false;
            this.Database.OptionsColumn.AllowSize = false;
            this.Database.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.Database.OptionsFilter.AllowAutoFilter = false;
            this.Database.OptionsFilter.AllowFilter = false;
            this.Database.OptionsFilter.AllowFilterModeChanging = DevExpress.Utils.DefaultBoolean.False;
            this.Database.Visible = true;
            this.Database.VisibleIndex = 4;
            // 
            // bsiExport
            // 
            this.bsiExport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.bsiExport.Caption = "Export";
            this.bsiExport.Id = 15;
            this.bsiExport.Name = "bsiExport";
            // 
            // bmStart
            // 
            this.bmStart.AllowCustomization = false;
            this.bmStart.AllowMoveBarOnToolbar = false;
            this.bmStart.AllowQuickCustomization = false;
            this.bmStart.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barStart});
            this.bmStart.DockControls.Add(this.barDockControl1);
            this.bmStart.DockControls.Add(this.barDockControl2);
            this.bmStart.DockControls.Add(this.barDockControl3);
            this.bmStart.DockControls.Add(this.barDockControl4);
            this.bmStart.Form = this;
            this.bmStart.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnStart,
            this.btnRefresh});
            this.bmStart.MaxItemId = 2;
            // 
            // barStart
            // 
            this.barStart.BarName = "Tools";
            this.barStart.DockCol = 0;
            this.barStart.DockRow = 0;
            this.barStart.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barStart.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnStart, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnRefresh, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barStart.OptionsBar.AllowQuickCustomization = false;
            this.barStart.OptionsBar.DisableClose = true;
            this.barStart.OptionsBar.DisableCustomization = true;
            this.barStart.OptionsBar.DrawBorder = false;
            this.barStart.OptionsBar.DrawDragBorder = false;
            this.barStart.OptionsBar.MultiLine = true;
            this.barStart.OptionsBar.RotateWhenVertical = false;
            this.barStart.OptionsBar.UseWholeRow = true;
            this.barStart.StandaloneBarDockControl = this.sbdcStart;
            this.barStart.Text = "Tools";
            // 
            // btnStart
            // 
            this.btnStart.Caption = "Start";
            this.btnStart.Id = 0;
            this.btnStart.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Play_16;
            this.btnStart.Name = "btnStart";
            this.btnStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStart_ItemClick);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Caption = "Refresh";
            this.btnRefresh.Id = 1;
            this.btnRefresh.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Database_Refresh_16;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.bmStart;
            this.barDockControl1.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 625);
            this.barDockControl2.Manager = this.bmStart;
            this.barDockControl2.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.bmStart;
            this.barDockControl3.Size = new System.Drawing.Size(0, 625);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(799, 0);
            this.barDockControl4.Manager = this.bmStart;
            this.barDockControl4.Size = new System.Drawing.Size(0, 625);
            // 
            // bmSuspectedTampering
            // 
            this.bmSuspectedTampering.AllowCustomization = false;
            this.bmSuspectedTampering.AllowMoveBarOnToolbar = false;
            this.bmSuspectedTampering.AllowQuickCustomization = false;
            this.bmSuspectedTampering.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barSuspectedTampering});
            this.bmSuspectedTampering.DockControls.Add(this.barDockControl5);
            this.bmSuspectedTampering.DockControls.Add(this.barDockControl6);
            this.bmSuspectedTampering.DockControls.Add(this.barDockControl7);
            this.bmSuspectedTampering.DockControls.Add(this.barDockControl8);
            this.bmSuspectedTampering.Form = this;
            this.bmSuspectedTampering.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.lblSuspectedTampering,
            this.btnFind});
            this.bmSuspectedTampering.MaxItemId = 2;
            // 
            // barSuspectedTampering
            // 
            this.barSuspectedTampering.BarName = "Tools";
            this.barSuspectedTampering.DockCol = 0;
            this.barSuspectedTampering.DockRow = 0;
            this.barSuspectedTampering.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.barSuspectedTampering.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblSuspectedTampering),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnFind, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.barSuspectedTampering.OptionsBar.AllowQuickCustomization = false;
            this.barSuspectedTampering.OptionsBar.DisableClose = true;
            this.barSuspectedTampering.OptionsBar.DisableCustomization = true;
            this.barSuspectedTampering.OptionsBar.DrawBorder = false;
            this.barSuspectedTampering.OptionsBar.DrawDragBorder = false;
            this.barSuspectedTampering.OptionsBar.UseWholeRow = true;
            this.barSuspectedTampering.StandaloneBarDockControl = this.sbdcSuspectedTampering;
            this.barSuspectedTampering.Text = "Tools";
            // 
            // lblSuspectedTampering
            // 
            this.lblSuspectedTampering.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.lblSuspectedTampering.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblSuspectedTampering.Caption = "Suspected tampering: 0";
            this.lblSuspectedTampering.Id = 0;
            this.lblSuspectedTampering.Name = "lblSuspectedTampering";
            this.lblSuspectedTampering.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // btnFind
            // 
            this.btnFind.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 1;
            this.btnFind.ImageOptions.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Find_16;
            this.btnFind.Name = "btnFind";
            this.btnFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_ItemClick);
            // 
            // barDockControl5
            // 
            this.barDockControl5.CausesValidation = false;
            this.barDockControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl5.Location = new System.Drawing.Point(0, 0);
            this.barDockControl5.Manager = this.bmSuspectedTampering;
            this.barDockControl5.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControl6
            // 
            this.barDockControl6.CausesValidation = false;
            this.barDockControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl6.Location = new System.Drawing.Point(0, 625);
            this.barDockControl6.Manager = this.bmSuspectedTampering;
            this.barDockControl6.Size = new System.Drawing.Size(799, 0);
            // 
            // barDockControl7
            // 
            this.barDockControl7.CausesValidation = false;
            this.barDockControl7.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl7.Location = new System.Drawing.Point(0, 0);
            this.barDockControl7.Manager = this.bmSuspectedTampering;
            this.barDockControl7.Size = new System.Drawing.Size(0, 625);
            // 
            // barDockControl8
            // 
            this.barDockControl8.CausesValidation = false;
            this.barDockControl8.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl8.Location = new System.Drawing.Point(799, 0);
            this.barDockControl8.Manager = this.bmSuspectedTampering;
            this.barDockControl8.Size = new System.Drawing.Size(0, 625);
            // 
            // verifyIntegrity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcVerifyIntegrity);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl7);
            this.Controls.Add(this.barDockControl8);
            this.Controls.Add(this.barDockControl6);
            this.Controls.Add(this.barDockControl5);
            this.Name = "verifyIntegrity";
            this.Size = new System.Drawing.Size(799, 625);
            ((System.ComponentModel.ISupportInitialize)(this.bmPopUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgVerifyIntegrity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuspectedTampering)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSuspectedTampering)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSuspectedTampering)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDatabaseGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcVerifyIntegrityDatabaseSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvVerifyIntegrityDatabaseSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuspectedTamperingBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcVerifyIntegrity)).EndInit();
            this.lcVerifyIntegrity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciInlineProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popUpMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmSuspectedTampering)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdcInlineProgress;
        private DevExpress.XtraLayout.LayoutControlGroup lcgVerifyIntegrity;
        private DevExpress.XtraLayout.LayoutControlItem lciInlineProgress;
        private DevExpress.XtraLayout.LayoutControl lcVerifyIntegrity;
        private DevExpress.XtraLayout.LayoutControlItem lciProgress;
        private SelsaRen.Common.UI.Controls.InlineProgress inlineProgress;
        private DevExpress.XtraBars.PopupMenu popUpMenu;
        private DevExpress.XtraBars.BarManager bmPopUp;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem bbiCopy;
        private DevExpress.XtraGrid.GridControl gcSuspectedTampering;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSuspectedTampering;
        private DevExpress.XtraGrid.GridControl gcVerifyIntegrityDatabaseSelect;
        private DevExpress.XtraGrid.Views.Grid.GridView gvVerifyIntegrityDatabaseSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn Databases;
        private DevExpress.XtraGrid.Columns.GridColumn Table;
        private DevExpress.XtraGrid.Columns.GridColumn RowTime;
        private DevExpress.XtraGrid.Columns.GridColumn RowID;
        private DevExpress.XtraGrid.Columns.GridColumn RowDetail;
        private DevExpress.XtraGrid.Columns.GridColumn Database;
        private DevExpress.XtraGrid.Columns.GridColumn colTable;
        private DevExpress.XtraGrid.Columns.GridColumn colRowTime;
        private DevExpress.XtraGrid.Columns.GridColumn colRowId;
        private DevExpress.XtraGrid.Columns.GridColumn colRowDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colDatabaseName;
        private DevExpress.XtraGrid.Columns.GridColumn colDatabase;
        private DevExpress.XtraLayout.LayoutControlItem lciDatabaseGridView;
        private DevExpress.XtraLayout.LayoutControlItem lciSuspectedTampering;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdcStart;
        private DevExpress.XtraLayout.LayoutControlItem lciStartBar;
        private DevExpress.XtraBars.StandaloneBarDockControl sbdcSuspectedTampering;
        private DevExpress.XtraLayout.LayoutControlItem lciSuspectedTamperingBar;
        private DevExpress.XtraBars.BarSubItem bsiExport;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarManager bmStart;
        private DevExpress.XtraBars.Bar barStart;
        private DevExpress.XtraBars.BarButtonItem btnStart;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl7;
        private DevExpress.XtraBars.BarManager bmSuspectedTampering;
        private DevExpress.XtraBars.Bar barSuspectedTampering;
        private DevExpress.XtraBars.BarDockControl barDockControl5;
        private DevExpress.XtraBars.BarDockControl barDockControl6;
        private DevExpress.XtraBars.BarDockControl barDockControl8;
        private DevExpress.XtraBars.BarStaticItem lblSuspectedTampering;
        private DevExpress.XtraBars.BarButtonItem btnFind;
    }
}
