/*
 * Wraps a map legend title element. Caption, TitleSeparator and TitleSeparatorColor are strings
 * taken from child elements on each read, and Style is a StyleType created on first read and
 * cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapLegendTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public MapLegendTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public StyleType Style => m_style.Value;

        public string TitleSeparator => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparator");

        public string TitleSeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparatorColor");

        private StyleType GetStyle()
        {
            // Null when the title has no Style child; it is handed to StyleType as is, and Lazy
            // stores the resulting object for every later read.
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
