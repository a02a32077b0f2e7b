namespace SelsaRen.Defrag.UI.Reports.Controls
{
    partial class StatisticsInfoControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleExpression formatConditionRuleExpression1 = new DevExpress.XtraEditors.FormatConditionRuleExpression();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PieSeriesLabel pieSeriesLabel1 = new DevExpress.XtraCharts.PieSeriesLabel();
            DevExpress.XtraCharts.PieSeriesView pieSeriesView1 = new DevExpress.XtraCharts.PieSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle2 = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle3 = new DevExpress.XtraCharts.ChartTitle();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tableLayoutControl1 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.grdObjectInfo = new DevExpress.XtraGrid.GridControl();
            this.gvObjectInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colResult = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chtPie = new DevExpress.XtraCharts.ChartControl();
            this.chtPieToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.chtIndexFragments = new DevExpress.XtraCharts.ChartControl();
            this.chtPageDensity = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).BeginInit();
            this.tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdObjectInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvObjectInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPie)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtIndexFragments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPageDensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.AllowShowHide = false;
            this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colName.OptionsColumn.ShowCaption = false;
            this.colName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // tableLayoutControl1
            // 
            this.tableLayoutControl1.AllowCustomization = false;
            this.tableLayoutControl1.Controls.Add(this.grdObjectInfo);
            this.tableLayoutControl1.Controls.Add(this.chtPie);
            this.tableLayoutControl1.Controls.Add(this.chtIndexFragments);
            this.tableLayoutControl1.Controls.Add(this.chtPageDensity);
            this.tableLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutControl1.Name = "tableLayoutControl1";
            this.tableLayoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.tableLayoutControl1.Root = this.layoutControlGroup1;
            this.tableLayoutControl1.Size = new System.Drawing.Size(700, 480);
            this.tableLayoutControl1.TabIndex = 0;
            this.tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // grdObjectInfo
            // 
            this.grdObjectInfo.Location = new System.Drawing.Point(434, 242);
            this.grdObjectInfo.MainView = this.gvObjectInfo;
            this.grdObjectInfo.Name = "grdObjectInfo";
            this.grdObjectInfo.Size = new System.Drawing.Size(254, 226);
            this.grdObjectInfo.TabIndex = 7;
            this.grdObjectInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvObjectInfo});
            // 
            // gvObjectInfo
            // 
            this.gvObjectInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colResult});
            gridFormatRule1.ApplyToRow = true;
            gridFormatRule1.Column = this.colName;
            gridFormatRule1.Name = "Format0";
            formatConditionRuleExpression1.Appearance.Image = global::SelsaRen.Defrag.UI.Properties.Resources.split_line;
            formatConditionRuleExpression1.Appearance.Options.UseImage = true;
            formatConditionRuleExpression1.Appearance.Options.UseTextOptions = true;
            formatConditionRuleExpression1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            formatConditionRuleExpression1.Expression = "IsNullOrEmpty([Name])";
            gridFormatRule1.Rule = formatConditionRuleExpression1;
            this.gvObjectInfo.FormatRules.Add(gridFormatRule1);
            this.gvObjectInfo.GridControl = this.grdObjectInfo;
            this.gvObjectInfo.Name = "gvObjectInfo";
            this.gvObjectInfo.OptionsView.ShowColumnHeaders = false;
            this.gvObjectInfo.OptionsView.ShowGroupPanel = false;
            // 
            // colResult
            // 
            this.colResult.FieldName = "Result";
            this.colResult.Name = "colResult";
            this.colResult.OptionsColumn.AllowMove = false;
            this.colResult.OptionsColumn.AllowShowHide = false;
            this.colResult.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colResult.OptionsColumn.ShowCaption = false;
            this.colResult.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colResult.Visible = true;
            this.colResult.VisibleIndex = 1;
            // 
            // chtPie
            // 
            this.chtPie.Legend.Name = "Default Legend";
            this.chtPie.Location = new System.Drawing.Point(434, 12);
            this.chtPie.Name = "chtPie";
            this.chtPie.PaletteName = "SELSAREN";
            this.chtPie.PaletteRepository.Add("SELSAREN", new DevExpress.XtraCharts.Palette("SELSAREN", DevExpress.XtraCharts.PaletteScaleMode.Repeat, new DevExpress.XtraCharts.PaletteEntry[] {
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(43, 87, 154), System.Drawing.Color.FromArgb(43, 87, 154)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(155, 187, 89), System.Drawing.Color.FromArgb(155, 187, 89)),
                new DevExpress.XtraCharts.PaletteEntry(System.Drawing.Color.FromArgb(247, 150, 70), System.Drawing.Color.FromArgb(247, 150, 70))}));
            series1.ArgumentDataMember = "Argument";
            pieSeriesLabel1.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            pieSeriesLabel1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Gradient;
            pieSeriesLabel1.Font = new System.Drawing.Font("Tahoma", 7F);
            pieSeriesLabel1.LineLength = 1;
            pieSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            pieSeriesLabel1.Position = DevExpress.XtraCharts.PieSeriesLabelPosition.Inside;
            pieSeriesLabel1.TextAlignment = System.Drawing.StringAlignment.Near;
            pieSeriesLabel1.TextPattern = "{A}";
            series1.Label = pieSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.Name = "Index size";
            series1.ToolTipPointPattern = "{A} - {V} {S}";
            series1.ValueDataMembersSerializable = "Value";
            series1.View = pieSeriesView1;
            this.chtPie.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            this.chtPie.Size = new System.Drawing.Size(254, 226);
            this.chtPie.TabIndex = 6;
            chartTitle1.Font = new System.Drawing.Font("Tahoma", 12F);
            chartTitle1.Text = "Size ratio";
            this.chtPie.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            this.chtPie.ToolTipController = this.chtPieToolTipController;
            this.chtPie.ToolTipEnabled = DevExpress.Utils.DefaultBoolean.True;
            this.chtPie.ToolTipOptions.ShowForSeries = true;
            // 
            // chtIndexFragments
            // 
            this.chtIndexFragments.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.Empty;
            xyDiagram1.AxisX.DateTimeScaleOptions.AggregateFunction = DevExpress.XtraCharts.AggregateFunction.None;
            xyDiagram1.AxisX.DateTimeScaleOptions.ScaleMode = DevExpress.XtraCharts.ScaleMode.Manual;
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.Title.Text = "Time";
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisX.WholeRange.SideMarginsValue = 0D;
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            this.chtIndexFragments.Diagram = xyDiagram1;
            this.chtIndexFragments.Legend.Name = "Default Legend";
            this.chtIndexFragments.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtIndexFragments.Location = new System.Drawing.Point(12, 242);
            this.chtIndexFragments.Name = "chtIndexFragments";
            series2.ArgumentDataMember = "DateTime";
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.CrosshairLabelPattern = "{V:f1}\n{A:g}";
            series2.Name = "Fragments";
            series2.ValueDataMembersSerializable = "Value";
            lineSeriesView1.Color = System.Drawing.Color.FromArgb(155, 187, 89);
            series2.View = lineSeriesView1;
            this.chtIndexFragments.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series2};
            this.chtIndexFragments.Size = new System.Drawing.Size(418, 226);
            this.chtIndexFragments.TabIndex = 5;
            chartTitle2.Text = "Index fragments";
            this.chtIndexFragments.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle2});
            this.chtIndexFragments.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chtIndexFragments_CustomDrawCrosshair);
            // 
            // chtPageDensity
            // 
            this.chtPageDensity.CrosshairEnabled = DevExpress.Utils.DefaultBoolean.Default;
            this.chtPageDensity.CrosshairOptions.ArgumentLineColor = System.Drawing.Color.Empty;
            xyDiagram2.AxisX.DateTimeScaleOptions.AggregateFunction = DevExpress.XtraCharts.AggregateFunction.None;
            xyDiagram2.AxisX.DateTimeScaleOptions.ScaleMode = DevExpress.XtraCharts.ScaleMode.Manual;
            xyDiagram2.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram2.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram2.AxisX.WholeRange.AutoSideMargins = false;
            xyDiagram2.AxisX.WholeRange.SideMarginsValue = 0D;
            xyDiagram2.AxisY.GridLines.Visible = false;
            xyDiagram2.AxisY.VisibleInPanesSerializable = "-1";
            this.chtPageDensity.Diagram = xyDiagram2;
            this.chtPageDensity.Legend.Name = "Default Legend";
            this.chtPageDensity.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtPageDensity.Location = new System.Drawing.Point(12, 12);
            this.chtPageDensity.Name = "chtPageDensity";
            series3.ArgumentDataMember = "DateTime";
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.CrosshairLabelPattern = "{A}:{V}";
            series3.Name = "PageDensity";
            series3.ValueDataMembersSerializable = "Value";
            lineSeriesView2.Color = System.Drawing.Color.FromArgb(43, 87, 154);
            lineSeriesView2.LineMarkerOptions.Kind = DevExpress.XtraCharts.MarkerKind.Square;
            series3.View = lineSeriesView2;
            this.chtPageDensity.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series3};
            this.chtPageDensity.Size = new System.Drawing.Size(418, 226);
            this.chtPageDensity.TabIndex = 4;
            chartTitle3.Text = "Page density";
            this.chtPageDensity.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle3});
            this.chtPageDensity.CustomDrawCrosshair += new DevExpress.XtraCharts.CustomDrawCrosshairEventHandler(this.chtPageDensity_CustomDrawCrosshair);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(700, 480);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chtPageDensity;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(422, 230);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chtIndexFragments;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 230);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(422, 230);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chtPie;
            this.layoutControlItem3.Location = new System.Drawing.Point(422, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(258, 230);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.grdObjectInfo;
            this.layoutControlItem4.Location = new System.Drawing.Point(422, 230);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(258, 230);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // StatisticsInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutControl1);
            this.Name = "StatisticsInfoControl";
            this.Size = new System.Drawing.Size(700, 480);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).EndInit();
            this.tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdObjectInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvObjectInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pieSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPie)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtIndexFragments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtPageDensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.Defrag.UI.Controls.TableLayoutControl tableLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraCharts.ChartControl chtPie;
        private DevExpress.XtraCharts.ChartControl chtIndexFragments;
        private DevExpress.XtraCharts.ChartControl chtPageDensity;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraGrid.GridControl grdObjectInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvObjectInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colResult;
        private DevExpress.Utils.ToolTipController chtPieToolTipController;
    }
}
