/*
 * Exposes the settings of one pointer-image element as raw strings, each looked up by element name
 * in the definition namespace. RadialPointerType creates it lazily from its PointerImage child and
 * passes along its own Context and Host.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class PointerImageType : XmlDefinitionBase
    {
        public PointerImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Each property reads the XML again on every access, so no value is cached and edits to
        /// the underlying XElement show up on the next read.
        /// </summary>
        public string HueColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

        public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string Transparency => Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
