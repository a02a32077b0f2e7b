/*
 * Wraps a chart legend definition. Its scalar settings, from docking and layout to separators,
 * spacing and font limits, are raw strings read from namespaced child elements on every access;
 * Name alone comes from an attribute. The position, title, column list and style are four
 * Lazy-backed models. A private Get method creates each on first read by finding the matching
 * child element and passing it on with the shared Context and Host. The columns come back as
 * ChartLegendColumnType models and the title as a ChartLegendTitleType, so those two models are
 * reached through this class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartLegendType : XmlDefinitionBase
    {
        #region Fields

        /// <summary>
        /// Each Lazy caches its first result, so repeated reads of a sub-object return the same
        /// instance instead of rebuilding it from the XML.
        /// </summary>
        private readonly Lazy<ChartElementPositionType> m_chartElementPosition;
        private readonly Lazy<IEnumerable<ChartLegendColumnType>> m_chartLegendColumns;
        private readonly Lazy<ChartLegendTitleType> m_chartLegendTitle;
        private readonly Lazy<StyleType> m_style;

        #endregion

        #region Constructors

        public ChartLegendType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these assignments does not matter, since no factory runs until its
            // property is read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_chartElementPosition = new Lazy<ChartElementPositionType>(GetChartElementPosition);
            m_chartLegendTitle = new Lazy<ChartLegendTitleType>(GetChartLegendTitle);
            m_chartLegendColumns = new Lazy<IEnumerable<ChartLegendColumnType>>(GetChartLegendColumns);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raw text: this class applies no parsing or default, so a missing element comes back
        /// however ElementValueRawSafe reports it.
        /// </summary>
        public string AutoFitTextDisabled
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "AutoFitTextDisabled");
            }
        }

        public ChartElementPositionType ChartElementPosition
        {
            get
            {
                return m_chartElementPosition.Value;
            }
        }

        /// <summary>
        /// Every read returns the same cached sequence reference held by the Lazy field.
        /// </summary>
        public IEnumerable<ChartLegendColumnType> ChartLegendColumns 
        {
            get
            {
                return m_chartLegendColumns.Value;
            }
        }

        public ChartLegendTitleType ChartLegendTitle
        {
            get
            {
                return m_chartLegendTitle.Value;
            }
        }

        public string ColumnSeparator
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSeparator");
            }
        }

        public string ColumnSeparatorColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSeparatorColor");
            }
        }

        public string ColumnSpacing
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSpacing");
            }
        }

        /// <summary>
        /// DockOutsideChartArea and DockToChartArea are separate child elements returned as
        /// written, each read on its own.
        /// </summary>
        public string DockOutsideChartArea
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideChartArea");
            }
        }

        public string DockToChartArea
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DockToChartArea");
            }
        }

        public string EquallySpacedItems
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "EquallySpacedItems");
            }
        }

        public string HeaderSeparator
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "HeaderSeparator");
            }
        }

        public string HeaderSeparatorColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "HeaderSeparatorColor");
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        public string InterlacedRows
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRows");
            }
        }

        public string InterlacedRowsColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "InterlacedRowsColor");
            }
        }

        public string Layout
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Layout");
            }
        }

        public string MaxAutoSize
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MaxAutoSize");
            }
        }

        public string MinFontSize
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MinFontSize");
            }
        }

        public string Name
        {
            get
            {
                // Read from the unqualified Name attribute; Attribute returns null when it is
                // missing, so this getter throws NullReferenceException instead of returning null.
                return Definition.Attribute("Name").Value;
            }
        }

        public string Position
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Position");
            }
        }

        public string Reversed
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Reversed");
            }
        }

        public StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        public string TextWrapThreshold
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TextWrapThreshold");
            }
        }

        #endregion

        #region Methods

        private ChartElementPositionType GetChartElementPosition()
        {
            // Finds the ChartElementPosition child; the resulting model exposes Top, Left, Width
            // and Height from it.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartElementPosition");

            return new ChartElementPositionType(Context, Host, definition);
        }

        private IEnumerable<ChartLegendColumnType> GetChartLegendColumns()
        {
            // ChartLegendColumn items are sought inside a ChartLegendColumns container, and each
            // becomes a ChartLegendColumnType carrying this legend's Context and Host.
            return Definition.ElementModelsSafe(
             DefinitionNamespace + "ChartLegendColumns",
                 DefinitionNamespace + "ChartLegendColumn",
            x => new ChartLegendColumnType(Context, Host, x));
        }

        private ChartLegendTitleType GetChartLegendTitle()
        {
            // Runs once, through m_chartLegendTitle, which caches the result for every later read
            // of ChartLegendTitle.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ChartLegendTitle");

            return new ChartLegendTitleType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            // Runs once, through m_style; the StyleType receives the legend's own Style child, not
            // that of any column or title.
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        #endregion
    }
}
