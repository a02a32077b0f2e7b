/*
 * Wraps one member of a row or column hierarchy. Its group, sort expressions, custom properties
 * and child members are each built lazily and cached, while the Subtotal flag is parsed from text
 * on every read. Because DataMembers yields more DataMemberType objects, the type models a tree
 * whose nodes are wrapped level by level, only as callers descend.
 */
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DataMemberType : XmlDefinitionBase
    {
        #region Constructors

        public DataMemberType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_group = new System.Lazy<GroupType>(GetGroup);
            m_sortExpressions = new System.Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_customProperties = new System.Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
            // Deferring the recursive DataMembers factory keeps construction shallow: wrapping a
            // member never walks its subtree, and each level is built only when its parent's
            // DataMembers is read.
            m_dataMembers = new System.Lazy<IEnumerable<DataMemberType>>(GetDataMembers);
        }

        #endregion

        #region Properties

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public IEnumerable<DataMemberType> DataMembers => m_dataMembers.Value;

        public GroupType Group => m_group.Value;

        public IEnumerable<SortExpressionType> SortExpressions => m_sortExpressions.Value;

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case, with surrounding white space,
        /// and throws FormatException for other text such as "1". False is passed as the third
        /// argument. The result is not cached, so the text is parsed again on every read.
        /// </summary>
        public bool Subtotal => Definition.ElementValueSafe(DefinitionNamespace + "Subtotal", v => bool.Parse(v), false);

        #endregion

        #region Instance Members

        private readonly System.Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly System.Lazy<IEnumerable<DataMemberType>> m_dataMembers;
        private readonly System.Lazy<GroupType> m_group;
        private readonly System.Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }

        private IEnumerable<DataMemberType> GetDataMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataMembers", DefinitionNamespace + "DataMember", x => new DataMemberType(Context, Host, x));
        }

        private GroupType GetGroup()
        {
            var xml = Definition.ElementSafe(DefinitionNamespace + "Group");
            return new GroupType(Context, Host, xml);
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "SortExpressions", DefinitionNamespace + "SortExpression", x => new SortExpressionType(Context, Host, x));
        }

        #endregion

    }

}
