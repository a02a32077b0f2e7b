using System;

namespace SelsaRen.Manage.UI.Controls
{
	partial class DashboardControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardControl));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            this.lcDashboard = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcHealthCheck = new DevExpress.XtraGrid.GridControl();
            this.gvHealthCheckList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.Details = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riBtnDetails = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tooltipController = new DevExpress.Utils.ToolTipController(this.components);
            this.lcBottomDashboard = new DevExpress.XtraLayout.LayoutControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.gcCommonInfo = new DevExpress.XtraGrid.GridControl();
            this.gvCommonServerInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcProperty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lcCharts = new DevExpress.XtraLayout.LayoutControl();
            this.chartResults = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcgBottomDashboard = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciBottomContainer = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnIgnoreAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnCommonInfoShowDetails = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnHealthCheckDetails = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcDashboard)).BeginInit();
            this.lcDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcHealthCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHealthCheckList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPictureEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcBottomDashboard)).BeginInit();
            this.lcBottomDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcCommonInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCommonServerInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCharts)).BeginInit();
            this.lcCharts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgBottomDashboard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBottomContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcDashboard
            // 
            this.lcDashboard.Controls.Add(this.splitContainerControl1);
            this.lcDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDashboard.Location = new System.Drawing.Point(0, 0);
            this.lcDashboard.Name = "lcDashboard";
            this.lcDashboard.Root = this.Root;
            this.lcDashboard.Size = new System.Drawing.Size(734, 428);
            this.lcDashboard.TabIndex = 0;
            this.lcDashboard.Text = "layoutControl1";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(2, 2);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.gcHealthCheck);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.lcBottomDashboard);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(730, 424);
            this.splitContainerControl1.SplitterPosition = 167;
            this.splitContainerControl1.TabIndex = 4;
            // 
            // gcHealthCheck
            // 
            this.gcHealthCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcHealthCheck.Location = new System.Drawing.Point(0, 0);
            this.gcHealthCheck.MainView = this.gvHealthCheckList;
            this.gcHealthCheck.Name = "gcHealthCheck";
            this.gcHealthCheck.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riPictureEdit,
            this.riBtnDetails});
            this.gcHealthCheck.Size = new System.Drawing.Size(730, 167);
            this.gcHealthCheck.TabIndex = 0;
            this.gcHealthCheck.ToolTipController = this.tooltipController;
            this.gcHealthCheck.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvHealthCheckList});
            // 
            // gvHealthCheckList
            // 
            this.gvHealthCheckList.AutoFillColumn = this.gcName;
            this.gvHealthCheckList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcSeverity,
            this.Details});
            this.gvHealthCheckList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvHealthCheckList.GridControl = this.gcHealthCheck;
            this.gvHealthCheckList.Name = "gvHealthCheckList";
            this.gvHealthCheckList.OptionsBehavior.Editable = false;
            this.gvHealthCheckList.OptionsBehavior.ReadOnly = true;
            this.gvHealthCheckList.OptionsPrint.RtfReportHeader = resources.GetString("gvHealthCheckList.OptionsPrint.RtfReportHeader");
            this.gvHealthCheckList.OptionsView.ShowGroupPanel = false;
            this.gvHealthCheckList.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvHealthChecks_CustomUnboundColumnData);
            this.gvHealthCheckList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvHealthCheckList_MouseDown);
            // 
            // gcName
            // 
            this.gcName.Caption = "Name";
            this.gcName.FieldName = "Name";
            this.gcName.MinWidth = 75;
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.ReadOnly = true;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 1;
            this.gcName.Width = 628;
            // 
            // gcSeverity
            // 
            this.gcSeverity.Caption = " Severity";
            this.gcSeverity.ColumnEdit = this.riPictureEdit;
            this.gcSeverity.FieldName = "SeverityUnbound";
            this.gcSeverity.MaxWidth = 24;
            this.gcSeverity.MinWidth = 24;
            this.gcSeverity.Name = "gcSeverity";
            this.gcSeverity.OptionsColumn.AllowEdit = false;
            this.gcSeverity.OptionsColumn.AllowShowHide = false;
            this.gcSeverity.OptionsColumn.ShowCaption = false;
            this.gcSeverity.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.gcSeverity.Visible = true;
            this.gcSeverity.VisibleIndex = 0;
            this.gcSeverity.Width = 24;
            // 
            // riPictureEdit
            // 
            this.riPictureEdit.Name = "riPictureEdit";
            // 
            // Details
            // 
            this.Details.ColumnEdit = this.riBtnDetails;
            this.Details.FieldName = "Details";
            this.Details.Name = "Details";
            this.Details.OptionsColumn.AllowEdit = false;
            this.Details.OptionsColumn.ReadOnly = true;
            this.Details.OptionsColumn.ShowCaption = false;
            this.Details.Width = 24;
            // 
            // riBtnDetails
            // 
            this.riBtnDetails.AutoHeight = false;
            this.riBtnDetails.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "...", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riBtnDetails.Name = "riBtnDetails";
            // 
            // tooltipController
            // 
            this.tooltipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.tooltipController_GetActiveObjectInfo);
            // 
            // lcBottomDashboard
            // 
            this.lcBottomDashboard.Controls.Add(this.splitContainerControl2);
            this.lcBottomDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcBottomDashboard.Location = new System.Drawing.Point(0, 0);
            this.lcBottomDashboard.Name = "lcBottomDashboard";
            this.lcBottomDashboard.Root = this.lcgBottomDashboard;
            this.lcBottomDashboard.Size = new System.Drawing.Size(730, 247);
            this.lcBottomDashboard.TabIndex = 0;
            this.lcBottomDashboard.Text = "layoutControl1";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.gcCommonInfo);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.lcCharts);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(730, 247);
            this.splitContainerControl2.SplitterPosition = 357;
            this.splitContainerControl2.TabIndex = 6;
            // 
            // gcCommonInfo
            // 
            this.gcCommonInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcCommonInfo.Location = new System.Drawing.Point(0, 0);
            this.gcCommonInfo.MainView = this.gvCommonServerInfo;
            this.gcCommonInfo.Name = "gcCommonInfo";
            this.gcCommonInfo.Size = new System.Drawing.Size(357, 247);
            this.gcCommonInfo.TabIndex = 0;
            this.gcCommonInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCommonServerInfo});
            this.gcCommonInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gcCommonServerInfo_MouseDown);
            // 
            // gvCommonServerInfo
            // 
            this.gvCommonServerInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcProperty,
            this.gcValue});
            this.gvCommonServerInfo.GridControl = this.gcCommonInfo;
            this.gvCommonServerInfo.Name = "gvCommonServerInfo";
            this.gvCommonServerInfo.OptionsBehavior.Editable = false;
            this.gvCommonServerInfo.OptionsBehavior.ReadOnly = true;
            // 
            // gcProperty
            // 
            this.gcProperty.Caption = "Property";
            this.gcProperty.FieldName = "Property";
            this.gcProperty.Name = "gcProperty";
            this.gcProperty.Visible = true;
            this.gcProperty.VisibleIndex = 0;
            // 
            // gcValue
            // 
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "Value";
            this.gcValue.Name = "gcValue";
            this.gcValue.Visible = true;
            this.gcValue.VisibleIndex = 1;
            // 
            // lcCharts
            // 
            this.lcCharts.Controls.Add(this.chartResults);
            this.lcCharts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcCharts.Location = new System.Drawing.Point(0, 0);
            this.lcCharts.Name = "lcCharts";
            this.lcCharts.Root = this.layoutControlGroup1;
            this.lcCharts.Size = new System.Drawing.Size(363, 247);
            this.lcCharts.TabIndex = 0;
            this.lcCharts.Text = "layoutControl1";
            // 
            // chartResults
            // 
            this.chartResults.CrosshairOptions.CrosshairLabelMode = DevExpress.XtraCharts.CrosshairLabelMode.ShowForNearestSeries;
            this.chartResults.CrosshairOptions.ShowArgumentLine = false;
            this.chartResults.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Left;
            this.chartResults.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.TopOutside;
            this.chartResults.Legend.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartResults.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.chartResults.Legend.MarkerMode = DevExpress.XtraCharts.LegendMarkerMode.Marker;
            this.chartResults.Legend.Name = "AxLegend";
            this.chartResults.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chartResults.Location = new System.Drawing.Point(0, 0);
            this.chartResults.Name = "chartResults";
            this.chartResults.PaletteName = "AxChartPalette";
            this.chartResults.PaletteRepository.Add("AxChartPalette", new DevExpress.XtraCharts.Palette("AxChartPalette", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154))))), System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(187)))), ((int)(((byte)(89))))), System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(187)))), ((int)(((byte)(89)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(150)))), ((int)(((byte)(70))))), System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(150)))), ((int)(((byte)(70)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(80)))), ((int)(((byte)(77))))), System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(80)))), ((int)(((byte)(77)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(172)))), ((int)(((byte)(198))))), System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(172)))), ((int)(((byte)(198)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(155))))), System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(214)))), ((int)(((byte)(155)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(100)))), ((int)(((byte)(162))))), System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(100)))), ((int)(((byte)(162)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(192)))), ((int)(((byte)(143))))), System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(192)))), ((int)(((byte)(143)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127))))), System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))))),
            new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(150)))), ((int)(((byte)(148))))), System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(150)))), ((int)(((byte)(148))))))}));
            series1.CrosshairLabelPattern = "{A}: {V:#,##0.##}";
            pieSeriesLabel1.TextPattern = "{A}: {V:#,##0.##}";
            series1.Label = pieSeriesLabel1;
            series1.LegendTextPattern = "{A}: {V:#,##0.##}%";
            series1.Name = "Series 1";
            series1.ToolTipPointPattern = "{A}: {V:#,##0.##}%";
            series1.ToolTipSeriesPattern = "{A}: {V:#,##0.##}%";
            pieSeriesView1.SweepDirection = DevExpress.XtraCharts.PieSweepDirection.Clockwise;
            pieSeriesView1.TotalLabel.TextPattern = "{A}: {V:#,##0.##}%";
            series1.View = pieSeriesView1;
            this.chartResults.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            this.chartResults.Size = new System.Drawing.Size(363, 247);
            this.chartResults.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(363, 247);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.chartResults;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(363, 247);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // lcgBottomDashboard
            // 
            this.lcgBottomDashboard.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgBottomDashboard.GroupBordersVisible = false;
            this.lcgBottomDashboard.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBottomContainer});
            this.lcgBottomDashboard.Name = "lcgBottomDashboard";
            this.lcgBottomDashboard.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgBottomDashboard.Size = new System.Drawing.Size(730, 247);
            this.lcgBottomDashboard.TextVisible = false;
            // 
            // lciBottomContainer
            // 
            this.lciBottomContainer.Control = this.splitContainerControl2;
            this.lciBottomContainer.Location = new System.Drawing.Point(0, 0);
            this.lciBottomContainer.Name = "lciBottomContainer";
            this.lciBottomContainer.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciBottomContainer.Size = new System.Drawing.Size(730, 247);
            this.lciBottomContainer.TextSize = new System.Drawing.Size(0, 0);
            this.lciBottomContainer.TextVisible = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(734, 428);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.splitContainerControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(734, 428);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIgnoreAlert),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCommonInfoShowDetails)});
            this.popupMenu.Manager = this.barManager1;
            this.popupMenu.Name = "popupMenu";
            // 
            // btnIgnoreAlert
            // 
            this.btnIgnoreAlert.Caption = "Ignore";
            this.btnIgnoreAlert.Id = 0;
            this.btnIgnoreAlert.Name = "btnIgnoreAlert";
            // 
            // btnCommonInfoShowDetails
            // 
            this.btnCommonInfoShowDetails.Caption = "Show details";
            this.btnCommonInfoShowDetails.Id = 2;
            this.btnCommonInfoShowDetails.Name = "btnCommonInfoShowDetails";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnIgnoreAlert,
            this.btnHealthCheckDetails,
            this.btnCommonInfoShowDetails});
            this.barManager1.MaxItemId = 3;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(734, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 428);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(734, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 428);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(734, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 428);
            // 
            // btnHealthCheckDetails
            // 
            this.btnHealthCheckDetails.Caption = "Details";
            this.btnHealthCheckDetails.Id = 1;
            this.btnHealthCheckDetails.Name = "btnHealthCheckDetails";
            // 
            // DashboardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcDashboard);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DashboardControl";
            this.Size = new System.Drawing.Size(734, 428);
            ((System.ComponentModel.ISupportInitialize)(this.lcDashboard)).EndInit();
            this.lcDashboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcHealthCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvHealthCheckList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riPictureEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riBtnDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcBottomDashboard)).EndInit();
            this.lcBottomDashboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcCommonInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCommonServerInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcCharts)).EndInit();
            this.lcCharts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgBottomDashboard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBottomContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private DevExpress.XtraLayout.LayoutControl lcDashboard;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.GridControl gcHealthCheck;
        private DevExpress.XtraGrid.Views.Grid.GridView gvHealthCheckList;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraLayout.LayoutControl lcBottomDashboard;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBottomDashboard;
        private DevExpress.XtraCharts.ChartControl chartResults;
        private DevExpress.XtraGrid.GridControl gcCommonInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCommonServerInfo;
        private DevExpress.XtraGrid.Columns.GridColumn gcProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcSeverity;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit riPictureEdit;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem btnIgnoreAlert;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnHealthCheckDetails;
        private DevExpress.XtraGrid.Columns.GridColumn Details;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit riBtnDetails;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraLayout.LayoutControl lcCharts;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciBottomContainer;
        private DevExpress.XtraLayout.LayoutControlGroup lcgHealthCharts;
        private DevExpress.Utils.ToolTipController tooltipController;
        private DevExpress.XtraBars.BarButtonItem btnCommonInfoShowDetails;
    }
}
