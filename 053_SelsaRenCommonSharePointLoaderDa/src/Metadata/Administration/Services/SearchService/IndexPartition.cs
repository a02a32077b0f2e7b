/*
 * Data holder for a search index partition. Its links to the property store, query components and
 * query topology are internal properties marked [Ignore] and excluded from code coverage, so the
 * class has no public properties of its own.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search IndexPartition of Backup Operation
	/// </summary>
	public class IndexPartition : BaseMetadata
	{
		public IndexPartition(object spObject)
			: base(spObject)
		{
		}

		[ExcludeFromCodeCoverage]
		[Ignore]
		internal PropertyStore PropertyStore { get; set; }

		[ExcludeFromCodeCoverage]
		[Ignore]
		internal List<QueryComponent> QueryComponents { get; set; }

		[ExcludeFromCodeCoverage]
		[Ignore]
		internal QueryTopology QueryTopology { get; set; }

		/// <summary>
		/// Kept as a list separate from QueryComponents; this class does not relate or filter the
		/// two.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Ignore]
		internal List<QueryComponent> UnresponsiveQueryComponents { get; set; }
	}
}
