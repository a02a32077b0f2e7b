/*
 * Exposes a chart strip line's settings. Interval, offset, width, orientation, title and tool-tip
 * values are raw element text read again on every access. The Style and ActionInfo parts are each
 * wrapped once, on first read, through a Lazy, and both share this object's Context and Host.
 */
#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartStripLineType : XmlDefinitionBase
    {
        public ChartStripLineType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {

            // The order of these two assignments does not matter, since neither factory runs until
            // its property is first read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Interval and IntervalType are separate raw strings; pairing them into a meaningful
        /// interval is left to callers. The same applies to IntervalOffset and IntervalOffsetType,
        /// and to StripWidth and StripWidthType.
        /// </summary>
        public string Interval => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Interval));

        public string IntervalOffset => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalOffset));

        public string IntervalOffsetType => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalOffsetType));

        public string IntervalType => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(IntervalType));

        public string StripWidth => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(StripWidth));

        public string StripWidthType => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(StripWidthType));

        public StyleType Style => m_style.Value;

        public string TextOrientation => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TextOrientation));

        public string Title => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Title));

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ToolTip));

        private ActionInfoType GetActionInfo()
        {
            // The element name "ActionInfo" comes from nameof(ActionInfo), so renaming the
            // property changes the lookup.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            // The element name "Style" comes from nameof, under the definition namespace.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// These fields are readonly and assigned only in the constructor.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<StyleType> m_style;
    }
}
