/*
 * Describes a chart marker: Size and Type are strings read from the element on each access, and
 * Style is a nested wrapper made once, on first access.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartMarkerType : XmlDefinitionBase
    {
        readonly Lazy<StyleType> m_style;

        public ChartMarkerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");
        public StyleType Style => m_style.Value;
        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        /// <summary>
        /// When the marker has no Style child, Element returns null and that null is handed to
        /// StyleType.
        /// </summary>
        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
