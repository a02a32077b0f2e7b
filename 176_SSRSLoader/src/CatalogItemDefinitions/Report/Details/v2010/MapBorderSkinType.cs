/*
 * Wraps a map border skin XML element, giving its skin value as raw text read on each access and
 * its Style child as a StyleType that is built once, on first use, and then reused.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapBorderSkinType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the Style wrapper; the constructor only registers GetStyle, so no child element is
        /// looked up until Style is first read.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        public MapBorderSkinType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string MapBorderSkin => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.MAP_BORDER_SKIN);
        public StyleType Style => m_style.Value;

        #region Methods

        private StyleType GetStyle()
        {
            var styleElement = Definition.ElementSafe(DefinitionNamespace + Constants.DefinitionProperties.STYLE);

            return new StyleType(Context, Host, styleElement);
        }

        #endregion
    }
}
