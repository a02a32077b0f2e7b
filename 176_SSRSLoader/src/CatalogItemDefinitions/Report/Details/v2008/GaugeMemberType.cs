/*
 * Wraps a gauge member XElement that can contain a nested member of the same type, a group and
 * sort expressions. Every part is built on demand through Lazy fields, so constructing a member
 * reads nothing from the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GaugeMemberType.
	/// </summary>
	public class GaugeMemberType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		private readonly Lazy<GaugeMemberType> m_gaugeMember;
		private readonly Lazy<GroupType> m_group;
		private readonly Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

		#endregion [Fields]

		#region [Construction]

		public GaugeMemberType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_group = new Lazy<GroupType>(GetGroup);
			// Deferring the recursive GaugeMember child matters here. Constructing a member never
			// constructs its descendants, and a chain of members is walked one level per
			// GaugeMember read.
			m_gaugeMember = new Lazy<GaugeMemberType>(GetGaugeMember);
			m_sortExpressions = new Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
		}

		#endregion [Construction]

		#region [Properties]

		public GaugeMemberType GaugeMember{ get { return m_gaugeMember.Value; } }

		public GroupType Group{ get { return m_group.Value; } }

		public IEnumerable<SortExpressionType> SortExpressions{ get { return m_sortExpressions.Value; } }


		#endregion [Properties]

		#region [Methods]

		private GaugeMemberType GetGaugeMember()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "GaugeMember");
			return new GaugeMemberType(this.Context, this.Host, element);
		}

		private GroupType GetGroup()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "Group");
			return new GroupType(this.Context, this.Host, element);
		}

		/// <summary>
		/// Passes the container name SortExpressions and the item name SortExpression. The lambda
		/// turns each item element into a SortExpressionType that shares this object's Context and
		/// Host.
		/// </summary>
		private IEnumerable<SortExpressionType> GetSortExpressions()
		{
			return Definition.ElementModelsSafe(this.DefinitionNamespace + "SortExpressions"
				, this.DefinitionNamespace + "SortExpression"
				, x => new SortExpressionType(this.Context, this.Host, x));
		}

		#endregion [Methods]
	}
}
