/*
 * Exposes the color, style and width of a border node as raw strings read from its child elements
 * on every access. Nothing is cached or converted, so units and color formats reach callers
 * exactly as written.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class BorderType : XmlDefinitionBase
    {
        public BorderType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        #region Definition node values

        public string Color => Definition.ElementValueRawSafe(DefinitionNamespace + "Color");

        public string Style => Definition.ElementValueRawSafe(DefinitionNamespace + "Style");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        #endregion
    }
}
