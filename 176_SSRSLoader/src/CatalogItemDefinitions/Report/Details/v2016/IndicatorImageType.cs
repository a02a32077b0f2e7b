using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing indicator's image.
    /// </summary>
    public class IndicatorImageType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        /// <summary>
        /// Creates a new instance of the <see cref="IndicatorImageType"/> class.
        /// </summary>
        public IndicatorImageType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// hue color of the indicator.
        /// </summary>
        /// <value>A string that represents the hue of the color.</value>
        public string HueColor
        {
            // This model has no child models, so every property is a direct read of raw element
            // text and nothing is cached.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "HueColor");
        }

        /// <summary>
        /// Mime type of the indicator.
        /// </summary>
        /// <value>A string that represents the mime type.</value>
        public string MIMEType
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "MIMEType");
        }

        /// <summary>
        /// Source of the indicator.
        /// </summary>
        /// <value>A string that represents the source.</value>
        public string Source
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Source");
        }

        /// <summary>
        /// Transparency of the indicator.
        /// </summary>
        /// <value>A string that represents the transparency.</value>
        public string Transparency
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Transparency");
        }

        /// <summary>
        /// Transparent color of the indicator.
        /// </summary>
        /// <value>A string that represents the transparent color.</value>
        public string TransparentColor
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "TransparentColor");
        }

        /// <summary>
        /// Image value of the indicator.
        /// </summary>
        /// <value>A string that represents the image value.</value>
        public string Value
        {
            // The Value element is read as text. Any image content in it is not decoded here.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Value");
        }
    }
}
