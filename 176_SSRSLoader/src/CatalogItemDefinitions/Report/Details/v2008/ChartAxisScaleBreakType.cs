/*
 * Wraps the scale-break element of a chart axis. Six settings are returned as raw text, read again
 * on every access. The Style child is built into a StyleType wrapper once, when first requested,
 * and shares this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAxisScaleBreakType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartAxisScaleBreakType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Style is the only nested part, so it is the only Lazy. Its factory runs on the first
            // read of Style and the result is reused after that.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string BreakLineType => Definition.ElementValueRawSafe(DefinitionNamespace + "BreakLineType");

        public string CollapsibleSpaceThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "CollapsibleSpaceThreshold");

        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");

        public string IncludeZero => Definition.ElementValueRawSafe(DefinitionNamespace + "IncludeZero");

        /// <summary>
        /// MaxNumberOfBreaks and CollapsibleSpaceThreshold stay strings; nothing here parses them
        /// into numbers.
        /// </summary>
        public string MaxNumberOfBreaks => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxNumberOfBreaks");

        public string Spacing => Definition.ElementValueRawSafe(DefinitionNamespace + "Spacing");

        public StyleType Style => m_style.Value;

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
