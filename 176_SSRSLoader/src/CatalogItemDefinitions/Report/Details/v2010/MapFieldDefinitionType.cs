namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    /// <summary>
    /// Field definition of a map: a name and a data type, both read as raw text.
    /// </summary>
    public class MapFieldDefinitionType : XmlDefinitionBase
    {
        public MapFieldDefinitionType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// DataType is read from an element named with the literal "DataType", matching
        /// the property name.
        /// </summary>
        public string DataType => Definition.ElementValueRawSafe(DefinitionNamespace + "DataType");
        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.NAME);
    }
}
