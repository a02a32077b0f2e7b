/*
 * Wraps one chart member element, a node in a tree of members: ChartMembers yields further
 * ChartMemberType objects built from nested ChartMember elements, so a whole hierarchy is
 * reachable from one root. Group, sort expressions, nested members and custom properties are each
 * produced by a factory on first access and cached in a Lazy field. The string properties are read
 * fresh from the XML each time, and every nested wrapper receives this object's Context and Host
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class ChartMemberType : XmlDefinitionBase
    {
        public ChartMemberType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_sortExpressions = new Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_chartMembers = new Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public IEnumerable<ChartMemberType> ChartMembers => m_chartMembers.Value;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        public GroupType Group => m_group.Value;

        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;

        private readonly Lazy<IEnumerable<ChartMemberType>> m_chartMembers;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<GroupType> m_group;
        private readonly Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

        /// <summary>
        /// The recursion is lazy: each child member builds its own children only when its
        /// ChartMembers is read, so only the levels actually walked are wrapped.
        /// </summary>
        private IEnumerable<ChartMemberType> GetChartMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartMembers", DefinitionNamespace + "ChartMember",
                x => new ChartMemberType(Context, Host, x));
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        /// <summary>
        /// Group is a single child element taken with ElementSafe, not a collection, and the Lazy
        /// field keeps the one GroupType built for this member.
        /// </summary>
        private GroupType GetGroup()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Group");

            return new GroupType(Context, Host, definition);
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "SortExpressions", DefinitionNamespace + "SortExpression",
                x => new SortExpressionType(Context, Host, x));
        }
    }
}
