using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing a linear pointer.
    /// </summary>
    public class LinearPointerType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;

        private readonly System.Lazy<GaugeInputValueType> m_gaugeInputValue;

        private readonly System.Lazy<PointerImageType> m_pointerImage;

        private readonly System.Lazy<StyleType> m_style;

        private readonly System.Lazy<ThermometerType> m_thermometer;

        /// <summary>
        /// Creates a new instance of the <see cref="LinearPointerType"/> class.
        /// </summary>
        public LinearPointerType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
            // All five child models share one pattern: a Lazy wraps a factory that looks up a
            // single child element and wraps it, even when that element is null.
            this.m_style = new System.Lazy<StyleType>(this.GetStyle);
            this.m_actionInfo = new System.Lazy<ActionInfoType>(this.GetActionInfo);
            this.m_gaugeInputValue = new System.Lazy<GaugeInputValueType>(this.GetGaugeInputValue);
            this.m_pointerImage = new System.Lazy<PointerImageType>(this.GetPointerImage);
            this.m_thermometer = new System.Lazy<ThermometerType>(this.GetThermometer);
        }

        /// <summary>
        /// The actions definition.
        /// </summary>
        public ActionInfoType ActionInfo
        {
            get => this.m_actionInfo.Value;
        }

        /// <summary>
        /// The bar start property of the linear pointer.
        /// </summary>
        /// <value>A numeric value as a string that represents the bar start.</value>
        public string BarStart
        {
            // BarStart, like the other scalar settings, is raw element text with no validation or
            // defaults applied here.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "BarStart");
        }

        /// <summary>
        /// The distance from the scale of the linear pointer.
        /// </summary>
        /// <value>A numeric value as a string that represents the distance from the scale.</value>
        public string DistanceFromScale
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DistanceFromScale");
        }

        /// <summary>
        /// The input value definition of the linear pointer.
        /// </summary>
        public GaugeInputValueType GaugeInputValue
        {
            get => this.m_gaugeInputValue.Value;
        }

        /// <summary>
        /// The linear pointer's hidden property value.
        /// </summary>
        /// <value>A string as whether or not the linear pointer will be hidden.</value>
        public string Hidden
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Hidden");
        }

        /// <summary>
        /// The length of the pointer's marker.
        /// </summary>
        /// <value>A numeric value as a string that represents the length of the marker.</value>
        public string MarkerLength
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "MarkerLength");
        }

        /// <summary>
        /// The style of the pointer's marker.
        /// </summary>
        /// <value>A string that represents the style of the marker.</value>
        public string MarkerStyle
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "MarkerStyle");
        }

        /// <summary>
        /// The name of the linear pointer.
        /// </summary>
        public string Name
        {
            // Name is read from an unqualified attribute. If the attribute is missing, this getter
            // throws NullReferenceException.
            get => Definition.Attribute(XName.Get("Name")).Value;
        }

        /// <summary>
        /// The placement of the pointer.
        /// </summary>
        /// <value>whether the pointer will be placed outside or inside the scale.</value>
        public string Placement
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Placement");
        }

        /// <summary>
        /// The pointer's image definition.
        /// </summary>
        public PointerImageType PointerImage
        {
            get => this.m_pointerImage.Value;
        }

        /// <summary>
        /// If the snapping option of the pointer has been enabled.
        /// </summary>
        /// <value>whether the snapping feature is enabled or disabled.</value>
        public string SnappingEnabled
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "SnappingEnabled");
        }

        /// <summary>
        /// The snapping interval.
        /// </summary>
        /// <value>A numeric value as a string that represents the snapping interval.</value>
        public string SnappingInterval
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "SnappingInterval");
        }

        /// <summary>
        /// The style of the pointer.
        /// </summary>
        public StyleType Style
        {
            get => this.m_style.Value;
        }

        /// <summary>
        /// The thermometer of the pointer.
        /// </summary>
        public ThermometerType Thermometer
        {
            get => this.m_thermometer.Value;
        }

        /// <summary>
        /// The pointer's tool tip.
        /// </summary>
        /// <value>A string that represents the tool tip property.</value>
        public string ToolTip
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ToolTip");
        }

        /// <summary>
        /// The type of the pointer.
        /// </summary>
        /// <value>A string that represents the type of the pointer.</value>
        public string Type
        {
            // The Type element holds the pointer type as text. The class does not change its
            // members depending on that value.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Type");
        }

        /// <summary>
        /// The width of the gauge pointer.
        /// </summary>
        /// <value>A numeric value as a string that represents the width property.</value>
        public string Width
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Width");
        }

        /// <summary>
        /// ActionInfoType is constructed with a null definition when the pointer has no ActionInfo
        /// child.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var actionInfoElement = Definition.Element(this.DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, this.Host, actionInfoElement);
        }

        /// <summary>
        /// The input value is read from the GaugeInputValue child, which is a different element
        /// from the StartValue and EndValue read by IndicatorStateType.
        /// </summary>
        private GaugeInputValueType GetGaugeInputValue()
        {
            var gaugeInputValueElement = Definition.Element(this.DefinitionNamespace + "GaugeInputValue");
            return new GaugeInputValueType(Context, this.Host, gaugeInputValueElement);
        }

        /// <summary>
        /// PointerImage is never null. A missing element yields a model over a null definition.
        /// </summary>
        private PointerImageType GetPointerImage()
        {
            var pointerImageElement = Definition.Element(this.DefinitionNamespace + "PointerImage");
            return new PointerImageType(Context, this.Host, pointerImageElement);
        }

        /// <summary>
        /// This uses the same lookup as GaugeTickMarksType.GetStyle. Each pointer keeps its own
        /// cached StyleType.
        /// </summary>
        private StyleType GetStyle()
        {
            var styleElement = Definition.Element(this.DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, styleElement);
        }

        /// <summary>
        /// The Thermometer model is created even for pointer types that may have no thermometer
        /// element, with a null definition in that case.
        /// </summary>
        private ThermometerType GetThermometer()
        {
            var thermometerElement = Definition.Element(this.DefinitionNamespace + "Thermometer");
            return new ThermometerType(Context, this.Host, thermometerElement);
        }
    }
}
