/*
 * Models one legend column of a chart from its XML element. Sizing, type, value and tooltip
 * settings are plain string reads, repeated on each access. Style and ActionInfo are nested
 * wrappers that are created on demand and cached, and each shares this column's Context and Host.
 * ChartLegendType creates these objects, one for each ChartLegendColumn item.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartLegendColumnType : XmlDefinitionBase
    {
        /// <summary>
        /// Both fields are set in the constructor but are evaluated only when the public property
        /// is first read.
        /// </summary>
        readonly Lazy<ActionInfoType> m_actionInfo;
        readonly Lazy<StyleType> m_style;

        public ChartLegendColumnType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;
        public string ColumnType => Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnType");
        public string MaximumWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "MaximumWidth");
        public string MinimumWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "MinimumWidth");
        /// <summary>
        /// The column element must carry a Name attribute; without it Attribute yields null and
        /// reading Value throws.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;
        public string SeriesSymbolHeight => Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolHeight");
        public string SeriesSymbolWidth => Definition.ElementValueRawSafe(DefinitionNamespace + "SeriesSymbolWidth");
        public StyleType Style => m_style.Value;
        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + "Value");

        /// <summary>
        /// Without an ActionInfo child, Element returns null and the wrapper is created around that
        /// null.
        /// </summary>
        ActionInfoType GetActionInfo()
        {
            var element = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, this.Host, element);
        }

        /// <summary>
        /// Style is looked up only as a direct child of this column element.
        /// </summary>
        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
