/*
 * Wraps a row hierarchy and exposes its top-level DataMember items, read from a DataMembers
 * container, as lazily built DataMemberType objects.
 */
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DataRowHierarchyType : XmlDefinitionBase
    {
        #region Constructors

        public DataRowHierarchyType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_dataMembers = new System.Lazy<IEnumerable<DataMemberType>>(GetDataMembers);
        }

        #endregion

        #region Properties

        public IEnumerable<DataMemberType> DataMembers => m_dataMembers.Value;

        #endregion

        #region Instance Members

        private readonly System.Lazy<IEnumerable<DataMemberType>> m_dataMembers;

        private IEnumerable<DataMemberType> GetDataMembers()
        {
            // The lookup matches DataColumnHierarchyType exactly, so row and column hierarchies
            // share one member model. Nested members come from each DataMemberType's DataMembers.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataMembers", DefinitionNamespace + "DataMember", x => new DataMemberType(Context, Host, x));
        }

        #endregion

    }
}
