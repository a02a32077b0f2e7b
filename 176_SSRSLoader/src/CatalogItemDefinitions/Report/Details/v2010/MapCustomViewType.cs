/*
 * Wraps a map custom view element, giving its center X, center Y and zoom as raw strings read
 * afresh from child elements on each access; nothing is parsed or cached, so callers convert the
 * text themselves.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapCustomViewType : XmlDefinitionBase
    {
        public MapCustomViewType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string CenterX => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.CENTER_X);
        public string CenterY => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.CENTER_Y);
        public string Zoom => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.ZOOM);
    }
}
