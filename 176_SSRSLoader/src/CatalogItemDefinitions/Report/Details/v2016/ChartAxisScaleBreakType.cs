/*
 * Models an axis scale-break node. Six settings are exposed as raw strings read on every access,
 * and a nested style is built once, through a Lazy, when Style is first read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartAxisScaleBreakType : XmlDefinitionBase
    {
        private readonly Lazy<StyleType> m_style;

        public ChartAxisScaleBreakType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #region Definition node values

        public string BreakLineType => Definition.ElementValueRawSafe(DefinitionNamespace + "BreakLineType");

        /// <summary>
        /// Thresholds and counts such as MaxNumberOfBreaks stay text, so a value like "5" comes
        /// back as the string "5" and the caller must parse it.
        /// </summary>
        public string CollapsibleSpaceThreshold =>
            Definition.ElementValueRawSafe(DefinitionNamespace + "CollapsibleSpaceThreshold");

        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");

        public string IncludeZero => Definition.ElementValueRawSafe(DefinitionNamespace + "IncludeZero");

        public string MaxNumberOfBreaks => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxNumberOfBreaks");

        public string Spacing => Definition.ElementValueRawSafe(DefinitionNamespace + "Spacing");

        public StyleType Style => m_style.Value;

        #endregion

        /// <summary>
        /// Style is looked up with Element, which yields null if the child is missing, and that
        /// null becomes the style model's definition.
        /// </summary>
        private StyleType GetStyle()
        {
            var styleNode = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleNode);
        }
    }
}
