/*
 * Models a derived chart series, which carries a formula, its parameters and a source series name
 * alongside its own nested ChartSeries. The formula and source name are raw strings read on every
 * access. The parameter list and the nested series are child objects built on first access through
 * Lazy fields. The source series is referenced only by name, and nothing in this class looks it
 * up.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartDerivedSeriesType
        : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<ChartFormulaParameterType>> m_chartFormulaParameters;
        private readonly Lazy<ChartSeriesType> m_chartSeries;

        public ChartDerivedSeriesType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            // The nested series is not built until ChartSeries is read, so constructing a derived
            // series does no lookups.
            m_chartSeries = new Lazy<ChartSeriesType>(GetChartSeries);

            m_chartFormulaParameters =
                new Lazy<IEnumerable<ChartFormulaParameterType>>(
                    GetChartFormulaParameters
                );
        }

        public IEnumerable<ChartFormulaParameterType> ChartFormulaParameters
        {
            get { return m_chartFormulaParameters.Value; }
        }

        public ChartSeriesType ChartSeries
        {
            get { return m_chartSeries.Value; }
        }

        /// <summary>
        /// Returned as raw text; the formula is neither validated nor matched to its parameters
        /// here.
        /// </summary>
        public string DerivedSeriesFormula
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "DerivedSeriesFormula");
            }
        }

        /// <summary>
        /// A plain name string. A caller that needs the source series must match it against
        /// ChartDataType.ChartSeriesCollection itself.
        /// </summary>
        public string SourceChartSeriesName
        {
            get
            {
                return Definition
                    .ElementValueRawSafe(DefinitionNamespace + "SourceChartSeriesName");
            }
        }

        /// <summary>
        /// Each ChartFormulaParameter inside the ChartFormulaParameters wrapper becomes a
        /// ChartFormulaParameterType with this object's Context and Host.
        /// </summary>
        private IEnumerable<ChartFormulaParameterType> GetChartFormulaParameters()
        {
            var collection = Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "ChartFormulaParameters",
                    DefinitionNamespace + "ChartFormulaParameter",
                    x => new ChartFormulaParameterType(Context, Host, x)
                );

            return collection;
        }

        /// <summary>
        /// Wraps the nested ChartSeries element, passing on whatever ElementSafe returns without a
        /// check here.
        /// </summary>
        private ChartSeriesType GetChartSeries()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartSeries");

            return new ChartSeriesType(Context, Host, element);
        }
    }
}
