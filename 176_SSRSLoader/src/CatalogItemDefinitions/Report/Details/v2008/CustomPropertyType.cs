/*
 * Reads a custom property's Name and Value as the raw text of child elements, each re-read on
 * every access. Unlike the chart title and label types, Name here is an element, not an attribute.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class CustomPropertyType : XmlDefinitionBase
    {
        #region Constructors

        public CustomPropertyType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        { }

        #endregion

        #region Properties

        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + "Name");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion
    }
}
