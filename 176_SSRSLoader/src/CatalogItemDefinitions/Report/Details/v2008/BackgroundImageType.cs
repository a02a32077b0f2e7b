/*
 * Exposes the six child values of a background-image element as raw strings. Nothing is parsed or
 * cached: each property looks up its child again on every read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class BackgroundImageType : XmlDefinitionBase
    {
        public BackgroundImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string BackgroundRepeat => Definition.ElementValueRawSafe(DefinitionNamespace + "BackgroundRepeat");

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        /// <summary>
        /// Source is returned unparsed and is not checked against MIMEType or Value, so callers
        /// must interpret the text themselves.
        /// </summary>
        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
