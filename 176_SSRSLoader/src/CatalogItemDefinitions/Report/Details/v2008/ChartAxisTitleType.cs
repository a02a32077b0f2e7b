/*
 * Wraps a chart-axis title element. Caption, position and text orientation are returned as raw
 * text. The Style child is built into a StyleType once, on first read, using the shared Context
 * and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartAxisTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartAxisTitleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Caption is passed back as the element's raw text; no evaluation or formatting happens
        /// here.
        /// </summary>
        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
