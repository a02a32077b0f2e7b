/*
 * Builds Telerik Graph report items for line, bar and pie charts whose data is fetched when the
 * report renders. Chart turns the node's query into SQL text and parameters, then hands them to
 * LineChart, BarChart or PieChart according to the chart type. Each of those starts from
 * MakeGraph, which sizes the graph, picks the palette and binds an ObjectDataSource that later
 * calls ChartDataSource.GetPoints with the prepared query. Each then adds a coordinate system, a
 * category group, a series group and one series. Axis, XAxis and YAxis supply shared axis styling,
 * and the line chart derives its time scale from the report's selected date range.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Reporting.Expressions;
using SelsaRen.Monitor.Reporting.Model;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class ChartGenerator
    {
        private const int MinimalNumberOfPointsForLineChart = 2;
        /// <summary>
        /// Expressions evaluated by Telerik against each data row. Series and Category drive
        /// grouping, Y gives the value, and the line chart's X reads the DateTime of the X field.
        /// </summary>
        private const string SeriesExpression = "= Fields.Series";
        private const string CategoryExpression = "= Fields.Category";
        private const string YAxisExpression = "= Fields.Y";
        private const string DateTimeXAxisExpression = "= Fields.X.DateTime";

        /// <summary>
        /// Prepares the SQL once and dispatches by chart type. Any other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ReportItem Chart( GeneratingContext ctx, ChartNode chartNode, string selectCommand, string format )
        {
            Dictionary<string, object> sqlParameters;
            string sqlQuery;

            DataSourceHelper.PrepareQuery( selectCommand, ctx.Parameters.Parameters, out sqlParameters, out sqlQuery );

            switch( chartNode.Type )
            {
                case ChartType.Line:
                    return LineChart( ctx, sqlQuery, sqlParameters, chartNode, format );
                case ChartType.Bar:
                    // This is set on the node before BarChart calls MakeGraph, which copies
                    // LegendInsidePlotArea onto the legend. Bar legends therefore always sit
                    // outside the plot area, and the caller's node is changed as well.
                    chartNode.LegendInsidePlotArea = false;
                    return BarChart( ctx, sqlQuery, sqlParameters, chartNode, format );
                case ChartType.Pie:
                    return PieChart( ctx, sqlQuery, sqlParameters, chartNode, format );
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static CategoryScale XCategoricalScale()
        {
            return new CategoryScale();
        }

        /// <summary>
        /// Common axis with the default plot label colour, font size and line width. Callers then
        /// adjust its placement, scale and tick marks.
        /// </summary>
        private static GraphAxis Axis()
        {
            GraphAxis axis = new GraphAxis
            {
                Style = 
                {
                    Color = Style.DefaultPlotLabelColor,
                    Font = { Size = Style.DefaultPlotLabelFontSize },
                    LineWidth = Style.DefaultPlotAxesLineWidth
                }
            };
            Namer.NameIt( axis );
            return axis;
        }

        private static GraphAxis XAxis( string title, ChartNode node )
        {
            GraphAxis graphAxis = Axis();

            // Only line charts get slanted labels; bar chart labels stay level.
            if( node.Type == ChartType.Line )
                graphAxis.LabelAngle = -50;
            // "{0:g}" is the general format specifier, so date-time values show as short date plus
            // short time and numbers use general notation.
            graphAxis.LabelFormat = "{0:g}";
            graphAxis.LabelPlacement = GraphAxisLabelPlacement.NextToAxis;
            graphAxis.MajorTickMarkDisplayType = GraphAxisTickMarkDisplayType.None;
            // The title is only set when one is given, so an empty XTitle leaves the axis
            // untitled.
            if( !string.IsNullOrEmpty( title ) )
                graphAxis.Title = title;
            return graphAxis;
        }


        private static GraphAxis YAxis( string title, ChartNode chartNode )
        {
            GraphAxis graphAxis = Axis();
            // Y axis labels use 11 pt, overriding the size set by Axis.
            graphAxis.Style.Font.Size = Unit.Point( 11 );

            // Hiding Y labels only sets the placement to None.
            if( !chartNode.ShowYLabels )
                graphAxis.LabelPlacement = GraphAxisLabelPlacement.None;

            //Add axis scale with no min or max
            var scale = new NumericalScale();
            // Bounds are left to Telerik, except that bar charts are pinned to start at zero.
            if( chartNode.Type == ChartType.Bar )
            {
                scale.Minimum = 0;
            }
            graphAxis.Scale = scale;

            graphAxis.MajorTickMarkDisplayType = GraphAxisTickMarkDisplayType.None;
            return graphAxis;
        }

        /// <summary>
        /// A text box used in place of a chart: it spans the full content width, has the given
        /// height and shows the message centred in both directions.
        /// </summary>
        public static TextBox PlaceholderMessage( GeneratingContext ctx, string message, Unit height )
        {
            return new TextBox
                   {
                       Value = message,
                       Height = height,
                       Width = ctx.ContentAreaWidth,
                       Style = { TextAlign = HorizontalAlign.Center, VerticalAlign = VerticalAlign.Middle, Color = Style.DefaultPlotLabelColor, Font= { Size = Unit.Point( 12 ) } }
                   };
        }

        /// <summary>Returns a graph with all the fields of that kind of graph but no data</summary>
        private static Graph MakeGraph( GeneratingContext ctx, ChartNode chartNode, string sqlQuery, Dictionary<string, object> sqlParameters, string format )
        {
            //Make legend height
            double legendLinesNumber = 0;
            // LegendLines may hold a parameter expression. It is evaluated against the report
            // parameters and must parse as a number, otherwise an ApplicationException is thrown.
            // When it is blank, no legend space is reserved.
            if( !string.IsNullOrWhiteSpace( chartNode.LegendLines ) )
            {
                var evaluated = PlainTextParameterHandler.EvalValue( chartNode.LegendLines, ctx.Parameters.Parameters ).ToString();
                if( !double.TryParse( evaluated, out legendLinesNumber ) )
                {
                    throw new ApplicationException( "The query should return numeric result" );
                }
            }
            // Each legend line reserves twice the legend font size. For example, 3 lines add 6 ×
            // DefaultLegendFontSize to the chart height.
            Unit legendHeight = 2 * Style.DefaultLegendFontSize * legendLinesNumber;

            Unit axisAndGraphHeight;
            // The base plot height depends on the chart type; any other type throws.
            switch( chartNode.Type )
            {
                case ChartType.Line:
                    axisAndGraphHeight = Style.DefaultLineChartHeight;
                    break;
                case ChartType.Bar:
                    axisAndGraphHeight = Style.DefaultBarChartHeight;
                    break;
                case ChartType.Pie:
                    axisAndGraphHeight = Style.DefaultPieChartHeight;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The data source is bound by name. When the report renders, Telerik calls
            // ChartDataSource.GetPoints and passes the prepared query and parameters under the
            // names sqlQuery and sqlParameters, which match GetPoints' parameter names.
            Graph graph = new Graph
                          {
                              Size = new SizeU( ctx.ContentAreaWidth, axisAndGraphHeight + ( legendHeight ) ),

                              ColorPalette = 
                              chartNode.Type == ChartType.Line
                              ? Style.LineChartsPalette
                              : Style.BarAndPieChartsPalette,
                              DataSource =
                              new ObjectDataSource
                              {
                                  DataSource = typeof( ChartDataSource ),
                                  DataMember = "GetPoints",
                                  Parameters =
                                  {
                                      new ObjectDataSourceParameter( "sqlQuery", typeof( string ), sqlQuery ),
                                      new ObjectDataSourceParameter( "sqlParameters", typeof( Dictionary<string, object> ), sqlParameters )
                                  }
                              }
                          };

            Namer.NameIt( graph );

            graph.Legend.IsInsidePlotArea = chartNode.LegendInsidePlotArea;
            graph.Legend.Style.Font.Size = Style.DefaultLegendFontSize;
            graph.Legend.Position = chartNode.LegendPosition;

            // To display the chart in HTML when it has different data (e.g. cpu if 4 cores) it needs a place holder message
            if( format != "MHTML" )  
                graph.NoDataMessage = "Not enough data for chart";

            return graph;
        }

        public static ReportItem LineChart( GeneratingContext ctx, string sqlQuery, Dictionary<string, object> sqlParameters, ChartNode chartNode, string format )
        {
            Graph graph = MakeGraph( ctx, chartNode, sqlQuery, sqlParameters, format );

            GraphAxis xAxis = XAxis( chartNode.XTitle, chartNode );

            // ReportRange counts whole days. The major unit is Hours below one day, Days below 180
            // days, and Weeks from 180 days on.
            int reportRange = ctx.ReportRange();
            var majorTimeUnit = reportRange < 1 ? DateTimeScaleUnits.Hours : reportRange < 60*3 ? DateTimeScaleUnits.Days : DateTimeScaleUnits.Weeks;
            // The step is 1 below one day and above 180 days. In between, CalculateChartStep gives
            // roughly one step per 30 days, so 45 days gives 2. At exactly 180 days the unit is
            // already Weeks and the step still computes to 6.
            int majorStep = reportRange < 1 || reportRange > 60*3 ? 1 : (int)CalculateChartStep( reportRange );
            // The scale is pinned to the selected start and end times, so the axis always covers
            // the requested period whatever dates the data holds.
            xAxis.Scale =
                    new DateTimeScale
                    {
                        MajorUnit = majorTimeUnit,
                        MajorStep = majorStep,
                        LabelUnit = majorTimeUnit,
                        LabelStep = majorStep,
                        Minimum = ctx.Parameters.SelectedStartTime.DateTime,
                        Maximum = ctx.Parameters.SelectedEndTime.DateTime
                    };
            var coordinateSystem = new CartesianCoordinateSystem
                          {
                              XAxis = xAxis,
                              YAxis = YAxis( chartNode.YTitle, chartNode )
                          };

            graph.CoordinateSystems.Add( coordinateSystem );

            var categoryGroup = new GraphGroup();
            Namer.NameIt( categoryGroup );
            // Grouping(null) puts all rows into a single category group, so points are positioned
            // by their X values on the date-time scale.
            categoryGroup.Groupings.Add( new Grouping( null ) );
            graph.CategoryGroups.Add( categoryGroup );

            var seriesGroup = new GraphGroup();
            Namer.NameIt( seriesGroup );
            // Without IsMultiline all rows form one line. With it, each distinct Series value gets
            // its own line.
            if( chartNode.IsMultiline )
                seriesGroup.Groupings.Add( new Grouping( SeriesExpression ) );
            graph.SeriesGroups.Add( seriesGroup );

            var series = new LineSeries
                         {
                             CategoryGroup = categoryGroup,
                             SeriesGroup = seriesGroup,
                             CoordinateSystem = coordinateSystem,

                             X = DateTimeXAxisExpression,
                             Y = YAxisExpression,

                             MarkerSize = Style.DefaultPlotMarkerSize
                         };

            // Only the first entry of Sizes is used as the line width. When Sizes is null,
            // Telerik's default width stays.
            if( ( chartNode.LineThicknessSpec.Sizes != null ) )
                series.LineStyle.LineWidth = chartNode.LineThicknessSpec.Sizes[0]; // single-width line
            series.DataPointStyle.Visible = chartNode.ShowMarkers;
            // The legend is shown only for multiline charts, and each entry is labelled with its
            // Series value.
            series.LegendItem.Style.Visible = chartNode.IsMultiline; // line series handles multi-series by line rather than by bar
            series.LegendItem.Value = SeriesExpression;

            graph.Series.Add( series );

            return graph;
        }

        public static ReportItem BarChart( GeneratingContext ctx, string sqlQuery, Dictionary<string, object> sqlParameters, ChartNode chartNode, string format )
        {
            Graph graph = MakeGraph( ctx, chartNode, sqlQuery, sqlParameters, format );

            GraphAxis xAxis = XAxis( chartNode.XTitle, chartNode );
            // Bars use a categorical X scale rather than the date-time scale of line charts.
            xAxis.Scale = XCategoricalScale();
            if( !chartNode.ShowXLabels )
                xAxis.LabelPlacement = GraphAxisLabelPlacement.None;
            var coordinateSystem = new CartesianCoordinateSystem
                          {
                              XAxis = xAxis,
                              YAxis = YAxis( chartNode.YTitle, chartNode )
                          };

            graph.CoordinateSystems.Add( coordinateSystem );

            var categoryGroup = new GraphGroup();
            Namer.NameIt( categoryGroup );
            // Bars are grouped per Category value only when the node's X axis is categorical.
            // Otherwise one category group holds every row.
            if( chartNode.Type == ChartType.Bar && chartNode.XAxisType == AxisType.Categories )
                categoryGroup.Groupings.Add( new Grouping( CategoryExpression ) );
            graph.CategoryGroups.Add( categoryGroup );

            var seriesGroup = new GraphGroup();
            Namer.NameIt( seriesGroup );
            // The type is always Bar when this is reached through Chart, so bars are always split
            // into one series per Series value.
            if( chartNode.IsMultiline || chartNode.Type == ChartType.Bar )
                seriesGroup.Groupings.Add( new Grouping( SeriesExpression ) );
            graph.SeriesGroups.Add( seriesGroup );

            var series = new BarSeries
                         {
                             CategoryGroup = categoryGroup,
                             SeriesGroup = seriesGroup,
                             CoordinateSystem = coordinateSystem,

                             Y = YAxisExpression
                         };

            // Data point labels are always shown on bars.
            series.DataPointStyle.Visible = true;
            series.LegendItem.Value = SeriesExpression;

            graph.Series.Add( series );

            return graph;
        }

        /// <summary>
        /// A pie is drawn as a bar series on a polar coordinate system, stacked to 100% with both
        /// axes hidden. Each Series value becomes one slice of a single ungrouped category.
        /// </summary>
        public static ReportItem PieChart( GeneratingContext ctx, string sqlQuery, Dictionary<string, object> sqlParameters, ChartNode chartNode, string format )
        {
            Graph graph = MakeGraph( ctx, chartNode, sqlQuery, sqlParameters, format );

            var radialAxis = Axis();
            // Zero spacing slots leave no padding around the single category on the radial axis.
            radialAxis.Scale = new CategoryScale { SpacingSlotCount = 0 };
            radialAxis.Style.Visible = false;
            var coordinateSystem = new PolarCoordinateSystem
                                   {
                                       RadialAxis = radialAxis,
                                       AngularAxis = YAxis( chartNode.YTitle, chartNode )
                                   };
            coordinateSystem.AngularAxis.Style.Visible = false;

            graph.CoordinateSystems.Add( coordinateSystem );

            var categoryGroup = new GraphGroup();
            Namer.NameIt( categoryGroup );
            graph.CategoryGroups.Add( categoryGroup );

            var seriesGroup = new GraphGroup();
            Namer.NameIt( seriesGroup );
            seriesGroup.Groupings.Add( new Grouping( SeriesExpression ) );
            graph.SeriesGroups.Add( seriesGroup );

            // X is bound to the Y field, so each slice's size follows its Y value.
            var series = new BarSeries
                         {
                             CategoryGroup = categoryGroup,
                             SeriesGroup = seriesGroup,
                             CoordinateSystem = coordinateSystem,

                             ArrangeMode = GraphSeriesArrangeMode.Stacked100,
                             X = YAxisExpression,

                             LegendItem = { Value = SeriesExpression },
                             DataPointLabel = string.Format( "=PieChartDataPointLabel(Fields.Y, 100*Sum(Fields.Y)/Exec('{0}',Sum(Fields.Y)))", graph.Name )
                         };

            graph.Series.Add( series );

            return graph;
        }

        /// <summary>
        /// Rounds range/30 + 0.5 with Math.Round's default round-half-to-even: 10 days gives 0.83 →
        /// 1, 30 gives 1.5 → 2, 60 gives 2.5 → 2, and 90 gives 3.5 → 4.
        /// </summary>
        private static double CalculateChartStep( int range )
        {
            return Math.Round( range / (double)30 + 0.5 );
        }
    }
}
