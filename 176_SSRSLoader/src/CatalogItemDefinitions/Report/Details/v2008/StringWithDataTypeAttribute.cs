/*
 * Declares a definition type with no members of its own. It only forwards context, host and
 * element to XmlDefinitionBase, so any data it offers comes from that base class.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class StringWithDataTypeAttribute : XmlDefinitionBase
    {
        public StringWithDataTypeAttribute(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }
    }
}
