using System;
using System.Windows.Forms;

namespace SelsaRen.Discover.UI.Controls
{
    partial class ServersGrid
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelsaRen.Discover.UI.Controls.ServersGrid));
            this.gridControlServers = new DevExpress.XtraGrid.GridControl();
            this.gridViewServers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.Server = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.Type = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Computer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.IP = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Port = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Version = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LatestUpdate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FQDN = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.FindMethod = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ServerTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Link = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollectionServerGrid = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnScan = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddServers = new DevExpress.XtraBars.BarButtonItem();
            this.btnEditServers = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveServers = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshServers = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.Edition = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionServerGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlServers
            // 
            this.gridControlServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlServers.Location = new System.Drawing.Point(0, 0);
            this.gridControlServers.MainView = this.gridViewServers;
            this.gridControlServers.Name = "gridControlServers";
            this.gridControlServers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1,
            this.repositoryItemImageComboBox2,
            this.repositoryItemHyperLinkEdit1,
            this.repositoryItemTextEdit1});
            this.gridControlServers.Size = new System.Drawing.Size(873, 370);
            this.gridControlServers.TabIndex = 0;
            this.gridControlServers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewServers});
            // 
            // gridViewServers
            // 
            this.gridViewServers.ColumnPanelRowHeight = 0;
            this.gridViewServers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.Server,
            this.Type,
            this.Computer,
            this.IP,
            this.Port,
            this.Version,
            this.Edition,
            this.LatestUpdate,
            this.FQDN,
            this.Status,
            this.FindMethod,
            this.ServerTypeName,
            this.Link});
            this.gridViewServers.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewServers.FooterPanelHeight = 0;
            this.gridViewServers.GridControl = this.gridControlServers;
            this.gridViewServers.GroupRowHeight = 0;
            this.gridViewServers.LevelIndent = 0;
            this.gridViewServers.Name = "gridViewServers";
            this.gridViewServers.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridViewServers.OptionsCustomization.AllowFilter = false;
            this.gridViewServers.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewServers.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewServers.OptionsFilter.AllowFilterEditor = false;
            this.gridViewServers.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            this.gridViewServers.OptionsSelection.MultiSelect = true;
            this.gridViewServers.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridViewServers.OptionsView.ColumnAutoWidth = false;
            this.gridViewServers.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewServers.OptionsView.ShowIndicator = false;
            this.gridViewServers.PreviewIndent = 0;
            this.gridViewServers.RowHeight = 0;
            this.gridViewServers.ViewCaptionHeight = 0;
            this.gridViewServers.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewServers_CustomDrawCell);
            this.gridViewServers.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewServers_CustomRowCellEdit);
            this.gridViewServers.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewServers_CustomColumnDisplayText);
            // 
            // Server
            // 
            this.Server.Caption = "Server";
            this.Server.ColumnEdit = this.repositoryItemTextEdit1;
            this.Server.FieldName = "ServerName";
            this.Server.Name = "Server";
            this.Server.OptionsColumn.AllowEdit = false;
            this.Server.OptionsColumn.ReadOnly = true;
            this.Server.Visible = true;
            this.Server.VisibleIndex = 1;
            this.Server.Width = 30;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // Type
            // 
            this.Type.Caption = "Type";
            this.Type.FieldName = "Type";
            this.Type.Name = "Type";
            this.Type.OptionsColumn.AllowEdit = false;
            this.Type.OptionsColumn.ReadOnly = true;
            this.Type.Visible = true;
            this.Type.VisibleIndex = 3;
            this.Type.Width = 30;
            // 
            // Computer
            // 
            this.Computer.Caption = "Computer";
            this.Computer.FieldName = "Computer";
            this.Computer.Name = "Computer";
            this.Computer.OptionsColumn.AllowEdit = false;
            this.Computer.OptionsColumn.ReadOnly = true;
            this.Computer.Width = 30;
            // 
            // IP
            // 
            this.IP.Caption = "IP";
            this.IP.FieldName = "IP";
            this.IP.Name = "IP";
            this.IP.OptionsColumn.AllowEdit = false;
            this.IP.OptionsColumn.ReadOnly = true;
            this.IP.Visible = true;
            this.IP.VisibleIndex = 5;
            this.IP.Width = 30;
            // 
            // Port
            // 
            this.Port.Caption = "Port";
            this.Port.FieldName = "Port";
            this.Port.Name = "Port";
            this.Port.OptionsColumn.AllowEdit = false;
            this.Port.OptionsColumn.ReadOnly = true;
            this.Port.Visible = true;
            this.Port.VisibleIndex = 6;
            this.Port.Width = 30;
            // 
            // Version
            // 
            this.Version.Caption = "Version number";
            this.Version.FieldName = "Version";
            this.Version.Name = "Version";
            this.Version.OptionsColumn.AllowEdit = false;
            this.Version.OptionsColumn.ReadOnly = true;
            this.Version.Visible = true;
            this.Version.VisibleIndex = 7;
            this.Version.Width = 30;
            // 
            // LatestUpdate
            // 
            this.LatestUpdate.AppearanceCell.Options.UseTextOptions = true;
            this.LatestUpdate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.LatestUpdate.Caption = "Latest update";
            this.LatestUpdate.FieldName = "NeedUpdate";
            this.LatestUpdate.Name = "LatestUpdate";
            this.LatestUpdate.OptionsColumn.ReadOnly = true;
            this.LatestUpdate.Visible = true;
            this.LatestUpdate.VisibleIndex = 8;
            this.LatestUpdate.Width = 30;
            // 
            // FQDN
            // 
            this.FQDN.Caption = "FQDN";
            this.FQDN.FieldName = "FQDN";
            this.FQDN.Name = "FQDN";
            this.FQDN.OptionsColumn.AllowEdit = false;
            this.FQDN.OptionsColumn.ReadOnly = true;
            this.FQDN.Visible = true;
            this.FQDN.VisibleIndex = 9;
            this.FQDN.Width = 30;
            // 
            // Status
            // 
            this.Status.Caption = "Status";
            this.Status.FieldName = "Status";
            this.Status.Name = "Status";
            this.Status.OptionsColumn.AllowEdit = false;
            this.Status.OptionsColumn.ReadOnly = true;
            this.Status.Visible = true;
            this.Status.VisibleIndex = 10;
            this.Status.Width = 30;
            // 
            // FindMethod
            // 
            this.FindMethod.Caption = "Find method";
            this.FindMethod.FieldName = "FindMethod";
            this.FindMethod.Name = "FindMethod";
            this.FindMethod.OptionsColumn.AllowEdit = false;
            this.FindMethod.OptionsColumn.ReadOnly = true;
            this.FindMethod.Visible = true;
            this.FindMethod.VisibleIndex = 11;
            this.FindMethod.Width = 30;
            // 
            // ServerTypeName
            // 
            this.ServerTypeName.Caption = "Version";
            this.ServerTypeName.FieldName = "VersionName";
            this.ServerTypeName.Name = "ServerTypeName";
            this.ServerTypeName.OptionsColumn.ReadOnly = true;
            this.ServerTypeName.Visible = true;
            this.ServerTypeName.VisibleIndex = 2;
            this.ServerTypeName.Width = 102;
            // 
            // Link
            // 
            this.Link.Caption = "Link";
            this.Link.FieldName = "Link";
            this.Link.Name = "Link";
            this.Link.OptionsColumn.AllowEdit = false;
            this.Link.OptionsColumn.ReadOnly = true;
            this.Link.Width = 30;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Registry", "Registry", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("WMI", "WMI", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("SCM", "SCM", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("SSRP", "SSRP", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("IP port scan", "IpPortScan", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Domain scan", "DomainScan", 5)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.Appearance.Options.UseTextOptions = true;
            this.repositoryItemImageComboBox2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox2.AutoHeight = false;
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox2.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "IpDiscovered", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "DomainDiscovered", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "PortSearching", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "TryToConnect", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "RegistryDiscovered", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Canceled", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Finished", 6)});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.SmallImages = this.imageCollectionServerGrid;
            // 
            // imageCollectionServerGrid
            // 
            this.imageCollectionServerGrid.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionServerGrid.ImageStream")));
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            this.repositoryItemHyperLinkEdit1.StartLinkOnClickingEmptySpace = false;
            this.repositoryItemHyperLinkEdit1.Click += new System.EventHandler(this.repositoryItemHyperLinkEdit1_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnScan),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddServers),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditServers),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveServers),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRefreshServers)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // btnScan
            // 
            this.btnScan.Caption = "Scan";
            this.btnScan.Id = 0;
            this.btnScan.Name = "btnScan";
            // 
            // btnAddServers
            // 
            this.btnAddServers.Caption = "Add";
            this.btnAddServers.Id = 1;
            this.btnAddServers.Name = "btnAddServers";
            // 
            // btnEditServers
            // 
            this.btnEditServers.Caption = "Edit";
            this.btnEditServers.Id = 2;
            this.btnEditServers.Name = "btnEditServers";
            // 
            // btnRemoveServers
            // 
            this.btnRemoveServers.Caption = "Remove";
            this.btnRemoveServers.Id = 3;
            this.btnRemoveServers.Name = "btnRemoveServers";
            // 
            // btnRefreshServers
            // 
            this.btnRefreshServers.Caption = "Refresh";
            this.btnRefreshServers.Id = 4;
            this.btnRefreshServers.Name = "btnRefreshServers";
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnScan,
            this.btnAddServers,
            this.btnEditServers,
            this.btnRemoveServers,
            this.btnRefreshServers});
            this.barManager1.MaxItemId = 5;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            this.barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Classic;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(873, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 370);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(873, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 370);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(873, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 370);
            // 
            // Edition
            // 
            this.Edition.Caption = "Edition";
            this.Edition.FieldName = "ProductEdition";
            this.Edition.Name = "Edition";
            this.Edition.Visible = true;
            this.Edition.VisibleIndex = 4;
            this.Edition.Width = 92;
            // 
            // ServersGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlServers);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ServersGrid";
            this.Size = new System.Drawing.Size(873, 370);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionServerGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridControlServers;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewServers;
        private DevExpress.XtraGrid.Columns.GridColumn Server;
        private DevExpress.XtraGrid.Columns.GridColumn Type;
        private DevExpress.XtraGrid.Columns.GridColumn Computer;
        private DevExpress.XtraGrid.Columns.GridColumn IP;
        private DevExpress.XtraGrid.Columns.GridColumn Port;
        private DevExpress.XtraGrid.Columns.GridColumn Version;
        private DevExpress.XtraGrid.Columns.GridColumn FQDN;
        private DevExpress.XtraGrid.Columns.GridColumn Status;
        private DevExpress.XtraGrid.Columns.GridColumn FindMethod;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarButtonItem btnScan;
        private DevExpress.XtraBars.BarButtonItem btnAddServers;
        private DevExpress.XtraBars.BarButtonItem btnEditServers;
        private DevExpress.XtraBars.BarButtonItem btnRemoveServers;
        private DevExpress.XtraBars.BarButtonItem btnRefreshServers;
        private DevExpress.Utils.ImageCollection imageCollectionServerGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraGrid.Columns.GridColumn ServerTypeName;
        private DevExpress.XtraGrid.Columns.GridColumn LatestUpdate;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn Link;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn Edition;
    }
}
