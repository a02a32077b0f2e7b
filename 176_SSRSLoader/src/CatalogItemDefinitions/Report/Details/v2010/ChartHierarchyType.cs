/*
 * Wraps a chart hierarchy that exposes only its list of chart members. The list is built when
 * ChartMembers is first read and then cached. Each member is a ChartMemberType that can hold
 * nested members of its own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartHierarchyType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<ChartMemberType>> m_chartMembers;

        public ChartHierarchyType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_chartMembers = new Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
        }

        public IEnumerable<ChartMemberType> ChartMembers
        {
            get
            {
                return m_chartMembers.Value;
            }
        }

        private IEnumerable<ChartMemberType> GetChartMembers()
        {
            // Looks for ChartMember elements inside the ChartMembers container, both names
            // qualified with DefinitionNamespace, and maps each one to a model sharing Context and
            // Host.
            return Definition.ElementModelsSafe(
            DefinitionNamespace + "ChartMembers",
            DefinitionNamespace + "ChartMember",
            x => new ChartMemberType(Context, Host, x));
        }
    }
}
