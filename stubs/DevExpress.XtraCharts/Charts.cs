// Stand-in for the DevExpress XtraCharts library: the chart model (series with their points or data members, views, labels,
// diagrams, legends, titles, palettes) that the chart control draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, StackedBar, SideBySideStackedBar, Point, Line, Area, Pie, Doughnut, Spline, StepLine }
    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }
    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public enum LegendMarkerMode { Marker, CheckBox, CheckBoxAndMarker, None }
    public enum PieSeriesLabelPosition { Inside, Outside, TwoColumns, Radial, Tangent }
    public enum PieSweepDirection { Clockwise, Counterclockwise }
    public enum PaletteScaleMode { Repeat, Extrapolate, Blending, Repetitive = Repeat }
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime }
    public enum ScaleMode { Automatic, Continuous, Manual }
    public enum AggregateFunction { None, Average, Sum, Minimum, Maximum, Count }
    public enum DateTimeMeasureUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }
    public enum MarkerKind { Square, Diamond, Triangle, InvertedTriangle, Circle, Plus, Cross, Star, Pentagon, Hexagon }
    public enum FillMode { Empty, Solid, Gradient, Hatch }
    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }
    public enum CrosshairLabelMode { ShowCommonForAllSeries, ShowForEachSeries, ShowForNearestSeries }
    public enum SeriesPointKeyNative { Argument, Value_1 }

    public class ChartElement : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BorderOptions
    {
        public DefaultBoolean Visibility { get; set; }
        public Color Color { get; set; }
    }

    public class TitleBase : ChartElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Tahoma", 12F);
        public Color TextColor { get; set; } = Color.Black;
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public bool Visible { get => Visibility != DefaultBoolean.False; set => Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
        public bool WordWrap { get; set; }
    }

    public class Title : TitleBase { }

    public class ChartTitle : Title
    {
        public int Indent { get; set; }
        public ChartTitleDockStyle Dock { get; set; }
    }

    public class ChartTitleCollection : Collection<ChartTitle>
    {
        public void AddRange(ChartTitle[] titles) { foreach (ChartTitle t in titles) Add(t); }
    }

    public class EmptyChartText : TitleBase { }

    public class Legend : ChartElement
    {
        public string Name { get; set; }
        public LegendAlignmentVertical AlignmentVertical { get; set; }
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.RightOutside;
        public LegendDirection Direction { get; set; }
        public LegendMarkerMode MarkerMode { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public bool Visible { get => Visibility != DefaultBoolean.False; set => Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public BorderOptions Border { get; } = new BorderOptions();
        public Font Font { get; set; }
        public bool EquallySpacedItems { get; set; }
        public Color BackColor { get; set; }
    }

    public class CrosshairOptions
    {
        public bool ShowArgumentLine { get; set; } = true;
        public bool ShowValueLine { get; set; }
        public bool ShowArgumentLabels { get; set; }
        public bool ShowValueLabels { get; set; }
        public Color ArgumentLineColor { get; set; }
        public CrosshairLabelMode CrosshairLabelMode { get; set; }
        public bool ShowOnlyInFocusedPane { get; set; }
    }

    public class PaletteEntry
    {
        public PaletteEntry(Color color, Color color2) { Color = color; Color2 = color2; }
        public PaletteEntry(Color color) : this(color, color) { }
        public Color Color { get; set; }
        public Color Color2 { get; set; }
    }

    public class Palette : Collection<PaletteEntry>
    {
        public Palette(string name) : this(name, PaletteScaleMode.Repeat) { }
        public Palette(string name, PaletteScaleMode scaleMode) { Name = name; ScaleMode = scaleMode; }
        public Palette(string name, PaletteScaleMode scaleMode, PaletteEntry[] entries) : this(name, scaleMode)
        {
            foreach (PaletteEntry e in entries) Add(e);
        }
        public string Name { get; }
        public PaletteScaleMode ScaleMode { get; set; }
    }

    public class PaletteRepository : Dictionary<string, Palette>
    {
    }

    // Series and points

    public class SeriesPoint
    {
        public SeriesPoint() { }
        public SeriesPoint(object argument, params double[] values) { ArgumentObject = argument; Values = values; }
        public SeriesPoint(object argument, params object[] values)
        {
            ArgumentObject = argument;
            Values = Array.ConvertAll(values, v => v == null ? 0d : Convert.ToDouble(v));
        }
        public object ArgumentObject { get; set; }
        public string Argument => Convert.ToString(ArgumentObject);
        public double[] Values { get; set; } = new double[0];
        public object Tag { get; set; }
        public Color Color { get; set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
        public void AddRange(SeriesPoint[] points) { foreach (SeriesPoint p in points) Add(p); }
    }

    public class ValueDataMemberCollection : Collection<string>
    {
        public void AddRange(string[] members) { foreach (string m in members) Add(m); }
    }

    public partial class SeriesLabelBase : ChartElement
    {
        public string TextPattern { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public bool Visible { get => Visibility != DefaultBoolean.False; set => Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public Font Font { get; set; }
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public BorderOptions Border { get; } = new BorderOptions();
    }

    public class PointSeriesLabel : SeriesLabelBase { }
    public class BarSeriesLabel : SeriesLabelBase { }
    public class SideBySideBarSeriesLabel : BarSeriesLabel { }
    public class PieSeriesLabel : SeriesLabelBase
    {
        public PieSeriesLabelPosition Position { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
        public int LineLength { get; set; } = 10;
        public DefaultBoolean LineVisibility { get; set; } = DefaultBoolean.Default;
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Center;
    }

    public class FillStyle
    {
        public FillMode FillMode { get; set; }
    }

    public class Marker
    {
        public MarkerKind Kind { get; set; }
        public int Size { get; set; } = 8;
        public Color Color { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
    }

    public class LineStyle
    {
        public int Thickness { get; set; } = 2;
        public DashStyle DashStyle { get; set; } = DashStyle.Solid;
    }

    public abstract class SeriesViewBase : ChartElement
    {
        internal abstract ViewType Kind { get; }
        internal virtual SeriesLabelBase CreateLabel() => new PointSeriesLabel();
        public Color Color { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
    }

    public class LineSeriesView : SeriesViewBase
    {
        internal override ViewType Kind => ViewType.Line;
        public DefaultBoolean MarkerVisibility { get; set; }
        public Marker LineMarkerOptions { get; } = new Marker();
        public LineStyle LineStyle { get; } = new LineStyle();
        public AxisY AxisY { get; } = new AxisY();
        public IndicatorCollection Indicators { get; } = new IndicatorCollection();
    }

    public class SplineSeriesView : LineSeriesView { }

    public class BarSeriesView : SeriesViewBase
    {
        internal override ViewType Kind => ViewType.Bar;
        internal override SeriesLabelBase CreateLabel() => new SideBySideBarSeriesLabel();
        public double BarWidth { get; set; } = 0.6;
        public bool ColorEach { get; set; }
    }

    public class SideBySideBarSeriesView : BarSeriesView { }
    public class StackedBarSeriesView : BarSeriesView { }
    public class SideBySideStackedBarSeriesView : StackedBarSeriesView { }

    public partial class PieSeriesView : SeriesViewBase
    {
        internal override ViewType Kind => ViewType.Pie;
        internal override SeriesLabelBase CreateLabel() => new PieSeriesLabel();
        public int Rotation { get; set; }
        public PieSweepDirection SweepDirection { get; set; }
        public int HeightToWidthRatio { get; set; } = 1;
    }

    public class DoughnutSeriesView : PieSeriesView { }

    public class ChartColorizerBase { }
    public class KeyColorColorizer : ChartColorizerBase
    {
        public object Keys { get; set; }
    }

    public class SeriesBase : ChartElement
    {
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public string ValueDataMembersSerializable
        {
            get => string.Join(";", ValueDataMembers);
            set { ValueDataMembers.Clear(); if (!string.IsNullOrEmpty(value)) ValueDataMembers.AddRange(value.Split(';')); }
        }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public string LegendTextPattern { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public string ToolTipPointPattern { get; set; }
        public string ToolTipSeriesPattern { get; set; }
        public DefaultBoolean CrosshairLabelVisibility { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; }
        public ChartColorizerBase Colorizer { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class Series : SeriesBase
    {
        private SeriesViewBase m_view;
        private SeriesLabelBase m_label;

        public Series() : this("", ViewType.Bar) { }
        public Series(string name, ViewType viewType)
        {
            Name = name;
            View = CreateView(viewType);
        }

        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public object DataSource { get; set; }
        public object Tag { get; set; }

        public SeriesViewBase View
        {
            get => m_view;
            set { m_view = value; m_label = value?.CreateLabel(); }
        }

        public SeriesLabelBase Label
        {
            get => m_label;
            set => m_label = value;
        }

        public static SeriesViewBase CreateView(ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.Line:
                case ViewType.StepLine:
                case ViewType.Point:
                case ViewType.Area:
                    return new LineSeriesView();
                case ViewType.Spline:
                    return new SplineSeriesView();
                case ViewType.Pie:
                    return new PieSeriesView();
                case ViewType.Doughnut:
                    return new DoughnutSeriesView();
                case ViewType.StackedBar:
                    return new StackedBarSeriesView();
                case ViewType.SideBySideStackedBar:
                    return new SideBySideStackedBarSeriesView();
                default:
                    return new SideBySideBarSeriesView();
            }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(Series[] series) { foreach (Series s in series) Add(s); }
    }

    // Diagram and axes

    public class Tickmarks
    {
        public bool Visible { get; set; } = true;
        public bool MinorVisible { get; set; } = true;
    }

    public class AxisLabel
    {
        public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions();
        public bool Visible { get; set; } = true;
        public string TextPattern { get; set; }
        public int Angle { get; set; }
        public Font Font { get; set; }
    }

    public class GridLines
    {
        public bool Visible { get; set; }
        public bool MinorVisible { get; set; }
    }

    public class AutoScaleBreaks
    {
        public bool Enabled { get; set; }
        public int MaxCount { get; set; } = 5;
    }

    public class Range
    {
        public bool Auto { get; set; } = true;
        public bool AutoSideMargins { get; set; } = true;
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public double SideMarginsValue { get; set; }
        public bool AlwaysShowZeroLevel { get; set; }
        public void SetMinMaxValues(object min, object max) { MinValue = min; MaxValue = max; Auto = false; }
        public string MinValueSerializable { get => SerializableValue.Format(MinValue); set => MinValue = SerializableValue.Parse(value); }
        public string MaxValueSerializable { get => SerializableValue.Format(MaxValue); set => MaxValue = SerializableValue.Parse(value); }
    }

    public class ScaleOptionsBase
    {
        public ScaleMode ScaleMode { get; set; }
        public AggregateFunction AggregateFunction { get; set; }
        public double GridSpacing { get; set; } = 1;
        public bool AutoGrid { get; set; } = true;
    }

    public class DateTimeScaleOptions : ScaleOptionsBase
    {
        public DateTimeMeasureUnit MeasureUnit { get; set; } = DateTimeMeasureUnit.Day;
        public DateTimeMeasureUnit GridAlignment { get; set; } = DateTimeMeasureUnit.Day;
    }

    public class NumericScaleOptions : ScaleOptionsBase { }

    public class AxisTitle : TitleBase { }

    public class ConstantLine : ChartElement
    {
        public ConstantLine() { }
        public ConstantLine(string name) { Name = name; }
        public ConstantLine(string name, object axisValue) { Name = name; AxisValue = axisValue; }
        public string Name { get; set; }
        public object AxisValue { get; set; }
        public string AxisValueSerializable { get => SerializableValue.Format(AxisValue); set => AxisValue = SerializableValue.Parse(value); }
        public Color Color { get; set; }
        public bool ShowInLegend { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public AxisTitle Title { get; } = new AxisTitle();
    }

    public class ConstantLineCollection : Collection<ConstantLine>
    {
        public void AddRange(ConstantLine[] lines) { foreach (ConstantLine l in lines) Add(l); }
    }

    public class AxisBase : ChartElement
    {
        public Tickmarks Tickmarks { get; } = new Tickmarks();
        public AxisLabel Label { get; } = new AxisLabel();
        public GridLines GridLines { get; } = new GridLines();
        public AutoScaleBreaks AutoScaleBreaks { get; } = new AutoScaleBreaks();
        public Range VisualRange { get; } = new Range();
        public Range WholeRange { get; } = new Range();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public NumericScaleOptions NumericScaleOptions { get; } = new NumericScaleOptions();
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
        public bool Visible { get => Visibility != DefaultBoolean.False; set => Visibility = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public string VisibleInPanesSerializable { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public ConstantLineCollection ConstantLines { get; } = new ConstantLineCollection();
        public Color Color { get; set; }
    }

    public class AxisX : AxisBase { }
    public class AxisY : AxisBase { }

    public class Diagram : ChartElement { }

    public class XYDiagram : Diagram
    {
        public XYDiagramDefaultPane DefaultPane { get; } = new XYDiagramDefaultPane();
        public AxisX AxisX { get; } = new AxisX();
        public AxisY AxisY { get; } = new AxisY();
        public bool Rotated { get; set; }
        public bool EnableAxisXScrolling { get; set; }
        public bool EnableAxisXZooming { get; set; }
    }

    public class SimpleDiagram : Diagram { }

    // Custom draw

    public class DrawOptions
    {
        public Color Color { get; set; }
    }

    public class CustomDrawSeriesEventArgs : EventArgs
    {
        public CustomDrawSeriesEventArgs(Series series, DrawOptions seriesDrawOptions, DrawOptions legendDrawOptions)
        {
            Series = series;
            SeriesDrawOptions = seriesDrawOptions;
            LegendDrawOptions = legendDrawOptions;
        }
        public Series Series { get; }
        public DrawOptions SeriesDrawOptions { get; }
        public DrawOptions LegendDrawOptions { get; }
        public string LegendText { get; set; }
    }

    public class CustomDrawSeriesPointEventArgs : CustomDrawSeriesEventArgs
    {
        public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point, DrawOptions seriesDrawOptions, DrawOptions legendDrawOptions)
            : base(series, seriesDrawOptions, legendDrawOptions)
        {
            SeriesPoint = point;
        }
        public SeriesPoint SeriesPoint { get; }
        public string LabelText { get; set; }
    }

    public class CustomDrawCrosshairEventArgs : EventArgs
    {
        public CustomDrawCrosshairEventArgs() : this(new CrosshairElementGroup[0]) { }
        public CustomDrawCrosshairEventArgs(IList<CrosshairElementGroup> groups) { CrosshairElementGroups = groups; }
        public IList<CrosshairElementGroup> CrosshairElementGroups { get; }
    }

    public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);
}
