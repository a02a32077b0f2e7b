/*
 * Wraps the legend-entry settings of a chart item: Hidden, LegendText and ToolTip are read as
 * strings from the element on each access, while the ActionInfo wrapper is built once, on first
 * read, and reused.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartItemInLegendType : XmlDefinitionBase
    {
        readonly Lazy<ActionInfoType> m_actionInfo;

        public ChartItemInLegendType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // A Lazy made with the default constructor is thread-safe, so concurrent first reads
            // of ActionInfo still run GetActionInfo only once.
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
        public string LegendText => Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        /// <summary>
        /// A missing ActionInfo child yields a wrapper around null, not a null result.
        /// </summary>
        ActionInfoType GetActionInfo()
        {
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, this.Host, element);
        }
    }
}
