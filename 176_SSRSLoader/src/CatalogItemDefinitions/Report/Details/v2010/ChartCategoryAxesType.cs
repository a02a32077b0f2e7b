/*
 * Wraps the category axes element and exposes one ChartAxis child. The child is built lazily on
 * first access, reused after that, and given the same Context and Host.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartCategoryAxesType
        : XmlDefinitionBase
    {
        private readonly Lazy<ChartAxisType> m_chartAxis;

        public ChartCategoryAxesType(
            Context context, ICatalogItem host, XElement definition
        ) : base(context, host, definition)
        {
            m_chartAxis = new Lazy<ChartAxisType>(GetChartAxis);
        }

        public ChartAxisType ChartAxis
        {
            get { return m_chartAxis.Value; }
        }

        /// <summary>
        /// Looks up a single ChartAxis element, so this wrapper yields one axis object rather than
        /// a sequence.
        /// </summary>
        private ChartAxisType GetChartAxis()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "ChartAxis");

            return new ChartAxisType(Context, Host, element);
        }
    }
}
