using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies the image for a radial gauge pointer
    /// </summary>
    public class PointerImageType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Holds no cached children: every property re-reads its element from the definition XML on
        /// each access and returns the raw text.
        /// </summary>
        public PointerImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Specifies the hue color of the pointer image.
        /// </summary>
        public string HueColor => Definition.ElementValueRawSafe($"{DefinitionNamespace}HueColor");

        /// <summary>
        /// Specifies the MIME type of the pointer image.
        /// </summary>
        public string MIMEType => Definition.ElementValueRawSafe($"{DefinitionNamespace}MIMEType");

        /// <summary>
        /// Specifies the horizontal position relative to the pointer.
        /// </summary>
        public string OffsetX => Definition.ElementValueRawSafe($"{DefinitionNamespace}OffsetX");

        /// <summary>
        /// Specifies the vertical position relative to the pointer.
        /// </summary>
        public string OffsetY => Definition.ElementValueRawSafe($"{DefinitionNamespace}OffsetY");

        /// <summary>
        /// Specifies the source of the pointer image.
        /// </summary>
        public string Source => Definition.ElementValueRawSafe($"{DefinitionNamespace}Source");

        /// <summary>
        /// Specifies the transparency of the pointer image.
        /// </summary>
        public string Transparency => Definition.ElementValueRawSafe($"{DefinitionNamespace}Transparency");

        /// <summary>
        /// Specifies the transparent color of the pointer image.
        /// </summary>
        public string TransparentColor => Definition.ElementValueRawSafe($"{DefinitionNamespace}TransparentColor");

        /// <summary>
        /// Specifies the value of the pointer image. Relevant when the source is an embedded image or database image.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe($"{DefinitionNamespace}Value");

        #endregion
    }
}
