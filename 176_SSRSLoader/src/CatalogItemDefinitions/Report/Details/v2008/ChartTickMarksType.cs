/*
 * Exposes a chart tick-marks definition element as properties. Each string property looks up a
 * child element by local name in DefinitionNamespace and returns its raw text, read again on every
 * access. The nested style is wrapped once and then cached.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartTickMarksType : XmlDefinitionBase
    {
        #region Constructors

        public ChartTickMarksType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            // The Lazy defers building the StyleType until Style is first read. With the default
            // Lazy mode, GetStyle runs at most once per instance, and any exception it throws is
            // cached and rethrown on later reads.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Enabled stays a raw string rather than a bool, so callers must parse it themselves.
        /// </summary>
        public string Enabled => Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");

        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");

        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");

        public string Length => Definition.ElementValueRawSafe(DefinitionNamespace + "Length");

        public StyleType Style => m_style.Value;

        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        #endregion

        #region Instance Members

        private readonly Lazy<StyleType> m_style;

        private StyleType GetStyle()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, xml);
        }

        #endregion
    }
}
