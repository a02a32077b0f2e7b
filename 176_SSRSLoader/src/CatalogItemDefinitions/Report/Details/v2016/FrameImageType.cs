/*
 * Wraps a frame image element and exposes its seven settings, including source, value, MIME type,
 * hue color, transparency and clipping, as the raw text of same-named child elements. Nothing is
 * cached: every property re-reads the definition on each access and returns the text as a string
 * without conversion.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class FrameImageType : XmlDefinitionBase
    {
        public FrameImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Element names come from nameof and XML names are case-sensitive, so renaming or recasing
        /// any property here, such as MIMEType, changes which child element is read.
        /// </summary>
        public string ClipImage
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ClipImage)); }
        }

        public string HueColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(HueColor)); }
        }

        public string MIMEType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MIMEType)); }
        }

        public string Source
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Source)); }
        }

        public string Transparency
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Transparency)); }
        }

        public string TransparentColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TransparentColor)); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value)); }
        }
    }
}
