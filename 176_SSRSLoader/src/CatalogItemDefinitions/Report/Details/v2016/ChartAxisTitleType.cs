/*
 * Models an axis title node. Caption, position and text orientation are read as strings on each
 * access, and a style model is created lazily on first use and then cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartAxisTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartAxisTitleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #region Definition node values

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");

        #endregion

        /// <summary>
        /// Runs at most once per instance, because only the Lazy calls it. It passes this title's
        /// Context and Host to the style.
        /// </summary>
        private StyleType GetStyle()
        {
            var styleNode = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleNode);
        }
    }
}
