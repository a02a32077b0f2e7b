/*
 * Wraps a name and value pair whose Name and Value are read from child elements of the same names,
 * not from attributes, and are re-read from the definition on every access with no caching.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class DataValueType : XmlDefinitionBase
    {
        public DataValueType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Name
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Name)); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value)); }
        }
    }
}
