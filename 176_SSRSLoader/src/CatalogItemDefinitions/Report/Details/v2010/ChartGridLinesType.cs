/*
 * Wraps a chart grid-lines definition. Enabled and the four interval settings come back as
 * unparsed strings read from child elements on each call, so a value is returned exactly as
 * written in the XML. The Style child becomes a StyleType once, on first access, and that instance
 * is reused afterwards.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartGridLinesType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the deferred StyleType, left unevaluated until Style is first read.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        public ChartGridLinesType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public string Enabled
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Enabled");
            }
        }

        public string Interval
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
            }
        }

        public string IntervalOffset
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
            }
        }

        public string IntervalOffsetType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");
            }
        }

        public string IntervalType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        /// <summary>
        /// Runs at most once per instance, through m_style, and hands the Style child on with this
        /// object's Context and Host.
        /// </summary>
        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
