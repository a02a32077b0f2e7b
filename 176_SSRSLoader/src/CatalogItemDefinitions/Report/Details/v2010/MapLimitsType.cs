/*
 * Exposes the X and Y bounds of a map limits element as four strings, each read from its child
 * element on every access. Nothing is cached or checked, so a maximum below its minimum is passed
 * through as is.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    #endregion

    public class MapLimitsType : XmlDefinitionBase
    {
        public MapLimitsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string MaximumX => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumX");

        public string MaximumY => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumY");

        public string MinimumX => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumX");

        public string MinimumY => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumY");
    }
}
