/*
 * Exposes a custom axis label definition. Name comes from an attribute, and the text settings come
 * from child elements read anew on each access. The style and the tick-mark style are each wrapped
 * lazily, once.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class CustomLabelType : XmlDefinitionBase
    {
        #region Constructors

        public CustomLabelType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            // The two nested wrappers are independent, so reading Style leaves the TickMarkStyle
            // child untouched until that property is read.
            m_tickMarkStyle = new Lazy<TickMarkStyleType>(GetTickMarkStyle);
        }

        #endregion

        #region Properties

        public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + "AllowUpsideDown");

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        /// <summary>
        /// FontAngle and the other numeric-looking values stay strings. No parsing happens here, so
        /// conversion and any failure in it belong to the caller.
        /// </summary>
        public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "FontAngle");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        /// <summary>
        /// Read from an attribute, so a label lacking Name gives null here, as other values do.
        /// </summary>
        public string Name => Definition.Attribute("Name")?.Value;

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public string RotateLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabel");

        public StyleType Style => m_style.Value;

        public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + "Text");

        public TickMarkStyleType TickMarkStyle => m_tickMarkStyle.Value;

        public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");

        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        #endregion

        #region Instance Members

        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<TickMarkStyleType> m_tickMarkStyle;

        private StyleType GetStyle()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, xml);
        }

        private TickMarkStyleType GetTickMarkStyle()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "TickMarkStyle");
            // Each factory passes the shared Context and Host on, so nested wrappers refer to the
            // same catalog item as this label.
            return new TickMarkStyleType(Context, Host, xml);
        }

        #endregion
    }
}
