// Stand-in for the DevExpress chart views and options the stand-in had not yet (XtraCharts, not served by NuGet): the
// area, range, stacked and full-stacked views drawn as the area, bar and line views they derive from; pie titles and
// total label; label overlap options kept only.
using System.Collections.ObjectModel;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ResolveOverlappingMode { None, Default, HideOverlapped, JustifyAroundPoint, JustifyAllAroundPoint }

    public class ResolveOverlappingOptions
    {
        public bool AllowRotate { get; set; } = true;
        public bool AllowStagger { get; set; } = true;
        public bool AllowHide { get; set; } = true;
    }

    public partial class SeriesLabelBase
    {
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
    }

    public class XYDiagramDefaultPane
    {
        public bool BorderVisible { get; set; } = true;
    }

    public class SeriesTitle : Title { }

    public class SeriesTitleCollection : Collection<SeriesTitle>
    {
        public void AddRange(SeriesTitle[] titles) { foreach (SeriesTitle t in titles) Add(t); }
    }

    public class PieTotalLabel
    {
        public bool Visible { get; set; }
        public string TextPattern { get; set; }
    }

    public partial class PieSeriesView
    {
        public SeriesTitleCollection Titles { get; } = new SeriesTitleCollection();
        public BorderOptions Border { get; } = new BorderOptions();
        public PieTotalLabel TotalLabel { get; } = new PieTotalLabel();
    }

    public class NestedDoughnutSeriesView : DoughnutSeriesView { }

    public class AreaSeriesView : SeriesViewBase
    {
        internal override ViewType Kind => ViewType.Area;
    }

    public class StepAreaSeriesView : AreaSeriesView { }
    public class SplineAreaSeriesView : AreaSeriesView { }
    public class StackedAreaSeriesView : AreaSeriesView { }
    public class StackedStepAreaSeriesView : StackedAreaSeriesView { }
    public class StackedSplineAreaSeriesView : StackedAreaSeriesView { }
    public class FullStackedAreaSeriesView : StackedAreaSeriesView { }
    public class FullStackedStepAreaSeriesView : FullStackedAreaSeriesView { }
    public class FullStackedSplineAreaSeriesView : FullStackedAreaSeriesView { }
    public class RangeAreaSeriesView : AreaSeriesView { }

    public class FullStackedBarSeriesView : StackedBarSeriesView { }
    public class SideBySideFullStackedBarSeriesView : FullStackedBarSeriesView { }
    public class RangeBarSeriesView : BarSeriesView { }
    public class SideBySideRangeBarSeriesView : RangeBarSeriesView { }
    public class OverlappedRangeBarSeriesView : RangeBarSeriesView { }

    public class StepLineSeriesView : LineSeriesView
    {
        internal override ViewType Kind => ViewType.StepLine;
    }

    public class SwiftPlotSeriesView : LineSeriesView { }
    public class ScatterLineSeriesView : LineSeriesView { }
    public class StackedLineSeriesView : LineSeriesView { }
    public class FullStackedLineSeriesView : StackedLineSeriesView { }
}
