/*
 * A DevExpress chart control that registers a ten-colour palette when it is built, then restyles
 * itself whenever its bound data changes. OnBoundDataChanged calls SkinChart only while
 * AutoSkinning is true. SkinChart sorts series by the exact type of their view, using
 * GetAxSeriesType and IsFull, to decide legend visibility and label formats. Because styling is
 * reapplied on every BoundDataChanged event, hand-set axis, crosshair, legend and label properties
 * are overwritten unless AutoSkinning is turned off.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Creates chart in Ax style
    /// </summary>
    public class AxChart : ChartControl
    {
        /// <summary>
        /// When false, OnBoundDataChanged skips SkinChart, so the chart keeps whatever styling it
        /// was given; starts as true.
        /// </summary>
        public bool AutoSkinning { get; set; } = true;

        /// <summary>
        /// With the repetitive scale mode, colours are reused in order once there are more series
        /// than entries, rather than being blended.
        /// </summary>
        private Palette AxChartPalette = new Palette("AxChartPalette", PaletteScaleMode.Repetitive, new[]
        {
            // 1 Dark blue
            new PaletteEntry(System.Drawing.Color.FromArgb(43, 87, 154)),

            // 2 Grass green
            new PaletteEntry(System.Drawing.Color.FromArgb(155, 187, 89)),

            // 3 Orange
            new PaletteEntry(System.Drawing.Color.FromArgb(247, 150, 70)),

            // 4 Red
            new PaletteEntry(System.Drawing.Color.FromArgb(192, 80, 77)),

            // 5 Azure
            new PaletteEntry(System.Drawing.Color.FromArgb(75, 172, 198)),

            // 6 Pale green
            new PaletteEntry(System.Drawing.Color.FromArgb(195, 214, 155)),

            // 7 Purple
            new PaletteEntry(System.Drawing.Color.FromArgb(128, 100, 162)),

            // 8 Peach
            new PaletteEntry(System.Drawing.Color.FromArgb(250, 192, 143)),

            // 9 Grey
            new PaletteEntry(System.Drawing.Color.FromArgb(127, 127, 127)),

            // 10 Pink
            new PaletteEntry(System.Drawing.Color.FromArgb(217, 150, 148))
        });

        /// <summary>
        /// Creates Ax chart
        /// </summary>
        public AxChart() 
            : base()
        {
            // The palette goes into this instance's repository before PaletteName is set, because
            // PaletteName picks a palette by its name.
            PaletteRepository.Add(
                AxChartPalette.Name,
                AxChartPalette);
            PaletteName = AxChartPalette.Name;

            // Styling waits for data binding, so it covers the series that exist after binding
            // rather than those present at construction.
            BoundDataChanged += OnBoundDataChanged;
        }

        /// <summary>
        /// Compares exact runtime types with ==, so a class derived from one of these views is
        /// classed as Other; a null series is also Other.
        /// </summary>
        private static AxSerieType GetAxSeriesType(Series series)
        {
            if (series == null)
                return AxSerieType.Other;

            // Checks run in order and the first matching group wins.
            if (series.View.GetType() == typeof(AreaSeriesView) ||
                series.View.GetType() == typeof(SideBySideBarSeriesView) || 
                series.View.GetType() == typeof(StepAreaSeriesView) ||
                series.View.GetType() == typeof(SplineAreaSeriesView) ||
                series.View.GetType() == typeof(StackedAreaSeriesView) ||
                series.View.GetType() == typeof(StackedStepAreaSeriesView) ||
                series.View.GetType() == typeof(StackedSplineAreaSeriesView) ||
                series.View.GetType() == typeof(FullStackedAreaSeriesView) ||
                series.View.GetType() == typeof(FullStackedStepAreaSeriesView) ||
                series.View.GetType() == typeof(FullStackedSplineAreaSeriesView) ||
                series.View.GetType() == typeof(RangeAreaSeriesView))
                return AxSerieType.Area;

            if (series.View.GetType() == typeof(BarSeriesView) ||
                series.View.GetType() == typeof(StackedBarSeriesView) ||
                series.View.GetType() == typeof(SideBySideStackedBarSeriesView) ||
                series.View.GetType() == typeof(FullStackedBarSeriesView) ||
                series.View.GetType() == typeof(SideBySideFullStackedBarSeriesView) ||
                series.View.GetType() == typeof(SideBySideRangeBarSeriesView) ||
                series.View.GetType() == typeof(RangeBarSeriesView) ||
                series.View.GetType() == typeof(OverlappedRangeBarSeriesView))
                return AxSerieType.Bar;

            if (series.View.GetType() == typeof(LineSeriesView) ||
                series.View.GetType() == typeof(SwiftPlotSeriesView) ||
                series.View.GetType() == typeof(ScatterLineSeriesView) ||
                series.View.GetType() == typeof(StepLineSeriesView) ||
                series.View.GetType() == typeof(SplineSeriesView) ||
                series.View.GetType() == typeof(StackedLineSeriesView) ||
                series.View.GetType() == typeof(FullStackedLineSeriesView))
                return AxSerieType.Line;

            if (series.View.GetType() == typeof(PieSeriesView) ||
                series.View.GetType() == typeof(DoughnutSeriesView) ||
                series.View.GetType() == typeof(NestedDoughnutSeriesView))
                return AxSerieType.Pie;

            return AxSerieType.Other;
        }

        /// <summary>
        /// True only for the full-stacked view types listed here; SkinChart uses it to choose a
        /// percent format for the Y axis.
        /// </summary>
        private bool IsFull(Series series)
        {
            return series.View.GetType() == typeof(FullStackedAreaSeriesView) ||
                   series.View.GetType() == typeof(FullStackedStepAreaSeriesView) ||
                   series.View.GetType() == typeof(FullStackedSplineAreaSeriesView) ||
                   series.View.GetType() == typeof(FullStackedBarSeriesView) ||
                   series.View.GetType() == typeof(SideBySideFullStackedBarSeriesView) ||
                   series.View.GetType() == typeof(FullStackedLineSeriesView);
        }

        private void OnBoundDataChanged(object sender, System.EventArgs e)
        {
            if (AutoSkinning)
                SkinChart();
        }

        private void SkinChart()
        {
            // Axis settings apply only to XY diagrams; for any other diagram, such as a pie, the
            // method goes straight to the crosshair and legend settings.
            if (Diagram is XYDiagram diagram)
            {
                diagram.AxisX.Tickmarks.Visible = false;
                diagram.AxisX.VisibleInPanesSerializable = "-1";
                diagram.AxisX.Label.ResolveOverlappingOptions.AllowRotate = false;
                diagram.AxisX.Label.ResolveOverlappingOptions.AllowStagger = false;
                // The X axis gets a side margin of 0.5 while the Y axis below gets none.
                diagram.AxisX.VisualRange.SideMarginsValue = 0.5;

                diagram.AxisY.GridLines.Visible = false;
                diagram.AxisY.Tickmarks.MinorVisible = false;
                diagram.AxisY.VisibleInPanesSerializable = "-1";
                // Only the first series is checked; for example, if Series[0] is a
                // FullStackedBarSeriesView, a value of 0.25 shows as "25%", otherwise 1234.5 shows
                // as "1,234.5".
                if (Series.Count > 0 && IsFull(Series[0]))
                    diagram.AxisY.Label.TextPattern = "{V:0%}";
                else
                    diagram.AxisY.Label.TextPattern = "{V:#,##0.##}";
                diagram.AxisY.Label.ResolveOverlappingOptions.AllowRotate = false;
                diagram.AxisY.Label.ResolveOverlappingOptions.AllowStagger = false;
                diagram.AxisY.VisualRange.SideMarginsValue = 0;

                diagram.DefaultPane.BorderVisible = false;
            }

            CrosshairOptions.ShowArgumentLine = false;
            CrosshairOptions.CrosshairLabelMode = CrosshairLabelMode.ShowCommonForAllSeries;

            Legend.MarkerMode = LegendMarkerMode.CheckBox;
            Legend.AlignmentHorizontal = LegendAlignmentHorizontal.Left;
            Legend.AlignmentVertical = LegendAlignmentVertical.TopOutside;
            Legend.Border.Visibility = DefaultBoolean.False;
            Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            Legend.Name = "AxLegend";

            // The legend shows for two or more series, or for a single line series; a single bar,
            // area or pie series hides it, and so does an empty chart.
            if (Series.Count > 1 ||
                (Series.Count == 1 && GetAxSeriesType(Series[0]) == AxSerieType.Line))
                Legend.Visibility = DefaultBoolean.True;
            else
                Legend.Visibility = DefaultBoolean.False;

            foreach (Series series in Series)
            {
                // Uses the argument followed by the value with thousands separators and up to two
                // decimals, so argument "Q1" with value 1234.567 reads "Q1: 1,234.57".
                series.CrosshairLabelPattern = "{A}: {V:#,##0.##}";
                // Pie labels carry the argument as well, since a pie has no argument axis to name
                // its slices; other series show only the formatted value.
                if (series.Label != null)
                    series.Label.TextPattern = GetAxSeriesType(series) == AxSerieType.Pie ? "{A}: {V:#,##0.##}" : "{V:#,##0.##}";
            }
        }
    }
}
