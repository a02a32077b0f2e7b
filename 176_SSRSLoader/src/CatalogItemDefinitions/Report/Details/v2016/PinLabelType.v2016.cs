/*
 * Wraps a pin label element. Text, placement, angle, distance and upside-down settings are
 * returned as raw strings read from the XML on each access. Style is built once, on first read,
 * from the Style child with this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class PinLabelType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public PinLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }
        
        public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowUpsideDown");

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "FontAngle");

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public string RotateLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabel");

        public StyleType Style => m_style.Value;

        public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + "Text");

        public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");
        
        /// <summary>
        /// If there is no Style child, XElement.Element returns null and that null goes to the
        /// StyleType constructor; m_style then caches whatever that constructor produces.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
