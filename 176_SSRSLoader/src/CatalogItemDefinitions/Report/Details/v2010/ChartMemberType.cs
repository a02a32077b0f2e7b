/*
 * Wraps one chart member, a node in the tree that ChartHierarchyType starts. A member can hold a
 * Group, its own CustomProperties and further ChartMembers. Each of these is built lazily and
 * cached, so the tree is materialized only as far as callers walk it. DataElementName,
 * DataElementOutput and Label are raw strings read from the XML again on each access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartMemberType : XmlDefinitionBase
    {
        /// <summary>
        /// Self-referential, because the children are also ChartMemberType; since each level's list
        /// is created only on first read, constructing a member never recurses into the XML below
        /// it.
        /// </summary>
        private readonly Lazy<IEnumerable<ChartMemberType>> m_chartMembers;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<GroupType> m_group;
        /// <summary>
        /// Only the three Lazy wrappers are set up here, and their order does not matter because
        /// none of their factories runs yet.
        /// </summary>
        public ChartMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_chartMembers = new Lazy<IEnumerable<ChartMemberType>>(GetChartMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public IEnumerable<ChartMemberType> ChartMembers
        {
            get
            {
                return m_chartMembers.Value;
            }
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get
            {
                return m_customProperties.Value;
            }
        }

        public string DataElementName
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");
            }
        }

        public string DataElementOutput
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
            }
        }

        public GroupType Group
        {
            get
            {
                return m_group.Value;
            }
        }

        public string Label
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Label");
            }
        }

        /// <summary>
        /// Uses the same ChartMembers/ChartMember pair as ChartHierarchyType, one level down. For
        /// example, a member with two nested ChartMember elements yields two models, and each
        /// repeats this lookup on its own children when their ChartMembers is read.
        /// </summary>
        private IEnumerable<ChartMemberType> GetChartMembers()
        {
            return Definition.ElementModelsSafe(
               DefinitionNamespace + "ChartMembers",
                DefinitionNamespace + "ChartMember",
           x => new ChartMemberType(Context, Host, x));
        }

        /// <summary>
        /// CustomProperty elements under this member's CustomProperties container become models
        /// sharing its Context and Host; the properties of parent or child members are not
        /// included.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private GroupType GetGroup()
        {
            // The Group child is looked up once, through m_group, and wrapped in a GroupType with
            // the same Context and Host.
            var definition = Definition.ElementSafe(DefinitionNamespace + "Group");

            return new GroupType(Context, Host, definition);
        }
    }
}
