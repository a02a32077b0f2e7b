/*
 * Wraps a data row hierarchy element and exposes its top-level DataMember children as
 * DataMemberType wrappers, which reach deeper levels through their own DataMembers. The list is
 * built once on first access and shared by later reads.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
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
            // Each DataMember item is wrapped with this instance's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataMembers",
                DefinitionNamespace + "DataMember",
                x => new DataMemberType(Context, Host, x));
        }
    }
}
