/*
 * Reads one custom property's Name and Value as raw text of child elements, e.g. DrawingStyle and
 * Emboss, going back to the XML on every access.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    ///     <CustomProperty>
    ///     <Name>DrawingStyle</Name>
    ///     <Value>Emboss</Value>
    ///     </CustomProperty>
    /// </summary>
    public class CustomPropertyType : XmlDefinitionBase
    {
        #region Constructor

        public CustomPropertyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Here Name is a child element, unlike the attribute-based Name in ChartSeriesType and
        /// ChartTitleType.
        /// </summary>
        public string Name => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Name));

        /// <summary>
        /// The element name "Value" comes from nameof, so renaming the property changes the lookup.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value));

        #endregion Properties
    }
}
