/*
 * Exposes an axis's tick-mark settings. Enabled, interval, offset, length and type values are raw
 * element text re-read on every access. Style is wrapped once, on first read, through a Lazy that
 * shares this object's Context and Host.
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
    public class ChartTickMarksType : XmlDefinitionBase
    {
        public ChartTickMarksType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Style is the only nested part, so it is the only Lazy.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Returns raw text, e.g. "true" in the ChartValueAxesType examples, rather than a bool.
        /// </summary>
        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Enabled));

        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Interval));

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalOffset));

        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalOffsetType));

        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalType));

        public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Length));

        public StyleType Style => m_style.Value;

        /// <summary>
        /// nameof(Type) yields the element name "Type"; the ChartValueAxesType examples give
        /// "Inside" here.
        /// </summary>
        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Type));

        private StyleType GetStyle()
        {
            // The element name "Style" comes from nameof.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, element);
        }

        private readonly Lazy<StyleType> m_style;
    }
}
