/*
 * Wraps a map field definition element and exposes the text of its Name and DataType children as
 * plain strings, re-read on each access, with no type conversion of DataType.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapFieldDefinitionType : XmlDefinitionBase
    {
        public MapFieldDefinitionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string DataType => Definition.ElementValueRawSafe(DefinitionNamespace + "DataType");

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");
    }
}
