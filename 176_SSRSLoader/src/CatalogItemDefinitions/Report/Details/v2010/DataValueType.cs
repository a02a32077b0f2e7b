/*
 * Exposes the Name and Value child texts of a data value element as strings, which are read from
 * the XML on every access rather than cached.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class DataValueType : XmlDefinitionBase
    {

        public DataValueType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string Name
        {
            get
            {
                // The name is qualified with DefinitionNamespace, so a Name child in another
                // namespace is not what this getter reads.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Name");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Value");
            }
        }
    }
}
