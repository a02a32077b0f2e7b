/*
 * Exposes a chart element from a report definition as a typed model over its XML, using the 2010
 * item base and the v2010 detail types. The complex parts are areas, border skin, hierarchies,
 * data, legends, titles, the no-data message, filters and the page break. Each is built by its
 * private Get method, which a Lazy field set up in the constructor runs the first time its
 * property is read. Simple text settings are read straight from the XML on every access. Each
 * child model is given this chart's Context and Host, so they share whatever state those objects
 * carry.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using Details.v2010;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using Interfaces.CatalogItemDefinitions.Report.Items;
    using Items.Base;
    using IItem = Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

    public class Chart2010 : Item2010Base, IChart
    {
        /// <summary>
        /// Under the default Lazy mode, each factory below runs at most once, even across threads,
        /// and later reads return the cached object. If a factory throws, every later read rethrows
        /// that same exception.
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
        /// Only creates the Lazy wrappers and builds no child model here. Any work or exception in
        /// a child model's constructor therefore happens on the first read of its property. The
        /// order of these assignments does not matter because none of the factories run yet.
        /// </summary>
        public Chart2010(Context context, ICatalogItem host, XElement definition, IItem parent)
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
        /// Reading any of these properties forces its Lazy, so repeated reads hand back the same
        /// instance rather than a fresh model.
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
        /// String settings are not cached. Each read builds the qualified name (XNamespace plus
        /// string gives an XName) and queries Definition again, so it reflects the element's
        /// current content.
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
            // The first name is the wrapping collection element and the second is the repeated
            // child. The lambda turns each child element into a ChartAreaType bound to this
            // chart's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartAreas", DefinitionNamespace + "ChartArea", x => new ChartAreaType(Context, Host, x));
        }

        private ChartBorderSkinType GetChartBorderSkin()
        {
            // Whatever ElementSafe returns is passed on unchanged, so the ChartBorderSkinType
            // constructor receives exactly that value.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartBorderSkin");
            return new ChartBorderSkinType(Context, Host, definition);
        }

        private ChartHierarchyType GetChartCategoryHierarchy()
        {
            // The category and series hierarchies share the ChartHierarchyType model and differ
            // only in the element name looked up.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartCategoryHierarchy");
            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<string> GetChartCustomPaletteColors()
        {
            // Palette colours are returned as raw strings rather than wrapped in models.
            return Definition.ElementValuesRawSafe(DefinitionNamespace + "ChartCustomPaletteColors", DefinitionNamespace + "ChartCustomPaletteColor");
        }

        private ChartDataType GetChartData()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartData");
            return new ChartDataType(Context, Host, definition);
        }

        private IEnumerable<ChartLegendType> GetChartLegends()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartLegends", DefinitionNamespace + "ChartLegend", x => new ChartLegendType(Context, Host, x));
        }

        private ChartTitleType GetChartNoDataMessage()
        {
            // The no-data message is modelled with the same ChartTitleType used for the chart's
            // titles.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartNoDataMessage");
            return new ChartTitleType(Context, Host, definition);
        }

        private ChartHierarchyType GetChartSeriesHierarchy()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartSeriesHierarchy");
            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<ChartTitleType> GetChartTitles()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartTitles", DefinitionNamespace + "ChartTitle", x => new ChartTitleType(Context, Host, x));
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // Filters follow the same collection pattern as areas, legends and titles: a wrapping
            // element, a repeated child element and a factory for each child.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter", x => new FilterType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, definition);
        }
    }
}
