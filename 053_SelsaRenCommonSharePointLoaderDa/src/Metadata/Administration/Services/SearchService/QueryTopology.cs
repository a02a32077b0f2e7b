using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search QueryTopology of Backup Operation
	/// </summary>
	public class QueryTopology : BaseMetadata
	{
		public QueryTopology(object spObject) : base(spObject)
		{
		}

		public List<IndexPartition> IndexPartitions { get; internal set; }
		public List<QueryComponent> QueryComponents { get; internal set; }
		public QueryTopologyState State { get; internal set; }
	}
}
