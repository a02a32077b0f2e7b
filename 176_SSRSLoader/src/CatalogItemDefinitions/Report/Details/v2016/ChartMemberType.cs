/*
 * Represents one node of a chart hierarchy, which can contain further ChartMember nodes, so
 * members form a tree. Children, custom properties and the Group wrapper are each created lazily
 * and cached, so building a member never walks its subtree. Each level is built only when its
 * ChartMembers property is read. Label and the data-element settings are strings read on each
 * access.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class ChartMemberType : XmlDefinitionBase
    {
        /// <summary>
        /// Because this Lazy holds members of this same type, a deep XML tree costs nothing until a
        /// traversal actually reaches each level.
        /// </summary>
        readonly Lazy<IEnumerable<ChartMemberType>> m_chartMembers;
        readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        readonly Lazy<GroupType> m_group;

        public ChartMemberType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_chartMembers = new Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public IEnumerable<ChartMemberType> ChartMembers => m_chartMembers.Value;
        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");
        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
        public GroupType Group => m_group.Value;
        public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

        /// <summary>
        /// Recursion happens here: each child is a new ChartMemberType, and that child's own
        /// children wait behind its own Lazy field.
        /// </summary>
        IEnumerable<ChartMemberType> GetChartMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "ChartMembers", DefinitionNamespace + "ChartMember",
                x => new ChartMemberType(Context, this.Host, x));
        }

        IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Custom properties are read as CustomProperty items under a CustomProperties
            // container, sharing this member's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }

        /// <summary>
        /// A member without a Group child still gets a GroupType, built around null.
        /// </summary>
        GroupType GetGroup()
        {
            var element = Definition.Element(DefinitionNamespace + "Group");
            return new GroupType(Context, this.Host, element);
        }
    }
}
