/*
 * Models a gauge member element, which carries a Group and may nest another gauge member of the
 * same type. Both children are built lazily on first access and then cached, each sharing this
 * instance's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GaugeMemberType : XmlDefinitionBase
    {
        /// <summary>
        /// The nested member is of this same type, so it must stay lazy. Building it in the
        /// constructor would recurse, because every GaugeMemberType would construct another one.
        /// </summary>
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
            var gaugeMemberXml = Definition.ElementSafe(DefinitionNamespace + "GaugeMember");
            // Each nested member is itself lazy, so walking a chain of GaugeMember elements builds
            // one level per read.
            return new GaugeMemberType(Context, Host, gaugeMemberXml);
        }

        private GroupType GetGroup()
        {
            var groupXml = Definition.ElementSafe(DefinitionNamespace + "Group");
            return new GroupType(Context, Host, groupXml);
        }
    }
}
