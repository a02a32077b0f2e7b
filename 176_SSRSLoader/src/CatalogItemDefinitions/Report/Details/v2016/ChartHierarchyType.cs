/*
 * Gives a chart hierarchy's members as wrappers that are built on the first access of ChartMembers
 * and then cached by the Lazy field. Each member is a ChartMemberType that can hold further
 * members of its own.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartHierarchyType : XmlDefinitionBase
    {
        readonly Lazy<IEnumerable<ChartMemberType>> m_chartMembers;

        public ChartHierarchyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_chartMembers = new Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
        }

        public IEnumerable<ChartMemberType> ChartMembers => m_chartMembers.Value;

        /// <summary>
        /// Members are read as ChartMember items under a ChartMembers container, each wrapped with
        /// this object's Context and Host.
        /// </summary>
        IEnumerable<ChartMemberType> GetChartMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartMembers", DefinitionNamespace + "ChartMember",
                x => new ChartMemberType(Context, this.Host, x));
        }
    }
}
