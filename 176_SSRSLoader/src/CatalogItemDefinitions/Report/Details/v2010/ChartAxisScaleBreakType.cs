/*
 * Describes a scale break on a chart axis. Six settings are returned as raw strings read from
 * child elements on every access. The nested Style element is wrapped in a StyleType once, on
 * first read, through a Lazy field that then keeps that instance for later reads.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartAxisScaleBreakType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;
        public ChartAxisScaleBreakType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string BreakLineType => Definition.ElementValueRawSafe(DefinitionNamespace + "BreakLineType");

        public string CollapsibleSpaceThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "CollapsibleSpaceThreshold");

        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");

        public string IncludeZero => Definition.ElementValueRawSafe(DefinitionNamespace + "IncludeZero");

        /// <summary>
        /// MaxNumberOfBreaks and CollapsibleSpaceThreshold are left as text, so no numeric check or
        /// range is applied here.
        /// </summary>
        public string MaxNumberOfBreaks => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxNumberOfBreaks");

        public string Spacing => Definition.ElementValueRawSafe(DefinitionNamespace + "Spacing");

        public StyleType Style => m_style.Value;

        #region Lazy Reference Retrieval Methods
        private StyleType GetStyle()
        {
            // Looked up under DefinitionNamespace, like the string properties.
            XElement defElement = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, defElement);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
