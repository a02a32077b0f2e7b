/*
 * Reads chart gridline settings from an XML element. The enabled flag and the interval values come
 * back as strings on each access, while the nested Style wrapper is created once, on first read,
 * through a Lazy field.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartGridLinesType : XmlDefinitionBase
    {
        readonly Lazy<StyleType> m_style;

        public ChartGridLinesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Values stay strings, so any conversion to a boolean or a number is left to callers.
        /// </summary>
        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");
        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");
        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");
        public StyleType Style => m_style.Value;

        /// <summary>
        /// If the element has no Style child, Element returns null and the StyleType is built
        /// around that null.
        /// </summary>
        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
