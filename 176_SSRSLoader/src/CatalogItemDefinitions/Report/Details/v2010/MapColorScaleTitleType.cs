/*
 * Wraps a color scale title element: Caption is read as raw text from a child element on each
 * access, and Style is a StyleType built from the Style child on first access and cached by the
 * Lazy field for later reads.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    public class MapColorScaleTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public MapColorScaleTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + Constants.DefinitionProperties.CAPTION);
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
