/*
 * Exposes the chart element of a 2008-schema report definition as typed properties, reading from
 * the XML element held by the base class. Plain string settings such as Code, Palette or
 * DataSetName are read straight from child elements on every access. Nested structures are wrapped
 * in Lazy fields whose factory methods build model objects the first time a property is read. Each
 * factory passes the shared Context and Host on to the child model, so children work against the
 * same report as the chart. Collections come from a container element and its repeated children,
 * for example ChartAreas holding ChartArea entries.
 */
using System.Collections.Generic;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Report.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Definition, DefinitionNamespace, Context and Host all come from Item2008Base; every member
    /// here is built only from those four.
    /// </summary>
    public class Chart2008 : Item2008Base, Interfaces.CatalogItemDefinitions.Report.Items.IChart
    {
        #region Fields

        /// <summary>
        /// Each Lazy field caches the result of one Get method. With the single-delegate
        /// constructor used here, the factory runs at most once even under concurrent access. The
        /// first result, or any exception it throws, is then kept for the life of the object.
        /// </summary>
        private readonly System.Lazy<IEnumerable<ChartAnnotationType>> m_chartAnnotations;
        private readonly System.Lazy<IEnumerable<ChartAreaType>> m_chartAreas;
        private readonly System.Lazy<ChartBorderSkinType> m_chartBorderSkin;
        private readonly System.Lazy<ChartHierarchyType> m_chartCategoryHierarchy;
        private readonly System.Lazy<IEnumerable<ChartCodeParameterType>> m_chartCodeParameters;
        private readonly System.Lazy<IEnumerable<string>> m_chartCustomPaletteColors;
        private readonly System.Lazy<ChartDataType> m_chartData;
        private readonly System.Lazy<IEnumerable<ChartLegendType>> m_chartLegends;
        private readonly System.Lazy<ChartTitleType> m_chartNoDataMessage;
        private readonly System.Lazy<ChartHierarchyType> m_chartSeriesHierarchy;
        private readonly System.Lazy<IEnumerable<ChartTitleType>> m_chartTitles;
        private readonly System.Lazy<IEnumerable<FilterType>> m_filters;
        private readonly System.Lazy<PageBreakType> m_pageBreak;
        private readonly System.Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor runs first, so Definition and the other inherited members exist
        /// before any factory can be invoked. The assignments below only create Lazy wrappers and
        /// read no XML, so their order has no effect and building a chart does no parsing up front.
        /// </summary>
        public Chart2008(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {

            m_pageBreak = new System.Lazy<PageBreakType>(GetPageBreak);
            m_chartSeriesHierarchy = new System.Lazy<ChartHierarchyType>(GetChartSeriesHierarchy);
            m_chartCategoryHierarchy = new System.Lazy<ChartHierarchyType>(GetChartCategoryHierarchy);
            m_chartData = new System.Lazy<ChartDataType>(GetChartData);
            m_chartBorderSkin = new System.Lazy<ChartBorderSkinType>(GetChartBorderSkin);
            m_chartNoDataMessage = new System.Lazy<ChartTitleType>(GetChartNoDataMessage);
            m_sortExpressions = new System.Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_filters = new System.Lazy<IEnumerable<FilterType>>(GetFilters);
            m_chartAreas = new System.Lazy<IEnumerable<ChartAreaType>>(GetChartAreas);
            m_chartLegends = new System.Lazy<IEnumerable<ChartLegendType>>(GetChartLegends);
            m_chartTitles = new System.Lazy<IEnumerable<ChartTitleType>>(GetChartTitles);
            m_chartCodeParameters = new System.Lazy<IEnumerable<ChartCodeParameterType>>(
                GetChartCodeParameters);
            m_chartAnnotations = new System.Lazy<IEnumerable<ChartAnnotationType>>(GetChartAnnotations);
            m_chartCustomPaletteColors = new System.Lazy<IEnumerable<string>>(GetChartCustomPaletteColors);
        }


        #endregion

        #region Properties

        /// <summary>
        /// The first read runs GetChartAnnotations, and later reads return the same cached sequence
        /// object rather than querying Definition again.
        /// </summary>
        public IEnumerable<ChartAnnotationType> ChartAnnotations => m_chartAnnotations.Value;

        public IEnumerable<ChartAreaType> ChartAreas => m_chartAreas.Value;

        public ChartBorderSkinType ChartBorderSkin => m_chartBorderSkin.Value;

        public ChartHierarchyType ChartCategoryHierarchy => m_chartCategoryHierarchy.Value;

        public IEnumerable<ChartCodeParameterType> ChartCodeParameters => m_chartCodeParameters.Value;

        public IEnumerable<string> ChartCustomPaletteColors => m_chartCustomPaletteColors.Value;

        public ChartDataType ChartData => m_chartData.Value;

        public IEnumerable<ChartLegendType> ChartLegends => m_chartLegends.Value;

        public ChartTitleType ChartNoDataMessage => m_chartNoDataMessage.Value;

        public ChartHierarchyType ChartSeriesHierarchy => m_chartSeriesHierarchy.Value;

        public IEnumerable<ChartTitleType> ChartTitles => m_chartTitles.Value;

        /// <summary>
        /// Unlike the Lazy-backed properties, the string settings are not cached. Each read queries
        /// Definition again and returns the text as ElementValueRawSafe yields it.
        /// </summary>
        public string Code => Definition.ElementValueRawSafe(DefinitionNamespace + "Code");

        public string CodeLanguage => Definition.ElementValueRawSafe(DefinitionNamespace + "CodeLanguage");

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public string DynamicHeight => Definition.ElementValueRawSafe(DefinitionNamespace + "DynamicHeight");

        public string DynamicWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "DynamicWidth");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        /// <summary>
        /// The page break model is built on first read from the PageBreak child, then reused.
        /// </summary>
        public PageBreakType PageBreak => m_pageBreak.Value;

        public string Palette => Definition.ElementValueRawSafe(DefinitionNamespace + "Palette");

        public string PaletteHatchBehavior => Definition.ElementValueRawSafe(DefinitionNamespace + "PaletteHatchBehavior");

        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;

        #endregion

        #region Methods

        /// <summary>
        /// Collection pattern: ElementModelsSafe receives the container name, the repeated item
        /// name and a factory that turns each item element into a model sharing this chart's
        /// Context and Host.
        /// </summary>
        private IEnumerable<ChartAnnotationType> GetChartAnnotations()
        {
            return Definition.ElementModelsSafe<ChartAnnotationType>(
                DefinitionNamespace + "ChartAnnotations",
                DefinitionNamespace + "ChartAnnotation",
                x => new ChartAnnotationType(Context, Host, x));
        }

        private IEnumerable<ChartAreaType> GetChartAreas()
        {
            return Definition.ElementModelsSafe<ChartAreaType>(
                DefinitionNamespace + "ChartAreas",
                DefinitionNamespace + "ChartArea",
                x => new ChartAreaType(Context, Host, x));
        }

        /// <summary>
        /// Single-element pattern: the ChartBorderSkin child is looked up and the result is passed
        /// unchanged to the model constructor. How a missing element is treated is therefore left
        /// to ElementSafe and ChartBorderSkinType.
        /// </summary>
        private ChartBorderSkinType GetChartBorderSkin()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "ChartBorderSkin");
            return new ChartBorderSkinType(Context, Host, definition);
        }

        /// <summary>
        /// The category and series hierarchies share ChartHierarchyType and differ only in the
        /// element name they read. Swapping the two names would silently exchange the
        /// ChartCategoryHierarchy and ChartSeriesHierarchy properties.
        /// </summary>
        private ChartHierarchyType GetChartCategoryHierarchy()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "ChartCategoryHierarchy");
            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<ChartCodeParameterType> GetChartCodeParameters()
        {
            return Definition.ElementModelsSafe<ChartCodeParameterType>(
                DefinitionNamespace + "ChartCodeParameters",
                DefinitionNamespace + "ChartCodeParameter",
                x => new ChartCodeParameterType(Context, Host, x));
        }

        /// <summary>
        /// Unlike the other collections, palette colours come back as plain strings, one per
        /// ChartCustomPaletteColor child, rather than wrapped in a model type.
        /// </summary>
        private IEnumerable<string> GetChartCustomPaletteColors()
        {
            return Definition.ElementValuesRawSafe(
                DefinitionNamespace + "ChartCustomPaletteColors",
                DefinitionNamespace + "ChartCustomPaletteColor");
        }

        /// <summary>
        /// ChartData is looked up as a single child and handed to ChartDataType with the same
        /// Context and Host as the chart.
        /// </summary>
        private ChartDataType GetChartData()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "ChartData");
            return new ChartDataType(Context, Host, definition);
        }

        private IEnumerable<ChartLegendType> GetChartLegends()
        {
            return Definition.ElementModelsSafe<ChartLegendType>(
                DefinitionNamespace + "ChartLegends",
                DefinitionNamespace + "ChartLegend",
                x => new ChartLegendType(Context, Host, x));
        }

        /// <summary>
        /// The no-data message reuses ChartTitleType, the same model as the entries of ChartTitles,
        /// but it is read from its own ChartNoDataMessage element rather than from the ChartTitles
        /// container.
        /// </summary>
        private ChartTitleType GetChartNoDataMessage()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "ChartNoDataMessage");
            return new ChartTitleType(Context, Host, definition);
        }

        /// <summary>
        /// Same construction as the category hierarchy above, reading the ChartSeriesHierarchy
        /// element instead.
        /// </summary>
        private ChartHierarchyType GetChartSeriesHierarchy()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "ChartSeriesHierarchy");
            return new ChartHierarchyType(Context, Host, definition);
        }

        private IEnumerable<ChartTitleType> GetChartTitles()
        {
            return Definition.ElementModelsSafe<ChartTitleType>(
                DefinitionNamespace + "ChartTitles",
                DefinitionNamespace + "ChartTitle",
                x => new ChartTitleType(Context, Host, x));
        }

        /// <summary>
        /// Filters follow the container-and-item layout, a Filters element holding Filter children,
        /// with each one wrapped in FilterType.
        /// </summary>
        private IEnumerable<FilterType> GetFilters()
        {
            return Definition.ElementModelsSafe<FilterType>(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        /// <summary>
        /// The PageBreak child is passed to PageBreakType exactly as ElementSafe returns it, so any
        /// default for an absent page break comes from that type.
        /// </summary>
        private PageBreakType GetPageBreak()
        {
            XElement definition = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, definition);
        }

        /// <summary>
        /// Sort expressions use the same layout, a SortExpressions container with SortExpression
        /// children. The sequence handed out is whatever ElementModelsSafe returns, cached by the
        /// Lazy field.
        /// </summary>
        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe<SortExpressionType>(
                DefinitionNamespace + "SortExpressions",
                DefinitionNamespace + "SortExpression",
                x => new SortExpressionType(Context, Host, x));
        }

        #endregion
    }
}
