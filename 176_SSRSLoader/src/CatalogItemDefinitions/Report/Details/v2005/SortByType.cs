/*
 * Exposes the Direction and SortExpression children of one sort entry as raw strings, read from
 * the XML again on each access with no parsing here.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class SortByType : XmlDefinitionBase
    {
        public SortByType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Direction => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(Direction)}");

        public string SortExpression => 
            Definition.ElementValueRawSafe($"{DefinitionNamespace}{nameof(SortExpression)}");
    }
}
