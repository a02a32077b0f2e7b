/*
 * Wraps a single map field element holding a Name and a Value child, both returned as
 * uninterpreted strings read anew from the XML whenever a property is accessed.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapFieldType : XmlDefinitionBase
    {
        public MapFieldType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
