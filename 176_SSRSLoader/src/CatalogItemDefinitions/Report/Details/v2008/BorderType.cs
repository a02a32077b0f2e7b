/*
 * Reads the color, style and width of a border element as raw strings, looking up each child again
 * on every property read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class BorderType : XmlDefinitionBase
    {
        public BorderType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Color => Definition.ElementValueRawSafe(DefinitionNamespace + "Color");

        public string Style => Definition.ElementValueRawSafe(DefinitionNamespace + "Style");

        /// <summary>
        /// Width is not parsed, so a value such as "1pt" reaches the caller as that exact text.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
    }
}
