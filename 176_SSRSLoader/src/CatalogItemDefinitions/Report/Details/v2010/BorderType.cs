/*
 * Exposes a border element's Color, Style and Width as raw strings, each looked up again in
 * DefinitionNamespace on every read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class BorderType : XmlDefinitionBase
    {

        public BorderType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Color => Definition.ElementValueRawSafe(DefinitionNamespace + "Color");

        public string Style => Definition.ElementValueRawSafe(DefinitionNamespace + "Style");

        /// <summary>
        /// Width stays text, so callers that need a size must parse it themselves.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

    }
}
