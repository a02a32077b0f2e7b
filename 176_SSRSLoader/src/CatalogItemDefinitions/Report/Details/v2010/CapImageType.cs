/*
 * Reads a cap image element and returns seven child values as raw strings. Each property runs its
 * own lookup in DefinitionNamespace on every access, and nothing is cached or converted.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class CapImageType : XmlDefinitionBase
    {

        public CapImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        /// <summary>
        /// OffsetX and OffsetY come back as text, not numbers, so any conversion falls to the
        /// caller.
        /// </summary>
        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

    }
}
