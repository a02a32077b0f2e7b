/*
 * Wraps a chart border skin element. The skin setting is returned as a raw string looked up on
 * each access. Its Style is a child object built once on first access through a Lazy field and
 * then reused.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartBorderSkinType
        : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartBorderSkinType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string ChartBorderSkin
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "ChartBorderSkin");
            }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        /// <summary>
        /// Runs only on the first Style read. The new StyleType shares this object's Context and
        /// Host, and the element from ElementSafe is passed on unchecked.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
