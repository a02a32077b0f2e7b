/*
 * Represents one name/value pair from a custom property element, returning both children as raw
 * strings read from the XML on every access; Value undergoes no type conversion.
 */
#region

using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class CustomPropertyType : XmlDefinitionBase
    {
        public CustomPropertyType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition) { }

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
