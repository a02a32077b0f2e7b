namespace SelsaRen.Defrag.UI.Reports.Controls
{
    partial class IndexStatisticsControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram spaceUsageDiagram = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series spaceUsageSeries = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.LineSeriesView spaceUsageSeriesView = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle spaceUsageTitle = new DevExpress.XtraCharts.ChartTitle();
            DevExpress.XtraCharts.XYDiagram fragmentationDiagram = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.ConstantLine fragmentationConstantLine = new DevExpress.XtraCharts.ConstantLine();
            DevExpress.XtraCharts.Series fragmentationSeries = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.LineSeriesView fragmentationSeriesView = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.ChartTitle fragmentationTitle = new DevExpress.XtraCharts.ChartTitle();
            this.tableLayoutControl1 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.chtSpaceUsage = new DevExpress.XtraCharts.ChartControl();
            this.chtFragmentation = new DevExpress.XtraCharts.ChartControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).BeginInit();
            this.tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtSpaceUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spaceUsageDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spaceUsageSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(spaceUsageSeriesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtFragmentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationSeries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationSeriesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutControl1
            // 
            this.tableLayoutControl1.AllowCustomization = false;
            this.tableLayoutControl1.Controls.Add(this.chtSpaceUsage);
            this.tableLayoutControl1.Controls.Add(this.chtFragmentation);
            this.tableLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutControl1.Name = "tableLayoutControl1";
            this.tableLayoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(952, 84, 250, 350);
            this.tableLayoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.tableLayoutControl1.Root = this.layoutControlGroup1;
            this.tableLayoutControl1.Size = new System.Drawing.Size(520, 548);
            this.tableLayoutControl1.TabIndex = 0;
            this.tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // chtSpaceUsage
            // 
            this.chtSpaceUsage.CrosshairOptions.ShowArgumentLine = false;
            this.chtSpaceUsage.DataBindings = null;
            spaceUsageDiagram.AxisX.DateTimeScaleOptions.AggregateFunction = DevExpress.XtraCharts.AggregateFunction.None;
            spaceUsageDiagram.AxisX.DateTimeScaleOptions.ScaleMode = DevExpress.XtraCharts.ScaleMode.Manual;
            spaceUsageDiagram.AxisX.Label.TextPattern = "{A:g}";
            spaceUsageDiagram.AxisX.Tickmarks.MinorVisible = false;
            spaceUsageDiagram.AxisX.Title.Text = "Time";
            spaceUsageDiagram.AxisX.VisibleInPanesSerializable = "-1";
            spaceUsageDiagram.AxisX.WholeRange.AutoSideMargins = false;
            spaceUsageDiagram.AxisX.WholeRange.SideMarginsValue = 0D;
            spaceUsageDiagram.AxisY.GridLines.Visible = false;
            spaceUsageDiagram.AxisY.Tickmarks.MinorVisible = false;
            spaceUsageDiagram.AxisY.Title.Text = "";
            spaceUsageDiagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            spaceUsageDiagram.AxisY.VisibleInPanesSerializable = "-1";
            this.chtSpaceUsage.Diagram = spaceUsageDiagram;
            this.chtSpaceUsage.Legend.Name = "Default Legend";
            this.chtSpaceUsage.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtSpaceUsage.Location = new System.Drawing.Point(12, 288);
            this.chtSpaceUsage.Name = "chtSpaceUsage";
            spaceUsageSeries.ArgumentDataMember = "DateTime";
            spaceUsageSeries.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            spaceUsageSeries.CrosshairLabelPattern = "{V:f2}\n{A:g}";
            spaceUsageSeries.Name = "Series 1";
            spaceUsageSeries.ValueDataMembersSerializable = "Value";
            spaceUsageSeriesView.Color = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(172)))), ((int)(((byte)(198)))));
            spaceUsageSeries.View = spaceUsageSeriesView;
            this.chtSpaceUsage.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        spaceUsageSeries};
            this.chtSpaceUsage.Size = new System.Drawing.Size(496, 248);
            this.chtSpaceUsage.TabIndex = 6;
            spaceUsageTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            spaceUsageTitle.Text = "Space usage";
            this.chtSpaceUsage.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            spaceUsageTitle});
            // 
            // chtFragmentation
            // 
            this.chtFragmentation.CrosshairOptions.ShowArgumentLine = false;
            this.chtFragmentation.DataBindings = null;
            fragmentationDiagram.AxisX.DateTimeScaleOptions.AggregateFunction = DevExpress.XtraCharts.AggregateFunction.None;
            fragmentationDiagram.AxisX.DateTimeScaleOptions.ScaleMode = DevExpress.XtraCharts.ScaleMode.Manual;
            fragmentationDiagram.AxisX.Label.TextPattern = "{A:g}";
            fragmentationDiagram.AxisX.Tickmarks.MinorVisible = false;
            fragmentationDiagram.AxisX.Title.Text = "Time";
            fragmentationDiagram.AxisX.VisibleInPanesSerializable = "-1";
            fragmentationDiagram.AxisX.VisualRange.Auto = false;
            fragmentationDiagram.AxisX.VisualRange.AutoSideMargins = false;
            fragmentationDiagram.AxisX.VisualRange.MaxValueSerializable = "12/18/2017 11:52:00.000";
            fragmentationDiagram.AxisX.VisualRange.MinValueSerializable = "12/18/2017 11:43:00.000";
            fragmentationDiagram.AxisX.VisualRange.SideMarginsValue = 0D;
            fragmentationDiagram.AxisX.WholeRange.AutoSideMargins = false;
            fragmentationDiagram.AxisX.WholeRange.SideMarginsValue = 0D;
            fragmentationConstantLine.AxisValueSerializable = "30";
            fragmentationConstantLine.Color = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(51)))));
            fragmentationConstantLine.Name = "Constant Line 1";
            fragmentationConstantLine.Title.Text = " ";
            fragmentationDiagram.AxisY.ConstantLines.AddRange(new DevExpress.XtraCharts.ConstantLine[] {
            fragmentationConstantLine});
            fragmentationDiagram.AxisY.GridLines.Visible = false;
            fragmentationDiagram.AxisY.Tickmarks.MinorVisible = false;
            fragmentationDiagram.AxisY.Title.Text = "";
            fragmentationDiagram.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            fragmentationDiagram.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            fragmentationDiagram.AxisY.VisibleInPanesSerializable = "-1";
            this.chtFragmentation.Diagram = fragmentationDiagram;
            this.chtFragmentation.Legend.Name = "Default Legend";
            this.chtFragmentation.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
            this.chtFragmentation.Location = new System.Drawing.Point(12, 12);
            this.chtFragmentation.Name = "chtFragmentation";
            fragmentationSeries.ArgumentDataMember = "DateTime";
            fragmentationSeries.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            fragmentationSeries.CrosshairLabelPattern = "{V:f1}\n{A:g}";
            fragmentationSeries.Name = "Series 1";
            fragmentationSeries.ValueDataMembersSerializable = "Value";
            fragmentationSeriesView.Color = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(187)))), ((int)(((byte)(89)))));
            fragmentationSeries.View = fragmentationSeriesView;
            this.chtFragmentation.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        fragmentationSeries};
            this.chtFragmentation.Size = new System.Drawing.Size(496, 272);
            this.chtFragmentation.TabIndex = 5;
            fragmentationTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            fragmentationTitle.Text = "Fragmentation (%)";
            this.chtFragmentation.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            fragmentationTitle});
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(520, 548);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(500, 528);
            this.layoutControlGroup2.Text = "Statistics";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chtFragmentation;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(500, 276);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.chtSpaceUsage;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 276);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(500, 252);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // IndexStatisticsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutControl1);
            this.Name = "IndexStatisticsControl";
            this.Size = new System.Drawing.Size(520, 548);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).EndInit();
            this.tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(spaceUsageDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spaceUsageSeriesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(spaceUsageSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtSpaceUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationSeriesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(fragmentationSeries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtFragmentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.Defrag.UI.Controls.TableLayoutControl tableLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraCharts.ChartControl chtSpaceUsage;
        private DevExpress.XtraCharts.ChartControl chtFragmentation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    }
}
