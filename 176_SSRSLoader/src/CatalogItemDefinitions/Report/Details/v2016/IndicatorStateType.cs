using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing a indicator states.
    /// </summary>
    public class IndicatorStateType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly System.Lazy<GaugeInputValueType> m_endValue;

        private readonly System.Lazy<IndicatorImageType> m_indicatorImage;

        private readonly System.Lazy<GaugeInputValueType> m_startValue;

        /// <summary>
        /// Creates a new instance of the <see cref="IndicatorStateType"/> class.
        /// </summary>
        public IndicatorStateType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
            // The start and end values are two separate Lazy fields, each building its own
            // GaugeInputValueType from a different child element.
            this.m_startValue = new System.Lazy<GaugeInputValueType>(this.GetStartValue);
            this.m_endValue = new System.Lazy<GaugeInputValueType>(this.GetEndValue);
            this.m_indicatorImage = new System.Lazy<IndicatorImageType>(this.GetIndicatorImage);
        }

        /// <summary>
        /// The color of the state
        /// </summary>
        /// <value>A string that represents the color.</value>
        public string Color
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Color");
        }

        /// <summary>
        /// End value of the indicator state.
        /// </summary>
        public GaugeInputValueType EndValue
        {
            get => this.m_endValue.Value;
        }

        /// <summary>
        /// The indicator's image definition.
        /// </summary>
        public IndicatorImageType IndicatorImage
        {
            get => this.m_indicatorImage.Value;
        }

        /// <summary>
        /// Indicates the type of the indicator.
        /// </summary>
        /// <value>A string that represents the type of the indicator.</value>
        public string IndicatorStyle
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "IndicatorStyle");
        }

        /// <summary>
        /// The name of the state given.
        /// </summary>
        /// <value>A string that represents the name of the state.</value>
        public string Name
        {
            // Name is read from an unqualified attribute. If the attribute is missing, Attribute
            // returns null and reading .Value throws.
            get => Definition.Attribute(XName.Get("Name")).Value;
        }

        /// <summary>
        /// The scaling factor between the indicator state and the overall guage.
        /// </summary>
        public string ScaleFactor
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ScaleFactor");
        }

        /// <summary>
        /// Start value of the indicator state.
        /// </summary>
        public GaugeInputValueType StartValue
        {
            get => this.m_startValue.Value;
        }

        /// <summary>
        /// This reads EndValue. A missing element gives a GaugeInputValueType over null rather than
        /// a null property.
        /// </summary>
        private GaugeInputValueType GetEndValue()
        {
            var endValueElement = Definition.Element(this.DefinitionNamespace + "EndValue");
            return new GaugeInputValueType(Context, this.Host, endValueElement);
        }

        /// <summary>
        /// The IndicatorImageType is created even when the IndicatorImage child is missing. Its
        /// string properties then go through the Safe helper against a null definition.
        /// </summary>
        private IndicatorImageType GetIndicatorImage()
        {
            var indicatorImageElement = Definition.Element(this.DefinitionNamespace + "IndicatorImage");
            return new IndicatorImageType(Context, this.Host, indicatorImageElement);
        }

        /// <summary>
        /// This reads StartValue, using the same pattern as GetEndValue.
        /// </summary>
        private GaugeInputValueType GetStartValue()
        {
            var startValueElement = Definition.Element(this.DefinitionNamespace + "StartValue");
            return new GaugeInputValueType(Context, this.Host, startValueElement);
        }
    }
}
