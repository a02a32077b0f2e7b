/*
 * Wraps a chart strip line element: interval, offset, width, title and tooltip settings are raw
 * strings read from the XML on each access. The style and the action info are each wrapped on
 * first read through a Lazy field and reused afterwards, and both get this object's Context and
 * Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartStripLineType : XmlDefinitionBase
    {
        public ChartStripLineType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Style and ActionInfo are independent; reading one does not build the other.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Interval and IntervalType, IntervalOffset and IntervalOffsetType, and StripWidth and
        /// StripWidthType are separate child elements returned independently, so pairing a value
        /// with its unit is left to the caller.
        /// </summary>
        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");

        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffsetType");

        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalType");

        public string StripWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "StripWidth");

        public string StripWidthType => Definition.ElementValueRawSafe(DefinitionNamespace + "StripWidthType");

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + "TextOrientation");

        public string Title => Definition.ElementValueRawSafe(DefinitionNamespace + "Title");

        public string TitleAngle => Definition.ElementValueRawSafe(DefinitionNamespace + "TitleAngle");

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;

        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
