/*
 * Wraps a static column element of a 2005 report definition without exposing any child values; it
 * adds nothing beyond its base constructor call.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class StaticColumnType : XmlDefinitionBase
    {
        public StaticColumnType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }
    }
}
