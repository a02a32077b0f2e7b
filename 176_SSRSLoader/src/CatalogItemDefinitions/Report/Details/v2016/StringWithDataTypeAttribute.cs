/*
 * Adds no members of its own; it passes Context, host and the XML element to XmlDefinitionBase, so
 * everything it exposes comes from that base class.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class StringWithDataTypeAttribute : XmlDefinitionBase
    {
        #region Constructor

        public StringWithDataTypeAttribute(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        #endregion Constructor
    }
}
