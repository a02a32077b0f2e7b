/*
 * Wraps a chart marker element: Size and Type are raw strings re-read from the XML on each access,
 * while Style is wrapped once, on first access, in a StyleType that shares this object's Context
 * and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartMarkerType : XmlDefinitionBase
    {
        public ChartMarkerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");

        public StyleType Style => m_style.Value;

        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        private readonly Lazy<StyleType> m_style;

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
