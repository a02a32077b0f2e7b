/*
 * Models a map color palette rule element: scalar settings such as bucket count, distribution,
 * legend text and palette come from child elements as raw strings on each access, while the bucket
 * list is built once through a Lazy field. The constructor only wires GetMapBuckets into that
 * Lazy, so the list is produced on the first read of MapBuckets and the same reference is returned
 * afterwards. Each bucket is a MapBucketType that shares this rule's Context and Host.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapColorPaletteRuleType : XmlDefinitionBase
    {
        /// <summary>
        /// Caches the sequence that GetMapBuckets returns; Lazy runs the factory at most once per
        /// instance under its default thread-safety mode.
        /// </summary>
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

        public MapColorPaletteRuleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
        }

        public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.BUCKET_COUNT);
        public string DataElementName =>
            Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_ELEMENT_NAME);

        public string DataElementOutput =>
            Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_ELEMENT_OUTPUT);

        public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_VALUE);
        public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DISTRIBUTION);
        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.END_VALUE);
        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_NAME);
        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_TEXT);
        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;
        public string Palette => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.PALETTE);
        public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.SHOW_IN_COLOR_SCALE);
        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.START_VALUE);

        #region Methods

        private IEnumerable<MapBucketType> GetMapBuckets()
        {
            // Reads buckets nested two levels deep: first the MAP_BUCKETS container name, then the
            // per-item MAP_BUCKET name, with a factory that wraps each matched element.
            var mapBuckets = Definition.ElementModelsSafe(
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKETS,
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKET,
                x => new MapBucketType(Context, Host, x));

            return mapBuckets;
        }

        #endregion
    }
}
