/*
 * Presents a gauge panel report item from its XML definition as typed properties. Plain settings
 * such as AntiAliasing or DataSetName are read from the definition as raw text on every access.
 * Nested sections (back frame, gauge member, page break, top image) and repeated children (gauges,
 * indicators, images, labels, filters) are built into model objects only when first requested. The
 * constructor only registers one factory method per section with a Lazy<T>, so no child XML is
 * examined until a property is read, and every model gets this item's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Declared abstract, so it is created only through a subclass; Indicator2016 is one, and it
    /// adds nothing beyond passing its constructor arguments here.
    /// </summary>
    public abstract class GaugePanel2016 : Item2016Base, IGaugePanel
    {
        /// <summary>
        /// Each Lazy field holds one parsed section or list. With the default Lazy&lt;T&gt; mode, a
        /// factory runs at most once even under concurrent access, and later reads return the same
        /// instance, or the same exception if the factory threw.
        /// </summary>
        private readonly Lazy<BackFrameType> m_backFrame;
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        private readonly Lazy<IEnumerable<GaugeImageType>> m_gaugeImages;
        private readonly Lazy<IEnumerable<GaugeLabelType>> m_gaugeLabels;
        private readonly Lazy<GaugeMemberType> m_gaugeMember;
        private readonly Lazy<IEnumerable<LinearGaugeType>> m_linearGauges;
        private readonly Lazy<IEnumerable<NumericIndicatorType>> m_numericIndicators;
        private readonly Lazy<PageBreakType> m_pageBreak;
        private readonly Lazy<IEnumerable<RadialGaugeType>> m_radialGauges;
        private readonly Lazy<IEnumerable<StateIndicatorType>> m_stateIndicators;
        private readonly Lazy<TopImageType> m_topImage;

        public GaugePanel2016(Context context, ICatalogItem host, XElement definition, IItem parent) :
            base(context, host, definition, parent)
        {
            // Only factory delegates are stored here, so the order of these assignments has no
            // effect, and a malformed child section shows up only when its property is first read.
            m_pageBreak = new Lazy<PageBreakType>(GetPageBreak);
            m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new Lazy<TopImageType>(GetTopImage);
            m_gaugeMember = new Lazy<GaugeMemberType>(GetGaugeMember);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_radialGauges = new Lazy<IEnumerable<RadialGaugeType>>(GetRadialGauges);
            m_linearGauges = new Lazy<IEnumerable<LinearGaugeType>>(GetLinearGauges);
            m_numericIndicators = new Lazy<IEnumerable<NumericIndicatorType>>(GetNumericIndicators);
            m_stateIndicators = new Lazy<IEnumerable<StateIndicatorType>>(GetStateIndicators);
            m_gaugeImages = new Lazy<IEnumerable<GaugeImageType>>(GetGaugeImages);
            m_gaugeLabels = new Lazy<IEnumerable<GaugeLabelType>>(GetGaugeLabels);
        }

        /// <summary>
        /// Scalar settings are not cached: each read looks up the element again and returns its
        /// text unconverted, so interpreting the value is left to the caller.
        /// </summary>
        public string AntiAliasing => Definition.ElementValueRawSafe(DefinitionNamespace + "AntiAliasing");

        public string AutoLayout => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoLayout");

        /// <summary>
        /// The first access runs GetBackFrame; later accesses return the same BackFrameType
        /// instance.
        /// </summary>
        public BackFrameType BackFrame => m_backFrame.Value;

        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName");

        public IEnumerable<FilterType> Filters => m_filters.Value;

        public IEnumerable<GaugeImageType> GaugeImages => m_gaugeImages.Value;

        public IEnumerable<GaugeLabelType> GaugeLabels => m_gaugeLabels.Value;

        public GaugeMemberType GaugeMember => m_gaugeMember.Value;

        public IEnumerable<LinearGaugeType> LinearGauges => m_linearGauges.Value;

        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

        public IEnumerable<NumericIndicatorType> NumericIndicators => m_numericIndicators.Value;

        public PageBreakType PageBreak => m_pageBreak.Value;

        public string PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName");

        public IEnumerable<RadialGaugeType> RadialGauges => m_radialGauges.Value;

        public string ShadowIntensity => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowIntensity");

        public IEnumerable<StateIndicatorType> StateIndicators => m_stateIndicators.Value;

        public string TextAntiAliasingQuality => Definition.ElementValueRawSafe(DefinitionNamespace + "TextAntiAliasingQuality");

        public TopImageType TopImage => m_topImage.Value;

        private BackFrameType GetBackFrame()
        {
            // The lookup result goes to the model unchanged, so BackFrameType decides what happens
            // when the report has no BackFrame element.
            var backFrameTypeElement = Definition.Element(DefinitionNamespace + "BackFrame");
            return new BackFrameType(Context, Host, backFrameTypeElement);
        }

        private IEnumerable<FilterType> GetFilters()
        {
            // The first name identifies the wrapping Filters element and the second each Filter
            // entry inside it; the lambda wraps each entry element in a FilterType bound to this
            // item's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Filters", DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        private IEnumerable<GaugeImageType> GetGaugeImages()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeImages", DefinitionNamespace + "GaugeImage", x => new GaugeImageType(Context, Host, x));
        }

        private IEnumerable<GaugeLabelType> GetGaugeLabels()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeLabels", DefinitionNamespace + "GaugeLabel", x => new GaugeLabelType(Context, Host, x));
        }

        private GaugeMemberType GetGaugeMember()
        {
            // As in the other single-section getters, the element found here is wrapped without
            // checks, and m_gaugeMember caches the result.
            var gaugeMemberTypeElement = Definition.Element(DefinitionNamespace + "GaugeMember");
            return new GaugeMemberType(Context, Host, gaugeMemberTypeElement);
        }

        private IEnumerable<LinearGaugeType> GetLinearGauges()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "LinearGauges", DefinitionNamespace + "LinearGauge", x => new LinearGaugeType(Context, Host, x));
        }

        private IEnumerable<NumericIndicatorType> GetNumericIndicators()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "NumericIndicators", DefinitionNamespace + "NumericIndicator", x => new NumericIndicatorType(Context, Host, x));
        }

        private PageBreakType GetPageBreak()
        {
            var pageBreakTypeElement = Definition.Element(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, pageBreakTypeElement);
        }

        private IEnumerable<RadialGaugeType> GetRadialGauges()
        {
            // Radial, linear, numeric and state gauges are kept in separate lists, each read from
            // its own container element, so their order relative to one another is not kept.
            return Definition.ElementModelsSafe(DefinitionNamespace + "RadialGauges", DefinitionNamespace + "RadialGauge", x => new RadialGaugeType(Context, Host, x));
        }

        private IEnumerable<StateIndicatorType> GetStateIndicators()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "StateIndicators", DefinitionNamespace + "StateIndicator", x => new StateIndicatorType(Context, Host, x));
        }

        private TopImageType GetTopImage()
        {
            // Follows the same pattern as GetBackFrame: a direct child lookup, then a model built
            // with the shared Context and Host.
            var topImageTypeElement = Definition.Element(DefinitionNamespace + "TopImage");
            return new TopImageType(Context, Host, topImageTypeElement);
        }
    }
}
