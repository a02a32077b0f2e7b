/*
 * Wraps one DataMember element of a report definition and exposes its custom properties, nested
 * data members, group and subtotal flag. Child wrappers are built through Lazy fields on first
 * access and then cached, so nested members are only materialized as deep as callers walk. Each
 * child receives this instance's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class DataMemberType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<IEnumerable<DataMemberType>> m_dataMembers;
        private readonly Lazy<GroupType> m_group;

        public DataMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // A Lazy given only a factory runs it at most once, even under concurrent reads, and
            // caches any exception it throws for later reads.
            m_group = new Lazy<GroupType>(GetGroup);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
            m_dataMembers = new Lazy<IEnumerable<DataMemberType>>(GetDataMembers);
        }

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get { return m_customProperties.Value; }
        }

        public IEnumerable<DataMemberType> DataMembers
        {
            get { return m_dataMembers.Value; }
        }

        public GroupType Group
        {
            get { return m_group.Value; }
        }

        public bool Subtotal
        {
            // Re-read on every access, with the element name taken from nameof; bool.Parse accepts
            // true or false in any letter case, and false is passed as the fallback.
            get { return Definition.ElementValueSafe(DefinitionNamespace + nameof(Subtotal), bool.Parse, false); }
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private IEnumerable<DataMemberType> GetDataMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataMembers",
                DefinitionNamespace + "DataMember",
                x => new DataMemberType(Context, Host, x));
        }

        private GroupType GetGroup()
        {
            var node = Definition.Element(DefinitionNamespace + "Group");
            return new GroupType(Context, Host, node);
        }
    }
}
