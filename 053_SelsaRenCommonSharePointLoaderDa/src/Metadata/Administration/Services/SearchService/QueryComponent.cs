/*
 * Data holder for a search query component, adding its index partition, its propagation status and
 * its transition status to the common search component fields.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search QueryComponent of Backup Operation
	/// </summary>
	public class QueryComponent : SearchComponent
	{
		public QueryComponent(object spObject) : base(spObject)
		{
		}

		public IndexPartition IndexPartition { get; internal set; }
		public QueryComponentPropagationStatus PropagationStatus { get; internal set; }

		/// <summary>
		/// Internal back-reference to the owning topology, marked [Ignore] like
		/// IndexPartition.QueryTopology, while the public IndexPartition link is not.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal QueryTopology QueryTopology { get; set; }

		public QueryComponentTransitionStatus TransitionStatus { get; internal set; }
	}
}
