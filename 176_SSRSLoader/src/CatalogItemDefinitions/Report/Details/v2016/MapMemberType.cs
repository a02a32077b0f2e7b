/*
 * Models a map member element that may nest another map member. Group and the inner MapMember are
 * wrapped in models on first access and cached. Because the inner member is itself a MapMemberType
 * with its own lazy MapMember, a nested chain is walked one level per read. No level below the
 * deepest one a caller touches is ever built.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class MapMemberType : XmlDefinitionBase
    {
        private readonly Lazy<GroupType> m_group;
        private readonly Lazy<MapMemberType> m_mapMember;
    
        public MapMemberType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_mapMember = new Lazy<MapMemberType>(GetMapMember);
        }

        public GroupType Group => m_group.Value;

        public MapMemberType MapMember => m_mapMember.Value;

        private GroupType GetGroup()
        {
            var maybeGroup = Definition.Element(DefinitionNamespace + "Group");
            var group = new GroupType(Context, Host, maybeGroup);
    
            return group;
        }

        /// <summary>
        /// Builds only the next level down. That level's own Group and MapMember stay unread until
        /// they are accessed.
        /// </summary>
        private MapMemberType GetMapMember()
        {
            var maybeMapMember = Definition.Element(DefinitionNamespace + "MapMember");
            var mapMember = new MapMemberType(Context, Host, maybeMapMember);
    
            return mapMember;
        }
    }
}
