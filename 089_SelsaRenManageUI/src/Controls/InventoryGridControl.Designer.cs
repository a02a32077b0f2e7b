namespace SelsaRen.Manage.UI.Controls
{
    partial class InventoryGridControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelsaRen.Manage.UI.Controls.InventoryGridControl));
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.gcInventoryGrid = new DevExpress.XtraGrid.GridControl();
            this.gvInventoryGrid = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcAutofill = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcServer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEditon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcPort = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVersionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLatestUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFQDN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMaintenance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnAddServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditServer = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToFile = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveServer = new DevExpress.XtraBars.BarButtonItem();
            this.subMenuExport = new DevExpress.XtraBars.BarSubItem();
            this.btnExportToDoc = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToXlsx = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportToPdf = new DevExpress.XtraBars.BarButtonItem();
            this.btnScan = new DevExpress.XtraBars.BarButtonItem();
            this.barDockingMenuItem1 = new DevExpress.XtraBars.BarDockingMenuItem();
            this.btnSubMenuAdd = new DevExpress.XtraBars.BarSubItem();
            this.btnAddManualy = new DevExpress.XtraBars.BarButtonItem();
            this.btnFromLastScan = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportFromFile = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcInventoryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInventoryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.gcInventoryGrid);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(809, 396);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // gcInventoryGrid
            // 
            this.gcInventoryGrid.Location = new System.Drawing.Point(2, 2);
            this.gcInventoryGrid.MainView = this.gvInventoryGrid;
            this.gcInventoryGrid.Name = "gcInventoryGrid";
            this.gcInventoryGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEdit1});
            this.gcInventoryGrid.Size = new System.Drawing.Size(805, 392);
            this.gcInventoryGrid.TabIndex = 4;
            this.gcInventoryGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvInventoryGrid});
            // 
            // gvInventoryGrid
            // 
            this.gvInventoryGrid.AutoFillColumn = this.gcAutofill;
            this.gvInventoryGrid.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcServer,
            this.gcType,
            this.gcVersion,
            this.gcEditon,
            this.gcIp,
            this.gcPort,
            this.gcVersionNumber,
            this.gcLatestUpdate,
            this.gcFQDN,
            this.gcStatus,
            this.gcMaintenance,
            this.gcAutofill});
            this.gvInventoryGrid.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvInventoryGrid.FooterPanelHeight = 0;
            this.gvInventoryGrid.GridControl = this.gcInventoryGrid;
            this.gvInventoryGrid.GroupRowHeight = 0;
            this.gvInventoryGrid.LevelIndent = 0;
            this.gvInventoryGrid.Name = "gvInventoryGrid";
            this.gvInventoryGrid.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gvInventoryGrid.OptionsCustomization.AllowFilter = false;
            this.gvInventoryGrid.OptionsCustomization.AllowQuickHideColumns = false;
            this.gvInventoryGrid.OptionsDetail.EnableMasterViewMode = false;
            this.gvInventoryGrid.OptionsFilter.AllowFilterEditor = false;
            this.gvInventoryGrid.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            this.gvInventoryGrid.OptionsSelection.MultiSelect = true;
            this.gvInventoryGrid.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gvInventoryGrid.OptionsView.ColumnAutoWidth = false;
            this.gvInventoryGrid.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvInventoryGrid.OptionsView.ShowIndicator = false;
            this.gvInventoryGrid.PreviewIndent = 0;
            this.gvInventoryGrid.RowHeight = 0;
            this.gvInventoryGrid.ViewCaptionHeight = 0;
            this.gvInventoryGrid.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvInventoryGrid_CustomRowCellEdit);
            this.gvInventoryGrid.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.GvInventoryGrid_PrintInitialize);
            // 
            // gcAutofill
            // 
            this.gcAutofill.Caption = "Autofill";
            this.gcAutofill.Name = "gcAutofill";
            this.gcAutofill.OptionsColumn.AllowEdit = false;
            this.gcAutofill.OptionsColumn.ReadOnly = true;
            this.gcAutofill.OptionsColumn.ShowCaption = false;
            this.gcAutofill.Width = 20;
            // 
            // gcServer
            // 
            this.gcServer.Caption = "Server";
            this.gcServer.FieldName = "ServerName";
            this.gcServer.Name = "gcServer";
            this.gcServer.OptionsColumn.AllowEdit = false;
            this.gcServer.OptionsColumn.ReadOnly = true;
            this.gcServer.Visible = true;
            this.gcServer.VisibleIndex = 1;
            this.gcServer.Width = 64;
            // 
            // gcType
            // 
            this.gcType.Caption = "Type";
            this.gcType.FieldName = "Type";
            this.gcType.Name = "gcType";
            this.gcType.OptionsColumn.AllowEdit = false;
            this.gcType.OptionsColumn.ReadOnly = true;
            this.gcType.Visible = true;
            this.gcType.VisibleIndex = 2;
            this.gcType.Width = 64;
            // 
            // gcVersion
            // 
            this.gcVersion.Caption = "Version";
            this.gcVersion.FieldName = "VersionName";
            this.gcVersion.Name = "gcVersion";
            this.gcVersion.OptionsColumn.AllowEdit = false;
            this.gcVersion.OptionsColumn.ReadOnly = true;
            this.gcVersion.Visible = true;
            this.gcVersion.VisibleIndex = 3;
            this.gcVersion.Width = 64;
            // 
            // gcEditon
            // 
            this.gcEditon.Caption = "Edition";
            this.gcEditon.FieldName = "ProductEdition";
            this.gcEditon.Name = "gcEditon";
            this.gcEditon.OptionsColumn.AllowEdit = false;
            this.gcEditon.OptionsColumn.ReadOnly = true;
            this.gcEditon.Visible = true;
            this.gcEditon.VisibleIndex = 4;
            this.gcEditon.Width = 64;
            // 
            // gcIp
            // 
            this.gcIp.Caption = "IP";
            this.gcIp.FieldName = "IP";
            this.gcIp.Name = "gcIp";
            this.gcIp.OptionsColumn.AllowEdit = false;
            this.gcIp.OptionsColumn.ReadOnly = true;
            this.gcIp.Visible = true;
            this.gcIp.VisibleIndex = 5;
            this.gcIp.Width = 64;
            // 
            // gcPort
            // 
            this.gcPort.Caption = "Port";
            this.gcPort.FieldName = "Port";
            this.gcPort.Name = "gcPort";
            this.gcPort.OptionsColumn.AllowEdit = false;
            this.gcPort.OptionsColumn.ReadOnly = true;
            this.gcPort.Visible = true;
            this.gcPort.VisibleIndex = 6;
            this.gcPort.Width = 64;
            // 
            // gcVersionNumber
            // 
            this.gcVersionNumber.Caption = "Build number";
            this.gcVersionNumber.FieldName = "Version";
            this.gcVersionNumber.Name = "gcVersionNumber";
            this.gcVersionNumber.OptionsColumn.AllowEdit = false;
            this.gcVersionNumber.OptionsColumn.ReadOnly = true;
            this.gcVersionNumber.Visible = true;
            this.gcVersionNumber.VisibleIndex = 7;
            this.gcVersionNumber.Width = 78;
            // 
            // gcLatestUpdate
            // 
            this.gcLatestUpdate.Caption = "Latest update";
            this.gcLatestUpdate.FieldName = "NeedUpdate";
            this.gcLatestUpdate.Name = "gcLatestUpdate";
            this.gcLatestUpdate.OptionsColumn.ReadOnly = true;
            this.gcLatestUpdate.Visible = true;
            this.gcLatestUpdate.VisibleIndex = 8;
            // 
            // gcFQDN
            // 
            this.gcFQDN.Caption = "FQDN";
            this.gcFQDN.FieldName = "FQDN";
            this.gcFQDN.Name = "gcFQDN";
            this.gcFQDN.OptionsColumn.AllowEdit = false;
            this.gcFQDN.OptionsColumn.ReadOnly = true;
            this.gcFQDN.Visible = true;
            this.gcFQDN.VisibleIndex = 9;
            this.gcFQDN.Width = 53;
            // 
            // gcStatus
            // 
            this.gcStatus.Caption = "Status";
            this.gcStatus.FieldName = "Status";
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.OptionsColumn.AllowEdit = false;
            this.gcStatus.OptionsColumn.ReadOnly = true;
            this.gcStatus.Visible = true;
            this.gcStatus.VisibleIndex = 10;
            this.gcStatus.Width = 53;
            // 
            // gcMaintenance
            // 
            this.gcMaintenance.Caption = "Maintenance";
            this.gcMaintenance.FieldName = "Maintenance";
            this.gcMaintenance.Name = "gcMaintenance";
            this.gcMaintenance.OptionsColumn.AllowEdit = false;
            this.gcMaintenance.OptionsColumn.ReadOnly = true;
            this.gcMaintenance.Visible = true;
            this.gcMaintenance.VisibleIndex = 11;
            this.gcMaintenance.Width = 64;
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            this.repositoryItemHyperLinkEdit1.Click += new System.EventHandler(this.repositoryItemHyperLinkEdit1_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(809, 396);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gcInventoryGrid;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(809, 396);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddServer,
            this.btnEditServer,
            this.btnExportToFile,
            this.btnRemoveServer,
            this.subMenuExport,
            this.btnExportToDoc,
            this.btnExportToPdf,
            this.btnExportToXlsx,
            this.btnScan,
            this.barDockingMenuItem1,
            this.btnSubMenuAdd,
            this.btnAddManualy,
            this.btnFromLastScan,
            this.btnImportFromFile});
            this.barManager.MaxItemId = 14;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(809, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 396);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(809, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 396);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(809, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 396);
            // 
            // btnAddServer
            // 
            this.btnAddServer.Caption = "Add";
            this.btnAddServer.Id = 0;
            this.btnAddServer.Name = "btnAddServer";
            // 
            // btnEditServer
            // 
            this.btnEditServer.Caption = "Edit";
            this.btnEditServer.Id = 1;
            this.btnEditServer.Name = "btnEditServer";
            // 
            // btnExportToFile
            // 
            this.btnExportToFile.Caption = "Export to list";
            this.btnExportToFile.Id = 2;
            this.btnExportToFile.Name = "btnExportToFile";
            // 
            // btnRemoveServer
            // 
            this.btnRemoveServer.Caption = "Remove";
            this.btnRemoveServer.Id = 3;
            this.btnRemoveServer.Name = "btnRemoveServer";
            // 
            // subMenuExport
            // 
            this.subMenuExport.Caption = "Export";
            this.subMenuExport.CausesValidation = true;
            this.subMenuExport.Id = 4;
            this.subMenuExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportToDoc),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportToXlsx),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportToPdf)});
            this.subMenuExport.Name = "subMenuExport";
            // 
            // btnExportToDoc
            // 
            this.btnExportToDoc.Caption = "DOCX";
            this.btnExportToDoc.Id = 5;
            this.btnExportToDoc.Name = "btnExportToDoc";
            // 
            // btnExportToXlsx
            // 
            this.btnExportToXlsx.Caption = "XLSX";
            this.btnExportToXlsx.Id = 7;
            this.btnExportToXlsx.Name = "btnExportToXlsx";
            // 
            // btnExportToPdf
            // 
            this.btnExportToPdf.Caption = "PDF";
            this.btnExportToPdf.Id = 6;
            this.btnExportToPdf.Name = "btnExportToPdf";
            // 
            // btnScan
            // 
            this.btnScan.Caption = "Scan";
            this.btnScan.Id = 8;
            this.btnScan.Name = "btnScan";
            // 
            // barDockingMenuItem1
            // 
            this.barDockingMenuItem1.Caption = "Add";
            this.barDockingMenuItem1.Id = 9;
            this.barDockingMenuItem1.Name = "barDockingMenuItem1";
            // 
            // btnSubMenuAdd
            // 
            this.btnSubMenuAdd.Caption = "Add";
            this.btnSubMenuAdd.Id = 10;
            this.btnSubMenuAdd.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddManualy),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFromLastScan)});
            this.btnSubMenuAdd.Name = "btnSubMenuAdd";
            // 
            // btnAddManualy
            // 
            this.btnAddManualy.Caption = "Add manually";
            this.btnAddManualy.Id = 11;
            this.btnAddManualy.Name = "btnAddManualy";
            // 
            // btnFromLastScan
            // 
            this.btnFromLastScan.Caption = "From last scan";
            this.btnFromLastScan.Id = 12;
            this.btnFromLastScan.Name = "btnFromLastScan";
            // 
            // btnImportFromFile
            // 
            this.btnImportFromFile.Caption = "Import from list";
            this.btnImportFromFile.Id = 13;
            this.btnImportFromFile.Name = "btnImportFromFile";
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnScan),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSubMenuAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveServer),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImportFromFile, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportToFile),
            new DevExpress.XtraBars.LinkPersistInfo(this.subMenuExport, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController.PropertiesRibbon.ScaleIcons = false;
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // InventoryGridControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "InventoryGridControl";
            this.Size = new System.Drawing.Size(809, 396);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcInventoryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInventoryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gcInventoryGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gvInventoryGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraGrid.Columns.GridColumn gcServer;
		private DevExpress.XtraGrid.Columns.GridColumn gcType;
		private DevExpress.XtraGrid.Columns.GridColumn gcVersion;
		private DevExpress.XtraGrid.Columns.GridColumn gcEditon;
		private DevExpress.XtraGrid.Columns.GridColumn gcIp;
		private DevExpress.XtraGrid.Columns.GridColumn gcPort;
		private DevExpress.XtraGrid.Columns.GridColumn gcVersionNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gcLatestUpdate;
		private DevExpress.XtraGrid.Columns.GridColumn gcFQDN;
		private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
		private DevExpress.XtraGrid.Columns.GridColumn gcMaintenance;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.XtraBars.BarButtonItem btnAddServer;
        private DevExpress.XtraBars.BarButtonItem btnEditServer;
        private DevExpress.XtraBars.BarButtonItem btnExportToFile;
        private DevExpress.XtraBars.BarButtonItem btnRemoveServer;
        private DevExpress.XtraBars.BarSubItem subMenuExport;
        private DevExpress.XtraBars.BarButtonItem btnExportToDoc;
        private DevExpress.XtraBars.BarButtonItem btnExportToXlsx;
        private DevExpress.XtraBars.BarButtonItem btnExportToPdf;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraBars.BarButtonItem btnScan;
        private DevExpress.XtraGrid.Columns.GridColumn gcAutofill;
        private DevExpress.XtraBars.BarDockingMenuItem barDockingMenuItem1;
        private DevExpress.XtraBars.BarSubItem btnSubMenuAdd;
        private DevExpress.XtraBars.BarButtonItem btnAddManualy;
        private DevExpress.XtraBars.BarButtonItem btnFromLastScan;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnImportFromFile;
    }
}
