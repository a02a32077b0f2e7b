/*
 * A concrete but empty subclass of XmlDefinitionBase that exposes an XML element through
 * IDefinition, using the base namespace resolution.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;

namespace SSRSLoader.CatalogItemDetails.Base
{
    public class DefinitionBase : XmlDefinitionBase, IDefinition
    {
        public DefinitionBase(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }
    }
}
