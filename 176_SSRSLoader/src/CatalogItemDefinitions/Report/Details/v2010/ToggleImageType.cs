/*
 * Wraps a toggle image element and exposes only its InitialState child as a string, read from the
 * XML on each access. Nothing is cached and no other children are read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ToggleImageType : XmlDefinitionBase
    {
        public ToggleImageType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
        }

        public string InitialState => Definition.ElementValueRawSafe(DefinitionNamespace + "InitialState");
    }
}
