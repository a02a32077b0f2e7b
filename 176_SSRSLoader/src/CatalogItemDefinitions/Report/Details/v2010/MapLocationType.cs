/*
 * Exposes a map location element's Left, Top and Unit child values as strings, read afresh on each
 * access with no caching or conversion, so Left and Top are never combined with Unit here.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    #endregion

    public class MapLocationType : XmlDefinitionBase
    {
        public MapLocationType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public string Unit => Definition.ElementValueRawSafe(DefinitionNamespace + "Unit");
    }
}
