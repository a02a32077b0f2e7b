/*
 * Exposes seven child texts of a frame image element as unconverted strings. Nothing is cached:
 * each getter queries Definition again with a DefinitionNamespace-qualified name. Colors,
 * transparency and the image source come back exactly as the element text holds them.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class FrameImageType : XmlDefinitionBase
    {

        /// <summary>
        /// The constructor adds no state beyond the base, because every property is read from
        /// Definition at the moment it is requested.
        /// </summary>
        public FrameImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string ClipImage
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ClipImage");
            }
        }

        public string HueColor
        {
            get
            {
                // The color is the literal element text and is not parsed into any color type, so
                // the caller receives whatever notation the XML uses.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "HueColor");
            }
        }

        public string MIMEType
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "MIMEType");
            }
        }

        public string Source
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Source");
            }
        }

        public string Transparency
        {
            get
            {
                // Transparency is text, not a number; for example, "50" is returned as the string
                // "50", and no range is enforced here.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Transparency");
            }
        }

        public string TransparentColor
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "TransparentColor");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Value");
            }
        }
    }
}
