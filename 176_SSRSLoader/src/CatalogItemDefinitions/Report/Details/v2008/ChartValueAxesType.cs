/*
 * Wraps a value-axes definition and exposes its ChartAxis child as a lazily built ChartAxisType
 * that shares this object's Context and Host.
 */
using System;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartValueAxesType : XmlDefinitionBase
    {
        #region Constructors

        public ChartValueAxesType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            // Deferring the axis wrapper means that constructing this object does no XML lookup.
            // The ChartAxis child is located only when ChartAxis is first read, and the result is
            // kept.
            m_chartAxis = new Lazy<ChartAxisType>(GetChartAxis);
        }

        #endregion

        #region Properties

        public ChartAxisType ChartAxis => m_chartAxis.Value;

        #endregion

        #region Instance Members

        private readonly Lazy<ChartAxisType> m_chartAxis;

        private ChartAxisType GetChartAxis()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "ChartAxis");
            return new ChartAxisType(Context, Host, xml);
        }

        #endregion
    }
}
