/*
 * Models a map color range rule element, which adds start, middle and end colors to the scalar
 * fields and bucket list that the palette rule also has. Scalar values are raw strings fetched
 * from child elements on every property read. The bucket collection is built lazily: the
 * constructor registers GetMapBuckets, and the first MapBuckets access runs it once, wrapping each
 * bucket element as a MapBucketType with this rule's Context and Host.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;

    public class MapColorRangeRuleType : XmlDefinitionBase
    {
        /// <summary>
        /// Stores the result of the bucket factory after first use, so repeated MapBuckets reads
        /// return the same sequence reference.
        /// </summary>
        private readonly Lazy<IEnumerable<MapBucketType>> m_mapBuckets;

        public MapColorRangeRuleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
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
        /// <summary>
        /// Color values are passed through as the text found in the XML; no color parsing or
        /// validation happens here.
        /// </summary>
        public string EndColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.END_COLOR);
        public string EndValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.END_VALUE);
        public string LegendName => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_NAME);
        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.LEGEND_TEXT);
        public IEnumerable<MapBucketType> MapBuckets => m_mapBuckets.Value;
        public string MiddleColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.MIDDLE_COLOR);
        public string ShowInColorScale => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.SHOW_IN_COLOR_SCALE);
        public string StartColor => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.START_COLOR);
        public string StartValue => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.START_VALUE);

        #region Methods

        private IEnumerable<MapBucketType> GetMapBuckets()
        {
            // Looks up the MAP_BUCKETS container, then its MAP_BUCKET children, turning each one
            // into a MapBucketType through the lambda.
            var mapBuckets = Definition.ElementModelsSafe(
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKETS,
                DefinitionNamespace + Constants.DefinitionProperties.MAP_BUCKET,
                x => new MapBucketType(Context, Host, x));

            return mapBuckets;
        }

        #endregion

    }
}
