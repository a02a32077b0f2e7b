using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Simple settings such as Type, Palette, PointWidth and the page-break flags are not cached.
    /// They read the XML again on every access, so later changes to Definition show up in them, but
    /// not in the Lazy-backed parts once those have been built.
    /// </summary>
    public class Chart2005 : Item2005Base, IChart
    {
        /// <summary>
        /// These fields are readonly and set only in the constructor, so every part keeps a single
        /// factory for the life of the object.
        /// </summary>
        private readonly Lazy<CategoryAxisType> m_categoryAxis;
        private readonly Lazy<IEnumerable<CategoryGroupingType>> m_categoryGroupings;
        private readonly Lazy<IEnumerable<ChartSeriesType>> m_chartData;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<LegendType> m_legend;
        private readonly Lazy<PlotAreaType> m_plotArea;
        private readonly Lazy<IEnumerable<SeriesGroupingType>> m_seriesGroupings;
        private readonly Lazy<ThreeDPropertiesType> m_threeDProperties;
        private readonly Lazy<TitleType> m_title;
        private readonly Lazy<ValueAxisType> m_valueAxis;

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies the category axis for the chart.
        /// </summary>
        public CategoryAxisType CategoryAxis => m_categoryAxis.Value;

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies how data groupings and chart marks are arranged
        ///     along the category axis.
        /// </summary>
        public IEnumerable<CategoryGroupingType> CategoryGroupings => m_categoryGroupings.Value;

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies the set of data to use for the chart.
        /// </summary>
        public IEnumerable<ChartSeriesType> ChartData => m_chartData.Value;

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Specifies the element that the chart generates when the user chooses
        ///     to export the report to Microsoft Excel format.
        /// </summary>
        public string ChartElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "ChartElementOutput");

        /// <summary>
        ///     Specifies a DataSet identifier. The identifier specifies the data available for use in the chart.
        /// </summary>
        /// <value>String with DataSet identifier.</value>
        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies an expression to evaluate for filtering each row of data.
        /// </summary>
        public IEnumerable<FilterType> Filters => m_filters.Value;

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Specifies whether all data points of the chart should be included
        ///     on the same page. Also refered to as "Keep chart items together".
        /// </summary>
        public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        /// <summary>
        ///     Specifies the legend, color palette to use and legend title styles.
        /// </summary>
        public LegendType Legend => m_legend.Value;

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Specifies a link from the chart to a subreport or drillthrough report.
        ///     Also referred to as Jump to report, Jump to bookmark or URL flag.
        /// </summary>
        public string LinkToChild => Definition.ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies expression to show when no data matches the report data source query.
        /// </summary>
        public string NoRows => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRows");

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Specifies whether a page break should occur after the rendered report item.
        /// </summary>
        public bool PageBreakAtEnd => Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtEnd", bool.Parse);

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Specifies whether a page break should occur before the rendered report item.
        /// </summary>
        public bool PageBreakAtStart =>
            Definition.ElementValueSafe(DefinitionNamespace + "PageBreakAtStart", bool.Parse);

        /// <summary>
        ///     Specifies a color palette pack identifier.
        /// </summary>
        public string Palette => Definition.ElementValueRawSafe(DefinitionNamespace + "Palette");

        /// <summary>
        ///     Specifies the plot area of the chart.
        /// </summary>
        public PlotAreaType PlotArea => m_plotArea.Value;

        /// <summary>
        ///     Loaded only for Version2010 version.
        ///     Sets the minimum required width in centimeters for a category group to be displayed as a bar or column.
        ///     If the width of the data region shrinks so that a bar or column would be smaller than the specified size,
        ///     the bar or column is replaced by a single vertical line.
        /// </summary>
        public int PointWidth => Definition.ElementValueSafe(DefinitionNamespace + "PointWidth", int.Parse);

        /// <summary>
        ///     Loaded only for Version2005 version.
        ///     Specifies grouping on series member for auto-generated series.
        /// </summary>
        public IEnumerable<SeriesGroupingType> SeriesGroupings => m_seriesGroupings.Value;

        /// <summary>
        ///     Specifies the subtype of the chart. It is used for rendering in the Microsoft Word document format.
        /// </summary>
        public string Subtype => Definition.ElementValueRawSafe(DefinitionNamespace + "Subtype");

        /// <summary>
        ///     Specifies whether the chart should have a 3D appearance and expression-based three-dimensional effects.
        /// </summary>
        public ThreeDPropertiesType ThreeDProperties => m_threeDProperties.Value;

        /// <summary>
        ///     Specifies the title text and style information for the chart.
        /// </summary>
        public TitleType Title => m_title.Value;

        /// <summary>
        ///     Specifies the chart type. It is used to control how data appears on the chart.
        /// </summary>
        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        /// <summary>
        ///     Specifies the value axis for the chart.
        /// </summary>
        public ValueAxisType ValueAxis => m_valueAxis.Value;

        /// <summary>
        /// The constructor only wires up the factories and reads nothing from the definition. Each
        /// complex part is parsed on the first read of its property, so a chart whose legend or
        /// axes are never touched never builds those objects.
        /// </summary>
        public Chart2005(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host,
            definition, parent)
        {
            // Each Lazy uses the default thread-safety mode, so the first access from any thread
            // runs the factory once and every later access gets that same instance. If a factory
            // throws, Lazy caches the exception and rethrows it on every later access to that
            // property.
            m_legend = new Lazy<LegendType>(GetLegend);
            m_categoryAxis = new Lazy<CategoryAxisType>(GetCategoryAxis);
            m_valueAxis = new Lazy<ValueAxisType>(GetValueAxis);
            m_title = new Lazy<TitleType>(GetTitle);
            m_threeDProperties = new Lazy<ThreeDPropertiesType>(GetThreeDProperties);
            m_plotArea = new Lazy<PlotAreaType>(GetPlotArea);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_seriesGroupings = new Lazy<IEnumerable<SeriesGroupingType>>(GetSeriesGroupings);
            m_categoryGroupings = new Lazy<IEnumerable<CategoryGroupingType>>(GetCategoryGroupings);
            m_chartData = new Lazy<IEnumerable<ChartSeriesType>>(GetChartData);
        }

        private CategoryAxisType GetCategoryAxis()
        {
            // XContainer.Element returns null when the chart has no CategoryAxis child, so
            // CategoryAxisType can receive a null element here; this method never checks for it.
            var element = Definition.Element(DefinitionNamespace + "CategoryAxis");
            return new CategoryAxisType(Context, Host, element);
        }

        /// <summary>
        /// The container name comes first and the child name second. For the category groupings
        /// these are CategoryGroupings and CategoryGrouping, and each child element becomes one
        /// CategoryGroupingType.
        /// </summary>
        private IEnumerable<CategoryGroupingType> GetCategoryGroupings() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "CategoryGroupings",
                DefinitionNamespace + "CategoryGrouping",
                x => new CategoryGroupingType(Context, Host, x));

        /// <summary>
        /// Each ChartSeries element under ChartData becomes one ChartSeriesType, built by the same
        /// helper as the other collections.
        /// </summary>
        private IEnumerable<ChartSeriesType> GetChartData() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "ChartData",
                DefinitionNamespace + "ChartSeries",
                x => new ChartSeriesType(Context, Host, x));

        /// <summary>
        /// Each Filter element under Filters becomes one FilterType.
        /// </summary>
        private IEnumerable<FilterType> GetFilters() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));

        private LegendType GetLegend()
        {
            // The element is null when the chart has no Legend child, and that null goes to the
            // LegendType constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "Legend");
            return new LegendType(Context, Host, element);
        }

        private PlotAreaType GetPlotArea()
        {
            // The element is null when PlotArea is absent, and that null goes to the PlotAreaType
            // constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "PlotArea");
            return new PlotAreaType(Context, Host, element);
        }

        /// <summary>
        /// Each SeriesGrouping element under SeriesGroupings becomes one SeriesGroupingType.
        /// </summary>
        private IEnumerable<SeriesGroupingType> GetSeriesGroupings() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "SeriesGroupings",
                DefinitionNamespace + "SeriesGrouping",
                x => new SeriesGroupingType(Context, Host, x));

        private ThreeDPropertiesType GetThreeDProperties()
        {
            // The element is null when ThreeDProperties is absent, and that null goes to the
            // ThreeDPropertiesType constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "ThreeDProperties");
            return new ThreeDPropertiesType(Context, Host, element);
        }

        private TitleType GetTitle()
        {
            // The element is null when Title is absent, and that null goes to the TitleType
            // constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "Title");
            return new TitleType(Context, Host, element);
        }

        private ValueAxisType GetValueAxis()
        {
            // The element is null when ValueAxis is absent, and that null goes to the
            // ValueAxisType constructor unchanged.
            var element = Definition.Element(DefinitionNamespace + "ValueAxis");
            return new ValueAxisType(Context, Host, element);
        }
    }
}
