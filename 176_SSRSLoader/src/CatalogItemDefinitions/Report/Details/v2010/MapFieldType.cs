/*
 * Wraps a map field element, giving its Name and Value children as raw strings; both are looked up
 * in the element's namespace on every access, and nothing is cached.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapFieldType : XmlDefinitionBase
    {
        public MapFieldType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {

        }

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.NAME);
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.VALUE);
    }
}
