/*
 * Exposes five text settings of a map marker image element (MIMEType, ResizeMode, Source,
 * TransparentColor and Value), each read from its namespaced child on every access with no
 * caching.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapMarkerImageType : XmlDefinitionBase
    {
        public MapMarkerImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        /// <summary>
        /// The values are not checked against one another. For example, Source and MIMEType are
        /// returned independently, whatever either one holds.
        /// </summary>
        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
