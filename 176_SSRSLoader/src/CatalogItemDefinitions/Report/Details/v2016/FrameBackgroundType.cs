/*
 * Wraps a frame background element whose only exposed member is its Style child, which is wrapped
 * as a StyleType once on first access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class FrameBackgroundType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public FrameBackgroundType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        private StyleType GetStyle()
        {
            // Element returns null when no Style child exists, and that null is what the StyleType
            // constructor then receives.
            var node = Definition.Element(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, node);
        }
    }
}
