using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartBorderSkinType object on the Reporting server definition document.
    /// </summary>
    public class ChartBorderSkinType : XmlDefinitionBase
    {
        /// <summary>
        /// Cached on first read, so every read of Style returns the same StyleType instance.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Creates a new instance of a ChartBorderSkinType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartBorderSkinType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition) => m_style = new Lazy<StyleType>(GetStyle);

        /// <summary>
        /// A ChartBorderSkinType value that indicates the skin type to use in an embedded report.
        /// </summary>
        public string ChartBorderSkin
            => Definition.ElementValueRawSafe(DefinitionNamespace + "ChartBorderSkin");

        /// <summary>
        /// A Style object that contains the color and style options for the chart border.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// If the Style child is missing, the StyleType is still created, with a null element.
        /// </summary>
        private StyleType GetStyle()
        {
            // Matches only a Style element in DefinitionNamespace that sits directly under this
            // border skin.
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, element);
        }
    }
}
