/*
 * Exposes the label settings of a gauge scale, read from the element RadialScaleType passes in for
 * ScaleLabels. Placement, interval, rotation and font options come back as raw element text looked
 * up on each access, while the nested Style is built once through a Lazy field and reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ScaleLabelsType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ScaleLabelsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Creating the Lazy does not touch the XML; the Style element is looked up only when
            // Style is first read, and a missing element reaches StyleType as null.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowUpsideDown");

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "FontAngle");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public string RotateLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabels");

        public string ShowEndLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowEndLabels");

        public StyleType Style => m_style.Value;

        /// <summary>
        /// UseFontPercent, like every string property here, is returned unparsed, so callers
        /// interpret its text themselves.
        /// </summary>
        public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
