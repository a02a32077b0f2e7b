/*
 * Wraps one chart legend element from a report definition and exposes its settings as properties.
 * Scalar settings are read straight from the XML element on every access and returned as raw
 * strings, with no parsing into booleans, numbers or enums. Nested parts (position, title, style
 * and the column list) get their own definition types. Each is built on first access through a
 * Lazy field, then reused, and shares this object's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartLegendType : XmlDefinitionBase
    {
        /// <summary>
        /// Base construction runs first, so Definition is set before any factory below can run; the
        /// Lazy fields only store the factories here, so nested parts that are never read are never
        /// built.
        /// </summary>
        public ChartLegendType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_chartLegendTitle = new Lazy<ChartLegendTitleType>(GetChartLegendTitle);
            m_chartLegendColumns = new Lazy<IEnumerable<ChartLegendColumnType>>(GetChartLegendColumns);
        }

        /// <summary>
        /// Like the other string properties, this re-reads the child element on each call and
        /// caches nothing, so later edits to the XElement show up here but not in Lazy-backed
        /// properties that have already been read.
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
        /// Read from an attribute rather than a child element; XElement.Attribute returns null when
        /// Name is absent, so reading Value then throws NullReferenceException, and the element
        /// must carry a Name attribute.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position");

        public string Reversed => Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");

        public StyleType Style => m_style.Value;

        public string TextWrapThreshold => Definition.ElementValueRawSafe(DefinitionNamespace + "TextWrapThreshold");

        /// <summary>
        /// A Lazy&lt;T&gt; built from a factory defaults to thread-safe ExecutionAndPublication
        /// mode, so concurrent first reads create one wrapper; an exception thrown by the factory
        /// is cached and rethrown on every later read.
        /// </summary>
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        private readonly Lazy<IEnumerable<ChartLegendColumnType>> m_chartLegendColumns;
        private readonly Lazy<ChartLegendTitleType> m_chartLegendTitle;
        private readonly Lazy<StyleType> m_style;

        private ChartElementPositionType GetChartElementPosition()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartElementPosition");

            return new ChartElementPositionType(Context, Host, definition);
        }

        /// <summary>
        /// Each ChartLegendColumn child found inside the ChartLegendColumns container becomes one
        /// ChartLegendColumnType, wrapped with the same Context and Host as this legend.
        /// </summary>
        private IEnumerable<ChartLegendColumnType> GetChartLegendColumns()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartLegendColumns", DefinitionNamespace + "ChartLegendColumn",
                x => new ChartLegendColumnType(Context, Host, x));
        }

        private ChartLegendTitleType GetChartLegendTitle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartLegendTitle");

            return new ChartLegendTitleType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
