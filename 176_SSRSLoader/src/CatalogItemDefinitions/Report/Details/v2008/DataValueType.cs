/*
 * Reads a data value's Name and Value as the raw text of child elements. Nothing is cached, so
 * each property access queries the XML again.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DataValueType : XmlDefinitionBase
    {
        #region Constructors

        public DataValueType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        { }

        #endregion

        #region Properties

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion

    }

}
