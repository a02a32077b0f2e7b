/*
 * Models a map marker rule element. Settings for bucketing and legends (bucket count,
 * distribution, start and end values, legend name and text, data value) are read as raw strings.
 * The MapBuckets and MapMarkers lists are built on first access. Both lists come from
 * ElementModelsSafe, which receives a wrapper element name, the per-item element name, and a
 * factory that wraps each item in a model sharing this object's Context and Host. The two lists
 * are independent, and nothing here links a bucket to a marker by position.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapMarkerRuleType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;
        private readonly Lazy<IEnumerable<MapMarkerType>> m_mapMarkers;
    
        public MapMarkerRuleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
            m_mapMarkers = new Lazy<IEnumerable<MapMarkerType>>(GetMapMarkers);
        }

        /// <summary>
        /// BucketCount is returned as text. It is never compared with the number of MapBucket
        /// items, so the two may differ.
        /// </summary>
        public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue");

        /// <summary>
        /// The property is named DistributionType and reads the element named "DistributionType".
        /// Renaming either side alone breaks the lookup.
        /// </summary>
        public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType");

        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue");

        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");

        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

        public IEnumerable<MapMarkerType> MapMarkers => m_mapMarkers.Value;

        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue");

        /// <summary>
        /// Runs only once, through m_mapBuckets. The sequence returned here is what MapBuckets
        /// hands out on every later read.
        /// </summary>
        private IEnumerable<MapBucketType> GetMapBuckets()
        {
            var maybeMapBuckets = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapBuckets",
                DefinitionNamespace + "MapBucket",
                x => new MapBucketType(Context, Host, x));
    
            return maybeMapBuckets;
        }

        /// <summary>
        /// Each MapMarker item under MapMarkers becomes a MapMarkerType. That marker's own
        /// MapMarkerImage child is built only when the marker's image is read.
        /// </summary>
        private IEnumerable<MapMarkerType> GetMapMarkers()
        {
            var maybeMapMarkers = Definition.ElementModelsSafe(
                DefinitionNamespace + "MapMarkers",
                DefinitionNamespace + "MapMarker",
                x => new MapMarkerType(Context, Host, x));
    
            return maybeMapMarkers;
        }
    }
}
