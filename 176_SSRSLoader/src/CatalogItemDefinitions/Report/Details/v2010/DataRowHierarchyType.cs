/*
 * Wraps a row-hierarchy XML element and exposes its DataMember children as DataMemberType models.
 * The list is built on the first read of DataMembers and cached, and each child shares this
 * instance's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class DataRowHierarchyType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataMemberType>> m_dataMembers;

        public DataRowHierarchyType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_dataMembers = new Lazy<IEnumerable<DataMemberType>>(GetDataMembers);
        }

        public IEnumerable<DataMemberType> DataMembers
        {
            get { return m_dataMembers.Value; }
        }

        private IEnumerable<DataMemberType> GetDataMembers()
        {
            // Items are looked up under the namespaced DataMembers wrapper, matching the column
            // hierarchy's layout. Each DataMember becomes a tree root whose own children are
            // parsed only when read.
            return Definition
                .ElementModelsSafe<DataMemberType>(
                    DefinitionNamespace + "DataMembers",
                    DefinitionNamespace + "DataMember",
                    x => new DataMemberType(Context, Host, x));
        }
    }
}
