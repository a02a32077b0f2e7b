// Stand-in for the DevExpress XtraCharts library: trend-line indicators of a series view, dash styles, the serialized
// axis values the designers write, and the crosshair elements a custom-draw handler relabels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    public enum DashStyle { Empty, Solid, Dash, Dot, DashDot, DashDotDot }
    public enum ValueLevel { Value, Value_1, Value_2, Low, High, Open, Close }

    public class Indicator : ChartElement
    {
        public Indicator() { }
        public Indicator(string name) { Name = name; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        public bool Visible { get; set; } = true;
    }

    /// <summary>One end of a trend line: the point of the series at this argument, read at this value level.</summary>
    public class TrendLinePoint
    {
        public object Argument { get; set; }
        public ValueLevel ValueLevel { get; set; }
    }

    /// <summary>A straight line through the series' values at two arguments.</summary>
    public class TrendLine : Indicator
    {
        public TrendLine() { }
        public TrendLine(string name) : base(name) { }
        public TrendLinePoint Point1 { get; } = new TrendLinePoint();
        public TrendLinePoint Point2 { get; } = new TrendLinePoint();
        public bool ExtrapolateToInfinity { get; set; } = true;
    }

    public class IndicatorCollection : Collection<Indicator>
    {
        public void AddRange(Indicator[] indicators) { foreach (Indicator i in indicators) Add(i); }
    }

    public class CrosshairLabelElement
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class CrosshairElement
    {
        public CrosshairElement(Series series, SeriesPoint point) { Series = series; SeriesPoint = point; }
        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public CrosshairLabelElement LabelElement { get; } = new CrosshairLabelElement();
    }

    public class CrosshairElementGroup
    {
        public CrosshairElementGroup(IList<CrosshairElement> elements) { CrosshairElements = elements; }
        public IList<CrosshairElement> CrosshairElements { get; }
    }

    /// <summary>The invariant text form the designers store axis values in: a date, a number or plain text.</summary>
    internal static class SerializableValue
    {
        private const string DateFormat = "MM/dd/yyyy HH:mm:ss.fff";

        public static object Parse(string text)
        {
            if (text == null)
                return null;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return number;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                return date;
            return text;
        }

        public static string Format(object value)
        {
            if (value is DateTime date)
                return date.ToString(DateFormat, CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
