/*
 * Exposes a chart element from a report definition as a typed model over its XML, using the 2016
 * item base and the v2016 detail types. The complex parts are areas, border skin, hierarchies,
 * data, legends, titles, the no-data message, filters and the page break. Each is built by a
 * private Get method, which a Lazy field created in the constructor runs on the first read of its
 * property and then caches. Simple text settings are re-read from the XML on every access. Single
 * child elements are looked up with XContainer.Element, so a missing element reaches its model's
 * constructor as null.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Details.v2016;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using Interfaces.CatalogItemDefinitions.Report.Items;
    using Items.Base;
    using IItem = Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

    public class Chart2016 : Item2016Base, IChart
    {
        /// <summary>
        /// With the default Lazy mode, each factory runs at most once, even under concurrent reads.
        /// A factory that throws makes every later read rethrow the same exception.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartAreaType>> m_chartAreas;
        private readonly Lazy<ChartBorderSkinType> m_chartBorderSkin;
        private readonly Lazy<ChartHierarchyType> m_chartCategoryHierarchy;
        private readonly Lazy<IEnumerable<string>> m_chartCustomPaletteColors;
        private readonly Lazy<ChartDataType> m_chartData;
        private readonly Lazy<IEnumerable<ChartLegendType>> m_chartLegends;
        private readonly Lazy<ChartTitleType> m_chartNoDataMessage;
        private readonly Lazy<ChartHierarchyType> m_chartSeriesHierarchy;
        private readonly Lazy<IEnumerable<ChartTitleType>> m_chartTitles;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<PageBreakType> m_pageBreak;

        /// <summary>
        /// Only wires up the Lazy fields and parses nothing yet. Errors from child model
        /// constructors therefore appear on first property access, not when the chart is created.
        /// </summary>
        public Chart2016(Context context, ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        {
            m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
            m_chartSeriesHierarchy = new Lazy<ChartHierarchyType>(GetChartSeriesHierarchy);
            m_chartCategoryHierarchy = new Lazy<ChartHierarchyType>(GetChartCategoryHierarchy);
            m_chartData = new Lazy<ChartDataType>(GetChartData);
            m_chartBorderSkin = new Lazy<ChartBorderSkinType>(GetChartBorderSkin);
            m_chartNoDataMessage = new Lazy<ChartTitleType>(GetChartNoDataMessage);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_chartAreas = new Lazy<IEnumerable<ChartAreaType>>(GetChartAreas);
            m_chartLegends = new Lazy<IEnumerable<ChartLegendType>>(GetChartLegends);
            m_chartTitles = new Lazy<IEnumerable<ChartTitleType>>(GetChartTitles);
            m_chartCustomPaletteColors = new Lazy<IEnumerable<string>>(GetChartCustomPaletteColors);
        }

        /// <summary>
        /// Each model property forces its Lazy, so callers get one shared instance per chart.
        /// </summary>
        public IEnumerable<ChartAreaType> ChartAreas => m_chartAreas.Value;

        public ChartBorderSkinType ChartBorderSkin => m_chartBorderSkin.Value;

        public ChartHierarchyType ChartCategoryHierarchy => m_chartCategoryHierarchy.Value;

        public IEnumerable<string> ChartCustomPaletteColors => m_chartCustomPaletteColors.Value;

        public ChartDataType ChartData => m_chartData.Value;

        public IEnumerable<ChartLegendType> ChartLegends => m_chartLegends.Value;

        public ChartTitleType ChartNoDataMessage => m_chartNoDataMessage.Value;

        public ChartHierarchyType ChartSeriesHierarchy => m_chartSeriesHierarchy.Value;

        public IEnumerable<ChartTitleType>
            ChartTitles => m_chartTitles.Value;

        /// <summary>
        /// These string properties are computed on every read by combining DefinitionNamespace with
        /// the local name and querying Definition afresh. Nothing is cached.
        /// </summary>
        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public string DynamicHeight => Definition.ElementValueRawSafe(DefinitionNamespace + "DynamicHeight");

        public string DynamicWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "DynamicWidth");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        public PageBreakType PageBreak => m_pageBreak.Value;

        public string PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName");

        public string Palette => Definition.ElementValueRawSafe(DefinitionNamespace + "Palette");

        public string PaletteHatchBehavior => Definition.ElementValueRawSafe(DefinitionNamespace + "PaletteHatchBehavior");

        private IEnumerable<ChartAreaType> GetChartAreas()
        {
            // Takes the wrapping collection name, then the repeated child name, with a lambda that
            // wraps each child element as a ChartAreaType sharing this chart's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartAreas", DefinitionNamespace + "ChartArea", x => new ChartAreaType(Context, Host, x));
        }

        private ChartBorderSkinType GetChartBorderSkin()
        {
            // XContainer.Element returns null when there is no ChartBorderSkin child. In that case
            // null is what the constructor receives, and the Lazy caches whatever it builds from
            // that.
            var definition = Definition.Element(DefinitionNamespace + "ChartBorderSkin");

            return new ChartBorderSkinType(Context, Host, definition);
        }

        private ChartHierarchyType GetChartCategoryHierarchy()
        {
            // Category and series hierarchies use the same ChartHierarchyType model and differ
            // only in the element name.
            var definition = Definition.Element(DefinitionNamespace + "ChartCategoryHierarchy");

            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<string> GetChartCustomPaletteColors()
        {
            // Custom palette colours come back as raw strings and are not wrapped in a model type.
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "ChartCustomPaletteColors", DefinitionNamespace + "ChartCustomPaletteColor");
        }

        private ChartDataType GetChartData()
        {
            // A chart without a ChartData child passes null here, because Element returns null for
            // a missing name.
            var definition = Definition.Element(DefinitionNamespace + "ChartData");

            return new ChartDataType(Context, Host, definition);
        }

        private IEnumerable<ChartLegendType> GetChartLegends()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartLegends", DefinitionNamespace + "ChartLegend", x => new ChartLegendType(Context, Host, x));
        }

        private ChartTitleType GetChartNoDataMessage()
        {
            // The no-data message reuses ChartTitleType, the model also used for the chart's
            // titles.
            var definition = Definition.Element(DefinitionNamespace + "ChartNoDataMessage");

            return new ChartTitleType(Context, Host, definition);
        }

        private ChartHierarchyType GetChartSeriesHierarchy()
        {
            var definition = Definition.Element(DefinitionNamespace + "ChartSeriesHierarchy");

            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<ChartTitleType> GetChartTitles()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartTitles", DefinitionNamespace + "ChartTitle", x => new ChartTitleType(Context, Host, x));
        }

        private IEnumerable<FilterType> GetFilters()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            // As with the other single children, a missing PageBreak element yields null for the
            // PageBreakType constructor.
            var definition = Definition.Element(DefinitionNamespace + "PageBreak");

            return new PageBreakType(Context, Host, definition);
        }
    }
}
