/*
 * Holds a chart legend title's caption and separator as strings read on each access, plus a Style
 * wrapper that is built once, on first access, and then cached.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartLegendTitleType : XmlDefinitionBase
    {
        readonly Lazy<StyleType> m_style;

        public ChartLegendTitleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");
        public StyleType Style => m_style.Value;
        public string TitleSeparator => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparator");

        /// <summary>
        /// Style is looked up as a direct child of this element; without one, StyleType receives a
        /// null element.
        /// </summary>
        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
