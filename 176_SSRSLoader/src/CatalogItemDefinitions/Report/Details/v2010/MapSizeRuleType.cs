/*
 * Exposes a map size rule element as string properties that are re-read on each access, covering
 * start and end values and sizes, bucket count, distribution type, and legend and data-output
 * settings. The MapBucket items are wrapped as MapBucketType models in a list that is built lazily
 * and cached.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using SSRSLoader.CatalogItemDefinitions.Base;
    using SSRSLoader.Extensions;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapSizeRuleType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

        public MapSizeRuleType(
            Context context,
            ICatalogItem host,
            XElement definition)
            : base(
                context,
                host,
                definition)
        {
            m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
        }

        /// <summary>
        /// BucketCount is returned as text, such as "5". It comes from a different element than
        /// MapBuckets, and the two are never compared here.
        /// </summary>
        public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue");

        /// <summary>
        /// The property is named DistributionType and reads the DistributionType element; keep both
        /// names in mind when renaming.
        /// </summary>
        public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType");

        /// <summary>
        /// Sizes and values come back as unconverted strings, so callers must parse them.
        /// </summary>
        public string EndSize => Definition.ElementValueRawSafe(DefinitionNamespace + "EndSize");

        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue");

        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");

        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

        public string StartSize => Definition.ElementValueRawSafe(DefinitionNamespace + "StartSize");

        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue");


        /// <summary>
        /// Each MapBucket under MapBuckets becomes a MapBucketType that shares this rule's Context
        /// and Host.
        /// </summary>
        private IEnumerable<MapBucketType> GetMapBuckets() =>
            Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBuckets",
                DefinitionNamespace + "MapBucket",
                x => new MapBucketType(
                    Context,
                    Host,
                    x));
    }
}
