/*
 * Shows index statistics in two line charts, a pie chart and a name/result grid, all filled when
 * the Model property is assigned. The setter picks data sources by ReportType: "Index" reports
 * bind page density, fragment and size ratio lists, while other types retitle the charts and bind
 * size, fragmentation and size ratio lists. Each line chart then gets a dotted trend line from its
 * earliest to its latest point, and the grid is rebuilt. The two crosshair handlers read Model
 * while the user hovers, so their labels depend on the model assigned last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Resources = SelsaRen.Defrag.UI.Properties.Resources;
using SelsaRen.Defrag.UI.Reports.Models;
using System.Linq;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    public partial class StatisticsInfoControl : DevExpress.XtraEditors.XtraUserControl, ISupportsModel<StatisticsInfoReportModel>
    {
        /// <summary>
        /// Backing field for Model; the crosshair handlers read it through the property.
        /// </summary>
        private StatisticsInfoReportModel m_model;

        public StatisticsInfoControl()
        {
            InitializeComponent();
        }

        public StatisticsInfoReportModel Model
        {
            get { return m_model; }
            // Assigning null stores it and returns before any chart or grid is touched, so they
            // keep whatever the previous model bound.
            set
            {
                m_model = value;

                if (m_model == null)
                {
                    return;
                }

                // Enumerable.Min and Max throw on an empty list, and these four run before the
                // report type is checked. So both PageDensityStatistics and FragmentsStatistics
                // must be non-null and non-empty even for non-Index reports, whose dates are
                // replaced below.
                DateTime minPageDensityDate = m_model.PageDensityStatistics.Min(x => x.DateTime);
                DateTime maxPageDensityDate = m_model.PageDensityStatistics.Max(x => x.DateTime);
                DateTime minFragmentationDate = m_model.FragmentsStatistics.Min(x => x.DateTime);
                DateTime maxFragmentationDate = m_model.FragmentsStatistics.Max(x => x.DateTime);

                // An exact, case-sensitive match; any other ReportType value takes the else
                // branch.
                if (Model.ReportType == "Index")
                {
                    //page density chart
                    chtPageDensity.Series[0].DataSource = m_model.PageDensityStatistics;

                    //fragmentation chart
                    chtIndexFragments.Series[0].DataSource = m_model.FragmentsStatistics;

                    //pie chart
                    chtPie.Series[0].DataSource = m_model.SizeRatioStatistics;

                    // When every slice is zero, the largest value is 0 and there is nothing to
                    // draw. For example, values {0, 0} unbind the series so the empty-chart text
                    // shows. An empty list makes Max throw here.
                    if (m_model.SizeRatioStatistics.Max(x => x.Value) == 0)
                    {
                        chtPie.Series[0].DataSource = null;
                        chtPie.EmptyChartText.Text = "No data avaiable for the selected index";
                    }
                }
                else
                {
                    ((Title)chtPageDensity.Titles[0]).Text = "Index size (KB)";

                    // The title defaults to KB and switches to MB only when the unit string equals
                    // the Megabytes resource.
                    if (Model.StatisticsInfo.SpaceUsageUnit == Resources.Megabytes)
                    {
                        ((Title)chtPageDensity.Titles[0]).Text = "Index size (MB)";
                    }

                    //page density chart
                    chtPageDensity.Series[0].DataSource = m_model.SizeStatistics;

                    //fragmentation chart
                    ((Title)chtIndexFragments.Titles[0]).Text = "Index fragmentation (%)";
                    chtIndexFragments.Series[0].DataSource = m_model.FragmentationStatistics;

                    //pie chart
                    ((Title)chtPie.Titles[0]).Text = "Index type (count)";
                    // Unlike the Index branch, this pie binding has no all-zero check.
                    chtPie.Series[0].DataSource = m_model.SizeRatioStatistics;

                    // The dates are taken again from the lists actually bound in this branch, so
                    // each trend line spans the data on screen.
                    minPageDensityDate = m_model.SizeStatistics.Min(x => x.DateTime);
                    maxPageDensityDate = m_model.SizeStatistics.Max(x => x.DateTime);
                    minFragmentationDate = m_model.FragmentationStatistics.Min(x => x.DateTime);
                    maxFragmentationDate = m_model.FragmentationStatistics.Max(x => x.DateTime);
                }

                // Both ends use ValueLevel.Value, so the line joins the series values at the
                // earliest and latest arguments. For example, a first point of 80 and a last of 60
                // give a dotted line falling from 80 to 60. With ExtrapolateToInfinity off, it
                // stops at those two points.
                var pageDensityTrend = new TrendLine("A Trend");
                pageDensityTrend.Point1.Argument = minPageDensityDate;
                pageDensityTrend.Point1.ValueLevel = ValueLevel.Value;
                pageDensityTrend.Point2.Argument = maxPageDensityDate;
                pageDensityTrend.Point2.ValueLevel = ValueLevel.Value;
                pageDensityTrend.ExtrapolateToInfinity = false;
                pageDensityTrend.Color = ColorTranslator.FromHtml(@"#ff2b579a");
                pageDensityTrend.LineStyle.DashStyle = DashStyle.Dot;
                pageDensityTrend.LineStyle.Thickness = 2;
                // The cast relies on the series being given a LineSeriesView in
                // InitializeComponent.
                LineSeriesView view = (LineSeriesView)chtPageDensity.Series[0].View;
                // Lets the Y axis fit the data range instead of stretching down to zero.
                view.AxisY.WholeRange.AlwaysShowZeroLevel = false;
                // Indicators from an earlier assignment of the model are removed before the new
                // trend is added.
                view.Indicators.Clear();
                view.Indicators.Add(pageDensityTrend);

                var fragmentTrend = new TrendLine("A Trend");
                fragmentTrend.Point1.Argument = minFragmentationDate;
                fragmentTrend.Point1.ValueLevel = ValueLevel.Value;
                fragmentTrend.Point2.Argument = maxFragmentationDate;
                fragmentTrend.Point2.ValueLevel = ValueLevel.Value;
                fragmentTrend.ExtrapolateToInfinity = false;
                fragmentTrend.Color = ColorTranslator.FromHtml(@"#ff2b579a");
                fragmentTrend.LineStyle.DashStyle = DashStyle.Dot;
                fragmentTrend.LineStyle.Thickness = 2;
                LineSeriesView view1 = (LineSeriesView)chtIndexFragments.Series[0].View;
                view1.AxisY.WholeRange.AlwaysShowZeroLevel = false;
                // Same reason as above: this prevents trend lines from piling up over repeated
                // assignments.
                view1.Indicators.Clear();
                view1.Indicators.Add(fragmentTrend);

                InitColumns(m_model.GridData);
            }
        }

        /// <summary>
        /// Rebuilds the grid as a read-only, two-column Name/Result view and binds the given list.
        /// The columns read the Name and Result members of each GridDataModel.
        /// </summary>
        private void InitColumns(List<GridDataModel> data)
        {
            gvObjectInfo.OptionsBehavior.ReadOnly = true;
            gvObjectInfo.OptionsBehavior.Editable = false;
            gvObjectInfo.OptionsBehavior.AutoPopulateColumns = false;
            gvObjectInfo.FocusRectStyle = DrawFocusRectStyle.None;
            gvObjectInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
            gvObjectInfo.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            gvObjectInfo.OptionsView.ColumnAutoWidth = true;
            gvObjectInfo.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gvObjectInfo.OptionsView.ShowIndicator = false;

            // Clearing first means repeated Model assignments do not add duplicate columns. It
            // also removes the two columns built in InitializeComponent.
            gvObjectInfo.Columns.Clear();

            var colHeaders = gvObjectInfo.Columns.AddVisible("Name", "Name");
            var colData = gvObjectInfo.Columns.AddVisible("Result", "Result");

            colHeaders.FieldName = "Name";
            colHeaders.OptionsColumn.ShowCaption = false;
            colHeaders.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            colHeaders.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
            colHeaders.FieldName = "Name";
            colData.FieldName = "Result";
            colData.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
            colData.FieldName = "Result";
            colData.OptionsColumn.ShowCaption = false;
            colData.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;

            grdObjectInfo.DataSource = data;
        }

        /// <summary>
        /// Replaces each page density crosshair label with a bold heading and the entry's value.
        /// Only points whose Tag is exactly a StatisticsEntryModel are rewritten; others keep the
        /// "{A}:{V}" pattern from InitializeComponent. A null Tag throws at GetType.
        /// </summary>
        private void chtPageDensity_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            foreach (CrosshairElementGroup group in e.CrosshairElementGroups)
            {
                foreach (CrosshairElement el in group.CrosshairElements)
                {
                    SeriesPoint point = el.SeriesPoint;
                    var labelText = "";

                    if (point.Tag.GetType() == typeof(StatisticsEntryModel))
                    {
                        var entry = (StatisticsEntryModel)point.Tag;

                        // The title was changed for non-Index reports, so the label follows it and
                        // shows size instead of density.
                        if (Model.ReportType == "Index")
                        {
                            labelText = "<b>Page density</b>" + "\r" + "\r" + "<b>Density</b>" + "  -  " + entry.Value;
                        }
                        else
                        {
                            labelText = "<b>Index size</b>" + "\r" + "\r" + "<b>Size</b>" + "  -  " + entry.Value;
                        }

                        el.LabelElement.Text = labelText;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the page density handler, but for the fragmentation chart.
        /// </summary>
        private void chtIndexFragments_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            foreach (CrosshairElementGroup group in e.CrosshairElementGroups)
            {
                foreach (CrosshairElement el in group.CrosshairElements)
                {
                    SeriesPoint point = el.SeriesPoint;
                    var labelText = "";

                    if (point.Tag.GetType() == typeof(StatisticsEntryModel))
                    {
                        var entry = (StatisticsEntryModel)point.Tag;

                        if (Model.ReportType == "Index")
                        {
                            labelText = "<b>Index fragments</b>" + "\r" + "\r" + "<b>Number of fragments</b>" + "  -  " + entry.Value;
                        }
                        else
                        {
                            // Fragmentation percentages are rounded to one decimal, so 37.46 shows
                            // as 37.5, while the Index branch shows fragment counts unrounded.
                            labelText = "<b>Index fragmentation</b>" + "\r" + "\r" + "<b>Fragmentation</b>" + "  -  " + Math.Round(entry.Value, 1);
                        }

                        el.LabelElement.Text = labelText;
                    }
                }
            }
        }
    }
}
