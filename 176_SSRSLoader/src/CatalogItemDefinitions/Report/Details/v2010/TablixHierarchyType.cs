/*
 * Exposes the tablix members as a sequence of TablixMemberType objects. The sequence is built by
 * ElementModelsSafe from the TablixMembers container name and the TablixMember item name on first
 * read, then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixHierarchyType : XmlDefinitionBase
	{
		private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;

		public TablixHierarchyType(Context context, ICatalogItem host, XElement definition)
			:base(context, host, definition)
		{
			m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
		}

		public IEnumerable<TablixMemberType> TablixMembers => m_tablixMembers.Value;
		private IEnumerable<TablixMemberType> GetTablixMembers()
		{
			// Each member shares this object's Context and host.
			return Definition.ElementModelsSafe(DefinitionNamespace + "TablixMembers", DefinitionNamespace + "TablixMember", x => new TablixMemberType(Context, Host, x));
		}
	}
}
