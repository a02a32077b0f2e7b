/*
 * Gives typed access to a series grouping element of a 2005 report definition: one DynamicSeries
 * child and a list of static members. Both are built lazily on first read and then reused, so
 * repeated reads return the same instances.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class SeriesGroupingType : XmlDefinitionBase
    {
        private readonly Lazy<DynamicSeriesType> m_dynamicSeries;
        private readonly Lazy<IEnumerable<StaticMemberType>> m_staticSeries;

        public SeriesGroupingType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_dynamicSeries = new Lazy<DynamicSeriesType>(GetDynamicSeries);
            m_staticSeries = new Lazy<IEnumerable<StaticMemberType>>(GetStaticSeries);
        }

        public DynamicSeriesType DynamicSeries => m_dynamicSeries.Value;

        public IEnumerable<StaticMemberType> StaticSeries => m_staticSeries.Value;

        private DynamicSeriesType GetDynamicSeries()
        {
            // The wrapper is created from whatever ElementSafe returns, and the name comes from
            // nameof, so renaming the property changes which element is read.
            var dynamicSeries = Definition.ElementSafe($"{DefinitionNamespace}{nameof(DynamicSeries)}");
            return new DynamicSeriesType(Context, Host, dynamicSeries);
        }
        private IEnumerable<StaticMemberType> GetStaticSeries()
        {
            // Members sit under a StaticSeries container, but each child is named StaticMember,
            // not StaticSeries.
            return Definition.ElementModelsSafe(DefinitionNamespace + "StaticSeries", DefinitionNamespace + "StaticMember", 
                x => new StaticMemberType(Context, Host, x));
        }
    }
}
