/*
 * Reads an axis title element. Caption, Position and TextOrientation come back as raw strings
 * looked up on each access, while Style is wrapped in a StyleType only when first read and then
 * reused.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartAxisTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartAxisTitleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Caption is returned as stored; nothing here evaluates or formats it.
        /// </summary>
        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");

        #region Lazy Reference Retrieval Methods
        private StyleType GetStyle()
        {
            // Hands the style wrapper the same Context and Host as this title.
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, defElement);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
