/*
 * Wraps a frame background definition whose only exposed content is a style. That style is built
 * from the Style child as a StyleType the first time Style is read, and then cached.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class FrameBackgroundType : XmlDefinitionBase
    {
        #region Constructors

        public FrameBackgroundType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            // The StyleType shares this object's Context and Host.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #endregion

        #region Properties

        public StyleType Style => m_style.Value;

        #endregion

        #region Instance Members

        private readonly Lazy<StyleType> m_style;

        private StyleType GetStyle()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, xml);
        }

        #endregion
    }
}
