/*
 * Wraps a chart marker: Size and Type are raw strings read from namespaced child elements on each
 * access, and Style is a StyleType built once and cached. ChartEmptyPointsType creates this model
 * from its ChartMarker child.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartMarkerType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartMarkerType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Deferred, so no Style lookup happens unless Style is read.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Size
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Size");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string Type
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Type");
            }
        }

        /// <summary>
        /// Runs at most once per instance, through m_style, passing the Style child on with this
        /// marker's Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
