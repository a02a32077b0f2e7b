/*
 * Wraps one linear pointer of a gauge scale; LinearScaleType creates these for its GaugePointers
 * list. Placement, marker, snapping and width settings are raw strings read from the XML on each
 * access. The style, action info, input value, pointer image and thermometer each get a child
 * wrapper that is built on first read and cached for later reads. All of these wrappers share this
 * pointer's Context and Host.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class LinearPointerType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        /// <summary>
        /// This uses the same GaugeInputValueType wrapper that LinearScaleType uses for
        /// MinimumValue and MaximumValue, and that IndicatorStateType uses for StartValue and
        /// EndValue.
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly Lazy<PointerImageType> m_pointerImage;
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<ThermometerType> m_thermometer;

        /// <summary>
        /// Five wrappers are set up here, but none is created until its property is first read. A
        /// pointer that is only asked for its Name therefore never builds a StyleType or
        /// ThermometerType.
        /// </summary>
        public LinearPointerType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_pointerImage = new Lazy<PointerImageType>(GetPointerImage);
            m_thermometer = new Lazy<ThermometerType>(GetThermometer);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public String BarStart => Definition.ElementValueRawSafe(DefinitionNamespace + "BarStart");

        public String DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

        public String Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public String MarkerLength => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerLength");

        public String MarkerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerStyle");

        /// <summary>
        /// Name is an attribute without a namespace. It must exist, because Attribute returns null
        /// when it is missing.
        /// </summary>
        public String Name => Definition.Attribute(nameof(Name)).Value;

        public String Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public PointerImageType PointerImage => m_pointerImage.Value;

        public String SnappingEnabled => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");

        public String SnappingInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");

        public StyleType Style => m_style.Value;

        public ThermometerType Thermometer => m_thermometer.Value;

        public String ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// Type and Width are returned exactly as stored. No parsing or validation happens here, so
        /// a missing or malformed value reaches the caller as whatever ElementValueRawSafe returns.
        /// </summary>
        public String Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        public String Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        private ActionInfoType GetActionInfo()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, el);
        }

        private GaugeInputValueType GetGaugeInputValue()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
            return new GaugeInputValueType(Context, Host, el);
        }

        private PointerImageType GetPointerImage()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "PointerImage");
            return new PointerImageType(Context, Host, el);
        }

        private StyleType GetStyle()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, el);
        }

        private ThermometerType GetThermometer()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "Thermometer");
            return new ThermometerType(Context, Host, el);
        }
    }
}
