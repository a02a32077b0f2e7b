/*
 * Wraps a chart legend definition. About twenty layout and appearance settings are exposed as
 * strings fetched from child elements each time they are read. Four nested parts (position, title,
 * columns and style) are built only on first access through Lazy fields and then reused. Each
 * nested wrapper, including every ChartLegendColumnType in the column list, gets the same Context
 * and Host, so the legend and its children report to one catalog item.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartLegendType : XmlDefinitionBase
    {
        /// <summary>
        /// All four Lazy fields defer parsing, so a legend that nobody inspects triggers no child
        /// lookups.
        /// </summary>
        readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        readonly Lazy<IEnumerable<ChartLegendColumnType>> m_chartLegendColumns;
        readonly Lazy<ChartLegendTitleType> m_chartLegendTitle;
        readonly Lazy<StyleType> m_style;

        public ChartLegendType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these assignments does not matter, because each Lazy only stores its
            // Get method until its property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_chartLegendTitle = new Lazy<ChartLegendTitleType>(GetChartLegendTitle);
            m_chartLegendColumns = new Lazy<IEnumerable<ChartLegendColumnType>>(GetChartLegendColumns);
        }

        /// <summary>
        /// Each string property repeats the lookup on every read, so code that reads one inside a
        /// loop repeats the XML search each time.
        /// </summary>
        public string AutoFitTextDisabled => Definition.ElementValueRawSafe(DefinitionNamespace + "AutoFitTextDisabled");
        public ChartElementPositionType ChartElementPosition => m_chartElementPosition.Value;
        public IEnumerable<ChartLegendColumnType> ChartLegendColumns => m_chartLegendColumns.Value;
        public ChartLegendTitleType ChartLegendTitle => m_chartLegendTitle.Value;
        public string ColumnSeparator => Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSeparator");
        public string ColumnSeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSeparatorColor");
        public string ColumnSpacing => Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSpacing");
        public string DockOutsideChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideChartArea");
        public string DockToChartArea => Definition.ElementValueRawSafe(DefinitionNamespace + "DockToChartArea");
        public string EquallySpacedItems => Definition.ElementValueRawSafe(DefinitionNamespace + "EquallySpacedItems");
        public string HeaderSeparator => Definition.ElementValueRawSafe(DefinitionNamespace + "HeaderSeparator");
        public string HeaderSeparatorColor => Definition.ElementValueRawSafe(DefinitionNamespace + "HeaderSeparatorColor");
        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
        public string InterlacedRows => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRows");
        public string InterlacedRowsColor => Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRowsColor");
        public string Layout => Definition.ElementValueRawSafe(DefinitionNamespace + "Layout");
        public string MaxAutoSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MaxAutoSize");
        public string MinFontSize => Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");
        /// <summary>
        /// Name is required: a legend element without this attribute makes this getter throw
        /// NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;
        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
        public string Reversed => Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");
        public StyleType Style => m_style.Value;
        public string TextWrapThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "TextWrapThreshold");

        /// <summary>
        /// A missing ChartElementPosition child yields a wrapper around a null element rather than
        /// a null property.
        /// </summary>
        ChartElementPositionType GetChartElementPosition()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartElementPosition");
            return new ChartElementPositionType(Context, this.Host, element);
        }

        /// <summary>
        /// Columns sit under a ChartLegendColumns container; each ChartLegendColumn becomes a
        /// ChartLegendColumnType that shares this legend's Context and Host.
        /// </summary>
        IEnumerable<ChartLegendColumnType> GetChartLegendColumns()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartLegendColumns", DefinitionNamespace + "ChartLegendColumn",
                x => new ChartLegendColumnType(Context, this.Host, x));
        }

        /// <summary>
        /// As with the position, a missing ChartLegendTitle child produces a title wrapper around
        /// null.
        /// </summary>
        ChartLegendTitleType GetChartLegendTitle()
        {
            var element = Definition.Element(DefinitionNamespace + "ChartLegendTitle");
            return new ChartLegendTitleType(Context, this.Host, element);
        }

        /// <summary>
        /// Style follows the same rule: Element returns null when it is absent, and StyleType
        /// receives that null.
        /// </summary>
        StyleType GetStyle()
        {
            var element = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, this.Host, element);
        }
    }
}
