/*
 * Models a map size rule: the data value, how values are spread into buckets, start and end sizes
 * and values, and legend settings. Each setting is a string read from the XML on every access.
 * Only the MapBuckets list is built once through a Lazy field. No sizes are computed here; all the
 * rule's numbers pass through as text for the caller to interpret.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapSizeRuleType : XmlDefinitionBase
    {

        public MapSizeRuleType(Context context, ICatalogItem host, XElement definition) : 
            base(context, host, definition)
        {
            m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
        }

        /// <summary>
        /// BucketCount is text and is not compared with the number of MapBucket elements, so the
        /// two may differ.
        /// </summary>
        public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + "BucketCount");

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + "DataValue");

        /// <summary>
        /// The property is named DistributionType, and the element it reads is DistributionType.
        /// </summary>
        public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + "DistributionType");

        /// <summary>
        /// StartSize and EndSize are not parsed, so whatever format the XML uses reaches the caller
        /// unchanged.
        /// </summary>
        public string EndSize => Definition.ElementValueRawSafe(DefinitionNamespace + "EndSize");

        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + "EndValue");

        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendName");

        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");

        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;

        public string StartSize => Definition.ElementValueRawSafe(DefinitionNamespace + "StartSize");

        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + "StartValue");

        #region Private Members
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

        private IEnumerable<MapBucketType> GetMapBuckets()
        {
            // Each MapBucket item becomes a MapBucketType that shares this rule's Context and
            // Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "MapBuckets", DefinitionNamespace + "MapBucket", x => new MapBucketType(Context, Host, x));
        }
        #endregion

    }
}
