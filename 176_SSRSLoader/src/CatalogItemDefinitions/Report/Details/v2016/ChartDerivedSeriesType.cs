using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// Represents the ChartDerivedSeriesType object on the Reporting server definition document.
    /// </summary>
    public class ChartDerivedSeriesType : XmlDefinitionBase
    {
        /// <summary>
        /// Both child parts are cached on first read. The nested ChartSeries is only parsed when
        /// asked for.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartFormulaParameterType>> m_chartFormulaParameters;
        private readonly Lazy<ChartSeriesType> m_chartSeries;

        /// <summary>
        /// Creates a new instance of a ChartDerivedSeriesType.
        /// </summary>
        /// <param name="context">Contains artifacts that will be needed in downstream operations.</param>
        /// <param name="host">Contains the host item that this definition belongs to.</param>
        /// <param name="definition">A definition element relative to the host report definition.</param>
        public ChartDerivedSeriesType(Context context, ICatalogItem host, XElement definition) : base(
            context, host, definition)
        {
            // Construction does no XML work. Both factories wait until their property is read.
            m_chartSeries = new Lazy<ChartSeriesType>(GetChartSeries);
            m_chartFormulaParameters = new Lazy<IEnumerable<ChartFormulaParameterType>>(GetChartFormulaParameters);
        }

        /// <summary>
        /// A collection of ChartFormulaParameter objects that describe the list of derived-series parameters.
        /// </summary>
        public IEnumerable<ChartFormulaParameterType> ChartFormulaParameters => m_chartFormulaParameters.Value;

        /// <summary>
        /// A ChartSeries that describes the chart series properties.
        /// </summary>
        public ChartSeriesType ChartSeries => m_chartSeries.Value;

        /// <summary>
        /// A System.String value from the ChartDerivedSeriesFormula enumeration that defines the mathematical or
        /// statistical formula to use in calculating the derived series.
        /// </summary>
        public string DerivedSeriesFormula
            => Definition.ElementValueRawSafe(DefinitionNamespace + "DerivedSeriesFormula");

        /// <summary>
        /// A System.String value that defines the name of the source series for the derived series.
        /// </summary>
        public string SourceChartSeriesName
            => Definition.ElementValueRawSafe(DefinitionNamespace + "SourceChartSeriesName");

        /// <summary>
        /// Parameters come from ChartFormulaParameter items under a ChartFormulaParameters wrapper,
        /// in the shape ElementModelsSafe returns.
        /// </summary>
        private IEnumerable<ChartFormulaParameterType> GetChartFormulaParameters()
            => Definition.ElementModelsSafe(DefinitionNamespace + "ChartFormulaParameters",
                DefinitionNamespace + "ChartFormulaParameter",
                x => new ChartFormulaParameterType(Context, Host, x));

        /// <summary>
        /// The derived series carries its own ChartSeries child, separate from the source series
        /// named by SourceChartSeriesName. That link is by name only and is not resolved here.
        /// </summary>
        private ChartSeriesType GetChartSeries()
        {
            // Returns null when the child is missing. A ChartSeriesType is still created over that
            // null.
            var element = Definition.Element(DefinitionNamespace + "ChartSeries");
            return new ChartSeriesType(Context, Host, element);
        }
    }
}
