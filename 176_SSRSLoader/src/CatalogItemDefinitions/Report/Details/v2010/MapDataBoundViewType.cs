/*
 * Wraps a map data-bound view element, exposing only its Zoom child as raw text, which is re-read
 * from the XML every time the property is accessed.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapDataBoundViewType : XmlDefinitionBase
    {
        public MapDataBoundViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.ZOOM);
    }
}
