/*
 * Wraps a map grid-lines element. Hidden, Interval, LabelPosition and ShowLabels come back as
 * strings read on each access. The nested Style element is wrapped once, on first read, and the
 * same StyleType is returned afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapGridLinesType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public MapGridLinesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
        public string LabelPosition => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPosition");
        public string ShowLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLabels");
        public StyleType Style => m_style.Value;

        private StyleType GetStyle()
        {
            // When no Style child exists this is null, yet Style still returns a StyleType built
            // around that null.
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
