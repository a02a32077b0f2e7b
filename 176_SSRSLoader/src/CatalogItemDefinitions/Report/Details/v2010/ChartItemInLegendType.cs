/*
 * Wraps how a chart item appears in the legend: Hidden, LegendText and ToolTip are raw strings
 * read on each call, and ActionInfo is built once, on first access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartItemInLegendType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;

        public ChartItemInLegendType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Deferring this keeps construction cheap; the ActionInfo child is resolved only if a
            // caller reads the property.
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        public string Hidden
        {
            get
            {
                // Returned as text, not a bool, so interpreting the value is left to the caller.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        public string LegendText
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LegendText");
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        /// <summary>
        /// Reached only through m_actionInfo, so the ActionInfo child is looked up once per
        /// instance.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }
    }
}
