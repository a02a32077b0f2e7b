/*
 * Wraps one XML element whose children are exposed either as raw strings or as nested definition
 * objects. The nested objects are ActionInfo, Style, StartValue and EndValue, each built lazily on
 * first read and cached, and each handed this instance's Context and Host. String properties query
 * Definition again on every read. Name is the one value taken from an attribute rather than a
 * child element, and it is read directly, with no fallback.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ScaleRangeType : XmlDefinitionBase
    {
        /// <summary>
        /// The constructor only registers the factories. The XML lookups in GetStyle,
        /// GetActionInfo, GetStartValue and GetEndValue are deferred until the matching property is
        /// first read.
        /// </summary>
        public ScaleRangeType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_startValue = new Lazy<GaugeInputValueType>(GetStartValue);
            m_endValue = new Lazy<GaugeInputValueType>(GetEndValue);
        }

        private readonly Lazy<ActionInfoType> m_actionInfo;

        /// <summary>
        /// Runs once, on the first ActionInfo read. The resulting ActionInfoType shares this
        /// object's Context and Host, so anything it resolves through them sees the same state as
        /// this object.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, x);
        }

        public ActionInfoType ActionInfo {
            get { return m_actionInfo.Value; }
        }

        /// <summary>
        /// The property reads the BackgroundGradientType element. The element
        /// name must stay as it is to match the XML.
        /// </summary>
        public string BackgroundGradientType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundGradientType", default(string));
            }
        }

        public string DistanceFromScale
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale", default(string));
            }
        }

        private readonly Lazy<GaugeInputValueType> m_endValue;

        /// <summary>
        /// StartValue and EndValue both produce GaugeInputValueType and differ only in the element
        /// they read. Swapping the two names would silently swap the bounds the caller sees.
        /// </summary>
        private GaugeInputValueType GetEndValue()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "EndValue");
            return new GaugeInputValueType(Context, Host, x);
        }

        /// <summary>
        /// The instance is cached by the Lazy&lt;T&gt;, so repeated reads return the same object. A
        /// factory exception is cached as well and rethrown on each later read.
        /// </summary>
        public GaugeInputValueType EndValue {
            get { return m_endValue.Value; }
        }

        public string EndWidth
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "EndWidth", default(string));
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden", default(string));
            }
        }

        public string InRangeBarPointerColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeBarPointerColor", default(string));
            }
        }

        public string InRangeLabelColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeLabelColor", default(string));
            }
        }

        public string InRangeTickMarksColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "InRangeTickMarksColor", default(string));
            }
        }

        /// <summary>
        /// The attribute name carries no namespace, unlike the element lookups. XElement.Attribute
        /// returns null when there is no Name attribute, so the .Value call throws
        /// NullReferenceException in that case, which makes the attribute a precondition for
        /// reading this property. The value is also not cached.
        /// </summary>
        public string Name
        {
            get
            {
                return Definition.Attribute("Name").Value;
            }
        }

        public string Placement
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Placement", default(string));
            }
        }

        private readonly Lazy<GaugeInputValueType> m_startValue;

        /// <summary>
        /// Mirror of GetEndValue for the StartValue element. It is built on first access and shares
        /// Context and Host.
        /// </summary>
        private GaugeInputValueType GetStartValue()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "StartValue");
            return new GaugeInputValueType(Context, Host, x);
        }

        public GaugeInputValueType StartValue {
            get { return m_startValue.Value; }
        }

        public string StartWidth
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "StartWidth", default(string));
            }
        }

        private readonly Lazy<StyleType> m_style;

        private StyleType GetStyle()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, x);
        }

        public StyleType Style {
            get { return m_style.Value; }
        }

        /// <summary>
        /// Returned as the raw element text, with null passed as the fallback. Nothing here
        /// evaluates or trims the text.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip", default(string));
            }
        }
    }
}
