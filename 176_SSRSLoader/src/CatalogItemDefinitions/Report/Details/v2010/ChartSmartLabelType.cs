/*
 * Exposes the smart-label settings of a chart element. The callout, overlap, moving-distance,
 * disable and plot-area settings are returned as raw element text, read again from the XML on
 * every access. The nested no-move-directions part is built on first access through a Lazy, with
 * this object's Context and Host, and then reused.
 */
#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Example
    /// <ChartSmartLabel>
    /// <CalloutBackColor />
    /// <CalloutLineAnchor>Auto</CalloutLineAnchor>
    /// <CalloutLineColor />
    /// <CalloutLineStyle>Solid</CalloutLineStyle>
    /// <CalloutLineWidth>1</CalloutLineWidth>
    /// <CalloutStyle>None</CalloutStyle>
    /// <MarkerOverlapping>true</MarkerOverlapping>
    /// <MaxMovingDistance>5</MaxMovingDistance>
    /// <MinMovingDistance>0</MinMovingDistance>
    /// <ShowOverlapped>true</ShowOverlapped>
    /// </ChartSmartLabel>
    /// </summary>
    public class ChartSmartLabelType : XmlDefinitionBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ChartSmartLabelType(Context context, ICatalogItem host, XElement definition): base(context, host, definition)
        {
            // This is the only Lazy here, so ChartNoMoveDirectionsType is created only if
            // ChartNoMoveDirections is read.
            m_chartNoMoveDirections = new Lazy<ChartNoMoveDirectionsType>(GetChartNoMoveDirections);
        }

        /// <summary>
        /// Properties
        /// </summary>
        public string AllowOutSidePlotArea => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(AllowOutSidePlotArea));

        /// <summary>
        /// Element names here come from nameof, so each property name must match its XML element
        /// name exactly, including case.
        /// </summary>
        public string CalloutBackColor => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(CalloutBackColor));

        public string CalloutLineAnchor => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(CalloutLineAnchor));

        public string CalloutLineColor => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(CalloutLineColor));

        public string CalloutLineStyle => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(CalloutLineStyle));

        /// <summary>
        /// Returns text such as "1" from the example; it is not parsed as a number.
        /// </summary>
        public string CalloutLineWidth => Definition.ElementValueRawSafe(DefinitionNamespace +nameof(CalloutLineWidth));

        public string CalloutStyle => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(CalloutStyle));

        public ChartNoMoveDirectionsType ChartNoMoveDirections=>m_chartNoMoveDirections.Value;

        public string Disabled => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Disabled));

        public string MarkerOverlapping => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MarkerOverlapping));

        /// <summary>
        /// Returns raw text ("5" in the example). No check is made here against MinMovingDistance
        /// ("0"), so callers enforce any ordering between the two.
        /// </summary>
        public string MaxMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MaxMovingDistance));

        public string MinMovingDistance => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MinMovingDistance));

        public string ShowOverlapped => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ShowOverlapped));

        /// <summary>
        /// Methods
        /// </summary>
        /// <returns></returns>
        private ChartNoMoveDirectionsType GetChartNoMoveDirections()
        {
            // Looks up the "ChartNoMoveDirections" child and wraps it; the wrapper shares this
            // label's Context and Host.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartNoMoveDirections));
            return new ChartNoMoveDirectionsType(Context, Host, element);
        }

        /// <summary>
        /// members
        /// </summary>       
        private readonly Lazy<ChartNoMoveDirectionsType> m_chartNoMoveDirections;
    }
}
