#region

using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    ///     Example:
    ///     Example 1:
    ///     <ChartValueAxes>
    ///     <ChartAxis>
    ///     <Name>SalesAmountValue</Name>
    ///     <Reverse>false</Reverse>
    ///     <View />
    ///     <ChartAxisTitle>
    ///     <Caption>SalesAmount</Caption>
    ///     </ChartAxisTitle>
    ///     <CrossAt>NaN</CrossAt>
    ///     <TickMarks>
    ///     <Enabled>true</Enabled>
    ///     <Type>Inside</Type>
    ///     </TickMarks>
    ///     </ChartAxis>
    ///     <PrimaryAxis>Left</PrimaryAxis>
    ///     </ChartValueAxes>
    ///     Example 2:
    ///     <ChartValueAxes>
    ///     <ChartAxis>
    ///     <Name>SalesAmountValue</Name>
    ///     <Reverse>false</Reverse>
    ///     <Logarithmic>false</Logarithmic>
    ///     <LogarithmicBase>10</LogarithmicBase>
    ///     <ChartAxisTitle>
    ///     <Caption>SalesAmount</Caption>
    ///     </ChartAxisTitle>
    ///     <CrossAt>NaN</CrossAt>
    ///     <Minimum>0</Minimum>
    ///     <TickMarks>
    ///     <Enabled>true</Enabled>
    ///     <Type>Inside</Type>
    ///     </TickMarks>
    ///     </ChartAxis>
    ///     <PrimaryAxis>Left</PrimaryAxis>
    ///     </ChartValueAxes>
    /// </summary>
    public class ChartValueAxesType : XmlDefinitionBase
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ChartValueAxesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // Only the first ChartAxis child is exposed, even though ChartValueAxes is a
            // container; further axes in the same element are not read.
            m_chartAxis = new System.Lazy<ChartAxisType>(GetChartAxis);
        }

        /// <summary>
        /// Properties
        /// </summary>
        public ChartAxisType ChartAxis => m_chartAxis.Value;

        /// <summary>
        /// Methods
        /// </summary>
        /// <returns></returns>
        private ChartAxisType GetChartAxis()
        {
            // If no ChartAxis child exists, whatever ElementSafe returns is passed on to
            // ChartAxisType without a check.
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(ChartAxis));
            return new ChartAxisType(Context, Host, element);
        }

        private readonly System.Lazy<ChartAxisType> m_chartAxis;
    }
}
