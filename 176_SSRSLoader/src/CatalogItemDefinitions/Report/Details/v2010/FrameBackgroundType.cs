/*
 * Wraps a frame background element whose only exposed content is its Style child. That child is
 * built as a StyleType on the first read and then cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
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
            // The StyleType receives whatever ElementSafe returns, together with this instance's
            // Context and Host, so Style is never null.
            var styleXml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleXml);
        }
    }
}
