/*
 * Reads the height, width and unit of a map size element as three independent strings, re-querying
 * the element on every access. No values are cached or converted, so Height and Width stay text
 * until the caller parses them together with Unit.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapSizeType : XmlDefinitionBase
    {
        public MapSizeType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
        }

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public string Unit => Definition.ElementValueRawSafe(DefinitionNamespace + "Unit");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
    }
}
