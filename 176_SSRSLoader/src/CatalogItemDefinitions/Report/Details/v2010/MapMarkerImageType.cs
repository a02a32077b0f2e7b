/*
 * Exposes a map marker image element's settings as strings, each read from a child element on
 * every access: Source, Value, MIMEType, ResizeMode and TransparentColor. Nothing is cached or
 * converted, so whatever Value holds is passed on as text, not decoded.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    #endregion

    public class MapMarkerImageType : XmlDefinitionBase
    {
        public MapMarkerImageType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string MIMEType => Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");

        public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");

        public string Source => Definition.ElementValueRawSafe(DefinitionNamespace + "Source");

        public string TransparentColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
    }
}
