/*
 * Wraps one XML element and exposes its members as a sequence of TablixMemberType. The sequence is
 * built on first read from the TablixMembers wrapper and its TablixMember items, cached by a
 * Lazy<T>, and shares this instance's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixHierarchyType : XmlDefinitionBase
    {
        public TablixHierarchyType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
        }

        private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;

        /// <summary>
        /// The factory lambda captures this instance, so each created TablixMemberType receives the
        /// same Context and Host as the hierarchy that holds it.
        /// </summary>
        private IEnumerable<TablixMemberType> GetTablixMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixMembers", DefinitionNamespace + "TablixMember", x => new TablixMemberType(Context, Host, x));
        }

        public IEnumerable<TablixMemberType> TablixMembers {
            get { return m_tablixMembers.Value; }
        }
    }
}
