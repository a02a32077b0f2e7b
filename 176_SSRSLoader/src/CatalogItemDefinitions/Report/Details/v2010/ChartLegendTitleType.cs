/*
 * Wraps a chart legend title. Caption and TitleSeparator are raw strings read from namespaced
 * child elements on each access, and the Style child becomes a StyleType that is built once and
 * cached. ChartLegendType creates this model from its ChartLegendTitle child.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartLegendTitleType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartLegendTitleType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Caption
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Caption");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string TitleSeparator
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TitleSeparator");
            }
        }

        /// <summary>
        /// Reached only through m_style, so the Style child is looked up a single time per
        /// instance.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
