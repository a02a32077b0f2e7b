/*
 * Models one data member element: its custom properties, its group, a subtotal flag and its own
 * nested data members, which form a tree of this same type. The collections and the group come
 * from private factories held in Lazy fields, so nothing below this element is parsed until a
 * property is first read. After that, the cached result is returned. Subtotal is not cached and is
 * read on each access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class DataMemberType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<IEnumerable<DataMemberType>> m_dataMembers;
        private readonly Lazy<GroupType> m_group;

        public DataMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
            // Each DataMemberType can hold more DataMemberType children, so deferring this list
            // keeps construction from walking the whole subtree at once.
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
            get
            {
                // bool.Parse accepts "true" or "false" in any letter case and throws
                // FormatException on other text; for example, "True" gives true. false is the
                // default handed to ElementValueSafe.
                return Definition.ElementValueSafe(
                    DefinitionNamespace + "Subtotal", bool.Parse, false);
            }
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition
                .ElementModelsSafe<CustomPropertyType>(
                    DefinitionNamespace + "CustomProperties",
                    DefinitionNamespace + "CustomProperty",
                    x => new CustomPropertyType(Context, Host, x));
        }

        private IEnumerable<DataMemberType> GetDataMembers()
        {
            return Definition
                .ElementModelsSafe<DataMemberType>(
                    DefinitionNamespace + "DataMembers",
                    DefinitionNamespace + "DataMember",
                    x => new DataMemberType(Context, Host, x));
        }

        private GroupType GetGroup()
        {
            // The GroupType is built from whatever ElementSafe returns, so Group is never null.
            var groupXml = Definition.ElementSafe(DefinitionNamespace + "Group");
            return new GroupType(Context, Host, groupXml);
        }
    }
}
