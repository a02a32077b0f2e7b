/*
 * Wraps one map bucket element, returning its start and end values as raw strings; each property
 * re-reads the XML on every access, and nothing is cached or parsed into numbers.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System.Xml.Linq;

    public class MapBucketType : XmlDefinitionBase
    {
        public MapBucketType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
        }

        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.END_VALUE);
        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.START_VALUE);
    }
}
