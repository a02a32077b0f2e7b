/*
 * Exposes one linear gauge pointer element of a report definition as read-only properties, without
 * copying or validating its XML. Scalar settings such as Width or Placement are read from child
 * element text on every access and returned as strings. Nested blocks (Style, ActionInfo,
 * GaugeInputValue, PointerImage and Thermometer) are wrapped in their own definition types, built
 * on first use through Lazy fields and then reused, so repeated reads return the same object. Each
 * wrapper receives the same Context and Host this object was given. LinearScaleType creates one
 * instance for each LinearPointer item under its GaugePointers element.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class LinearPointerType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Only registers the factories and looks up no child element, so constructing a pointer
        /// costs nothing beyond the base constructor. Any problem building a nested block shows up
        /// only when its property is first read.
        /// </summary>
        public LinearPointerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The order of these assignments does not matter, because each factory runs only when
            // its property is first read, after the constructor has finished. The default Lazy
            // mode runs each factory at most once, even under concurrent reads.
            m_style = new System.Lazy<StyleType>(GetStyle);
            m_actionInfo = new System.Lazy<ActionInfoType>(GetActionInfo);
            m_gaugeInputValue = new System.Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_pointerImage = new System.Lazy<PointerImageType>(GetPointerImage);
            m_thermometer = new System.Lazy<ThermometerType>(GetThermometer);
        }

        #endregion

        #region Properties

        public ActionInfoType ActionInfo
        {
            get
            {
                // The first read calls GetActionInfo and later reads reuse that instance. If the
                // factory throws, the default Lazy mode caches the exception and rethrows it on
                // every later read.
                return m_actionInfo.Value;
            }
        }

        public string BarStart
        {
            get
            {
                // Read from the XML on each call and never cached or converted, so a value like
                // "10" stays text for the caller to parse.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "BarStart");
            }
        }

        public string DistanceFromScale
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
            }
        }

        public GaugeInputValueType GaugeInputValue
        {
            get
            {
                return m_gaugeInputValue.Value;
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        public string MarkerLength
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerLength");
            }
        }

        public string MarkerStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerStyle");
            }
        }

        public string Name
        {
            get
            {
                // The Name attribute is looked up without DefinitionNamespace, since unprefixed
                // XML attributes carry no namespace. If the element has no Name attribute,
                // Attribute returns null and reading Value throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public string Placement
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");
            }
        }

        public PointerImageType PointerImage
        {
            get
            {
                return m_pointerImage.Value;
            }
        }

        public string SnappingEnabled
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");
            }
        }

        public string SnappingInterval
        {
            get
            {
                return
                    Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public ThermometerType Thermometer
        {
            get
            {
                return m_thermometer.Value;
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        public string Type
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Type");
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        #endregion
        #region Methods

        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            // The same Context and Host flow into every child wrapper, so a nested definition is
            // tied to the same context and catalog item as its parent.
            return new ActionInfoType(Context, Host, element);
        }

        private GaugeInputValueType GetGaugeInputValue()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
            return new GaugeInputValueType(Context, Host, element);
        }

        private PointerImageType GetPointerImage()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "PointerImage");
            return new PointerImageType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }

        private ThermometerType GetThermometer()
        {
            // Thermometer settings are wrapped like the other nested blocks. The pointer does not
            // look at Type to decide whether this block applies.
            var element = Definition.ElementSafe(DefinitionNamespace + "Thermometer");
            return new ThermometerType(Context, Host, element);
        }

        #endregion
        #region Variables

        /// <summary>
        /// There is one Lazy per nested block. They are readonly, so the factory bindings set in
        /// the constructor cannot be replaced.
        /// </summary>
        private readonly System.Lazy<ActionInfoType> m_actionInfo;
        private readonly System.Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly System.Lazy<PointerImageType> m_pointerImage;
        private readonly System.Lazy<StyleType> m_style;
        private readonly System.Lazy<ThermometerType> m_thermometer;

        #endregion
    }
}
