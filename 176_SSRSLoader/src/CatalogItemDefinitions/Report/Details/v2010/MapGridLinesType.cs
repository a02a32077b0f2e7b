/*
 * Wraps a grid-lines XML element of a map definition. Hidden, Interval, LabelPosition and
 * ShowLabels are read as strings from child elements on every access. Style is built as a
 * StyleType once, on first use, and shares this object's Context and Host.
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

    public class MapGridLinesType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the Style wrapper, which GetStyle builds on the first read of Style; later reads
        /// return that same cached instance.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        public MapGridLinesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string LabelPosition => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPosition");

        public string ShowLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "ShowLabels");

        public StyleType Style => m_style.Value;

        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
