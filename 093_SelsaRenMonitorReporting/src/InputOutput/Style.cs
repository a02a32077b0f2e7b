/*
 * Shared, mutable static styling for generated reports: style names, label formats, layout sizes
 * and chart colour palettes. The palettes start empty and are filled only when InitColorPallete
 * runs, either directly or through InitDefaultPallete. Because every member is static, whatever
 * palette was set last applies to all reports built afterwards in the process.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Drawing;
using System.Windows.Media;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Crd.Api;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class Style
    {
        /// <summary>
        /// Standard .NET "F" fixed-point format, which uses the culture's default number of
        /// decimals.
        /// </summary>
        public const string DefaultFloatToStringFormatter = "F";

        // Definitions for default styles to use
        public const string TableNormalCellStyle = "TableNormalCell";
        public const string TableHeaderCellStyle = "TableHeaderCell";
        public const string BigTitleStyle = "BigTitle";
        public const string MediumTitleStyle = "MediumTitle";
        public const string SmallTitleStyle = "SmallTitle";

        /// <summary>
        /// Composite format string; "g" is the general short date plus short time pattern of the
        /// current culture.
        /// </summary>
        public const string DefaultPlotDateTimeLabelFormat = "{0:g}"; // use the default formatting of date
        public const int DefaultPlotXLabelAngle = -50; // default angle for date x axis labels
        public const int DefaultNumberOfDateTimeLabels = 5; // default number of date time labels

        /// <summary>
        /// Converts each WPF colour to a System.Drawing colour channel by channel (alpha, red,
        /// green, blue) and builds two separate palettes from the same list. An empty list gives
        /// empty palettes. Entry order is kept, so the first colour is used for the first series.
        /// </summary>
        public static void InitColorPallete(List<Color> colors)
        {
            LineChartsPalette = new ColorPalette(colors
                                .Select(x => System.Drawing.Color.FromArgb(x.A, x.R, x.G, x.B))
                                .ToArray());
            BarAndPieChartsPalette = new ColorPalette(colors
                                .Select(x => System.Drawing.Color.FromArgb(x.A, x.R, x.G, x.B))
                                .ToArray());
        }

        /// <summary>
        /// Fills both chart palettes with a fixed list of ten hex colours. Each string is parsed by
        /// the WPF ColorConverter and unboxed to a Color.
        /// </summary>
        public static void InitDefaultPallete()
        {
            InitColorPallete(new List<Color>() {
                (Color)ColorConverter.ConvertFromString("#2b579a"),
                (Color)ColorConverter.ConvertFromString("#9bbb59"),
                (Color)ColorConverter.ConvertFromString("#f79646"),
                (Color)ColorConverter.ConvertFromString("#c0504d"),
                (Color)ColorConverter.ConvertFromString("#4bacc6"),
                (Color)ColorConverter.ConvertFromString("#c3d69b"),
                (Color)ColorConverter.ConvertFromString("#8064a2"),
                (Color)ColorConverter.ConvertFromString("#fac08f"),
                (Color)ColorConverter.ConvertFromString("#7f7f7f"),
                (Color)ColorConverter.ConvertFromString("#d99694")
            });
        }


        // Definitions for layout used by the generated report
        public static Unit DefaultTableRowHeight = new Unit(15, UnitType.Point);
        public static Unit DefaultHeaderColumnWidth = new Unit(140, UnitType.Point);
        public static Unit DefaultBigTitleHeight = new Unit(7.6, UnitType.Mm);
        public static Unit DefaultMediumTitleHeight = new Unit(7.6, UnitType.Mm);
        public static Unit DefaultSmallTitleHeight = new Unit(7.6, UnitType.Mm);
        public static Unit DefaultTextHeight = new Unit(5, UnitType.Mm);
        public static Unit DefaultVerticalReportItemSpacing = new Unit(10, UnitType.Point);

        /// <summary>
        /// Empty until one of the palette initializers replaces it.
        /// </summary>
        public static ColorPalette LineChartsPalette = new ColorPalette();
        public static ColorPalette BarAndPieChartsPalette = new ColorPalette();
        public static Unit DefaultLineChartHeight = new Unit(75, UnitType.Mm);
        public static Unit DefaultBarChartHeight = new Unit(50, UnitType.Mm);
        public static Unit DefaultPieChartHeight = new Unit(90, UnitType.Mm);
        public static Unit DefaultPlotMarkerSize = new Unit(5, UnitType.Pixel);
        public static System.Drawing.Color DefaultPlotLabelColor = System.Drawing.Color.Gray;
        public static Unit DefaultPlotLabelFontSize = Unit.Point(7);
        public static Unit DefaultPlotAxesLineWidth = Unit.Point(.5);
        /// <summary>
        /// Static initializers run in textual order, so this takes the 7-point label size set on
        /// the line above when the type is initialized.
        /// </summary>
        public static Unit DefaultLegendFontSize = DefaultPlotLabelFontSize;
    }
}
