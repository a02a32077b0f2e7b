/*
 * Exposes the child elements of one report-definition XML element as properties. Scalar values
 * such as widths, colours and placement are read from Definition as strings each time they are
 * read. ActionInfo, Style, StartValue and EndValue are wrapped in child definition objects that
 * are built once, on first access, through Lazy fields. Each child is built from the same-named
 * element in DefinitionNamespace and is handed this object's Context and Host, so every wrapper in
 * the tree shares them. No value is converted here; every scalar property returns a string.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ScaleRangeType : XmlDefinitionBase
    {
        #region Members
        /// <summary>
        /// Each Lazy runs its Get method on the first read of the matching property and then keeps
        /// the result. Repeated reads return the same child instance, and under the default Lazy
        /// mode only one thread runs the factory.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<GaugeInputValueType> m_endValue;
        private readonly Lazy<GaugeInputValueType> m_startValue;
        private readonly Lazy<StyleType> m_style;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Only the Lazy fields are set up here, and no child element is searched for yet. The
        /// order of these assignments therefore has no effect on the result.
        /// </summary>
        public ScaleRangeType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
            m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
        }

        #endregion Constructor

        #region Properties
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// The element read here is BackgroundGradientType, so renaming this property must not
        /// change the string.
        /// </summary>
        public string BackgroundGradientType => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType");

        /// <summary>
        /// Scalar properties are not cached: every get searches Definition again, so the result
        /// reflects the element as it is at the moment of reading.
        /// </summary>
        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        public GaugeInputValueType EndValue => m_endValue.Value;

        public string EndWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "EndWidth");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string InRangeBarPointerColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeBarPointerColor");

        public string InRangeLabelColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeLabelColor");

        public string InRangeTickMarksColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeTickMarksColor");

        /// <summary>
        /// The attribute is looked up without DefinitionNamespace because unprefixed XML attributes
        /// belong to no namespace. Attribute returns null when Name is absent, so reading this
        /// property requires the element to carry a Name attribute.
        /// </summary>
        public string Name => Definition.Attribute(nameof(Name)).Value;

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public GaugeInputValueType StartValue => m_startValue.Value;

        public string StartWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "StartWidth");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        #endregion Properties

        #region Get Methods

        private ActionInfoType GetActionInfo()
        {
            // XContainer.Element returns the first matching child, or null when there is none.
            // That null is passed to the constructor as is.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, xmlElement);
        }

        /// <summary>
        /// Looks up the EndValue child element.
        /// </summary>
        private GaugeInputValueType GetEndValue()
        {
            // nameof(EndValue) yields "EndValue", so renaming the property would also rename the
            // element that is searched for.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(EndValue));
            return new GaugeInputValueType(Context, Host, xmlElement);
        }

        /// <summary>
        /// Looks up the StartValue child element.
        /// </summary>
        private GaugeInputValueType GetStartValue()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(StartValue));
            return new GaugeInputValueType(Context, Host, xmlElement);
        }

        /// <summary>
        /// Follows the same pattern as the other Get methods: it finds the Style child in
        /// DefinitionNamespace and wraps it with the shared Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, xmlElement);
        }
        #endregion Get Methods
    }
}
