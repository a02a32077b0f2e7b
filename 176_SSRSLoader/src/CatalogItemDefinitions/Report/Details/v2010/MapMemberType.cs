/*
 * Models a map member element with a Group child and a nested MapMember child of its own type;
 * each is built lazily, at most once, and shares this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapMemberType : XmlDefinitionBase
	{
		private readonly Lazy<GroupType> m_group;
		private readonly Lazy<MapMemberType> m_mapMember;

		public MapMemberType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_group = new Lazy<GroupType>(GetGroup);
			m_mapMember = new Lazy<MapMemberType>(GetMapMember);
		}

		public GroupType Group => m_group.Value;
		
		public MapMemberType MapMember => m_mapMember.Value;

		private GroupType GetGroup()
		{
			var groupElement = Definition.ElementSafe(DefinitionNamespace + "Group");

			return new GroupType(Context, Host, groupElement);
		}

		/// <summary>
		/// Each read of MapMember goes down only one level, so a deep nesting in the XML becomes
		/// models step by step as callers walk it.
		/// </summary>
		private MapMemberType GetMapMember()
		{
			var mapMemberElement = Definition.ElementSafe(DefinitionNamespace + "MapMember");

			return new MapMemberType(Context, Host, mapMemberElement);
		}
	}
}
