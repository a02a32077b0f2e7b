/*
 * Wraps a column-hierarchy XML element and exposes its DataMember children as DataMemberType
 * models. The list is built on the first read of DataMembers and cached, and each child shares
 * this instance's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class DataColumnHierarchyType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<DataMemberType>> m_dataMembers;

        public DataColumnHierarchyType(Context context, ICatalogItem host, XElement definition)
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
            // Both element names are qualified with DefinitionNamespace, so matching depends on
            // the element namespace and not only on the local name. Each matched item becomes one
            // DataMemberType.
            return Definition
                .ElementModelsSafe<DataMemberType>(
                    DefinitionNamespace + "DataMembers",
                    DefinitionNamespace + "DataMember",
                    x => new DataMemberType(Context, Host, x));
        }
    }
}
