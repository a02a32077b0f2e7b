using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Represents the report-specific model for GaugePanel from the SSRS 2010 RDL.
    /// This class provides access to the gauge-related properties, filters, and collections for definition parsing.
    /// </summary>
    public abstract class GaugePanel2010 : Item2010Base, IGaugePanel
    {
        #region members

        /// <summary>
        /// Lazy-loaded <see cref="BackFrameType"/> instance, representing the BackFrame property.
        /// </summary>
        private readonly Lazy<BackFrameType> m_backFrame;

        /// <summary>
        /// Lazy-loaded collection of <see cref="FilterType"/>, representing the Filters property.
        /// </summary>
        private readonly Lazy<IEnumerable<FilterType>> m_filters;

        /// <summary>
        /// Lazy-loaded collection of <see cref="GaugeImageType"/>, representing the GaugeImages property.
        /// </summary>
        private readonly Lazy<IEnumerable<GaugeImageType>> m_gaugeImages;

        /// <summary>
        /// Lazy-loaded collection of <see cref="GaugeLabelType"/>, representing the GaugeLabels property.
        /// </summary>
        private readonly Lazy<IEnumerable<GaugeLabelType>> m_gaugeLabels;

        /// <summary>
        /// Lazy-loaded <see cref="GaugeMemberType"/> instance, representing the GaugeMember property.
        /// </summary>
        private readonly Lazy<GaugeMemberType> m_gaugeMember;

        /// <summary>
        /// Lazy-loaded collection of <see cref="LinearGaugeType"/>, representing the LinearGauges property.
        /// </summary>
        private readonly Lazy<IEnumerable<LinearGaugeType>> m_linearGauges;

        /// <summary>
        /// Lazy-loaded collection of <see cref="NumericIndicatorType"/>, representing the NumericIndicators property.
        /// </summary>
        private readonly Lazy<IEnumerable<NumericIndicatorType>> m_numericIndicators;

        /// <summary>
        /// Lazy-loaded <see cref="PageBreakType"/> instance, representing the PageBreak property.
        /// </summary>
        private readonly Lazy<PageBreakType> m_pageBreak;

        /// <summary>
        /// Lazy-loaded collection of <see cref="RadialGaugeType"/>, representing the RadialGauges property.
        /// </summary>
        private readonly Lazy<IEnumerable<RadialGaugeType>> m_radialGauges;

        /// <summary>
        /// Lazy-loaded collection of <see cref="StateIndicatorType"/>, representing the StateIndicators property.
        /// </summary>
        private readonly Lazy<IEnumerable<StateIndicatorType>> m_stateIndicators;

        /// <summary>
        /// Lazy-loaded <see cref="TopImageType"/> instance, representing the TopImage property.
        /// </summary>
        private readonly Lazy<TopImageType> m_topImage;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugePanel2010"/> class.
        /// </summary>
        /// <param name="context">The parsing context object.</param>
        /// <param name="host">The catalog item hosting this gauge panel.</param>
        /// <param name="definition">The XML element containing the GaugePanel definition.</param>
        /// <param name="parent">The parent report item owning this instance.</param>
        public GaugePanel2010(
            Context context,
            ICatalogItem host,
            XElement definition,
            IItem parent) : base(context, host, definition, parent)
        {
            // Each accessor is wrapped in a Lazy with the default thread-safe mode, so the XML for
            // a part is read at most once, on the first get of its property, even if several
            // threads ask at the same time. If the factory throws, Lazy caches that exception and
            // every later get rethrows it, so a bad child element keeps failing on each access
            // until a new instance is built.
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
        /// Gets the AntiAliasing property value as a string.
        /// </summary>
        /// <value>The string value of the AntiAliasing property.</value>
        public string AntiAliasing => Definition.ElementValueRawSafe(DefinitionNamespace + "AntiAliasing")!;

        /// <summary>
        /// Gets the AutoLayout property value as a string.
        /// </summary>
        /// <value>The string value of the AutoLayout property.</value>
        public string AutoLayout => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoLayout")!;

        /// <summary>
        /// Gets the <see cref="BackFrameType"/> instance for the BackFrame property.
        /// </summary>
        /// <value>The <see cref="BackFrameType"/> instance.</value>
        public BackFrameType BackFrame => m_backFrame.Value;

        /// <summary>
        /// Gets the DataSetName property value as a string.
        /// </summary>
        /// <value>The string value of the DataSetName property.</value>
        public string DataSetName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataSetName")!;

        /// <summary>
        /// Gets the collection of <see cref="FilterType"/> objects for the Filters property.
        /// </summary>
        /// <value>A collection of <see cref="FilterType"/> instances.</value>
        public IEnumerable<FilterType> Filters => m_filters.Value;

        /// <summary>
        /// Gets the collection of <see cref="GaugeImageType"/> objects for the GaugeImages property.
        /// </summary>
        /// <value>A collection of <see cref="GaugeImageType"/> instances.</value>
        public IEnumerable<GaugeImageType> GaugeImages => m_gaugeImages.Value;

        /// <summary>
        /// Gets the collection of <see cref="GaugeLabelType"/> objects for the GaugeLabels property.
        /// </summary>
        /// <value>A collection of <see cref="GaugeLabelType"/> instances.</value>
        public IEnumerable<GaugeLabelType> GaugeLabels => m_gaugeLabels.Value;

        /// <summary>
        /// Gets the <see cref="GaugeMemberType"/> instance for the GaugeMember property.
        /// </summary>
        /// <value>The <see cref="GaugeMemberType"/> instance.</value>
        public GaugeMemberType GaugeMember => m_gaugeMember.Value;

        /// <summary>
        /// Gets the collection of <see cref="LinearGaugeType"/> objects for the LinearGauges property.
        /// </summary>
        /// <value>A collection of <see cref="LinearGaugeType"/> instances.</value>
        public IEnumerable<LinearGaugeType> LinearGauges => m_linearGauges.Value;

        /// <summary>
        /// Gets the NoRowsMessage property value as a string.
        /// </summary>
        /// <value>The string value of the NoRowsMessage property.</value>
        public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage")!;

        /// <summary>
        /// Gets the collection of <see cref="NumericIndicatorType"/> objects for the NumericIndicators property.
        /// </summary>
        /// <value>A collection of <see cref="NumericIndicatorType"/> instances.</value>
        public IEnumerable<NumericIndicatorType> NumericIndicators => m_numericIndicators.Value;

        /// <summary>
        /// Gets the <see cref="PageBreakType"/> instance for the PageBreak property.
        /// </summary>
        /// <value>The <see cref="PageBreakType"/> instance.</value>
        public PageBreakType PageBreak => m_pageBreak.Value;

        /// <summary>
        /// Gets the PageName property value as a string.
        /// </summary>
        /// <value>The string value of the PageName property.</value>
        public string PageName => Definition.ElementValueRawSafe(DefinitionNamespace + "PageName")!;

        /// <summary>
        /// Gets the collection of <see cref="RadialGaugeType"/> objects for the RadialGauges property.
        /// </summary>
        /// <value>A collection of <see cref="RadialGaugeType"/> instances.</value>
        public IEnumerable<RadialGaugeType> RadialGauges => m_radialGauges.Value;

        /// <summary>
        /// Gets the ShadowIntensity property value as a string.
        /// </summary>
        /// <value>The string value of the ShadowIntensity property.</value>
        public string ShadowIntensity => Definition.ElementValueRawSafe(DefinitionNamespace + "ShadowIntensity")!;

        /// <summary>
        /// Gets the collection of <see cref="StateIndicatorType"/> objects for the StateIndicators property.
        /// </summary>
        /// <value>A collection of <see cref="StateIndicatorType"/> instances.</value>
        public IEnumerable<StateIndicatorType> StateIndicators => m_stateIndicators.Value;

        /// <summary>
        /// Gets the TextAntiAliasingQuality property value as a string.
        /// </summary>
        /// <value>The string value of the TextAntiAliasingQuality property.</value>
        public string TextAntiAliasingQuality => Definition.ElementValueRawSafe(DefinitionNamespace + "TextAntiAliasingQuality")!;

        /// <summary>
        /// Gets the <see cref="TopImageType"/> instance for the TopImage property.
        /// </summary>
        /// <value>The <see cref="TopImageType"/> instance.</value>
        public TopImageType TopImage => m_topImage.Value;

        /// <summary>
        /// Gets the BackFrame property value as a <see cref="BackFrameType"/> instance.
        /// </summary>
        /// <returns>A <see cref="BackFrameType"/> instance.</returns>
        private BackFrameType GetBackFrame()
        {
            // ElementSafe may return null when the BackFrame element is absent; the null-forgiving
            // operator only quiets the compiler and does not stop null from reaching the
            // BackFrameType constructor. So a panel without a BackFrame still produces a
            // BackFrameType object, and that object's own handling of a null element decides what
            // its properties return.
            var value = Definition.ElementSafe(DefinitionNamespace + "BackFrame");
            return new BackFrameType(Context, Host, value!);
        }

        /// <summary>
        /// Gets the Filters property value as a collection of <see cref="FilterType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="FilterType"/> instances.</returns>
        private IEnumerable<FilterType> GetFilters()
        {
            // The Filters wrapper element and the Filter child element are given as a pair, so
            // only Filter elements nested under Filters are turned into FilterType models. Each
            // model gets the same Context and Host as this panel, so it resolves names and
            // namespaces the way this panel does.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "Filters",
                DefinitionNamespace + "Filter",
                x => new FilterType(Context, Host, x));
        }

        /// <summary>
        /// Gets the GaugeImages property value as a collection of <see cref="GaugeImageType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="GaugeImageType"/> instances.</returns>
        private IEnumerable<GaugeImageType> GetGaugeImages()
        {
            // Only GaugeImage elements inside the GaugeImages wrapper become models, in the order
            // ElementModelsSafe yields them; the result is cached by the Lazy, so later reads see
            // the same collection.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "GaugeImages",
                DefinitionNamespace + "GaugeImage",
                x => new GaugeImageType(Context, Host, x));
        }

        /// <summary>
        /// Gets the GaugeLabels property value as a collection of <see cref="GaugeLabelType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="GaugeLabelType"/> instances.</returns>
        private IEnumerable<GaugeLabelType> GetGaugeLabels()
        {
            // GaugeLabel children of GaugeLabels become GaugeLabelType models; like the other
            // collection getters this runs only once per panel because the Lazy keeps the result.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "GaugeLabels",
                DefinitionNamespace + "GaugeLabel",
                x => new GaugeLabelType(Context, Host, x));
        }

        /// <summary>
        /// Gets the GaugeMember property value as a <see cref="GaugeMemberType"/> instance.
        /// </summary>
        /// <returns>A <see cref="GaugeMemberType"/> instance.</returns>
        private GaugeMemberType GetGaugeMember()
        {
            // As with BackFrame, a missing GaugeMember element still yields a GaugeMemberType,
            // built around whatever ElementSafe returns, so callers never get null from the
            // GaugeMember property itself.
            var value = Definition.ElementSafe(DefinitionNamespace + "GaugeMember");
            return new GaugeMemberType(Context, Host, value!);
        }

        /// <summary>
        /// Gets the LinearGauges property value as a collection of <see cref="LinearGaugeType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="LinearGaugeType"/> instances.</returns>
        private IEnumerable<LinearGaugeType> GetLinearGauges()
        {
            // LinearGauge children of LinearGauges become LinearGaugeType models; radial and
            // linear gauges are read from separate wrapper elements, so each property lists only
            // its own kind.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "LinearGauges",
                DefinitionNamespace + "LinearGauge",
                x => new LinearGaugeType(Context, Host, x));
        }

        /// <summary>
        /// Gets the NumericIndicators property value as a collection of <see cref="NumericIndicatorType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="NumericIndicatorType"/> instances.</returns>
        private IEnumerable<NumericIndicatorType> GetNumericIndicators()
        {
            // NumericIndicator children of NumericIndicators become NumericIndicatorType models,
            // read once and then cached.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "NumericIndicators",
                DefinitionNamespace + "NumericIndicator",
                x => new NumericIndicatorType(Context, Host, x));
        }

        /// <summary>
        /// Gets the PageBreak property value as a <see cref="PageBreakType"/> instance.
        /// </summary>
        /// <returns>A <see cref="PageBreakType"/> instance.</returns>
        private PageBreakType GetPageBreak()
        {
            // PageBreak is wrapped the same way as the other single parts: an absent element still
            // gives a PageBreakType instance rather than null.
            var value = Definition.ElementSafe(DefinitionNamespace + "PageBreak");
            return new PageBreakType(Context, Host, value!);
        }

        /// <summary>
        /// Gets the RadialGauges property value as a collection of <see cref="RadialGaugeType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="RadialGaugeType"/> instances.</returns>
        private IEnumerable<RadialGaugeType> GetRadialGauges()
        {
            // RadialGauge children of RadialGauges become RadialGaugeType models, built with this
            // panel's Context and Host.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "RadialGauges",
                DefinitionNamespace + "RadialGauge",
                x => new RadialGaugeType(Context, Host, x));
        }

        /// <summary>
        /// Gets the StateIndicators property value as a collection of <see cref="StateIndicatorType"/> instances.
        /// </summary>
        /// <returns>A collection of <see cref="StateIndicatorType"/> instances.</returns>
        private IEnumerable<StateIndicatorType> GetStateIndicators()
        {
            // StateIndicator children of StateIndicators become StateIndicatorType models; numeric
            // and state indicators come from separate wrappers and are never merged.
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "StateIndicators",
                DefinitionNamespace + "StateIndicator",
                x => new StateIndicatorType(Context, Host, x));
        }

        /// <summary>
        /// Gets the TopImage property value as a <see cref="TopImageType"/> instance.
        /// </summary>
        /// <returns>A <see cref="TopImageType"/> instance.</returns>
        private TopImageType GetTopImage()
        {
            // An absent TopImage element still yields a TopImageType instance, so the TopImage
            // property never returns null.
            var value = Definition.ElementSafe(DefinitionNamespace + "TopImage");
            return new TopImageType(Context, Host, value!);
        }
    }
}
