/*
 * Wraps a chart smart-label element, whose callout, overlap and moving-distance settings are
 * returned as raw strings re-read from the XML on each access. Its one nested part, the set of
 * blocked move directions, is built on first read through a Lazy field and then reused, sharing
 * this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartSmartLabelType : XmlDefinitionBase
    {
        public ChartSmartLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_chartNoMoveDirections = new Lazy<ChartNoMoveDirectionsType>(GetChartNoMoveDirections);
        }

        /// <summary>
        /// The child name is spelled with a capital S in OutSide, and the lookup matches only an
        /// element spelled exactly that way.
        /// </summary>
        public string AllowOutSidePlotArea => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowOutSidePlotArea");

        public string CalloutBackColor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutBackColor");

        public string CalloutLineAnchor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineAnchor");

        public string CalloutLineColor => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineColor");

        public string CalloutLineStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineStyle");

        public string CalloutLineWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutLineWidth");

        public string CalloutStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "CalloutStyle");

        public ChartNoMoveDirectionsType ChartNoMoveDirections => m_chartNoMoveDirections.Value;

        public string Disabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Disabled");

        public string MarkerOverlapping => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerOverlapping");

        /// <summary>
        /// MaxMovingDistance and MinMovingDistance come back as unparsed text, so any numeric check
        /// or comparison between the two is left to the caller.
        /// </summary>
        public string MaxMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxMovingDistance");

        public string MinMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + "MinMovingDistance");

        public string ShowOverlapped => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowOverlapped");

        private readonly Lazy<ChartNoMoveDirectionsType> m_chartNoMoveDirections;

        /// <summary>
        /// The ChartNoMoveDirectionsType built here reads its eight direction values straight from
        /// the XML on each access, so only the wrapper, not its values, is cached.
        /// </summary>
        private ChartNoMoveDirectionsType GetChartNoMoveDirections()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartNoMoveDirections");

            return new ChartNoMoveDirectionsType(Context, Host, definition);
        }
    }
}
