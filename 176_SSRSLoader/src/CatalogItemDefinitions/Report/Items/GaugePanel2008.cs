/*
 * Wraps a gauge panel element of a report definition as a read-only model. Simple settings are
 * read as strings straight from the XML on each access, while nested parts are turned into typed
 * model objects. Each nested part is backed by a Lazy field whose factory is one of the private
 * Get methods. No child model is built until its property is first read, and that model is then
 * reused for the life of the object. Every child model receives this panel's Context and Host plus
 * its own XML element.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Abstract, so only derived types are created; it joins the element access inherited from
    /// Item2008Base with the members required by IGaugePanel.
    /// </summary>
    public abstract class GaugePanel2008 : Item2008Base, IGaugePanel
    {
        #region M E M B E R S

        /// <summary>
        /// Single-object parts: each holds the result of one Get method, computed once on first
        /// access.
        /// </summary>
        private readonly System.Lazy<PageBreakType> m_pageBreak;
        private readonly System.Lazy<BackFrameType> m_backFrame;
        private readonly System.Lazy<TopImageType> m_topImage;
        private readonly System.Lazy<GaugeMemberType> m_gaugeMember;
        /// <summary>
        /// Collection parts: each caches the sequence returned by one ElementModelsSafe call.
        /// </summary>
        private readonly System.Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;
        private readonly System.Lazy<IEnumerable<FilterType>> m_filters;
        private readonly System.Lazy<IEnumerable<RadialGaugeType>> m_radialGauges;
        private readonly System.Lazy<IEnumerable<LinearGaugeType>> m_linearGauges;
        private readonly System.Lazy<IEnumerable<NumericIndicatorType>> m_numericIndicators;
        private readonly System.Lazy<IEnumerable<StateIndicatorType>> m_stateIndicators;
        private readonly System.Lazy<IEnumerable<GaugeImageType>> m_gaugeImages;
        private readonly System.Lazy<IEnumerable<GaugeLabelType>> m_gaugeLabels;

        #endregion M E M B E R S

        #region C O N S T R U C T O R

        /// <summary>
        /// The constructor only wires up factories and reads no XML, so the cost of building child
        /// models and any failure while doing so are deferred to the first property access.
        /// </summary>
        public GaugePanel2008(Context context, ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        {
            // A Lazy created with only a factory delegate is thread-safe, so concurrent first
            // reads still run each Get method once; if a factory throws, that exception is cached
            // and rethrown on every later read.
            m_pageBreak = new System.Lazy<PageBreakType>(GetPageBreak);
            m_backFrame = new System.Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new System.Lazy<TopImageType>(GetTopImage);
            m_gaugeMember = new System.Lazy<GaugeMemberType>(GetGaugeMember);
            m_sortExpressions = new System.Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_filters = new System.Lazy<IEnumerable<FilterType>>(GetFilters);
            m_radialGauges = new System.Lazy<IEnumerable<RadialGaugeType>>(GetRadialGauges);
            m_linearGauges = new System.Lazy<IEnumerable<LinearGaugeType>>(GetLinearGauges);
            m_numericIndicators = new System.Lazy<IEnumerable<NumericIndicatorType>>(GetNumericIndicators);
            m_stateIndicators = new System.Lazy<IEnumerable<StateIndicatorType>>(GetStateIndicators);
            m_gaugeImages = new System.Lazy<IEnumerable<GaugeImageType>>(GetGaugeImages);
            m_gaugeLabels = new System.Lazy<IEnumerable<GaugeLabelType>>(GetGaugeLabels);
        }

        #endregion C O N S T R U C T O R

        #region P R O P E R T I E S

        /// <summary>
        /// Unlike the Lazy-backed members, the string properties are not cached: each read looks
        /// the element up again in Definition and returns whatever ElementValueRawSafe yields, so
        /// callers get a string and must parse any numeric or boolean meaning themselves.
        /// </summary>
        public string AntiAliasing => Definition.ElementValueRawSafe(DefinitionNamespace + "AntiAliasing");

        public string AutoLayout => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoLayout");

        /// <summary>
        /// Reading Value runs GetBackFrame the first time and returns that same instance on every
        /// later read.
        /// </summary>
        public BackFrameType BackFrame => m_backFrame.Value;

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        /// <summary>
        /// Collection properties return the cached sequence object, so repeated reads give the same
        /// reference.
        /// </summary>
        public IEnumerable<FilterType> Filters => m_filters.Value;

        public IEnumerable<GaugeImageType> GaugeImages => m_gaugeImages.Value;

        public IEnumerable<GaugeLabelType> GaugeLabels => m_gaugeLabels.Value;

        public GaugeMemberType GaugeMember => m_gaugeMember.Value;

        public IEnumerable<LinearGaugeType> LinearGauges => m_linearGauges.Value;

        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        public IEnumerable<NumericIndicatorType> NumericIndicators => m_numericIndicators.Value;

        public PageBreakType PageBreak => m_pageBreak.Value;

        public IEnumerable<RadialGaugeType> RadialGauges => m_radialGauges.Value;

        public string ShadowIntensity => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowIntensity");

        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;

        public IEnumerable<StateIndicatorType> StateIndicators => m_stateIndicators.Value;

        public string TextAntiAliasingQuality => Definition.ElementValueRawSafe(DefinitionNamespace + "TextAntiAliasingQuality");

        public TopImageType TopImage => m_topImage.Value;

        #endregion P R O P E R T I E S

        #region M E T H O D S

        /// <summary>
        /// Looks up the BackFrame child and passes the result straight to the model constructor
        /// with no check here, so how an absent element is handled rests with ElementSafe and
        /// BackFrameType; GetGaugeMember, GetPageBreak and GetTopImage follow the same pattern.
        /// </summary>
        private BackFrameType GetBackFrame()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "BackFrame");

            return new BackFrameType(Context, Host, definition);
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // Takes the container name and the child name, here Filters and Filter, plus a factory
            // that wraps each matched element in a FilterType sharing this panel's Context and
            // Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter",
                x =>
                    new FilterType(Context, Host, x));
        }

        private IEnumerable<GaugeImageType> GetGaugeImages()
        {
            // Same container-and-child pattern, with GaugeImages holding GaugeImage elements.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeImages", DefinitionNamespace + "GaugeImage",
                x =>
                    new GaugeImageType(Context, Host, x));
        }

        private IEnumerable<GaugeLabelType> GetGaugeLabels()
        {
            // GaugeLabels holding GaugeLabel elements, each wrapped as a GaugeLabelType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeLabels", DefinitionNamespace + "GaugeLabel",
                x =>
                    new GaugeLabelType(Context, Host, x));
        }

        private GaugeMemberType GetGaugeMember()
        {
            // Single child element, so the result is one model rather than a sequence.
            var definition = Definition.ElementSafe(DefinitionNamespace + "GaugeMember");

            return new GaugeMemberType(Context, Host, definition);
        }

        private IEnumerable<LinearGaugeType> GetLinearGauges()
        {
            // LinearGauges is read separately from RadialGauges, so neither list depends on the
            // other and a panel can expose both kinds.
            return Definition.ElementModelsSafe(DefinitionNamespace + "LinearGauges", DefinitionNamespace + "LinearGauge",
                x =>
                    new LinearGaugeType(Context, Host, x));
        }

        private IEnumerable<NumericIndicatorType> GetNumericIndicators()
        {
            // NumericIndicators holding NumericIndicator elements.
            return Definition.ElementModelsSafe(DefinitionNamespace + "NumericIndicators", DefinitionNamespace + "NumericIndicator",
                x =>
                    new NumericIndicatorType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            // Same single-element pattern as GetBackFrame, applied to PageBreak.
            var definition = Definition.ElementSafe(DefinitionNamespace + "PageBreak");

            return new PageBreakType(Context, Host, definition);
        }

        private IEnumerable<RadialGaugeType> GetRadialGauges()
        {
            // RadialGauges holding RadialGauge elements, each wrapped as a RadialGaugeType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "RadialGauges", DefinitionNamespace + "RadialGauge",
                x =>
                    new RadialGaugeType(Context, Host, x));
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            // SortExpressions holding SortExpression elements, each wrapped as a
            // SortExpressionType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "SortExpressions", DefinitionNamespace + "SortExpression",
                x =>
                    new SortExpressionType(Context, Host, x));
        }

        private IEnumerable<StateIndicatorType> GetStateIndicators()
        {
            // StateIndicators holding StateIndicator elements, each wrapped as a
            // StateIndicatorType.
            return Definition.ElementModelsSafe(DefinitionNamespace + "StateIndicators", DefinitionNamespace + "StateIndicator",
                x =>
                    new StateIndicatorType(Context, Host, x));
        }

        private TopImageType GetTopImage()
        {
            // Same single-element pattern, applied to TopImage.
            var definition = Definition.ElementSafe(DefinitionNamespace + "TopImage");

            return new TopImageType(Context, Host, definition);
        }

        #endregion M E T H O D S
    }
}
