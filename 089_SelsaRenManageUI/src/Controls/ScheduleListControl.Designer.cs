namespace SelsaRen.Manage.UI.Controls
{
    partial class ScheduleListControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleListControl));
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.gcSchedules = new DevExpress.XtraGrid.GridControl();
            this.gvSchedules = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcScheduleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Category = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cbCategoryImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.Result = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LastRun = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NextRun = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Status = new DevExpress.XtraGrid.Columns.GridColumn();
            this.peStatus = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.Description = new DevExpress.XtraGrid.Columns.GridColumn();
            this.peDescription = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.peResult = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciGridSchedules = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcSchedules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSchedules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCategoryImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridSchedules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.gcSchedules);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(838, 458);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // gcSchedules
            // 
            this.gcSchedules.Location = new System.Drawing.Point(2, 2);
            this.gcSchedules.MainView = this.gvSchedules;
            this.gcSchedules.Name = "gcSchedules";
            this.gcSchedules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cbCategoryImage,
            this.peStatus,
            this.peResult,
            this.peDescription});
            this.gcSchedules.Size = new System.Drawing.Size(834, 454);
            this.gcSchedules.TabIndex = 4;
            this.gcSchedules.ToolTipController = this.toolTipController;
            this.gcSchedules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSchedules});
            // 
            // gvSchedules
            // 
            this.gvSchedules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcScheduleName,
            this.Category,
            this.Result,
            this.LastRun,
            this.NextRun,
            this.Status,
            this.Description});
            this.gvSchedules.GridControl = this.gcSchedules;
            this.gvSchedules.Name = "gvSchedules";
            this.gvSchedules.OptionsView.RowAutoHeight = true;
            this.gvSchedules.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gvSchedules_CustomRowCellEdit);
            this.gvSchedules.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvSchedules_CustomUnboundColumnData);
            // 
            // gcScheduleName
            // 
            this.gcScheduleName.Caption = "Name";
            this.gcScheduleName.FieldName = "ScheduleName";
            this.gcScheduleName.MaxWidth = 350;
            this.gcScheduleName.MinWidth = 75;
            this.gcScheduleName.Name = "gcScheduleName";
            this.gcScheduleName.OptionsColumn.ReadOnly = true;
            this.gcScheduleName.OptionsColumn.ShowInExpressionEditor = false;
            this.gcScheduleName.Visible = true;
            this.gcScheduleName.VisibleIndex = 0;
            this.gcScheduleName.Width = 160;
            // 
            // Category
            // 
            this.Category.Caption = "Category";
            this.Category.ColumnEdit = this.cbCategoryImage;
            this.Category.FieldName = "CategoryUnbound";
            this.Category.MaxWidth = 350;
            this.Category.MinWidth = 75;
            this.Category.Name = "Category";
            this.Category.OptionsColumn.AllowEdit = false;
            this.Category.OptionsColumn.AllowShowHide = false;
            this.Category.OptionsColumn.ReadOnly = true;
            this.Category.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.Category.Visible = true;
            this.Category.VisibleIndex = 1;
            this.Category.Width = 107;
            // 
            // cbCategoryImage
            // 
            this.cbCategoryImage.AutoHeight = false;
            this.cbCategoryImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCategoryImage.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Server discovery", "Server discovery", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Health check", "Health check", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Comparison", "Comparison", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Documentation", "Documentation", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Snapshot", "Snapshot", 4)});
            this.cbCategoryImage.Name = "cbCategoryImage";
            this.cbCategoryImage.SmallImages = this.imageCollection;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // Result
            // 
            this.Result.Caption = "Last result";
            this.Result.FieldName = "Result";
            this.Result.MaxWidth = 350;
            this.Result.MinWidth = 75;
            this.Result.Name = "Result";
            this.Result.OptionsColumn.AllowShowHide = false;
            this.Result.OptionsColumn.ReadOnly = true;
            this.Result.Visible = true;
            this.Result.VisibleIndex = 2;
            // 
            // LastRun
            // 
            this.LastRun.Caption = "Last run";
            this.LastRun.FieldName = "LastRun";
            this.LastRun.MaxWidth = 350;
            this.LastRun.MinWidth = 75;
            this.LastRun.Name = "LastRun";
            this.LastRun.OptionsColumn.AllowEdit = false;
            this.LastRun.OptionsColumn.AllowShowHide = false;
            this.LastRun.OptionsColumn.ReadOnly = true;
            this.LastRun.Visible = true;
            this.LastRun.VisibleIndex = 3;
            this.LastRun.Width = 116;
            // 
            // NextRun
            // 
            this.NextRun.Caption = "Next run";
            this.NextRun.FieldName = "NextRun";
            this.NextRun.MaxWidth = 350;
            this.NextRun.MinWidth = 75;
            this.NextRun.Name = "NextRun";
            this.NextRun.OptionsColumn.AllowEdit = false;
            this.NextRun.OptionsColumn.AllowShowHide = false;
            this.NextRun.OptionsColumn.ReadOnly = true;
            this.NextRun.Visible = true;
            this.NextRun.VisibleIndex = 4;
            this.NextRun.Width = 116;
            // 
            // Status
            // 
            this.Status.AppearanceHeader.Options.UseTextOptions = true;
            this.Status.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.Status.Caption = "Status";
            this.Status.ColumnEdit = this.peStatus;
            this.Status.FieldName = "StatusUnbound";
            this.Status.MaxWidth = 350;
            this.Status.MinWidth = 75;
            this.Status.Name = "Status";
            this.Status.OptionsColumn.AllowEdit = false;
            this.Status.OptionsColumn.AllowShowHide = false;
            this.Status.OptionsColumn.ReadOnly = true;
            this.Status.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.Status.Visible = true;
            this.Status.VisibleIndex = 5;
            // 
            // peStatus
            // 
            this.peStatus.Name = "peStatus";
            // 
            // Description
            // 
            this.Description.Caption = "Description";
            this.Description.ColumnEdit = this.peDescription;
            this.Description.FieldName = "Description";
            this.Description.MaxWidth = 350;
            this.Description.MinWidth = 75;
            this.Description.Name = "Description";
            this.Description.OptionsColumn.AllowEdit = false;
            this.Description.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.Description.OptionsColumn.AllowShowHide = false;
            this.Description.OptionsColumn.ReadOnly = true;
            this.Description.Visible = true;
            this.Description.VisibleIndex = 6;
            this.Description.Width = 100;
            // 
            // peDescription
            // 
            this.peDescription.Appearance.Options.UseTextOptions = true;
            this.peDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.peDescription.Name = "peDescription";
            this.peDescription.ReadOnly = true;
            // 
            // peResult
            // 
            this.peResult.Name = "peResult";
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciGridSchedules});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(838, 458);
            this.Root.TextVisible = false;
            // 
            // lciGridSchedules
            // 
            this.lciGridSchedules.Control = this.gcSchedules;
            this.lciGridSchedules.Location = new System.Drawing.Point(0, 0);
            this.lciGridSchedules.Name = "lciGridSchedules";
            this.lciGridSchedules.Size = new System.Drawing.Size(838, 458);
            this.lciGridSchedules.TextSize = new System.Drawing.Size(0, 0);
            this.lciGridSchedules.TextVisible = false;
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(838, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 458);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(838, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 458);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(838, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 458);
            // 
            // ScheduleListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ScheduleListControl";
            this.Size = new System.Drawing.Size(838, 458);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcSchedules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSchedules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCategoryImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGridSchedules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gcSchedules;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSchedules;
        private DevExpress.XtraLayout.LayoutControlItem lciGridSchedules;
        private DevExpress.XtraGrid.Columns.GridColumn gcScheduleName;
        private DevExpress.XtraGrid.Columns.GridColumn Result;
        private DevExpress.XtraGrid.Columns.GridColumn LastRun;
        private DevExpress.XtraGrid.Columns.GridColumn NextRun;
        private DevExpress.XtraGrid.Columns.GridColumn Status;
        private DevExpress.XtraGrid.Columns.GridColumn Description;
        private DevExpress.XtraGrid.Columns.GridColumn Category;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cbCategoryImage;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit peStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit peResult;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit peDescription;
    }
}
