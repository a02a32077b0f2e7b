/*
 * Wraps one XML element and exposes only its Width child, returned as the raw element text and
 * read again on each access with null as the fallback argument. No conversion of units or numbers
 * takes place.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixColumnType : XmlDefinitionBase
    {
        public TablixColumnType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width", default(string));
            }
        }
    }
}
