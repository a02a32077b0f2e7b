/*
 * Wraps a toggle image element and returns its InitialState child as a raw string, looked up in
 * DefinitionNamespace each time the property is read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ToggleImageType : XmlDefinitionBase
    {

        public ToggleImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string InitialState => Definition.ElementValueRawSafe(DefinitionNamespace + "InitialState");

    }
}
