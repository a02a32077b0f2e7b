using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing the tick marks of a gauge.
    /// </summary>
    public class GaugeTickMarksType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly System.Lazy<StyleType> m_style;

        private readonly System.Lazy<TopImageType> m_tickMarkImage;

        /// <summary>
        /// Creates a new instance of the <see cref="GaugeTickMarksType"/> class.
        /// </summary>
        public GaugeTickMarksType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
            // Child models are built on first access only, so unread parts of the definition never
            // get a model. Each Lazy caches its result, so repeated reads return the same
            // instance.
            this.m_style = new System.Lazy<StyleType>(this.GetStyle);
            // The backing element is named TickMarkImage; see GetTickMarkImage.
            this.m_tickMarkImage = new System.Lazy<TopImageType>(this.GetTickMarkImage);
        }

        /// <summary>
        /// The distance from the scale.
        /// </summary>
        /// <value>A decimal value that represents the distance.</value>
        public string DistanceFromScale
        {
            // Values come back as the raw element text, so callers parse numbers themselves.
            // ElementValueRawSafe is the helper used for elements that may be absent.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "DistanceFromScale");
        }

        /// <summary>
        /// Whether the gauge element has the gradient effect enabled.
        /// </summary>
        /// <value>Whether the tick marks will have the gradient effect.</value>
        public string EnableGradient
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "EnableGradient");
        }

        /// <summary>
        /// The gradient density of the element.
        /// </summary>
        /// <value>A decimal value that represents the gradient density.</value>
        public string GradientDensity
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "GradientDensity");
        }

        /// <summary>
        /// The hidden option of the element.
        /// </summary>
        /// <value>Whether the element will be hidden.</value>
        public string Hidden
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Hidden");
        }

        /// <summary>
        /// The interval between tick marks.
        /// </summary>
        /// <value>A numeric value as a string that represents the interval value.</value>
        public string Interval
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Interval");
        }

        /// <summary>
        /// The interval offset.
        /// </summary>
        /// <value>A numeric value as a string that represents the offset value.</value>
        public string IntervalOffset
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "IntervalOffset");
        }

        /// <summary>
        /// The length of the tick marks.
        /// </summary>
        /// <value>A decimal value that represents the length of the tick marks.</value>
        public string Length
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Length");
        }

        /// <summary>
        /// The placement of the tick marks.
        /// </summary>
        /// <value>A string that represents the position of the tick marks.</value>
        public string Placement
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Placement");
        }

        /// <summary>
        /// The shape of the tick.
        /// </summary>
        /// <value>Whether the shape will be a line, a cross, an arrow or a transparent shape.</value>
        public string Shape
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Shape");
        }

        /// <summary>
        /// The styles of the tick marks.
        /// </summary>
        public StyleType Style
        {
            get => this.m_style.Value;
        }

        /// <summary>
        /// The tick marks image definition.
        /// </summary>
        public TopImageType TickMarkImage
        {
            // The first read runs GetTickMarkImage; later reads reuse the cached model.
            get => this.m_tickMarkImage.Value;
        }

        /// <summary>
        /// The width of the tick marks.
        /// </summary>
        /// <value>A numeric value with a different unit of measurement .</value>
        public string Width
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Width");
        }

        /// <summary>
        /// Definition.Element returns null when there is no Style child, and the null is passed to
        /// StyleType as is. The model is therefore created even when the element is missing.
        /// </summary>
        private StyleType GetStyle()
        {
            var styleElement = Definition.Element(this.DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, styleElement);
        }

        /// <summary>
        /// The tick mark image is read from the TickMarkImage child element. A missing element gives a
        /// TopImageType over a null definition rather than a null property.
        /// </summary>
        private TopImageType GetTickMarkImage()
        {
            var imageElement = Definition.Element(this.DefinitionNamespace + "TickMarkImage");
            return new TopImageType(Context, this.Host, imageElement);
        }
    }
}
