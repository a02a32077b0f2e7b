/*
 * Wraps a gauge member element that may nest another gauge member, and exposes that child and its
 * Group as wrappers built on first access. Because the nested member is lazy, constructing one
 * level never walks the chain below it; each level is built only when GaugeMember is read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class GaugeMemberType : XmlDefinitionBase
    {
        private readonly Lazy<GaugeMemberType> m_gaugeMember;
        private readonly Lazy<GroupType> m_group;

        public GaugeMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_gaugeMember = new Lazy<GaugeMemberType>(GetGaugeMember);
        }

        public GaugeMemberType GaugeMember
        {
            get { return m_gaugeMember.Value; }
        }

        public GroupType Group
        {
            get { return m_group.Value; }
        }

        private GaugeMemberType GetGaugeMember()
        {
            // A missing GaugeMember child makes Element return null, which is passed to the new
            // GaugeMemberType as its definition.
            var node = Definition.Element(DefinitionNamespace + nameof(GaugeMember));
            return new GaugeMemberType(Context, Host, node);
        }

        private GroupType GetGroup()
        {
            var node = Definition.Element(DefinitionNamespace + nameof(Group));
            return new GroupType(Context, Host, node);
        }
    }
}
