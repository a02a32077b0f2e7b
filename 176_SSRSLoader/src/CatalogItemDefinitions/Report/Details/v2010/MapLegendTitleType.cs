/*
 * Wraps a map legend title element. Caption, TitleSeparator and TitleSeparatorColor are read as
 * strings from child elements on each access. Style is wrapped once, on first access, and then
 * reused.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    #region Using

    using CatalogItemDefinitions.Base;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using System;
    using System.Xml.Linq;

    #endregion

    public class MapLegendTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public MapLegendTitleType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption => Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");

        public StyleType Style => m_style.Value;

        /// <summary>
        /// TitleSeparator and its color are separate children; the color is returned as given, with
        /// no check that a separator is set.
        /// </summary>
        public string TitleSeparator => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparator");

        public string TitleSeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparatorColor");

        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
