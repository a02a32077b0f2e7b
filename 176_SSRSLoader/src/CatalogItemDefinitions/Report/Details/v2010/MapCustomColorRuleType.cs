/*
 * Models a map custom color rule element: besides the scalar rule settings it shares with the
 * palette and range rules, it holds a list of explicit color strings and a list of buckets.
 * Scalars are re-read from child elements as raw text on each access. Both lists sit behind Lazy
 * fields whose factories the constructor registers, so each list is gathered on first access and
 * the same result is handed back on later reads.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapCustomColorRuleType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;
        /// <summary>
        /// Caches the custom color strings; unlike the buckets, these stay plain text values rather
        /// than wrapper objects.
        /// </summary>
        private readonly Lazy<IEnumerable<string>> m_mapCustomColors;

        public MapCustomColorRuleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_mapBuckets = new Lazy<IEnumerable<MapBucketType>>(GetMapBuckets);
            m_mapCustomColors = new Lazy<IEnumerable<string>>(GetMapCustomColors);

        }

        public string BucketCount => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.BUCKET_COUNT);
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_ELEMENT_NAME);

        public string DataElementOutput =>
            Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_ELEMENT_OUTPUT);

        public string DataValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DATA_VALUE);
        public string DistributionType => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.DISTRIBUTION);
        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.END_VALUE);
        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_NAME);
        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_TEXT);
        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;
        public IEnumerable<string> MapCustomColors => m_mapCustomColors.Value;
        public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.SHOW_IN_COLOR_SCALE);
        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.START_VALUE);

        #region Methods

        private IEnumerable<MapBucketType> GetMapBuckets()
        {
            // The same two-level lookup as in the other rule types: the MAP_BUCKETS container,
            // then MAP_BUCKET items, each wrapped as a MapBucketType.
            var mapBuckets = Definition.ElementModelsSafe(
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKETS,
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKET,
                x => new MapBucketType(Context, Host, x));

            return mapBuckets;
        }

        private IEnumerable<string> GetMapCustomColors()
        {
            // Uses the value-list helper instead of ElementModelsSafe. It takes the
            // MAP_CUSTOM_COLORS container and the literal MapCustomColor item name and yields the
            // raw text of each item, with no factory involved.
            var mapCustomColors = Definition.ElementValuesRawSafe(
                DefinitionNamespace + Constants.DefinitionProperties.MAP_CUSTOM_COLORS,
                DefinitionNamespace + "MapCustomColor");

            return mapCustomColors;
        }

        #endregion
    }
}
