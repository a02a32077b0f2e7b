/*
 * Binds an index report model to two charts built in the designer part: fragmentation on top and
 * space usage below, each with one line series that reads "DateTime" arguments and "Value" values.
 * Setting Model points both charts at the model's statistics, adds the unit to the space usage
 * title, and gives each series a dotted trend line. Dispose releases the designer's component
 * container.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary> 
    /// Displays fragmentation and space usage statistics of an index.
    /// </summary>
    public partial class IndexStatisticsControl : XtraUserControl, ISupportsModel<IndexReportModel>
    {
        #region Fields

        /// <summary>
        /// Defines report model.
        /// </summary>
        private IndexReportModel m_model;

        #endregion

        #region Construcors

        public IndexStatisticsControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets report model.
        /// </summary>
        public IndexReportModel Model
        {
            get
            {
                return m_model;
            }
            set
            {
                // Assigning null stores null and returns early, so the charts stay bound to
                // whatever data they already had.
                if ((m_model = value) == null)
                {
                    return;
                }

                chtFragmentation.DataSource = m_model.FragmentationStatistics;
                chtSpaceUsage.DataSource = m_model.SpaceUsageStatistics;
                // The new text is built from the current title, so "Space usage" becomes "Space
                // usage (unit)"; each later assignment appends another unit.
                chtSpaceUsage.Titles[0].Text = string.Format("{0} ({1})", chtSpaceUsage.Titles[0].Text, m_model.SpaceUsageUnit);

                // trend lines
                var fragmentationTrendLine = new TrendLine("A Trend");
                // The trend line runs from the earliest to the latest timestamp, and
                // ValueLevel.Value anchors each end at the series value for that argument.
                fragmentationTrendLine.Point1.Argument = m_model.FragmentationStatistics.Min(x => x.DateTime);
                fragmentationTrendLine.Point1.ValueLevel = ValueLevel.Value;
                fragmentationTrendLine.Point2.Argument = m_model.FragmentationStatistics.Max(x => x.DateTime);
                fragmentationTrendLine.Point2.ValueLevel = ValueLevel.Value;
                // With extrapolation off, the line stays between those two points instead of
                // running across the whole axis.
                fragmentationTrendLine.ExtrapolateToInfinity = false;
                fragmentationTrendLine.Color = ColorTranslator.FromHtml("#ff2b579a");
                fragmentationTrendLine.LineStyle.DashStyle = DashStyle.Dot;
                fragmentationTrendLine.LineStyle.Thickness = 2;

                // The cast depends on the designer giving Series[0] a LineSeriesView.
                var fragmentationView = ((LineSeriesView)chtFragmentation.Series[0].View);
                // This lets the Y range fit the data instead of always stretching down to zero.
                fragmentationView.AxisY.WholeRange.AlwaysShowZeroLevel = false;
                fragmentationView.Indicators.Add(fragmentationTrendLine);

                var spaceUsageTrendLine = new TrendLine("A Trend");
                spaceUsageTrendLine.Point1.Argument = m_model.SpaceUsageStatistics.Min(x => x.DateTime);
                spaceUsageTrendLine.Point1.ValueLevel = ValueLevel.Value;
                spaceUsageTrendLine.Point2.Argument = m_model.SpaceUsageStatistics.Max(x => x.DateTime);
                spaceUsageTrendLine.Point2.ValueLevel = ValueLevel.Value;
                spaceUsageTrendLine.ExtrapolateToInfinity = false;
                spaceUsageTrendLine.Color = ColorTranslator.FromHtml("#ff2b579a");
                spaceUsageTrendLine.LineStyle.DashStyle = DashStyle.Dot;
                spaceUsageTrendLine.LineStyle.Thickness = 2;

                var spaceUsageView = ((LineSeriesView)chtSpaceUsage.Series[0].View);
                spaceUsageView.AxisY.WholeRange.AlwaysShowZeroLevel = false;
                spaceUsageView.Indicators.Add(spaceUsageTrendLine);
            }
        }

        #endregion

        #region Overriden methods

        protected override void Dispose(bool disposing)
        {
            // components is only non-null if the designer created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
