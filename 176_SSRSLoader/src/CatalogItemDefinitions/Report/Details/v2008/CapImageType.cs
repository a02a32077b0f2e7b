/*
 * Exposes the seven child values of a cap-image element as unparsed strings. Each is fetched from
 * the element on every read, with no caching.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class CapImageType : XmlDefinitionBase
    {
        public CapImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        /// <summary>
        /// OffsetX and OffsetY stay text rather than numbers, so whatever unit or expression they
        /// contain reaches the caller unchanged.
        /// </summary>
        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
