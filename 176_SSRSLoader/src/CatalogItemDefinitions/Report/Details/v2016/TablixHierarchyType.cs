/*
 * Turns a hierarchy element into a lazily built, cached sequence of member wrappers. The sequence
 * is taken from the TablixMember children under its TablixMembers wrapper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixHierarchyType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;
        #endregion Members

        #region Constructor

        public TablixHierarchyType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
        }

        #endregion Constructor

        #region Properties

        public IEnumerable<TablixMemberType> TablixMembers => m_tablixMembers.Value;

        #endregion Properties

        #region Get Methods
        private IEnumerable<TablixMemberType> GetTablixMembers()
        {
            // Each element passed to the factory becomes a TablixMemberType, which can hold its
            // own nested TablixMembers. The tree is therefore only expanded as deep as callers
            // actually read it.
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixMembers", DefinitionNamespace + "TablixMember", x =>
              new TablixMemberType(Context, Host, x));
        }
        #endregion Get Methods
    }
}
